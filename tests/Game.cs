using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the game as the start does, on typed commands, in a working directory of its own.</summary>
public class Game {

	public Game () {
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		Console.SetError (TextWriter.Null);
	}

	/// <summary>A new launch: the static fields back at their first values and PlayerPrefs read anew,
	/// as in a new process; the saved scores, if any, are written first. Returns the main menu.</summary>
	public static string Launch (params int[] scores) {
		foreach (var type in typeof (Program).Assembly.GetTypes ()) {
			if (!type.IsGenericTypeDefinition) {
				type.TypeInitializer?.Invoke (null, null);
			}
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
}
