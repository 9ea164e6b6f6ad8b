/*
 * Play-mode tests for the blob's physics pieces. Each test builds its objects inside a Scene
 * callback, runs the stub host for some frames, and then asserts on positions, velocities, timers
 * and component states. BlobTest adds builders on top of GameTest for the world, the particle
 * system and the particle group, for bodies with fixtures, and for a tagged main camera. GameTest
 * starts every test paused, so tests that need play clear GameManager.Paused after the scene has
 * loaded.
 */
using System;
using System.Linq;
using StubHost;
using UnityEngine;
using Xunit;

public abstract class BlobTest : GameTest {
	/// <summary>
	/// Each call makes a new GameObject, even for a name that is already used. Obj(name) then
	/// returns whichever match GameObject.Find gives.
	/// </summary>
	protected static T Add<T> (string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	// A world, its particle system and a 390-particle blob at the origin.
	protected static LPParticleGroup Blob (float gx, float gy) {
		// Gravity is the only thing set here. Blob(0, 0) gives a weightless blob and Blob(0,
		// -9.81f) a falling one.
		Add<LPManager>("World").Gravity = new Vector2(gx, gy);
		Add<LPParticleSystem>("Liquid");
		return Add<LPParticleGroup>("Blob");
	}

	/// <summary>
	/// Puts the fixture and an LPBody on one GameObject at (x, y). The body type defaults to
	/// Kinematic, and floors, walls and fixed sprites pass Static instead.
	/// </summary>
	protected static T Body<T> (string name, float x, float y, LPBodyTypes type = LPBodyTypes.Kinematic) where T : LPFixture {
		T f = At(name, x, y).AddComponent<T>();
		f.gameObject.AddComponent<LPBody>().BodyType = type;
		return f;
	}

	protected static GameObject At (string name, float x, float y) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y);
		return g;
	}

	protected static Camera MainCam () {
		// The MainCamera tag is what lets Camera.main return this camera in the camera tests.
		Camera c = Add<Camera>("Main Camera");
		c.tag = "MainCamera";
		return c;
	}

	/// <summary>
	/// Passes when the distance between the two vectors is under 0.001. Vector2 arguments widen to
	/// Vector3 with z set to 0.
	/// </summary>
	protected static void Near (Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

	/// <summary>
	/// Looked up on every access, so it returns the particle system of whichever scene is loaded at
	/// that moment.
	/// </summary>
	protected static LPParticleSystem Sys { get { return Find<LPParticleSystem>(); } }
}

public class PushTests : BlobTest {
	[Fact]
	public void HeldInputPulsesTheAccelerator () {
		LPParticleAccelerator pa = null;
		Scene(() => {
			GameManager gm = Add<GameManager>("GM");
			gm.enabled = false;
			gm.Blob = Blob(0, 0);
			gm.Blob.transform.position = new Vector3(-3, 0);
			GameObject push = new GameObject("Push", typeof(MeshRenderer), typeof(LerpTexture), typeof(AudioSource));
			push.transform.position = new Vector3(-3, -1);
			push.AddComponent<AccelleratorMovement>().moveSound = push.GetComponent<AudioSource>();
			pa = Add<LPParticleAccelerator>("Acc");
			pa.Strenght = 6;
			pa.transform.SetParent(push.transform);
			pa.gameObject.AddComponent<LPFixtureBox>().Size = new Vector2(4, 4);
			new GameObject("Target", typeof(LPTarget)).transform.SetParent(pa.transform);
		});
		// The scene loads while paused. Clearing the flag afterwards starts play.
		GameManager.Paused = false;
		Host.SetKey(KeyCode.Space, true);
		Frames(10);
		Assert.True(pa.enabled);
		Frames(12);
		Assert.False(pa.enabled);
		Frames(18);
		Assert.True(pa.enabled);
		// After 40 frames the Target child sits near x -2.96, and the push object's texture offset
		// has moved to -1/3.
		Near(new Vector3(-2.96f, 0, 1), Obj("Target").transform.position);
		Assert.Equal(-1 / 3f, Find<MeshRenderer>().material.mainTextureOffset.x, 3);
	}
}

