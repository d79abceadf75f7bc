using UnityEngine;

/// <summary>
/// Turns its transform smoothly to face the target point.
/// </summary>
public class SmoothLookAt : MonoBehaviour {
	public Vector3 target;
	public float damping = 6.0f;

	void Update () {
		Quaternion look = Quaternion.LookRotation(target - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * damping);
	}
}
