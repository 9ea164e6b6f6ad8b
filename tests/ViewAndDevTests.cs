/*
 * Tests for the cameras, the level-image rendering, the editor gizmo refits and small utility
 * scripts. Camera tests place a screen rectangle from (-5, 8) to (5, -8) and a level corner, then
 * check orthographic size and position as the intro zooms in and the pan follows two eye markers.
 * Gizmo tests call Host.DrawGizmos once, change a scale, and call it again to see helpers refit.
 * Dev tests drive sliders, readouts, timed destruction, button effects and tweens.
 */
using System.IO;
using System.Linq;
using StubHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests : BlobTest {
	// The screen shows (-5,8) to (5,-8); the level runs to (x,y).
	static IntroCam Intro (float x, float y) {
		MainCam();
		IntroCam i = Add<IntroCam>("Intro");
		// The pan camera starts disabled. The intro test then sees the camera follow the eyes, and
		// the wide-screen test sees the pan stay off.
		PanCam p = i.pancam = Add<PanCam>("Pan");
		p.enabled = false;
		i.TL = p.TopLeft = At("TL", -5, 8);
		i.BR = p.BottomRight = At("BR", 5, -8);
		i.LevelBR = p.LevelBR = At("LvlBR", x, y);
		(p.eye = Add<EyeDrawer>("Eyes")).enabled = false;
		// BlobStart and Eye2 are the same marker at (-3, 0), which Eye3 shares as well.
		i.BlobStart = p.eye.Eye2 = At("Eye2", -3, 0);
		p.eye.Eye3 = At("Eye3", -3, 0);
		i.aspect = Add<CameraAspect>("Aspect");
		return i;
	}

	[Fact]
	public void IntroShowsTheLevelThenZoomsInAndPanFollows () {
		IntroCam intro = null;
		Scene(() => intro = Intro(15, -8));
		Frames(1);
		Camera cam = Camera.main;
		Assert.Equal(10 / 0.5625f, cam.orthographicSize, 3);
		Near(new Vector3(5, 0), cam.transform.position);
		intro.ZoomInLerp();
		Frames(17);
		Assert.Equal(2.5f, cam.transform.position.x, 2);
		Frames(23);
		Assert.Equal(5 / 0.5625f, cam.orthographicSize, 3);
		Near(new Vector3(0, 0), cam.transform.position);
		// With both eyes at x 2, the camera moves only part of the way in one frame, to 2.417, and
		// is at x 7 after 60 frames.
		Obj("Eye2").transform.position = Obj("Eye3").transform.position = new Vector3(2, 0);
		Frames(1);
		Assert.Equal(2.417f, cam.transform.position.x, 3);
		Frames(60);
		Near(new Vector3(7, 0), cam.transform.position);
	}

	[Fact]
	public void PanKeepsTheCameraInsideTheLevel () {
		PanCam p = null;
		Scene(() => p = Intro(15, -20).pancam);
		Assert.True(p.ShouldIPan());
		p.Setup();
		Near(new Vector3(0, 0), p.MoveCamwithinbounds(-10, 5));
		Near(new Vector3(10, -12), p.MoveCamwithinbounds(20, -30));
		Near(new Vector3(3, -4), p.MoveCamwithinbounds(3, -4));
	}

	[Fact]
	public void LevelThatFitsAWideScreenIsShownByItsHeight () {
		Scene(() => Intro(5, -8));
		Host.SetScreen(1280, 720);
		Frames(1);
		Find<IntroCam>().ZoomInLerp();
		Frames(40);
		Assert.Equal(8, Camera.main.orthographicSize, 3);
		Assert.False(Find<PanCam>().enabled);
	}

	[Fact]
	public void ZoomGrowsWithSpeedAndTheChildCameraFollows () {
		LPParticleGroup blob = null;
		Camera child = null;
		Scene(() => {
			MainCam();
			Add<ZoomCam>("Zoom").Blob = blob = Blob(0, -10);
			child = Add<Camera>("Child");
			child.gameObject.AddComponent<TrackParentCamera>().quadFilter = Add<MeshFilter>("Quad");
		});
		Frames(60);
		float size = 5 + blob.GetVelocity().sqrMagnitude * 0.003f;
		Assert.Equal(size, Camera.main.orthographicSize, 4);
		Assert.Equal(size, child.orthographicSize, 4);
		Near(new Vector3(size * 1.125f, size * 2, 1), Obj("Quad").transform.localScale);
	}

	[Fact]
	public void DragKeepsTheGrabOffset () {
		TouchMoveManager t = null;
		Scene(() => {
			MainCam();
			(t = Add<TouchMoveManager>("Piece")).transform.position = new Vector3(2, 1, 3);
		});
		Frames(1);
		t.FirstTouch(360, 640);
		t.NewTouchPos(720, 1280);
		Near(new Vector3(4.8125f, 6, 3), t.transform.position);
		t.LastTouch();
		t.FirstTouch(360, 640);
		t.NewTouchPos(360, 640);
		Near(new Vector3(4.8125f, 6, 3), t.transform.position);
	}
}

