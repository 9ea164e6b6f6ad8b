/*
 * Plays the BlobEbird scene through the stub host: each fact loads it, drives it frame by frame
 * with touches, held keys or direct GameManager calls, and then checks scores, particles, objects
 * and saved state. Goo is the particle count of the scene's LPParticleSystem, and 390 is treated
 * as the untouched amount. Spawn sets a private ObstaclesController field, and the ads fact sets a
 * private AdsController field, both by reflection, so renaming those fields breaks these facts.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using StubHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BlobEbirdTests : GameTest {
	class CountingAds : IGoogleMobileAdsInterstitialClient {
		public int Shown;
		public void CreateInterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) { }
		public bool IsLoaded () { return true; }
		public void ShowInterstitial () { Shown++; }
		public void DestroyInterstitial () { }
	}

	static GameManager Gm { get { return Find<GameManager>(); } }
	static int Goo { get { return Find<LPParticleSystem>().Particles.Length; } }
	static string Digit (string counter, string digit) { return Obj(counter).transform.Find(digit).GetComponent<Image>().sprite.name; }

	static void Start () {
		Load("BlobEbird");
		Frames(1);
	}

	// Holds Space while the blob, left to coast, would stop below the middle of the gap ahead, as a player would.
	static void Fly (int frames) {
		for (int i = 0; i < frames; i++) {
			LPBody[] bodies = Obj("Obstacles").GetComponentsInChildren<LPBody>();
			// gap is 8 above the second body (Place puts bodies[1] below), or 0 with fewer than
			// two bodies; v·|v|/2 is the signed v²/2, so y = -2, v = 3 with the second body at -6
			// gives 2.5, not below 2, and Space is released.
			float gap = bodies.Length > 1 ? bodies[1].transform.position.y + 8 : 0, y = Gm.Blob.transform.position.y, v = Gm.Blob.GetVelocity().y;
			Host.SetKey(KeyCode.Space, y + v * Mathf.Abs(v) / 2 < gap);
			Frames(1);
		}
	}

	static void Lose () {
		LPAPIParticles.DestroySelectedParticles(Find<LPParticleSystem>().GetPtr(), new[] { 341 }.Concat(Enumerable.Range(0, 341)).ToArray());
		Frames(1);
	}

	// Spawns a pair now, as the spawn timer would.
	static GameObject Spawn () {
		ObstaclesController obstacles = Find<ObstaclesController>();
		// The frame after the flag is set is where the pair appears, and the newest pair is taken
		// to be the last child of the controller's transform.
		typeof(ObstaclesController).GetField("spawnPipe", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obstacles, true);
		Frames(1);
		return obstacles.transform.GetChild(obstacles.transform.childCount - 1).gameObject;
	}

	// Moves a pair to x, its bodies far above and below the blob.
	static void Place (GameObject pair, float x) {
		LPBody[] bodies = pair.GetComponentsInChildren<LPBody>();
		bodies[0].transform.position = new Vector3(x, 20, 5);
		bodies[1].transform.position = new Vector3(x, -20, 5);
	}

	[Fact]
	public void TapStartsAndPassingAPairScores () {
		Start();
		Host.Touch(0, 0);
		Frames(1);
		Assert.True(GameManager.Paused);
		// Release comes before the second Touch so the two presses count separately; the touch at
		// (0, 0) must not start the round.
		Host.Release();
		Host.Touch(360, 640);
		Frames(2);
		Assert.False(GameManager.Paused);
		Assert.Equal(new Vector2(0, 5), Find<LPManager>().Gravity);
		Host.Release();
		Frames(1);
		Assert.Equal(new Vector2(0, -1), Find<LPManager>().Gravity);
		// After 420 steered frames one pair is passed with no particle lost, the units digit reads
		// 1 and the scroll speed has risen above 1.05.
		Fly(420);
		Assert.Equal(1, Gm.GetNumberOfPipesPassed());
		Assert.Equal(390, Goo);
		Assert.NotNull(Obj("Obstacles").GetComponentInChildren<Bonus>());
		Assert.Equal("1", Digit("Score", "Units"));
		Assert.True(Gm.ScrollSpeed > 1.05f);
	}

	[Fact]
	public void PairScoresOnceAndAgainWhenReusedAfterParking () {
		Start();
		// No lift: the blob stays put while the pair is moved by hand.
		Object.Destroy(Obj("Movement"));
		GameManager.Paused = false;
		GameObject pair = Spawn();
		Place(pair, -3.5f);
		Frames(3);
		Assert.Equal(1, Gm.GetNumberOfPipesPassed());
		// At -10.5 the pair is parked: it leaves Obstacles and loses its Bonus.
		Place(pair, -10.5f);
		Frames(2);
		Assert.NotSame(Obj("Obstacles").transform, pair.transform.parent);
		Assert.Null(pair.GetComponentInChildren<Bonus>());
		// Up to 20 spawns wait for the parked pair to be reused; if it never comes back, the score
		// check below fails.
		for (int i = 0; i < 20 && Spawn() != pair; i++) { }
		Place(pair, -3.5f);
		Frames(1);
		Assert.Equal(2, Gm.GetNumberOfPipesPassed());
	}

	[Fact]
	public void ScoreShowsTensAndUnits () {
		Start();
		Assert.False(Obj("Score").transform.Find("Tens").GetComponent<Image>().enabled);
		for (int i = 0; i < 12; i++) Gm.AddToPipesPassed();
		Frames(1);
		Assert.True(Obj("Score").transform.Find("Tens").GetComponent<Image>().enabled);
		Assert.Equal("12", Digit("Score", "Tens") + Digit("Score", "Units"));
		for (int i = 0; i < 100; i++) Gm.AddToPipesPassed();
		Frames(1);
		// With 112 passed the digits still read 1 and 2, so only the last two digits are shown.
		Assert.Equal("12", Digit("Score", "Tens") + Digit("Score", "Units"));
	}

	[Fact]
	public void BlobInTheFloorIsEatenAndTheRoundEnds () {
		Start();
		Click("Start");
		Gm.AddToPipesPassed();
		// Waits at most 600 frames for the first particle to be lost; the single pipe added above
		// becomes the high score checked later.
		for (int i = 0; i < 600 && Goo == 390; i++) Frames(1);
		Assert.Equal(0, Obj("Logo").GetComponent<Image>().color.a);
		Assert.Equal(390 - Goo, Obj("Splat").GetComponent<ParticleSystem>().particleCount);
		Assert.True(Obj("Collisions").GetComponent<AudioSource>().isPlaying);
		Frames(60);
		Assert.True(Goo < 50);
		Assert.NotNull(Obj("LoseButtons"));
		Assert.True(GameManager.Paused);
		SaveLoad.SaveFile = null;
		Assert.Equal(1, SaveLoad.SaveFile.HighScore);
		Assert.Null(Obj("GameDetails"));
		Frames(180);
		Assert.NotNull(Obj("GameDetails"));
	}

	[Fact]
	public void OnlyDestroyersEatTheGoo () {
		Start();
		// Moving the plain pair's bottom body into the blob costs no particles, while the
		// destroyer pair's does.
		Obj("PipePair(Clone)").transform.Find("Bottom").position = new Vector3(-3, -6, 5);
		Frames(5);
		Assert.Equal(390, Goo);
		Obj("DestroyerPair(Clone)").transform.Find("Bottom").position = new Vector3(-3, -6, 5);
		Frames(3);
		Assert.InRange(Goo, 50, 389);
	}

	[Fact]
	public void LosingShowsOneAdAndKeepsABetterBest () {
		Start();
		CountingAds ads = new CountingAds();
		typeof(AdsController).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Find<AdsController>(), ads);
		// A stored best of 5 beats this round's score of 1, so it must stay.
		SaveLoad.SaveFile.HighScore = 5;
		Gm.StartGame();
		Gm.AddToPipesPassed();
		Lose();
		Frames(60);
		Assert.Equal(1, ads.Shown);
		Assert.Equal(5, SaveLoad.SaveFile.HighScore);
		Assert.Equal("5", Digit("Best", "Units"));
	}

	[Fact]
	public void EscapeDuringPlayOpensTheBackMenuAndPauses () {
		Start();
		// The key stays held across frames, so it opens the back menu only once the game has
		// started.
		Host.SetKey(KeyCode.Escape, true);
		Frames(1);
		Assert.Null(Obj("BackMenu"));
		Gm.StartGame();
		Frames(1);
		Assert.NotNull(Obj("BackMenu"));
		Assert.True(GameManager.Paused);
	}

	[Fact]
	public void ReplayNextAndPreviousLoadTheirSceneWrappingAround () {
		Load("BlobEbird");
		GameManager first = Gm;
		first.ReplayLevel();
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(first, Gm);
		Gm.NextLevel();
		// Next from level 2 gives 0, so level 2 is the last level.
		Assert.Equal(0, Application.loadedLevel);
		// As if the game manager's scene were the first one.
		first.PreviousLevel();
		Assert.Equal(2, Application.loadedLevel);
		Gm.PreviousLevel();
		Assert.Equal(1, Application.loadedLevel);
	}
}
