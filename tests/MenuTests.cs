/*
 * Tests the first scene's menus and the loading screen, and holds GameTest, the base of both test
 * classes. The engine's scene, invokes, coroutines and preferences live in static fields, so tests
 * run one at a time. GameTest's constructor, which runs before each test, resets that state,
 * captures the console and starts the example.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example anew on the first scene, with nothing saved, and plays
/// through its commands.</summary>
public abstract class GameTest {
	/// <summary>
	/// Holds everything printed since the test began; tests search it for sound and OpenURL lines.
	/// </summary>
	protected readonly StringWriter output = new StringWriter();

	protected GameTest() {
		// Re-running the static constructor reassigns the field initializers of Constants, such as
		// LevelsName, the per-level tables and soundStatus.
		typeof(Constants).TypeInitializer.Invoke(null, null);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// Set before Start, so that output printed while the first scene starts is captured too.
		Console.SetOut(output);
		Program.Start();
	}

	protected static void Run(params string[] commands) { foreach (var command in commands) Program.Do(command); }
	/// <summary>
	/// Uses the implicit bool of Object: true when an active object carries the tag.
	/// </summary>
	protected static bool Has(string tag) => GameObject.FindGameObjectWithTag(tag);
	protected static GameObject Find(string name) => GameObject.Find(name);
}

public class MenuTests : GameTest {
	[Fact]
	public void StartOpensTheMainMenuOrAfterNextLevelSelectionWithOneAdsManager() {
		Assert.True(Has("MainMenu"));
		Assert.Single(GameObject.FindGameObjectsWithTag("AdsManager"));
		// With this flag set, a second Start opens level selection instead of the main menu.
		// LoadLevel destroys the previous objects first, yet exactly one AdsManager must remain.
		Constants.isComingForNextLevel = true;
		Program.Start();
		Assert.True(Has("LevelSelection"));
		Assert.False(Has("MainMenu"));
		Assert.Single(GameObject.FindGameObjectsWithTag("AdsManager"));
	}

	[Fact]
	public void PlayOpensLevelSelection() {
		Run("click PlayButton");
		Assert.True(Has("LevelSelection"));
		Assert.False(Has("MainMenu"));
	}

	[Fact]
	public void RateUsAndMoreAppsOpenTheStore() {
		Run("click RateUsButton", "click MoreAppsButton");
		Assert.Contains("OpenURL market://details?id=com.example.carwars", output.ToString());
		Assert.Contains("OpenURL market://search?q=pub:Example+Publisher", output.ToString());
	}

	[Fact]
	public void SoundMutesTheCameraAndSwapsTheSpritesThenUndoes() {
		var music = Find("Camera").GetComponent<AudioSource>();
		Run("click SoundButton");
		Assert.True(music.mute);
		Assert.Equal("soundoff", Find("SoundIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("soundoff", Find("SoundButton").GetComponent<UIImageButton>().pressedSprite);
		Run("click SoundButton");
		Assert.False(music.mute);
		Assert.Equal("sound", Find("SoundIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("sound", Find("SoundButton").GetComponent<UIImageButton>().hoverSprite);
	}

	[Fact]
	public void OnlyUnlockedLevelsOpenBackReturnsAndStartLoadsTheCurrentLevel() {
		// With nothing saved, level 2 is locked: the click changes nothing and CurrentLevel stays
		// 0.
		Run("click PlayButton", "click 2");
		Assert.True(Has("LevelSelection"));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel", 0));
		Run("click BackButton");
		Assert.True(Has("MainMenu"));
		Run("click PlayButton", "click 1");
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 0));
		Assert.Equal("Level1", Constants.levelToLoad);
		Assert.True(Find("Loading(Clone)"));
		Assert.False(Has("LevelSelection"));

		// With CurrentLevel 3 saved, StartButton picks LevelsName[3].
		PlayerPrefs.SetInt("CurrentLevel", 3);
		Program.Start();
		Run("click PlayButton", "click StartButton");
		Assert.Equal("Level3", Constants.levelToLoad);
	}

	[Fact]
	public void TheSelectedLevelsButtonPulses() {
		PlayerPrefs.SetInt("CurrentLevel", 2);
		Program.Start();
		Run("click PlayButton");
		// Over 70 frames, the selected button's x scale must peak between 1.15 and 1.16 and settle
		// near 1 after frame 40. Button 1, which is not selected, stays at 1.
		var scales = Enumerable.Range(0, 70).Select(_ => { Engine.Frame(); return Find("2").transform.localScale.x; }).ToList();
		Assert.InRange(scales.Max(), 1.15f, 1.16f);
		Assert.InRange(scales.Skip(40).Min(), 0.99f, 1.01f);
		Assert.Equal(1, Find("1").transform.localScale.x);
	}

	[Fact]
	public void LoadingShowsProgressThenOpensTheLevel() {
		// Three frames in, the label, the bar and the circle show half the load. A z of 357 is a
		// 3-degree turn back, wrapped into 0..360.
		Run("click PlayButton", "click 1", "wait 0.05");
		Assert.Equal("50%", Find("Progress").GetComponent<UILabel>().text);
		Assert.Equal(0.5f, Find("Bar").GetComponent<UIFilledSprite>().fillAmount);
		Assert.Equal(357, Find("Circle").transform.eulerAngles.z, 3);
		Run("wait 0.05");
		// The level has replaced the first scene, taking the loading screen and StartGame with it.
		Assert.False(Find("Loading(Clone)"));
		Assert.False(Find("StartGame"));
		// One frame after RestartButton, the level's Map is gone.
		Run("wait 0.1", "send Player OnTriggerExit Sea", "click RestartButton", "wait 0.02");
		Assert.False(Find("Map"));
	}
}
