/*
 * Drives an enemy projectile at a constant velocity scaled by difficulty, and removes it when it
 * passes the left edge or hits something. Grenades fired by tanks fly flat, while other missiles
 * also descend. Hitting the ground, the player or a player missile spawns an explosion, and a
 * player missile is destroyed along with it.
 */
using UnityEngine;

public class EnemyMissile : MonoBehaviour {


	Rigidbody2D missile,tankmissile;
	public Rigidbody2D explosion;
	float levelDiff;
	// Use this for initialization
	void Start () {
		
		missile = GetComponent<Rigidbody2D> ();
		// A difficulty other than these three names leaves levelDiff at 0, so both velocities
		// below become zero.
		switch (GameManager.difficultyLevel) {
		case "low":
			levelDiff = 1f;
			break;
		case "high":
			levelDiff = 1.5f;
			break;
		case "extreme":
			levelDiff = 2f;
			break;
		default:
			break;
		}
	}
	
	void FixedUpdate () {
		if(gameObject.name=="TankGranade(Clone)"){
			// Velocity is overwritten every step, so gravity or a push lasts at most one step. On
			// extreme, a grenade moves at -80 on x.
			missile.velocity = new Vector2 (-40f*levelDiff, 0);
			print ("tank granade");
		}
		else{
			missile.velocity = new Vector2 (-30f*levelDiff, -10f*levelDiff);
			print ("planes");
		}
		
		if (gameObject != null) {
			if (transform.position.x <-40) {
				Destroy (gameObject); print ("missile destroyed");}
			}
	}

	void OnCollisionEnter2D(Collision2D other){
		

		if (other.gameObject.tag == "Ground") {
			Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		} else if (other.gameObject.tag == "Player") {
			Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		} else if (other.gameObject.tag=="PlayerMissile") {
			Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
			Destroy (other.gameObject);
		}
		else if (other.collider is EdgeCollider2D) {
			Destroy (gameObject);
	}
	}
}
