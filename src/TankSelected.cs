/*
 * Handles a tank button: records the chosen tank and opens a difficulty popup, whose buttons load
 * the game scene or close it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class TankSelected : MonoBehaviour {

	public GameObject difficultyPopUp;//we need to access it
	public static string characterName = "1";//default character

	public AudioClip clickSound;


	void Start(){
		difficultyPopUp.SetActive (false);
	}


	public void GetCharacterSelected(){
		
		// The clicked object's name becomes the tank id, which MainMenu.QuitGame saves.
		characterName = gameObject.name;

	}

	public void OpenPopUp(){
		difficultyPopUp.SetActive (true);
	}


	public void StartGamePlay(){


		if (MainMenu.musicOnOff) {
			CharacterSelection.audioSource.PlayOneShot (clickSound);
		}
		SceneManager.LoadScene ("Scene1");
	}

	public void CancelPopUp(){

		if (MainMenu.musicOnOff) {
			CharacterSelection.audioSource.PlayOneShot (clickSound);
		}

		difficultyPopUp.SetActive (false);
	}
}
