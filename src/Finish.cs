/*
 * Sends finish-line crossings to bot or player lap counting by tag.
 */
using UnityEngine;

public class Finish : MonoBehaviour {
	public GameController gc;
	void OnTriggerEnter(Collider col){
		if(col.tag == "Bot") gc.NextBotLap(col.transform);
		else if(col.tag == "Player") gc.NextPlayerLap();
	}
}
