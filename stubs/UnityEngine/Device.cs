// Stand-in for Unity's device and application services: Input, Screen, Time, Application, Resources, Debug, Camera, Physics2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None, Space, Escape }
	public enum TouchPhase { Began, Stationary }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum CameraClearFlags { Skybox = 1, Depth = 3 }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
		internal static Vector2? touch;
		internal static int touchFrame;
		public static Vector3 acceleration { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; }
		public static bool GetKey (KeyCode key) { return keys.ContainsKey(key); }
		public static bool GetKeyDown (KeyCode key) { return keys.ContainsKey(key) && keys[key] == Engine.frame; }
		/// <summary>
		/// There is at most one touch, unlike Unity, which reports every finger on the screen.
		/// </summary>
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		public static Touch[] touches {
			get {
				if (!touch.HasValue) return new Touch[0];
				// A held touch reads Stationary even after it moves, and a lifted one simply
				// vanishes, whereas Unity reports Moved and Ended phases.
				return new[] { new Touch { position = touch.Value, phase = touchFrame == Engine.frame ? TouchPhase.Began : TouchPhase.Stationary } };
			}
		}
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; }
		public static float fixedDeltaTime { get; set; }
	}

	public class AsyncOperation : YieldInstruction {
		internal int level;
		internal bool additive;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static string persistentDataPath { get; internal set; }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevel < 0 ? "" : Engine.scenes[Engine.loadedLevel].Item1; } }
		public static int levelCount { get { return Engine.scenes.Count; } }
		public static void Quit () { Engine.quitting = true; }
		public static void LoadLevel (string name) { LoadLevel(Engine.SceneIndex(name)); }
		public static void LoadLevel (int index) {
			if (Engine.inFrame) Engine.pendingLevel = index;
			else Engine.LoadScene(index, false);
		}
		public static AsyncOperation LoadLevelAdditiveAsync (int index) {
			AsyncOperation op = new AsyncOperation { level = index, additive = true };
			Engine.loads.Add(op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync (string name) {
			AsyncOperation op = new AsyncOperation { level = Engine.SceneIndex(name) };
			Engine.loads.Add(op);
			return op;
		}
	}

	public static class Resources {
		public static Object Load (string path) { return Load(path, typeof(Object)); }
		public static Object Load (string path, Type type) {
			Object found;
			return Engine.resources.TryGetValue(path, out found) && type.IsInstanceOfType(found) ? found : null;
		}
		public static T Load<T> (string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		float? fixedAspect;
		public float aspect {
			get { return fixedAspect ?? Screen.width * rect.width / (Screen.height * rect.height); }
			set { fixedAspect = value; }
		}
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		// Orthographic, looking down +z without rotation.
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public Vector2 offset;
		internal bool Contains (Vector2 p) {
			Vector3 s = transform.lossyScale;
			Vector2 c = transform.TransformPoint(offset);
			// The box is axis-aligned: the extents ignore the transform's rotation, while a Unity
			// BoxCollider2D turns with its transform.
			return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// A zero-length ray: finds the box collider holding the origin.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			// Only box colliders are tested, unlike Unity, where a raycast can hit any kind of 2D
			// collider.
			return new RaycastHit2D { collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(b => b.enabled && b.Contains(origin)) };
		}
	}
}
