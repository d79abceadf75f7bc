using UnityEngine;

/// <summary>
/// Saved integers, on PlayerPrefs.
/// </summary>
public class PlayerPrefsPlus {

	public static int GetInt(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
}
