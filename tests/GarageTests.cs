/*
 * Drives the garage from scene 1 by tapping drawn text, checking that a purchase spends saved
 * money and stores the new level, a short purse buys nothing, and level ten hides Buy.
 */
using UnityEngine;
using Xunit;

public class GarageTests : Play {
	[Fact]
	public void BuyingNeedsTheMoneyRaisesTheLevelAndSaves() {
		PlayerPrefs.SetInt("money", 1500);
		Load(1);
		Tap("GarageButton");
		Tap("Tires");
		Assert.NotNull(Shown("0 / 10"));
		Assert.NotNull(Shown("$ 1000"));
		Tap("Buy");
		Assert.NotNull(Shown("1 / 10"));
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tires"));
		// Only 500 is left, so this second buy leaves the saved level at 1.
		Tap("Buy");
		Assert.NotNull(Shown("$ 500"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tires"));
		Tap("GarageButton");
		Tap("PlayButton");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AnUpgradeStopsAtTen() {
		PlayerPrefs.SetInt("money", 100000);
		PlayerPrefs.SetInt("Engine", 10);
		Load(1);
		Tap("GarageButton");
		Tap("Engine");
		Assert.NotNull(Shown("10 / 10"));
		Assert.Null(Shown("Buy"));
	}
}