public class TiltTests : BlobTest {
	[Fact]
	public void TiltPushesTheBlob () {
		LPParticleGroup blob = null;
		Scene(() => {
			blob = Blob(0, 0);
			Add<ChangeGravity>("Tilt").Paused = false;
		});
		// A tilt of (1.3, -2.6) should give the blob a velocity of about (1, -2) after 60 frames,
		// which is half of the tilt, checked to one decimal place.
		Host.Tilt(new Vector3(1.3f, -2.6f, 0));
		Frames(60);
		Assert.Equal(1, blob.GetVelocity().x, 1);
		Assert.Equal(-2, blob.GetVelocity().y, 1);
	}

	[Fact]
	public void IntentSetsGravityWithinLimitAndBrakesWhenPaused () {
		Mov_Intentional mov = null;
		Scene(() => {
			mov = Add<Mov_Intentional>("Steer");
			mov.group = Blob(0, 0);
			mov.lpman = Find<LPManager>();
			mov.Paused = false;
		});
		// A full x tilt for 30 frames should bring gravity to (6, 0). Pausing for 10 more frames
		// must then take gravity.x into the range -5.9 to -1.
		Host.Tilt(new Vector3(1, 0, 0));
		Frames(30);
		Near(new Vector2(6, 0), mov.lpman.Gravity);
		mov.Paused = true;
		Frames(10);
		Assert.InRange(mov.lpman.Gravity.x, -5.9f, -1);
	}

	[Fact]
	public void FrictionLimitsTheFall () {
		LPParticleGroup blob = null;
		Scene(() => {
			blob = Blob(0, -10);
			Friction f = Add<Friction>("Friction");
			f.sys = Sys;
			f.ratio6 = 1;
		});
		Frames(180);
		Assert.InRange(blob.GetVelocity().y, -10, -9);
	}

	[Fact]
	public void DontCollideLetsTheBlobFallThrough () {
		LPParticleGroup blob = null;
		Scene(() => {
			blob = Blob(0, -9.81f);
			LPFixtureBox floor = Body<LPFixtureBox>("Floor", 0, -1, LPBodyTypes.Static);
			floor.Size = new Vector2(10, 1);
			floor.gameObject.AddComponent<DontCollide>();
		});
		Frames(60);
		Assert.True(blob.transform.position.y < -2);
	}

	[Fact]
	public void EyesHeartAndPupilsFollowTheirParticles () {
		EyeDrawer eyes = null;
		Scene(() => {
			Blob(0, -1);
			eyes = Sys.gameObject.AddComponent<EyeDrawer>();
			MovePupils pupils = eyes.gameObject.AddComponent<MovePupils>();
			(pupils.seteyes = eyes.gameObject.AddComponent<SetEyes>()).sys = pupils.sys = Sys;
			eyes.Eye2 = new GameObject("Eye2");
			eyes.Eye3 = new GameObject("Eye3");
			eyes.Heart = new GameObject("Heart");
			pupils.Pupils = new[] { new GameObject("P2"), new GameObject("P3") };
		});
		Frames(60);
		Assert.Equal(Sys.Particles[236].Position, eyes.Eye2.transform.position);
		Assert.Equal(Sys.Particles[260].Position, eyes.Heart.transform.position);
		// P3's local offset is checked to 0.001.
		Near(new Vector3(0, -0.198f, -0.198f), Obj("P3").transform.localPosition);
		LPAPIParticles.DestroySelectedParticles(Sys.GetPtr(), new[] { 1, 260 });
		Frames(2);
		Assert.False(eyes.Heart.activeSelf);
	}

	[Fact]
	public void AttachedSpriteFollowsAndTurnsWithItsParticles () {
		AttachToParticle a = null;
		ParticleSystem sparks = null;
		Scene(() => {
			Blob(0, 0);
			LPFixtureBox box = Body<LPFixtureBox>("Sprite", 0, 0, LPBodyTypes.Static), angle = Body<LPFixtureBox>("AngleControl", 0.5f, 0, LPBodyTypes.Static);
			box.Size = angle.Size = new Vector2(0.25f, 0.05f);
			angle.transform.SetParent(box.transform);
			(sparks = Add<ParticleSystem>("Sparks")).transform.SetParent(box.transform);
			a = box.gameObject.AddComponent<AttachToParticle>();
		});
		Frames(1);
		int i = Array.FindIndex(Sys.Particles, p => p.UserData > 40000);
		LPAPIParticles.ApplyForceToSelectedParticles(Sys.GetPtr(), new[] { 1, i }, 0, 50);
		Frames(30);
		Vector3 s = Sys.Particles.Single(p => p.UserData > 200 && p.UserData < 40000).Position, t = Sys.Particles[i].Position;
		Near(new Vector3(0.05f, 0), s);
		Assert.Equal(s, a.transform.position);
		Assert.Equal(Mathf.Atan2(t.y, t.x - s.x) * Mathf.Rad2Deg, a.transform.eulerAngles.z, 2);
		Assert.True(sparks.time > 0.4f);
	}
}

