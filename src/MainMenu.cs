/*
 * A main menu built on ParentInterface. OnGUI draws a background, then the screen chosen by Mode
 * (start buttons, level grid, network choice or sound options), or a loading label while a level
 * loads. Awake sets up progress and sound flags, Start fetches textures from Interface, and Init
 * computes the rects, and OnGUI relies on all three. Sound choices and level progress persist in
 * PlayerPrefs. The inspector flags decide which buttons and scenes are offered.
 */
using UnityEngine;

public class MainMenu : ParentInterface {
	public float LevelButtonSizeCoeff=1;
	/// <summary>
	/// Size of the level grid. Rows only shift the grid up for centring; the row each level lands
	/// in comes from its index and the column count.
	/// </summary>
	public int LevelChooseColumns=3;
	public int LevelChooseRows=1;
	public bool BannerShow;
	public bool LevelChange;
	public bool LockedLevels;
	public bool BTMultiplayer;
	public bool WFMultiplayer;
	
	public Texture2D MainMenuBackground;
	public Texture2D MainMenuTitle;
	public Texture2D[] Levels;

	private Texture2D LockedButton;
	private Texture2D CloseButton;
	private Texture2D MusicButtonOn;
	private Texture2D SoundButtonOn;
	private Texture2D MusicButtonOff;
	private Texture2D SoundButtonOff;
	private Texture2D BackButton;
	private Texture2D OptionsButton;
	private Texture2D LeftPlayPart;
	private Texture2D RightOnePart;
	private Texture2D RightTwoPart;
	private Texture2D CenterPart;

	private Texture2D WFButton;
	private Texture2D BTButton;

	private float levelButtonSizeX;
	private float levelButtonSizeY;

	private Rect titleScreen;
	private Rect[] levelsRects;
	private Rect loadingRect;
	private Rect onePlayerRect;
	private Rect twoPlayerRect;

	public string BTMutliplayerScene="BTNetworkLoader";
	public string WFMultiplayerScene="WFNetworkLoader";

	/// <summary>
	/// True when either network type is on; it picks the one- or two-button layout and the label of
	/// the first button.
	/// </summary>
	public bool Multiplayer {
		get {
			return BTMultiplayer||WFMultiplayer;
		}
	}

	void Awake() {
		// Seeds "completed" with 0 once, so a fresh install unlocks the first level.
		if(LockedLevels) InitProgress();
		LoadSoundSettings();
		// Copies the inspector flag into the static Interface.BannerShow, where other code can
		// read it.
		Interface.BannerShow = BannerShow;
	}

	public override void Init () {
		InitElements();
	}

	private void LoadSoundSettings() {
		// A missing key defaults to 1, so music and sound start enabled.
		if (PlayerPrefs.GetInt("MusicPlayer",1)==0) {
			MusicPlayer.Enabled  = false;
		} else {
			MusicPlayer.Enabled  = true;
		}
		if (PlayerPrefs.GetInt("SoundPlayer",1)==0) {
			SoundPlayer.Enabled  = false;
		} else {
			SoundPlayer.Enabled  = true;
		}
	}

	private void SaveSoundSettings() {
		if (MusicPlayer.Enabled) {
			PlayerPrefs.SetInt("MusicPlayer",1);
		} else {
			PlayerPrefs.SetInt("MusicPlayer",0);
		}
		if (SoundPlayer.Enabled) {
			PlayerPrefs.SetInt("SoundPlayer",1);
		} else {
			PlayerPrefs.SetInt("SoundPlayer",0);
		}
	}

	void Start () {
		base.Start ();
		// Time.timeScale lasts across scene loads, so the menu sets it back to normal speed.
		Time.timeScale=1.0f;
		Mode = InterfaceMode.MainMenu;
		Load();
	}

