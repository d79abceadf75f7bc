/// <summary>
/// Which view an interface draws: the menu's screens, or the end of a race.
/// </summary>
public enum InterfaceMode {
	MainMenu,
	LevelSelect,
	MultiplayerSelect,
	Settings,
	Win,
	Loose
}
