/*
 * Maps a level number to the next scene index: level 0 opens scene 1.
 */
using UnityEngine;

public class Loader {

	public static void LoadLevel (int i) {
		Application.LoadLevel(i+1);
	}
}
