using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IntroSceneTests : GameTest {
	[Fact]
	public void BackWithThePromoOpenHidesItAndDoesNothingMore() {
		Registered("anil");
		Load("IntroScene");
		Runner.Run(0.6f);
		Assert.True(GameManager._obj.b_isFullScreenOn);
		ThirdParties.i.b_isInterstitialLoaded = true;

		Back();
		Assert.False(GameManager._obj.b_isFullScreenOn);
		Assert.Null(GameObject.Find("FullScreenAdd"));
		Assert.True(ThirdParties.i.b_isInterstitialLoaded);
		Assert.False(Printed("[dialog] alert"));
	}

	[Fact]
	public void BackClosesTheNameScreenThatEditNameOpenedAndDoesNothingMore() {
		Registered("anil");
		Load("IntroScene");
		GameManager._obj.b_fullScreenGameShown = true;
		Click("RegesterUserScreen", "EditName");
		RectTransform screen = Find<RectTransform>("RegesterUserScreen");
		Assert.Equal(new Vector2(0, 0), screen.anchoredPosition);

		Back();
		Assert.Equal(new Vector2(10000, 10000), screen.anchoredPosition);
		Assert.False(GameManager._obj.m_isEnterNameOn);
		Assert.False(Printed("[dialog] alert"));
	}

	[Fact]
	public void MainBackgroundShowsTheNightBackgroundOnlyAtNight() {
		int hour = DateTime.Now.Hour;
		Load("IntroScene");
		Assert.Equal(hour >= 18 || hour <= 6 ? "night_bg" : "day_bg", Find<Image>("mainBG").sprite.name);
	}
}
