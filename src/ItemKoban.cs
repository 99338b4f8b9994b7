/*
 * Adds 1000 to the shared GameScore when a Player touches it, then disappears.
 */
using UnityEngine;

public class ItemKoban : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {

			MainGameCtrl.GameScore += 1000 ;

			Destroy (this.gameObject);

		}
	}
}
