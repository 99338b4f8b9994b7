/*
 * Base class for the bosses. Start caches the components and both player objects. SetTarget
 * chooses which player to chase. Update runs the death fade and a stuck check. Subclasses call
 * base.Start before setting their own stats, and base.Update at the top of their own Update.
 */
using UnityEngine;

public class BossMaster : MonoBehaviour {
	public int HP;
	public int flagMuki = 1;
	public float Speed;
	public float Jump = 350f;
	public Rigidbody2D rd;
	public int Point;
	public LayerMask groundLayer;
	public LayerMask WallLayer;
	public LayerMask PlayerLayer;
	public CircleCollider2D cd;
	public float bkPosY;
	public GameObject targetObj;
	private GameObject Player1;
	private GameObject Player2;
	public float ActTime;
	public int Wizdom;
	public GameObject piyoObj;
	private float BKX;
	private float BKY;
	private float TimeCnt;
	private const float timeLimit = 3f;
	
	public GameObject MeteorPrefab;
	
	private float currentRemainTime;
	public float fadeTime = 2f;
	private SpriteRenderer spRenderer;
	
	public AudioSource audioSource;
	public AudioClip[] SE;

	public void Start () {
		Player1 = GameObject.Find("Player1");
		Player2 = GameObject.Find("Player2");
		targetObj = Player1;
		audioSource = gameObject.GetComponent<AudioSource>();
	
		rd = GetComponent<Rigidbody2D>();
		cd = GetComponent<CircleCollider2D>();
		currentRemainTime = fadeTime;
		spRenderer = GetComponent<SpriteRenderer>();
	}
	
	/// <summary>
	/// If both players are alive, a coin flip picks one; if only one is alive, that one is picked.
	/// Otherwise targetObj keeps its last value, which includes the case where one MyLife is
	/// negative.
	/// </summary>
	public void SetTarget(){
		MyCtrl pm1 = Player1.GetComponent<MyCtrl>();
		MyCtrl pm2 = Player2.GetComponent<MyCtrl>();
		if(pm1.MyLife > 0 && pm2.MyLife > 0){
				if(Random.Range(0,2) == 0){
					targetObj = Player1;
				}else{
					targetObj = Player2;
				}
		}else if(pm1.MyLife > 0 && pm2.MyLife == 0){
			targetObj = Player1;
		}else if(pm2.MyLife > 0 && pm1.MyLife == 0){
			targetObj = Player2;
		}
	}

	public void Update () {
		// Runs every frame while HP is below 1; the kill is counted on the fade's first frame only.
		if(HP < 1){
			if(currentRemainTime == fadeTime){
				MainGameCtrl.KillBossCnt ++;
			}
			Toumei ();
		}
		TimeCnt += Time.deltaTime;
		// Every 3 seconds the position is compared with the one saved at the last check. Only an
		// exact match on both axes, meaning no movement at all, sends the boss back to the origin.
		if(TimeCnt > timeLimit){
			if(BKX == transform.position.x){
				if(BKY == transform.position.y){
					transform.position = new Vector3(0, 0, 0);
				}
			}
			BKX = transform.position.x;
			BKY = transform.position.y;
			TimeCnt = 0;
		}
	}
	
	void Toumei(){
		currentRemainTime -= Time.deltaTime;
		if(currentRemainTime <= 0.0f){
			Destroy (gameObject);
			// For example, Point 200, ComboCnt 3 and GameMode 2 give 600 + 10 = 610.
			MainGameCtrl.GameScore += Point * MainGameCtrl.ComboCnt + ((int)MainGameCtrl.GameMode)*5;
			return;
		}
		// Alpha falls linearly: with fadeTime 2 and 0.5 seconds left, alpha is 0.25.
		float alphaValue = currentRemainTime / fadeTime;
		Color spColor = spRenderer.color;
		spColor.a = alphaValue;
		spRenderer.color = spColor;
	}
}
