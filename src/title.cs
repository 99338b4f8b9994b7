/*
 * Shows spNo[titleNo] each frame and fades its sprite's alpha in over fadeInTime (5 s). When that
 * time runs out it sets flagFade, which stops the fade-in calls, and reloads the timer for a
 * fade-out.
 */
using UnityEngine;

public class title : MonoBehaviour {

    public Sprite[] spNo;
    SpriteRenderer MainSpriteRenderer;

    public int titleNo;

    private bool flagFade;
	float currentRemainTime; // 現在の残り時間
	float fadeInTime = 5f; // フェードイン時間
	float fadeOutTime = 0.2f; // フェードアウト時間

	// Use this for initialization
	void Start () {

		MainSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		currentRemainTime = fadeInTime;
		
	}
	
	// Update is called once per frame
	void Update () {

        MainSpriteRenderer.sprite = spNo[titleNo];

        if (!flagFade) {
            fadeIn ();
		}

	}

	void fadeIn(){
		currentRemainTime -= Time.deltaTime;

		// When the fade-in ends, the timer is loaded with fadeOutTime (0.2 s), which fadeOut
		// counts down before destroying the object.
		if (currentRemainTime <= 0f) {
			// fadeInTime秒たったらフェードインを終了
			currentRemainTime = fadeOutTime;
			flagFade = true;
		} else {
			// At 2 s into the 5 s fade, remain is 3 and alpha is 1 - 3/5 = 0.4.
			float bufA = 1f - (currentRemainTime / fadeInTime);
			Color bufColor = MainSpriteRenderer.color;
			bufColor.a = bufA;
			MainSpriteRenderer.color = bufColor;
		}
	}

	void fadeOut(){
		currentRemainTime -= Time.deltaTime ;

		if(currentRemainTime <=0f){
			Destroy (this.gameObject);
		} else {
			// Alpha falls from 1 to 0 as the 0.2 s timer runs out; at 0.1 s left it is 0.5.
			float bufA = currentRemainTime / fadeOutTime;
			Color bufColor = MainSpriteRenderer.color;
			bufColor.a = bufA;
			MainSpriteRenderer.color = bufColor;
		}
	}
}
