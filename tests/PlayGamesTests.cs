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
		Game.Click(m.main_butt[7]);
		Assert.Equal(new[] { "signed in", "leaderboard shown" }, Engine.Outside);
		Engine.Outside.Clear();
		Game.Click(m.main_butt[8]);
		Assert.Equal(new[] { "achievements shown" }, Engine.Outside);
	}

	[Fact]
	public void ProgressIsReportedForTheAchievementsThatTheProgressEarns()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Authenticated", 1);
		PlayerPrefs.SetInt("ChallengePassed", 15);
		PlayerPrefs.SetInt("ChallengePassedII", 5);
		Social.localUser.authenticated = true;
		Game.Menus();
		string[] reported = Engine.Outside.Where(o => o.StartsWith("progress reported: ")).Select(o => o.Substring(19)).ToArray();
		Assert.Equal(new[] { "ACHIEVEMENT_ID_0 100", "ACHIEVEMENT_ID_1 100", "ACHIEVEMENT_ID_2 100", "ACHIEVEMENT_ID_7 100" }, reported);

		Game.Fresh();
		PlayerPrefs.SetInt("Authenticated", 1);
		PlayerPrefs.SetInt("ChallengePassed", 30);
		PlayerPrefs.SetInt("ChallengePassedII", 35);
		Social.localUser.authenticated = true;
		Game.Menus();
		Assert.Equal(9, Engine.Outside.Count(o => o.StartsWith("progress reported: ")));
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
