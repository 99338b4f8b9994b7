/*
 * Counts the continue timer down from 9 and writes the whole seconds to the SendNum on this
 * object. It removes itself once either player has life again; when it reaches zero it starts the
 * game-over sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class CountDown : MonoBehaviour {



	int CTime;
	float ContinueTime = 9.0f;
	private MyCtrl p1;
	private MyCtrl p2;
	private GameObject BrosPlayerObj1;
	private GameObject BrosPlayerObj2;
	public GameObject gameoverPrefab;

	// Use this for initialization
	void Start () {
		BrosPlayerObj2 = GameObject.Find ("Player2");
		BrosPlayerObj1 = GameObject.Find ("Player1");
		p1 = BrosPlayerObj1.GetComponent<MyCtrl>();
		p2 = BrosPlayerObj2.GetComponent<MyCtrl>();
	}

	// Update is called once per frame
	void Update () {
		// At 0.8 per second the shown digit drops to 8 after 1.25 s, and the truncated value
		// reaches 0 once the timer falls under 1, about 10 s after the start.
		ContinueTime -= Time.deltaTime*0.8f;
		ContinueTime = Mathf.Clamp(ContinueTime, 0, 9);
		CTime = (int)ContinueTime;
		SendNum cdObj = GetComponent<SendNum> ();
		cdObj.number = CTime.ToString();

		if (CTime == 0) {
			MainGameCtrl.flagStart = false;
			Destroy(this.gameObject);

			MainGameCtrl.flagGameOver = true;
			GameObject GMobj =  Instantiate(gameoverPrefab, new Vector2(0, 0), Quaternion.identity);
			Destroy (GMobj,8);
		}
		if (p1.MyLife > 0 || p2.MyLife > 0) {
			MainGameCtrl.flagContinue = false;
			Destroy(this.gameObject);
		}
	}
}
