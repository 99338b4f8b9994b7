using UnityEngine;
using UnityEngine.SceneManagement;

public class MainLoadScript : MonoBehaviour {

	void Start(){
        MainGameCtrl.GameMode = MainGameCtrl.ModeNomal;

        Screen.SetResolution (1024, 768, Screen.fullScreen);

		MainGameCtrl.GameScore = 0 ;
		MainGameCtrl.BonusCreditCnt = 1 ;
		MainGameCtrl.KillBossCnt = 0 ;
		MainGameCtrl.KillEnemyCnt = 0 ;

		MainGameCtrl.RecordScore = PlayerPrefs.GetInt("MyScore");

		MainGameCtrl.RecordHit = PlayerPrefs.GetInt("MyHit");

		MainGameCtrl.GameClearCnt = PlayerPrefs.GetInt("MyEndCnt");

	}

	public void SelectModeEasy(){
		MainGameCtrl.GameMode = MainGameCtrl.ModeEasy;
	}
	public void SelectModeNomal(){
        MainGameCtrl.GameMode = MainGameCtrl.ModeNomal;
	}
	public void SelectModeHard(){
        MainGameCtrl.GameMode = MainGameCtrl.ModeHard;
	}
	public void DeleteData(){

		MainGameCtrl.RecordHit = 0;
		MainGameCtrl.RecordScore = 0 ;
		MainGameCtrl.GameClearCnt = 0 ;

		PlayerPrefs.SetInt ("MyScore", MainGameCtrl.GameScore) ;
		PlayerPrefs.SetInt ("MyHit", MainGameCtrl.RecordHit) ;
		PlayerPrefs.SetInt ("MyEndCnt", MainGameCtrl.GameClearCnt) ;
		PlayerPrefs.Save ();
	}

	public void LoadMain(){
		SceneManager.LoadScene ("StageTitle1") ;

		MainGameCtrl.Player1_Life = 4 ;
		MainGameCtrl.Player2_Life = 0 ;

		MainGameCtrl.Player1_HePower = MainGameCtrl.DefHePower ;
		MainGameCtrl.Player1_HeSpeed = MainGameCtrl.DefHeSpeed ;

		MainGameCtrl.Player2_HePower = MainGameCtrl.DefHePower ;
		MainGameCtrl.Player2_HeSpeed = MainGameCtrl.DefHeSpeed ;

		MainGameCtrl.Credit = MainGameCtrl.DefCredit ;
	}

	public void LoadMain2P(){
		SceneManager.LoadScene ("StageTitle1") ;
		MainGameCtrl.Player1_Life = 4 ;
		MainGameCtrl.Player2_Life = 4 ;

		MainGameCtrl.Player1_HePower = MainGameCtrl.DefHePower ;
		MainGameCtrl.Player1_HeSpeed = MainGameCtrl.DefHeSpeed ;

		MainGameCtrl.Player2_HePower = MainGameCtrl.DefHePower ;
		MainGameCtrl.Player2_HeSpeed = MainGameCtrl.DefHeSpeed ;

		MainGameCtrl.Credit = MainGameCtrl.DefCredit - 1 ;
	}

	public void EndGame(){
		#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
		#else
		Application.Quit ();
		#endif
	}
}
