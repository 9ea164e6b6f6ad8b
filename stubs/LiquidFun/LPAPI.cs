// Stand-in for the LiquidFun Unity plug-in: the LPAPI calls the scripts make, on the objects behind the handles.
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IntPtr = System.IntPtr;

// A handle is an int id for an object; ids of destroyed objects are dropped as the table grows.
internal static class LPHandles {
	static Dictionary<int, Object> table = new Dictionary<int, Object> ();
	static int last, limit = 256;

	/// <summary>
	/// Handles here are ids counted up from 1 in a table, where the plug-in returns native
	/// pointers; the id is cached in the caller's field, so one object keeps one handle.
	/// </summary>
	internal static IntPtr Of (Object o, ref IntPtr ptr) {
		if (ptr != IntPtr.Zero) return ptr;
		if (table.Count >= limit) {
			foreach (int id in new List<int> (table.Keys)) if (table[id] == null) table.Remove (id);
			limit = Mathf.Max (256, table.Count * 2);
		}
		table[++last] = o;
		return ptr = new IntPtr (last);
	}

	internal static T Get<T> (IntPtr ptr) where T : Object {
		Object o;
		return table.TryGetValue (ptr.ToInt32 (), out o) && o != null ? o as T : null;
	}

	// Results live in one unmanaged buffer per call site, freed at the next call.
	internal static IntPtr Write (ref IntPtr buffer, float[] values) {
		Marshal.FreeHGlobal (buffer);
		buffer = Marshal.AllocHGlobal (4 * values.Length + 4);
		Marshal.Copy (values, 0, buffer, values.Length);
		return buffer;
	}

	internal static IntPtr Write (ref IntPtr buffer, int[] values) {
		Marshal.FreeHGlobal (buffer);
		buffer = Marshal.AllocHGlobal (4 * values.Length + 4);
		Marshal.Copy (values, 0, buffer, values.Length);
		return buffer;
	}
}

public static class LPAPIWorld {
	public static void SetWorldGravity (IntPtr world, float x, float y) {
		LPManager m = LPHandles.Get<LPManager> (world);
		if (m != null) m.Gravity = new Vector2 (x, y);
	}
}

public static class LPAPIBody {
	public static void SetBodyPosition (IntPtr body, float x, float y) {
		LPBody b = LPHandles.Get<LPBody> (body);
		if (b != null) b.transform.position = new Vector3 (x, y, b.transform.position.z);
	}
}

public static class LPAPIJoint {
	public static void SetRevoluteJointMotorSpeed (IntPtr joint, float speed) {
		LPJointRevolute j = LPHandles.Get<LPJointRevolute> (joint);
		if (j != null) j.MotorSpeed = speed;
	}

	public static void SetPrismaticJointMotorSpeed (IntPtr joint, float speed) {
		LPJointPrismatic j = LPHandles.Get<LPJointPrismatic> (joint);
		if (j != null) j.MotorSpeed = speed;
	}
}

public static class LPAPIParticleSystems {
	public static int GetNumberOfParticles (IntPtr partSys) {
		LPParticleSystem s = LPHandles.Get<LPParticleSystem> (partSys);
		return s == null ? 0 : s.Parts.Count;
	}

	public static int GetParticleGroupCount (IntPtr partSys) {
		LPParticleSystem s = LPHandles.Get<LPParticleSystem> (partSys);
		return s == null ? 0 : s.Groups.Length;
	}
}

public static class LPAPIParticles {
	static IntPtr details;

	public static void SetSelectedParticleUserData (IntPtr partSys, int[] indices, int userData) {
		foreach (LPParticleSystem.Part p in Select (partSys, indices)) p.UserData = userData;
	}

	public static void ApplyForceToSelectedParticles (IntPtr partSys, int[] indices, float x, float y) {
		foreach (LPParticleSystem.Part p in Select (partSys, indices)) p.Force += new Vector2 (x, y);
	}

	// Marked now, gone at the next step.
	public static void DestroySelectedParticles (IntPtr partSys, int[] indices) {
		foreach (LPParticleSystem.Part p in Select (partSys, indices)) p.Dead = true;
	}

	/// <summary>
	/// Only the count and then the positions are written: the colour, age, weight, velocity and
	/// userData flags are ignored, whereas the plug-in also writes each detail it is asked for.
	/// </summary>
	public static IntPtr GetSelectedParticlesDetails (IntPtr partSys, int[] indices, bool position, bool colour, bool age, bool weight, bool velocity, bool userData) {
		List<LPParticleSystem.Part> selected = Select (partSys, indices);
		List<float> values = new List<float> { selected.Count };
		foreach (LPParticleSystem.Part p in selected) if (position) values.AddRange (new[] { p.Pos.x, p.Pos.y });
		return LPHandles.Write (ref details, values.ToArray ());
	}

	static List<LPParticleSystem.Part> Select (IntPtr partSys, int[] indices) {
		LPParticleSystem s = LPHandles.Get<LPParticleSystem> (partSys);
		return s == null ? new List<LPParticleSystem.Part> () : s.Select (indices);
	}
}

public static class LPAPIParticleGroups {
	static IntPtr inGroup;

	// The force is shared among the group's particles.
	public static void ApplyForceToParticleGroup (IntPtr group, float x, float y) {
		LPParticleGroup g = LPHandles.Get<LPParticleGroup> (group);
		if (g == null) return;
		List<LPParticleSystem.Part> live = g.Live ();
		foreach (LPParticleSystem.Part p in live) p.Force += new Vector2 (x, y) / live.Count;
	}

	// B's particles join A, and B is gone.
	public static void JoinParticleGroups (IntPtr partSys, IntPtr groupA, IntPtr groupB) {
		LPParticleGroup a = LPHandles.Get<LPParticleGroup> (groupA), b = LPHandles.Get<LPParticleGroup> (groupB);
		if (a == null || b == null || a == b || b.sys == null || a.sys != b.sys) return;
		foreach (LPParticleSystem.Part p in b.sys.Parts) if (p.Group == b) p.Group = a;
		b.sys.groups.Remove (b);
		b.sys = null;
	}

	public static IntPtr AreParticlesInGroup (IntPtr group, int[] indices) {
		LPParticleGroup g = LPHandles.Get<LPParticleGroup> (group);
		int[] inside = new int[LPParticleSystem.Count (indices)];
		for (int i = 0; i < inside.Length; i++) {
			LPParticleSystem.Part p = g == null || g.sys == null ? null : g.sys.At (indices[i + 1]);
			inside[i] = p != null && p.Group == g ? 1 : 0;
		}
		return LPHandles.Write (ref inGroup, inside);
	}
}
