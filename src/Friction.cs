/*
 * Applies a drag force to each particle of sys on every physics step, with Oldfriction choosing
 * between two formulas. FixedUpdate builds a length-prefixed list of all particle indices, fetches
 * those particles' details, and passes them to Applyfriction5 or Applyfriction6. Each of those
 * pushes a force onto particle i through LPAPIParticles. The remaining Applyfriction methods run
 * the same loop with other speed curves built from linear, subtract, constant2 and cutoff.
 */
using UnityEngine;

public class Friction : MonoBehaviour {

	public LPParticleSystem sys;
	public bool Oldfriction = false;
	public float linear = 1f;
	public float subtract = 0.5f;
	public float constant2 = 1f;
	private float cutoff = 2f;

	public float ratio6 = 0.1f;
	public void ChangeRatio(float rat){
		ratio6 = rat;
	}
	
	void FixedUpdate () {
		int count = LPAPIParticleSystems.GetNumberOfParticles(sys.GetPtr());
		// Index lists start with their length, so 3 particles give [3, 0, 1, 2], and array
		// position i matches particle index i.
		int[] arr = new int[count+1];
		arr[0] = count;

		for (int i = 1; i < count + 1; i++) {
			arr[i] = i-1;
		}
		if(Oldfriction){
			Applyfriction5(sys.GetSelectedPartDetails(arr, false, false, false, false, true, false));
		}else{
			Applyfriction6(sys.GetSelectedPartDetails(arr, false, false, false, false, true, false));		
		}
	}
	
	
	public void Applyfriction6(LPParticle[] particles){
		for(int i = 0;i<particles.Length;i++){
			Vector2 deceleration = -particles[i].Velocity * ratio6;
			// The {1, i} list targets only particle i; with ratio6 0.1, a velocity of (2, 0) gets
			// a force of (-0.2, 0), always against the motion.
			LPAPIParticles.ApplyForceToSelectedParticles(sys.GetPtr(), new int[] { 1, i }, deceleration.x, deceleration.y);
		}
	}
	
	public void Applyfriction5(LPParticle[] particles) {
		for(int i = 0;i<particles.Length;i++){
			// With linear 1 and subtract 0.5, speed 1 gives cur 0.5, but at a speed of about 1.41
			// or more cur is not positive and no force is applied, so only slower particles are
			// slowed.
			var cur = linear -  particles[i].Velocity.sqrMagnitude * subtract;
			if(cur>0){
				Vector2 deceleration = -particles[i].Velocity * cur;
				LPAPIParticles.ApplyForceToSelectedParticles(sys.GetPtr(), new int[] { 1, i }, deceleration.x, deceleration.y);
			}
		}
	}

	public void Applyfriction2(LPParticle[] particles) {
		for(int i = 0;i<particles.Length;i++){
			var friction = particles[i].Velocity.magnitude * subtract;
			var current = particles[i].Velocity.sqrMagnitude*constant2;
			// current < friction holds only for speeds below subtract/constant2, which is 0.5 with
			// the defaults; speed 0.25 gives 0.125 - 0.0625 = 0.0625 as the factor on the
			// velocity.
			if(current<friction){
				Vector2 deceleration = particles[i].Velocity * (friction - current);
				LPAPIParticles.ApplyForceToSelectedParticles(sys.GetPtr(), new int[] { 1, i }, deceleration.x, deceleration.y);
			}
		}
	}

	public void Applyfriction4(LPParticle[] particles) {
		for(int i = 0;i<particles.Length;i++){
			var speed = particles[i].Velocity.magnitude;
			var reduce = cutoff - Mathf.Pow(cutoff-speed, 2); 
		}
	}

	public void Applyfriction3(LPParticle[] particles) {
		for(int i = 0;i<particles.Length;i++){
			Vector2 deceleration;
			var speed = particles[i].Velocity.magnitude;
			// Below cutoff, speed 1 with subtract 0.5 gives curved 0.5 and reduce 1.5 along the
			// velocity; at or above cutoff the force is cutoff against the velocity. A zero
			// velocity normalizes to zero, so a resting particle gets no force.
			if(speed < cutoff){
				var curved = Mathf.Pow(cutoff - speed, 2) * subtract;
				var reduce = cutoff - curved;
				deceleration = particles[i].Velocity.normalized * reduce * constant2;
			}else{
				deceleration = -particles[i].Velocity.normalized *cutoff;
			}
			LPAPIParticles.ApplyForceToSelectedParticles(sys.GetPtr(), new int[] { 1, i }, deceleration.x, deceleration.y);
		}
	}

	public void Applyfriction(LPParticle[] particles) {
		for(int i = 0;i<particles.Length;i++){
			Vector2 deceleration;
			var speed = particles[i].Velocity.magnitude;
			// Uses the same curve as Applyfriction3, but only this below-cutoff branch applies a
			// force.
			if(speed < cutoff){
				var curved = Mathf.Pow(cutoff - speed, 2) * subtract;
				var reduce = cutoff - curved;
				deceleration = particles[i].Velocity.normalized * reduce * constant2;
				LPAPIParticles.ApplyForceToSelectedParticles(sys.GetPtr(), new int[] { 1, i }, deceleration.x, deceleration.y);
			}else{
				deceleration = -particles[i].Velocity.normalized *cutoff * constant2;
			}
		}
	}

}
