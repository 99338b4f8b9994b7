using UnityEngine;

/// <summary>
/// The boss is looked up once at start; after it is destroyed the bar stops updating.
/// </summary>
public class BossLife : MonoBehaviour {


	private GameObject targetBoss;

	// Use this for initialization
	void Start () {
		targetBoss = GameObject.FindWithTag("EnemyBoss");
	}

	// Update is called once per frame
	void Update () {
		if (targetBoss == null) {
			return;
		}

		BossMaster myBoss = targetBoss.GetComponent<BossMaster>();
		// Width is HP / 100, so 100 HP draws width 1 and 50 HP draws width 0.5.
		transform.localScale = new Vector2(myBoss.HP*0.01f, 0.5f);

	}
}
