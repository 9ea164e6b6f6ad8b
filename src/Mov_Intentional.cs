/*
 * Steers the blob by setting world gravity. The target velocity is the accelerometer reading times
 * constant, or zero while this component's own Paused flag is set; gravity is that target minus
 * the group's velocity, clamped to limit.
 */
using UnityEngine;

public class Mov_Intentional : MonoBehaviour {
	public LPParticleGroup group;
	public LPManager lpman;
	public bool Paused = true;
	private float constant = 30;
	private float limit = 6;
	float x;
	float y;
	
	public void ChangeConstant(float con){
		constant = con;
	}
	public float GetConstant(){
		return constant;
	}

	public void ChangeLimit(float lim){
		limit = lim;
	}
	public float GetLimit(){
		return limit;
	}

	private Vector2 Intent;
	private float speed = 9;
	
	void FixedUpdate () {
		
		if(!Paused){
			Intent =  (Vector2)Input.acceleration*constant;
		}else{
			Intent = Vector2.zero;
		}
		
		Vector2 vel = group.GetVelocity();

		Vector2 Delta = Intent - vel;

		if(Delta.magnitude> limit){
			// Accelerometer x 0.2 times 30 gives intent (6, 0); with velocity (-2, 0) the delta is
			// (8, 0), clamped to (6, 0).
			Delta = Delta.normalized*limit;
		}
		
		LPAPIWorld.SetWorldGravity(lpman.GetPtr(),Delta.x,Delta.y);
		
	}
}
