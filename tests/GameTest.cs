// Shared set-up: each test gets a fresh engine, its own save folder and the example's scenes.
using System;
using System.IO;
using StubHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {
	protected readonly string data = Path.Combine(Path.GetTempPath(), "blob-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest () {
		Directory.CreateDirectory(data);
		Host.Reset(data);
		SaveLoad.SaveFile = null;
		GameManager.Paused = true;
		Scenes.Register();
	}

	// A script that threw during the test fails it, as it would show in Unity's console.
	public void Dispose () {
		Directory.Delete(data, true);
		Assert.Empty(Host.Errors);
	}

	static int scenes;

	// Builds a scene of the test's own and loads it, so Awake runs after the build has set the fields.
	protected static void Scene (Action build) {
		string name = "Test" + ++scenes;
		Host.RegisterScene(name, build);
		Load(name);
	}

	protected static void Load (string scene) { Application.LoadLevel(scene); }
	protected static void Frames (int count) { Host.RunFrames(count); }
	protected static T Find<T> () where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static GameObject Obj (string name) { return GameObject.Find(name); }
	protected static void Click (string name, int n = 1) { Program.Click(name, n); }
}
