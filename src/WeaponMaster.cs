/*
 * Base class for shots: subclasses set the Rigidbody2D velocity from SPEED, Angle and flagRight.
 * This class destroys a shot once no camera renders it and routes particle, collision and trigger
 * hits through SetDamage.
 */
using UnityEngine;

public class WeaponMaster : MonoBehaviour {

	public float SPEED;
	public float Angle ; // 射撃角度を設定する

	public GameObject BLASTOBJ;

	public int AP = 1; // 射撃攻撃力を設定する
	public float DESTROYTIME = 1;

	public bool flagRight;

	public void Start () {
	}

	public void Update () {
		
		// 画面外から見えなくなったら破棄する
		if (! GetComponent<Renderer >().isVisible) {
			Destroy (gameObject);
		}
	}

	// 命中したらダメージ計算する
	public void OnParticleCollision(GameObject objct){
		SetDamage (objct);
	}

	public void OnCollisionEnter2D(Collision2D other){
		SetDamage (other.gameObject);
	}

	public void OnTriggerEnter2D(Collider2D other){
		SetDamage (other.gameObject) ;
	}

	/// <summary>
	/// An Enemy loses AP HP and the shot is spent; an Enemy_AT is destroyed along with the shot;
	/// any other tag leaves both untouched.
	/// </summary>
	public void SetDamage(GameObject n){
		if (n.gameObject.tag == "Enemy"){
			EnemyMaster enmInfo =  n.GetComponent<EnemyMaster>();
			enmInfo.HP -= AP;
			Destroy (this.gameObject);
		}
		if (n.gameObject.tag == "Enemy_AT"){
			Destroy (n);
			Destroy (this.gameObject);
		}
	}
}
