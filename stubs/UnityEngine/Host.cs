// The host's side of the Unity stand-in, apart from Unity's own API: what the example and the tests use
// to do Unity's and the phone's part (register scenes and resources, set the device, run frames).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StubHost {
	public static class Host {
		public static void Reset (string persistentDataPath) {
			foreach (GameObject g in Engine.objects.ToList()) Engine.DestroyNow(g);
			Engine.scenes.Clear();
			Engine.resources.Clear();
			Engine.destroys.Clear();
			Engine.coroutines.Clear();
			Engine.loads.Clear();
			Engine.errors.Clear();
			Engine.loadedLevel = Engine.pendingLevel = -1;
			Engine.fixedTime = 0;
			Engine.quitting = false;
			Input.keys.Clear();
			Input.touch = null;
			Input.acceleration = Vector3.zero;
			Input.deviceOrientation = DeviceOrientation.Portrait;
			Time.time = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			UnityEngine.Random.rng = new System.Random(1);
			SetScreen(720, 1280);
			Application.persistentDataPath = persistentDataPath;
		}

		public static void RegisterScene (string name, Action build) { Engine.scenes.Add(Tuple.Create(name, build)); }

		// Objects made inside build are assets: no messages, and no Find sees them until instantiated.
		public static T Asset<T> (Func<T> build) {
			Engine.assetBuild++;
			try { return build(); } finally { Engine.assetBuild--; }
		}

		public static void RegisterResource (string path, UnityEngine.Object asset) { Engine.resources[path] = asset; }

		public static void LoadFirstScene () { Application.LoadLevel(0); }

		public static void RunFrames (int count, float deltaTime = 1f / 60f) {
			for (int i = 0; i < count && !Engine.quitting; i++) Engine.Step(deltaTime);
		}

		public static void SetKey (KeyCode key, bool down) {
			if (!down) Input.keys.Remove(key);
			else if (!Input.keys.ContainsKey(key)) Input.keys[key] = Engine.frame + 1;
		}

		public static void Touch (float x, float y) {
			if (!Input.touch.HasValue) Input.touchFrame = Engine.frame + 1;
			Input.touch = new Vector2(x, y);
		}

		public static void Release () { Input.touch = null; }

		public static void Tilt (Vector3 acceleration) { Input.acceleration = acceleration; }

		public static void Orient (DeviceOrientation orientation) { Input.deviceOrientation = orientation; }

		public static void SetScreen (int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		// The editor's part: OnDrawGizmos to every behaviour of the scene.
		public static void DrawGizmos () {
			foreach (GameObject g in SceneObjects)
				foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) Engine.Send(m, "OnDrawGizmos");
		}

		// A mouse press at a screen point: OnMouseDown to the object whose collider is under it.
		public static void MouseDown (float x, float y) {
			Collider2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(new Vector3(x, y)), Vector2.zero).collider;
			if (hit != null) hit.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}

		public static bool Quitting { get { return Engine.quitting; } }

		// Exceptions that scripts threw during messages and coroutines (Unity logs them and goes on).
		public static IList<Exception> Errors { get { return Engine.errors; } }

		public static IEnumerable<GameObject> SceneObjects { get { return Engine.objects.Where(g => !g.destroyed).ToList(); } }
	}
}
