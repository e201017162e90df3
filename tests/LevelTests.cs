/*
 * Checks one level's rules through the example's commands, then reads components and the captured
 * output. The constructor starts from GameTest's fresh first scene and enters level 1. Each test
 * places objects, sets velocities and sends collision and trigger messages by hand, since nothing
 * in the engine moves or collides on its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each test plays level 1 from the level selection.</summary>
public class LevelTests : GameTest {
	/// <summary>
	/// Six frames, the same count after which LoadingShowsProgressThenOpensTheLevel finds the
	/// loading screen replaced by the level.
	/// </summary>
	public LevelTests() => Run("click PlayButton", "click 1", "wait 0.1");

	/// <summary>
	/// The slider clamps its value to 0..1, so health never reads below zero.
	/// </summary>
	static float Health => Find("HealthBar").GetComponent<UISlider>().sliderValue;
	static string Label(string name) => Find(name).GetComponent<UILabel>().text;

	[Fact]
	public void ParkingAlignedAndSlowInTheLotClearsTheLevelOnce() {
		// None of these three poses clears the level. Each differs in one way from the accepted
		// pose: z 52 instead of 50.5, then the car's yaw equal to the lot's, then speed 5.
		Run("place Player 10 0 52 0 90 0", "send Player OnTriggerStay ParkingLot");
		Run("place Player 10 0 50.5 0 0 0", "send Player OnTriggerStay ParkingLot");
		Run("place Player 10 0 50.5 0 90 0", "speed Player 0 0 5", "send Player OnTriggerStay ParkingLot");
		Assert.False(Has("LevelCompleteMenu"));
		// A lot yaw of 350 against a car yaw of 90 is a 100-degree difference.
		Run("place ParkingLot 10 0 50 0 350 0", "speed Player 0 0 1", "send Player OnTriggerStay ParkingLot");
		Assert.False(Has("LevelCompleteMenu"));
		Run("place Player 10 0 50.5 0 5 0", "place ParkingLot 10 0 50 0 275 0", "send Player OnTriggerStay ParkingLot", "send Player OnTriggerStay ParkingLot");
		Assert.Single(GameObject.FindGameObjectsWithTag("LevelCompleteMenu"));
		Assert.Single(output.ToString().Split('\n'), line => line.Trim() == "WinningSound plays winning");
		// This passes level 1's 60 s (timePerLevel[1]); a cleared level must not then fail.
		Run("wait 61");
		Assert.False(Has("GameOverMenu"));
	}

	[Fact]
	public void LeavingTheSeaFails() {
		Run("send Player OnTriggerExit Sea");
		Assert.True(Has("GameOverMenu"));
		Assert.Contains("FailSound plays fail", output.ToString());
	}

	[Fact]
	public void HitsLowerTheHealthWithSmokeSoundAndSpark() {
		Run("speed Opponent1 0 0 50", "send Player OnCollisionEnter Opponent1");
		Assert.Equal(0.9f, Health, 4);
		Assert.DoesNotContain("plays collision", output.ToString());
		Run("speed Player 0 0 10", "send Player OnCollisionEnter ParkingLot");
		Assert.Equal(0.88f, Health, 4);
		Assert.Contains("CollisionSound plays collision", output.ToString());
		Assert.True(Find("Spark(Clone)"));
		Assert.False(Find("Smoke"));
		Run("speed Opponent1 0 0 5", "send Player OnCollisionEnter Opponent1");
		Assert.Equal(0.88f, Health, 4);
		Run("speed Player 0 0 0", "speed Opponent1 0 0 200", "send Player OnCollisionEnter Opponent1");
		Assert.Equal(0.48f, Health, 4);
		Assert.True(Find("Smoke"));
	}

	[Fact]
	public void NoHealthDestroysTheCarAndFailsTwoSecondsLater() {
		// 500/500 empties the health. No script on Player has DisablePlayerControllers, hence the
		// printed warning.
		Run("speed Opponent1 0 0 500", "send Player OnCollisionEnter Opponent1");
		Assert.Contains("SendMessage DisablePlayerControllers has no receiver!", output.ToString());
		Assert.True(Find("Fire"));
		Assert.False(Find("WheelColliders"));
		Assert.False(Find("WheelFL").transform.parent);
		Assert.NotNull(Find("WheelRR").GetComponent<BoxCollider>());
		Assert.Equal("Destroyed", Find("Player").tag);
		Assert.True(Constants.isGameOver);
		// 1.9 s is 114 frames, and 0.15 s adds 9 more: the menu appears between 1.9 s and 2.05 s.
		Run("wait 1.9");
		Assert.False(Has("GameOverMenu"));
		Run("wait 0.15");
		Assert.True(Has("GameOverMenu"));
		Assert.Contains("FailSound plays fail", output.ToString());
	}

	[Fact]
	public void ARollPastItsSideGoesBackToZero() {
		// "wait 0.02" runs one frame. A roll of 120 resets to 0, while a roll of 60 is kept.
		Run("place Player 0 0 0 0 0 120", "wait 0.02");
		Assert.Equal(0, Find("Player").transform.eulerAngles.z);
		Run("place Player 0 0 0 0 0 60", "wait 0.02");
		Assert.Equal(60, Find("Player").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void TheTimerCountsDownToGameOver() {
		// Level 1 starts with 60 s; after 60 frames the label reads 59.
		Run("wait 1");
		Assert.Equal("59", Label("TimerLabel"));
		Run("wait 59");
		Assert.Equal("0", Label("TimerLabel"));
		Assert.True(Has("GameOverMenu"));
	}

	[Fact]
	public void FinishLinesInOrderCountLapsAndTheLastCompletesTheLevel() {
		Run("send Player OnTriggerEnter FinishLine0", "send Player OnTriggerEnter FinishLine2", "send Player OnTriggerEnter FinishLine1",
			"send Player OnTriggerEnter FinishLine2", "send Player OnTriggerEnter FinishLine3", "send Player OnTriggerEnter FinishLine0");
		// LapPerLevel[1] is 2, so one full loop through the four lines shows lap 2 of 2.
		Assert.Equal("LAP : 2/2", Label("LapLabel"));
		foreach (var line in new[] { 1, 2, 3, 2, 0 }) Run("send Player OnTriggerEnter FinishLine" + line);
		Assert.False(Has("LevelCompleteMenu"));
		// The menu is not shown at once but is shown after 63 frames.
		Run("wait 1.05");
		Assert.True(Has("LevelCompleteMenu"));
	}

	[Fact]
	public void TheMinimapPlacesAndTurnsPointersAndEndsTheLevelWithNoOpponentLeft() {
		// Map bounds span -100..100 on x and z, and MainMap is 400 wide at (500,300). x 10 maps to
		// 500 + 10/200 * 400 = 520, and z 20 maps to 340. A pointer's z angle is 360 minus the
		// yaw: 30 gives 330, and 270 gives 90.
		Run("place Player 10 0 20 0 30 0", "place Opponent1 -40 0 -20 0 270 0", "destroy Opponent2", "send Map ResetTarget", "wait 0.02");
		var player = Find("PlayerPointer(Clone)").transform;
		var enemy = Assert.Single(Engine.scene, go => go.name == "EnemyPointer(Clone)").transform;
		Assert.Equal((520f, 340f, 330f), (player.position.x, player.position.y, player.eulerAngles.z));
		Assert.Equal((420f, 260f, 90f), (enemy.position.x, enemy.position.y, enemy.eulerAngles.z));
		Run("destroy Opponent1", "send Map ResetTarget", "wait 1.05");
		Assert.False(Find("EnemyPointer(Clone)"));
		Assert.True(Has("LevelCompleteMenu"));
	}

	[Fact]
	public void TheNextLevelStartsWithARunningTimerAndItsOwnLaps() {
		// Level 2 gives 65 s (timePerLevel[2]) and 3 laps (LapPerLevel[2]). Part of the 66 frames
		// go to loading, so the timer shows 64.
		Run("place Player 10 0 50 0 90 0", "send Player OnTriggerStay ParkingLot", "wait 0.02", "click NextButton", "wait 0.1", "click 2", "wait 1.1");
		Assert.Equal("64", Label("TimerLabel"));
		Assert.Equal("LAP : 1/3", Label("LapLabel"));
	}

	[Fact]
	public void EachSoundPlaysOnItsSource() {
		foreach (var message in new[] { "PlayCollisionAudio", "PlayWinningAudio", "PlayDestructionAudio", "PlayFailAudio" }) Run("send Camera " + message);
		// The four sounds print in the order sent, each on its own source.
		Assert.Equal(new[] { "CollisionSound plays collision", "WinningSound plays winning", "DestructionSound plays destruction", "FailSound plays fail" },
			output.ToString().Trim().Split('\n').Select(line => line.Trim()));
	}

	[Fact]
	public void TheArrowTurnsTenDegreesASecond() {
		float before = Find("Arrow").transform.eulerAngles.y;
		Run("wait 1");
		// Sixty frames lower the yaw by 10.
		Assert.Equal(before - 10, Find("Arrow").transform.eulerAngles.y, 2);
	}
}
