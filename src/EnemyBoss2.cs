/*
 * Drives a boss that walks only during its run animation, casts one attack whenever the player is
 * within 6 units ahead, and casts another at random. FixedUpdate casts the wall, sight and ground
 * lines and sets seached and grounded. Update maps these to animator parameters and, every ActTime
 * seconds, turns or changes level toward the target. MajicWide and MajicFire spawn the
 * projectiles, using flagMuki for direction. Everything waits on MainGameCtrl.flagStart.
 */
using UnityEngine;

public class EnemyBoss2 : BossMaster
{
    public GameObject AtcPrefab;
    public GameObject AtcPrefab2;

    private float AddTime;  //時間だけ加算処理を行うための変数
    private bool grounded;  //接地確認用の変数
    private bool seached;  //プレーヤー検出判定
    private float ShotTimeCnt = 0;  //弾の発射に使用する入力時間の計測
    private float ShotWaitTime = 1.0f;  //次の入力を受け付ける時間

    protected Animator animator;

    void Start()
    {
        base.Start();
        // Difficulty adds the integer value of GameMode to a base HP of 50.
        HP = 50 + (int)MainGameCtrl.GameMode;
        // Wizdom 5 makes the aiming roll Range(0, 0), which returns 0, so the boss aims on every
        // decision tick.
        Speed = 3.7f; ActTime = 3.0f; Wizdom = 5; Point = 200;
        audioSource.PlayOneShot(SE[0]);
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        base.Update();
        if (!MainGameCtrl.flagStart) return;
        transform.localScale = new Vector2(2.5f * -flagMuki, 2.5f);
        AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
        // Speed is 2.8 in the facing direction only while the run state plays; otherwise the boss
        // stands still.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.run_z3"))
        {
            Speed = flagMuki * 2.8f;
        }
        else
        {
            Speed = 0f;
        }
        GetComponent<Animator>().SetBool("grounded", grounded);
        GetComponent<Animator>().SetInteger("HP", HP);
        // The trigger is set on every frame the player stays in sight, not once per sighting.
        if (seached)
        {
            GetComponent<Animator>().SetTrigger("Atack2");
        }
        ShotTimeCnt += Time.deltaTime;
        // Once a second there is a 1 in 3 chance to trigger Atack. A boss with HP below 1 returns
        // here before the timer is reset, so every later frame stops at this point.
        if (ShotTimeCnt > ShotWaitTime)
        {
            if (HP < 1) return;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                GetComponent<Animator>().SetTrigger("Atack");
            }
            ShotTimeCnt = 0;
        }
        if (HP > 0)
        {
            rd.velocity = new Vector2(Speed, rd.velocity.y);
            AddTime += Time.deltaTime;
            if (AddTime > ActTime)
            {
                SetTarget();
                if (UnityEngine.Random.Range(0, 5 - Wizdom) == 0)
                {
                    // Only one action is taken: a vertical move comes first, otherwise the boss
                    // faces the target. For example, a target 2 units above and to the left gives
                    // only MoveUP.
                    if (targetObj.transform.position.y >= transform.position.y + 1.0f)
                    {
                        MoveUP();
                    }
                    else if (targetObj.transform.position.y <= transform.position.y - 1.0f)
                    {
                        MoveDOWN();
                    }
                    else if (targetObj.transform.position.x < transform.position.x)
                    {
                        flagMuki = -1;
                        Speed = flagMuki * Mathf.Abs(Speed);
                    }
                    else if (targetObj.transform.position.x >= transform.position.x)
                    {
                        flagMuki = 1;
                        Speed = flagMuki * Mathf.Abs(Speed);
                    }
                }
                // With Wizdom 5 these give a 1 in 100 chance each to jump or drop, and 1 in 75 to
                // turn, per decision tick.
                if (UnityEngine.Random.Range(0, Wizdom * 20) == 0) { MoveUP(); }    //allで乱数を生成する
                if (UnityEngine.Random.Range(0, Wizdom * 20) == 0) { MoveDOWN(); }    //allで乱数を生成する
                if (UnityEngine.Random.Range(0, Wizdom * 15) == 0) { MoveTURN(); }    //allで乱数を生成する
                AddTime = 0f;
            }
        }
    }

    void FixedUpdate()
    {
        if (!MainGameCtrl.flagStart) return;

        // Wall probe from 0.1 to 0.7 units ahead in the facing direction.
        bool WallCheck = Physics2D.Linecast(transform.position + transform.right * 0.1f * flagMuki, transform.position + transform.right * 0.7f * flagMuki, WallLayer);
        if (WallCheck)
        {
            MoveTURN();
        }

        // Sight line from 0.1 to 6 units ahead, checked against PlayerLayer.
        seached = Physics2D.Linecast(transform.position + transform.right * 6f * flagMuki, transform.position + transform.right * 0.1f * flagMuki, PlayerLayer);
        grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f, transform.position + transform.up * -0.4f, groundLayer);
        // While airborne the collider is a trigger. Falling below the previous step's height makes
        // it solid again.
        if (!grounded) cd.isTrigger = true;
        if (transform.position.y < bkPosY) cd.isTrigger = false;
        bkPosY = transform.position.y;
        if (HP > 0)
        {
            rd.velocity = new Vector2(Speed, rd.velocity.y);
        }
    }

    void MoveUP()
    {
        if (transform.position.y <= MainGameCtrl.AREA_TOP && grounded)
        {
            cd.isTrigger = true;
            rd.velocity = Vector2.zero;
            rd.AddForce(Vector2.up * Jump);
        }
    }
    void MoveDOWN()
    {
        if (transform.position.y >= MainGameCtrl.AREA_BOTTOM && grounded)
        {
            // Drops by moving the transform down 1.2 units at once, only from the ground and at or
            // above AREA_BOTTOM.
            transform.Translate(transform.up * -1.2f);
        }
    }
    void MoveTURN()
    {
        flagMuki *= -1; Speed *= -1;    //方向転換
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (HP < 1) return;
        // Ground contacts are ignored. Other collisions pick one of three reactions at random.
        if (other.gameObject.tag == "Ground") return;
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0: MoveDOWN(); break;
            case 1: MoveUP(); break;
            case 2: MoveTURN(); break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Meteor")
        {
            audioSource.PlayOneShot(SE[2]);
        }
    }
    public void MajicWide()
    {
        audioSource.PlayOneShot(SE[1]);
        float px = Mathf.Clamp(transform.localScale.x * -0.1f, -1f, 1f);
        px = 0;
        GameObject obj = Instantiate(AtcPrefab, transform.position + new Vector3(px, 1.3f, 0), Quaternion.identity);
        // Spawns 1.3 units above the centre, scaled to 1.6 on every axis; no velocity is set here.
        obj.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
    }
    public void MajicFire()
    {
        audioSource.PlayOneShot(SE[3]);
        // Two loops of seven (i from 0 to 6) fire 14 projectiles: the first seven forward and the
        // next seven backward, each at a horizontal speed of 8 with a random vertical speed.
        for (int i = 0; i <= 6; i++)
        {
            float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
            px *= 0.7f;
            GameObject obj = Instantiate(AtcPrefab2, transform.position + new Vector3(px, 1, 0), Quaternion.identity);
            // This local rd is the projectile's body, not the boss's.
            Rigidbody2D rd = obj.GetComponent<Rigidbody2D>();
            rd.velocity = new Vector2(8 * flagMuki, UnityEngine.Random.Range(26f, -8f));  //状況に応じて変更。
        }
        for (int i = 0; i <= 6; i++)
        {
            float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
            px *= 0.7f;
            GameObject obj = Instantiate(AtcPrefab2, transform.position + new Vector3(px, 1, 0), Quaternion.identity);
            Rigidbody2D rd = obj.GetComponent<Rigidbody2D>();
            rd.velocity = new Vector2(8 * -flagMuki, UnityEngine.Random.Range(26f, -8f));  //状況に応じて変更。
        }
    }
}
