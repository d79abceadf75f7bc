using UnityEngine;

/// <summary>
/// Builds what each scene holds, as the engine would load it, with its inspector values and blank
/// textures. Scenes in build order: 0 MainMenu, 1 Garage, 2 Race.
/// </summary>
public static class Scenes {
	/// <summary>The race loop: two straights along z at x = ±Radius, joined by half circles.</summary>
	public const float Radius = 40, Straight = 100;
	/// <summary>
	/// With Radius 40 and Straight 100 this is 200 + 80π, about 451.3.
	/// </summary>
	public static float Length { get { return 2 * Straight + 2 * System.MathF.PI * Radius; } }

	/// <summary>
	/// Adding order is the build order in the summary; tests pass these indices to Load.
	/// </summary>
	public static void Register() {
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("Garage", Garage);
		Host.AddScene("Race", Race);
	}

	static Texture2D Blank(string name) {
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	static void MainMenu() {
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		AudioSource music = camera.AddComponent<AudioSource>();
		music.clip = new AudioClip { name = "music" };
		music.loop = true;
		camera.AddComponent<MusicPlayer>();
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		// With both multiplayer modes on, the menu shows a chooser; a test turns WFMultiplayer off
		// for the other path.
		menu.LevelChange = menu.LockedLevels = menu.BTMultiplayer = menu.WFMultiplayer = menu.BannerShow = true;
		menu.Levels = new[] { Blank("Level1"), Blank("Level2") };
		menu.MainMenuBackground = Blank("Background");
		menu.MainMenuTitle = Blank("Title");
	}

	static void Garage() {
		Garage garage = new GameObject("Garage").AddComponent<Garage>();
		garage.garageButtonTexture = Blank("GarageButton");
		garage.updateBackgroundTexture = Blank("UpdateBackground");
		garage.updateFillTexture = Blank("UpdateFill");
		garage.updateBuyTexture = Blank("Buy");
		garage.playButtonTexture = Blank("PlayButton");
		garage.upgradesNames = new[] { "Engine", "Tires", "Turbo" };
		garage.upgradesButtonsTextures = System.Array.ConvertAll(garage.upgradesNames, Blank);
		garage.textStyle = new GUIStyle();
	}

	/// <summary>A point on the loop, s along it from the finish line, which is mid-way up the x = +Radius straight.</summary>
	public static Vector3 OnLoop(float s) {
		// C# % keeps the sign of s, hence the second %: s = -8 gives about 443.3.
		s = (s % Length + Length) % Length;
		float half = Straight / 2, turn = System.MathF.PI * Radius;
		// Order: half the +x straight up z, the turn about z = 50, the -x straight down, the turn
		// about z = -50, then z = -50 back to 0.
		if (s < half) return new Vector3(Radius, 0, s);
		if (s < half + turn) return Turn(Straight / 2, (s - half) / Radius);
		if (s < half + turn + Straight) return new Vector3(-Radius, 0, half - (s - half - turn));
		if (s < half + 2 * turn + Straight) return Turn(-Straight / 2, System.MathF.PI + (s - half - turn - Straight) / Radius);
		return new Vector3(Radius, 0, s - Length);
	}

	/// <summary>
	/// Angle 0 is on the x = +Radius side, π on the other; z is the turn's centre.
	/// </summary>
	static Vector3 Turn(float z, float angle) {
		return new Vector3(Radius * System.MathF.Cos(angle), 0, z + Radius * System.MathF.Sin(angle));
	}

	static GameObject Trigger(string name, string tag, Vector3 position, Vector3 size, Transform parent) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = position;
		o.transform.parent = parent;
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return o;
	}

	static void Race() {
		GameController gc = new GameObject("GameController").AddComponent<GameController>();
		gc.style = new GUIStyle();
		gc.navPoints = new GameObject("NavPoints").transform;
		gc.navPoints.gameObject.AddComponent<Rename>();
		for (int i = 0; i < 24; i++) {
			GameObject point = new GameObject("NavPoint");
			// Point 0 is 12 past the finish and the rest follow about 18.8 apart in driving order.
			point.transform.position = OnLoop(12 + i * Length / 24);
			point.transform.parent = gc.navPoints;
		}
		gc.checkPoints = new GameObject("CheckPoints").transform;
		gc.checkPoints.gameObject.AddComponent<Rename>();
		// A lap needs these in this order; tests name them CheckPoints_1 to _4.
		foreach (float s in new[] { 0.3f, 0.5f, 0.8f, 0.95f })
			Trigger("CheckPoint", "CheckPoint", OnLoop(s * Length), new Vector3(30, 6, 30), gc.checkPoints);
		Trigger("Finish", "Untagged", OnLoop(0), new Vector3(30, 6, 2), null).AddComponent<Finish>().gc = gc;
		// Before each turn.
		Trigger("Stop", "Stop", OnLoop(Straight / 2 - 12), new Vector3(24, 6, 16), null);
		// The first stop sits at (40, 0, 38) and this one at (-40, 0, -38), each 12 short of a
		// turn.
		Trigger("Stop", "Stop", OnLoop(Length / 2 + Straight / 2 - 12), new Vector3(24, 6, 16), null);

		CarPlayer player = Kart("Player", "Player", 0, true).GetComponent<CarPlayer>();
		gc.playerCar = player.transform;
		gc.botCars = new[] { Kart("Bot1", "Bot", -5, false).transform, Kart("Bot2", "Bot", 5, false).transform };
		gc.ui = new GameObject("UserInterface").AddComponent<UserInterface>();
	}

	/// <summary>A kart on the start grid behind the finish line, offset sideways, with four wheels.</summary>
	static GameObject Kart(string name, string tag, float offset, bool isPlayer) {
		GameObject kart = new GameObject(name);
		kart.tag = tag;
		kart.transform.position = new Vector3(Radius + offset, 0.5f, -8);
		kart.AddComponent<Rigidbody>();
		kart.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 2.5f);
		Transform[] wheels = new Transform[4];
		for (int i = 0; i < 4; i++) {
			GameObject wheel = new GameObject(i < 2 ? "FrontWheel" : "RearWheel");
			// Wheels 0 and 1 are the front pair and even indices the left; the arrays below rely
			// on it.
			wheel.transform.position = kart.transform.TransformPoint(new Vector3(i % 2 == 0 ? -0.6f : 0.6f, -0.25f, i < 2 ? 0.8f : -0.8f));
			wheel.transform.parent = kart.transform;
			wheel.AddComponent<Renderer>().bounds = new Bounds(wheel.transform.position, new Vector3(0.5f, 0.5f, 0.5f));
			wheels[i] = wheel.transform;
		}
		CarEngine engine;
		if (isPlayer) {
			CarPlayer player = kart.AddComponent<CarPlayer>();
			player.wheel = Child(kart, "SteeringWheel", new Vector3(0, 0.5f, 0.3f)).transform;
			player.arrow = Child(kart, "Arrow", new Vector3(0, 2, 0)).AddComponent<SmoothLookAt>();
			player.gaz = Blank("Gas");
			player.tormoz = Blank("Brake");
			player.style = new GUIStyle();
			player.topSpeed = 25;
			engine = player;
		} else {
			engine = kart.AddComponent<CarAI>();
			engine.topSpeed = 20;
		}
		engine.accel = 200;
		engine.mobility = 5;
		engine.friction = 100;
		engine.frontWheels = new[] { wheels[0], wheels[1] };
		engine.rearWheels = new[] { wheels[2], wheels[3] };
		return kart;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
