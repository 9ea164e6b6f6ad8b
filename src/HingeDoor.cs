/*
 * Each TriggerMe call drives the revolute joint's motor at OperatingSpeed and then flips the sign,
 * so alternate calls swing the door back.
 */
using UnityEngine;

public class HingeDoor : MonoBehaviour {
	public LPJointRevolute joint;

	public float OperatingSpeed = -1.5f;
	public void TriggerMe() {
		LPAPIJoint.SetRevoluteJointMotorSpeed(joint.GetPtr(), OperatingSpeed);
		OperatingSpeed = -OperatingSpeed;
	}
}
