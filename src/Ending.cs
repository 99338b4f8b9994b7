/*
 * Chooses the ending picture from the game mode and the clear count, and adds a dialogue object
 * for repeat clears. After 41 seconds it adds one to the clear count, stores it under "MyEndCnt"
 * and loads NextStage.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Ending : MonoBehaviour {

	private SpriteRenderer MainSpriteRenderer; 
	public string NextStage;


	float cntTime;
	float waitTime = 41f;

	public GameObject ObjSerifu;
	public Sprite[] EndNo;
	public GameObject objStaff;

	// Use this for initialization
	void Start () {

		MainSpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>(); 
		//エンディングの表示変更
		if (MainGameCtrl.GameMode == MainGameCtrl.ModeEasy) {
			MainSpriteRenderer.sprite = EndNo [2];
			// This offsets the increment in Update, so an easy-mode ending leaves the stored clear
			// count unchanged.
			MainGameCtrl.GameClearCnt--;

		} else	if (MainGameCtrl.GameClearCnt == 0) {
			MainSpriteRenderer.sprite = EndNo [0];
		} else {
			MainSpriteRenderer.sprite = EndNo [1];
			int sno = Mathf.Clamp (MainGameCtrl.GameClearCnt, 0, 4);

			GameObject  serifu =  Instantiate(ObjSerifu, new Vector3(-4.4f, 1, 0), transform.rotation);
			Serifu serifuParent = serifu.gameObject.GetComponent<Serifu>(); 
			// The index is zero-based: a count of 1 gives 0, and any count of 4 or more gives 3.
			serifuParent.SerifuNo = sno-1;
		}

		Instantiate(objStaff, new Vector3(0, 0, 0), transform.rotation);
	}

	// Update is called once per frame
	void Update () {
		cntTime += Time.deltaTime;
		if (cntTime > waitTime) {
			MainGameCtrl.GameClearCnt++;
			PlayerPrefs.SetInt("MyEndCnt", MainGameCtrl.GameClearCnt);
			SceneManager.LoadScene(NextStage);
		}
	}
}
