/*
 * Checks sign-in to the games service and the achievement progress reported on the first menu
 * frame, through the strings the engine records in Engine.Outside.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayGamesTests
{
	[Fact]
	public void TheFirstStartSignsInAndKeepsTheStateInPlayerPrefs()
	{
		Game.Fresh();
		Game.Menus();
		// The first start signs in and saves Authenticated 1, but with nothing passed it reports
		// no progress.
		Assert.Equal(1, PlayerPrefs.GetInt("Authenticated"));
		Assert.True(Social.localUser.authenticated);
		Assert.DoesNotContain(Engine.Outside, o => o.StartsWith("progress"));
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInFirstWhenSignedOut()
	{
		Game.Fresh();
		menus m = Game.Menus();
		Social.localUser.authenticated = false;
		Engine.Outside.Clear();
		// While signed out, the leaderboard button signs in before showing. The achievements
		// button then shows at once, because the first click left the user signed in.
		Game.Click(m.main_butt[7]);
		Assert.Equal(new[] { "signed in", "leaderboard shown" }, Engine.Outside);
		Engine.Outside.Clear();
		Game.Click(m.main_butt[8]);
		Assert.Equal(new[] { "achievements shown" }, Engine.Outside);
	}

	static string[] ReportedWhenSignedIn(int passed, int passedII)
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Authenticated", 1);
		PlayerPrefs.SetInt("ChallengePassed", passed);
		PlayerPrefs.SetInt("ChallengePassedII", passedII);
		Social.localUser.authenticated = true;
		Game.Menus();
		// Substring(19) drops the 19-character "progress reported: " prefix, leaving the id and
		// the percent.
		return Engine.Outside.Where(o => o.StartsWith("progress reported: ")).Select(o => o.Substring(19)).ToArray();
	}

	[Fact]
	public void ProgressIsReportedForTheAchievementsThatTheProgressEarns()
	{
		Assert.Equal(new[] { "ACHIEVEMENT_ID_0 100", "ACHIEVEMENT_ID_1 100", "ACHIEVEMENT_ID_2 100", "ACHIEVEMENT_ID_7 100" }, ReportedWhenSignedIn(15, 5));
		// With every level of both cups passed, 9 achievements are reported.
		Assert.Equal(9, ReportedWhenSignedIn(30, 35).Length);
		Assert.Empty(ReportedWhenSignedIn(0, 0));
	}

	[Fact]
	public void NoProgressIsReportedWhenSignedOut()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Authenticated", 0);
		PlayerPrefs.SetInt("ChallengePassed", 15);
		Game.Menus();
		Assert.DoesNotContain(Engine.Outside, o => o.StartsWith("progress") || o == "signed in");
	}
}
