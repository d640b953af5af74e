/*
 * Checks name registration, score submission, bad-word replacement, name display and the history
 * and points tables against the fixture's local game server. ServerDown before loading points
 * GAME_SERVER at a dead port to exercise the offline path.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests : GameTest {
	[Fact]
	public void NewUserIsRegisteredAndSubmitsThreeScoresAndThreeDailyScoresWithTheKeysHash() {
		Load("IntroScene");
		RectTransform screen = Find<RectTransform>("RegesterUserScreen");
		Assert.Equal(new Vector2(0, 0), screen.anchoredPosition);

		GameManager._obj.m_userName = "rahul";
		Click("RegesterUserScreen", "ContinueGame");

		Assert.Equal("rahul", PlayerPrefs.GetString("m_pname"));
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Assert.NotEqual("", PlayerPrefs.GetString("m_did"));
		Assert.Equal(new Vector2(10000, 10000), screen.anchoredPosition);
		Assert.Equal("Welcome rahul", Find<Text>("WelcomeText").text);
		// Each submitted score must carry the lowercase hex SHA-1 of "0" followed by the saved
		// key. Six such lines are expected, three of them daily.
		string hash = Convert.ToHexStringLower(SHA1.HashData(Encoding.ASCII.GetBytes("0" + PlayerPrefs.GetString("m_key"))));
		string[] scores = Runner.Printed.Where(l => l.StartsWith("[server] score") && l.Contains("\"hash\":\"" + hash + "\"")).ToArray();
		Assert.Equal(6, scores.Length);
		Assert.Equal(3, scores.Count(l => l.Contains("\"daily\":\"1\"")));
	}

	[Theory]
	[InlineData(true, "my damn team", "my dame team")]
	[InlineData(false, "my damn team", "my damn team")]
	[InlineData(true, "you suck", "you rock")]
	[InlineData(true, "my idiot team", "my fool team")]
	[InlineData(true, "   sachin", "???")]
	public void NameTakesTheServersAndTheBuiltInBadWordsPairedWordAndLeadingBlanksGiveQuestionMarks(bool serverUp, string typed, string saved) {
		if (!serverUp) ServerDown();
		Load("IntroScene");
		GameManager._obj.m_userName = typed;
		Click("RegesterUserScreen", "ContinueGame");
		Assert.Equal(saved, PlayerPrefs.GetString("m_pname"));
	}

	[Fact]
	public void RegisteredUserStartsWithTheNameScreenAwayAndTheNameShownCut() {
		Registered("sachin ramesh tendulkar");
		Load("IntroScene");
		Assert.Equal(10000, Find<RectTransform>("RegesterUserScreen").anchoredPosition.x);
		// Each word is capitalised, and the name is cut to 15 characters followed by "..".
		Assert.Equal("Welcome Sachin Ramesh T..", Find<Text>("WelcomeText").text);
		Assert.False(Printed("[server] register"));
	}

	[Fact]
	public void SavedNameThatNeverRegisteredIsRegisteredOnStart() {
		PlayerPrefs.SetString("m_pname", "rohit");
		Load("IntroScene");
		// A saved name without the registered flag triggers a register call with the device id and
		// the name, and the flag is then set.
		Assert.True(Printed("[server] register " + SystemInfo.deviceUniqueIdentifier + " rohit"));
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
	}

	[Theory]
	[InlineData(true, 9)]
	[InlineData(false, 8)]
	public void HistoryRowsComeFromTheServerOrWithItDownFromTheBundledResource(bool serverUp, int rows) {
		if (!serverUp) ServerDown();
		Load("IntroScene");
		Load("IPLHistory");
		RectTransform content = Find<RectTransform>("Content");
		Assert.Equal(rows, content.childCount);
		// Height is 63 per row beyond the first four: 9 rows give 315 and 8 give 252.
		Assert.Equal(63 * (rows - 4), content.sizeDelta.y);
		Assert.Equal(new[] { "Rajasthan Royals", "Chennai Super Kings", "2008", "Won by 3 wickets" }, Texts(content.GetChild(0)));
	}

	[Fact]
	public void HistorySecondVisitUsesTheCacheAndFourRowsOrFewerKeepTheContentSize() {
		Load("IntroScene");
		Load("IPLHistory");
		// The cache is cut to one row and the server is taken down, so the second visit can only
		// use the cache. One row, being four or fewer, leaves the height at 0.
		ThirdParties.i.iplHistoryData.RemoveRange(1, 8);
		ServerDown();
		Load("IntroScene");
		Load("IPLHistory");
		Assert.Equal(1, Find<Transform>("Content").childCount);
		Assert.Equal(0, Find<RectTransform>("Content").sizeDelta.y);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PointsTableShowsTheServersEightTeamsOrStaysEmptyWhenItIsDown(bool serverUp) {
		if (!serverUp) ServerDown();
		Load("IntroScene");
		Load("IPLPoints");
		// Offline, all nine cells of Strip_8 are empty strings and the table holds no entries.
		string[] expected = serverUp ? new[] { "8", "Rising Pune Supergiants", "14", "2", "12", "0", "0", "4", "-0.904" } : new string[9].Select(_ => "").ToArray();
		Assert.Equal(expected, Texts(Find<Transform>("Strip_8")));
		Assert.Equal(serverUp ? 8 : 0, ThirdParties.i.iplPointsTable.Count);
	}

	static string[] Texts(Transform row) => Enumerable.Range(0, row.childCount).Select(i => row.GetChild(i).GetComponent<Text>().text).ToArray();
}
