/*
 * Adds up frame time, and after StartTime (25 s) raises its sprite's alpha toward 1 over
 * fadeInTime (3 s) by counting currentRemainTime down each frame.
 */
using UnityEngine;

public class Staff : MonoBehaviour {

	SpriteRenderer MainSpriteRenderer;

	float currentRemainTime; // 現在の残り時間
	float cntTime;
	float fadeInTime = 3f; // フェードイン時間
	private float StartTime = 25f;

	// Use this for initialization
	void Start () {
		MainSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		currentRemainTime = fadeInTime;

	}
	
	// Update is called once per frame
	void Update () {
		cntTime += Time.deltaTime;

		if(cntTime > StartTime){
			fadeIn ();
		}

	}
	 
	void fadeIn(){
		currentRemainTime -= Time.deltaTime;
		// At 1.5 s into the fade, alpha is 1 - 1.5/3 = 0.5.
		float bufA = 1f - (currentRemainTime / fadeInTime);
		Color bufColor = MainSpriteRenderer.color;
		bufColor.a = bufA;
		MainSpriteRenderer.color = bufColor;
	}
}
