using UnityEngine;


public class WeaponNomal: WeaponMaster {

	// Use this for initialization
	new void Start () {
		
		Rigidbody2D bullet = GetComponent<Rigidbody2D>();
		int flag = 0;
		// flagRight gives x velocity -SPEED, otherwise +SPEED; Angle is the vertical speed.
		if (!flagRight) {
			flag = 1;
		}
		if (flagRight) {
			flag = -1;
		}
		bullet.velocity = new Vector2(SPEED * flag, Angle) ;

		// DESTROYTIME秒後に自身を破棄する
		Destroy (gameObject, DESTROYTIME);
	}

	// Update is called once per frame
	new void Update () {

		// The new Update hides the base one, so this call keeps the off-screen cleanup.
		base.Update ();
	}
}
