/*
 * Runs the non-gameplay scenes (Cover, Preload, MainMenu and Loading) through timed waits, taps
 * and slides, and checks the returned log text, the scene objects and the Global flags. The tests
 * cover ad calls, splash and fade timing, press-and-release button behavior, option toggles, Play
 * Games calls and the hand-offs between scenes. Most timing checks bracket an event with one wait
 * just before the expected moment and one just after it.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests {
	[Fact]
	public void CoverFadesPlaysSplashShowsBannerThenOpensMenu() {
		string start = Play("Cover", "wait 0.6");
		Assert.Contains("banner <BANNER_AD_UNIT_ID> loaded", start);
		Assert.Contains("banner <BANNER_AD_UNIT_ID> shown", start);
		Assert.Contains("sound Splash1", start);
		Assert.Contains("animator Splash animasiMain = True", start);
		Assert.Contains("sound Splash2 in 1 s", start);
		Assert.Null(GameObject.Find("Black"));
		// By 6 s the fade object exists and is only partly opaque, and MainMenu loads only within
		// the following 0.6 s.
		Assert.DoesNotContain("scene MainMenu", Do("wait 5.4"));
		Assert.InRange(GameObject.Find("Black").GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f);
		Assert.Contains("scene MainMenu loaded", Do("wait 0.6"));
	}

	[Fact]
	public void AdManagerShowsHidesAndDestroysAds() {
		Assert.Contains("interstitial <INTERSTITIAL_AD_UNIT_ID> loaded", Play("Cover", "wait 0.1"));
		// The three calls are made directly on the instance, and their effects show in the log of
		// the following empty Do.
		AdManager.instance.ShowBigAd();
		AdManager.instance.HideAd();
		AdManager.instance.DestroyAd();
		string ads = Do();
		Assert.Contains("interstitial <INTERSTITIAL_AD_UNIT_ID> shown", ads);
		Assert.Contains("banner <BANNER_AD_UNIT_ID> hidden", ads);
		Assert.Contains("banner <BANNER_AD_UNIT_ID> destroyed", ads);
	}

	[Fact]
	public void MusicKeeperOpensMenuAndSurvivesLoads() {
		string start = Play("Preload", "wait 0.4");
		Assert.Contains("sound Music", start);
		// Music starts in Preload and MainMenu follows between 0.4 s and 0.6 s; the Music object
		// still has its DontDestroyBGM component after Loading opens.
		Assert.DoesNotContain("scene MainMenu", start);
		Assert.Contains("scene MainMenu loaded", Do("wait 0.2"));
		Assert.Contains("scene Loading loaded", Do("tap Play", "wait 1"));
		Assert.NotNull(GameObject.Find("Music").GetComponent<DontDestroyBGM>());
	}

	[Fact]
	public void ButtonActsOnTapAndCancelsOnSlide() {
		Play("MainMenu");
		Transform option = GameObject.Find("Option").transform;
		Input.mousePosition = option.position;
		Input.buttonDown = true;
		// Holding the press over the button for one frame enlarges it to 1.1.
		Host.Frame();
		Assert.Equal(1.1f, option.localScale.x);
		// Sliding off still gives the click sound, but it opens nothing and restores the scale to
		// 1; a real tap then opens OptionUI.
		Assert.Contains("sound Klik", Do("slide Option"));
		Assert.Null(GameObject.Find("OptionUI"));
		Assert.Equal(1, option.localScale.x);
		Assert.Contains("sound Klik", Do("tap Option"));
		Assert.NotNull(GameObject.Find("OptionUI"));
		Assert.Equal(1, GameObject.Find("Option").transform.localScale.x);
	}

	[Fact]
	public void PlayFadesToBlackThenLoads() {
		Play("MainMenu", "wait 1.1");
		Assert.Null(GameObject.Find("Black"));
		Assert.DoesNotContain("scene Loading", Do("tap Play", "wait 0.6"));
		// 0.6 s after Play the screen is fully black, but Loading only arrives within the next 0.1
		// s.
		Assert.True(GameObject.Find("Black").GetComponent<SpriteRenderer>().color.a >= 1);
		Assert.Contains("scene Loading loaded", Do("wait 0.1"));
	}

	[Fact]
	public void OptionsToggleSoundsWithTheirCheckmarks() {
		Play("MainMenu", "tap Option", "tap SoundFX", "tap SoundBgm");
		Assert.False(Global.SfxCondition);
		Assert.False(Global.BgmCondition);
		Assert.Null(GameObject.Find("SfxCentang"));
		Assert.Null(GameObject.Find("BgmCentang"));
		// Reopening the panel keeps the off state, so the checkmark stays hidden until the toggle
		// is tapped again.
		Do("tap Back", "tap Option");
		Assert.Null(GameObject.Find("BgmCentang"));
		Do("tap SoundBgm");
		Assert.True(Global.BgmCondition);
		Assert.NotNull(GameObject.Find("BgmCentang"));
	}

	[Fact]
	public void QuitSignsOutSendsTaskBackAndQuits() {
		string quit = Play("MainMenu", "tap Quit");
		// Carriage returns are stripped, so the three calls must appear in this order on
		// consecutive lines.
		Assert.Contains("Play Games sign-out\ncurrentActivity.moveTaskToBack(True)\nquit", quit.Replace("\r", ""));
		Assert.True(Host.Quit);
	}

	[Fact]
	public void LeaderboardButtonSignsInReportsAndOpensBoard() {
		string start = Play("MainMenu", "wait 0.2");
		Assert.Contains("Play Games activated", start);
		// Within 0.2 s of the menu opening, Play Games is activated, achievement 01 is completed
		// and sign-in is requested.
		Assert.Contains("achievement <ACHIEVEMENT_ID_01> 100%", start);
		Assert.Contains("Play Games sign-in", start);
		Assert.Contains("leaderboard UI", Do("tap Leaderboard"));
	}

	[Fact]
	public void AchievementsButtonOpensAchievementsUnlessSlidOff() {
		Play("MainMenu");
		// Sliding off the achievement button must not open the achievements view.
		Assert.DoesNotContain("achievements UI", Do("slide Achievement"));
		Assert.Contains("achievements UI", Do("tap Achievement"));
	}

	[Fact]
	public void LoadingBouncesInstructionInThenOpensGameplay() {
		Play("Loading", "wait 1");
		Vector3 halfway = GameObject.Find("Instruction").transform.localPosition;
		// Halfway through its 2 s move the instruction is between z 1 and 15, and it ends at z
		// 15.55.
		Assert.InRange(halfway.z, 1, 15);
		Do("wait 1");
		Vector3 end = GameObject.Find("Instruction").transform.localPosition;
		Assert.Equal((0f, 0f, 15.55f), (end.x, end.y, end.z));
		// Gameplay loads between 4.9 s and 5.1 s after Loading starts.
		Assert.DoesNotContain("scene Gameplay", Do("wait 2.9"));
		Assert.Contains("scene Gameplay loaded", Do("wait 0.2"));
	}

	[Fact]
	public void LoadingReturnsToMenuWhenGameStartIsSet() {
		Play("Loading");
		// With GameStart set to 1, the same timer leads back to MainMenu instead.
		Global.GameStart = 1;
		Assert.Contains("scene MainMenu loaded", Do("wait 5.1"));
	}
}
