// The scenes and prefabs, built in code from the project's components the plainest way that lets
// their scripts run, with the UI buttons wired to the methods a scene would call.
using System;
using StubHost;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes {
	public static readonly string[] Levels = { "Level1", "Level2", "Level3", "Level4" };

	/// <summary>
	/// Registers each scene under its name together with the method that builds it, then the
	/// prefabs; RegisterBlobEbirdPrefabs fills the bonus field that the BlobEbird scene reads.
	/// </summary>
	public static void Register () {
		Host.RegisterScene("SplashScreen", SplashScreen);
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("BlobEbird", BlobEbird);
		Host.RegisterResource("MenuPrefabs/LevelSelectButton", Host.Asset(LevelSelectButton));
		RegisterBlobEbirdPrefabs();
	}

	static GameObject Make (string name, Transform parent, params Type[] components) {
		GameObject g = new GameObject(name, components);
		// SetParent with false keeps the local position, so a new child starts at its parent's
		// origin rather than at its old world position.
		if (parent != null) g.transform.SetParent(parent, false);
		return g;
	}

	/// <summary>
	/// Every UI object gets a RectTransform, and later code relies on that when it casts transforms
	/// to RectTransform, as for the Logo and the Replay button.
	/// </summary>
	static GameObject UI (string name, Transform parent, params Type[] components) {
		GameObject g = Make(name, parent, components);
		g.AddComponent<RectTransform>();
		return g;
	}

	static UnityEngine.UI.Button Button (string name, Transform parent, UnityAction onClick) {
		UnityEngine.UI.Button b = UI(name, parent, typeof(Image)).AddComponent<UnityEngine.UI.Button>();
		// A null onClick leaves the button with no listener, as for the level prefab and for the
		// toggles, which add theirs afterwards.
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	static Text Label (string name, Transform parent, string text) {
		Text t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// A bare sprite that carries only its name, which is what Program.Show prints.
	/// </summary>
	static Sprite Sprite (string name) { return new Sprite { name = name }; }

	static void Camera () {
		GameObject cam = Make("Main Camera", null, typeof(UnityEngine.Camera));
		// The MainCamera tag is what Camera.main looks for, and Show measures each object's offset
		// from this camera.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
	}

	// A window hidden at Start by zero scale, with its BackPanel and the buttons on it.
	static T Window<T> (string name, Transform parent) where T : Component {
		GameObject w = UI(name, parent, typeof(Image));
		UI("BackPanel", w.transform, typeof(Image));
		// The component is added after BackPanel exists, and callers find the panel by that name
		// to put their buttons on it.
		return w.AddComponent<T>();
	}

	static void QuitWindow (Transform parent) {
		QuitController quit = Window<QuitController>("QuitWindow", parent);
		Button("Quit", quit.transform.Find("BackPanel"), quit.DoQuit);
		Button("Stay", quit.transform.Find("BackPanel"), quit.DisableWhenComplete);
	}

	static void SplashScreen () {
		Camera();
		SplashScreenController splash = UI("SplashScreen", null).AddComponent<SplashScreenController>();
		Label("Title", splash.transform, "Blob");
		Button("Play", splash.transform, splash.Play);
		Button("Back", splash.transform, splash.Back);
		QuitWindow(splash.transform);
	}

	static SetupFillStars Stars (Transform parent) {
		SetupFillStars stars = UI("Stars", parent).AddComponent<SetupFillStars>();
		stars.FullStar = Sprite("FullStar");
		stars.EmptyStar = Sprite("EmptyStar");
		// One Image for each possible star: i = 0 is named Star1, and the last is Star followed by
		// MaxStars.
		for (int i = 0; i < LevelInfo.MaxStars; i++) UI("Star" + (i + 1), stars.transform, typeof(Image));
		return stars;
	}

	static GameObject LevelSelectButton () {
		GameObject b = Button("LevelSelectButton", null, null).gameObject;
		b.AddComponent<SetupLevelButton>();
		Label("Number", b.transform, "");
		Stars(b.transform);
		return b;
	}

	static void MainMenu () {
		Camera();
		MainMenuController menu = UI("MainMenu", null).AddComponent<MainMenuController>();
		// The menu object also holds the vertical grid, the scroll rect and LevelSelection, while
		// LevelsRow under it holds the horizontal grid; the chained assignments below give
		// LevelSelection and MainMenuController the same two grids.
		GameObject levels = menu.gameObject;
		levels.AddComponent<GridLayoutGroup>();
		levels.AddComponent<ScrollRect>();
		GameObject row = UI("LevelsRow", menu.transform, typeof(GridLayoutGroup), typeof(ContentSizeFitter));
		LevelSelection selection = levels.AddComponent<LevelSelection>();
		selection.levels = Levels;
		selection.verticalLayout = menu.verticalGroup = levels.GetComponent<GridLayoutGroup>();
		selection.horizontalLayout = menu.horizontalGroup = row.GetComponent<GridLayoutGroup>();
		menu.scroll = levels.GetComponent<ScrollRect>();
		Button("Quit", menu.transform, menu.Quit);
		QuitWindow(menu.transform);

		Transform windows = UI("Windows", null).transform;
		menu.windowsContainer = (RectTransform)windows;
		LiveWindowController lives = UI("Lives", windows).AddComponent<LiveWindowController>();
		Label("GooLeft", lives.transform, "");

		GameObject blocking = UI("BlockingCanvas", windows, typeof(Image));
		// Half-transparent black; alpha 0.5 passes Show's alpha test, so the blocking image is
		// listed while it is active and in view.
		blocking.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		blocking.AddComponent<BlockingCanvas>();
		LoadLevel load = blocking.AddComponent<LoadLevel>();
		load.loadingImage = UI("Loading", windows);
		load.loadingBar = UI("LoadingBar", load.loadingImage.transform).AddComponent<Slider>();
		load.loadingImage.SetActive(false);
		load.noRemainingGoo = Window<NoRemainingGooController>("NoGooWindow", windows);
		Label("NoGoo", load.noRemainingGoo.transform.Find("BackPanel"), "No goo left");
		Button("Ok", load.noRemainingGoo.transform.Find("BackPanel"), load.noRemainingGoo.DisableWhenComplete);

		GameObject info = UI("LevelInfoWindow", windows);
		// The info window starts 2000 units above its parent's origin; its Close button calls
		// MoveOut on the window's own MoveMenuWindowIn.
		info.transform.localPosition = new Vector3(0, 2000, 0);
		info.AddComponent<SetupLevelInfoWindow>();
		MoveMenuWindowIn move = info.AddComponent<MoveMenuWindowIn>();
		Stars(info.transform);
		Button("PlayLevel", info.transform, () => load.DoLoadLevel("BlobEbird"));
		Button("Close", info.transform, move.MoveOut);

		QuickOptionsMenu options = UI("QuickOptions", windows).AddComponent<QuickOptionsMenu>();
		// Keys (0, 0), (0.7, 1.1) and (1, 1): the value overshoots to 1.1 at 70% of the way and
		// settles at 1.
		options.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1.1f), new Keyframe(1, 1));
		options.triggerButton = Button("Options", windows, options.ToggleScale).gameObject;
		// One button per Toggles value, named after it; the listener is added after the
		// ToggleButton, so each button calls its own Toggle.
		foreach (ToggleButton.Toggles toggle in Enum.GetValues(typeof(ToggleButton.Toggles))) {
			UnityEngine.UI.Button b = Button(toggle.ToString(), options.transform, null);
			ToggleButton t = b.gameObject.AddComponent<ToggleButton>();
			t.toToggle = toggle;
			b.onClick.AddListener(t.Toggle);
		}
	}
}
