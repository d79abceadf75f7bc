// A stand-in for the game engine's application services: scenes, time, input, resources, saved
// preferences and sound. Sounds are printed, not heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android }

	public enum SystemLanguage { English, Russian, Japanese, German, Italian, Spanish, Portuguese, French }

	public static class Application {
		static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage> {
			{ "ru", SystemLanguage.Russian }, { "ja", SystemLanguage.Japanese }, { "de", SystemLanguage.German },
			{ "it", SystemLanguage.Italian }, { "es", SystemLanguage.Spanish }, { "pt", SystemLanguage.Portuguese },
			{ "fr", SystemLanguage.French } };

		public static RuntimePlatform platform { get; internal set; }

		/// <summary>From LANG, English where it names no other known language.</summary>
		public static SystemLanguage systemLanguage { get; internal set; } = FromLang(Environment.GetEnvironmentVariable("LANG"));

		internal static SystemLanguage FromLang(string lang) {
			SystemLanguage language;
			return lang != null && lang.Length >= 2 && languages.TryGetValue(lang.Substring(0, 2), out language) ? language : SystemLanguage.English;
		}

		public static int loadedLevel { get; internal set; }

		/// <summary>True from a load's request to the end of that frame.</summary>
		public static bool isLoadingLevel { get { return Host.pending >= 0; } }

		public static void LoadLevel(int index) { Host.Request(index, index.ToString()); }
		public static void LoadLevel(string name) { Host.Request(Host.sceneNames.IndexOf(name), name); }
		public static void Quit() { Host.quit = true; }
	}

	public static class Time {
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float time { get; internal set; }
	}

	public static class Input {
		/// <summary>The device's tilt, set by the host.</summary>
		public static Vector3 acceleration { get; internal set; }
	}

	/// <summary>Reads the program folder's Resources/: .wav files are clips, the rest textures.</summary>
	public static class Resources {
		static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object[] LoadAll(string path) {
			string folder = Path.Combine(root, path);
			if (!Directory.Exists(folder)) return new Object[0];
			string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			return Array.ConvertAll(files, Asset);
		}

		public static Object Load(string path) {
			foreach (Object asset in LoadAll(Path.GetDirectoryName(path)))
				if (asset.name == Path.GetFileName(path)) return asset;
			return null;
		}

		static Object Asset(string file) {
			Object asset = Path.GetExtension(file) == ".wav" ? (Object)new AudioClip() : new Texture2D(0, 0);
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}
	}

	/// <summary>Kept in memory; read from and written to a file in the program's folder.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) {
							string[] pair = line.Split('\t');
							values[pair[0]] = int.Parse(pair[1]);
						}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		/// <summary>Printed; a disabled source plays nothing.</summary>
		public void Play() {
			if (enabled) Host.Print("Play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
		}
	}

	public class Camera : Behaviour {
		/// <summary>The camera of the first object tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject o in Host.objects)
					if (o.tag == "MainCamera" && o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
				return null;
			}
		}
	}
}
