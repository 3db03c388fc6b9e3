/*
 * Credits screen whose music follows the shared music flag; Escape or the quit button loads the
 * main menu, the button first playing a click if music is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditScreen : MonoBehaviour {

	AudioSource audioSource;
	public AudioClip clickSound;


	void Awake(){
		audioSource = GetComponent<AudioSource> ();

		if (MainMenu.musicOnOff) {
			audioSource.Play ();
		} else {
			audioSource.Stop ();
		}
	}


	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			SceneManager.LoadScene("MainMenu");
		}
	}

	public void QuitToMainMenu(){
		
		if (MainMenu.musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SceneManager.LoadScene ("MainMenu");
	}
}
