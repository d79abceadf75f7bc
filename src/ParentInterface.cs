using UnityEngine;

/// <summary>
/// Base of the screens drawn with OnGUI: the current mode, the banner, the common button rects
/// sized from Interface, and helpers for shadowed text and three-part buttons.
/// </summary>
public abstract class ParentInterface : MonoBehaviour {
	public InterfaceMode Mode;
	public Texture2D Banner;

	protected Rect fullScreen;
	protected Rect leftTopButton;
	protected Rect rightTopButton;
	protected Rect centerLeftButton;
	protected Rect centerRightButton;

	/// <summary>
	/// Sets the rects, then lets the subclass set its own in Init.
	/// </summary>
	protected void Start () {
		float sizeX = Interface.defaultButtonSizeX;
		float sizeY = Interface.defaultButtonSizeY;
		fullScreen = new Rect(0,0,Screen.width,Screen.height);
		leftTopButton = new Rect(sizeX/4,sizeY/4,sizeX,sizeY);
		rightTopButton = new Rect(Screen.width-sizeX*1.25f,sizeY/4,sizeX,sizeY);
		centerLeftButton = new Rect(Screen.width/2-sizeX*1.5f,Screen.height/2-sizeY/2,sizeX,sizeY);
		centerRightButton = new Rect(Screen.width/2+sizeX*0.5f,Screen.height/2-sizeY/2,sizeX,sizeY);
		Init();
	}

	public abstract void Init ();

	/// <summary>
	/// Draws the banner along the bottom of the screen when banners are on.
	/// </summary>
	protected void OnGUI () {
		if (Interface.BannerShow) {
			GUI.DrawTexture(new Rect(0,Screen.height-Interface.bannerSizeY,Interface.bannerSizeX,Interface.bannerSizeY),Banner);
		}
	}

	/// <summary>
	/// Text over a black copy of itself, offset by two pixels.
	/// </summary>
	protected void ShadowLabel(Rect rect, string text) {
		Color color = GUI.color;
		GUI.color = Color.black;
		GUI.Label(new Rect(rect.x+2,rect.y+2,rect.width,rect.height),text);
		GUI.color = color;
		GUI.Label(rect,text);
	}

	/// <summary>
	/// Draws a button from a left cap, a centre and a right part the given width, with the text
	/// over it. Returns the click.
	/// </summary>
	protected bool DrawPartedButton(Rect rect, Texture2D left, Texture2D right, Texture2D center, string text, float width) {
		float capWidth = rect.height/2;
		GUI.DrawTexture(new Rect(rect.x,rect.y,capWidth,rect.height),left);
		GUI.DrawTexture(new Rect(rect.x+capWidth,rect.y,rect.width-capWidth-width,rect.height),center);
		GUI.DrawTexture(new Rect(rect.x+rect.width-width,rect.y,width,rect.height),right);
		return GUI.Button(rect,text,new GUIStyle());
	}
}