public class ArtTests : BlobTest {
	// A 3x2 block with a 1x1 notch in the middle of its top.
	static readonly Vector3[] Notch = { new Vector3(0, 0), new Vector3(3, 0), new Vector3(3, 2), new Vector3(2, 2), new Vector3(2, 1), new Vector3(1, 1), new Vector3(1, 2), new Vector3(0, 2) };

	/// <summary>
	/// This is the z of the 2D cross product. A negative value means v turns clockwise from u.
	/// </summary>
	static float Cross (Vector2 u, Vector2 v) { return u.x * v.y - u.y * v.x; }

	static RenderCollidersToTexture Render (bool colliders) {
		// The renderer finds these corner markers by name. Together they mark a 12 by 8 area.
		At("Perimiter", -5, 5);
		At("LevelBottomRight", 7, -3);
		RenderCollidersToTexture r = Add<RenderCollidersToTexture>("Render");
		r.doRenderSceneColliders = colliders;
		return r;
	}

	[Fact]
	public void StaticCollidersAreMeshedAndTheLevelImageWritten () {
		RenderCollidersToTexture r = null;
		Scene(() => {
			r = Render(true);
			r.renderedImage = new RenderTexture(64, 32, 0);
			Camera c = Add<Camera>("CollidersCam");
			c.transform.SetParent(r.transform);
			c.gameObject.SetActive(false);
			Body<LPFixtureBox>("Wall", 0, 0, LPBodyTypes.Static).gameObject.AddComponent<LPFixturePoly>().DefinePoints(Notch);
			Body<LPFixtureBox>("Mover", 0, 3);
		});
		Frames(3);
		Assert.Equal(13, Obj("CollidersCam").GetComponent<Camera>().orthographicSize);
		Assert.Equal(8, Obj("Wall").layer);
		Assert.Equal(24, Obj("Wall").GetComponent<MeshFilter>().mesh.triangles.Length);
		Assert.Null(Obj("Mover").GetComponent<AttachRenderableShapes>());
		Assert.True(File.Exists(Path.Combine(data, Application.loadedLevelName + ".png")));
	}

	[Fact]
	public void TriangulatorCoversAConcavePolygonButNotItsNotch () {
		foreach (bool reverse in new[] { false, true }) {
			Vector2[] p = (reverse ? Notch.Reverse() : Notch).Select(v => (Vector2)v).ToArray();
			int[] t = new Triangulator(p).Triangulate();
			Assert.Equal(18, t.Length);
			float area = 0;
			for (int i = 0; i < t.Length; i += 3) {
				Vector2 a = p[t[i]], b = p[t[i + 1]], c = p[t[i + 2]], n = new Vector2(1.5f, 1.5f);
				Assert.True(Cross(b - a, c - a) < 0);
				Assert.False(Cross(b - a, n - a) < 0 && Cross(c - b, n - b) < 0 && Cross(a - c, n - c) < 0);
				area += Cross(b - a, c - a) / 2;
			}
			Assert.Equal(-5, area, 4);
		}
	}

	[Fact]
	public void SavedLevelImageIsLaidBehindTheLevel () {
		Scene(() => {
			MeshRenderer q = Add<MeshRenderer>("Quad");
			q.transform.SetParent(Render(false).transform);
			q.gameObject.SetActive(false);
		});
		Texture tex = new Texture();
		Host.RegisterResource(Application.loadedLevelName, tex);
		Frames(1);
		GameObject quad = Obj("Quad");
		Assert.Same(tex, quad.GetComponent<MeshRenderer>().material.mainTexture);
		Near(new Vector3(-5, 5), quad.transform.position);
		Near(new Vector3(26, 26, 1), quad.transform.localScale);
	}

	static MeshRenderer Tiled (Component c, float x, float y) {
		c.transform.localScale = new Vector3(x, y, 1);
		return c.gameObject.AddComponent<MeshRenderer>();
	}

	static Vector2 Tiling (string name) { return Obj(name).GetComponent<MeshRenderer>().material.mainTextureScale; }

