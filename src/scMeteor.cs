/*
 * Steers a projectile that leaves its spawn point, bounces off players, enemies, bosses and other
 * meteors, and is removed when it leaves the view or runs out of bounces. Start gets the camera
 * and launches the projectile with Create, and every bounce sets the speed back to 15 through
 * BoundVector. Enemy and boss hits change the shared MainGameCtrl counters for combo, score and
 * best combo. Regular enemy hits can also drop items.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class scMeteor : MonoBehaviour {

    Rigidbody2D rd;

    Camera mainCamera;
    GameObject Camera;

    Vector3 objPos;

    /// <summary>
    /// The point the launch direction is measured from. Create sends the meteor directly away from
    /// it, not toward it.
    /// </summary>
    public float vlx, vly;

    public GameObject kemuriObj;
    public GameObject bakuhaObj;
    public GameObject comboObj;

    int AP = 1;
    /// <summary>
    /// The number of border hits and boss hits left before Update destroys the meteor. A regular
    /// enemy hit resets it to MainGameCtrl.maxBound.
    /// </summary>
    public int cntBound = 5;
    public GameObject[] ItemPrefab;

    void Start() {
        rd = GetComponent<Rigidbody2D>();

        GameObject objMain = GameObject.Find("Main Camera");
        mainCamera = objMain.GetComponent<Camera>();
        Create(vlx,vly);
    }
    private void OnBecameInvisible() {
        Destroy(gameObject);
    }
    /// <summary>
    /// A smoke object is spawned every frame at the meteor's current position.
    /// </summary>
    void Update() {
        if (cntBound < 1) {
            Destroy(gameObject);
        }
        Instantiate(kemuriObj, gameObject.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// The angle from the meteor to (x,y) is turned around by the -15 factor. For example, with the
    /// meteor at (0,0) and x=10, y=0, the angle is 0 and the velocity is (-15,0).
    /// </summary>
    public void Create(float x,float y) {
        float x2 = x - transform.position.x;
        float y2 = y - transform.position.y;
        float angle = Mathf.Atan2(y2, x2);
        Vector2 velocity;
        velocity.x = Mathf.Cos(angle) * -15;
        velocity.y = Mathf.Sin(angle) * -15;
        rd.velocity = velocity;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            rd.velocity = BoundVector(other.transform.position.x, gameObject.transform.position.x, other.transform.position.y, gameObject.transform.position.y);
        }
        if (other.gameObject.tag == "Enemy") {
            Instantiate(bakuhaObj, gameObject.transform.position, Quaternion.identity);
            // Hitting a regular enemy restores the full bounce count, so a chain of enemy hits
            // keeps the meteor alive.
            cntBound = MainGameCtrl.maxBound;
            EnemyMaster master = other.GetComponent<EnemyMaster>();
            master.HP -= AP;
            rd.velocity = BoundVector(other.transform.position.x, gameObject.transform.position.x, other.transform.position.y, gameObject.transform.position.y);
            GameObject uiCombo = Instantiate(comboObj, gameObject.transform.position, Quaternion.identity);
            MainGameCtrl.ComboCnt++;
            SendNum sendNum = uiCombo.GetComponent<SendNum>();
            sendNum.number = MainGameCtrl.ComboCnt.ToString();
            uiCombo.transform.parent = mainCamera.transform;
            // ComboCnt has already been incremented here. With Point 10 and a new ComboCnt of 2,
            // the score gains 10*6+5 = 65.
            MainGameCtrl.GameScore += master.Point * (MainGameCtrl.ComboCnt*3) + 5;
            if (MainGameCtrl.ComboCnt > MainGameCtrl.RecordHit) {
                MainGameCtrl.RecordHit = MainGameCtrl.ComboCnt;
            }
            // Random.Range with ints excludes the upper bound. That makes this a 1-in-5 chance
            // that picks indexes 0 to 5, so ItemPrefab needs at least six entries.
            if (MainGameCtrl.ComboCnt > 4) {
                int rand = UnityEngine.Random.Range(0, 5);
                if (rand == 0) {
                    int itemNumber = UnityEngine.Random.Range(0, 6);
                    GameObject prefab = Instantiate(ItemPrefab[itemNumber], gameObject.transform.position, Quaternion.identity);
                    Destroy(prefab, 10.0f);
                }
            }
            // At exactly 10 combo, one of the first two items always drops. The random drops can
            // add more items during the same hit.
            if (MainGameCtrl.ComboCnt == 10) {
                int itemNumber = UnityEngine.Random.Range(0, 2);
                GameObject prefab = Instantiate(ItemPrefab[itemNumber], gameObject.transform.position, Quaternion.identity);
                Destroy(prefab, 10.0f);
            }
            //コンボが10以上から確率でバフがつく
            int hosei = 20 - MainGameCtrl.ComboCnt;
            // The drop odds rise as the combo grows. At combo 10, hosei is 10, giving a 1-in-10
            // chance. At combo 19 or more, hosei is 1 and an item always drops.
            hosei = Mathf.Clamp(hosei, 1, 15);
            if (MainGameCtrl.ComboCnt > 9) {
                int rand = UnityEngine.Random.Range(0, hosei);
                if (rand == 0) {
                    int itemNumber = UnityEngine.Random.Range(0, 6);
                    GameObject prefab = Instantiate(ItemPrefab[itemNumber], gameObject.transform.position, Quaternion.identity);
                    Destroy(prefab, 10.0f);
                }
            }
        }
        if (other.gameObject.tag == "EnemyBoss") {
            Instantiate(bakuhaObj, gameObject.transform.position, Quaternion.identity);
            BossMaster master = other.GetComponent<BossMaster>();
            // The damage uses ComboCnt before it is incremented, and the +1 is added after the
            // multiplication. With AP 1 and a combo of 3, the boss loses 4 HP.
            master.HP -= AP * Mathf.Clamp(MainGameCtrl.ComboCnt,0,5)+1;
            master.HP = Mathf.Clamp(master.HP, 0, 1000);
            GameObject uiCombo = Instantiate(comboObj, gameObject.transform.position, Quaternion.identity);
            MainGameCtrl.ComboCnt++;
            SendNum sendNum = uiCombo.GetComponent<SendNum>();
            sendNum.number = MainGameCtrl.ComboCnt.ToString();
            uiCombo.transform.parent = mainCamera.transform;
            MainGameCtrl.GameScore += master.Point * (MainGameCtrl.ComboCnt) + 5;
            // A boss hit uses up one bounce instead of resetting the count.
            cntBound--;
            rd.velocity = BoundVector(other.transform.position.x, gameObject.transform.position.x, other.transform.position.y, gameObject.transform.position.y);
        }
        if (other.gameObject.tag == "Meteor") {
            rd.velocity = BoundVector(other.transform.position.x, gameObject.transform.position.x, other.transform.position.y, gameObject.transform.position.y);
        }
        // Hitting a border only counts down the bounces. The velocity is not changed here.
        if (other.gameObject.tag == "BorderLR" || other.gameObject.tag == "BorderTB") {
            cntBound--;
        }
    }

    /// <summary>
    /// Returns a velocity of magnitude 15 that points from (x1,y1) toward (x2,y2), which pushes the
    /// meteor away from whatever it touched.
    /// </summary>
    private Vector2 BoundVector(float x1,float x2,float y1,float y2) {
        float x3 = x1 - x2;
        float y3 = y1 - y2;
        float angle = Mathf.Atan2(y3, x3);
        Vector2 velocity;
        velocity.x = Mathf.Cos(angle) * -15f;
        velocity.y = Mathf.Sin(angle) * -15f;
        return velocity;
    }
}
