/*
 * Tracks the player vehicle's health and destroys the vehicle in an explosion when enemy contacts
 * drop that health to zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicalScript : MonoBehaviour
{
	public Rigidbody2D missile;
	public Transform gun;
	public Rigidbody2D explosion;
	int damage = 5;
	/// <summary>
	/// Static, so all instances share one health value, and public code can read or set it.
	/// </summary>
	public static int currentHealth = 0;

	void Start()
	{
		// An object that starts exactly at the origin is moved to y -3.5, with x kept.
		if (transform.position == Vector3.zero) {
			print ("i hate this bug");
			Vector2 temp = transform.position;
			temp.y = -3.5f;
			transform.position = temp;
		
		}
		
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Enemy") {

			// Damage is chosen by clone name; an unlisted enemy name reuses whatever damage the
			// field last held.
			if (other.gameObject.name == "FighterPlane(Clone)") {
				damage = 10;
			}
			else if (other.gameObject.name == "FighterPlane2(Clone)")
			{
				damage = 12;
			}
			else if(other.gameObject.name == "Helicoptor(Clone)")
			{
				damage = 8;
			}
			else if(other.gameObject.name == "Helicoptor2(Clone)")
			{
				damage = 14;
			}
			else if(other.gameObject.name == "EnemyTank(Clone)")
			{
				damage = 12;
			}
			else if(other.gameObject.name == "FighterPlane_1(Clone)" || other.gameObject.name == "Helicoptor_bullet(Clone)" || other.gameObject.name == "TankGranade(Clone)")
			{
				damage = 5;
			}
			currentHealth = currentHealth - damage;

			if (currentHealth <= 0) {
				// The explosion prefab appears at the vehicle's pose, and the vehicle is then
				// deactivated, not destroyed.
				Instantiate (explosion, transform.position, transform.rotation);
				gameObject.SetActive (false);

			}
		}

}
}
