/*
 * Runs races in scene 2 with Drive and Put, checking the win and loss endings, the saved reward,
 * and that laps count only after the checkpoints in order or, for bots, near their first
 * waypoints; Lap reads the private counters through reflection.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Play {
	[Fact]
	public void PlayerWinsAtLapTwoAndTheRewardIsSaved() {
		Load(2);
		Assert.NotNull(Shown("Lap: 0 / 2"));
		Drive(5000);
		Assert.NotNull(Shown("Lap: 2 / 2"));
		Assert.NotNull(Shown("You won!"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1000, PlayerPrefs.GetInt("money"));
		Host.SetLanguage(SystemLanguage.Russian);
		Host.Frame();
		Assert.NotNull(Shown("Круг: 2 / 2"));
		Tap("BackButton");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayerLosesWhenTheBotsFinishFirst() {
		Load(2);
		Host.Frames(3600);
		// 3600 frames with the player left idle let the bots reach lap 2 first.
		Assert.Equal(2, Lap("bots"));
		Drive(5000);
		Assert.NotNull(Shown("Game Over!"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void PlayerLapCountsOnlyAfterTheCheckpointsInOrder() {
		Load(2);
		Put("Player", "CheckPoints_2");
		Assert.Equal(0, Get<CarPlayer>("Player").ccp);
		Put("Player", "CheckPoints_1");
		Assert.Equal(1, Get<CarPlayer>("Player").ccp);
		Put("Player", "Finish");
		// Checkpoint 2 was passed out of order, so crossing the finish leaves the counter at -1.
		Assert.Equal(-1, Lap("player"));
	}

	[Fact]
	public void BotLapCountsOnlyNearItsFirstWaypoints() {
		Load(2);
		CarAI bot = Get<CarAI>("Bot1");
		bot.cnp = 5;
		Put("Bot1", "Finish");
		Assert.Equal(-1, Lap("bots"));
		bot.cnp = 1;
		Put("Bot1", "NavPoints");
		// After the frame at NavPoints with cnp 1, the crossing counts and raises the counter from
		// -1 to 0.
		Put("Bot1", "Finish");
		Assert.Equal(0, Lap("bots"));
	}
}
