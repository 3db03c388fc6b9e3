/*
 * Lists the saved scores from highest to lowest, at most 30 of them, with their rank numbers
 * beside them, and plays music if the shared flag is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreScreen : MonoBehaviour {

	AudioSource audioSource;
	public AudioClip clickSound;

	int[] scores;
	public Text ScoreTexts;
	public Text index;


	void Start(){

		audioSource = GetComponent<AudioSource> ();

		ScoreTexts.text = "";
		scores = SplashScreen.ScoreData;
		// An ascending sort then a reverse gives descending order; this sorts
		// SplashScreen.ScoreData itself, since both names hold the same array.
		System.Array.Sort (scores);
		System.Array.Reverse (scores);

		int maxOnScreen = 0;
		if (scores.Length > 30) {
			maxOnScreen = 30;
		} else {
			maxOnScreen = scores.Length;
		}
		for (int i = 0; i < maxOnScreen; i++) {
			print ("score:" +scores [i]);
			ScoreTexts.text += "" + scores [i] +"\n";
			index.text += "" + (i + 1) + "\n";

		}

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

	public void BackToMainMenu(){

		if (MainMenu.musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SceneManager.LoadScene ("MainMenu");
	}
}
