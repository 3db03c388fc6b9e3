/*
 * Drives an enemy tank left at a constant speed and fires grenades from a spawn point on a
 * per-step counter, with a difficulty-dependent delay before the first shot. A player missile
 * destroys both objects, touching the player destroys only the tank, and an edge collider removes
 * it.
 */
using UnityEngine;

public class EnemyTank : MonoBehaviour {

	Rigidbody2D body;
	public Transform whereToSpawnMissile;
	public Rigidbody2D enemyMissile;
	public Rigidbody2D explosion;
	float counter = 30,spawnCounterPoint=30;
	Collider2D coll;
	float levelDiff;

	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody2D> ();
		coll = GetComponent<Collider2D> ();
		switch (GameManager.difficultyLevel) {
		case "low":
			levelDiff = 3f;
			break;
		case "high":
			levelDiff = 1f;
			break;
		case "extreme":
			levelDiff = 0.5f;
			break;
		default:
			break;
		}
		// Low (90) and high (30) both exceed 30 after one increment and fire on the first step.
		// Extreme (15) waits 16 steps.
		counter = 30*levelDiff;
	}
	
	void FixedUpdate () {
		body.velocity = new Vector2 (-20, 0);
		counter++;
		if (counter > spawnCounterPoint) {
			spawnEnemyMissile ();
			counter = 0;
			// The limit starts at 30 and only drops while above 30, so the interval stays fixed at
			// 31 steps.
			if (spawnCounterPoint > 30)
				spawnCounterPoint--;
		}
	}

	void spawnEnemyMissile(){
		Rigidbody2D missile = Instantiate (enemyMissile, whereToSpawnMissile.position, whereToSpawnMissile.rotation);
		missile.velocity = new Vector2 (-40, 0);
	}

	void OnCollisionEnter2D(Collision2D other){
		
		if (other.gameObject.tag == "PlayerMissile") {
			Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
			Destroy (other.gameObject);
		} 
		else if (other.gameObject.tag == "Player") {
			Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		} else if (other.collider is EdgeCollider2D) {
			Destroy (gameObject);

		} else if (other.gameObject.tag=="Enemy") {
			// Tanks stop colliding with other enemies, so they pass through each other.
			Physics2D.IgnoreCollision (coll, other.collider);
		}
	}
}
