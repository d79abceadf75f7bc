using UnityEngine;

/// <summary>
/// The race's screen. Once GameController sets Win or Loose, it pauses the race, shows the result
/// and a back button to the main menu.
/// </summary>
public class UserInterface : ParentInterface {
	public static UserInterface Instance;

	private Texture2D BackButton;
	private Rect resultRect;

	void Awake() {
		Instance = this;
	}

	public override void Init () {
		Banner = Interface.GetTexture("banner");
		BackButton = Interface.GetTexture("BackButton");
		resultRect = new Rect(Screen.width/4,Screen.height/3,Screen.width/2,Screen.height/6);
	}

	void OnGUI() {
		base.OnGUI ();
		if (Mode == InterfaceMode.Win || Mode == InterfaceMode.Loose) {
			// MainMenu sets the time scale back when it starts.
			Time.timeScale = 0;
			ShadowLabel(resultRect,Localizator.GetString(Mode == InterfaceMode.Win ? "You won!" : "Game Over!"));
			if (GUI.Button(rightTopButton,BackButton,new GUIStyle())) {
				Application.LoadLevel(0);
			}
		}
	}
}
