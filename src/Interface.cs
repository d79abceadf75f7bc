/*
 * Lazily builds one shared Interface on first access through a static getter. It derives button
 * and banner sizes from the screen and caches every asset under Resources/Images/Interface/UI by
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Interface {
	protected Dictionary<string, Texture2D> textures;

	public static bool BannerShow;

	private static Interface instance;
	public float _defaultButtonSizeX;
	public float _defaultButtonSizeY;
	public float _bannerSizeX;
	public float _bannerSizeY;

	private Interface () {
		// Button sides are an eighth of the shorter screen side; banner height scales as 50 per
		// 320 of it, so 640 gives 100.
		float minDimension = Mathf.Min(Screen.width,Screen.height);
		_defaultButtonSizeX = minDimension/8;
		_defaultButtonSizeY = minDimension/8;
		_bannerSizeX = Screen.width;
		_bannerSizeY = (minDimension*50)/320;
		textures = new Dictionary<string, Texture2D>();
		LoadResources();
	}

	private static Interface Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Interface();
			}
			return instance;
		}
	}

	public static float defaultButtonSizeX {
		get {
			return Instance._defaultButtonSizeX;
		}
	}
		
	public static float defaultButtonSizeY {
		get {
			return Instance._defaultButtonSizeY;
		}
	}

	public static float bannerSizeX {
		get {
			return Instance._bannerSizeX;
		}
	}
	
	public static float bannerSizeY {
		get {
			return Instance._bannerSizeY;
		}
	}

	/// <summary>
	/// Replaces the instance, recomputing sizes from the current screen and reloading the textures.
	/// </summary>
	public static void Reinit() {
		instance = new Interface();
	}

	void LoadResources(){
		Object[] uiArray = Resources.LoadAll ("Images/Interface/UI");
		foreach (Object item in uiArray) {
			// A repeated asset name throws ArgumentException; an asset that is not a texture is
			// stored as null.
			textures.Add (item.name, item as Texture2D);
		}
	}

	public static Texture2D GetTexture(string name) {
		// An unknown name throws KeyNotFoundException.
		return Instance.textures[name];
	}
}
