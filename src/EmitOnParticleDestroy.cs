/*
 * For each given particle index, moves the effect system to that particle's position shifted -2 on
 * z and emits one particle there.
 */
using UnityEngine;

using System.Collections.Generic;

public class EmitOnParticleDestroy : MonoBehaviour {

	public ParticleSystem p;
	public LPParticleSystem sys;
	Vector3 z;
	
	void Start()
	{
		z = new Vector3(0, 0, -2);
	}
	
	public void Emit(List<int> indices) {
		foreach(int i in indices)
		{
			p.transform.position = sys.Particles[i].Position + z;
			p.Emit(1);
		}
	}
}
