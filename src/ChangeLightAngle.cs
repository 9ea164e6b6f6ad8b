/*
 * Rotates this object by each frame's change in accelerometer reading, feeding acceleration y into
 * the x rotation and x into the y rotation.
 */
using UnityEngine;

public class ChangeLightAngle : MonoBehaviour 
{
	Vector3 lastrot;
	
	public float constant = 1f;
	
	void Start () 
	{
		lastrot = new Vector3(Input.acceleration.y * constant, Input.acceleration.x * constant);
	}
	
	void Update () 
	{
		Vector3 newrot = new Vector3(Input.acceleration.y * constant, Input.acceleration.x * constant);
		
		// Applying only the difference means total rotation tracks tilt change since Start.
		transform.Rotate(newrot - lastrot);
		lastrot = newrot;
	}
}
