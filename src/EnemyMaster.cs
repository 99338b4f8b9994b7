/*
 * Holds the state and behaviour shared by the enemy classes: component lookup, target choice, the
 * downed-and-revive cycle, removal of enemies that stop moving, and turning a downed enemy into a
 * meteor. Subclasses call Start and Update through base and set HP, Speed and the other stats
 * themselves. While HP is 0, Update keeps the enemy downed, and a Player or Meteor touching it
 * then ends it in OnTriggerEnter2D, which also updates the global counters and score.
 */
using UnityEngine;

public class EnemyMaster : MonoBehaviour
{
  public int HP;
  public int flagMuki = 1;
  public float Speed;
  public float Jump = 350f;
  public Rigidbody2D rd;
  public int Point;
  public LayerMask groundLayer;
  public LayerMask WallLayer;
  public LayerMask PlayerLayer;
  public LayerMask EnemyLayer;
  public CircleCollider2D cd;
  public float bkPosY;
  public GameObject targetObj;
  GameObject Player1;
  GameObject Player2;

  public float ActTime;
  public int Wizdom;
  public GameObject piyoObj;
  public AudioSource audioSource;
  public AudioClip[] SE;
  private float BKX;
  private float BKY;
  private float TimeCnt;
  private float TimePiyoCnt;
  private float TimeReCnt;
  private bool flagKicked;
  private const float timeLimit = 3;
  private float TimePiyo = 0.3f;
  private float TimeRecover = 10.0f;
  public GameObject MeteorPrefab;
  
  public void Start()
  {
    // Players are found by object name, so the scene needs objects named Player1 and Player2.
    Player1 = GameObject.Find("Player1");
    Player2 = GameObject.Find("Player2");
    targetObj = Player1;
    audioSource = this.gameObject.GetComponent<AudioSource>();
    this.rd = this.GetComponent<Rigidbody2D>();
    this.cd = this.GetComponent<CircleCollider2D>();
  }

  //----------------------------
  public void SetTarget()
  {
    MyCtrl mc1 = Player1.GetComponent<MyCtrl>();
    MyCtrl mc2 = Player2.GetComponent<MyCtrl>();
    // If both players are alive, the target is a coin flip; if exactly one is alive and the
    // other's life is exactly 0, that one is chosen. Otherwise, for example when both are at 0 or
    // a life is negative, targetObj keeps its previous value.
    if (mc1.MyLife > 0 && mc2.MyLife > 0)
    {
      if (UnityEngine.Random.Range(0, 2) == 0)
      {//ターゲットをセット
        targetObj = Player1;
      }
      else
      {
        targetObj = Player2;
      }
    }
    else if (mc1.MyLife > 0 && mc2.MyLife == 0)
    {
      targetObj = Player1;
    }
    else if (mc2.MyLife > 0 && mc1.MyLife == 0)
    {
      targetObj = Player2;
    }
  }
  //--------------------------
  public void Update()
  {
    if (this.HP < 0)
    {
      this.HP = 0;
    }

    if (this.HP <= 0)
    {
      CircleCollider2D cd = GetComponent<CircleCollider2D>();
      cd.isTrigger = true;

      // While downed, a piyoObj spawns 0.8 units above every 0.3 s, and after 10 s HP returns to 1
      // so the enemy gets up again.
      TimePiyoCnt += Time.deltaTime;
      if (TimePiyo < TimePiyoCnt) {
        Vector3 pos = this.gameObject.transform.position;
        pos.y = pos.y + 0.8f;
        Instantiate(piyoObj, pos, Quaternion.identity);
        TimePiyoCnt = 0;
      }

      TimeReCnt += Time.deltaTime;
      if (TimeRecover <= TimeReCnt) {
        this.HP = 1;
        TimeReCnt = 0;
      }

    }
    else
    {
      TimeCnt += Time.deltaTime;

      if (TimeCnt > timeLimit)
      {
        // Every 3 s the position is compared with the one saved at the previous check. An exact
        // match on both axes means the enemy has not moved at all, so it is taken off EnemyCnt and
        // destroyed.
        if (BKX == transform.position.x && BKY == transform.position.y)
        {
          MainGameCtrl.EnemyCnt--;
          Destroy(this.gameObject);
        }

        BKX = transform.position.x;
        BKY = transform.position.y;
        TimeCnt = 0;
      }
    }
  }
  //------------------------------
  public void OnTriggerEnter2D(Collider2D other)
  {
    if (other.gameObject.tag == "Meteor")
    {
      audioSource.PlayOneShot(SE[0]);
    }

    if (other.gameObject.tag == "Player" ||
       other.gameObject.tag == "Meteor")
    {
      // Only a downed foe turns into a meteor, once even when two touch it in one step; it is aimed
      // using the position of whatever touched it.
      if (this.HP < 1 && !flagKicked)
      {
        flagKicked = true;
        GameObject meteor = Instantiate(MeteorPrefab, transform.position, transform.rotation);
        scMeteor scm = meteor.GetComponent<scMeteor>();

        scm.vlx = other.gameObject.transform.position.x;
        scm.vly = other.gameObject.transform.position.y +
                                       Random.Range(-0.4f, 0);


        MainGameCtrl.EnemyCnt--;
        MainGameCtrl.KillEnemyCnt++;
        // For example, Point 10, ComboCnt 3 and a GameMode value of 2 add 10 * 3 + 2 * 5 = 40.
        MainGameCtrl.GameScore +=  (Point * MainGameCtrl.ComboCnt) +
                                   ((int)MainGameCtrl.GameMode *5);
        Destroy(this.gameObject);
      }
    }
  }
  //-----------------------
}
