/*
 * Drives one player character from input axes and buttons whose names end in PlayerNo, moving a
 * Rigidbody2D, charging a 0–100 shot gauge that fires WeaponNomal prefabs, and throwing a held
 * nigiri. Start copies life, power and speed from the MainGameCtrl statics for PlayerNo 1 or 2.
 * Update handles the gauge, firing, jumping, dropping through platforms, facing and an
 * idle-position reset. FixedUpdate sets grounded and horizontal velocity and toggles the
 * collider's trigger mode. Enemy_AT hits go through MyDamage, whose cooldown and life count decide
 * when the player pauses until a credit is spent.
 */
using UnityEngine;

public class MyCtrl : MonoBehaviour {
	public int PlayerNo ;
	// 新しく宣言したLayerMask型の変数groundLayer
	public LayerMask groundLayer;
	public float MySpeed = 5.0f;
	public float MyJump = 550.0f;
	public int MyLife = 2;
	public GameObject DiePrefab;
	Vector2 MyScale;
	private bool FacingRight = true;

	bool grounded;
	Rigidbody2D rd;
	CircleCollider2D cd;

	float InputX;
	float InputY;

	/// <summary>
	/// Y position from the previous FixedUpdate; dropping below it turns the collider solid again.
	/// </summary>
	float bkPosY;

	public float HeSpeed = 30f;
	/// <summary>
	/// Charge from 0 to 100; firing needs at least MainGameCtrl.GameMode.
	/// </summary>
	public float HeGauge = 100f;
	public float HePower = 5;

	/// <summary>
	/// Set when life reaches 0; Update then only waits for a start press while credit remains.
	/// </summary>
	bool MyPouse;

	bool flagHold;
	bool flagFall ;

	public int cntBubuzera = 0;

	public GameObject weaponPrefab;
	public GameObject[] shotPrefab ;
	public GameObject nigiriPrefab;
	public GameObject maxPrefab;
	bool flagMaxEffect ;
	bool flagNigiri;

	/// <summary>
	/// Accumulates deltaTime × HeSpeed; HeGauge is this value clamped to 0..100.
	/// </summary>
	float timeHeCnt;
	float timeNoDamage = 2f;
	/// <summary>
	/// Seconds since the last hit; MyDamage acts only once this reaches timeNoDamage.
	/// </summary>
	float timeDamageCnt = 2f;

	EnemyMaster enmInfo;

	GameObject BrosPlayerObj2;
	GameObject BrosPlayerObj1;


	AudioSource SoundHouhi;
	public AudioClip[] SE;

	/// <summary>
	/// When false, MyDamage plays no sound and spawns no death effect; Start clears it for its own
	/// call.
	/// </summary>
	bool flagNamu = false;


	/// <summary>
	/// Position sampled every timeLimit seconds for the idle reset in Update.
	/// </summary>
	float BKX;
	float BKY;
	float TimeCnt;
	const float timeLimit = 5f;


	// Use this for initialization
	void Start () {
		
		// A PlayerNo other than 1 or 2 keeps the inspector defaults for life, power and speed.
		if (PlayerNo == 1) {
			MyLife = MainGameCtrl.Player1_Life ;
		}

		if (PlayerNo == 2) {
			MyLife = MainGameCtrl.Player2_Life ;
		}

		if (PlayerNo == 1) {
			HePower = MainGameCtrl.Player1_HePower ;
		}

		if (PlayerNo == 1) {
			HeSpeed = MainGameCtrl.Player1_HeSpeed ;
		}

		if (PlayerNo == 2) {
			HePower = MainGameCtrl.Player2_HePower ;
		}

		if (PlayerNo == 2) {
			HeSpeed = MainGameCtrl.Player2_HeSpeed ;
		}

		rd = GetComponent<Rigidbody2D>();
		cd = GetComponent<CircleCollider2D>();

		// The default weapon is shotPrefab[0], so the array needs at least one element.
		ChangeWeapon(0);

		// A negative x scale means facing right (see the flip in Update), matching FacingRight
		// starting true.
		MyScale = new Vector2(1f , 1f);
		transform.localScale = new Vector2(-MyScale.x, MyScale.y);

		flagHold = false;
		// Both are found by object name; the continue logic reads the other player's MyCtrl
		// through them.
		BrosPlayerObj2 = GameObject.Find("Player2");
		BrosPlayerObj1 = GameObject.Find("Player1");

		SoundHouhi = GetComponent<AudioSource> ();
		flagNamu = false;
		// With flagNamu false and timeDamageCnt at its starting 2, this silent call always costs a
		// life: LoadMain's 4 becomes 3, and in one-player mode player 2's 0 stays 0 and pauses
		// that player until a credit is spent.
		MyDamage ();
		flagNamu = true;
		timeDamageCnt = 0f;


	}