	void Load() {
		// Each name must exist in Interface's texture cache, or GetTexture throws.
		Banner = Interface.GetTexture("banner");
		LockedButton = Interface.GetTexture("LockedButton");
		CloseButton = Interface.GetTexture("CloseButton");
		MusicButtonOn = Interface.GetTexture("MusicButtonOn");
		SoundButtonOn = Interface.GetTexture("SoundButtonOn");
		MusicButtonOff = Interface.GetTexture("MusicButtonOff");
		SoundButtonOff = Interface.GetTexture("SoundButtonOff");
		BackButton = Interface.GetTexture("BackButton");
		OptionsButton = Interface.GetTexture("OptionsButton");
		LeftPlayPart = Interface.GetTexture("LeftPlayPart");
		RightOnePart = Interface.GetTexture("RightOnePart");
		RightTwoPart = Interface.GetTexture("RightTwoPart");
		CenterPart = Interface.GetTexture("CenterPart");
		WFButton = Interface.GetTexture("WFButton");
		BTButton = Interface.GetTexture("BTButton");
	}

	private void InitProgress() {
		if (!PlayerPrefs.HasKey("completed")) {
			PlayerPrefs.SetInt("completed",0);
			PlayerPrefs.Save();
		}
	}

	private void InitElements() {
		titleScreen = new Rect(Interface.defaultButtonSizeX/2,0,Screen.width-Interface.defaultButtonSizeX/2,Screen.height-Interface.defaultButtonSizeY*2);
		// With no multiplayer a single button sits just below centre; otherwise two buttons stack,
		// the second a quarter of a button height below the first.
		if (!Multiplayer) {
			onePlayerRect = new Rect(Screen.width/2-Interface.defaultButtonSizeX*2,
			                         Screen.height/2+Interface.defaultButtonSizeY,
			                         Interface.defaultButtonSizeX*4,
			                         Interface.defaultButtonSizeY*1.5f);
		} else {
			onePlayerRect = new Rect(Screen.width/2-Interface.defaultButtonSizeX*2,
			                         Screen.height/2-Interface.defaultButtonSizeY*1.25f,
			                         Interface.defaultButtonSizeX*4,
			                         Interface.defaultButtonSizeY*1.5f);
			twoPlayerRect = new Rect(Screen.width/2-Interface.defaultButtonSizeX*2.4f,
			                         onePlayerRect.y+onePlayerRect.height+Interface.defaultButtonSizeY*0.25f,
			                         Interface.defaultButtonSizeX*3.75f,
			                         Interface.defaultButtonSizeY*1.5f);
		}

		// The loading label is half the shorter side wide and an eighth of it high, centred
		// horizontally near the bottom.
		float minSize = Mathf.Min (Screen.width,Screen.height);

		float loadingWidth = minSize/2;
		float loadingHeight = minSize/8;
		loadingRect = new Rect (Screen.width/2-loadingWidth/2,
		                        Screen.height*55f/60f-loadingHeight*1.5f-Interface.defaultButtonSizeY/2,
		                        loadingWidth,loadingHeight);
		
		InitLevelButtons();
	}

	bool IsOneMultiplayerMode() {
		// True when exactly one network type is enabled, so the multiplayer button can load that
		// scene directly.
		return (BTMultiplayer && !WFMultiplayer)||(!BTMultiplayer&&WFMultiplayer);
	}

