/*
 * When a Player-tagged collider enters, adds 0.2 to that player's static HePower, clamps it to
 * DefHePower..Max_HePower, copies it into MyCtrl, where it becomes each shot's speed, then
 * destroys the pickup.
 */
using UnityEngine;

public class ItemNinniku : MonoBehaviour {

	private MyCtrl myctrl;


	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			myctrl = other.gameObject.GetComponent<MyCtrl>();
			if (myctrl.PlayerNo == 1) {
				MainGameCtrl.Player1_HePower += 0.2f ;
				// Starting from the default 1.8, 41 pickups reach the cap of 10.
				MainGameCtrl.Player1_HePower = Mathf.Clamp (MainGameCtrl.Player1_HePower, MainGameCtrl.DefHePower, MainGameCtrl.Max_HePower);
				myctrl.HePower = MainGameCtrl.Player1_HePower ;
			} else {
				MainGameCtrl.Player2_HePower += 0.2f ;
				MainGameCtrl.Player2_HePower = Mathf.Clamp (MainGameCtrl.Player2_HePower, MainGameCtrl.DefHePower, MainGameCtrl.Max_HePower);
				myctrl.HePower = MainGameCtrl.Player2_HePower ;
			}
			Destroy (this.gameObject);

		}
	}
}