public class PieceTests : BlobTest {
	/// <summary>
	/// Makes a kinematic circle tagged coin at x 0.02, under a parent that carries the given name.
	/// The tests look the coin up by that parent's name, so Obj(name) returns null once the coin
	/// has been collected. The Bonus prefab comes from Host.Asset.
	/// </summary>
	static Coin Coin (string name, float y, Coin.CoinType type, float value) {
		LPFixtureCircle c = Body<LPFixtureCircle>("CoinBody", 0.02f, y);
		c.tag = "coin";
		c.transform.SetParent(new GameObject(name).transform);
		Coin coin = c.gameObject.AddComponent<Coin>();
		coin.bod = c.GetComponent<LPBody>();
		coin.type = type;
		coin.Value = value;
		coin.bonus = Host.Asset(() => new GameObject("Bonus", typeof(SpriteRenderer), typeof(Bonus)));
		return coin;
	}

	/// <summary>
	/// Wires a CollisionManager to the current particle system and to the new timer. The blob must
	/// therefore exist before this call, or Sys finds nothing.
	/// </summary>
	static Timer Timer (float total) {
		Timer t = Add<Timer>("Timer");
		t.tmesh = t.gameObject.AddComponent<TextMesh>();
		t.TotalTime = total;
		CollisionManager cm = Add<CollisionManager>("Collisions");
		cm.sys = Sys;
		cm.timer = t;
		return t;
	}

	[Fact]
	public void FallingBlobTakesTimeCoinAndFillsGoal () {
		Timer timer = null;
		CheckWin win = null;
		Scene(() => {
			Blob(0, -9.81f);
			Coin("Coin", -2, global::Coin.CoinType.Time, 2);
			win = Add<CheckWin>("Goal");
			win.transform.position = new Vector3(0, -4);
			(win.circle = win.gameObject.AddComponent<LPFixtureCircle>()).Radius = 1;
			win.sys = Sys;
			win.MinWin = 50;
			timer = Timer(20);
		});
		Frames(60);
		Assert.Equal(21, timer.Timeleft, 3);
		// The readout shows one decimal place.
		Assert.Equal("21.0", timer.tmesh.text);
		Assert.True(win.In);
		Assert.Null(Obj("Coin"));
		Assert.NotNull(Find<Bonus>());
		// Sixty more frames check that the goal still counts the blob as in.
		Frames(60);
		Assert.True(win.In);
	}

