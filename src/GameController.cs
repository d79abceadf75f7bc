using UnityEngine;

public class GameController : MonoBehaviour {
	public Transform navPoints;
	public Transform checkPoints;
	public static Vector3[] NavPoints;
	public static Vector3[] CheckPoints;
	public GUIStyle style;

	public Transform[] botCars;
	public Transform playerCar;

	botCar[] bots;
	playerCar player;

	public UserInterface ui;

	void Awake(){
		NavPoints = GetPositions(navPoints);
		CheckPoints = GetPositions(checkPoints);

	}

	void Start () {
		bots = new botCar[botCars.Length];
		for(int i = 0; i < botCars.Length; i++){
			bots[i].tform = botCars[i];
			bots[i].ai = botCars[i].GetComponent<CarAI>();
			// Starts at -1 so the first pass over the finish line makes it 0.
			bots[i].lap = -1;
		}
		player.tform = playerCar;
		player.cp = playerCar.GetComponent<CarPlayer>();
		player.lap = -1;
	}

	Vector3[] GetPositions(Transform parent){
		Transform[] temp = parent.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes the parent first, which is skipped. Point order follows
		// the hierarchy.
		Vector3[] points = new Vector3[temp.Length - 1];
		for(int i = 1; i < temp.Length; i++) points[i-1] = temp[i].position;
		return points;
	}

	public void NextBotLap(Transform tform){
		for(int i = 0; i < botCars.Length; i++)
		if(tform.position == bots[i].tform.position && bots[i].ai.cnp < 2) bots[i].lap ++;
	}

	public void NextPlayerLap(){
		// A lap counts only after every checkpoint is passed and the target has wrapped to 0, once
		// for each such round (the first crossing, from the grid, needs none).
		if(player.cp.ccp == 0 && player.cp.rounds > player.lap){
			player.lap++;
			// The race ends on lap 2. It is a win only if no bot has reached the player's lap
			// count, and then 1000 is added and saved.
			if(player.lap >= 2){
				bool win = true;
				for(int i = 0; i < botCars.Length; i++) if(bots[i].lap >= player.lap) win = false; 
				if(win) {
					UserInterface.Instance.Mode = InterfaceMode.Win;
					Garage.money += 1000;
					PlayerPrefsPlus.SetInt("money", Garage.money);
				}
				else UserInterface.Instance.Mode = InterfaceMode.Loose;
			}
		}
	}

	void OnGUI(){
		if(Application.systemLanguage.Equals(SystemLanguage.Russian)){
			// Shows 0 before the first crossing instead of -1.
			if(player.lap < 0) GUILayout.Label("Круг: " + (player.lap + 1) + " / 2" , style);
			else GUILayout.Label("Круг: " + player.lap + " / 2" , style);
		}
		else {
			if(player.lap < 0) GUILayout.Label("Lap: " + (player.lap + 1) + " / 2" , style);
			else GUILayout.Label("Lap: " + player.lap + " / 2" , style);
		}
	}
}

/// <summary>
/// A bot in the race and its lap count.
/// </summary>
public struct botCar {
	public Transform tform;
	public CarAI ai;
	public int lap;
}

/// <summary>
/// The player's kart and its lap count.
/// </summary>
public struct playerCar {
	public Transform tform;
	public CarPlayer cp;
	public int lap;
}
