/*
 * Drives a wheeled Rigidbody car from two inputs, steer and boost, which subclasses write. Start
 * builds a WheelCollider and nested graphic transforms for each wheel, then derives gear
 * thresholds and engine-power caps from topSpeed. Update picks the gear, animates the wheels and
 * rights a flipped car. FixedUpdate checks which wheels touch the ground, then adjusts friction,
 * drag, engine power, drive force and steering in that order. The handbrake state reaches the drag
 * step through dragMultiplier.x, and the velocity kept in rbodyVelocity lets a sudden halving of
 * speed cut engine power.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarEngine : MonoBehaviour {
	public float topSpeed  ;
	public float accel     ;
	public float mobility ;
	public Transform centerOfMass;
	public float VerticalSens = 0.75f;
	public float HorizontalSens = 0.05f;
	float suspensionRange	= 0.1f;
	float suspensionDamper	= 50.0f;
	float suspensionSpringFront		= 18500.0f;
	float suspensionSpringRear		= 9000.0f;

	/// <summary>
	/// Per local axis: x sideways, y vertical, z along the nose, because UpdateDrag scales the
	/// car-relative velocity by it. Only x changes at runtime, through CheckHandbrake.
	/// </summary>
	Vector3 dragMultiplier = new Vector3(3f,5f,1f);
	float handbrakeXDragFactor = 0.5f;
	float initialDragMultiplierX = 3f;



	public int numberOfGears = 5;

	/// <summary>
	/// Degrees of front-wheel yaw at full steer; it also sets the turning radius in ApplySteering.
	/// </summary>
	protected int maximumTurn = 30;
	protected int minimumTurn = 10;



	public Transform[]	frontWheels;
	public Transform[]	rearWheels;

	protected List<Wheel>	wheels;
	WheelFrictionCurve	wfc;
	public int			friction;

	/// <summary>
	/// Throttle input: positive drives forward, negative brakes or reverses, zero coasts.
	/// </summary>
	protected float		boost;
	protected float		steer;
	float		wheelRadius;

	float		EngineForceMax;
	public float TopRearSpeed = 15;
	float		engineForceRear;
	float[]	engineForceValues;
	float[]	gearSpeeds;

	protected int currentGear;
	protected float currentEnginePower;
	float resetTimer;
	public float resetTime = 5.0f;
	float outResetTimer;

	protected bool handbrake;

	bool canSteer;
	bool canDrive;

	protected Rigidbody	rbody;
	protected Transform	tform;

	bool gameIsFinish = false;
	Vector3 rbodyVelocity;
	protected Vector3 relativeVelocity;
	int wheelCount;
	float handbrakeDirection;



	/// <summary>
	/// A speed and engine-power pair in SpeedToEnginePower's lookup table.
	/// </summary>
	struct STEP {
		public float Speed, EnginePower;
		public STEP(float speed, float enginePower) {
			Speed = speed;
			EnginePower = enginePower;
		}
	}

	public virtual void Awake(){
		rbody	= gameObject.rigidbody;
		tform	= gameObject.transform;
	}

	public virtual void Start () {
		// The list must exist before SetupWheelColliders fills it. Front wheels go in first, and
		// ApplyBoost relies on that by pushing along wheels[0]'s steering column.
		wheels	= new List<Wheel>();
		SetupWheelColliders();
		SetupCenterOfMass();
		SetupGears();
		initialDragMultiplierX = dragMultiplier.x;
		// Seeds the velocity that CalculateEnginePower compares against to detect a sudden loss of
		// speed.
		rbodyVelocity = rbody.velocity;
	}

	public virtual void Update (){
		relativeVelocity = tform.InverseTransformDirection(rbody.velocity);
		
		CarIsFlipped();
		UpdateWheelGraphics(relativeVelocity);
		UpdateGear(relativeVelocity);
	}

	public virtual  void FixedUpdate (){
		// Time.deltaTime returns the fixed step here. CalculateState must run first so canDrive
		// and canSteer reflect this step's ground contact. CheckHandbrake must run before
		// UpdateDrag, which reads dragMultiplier.x.
		relativeVelocity = tform.InverseTransformDirection(rbody.velocity);
		
		CalculateState();
		CheckHandbrake();
		
		UpdateFriction(relativeVelocity);
		UpdateDrag(relativeVelocity);
		if(canDrive) {
			CalculateEnginePower(relativeVelocity);
		}
		ApplyBoost(canDrive, relativeVelocity);
		
		ApplySteering(canSteer, relativeVelocity);
	}

	#region SETUP
	void SetupWheelColliders (){
		SetupWheelFrictionCurve();
		
		foreach(Transform wheel in frontWheels) {
			wheels.Add(SetupWheel(wheel, true));
		}
		foreach(Transform wheel in rearWheels) {
			wheels.Add(SetupWheel(wheel, false));
		}
	}

	void SetupWheelFrictionCurve (){
		wfc = new WheelFrictionCurve();
		wfc.extremumSlip	= 1f;
		wfc.extremumValue	= 50f;
		wfc.asymptoteSlip	= 2f;
		wfc.asymptoteValue	= 25f;
		wfc.stiffness		= 1f;
	}

	/// <summary>
	/// Builds the chain car → collider container (steering column) → WheelGraphic (suspension
	/// travel) → TireGraphic (spin) → the given wheel mesh, so each level moves without disturbing
	/// the others. Front wheels get the stiffer spring and steer; rear wheels drive.
	/// </summary>
	Wheel SetupWheel (Transform wheelTransform, bool isFrontWheel){
		GameObject wheelColliderContainer = new GameObject(wheelTransform.name + "Collider");
		wheelColliderContainer.transform.position	= wheelTransform.position;
		wheelColliderContainer.transform.rotation	= wheelTransform.rotation;
		wheelColliderContainer.transform.parent		= tform;
		
		GameObject wheelGraphic = new GameObject("WheelGraphic");
		wheelGraphic.transform.position				= wheelTransform.position;
		wheelGraphic.transform.rotation				= wheelColliderContainer.transform.rotation;
		wheelGraphic.transform.parent				= wheelColliderContainer.transform;
		
		GameObject tireGraphic	= new GameObject("TireGraphic");
		tireGraphic.transform.position				= wheelTransform.position;
		tireGraphic.transform.rotation				= wheelGraphic.transform.rotation;
		tireGraphic.transform.parent				= wheelGraphic.transform;
		
		WheelCollider wheelCollider					= (WheelCollider)wheelColliderContainer.AddComponent(typeof(WheelCollider));
		wheelCollider.suspensionDistance			= suspensionRange;

		JointSpring spring							= wheelCollider.suspensionSpring;
		
		if(isFrontWheel) {
			spring.spring							= suspensionSpringFront;
		} else {
			spring.spring							= suspensionSpringRear;
		}
		spring.damper								= suspensionDamper;
		wheelCollider.suspensionSpring				= spring;
		Wheel wheel									= new Wheel();
		wheel.Collider								= wheelCollider;
		wheelCollider.sidewaysFriction				= wfc;
		wheel.WheelGraphic							= wheelGraphic.transform;
		wheel.TireGraphic							= tireGraphic.transform;
		// The radius is half the mesh renderer's height, so each wheel transform needs a Renderer.
		// wheelRadius keeps the value from the last wheel set up.
		wheelRadius									= wheelTransform.renderer.bounds.size.y / 2;
		wheel.Collider.radius						= wheelRadius;
		wheelCollider.transform.localRotation		= Quaternion.identity;
		
		if(isFrontWheel) {
			wheel.SteerWheel						= true;
			wheelColliderContainer.name				= wheelTransform.name + " Steer Column";
		} else {
			wheel.DriveWheel						= true;
		}
		wheelTransform.parent						= tireGraphic.transform;
		
		return wheel;
	}

	void SetupCenterOfMass (){
		if(centerOfMass != null) {
			rbody.centerOfMass = centerOfMass.localPosition;
		}
	}

	/// <summary>
	/// gearSpeeds[i] is topSpeed × 0.2 × i for i ≥ 1, and index 0 repeats gear 1. With topSpeed 50
	/// and five gears the thresholds are 10, 10, 20, 30, 40, 50.
	/// </summary>
	void SetupGears (){
		gearSpeeds		= new float[numberOfGears+1];
		engineForceValues= new float[numberOfGears+1];
		
		float spd		= 0.2f;
		for(int i=0; i<=numberOfGears; i++) {
			if(	i > 1) {
				gearSpeeds[i]	= topSpeed * spd + gearSpeeds[i-1];
			} else {
				gearSpeeds[i]	= topSpeed * spd;
			}
		}
		// Power caps for forward and reverse, found by inverting the speed table.
		EngineForceMax	= SpeedToEnginePower(topSpeed);
		engineForceRear	= SpeedToEnginePower(TopRearSpeed);
	}

	#endregion

	#region FIXEDUPDATE
	protected void CheckHandbrake (){
		if(handbrake) {
			// While the handbrake is held, sideways drag drops to its floor (3 × 0.5 = 1.5). After
			// release it grows by half its value per second, compounding each step, until the
			// clamp stops it at the initial value, so grip returns gradually.
			dragMultiplier.x	= initialDragMultiplierX * handbrakeXDragFactor;
		} else {
			dragMultiplier.x	= Mathf.Clamp(dragMultiplier.x + dragMultiplier.x * Time.deltaTime / 2, initialDragMultiplierX * handbrakeXDragFactor, initialDragMultiplierX);
			handbrakeDirection	= 0;
		}
	}
	#endregion

	#region UPDATE
	void CarIsFlipped (){
		// Roll between 80° and 280° counts as lying on a side or the roof. The roll must last
		// longer than resetTime without a break, because any upright frame zeroes the timer.
		if(tform.localEulerAngles.z > 80 && tform.localEulerAngles.z < 280) {
			resetTimer += Time.deltaTime;
		} else {
			resetTimer = 0;
		}
		
		if(resetTimer > resetTime) {
			FlipCar();
		}	
	}

	void FlipCar (){
		// LookRotation keeps the heading but drops roll into an upright pose; the car is then
		// lifted and stopped so it lands cleanly.
		tform.rotation				= Quaternion.LookRotation(tform.forward);
		tform.position				+= Vector3.up * 0.5f;
		rbody.velocity				= Vector3.zero;
		rbody.angularVelocity		= Vector3.zero;
		resetTimer					= 0;
		currentEnginePower			= 0f;
	}

	protected void BumpCar (){

	}

	void UpdateWheelGraphics (Vector3 relativeVelocity){
		wheelCount	= -1;
		foreach(Wheel wheel in wheels) {
			wheelCount++;
			
			WheelCollider col	= wheel.Collider;
			WheelHit wheelHit	= new WheelHit();
			
			//Collider
			if (col.GetGroundHit(out wheelHit)) {
				// Grounded: the graphic sits at the contact point's height in the collider's frame
				// plus the radius, so it follows the suspension.
				wheel.WheelGraphic.localPosition = col.transform.up * (col.radius + col.transform.InverseTransformPoint(wheelHit.point).y);
				wheel.WheelVelo								= rbody.GetPointVelocity(wheelHit.point);
				wheel.GroundSpeed							= wheel.WheelGraphic.InverseTransformDirection(wheel.WheelVelo);
			} else {
				// Airborne: the graphic hangs at full suspension reach and the stored speed decays
				// 1% a frame. Drive wheels with boost 1 gain 1% instead (0.99 + 0.02), so they
				// spin up under throttle.
				wheel.WheelGraphic.position					= col.transform.position + -col.transform.up * suspensionRange;
				if(wheel.SteerWheel) {
					wheel.WheelVelo							*= 0.99f;
				} else {
					wheel.WheelVelo							*= 0.99f + boost * 0.02f;
				}
				
				wheel.GroundSpeed							= wheel.WheelGraphic.InverseTransformDirection(wheel.WheelVelo);
			}
			
			//Graphics
			if(wheel.SteerWheel) {
				Vector3 euler								= wheel.WheelGraphic.parent.localEulerAngles;
				euler.y										= steer * maximumTurn;
				wheel.WheelGraphic.parent.localEulerAngles	= euler;
				
				// Spin is ground speed ÷ radius in radians per second, times the frame time,
				// converted to degrees.
				wheel.TireGraphic.Rotate(Vector3.right *	(wheel.GroundSpeed.z / col.radius) * Time.deltaTime * Mathf.Rad2Deg);
			} else if(!handbrake && wheel.DriveWheel) {
				wheel.TireGraphic.Rotate(Vector3.right *	(wheel.GroundSpeed.z / col.radius) * Time.deltaTime * Mathf.Rad2Deg);
			}
		}
	} 

	void UpdateGear (Vector3 relativeVelocity){
		// Gear 0 means braking while already rolling backward. Otherwise the gear is the first i
		// from 1 whose threshold is at or above forward speed, capped at the last index. With the
		// thresholds above, 25 m/s gives gear 3.
		if((boost < 0 && relativeVelocity.z < 0)) {
			currentGear						= 0;
		} else {
			int i = 1;
			while(relativeVelocity.z > gearSpeeds[i] && i < gearSpeeds.Length-1) {
				i++;
			}
			
			currentGear						= i;
		}
	}
	#endregion
	
	#region FIXEDUPDATE
	void UpdateDrag(Vector3 relativeVelocity) {
		Vector3			carDrag;
		Vector3			tempDrag;
		// Quadratic drag per axis, opposing each velocity component.
		carDrag											= 
			new Vector3(-relativeVelocity.x * Mathf.Abs(relativeVelocity.x), -relativeVelocity.y * Mathf.Abs(relativeVelocity.y), -relativeVelocity.z * Mathf.Abs(relativeVelocity.z));
		tempDrag										= Vector3.Scale(dragMultiplier, carDrag);
		
		// Handbrake engaged (x below its reference): reduced sideways grip, plus extra forward
		// drag when moving along the nose. At rest there is no sideways drag to scale.
		if(initialDragMultiplierX > dragMultiplier.x) {
			if(relativeVelocity.magnitude > 0)	tempDrag.x	= tempDrag.x / (relativeVelocity.magnitude/(topSpeed / (1f+(2f*handbrakeXDragFactor))));
			tempDrag.z									= tempDrag.z * (1f + Mathf.Abs(Vector3.Dot(rbody.velocity.normalized, tform.forward)));
			
			tempDrag									+= rbody.velocity * Mathf.Clamp01(rbody.velocity.magnitude / topSpeed);
		} else {
			// In normal driving, sideways drag is multiplied by topSpeed ÷ speed, so it grows as
			// total speed falls below topSpeed.
			tempDrag.x									= tempDrag.x * (topSpeed/relativeVelocity.magnitude);
		}
		
		// Slow slides get a stiff linear drag, 20 per unit of sideways speed, so small drift dies
		// out quickly.
		if(Mathf.Abs(relativeVelocity.x) < 5 && !handbrake) {
			tempDrag.x									= -relativeVelocity.x * 20f;
		}
		
		tempDrag.x *= 1.5f;	
		
		// Converted back to world space and multiplied by mass, so the effect does not depend on
		// the car's weight.
		rbody.AddForce(tform.TransformDirection(tempDrag) * rbody.mass * Time.deltaTime);
	}

	void UpdateFriction(Vector3 relativeVelocity) {
		float sidewaysVelo									= Mathf.Abs(relativeVelocity.x);
		float boostVelo										= 0;
		// Pushing against the motion adds the squared forward speed to the slip term. Mathf.Sign
		// of 0 is 1, so standing still counts as moving forward.
		if(!HaveTheSameSign(relativeVelocity.z, boost)) {
			boostVelo										= relativeVelocity.z * relativeVelocity.z;
		}
		
		// Grip falls as slip grows, bounded between friction/6 (integer division) and friction.
		// With friction 60 and 2 m/s of sideways slip, extremum is 40 and asymptote is 20.
		wfc.extremumValue									= Mathf.Clamp(friction - (sidewaysVelo + boostVelo) * 10, (friction/6), friction);
		wfc.asymptoteValue									= Mathf.Clamp(friction - (sidewaysVelo + boostVelo) * 20, (friction/6), friction);
		
		float brake											= 0;
		// Coasting below 10 m/s applies a brake torque that fades to zero at 10 m/s; at 4 m/s it
		// is 300.
		if(boost == 0 && Mathf.Abs(relativeVelocity.z) < 10) {
			brake											= 500 - 50 * Mathf.Abs(relativeVelocity.z);
		}
		
		foreach(Wheel wheel in wheels) {
			// The curve is reassigned every step so the new grip values reach each collider.
			wheel.Collider.sidewaysFriction					= wfc;
			wheel.Collider.forwardFriction					= wfc;
			wheel.Collider.brakeTorque						= brake;
		}
	}

	void CalculateEnginePower(Vector3 relativeVelocity) {
		// The power cap rises linearly with gear and is 0 in gear 0. accn uses integer division:
		// with five gears, gear 0 gives 2 and every higher gear gives 1 after clamping.
		float maxEnginePower								=  EngineForceMax * currentGear / numberOfGears;
		
		float accn											= Mathf.Clamp(numberOfGears / (currentGear+2), 1, 3);
		
		// With the handbrake on, power still builds in low gears while input is held; otherwise it
		// bleeds off at 500 per second.
		if(handbrake) {
			if(currentGear < 2 && boost != 0) {
				currentEnginePower							= Mathf.Clamp(currentEnginePower+Time.deltaTime * accel*accn, -engineForceRear, maxEnginePower);
			} else {
				currentEnginePower							= Mathf.Clamp(currentEnginePower-Time.deltaTime * 500, 0, maxEnginePower);
			}
		}
		
		else if(boost > 0) {
			if(currentGear > 0) {
				currentEnginePower							= Mathf.Clamp(currentEnginePower+Time.deltaTime * accel*accn, -engineForceRear, maxEnginePower);
			}
		} else if(boost == 0) {
			currentEnginePower								= Mathf.Clamp(currentEnginePower-Time.deltaTime * 500, 0, maxEnginePower);
		} else if(boost < 0) {
			// Braking while moving forward shrinks power in proportion to itself. Once the car is
			// stopped or rolling back, power goes negative, down toward the reverse cap.
			if(relativeVelocity.z > 0) {
				currentEnginePower							= Mathf.Clamp(currentEnginePower-Time.deltaTime * currentEnginePower, 0, maxEnginePower);
			} else {
				currentEnginePower							= Mathf.Clamp(currentEnginePower-Time.deltaTime * accel, -engineForceRear, 0);
			}
		}
		
		// Speed halved since the last step (a hit, for example) cuts power. Ignored below 1 m/s.
		if(rbodyVelocity.magnitude > 1) {
			if(rbodyVelocity.magnitude * 0.5f > rbody.velocity.magnitude) {
				currentEnginePower = 0;
			}
		}
		
		// Kept for the next step's comparison. It only updates while a drive wheel is grounded,
		// because FixedUpdate skips this method otherwise.
		rbodyVelocity										= rbody.velocity;
	}

	/// <summary>
	/// Driving or steering each needs at least one grounded wheel of that kind.
	/// </summary>
	void CalculateState(){
		canDrive = false;
		canSteer = false;
		foreach(Wheel wheel in wheels) {
			if(wheel.Collider.isGrounded) {
				if(wheel.SteerWheel) {
					canSteer = true;
				}
				if(wheel.DriveWheel) {
					canDrive = true;
				}
			}
		}
	}

	void ApplyBoost(bool canDrive, Vector3 relativeVelocity) {
		float applyForce	= 0;
		if(canDrive) {
			// Input against the current motion brakes hard, at 300 × mass per unit of input.
			// Because Sign(0) is 1, a negative input at rest also takes this path, which starts
			// the car reversing.
			if(boost != 0 && !HaveTheSameSign(boost, relativeVelocity.z)) {
				applyForce		= boost * rbody.mass * 300;
			} else if(boost == 0) {
				// With no input, a small push works against the motion.
				applyForce		= -Mathf.Sign(relativeVelocity.z) * rbody.mass;
			} else {
				applyForce		= currentEnginePower * rbody.mass;
			}
			
			// Gears 0 and 1 are amplified at low speed: with a threshold of 10 and 4 m/s forward,
			// the force doubles.
			if(currentGear < 2) {
				applyForce		*= gearSpeeds[currentGear] / (Mathf.Abs(relativeVelocity.z) + 1);
			}
		}
		if(handbrake) {
			applyForce				+= -Mathf.Sign(relativeVelocity.z) * rbody.mass;
		}
		
		// Pushing along the first wheel's steering column makes the drive force follow the front
		// wheels' angle.
		rbody.AddForce(wheels[0].WheelGraphic.parent.forward * Time.deltaTime * applyForce);
	}

	void ApplySteering(bool canSteer, Vector3 relativeVelocity) {
		if(canSteer) {
			if(steer != 0) {
				// The turning radius is 3 / cos(steer × maximumTurn), so full steer at 30° gives
				// about 3.46. The car rotates about a pivot that far to its side, at forward speed
				// ÷ radius, clamped by mobility.
				float turnr										= 3/Mathf.Sin((90-(steer*maximumTurn)) * Mathf.Deg2Rad);
				float velo										= Mathf.Clamp(relativeVelocity.z / turnr, -1-mobility/5, 1 + mobility/5);
				tform.RotateAround(tform.position + tform.right * turnr * steer, tform.up, velo * Mathf.Rad2Deg * Time.deltaTime * steer);
			}
			
			// Each step the yaw rate loses a twentieth and is clamped to ±5 rad/s, so the body
			// cannot spin up.
			rbody.angularVelocity								= new Vector3(rbody.angularVelocity.x, Mathf.Clamp(rbody.angularVelocity.y - rbody.angularVelocity.y/20, -5f, 5f), rbody.angularVelocity.z);
			
			if(handbrake) {
				// Handbrake turn: swings the car about the midpoint of the first two front wheels,
				// in the direction it already yaws. The effect is strongest at half topSpeed,
				// where v × (1 − v/topSpeed) peaks.
				handbrakeDirection								= Mathf.Clamp(rbody.angularVelocity.y * 5, -1, 1) * Mathf.Sign(relativeVelocity.z);
				tform.RotateAround(tform.TransformPoint((frontWheels[0].localPosition+frontWheels[1].localPosition) * 0.5f), 
				                   tform.up, rbody.velocity.magnitude * Mathf.Clamp01(1-rbody.velocity.magnitude/topSpeed) * handbrakeDirection * Time.deltaTime * 5);
			}
		}
	}

	/// <summary>
	/// Inverts the table. It finds the first step at or above Speed (index at most Count − 2) and
	/// fits speed as a parabola in power through that step and its two neighbours. It then solves
	/// for power with the quadratic formula and rounds. For Speed 10 the points are at powers 50,
	/// 100 and 150, and the result is 100.
	/// </summary>
	float SpeedToEnginePower (float Speed){
		List<STEP> Steps	= new List<STEP>();
		Steps.Add(new STEP(2.236f, 5.0f));
		Steps.Add(new STEP(3.162f, 10.0f));
		Steps.Add(new STEP(4.472f, 20.0f));
		Steps.Add(new STEP(5.916f, 35.0f));
		Steps.Add(new STEP(7.071f, 50.0f));
		Steps.Add(new STEP(10.0f, 100.0f));
		Steps.Add(new STEP(12.247f, 150.0f));
		Steps.Add(new STEP(14.142f, 200.0f));
		Steps.Add(new STEP(18.708f, 350.0f));
		Steps.Add(new STEP(22.360f, 500.0f));
		Steps.Add(new STEP(27.386f, 750.0f));
		Steps.Add(new STEP(31.622f, 1000.0f));
		Steps.Add(new STEP(38.700f, 1500.0f));
		Steps.Add(new STEP(44.720f, 2000.0f));
		Steps.Add(new STEP(50.000f, 2500.0f));
		Steps.Add(new STEP(59.160f, 3500.0f));
		Steps.Add(new STEP(67.082f, 4500.0f));
		Steps.Add(new STEP(77.460f, 6000.0f));
		Steps.Add(new STEP(86.600f, 7500.0f));
		Steps.Add(new STEP(94.860f, 9000.0f));
		Steps.Add(new STEP(109.540f, 12000.0f));
		Steps.Add(new STEP(122.470f, 15000.0f));
		
		int StepCounter = 0;
		
		while ((StepCounter < Steps.Count - 2) && (Steps[StepCounter].Speed < Speed))
			StepCounter++;
		
		float[] Parabola	= GetParabolaMultipliers(Steps[StepCounter - 1].EnginePower, Steps[StepCounter-1].Speed, 
		                                          Steps[StepCounter].EnginePower, Steps[StepCounter].Speed, 
		                                          Steps[StepCounter + 1].EnginePower , Steps[StepCounter+1].Speed);
		float c		= Parabola[2] - Speed;
		float d		= Mathf.Sqrt((Parabola[1] * Parabola[1]) - (4 * Parabola[0] * c));
		float result	=  (d - Parabola[1])/(2 * Parabola[0]);
		return Mathf.RoundToInt(result);
	}

	/// <summary>
	/// Returns a, b, c of y = a·x² + b·x + c through three points with distinct x; the caller
	/// passes power as x and speed as y.
	/// </summary>
	protected float[] GetParabolaMultipliers(float x1, float y1, float x2, float y2, float x3, float y3){
		float[] returnArray = new float[3];
		returnArray[0] = ((y3) - 
		                  ((x3) * (y2 - y1) + x2 * y1 - x1 * y2) / (x2 - x1)) / (x3 * (x3 - x1 - x2) + x1 * x2);
		returnArray[1] = (y2 - y1) / (x2 - x1) - returnArray[0] *( x1 + x2);
		returnArray[2] = (x2 * y1 - x1 * y2) / (x2 - x1) + returnArray[0] * x1 * x2;
		return returnArray;
	}

	/// <summary>
	/// Mathf.Sign returns 1 for 0, so zero matches any positive value.
	/// </summary>
	bool HaveTheSameSign(float first, float second) {
		return Mathf.Sign(first) == Mathf.Sign(second);
	}

	/// <summary>
	/// The turn limit falls linearly from maximumTurn at rest to minimumTurn at half topSpeed, then
	/// stays there. With topSpeed 50 and speed 12.5: 10 + 0.5 × 20 = 20.
	/// </summary>
	float EvaluateSpeedToTurn(float speed)  {
		if(speed > topSpeed/2)	return minimumTurn;
		
		float normalized = 1-(speed / (topSpeed/2));
		return minimumTurn + normalized * (maximumTurn - minimumTurn);	
	}

	/// <summary>
	/// Piecewise linear: 10 at 0 falling to 1 at 1, then 0.9 lower per unit beyond that.
	/// </summary>
	float EvaluateNormPower(float normPower) {
		if(normPower < 1)	return 10.0f - normPower * 9.0f;
		
		return 1.9f - normPower*0.9f;
	}

	float GetGearState() {
		Vector3 localRBodyVelo	= tform.InverseTransformDirection(rbody.velocity);
		
		float minSpd				= currentGear != 0 ? gearSpeeds[currentGear-1] : 0;
		
		return ((localRBodyVelo.z-minSpd) / gearSpeeds[currentGear-(int)minSpd]) * (1-currentGear*0.1f) + currentGear*0.1f;
	}
	#endregion
	/// <summary>
	/// Per-wheel state. WheelVelo persists between frames so it can keep decaying while the wheel
	/// is airborne.
	/// </summary>
	public class Wheel {
		public WheelCollider	Collider;
		public Transform		WheelGraphic;
		public Transform		TireGraphic;
		public bool				DriveWheel;
		public bool				SteerWheel;
		public Vector3			LastEmitPosition	= Vector3.zero;
		public float			LastEmitTime		= Time.time;

		public Vector3			WheelVelo			= Vector3.zero;
		public Vector3			GroundSpeed			= Vector3.zero;
	}
}