	[Fact]
	public void TexturesTileByWholeUnitsOfScale () {
		Scene(() => {
			ScaleTexture a = Add<ScaleTexture>("A");
			a.mend = Tiled(a, 9.5f, 4.2f);
			a.Tiling = 4;
			ScaleBGtexture b = Add<ScaleBGtexture>("B");
			b.mend = Tiled(b, 16.9f, 8);
			scaledestroytext c = Add<scaledestroytext>("C");
			c.mend = Tiled(c, 3.7f, 2.2f);
			ResizeLvl l = Add<ResizeLvl>("L");
			l.BGQuad = Tiled(l, 1, 1).gameObject;
			l.BGQuad.GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(0.5f, 1);
			l.LvlSize = new Vector2(3, -2);
		});
		Near(new Vector2(2.25f, 1), Tiling("A"));
		Near(new Vector2(2, 1), Tiling("B"));
		Near(new Vector2(3, 2), Tiling("C"));
		Near(new Vector2(1.5f, 2), Tiling("L"));
	}

	[Fact]
	public void BackgroundPiecesMoveTurnAndSettle () {
		Camera cam = null;
		Scene(() => {
			MoveBGObject m = Add<MoveBGObject>("Bob");
			m.gameObject.AddComponent<SpriteRenderer>();
			m.time = 0.5f;
			m.topY = 2;
			m.bottomY = -1;
			Add<roll>("Ball");
			(Add<rotateParentSprite>("Sprite").colliders = new GameObject("Colliders")).transform.localRotation = Quaternion.AngleAxis(30, Vector3.forward);
			Add<ChangeLightAngle>("Light").constant = 10;
			Add<ParticleSystem>("Sparks").transform.SetParent(Add<SetParticlespeed>("Speed").transform);
			(cam = Add<Camera>("Background")).gameObject.AddComponent<RenderOneBackgroundFrame>();
		});
		// SetParticlespeed sets the playback speed before any frame has run.
		Assert.Equal(3, Find<ParticleSystem>().playbackSpeed);
		Frames(1);
		// The background camera clears with Skybox on the first frame and switches to Depth by
		// frame 30.
		Assert.Equal(CameraClearFlags.Skybox, cam.clearFlags);
		Obj("Ball").transform.position = new Vector3(1, 0);
		Host.Tilt(new Vector3(0.5f, 0.2f, 0));
		Frames(29);
		Assert.Equal(CameraClearFlags.Depth, cam.clearFlags);
		Assert.Equal(2, Obj("Bob").transform.localPosition.y);
		// Bob reaches topY 2 by frame 30 and bottomY -1 by frame 60. The rolled ball's forward
		// axis shows a turn of 1 radian about y. The sprite takes the colliders' 30 degrees. The
		// light reads (2, 5, 0): the tilt's 0.2 and 0.5 times constant 10.
		Near(new Vector3(-Mathf.Sin(1), 0, Mathf.Cos(1)), Obj("Ball").transform.rotation * Vector3.forward);
		Near(new Vector3(0, 0, 30), Obj("Sprite").transform.eulerAngles);
		Near(new Vector3(2, 5, 0), Obj("Light").transform.eulerAngles);
		Frames(30);
		Assert.Equal(-1, Obj("Bob").transform.localPosition.y);
	}
}

public class GizmoTests : BlobTest {
	[Fact]
	public void HelpersRefitOnlyWhenAScaleChanges () {
		EqualiseScale eq = null;
		triggerButton tb = null;
		Scene(() => {
			(eq = Add<EqualiseScale>("Eq")).Block = new GameObject("Block");
			Add<ResizeCirclecollider>("Circle").transform.SetParent(new GameObject("Round").transform);
			(tb = Add<triggerButton>("Button")).prismo = tb.gameObject.AddComponent<LPJointPrismatic>();
		});
		Host.DrawGizmos();
		eq.Block.transform.localScale = new Vector3(2, 3, 1);
		Obj("Round").transform.localScale = new Vector3(4, 1, 1);
		tb.transform.localScale = new Vector3(3, 1, 1);
		Host.DrawGizmos();
		Near(new Vector3(2, 3, 1), eq.transform.localScale);
		Near(new Vector3(4, 4, 1), Obj("Round").transform.localScale);
		Assert.Equal(-1.5f, tb.prismo.LowerLimit);
	}

	/// <summary>
	/// Each circle goes on its own GameObject, all named C.
	/// </summary>
	static LPFixtureCircle[] Circles (int n) { return Enumerable.Range(0, n).Select(i => Add<LPFixtureCircle>("C")).ToArray(); }

