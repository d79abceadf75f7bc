/*
 * Loads the race scene (2) and drives the karts with the host's frames, tilt and screen presses,
 * checking tilt steering with a dead zone, gas and brake, the upright reset after a flip, and how
 * bots follow, leave and fall back to their waypoints. The private handbrake field of CarEngine is
 * set through reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class KartTests : Play {
	[Fact]
	public void PlayerKartSteersByTiltWithADeadZoneAndItsArrowFacesTheCheckpoint() {
		Load(2);
		Assert.Contains("Play start kart", Host.Printed);
		Transform wheel = GameObject.Find("SteeringWheel").transform;
		// A tilt of 0.05 is inside the dead zone, so one frame later the steering wheel still sits
		// at 0 degrees.
		Host.Tilt(0.05f);
		Host.Frame();
		Assert.Equal(0, wheel.localEulerAngles.z, 3);
		Host.Tilt(0.5f);
		// The press at (700, 300) is the gas; with tilt 0.5 held for 150 frames the wheel reaches
		// 30 degrees and the heading has moved to between 5 and 180.
		Host.Press(700, 300);
		Host.Frames(150);
		Assert.Equal(30, wheel.localEulerAngles.z, 3);
		Transform player = GameObject.Find("Player").transform;
		Assert.InRange(player.eulerAngles.y, 5, 180);
		SmoothLookAt arrow = Get<SmoothLookAt>("Arrow");
		Assert.True(Vector3.Dot(arrow.transform.forward, (arrow.target - arrow.transform.position).normalized) > 0.99f);
	}

	[Fact]
	public void KartWithGasHeldSettlesNearTopSpeedAndBrakesToReverse() {
		Load(2);
		Assert.Equal(4, GameObject.Find("Player").GetComponentsInChildren<WheelCollider>().Length);
		Rigidbody body = GameObject.Find("Player").rigidbody;
		// The handbrake is set on the player's CarPlayer from rest, and that frame must not turn
		// the velocity into NaN.
		FieldInfo handbrake = typeof(CarEngine).GetField("handbrake", BindingFlags.NonPublic | BindingFlags.Instance);
		handbrake.SetValue(body.GetComponent<CarPlayer>(), true);
		body.velocity = Vector3.zero;
		Host.Frame();
		Assert.False(float.IsNaN(body.velocity.z));
		handbrake.SetValue(body.GetComponent<CarPlayer>(), false);
		// A yaw of 90 makes forward +x, so after 1500 frames of gas the x speed must round to 25.
		body.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Press(700, 300);
		Host.Frames(1500);
		Assert.Equal(25, body.velocity.x, 0);
		// Heading along x, a sideways knock that fades again is no hit.
		body.velocity = new Vector3(25, 0, 2);
		Host.Frame();
		body.velocity = new Vector3(25, 0, 0.5f);
		Host.Frames(25);
		// x staying above 24 over the 25 frames after the knock shows that nothing slowed the
		// kart.
		Assert.True(body.velocity.x > 24);
		// The press at (100, 300) brakes; held for 600 frames it must carry the kart past zero
		// into reverse, below -1 on x.
		Host.Press(100, 300);
		Host.Frames(600);
		Assert.True(body.velocity.x < -1);
	}

	[Fact]
	public void FlippedKartIsSetUprightAfterItsResetTime() {
		Load(2);
		Transform player = GameObject.Find("Player").transform;
		// A roll of 180 leaves the kart upside down; at 200 frames it is still flipped, by 300 it
		// has roll 0, the same heading of 90 and a height of 1.
		player.rotation = Quaternion.Euler(0, 90, 180);
		Host.Frames(200);
		Assert.Equal(180, player.localEulerAngles.z, 1);
		Host.Frames(100);
		Assert.Equal(0, player.localEulerAngles.z, 1);
		Assert.Equal(90, player.eulerAngles.y, 1);
		Assert.Equal(1, player.position.y, 3);
	}

	[Fact]
	public void BotsSteerToTheWaypointsAndAdvance() {
		Load(2);
		Host.Frames(1000);
		CarAI bot = Get<CarAI>("Bot1");
		Assert.InRange(bot.cnp, 8, 23);
		// After 1000 frames the current waypoint index cnp lies between 8 and 23 and the bot is
		// within 30 units of that point.
		Assert.True(Vector3.Distance(bot.transform.position, GameController.NavPoints[bot.cnp]) < 30);
	}

	[Fact]
	public void StuckBotReturnsToItsPreviousWaypoint() {
		Load(2);
		Host.Frames(600);
		CarAI bot = Get<CarAI>("Bot2");
		// Short stays with driving between them don't add up to a reset.
		for (int stay = 0; stay < 2; stay++) {
			Host.Frames(100);
			// Each stay follows 100 free frames and pins the bot for 100; moving under 1 unit
			// shows no reset happened.
			Vector3 held = bot.transform.position;
			for (int i = 0; i < 100; i++) {
				bot.rigidbody.velocity = Vector3.zero;
				Host.Frame();
			}
			Assert.True(Vector3.Distance(bot.transform.position, held) < 1);
		}
		int target = bot.cnp;
		// One unbroken stay of 160 frames must put the bot onto the waypoint before its target,
		// facing along the leg toward it; this needs cnp to be at least 1.
		for (int i = 0; i < 160; i++) {
			bot.rigidbody.velocity = Vector3.zero;
			Host.Frame();
		}
		Assert.True(Vector3.Distance(bot.transform.position, GameController.NavPoints[target - 1]) < 0.5f);
		Vector3 ahead = (GameController.NavPoints[target] - GameController.NavPoints[target - 1]).normalized;
		Assert.True(Vector3.Dot(bot.transform.forward, ahead) > 0.99f);
	}

	[Fact]
	public void BotBrakesInAStopZone() {
		Load(2);
		CarAI bot = Get<CarAI>("Bot1");
		// Put first runs a frame at the NavPoints object, then the bot is placed at x =
		// Scenes.Radius moving +z at 15 with cnp 3; 120 frames later its z speed must lie between
		// 1 and 7.
		Put("Bot1", "NavPoints");
		bot.transform.position = new Vector3(Scenes.Radius, 0.5f, 10);
		bot.cnp = 3;
		bot.rigidbody.velocity = new Vector3(0, 0, 15);
		Host.Frames(120);
		Assert.InRange(bot.rigidbody.velocity.z, 1, 7);
	}
}
