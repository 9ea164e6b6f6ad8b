// Stand-in for the LiquidFun Unity plug-in: joints whose motor turns or slides the body on their own GameObject.
using UnityEngine;

public class LPJointRevolute : MonoBehaviour {
	public float MotorSpeed;
	public float LowerAngle = -90;
	public float UpperAngle = 0;
	float angle;
	[System.NonSerialized] System.IntPtr ptr;

	public System.IntPtr GetPtr () {
		return LPHandles.Of (this, ref ptr);
	}

	// Turns about the object's own position; MotorSpeed in radians a second, the limits in degrees from the start.
	void FixedUpdate () {
		float next = Mathf.Clamp (angle + MotorSpeed * Mathf.Rad2Deg * Time.fixedDeltaTime, LowerAngle, UpperAngle);
		transform.rotation = Quaternion.AngleAxis (next - angle, Vector3.forward) * transform.rotation;
		angle = next;
	}
}

public class LPJointPrismatic : MonoBehaviour {
	public float MotorSpeed;
	public float LowerLimit = -1;
	public float UpperLimit = 0;
	float translation;
	[System.NonSerialized] System.IntPtr ptr;

	public System.IntPtr GetPtr () {
		return LPHandles.Of (this, ref ptr);
	}

	// Slides along the object's own x axis; the limits are distances from the start.
	void FixedUpdate () {
		float next = Mathf.Clamp (translation + MotorSpeed * Time.fixedDeltaTime, LowerLimit, UpperLimit);
		transform.position += transform.rotation * new Vector3 (next - translation, 0, 0);
		translation = next;
	}
}
