/*
 * Draws an upgrade shop with immediate-mode GUI and keeps its purchases in PlayerPrefsPlus. OnGUI
 * dispatches on state. Hidden shows money, the garage toggle and a play button. The toggle opens
 * SelectUp, which draws one icon per upgrade, and picking an icon enters UpdateUp, which keeps the
 * icons and adds a panel for buying the next level. Start must build the rects and load money and
 * levels before OnGUI uses them. Each purchase writes all of them back through SavePrefs.
 */
using UnityEngine;

public class Garage : MonoBehaviour {
	protected GarageState state;
	public Texture2D garageButtonTexture;

	public Texture2D updateBackgroundTexture;

	public Texture2D updateFillTexture;

	public Texture2D updateBuyTexture;

	public Texture2D playButtonTexture;

	public Texture2D[] upgradesButtonsTextures;

	/// <summary>
	/// Parallel to upgradesButtonsTextures: entry i names upgrade i and is its prefs key, so it
	/// needs at least as many entries as there are textures.
	/// </summary>
	public string[] upgradesNames;

	Rect[] upgradesButtonsRects;

	Rect garageButtonRect;

	Rect updateTitleRect;

	Rect updateGroupRect;

	Rect updateBackgroundRect;

	Rect updatePriceRect;

	Rect updateBuyRect;

	Rect moneyRect;

	Rect playButtonRect;

	private int[] upgradesValues;

	private float buttonSizeX;
	private float buttonSizeY;

	public GUIStyle textStyle;
	private GUIStyle titleTextStyle;
	private GUIStyle buttonStyle;

	private int selectedUp;
	
	/// <summary>
	/// Static, so the balance is one value shared by every Garage and reachable without an
	/// instance.
	/// </summary>
	public static int money;

	void Start () {
		upgradesValues = new int[upgradesButtonsTextures.Length];
		buttonSizeX = Interface.defaultButtonSizeX;
		buttonSizeY = Interface.defaultButtonSizeY;
		buttonStyle = new GUIStyle();
		titleTextStyle = new GUIStyle(textStyle);
		titleTextStyle.alignment = TextAnchor.MiddleCenter;
		InitRects();
		state = GarageState.Hidden;
		LoadPrefs();
	}
	private void LoadPrefs() {
		money = PlayerPrefsPlus.GetInt("money",0);
		for (int i=0;i<upgradesValues.Length;i++) {
			upgradesValues[i] = PlayerPrefsPlus.GetInt(upgradesNames[i],0);
		}
	}
	
	private void SavePrefs() {
		PlayerPrefsPlus.SetInt("money",money);
		for (int i=0;i<upgradesValues.Length;i++) {
			PlayerPrefsPlus.SetInt(upgradesNames[i],upgradesValues[i]);
		}
	}
	private void InitRects() {
		garageButtonRect = new Rect(Screen.width-buttonSizeX/2-buttonSizeX*2,buttonSizeY/8,buttonSizeX,buttonSizeY);
		updateGroupRect = new Rect (Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.45f);

		// The panel rects are relative to updateGroupRect, not the screen, because UpdateUp draws
		// them between BeginGroup and EndGroup.
		updateBackgroundRect = new Rect(updateGroupRect.width*0.025f,updateGroupRect.height*0.05f,updateGroupRect.width*0.95f,updateGroupRect.height*0.4f);
		updatePriceRect = new Rect(updateGroupRect.width*0.025f,updateGroupRect.height*0.6f,updateGroupRect.width*0.5f,updateGroupRect.height*0.3f);
		updateBuyRect = new Rect(updateGroupRect.width-updateGroupRect.width*0.025f-buttonSizeX*1.5f,updateGroupRect.height*0.525f,buttonSizeX*1.5f,buttonSizeY*1.5f);
		updateTitleRect = new Rect(Screen.width*0.2f,Screen.height*0.05f,Screen.width*0.6f,Screen.height*0.1f);
	
		moneyRect = new Rect(buttonSizeX/8,buttonSizeY/8,Screen.width*0.5f,Screen.height*0.1f);
		playButtonRect = new Rect(Screen.width*0.3f,Screen.height*0.67f,Screen.width*0.4f,Screen.height*0.15f);
		// Spreads the icons with equal gaps, n icons leaving n+1 gaps; a width of 800, icons of
		// 100 and three icons give a gap of 125, so x = 125, 350, 575.
		float bottomSpace = (Screen.width-upgradesButtonsTextures.Length*buttonSizeX)/(upgradesButtonsTextures.Length+1);
		upgradesButtonsRects = new Rect[upgradesButtonsTextures.Length];
		for (int i=0;i<upgradesButtonsTextures.Length;i++) {
			upgradesButtonsRects[i]=new Rect(bottomSpace*(i+1)+i*buttonSizeX,Screen.height*0.8f-buttonSizeY,buttonSizeX,buttonSizeY);
		}
	}

