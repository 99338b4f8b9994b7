using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Record : MonoBehaviour {

	public Text text;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// Shows the saved records and the clear count each frame.
		text = GetComponent<Text>();
		text.text = "SCORE:"+MainGameCtrl.RecordScore+"  HIT:"+MainGameCtrl.RecordHit+"  E:"+MainGameCtrl.GameClearCnt;
	}

}
