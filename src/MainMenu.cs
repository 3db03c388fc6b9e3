/*
 * Runs the main menu: Awake reads the stored sound preference into the static music flag that the
 * other screens read, Start hides the settings, quit and level panels, and buttons toggle those
 * panels or save the preference before loading another scene. Every button plays a click only
 * while music is on. Escape closes the topmost open panel or, if none is open, asks to quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class MainMenu : MonoBehaviour {

	public static bool musicOnOff = true; //makes it accessible through out scripts
	public GameObject extraSettings;
	public GameObject quitPopup;
	public GameObject chooseLevel;
	int soundPref;
	/// <summary>
	/// Tracks whether the settings panel should be shown; DontQuit uses it to restore that panel
	/// after the quit prompt closes.
	/// </summary>
	bool extraSet;

	AudioSource audioSource;
	public AudioClip clickSound;
	public Text textOnMusicButton;

	public Text scoreTextOnHording;
	public static int bestScoreValue;


	void Awake(){
		SoundSettings ();
		audioSource = GetComponent<AudioSource> ();
		if (!musicOnOff) {
			audioSource.Stop ();
		}
	}



	void SoundSettings(){
		// SoundPref 1 means off and anything else means on; with no stored key the flag keeps its
		// current value, true on first launch.
		if (PlayerPrefs.HasKey ("SoundPref")) {
			if (PlayerPrefs.GetInt ("SoundPref") == 1) {
				musicOnOff = false;
			} else {
				musicOnOff = true;
			}
		}

		if (musicOnOff) {
			textOnMusicButton.text = "Music: On";
		} else {
			textOnMusicButton.text = "Music: Off";
		}
	}



	void Start(){
		extraSet = false;
		extraSettings.SetActive (false);
		quitPopup.SetActive (false);
		chooseLevel.SetActive (false);

		// bestScoreValue is filled by SplashScreen from the highest stored score.
		scoreTextOnHording.text = "" +bestScoreValue;//best score
	}



	void Update(){

		if(Input.GetKeyDown(KeyCode.Escape)){
			// Checked in this order so Escape closes the quit prompt before settings, and settings
			// before the level chooser.
			if (quitPopup.activeInHierarchy) {//it makes sure which popup is active now
				quitPopup.SetActive (false);
				extraSet = false;
			} else if (extraSettings.activeInHierarchy) {
				extraSettings.SetActive (false);
				extraSet = false;
			} else if (chooseLevel.activeInHierarchy) {
				chooseLevel.SetActive (false);
			} else {
				quitPopup.SetActive (true);
			}
		}


	}

	public void ExtraSettings(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		// The same button opens and closes the panel.
		extraSet = !extraSet;
		extraSettings.SetActive (extraSet);
	}
	public void ShowLevelDialog(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}

		chooseLevel.SetActive (true);
	}
	public void StartGamePlay(){
		
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SaveSoundPrefs ();
		SceneManager.LoadScene ("Scene1");
	}
	public void StartCharacterSelectionScreen(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SaveSoundPrefs ();
		SceneManager.LoadScene ("CharacterSelectionScreen");
	}
	public void StartCreditsScreen(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SaveSoundPrefs ();
		SceneManager.LoadScene ("Credits");
	}
	public void StartScoreScreen(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SaveSoundPrefs ();
		SceneManager.LoadScene ("ScoreScreen");
	}
	public void MusicOnOff(){
		// The click is checked before the toggle, so it sounds only when turning music off.
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}

		musicOnOff = !musicOnOff;//toggling boolean value
		if (!musicOnOff) {
			textOnMusicButton.text = "Music: Off";
			audioSource.Stop ();
		} else {
			textOnMusicButton.text = "Music: On";
			audioSource.Play ();
		}
	}

	public void ChooseDifficulty(){

		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		chooseLevel.SetActive (true);
	}

	public void QuitPop(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		quitPopup.SetActive (true);
		// extraSet keeps its value here, so settings can reappear if the player declines to quit.
		extraSettings.SetActive (false);

	}

	public void QuitGame(){

		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SaveSoundPrefs ();
		// SplashScreen reads this key back at the next launch.
		PlayerPrefs.SetString ("tankSelected", TankSelected.characterName);//save tank data
		Application.Quit ();
	}

	void SaveSoundPrefs(){
		if (musicOnOff) {
			soundPref = 0;
		} else {
			soundPref = 1;
		}

		PlayerPrefs.SetInt ("SoundPref", soundPref);
	}

	public void DontQuit(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		quitPopup.SetActive (false);
		// Reopens settings only when the quit prompt was reached from that panel.
		extraSettings.SetActive (extraSet);
	}
	public void ScoreScreen(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		SaveSoundPrefs ();
		SceneManager.LoadScene ("ScoreScreen");
	}
	public void CancelPopUp(){
		if (musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
		chooseLevel.SetActive (false);
	}
}
