using UnityEngine;

[ExecuteInEditMode()]
public class Rename : MonoBehaviour {
	/// <summary>
	/// Runs once, while enabled, and names each child after this object and its number. With
	/// ExecuteInEditMode this renames the children in the editor too.
	/// </summary>
	void Start (){
		Transform[] children = gameObject.GetComponentsInChildren<Transform>();
		// Starts at 1 because the array includes this object's own transform at index 0.
		for (int i=1;i<children.Length;i++) {
			children[i].name = gameObject.name+"_"+i;
		}
	}
}
