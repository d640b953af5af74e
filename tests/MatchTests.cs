/*
 * Checks match scoring and the game over screen: achievement bands, the team player a match scene
 * activates, how wickets end a match, and what the last wicket saves. It also covers the analytics
 * score band, interstitial timing and star rows. Tests set GameManager fields after loading
 * IntroScene so its singleton exists. They then load a match or game over scene and compare
 * printed lines and saved values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest {
	/// <summary>
	/// Each case feeds one value to one achievement check, which reports only the highest band
	/// reached, e.g. 199 reports INDIVIDUAL_100 with 40 points. Hat-tricks fire at exactly 3 and 6,
	/// so 4 reports nothing.
	/// </summary>
	[Theory]
	[InlineData("SingleWicket", 49, null, 0)]
	[InlineData("SingleWicket", 50, "INDIVIDUAL_50", 20)]
	[InlineData("SingleWicket", 99, "INDIVIDUAL_50", 20)]
	[InlineData("SingleWicket", 100, "INDIVIDUAL_100", 40)]
	[InlineData("SingleWicket", 199, "INDIVIDUAL_100", 40)]
	[InlineData("SingleWicket", 200, "INDIVIDUAL_200", 100)]
	[InlineData("HattrickFour", 3, "HAT_TRICK_FOURS", 10)]
	[InlineData("HattrickFour", 4, null, 0)]
	[InlineData("HattrickFour", 6, "DOUBLE_HAT_TRICK_FOURS", 20)]
	[InlineData("HattrickSix", 3, "HAT_TRICK_SIXES", 10)]
	[InlineData("HattrickSix", 6, "DOUBLE_HAT_TRICK_SIXES", 20)]
	[InlineData("GameScore", 99, null, 0)]
	[InlineData("GameScore", 100, "CENTURY", 20)]
	[InlineData("GameScore", 200, "DOUBLE_TON", 50)]
	[InlineData("GameScore", 399, "TRIPLE_TON", 100)]
	[InlineData("GameScore", 400, "QUAD_TON", 150)]
	[InlineData("GameScore", 500, "FIVE_TON", 200)]
	public void EachAchievementReportsTheOneBandItsSummaryGives(string achievement, int value, string id, int points) {
		Load("IntroScene");
		GameManager gm = GameManager._obj;
		// GAME_SCORE is set in every case because ACH_GameScore takes no argument.
		gm.GAME_SCORE = value;
		if (achievement == "SingleWicket") gm.ACH_SingleWicketScore(value);
		else if (achievement == "HattrickFour") gm.ACH_HattrickFour(value);
		else if (achievement == "HattrickSix") gm.ACH_HattrickSix(value);
		else gm.ACH_GameScore();

		string[] reported = Runner.Printed.Where(l => l.StartsWith("[achievement]")).ToArray();
		if (id == null) {
			Assert.Empty(reported);
		} else {
			// Exactly one achievement line must appear, always with progress 100. A separate log
			// line must end in the band's points.
			Assert.Equal("[achievement] ACHIEVEMENT_ID_" + id + " 100", Assert.Single(reported));
			Assert.Contains(Runner.Printed, l => l.StartsWith("Achievement : ") && l.EndsWith(" " + points));
		}
	}

	[Theory]
	[InlineData("IND", "Player_IND")]
	[InlineData("WI", "Player_WI")]
	[InlineData("MI", null)]
	public void MatchSceneActivatesTheSelectedTeamsPlayerAndSizesTheView(string team, string player) {
		Load("IntroScene");
		GameManager._obj.SELECTED_TEAM = team;
		Load("RCB");
		Assert.Equal(player == null ? new string[0] : new[] { player }, Find<PlayerSelection>("PlayerSelection").players.Where(p => p.activeSelf).Select(p => p.name));
		// The view height is fixed at 5 units and the width follows the aspect ratio, e.g. 1920 by
		// 1080 gives about 8.889.
		Assert.Equal(5f * Screen.width / Screen.height, GameManager._obj.SCREEN_SIZE.x, 3);
		Assert.Equal(5f, GameManager._obj.SCREEN_SIZE.y, 3);
	}

	[Fact]
	public void BowledBallTakesAWicketPlaysBothSoundsAndAnimatesTheHandUntilTheLastWicketEndsTheMatch() {
		Load("IntroScene");
		// With three wickets, the first two hits keep the match scene and the third moves to
		// GameOverScene. Loading the match also zeroes the 99 carried in.
		GameManager._obj.WICKETS_SELECTED = 3;
		GameManager._obj.GAME_SCORE = 99;
		Load("DD");
		Assert.Equal(0, GameManager._obj.GAME_SCORE);
		Animator hand = Find<Animator>("Hand");
		Hit();
		Assert.Contains("[sound] play Bowled", Runner.Printed);
		Assert.Contains("[sound] play BowledStumps", Runner.Printed);
		// The hand takes its catch pose on the hit and returns to normal one second later.
		Assert.True(hand.GetBool("catch"));
		Runner.Run(1f);
		Assert.True(hand.GetBool("normal") && !hand.GetBool("catch"));
		Hit();
		Assert.Equal("DD", Application.loadedLevelName);
		Hit();
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	static void Hit() {
		// Simulates the ball reaching the wicket by sending the trigger message with a new
		// collider named ballHit. It then lets three frames pass so a scene change can complete.
		GameObject.Find("RotateHand").SendMessage("OnTriggerEnter2D", new GameObject("ballHit").AddComponent<Collider2D>());
		Runner.Frames(3);
	}

	/// <summary>
	/// Balls are runs, W for a wicket, or runs*count for repeats. 4 4 6 4 4 reports nothing because
	/// the six breaks the row of fours. 30 W 30 W never reaches 50 since the last wicket, while 30
	/// 40 reaches 70 and reports INDIVIDUAL_50.
	/// </summary>
	[Theory]
	[InlineData("4*25", "HAT_TRICK_FOURS DOUBLE_HAT_TRICK_FOURS 25_FOURS")]
	[InlineData("6*25", "HAT_TRICK_SIXES DOUBLE_HAT_TRICK_SIXES 25_SIXES")]
	[InlineData("4 4 6 4 4", "")]
	[InlineData("30 W 30 W", "")]
	[InlineData("30 40 W", "INDIVIDUAL_50")]
	public void UpdateScoreReportsRowsMatchCountsAndTheRunsSinceTheLastWicket(string balls, string reported) {
		Load("IntroScene");
		GameManager._obj.WICKETS_SELECTED = 5;
		Load("MI");
		foreach (string[] ball in balls.Split(' ').Select(b => b.Split('*')))
			for (int n = ball.Length > 1 ? int.Parse(ball[1]) : 1; n > 0; n--)
				PlayerController._obj.UpdateScore(ball[0] == "W" ? 0 : int.Parse(ball[0]), ball[0] == "W" ? 1 : 0);
		// Substring(15) strips the 15-character "ACHIEVEMENT_ID_" prefix, leaving only the band
		// names in report order.
		Assert.Equal(reported, string.Join(" ", Runner.Printed.Where(l => l.StartsWith("[achievement]")).Select(l => l.Split(' ')[1].Substring(15))));
	}

	/// <summary>
	/// 50 runs then a wicket end the match. The best in wickets_1 keeps the larger score (40
	/// becomes 50, 60 stays) and the total grows by 50. MASTER_BLASTER is reported only when this
	/// game takes the total past 10000: 9951 to 10001 reports it, but 9950 to 10000 and 10001 to
	/// 10051 do not.
	/// </summary>
	[Theory]
	[InlineData(40, 9950, 50, 10000, false)]
	[InlineData(60, 9951, 60, 10001, true)]
	[InlineData(60, 10001, 60, 10051, false)]
	public void LastWicketKeepsTheBestAddsToTheTotalAndReportsMasterBlasterGoingPast10000(int best, int total, int keptBest, int keptTotal, bool masterBlaster) {
		PlayerPrefs.SetInt("wickets_1", best);
		PlayerPrefs.SetInt("TOTAL_GAME_SCORE", total);
		Load("IntroScene");
		Load("GL");
		PlayerController._obj.UpdateScore(50, 0);
		PlayerController._obj.UpdateScore(0, 1);
		Runner.Frames(3);
		Assert.Equal("GameOverScene", Application.loadedLevelName);
		Assert.Equal(keptBest, PlayerPrefs.GetInt("wickets_1"));
		Assert.Equal(keptTotal, PlayerPrefs.GetInt("TOTAL_GAME_SCORE"));
		Assert.Equal(keptTotal, GameManager._obj.TOTAL_GAME_SCORE);
		Assert.Equal(1, GameManager._obj.gamePlayCount);
		Assert.Equal(masterBlaster, Printed("ACHIEVEMENT_ID_MASTER_BLASTER"));
		Assert.Equal("Best : " + keptBest, Find<Text>("bestScore_1").text);
	}

	/// <summary>
	/// Edges are checked on both sides, e.g. 10 falls in 0-10 and 11 in 11-25. Scores above 10000
	/// log "Master Blaster!" instead of a range.
	/// </summary>
	[Theory]
	[InlineData(0, "0")]
	[InlineData(10, "0-10")]
	[InlineData(11, "11-25")]
	[InlineData(10000, "5001-10000")]
	[InlineData(10001, "Master Blaster!")]
	public void GameOverLogsTheScoreBandToBothAnalyticsAndPlaysTheIntroMusic(int score, string band) {
		Load("IntroScene");
		GameManager._obj.GAME_SCORE = score;
		GameManager._obj.SELECTED_TEAM = "MI";
		GameManager._obj.WICKETS_SELECTED = 3;
		Load("GameOverScene");
		Assert.Contains("[analytics] Flurry event=Team MI 3 wickets Score : " + band, Runner.Printed);
		Assert.Contains("[analytics] GA screen=Team MI 3 wickets Score : " + band, Runner.Printed);
		Assert.Contains("[sound] play Music intro_music", Runner.Printed);
	}

	/// <summary>
	/// With fullscreen ads on, play count 1 loads an interstitial and keeps the count. Count 2
	/// shows it and resets the count to 0, and count 3 does nothing. The 1.8 s check proves nothing
	/// happens before two seconds.
	/// </summary>
	[Theory]
	[InlineData(1, 1, "load", 1)]
	[InlineData(1, 2, "show", 0)]
	[InlineData(1, 3, null, 3)]
	[InlineData(0, 1, null, 1)]
	public void GameOverRequestsTheInterstitialOneGameEarlyAndShowsItAtTheFrequencyTwoSecondsAfterStart(int fullscreenAds, int played, string ad, int playedAfter) {
		Load("IntroScene");
		ThirdParties.i.isFullscreenAdActive = fullscreenAds;
		ThirdParties.i.b_isInterstitialLoaded = true;
		GameManager._obj.gamePlayCount = played;
		Load("GameOverScene");
		Runner.Run(1.8f);
		Assert.False(Printed(" interstitial"));
		Runner.Run(0.3f);
		Assert.Equal(ad == null ? new string[0] : new[] { "[ads] " + ad + " interstitial" }, Runner.Printed.Where(l => l.EndsWith(" interstitial")));
		Assert.Equal(playedAfter, GameManager._obj.gamePlayCount);
	}

	/// <summary>
	/// Stars count the thresholds reached, out of five slots, e.g. one wicket gives one star at 9
	/// and five at 150, and three wickets give one at 74 and two at 75. Saved bests use star or
	/// star_empty sprites, while the animated game row switches slots on or off.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 0, false)]
	[InlineData(1, 9, 1, false)]
	[InlineData(1, 150, 5, false)]
	[InlineData(3, 74, 1, false)]
	[InlineData(3, 75, 2, false)]
	[InlineData(5, 1049, 4, false)]
	[InlineData(3, 160, 3, true)]
	[InlineData(3, 0, 0, true)]
	public void StarsShowAsManyAsTheThresholdsTheBestOrTheAnimatedGamesScoreReaches(int wickets, int score, int stars, bool animated) {
		PlayerPrefs.SetInt("wickets_" + wickets, animated ? 0 : score);
		Load("IntroScene");
		GameManager._obj.WICKETS_SELECTED = wickets;
		GameManager._obj.GAME_SCORE = animated ? score : 0;
		Load("GameOverScene");
		Transform row = GameObject.Find(animated ? "StarController_Game" : "StarController_" + wickets).transform;
		Transform[] slots = Enumerable.Range(0, 5).Select(row.GetChild).ToArray();
		if (animated) Assert.Equal(Enumerable.Range(0, 5).Select(i => i < stars), slots.Select(s => s.gameObject.activeSelf));
		else Assert.Equal(Enumerable.Range(0, 5).Select(i => i < stars ? "star" : "star_empty"), slots.Select(s => s.GetComponent<Image>().sprite.name));
	}
}
