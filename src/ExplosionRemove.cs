/*
 * Plays the explosion sound once if music is on, then fades the sprite by a quarter of alpha per
 * physics step. Starting from full opacity, it reaches 0 after four steps and is destroyed.
 */
using UnityEngine;

public class ExplosionRemove : MonoBehaviour {

	SpriteRenderer ren;
	public AudioClip explosionSound;
	// Use this for initialization
	void Start () {
		ren = GetComponent<SpriteRenderer> ();
		if (MainMenu.musicOnOff) {
			GameManager.audioSource.PlayOneShot (explosionSound);
		}
	}
	
	void FixedUpdate () {
		Color tmp = ren.color;
		tmp.a -= 0.25f;
		ren.color = tmp;
		if (ren.color.a == 0) {
			Destroy (gameObject);
		}
	}
}
