// Stand-in for the LiquidFun Unity plug-in: the world, stepped each FixedUpdate.
using UnityEngine;

public class LPManager : MonoBehaviour {
	public Vector2 Gravity = new Vector2 (0, -9.81f);
	LPParticleSystem[] systems;
	[System.NonSerialized] System.IntPtr ptr;

	public LPParticleSystem[] ParticleSystems {
		get {
			if (systems == null || systems.Length == 0) systems = FindObjectsOfType<LPParticleSystem> ();
			return systems;
		}
	}

	void Awake () {
		LPParticleSystem.Sync ();
	}

	public System.IntPtr GetPtr () {
		return LPHandles.Of (this, ref ptr);
	}

	void FixedUpdate () {
		var shapes = LPBody.Shapes ();
		foreach (LPParticleSystem s in ParticleSystems) s.Step (Gravity, Time.fixedDeltaTime, shapes);
	}
}
