// Stand-in for the LiquidFun Unity plug-in: fixtures, their shapes placed by a transform.
using UnityEngine;
using System.Collections.Generic;

public abstract class LPFixture : MonoBehaviour {
	internal bool touchesNothing;
	[System.NonSerialized] System.IntPtr shape;

	public System.IntPtr GetShape () {
		return LPHandles.Of (this, ref shape);
	}

	public bool isFixtureStatic () {
		LPBody b = Body;
		return b != null && b.BodyType == LPBodyTypes.Static;
	}

	/// <summary>
	/// groupIndex and categoryBits are ignored, and the mask only decides all or nothing: 0 drops
	/// the fixture from the world's shapes and any other value keeps it, unlike LiquidFun, which
	/// filters by category and group.
	/// </summary>
	public void SetFixtureFilterData (int groupIndex, int categoryBits, int maskBits) {
		touchesNothing = maskBits == 0;
	}

	// A fixture belongs to the nearest body on its object or above it.
	internal LPBody Body {
		get {
			for (Transform t = transform; t != null; t = t.parent) {
				LPBody b = t.GetComponent<LPBody> ();
				if (b != null) return b;
			}
			return null;
		}
	}

	internal abstract LPShape Place (Transform t);
}

public class LPFixtureBox : LPFixture {
	public Vector2 Size = Vector2.one;
	public Vector2 Offset;

	public List<Vector3> GetPoints () {
		float x = Size.x / 2, y = Size.y / 2;
		return new List<Vector3> { Offset + new Vector2 (-x, -y), Offset + new Vector2 (x, -y), Offset + new Vector2 (x, y), Offset + new Vector2 (-x, y) };
	}

	internal override LPShape Place (Transform t) {
		return new LPShape (GetPoints (), t);
	}
}

public class LPFixturePoly : LPFixture {
	Vector3[] points = { new Vector3 (-0.5f, -0.5f), new Vector3 (0.5f, -0.5f), new Vector3 (0.5f, 0.5f), new Vector3 (-0.5f, 0.5f) };

	public void DefinePoints (Vector3[] points) {
		this.points = (Vector3[])points.Clone ();
	}

	public List<Vector3> GetPoints () {
		return new List<Vector3> (points);
	}

	internal override LPShape Place (Transform t) {
		return new LPShape (GetPoints (), t);
	}
}

public class LPFixtureCircle : LPFixture {
	public float Radius = 0.5f;
	public Vector2 Offset;

	internal override LPShape Place (Transform t) {
		Vector3 s = t.lossyScale;
		return new LPShape (t.TransformPoint (Offset), Radius * Mathf.Max (Mathf.Abs (s.x), Mathf.Abs (s.y)));
	}
}

// A polygon or circle in world space.
internal class LPShape {
	internal int Body;
	internal bool Static;
	Vector2[] poly;
	Vector2 centre, min, max;
	float radius;

	internal LPShape (List<Vector3> local, Transform t) {
		poly = new Vector2[local.Count];
		min = new Vector2 (float.MaxValue, float.MaxValue);
		max = -min;
		for (int i = 0; i < poly.Length; i++) {
			Vector2 p = poly[i] = t.TransformPoint (local[i]);
			min = new Vector2 (Mathf.Min (min.x, p.x), Mathf.Min (min.y, p.y));
			max = new Vector2 (Mathf.Max (max.x, p.x), Mathf.Max (max.y, p.y));
		}
	}

	internal LPShape (Vector2 centre, float radius) {
		this.centre = centre;
		this.radius = radius;
		min = centre - new Vector2 (radius, radius);
		max = centre + new Vector2 (radius, radius);
	}

	internal bool Contains (Vector2 p) {
		if (p.x < min.x || p.y < min.y || p.x > max.x || p.y > max.y) return false;
		if (poly == null) return (p - centre).sqrMagnitude < radius * radius;
		bool inside = false;
		for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < poly[i].x + (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y))
				inside = !inside;
		return inside;
	}
}
