/*
 * Each TriggerMe switches the revolute joint's motor between ToggleSpeed and the speed it had at
 * Start.
 */
using UnityEngine;

public class paddle : MonoBehaviour 
{
	
	public LPJointRevolute joint;
	public float ToggleSpeed = -1.5f;
	float origSpeed;
	bool flip;
	// Use this for initialization
	void Start ()
	{
		origSpeed = joint.MotorSpeed;
	}
	
	public void TriggerMe()
	{
		// flip starts false, so the first call applies ToggleSpeed and the second restores the
		// original speed.
		if (flip)
		{
			LPAPIJoint.SetRevoluteJointMotorSpeed(joint.GetPtr() , origSpeed);
		}
		else
		{
			LPAPIJoint.SetRevoluteJointMotorSpeed(joint.GetPtr() , ToggleSpeed);
		}
		flip = !flip;
	}
}
