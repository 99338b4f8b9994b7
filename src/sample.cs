/*
 * A Unity 2D projectile that bounces off the screen edges, spending one bounce charge per edge
 * hit, and is destroyed when its charges run out. FixedUpdate converts the world position to
 * screen pixels, and OBJ_Bound reflects velocity at fixed 1024x768 bounds. Touching a Player
 * trigger launches it away at speed 15. Touching an Enemy refills the charges from
 * MainGameCtrl.maxBound and subtracts AP from that enemy's HP.
 */
using UnityEngine;



public class sample : MonoBehaviour {


    Rigidbody2D rd;
    Camera mainCamera;
    GameObject Camera;
    Vector3 objPos;

    int AP = 1; // 攻撃力（＝ダメージ）
    /// <summary>
    /// Remaining bounces. Each edge crossed costs one, so a corner crossed in a single step costs
    /// two.
    /// </summary>
    public int cntBound = 5;


    // Use this for initialization
    void Start () {
        rd = GetComponent<Rigidbody2D> ();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update () {
        // Checked in Update, so the object is destroyed on the first frame after the charges reach
        // zero.
        if (cntBound<1) {
            Destroy (gameObject);
        }
    }

    void FixedUpdate(){
        objPos = mainCamera.WorldToScreenPoint(transform.position);
        OBJ_Bound();
    }




    // Rigidbody2D物理シミュレーション
    public void OnCollisionEnter2D (Collision2D other) {
    }

    
    // Collision2D物理シミュレーション
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag =="Player") {
            var dx = other.transform.position.x - transform.position.x;
            var dy = other.transform.position.y - transform.position.y;
            // Angle from this object to the player. Negating the speed sends it straight away,
            // e.g. a player directly to the right gives velocity (-15, 0).
            var rad = Mathf.Atan2 (dy, dx);
            var hasp = 15; // hasoki speed
            rd.velocity = new Vector2(Mathf.Cos(rad) * (hasp * -1), Mathf.Sin(rad) * (hasp * -1));
        }
        if (other.gameObject.tag =="Enemy") {
            cntBound = MainGameCtrl.maxBound;
            EnemyMaster em = other.GetComponent<EnemyMaster>();
            em.HP = em.HP - AP;
        }
    }

    Vector2 BoundVector(float x1, float y1, float x2, float y2){
        var dx = x1 - x2;
        var dy = y1 - y2;
        var rad = Mathf.Atan2 (dx, dy);
        var hasp = 15;
        return new Vector2(Mathf.Cos(rad) * (hasp * -1), Mathf.Sin(rad) * (hasp * -1));
    }




    void OBJ_Bound(){

        Vector2 v = rd.velocity;      //移動ベクトルを取得


        /*上画面を突破す */
        if(objPos.y >= 768){    //現在地座標が上画面より上
            // Moves the object back inside before flipping, so the next physics step does not see
            // it still outside and reverse it again.
            transform.Translate(transform.up * (-0.5F));
            v.y *= -1;                    //ベクトルを反転 
            rd.velocity = v;
            cntBound--;
        }

        /*下画面を突破 */
        if(objPos.y <= 0){    //現在地座標が下画面より下
            transform.Translate(transform.up * (0.5F));
            v.y *= -1;                    //ベクトルを反転 
            rd.velocity = v;
            cntBound--;
        }


        /*右画面を突破*/
        if(objPos.x >= 1024){  //現在地座標が右画面より右
            transform.Translate(transform.right * (-0.5F));
            v.x *= -1;                      //ベクトルを反転
            rd.velocity = v;
            cntBound--;
        }

        /*左画面突破*/
        if(objPos.x <= 0) {   //現在地座標が左画面より左
            transform.Translate(transform.right * (0.5F));
            v.x *= -1;               //ベクトルを反転
            rd.velocity = v;
            cntBound--;
        }

    }






}
