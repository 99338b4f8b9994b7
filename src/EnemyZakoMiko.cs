/*
 * Drives a second EnemyMaster enemy that walks only in its run animation. When lined up with
 * targetObj it uses a close-range attack or a straight shot, and every ActTime seconds it may home
 * in, or jump, drop or turn at random. FixedUpdate handles wall turns, ground checks and the
 * switch between trigger and solid collider. Atack3 and Atack spawn the projectiles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class EnemyZakoMiko : EnemyMaster {


	public GameObject AtcPrefab;
	public GameObject AtcPrefab2;


	float AddTime;

	bool grounded;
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

		transform.localScale = new Vector2(1.5f*-flagMuki, 1.5f);


		//移動アニメーション中は移動する
		AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo (0);

		// Any other animation state, attacks included, stops horizontal movement for that frame.
		if (info.fullPathHash == Animator.StringToHash ("Base Layer.run_Miko") ){
			Speed = flagMuki*2.8f;
		} else {
			Speed = 0;
		}

		// Animatorへの変数のセッティング
		GetComponent<Animator> ().SetBool ("grounded", grounded);
		GetComponent<Animator> ().SetInteger ("HP", base.HP);

		//----塊波攻撃-------------------//
		Vector3 pos = targetObj.transform.position;
		Vector3 mypos = transform.position;
		// With the target within 1 unit horizontally, each frame has a 1-in-20 chance to trigger
		// Atack3. In the same roll it steps toward the target's height when the target is more
		// than 0.7 above or below.
		if(pos.x >mypos.x-1 && pos.x < mypos.x+1 ){
			if(Random.Range(0, 20)==0){
				GetComponent<Animator> ().SetTrigger ("Atack3");
				if(pos.y >mypos.y+0.7f){
					MoveUP();
				}
				if(pos.y <= mypos.y-0.7f){
					MoveDOWN();
				}
			}
		}


		//-----------Majic Atack--------------//
		ShotTimeCnt += Time.deltaTime;
		if (ShotTimeCnt > ShotWaitTime) {
			if (base.HP < 1) {
				return;
			}

			// 射線上にいたら、発射する
			if(pos.y-0.5 < mypos.y && pos.y+0.5 > mypos.y){
				GetComponent<Animator> ().SetTrigger ("Atack");
			}
			ShotTimeCnt = 0;
		}


		//----行動------//
		if (base.HP > 0) {
			rd.velocity = new Vector2 (Speed, rd.velocity.y);

			AddTime += Time.deltaTime;
			if (AddTime > ActTime){

				// With Wizdom 3 this is a 1-in-2 chance, and the else-chain does just one thing.
				// It moves vertically if the target is at least a unit above or below; otherwise
				// it faces the target, with an equal x counting as right.
				if (Random.Range (0, 5 - Wizdom) == 0) {
					//自分より上にいたら上に飛ぶ、下だったら下に行く
					if(targetObj.transform.position.y >= transform.position.y+1){
						MoveUP ();
					} else	
					if (targetObj.transform.position.y <= transform.position.y-1){
						MoveDOWN ();
					} else


					if(targetObj.transform.position.x < transform.position.x){
						flagMuki=-1;
						Speed = flagMuki*Mathf.Abs(Speed);
					}else
					if(targetObj.transform.position.x >= transform.position.x){
						flagMuki=1;
						Speed = flagMuki*Mathf.Abs(Speed);
					}

				}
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

		grounded = Physics2D.Linecast (transform.position + transform.up * -0.1f, transform.position + transform.up * -0.4f, groundLayer);
		if (!grounded) {
			// The collider is a trigger while airborne and turns solid again on any step where the
			// enemy is lower than on the last one.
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

		// Any collision makes it drop, jump or turn with equal odds. Drop and jump do nothing when
		// it is airborne or at the area limits.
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

	public void Atack3(){
		// ここに球の発射処理を書きます。
		audioSource.PlayOneShot (SE[1]);
		float MukiPos = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
		MukiPos = 0;

		GameObject ATPrefab = Instantiate(AtcPrefab,transform.position + new Vector3(MukiPos,0.5f,0),Quaternion.identity);
		var rd = ATPrefab.GetComponent<Rigidbody2D>();
		// The shot flies horizontally at 5 units per second in the facing direction, starting half
		// a unit up.
		rd.velocity = new Vector2(5f*flagMuki, 0);
	}

	public void Atack(){
		// ここに球の発射処理を書きます。
		audioSource.PlayOneShot (SE[2]);
		// localScale.x is -1.5·flagMuki, so this clamps to flagMuki. The shot starts 0.7 units
		// ahead and 1 up, then flies at 14 per second with a slight drop.
		float MukiPos = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
		MukiPos = MukiPos*0.7f;
		GameObject ATPrefab = Instantiate(AtcPrefab2,transform.position + new Vector3(MukiPos,1f,0),Quaternion.identity);
		var rd = ATPrefab.GetComponent<Rigidbody2D>();
		rd.velocity = new Vector2(14f*flagMuki, -1);
	}
}
