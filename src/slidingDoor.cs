/*
 * Each TriggerMe runs the prismatic joint's motor at OperatingSpeed, then negates it so the next
 * call reverses. Example: -1.5, then 1.5.
 */
using UnityEngine;

public class slidingDoor : MonoBehaviour 
{
	
	public LPJointPrismatic joint;
	public float OperatingSpeed = -1.5f;
	public void TriggerMe()
	{
		LPAPIJoint.SetPrismaticJointMotorSpeed( joint.GetPtr() , OperatingSpeed);
        OperatingSpeed = -OperatingSpeed;
	}
}
