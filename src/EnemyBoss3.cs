/*
 * Drives a boss enemy that walks, jumps between floors, warps and fires several projectile
 * patterns at the players. Start sets its stats. FixedUpdate runs the line casts that fill
 * grounded and seached, and Update then reads them, sets walking speed from the animator state and
 * fires animator triggers on random timers. Movement shares flagMuki and Speed: MoveTURN flips
 * both, and the current Speed is pushed into the rigidbody every frame and physics step. The
 * public spawn methods (Doron, Warp, Atack, Atack2, Atack3) are not called from within this class.
 */
using UnityEngine;

public class EnemyBoss3 : BossMaster
{
  //======================
  public GameObject AtcPrefab;
  public GameObject AtcPrefab2;
  public GameObject AtcPrefab3;
  public GameObject AtcPrefab4;

  private float AddTime;
  private bool grounded;
  private bool seached;
  protected Animator animator;


  // Use this for initialization
  //----------------------------
  void Start()
  {
    base.Start();

    this.HP = 100 + (int)MainGameCtrl.GameMode;
    this.Speed = 3.8f;
    this.ActTime = 2.2f;
    // With Wizdom 5, Update's Random.Range(0, 5 - Wizdom) becomes Range(0, 0), which Unity returns
    // as 0, so the chase step runs on every action tick. Wizdom * 20 and Wizdom * 15 give odds of
    // 1 in 100 and 1 in 75.
    this.Wizdom = 5;
    this.Point = 1000;
    this.audioSource.PlayOneShot(SE[0]);
    this.animator = GetComponent<Animator>();
  }
  // Update is called once per frame
  //-----------------------------
  void Update()
  {
    base.Update();

    if (MainGameCtrl.flagStart == false)
    {
      return;
    }
    //flagMuki

    transform.localScale = new Vector2(2.5f * -flagMuki, 2.5f);
    // Speed is recomputed every frame from the animator. The boss moves only while run_z4 plays,
    // at 3.5 toward flagMuki, and stands still in every other state, which also overrides the 3.8
    // set in Start.
    var animatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
    if (animatorStateInfo.fullPathHash == Animator.StringToHash("Base Layer.run_z4"))
    {
      Speed = flagMuki * 3.5f;
    }
    else
    {
      Speed = 0;
    }
    GetComponent<Animator>().SetBool("grounded",grounded);
    GetComponent<Animator>().SetInteger("HP", this.HP);
    // seached comes from FixedUpdate's forward cast, so Atack2 is triggered on every frame that a
    // player stays within 6.1 units ahead.
    if (seached == true)
    {
      GetComponent<Animator>().SetTrigger("Atack2");
    }

    Vector3 pos = targetObj.transform.position;
    Vector3 mypos = this.transform.position;
    // On about one frame in 20 while a player is within 1 unit horizontally, the boss triggers
    // Atack3. It also jumps or drops if the player is more than 0.7 above or below.
    if (pos.x > mypos.x - 1.0f && pos.x < mypos.x + 1.0f&& Random.Range(0, 20) == 0)
    {
      GetComponent<Animator>().SetTrigger("Atack3");
      if (pos.y > mypos.y + 0.7f)
      {
        this.MoveUP();
      }
      if (pos.y <= mypos.y - 0.7f)
      {
        this.MoveDOWN();
      }
    }

    if (this.HP > 0)
    {
      rd.velocity = new Vector2(Speed, rd.velocity.y);
      //----
      AddTime += Time.deltaTime;
      if (AddTime > ActTime)
      {
        SetTarget();

        if (UnityEngine.Random.Range(0, 5 - Wizdom) == 0)
        {//ターゲットの方向へベクトルをセット

          // The else-if chain gives vertical moves priority: a target 1 or more units above or
          // below makes the boss jump or drop instead of turning to face it.
          if (targetObj.transform.position.y >= this.transform.position.y + 1.0f)
            this.MoveUP();
          else if (targetObj.transform.position.y <= this.transform.position.y - 1.0f)
            this.MoveDOWN();
          else if (targetObj.transform.position.x < this.transform.position.x)
          {
            flagMuki = -1;
            Speed = flagMuki * Mathf.Abs(Speed);
          }
          else if (targetObj.transform.position.x >= this.transform.position.x)
          {
            flagMuki = 1;
            Speed = flagMuki * Mathf.Abs(Speed);
          }
        }
        if (UnityEngine.Random.Range(0, Wizdom * 20) == 0)
        {
          this.MoveUP();
        }
        if (UnityEngine.Random.Range(0, Wizdom * 20) == 0)
        {
          this.MoveDOWN();
        }
        if (UnityEngine.Random.Range(0, Wizdom * 15) == 0)
        {
          MoveTURN();
        }

        if (UnityEngine.Random.Range(0, 3) == 0)
        {
          GetComponent<Animator>().SetTrigger("Doron");
        }

        if (UnityEngine.Random.Range(0, 3) == 0)
        {
          audioSource.PlayOneShot(SE[3]);
          GetComponent<Animator>().SetTrigger("Atack");
        }
        AddTime = 0;
      }
      //--
    }

  }
  //-----------------------------
  void FixedUpdate()
  {
    if (MainGameCtrl.flagStart == false)
    {
      return;
    }

    bool WallCheck = Physics2D.Linecast(transform.position + transform.right * 0.1f * flagMuki,
                                        transform.position + transform.right * 1.3f * flagMuki, WallLayer);
    if (WallCheck)
      MoveTURN();

    this.seached = Physics2D.Linecast(transform.position + transform.right * 0.0f * flagMuki,
                                      transform.position + transform.right * 6.1f * flagMuki, PlayerLayer);
    grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f,
                                  transform.position + transform.up * (-0.8f), groundLayer);

