/*
 * Copies this object's GUIText text and size onto its first child, coloured black.
 */
using UnityEngine;

public class BackTextMaker : MonoBehaviour {
	void Start () {
		transform.GetChild(0).guiText.text=guiText.text;
		transform.GetChild(0).guiText.fontSize=guiText.fontSize;
		transform.GetChild(0).guiText.color = Color.black;
	}	
	
	void Update () {
	}
}
