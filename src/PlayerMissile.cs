/*
 * Removes a player missile past x 40 or when it hits the ground or an edge collider. Hits on
 * enemies raise both health and score by an amount that depends on the enemy type. The enemy
 * scripts destroy this missile when it hits them.
 */
using UnityEngine;

public class PlayerMissile : MonoBehaviour {

	public Rigidbody2D explosion;

	void FixedUpdate () {

		if (gameObject != null) {
			if (transform.position.x > 40) {
				Destroy (gameObject);
			}
		}
	}
	void OnCollisionEnter2D(Collision2D other){


		if (other.gameObject.tag == "Ground") {
			Instantiate (explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		} else if (other.collider is EdgeCollider2D) {
			Destroy (gameObject);
		} else if (other.gameObject.tag == "Enemy") {
			// Names are matched with the "(Clone)" suffix that Instantiate adds, so an enemy with
			// any other name grants nothing.
			if(other.gameObject.name=="FighterPlane(Clone)")
				HealthGained (5);
			else if(other.gameObject.name=="FighterPlane2(Clone)")
				HealthGained (6);
			else if(other.gameObject.name=="Helicoptor(Clone)")
				HealthGained (4);
			else if(other.gameObject.name=="Helicoptor2(Clone)")
				HealthGained (7);
			else if(other.gameObject.name=="EnemyTank(Clone)")
				HealthGained (6);
			else if(other.gameObject.name=="FighterPlane_1(Clone)"||other.gameObject.name=="Helicoptor_bullet(Clone)"||other.gameObject.name=="TankGranade(Clone)")
				HealthGained (3);
		}

	}

	void HealthGained(int healthGained){
		// Health may exceed the bar's maximum here. GameManager clamps it on its next step.
		VehicalScript.currentHealth += healthGained;
		GameManager.scoreInt += healthGained;
	}
}
