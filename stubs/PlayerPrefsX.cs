// Small replacement for the PlayerPrefsX helper that the project used: keeps an int array under one
// key of PlayerPrefs, as numbers joined by commas; a missing key gives an empty array.
using System;
using UnityEngine;

public static class PlayerPrefsX {

	public static int[] GetIntArray (string key) {
		string saved = PlayerPrefs.GetString (key);
		return saved == "" ? new int[0] : Array.ConvertAll (saved.Split (','), int.Parse);
	}

	public static void SetIntArray (string key, int[] values) {
		PlayerPrefs.SetString (key, string.Join (",", values));
	}
}