	void ChangeWeapon(int n){
		weaponPrefab = shotPrefab [n] ;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKey("escape")) {
			Application.Quit();
			Time.timeScale = 0f;
		}

		// Nothing below runs until MainGameCtrl.flagStart is set.
		if (!MainGameCtrl.flagStart) {
			return ;
		}

		if (MyPouse) {
			HeGauge = 0 ;
			// A start press with credit left revives the player with 3 lives, spends one credit,
			// refills the gauge and restarts the hit cooldown.
			if ( Input.GetButtonDown("GameStart_Player" + PlayerNo ) && MainGameCtrl.Credit > 0) {
					MyLife = 3 ;

				MainGameCtrl.Credit -= 1 ;
					MyPouse = false;
					flagHold = false;
					HeGauge = 100f ;
					timeDamageCnt = 0f ;

				if (PlayerNo == 1) {

				// Respawns 2 units above the partner if that partner has life left, otherwise at
				// the origin.
				MyCtrl brosInfo2 =  BrosPlayerObj2.GetComponent<MyCtrl> ();

				if (brosInfo2.MyLife > 0) {

					Vector3 playerObj = BrosPlayerObj2.transform.position;
					this.transform.position =  new Vector3(playerObj.x, playerObj.y + 2f, playerObj.z ) ;

				} else {
					this.transform.position = new Vector3(0,0,0) ;
				}
			}

				if (PlayerNo == 2) {

				MyCtrl brosInfo1 =  BrosPlayerObj1.GetComponent<MyCtrl> ();

				if (brosInfo1.MyLife > 0) {

					Vector3 playerObj = BrosPlayerObj1.transform.position;
					this.transform.position =  new Vector3(playerObj.x, playerObj.y + 2f, playerObj.z ) ;

				} else {
					this.transform.position = new Vector3(0,0,0) ;
				}
			}
		}
			// Paused players skip all movement and firing.
			return ;

		}


		// With HeSpeed 30 the gauge gains 30 per second, so filling from 0 to 100 takes about 3.3
		// s; once HeGauge reaches 100 this block stops until a shot resets it.
		if(HeGauge < 100f){
			timeHeCnt += Time.deltaTime * HeSpeed;
			HeGauge = Mathf.Clamp( timeHeCnt, 0f, 100f);

			if (timeHeCnt > 100f) {
				timeHeCnt = 0f;
			}
		}

		// Spawns the ready effect once per charge, parented so it follows the player;
		// flagMaxEffect is cleared only when a shot is fired.
		if (HeGauge >= MainGameCtrl.GameMode && !flagMaxEffect) {
			GameObject prefab = Instantiate (maxPrefab, transform.position + new Vector3 (0f, 0f, 0f), transform.rotation);
			prefab.transform.parent = this.gameObject.transform;
			flagMaxEffect = true;
		}

		timeDamageCnt += Time.deltaTime;

		// Shot lifetime grows with charge: a gauge of 90 gives 90/150 = 0.6 s, while a full 100
		// gives 1 s plus a 1.5× larger shot and a different sound.
		if (Input.GetButtonDown("Fire_Player" + PlayerNo) && HeGauge >= MainGameCtrl.GameMode) {
			Animator anim = GetComponent<Animator>();
			anim.SetTrigger("KeyHouhi") ;
			GameObject prefab = Instantiate (weaponPrefab, transform.position + new Vector3(0f ,0.5f ,0 ), transform.rotation);
			WeaponNomal script = prefab.GetComponent<WeaponNomal>();
			if (HeGauge < 100f) {
				script.DESTROYTIME = HeGauge / 150f;
			}
			if (HeGauge == 100f) {
				script.DESTROYTIME = HeGauge / 100f ;

				prefab.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				if (HeGauge == 100f) {
					SoundHouhi.PlayOneShot (SE [1]);
				}
			}

			if (HeGauge < 100f) {
				SoundHouhi.PlayOneShot (SE [0]);
			}

			script.SPEED = HePower;
			script.flagRight= FacingRight;
			HeGauge = 0f ;
			timeHeCnt = 0 ;

			// Runs after the main shot, using the same weaponPrefab and HePower to add cntBubuzera
			// spread shots.
			AddHouhi ();
			flagMaxEffect = false;

			GetComponent<Animator> ().SetTrigger( "KeyWait" );

		}

