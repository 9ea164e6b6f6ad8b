// Stand-in for the LiquidFun Unity plug-in: while enabled, pushes the particles inside its fixture toward its LPTarget child.
using UnityEngine;

public class LPParticleAccelerator : MonoBehaviour {
	public float Strenght = 10;

	void FixedUpdate () {
		LPManager m = FindObjectOfType<LPManager> ();
		LPFixture shape = GetComponent<LPFixture> ();
		LPTarget target = GetComponentInChildren<LPTarget> ();
		if (m == null || shape == null || target == null || m.ParticleSystems.Length == 0) return;
		LPParticleSystem s = m.ParticleSystems[0];
		foreach (int i in s.InShape (shape.Place (shape.transform))) {
			LPParticleSystem.Part p = s.Parts[i];
			p.Force += ((Vector2)target.transform.position - p.Pos).normalized * Strenght;
		}
	}
}

public class LPTarget : MonoBehaviour {
}
