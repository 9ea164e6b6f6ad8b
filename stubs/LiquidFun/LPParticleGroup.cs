// Stand-in for the LiquidFun Unity plug-in: a particle group, a box of particles around its transform that it follows.
using UnityEngine;
using System.Collections.Generic;

public class LPParticleGroup : MonoBehaviour {
	public Vector2 Size = new Vector2 (2.6f, 1.5f);
	[System.NonSerialized] internal LPParticleSystem sys;
	[System.NonSerialized] System.IntPtr ptr;

	void Awake () {
		LPParticleSystem.pending.Add (this);
		LPParticleSystem.Sync ();
	}

	// Zero once the group is gone: emptied, or joined into another.
	public System.IntPtr GetPtr () {
		LPParticleSystem.Sync ();
		return sys == null ? System.IntPtr.Zero : LPHandles.Of (this, ref ptr);
	}

	public int GetParticleCount () {
		return Live ().Count;
	}

	public Vector2 GetVelocity () {
		List<LPParticleSystem.Part> live = Live ();
		Vector2 sum = Vector2.zero;
		foreach (LPParticleSystem.Part p in live) sum += p.Vel;
		return live.Count == 0 ? sum : sum / live.Count;
	}

	internal List<LPParticleSystem.Part> Live () {
		LPParticleSystem.Sync ();
		return sys == null ? new List<LPParticleSystem.Part> () : sys.Parts.FindAll (p => p.Group == this && !p.Dead);
	}
}