	[Fact]
	public void CoinsPayByTypeOnceAndMineFiresOnce () {
		Timer timer = null;
		Scene(() => {
			Blob(0, 0);
			Coin("TimeCoin", 0.3f, global::Coin.CoinType.Time, 2);
			Coin("MoneyCoin", -0.3f, global::Coin.CoinType.Money, 3);
			Body<LPFixtureCircle>("Mine", 0.02f, 0.03f).gameObject.AddComponent<Mine>().tag = "mine";
			timer = Timer(20);
			timer.Paused = true;
		});
		Frames(30);
		Assert.Equal(22, timer.Timeleft);
		Assert.Equal(3, SaveLoad.SaveFile.GetPlayerDetails().Coins);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Bonus>().Length);
		Assert.Null(Obj("Mine"));
		Assert.All(Sys.Particles, p => Assert.Equal(1, p.Velocity.magnitude, 3));
		Assert.All(Sys.Particles, p => Assert.True(p.Velocity.x * (p.Position.x - 0.02f) + p.Velocity.y * (p.Position.y - 0.03f) > 0));
	}

	[Fact]
	public void TimerStopsJustBelowZero () {
		Scene(() => {
			Blob(0, 0);
			Timer(0.5f);
		});
		Frames(90);
		Assert.InRange(Find<Timer>().Timeleft, -0.02f, 0);
	}

	[Fact]
	public void DestroyerSinksOnlyWhilePlaying () {
		DestroyerMove d = null;
		Scene(() => {
			d = Add<DestroyerMove>("Destroyer");
			Body<LPFixtureBox>("Jaw", 0, 0).transform.SetParent(d.transform);
		});
		Frames(30);
		GameManager.Paused = false;
		Frames(30);
		Assert.Equal(-0.5f, d.transform.position.y, 3);
	}

	/// <summary>
	/// Holds the button's PushyPart. Doors sets it and Push moves it.
	/// </summary>
	Transform pushy;

	/// <summary>
	/// Builds a button whose trigger list holds a hinge door, a sliding door and a paddle with
	/// motor speed 2. Each joint is added inside the build, before Awake runs.
	/// </summary>
	void Doors () {
		Scene(() => {
			triggerButton b = Add<triggerButton>("Button");
			pushy = (b.PushyPart = new GameObject("Pushy")).transform;
			HingeDoor h = Add<HingeDoor>("Hinge");
			h.joint = h.gameObject.AddComponent<LPJointRevolute>();
			slidingDoor s = Add<slidingDoor>("Slide");
			s.joint = s.gameObject.AddComponent<LPJointPrismatic>();
			paddle p = Add<paddle>("Paddle");
			(p.joint = p.gameObject.AddComponent<LPJointRevolute>()).MotorSpeed = 2;
			b.TriggerThings = new[] { h.gameObject, s.gameObject, p.gameObject };
		});
	}

	void Push (float x) {
		// Runs 90 frames after each move so the doors finish turning or sliding before the
		// asserts.
		pushy.localPosition = new Vector3(x, 0);
		Frames(90);
	}

	// The sine of the turn: -1 open, 0 closed.
	static float Turn (string name) { return (Obj(name).transform.rotation * Vector3.right).y; }

	[Fact]
	public void ButtonFiresOncePerCrossingAndDoorsReverse () {
		Doors();
		Push(-0.1f);
		Push(0.2f);
		Push(-0.1f);
		Assert.Equal(-1, Turn("Hinge"), 2);
		Assert.Equal(-1, Obj("Slide").transform.position.x, 3);
		Assert.Equal(-1, Turn("Paddle"), 2);
		Push(0.4f);
		Push(-0.1f);
		Assert.Equal(0, Turn("Hinge"), 2);
		Assert.Equal(0, Obj("Slide").transform.position.x, 3);
		Assert.Equal(0, Turn("Paddle"), 2);
		Find<triggerButton>().TriggerOnlyOnce = true;
		Push(0.4f);
		Push(-0.1f);
		Assert.Equal(0, Turn("Hinge"), 2);
	}

	[Fact]
	public void LevelLoadsAdditivelyInPlaceOfTheOld () {
		// LevelA is registered first, so levelCount - 1 taken at once is its index.
		Host.RegisterScene("LevelA", () => Add<LevelContents>("LevelA").LevelBottomRight = new Vector3(30, -20));
		int a = Application.levelCount - 1;
		LevelLoader loader = null;
		Host.RegisterScene("Level9", () => {
			Add<LevelContents>("Old");
			loader = Add<LevelLoader>("Loader");
			loader.LvlBottomRight = new GameObject("LvlBR");
			(loader.man = Add<GameManager>("GM")).enabled = false;
			Add<LevelDetails>("Details");
		});
		// Level9 holds the loader, an old LevelContents and a disabled GameManager. Five frames
		// after LoadLevel(a), the old contents are gone, the corner marker has taken LevelA's
		// bottom right, the level is untimed, and LevelDetails still names Level9, the loaded
		// scene.
		Load("Level9");
		loader.StartCoroutine(loader.LoadLevel(a));
		Frames(5);
		Assert.Null(Obj("Old"));
		Near(new Vector3(30, -20), loader.LvlBottomRight.transform.position);
		Assert.False(loader.man.IsLevelTimed);
		Assert.Equal("Level9", Find<LevelDetails>().Name());
	}
}
