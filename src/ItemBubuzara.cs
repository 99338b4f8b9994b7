/*
 * When a Player-tagged collider enters, raises that player's cntBubuzera (extra shots per
 * AddHouhi) and destroys this pickup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemBubuzara : MonoBehaviour {
    private MyCtrl myctrl;

    void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			myctrl = other.gameObject.GetComponent<MyCtrl>();

			myctrl.cntBubuzera++;


			Destroy (this.gameObject);

		}
	}
}
