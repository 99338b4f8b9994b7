/*
 * One-shot spawner. After timeLife seconds it creates one random enemy and removes itself, and it
 * removes itself without spawning once the stage is cleared.
 */
using UnityEngine;

public class CallEnemy : MonoBehaviour {
	public GameObject[] EnemyPrefab;
	
	GameObject enemy;
	private GameObject gamesobj;
    private int GameLevel;
	public float timeLife = 2.5f;
    private float timeCnt;
    // Use this for initialization
	void Start () {
		gamesobj = GameObject.Find("Games");
		Games gs = gamesobj.GetComponent<Games> ();
        GameLevel = gs.EnemyLevel;
	}
	
	// Update is called once per frame
	void Update () {
		if(MainGameCtrl.flagClear == true){
			Destroy (gameObject);
		}
        timeCnt += Time.deltaTime;
        if (timeCnt > timeLife){
            // The integer Random.Range excludes its maximum, so only indices 0 to GameLevel-1 are
            // drawn, and GameLevel must not exceed EnemyPrefab's length.
            enemy = EnemyPrefab[Random.Range(0, GameLevel)];
            Instantiate(enemy, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
	}
}
