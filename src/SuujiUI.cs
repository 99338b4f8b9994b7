/*
 * Shows one digit of a number string that is read each frame from the parent's SendNum component,
 * using sprite spNo[d] for digit d.
 */
using UnityEngine;

public class SuujiUI : MonoBehaviour {

	// 数字の桁の位置
	public int digit = 1;
	public bool flagDrawZero ;
	SpriteRenderer MainSpriteRenderer;

	public Sprite[] spNo;

	string setNum ;

	private GameObject parentObj;

	// Use this for initialization
	void Start () {
		MainSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		parentObj = transform.parent.gameObject;

	}
	
	// Update is called once per frame
	void Update () {

		SendNum script = parentObj.GetComponent<SendNum>();
		if (!script) {
			return ;
		}

		setNum = script.number ;
		// A null number hides the sprite.
		if (setNum == null) {

			MainSpriteRenderer.enabled = false;
			return;
		}
		MainSpriteRenderer.enabled = true;

        // digit counts from the right: for "305", digit 1 shows 5 and digit 3 shows 3, while digit
        // 4 shows spNo[0] if flagDrawZero is set and nothing otherwise. int.Parse needs the
        // character to be 0–9.
        if ( digit > 0 && setNum.Length >= digit) {
			// 数字の桁を取得
			int zurashiNo = setNum.Length - digit;
			// 数字を取得
			string num = setNum.Substring(zurashiNo, 1);
			// 数字のUIを更新
			MainSpriteRenderer.sprite = spNo[int.Parse(num)];

		} else if (flagDrawZero) {
			MainSpriteRenderer.sprite = spNo[0];
		} else {
			MainSpriteRenderer.enabled = false;
		}
	}
}