		// Starts the hold; flagNigiri stays set until NigiriKeyOFF clears it and throws.
		if (Input.GetButtonDown ("Nigiri_Player" + PlayerNo) && !flagNigiri) {
			flagNigiri = true;
			GetComponent<Animator> ().SetTrigger( "KeyNigiri" );
			flagNigiri = true;
			SoundHouhi.PlayOneShot (SE [4]);
		}

		// Jumps only when grounded and not above AREA_TOP; zeroing velocity first gives every jump
		// the same height.
		if (Input.GetButtonDown("Jump_Player" + PlayerNo) && grounded == true) {
			Vector3 playerPos = this.transform.position ;
			if (playerPos.y <= MainGameCtrl.AREA_TOP) {
				rd.velocity = Vector2.zero;
				rd.AddForce(Vector2.up * MyJump);
			}
		}

		if (grounded) {

			InputY = Input.GetAxisRaw ("Fall_Player" + PlayerNo);
			// The keyboard drop axis wins; any value under 1 falls back to the joypad axis.
			if (InputY < 1f) {
				InputY = Input.GetAxisRaw ("JoyPad_Down_Player" + PlayerNo);
			}

			// flagFall allows one drop per press and resets only after the axis returns to 0.
			if (InputY == 0f) {
				flagFall = false;
			}
				
			if (InputY > 0f && !flagFall) {

				Vector3 playerPos = this.transform.position ;
				if (playerPos.y >= MainGameCtrl.AREA_BOTTOM) {
					// Turns the collider into a trigger and shifts the player down one unit
					// through the platform; FixedUpdate makes it solid again once falling.
					cd.isTrigger = true;
					transform.Translate (transform.up * -1f);
					flagFall = true;
				}
			}
		}


		// Reads the keyboard axis first and the joypad axis only when the keyboard gives 0.
		InputX = Input.GetAxisRaw ("Key_RightLeft_Player" + PlayerNo);
		if (InputX == 0f) {
			InputX = Input.GetAxisRaw ("JoyPad_RightLeft_Player" + PlayerNo); 
		}

		Vector2 localScale = default(Vector2);
		// FacingRight updates even while flagHold is set, so shots still follow the input
		// direction.
		if ((InputX > 0 && !FacingRight) || (InputX < 0 && FacingRight)) {
			FacingRight = InputX > 0;
			if (FacingRight) {
				localScale.x = -MyScale.x;
			}
			if (!FacingRight) {
				localScale.x = MyScale.x;
			}

			// ホールドしている時は反転しない
			if (!flagHold) {
				transform.localScale = new Vector2 ( localScale.x, MyScale.y);
			}
		}

		// During a hold, movement input only triggers NigiriF and skips the run animation and idle
		// check.
		if (flagNigiri) {
			if (InputX != 0f) {
				Animator anim = GetComponent<Animator>();
				anim.SetTrigger("NigiriF") ;
			}
			return ;
		}

		if (InputX != 0f) {
			GetComponent<Animator> ().SetBool ("KeyRun", true);
		}
		if(InputX == 0f){
			GetComponent<Animator> ().SetBool ("KeyRun",false);
		}

