/*
 * Exercises smaller parts one at a time: text by language, interface sizes and textures, the
 * loader, shadow text, child renaming and the example button, each set up by loading a scene or by
 * adding components to new objects and running a frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PartsTests : Play {
	[Fact]
	public void LocalizatorFallsBackToEnglishAndThrowsOnAnUnknownKey() {
		Assert.Equal("Играть", Localizator.GetString("Play", SystemLanguage.Russian));
		// With no French entry the English text is returned, while Pause, a key with no entry,
		// throws a plain Exception.
		Assert.Equal("Game Over!", Localizator.GetString("Game Over!", SystemLanguage.French));
		Assert.Throws<Exception>(() => Localizator.GetString("Pause"));
	}

	[Fact]
	public void InterfaceSizesFromTheScreenAndFindsTexturesByName() {
		Assert.Equal(60, Interface.defaultButtonSizeY);
		Assert.Equal(75, Interface.bannerSizeY);
		Assert.Equal("CloseButton", Interface.GetTexture("CloseButton").name);
		// A name with no texture throws KeyNotFoundException rather than giving null.
		Assert.Throws<KeyNotFoundException>(() => Interface.GetTexture("Level1"));
	}

	[Fact]
	public void LoaderLoadsTheSceneAfterTheLevel() {
		Load(0);
		Loader.LoadLevel(1);
		Host.Frame();
		// One frame after LoadLevel(1) the loaded level is 2.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void BackTextMakerCopiesItsTextToABlackShadow() {
		GameObject text = new GameObject("Text");
		GUIText front = text.AddComponent<GUIText>();
		front.text = "Hello";
		front.fontSize = 20;
		GameObject shadow = new GameObject("Shadow");
		shadow.transform.parent = text.transform;
		// The shadow GUIText sits on a child of the text object; one frame later it has the
		// front's text and size, coloured black.
		shadow.AddComponent<GUIText>();
		text.AddComponent<BackTextMaker>();
		Host.Frame();
		GUIText back = shadow.GetComponent<GUIText>();
		Assert.Equal("Hello", back.text);
		Assert.Equal(20, back.fontSize);
		Assert.Equal(Color.black, back.color);
	}

	[Fact]
	public void RenameNamesTheChildrenAfterTheParent() {
		Load(2);
		Assert.NotNull(GameObject.Find("NavPoints_24"));
		Assert.NotNull(GameObject.Find("CheckPoints_4"));
	}

	[Fact]
	public void InterfaceChildExampleDrawsItsButton() {
		new GameObject("Example").AddComponent<InterfaceChildExample>();
		Host.Frame();
		// Rects are compared through their string form.
		Assert.Equal(new Rect(266, 160, 266, 160).ToString(), Shown("TEST").rect.ToString());
	}
}
