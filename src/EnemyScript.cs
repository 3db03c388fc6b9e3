/*
 * Moves an enemy aircraft left at a constant speed and fires missiles on a counter that advances
 * once per physics step. The counter's starting value, set by difficulty, decides when the first
 * shot comes. The gap between shots then shrinks by one step per shot, down to 20. A player
 * missile hit spawns explosions and destroys both objects, while touching the player destroys only
 * the enemy.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public Rigidbody2D enemyMissile;
	public Rigidbody2D explosion;
	float counter = 30,spawnCounterPoint=30;
	Collider2D coll;
	float levelDiff;
	Rigidbody2D EnemyPlanes;

	// Use this for initialization
	void Start () {

		coll = GetComponent<Collider2D> ();

		EnemyPlanes = GetComponent<Rigidbody2D> ();

		switch (GameManager.difficultyLevel) {
		case "low":
			levelDiff = 3f;
			break;
		case "high":
			levelDiff = 1f;
			break;
		case "extreme":
			levelDiff = 0.2f;
			break;
		default:
			break;
		}
		// On low the counter starts at 75, already above 30, so the first missile fires on the
		// first step. On high it starts at 25 and needs 6 steps. On extreme it starts at 5 and
		// needs 26.
		counter = 25*levelDiff;
	}
	
	void FixedUpdate () {

		
		counter++;
		if (counter > spawnCounterPoint) {
			spawnEnemyMissile ();
			counter = 0;
			// After each shot the counter restarts at 0 and must exceed the lowered limit, so gaps
			// run 30, 29 and so on, ending at 21 steps once the limit reaches 20.
			if (spawnCounterPoint > 20)
				spawnCounterPoint--;
		}
		EnemyPlanes.velocity = new Vector2 (-20, 0);
	}

	void spawnEnemyMissile(){
		
		Instantiate (enemyMissile, transform.position, transform.rotation);
	}

	void OnCollisionEnter2D(Collision2D other){
		
		if (other.gameObject.tag == "PlayerMissile") {
			Instantiate (explosion, transform.position, transform.rotation);
				if (gameObject.name == "Helicoptor2(Clone)") {
					// The second helicopter type gets two extra explosions, 3 units to either side
					// of its centre.
					Instantiate (explosion, new Vector2(transform.position.x-3, transform.position.y+0.5f), transform.rotation);
					Instantiate (explosion, new Vector2(transform.position.x+3, transform.position.y+0.5f), transform.rotation);
				}
			Destroy (gameObject);
				Destroy (other.gameObject);
		} 
		else if (other.gameObject.tag == "Player") {
			Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		} else if (other.collider is EdgeCollider2D) {
			Destroy (gameObject);
		}

		else if (other.gameObject.tag=="Enemy") {
			// Enemies stop colliding with each other from then on, so they pass through instead of
			// bouncing.
			Physics2D.IgnoreCollision (coll, other.collider);
		}
		
	}

}
