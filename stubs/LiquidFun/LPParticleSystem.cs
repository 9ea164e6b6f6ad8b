// Stand-in for the LiquidFun Unity plug-in: the particle system, its particles and their contacts.
using UnityEngine;
using System.Collections.Generic;

public struct LPParticle {
	public Vector3 Position;
	public Vector2 Velocity;
	public int UserData;
}

public struct LPSystemFixPartContact {
	public int BodyIndex;
	public int ParticleIndex;
}

public struct LPSystemPartPartContact {
	public int ParticleAIndex;
	public int ParticleBIndex;
}

public class LPParticleSystem : MonoBehaviour {
	internal class Part {
		internal Vector2 Pos, Vel, Force;
		internal int UserData;
		internal LPParticleGroup Group;
		internal bool Dead;
	}

	public float ParticleRadius = 0.05f;
	internal static List<LPParticleGroup> pending = new List<LPParticleGroup> ();
	[System.NonSerialized] List<Part> parts = new List<Part> ();
	[System.NonSerialized] internal List<LPParticleGroup> groups = new List<LPParticleGroup> ();
	[System.NonSerialized] LPParticle[] snapshot;
	[System.NonSerialized] List<LPSystemFixPartContact> bodyContacts;
	[System.NonSerialized] List<LPSystemPartPartContact> partContacts;
	[System.NonSerialized] System.IntPtr ptr;

	internal List<Part> Parts {
		get {
			Sync ();
			return parts;
		}
	}

	public LPParticle[] Particles {
		get {
			if (snapshot == null) {
				snapshot = new LPParticle[Parts.Count];
				for (int i = 0; i < snapshot.Length; i++) snapshot[i] = new LPParticle { Position = parts[i].Pos, Velocity = parts[i].Vel, UserData = parts[i].UserData };
			}
			return snapshot;
		}
	}

	public LPParticleGroup[] Groups {
		get {
			Sync ();
			return groups.ToArray ();
		}
	}

	void Awake () {
		Sync ();
	}

	public System.IntPtr GetPtr () {
		return LPHandles.Of (this, ref ptr);
	}

	public int[] GetParticlesInShape (System.IntPtr shape, Transform transform) {
		LPFixture f = LPHandles.Get<LPFixture> (shape);
		List<int> found = f == null ? new List<int> () : InShape (f.Place (transform));
		return found.ToArray ();
	}

	public List<LPSystemFixPartContact> GetBodyContacts () {
		if (bodyContacts == null) FindContacts (LPBody.Shapes ());
		return new List<LPSystemFixPartContact> (bodyContacts);
	}

	public List<LPSystemPartPartContact> GetParticleContacts () {
		if (partContacts == null) FindContacts (LPBody.Shapes ());
		return new List<LPSystemPartPartContact> (partContacts);
	}

	// Only the velocity, the one detail its callers ask for.
	public LPParticle[] GetSelectedPartDetails (int[] indices, bool position, bool colour, bool age, bool weight, bool velocity, bool userdata) {
		LPParticle[] result = new LPParticle[Count (indices)];
		for (int i = 0; i < result.Length; i++) {
			Part p = At (indices[i + 1]);
			if (p != null && velocity) result[i].Velocity = p.Vel;
		}
		return result;
	}

	// Groups wait here from their Awake until the manager's first system exists.
	internal static void Sync () {
		if (pending.Count == 0) return;
		pending.RemoveAll (g => g == null);
		LPManager m = pending.Count == 0 ? null : FindObjectOfType<LPManager> ();
		if (m == null || m.ParticleSystems.Length == 0) return;
		List<LPParticleGroup> waiting = new List<LPParticleGroup> (pending);
		pending.Clear ();
		foreach (LPParticleGroup g in waiting) m.ParticleSystems[0].Fill (g);
	}

