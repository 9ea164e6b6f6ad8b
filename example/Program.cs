// The start: does Unity's and the phone's part. Registers the scenes, loads the splash screen and
// reads commands, one a line, from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StubHost;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main (string[] args) {
		// Game data goes in GAME_DATA_DIR, or in .blobgame under the user's home folder when that
		// variable is unset or empty; the folder is created before Host.Reset gets it.
		string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".blobgame");
		Directory.CreateDirectory(data);
		Host.Reset(data);
		Scenes.Register();
		Host.LoadFirstScene();
		string line;
		// Stops at the end of input or once the game has quit; blank lines and lines whose first
		// word starts with # are skipped.
		while (!Host.Quitting && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			try {
				Run(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("? " + line + " (" + e.Message + ")");
			}
		}
		if (Host.Quitting) Console.WriteLine("The game quit.");
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same under any locale.
	/// </summary>
	static float F (string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	static void Run (string[] w) {
		switch (w[0]) {
		case "frames": Host.RunFrames(int.Parse(w[1])); break;
		// The key name must be a KeyCode member; any third word other than "down" passes false.
		case "key": Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[2] == "down"); break;
		case "touch": Host.Touch(F(w[1]), F(w[2])); break;
		case "release": Host.Release(); break;
		case "orient": Host.Orient((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), w[1])); break;
		case "click": Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
		case "show": Console.Write(Show()); break;
		default: throw new ArgumentException("unknown command");
		}
	}

	// The n-th button named name among what Show lists, in its order.
	public static void Click (string name, int n = 1) {
		// n counts from 1, so with n = 2 the second matching button is taken; an n of 0, or one
		// beyond the number of matches, gives null and so an error.
		UnityEngine.UI.Button b = Shown().Select(t => t.Item1.GetComponent<UnityEngine.UI.Button>()).Where(o => o != null && o.name == name).ElementAtOrDefault(n - 1);
		if (b == null || !b.interactable) throw new ArgumentException("no button to press");
		b.onClick.Invoke();
	}

	// What the screen shows: active objects with a visible text, image or sprite, and the particles.
	public static string Show () {
		var s = new System.Text.StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (Tuple<GameObject, string> t in Shown()) s.AppendLine("  " + t.Item2);
		LPParticleSystem sys = UnityEngine.Object.FindObjectOfType<LPParticleSystem>();
		if (sys != null) s.AppendLine("  particles: " + sys.Particles.Length);
		return s.ToString();
	}

	static IEnumerable<Tuple<GameObject, string>> Shown () {
		Camera cam = Camera.main;
		// An object counts as shown when it is active, has nonzero x and y scale, and its position
		// lies within orthographicSize * aspect across and orthographicSize up or down of the
		// camera; with size 12, an object at y = 13 is skipped. Only the position is tested, not
		// the object's extent.
		foreach (GameObject g in Host.SceneObjects.Where(g => g.activeInHierarchy)) {
			Vector3 scale = g.transform.lossyScale, at = g.transform.position - cam.transform.position;
			if (scale.x == 0 || scale.y == 0 || Math.Abs(at.x) > cam.orthographicSize * cam.aspect || Math.Abs(at.y) > cam.orthographicSize) continue;
			// Only the direct parent's name is prefixed, as in LoseButtons/GameOver.
			string name = (g.transform.parent == null ? "" : g.transform.parent.name + "/") + g.name;
			Text text = g.GetComponent<Text>();
			TextMesh mesh = g.GetComponent<TextMesh>();
			Image image = g.GetComponent<Image>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			// Each object gives at most one line, and the first match wins: an enabled Text, then
			// a TextMesh, then an enabled Image with alpha above 0, then an enabled
			// SpriteRenderer; an object with none of these is left out.
			if (text != null && text.enabled) yield return Tuple.Create(g, name + ": \"" + text.text + "\"");
			else if (mesh != null) yield return Tuple.Create(g, name + ": \"" + mesh.text + "\"");
			else if (image != null && image.enabled && image.color.a > 0) yield return Tuple.Create(g, name + (image.sprite != null ? ": " + image.sprite.name : ""));
			else if (sprite != null && sprite.enabled) yield return Tuple.Create(g, name + (sprite.sprite != null ? ": " + sprite.sprite.name : ""));
		}
	}
}
