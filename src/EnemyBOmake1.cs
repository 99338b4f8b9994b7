/*
 * Boss built on BossMaster with the same movement, wall, ground and collision handling as the
 * other boss, but with its own stats and attacks. Update fires animator triggers from the target's
 * position: a vertical burst when the target is near horizontally but off its level, a ring attack
 * when level, and a timed horizontal volley. Every ActTime seconds it picks a player again and may
 * chase, jump, drop, turn or fire.
 */
using UnityEngine;

public class EnemyBOmake1 : BossMaster {
	
	public GameObject AtcPrefab;
	public GameObject AtcPrefab2;
	public GameObject AtcPrefab3;
	public GameObject AtcPrefab4;
	private float AddTime;
	private bool grounded = false;
	private float ShotWaitTime = 1f;
	private float ShotTimeCnt = 0f;
	

    protected Animator animator;
	
	// Use this for initialization
	void Start () {
		base.Start();
		
		// The integer value of GameMode is added to a base of 60.
		HP = 60 + (int)MainGameCtrl.GameMode;
		Speed = 3.5f;
		ActTime = 3f;
		Wizdom = 4;
		Point = 1000;
			audioSource.PlayOneShot(SE[2]);
		
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		if(!MainGameCtrl.flagStart){
			return;
		}
		transform.localScale = new Vector2(2.5f * -flagMuki, 2.5f);
		AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
		// The boss moves only in the run state, at 3.5 in the facing direction, and stands still
		// otherwise.
		if(currentState.fullPathHash == Animator.StringToHash("Base Layer.run_z5")){
			Speed = flagMuki*3.5f;
		}else{
			Speed = 0f;
		}
		GetComponent<Animator>().SetBool("grounded",grounded);
		GetComponent<Animator>().SetInteger("HP",HP);
		
		Vector3 playerpos = targetObj.transform.position;
		Vector3 mypos = transform.position;
		// The target must be within 3 units horizontally and more than 1 unit above or below. When
		// both hold, there is a 50% chance per frame of triggering Atack.
		if(playerpos.x > (mypos.x - 3.0f) && playerpos.x < (mypos.x + 3.0f)){
			if(playerpos.y > (mypos.y + 1.0f) || playerpos.y < (mypos.y - 1.0f)){
		  		if(Random.Range (0, 2) == 0 ){
					GetComponent<Animator>().SetTrigger("Atack");
		  		}
			}
		}
		// When the target is within 1 unit vertically, there is a 50% chance per frame of
		// triggering Atack3.
		if(playerpos.y > (mypos.y - 1.0f) && playerpos.y < (mypos.y + 1.0f) &&
		  Random.Range (0, 2) == 0 ){
				GetComponent<Animator>().SetTrigger("Atack3");
		}
		ShotTimeCnt += Time.deltaTime;
		// Every second, if the target is within 0.5 vertically, a 1-in-3 roll triggers Atack2.
		// With HP below 1, the method returns here without resetting the counter.
		if(ShotTimeCnt > ShotWaitTime){
			if(HP < 1){
				return;
			}
			if(playerpos.y - 0.5 < mypos.y &&
		   	   playerpos.y + 0.5 > mypos.y &&
		       Random.Range(0, 3) == 0) {
				GetComponent<Animator>().SetTrigger("Atack2");
			}
			ShotTimeCnt = 0f;
		}
		
		if(HP > 0){
			rd.velocity = new Vector2(Speed, rd.velocity.y);
		
			AddTime += Time.deltaTime;
			if(AddTime > ActTime){
				
				
				SetTarget();

				
					// With Wizdom 4 the range is 0 to 1, so this branch always runs. It moves
					// toward the target's level or faces it, then has a 1-in-3 chance to fire
					// Atack2.
					if(Random.Range (0, 5-Wizdom) == 0){
						if(targetObj.transform.position.y >= transform.position.y + 1.0f){
							MoveUP ();
						}else if(targetObj.transform.position.y <= transform.position.y - 1.0f){
							MoveDOWN ();
						}else if(targetObj.transform.position.x < transform.position.x){
							flagMuki = -1;
							Speed = flagMuki*Mathf.Abs(Speed);
						}else if(targetObj.transform.position.x >= transform.position.x){
							flagMuki = 1;
							Speed = flagMuki*Mathf.Abs(Speed);
						}
					
						if(Random.Range(0, 3) == 0){
							GetComponent<Animator>().SetTrigger ("Atack2");
						}
					}
					// Wizdom × 20 = 80, so a random jump or drop each has a 1-in-80 chance per
					// decision. A random turn has a 1-in-60 chance.
					if(Random.Range(0, Wizdom*20) == 0){
						MoveUP();
					}
					if(Random.Range(0, Wizdom*20) == 0){
						MoveDOWN ();
					}
					if(Random.Range(0, Wizdom*15) == 0){
						MoveTURN ();
					}

										
				AddTime = 0;
			}
		}
	}
	
