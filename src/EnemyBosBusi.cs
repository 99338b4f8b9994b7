/*
 * Drives a boss that walks sideways, jumps or drops between levels, turns at walls, and fires four
 * kinds of projectile attacks. Update reads the animator state to decide whether it may walk,
 * rolls random chances to set animator triggers, and every ActTime seconds turns or changes level
 * toward its target. FixedUpdate probes for walls and ground and switches the collider between
 * trigger and solid. Speed and flagMuki are shared by both loops and by the Atack methods, which
 * spawn projectiles moving in the facing direction. Nothing moves before MainGameCtrl.flagStart is
 * set.
 */
using UnityEngine;

public class EnemyBosBusi : BossMaster
{
    public GameObject AtcPrefab;
    public GameObject AtcPrefab2;
    public GameObject AtcPrefab3;
    public GameObject AtcPrefab4;

    /// <summary>
    /// Seconds since the last decision tick; reset to zero once it passes ActTime.
    /// </summary>
    private float AddTime;  //時間だけ加算処理を行うための変数
    private bool grounded;  //接地確認用の変数
    private float ShotTimeCnt = 0;  //弾の発射に使用する入力時間の計測
    private float ShotWaitTime = 1.0f;  //次の入力を受け付ける時間

    protected Animator animator;

    void Start()
    {
        base.Start();
        // Difficulty raises HP: the integer value of GameMode is added to a base of 60.
        HP = 60 + (int)MainGameCtrl.GameMode;
        Speed = 3.5f;
        ActTime = 3f;
        // With Wizdom 4 the aiming roll Range(0, 5 - 4) = Range(0, 1) always returns 0, so the
        // boss aims on every decision tick.
        Wizdom = 4;
        Point = 700;
        audioSource.PlayOneShot(SE[0]);
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        base.Update();
        if (!MainGameCtrl.flagStart) return;
        // Facing right (flagMuki 1) gives an x scale of -2.5, so the sprite is mirrored to match
        // its direction of travel.
        transform.localScale = new Vector2(2.5f * -flagMuki, 2.5f);
        AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
        // The boss walks only while the run state plays; in any other state Speed is zero, so it
        // stands still.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.run_Bushi"))
        {
            Speed = flagMuki * 3.5f;
        }
        else
        {
            Speed = 0f;
        }
        GetComponent<Animator>().SetBool("grounded", grounded);
        GetComponent<Animator>().SetInteger("HP", HP);
        // Uses the target chosen by the most recent SetTarget call; the checks below run every
        // frame.
        Vector3 enemyPos = targetObj.transform.position;
        Vector3 myPos = transform.position;
        // When the target is within 1 unit horizontally, there is a 1 in 20 chance per frame to
        // trigger Atack2 and to jump or drop toward the target's level.
        if (enemyPos.x > myPos.x - 1.0f && enemyPos.x < myPos.x + 1.0f && UnityEngine.Random.Range(0, 20) == 0)
        {
            GetComponent<Animator>().SetTrigger("Atack2");
            if (enemyPos.y > myPos.y + 0.7f)
            {
                MoveUP();
            }
            if (enemyPos.y <= myPos.y - 0.7f)
            {
                MoveDOWN();
            }
        }
        // When the target is more than 1 unit above and within 3 units horizontally, there is a 1
        // in 7 chance per frame to trigger Atack4, which throws shots upward.
        if (enemyPos.x > myPos.x - 3.0f && enemyPos.x < myPos.x + 3.0f && enemyPos.y > myPos.y + 1.0f && UnityEngine.Random.Range(0, 7) == 0)
        {
            GetComponent<Animator>().SetTrigger("Atack4");
        }
        ShotTimeCnt += Time.deltaTime;
        // About once a second, the level shot is triggered only if the target is within 0.5 units
        // vertically. Once HP drops below 1, the early return leaves ShotTimeCnt unreset, so every
        // later frame stops here.
        if (ShotTimeCnt > ShotWaitTime)
        {
            if (HP < 1) return;
            if (enemyPos.y - 0.5 < myPos.y && enemyPos.y + 0.5 > myPos.y)
            {
                GetComponent<Animator>().SetTrigger("Atack3");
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
                // The else-if chain takes one action: a vertical move if the target is more than a
                // unit above or below, otherwise face toward it. For example, a target 0.5 units
                // above and to the left only sets flagMuki to -1 and makes Speed negative.
                if (UnityEngine.Random.Range(0, 5 - Wizdom) == 0)
                {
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
                    // Inside the aiming branch there is a 1 in 5 chance to trigger the six-shot
                    // Atack.
                    if (UnityEngine.Random.Range(0, 5) == 0)
                    {
                        GetComponent<Animator>().SetTrigger("Atack");
                    }
                }
                // These rolls run whether or not the boss aimed. With Wizdom 4 they give a 1 in 80
                // chance each to jump or drop, and 1 in 60 to turn, per decision tick.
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

        // Checks a line from 0.1 to 1.3 units ahead in the facing direction; any hit on WallLayer
        // turns the boss around.
        bool WallCheck = Physics2D.Linecast(transform.position + transform.right * 0.1f * flagMuki, transform.position + transform.right * 1.3f * flagMuki, WallLayer);
        if (WallCheck) { MoveTURN();
        }

        grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f, transform.position + transform.up * -0.8f, groundLayer);
        // While airborne the collider is a trigger, so it passes through other colliders. Once the
        // boss is lower than at the previous step (falling), the collider becomes solid again so
        // it lands. bkPosY keeps the height for the next comparison.
        if (!grounded) cd.isTrigger = true;
        if (transform.position.y < bkPosY) cd.isTrigger = false;
        bkPosY = transform.position.y;
        if (HP > 0)
        {
            // Applied on every physics step as well as in Update, so the horizontal speed holds
            // while gravity or a jump keeps control of the vertical speed.
            rd.velocity = new Vector2(Speed, rd.velocity.y);
        }
    }

    void MoveUP()
    {
        // Jumps only from the ground and at or below AREA_TOP. Velocity is zeroed first so the
        // jump force acts from rest, and the trigger collider lets the boss rise through colliders
        // above.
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
            // Drops by moving the transform down 1.2 units at once, not through physics.
            transform.Translate(transform.up * -1.2f);
        }
    }
    void MoveTURN()
    {
        // Both are negated together, so the travel direction stays matched to the facing flag.
        flagMuki *= -1; Speed *= -1;    //方向転換
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (HP < 1) return;
        // Ground contacts are ignored. Any other collision picks one of three reactions, since
        // Range(0, 3) returns 0, 1 or 2.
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

    public void Atack2()
    {
        // Facing right, the scale x of -2.5 is negated to 2.5 and clamped to 1, then times 0.7
        // gives a spawn point 0.7 units ahead and 1 unit up.
        float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
        px *= 0.7f;
        GameObject obj = Instantiate(AtcPrefab2, transform.position + new Vector3(px, 1, 0), Quaternion.identity);
        Rigidbody2D rdtama = obj.GetComponent<Rigidbody2D>();
        rdtama.velocity = new Vector2(15 * flagMuki, -2f);  //状況に応じて変更。
    }
    public void Atack3()
    {
        audioSource.PlayOneShot(SE[3]);
        float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
        px = 0;
        GameObject obj = Instantiate(AtcPrefab, transform.position + new Vector3(px, 1, 0), Quaternion.identity);
        Rigidbody2D rdtama = obj.GetComponent<Rigidbody2D>();
        // A random integer gravity scale from -3 to 2 makes each shot curve up, fly straight or
        // drop.
        rdtama.gravityScale = UnityEngine.Random.Range(-3, 3);
        rdtama.velocity = new Vector2(18 * flagMuki, 0f);  //状況に応じて変更。
    }
    public void Atack()
    {
        audioSource.PlayOneShot(SE[1]);
        // i runs from 0 to 5, giving six projectiles, each with a random vertical speed from -15
        // to 14.
        for (int i = 0; i <= 5; i++)
        {
            float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
            px *= 0.7f;
            GameObject obj = Instantiate(AtcPrefab3, transform.position + new Vector3(px, 1, 0), Quaternion.identity);
            Rigidbody2D rdtama = obj.GetComponent<Rigidbody2D>();
            rdtama.velocity = new Vector2(12 * flagMuki, UnityEngine.Random.Range(-15, 15));  //状況に応じて変更。
        }
    }
    public void Atack4()
    {
        // Three projectiles are thrown upward at 15 with a random sideways speed from -6 to 5, and
        // the sound plays once per projectile.
        for (int i = 0; i <= 2; i++)
        {
            audioSource.PlayOneShot(SE[3]);
            float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
            px *= 0.7f;
            GameObject obj = Instantiate(AtcPrefab4, transform.position + new Vector3(px, 1, 0), Quaternion.identity);
            Rigidbody2D rdtama = obj.GetComponent<Rigidbody2D>();
            rdtama.velocity = new Vector2(UnityEngine.Random.Range(-6, 6), 15f);  //状況に応じて変更。
        }
    }
}