	[Fact]
	public void WallsRebuildTheirFixturesForTheNewScale () {
		Wall w = null;
		roundedwall r = null;
		chamferedwal c = null;
		Scene(() => {
			Transform box = new GameObject("Box").transform;
			box.localScale = new Vector3(4, 2, 1);
			(w = Add<Wall>("W")).transform.SetParent(box, false);
			(r = Add<roundedwall>("R")).transform.SetParent(box, false);
			(c = Add<chamferedwal>("Ch")).transform.SetParent(box, false);
			w.cube = r.cube = c.cube = box.gameObject;
			w.poly = Add<LPFixturePoly>("WP");
			r.poly = Add<LPFixturePoly>("RP");
			c.poly = Add<LPFixturePoly>("CP");
			w.Circles = Circles(4);
			r.Circles = Circles(2);
			r.sprites = new[] { new GameObject("S0"), new GameObject("S1") };
		});
		Host.DrawGizmos();
		Near(Vector3.one, w.transform.localScale);
		Obj("Box").transform.localScale = new Vector3(6, 2, 1);
		Host.DrawGizmos();
		foreach (Component o in new Component[] { w, r, c }) Near(new Vector3(1 / 6f, 0.5f, 1), o.transform.localScale);
		Near(new Vector2(2.5f, 0.5f), w.Circles[0].Offset);
		Near(new Vector3(2.975f, 0.5f), w.poly.GetPoints()[0]);
		Near(new Vector2(-3, 0), r.Circles[1].Offset);
		Near(new Vector3(-1 / 3f, 1, 1), r.sprites[1].transform.localScale);
		Near(new Vector3(2.75f, 1), c.poly.GetPoints()[1]);
	}

	[Fact]
	public void LevelSizeAndCornerMarkerStayInStep () {
		ResizeLvl l = null;
		Scene(() => {
			l = Add<ResizeLvl>("Lvl");
			l.TL = At("TL", -5, 8);
			l.BR = At("BR", 5, -8);
			l.LvlBR = At("LvlBR", 5, -8);
			l.BGQuad = Add<MeshRenderer>("BG").gameObject;
			l.Ptop = Add<LPFixtureBox>("Top");
			l.Pbot = Add<LPFixtureBox>("Bottom");
			l.Pleft = Add<LPFixtureBox>("Left");
			l.Pright = Add<LPFixtureBox>("Right");
		});
		Host.DrawGizmos();
		l.LvlSize = new Vector2(2, 1);
		Host.DrawGizmos();
		Near(new Vector3(15, -8, 1), l.LvlBR.transform.position);
		Near(new Vector3(20, 16, 1), l.BGQuad.transform.localScale);
		Near(new Vector2(22, 1), l.Ptop.Size);
		Near(new Vector2(10.5f, 0), l.Pright.Offset);
		l.LvlBR.transform.position = new Vector3(25, -24);
		Host.DrawGizmos();
		Near(new Vector2(3, 2), l.LvlSize);
	}
}

public class DevTests : BlobTest {
	/// <summary>
	/// The setter is added before the label. Every value change then reaches the setting first and
	/// the SliderSetText second.
	/// </summary>
	static Slider Slider (string name, UnityEngine.Events.UnityAction<float> set) {
		Slider s = Add<Slider>(name);
		SliderSetText t = s.gameObject.AddComponent<SliderSetText>();
		t.text = s.gameObject.AddComponent<Text>();
		s.onValueChanged.AddListener(set);
		s.onValueChanged.AddListener(t.SetText);
		return s;
	}

	static string Text (string name) { return Obj(name).GetComponent<Text>().text; }

	[Fact]
	public void SlidersStartAtTheSettingsAndDriveThem () {
		Mov_Intentional mov = null;
		Scene(() => {
			SetSliderValues v = Add<SetSliderValues>("Values");
			(v.frict = Add<Friction>("F")).enabled = false;
			v.intensity = Slider("Intensity", (v.grav = Add<ChangeGravity>("G")).ChangeConstant);
			v.friction = Slider("Friction", v.frict.ChangeRatio);
			SliderStart s = Add<SliderStart>("Start");
			(s.mov = mov = Add<Mov_Intentional>("M")).enabled = false;
			s.intensity = Slider("Push", mov.ChangeConstant);
			s.limit = Slider("Limit", mov.ChangeLimit);
		});
		Frames(1);
		Assert.Equal(new[] { "10.00", "0.10", "30.00", "6.00" }, new[] { "Intensity", "Friction", "Push", "Limit" }.Select(Text));
		Obj("Limit").GetComponent<Slider>().value = 2.5f;
		Assert.Equal(2.5f, mov.GetLimit());
		Assert.Equal("2.50", Text("Limit"));
	}

