/*
 * When a Player-tagged collider enters, adds 2 to that player's static HeSpeed in MainGameCtrl,
 * clamps it to DefHeSpeed..Max_HeSpeed, copies it into the player's MyCtrl so its gauge fills
 * faster, then destroys the pickup.
 */
using UnityEngine;

public class ItemImo : MonoBehaviour {

	private MyCtrl myctrl;

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			myctrl = other.gameObject.GetComponent<MyCtrl>();
			if (myctrl.PlayerNo == 1) {
				MainGameCtrl.Player1_HeSpeed += 2f ;
				// The clamp caps the sum, so 99 plus 2 is stored as 100.
				MainGameCtrl.Player1_HeSpeed = Mathf.Clamp (MainGameCtrl.Player1_HeSpeed, MainGameCtrl.DefHeSpeed, MainGameCtrl.Max_HeSpeed);
				myctrl.HeSpeed = MainGameCtrl.Player1_HeSpeed ;
			} else {
				MainGameCtrl.Player2_HeSpeed += 2f ;
				MainGameCtrl.Player2_HeSpeed = Mathf.Clamp (MainGameCtrl.Player2_HeSpeed, MainGameCtrl.DefHeSpeed, MainGameCtrl.Max_HeSpeed);
				myctrl.HeSpeed = MainGameCtrl.Player2_HeSpeed ;
			}

			Destroy (this.gameObject);

		}
	}
}
