// The scenes, built in code in place of Unity's scene files: their objects, the scripts' fields and the
// handlers of the buttons and sliders, registered under the names that the scripts load.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	public static void Register () {
		Engine.scenes ["SplashScreen"] = Splash;
		Engine.scenes ["MainMenu"] = Menu;
	}

	static void Splash () {
		Obj ("SplashScreen").AddComponent<SplashScreen> ().logo = Obj ("Logo").AddComponent<SpriteRenderer> ();
	}

	static void Menu () {
		var menu = WithMusic<MainMenu> ("MainMenu");
		menu.clickSound = new AudioClip ();
		menu.textOnMusicButton = Label ("MusicText");
		menu.scoreTextOnHording = Label ("BestScore");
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

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0) {
		var obj = new GameObject (name, parent?.transform);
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
		label.text = "";
		return label;
	}

	static Button Press (string name, GameObject parent, Action click) {
		var button = Obj (name, parent).AddComponent<Button> ();
		button.onClick = click;
		return button;
	}

	static void Levels (GameObject parent) {
		foreach (var level in new[] { "low", "high", "extreme" }) {
			var button = Press (level, parent, null);
			button.onClick = button.gameObject.AddComponent<DifficultyLevel> ().setDifficulty;
		}
	}
}
