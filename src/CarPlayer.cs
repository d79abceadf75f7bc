/*
 * Player kart: tilt steers, held on-screen buttons set the throttle, and passing checkpoints in
 * order moves the arrow's target and counts rounds.
 */
using UnityEngine;

public class CarPlayer : CarEngine {
	public SmoothLookAt arrow;

	public Texture2D gaz;
	public Texture2D tormoz;
	public Transform wheel;
	public GUIStyle style;

	Vector3[] checkPoints;
	public int ccp;
	/// <summary>
	/// How many times every checkpoint has been passed in order.
	/// </summary>
	public int rounds;
	public float[] coefs;

	public override void Start() {
		checkPoints = GameController.CheckPoints;
		arrow.target = checkPoints[ccp];
		base.Start ();
		SoundPlayer.PlaySound("start kart", false);
	}

	public override void Update () {

		// Tilt under 0.1 counts as none; the steering wheel model turns twice the front-wheel
		// angle.
		steer = Input.acceleration.x;
		if(Mathf.Abs(steer) < 0.1f ) steer = 0;

		Vector3 temp = wheel.localEulerAngles;
		temp.z = steer * maximumTurn * 2f;
		wheel.localEulerAngles = temp;


		base.Update ();
	}

	void OnGUI(){
		int width = Screen.width;
		int height = Screen.height;
		
		// Zeroed on every GUI event, so boost lasts only while a button is held; gas is checked
		// last and wins.
		boost = 0f;
		if(GUI.RepeatButton(new Rect(0f, height * 0.5f, width * 0.3f, height * 0.3f), tormoz, style)){
			boost = -1f;
		}
		if(GUI.RepeatButton(new Rect(width * 0.7f, height * 0.5f, width * 0.3f, height * 0.3f), gaz, style)){
			boost = 1f;
		}
	}

	void OnTriggerEnter(Collider col){
		// Only the currently targeted checkpoint counts, matched within 1 unit.
		if(col.tag == "CheckPoint" && Vector3.Distance(col.transform.position, checkPoints[ccp]) < 1f){
			ccp =  (ccp + 1 >= checkPoints.Length ? 0 : ccp + 1);
			if(ccp == 0) rounds++;
			arrow.target = checkPoints[ccp];
		}
	}
}
