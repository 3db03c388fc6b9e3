// The scenes, built in code in place of Unity's scene files: their objects, the scripts' fields and the
// handlers of the buttons and sliders, registered under the names that the scripts load.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Step when its scene loads, after the previous scene's components
/// are cleared; it only makes objects and sets fields, and the scripts' Awake and Start follow
/// later in that same step.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The keys must match the names passed to SceneManager.LoadScene; a name missing here throws
	/// KeyNotFoundException in Engine.Step.
	/// </summary>
	public static void Register () {
		Engine.scenes ["SplashScreen"] = Splash;
		Engine.scenes ["MainMenu"] = Menu;
		Engine.scenes ["CharacterSelectionScreen"] = Tanks;
		Engine.scenes ["Credits"] = Credits;
		Engine.scenes ["ScoreScreen"] = Scores;
		Engine.scenes ["Scene1"] = Game;
	}

	static void Splash () {
		Obj ("SplashScreen").AddComponent<SplashScreen> ().logo = Obj ("Logo").AddComponent<SpriteRenderer> ();
	}

	static void Menu () {
		var menu = WithMusic<MainMenu> ("MainMenu");
		menu.clickSound = new AudioClip ();
		menu.textOnMusicButton = Label ("MusicText");
		menu.scoreTextOnHording = Label ("BestScore");
		// A button made with a parent appears on screen, and can be clicked, only while that
		// parent is active.
		Press ("Play", null, menu.ShowLevelDialog);
		Press ("Tanks", null, menu.StartCharacterSelectionScreen);
		Press ("Scores", null, menu.StartScoreScreen);
		Press ("Credits", null, menu.StartCreditsScreen);
		Press ("Settings", null, menu.ExtraSettings);
		menu.extraSettings = Obj ("ExtraSettings");
		Press ("Music", menu.extraSettings, menu.MusicOnOff);
		Press ("Quit", menu.extraSettings, menu.QuitPop);
		menu.quitPopup = Obj ("QuitPopup");
		Press ("Yes", menu.quitPopup, menu.QuitGame);
		Press ("No", menu.quitPopup, menu.DontQuit);
		menu.chooseLevel = Obj ("ChooseLevel");
		Levels (menu.chooseLevel);
		Press ("Cancel", menu.chooseLevel, menu.CancelPopUp);
	}

	static void Tanks () {
		var selection = WithMusic<CharacterSelection> ("CharacterSelection");
		selection.clickSound = new AudioClip ();
		selection.containerOfTanks = Obj ("Tanks");
		var popUp = Obj ("DifficultyPopUp");
		TankSelected first = null;
		// The tank buttons are named 1 to 4, so they are clicked as click 1 and so on; all four
		// share one difficulty popup.
		for (int i = 1; i <= 4; i++) {
			var button = Press ("" + i, selection.containerOfTanks, null);
			button.gameObject.AddComponent<Image> ();
			Obj ("Lock", button.gameObject).AddComponent<Image> ();
			var tank = button.gameObject.AddComponent<TankSelected> ();
			tank.difficultyPopUp = popUp;
			tank.clickSound = selection.clickSound;
			// The click handler is set once the TankSelected script exists; each closure keeps its
			// own tank, so it records that tank's choice before opening the popup.
			button.onClick = () => {
				tank.GetCharacterSelected ();
				tank.OpenPopUp ();
			};
			first = first ?? tank;
		}
		Levels (popUp);
		// The popup's Play and Cancel are tied to the first tank's script, whichever tank opened
		// the popup.
		Press ("Play", popUp, first.StartGamePlay);
		Press ("Cancel", popUp, first.CancelPopUp);
		Press ("Back", null, selection.BackToMainMenu);
	}

	static void Credits () {
		var credits = WithMusic<CreditScreen> ("CreditScreen");
		credits.clickSound = new AudioClip ();
		Press ("Back", null, credits.QuitToMainMenu);
	}

	static void Scores () {
		var scores = WithMusic<ScoreScreen> ("ScoreScreen");
		scores.clickSound = new AudioClip ();
		scores.ScoreTexts = Label ("Scores");
		scores.index = Label ("Ranks");
		Press ("Back", null, scores.BackToMainMenu);
	}

	static void Game () {
		var game = WithMusic<GameManager> ("GameManager");
		game.clickSound = new AudioClip ();
		game.Score = Label ("Score");
		// Health starts full, at 100 of 100; Gun starts at GunController.angle as read when the
		// scene is built; Movement starts at -20 and calls MovementControl on each change without
		// passing the value.
		game.playerHealth = Slide ("Health", 100, null);
		// The health bar's Fill image is its target graphic, whose colour Program prints as green,
		// yellow or red.
		game.playerHealth.targetGraphic = Obj ("Fill", game.playerHealth.gameObject).AddComponent<Image> ();
		game.GunControllingSlider = Slide ("Gun", GunController.angle, null);
		game.movementControl = Slide ("Movement", -20, value => game.MovementControl ());
		var uiGun = Obj ("UIGun").AddComponent<UIGunRotator> ();
		uiGun.uIGunRotator = game.GunControllingSlider;
		// The Gun handler is set only once the UI gun exists: it passes the value on to
		// GunControl, then turns the UI gun.
		game.GunControllingSlider.onValueChanged = value => {
			game.GunControl (value);
			uiGun.RotateUIGunRotator ();
		};
		game.ReadyScreen = Obj ("ReadyScreen");
		Press ("Ready", game.ReadyScreen, game.showGameplayScreen);
		game.RunningScreen = Obj ("RunningScreen");
		game.pauseMenu = Press ("Pause", game.RunningScreen, game.showPauseScreen);
		game.PauseScreen = Obj ("PauseScreen");
		Press ("Resume", game.PauseScreen, game.showGameplayScreen);
		Press ("Restart", game.PauseScreen, game.RestartLevel);
		Press ("Quit", game.PauseScreen, game.ConfirmQuitDialogInPauseScreen);
		game.ConfirmQuitInPause = Obj ("ConfirmQuitInPause");
		Press ("Yes", game.ConfirmQuitInPause, game.QuitToMainmenu);
		Press ("No", game.ConfirmQuitInPause, game.showGameplayScreen);
		game.GameOverScreen = Obj ("GameOverScreen");
		game.scoreOnGameover = Label ("GameOverScore", game.GameOverScreen);
		// Restart and Quit share their names with the pause screen's buttons; click takes the
		// first made among the active ones, so the pause screen's win while both screens are
		// active.
		Press ("Restart", game.GameOverScreen, game.RestartLevel);
		Press ("Quit", game.GameOverScreen, game.QuitToMainmenu);

		// A width of 0 makes Body add no collider, so explosions never collide.
		var explosion = Prefab ("Explosion", "Untagged", 0, 0);
		explosion.gameObject.AddComponent<SpriteRenderer> ();
		explosion.gameObject.AddComponent<ExplosionRemove> ().explosionSound = new AudioClip ();
		var missile = Prefab ("PlayerMissile", "PlayerMissile", 1.5f, 0.5f);
		missile.isKinematic = true;
		missile.gameObject.AddComponent<PlayerMissile> ().explosion = explosion;
		// The four tanks stand on the ground at the left; the gun's muzzle fires at the enemy tanks' height.
		for (int i = 1; i <= 4; i++) {
			// All four start at (-20, 0); the gun sits 0.5 above the tank and the muzzle 2.5 right
			// of the gun, at (-17.5, 0.5) in the world, since child positions add up.
			var tank = Body (Obj ("" + i, null, -20, 0), "Player", 4, 2).gameObject.AddComponent<VehicalScript> ();
			tank.missile = missile;
			tank.explosion = explosion;
			tank.gun = Obj ("Gun", tank.gameObject, 0, 0.5f).transform;
			var gun = tank.gun.gameObject.AddComponent<GunController> ();
			gun.missile = missile;
			gun.fireButton = new Texture ();
			Obj ("Muzzle", tank.gun.gameObject, 2.5f, 0);
		}
		var view = Obj ("Main Camera", null, -13, 0);
		view.AddComponent<Camera> ().orthographicSize = 10;
		view.AddComponent<CameraFollowingVehical> ();
		// The ground's top is at y -1, where a tank 2 high at y 0 has its bottom; the overlap test
		// is strict, so 4 against 2 + 2 gives no collision while a tank rests there.
		Wall<Collider2D> ("Ground", 0, -2, 200, 2).tag = "Ground";
		Wall<EdgeCollider2D> ("LeftBound", -42, 10, 1, 60);
		Wall<EdgeCollider2D> ("RightBound", 45, 10, 1, 60);
		Wall<EdgeCollider2D> ("TopBound", 0, 25, 200, 1);

		// Enemies come from the right: aircraft in lanes over the tank, enemy tanks on the ground.
		var spawner = Obj ("SpawnEnemies").AddComponent<SpawnEnemies> ();
		// The three spawn points stand at x 35, 10 left of the right bound at 45; the aircraft
		// ones are at y 4 and 8, the tank one at y 2.
		spawner.spawnPosBottomY = Obj ("SpawnBottom", null, 35, 4).transform;
		spawner.spawnPosTopY = Obj ("SpawnTop", null, 35, 8).transform;
		spawner.tankSpawnPos = Obj ("TankSpawn", null, 35, 2).transform;
		var planeMissile = EnemyFire ("FighterPlane_1", explosion);
		var bullet = EnemyFire ("Helicoptor_bullet", explosion);
		spawner.enemy = Enemy ("FighterPlane", planeMissile, explosion);
		spawner.enemy2 = Enemy ("FighterPlane2", planeMissile, explosion);
		spawner.helicopter = Enemy ("Helicoptor", bullet, explosion);
		spawner.big_helicopter = Enemy ("Helicoptor2", bullet, explosion);
		spawner.enemyTank = Prefab ("EnemyTank", "Enemy", 4, 2);
		var enemyTank = spawner.enemyTank.gameObject.AddComponent<EnemyTank> ();
		enemyTank.enemyMissile = EnemyFire ("TankGranade", explosion);
		enemyTank.explosion = explosion;
		// Placed 3 left of and 0.5 above the tank, so a clone keeps it at that offset wherever the
		// clone is put.
		enemyTank.whereToSpawnMissile = Obj ("MissileSpawn", enemyTank.gameObject, -3, 0.5f).transform;
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0) {
		var obj = new GameObject (name, parent?.transform);
		// With no parent the position is in world coordinates; with a parent it is relative to
		// that parent.
		obj.transform.localPosition = new Vector3 (x, y);
		return obj;
	}

	static T WithMusic<T> (string name) where T : MonoBehaviour, new() {
		var obj = Obj (name);
		obj.AddComponent<AudioSource> ();
		return obj.AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent = null) {
		var label = Obj (name, parent).AddComponent<Text> ();
		// Set to empty rather than left null, since Program.Show calls Replace on each text.
		label.text = "";
		return label;
	}

	static Button Press (string name, GameObject parent, Action click) {
		var button = Obj (name, parent).AddComponent<Button> ();
		button.onClick = click;
		return button;
	}

	static Slider Slide (string name, float value, Action<float> changed) {
		var slider = Obj (name).AddComponent<Slider> ();
		slider.value = value;
		slider.maxValue = 100;
		slider.onValueChanged = changed;
		return slider;
	}

	static void Levels (GameObject parent) {
		foreach (var level in new[] { "low", "high", "extreme" }) {
			var button = Press (level, parent, null);
			button.onClick = button.gameObject.AddComponent<DifficultyLevel> ().setDifficulty;
		}
	}

	static GameObject Wall<T> (string name, float x, float y, float width, float height) where T : Collider2D, new() {
		var wall = Obj (name, null, x, y);
		wall.AddComponent<T> ().size = new Vector2 (width, height);
		return wall;
	}

	/// <summary>
	/// A width of 0 or less leaves the object without a collider; the body is added in either case.
	/// </summary>
	static Rigidbody2D Body (GameObject obj, string tag, float width, float height) {
		obj.tag = tag;
		if (width > 0) {
			obj.AddComponent<Collider2D> ().size = new Vector2 (width, height);
		}
		return obj.AddComponent<Rigidbody2D> ();
	}

	/// <summary>A prefab is an object that the scene builds inactive.</summary>
	static Rigidbody2D Prefab (string name, string tag, float width, float height) {
		var obj = Obj (name);
		// Being inactive, it is skipped by Engine.All, so it neither wakes nor collides until a
		// clone of it is made.
		obj.SetActive (false);
		return Body (obj, tag, width, height);
	}

	static Rigidbody2D EnemyFire (string name, Rigidbody2D explosion) {
		var fire = Prefab (name, "Enemy", 1.5f, 0.5f);
		fire.gameObject.AddComponent<EnemyMissile> ().explosion = explosion;
		return fire;
	}

	static Rigidbody2D Enemy (string name, Rigidbody2D missile, Rigidbody2D explosion) {
		var enemy = Prefab (name, "Enemy", 3, 1.5f);
		var script = enemy.gameObject.AddComponent<EnemyScript> ();
		script.enemyMissile = missile;
		script.explosion = explosion;
		return enemy;
	}
}
