/*
 * Holds game-wide settings and state as statics and constants that other scripts read and write
 * directly, with no instance needed. These include per-player life, gauge speed and shot power
 * carried between scenes, score and kill counters, credits, and start, clear and game-over flags.
 */
using UnityEngine;

public class MainGameCtrl : MonoBehaviour {

    /// <summary>
    /// GameMode takes one of these values as the gauge level a player needs before firing, so a
    /// higher value demands more of the 0–100 charge.
    /// </summary>
    public const float ModeEasy = 30f;
    public const float ModeNomal = 70f;
    public const float ModeHard = 90f;

    public static int BonusCreditCnt = 1 ;
	public static int BonusCreditPoint = 30000 ;

	public static int Player1_Life ;
	public static int Player2_Life ;

	public static float Player1_HeSpeed ;
	public static float Player2_HeSpeed ;

	public static float Player1_HePower ;
	public static float Player2_HePower ;

	public static float GameMode = ModeNomal;
	public static int GameClearCnt = 0;
	public static int MaxEnemyCnt = 15 ;
	public static int EnemyCnt = 0;
	public static int GameScore = 0 ;
	public static int RecordScore = 0 ;
	public static int RecordHit = 0 ;
	public static int KillEnemyCnt = 0;
	public static int KillBossCnt = 0;
	public static bool flagClear = false;
	public static bool flagStart = false ;
	public static int DefCredit = 4 ;
	public static int Credit = DefCredit ;

	public static int maxBound = 6;

	public static float DefHePower = 1.8f ;
	public static float DefHeSpeed = 30f ;

	public const float Max_HePower = 10f ;
	public const float Max_HeSpeed = 100f ;

	public const int Max_Life = 3;
 
	/// <summary>
	/// Play-area bounds in world units: MyCtrl clamps x to LEFT..RIGHT inside a BorderLR trigger
	/// and checks y against TOP before jumping and against BOTTOM before dropping.
	/// </summary>
	public const float AREA_TOP =10f;
	public const float AREA_BOTTOM =-4;
	public const float AREA_RIGHT = 6.4f;
	public const float AREA_LEFT = -6.4f;

	public static bool flagContinue = false ;
	public static bool flagGameOver = false ;
	public static int ComboCnt = 0 ;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
