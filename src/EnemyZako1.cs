/*
 * Runs a small walking enemy that turns at walls, jumps or drops between floors, and attacks
 * players it detects. FixedUpdate line casts set grounded, seached and meeted, which Update then
 * reads. Update sets Speed from the animator state, triggers the attack animation and, every
 * ActTime seconds, rolls random moves. NomalAtack spawns the hit object and is not called from
 * within this class.
 */
using UnityEngine;

public class EnemyZako1 : EnemyMaster
{
  //======================
  public GameObject AtcPrefab;

  private float AddTime;
  private bool grounded;
  private bool seached;
  private bool meeted;
  private bool flagAtack;
  protected Animator animator;


  // Use this for initialization
  //----------------------------
  void Start()
  {
    base.Start();

    this.HP = 1;
    this.Speed = 2.0f;
    this.ActTime = 2.0f;
    // Wizdom 3 makes the chase roll Range(0, 2), a 1-in-2 chance per tick, and each random move
    // Range(0, 9), a 1-in-9 chance.
    this.Wizdom = 3;
    this.Point = 10;
    MainGameCtrl.EnemyCnt++;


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
    var animatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
    if (animatorStateInfo.fullPathHash == Animator.StringToHash("Base Layer.run_z0"))
    {
      //speedADD
      Speed = flagMuki * 2.0f;
    }
    else
    {
      Speed = 0;
    }

    transform.localScale = new Vector2(1.5f * flagMuki * -1, 1.5f);
    GetComponent<Animator>().SetBool("grounded", grounded);
    GetComponent<Animator>().SetInteger("HP", this.HP);
    //seachedZako
    if (seached == true && this.HP > 0)
    {
      GetComponent<Animator>().SetTrigger("Atack");
    }


    // While another enemy is 2 to 4.1 units ahead, ReAction rerolls a random move on every frame.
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
        // This class never calls SetTarget, so it steers toward targetObj as it stands, which is
        // Player1 after base Start. The checks are separate ifs, so one tick can both jump and
        // face the target, and a target at exactly the same x leaves the facing unchanged.
        if (UnityEngine.Random.Range(0, 5 - Wizdom) == 0)
        {//ターゲットの方向へベクトルをセット

          if (targetObj.transform.position.y >= this.transform.position.y + 1.0f)
            this.MoveUP();
          if (targetObj.transform.position.y <= this.transform.position.y - 1.0f)
            this.MoveDOWN();
          if (targetObj.transform.position.x > this.transform.position.x)
          {
            flagMuki = 1;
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

    // Unlike the wall cast, the player search spans both sides, from 6 behind to 6.1 ahead, so a
    // player behind also triggers the attack.
    this.seached = Physics2D.Linecast(transform.position + transform.right * -6f * flagMuki,
                                      transform.position + transform.right * 6.1f * flagMuki, PlayerLayer);

    this.meeted = Physics2D.Linecast(transform.position + transform.right * 2f * flagMuki,
                                     transform.position + transform.right * 4.1f * flagMuki, EnemyLayer);

    grounded = Physics2D.Linecast(transform.position + transform.up * -0.1f,
                                  transform.position + transform.up * (-0.4f), groundLayer);


    // Being airborne makes the collider a trigger, and being lower than on the last physics step
    // makes it solid again. That check runs last so a falling enemy lands.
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
    // Touching a player sets seached so Update triggers the attack, until the next FixedUpdate
    // overwrites it from the line cast.
    if(other.gameObject.tag == "Player")
    {
      seached = true;
    }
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
  //-------------------------------
  void NomalAtack()
  {
    audioSource.Play();
    // localScale.x is -1.5 * flagMuki, so the clamp yields flagMuki and the hit object spawns 0.7
    // on the facing side, 0.5 up.
    float posX = Mathf.Clamp(transform.localScale.x*-1, -1, 1);
    posX = posX * 0.7f;
    Instantiate(AtcPrefab, transform.position + new Vector3(posX, 0.5f, 0),
       Quaternion.identity);
  }
  //-------------------------------
}
