using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads scene 0 and plays the game from typed commands, one a line, until quit or the end of input.
/// </summary>
public static class Program {
	const string Usage = "Commands: click X Y, press X Y, release, tilt X, wait N, screen, quit";

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	public static void Main() {
		Scenes.Register();
		Host.LoadScene(0);
		Host.Frame();
		Console.WriteLine(Usage);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try {
				switch (words[0]) {
				case "click": Host.Click(Number(words[1]), Number(words[2])); Host.Frame(); break;
				case "press": Host.Press(Number(words[1]), Number(words[2])); break;
				case "release": Host.Release(); break;
				case "tilt": Host.Tilt(Number(words[1])); break;
				case "wait": Host.Frames((int)Number(words[1])); break;
				case "screen": Screen(); break;
				default: Console.WriteLine(Usage); break;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine(Usage);
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>What OnGUI drew in the last frame, then each kart's position, heading and speed.</summary>
	static void Screen() {
		foreach (Drawn d in Host.Drawn) Console.WriteLine(d);
		foreach (string name in new[] { "Player", "Bot1", "Bot2" }) {
			GameObject kart = GameObject.Find(name);
			if (kart != null)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1} heading {2:F0} speed {3:F1}",
					name, kart.transform.position, kart.transform.eulerAngles.y, kart.rigidbody.velocity.magnitude));
		}
	}
}
