// A stand-in for the game engine's physics: bodies move with their velocities over a flat ground at
// y = 0. No gravity, no collisions and no tire model; triggers are world-aligned boxes.
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public Vector3 centerOfMass;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

		public Vector3 GetPointVelocity(Vector3 worldPoint) {
			return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.TransformPoint(centerOfMass));
		}

		internal void Step(float dt) {
			transform.position += velocity * dt;
			if (angularVelocity != Vector3.zero)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>World-aligned: the box's rotation is left out.</summary>
		internal bool Overlaps(BoxCollider other) {
			Vector3 d = transform.TransformPoint(center) - other.transform.TransformPoint(other.center);
			Vector3 reach = (size + other.size) / 2;
			return Mathf.Abs(d.x) < reach.x && Mathf.Abs(d.y) < reach.y && Mathf.Abs(d.z) < reach.z;
		}
	}

	public struct JointSpring {
		public float spring, damper;
	}

	public struct WheelFrictionCurve {
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit {
		public Vector3 point;
	}

	/// <summary>Keeps its settings; grounded while the ground is within radius and suspension travel.</summary>
	public class WheelCollider : Collider {
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		public float brakeTorque;

		public bool isGrounded { get { return transform.position.y <= radius + suspensionDistance; } }

		public bool GetGroundHit(out WheelHit hit) {
			Vector3 p = transform.position;
			hit = new WheelHit { point = new Vector3(p.x, 0, p.z) };
			return isGrounded;
		}
	}

	public class Renderer : Component {
		public Bounds bounds;
	}
}
