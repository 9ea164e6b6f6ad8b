// The endless mode's scene and the prefabs its scripts load.
using System;
using System.Linq;
using StubHost;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Made once at registration and reused on every build of the BlobEbird scene, which hands this
	/// one object to ObstaclesController; RegisterBlobEbirdPrefabs must run before BlobEbird for it
	/// to be set.
	/// </summary>
	static GameObject bonus;
	/// <summary>
	/// Sprites named "0" to "9", so index i holds the sprite for digit i; every counter that Digits
	/// makes shares this one array.
	/// </summary>
	static Sprite[] digits = Enumerable.Range(0, 10).Select(i => Sprite(i.ToString())).ToArray();

	static void RegisterBlobEbirdPrefabs () {
		bonus = Host.Asset(() => Make("Bonus", null, typeof(SpriteRenderer), typeof(Bonus)));
		bonus.GetComponent<SpriteRenderer>().sprite = Sprite("PlusOne");
		Host.RegisterResource("BlobEbird/Bonus", bonus);
		Host.RegisterResource("BlobEbird/PipePair", Host.Asset(() => Pair("PipePair", "pipe")));
		Host.RegisterResource("BlobEbird/DestroyerPair", Host.Asset(() => Pair("DestroyerPair", "destroyer")));
	}

	// Two bodies, the top one first, as ObstaclesController places them.
	static GameObject Pair (string name, string tag) {
		GameObject pair = new GameObject(name);
		// Both halves are 1.5 by 12 boxes left at the pair's origin; nothing here moves them
		// apart.
		foreach (string part in new[] { "Top", "Bottom" }) Body(part, pair.transform, tag, new Vector2(1.5f, 12));
		// Passing true also reaches inactive children; pipe pairs keep whatever body type LPBody
		// starts with.
		if (tag == "destroyer") foreach (LPBody body in pair.GetComponentsInChildren<LPBody>(true)) body.BodyType = LPBodyTypes.Kinematic;
		return pair;
	}

	static LPBody Body (string name, Transform parent, string tag, Vector2 size) {
		GameObject g = Make(name, parent, typeof(SpriteRenderer));
		g.tag = tag;
		g.AddComponent<LPFixtureBox>().Size = size;
		return g.AddComponent<LPBody>();
	}

	/// <summary>
	/// Builds a number display from the shared digit sprites, with two Image children named Tens
	/// and Units; best is stored as IsBestScore.
	/// </summary>
	static NumberToImageScript Digits (string name, Transform parent, bool best) {
		NumberToImageScript n = UI(name, parent).AddComponent<NumberToImageScript>();
		n.IsBestScore = best;
		n.array = digits;
		UI("Tens", n.transform, typeof(Image));
		UI("Units", n.transform, typeof(Image));
		return n;
	}

	static GameObject Sprite (string name, Transform parent, string sprite) {
		GameObject g = Make(name, parent, typeof(SpriteRenderer));
		g.GetComponent<SpriteRenderer>().sprite = Sprite(sprite);
		return g;
	}

	static void BlobEbird () {
		Camera();
		// With the camera at (0, 0, -10), the view reaches 12 units above and below the origin, so
		// the floor and ceiling at y = -7 and 7 stay inside it for Program.Show.
		UnityEngine.Camera.main.orthographicSize = 12;
		LPManager manager = Make("LPManager", null).AddComponent<LPManager>();
		manager.Gravity = Vector2.zero;
		GameObject liquid = Make("Liquid", null, typeof(LPParticleSystem));
		LPParticleSystem sys = liquid.GetComponent<LPParticleSystem>();
		LPParticleGroup blob = Make("Blob", null, typeof(LPParticleGroup)).GetComponent<LPParticleGroup>();
		blob.transform.position = new Vector3(-3, 0, 0);
		// SetEyes, EyeDrawer and MovePupils sit on the Liquid object beside the particle system
		// they are given, and MovePupils is handed SetEyes directly.
		SetEyes eyes = liquid.AddComponent<SetEyes>();
		eyes.sys = sys;
		EyeDrawer drawer = liquid.AddComponent<EyeDrawer>();
		drawer.Eye2 = Sprite("Eye2", null, "Eye");
		drawer.Eye3 = Sprite("Eye3", null, "Eye");
		drawer.Heart = Sprite("Heart", null, "Heart");
		MovePupils pupils = liquid.AddComponent<MovePupils>();
		pupils.seteyes = eyes;
		pupils.sys = sys;
		pupils.Pupils = new[] { Sprite("Pupil2", drawer.Eye2.transform, "Pupil"), Sprite("Pupil3", drawer.Eye3.transform, "Pupil") };
		// y = -7 gives the 30 by 1 Floor and y = 7 gives the Ceiling; both are tagged and typed
		// like the destroyer pairs.
		foreach (int y in new[] { -7, 7 }) {
			LPBody destroyer = Body(y < 0 ? "Floor" : "Ceiling", null, "destroyer", new Vector2(30, 1));
			destroyer.transform.position = new Vector3(0, y, 0);
			destroyer.BodyType = LPBodyTypes.Kinematic;
		}

		GameManager gm = Make("GameManager", null, typeof(AudioSource)).AddComponent<GameManager>();
		gm.man = manager;
		gm.sys = sys;
		gm.Blob = blob;
		gm.music = gm.GetComponent<AudioSource>();
		Make("Ads", null, typeof(AdsController));
		Make("Movement", null, typeof(MovementController));
		ObstaclesController obstacles = Make("Obstacles", null).AddComponent<ObstaclesController>();
		obstacles.bonus = bonus;
		CollisionManager collisions = Make("Collisions", null, typeof(AudioSource)).AddComponent<CollisionManager>();
		collisions.sys = sys;
		collisions.DestroySound = collisions.GetComponent<AudioSource>();
		collisions.emit = Make("Splat", null, typeof(UnityEngine.ParticleSystem)).AddComponent<EmitOnParticleDestroy>();
		collisions.emit.p = collisions.emit.GetComponent<UnityEngine.ParticleSystem>();
		collisions.emit.sys = sys;

		// The StartButton tag and the 4 by 2 collider go on the TapToStart sprite itself;
		// TaptoStart gets the camera's GameObject, not the Camera.
		GameObject tap = Sprite("TapToStart", null, "TapToStart");
		tap.tag = "StartButton";
		tap.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
		TaptoStart start = tap.AddComponent<TaptoStart>();
		start.man = gm;
		start.cam = UnityEngine.Camera.main.gameObject;

		Transform canvas = UI("Canvas", null).transform;
		gm.GameLogo = (RectTransform)UI("Logo", canvas, typeof(Image)).transform;
		Button("Start", canvas, gm.StartGame);
		// Only the score counter is handed to the GameManager; the Best counter is wired to
		// nothing but its IsBestScore flag.
		gm.ScoreCounter = Digits("Score", canvas, false).gameObject;
		Label("BestLabel", canvas, "Best");
		Digits("Best", canvas, true);

		// GameDetails is nested under LoseButtons and is GameOver's next screen, and both start
		// inactive; Replay and NextLevel become GameDetails' two buttons, while Menu calls
		// PreviousLevel without being handed over.
		gm.Losebuttons = UI("LoseButtons", canvas);
		GameOverAnimation over = UI("GameOver", gm.Losebuttons.transform, typeof(Image)).AddComponent<GameOverAnimation>();
		GameDetailsAnimation details = UI("GameDetails", gm.Losebuttons.transform, typeof(Image)).AddComponent<GameDetailsAnimation>();
		over.nextScreen = details.gameObject;
		details.button1 = (RectTransform)Button("Replay", details.transform, gm.ReplayLevel).transform;
		details.button2 = (RectTransform)Button("NextLevel", details.transform, gm.NextLevel).transform;
		Button("Menu", details.transform, gm.PreviousLevel);
		details.gameObject.SetActive(false);
		gm.Losebuttons.SetActive(false);

		// Back is a plain object outside the canvas; its BackMenu sits on the canvas, starts
		// hidden and holds one ToMenu button that also calls PreviousLevel.
		LevelSelectOnBack back = Make("Back", null).AddComponent<LevelSelectOnBack>();
		back.man = gm;
		back.BackMenu = UI("BackMenu", canvas);
		Button("ToMenu", back.BackMenu.transform, gm.PreviousLevel);
		back.BackMenu.SetActive(false);
	}
}
