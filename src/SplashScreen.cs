using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the logo in over 180 fixed steps, then opens the main menu.
/// </summary>
public class SplashScreen : MonoBehaviour {

	int timer; // how long this splash screen will be shown in...
	public SpriteRenderer logo;
	Color col;

	//all store scores
	public static int[] ScoreData;



	void Start(){
		// Counted in FixedUpdate calls, not seconds.
		timer = 180;

		col = logo.color;
		col.a = 0f;
		logo.color = col;

		ScoreData = PlayerPrefsX.GetIntArray ("scoreDataArray");//we use this to get an array from PLAyerPrefx
		if (ScoreData.Length != 0) {
			
			// Sorted descending so index 0 holds the best score.
			System.Array.Sort (ScoreData);
			System.Array.Reverse (ScoreData);
			MainMenu.bestScoreValue = ScoreData [0];
		} else {
			MainMenu.bestScoreValue = 0;
		}
		// Guards later screens against a null array.
		if (ScoreData == null) {
			ScoreData = new int[]{ };
		}
		print ("Score data: " + ScoreData);



		if (PlayerPrefs.HasKey ("tankSelected")) {
			TankSelected.characterName = PlayerPrefs.GetString ("tankSelected");
		} else {
			// Defaults to tank "1" when no choice was saved.
			TankSelected.characterName = "1";
		}
	}



	void FixedUpdate(){
		timer--;

		if (timer <= 0) {
			SceneManager.LoadScene ("MainMenu");
			timer = 0;
		}

		// Adds 1/180 per step so alpha reaches 1 as the timer hits zero.
		col.a +=1f/180f;
		logo.color = col;

	}
}
