/*
 * Shows a continue prompt for the player object in targetObj. It is hidden while that player has
 * life left; otherwise it shows spNo[0] when credits remain and spNo[1] when none are left.
 */
using UnityEngine;

public class Continue : MonoBehaviour {


	public Sprite[] spNo;
	private SpriteRenderer MainSpriteRenderer;


	public GameObject targetObj;




	// Use this for initialization
	void Start () {
		MainSpriteRenderer = GetComponent<SpriteRenderer>();

	}

	// Update is called once per frame
	void Update () {

		// UnityChan型のスクリプト情報myUnityChanに、ゲーム内のスクリプトオブジェクトを取り出し、代入する
		MyCtrl myUnityChan = targetObj.GetComponent<MyCtrl>();

		if (myUnityChan.MyLife > 0) {
			MainSpriteRenderer.enabled = false;
		} else {
			MainSpriteRenderer.enabled = true;
			if (MainGameCtrl.Credit > 0) {
				MainSpriteRenderer.sprite = spNo [0];
			} else {
				MainSpriteRenderer.sprite = spNo [1];
			}
		}
	}
}
