/*
 * Screen edges with identical trigger and collision handlers. Anything tagged Enemy_AT that
 * touches them is destroyed. A BorderLR edge negates the other body's horizontal velocity, and a
 * BorderTB edge negates its vertical velocity.
 */
using UnityEngine;

public class BoundBorder : MonoBehaviour {

	public void OnTriggerEnter2D (Collider2D other){
		if(other.gameObject.tag == "Enemy_AT"){
			Destroy(other.gameObject);
		}
		if(gameObject.tag == "BorderLR"){
			// The other object must carry a Rigidbody2D, or reading its velocity throws.
			Rigidbody2D rd = other.gameObject.GetComponent<Rigidbody2D>();
			Vector2 rdv = rd.velocity;
			rdv.x = -rdv.x;
			rd.velocity = rdv;
		}
		if(gameObject.tag == "BorderTB"){
			Rigidbody2D rd = other.gameObject.GetComponent<Rigidbody2D>();
			Vector2 rdv = rd.velocity;
			rdv.y = -rdv.y;
			rd.velocity = rdv;
		}
		
	}
	
	public void OnCollisionEnter2D (Collision2D other){
		if(other.gameObject.tag == "Enemy_AT"){
			Destroy(other.gameObject);
		}
		if(gameObject.tag == "BorderLR"){
			Rigidbody2D rd = other.gameObject.GetComponent<Rigidbody2D>();
			Vector2 rdv = rd.velocity;
			rdv.x = -rdv.x;
			rd.velocity = rdv;
		}
		if(gameObject.tag == "BorderTB"){
			Rigidbody2D rd = other.gameObject.GetComponent<Rigidbody2D>();
			Vector2 rdv = rd.velocity;
			rdv.y = -rdv.y;
			rd.velocity = rdv;
		}
		
	}
	
}
