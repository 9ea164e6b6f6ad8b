/*
 * Tests for saving, for the star and goo rules, and for the menu scenes. Save tests write and read
 * SaveFile.sav in each test's data folder, and rule tests call LevelInfo and PlayerDetails
 * directly. Scene tests load SplashScreen or MainMenu, click named buttons and run frames until
 * the windows finish scaling or moving. Several tests set SaveLoad.SaveFile to null and read it
 * again to see what reached the disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using StubHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// A serializable type the save code does not expect. It is written as a whole file so the test
	/// can check that Load refuses it.
	/// </summary>
	[Serializable] class Foreign { public int Goo = 99; }

	string SavePath { get { return Path.Combine(data, "SaveFile.sav"); } }
	static PlayerDetails Player () { return SaveLoad.SaveFile.GetPlayerDetails(); }
	static float Scale (string name) { return Obj(name).transform.localScale.x; }
	static SetupLevelButton[] LevelButtons () { return Obj("MainMenu").GetComponentsInChildren<SetupLevelButton>(); }
	/// <summary>
	/// Counts the Image children under the SetupFillStars child whose sprite is named FullStar.
	/// This is the star count a button or window shows.
	/// </summary>
	static int FullStars (Component c) { return c.GetComponentInChildren<SetupFillStars>().GetComponentsInChildren<Image>().Count(i => i.sprite.name == "FullStar"); }
	static void GooUpdated (PlayerDetails p, TimeSpan ago) {
		// lastGooUpdate is private, so reflection sets it to now minus ago. The next RegenerateGoo
		// then sees that much time as passed.
		typeof(PlayerDetails).GetField("lastGooUpdate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p, DateTime.Now - ago);
	}

	[Fact]
	public void SaveIsSeededOnFirstRunAndReadBack () {
		Assert.True(SaveLoad.SaveFile.GetLevelDetails("Level2").IsComplete);
		Assert.True(File.Exists(SavePath));
		SaveLoad.SaveFile.HighScore = 7;
		Player().GooLeft = 4;
		SaveLoad.Save();
		SaveLoad.SaveFile = null;
		Assert.Equal(7, SaveLoad.SaveFile.HighScore);
		Assert.Equal(4, Player().GooLeft);
		Assert.Equal(3, SaveLoad.SaveFile.GetLevelDetails("Level2").Stars);
	}

	[Fact]
	public void SaveHoldingAForeignTypeIsRefusedThenSavedOver () {
		using (FileStream f = File.Create(SavePath)) new BinaryFormatter().Serialize(f, new Foreign());
		Assert.Throws<SerializationException>(() => SaveLoad.Load());
		SaveLoad.Save();
		SaveLoad.SaveFile = null;
		Assert.NotNull(SaveLoad.SaveFile.GetPlayerDetails());
	}

	[Fact]
	public void StarsWeighTimeTwiceAsMuchAsCoinsRoundedDown () {
		LevelInfo info = new LevelInfo();
		info.CalculateStars(1, 1);
		Assert.Equal(4, info.Stars);
		info.CalculateStars(1, 0);
		Assert.Equal(2, info.Stars);
		info.CalculateStars(0, 1);
		Assert.Equal(1, info.Stars);
	}

	[Fact]
	public void GooRegeneratesFiveAnHourWithinZeroToTen () {
		PlayerDetails p = new PlayerDetails { GooLeft = 2 };
		GooUpdated(p, TimeSpan.FromMinutes(30));
		p.RegenerateGoo();
		Assert.Equal(4.5f, p.GooLeft, 3);
		p.RegenerateGoo();
		Assert.Equal(4.5f, p.GooLeft, 3);
		GooUpdated(p, TimeSpan.FromHours(3));
		p.RegenerateGoo();
		Assert.Equal(10, p.GooLeft);
		p.GooLeft = -1;
		p.RegenerateGoo();
		Assert.Equal(0, p.GooLeft);
	}

	[Fact]
	public void SplashLoadsTheSaveQuitsOrOpensTheMenu () {
		Load("SplashScreen");
		Frames(1);
		Assert.True(File.Exists(SavePath));
		Assert.Equal(0, Scale("QuitWindow"));
		Assert.Throws<ArgumentException>(() => Click("Quit"));
		Click("Back");
		Frames(31);
		Assert.Equal(1, Scale("QuitWindow"));
		Assert.Equal(1, Scale("BackPanel"));
		Click("Quit");
		Assert.True(Host.Quitting);
		Click("Play");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuFitsTurnsShowsRegeneratedGooAndQuits () {
		Load("MainMenu");
		Frames(1);
		RectTransform menu = (RectTransform)Obj("MainMenu").transform;
		Assert.Equal(new Vector2(720, 1280), menu.sizeDelta);
		Host.Orient(DeviceOrientation.LandscapeLeft);
		Frames(1);
		Assert.Equal(new Vector2(1280, 720), menu.sizeDelta);
		Assert.Equal(270, menu.eulerAngles.z, 2);
		Assert.Equal(270, Obj("Windows").transform.eulerAngles.z, 2);
		Assert.True(Obj("LevelsRow").GetComponent<GridLayoutGroup>().enabled);
		Assert.False(menu.GetComponent<GridLayoutGroup>().enabled);
		Player().GooLeft = 2;
		GooUpdated(Player(), TimeSpan.FromHours(1));
		Frames(600);
		Assert.Equal("7", Obj("Lives").GetComponentInChildren<Text>().text);
		Click("Quit");
		Frames(31);
		Assert.Equal(1, Scale("QuitWindow"));
		Click("Quit", 2);
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void TurningBackToPortraitRestoresTheGrid () {
		Load("MainMenu");
		Host.Orient(DeviceOrientation.LandscapeRight);
		Frames(1);
		ScrollRect scroll = Obj("MainMenu").GetComponent<ScrollRect>();
		Assert.True(scroll.enabled);
		scroll.normalizedPosition = new Vector2(0.5f, 0);
		Host.Orient(DeviceOrientation.PortraitUpsideDown);
		Frames(1);
		Assert.Equal(180, scroll.transform.eulerAngles.z, 2);
		Assert.Equal(new Vector2(720, 1280), ((RectTransform)scroll.transform).sizeDelta);
		Assert.True(scroll.GetComponent<GridLayoutGroup>().enabled);
		Assert.False(scroll.enabled);
		Assert.Equal(Vector2.zero, scroll.normalizedPosition);
		Assert.False(Obj("LevelsRow").GetComponent<ContentSizeFitter>().enabled);
	}

	[Fact]
	public void LevelButtonsUnlockInTurnAndOpenTheirInfo () {
		Load("MainMenu");
		Frames(1);
		SetupLevelButton[] buttons = LevelButtons();
		Assert.Equal(new[] { true, true, true, false }, buttons.Select(b => b.GetComponent<UnityEngine.UI.Button>().interactable));
		Assert.Equal(new[] { 2, 3, 0, 0 }, buttons.Select(FullStars));
		Assert.Equal("2", buttons[1].GetComponentInChildren<Text>().text);
		buttons[1].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Frames(61);
		Assert.Equal(Vector3.zero, Obj("LevelInfoWindow").transform.position);
		Assert.Equal(1, Scale("BlockingCanvas"));
		Assert.Equal(3, FullStars(Obj("LevelInfoWindow").transform));
	}

	[Fact]
	public void SavedStarsStayAndShowOnlyOnUnlockedLevels () {
		SaveLoad.SaveFile = new SaveFile();
		SaveLoad.SaveFile.AddLevelDetails(new LevelInfo { Name = "Level1", IsComplete = true, Stars = 3 });
		SaveLoad.SaveFile.AddLevelDetails(new LevelInfo { Name = "Level3", Stars = 4 });
		Load("MainMenu");
		Frames(1);
		SetupLevelButton[] buttons = LevelButtons();
		Assert.Equal(new[] { true, true, false, false }, buttons.Select(b => b.GetComponent<UnityEngine.UI.Button>().interactable));
		Assert.Equal(3, FullStars(buttons[0]));
		Assert.Equal(0, FullStars(buttons[2]));
	}

	[Fact]
	public void ClosingTheInfoWindowPutsItBackAndHidesTheBlocker () {
		Load("MainMenu");
		Frames(1);
		Click("LevelSelectButton(Clone)");
		Frames(61);
		Click("Close");
		Frames(61);
		Assert.Equal(new Vector3(0, 2000, 0), Obj("LevelInfoWindow").transform.position);
		Assert.Equal(0, Scale("BlockingCanvas"));
		Assert.Equal(0, Obj("BlockingCanvas").GetComponent<Image>().color.a);
	}

	[Fact]
	public void LevelCellsFitTheScreen () {
		Load("MainMenu");
		Frames(1);
		GridLayoutGroup grid = Obj("MainMenu").GetComponent<GridLayoutGroup>(), row = Obj("LevelsRow").GetComponent<GridLayoutGroup>();
		Assert.Equal(new Vector2(216, 216), grid.cellSize);
		Host.SetScreen(900, 1200);
		Frames(1);
		Assert.Equal(new Vector2(270, 270), grid.cellSize);
		Assert.Equal(new Vector2(30, 30), grid.spacing);
		Host.Orient(DeviceOrientation.LandscapeLeft);
		Frames(1);
		Assert.Equal(new Vector2(675, 675), row.cellSize);
		Assert.Equal(new Vector2(90, 90), row.spacing);
	}

	[Fact]
	public void PlayingALevelSpendsOneGooAndLoadsIt () {
		Load("MainMenu");
		Frames(1);
		Click("LevelSelectButton(Clone)");
		Frames(61);
		Click("PlayLevel");
		Assert.NotNull(Obj("Loading"));
		SaveLoad.SaveFile = null;
		Assert.Equal(9, Player().GooLeft);
		Frames(2);
		Assert.True(Obj("LoadingBar").GetComponent<Slider>().value > 0);
		Frames(3);
		Assert.Equal("BlobEbird", Application.loadedLevelName);
	}

	[Fact]
	public void WithOneGooLeftTheNoGooWindowShowsInstead () {
		Load("MainMenu");
		Frames(1);
		Player().GooLeft = 1;
		NoRemainingGooController noGoo = Find<NoRemainingGooController>();
		noGoo.EnableOnPlay();
		Assert.Equal(1, Obj("NoGooWindow").transform.Find("BackPanel").localScale.x);
		noGoo.DisableWhenComplete();
		Click("LevelSelectButton(Clone)");
		Frames(61);
		Click("PlayLevel");
		Frames(31);
		Assert.Equal(1, Scale("NoGooWindow"));
		Assert.Equal(1, Obj("NoGooWindow").transform.Find("BackPanel").localScale.x);
		Assert.Equal(1, Player().GooLeft);
		Assert.Null(Obj("Loading"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void QuickOptionsOpenToggleMusicAndClose () {
		Load("MainMenu");
		Frames(1);
		Click("Options");
		Frames(31);
		Assert.Equal(1, Scale("QuickOptions"));
		Click("Music");
		Assert.Equal(Obj("Music").GetComponent<ToggleButton>().DisabledColor, Obj("Music").GetComponent<Image>().color);
		SaveLoad.SaveFile = null;
		Assert.False(SaveLoad.SaveFile.Settings.MusicOn);
		Click("Options");
		Frames(31);
		Assert.Equal(0, Scale("QuickOptions"));
	}

	[Fact]
	public void TogglesStartFromTheSaveAndFlipTheirOwnSetting () {
		SaveLoad.SaveFile.Settings.MusicOn = false;
		Load("MainMenu");
		Frames(1);
		Assert.NotEqual(Color.white, Obj("Music").GetComponent<Image>().color);
		Assert.Equal(Color.white, Obj("SoundEffects").GetComponent<Image>().color);
		Click("Options");
		Frames(31);
		Click("Music");
		Assert.Equal(Color.white, Obj("Music").GetComponent<Image>().color);
		Find<QuickOptionsMenu>().ToggleSoundEffects();
		Assert.False(SaveLoad.SaveFile.Settings.SoundEffectsOn);
		Assert.True(SaveLoad.SaveFile.Settings.MusicOn);
		Find<QuickOptionsMenu>().ToggleMusic();
		Assert.False(SaveLoad.SaveFile.Settings.MusicOn);
		Assert.False(SaveLoad.SaveFile.Settings.SoundEffectsOn);
	}
}
