using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the game as the start does, on typed commands, in a working directory of its own.</summary>
public class Game {

	/// <summary>The game's static fields as a new process has them, read before any test plays.</summary>
	static readonly (FieldInfo, object)[] firstValues = typeof (Program).Assembly.GetTypes ()
		.Where (t => !t.IsGenericTypeDefinition)
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly)
		.Select (f => (f, f.GetValue (null))).ToArray ();

	public Game () {
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		Console.SetError (TextWriter.Null);
	}

	/// <summary>A new launch: the static fields back at their first values and PlayerPrefs read anew,
	/// as in a new process; the saved scores, if any, are written first. Returns the main menu.</summary>
	public static string Launch (params int[] scores) {
		foreach (var (field, value) in firstValues) {
			field.SetValue (null, value);
		}
		if (scores.Length > 0) {
			PlayerPrefsX.SetIntArray ("scoreDataArray", scores);
		}
		Program.Launch ();
		return Program.Run ("step 200");
	}

	public static string Run (params string[] commands) {
		string screen = "";
		foreach (var command in commands) {
			screen = Program.Run (command);
		}
		return screen;
	}

	/// <summary>Steps ten at a time until the screen shows what is asked, at most the given steps.</summary>
	public static string Until (Func<string, bool> shown, int most) {
		string screen = Run ("step");
		for (int n = 0; n < most && !shown (screen); n += 10) {
			screen = Run ("step 10");
		}
		return screen;
	}

	/// <summary>Steps one at a time from the given screen until it shows what is asked; how many
	/// screens that took, the given one counting as the first.</summary>
	public static int StepsUntil (string screen, string what) {
		int n = 1;
		for (; n < 500 && !screen.Contains (what); n++) {
			screen = Run ("step");
		}
		return n;
	}

	public static int Count (string screen, string what) {
		return Regex.Matches (screen, Regex.Escape (what)).Count;
	}

	/// <summary>A game started at any level through the tank popup's Play button, past the ready screen.</summary>
	public static string StartAt (string level) {
		Launch ();
		GameManager.difficultyLevel = level;
		return Run ("click Tanks", "click 1", "click Play", "click Ready");
	}

	public static SpawnEnemies Spawner () {
		return Engine.All<SpawnEnemies> ().First ();
	}
}