	void OnGUI () {
		switch(state) {
		case GarageState.Hidden:
			Hidden();
			break;
		case GarageState.SelectUp:
			SelectUp();
			break;
		case GarageState.UpdateUp:
			UpdateUp();
			break;
		}
	}

	void Hidden(){
		DrawGarageButtonAndMoney();
		GUI.DrawTexture(playButtonRect,playButtonTexture);
		if (GUI.Button(playButtonRect,string.Empty,buttonStyle)) {
			// Loads the scene that follows the current one in build order.
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}

	void SelectUp() {
		DrawGarageButtonAndMoney();
		for (int i=0;i<upgradesButtonsRects.Length;i++) {
			GUI.DrawTexture(upgradesButtonsRects[i],upgradesButtonsTextures[i]);
			if (GUI.Button(upgradesButtonsRects[i],string.Empty,buttonStyle)) {
				// In UpdateUp the icons are still drawn, so clicking another one just switches the
				// selected upgrade.
				selectedUp = i;
				state=GarageState.UpdateUp;
			}
		}
	}

	void UpdateUp() {
		DrawGarageButtonAndMoney();
		SelectUp();
		GUI.Label(updateTitleRect,upgradesNames[selectedUp],titleTextStyle);
		GUI.Box(updateGroupRect,string.Empty);
		GUI.BeginGroup(updateGroupRect);
		GUI.DrawTexture(updateBackgroundRect,updateBackgroundTexture);
		// The fill grows by 9.5% of the panel width per level, so level 10 reaches 95%, the same
		// width as the background.
		GUI.DrawTexture(new Rect(updateGroupRect.width*0.025f,updateGroupRect.height*0.05f,updateGroupRect.width*0.095f*upgradesValues[selectedUp],updateGroupRect.height*0.4f),updateFillTexture);
		GUI.Label(updateBackgroundRect,upgradesValues[selectedUp]+" / 10",titleTextStyle);
		if (upgradesValues[selectedUp]<10) {
			// Each level costs 1000 times its number: level 0 to 1 costs 1000 and level 9 to 10
			// costs 10000. At level 10 no price or buy button is drawn.
			int price = (upgradesValues[selectedUp]+1)*1000;
			GUI.Label(updatePriceRect,"$ "+price,textStyle);	
			GUI.DrawTexture(updateBuyRect,updateBuyTexture);
			// A click without enough money does nothing; a purchase deducts the price, raises the
			// level and saves at once.
			if (GUI.Button(updateBuyRect,string.Empty,buttonStyle)&&
				(money>=price)) {
				money-=price;
				upgradesValues[selectedUp]++;
				SavePrefs();
			}
		}
		GUI.EndGroup();
	}

	void DrawGarageButtonAndMoney() {
		GUI.Label(moneyRect,"$ "+money,textStyle);
		GUI.DrawTexture(garageButtonRect,garageButtonTexture);
		if (GUI.Button(garageButtonRect,string.Empty,buttonStyle)) {
			// Switches between Hidden and SelectUp; from UpdateUp it also goes back to Hidden.
			state = state==GarageState.Hidden?GarageState.SelectUp:GarageState.Hidden;
		}
	}
}