    // While airborne the collider is a trigger and passes through other colliders. When the boss
    // is lower than on the previous physics step it is falling, and the second check makes the
    // collider solid again so it can land. That check must stay after the first, or a falling boss
    // would remain a trigger.
    if (!grounded)
    {
      cd.isTrigger = true;
    }

    if (this.transform.position.y < this.bkPosY)
    {
      cd.isTrigger = false;
    }
    this.bkPosY = this.transform.position.y;

    if (this.HP > 0)
    {
      rd.velocity = new Vector2(Speed, rd.velocity.y);
    }


  }
  //-------------------------
  void MoveUP()
  {
    // Jumps only when grounded and not above AREA_TOP. Velocity is zeroed first so the force
    // starts from rest, and the trigger collider lets the jump rise through platforms.
    if (transform.position.y <= MainGameCtrl.AREA_TOP && grounded)
    {
      cd.isTrigger = true;
      rd.velocity = Vector2.zero;
      rd.AddForce(Vector2.up * Jump);
    }
  }
  //---------------------
  void MoveDOWN()
  {
    if (transform.position.y >= MainGameCtrl.AREA_BOTTOM && grounded)
    {
      transform.Translate(transform.up * -1.2f);
    }
  }
  //--------------------
  void MoveTURN()
  {
    flagMuki *= -1;
    Speed *= -1;
  }
  //------------------
  void OnCollisionEnter2D(Collision2D other)
  {
    // A downed boss and contact with Ground-tagged objects are ignored; any other collision picks
    // down, up or turn with equal odds.
    if (this.HP < 1) return;
    if (other.gameObject.tag == "Ground") return;
    switch (UnityEngine.Random.Range(0, 3))
    {
      case 0: MoveDOWN(); break;
      case 1: MoveUP(); break;
      case 2: MoveTURN(); break;
    }
  }
  //-------------------------------
  void OnTriggerEnter2D(Collider2D other)
  {
    if (other.gameObject.tag == "Meteor")
    {
      audioSource.PlayOneShot(SE[2]);
    }
  }
  //-------------------------------
  public void Doron()
  {
    audioSource.PlayOneShot(SE[4]);

    Instantiate(AtcPrefab3, transform.position + new Vector3(0, 1.5f, 0),
       Quaternion.identity);
  }
  //-------------------------------
  public void Warp()
  {
    Vector2 newPos;
    // Picks a point within 3 units of the target on each axis, then clamps it to x in [-5.4, 5.4]
    // and y in [-3, 9]. For example, a target at x 5 with a roll of 7.2 puts the boss at x 5.4.
    newPos.x = UnityEngine.Random.Range(targetObj.transform.position.x - 3.0f, targetObj.transform.position.x + 3.0f);
    newPos.y = UnityEngine.Random.Range(targetObj.transform.position.y - 3.0f, targetObj.transform.position.y + 3.0f);
    newPos.x = Mathf.Clamp(newPos.x, -5.4f, 5.4f);
    newPos.y = Mathf.Clamp(newPos.y, -3, 9);
    this.transform.position = new Vector2(newPos.x, newPos.y);
  }
  //-------------------------------
  public void Atack2()
  {
    // localScale.x is -2.5 * flagMuki, so negating and clamping yields flagMuki and posX becomes
    // 0.7 on the facing side. The shot starts 1 unit up and flies at 15 that way.
    float posX = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
    posX = posX * 0.7f;
    GameObject atc = Instantiate(AtcPrefab2, transform.position + new Vector3(posX, 1, 0),
       Quaternion.identity);
    Rigidbody2D rb = atc.GetComponent<Rigidbody2D>();
    rb.velocity = new Vector2(15 * flagMuki, 0); 
  }

  //-------------------------------
  public void Atack3()
  {
    audioSource.PlayOneShot(SE[1]);
    float posX = Mathf.Clamp(transform.localScale.x * -0.1f, -1, 1);
    posX = 0;
    GameObject atc = Instantiate(AtcPrefab, transform.position + new Vector3(posX, 1.3f, 0),
      Quaternion.identity);
    atc.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
  }
  //-------------------------------
  public void Atack()
  {
    // Fires two fans of five projectiles (i runs 0 to 4), first forward and then backward. Each
    // gets a random integer gravity scale from -20 to 19 and a vertical speed between -12 and 12,
    // so the shots curve up or down unpredictably.
    for (int i = 0; i <= 4; i++)
    {
      float posX = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
      posX = posX * 0.7f;
      GameObject atc = Instantiate(AtcPrefab4, transform.position + new Vector3(posX, 1, 0),
         Quaternion.identity);
      Rigidbody2D rb = atc.GetComponent<Rigidbody2D>();
      rb.gravityScale = UnityEngine.Random.Range(-20, 20);
      rb.velocity = new Vector2(12 * flagMuki, UnityEngine.Random.Range(-12f, 12f));
    }
    for (int i = 0; i <= 4; i++)
    {
      float posX = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
      posX = posX * 0.7f;
      GameObject atc = Instantiate(AtcPrefab4, transform.position + new Vector3(posX, 1, 0),
         Quaternion.identity);
      Rigidbody2D rb = atc.GetComponent<Rigidbody2D>();
      rb.gravityScale = UnityEngine.Random.Range(-20, 20);
      rb.velocity = new Vector2(12 * -flagMuki, UnityEngine.Random.Range(-12f, 12f));
    }

  }
  //-------------------------------
}
