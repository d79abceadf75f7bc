/*
 * Checks the main menu of scene 0 through what it draws and the host's printed log: draw order,
 * labels by language, locked levels, the multiplayer chooser, sound settings that outlive a reload
 * and the platform-gated quit button.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void MenuDrawsTheBackgroundFirstThenLocalizedButtonsAndTheBanner() {
		Load(0);
		Assert.Equal("Background", Host.Drawn[0].text);
		Assert.Equal("Button", Shown("Single player").kind);
		Assert.NotNull(Shown("Multiplayer"));
		Assert.NotNull(Shown("OptionsButton"));
		Assert.NotNull(Shown("banner"));
		// A language change shows in the next frame's drawing.
		Host.SetLanguage(SystemLanguage.Russian);
		Host.Frame();
		Assert.NotNull(Shown("Один игрок"));
	}

	[Fact]
	public void LevelSelectOpensTheCompletedLevelsAndLocksTheRest() {
		Load(0);
		Tap("Single player");
		Assert.NotNull(Shown("Level1"));
		Tap("LockedButton");
		Assert.Equal(0, Application.loadedLevel);
		Tap("BackButton");
		// Marking level 1 completed unlocks it the next time the level list opens, so no locked
		// button is drawn.
		PlayerPrefs.SetInt("completed", 1);
		Tap("Single player");
		Assert.Null(Shown("LockedButton"));
		Tap("Level1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MultiplayerWithBothModesShowsTheChooser() {
		Load(0);
		Tap("Multiplayer");
		Assert.Contains("Play click", Host.Printed);
		Assert.NotNull(Shown("BTButton"));
		Tap("WFButton");
		// The network scene is not in the build, so the load attempt shows only as this last
		// printed line.
		Assert.Equal("Scene 'WFNetworkLoader' is not in the build", Host.Printed[Host.Printed.Count - 1]);
		Tap("BackButton");
		Assert.NotNull(Shown("Multiplayer"));
	}

	[Fact]
	public void MultiplayerWithOneModeLoadsItsSceneAtOnce() {
		// Loading without a frame lets WFMultiplayer be switched off before the menu first draws.
		Host.LoadScene(0);
		Get<MainMenu>("MainMenu").WFMultiplayer = false;
		Host.Frame();
		Tap("Multiplayer");
		Assert.Equal("Scene 'BTNetworkLoader' is not in the build", Host.Printed[Host.Printed.Count - 1]);
		Assert.Null(Shown("BTButton"));
	}

	[Fact]
	public void SettingsAreSavedAndAppliedAtTheNextStart() {
		Load(0);
		Tap("OptionsButton");
		Tap("MusicButtonOn");
		Assert.False(Camera.main.audio.enabled);
		Tap("SoundButtonOn");
		Assert.NotNull(Shown("SoundButtonOff"));
		// The log is cleared so that after the reload no line starting with Play is logged while
		// sound is off.
		Host.Printed.Clear();
		Load(0);
		Assert.False(Camera.main.audio.enabled);
		Tap("OptionsButton");
		Assert.NotNull(Shown("MusicButtonOff"));
		Assert.Empty(Host.Printed.FindAll(line => line.StartsWith("Play")));
	}

	[Fact]
	public void QuitButtonShowsOnlyOnAndroidAndTheWindowsEditor() {
		Load(0);
		Assert.Null(Shown("CloseButton"));
		// The default LinuxPlayer draws no close button; on Android it appears and a tap asks the
		// host to quit.
		Host.SetPlatform(RuntimePlatform.Android);
		Host.Frame();
		Tap("CloseButton");
		Assert.True(Host.QuitRequested);
	}
}
