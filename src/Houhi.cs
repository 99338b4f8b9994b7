/*
 * Sizes a bar from the target player's HeGauge, where 100 gives a scale of 1. It shows FullHe once
 * the gauge reaches MainGameCtrl.GameMode and EmptyHe below that.
 */
using UnityEngine;

public class Houhi : MonoBehaviour {

	public GameObject targetObj;
	private SpriteRenderer MainSpriteRenderer;
	public Sprite FullHe;
	public Sprite EmptyHe;

	// Use this for initialization
	void Start () {
		MainSpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

		MyCtrl myUnityChan = targetObj.GetComponent<MyCtrl>();

		transform.localScale = new Vector2 (myUnityChan.HeGauge*0.01f, 0.5f);
		if (myUnityChan.HeGauge >= MainGameCtrl.GameMode) {
			MainSpriteRenderer.sprite = FullHe;
		} else {
			MainSpriteRenderer.sprite = EmptyHe;
		}

	}
}
