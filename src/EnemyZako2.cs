/*
 * Runs a ranged walker that slows down and shoots when it sees a player ahead. FixedUpdate casts
 * set seached, meeted and grounded. Update copies seached into flagAtack, sets the walking or
 * firing speed, and once per ShotWaitTime sets the animator's attack bool and may trigger two
 * rarer attacks. ShotFront, ShotUp and ShotDown spawn the projectiles and are not called from
 * within this class. The random movement matches the other walker but retargets through SetTarget
 * on every tick.
 */
using UnityEngine;

public class EnemyZako2 : EnemyMaster
{
  //======================
  public GameObject AtcPrefab;

  private float AddTime;
  private bool grounded;
  private bool seached;
  private bool meeted;
  private bool flagAtack;
  private float ShotTimeCnt = 0;
  private float ShotWaitTime = 1.0f;


  // Use this for initialization
  //----------------------------
  void Start()
  {
    base.Start();

    this.HP = 2;
    this.Speed = 2.3f;
    this.ActTime = 2.0f;
    // Wizdom 2 gives a 1-in-3 chase roll, Range(0, 3), and a 1-in-6 chance, Range(0, 6), for each
    // random move.
    this.Wizdom = 2;
    this.Point = 20;
    MainGameCtrl.EnemyCnt++;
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

    transform.localScale = new Vector2(1.5f * flagMuki * -1, 1.5f);

    // A downed enemy never attacks, whatever the line cast saw.
    this.flagAtack = seached;
    if(this.HP < 1)
    {
      this.flagAtack = false;
    }
    // Walk speed is reset every frame while no player is seen; the shot logic below slows it to
    // 0.1 while firing.
    if (this.flagAtack == false)
    {
      Speed = flagMuki * 2.8f;
    }


    GetComponent<Animator>().SetBool("grounded", grounded);
    GetComponent<Animator>().SetInteger("HP", this.HP);

    // The bool is cleared on every frame without a target but set only on shot ticks, so the
    // attack starts up to ShotWaitTime (1 s) after a sighting.
    if (this.flagAtack == false)
    {
      GetComponent<Animator>().SetBool("Atack", flagAtack);
    }

    this.ShotTimeCnt += Time.deltaTime;
    if (this.ShotTimeCnt > ShotWaitTime)//一定間隔で射撃
    {
      // Returning here also skips ReAction and movement for this frame and leaves ShotTimeCnt
      // unreset, so this return repeats each frame while the enemy stays down.
      if (this.HP < 1)
      {
        return;
      }
      if (this.flagAtack == true)
      {
        //speedADD
        Speed = flagMuki * 0.1f;
        GetComponent<Animator>().SetBool("Atack",flagAtack);
      }

      // Two separate Range(0, 20) rolls: 0 triggers Atack2 and 1 triggers Atack3. Each has a
      // 1-in-20 chance per shot tick, the rolls are independent, and either one slows the walk to
      // 0.1.
      if (UnityEngine.Random.Range(0, 20) == 0)
      {
        //speedADD
        Speed = flagMuki * 0.1f;
        GetComponent<Animator>().SetTrigger("Atack2");
      }

      if (UnityEngine.Random.Range(0, 20) == 1)
      {
        //speedADD
        Speed = flagMuki * 0.1f;
        GetComponent<Animator>().SetTrigger("Atack3");
      }


      ShotTimeCnt = 0;
    }

    if (this.meeted == true)
    {
      ReAction();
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
          if (targetObj.transform.position.y >= this.transform.position.y + 1.0f)
            this.MoveUP();
          if (targetObj.transform.position.y <= this.transform.position.y - 1.0f)
            this.MoveDOWN();
          if (targetObj.transform.position.x > this.transform.position.x)
          {
            flagMuki = 1;
            // Taking the absolute value keeps the current magnitude, whether the 2.8 walk or the
            // 0.1 firing crawl, and sets only the sign.
            Speed = Mathf.Abs(Speed);
          }
          if (targetObj.transform.position.x < this.transform.position.x)
          {
            flagMuki = -1;
            Speed = flagMuki * Mathf.Abs(Speed);
          }
        }
        if (UnityEngine.Random.Range(0, Wizdom * 3) == 0)
        {
          this.MoveUP();
        }
        if (UnityEngine.Random.Range(0, Wizdom * 3) == 0)
        {
          this.MoveDOWN();
        }
        if (UnityEngine.Random.Range(0, Wizdom * 3) == 0)
        {
          MoveTURN();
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

    bool WallCheck = Physics2D.Linecast(transform.position + transform.right * 0.8f * flagMuki,
                                        transform.position + transform.right * 0.1f * flagMuki, WallLayer);
    if (WallCheck)
      MoveTURN();

    // The player search covers only the facing side, from 6 units ahead down to 0.1, so players
    // behind are not seen.
    this.seached = Physics2D.Linecast(transform.position + transform.right * 6f * flagMuki,
                                      transform.position + transform.right * 0.1f * flagMuki, PlayerLayer);

    this.meeted = Physics2D.Linecast(transform.position + transform.right * 2f * flagMuki,
                                     transform.position + transform.right * 4.1f * flagMuki, EnemyLayer);

    grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f,
                                  transform.position + transform.up * (-0.4f), groundLayer);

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
      transform.Translate(transform.up * -0.5f);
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
    ReAction();
  }
  //--------------------------
  void ReAction()
  {
    if (this.HP < 1) return;

    switch (UnityEngine.Random.Range(0, 3))
    {
      case 0: MoveDOWN(); break;
      case 1: MoveUP(); break;
      case 2: MoveTURN(); break;
      default: MoveTURN(); break;
    }
  }
  //----------------------------------
  public void OnParticleCollision(GameObject objct)
  {
    // Particles from objects tagged Tama make the enemy turn around.
    if (objct.gameObject.tag == "Tama")
    {
      MoveTURN();
    }
  }


  //-------------------------------
  public void ShotFront()
  {
    audioSource.Play();
    float posX = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
    posX = 0;

    GameObject atc = Instantiate(AtcPrefab, transform.position + new Vector3(posX, 0.5f, 0),
        Quaternion.identity);
    Rigidbody2D rb = atc.GetComponent<Rigidbody2D>();
    // Flies straight in the facing direction at 5 units per second, starting 0.5 above the centre.
    rb.velocity = new Vector2(5 * flagMuki, 0);
  }
  //-------------------------------
  public void ShotUp()
  {
    audioSource.Play();
    float posX = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
    posX = 0;

    GameObject atc = Instantiate(AtcPrefab, transform.position + new Vector3(posX, 0.0f, 0),
        Quaternion.identity);
    Rigidbody2D rb = atc.GetComponent<Rigidbody2D>();
    // Spawns at the centre and flies forward at 5 with a vertical speed of -3, so it heads
    // downward; ShotDown uses +3.
    rb.velocity = new Vector2(5 * flagMuki, -3);
  }
  //-------------------------------
  public void ShotDown()
  {
    audioSource.Play();
    float posX = Mathf.Clamp(transform.localScale.x * -1, -1, 1);
    posX = 0;
    GameObject atc = Instantiate(AtcPrefab, transform.position + new Vector3(posX, 0.00f, 0),
        Quaternion.identity);
    Rigidbody2D rb = atc.GetComponent<Rigidbody2D>();
    rb.velocity = new Vector2(5 * flagMuki, 3);
  }
  //-------------------------------
}
