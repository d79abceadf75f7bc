using UnityEngine;

/// <summary>
/// Plays the clips under Resources/Sounds while sound is on.
/// </summary>
public class SoundPlayer {
	public static bool Enabled = true;

	public static void PlaySound(string name, bool loop) {
		if (!Enabled) return;
		AudioSource source = new GameObject("Sound " + name).AddComponent<AudioSource>();
		source.clip = Resources.Load("Sounds/" + name) as AudioClip;
		source.loop = loop;
		source.Play();
	}
}
