/*
 * A small ParentInterface subclass whose OnGUI draws a test button in the screen's middle third.
 */
using UnityEngine;

public class InterfaceChildExample:ParentInterface {
	private Rect myRect;

	public override void Init ()
	{
		myRect = new Rect(Screen.width/3,Screen.height/3,Screen.width/3,Screen.height/3);
	}

	void OnGUI() {
		GUI.Button(myRect,"TEST");
	}
}
