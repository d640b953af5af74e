/*
 * Covers back-key navigation from menus, matches and the IPL screens, the banner and sound state a
 * menu sets up, the sound toggle and the source each play method uses. Each test loads IntroScene
 * first so the kept singletons exist. It then loads the scene under test and presses Escape or
 * sends button messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Theory]
	[InlineData("GameOverScene", "IntroScene")]
	[InlineData("TeamSelection", "IntroScene")]
	[InlineData("MatchSelection", "TeamSelection")]
	public void BackFromAMenuClosesItsMoreGamesViewFirstThenGoesBack(string scene, string previous) {
		Load("IntroScene");
		Load(scene);
		ButtonHandler._obj.b_isMoreGamesOn = true;
		ButtonHandler._obj.scrollView.SetActive(true);
		Back();
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.False(ButtonHandler._obj.scrollView.activeSelf);
		Back();
		Assert.Equal(previous, Application.loadedLevelName);
	}

	[Fact]
	public void BackInAMatchPausesThenResumesAndOnTheSaveMeScreenStopsAllSoundsForGameOver() {
		Load("IntroScene");
		Load("KKR");
		// In a match the first press pauses by setting the time scale to 0 and the second resumes
		// at 1. On the save-me screen a press stops eight sounds and goes to GameOverScene.
		Back();
		Assert.True(Time.timeScale == 0 && GameManager._obj.b_isGamePaused);
		Back();
		Assert.True(Time.timeScale == 1 && !GameManager._obj.b_isGamePaused);
		GameManager._obj.b_isSaveMeScreen = true;
		Back();
		Assert.Equal(8, Count("[sound] stop"));
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("IPLSchedule", "ViewResult", 1)]
	[InlineData("IPLTeams", "TeamDetail", 1)]
	[InlineData("IPLHistory", null, 1)]
	[InlineData("IPLPoints", null, 1)]
	[InlineData("IPLPoints", null, 0)]
	public void BackFromTheIplScreensClosesTheOpenViewElseShowsTheInterstitialWhenAdsAreOnAndGoesToIntroScene(string scene, string view, int fullscreenAds) {
		Load("IntroScene");
		Load(scene);
		ThirdParties.i.isFullscreenAdActive = fullscreenAds;
		ThirdParties.i.b_isInterstitialLoaded = true;
		if (view != null) {
			// Both flags are set so the same step serves the schedule and the teams screens.
			ThirdParties.i.b_isViewResultOn = ThirdParties.i.b_isTeamViewOn = true;
			Back();
			Assert.Null(GameObject.Find(view));
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Back();
		Assert.Equal(fullscreenAds == 1, Printed("[ads] show interstitial"));
		Assert.Equal("IntroScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("TeamSelection", 1, "[ads] banner show banner")]
	[InlineData("TeamSelection", 0, "[ads] banner hide")]
	[InlineData("GameOverScene", 1, "[ads] banner show banner")]
	[InlineData("GameOverScene", 0, "[ads] banner hide")]
	public void MenuShowsOrHidesTheBannerShowsTheSoundStateAndResetsTheTimeScale(string scene, int banner, string bannerLine) {
		// musicOn 1 is expected to show the SoundOff icon and hide SoundOn. The time scale of 0
		// set before loading must come back as 1.
		PlayerPrefs.SetInt("musicOn", 1);
		Load("IntroScene");
		ThirdParties.i.isBannerActiveOutgame = banner;
		Time.timeScale = 0;
		Load(scene);
		Assert.Contains(bannerLine, Runner.Printed);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("SoundOn"));
		Assert.NotNull(GameObject.Find("SoundOff"));
	}

	[Fact]
	public void SoundButtonFlipsMusicOnTheIconsAndEverySourcesMuteAndBack() {
		Load("IntroScene");
		Load("TeamSelection");
		// The first press sets musicOn to 1, shows SoundOff and mutes every source. The second
		// press reverses all three.
		foreach (bool on in new[] { false, true }) {
			Click("SoundManagaer", "soundOnOff");
			Assert.Equal(on ? 0 : 1, PlayerPrefs.GetInt("musicOn"));
			Assert.Equal(on, GameObject.Find("SoundOn") != null);
			Assert.Equal(!on, GameObject.Find("SoundOff") != null);
			Assert.All(SoundManagaer._obj.gameSFX, source => Assert.Equal(!on, source.mute));
		}
	}

	[Theory]
	[InlineData(0, "intro_music", 0.35f)]
	[InlineData(1, "intro_music_2", 0.25f)]
	public void IntroMusicPicksClipAndSpatialBlendByDefault(int preference, string clip, float blend) {
		Load("IntroScene");
		// DEFAULT 0 plays intro_music at spatial blend 0.35, and 1 plays intro_music_2 at 0.25.
		PlayerPrefs.SetInt("DEFAULT", preference);
		SoundManagaer._obj.PlayIntroMusic();
		Assert.Equal(blend, SoundManagaer._obj.gameSFX[0].spatialBlend);
		Assert.Contains("[sound] play Music " + clip, Runner.Printed);
	}

	[Theory]
	[InlineData("PlayBallHitSound", "BallHit")]
	[InlineData("PlaySixHitSound", "Six")]
	[InlineData("PlayMileStoneSound", "MileStone")]
	[InlineData("PlayCrowdSound", "Crowd")]
	public void EachPlayMethodPlaysItsSource(string method, string source) {
		Load("IntroScene");
		GameObject.Find("SoundManagaer").SendMessage(method);
		// Exactly one sound line may print, so each method plays only its own source.
		Assert.Equal(new[] { "[sound] play " + source }, Runner.Printed.Where(l => l.StartsWith("[sound]")));
	}
}