	void FixedUpdate(){
		if(!MainGameCtrl.flagStart){
			return;
		}
		bool hit = Physics2D.Linecast(transform.position + transform.right * 0.1f * flagMuki, transform.position + transform.right * 1.3f * flagMuki, WallLayer);
		if(hit){
			MoveTURN();
		}
		// The boss counts as grounded if a line from 0.1 to 0.8 units below touches groundLayer.
		// While not grounded, its collider is a trigger.
		grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f, transform.position + transform.up * -0.8f, groundLayer);
		if(!grounded){
			cd.isTrigger = true;
		}
			
		// A lower height than in the last physics step means the boss is falling, so the collider
		// becomes solid again and the boss can land.
		if(transform.position.y < bkPosY){
			cd.isTrigger = false;
		}
		bkPosY = transform.position.y;
		if(HP > 0){
			rd.velocity = new Vector2(Speed, rd.velocity.y);
		}
	}
	
	void MoveUP(){
		// The boss jumps only when grounded and not above AREA_TOP. Velocity is zeroed so every
		// jump gets the same force.
		if(transform.position.y <= MainGameCtrl.AREA_TOP && grounded){
			cd.isTrigger = true;
			rd.velocity = Vector2.zero;
			rd.AddForce(Vector2.up * Jump);
		}
	}
	void MoveDOWN(){
		if(transform.position.y >= MainGameCtrl.AREA_BOTTOM && grounded){
			transform.Translate(transform.up * -1.2f);
		}
	}
	void MoveTURN(){
		flagMuki *= -1;
		Speed *= -1;
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		if(HP < 1){
			return;
		}
		if(other.gameObject.tag == "Ground"){
			return;
		}
		// Any non-ground collision picks a drop, a jump or a turn with equal chance.
		switch(Random.Range(0,3)){
		case 0:MoveDOWN();break;
		case 1:MoveUP ();break;
		case 2:MoveTURN();break;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Meteor"){
			audioSource.PlayOneShot(SE[0]);
		}
	}

	public void Atack(){
		audioSource.PlayOneShot(SE[1]);
		float x = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
		// Both shots start 1 unit directly above the boss. One flies up at 6 and the other down at
		// 6, each drifting 1 unit forward.
		x= 0;
		GameObject EnemyAtack2 = Instantiate(AtcPrefab2,transform.position + new Vector3(x, 1f, 0), Quaternion.identity);
		Rigidbody2D rd = EnemyAtack2.GetComponent<Rigidbody2D>();
		rd.velocity = new Vector2 (1f * flagMuki, 6f);
		GameObject EnemyAtack3 = Instantiate(AtcPrefab2,transform.position + new Vector3(x, 1f, 0), Quaternion.identity);
		Rigidbody2D rd2 = EnemyAtack3.GetComponent<Rigidbody2D>();
		rd2.velocity = new Vector2 (1f * flagMuki, -6f);
	}
	public void Atack2(){
		// Runs for i = 0 to 3, so four shots are fired at 20 forward. Each gets an integer gravity
		// from -5 to 4, which fans them out vertically.
		for(int i=0; i<=3; i++){
			float x = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
			x= 0;
			GameObject EnemyAtack = Instantiate(AtcPrefab,transform.position + new Vector3(x, 1f, 0), Quaternion.identity);
			Rigidbody2D rd = EnemyAtack.GetComponent<Rigidbody2D>();
			rd.gravityScale = Random.Range(-5, 5);
			rd.velocity = new Vector2 (20f * flagMuki, 0);
		}
	}
	public void Atack3(){
		audioSource.PlayOneShot(SE[3]);
		// Spawns one AtcPrefab3 above the boss without setting its velocity, so its movement is
		// left to the prefab.
		Instantiate(AtcPrefab3,transform.position + new Vector3(0, 1f, 0), Quaternion.identity);
	}
	public void Atack4(){
		// 360/10 is integer 36, so ten shots go out at 0, 36, …, 324 degrees, each at speed 10,
		// forming a ring.
		for(float a = 0; a < 360; a += (360/10)){
			Vector2 dir;
			dir.x = Mathf.Cos(Mathf.Deg2Rad * a) * 10;
			dir.y = Mathf.Sin(Mathf.Deg2Rad * a) * 10;
			
			// This works out to flagMuki, so with the 0.7 scaling the ring starts 0.7 units ahead
			// of the boss and 1 unit up.
			float x = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
			x*=0.7f;
			GameObject EnemyAtack = Instantiate(AtcPrefab4,transform.position + new Vector3(x, 1f, 0), Quaternion.identity);
			Rigidbody2D rd = EnemyAtack.GetComponent<Rigidbody2D>();
			rd.velocity = dir;
		}
	}
}
