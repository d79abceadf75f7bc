using UnityEngine;

/// <summary>
/// Sits on the main camera and plays its music only while music is on.
/// </summary>
public class MusicPlayer : MonoBehaviour {
	public static bool Enabled = true;

	void Start () {
		// Enabled is loaded from the saved settings before this runs, so the choice holds at the
		// next start.
		audio.enabled = Enabled;
		audio.Play();
	}
}
