/*
 * Drives the gameplay scene through scripted steps and checks the returned log text, the scene
 * objects and the shared Global state. Each test starts with Round or Play and then chains Do
 * calls. The string each call returns is searched for entries such as sound, achievement, score
 * and scene lines, so the assertions depend on those exact phrases. Waits are in seconds, and
 * several checks rely on the total time built up across calls.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class GameplayTests {
	[Fact]
	public void FirstRoundCountsDownThenStartsMusic() {
		// At 1.6 s the first cue has played and the sign is already in its final place, but the
		// music is still held back; the next 2.6 s brings the second cue together with the music.
		string ready = Round("wait 1.6");
		Assert.Contains("sound GetReady1Sfx", ready);
		Vector3 sign = GameObject.Find("GetReady1").transform.localPosition;
		Assert.Equal((0f, 0f, 15.55f), (sign.x, sign.y, sign.z));
		Assert.DoesNotContain("sound Music", ready);
		string go = Do("wait 2.6");
		Assert.Contains("sound GetReady2Sfx", go);
		Assert.Contains("sound Music", go);
		Assert.True(Global.Starting);
	}

	[Fact]
	public void LaterRoundsSkipCountdown() {
		// Crashing and tapping PlayAgain starts a second round, whose first 1.5 s must start the
		// music with no GetReady cue at all.
		Round("wait 4.2", "hit Obstacle(Clone)", "wait 1.6", "tap PlayAgain");
		string again = Do("wait 1.5");
		Assert.Contains("sound Music", again);
		Assert.DoesNotContain("GetReady", again);
	}

	[Fact]
	public void SoundsFollowTheOptions() {
		Play("MainMenu", "tap Option", "tap SoundFX", "tap SoundBgm", "tap Back");
		// With both options switched off, a whole round including a crash must log no sound line
		// at all.
		Assert.DoesNotContain("sound", Do("tap Play", "wait 10", "hit Obstacle(Clone)", "wait 1"));
	}

	[Fact]
	public void SpawnContactSpawnsAboveAndStartsScoring() {
		Round("wait 1");
		// Distance stays empty until the Spawn trigger is hit.
		Assert.Equal("", Text("Distance"));
		Do("hit Spawn", "wait 2");
		Transform[] obstacles = Host.Objects.Where(o => o.name == "Obstacle(Clone)").Select(o => o.transform).ToArray();
		Assert.Equal(2, obstacles.Length);
		// The new obstacle sits exactly 25 units higher, both lie left of zero, and the second is
		// further right.
		Assert.Equal(obstacles[0].position.y + 25, obstacles[1].position.y);
		Assert.True(obstacles[0].position.x < obstacles[1].position.x && obstacles[1].position.x < 0);
		// After 2 s of scoring the readout is 2 M; the later 27.5 s and 0.5 s waits bring the
		// total to 30 s, hence 30 M.
		Assert.Equal("2 M", Text("Distance"));
		Do("hit Tile0");
		// Touching a tile moves it up to y 24.
		Assert.Equal(24, GameObject.Find("Tile0").transform.position.y);
		Do("wait 27.5");
		// By this point only one obstacle remains, so the older one has been removed over time.
		Assert.Single(Host.Objects, o => o.name == "Obstacle(Clone)");
		// The step is switched to 1/60 s for the last half second, and the reading must still land
		// exactly on 30 M.
		Host.Step = 1 / 60.0;
		Do("wait 0.5");
		Assert.Equal("30 M", Text("Distance"));
	}

	[Fact]
	public void EachDistanceAchievementIsReportedOnce() {
		string first = Round("hit Spawn", "wait 10.5");
		// 10.5 s of scoring reports achievement 03 exactly once and not yet 04; a later round
		// running 11 s must not report 03 again.
		Assert.Equal(1, Count(first, "<ACHIEVEMENT_ID_03>"));
		Assert.DoesNotContain("<ACHIEVEMENT_ID_04>", first);
		Do("hit Obstacle(Clone)", "wait 1.6", "tap PlayAgain", "wait 0.1");
		Assert.DoesNotContain("<ACHIEVEMENT_ID_03>", Do("hit Spawn", "wait 11"));
	}

	[Fact]
	public void PauseNearlyStopsTheRoundUntilResumed() {
		Round("hit Spawn", "wait 1", "tap Pause");
		Assert.NotNull(GameObject.Find("PauseUI"));
		string paused = Text("Distance");
		Do("wait 5");
		// While paused, the distance reading does not change across 5 s of waiting.
		Assert.Equal(paused, Text("Distance"));
		Do("tap Resume", "wait 1");
		Assert.Null(GameObject.Find("PauseUI"));
		// Resuming restores a time scale of 1, and the distance starts advancing again.
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(paused, Text("Distance"));
	}

	[Fact]
	public void CrashEndsRoundAndShowsScoreAfterDelay() {
		string crash = Round("hit Spawn", "wait 3", "hit Obstacle(Clone)", "hit Obstacle(Clone)", "wait 1.4");
		// The second obstacle hit must not repeat the crash sound.
		Assert.Equal(1, Count(crash, "sound CrashSfx"));
		Assert.Contains("achievement <ACHIEVEMENT_ID_02> 100%", crash);
		Assert.NotNull(GameObject.Find("Particles"));
		Assert.Null(GameObject.Find("Ring"));
		// At 1.4 s after the crash the fail panel is not yet open; 0.2 s more brings it along with
		// the leaderboard score.
		Assert.Null(GameObject.Find("FailUI"));
		// The score sent is 100 times the meters shown: 3 M is sent as 300.
		Assert.Contains("score 300 to <LEADERBOARD_ID>", Do("wait 0.2"));
		Assert.Equal("3 M", Text("YourScore"));
		Assert.Equal("3 M", Text("BestScore"));
	}

	[Fact]
	public void LowerScoreKeepsTheBest() {
		Round("hit Spawn", "wait 3", "hit Obstacle(Clone)", "wait 1.6", "tap PlayAgain", "wait 0.1", "hit Spawn", "wait 1");
		// A 1 M round after a 3 M best submits nothing to the leaderboard and leaves BestScore at
		// 3 M.
		Assert.DoesNotContain("<LEADERBOARD_ID>", Do("hit Obstacle(Clone)", "wait 1.6"));
		Assert.Equal("1 M", Text("YourScore"));
		Assert.Equal("3 M", Text("BestScore"));
	}

	[Fact]
	public void InterstitialShowsOnFifthCrash() {
		Round();
		for (int crash = 1; crash <= 5; crash++) {
			string round = Do("hit Obstacle(Clone)", "wait 1.6", "tap PlayAgain", "wait 0.1");
			// Only the fifth crash shows the interstitial, and afterward Global.Interstitial is
			// back at 0.
			Assert.Equal(crash == 5, round.Contains("interstitial <INTERSTITIAL_AD_UNIT_ID> shown"));
		}
		Assert.Equal(0, Global.Interstitial);
	}

	[Fact]
	public void PlayAgainMainMenuBackKeyAndExit() {
		Round("hit Obstacle(Clone)", "wait 1.6");
		Assert.Contains("scene Gameplay loaded", Do("tap PlayAgain"));
		Do("wait 0.1", "hit Obstacle(Clone)", "wait 1.6");
		Assert.Contains("scene MainMenu loaded", Do("tap MainMenu"));
		Do("tap Play", "wait 5.8", "tap Pause");
		// Escape while paused returns to the menu and must reset the time scale to 1.
		Assert.Contains("scene MainMenu loaded", Do("key Escape"));
		Assert.Equal(1, Time.timeScale);
		Do("tap Play", "wait 5.8", "hit Obstacle(Clone)", "wait 1.6", "tap Exit");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void ShareWritesPngAndSharesBestScore() {
		Round("hit Spawn", "wait 2", "hit Obstacle(Clone)", "wait 1.6");
		// The share text uses the best score with lowercase meters.
		Assert.Contains("putExtra(EXTRA_TEXT, I just got 2 m jump", Do("tap Share"));
		string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
		// Exactly one PNG file is expected in persistent data, and it is checked by its first four
		// header bytes.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
	}
}
