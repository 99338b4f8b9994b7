/*
 * Drives one EnemyMaster enemy that walks only while its run animation plays and attacks through
 * animator triggers. Every ActTime seconds it may turn toward targetObj, or jump, drop or turn at
 * random. FixedUpdate line-casts for walls, the player ahead and the ground, and switches the
 * collider between trigger and solid. The AI, collisions and wall hits all share MoveUP, MoveDOWN
 * and MoveTURN.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class EnemyZako3 : EnemyMaster {


	public GameObject AtcPrefab;
	public GameObject AtcPrefab2;


	float AddTime;

	bool grounded;
	bool seached;
	bool meeted;
	float ShotTimeCnt = 0;
	float ShotWaitTime = 1f;
	protected Animator animator;




	// Use this for initialization

	void Start () {
		base.Start ();
		HP=2;
		Speed=2.3f;
		ActTime=2f;
		Wizdom = 3;
		Point = 30;
		MainGameCtrl.EnemyCnt++;
		animator = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
     	base.Update ();

		if (!MainGameCtrl.flagStart) {
			return;
		}

		// Facing right (flagMuki 1) gives an x scale of -1.5, and facing left gives 1.5.
		transform.localScale = new Vector2(1.5f*-flagMuki, 1.5f);


		//移動アニメーション中は移動する
		if (animator.GetCurrentAnimatorStateInfo (0).fullPathHash == Animator.StringToHash ("Base Layer.run_z3")) {
			// Speed is recomputed every frame from the animation state, so the 2.3 from Start and
			// any sign flip by MoveTURN last only until the next frame.
			Speed = flagMuki * 2.8f;
		} else {
			Speed = 0;
		}



		// Animatorへの変数のセッティング
		GetComponent<Animator> ().SetBool ("grounded", grounded);
		GetComponent<Animator> ().SetInteger ("HP", base.HP);

		//----征波-------------------//
		if (seached) {
			GetComponent<Animator> ().SetTrigger ("Atack2");
		}



		//-----------new Atack--------------//

		ShotTimeCnt += Time.deltaTime;
		if (ShotTimeCnt > ShotWaitTime) {
			if (base.HP < 1) {
				return;
			}

			if(Random.Range(0, 3)==0){
				GetComponent<Animator> ().SetTrigger ("Atack");
			}
			ShotTimeCnt = 0;
		}


		//----行動------//
		if (base.HP > 0) {
			rd.velocity = new Vector2 (Speed, rd.velocity.y);

			AddTime += Time.deltaTime;
			if (AddTime > ActTime){

				// Integer Random.Range excludes the upper bound, so with Wizdom 3 this is Range(0,
				// 2), a 1-in-2 chance to home in on the target.
				if (Random.Range (0, 5 - Wizdom) == 0) {
					//自分より上にいたら上に飛ぶ、下だったら下に行く
					if(targetObj.transform.position.y >= transform.position.y+1){
						MoveUP ();
					}
					if (targetObj.transform.position.y <= transform.position.y-1){
						MoveDOWN ();
					}


					if(targetObj.transform.position.x > transform.position.x){
						flagMuki=1;
						Speed = Mathf.Abs(Speed);
					}
					if(targetObj.transform.position.x < transform.position.x){
						flagMuki=-1;
						Speed = flagMuki*Mathf.Abs(Speed);
					}

				}
				// With Wizdom 3 this is Range(0, 9), so each of these three moves has its own
				// 1-in-9 chance, and several can happen in the same tick.
				if (Random.Range (0, Wizdom * 3) == 0) {
					MoveUP ();
				}
				if (Random.Range (0, Wizdom * 3) == 0) {
					MoveDOWN ();
				}
				if (Random.Range (0, Wizdom * 3) == 0) {
					MoveTURN ();
				}


				AddTime = 0;
			}
		}

	}





	void FixedUpdate(){
		if (!MainGameCtrl.flagStart) {
			return;
		}

		//正面に何かあるか
		var hit = Physics2D.Linecast(transform.position + transform.right*0.1f* flagMuki, transform.position + transform.right*0.7f*flagMuki, WallLayer);

		//ぶつかったら方向転換
		if (hit) {
			MoveTURN ();
		}
		seached = Physics2D.Linecast (transform.position + transform.right * 6 * flagMuki, transform.position + transform.right * 0.1f * flagMuki, PlayerLayer);

		grounded = Physics2D.Linecast (transform.position + transform.up * -0.1f, transform.position + transform.up * -0.4f, groundLayer);
		// The collider is a trigger while airborne and turns solid on any step where the enemy
		// sits lower than on the last step. It passes through colliders while rising and can land
		// on the way down.
		if (!grounded) {
			cd.isTrigger = true;
		}
		if (transform.position.y < bkPosY) {
			cd.isTrigger = false;
		}
		bkPosY = transform.position.y;

		if (base.HP > 0) {
			rd.velocity = new Vector2 (Speed, rd.velocity.y);
		}
	}


	void MoveUP()
	{
		// It jumps only from the ground at or below AREA_TOP, and velocity is zeroed first so the
		// force always acts from rest.
		if (transform.position.y <= MainGameCtrl.AREA_TOP && grounded) {
			cd.isTrigger = true;
			rd.velocity = Vector2.zero;	
			rd.AddForce (Vector2.up * Jump);      
		}
	}
	void MoveDOWN()
	{
		if (transform.position.y >= MainGameCtrl.AREA_BOTTOM && grounded) {
			transform.Translate(transform.up * -0.5f);      
		}
	}


	void MoveTURN(){

		flagMuki = flagMuki * -1;
		Speed = Speed * -1;

	}




	void OnCollisionEnter2D(Collision2D other) {

		ReAction ();

	}


	//---------------アクション切り替え---------------//
	void ReAction (){

		if (base.HP < 1) {
			return;
		}

		int MyRandom = Random.Range (0, 3);

		switch(MyRandom){
		case 0:
			MoveDOWN ();
			break;
		case 1:
			MoveUP ();
			break;

		case 2:

			MoveTURN ();
			break;

		default:
			MoveTURN ();
			break;
		}
	}

	public void MajicWide(){
		// ここに球の発射処理を書きます。
		audioSource.PlayOneShot (SE[1]);
		float MukiPos = Mathf.Clamp(transform.localScale.x * -0.1f, -1, 1);
		MukiPos = 0;

		GameObject ATPrefab = Instantiate(AtcPrefab,transform.position + new Vector3(MukiPos,1.3f,0),Quaternion.identity);
		ATPrefab.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
	}

	public void MajicFire(){
		// ここに球の発射処理を書きます。
		audioSource.PlayOneShot (SE[2]);
		for (int i = 0; i<=1; i++) {

			// localScale.x is -1.5·flagMuki, so this clamps to flagMuki and each shot starts 0.7
			// units ahead and 1 unit up.
			float MukiPos = Mathf.Clamp (transform.localScale.x * -1, -1, 1);
			MukiPos = MukiPos * 0.7f;
			GameObject ATPrefab = Instantiate (AtcPrefab2, transform.position + new Vector3 (MukiPos, 1f, 0), Quaternion.identity);
			ATPrefab.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
			var rd = ATPrefab.GetComponent<Rigidbody2D> ();
			// Each of the two shots gets its own random vertical speed between -6 and 6.
			rd.velocity = new Vector2 (6f * flagMuki, Random.Range (-6f, 6f));

		}

	}
}
