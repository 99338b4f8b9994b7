/*
 * Boss built on BossMaster. Each frame it faces its movement direction, runs only while the
 * animator is in its run state, and fires animator triggers by distance and chance. Every ActTime
 * seconds it picks a player again and randomly chases, jumps, drops or turns. FixedUpdate turns it
 * at walls and makes its collider a trigger while airborne, then solid again once it starts
 * falling. The public Atack methods spawn the projectiles themselves.
 */
using UnityEngine;

public class EnemyBMiko : BossMaster {
	
	public GameObject AtcPrefab;
	public GameObject AtcPrefab2;
	private float AddTime;
	private bool grounded = false;
	private float ShotWaitTime = 2f;
	private float ShotTimeCnt = 0f;
	
    protected Animator animator;
	
	// Use this for initialization
	void Start () {
		base.Start();
		
		// The integer value of GameMode is added, so harder modes add that many hit points.
		HP = 50 + (int)MainGameCtrl.GameMode;
		Speed = 2.5f;
		ActTime = 3f;
		Wizdom = 4;
		Point = 200;
		audioSource.PlayOneShot(SE[0]);
		
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		if(!MainGameCtrl.flagStart){
			return;
		}
		// With flagMuki 1 the x scale is -2.5, so the sprite mirrors whenever the direction
		// changes.
		transform.localScale = new Vector2(2.5f * -flagMuki, 2.5f);
		AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
		// Speed is nonzero only in the run state, so the boss stands still during attacks and
		// other animations.
		if(currentState.fullPathHash == Animator.StringToHash("Base Layer.run_Miko")){
			Speed = flagMuki*2.5f;
		}else{
			Speed = 0f;
		}
		GetComponent<Animator>().SetBool("grounded",grounded);
		GetComponent<Animator>().SetInteger("HP",HP);
		
		Vector3 playerpos = targetObj.transform.position;
		Vector3 mypos = transform.position;
		// When a player is within 1 unit horizontally, there is a 1-in-10 chance per frame to
		// trigger this attack. The boss also jumps or drops if the height gap is at least 0.7.
		if(playerpos.x > (mypos.x - 1.0f) && playerpos.x < (mypos.x + 1.0f) &&
		  Random.Range (0, 10) == 0 ){
				GetComponent<Animator>().SetTrigger("Atack3");
				if(playerpos.y > mypos.y + 0.7f){
					MoveUP ();
				}else if(playerpos.y <= mypos.y - 0.7f){
					MoveDOWN ();
				}
		}
		
		ShotTimeCnt += Time.deltaTime;
		// Every 2 seconds the boss triggers a shot if the target is within 0.5 vertically. While
		// HP is below 1, this returns early every frame without resetting the counter.
		if(ShotTimeCnt > ShotWaitTime){
			if(HP < 1){
				return;
			}
			if(playerpos.y - 0.5 < mypos.y &&
		   	   playerpos.y + 0.5 > mypos.y) {
				GetComponent<Animator>().SetTrigger("Atack");
			}
			ShotTimeCnt = 0f;
		}
		
		if(HP > 0){
			rd.velocity = new Vector2(Speed, rd.velocity.y);
		
			AddTime += Time.deltaTime;
			if(AddTime > ActTime){
				
				
				SetTarget();
					// With Wizdom 4 this is Random.Range(0, 1), which always returns 0, so the
					// boss always moves toward the target's level or faces it horizontally.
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
					}
					// Wizdom × 50 = 200, giving a 1-in-200 chance per decision. The turn below
					// uses 4 × 15 = 60.
					if(Random.Range(0, Wizdom*50) == 0){
						MoveUP();
					}
					if(Random.Range(0, Wizdom*50) == 0){
						MoveDOWN ();
					}
					if(Random.Range(0, Wizdom*15) == 0){
						MoveTURN ();
					}
				
					// On a 1-in-3 chance the boss faces the target and starts its spread attack
					// with a sound.
					if(Random.Range (0, 3) == 0){
						if(targetObj.transform.position.x < transform.position.x){
							flagMuki = -1;
							Speed = flagMuki*Mathf.Abs(Speed);
						}else if(targetObj.transform.position.x >= transform.position.x){
							flagMuki = 1;
							Speed = flagMuki*Mathf.Abs(Speed);
						}
						audioSource.PlayOneShot(SE[4]);
						GetComponent<Animator>().SetTrigger ("Atack2");
					}

				AddTime = 0;
			}
		}
	}
	
	void FixedUpdate(){
		if(!MainGameCtrl.flagStart){
			return;
		}
		// Checks a line from 0.1 to 1.3 units ahead in the facing direction against WallLayer, and
		// turns around on any hit.
		bool hit = Physics2D.Linecast(transform.position + transform.right * 0.1f * flagMuki, transform.position + transform.right * 1.3f * flagMuki, WallLayer);
		if(hit){
			MoveTURN();
		}
		// The boss counts as grounded if a line from 0.1 to 0.8 units below it touches
		// groundLayer.
		grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f, transform.position + transform.up * -0.8f, groundLayer);
		if(!grounded){
			cd.isTrigger = true;
		}
			
		// bkPosY holds the height from the previous physics step, so a lower height now means the
		// boss is falling and should land on solid ground again.
		if(transform.position.y < bkPosY){
			cd.isTrigger = false;
		}
		bkPosY = transform.position.y;
		if(HP > 0){
			rd.velocity = new Vector2(Speed, rd.velocity.y);
		}
	}
	
	void MoveUP(){
		// The boss can only jump from the ground and at or below AREA_TOP. Zeroing velocity first
		// makes every jump apply the same force of Jump.
		if(transform.position.y <= MainGameCtrl.AREA_TOP && grounded){
			cd.isTrigger = true;
			rd.velocity = Vector2.zero;
			rd.AddForce(Vector2.up * Jump);
		}
	}
	void MoveDOWN(){
		if(transform.position.y >= MainGameCtrl.AREA_BOTTOM && grounded){
			// Drops the boss 1.2 units instantly rather than through physics.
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
		// Any non-ground collision picks one of three moves with equal chance.
		switch(Random.Range(0,3)){
		case 0:MoveDOWN();break;
		case 1:MoveUP ();break;
		case 2:MoveTURN();break;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Meteor"){
			audioSource.PlayOneShot(SE[2]);
		}
	}

	public void Atack2(){
		// Runs for i = 0 to 6, so seven projectiles are fired. Each gets an integer gravity from
		// -10 to 9, which spreads the shots up and down.
		for(int i=0; i<=6; i++){
			// localScale.x is -2.5 × flagMuki, so this clamps to flagMuki (±1). Scaled by 0.7, it
			// puts the spawn point 0.7 units ahead in the facing direction.
			float x = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
			x*=0.7f;
			GameObject EnemyAtack = Instantiate(AtcPrefab2,transform.position + new Vector3(x, 1f, 0), Quaternion.identity);
			Rigidbody2D rd = EnemyAtack.GetComponent<Rigidbody2D>();
			rd.gravityScale = Random.Range(-10,10);
			rd.velocity = new Vector2 (15f * flagMuki, 1f);
		}
	}
	public void Atack3(){
		audioSource.PlayOneShot(SE[1]);
		float x = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
		// The spawn point is therefore 0.5 units directly above the boss's centre.
		x= 0;
		GameObject EnemyAtack = Instantiate(AtcPrefab,transform.position + new Vector3(x, 0.5f, 0), Quaternion.identity);
		Rigidbody2D rd = EnemyAtack.GetComponent<Rigidbody2D>();
		rd.velocity = new Vector2 (7f * flagMuki, 0);
	}
	public void Atack(){
		audioSource.PlayOneShot(SE[3]);
		float x = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
		x*=0.7f;
		GameObject EnemyAtack = Instantiate(AtcPrefab2,transform.position + new Vector3(x, 1f, 0), Quaternion.identity);
		Rigidbody2D rd = EnemyAtack.GetComponent<Rigidbody2D>();
		// A single fast shot, 18 units forward, angled slightly downward.
		rd.velocity = new Vector2 (18f * flagMuki, -1f);
	}
}
