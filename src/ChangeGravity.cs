/*
 * While not paused, each physics step pushes the particle group along the device tilt, scaling
 * accelerometer x and y by constant and a fixed multiplier of 30.
 */
using UnityEngine;

public class ChangeGravity : MonoBehaviour 
{
	public LPManager lpman;
	public float constant = 10f;
	private float deviceConstant = 30f;
	private float x, y;
	private float speed = 6.0f;
	public bool Paused = true;
	
	public void ChangeConstant(float con)
	{
		// Sets speed too, but only constant feeds the force below.
		speed = constant = con;
	}
	
	void FixedUpdate ()
	{
		lpman = FindObjectOfType<LPManager>();
		if(!Paused)
		{
			LPAPIParticleGroups.ApplyForceToParticleGroup(FindObjectOfType<LPParticleGroup>().GetPtr(), Input.acceleration.x * constant * deviceConstant, Input.acceleration.y * constant * deviceConstant);
		}
	}
}
