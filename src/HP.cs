using UnityEngine;

/// <summary>
/// One life icon; HPNo is its position in the row.
/// </summary>
public class HP : MonoBehaviour {


	public GameObject targetObj;
	public int HPNo;
	private SpriteRenderer MainSpriteRenderer;
	public Sprite FullHP;
	public Sprite EmptyHP;


	// Use this for initialization
	void Start () {
		MainSpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

		// UnityChan型のスクリプト情報myUnityChanに、ゲーム内のスクリプトオブジェクトを取り出し、代入する
		MyCtrl myUnityChan = targetObj.GetComponent<MyCtrl>();
		//HP表示
		if(HPNo <= myUnityChan.MyLife ){
			MainSpriteRenderer.sprite = FullHP;
		}else{
			MainSpriteRenderer.sprite = EmptyHP;
		}
	}
}
