/*
 * Checks that adding ChallengeList to a bare object fills both cups' level tables, 30 and 35
 * levels. Cup I's first level must be a one-lap race on track 0 with car 0.
 */
using UnityEngine;
using Xunit;

public class ChallengeDataTests
{
	[Fact]
	public void ChallengeListAddedToAnObjectHoldsBothCups()
	{
		Game.Fresh();
		var list = new GameObject("ChallengeList").AddComponent<ChallengeList>();
		Assert.Equal(30, list.All_Challenges[0].levels.Length);
		Assert.Equal(35, list.All_Challenges[1].levels.Length);
		Challenge first = list.All_Challenges[0].levels[0];
		Assert.Equal(0, first.game_type);
		Assert.Equal(1, first.GameLaps);
		Assert.Equal(0, first.track_id);
		Assert.Equal(0, first.car_id[0]);
	}
}
