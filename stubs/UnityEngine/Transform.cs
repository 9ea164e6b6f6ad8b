// Stand-in for Unity's Transform and RectTransform: a parent/child hierarchy with local and world poses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		Vector3 pos;
		Quaternion rot = Quaternion.identity;
		Vector3 scale = Vector3.one;
		[NonSerialized] Transform par;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return pos; } set { pos = value; } }
		public Quaternion localRotation { get { return rot; } set { rot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 position {
			get { return par == null ? pos : par.TransformPoint(pos); }
			set { pos = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return par == null ? rot : par.rotation * rot; }
			set { rot = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 lossyScale { get { return par == null ? scale : Vector3.Scale(par.lossyScale, scale); } }
		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }
		public Transform FindChild (string name) { return Find(name); }
		/// <summary>
		/// Searches direct children for an exact name only; Unity's Find also follows a
		/// slash-separated path down the hierarchy.
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault(c => c.name == name); }

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 w = pos + rot * Vector3.Scale(scale, p);
			return par == null ? w : par.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint (Vector3 w) {
			Vector3 l = Quaternion.Inverse(rot) * ((par == null ? w : par.InverseTransformPoint(w)) - pos);
			return new Vector3(Div(l.x, scale.x), Div(l.y, scale.y), Div(l.z, scale.z));
		}
		static float Div (float a, float b) { return b == 0 ? a : a / b; }

		public void Rotate (Vector3 eulers) { rot = rot * Quaternion.Euler(eulers); }
		// The legacy overload: turns about a world axis through this object's position, angle in radians.
		public void RotateAround (Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }

		public Transform parent { get { return par; } set { SetParent(value); } }
		public void SetParent (Transform p) { SetParent(p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 wp = position, ls = lossyScale;
			Quaternion wr = rotation;
			List<GameObject> tree = Engine.Tree(go).ToList();
			List<bool> before = tree.Select(g => g.live).ToList();
			Reparent(p);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				Vector3 pl = p == null ? Vector3.one : p.lossyScale;
				scale = new Vector3(Div(ls.x, pl.x), Div(ls.y, pl.y), Div(ls.z, pl.z));
			}
			for (int i = 0; i < tree.Count; i++) Engine.ActiveChanged(tree[i], before[i]);
		}

		internal void Reparent (Transform p) {
			if (par != null) par.children.Remove(this);
			par = p;
			if (p != null) p.children.Add(this);
		}

		internal void Adopt (Transform old) {
			pos = old.pos; rot = old.rot; scale = old.scale;
			par = old.par;
			if (par != null) par.children[par.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform c in children) c.par = this;
		}
	}

	public class RectTransform : Transform {
		Vector2 size = new Vector2(100, 100);
		public Vector2 offsetMin, offsetMax;
		/// <summary>
		/// Always centred, with sizeDelta as its size, unlike Unity, where rect depends on the
		/// pivot and sizeDelta equals the size only when the anchors meet.
		/// </summary>
		public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
		public Vector2 sizeDelta {
			get { return size; }
			set {
				if (size == value) return;
				size = value;
				if (go.live)
					foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
						if (m.awoken) Engine.Send(m, "OnRectTransformDimensionsChange");
			}
		}
	}
}
