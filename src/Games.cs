/*
 * Runs one stage. It starts play after a one-second delay, updates the score, credit and
 * enemies-left displays, and resets combos that time out. Through MainGameCtrl's shared flags and
 * counters it detects clear, both players down, and game over. On clear it waits, saves records,
 * carries both players' life and He stats forward, and loads the next scene or the ending. On game
 * over it saves and returns to the title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Games : MonoBehaviour {


	public string NextScene;

	public string StageNumber;
	public int SetBossCnt;
	public int BossCnt;

	public int SetHenchCnt;
	public int HenchCnt;

	public GameObject infHench;
	public GameObject infBoss;
	public int EnemyLevel;
	private GameObject stageObj;
	float timeCnt;

	//--Combo
	float cmbTimeCnt;
	private int bkCombo;


	private GameObject BrosPlayerObj1;
	private GameObject BrosPlayerObj2;
	private MyCtrl p1;
	private MyCtrl p2;

	public GameObject ContinuePrefab;
	float GTimeCnt;
	public GameObject parentObj;


	GameObject ScoreObj;
	GameObject HenchObj;
	GameObject BossLifeObj;
	GameObject CreditObj;


	public GameObject ClearPrefab;

	AudioSource audioSource;


	float waitTime =1f;
	float cmbTime =3;
	float GameOverTime =7.5f;

	// Use this for initialization
	void Start () {
		MainGameCtrl.EnemyCnt  = 0;
		//--ステージ表示
		stageObj = GameObject.Find ("Stage");
		SendNum stageNoObj = stageObj.GetComponent<SendNum>();
		stageNoObj.number = StageNumber;


		//--インフォメーションの表示--//
		if (SetHenchCnt > 0) {
			// Panels are created only for goals above zero, so HenchObj stays null when
			// SetHenchCnt is 0. The update below checks the same count before using it.
			HenchObj = Instantiate (infHench, new Vector3 (0.36f, -0.20f, 0), Quaternion.identity);
			HenchObj.transform.parent = parentObj.transform;
		}

		if (SetBossCnt > 0) {
			BossLifeObj = Instantiate (infBoss, new Vector3 (1.14f, 5.12f, 0), Quaternion.identity);
			BossLifeObj.transform.parent = parentObj.transform;
		}

		BrosPlayerObj2 = GameObject.Find ("Player2");
		BrosPlayerObj1 = GameObject.Find ("Player1");
		p1 = BrosPlayerObj1.GetComponent<MyCtrl>();
		p2 = BrosPlayerObj2.GetComponent<MyCtrl>();

		ScoreObj = GameObject.Find ("Score");
		CreditObj = GameObject.Find ("Credit");

		audioSource = GetComponent<AudioSource>();
		audioSource.Play();
	}

	// Update is called once per frame
	void Update () {

		//スタート前ならカウントダウン
		if (!MainGameCtrl.flagStart) {
			timeCnt += Time.deltaTime;
			if (timeCnt > waitTime) {
				MainGameCtrl.flagStart = true;
				timeCnt = 0;
				// GameClear reuses this timer and waitTime, so once play has started the clear
				// sequence waits 10 seconds before saving and loading.
				waitTime = 10;
			}
		}

		//スコア更新＆コンボカウント
		SendNum cntScore = ScoreObj.GetComponent<SendNum> ();
		cntScore.number = MainGameCtrl.GameScore.ToString ();

		SendNum Credit = CreditObj.GetComponent<SendNum> ();
		Credit.number = MainGameCtrl.Credit.ToString ();


		//コンボクリア
		if (cmbTimeCnt > cmbTime) {
			cmbTimeCnt = 0;
			MainGameCtrl.ComboCnt = 0;
		}
		if (MainGameCtrl.ComboCnt != 0) {
			//コンボが増えていたら、コンボクリアのタイマーリセット
			if (bkCombo < MainGameCtrl.ComboCnt) {
				cmbTimeCnt = 0;
			} else {
				cmbTimeCnt += Time.deltaTime;
			}

			bkCombo = MainGameCtrl.ComboCnt;
		}

		// Clamped so extra kills never go past the stage goal; the clear test compares these
		// counts with the Set counts.
		HenchCnt = Mathf.Clamp(MainGameCtrl.KillEnemyCnt, 0, SetHenchCnt);
		BossCnt = Mathf.Clamp(MainGameCtrl.KillBossCnt, 0, SetBossCnt);



		//--インフォメーションの更新----//
		if (SetHenchCnt != 0) {

			// SendNum型のスクリプト情報cntEnemyObj。InfHenchからゲット
			SendNum cntEnemyObj = HenchObj.GetComponent<SendNum> ();
			int HenchLeft = Mathf.Clamp (SetHenchCnt - HenchCnt, 0, 99);
			cntEnemyObj.number = HenchLeft.ToString ();
		}


		//フラグ$ クリアかどうか 
		if (HenchCnt >= SetHenchCnt && BossCnt >= SetBossCnt) {

			//--ザコ敵は削除する--//
			GameObject[] AtcObjs = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach (GameObject item in AtcObjs) {
				Destroy (item);
			}
			AtcObjs = GameObject.FindGameObjectsWithTag ("Enemy_AT");
			foreach (GameObject item in AtcObjs) {
				Destroy (item);
			}


			//--クリアフラグを立てる--//
			if (!MainGameCtrl.flagClear) {
				audioSource.Stop();
				Instantiate (ClearPrefab, new Vector3 (0, 5, 0), Quaternion.identity);
			}
			MainGameCtrl.flagClear = true;
		}
		//クリアフラグが立ったら、設定値を保存し次へ遷移
		if (MainGameCtrl.flagClear) {
			GameClear ();

		}

		//--Continue Count Display--//
		if (p1.MyLife < 1 && p2.MyLife < 1 && !MainGameCtrl.flagContinue) {							
			Vector2 CtoffSet = new Vector2 (0, 0);
			Instantiate (ContinuePrefab, CtoffSet, Quaternion.identity);
			MainGameCtrl.flagContinue = true;
		}

		//--GameOverかどうか--//
		if (MainGameCtrl.flagGameOver) {
			audioSource.Stop();
			GTimeCnt += Time.deltaTime;
			// After 7.5 seconds the flags are cleared before loading, so the title and the next
			// game start without them.
			if (GTimeCnt > GameOverTime) {
				MainGameCtrl.flagContinue = false;
				MainGameCtrl.flagGameOver = false;
				SaveRecord();
				SceneManager.LoadScene("GameTitle");
			}
		}

		// クレジットぽいんとの計算
		if(MainGameCtrl.GameScore > MainGameCtrl.BonusCreditPoint*MainGameCtrl.BonusCreditCnt){
			MainGameCtrl.BonusCreditCnt++;
			MainGameCtrl.Credit++;
			MainGameCtrl.Credit = Mathf.Clamp(MainGameCtrl.Credit, 0, 99);
		}




	}
		
	void GameClear(){

		//クリアメッセージ出して、次のシーンへ

		timeCnt += Time.deltaTime;
		if (timeCnt > waitTime) {
			SaveRecord();
			//プレイヤーステータスの引継ぎ
			MyCtrl myUnityChan = BrosPlayerObj1.GetComponent<MyCtrl>();
			MyCtrl myUnityChan2 = BrosPlayerObj2.GetComponent<MyCtrl>();
			// Each player carries one extra life into the next stage.
			MainGameCtrl.Player1_Life = myUnityChan.MyLife+1;
			MainGameCtrl.Player2_Life = myUnityChan2.MyLife+1;
			MainGameCtrl.Player1_HeSpeed = myUnityChan.HeSpeed;
			MainGameCtrl.Player2_HeSpeed = myUnityChan2.HeSpeed;
			MainGameCtrl.Player1_HePower = myUnityChan.HePower;
			MainGameCtrl.Player2_HePower = myUnityChan2.HePower;

			MainGameCtrl.flagClear = false;
			MainGameCtrl.EnemyCnt  = 0;
			MainGameCtrl.KillEnemyCnt = 0;
			MainGameCtrl.KillBossCnt = 0;
			MainGameCtrl.flagStart = false;


			//エンディングへ
			if (MainGameCtrl.GameMode == MainGameCtrl.ModeEasy && MainGameCtrl.GameScore > 200000) {
				SceneManager.LoadScene ("Ending");
			} else {
				SceneManager.LoadScene (NextScene);
			}
		}
	}


	void SaveRecord(){

		// The score is stored only if it beats RecordScore, while the hit record is always
		// written.
		if(MainGameCtrl.GameScore > MainGameCtrl.RecordScore){
			PlayerPrefs.SetInt("MyScore", MainGameCtrl.GameScore);
		}
		PlayerPrefs.SetInt("MyHit", MainGameCtrl.RecordHit);



		PlayerPrefs.Save();
	}

}