	// Row by row from the bottom left, one diameter apart, centred on the group's transform.
	void Fill (LPParticleGroup g) {
		float d = ParticleRadius * 2;
		int columns = Mathf.Max (1, (int)Mathf.Floor (g.Size.x / d + 0.5f)), rows = Mathf.Max (1, (int)Mathf.Floor (g.Size.y / d + 0.5f));
		g.sys = this;
		groups.Add (g);
		for (int y = 0; y < rows; y++)
			for (int x = 0; x < columns; x++)
				parts.Add (new Part { Group = g, Pos = g.transform.position + g.transform.rotation * new Vector3 ((x - (columns - 1) / 2f) * d, (y - (rows - 1) / 2f) * d) });
		snapshot = null;
		bodyContacts = null;
		partContacts = null;
	}

	internal static int Count (int[] indices) {
		return indices == null || indices.Length == 0 ? 0 : Mathf.Max (0, Mathf.Min (indices[0], indices.Length - 1));
	}

	internal Part At (int index) {
		return index >= 0 && index < Parts.Count ? parts[index] : null;
	}

	internal List<Part> Select (int[] indices) {
		List<Part> selected = new List<Part> ();
		for (int i = 1; i <= Count (indices); i++) if (At (indices[i]) != null) selected.Add (parts[indices[i]]);
		snapshot = null;
		return selected;
	}

	internal List<int> InShape (LPShape shape) {
		List<int> found = new List<int> ();
		for (int i = 0; i < Parts.Count; i++) if (shape.Contains (parts[i].Pos)) found.Add (i);
		return found;
	}

	internal void Step (Vector2 gravity, float dt, List<LPShape> shapes) {
		foreach (Part p in Parts) {
			p.Vel += (gravity + p.Force) * dt;
			p.Force = Vector2.zero;
			Vector2 next = p.Pos + p.Vel * dt;
			// Only static bodies stop a particle here, and particles never push each other; in
			// LiquidFun particles collide with fixtures of every body type and with one another.
			if (shapes.Exists (s => s.Static && s.Contains (next))) p.Vel = Vector2.zero;
			else p.Pos = next;
		}
		parts.RemoveAll (p => p.Dead);
		for (int i = groups.Count - 1; i >= 0; i--) {
			LPParticleGroup g = groups[i];
			Vector2 sum = Vector2.zero;
			int n = 0;
			foreach (Part p in parts) if (p.Group == g) { sum += p.Pos; n++; }
			if (n > 0 && g != null) {
				g.transform.position = new Vector3 (sum.x / n, sum.y / n, g.transform.position.z);
			} else {
				g.sys = null;
				groups.RemoveAt (i);
			}
		}
		FindContacts (shapes);
	}

	// Particles are hashed into cells one diameter wide, so each is compared with its 3x3 neighbourhood only.
	void FindContacts (List<LPShape> shapes) {
		float d = ParticleRadius * 2;
		Dictionary<long, List<int>> grid = new Dictionary<long, List<int>> ();
		bodyContacts = new List<LPSystemFixPartContact> ();
		partContacts = new List<LPSystemPartPartContact> ();
		for (int i = 0; i < Parts.Count; i++) {
			Part p = parts[i];
			int cx = (int)Mathf.Floor (p.Pos.x / d), cy = (int)Mathf.Floor (p.Pos.y / d);
			for (int x = cx - 1; x <= cx + 1; x++)
				for (int y = cy - 1; y <= cy + 1; y++) {
					List<int> cell;
					if (!grid.TryGetValue (((long)x << 32) ^ (uint)y, out cell)) continue;
					foreach (int j in cell) {
						Vector2 v = parts[j].Pos - p.Pos;
						// A new group's neighbours, one diameter apart give or take rounding, are not closer.
						if (v.sqrMagnitude >= d * d * 0.9999f) continue;
						partContacts.Add (new LPSystemPartPartContact { ParticleAIndex = j, ParticleBIndex = i });
					}
				}
			long key = ((long)cx << 32) ^ (uint)cy;
			if (!grid.ContainsKey (key)) grid[key] = new List<int> ();
			grid[key].Add (i);
			foreach (LPShape s in shapes)
				if (s.Contains (p.Pos)) bodyContacts.Add (new LPSystemFixPartContact { BodyIndex = s.Body, ParticleIndex = i });
		}
		snapshot = null;
	}
}
