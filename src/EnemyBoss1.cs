/*
 * Drives a boss that walks sideways, looks up to 10 units ahead for the player, and slows down to
 * fire while it sees one. FixedUpdate casts the wall, sight and ground lines and sets seached and
 * grounded. Update turns these into animator parameters, random attack triggers and periodic
 * aiming, and both loops apply Speed to the body. ShotFront, ShotUp and ShotDown spawn AtcPrefab
 * moving in the facing direction. Nothing moves before MainGameCtrl.flagStart is set.
 */
using UnityEngine;

public class EnemyBoss1 : BossMaster {
    public GameObject AtcPrefab;

    private float AddTime;  //時間だけ加算処理を行うための変数
    private bool grounded;  //接地確認用の変数
    private bool seached;  //プレーヤー検出判定
    private bool flagAtack;
    private float ShotTimeCnt = 0;  //弾の発射に使用する入力時間の計測
    private float ShotWaitTime = 1.0f;  //次の入力を受け付ける時間

    void Start()
    {
        base.Start();
        // The Speed of 3.1 is replaced by 2.8 times the facing sign on the first Update in which
        // no player is seen.
        Speed = 3.1f; ActTime = 2.0f; Wizdom = 3; Point = 100;
        audioSource.PlayOneShot(SE[0]);
    }

    void Update()
    {
        base.Update();
        if (!MainGameCtrl.flagStart) return;
        transform.localScale = new Vector2(2.5f * -flagMuki, 2.5f);
        // Attack mode follows the latest sight check, but a boss with HP below 1 never attacks.
        flagAtack = seached;
        if (HP < 1) flagAtack = false;
        // Speed is reset every frame while no player is seen, so the slowdown for Atack lasts while
        // it fires.
        if (!flagAtack) Speed = flagMuki * 2.8f;
        GetComponent<Animator>().SetBool("grounded", grounded);
        GetComponent<Animator>().SetInteger("HP", HP);
        // The Atack bool is cleared at once when nothing is seen, but it is set only on the
        // one-second tick below.
        if (!flagAtack) GetComponent<Animator>().SetBool("Atack", flagAtack);
        ShotTimeCnt += Time.deltaTime;
        if (ShotTimeCnt > ShotWaitTime)
        {
            if (HP < 1) return;
            // While the player is seen, the boss crawls at 0.1 and the Atack bool is set.
            // Separately, two Range(0, 10) rolls give a 1 in 10 chance each for Atack2 (value 0)
            // and Atack3 (value 1); they are drawn independently, so both can fire in one tick.
            if (flagAtack)
            {
                Speed = flagMuki * 0.1f;
                GetComponent<Animator>().SetBool("Atack", flagAtack);
            }
            if (UnityEngine.Random.Range(0, 10) == 0)
            {
                Speed = flagMuki * 0.1f;
                GetComponent<Animator>().SetTrigger("Atack2");
            }
            if (UnityEngine.Random.Range(0, 10) == 1)
            {
                Speed = flagMuki * 0.1f;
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
                // With Wizdom 3 the roll is Range(0, 2), a 1 in 2 chance to aim at the target on
                // each decision tick.
                if (UnityEngine.Random.Range(0, 5 - Wizdom) == 0)
                {
                    // These checks are not exclusive. The boss may jump or drop and also face the
                    // target along x; the two x tests together cover every position, so one of
                    // them always applies.
                    if (targetObj.transform.position.y >= transform.position.y + 1.0f) { MoveUP(); }
                    if (targetObj.transform.position.y <= transform.position.y - 1.0f) { MoveDOWN(); }
                    if (targetObj.transform.position.x > transform.position.x)
                    {
                        flagMuki = 1;
                        Speed = Mathf.Abs(Speed);
                    }
                    if (targetObj.transform.position.x <= transform.position.x)
                    {
                        flagMuki = -1;
                        Speed = flagMuki * Mathf.Abs(Speed);
                    }
                }

                // With Wizdom 3 these give a 1 in 21 chance each to jump or drop, and 1 in 9 to
                // turn, per decision tick.
                if (UnityEngine.Random.Range(0, Wizdom * 7) == 0) { MoveUP(); }    //allで乱数を生成する
                if (UnityEngine.Random.Range(0, Wizdom * 7) == 0) { MoveDOWN(); }    //allで乱数を生成する
                if (UnityEngine.Random.Range(0, Wizdom * 3) == 0) { MoveTURN(); }    //allで乱数を生成する
                AddTime = 0f;
            }
        }
    }

