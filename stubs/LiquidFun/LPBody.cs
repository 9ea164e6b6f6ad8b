// Stand-in for the LiquidFun Unity plug-in: a body; its fixtures are the LPFixtures on its object and children.
using UnityEngine;
using System.Collections.Generic;

public enum LPBodyTypes { Static, Kinematic, Dynamic }

// The body's pose is its transform's: moving one moves the other.
public class LPBody : MonoBehaviour {
	public LPBodyTypes BodyType = LPBodyTypes.Static;
	[System.NonSerialized] public int myIndex;
	[System.NonSerialized] internal bool inWorld;
	[System.NonSerialized] System.IntPtr ptr;
	static int count;

	void Awake () {
		Initialise (null);
	}

	public void Initialise (LPManager manager) {
		if (myIndex == 0) myIndex = ++count;
		inWorld = true;
	}

	public System.IntPtr GetPtr () {
		return LPHandles.Of (this, ref ptr);
	}

	public void Delete () {
		inWorld = false;
		Destroy (gameObject);
	}

	public void DeleteWithoutRemovingGameObject () {
		inWorld = false;
	}

	// The world's bodies are the active ones that are in it; a fixture with mask 0 is left out.
	internal static List<LPShape> Shapes () {
		List<LPShape> shapes = new List<LPShape> ();
		foreach (LPBody b in FindObjectsOfType<LPBody> ()) {
			if (!b.inWorld) continue;
			foreach (LPFixture f in b.GetComponentsInChildren<LPFixture> ()) {
				if (f.touchesNothing || f.Body != b) continue;
				LPShape s = f.Place (f.transform);
				s.Body = b.myIndex;
				s.Static = b.BodyType == LPBodyTypes.Static;
				shapes.Add (s);
			}
		}
		return shapes;
	}
}
