// The Unity player's part: registers the scene builders, loads SplashScreen and runs the stand-in's
// loop on typed commands from standard input, printing the screen after each.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each command becomes one input to the engine, then StepAndShow runs a step and the screen is
/// printed; a command that can't be carried out prints a message instead and runs no step.
/// </summary>
public static class Program {

	const string usage = "commands: step N, click NAME, slide NAME VALUE, key Escape|R, touch X Y, release\n";

	static void Main () {
		Console.Write (Launch ());
		string line;
		// Ends when a script calls Application.Quit or when standard input closes.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Console.Write (Run (line));
		}
	}

	public static string Launch () {
		Scenes.Register ();
		SceneManager.LoadScene ("SplashScreen");
		return StepAndShow ();
	}

	public static string Run (string command) {
		string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// The second word, or an empty string when the command has only one word.
		string name = words.Length > 1 ? words [1] : "";
		try {
			switch (words.FirstOrDefault ()) {
			case "step":
				// StepAndShow runs the last step, so this loop runs one fewer: step 3 runs two
				// here and one there, while step, step 1 and step 0 run only StepAndShow's.
				for (int n = name == "" ? 1 : int.Parse (name); n > 1 && !Engine.quit; n--) {
					Engine.Step ();
				}
				break;
			case "click":
				// Only buttons on active objects count; of two with the same name, the one made
				// first wins.
				var button = Engine.All<Button> ().FirstOrDefault (b => b.gameObject.name == name);
				if (button == null) {
					return "no button " + name + " on screen\n";
				}
				if (!button.interactable) {
					return name + " is locked\n";
				}
				button.onClick ();
				break;
			case "slide":
				var slider = Engine.All<Slider> ().FirstOrDefault (s => s.gameObject.name == name);
				if (slider == null) {
					return "no slider " + name + " on screen\n";
				}
				slider.value = float.Parse (words [2]);
				// The handler is called by hand with the new value, as moving the slider would
				// call it.
				slider.onValueChanged?.Invoke (slider.value);
				break;
			case "key":
				// The key counts only for the next step, whose end clears it; a name outside
				// KeyCode throws ArgumentException, which is caught below.
				Engine.Press (Enum.Parse<KeyCode> (name));
				break;
			case "touch":
				// The pointer stays down across steps until a release command.
				Engine.pointer = new Vector2 (float.Parse (name), float.Parse (words [2]));
				break;
			case "release":
				Engine.pointer = null;
				break;
			default:
				return usage;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			return usage;
		}
		return StepAndShow ();
	}

	static string StepAndShow () {
		Engine.Step ();
		// A scene asked for in this step is loaded before the screen is shown.
		if (Engine.nextScene != null && !Engine.quit) {
			Engine.Step ();
		}
		return Show ();
	}

	/// <summary>What a player sees: texts, buttons, sliders, the music, the camera and the moving bodies.</summary>
	static string Show () {
		var screen = new StringBuilder ("scene " + SceneManager.GetActiveScene ().name + "\n");
		foreach (var text in Engine.All<Text> ()) {
			screen.Append ("text " + text.gameObject.name + ": " + text.text.Replace ('\n', ' ').Trim () + "\n");
		}
		foreach (var button in Engine.All<Button> ()) {
			screen.Append ("button " + button.gameObject.name + (button.interactable ? "" : " (locked)") + "\n");
		}
		foreach (var slider in Engine.All<Slider> ()) {
			screen.Append ("slider " + slider.gameObject.name + ": " + slider.value + Colour (slider.targetGraphic) + "\n");
		}
		foreach (var music in Engine.All<AudioSource> ()) {
			screen.Append ("music " + (music.isPlaying ? "plays" : "stopped") + "\n");
		}
		if (Camera.main != null) {
			screen.Append ("camera " + Camera.main.transform.position + "\n");
		}
		foreach (var body in Engine.All<Rigidbody2D> ()) {
			screen.Append ("body " + body.gameObject.name + " " + body.transform.position + "\n");
		}
		return screen.ToString ();
	}

	static string Colour (Graphic fill) {
		if (fill == null) {
			return "";
		}
		Color c = fill.color;
		// The colour must match all four channels of one of these exactly; any other tint adds
		// nothing.
		return c.Equals (Color.green) ? " green" : c.Equals (Color.yellow) ? " yellow" : c.Equals (Color.red) ? " red" : "";
	}
}