	private void InitLevelButtons() {
		if (Levels.Length>0) {
			levelsRects = new Rect[Levels.Length];

			levelButtonSizeX = Interface.defaultButtonSizeX*LevelButtonSizeCoeff;
			levelButtonSizeY = Interface.defaultButtonSizeY*LevelButtonSizeCoeff;

			// Centres the grid, each cell being a button plus half a default button of gap. With a
			// default of 100, a coefficient of 1, 3 columns and a width of 1280, the pitch is 150
			// and the first x is 640 − 225 = 415, so the columns start at 415, 565 and 715.
			float firstRectStartX = Screen.width/2-LevelChooseColumns*
				(levelButtonSizeX+Interface.defaultButtonSizeX/2)/2;
			float firstRectStartY = Screen.height/2-LevelChooseRows*
				(levelButtonSizeY+Interface.defaultButtonSizeY/2)/2;
			for (int i=0;i<Levels.Length;i++) {
				// Fills row by row; with 3 columns, level 4 lands at row 1, column 1.
				int row = i/LevelChooseColumns;
				int col = i%LevelChooseColumns;
				
				float currentRectStartX = firstRectStartX+(levelButtonSizeX+Interface.defaultButtonSizeX/2)*col;
				float currentRectStartY = firstRectStartY+(levelButtonSizeY+Interface.defaultButtonSizeY/2)*row;
				
				levelsRects[i] = new Rect(currentRectStartX,currentRectStartY,
				                          levelButtonSizeX,levelButtonSizeY);
			}
		}
	}

	private void DrawLoad() {
		ShadowLabel(loadingRect,Localizator.GetString("Loading..."));
	}

	private void DrawBackground() {
		if (MainMenuBackground!=null) {
			GUI.DrawTexture(fullScreen,MainMenuBackground);
		}
		if (MainMenuTitle!=null) {
			GUI.DrawTexture(titleScreen,MainMenuTitle);
		}
	}
	
	private void DrawStartMenu() {
		if (DrawButton("P")) {
			// With level choice off, Play goes straight to level 0 through Loader.
			if (LevelChange) {
				Mode=InterfaceMode.LevelSelect;
			} else {
				Loader.LoadLevel(0);
			}
		}
		if (Multiplayer)
			if (DrawButton("MP")) {
				// With a single network type the button skips the selection screen.
				if (IsOneMultiplayerMode()) {
					if (BTMultiplayer) Application.LoadLevel(BTMutliplayerScene);
					if (WFMultiplayer) Application.LoadLevel(WFMultiplayerScene);
				}
				else {
					SoundPlayer.PlaySound("click",false);
					Mode=InterfaceMode.MultiplayerSelect;
				}
			}
		// The close button is drawn only on Android and in the Windows editor.
		if (Application.platform==RuntimePlatform.Android||
		    Application.platform==RuntimePlatform.WindowsEditor) {
			if (GUI.Button(rightTopButton,CloseButton,new GUIStyle())) {
				Application.Quit();
			}
		}
		if (GUI.Button(leftTopButton,OptionsButton,new GUIStyle())) {
			SoundPlayer.PlaySound("click",false);
			Mode=InterfaceMode.Settings;
		}
	}

	/// <summary>
	/// Any type other than "P" or "MP" draws nothing and returns false.
	/// </summary>
	private bool DrawButton(string type) {
		switch (type) {
		case "P":
			return DrawPartedButton (onePlayerRect,
			                         LeftPlayPart,
			                         RightOnePart,
			                         CenterPart, 
			                         (Multiplayer?Localizator.GetString("Single player"):Localizator.GetString("Play")),
			                         Interface.defaultButtonSizeX*1.5f);
		case "MP":
			return DrawPartedButton (twoPlayerRect,
			                         LeftPlayPart,
			                         RightTwoPart,
			                         CenterPart,Localizator.GetString("Multiplayer"),
			                         Interface.defaultButtonSizeX*2.5f);
		}
		return false;
	}

	private void DrawLevelChoose() {
		// Level i is playable when i <= completed, so 0 unlocks only level 0 and 2 unlocks levels
		// 0 to 2; without the key GetInt returns 0.
		int completedLevels = PlayerPrefs.GetInt("completed");
		for (int i=0;i<Levels.Length;i++) {
			if (LockedLevels) {
				if (i<=completedLevels) {
					if (GUI.Button(levelsRects[i],Levels[i],new GUIStyle())) {
						Loader.LoadLevel(i);
					}
				} else {
					// A locked level still draws as a button, but its click is ignored.
					GUI.Button(levelsRects[i],LockedButton,new GUIStyle());
				}
			} else {
				if (GUI.Button(levelsRects[i],Levels[i],new GUIStyle())) {
					Loader.LoadLevel(i);
				}
			}
		}
		if (GUI.Button(rightTopButton,BackButton,new GUIStyle())) {
			SoundPlayer.PlaySound("click",false);
			Mode=InterfaceMode.MainMenu;
		}
	}

