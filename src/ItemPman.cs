/*
 * Gives a touching Player one more MyLife, capped at MainGameCtrl.Max_Life (3), then destroys this
 * pickup.
 */
using UnityEngine;

public class ItemPman : MonoBehaviour {

	private MyCtrl myctrl;

	void OnTriggerEnter2D(Collider2D other){

		if (other.gameObject.tag == "Player") {

			myctrl = other.gameObject.GetComponent<MyCtrl>();

			myctrl.MyLife += 1 ;
			myctrl.MyLife = Mathf.Clamp (myctrl.MyLife, 0, MainGameCtrl.Max_Life);

			Destroy (this.gameObject);

		}
	}
}