		// Every 5 s, an x and y exactly equal to the last sample move the player to the origin.
		TimeCnt += Time.deltaTime;
		if (TimeCnt > timeLimit) {
			if (BKX == transform.position.x) {
				if (BKY == transform.position.y) {
					transform.position = new Vector3(0,0,0) ;
				}
			}

			BKX = transform.position.x;
			BKY = transform.position.y;
			TimeCnt = 0f ;

		}

	}

		void FixedUpdate()
		{
			// 頭より足に行きやすくする
			grounded = Physics2D.Linecast(transform.position + transform.up * -0.4f,
				transform.position - transform.up * -0.1f, groundLayer);

			// Horizontal velocity is MySpeed × raw input and keeps the current vertical speed;
			// holding or nigiri leaves velocity untouched.
			if (!flagHold && !flagNigiri) {
				rd.velocity = new Vector2 (MySpeed * InputX, rd.velocity.y);
				GetComponent<Animator> ().SetBool ("KeyJump", grounded);
			}


			// In the air the collider is a trigger so the player passes up through platforms; once
			// y falls below the last step it turns solid and can land.
			if (!grounded) {
				cd.isTrigger = true;
			}
			if ((transform.position.y) < bkPosY) {
				cd.isTrigger = false;
			}
			bkPosY = transform.position.y;
		}
		/// <summary>
		/// Spawns cntBubuzera extra shots with the main shot's speed and direction and a random
		/// vertical velocity from -6 to 6; their DESTROYTIME keeps the prefab value.
		/// </summary>
		void AddHouhi(){
			for (int i = 0; i < cntBubuzera; i++) {
				GameObject prefab = Instantiate (weaponPrefab, transform.position + new Vector3(0 ,0.5f ,0) , transform.rotation);
				WeaponNomal script = prefab.GetComponent<WeaponNomal>();
				script.SPEED = HePower;
				script.flagRight= FacingRight;
				script.Angle = Random.Range (-6f, 6f) ;
			}
		}

	public void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.tag == "BorderLR") {
			float posX = Mathf.Clamp(transform.position.x, MainGameCtrl.AREA_LEFT, MainGameCtrl.AREA_RIGHT);
			Vector3 playerObj = this.transform.position;
			this.transform.position = new Vector3(posX, playerObj.y, playerObj.z) ;
		}
		// Destroy takes effect at frame end, so PushObj can still set the attacker's velocity to
		// twice the player's.
		if(other.gameObject.tag == "Enemy_AT"){
			MyDamage ();
			Destroy(other.gameObject);
			PushObj(other);
		}


	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Item"){
			SoundHouhi.PlayOneShot (SE [3]);
		}
	}

	public void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Enemy_AT") {
			MyDamage ();
			Destroy(other.gameObject);
		}

	}

	public void OnParticleCollision(GameObject objct){

		if (objct.gameObject.tag == "Enemy_AT") {
			MyDamage ();
			Destroy(objct.gameObject);
		}

	}

	void PushObj(Collider2D other){
		Rigidbody2D rbody = other.gameObject.GetComponent<Rigidbody2D>();
		rbody.velocity = rd.velocity * 2f;
	}

	/// <summary>
	/// Hits within timeNoDamage (2 s) of the last are ignored. A hit costs one life; at 0 the
	/// player pauses at y -8 and, when flagNamu is set, leaves a death effect that is removed after
	/// 5 s.
	/// </summary>
	void MyDamage() {
		if (timeDamageCnt >= timeNoDamage) {
			if (flagNamu) {
				SoundHouhi.PlayOneShot (SE [2]);
			}
			rd.velocity = Vector2.zero;
			rd.AddForce(Vector2.up * (MyJump / 2));
			rd.velocity = Vector2.zero;
			timeDamageCnt = 0f;
			MyLife--;
			if (MyLife <= 0) {
				if (flagNamu) {
					GameObject dieobj = Instantiate (DiePrefab, transform.position, transform.rotation);
					Destroy (dieobj, 5.0f);
				}
				MyLife = 0;
				MyPouse = true;
				this.transform.position = new Vector3(0, -8 , 0);
        
			}
		}
	}

	/// <summary>
	/// Ends the hold by clearing flagNigiri, then throws nigiriPrefab half a unit ahead on the
	/// facing side with upward velocity 3.
	/// </summary>
	public void NigiriKeyOFF(){
		GetComponent<Animator> ().SetTrigger( "NigiriOff" );
		flagNigiri = false;

		float playerPosX = 1f;
		if (FacingRight) {
			playerPosX = 1f;
		}
		if (!FacingRight) {
			playerPosX = -1f ;
		}

		// flagRight stays false, so WeaponNigiri multiplies by +1 and direction comes from SPEED:
		// +1.7 right, -1.7 left.
		GameObject prefab = Instantiate (nigiriPrefab, transform.position + new Vector3(0.5f * playerPosX ,0.5f ,0) , transform.rotation);
		WeaponNigiri script = prefab.GetComponent<WeaponNigiri>();
		script.SPEED = 1.7f * playerPosX;
		script.Angle = 3f;
	}
}