	private void DrawNetworkSelect() {
		// The two network buttons sit on either side of the centre, each two default buttons
		// square, with half a button between them.
		if (BTMultiplayer && GUI.Button(new Rect(Screen.width/2-Interface.defaultButtonSizeX*2.25f,
		                                         Screen.height/2-Interface.defaultButtonSizeY,Interface.defaultButtonSizeX*2,
		                                         Interface.defaultButtonSizeY*2),BTButton,new GUIStyle())) {
			Application.LoadLevel(BTMutliplayerScene);
		}
		if (WFMultiplayer && GUI.Button(new Rect(Screen.width/2+Interface.defaultButtonSizeX*0.25f,
		                                         Screen.height/2-Interface.defaultButtonSizeY,Interface.defaultButtonSizeX*2,
		                                         Interface.defaultButtonSizeY*2),WFButton,new GUIStyle())) {
			Application.LoadLevel(WFMultiplayerScene);
		}
		if (GUI.Button(rightTopButton,BackButton,new GUIStyle())) {
			SoundPlayer.PlaySound("click",false);
			Mode=InterfaceMode.MainMenu;
		}
	}

	private void DrawOptions() {
		if (GetMusicButton()) {
			SoundPlayer.PlaySound("click",false);
			// Toggling music also switches the main camera's audio component, so the change is
			// heard at once.
			if (MusicPlayer.Enabled) {
				MusicPlayer.Enabled = false;
				Camera.main.audio.enabled = false;
			} else {
				MusicPlayer.Enabled = true;
				Camera.main.audio.enabled = true;
			}
			SaveSoundSettings();
		}
		if (GetSoundButton()) {
			SoundPlayer.PlaySound("click",false);
			if (SoundPlayer.Enabled) {
				SoundPlayer.Enabled = false;
			} else {
				SoundPlayer.Enabled = true;
			}
			// Saving after every toggle keeps PlayerPrefs in step with the flags that
			// LoadSoundSettings reads on the next Awake.
			SaveSoundSettings();
		}
		if (GUI.Button(rightTopButton,BackButton,new GUIStyle())) {
			SoundPlayer.PlaySound("click",false);
			Mode=InterfaceMode.MainMenu;
		}
	}

	void OnGUI() {
		// Drawn first, so the banner and the buttons stand over the background.
		DrawBackground();
		base.OnGUI ();
		// While a level loads, the loading label takes the place of the mode screen, so the menu
		// buttons are not drawn.
		if (Application.isLoadingLevel) {
			DrawLoad();
		} else {
			switch (Mode) {
			case InterfaceMode.MainMenu:
				DrawStartMenu();
				break;
			case InterfaceMode.LevelSelect:
				DrawLevelChoose();
				break;
			case InterfaceMode.MultiplayerSelect:
				DrawNetworkSelect();
				break;
			case InterfaceMode.Settings:
				DrawOptions();
				break;
			}
		}
	}

	private bool GetMusicButton() {
		if (MusicPlayer.Enabled) {
			// The icon shows the current state; DrawOptions flips that state when it is clicked.
			return GUI.Button(centerLeftButton,MusicButtonOn,new GUIStyle());
		} else {
			return GUI.Button(centerLeftButton,MusicButtonOff,new GUIStyle());
		}
	}

	private bool GetSoundButton() {
		if (SoundPlayer.Enabled) {
			return GUI.Button(centerRightButton,SoundButtonOn,new GUIStyle());
		} else {
			return GUI.Button(centerRightButton,SoundButtonOff,new GUIStyle());
		}
	}
}
