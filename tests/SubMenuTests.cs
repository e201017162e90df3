/*
 * Drives the game with Run scripts of clicks, waits, placements and sent messages, then checks
 * which scene objects exist, saved PlayerPrefs ints, the timer label and logged output. The
 * constructor opens level 1 before each test, so every test starts in play. Win sends the parking
 * trigger to reach the level-complete menu, and the tests chain menu buttons from there.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Each test plays level 1 from the level selection; Win parks the car.</summary>
public class SubMenuTests : GameTest {
	public SubMenuTests() => Run("click PlayButton", "click 1", "wait 0.1");

	/// <summary>
	/// Places the Player, then sends OnTriggerStay with ParkingLot; the short wait comes before the
	/// caller checks menus or prefs.
	/// </summary>
	static void Win() => Run("place Player 10 0 50 0 90 0", "send Player OnTriggerStay ParkingLot", "wait 0.02");
	/// <summary>
	/// A key that was never saved reads as 0.
	/// </summary>
	static int Pref(string key) => PlayerPrefs.GetInt(key, 0);
	static string Timer => Find("TimerLabel").GetComponent<UILabel>().text;

	[Fact]
	public void LevelClearNextUnlocksAndOpensTheNextLevelRestartReloadsAndMenuGoesHome() {
		Win();
		Assert.Equal(1, Pref("UnlockedLevels"));
		Run("click NextButton", "wait 0.1");
		Assert.True(Has("LevelSelection"));
		Assert.Equal(2, Pref("CurrentLevel"));
		Run("click 2", "wait 0.1");
		Win();
		Run("click NextButton", "wait 0.1", "click 3", "wait 0.1");
		Assert.Equal("Level3", Constants.levelToLoad);
		Win();
		Run("click RestartButton", "wait 0.1");
		Assert.False(Has("LevelCompleteMenu"));
		Assert.Equal(("Level3", "70"), (Constants.levelToLoad, Timer));
		Win();
		Run("click MenuButton", "wait 0.1");
		Assert.True(Has("MainMenu"));

		// Jumps to 14 unlocked levels so level 15 can be played; after winning it, Next leaves
		// UnlockedLevels at 15 and sets CurrentLevel back to 1.
		PlayerPrefs.SetInt("UnlockedLevels", 14);
		Run("click PlayButton", "click 15", "wait 0.1");
		Win();
		Run("click NextButton", "wait 0.1");
		Assert.Equal((15, 1), (Pref("UnlockedLevels"), Pref("CurrentLevel")));
	}

	[Fact]
	public void FailAndPauseMenusRestartGoHomeAndResume() {
		// Leaving the Sea trigger fails the level; after restarting, the timer reads 59 once 1.1
		// seconds have passed.
		Run("send Player OnTriggerExit Sea", "click RestartButton", "wait 1.1");
		Assert.False(Has("GameOverMenu"));
		Assert.Equal("59", Timer);
		Run("send Player OnTriggerExit Sea", "click MenuButton", "wait 0.1");
		Assert.True(Has("MainMenu"));

		// The timer reads 59 after one second of play and stays there while paused; one second
		// after resuming it reads 58.
		Run("click PlayButton", "click 1", "wait 1", "click PauseButton", "wait 1");
		Assert.Equal("59", Timer);
		Run("click ResumeButton", "wait 1");
		Assert.False(Has("PauseMenu"));
		Assert.Equal("58", Timer);
		Run("click PauseButton", "click RestartButton", "wait 1.1");
		Assert.Equal("59", Timer);
		Run("click PauseButton", "click MenuButton", "wait 0.1");
		Assert.True(Has("MainMenu"));
	}

	[Fact]
	public void RateUsLikeAndDislikeRecordTheAnswerAndClose() {
		Win();
		Run("click DisLikeButton");
		Assert.Equal(10, Pref("RateUsStatus"));
		Assert.False(Has("RateUsMenu"));
		PlayerPrefs.SetInt("RateUsStatus", 0);
		Run("click RestartButton", "wait 0.1");
		Win();
		Run("click LikeButton");
		Assert.Contains("OpenURL market://details?id=com.example.demolition.carwars", output.ToString());
		Assert.Equal(10, Pref("RateUsStatus"));
		Assert.False(Has("RateUsMenu"));
		Run("click RestartButton", "wait 0.1");
		Win();
		Assert.True(Has("LevelCompleteMenu"));
		Assert.False(Has("RateUsMenu"));
	}

	[Fact]
	public void RestartMenuAndNextShowAnAd() {
		Win();
		Run("click RestartButton", "wait 0.1");
		Win();
		Run("click NextButton", "wait 0.1", "click 2", "wait 0.1");
		Win();
		Run("click MenuButton");
		// Restart, Next and Menu each log one ad, so three matches are expected.
		Assert.Equal(3, Regex.Matches(output.ToString(), "Ad shown").Count);
	}

	[Fact]
	public void TheSubMenuSlidesDownInThreeSecondsAlsoWhilePaused() {
		Win();
		var subMenu = Find("SubMenu").transform;
		Run("click PauseButton", "wait 1.5");
		// The slide continues while paused: after 1.5 seconds the menu is near 0.46, and after 3
		// seconds it rests at -0.08.
		Assert.Equal(0.46f, subMenu.position.y, 2);
		Run("wait 1.5");
		Assert.Equal(-0.08f, subMenu.position.y, 3);
	}
}