	static GameObject Mesh (string name) { return Add<TextMesh>(name).gameObject; }

	[Fact]
	public void ReadoutsShowTheDeviceAndEscapeQuits () {
		Scene(() => {
			Mesh("Fps").AddComponent<FPScounter>();
			GetOrientation o = Add<GetOrientation>("O");
			o.X = o.Y = o.Z = o.Y2 = o.Z2 = Mesh("Others");
			o.X2 = Mesh("X2");
			o.rotator = new GameObject("Rotator");
			Add<PhoneDontSleep>("Awake");
			Add<Escape>("Escape");
		});
		Screen.sleepTimeout = 0;
		SensorHelper.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		Host.Tilt(new Vector3(0.5f, 0, 0));
		Host.RunFrames(20, 1 / 30f);
		SensorHelper.rotation = Quaternion.identity;
		Assert.Equal("30.00", Obj("Fps").GetComponent<TextMesh>().text);
		Assert.Equal("aX 0.5", Obj("X2").GetComponent<TextMesh>().text);
		Near(Vector3.up, Obj("Rotator").transform.rotation * Vector3.right);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(Host.Quitting);
		Host.SetKey(KeyCode.Escape, true);
		Frames(1);
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void ObjectsWakeStayAndGoAsTold () {
		Scene(() => {
			Add<Persist>("Kept");
			Add<DestroyAfterX>("Brief").DestroyInSeconds = 0.5f;
			ActivateOnWake a = Add<ActivateOnWake>("Waker");
			a.stufftowake = new[] { new GameObject("Sleeper") };
			a.stufftoalwayswake = new[] { new GameObject("Sleeper2") };
			a.stufftowake[0].SetActive(false);
			a.stufftoalwayswake[0].SetActive(false);
			Add<Deactivate>("Closer");
		});
		Assert.NotNull(Obj("Sleeper"));
		Assert.NotNull(Obj("Sleeper2"));
		Obj("Closer").GetComponent<Deactivate>().Deactivator();
		Assert.Null(Obj("Closer"));
		Frames(29);
		Assert.NotNull(Obj("Brief"));
		Frames(2);
		Assert.Null(Obj("Brief"));
		Scene(() => { });
		Assert.NotNull(Obj("Kept"));
		Assert.Null(Obj("Sleeper"));
	}

	[Fact]
	public void ClickedButtonSpawnsItsEffectLater () {
		Scene(() => {
			MainCam();
			global::Button b = Add<BoxCollider2D>("Play").gameObject.AddComponent<global::Button>();
			b.effectToPlay = Host.Asset(() => new GameObject("Fx")).transform;
			b.effectPos = new Vector3(1, 2, 3);
			b.effectAngle = 90;
		});
		Host.MouseDown(360, 640);
		Host.MouseDown(360, 640);
		Frames(20);
		Assert.Null(Obj("Fx(Clone)"));
		Frames(10);
		GameObject[] fx = Host.SceneObjects.Where(g => g.name == "Fx(Clone)").ToArray();
		Assert.Equal(2, fx.Length);
		Near(new Vector3(1, 2, 3), fx[0].transform.position);
		Near(Vector3.forward, fx[0].transform.rotation * Vector3.up);
	}

	[Fact]
	public void MoveScaleGoesAndReturnsAndDigitSlidesToItsSlot () {
		MoveScale m = null;
		DigitMove d = null;
		Scene(() => {
			(m = Add<MoveScale>("Logo")).transform.localPosition = new Vector3(1, 2, 3);
			d = Add<DigitMove>("Digit");
		});
		Frames(1);
		m.StartChange();
		d.ChangeOffset(2);
		Frames(45);
		Near(new Vector3(7.24f, -10.35f, -8.7195f), m.transform.localPosition);
		Assert.Equal(-3, d.transform.localPosition.x);
		d.ChangeOffset(-1);
		Frames(50);
		Near(new Vector3(13.48f, -22.7f, -20.439f), m.transform.localPosition);
		Near(new Vector3(0.7f, 0.7f, 1), m.transform.localScale);
		Assert.Equal(-1.5f, d.transform.localPosition.x);
		m.StartChange();
		Frames(95);
		Near(new Vector3(1, 2, 3), m.transform.localPosition);
	}
}
