// Stand-in for Unity's player loop: messages, coroutines, Instantiate, Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static List<Exception> errors = new List<Exception>();
		internal static int assetBuild, building, frame, loadedLevel = -1, pendingLevel = -1;
		internal static bool inFrame, quitting;
		internal static double fixedTime;
		static List<GameObject> pending = new List<GameObject>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		internal static void Register (GameObject g) {
			objects.Add(g);
			if (building > 0) pending.Add(g);
		}

		internal static IEnumerable<GameObject> Tree (GameObject g) {
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				foreach (GameObject d in Tree(c.gameObject)) yield return d;
		}

		internal static void Send (Component c, string message) {
			var key = Tuple.Create(c.GetType(), message);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(message, Flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return;
			try {
				IEnumerator routine = m.Invoke(c, null) as IEnumerator;
				if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
			} catch (TargetInvocationException e) {
				Log(e.InnerException);
			}
		}

		internal static void Log (Exception e) {
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static void Wake (GameObject g) {
			if (!g.live) return;
			foreach (Component c in g.components.ToList()) {
				if (c.awoken || c.destroyed) continue;
				c.awoken = true;
				Send(c, "Awake");
				if (c is MonoBehaviour && ((Behaviour)c).enabled && g.live) Send(c, "OnEnable");
			}
		}

		internal static void ActiveChanged (GameObject g, bool before) {
			if (g.asset || g.live == before || building > 0) return;
			if (g.live) {
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToList()) Send(m, "OnEnable");
				Wake(g);
			} else {
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToList()) Send(m, "OnDisable");
				coroutines.RemoveAll(c => c.owner.go == g);
			}
		}

		internal static IEnumerable<Object> FindAll (Type type) {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList();
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();
		}

		static void Broadcast (string message) {
			foreach (MonoBehaviour m in Behaviours())
				if (m.started && m.enabled && !m.destroyed && m.go.live) Send(m, message);
		}

		internal static void Step (float dt) {
			frame++;
			inFrame = true;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour m in Behaviours())
					if (m.awoken && !m.started && m.enabled && !m.destroyed && m.go.live) {
						m.started = any = true;
						Send(m, "Start");
					}
			}
			float frameDelta = Time.deltaTime;
			fixedTime += frameDelta;
			Time.deltaTime = Time.fixedDeltaTime;
			// Nothing caps the fixed steps per frame, so one long frame runs every step it owes.
			// Unity stops catching up at Time.maximumDeltaTime.
			while (fixedTime >= Time.fixedDeltaTime - 1e-6) {
				fixedTime -= Time.fixedDeltaTime;
				// Time.time here already holds the whole frame's time. Unity gives FixedUpdate the
				// fixed-step clock, Time.fixedTime, instead.
				Broadcast("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && c.owner.go.live && Ready(c)) Advance(c);
			Broadcast("LateUpdate");
			foreach (var d in destroys.ToList())
				if (d.Item2 <= Time.time + 1e-5f) {
					destroys.Remove(d);
					DestroyNow(d.Item1);
				}
			foreach (AsyncOperation op in loads.ToList()) {
				if (op.progress < 0.9f) { op.progress += 0.3f; continue; }
				loads.Remove(op);
				LoadScene(op.level, op.additive);
				op.progress = 1;
				op.isDone = true;
			}
			inFrame = false;
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level, false);
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready (Coroutine c) {
			if (c.frame >= frame) return false;
			if (c.wait is float) return Time.time >= (float)c.wait - 1e-5f;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			// Any other yielded value resumes after the next Update. Unity resumes
			// WaitForFixedUpdate after the physics step and WaitForEndOfFrame after rendering.
			return true;
		}

		static void Advance (Coroutine c) {
			c.frame = frame;
			while (c.stack.Count > 0) {
				IEnumerator top = c.stack.Peek();
				bool more = false;
				try { more = top.MoveNext(); } catch (Exception e) { Log(e); c.stack.Clear(); }
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
				if (top.Current is IEnumerator) { c.stack.Push((IEnumerator)top.Current); continue; }
				WaitForSeconds w = top.Current as WaitForSeconds;
				c.wait = w != null ? (object)(Time.time + w.seconds) : top.Current;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void DestroyNow (Object o) {
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null && o is Transform) g = ((Transform)o).gameObject;
			if (g != null) {
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				bool live = g.live;
				foreach (Component c in g.components.ToList()) Kill(c, live);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
				g.destroyed = true;
			} else if (o is Component) {
				Kill((Component)o, ((Component)o).go.live);
			} else {
				o.destroyed = true;
			}
		}

		static void Kill (Component c, bool live) {
			if (c.destroyed) return;
			if (live && c.awoken && c is MonoBehaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
			coroutines.RemoveAll(x => x.owner == c);
		}

		internal static void LoadScene (int level, bool additive) {
			// An unknown scene, including a name that SceneIndex gives -1 for, throws here. Unity
			// logs an error and keeps the current scene.
			if (level < 0 || level >= scenes.Count) throw new ArgumentException("Scene " + level + " is not in the build");
			if (!additive) {
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.transform.root.gameObject.keep).ToList()) DestroyNow(g);
				destroys.RemoveAll(d => d.Item1.destroyed);
				loadedLevel = level;
			}
			building++;
			try { scenes[level].Item2(); } finally { building--; }
			List<GameObject> built = pending.ToList();
			pending.Clear();
			foreach (GameObject g in built) Wake(g);
		}

		internal static int SceneIndex (string name) { return scenes.FindIndex(s => s.Item1 == name); }

		internal static Object Clone (Object original, Tuple<Vector3, Quaternion> pose) {
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.Copy();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			GameObject root = CloneTree(src, null, map, made);
			foreach (var pair in map.ToList())
				for (Type t = pair.Key.GetType(); pair.Key is Component && t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			root.name = src.name + "(Clone)";
			root.transform.localPosition = pose != null ? pose.Item1 : src.transform.position;
			root.transform.localRotation = pose != null ? pose.Item2 : src.transform.rotation;
			if (building == 0) foreach (GameObject g in made) Wake(g);
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made) {
			GameObject g = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.active = src.activeSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = g.Attach(c.GetType());
			if (parent != null) g.transform.Reparent(parent);
			made.Add(g);
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, g.transform, map, made);
			return g;
		}

		// Like Unity's serialization: objects of the clone are re-pointed, arrays and serializable classes
		// (lists, events, settings) are copied, everything else is shared.
		static object Remap (object v, Dictionary<object, object> map) {
			object n;
			if (v == null || v is string || v is Delegate) return v;
			if (map.TryGetValue(v, out n)) return n;
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null) {
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			// An instance of a non-serializable class is shared by reference with the original.
			// Unity leaves such a field at its initial value in the clone.
			if (v is Object || t.IsValueType || !t.IsSerializable) return v;
			// A serializable object reached twice maps to one copy, so references that the
			// original shares stay shared in the clone. Unity's serializer gives each field its
			// own copy.
			object clone = map[v] = typeof(object).GetMethod("MemberwiseClone", Flags).Invoke(v, null);
			for (; t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly)) f.SetValue(clone, Remap(f.GetValue(v), map));
			return clone;
		}
	}
}
