/*
 * Runs the game scene. It picks the player vehicle by the selected name and switches between the
 * ready, running, pause and game-over panels while stopping or resuming time. Each physics step it
 * keeps the score text and health bar in sync. Health at or below zero sets the shared game-over
 * flag, which makes the next step show the game-over screen and add the score to the stored list
 * once. Quitting shows a video ad whose result callback restores time and loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {
	string ioGameID = "YOUR_GAME_ID";

	/// <summary>
	/// DifficultyLevel writes this before loading the scene, and enemies read it in their Start.
	/// </summary>
	public static string difficultyLevel = "low";
	public Button pauseMenu;
	public Slider playerHealth,GunControllingSlider,movementControl;
	public Text scoreOnGameover;
	public GameObject PauseScreen, ReadyScreen,RunningScreen,GameOverScreen,ConfirmQuitInPause;
	GameObject[] Players;
	GameObject Player;
	public static bool GameOverFlag=false;
	public Text Score;
	public static int scoreInt = 0;
	int counter = 0;
	public static AudioSource audioSource;
	public AudioClip clickSound;
	// Use this for initialization
	void Awake (){
		

		audioSource = GetComponent <AudioSource> ();
		if (MainMenu.musicOnOff) {
			audioSource.Play ();
		} else {
			audioSource.Stop ();
		}
	}

	void Start () {
			
		


		Advertisement.Initialize (ioGameID);



		// Static fields outlive scene loads, so a restart or replay must clear the flag and score
		// here.
		GameOverFlag = false;
		scoreInt = 0;
		Score.text = ": "+scoreInt;
		VehicalScript.currentHealth = (int)playerHealth.maxValue;
		Players = GameObject.FindGameObjectsWithTag ("Player");





		// Every tagged player is deactivated, including the chosen one. showGameplayScreen
		// activates the chosen one later.
		for (int i = 0; i < Players.Length; i++) {
			if (Players[i].gameObject.name == TankSelected.characterName) {
				Player = Players [i];
			}
			Players [i].SetActive (false);
		}

		print ("PlayerPos:" + Player.transform.position + ",difiLev:" + difficultyLevel);
		CameraFollowingVehical.vehicalTransform = Player.transform;
		showReadyScreen ();
	}

	public void showReadyScreen(){
		// With timeScale 0, FixedUpdate stops running everywhere, so enemies, the counters and
		// this class's per-step checks all halt until gameplay resumes.
		Time.timeScale = 0;
		GunControllingSlider.gameObject.SetActive (false);
		ReadyScreen.SetActive (true);
		RunningScreen.SetActive (false);
		PauseScreen.SetActive (false);
		GameOverScreen.SetActive (false);
		ConfirmQuitInPause.SetActive(false);
		Player.SetActive (false);
	}

	public void showGameplayScreen(){
		Time.timeScale = 1;
		GunControllingSlider.gameObject.SetActive (true);
		ReadyScreen.SetActive (false);
		RunningScreen.SetActive (true);
		PauseScreen.SetActive (false);
		GameOverScreen.SetActive (false);
		ConfirmQuitInPause.SetActive(false);
		Player.SetActive (true);

		if (MainMenu.musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
	}

	public void showPauseScreen(){
		Time.timeScale = 0;
		GunControllingSlider.gameObject.SetActive (false);
		ReadyScreen.SetActive (false);
		RunningScreen.SetActive (false);
		PauseScreen.SetActive (true);
		GameOverScreen.SetActive (false);
		// Unlike the ready screen, pause leaves the vehicle visible. Zero timeScale keeps it
		// frozen.
		Player.SetActive (true);

		if (MainMenu.musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
	}

	public void showGameOverScreen(){
		Time.timeScale = 0;
		GunControllingSlider.gameObject.SetActive (false);
		ReadyScreen.SetActive (false);
		RunningScreen.SetActive (false);
		PauseScreen.SetActive (false);
		GameOverScreen.SetActive (true);
		scoreOnGameover.text = "Score: " + GameManager.scoreInt;
		// Time is already stopped and ScoreSaving clears the flag, so this call runs only once per
		// game over.
		ScoreSaving ();
		if (MainMenu.musicOnOff) {
			audioSource.PlayOneShot (clickSound);
		}
	}

	public void QuitToMainmenu(){
		print ("quiting..");
			if(MainMenu.musicOnOff){
				audioSource.PlayOneShot (clickSound);
			}
		ShowRewardedVideo ();

	}
	void ShowRewardedVideo(){
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show ("video", options);
	}
	void HandleShowResult(ShowResult result){
		// Pause and game over stop time; the scenes after the game run with it again.
		Time.timeScale = 1;
		if (result == ShowResult.Finished) {
			Debug.Log ("Video completed - Offer a reward to the player");
			SceneManager.LoadScene ("MainMenu");
		} else if (result == ShowResult.Skipped) {
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");
			SceneManager.LoadScene ("MainMenu");
		} else if (result == ShowResult.Failed) {
			Debug.LogError ("Video failed to show");
			SceneManager.LoadScene ("MainMenu");
		}
	}

	void ScoreSaving(){

		if(GameOverFlag){
			
				
				if (MainMenu.bestScoreValue < scoreInt)
					MainMenu.bestScoreValue = scoreInt; 
				print ("size:" + (SplashScreen.ScoreData == null));
			
			// On the first save, the array starts as one zero element before growing, so the
			// stored list becomes [0, score].
			if (SplashScreen.ScoreData == null) {
								SplashScreen.ScoreData = new int[1];
			} 
			System.Array.Resize (ref SplashScreen.ScoreData, SplashScreen.ScoreData.Length + 1);
			SplashScreen.ScoreData [SplashScreen.ScoreData.Length - 1] = scoreInt;
			PlayerPrefsX.SetIntArray ("scoreDataArray", SplashScreen.ScoreData);
			print ("size:"+SplashScreen.ScoreData.Length+",recently added data:" + SplashScreen.ScoreData [SplashScreen.ScoreData.Length - 1]);

			GameOverFlag = false;
		}
	}

	public  void RestartLevel(){
		// The reload reruns Awake and Start, which reset the score, the flag and the player's
		// health.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		if(MainMenu.musicOnOff){
			audioSource.PlayOneShot (clickSound);
		}
	}

	public void ConfirmQuitDialogInPauseScreen(){
		if(MainMenu.musicOnOff){
			audioSource.PlayOneShot (clickSound);
		}
		ConfirmQuitInPause.SetActive (true);
	}

	void FixedUpdate () {
		Score.text = ": "+scoreInt;
		if(Input.GetKeyDown(KeyCode.R)){
			RestartLevel ();
		}
		healthBar ();
		if (GameOverFlag) {
			++counter;
			showGameOverScreen ();

		}

		if (Input.GetKeyDown (KeyCode.Escape) && RunningScreen.activeInHierarchy) {
			showPauseScreen ();
		}
	}

	void healthBar(){



		if (playerHealth != null) {
			
			// Health gains from hits can push past the slider maximum. This clamps the value back
			// before it is displayed.
			if (VehicalScript.currentHealth > playerHealth.maxValue) {
				VehicalScript.currentHealth = (int)playerHealth.maxValue;
			}
			playerHealth.value = VehicalScript.currentHealth;
			// With integer health, above 60 shows green, 21 to 60 yellow, 1 to 20 red, and 0 or
			// less ends the game.
			if (VehicalScript.currentHealth > 60) {
				playerHealth.targetGraphic.color = Color.green;
			} else if (VehicalScript.currentHealth<=60&&VehicalScript.currentHealth>20) {
				playerHealth.targetGraphic.color = Color.yellow;
			} else if (VehicalScript.currentHealth<=20&&VehicalScript.currentHealth>0) {
				playerHealth.targetGraphic.color = Color.red;
			} else if (VehicalScript.currentHealth<=0) {
				GameOverFlag = true;
			}
		}

	}

	public void GunControl(float ang){
		GunController.angle = ang;


	}

	/// <summary>
	/// The slider value is used directly as the vehicle's world x. Zeroing velocity first stops any
	/// drift left over from physics.
	/// </summary>
	public void MovementControl(){
		

		Rigidbody2D rb = Player.GetComponent<Rigidbody2D> ();

		rb.velocity = new Vector2 (0, 0);

		Vector3 tmpVehicalPos = Player.transform.position;
		tmpVehicalPos.x = movementControl.value;
		Player.transform.position = tmpVehicalPos;
	}
}
