using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest {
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
		gm.GAME_SCORE = value;
		if (achievement == "SingleWicket") gm.ACH_SingleWicketScore(value);
		else if (achievement == "HattrickFour") gm.ACH_HattrickFour(value);
		else if (achievement == "HattrickSix") gm.ACH_HattrickSix(value);
		else gm.ACH_GameScore();

		string[] reported = Runner.Printed.Where(l => l.StartsWith("[achievement]")).ToArray();
		if (id == null) {
			Assert.Empty(reported);
		} else {
			Assert.Equal("[achievement] ACHIEVEMENT_ID_" + id + " 100", Assert.Single(reported));
			Assert.Contains(Runner.Printed, l => l.StartsWith("Achievement : ") && l.EndsWith(" " + points));
		}
	}
}
