using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes as the start builds them: fresh settings for each test, taps on what was drawn.
/// </summary>
public abstract class Play {
	static Play() {
		Scenes.Register();
	}

	protected Play() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Host.SetPlatform(RuntimePlatform.LinuxPlayer);
		Host.SetLanguage(SystemLanguage.English);
		Host.Release();
		Host.Tilt(0);
		SoundPlayer.Enabled = MusicPlayer.Enabled = true;
		Garage.money = 0;
	}

	protected static void Load(int scene) {
		Host.LoadScene(scene);
		Host.Frame();
	}

	protected static Drawn Shown(string text) {
		return Host.Drawn.Find(d => d.text == text);
	}

	/// <summary>Taps the middle of what shows the text, then lets a frame show the result.</summary>
	protected static void Tap(string text) {
		Rect r = Shown(text).rect;
		Host.Click(r.x + r.width / 2, r.y + r.height / 2);
		Host.Frame();
	}

	protected static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static int Lap(string car, int bot = 0) {
		object value = typeof(GameController).GetField(car, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<GameController>("GameController"));
		if (value is System.Array) value = ((System.Array)value).GetValue(bot);
		return (int)value.GetType().GetField("lap").GetValue(value);
	}

	/// <summary>Moves a kart into an object's place and runs a frame, so its triggers fire.</summary>
	protected static void Put(string kart, string place) {
		Transform t = GameObject.Find(kart).transform;
		t.position = GameObject.Find(place).transform.position + Vector3.up * 0.5f;
		Host.Frame();
	}

	/// <summary>As a player: gas held, tilting toward the arrow's checkpoint, until the race ends.</summary>
	protected static void Drive(int frames) {
		CarPlayer player = Get<CarPlayer>("Player");
		Host.Press(700, 300);
		for (int i = 0; i < frames && Time.timeScale > 0; i++) {
			Vector3 to = player.transform.InverseTransformPoint(player.arrow.target);
			Host.Tilt(Mathf.Clamp(Mathf.Atan2(to.x, to.z) * 2, -1, 1));
			Host.Frame();
		}
		Host.Release();
	}
}