    void FixedUpdate()
    {
        if (!MainGameCtrl.flagStart) return;

        // Wall probe between 0.1 and 0.8 units ahead in the facing direction.
        bool WallCheck = Physics2D.Linecast(transform.position + transform.right * 0.8f * flagMuki, transform.position + transform.right * 0.1f * flagMuki, WallLayer);
        if (WallCheck)
        {
            MoveTURN();
        }

        // The player counts as seen when anything on PlayerLayer lies on the line from 0.1 to 10
        // units ahead.
        seached = Physics2D.Linecast(transform.position + transform.right * 10f * flagMuki, transform.position + transform.right * 0.1f * flagMuki, PlayerLayer);
        grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f, transform.position + transform.up * -0.4f, groundLayer);
        // While airborne the collider is a trigger. Once the boss is lower than at the previous
        // step, the collider becomes solid so it lands.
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
            // Drops by moving the transform down 0.5 units at once, only from the ground and at or
            // above AREA_BOTTOM.
            transform.Translate(transform.up * -0.5f);
        }
    }
    void MoveTURN()
    {
        flagMuki *= -1; Speed *= -1;    //方向転換
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (HP < 1) return;
        // Every collision, ground included, rolls one of the three reactions.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0: MoveDOWN(); break;
            case 1: MoveUP(); break;
            case 2: MoveTURN(); break;
            default: MoveTURN(); break;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Meteor")
        {
            audioSource.PlayOneShot(SE[2]);
        }
    }
    public void ShotFront()
    {
        audioSource.PlayOneShot(SE[1]);
        float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
        px = 0;
        // Spawns 1.3 units straight above the centre and moves forward at 8.5, slightly downward.
        GameObject obj = Instantiate(AtcPrefab, transform.position + new Vector3(px, 1.3f, 0), Quaternion.identity);
        // This local rd is the projectile's body, not the boss's.
        Rigidbody2D rd = obj.GetComponent<Rigidbody2D>();
        rd.velocity = new Vector2(8.5f * flagMuki, -1);  //状況に応じて変更。
    }
    public void ShotUp()
    {
        audioSource.PlayOneShot(SE[1]);
        float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
        // Facing right, the scale x of -2.5 becomes 1 after negating and clamping, giving a spawn
        // point 0.7 units ahead.
        px *= 0.7f;
        GameObject obj = Instantiate(AtcPrefab, transform.position + new Vector3(px, 1, 0), Quaternion.identity);
        Rigidbody2D rd = obj.GetComponent<Rigidbody2D>();
        // Moves forward at 6 with a vertical speed of -6, so it heads downward.
        rd.velocity = new Vector2(6 * flagMuki, -6);  //状況に応じて変更。
    }
    public void ShotDown()
    {
        audioSource.PlayOneShot(SE[1]);
        float px = Mathf.Clamp(transform.localScale.x * -1, -1f, 1f);
        px *= 0.7f;
        GameObject obj = Instantiate(AtcPrefab, transform.position + new Vector3(px, 1.3f, 0), Quaternion.identity);
        Rigidbody2D rd = obj.GetComponent<Rigidbody2D>();
        // A vertical speed of +6 sends this shot upward.
        rd.velocity = new Vector2(6 * flagMuki, 6);  //状況に応じて変更。
    }
}
