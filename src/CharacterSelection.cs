/*
 * Shows the tank picker: music follows the shared music flag, tank buttons stay locked until the
 * best score reaches their threshold, and Escape or the back button loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CharacterSelection : MonoBehaviour {

	/// <summary>
	/// Static so TankSelected can play clicks through it.
	/// </summary>
	public static AudioSource audioSource;
	public AudioClip clickSound;
	Vector3 screenWidth;

	Button[] tanks;
	public GameObject containerOfTanks;

	void Awake () {
		audioSource = GetComponent<AudioSource> ();

		if (MainMenu.musicOnOff) {
			audioSource.Play ();
		} else {
			audioSource.Stop ();
		}
	}

	void Start(){
		tanks = containerOfTanks.GetComponentsInChildren<Button> ();
		for (int i = 0; i < tanks.Length; i++) {
			Image lockImg = tanks [i].gameObject.GetComponentsInChildren<Image> () [1];
			// Button i opens at a best score of i*2000: with 4500, buttons 0 to 2 open and button
			// 3 stays locked.
			if (MainMenu.bestScoreValue >= i * 2000) {
				lockImg.gameObject.SetActive (false);
			} else {
				lockImg.gameObject.SetActive (true);
				tanks [i].interactable = false;
			}
		}
	}


	void Update(){

		if(Input.GetKeyDown(KeyCode.Escape)){
			SceneManager.LoadScene("MainMenu");
		}
	}


	public void BackToMainMenu(){

		if (MainMenu.musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SceneManager.LoadScene ("MainMenu");
	}
}
