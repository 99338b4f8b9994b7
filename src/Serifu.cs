/*
 * Shows the sprite picked by SerifuNo every frame and, once 15 seconds have passed, raises its
 * alpha linearly over 3 seconds.
 */
using UnityEngine;

public class Serifu : MonoBehaviour {
	public Sprite[] spNo;
	private SpriteRenderer MainSpriteRenderer;
	public int SerifuNo;
	private float currentRemainTime;	//現在の残り時間
	private float cntTime;
	private float fadeInTime = 3f;
	private float StartTime = 15f;
	void Start () {
		MainSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();	//同じオブジェクトにあるSpriteRendererを取得
		currentRemainTime = fadeInTime;	//fadeInTimeを現在の残り時間にも反映させる
	}

	void Update () {
		// Reassigned every frame, so changing SerifuNo switches the sprite at once.
		MainSpriteRenderer.sprite = spNo [SerifuNo];

		cntTime += Time.deltaTime;
		if (cntTime > StartTime) {
			fadeIn ();
		}
	}

	void fadeIn () {
		currentRemainTime -= Time.deltaTime;	//残り時間を減らす
		// Example: 1.5 seconds into the fade, 1.5 of 3 seconds remain, so alpha is 0.5.
		float alpha = 1 - (currentRemainTime / fadeInTime);	//残り時間を割合に変換
		Color pColor = MainSpriteRenderer.color;	//現在のSpriteRenderer.colorを取得
		pColor.a = alpha;	//取得したalpha(透明度)を代入
		MainSpriteRenderer.color = pColor;	//pColorをSpriteRenderer.colorに再代入
	}

}
