/*
 * Drives the intro scene and checks its timed and back-key behaviour: the promo overlay, the yoyo
 * and slide animations, the day or night background, the preloader timeout and the order in which
 * Escape closes overlays. Each test loads the scene and advances simulated time with Runner.Run or
 * Runner.Frames. It then reads component state, PlayerPrefs or the lines Runner.Printed collected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IntroSceneTests : GameTest {
	[Fact]
	public void BackClosesPromoLeaderboardMoreGamesAndNameScreenOneAPressThenShowsTheInterstitialThenTheExitAlert() {
		Registered("anil");
		Load("IntroScene");
		// Waiting 0.6 s lets the promo scale up (see the promo test below), so the first Back
		// finds the promo open on top.
		Runner.Run(0.6f);
		GameManager gm = GameManager._obj;
		gm.b_isLeaderboardOn = true;
		LeaderboardData._obj.leaderboardPanel.SetActive(true);
		ButtonHandler._obj.b_isMoreGamesOn = true;
		ButtonHandler._obj.scrollView.SetActive(true);
		Click("RegesterUserScreen", "EditName");
		// With an interstitial marked loaded, the fifth press is expected to show it, and the exit
		// alert only comes on the sixth.
		ThirdParties.i.b_isInterstitialLoaded = true;

		// Each press closes only the topmost open layer, in this order: promo, leaderboard, more
		// games, name screen. The assert after each press checks that the next layer is still
		// open.
		Back();
		Assert.False(gm.b_isFullScreenOn);
		Assert.Null(GameObject.Find("FullScreenAdd"));
		Assert.True(gm.b_isLeaderboardOn);
		Back();
		Assert.False(gm.b_isLeaderboardOn || LeaderboardData._obj.leaderboardPanel.activeSelf);
		Assert.True(ButtonHandler._obj.b_isMoreGamesOn);
		Back();
		Assert.False(ButtonHandler._obj.b_isMoreGamesOn || ButtonHandler._obj.scrollView.activeSelf);
		Assert.True(gm.m_isEnterNameOn);
		Back();
		// The name screen is hidden by moving it off-screen to (10000, 10000), not by deactivating
		// it.
		Assert.Equal(new Vector2(10000, 10000), Find<RectTransform>("RegesterUserScreen").anchoredPosition);
		Assert.False(gm.m_isEnterNameOn || Printed("[ads] show"));
		Back();
		Assert.True(Printed("[ads] show interstitial"));
		Assert.False(Printed("[dialog] alert"));
		Back();
		Assert.True(Printed("[dialog] alert Exit Game? Are you sure? [Quit] [Cancel]"));
	}

	[Fact]
	public void MainBackgroundShowsTheNightBackgroundOnlyAtNight() {
		// The hour is read before loading so the expectation uses the same clock. Hours 18 to 23
		// and 0 to 6 count as night, e.g. hour 6 gives night_bg and hour 7 gives day_bg.
		int hour = DateTime.Now.Hour;
		Load("IntroScene");
		Assert.Equal(hour >= 18 || hour <= 6 ? "night_bg" : "day_bg", Find<Image>("mainBG").sprite.name);
	}

	[Fact]
	public void PromoScalesUpAfterHalfASecondScalesDownOnNoAndShowsOncePerRun() {
		Registered("anil");
		Load("IntroScene");
		Transform promo = GameObject.Find("FullScreenAd").transform;
		// The promo is still at scale 0 at 0.4 s and fully at 1 by 0.6 s, so it appears between
		// the two.
		Runner.Run(0.4f);
		Assert.Equal(0, promo.localScale.x);
		Runner.Run(0.2f);
		Assert.Equal(1, promo.localScale.x);
		Click("FullScreenAd", "OnClickNo");
		Runner.Run(0.2f);
		Assert.Equal(0, promo.localScale.x);

		// A second load in the same run stays at scale 0 even after 0.6 s, because the promo shows
		// once per run.
		Load("IntroScene");
		Runner.Run(0.6f);
		Assert.Equal(0, GameObject.Find("FullScreenAd").transform.localScale.x);
	}

	/// <summary>
	/// FULL_COUNT picks which of two promos shows and is advanced with wrap when one is shown. 0
	/// shows promo_1 and saves 1, and 1 shows promo_2 and saves 0. 2 also falls back to promo_1 and
	/// saves 1.
	/// </summary>
	[Theory]
	[InlineData(0, "promo_1", "com.example.promo1", 1)]
	[InlineData(1, "promo_2", "com.example.promo2", 0)]
	[InlineData(2, "promo_1", "com.example.promo1", 1)]
	public void PromoShowsTheNextInTurnWrappingAndYesOpensTheOneShown(int fullCount, string image, string package, int nextCount) {
		Registered("anil");
		PlayerPrefs.SetInt("FULL_COUNT", fullCount);
		Load("IntroScene");
		Runner.Run(0.6f);
		Assert.Equal(image, Find<Image>("GameIcon").sprite.name);
		Assert.Equal(nextCount, PlayerPrefs.GetInt("FULL_COUNT"));
		Click("FullScreenAd", "OnClickYes");
		Assert.True(Printed("[device] open market://details?id=" + package));
	}

	[Theory]
	[InlineData("promos off")]
	[InlineData("no internet")]
	[InlineData("unregistered")]
	public void PromoShowsNothingWhenPromosAreOffOrOfflineOrForAnUnregisteredUser(string why) {
		// The first load creates the singletons so the switch can be set on them. The second load
		// is the one under test.
		Load("IntroScene");
		if (why != "unregistered") Registered("anil");
		if (why == "promos off") ThirdParties.i.isPromoAdActive = 0;
		if (why == "no internet") Application.internetReachability = NetworkReachability.NotReachable;
		Load("IntroScene");
		Runner.Run(0.6f);
		Assert.False(GameManager._obj.b_isFullScreenOn);
		Assert.Equal(0, GameObject.Find("FullScreenAd").transform.localScale.x);
	}

	[Fact]
	public void YoyoBouncesShowsTheNextGameInTurnWrappingAndOpensItsLink() {
		Load("IntroScene");
		Transform yoyo = GameObject.Find("YoYoController").transform;
		Vector3 scale = yoyo.localScale;
		// A single frame already changes the scale, so the bounce runs every frame.
		Runner.Frames(1);
		Assert.NotEqual(scale, yoyo.localScale);
		// By 1.6 s the yoyo has moved to its second game with the rope repositioned. A fresh load
		// at 0.6 s expects yoyo_1 again.
		Runner.Run(1.6f);
		Assert.Equal("yoyo_2", Find<Image>("YoYoController").sprite.name);
		Assert.Equal(new Vector2(-53, -191), Find<RectTransform>("Rope").anchoredPosition);
		Click("YoYoController", "OnYoyoClicked");
		Assert.True(Printed("[device] open market://details?id=com.example.yoyo2"));
		Assert.True(Printed("[analytics] Flurry event=Yoyo Click: Yoyo Game 2") && Printed("[analytics] GA screen=Yoyo Click: Yoyo Game 2"));

		Load("IntroScene");
		Runner.Run(0.6f);
		Assert.Equal("yoyo_1", Find<Image>("YoYoController").sprite.name);
	}

	[Fact]
	public void SlidesTakeTurnsSlidingInHoldingFourSecondsAndSlidingOut() {
		Load("IntroScene");
		GameObject slide = GameObject.Find("Slide");
		SpriteRenderer shown = slide.GetComponent<SpriteRenderer>();
		// The first slide settles by 0.7 s and still sits at x 0 with the same sprite at 4.2 s. At
		// 4.7 s it is sliding out toward positive x, and at 5.7 s the next slide is in place.
		Runner.Run(0.7f);
		string first = shown.sprite.name;
		Runner.Run(3.5f);
		Assert.Equal(0, slide.transform.position.x);
		Assert.Equal(first, shown.sprite.name);
		Runner.Run(0.5f);
		Assert.True(slide.transform.position.x > 0);
		Runner.Run(1f);
		Assert.Equal(0, slide.transform.position.x);
		// Index 6 is the digit after "slide_". (n % 3) + 1 names the next slide with wrap, e.g.
		// slide_3 is followed by slide_1.
		Assert.Equal("slide_" + ((first[6] - '0') % 3 + 1), shown.sprite.name);
	}

	[Fact]
	public void PreloaderShowsAProgressDialogThatHidesItselfAfterFifteenSeconds() {
		Load("IntroScene");
		GameManager._obj.ShowPreloader("Loading", "Please wait");
		Assert.True(Printed("[dialog] progress Loading Please wait"));
		// Hide lines already printed are counted first so only the increase is checked. It must
		// not happen by 14.9 s and must happen by 15.1 s.
		int hidden = Count("[dialog] progress hidden");
		Runner.Run(14.9f);
		Assert.Equal(hidden, Count("[dialog] progress hidden"));
		Runner.Run(0.2f);
		Assert.Equal(hidden + 1, Count("[dialog] progress hidden"));
	}
}
