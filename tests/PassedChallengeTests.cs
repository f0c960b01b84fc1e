/*
 * Simulates coming back from a challenge race, then checks the sequence the menus play.
 * BackFromRace writes the cup, the passed count, awake_id 2 and IsPassed before the menus are
 * built. The passed count goes under ChallengePassed for cup 0 and under ChallengePassedII
 * otherwise.
 */
using UnityEngine;
using Xunit;

public class PassedChallengeTests
{
	static menus BackFromRace(int cup, int passed, int isPassed = 1)
	{
		Game.Fresh();
		PlayerPrefs.SetInt("ChallengeCup", cup);
		PlayerPrefs.SetInt(cup == 0 ? "ChallengePassed" : "ChallengePassedII", passed);
		PlayerPrefs.SetInt("awake_id", 2);
		PlayerPrefs.SetInt("IsPassed", isPassed);
		return Game.Menus();
	}

	[Fact]
	public void APassedLevelIsStampedUnlocksItsCarAndMovesToTheNextLevel()
	{
		menus m = BackFromRace(0, 3);
		// Both flags are reset to 0 on the first frame.
		Assert.Equal(0, PlayerPrefs.GetInt("awake_id"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsPassed"));
		Assert.Contains("analytics screen: Passed_1_3", Engine.Outside);
		// The cup opens on the level just passed, 3/30, with its race button hidden while the
		// sequence runs.
		Assert.Equal("3/30", Game.Text(m.challenge_butt[3]));
		Assert.False(Game.Shown(m.challenge_butt[2]));
		// At 30 frames the stamp shows with its sound, and at 59 the unlock car dialog shows for
		// car 1. The view stays on 3/30 until that dialog is closed.
		Game.Frames(30);
		Assert.True(Game.Shown(m.challenge_butt[13]));
		Assert.True(m.stamp_sound.isPlaying);
		Game.Frames(29);
		Assert.True(Game.Shown(m.unlockcar_butt[1]));
		Assert.Equal("car 1", Game.Tex(m.unlockcar_butt[3]));
		Game.Frames(20);
		Assert.Equal("3/30", Game.Text(m.challenge_butt[3]));
		Game.Click(m.unlockcar_butt[1]);
		Assert.False(Game.Shown(m.unlockcar_butt[1]));
		// 30 frames after the dialog closes, the cup moves on to 4/30 and shows the race button
		// again.
		Game.Frames(30);
		Assert.Equal("4/30", Game.Text(m.challenge_butt[3]));
		Assert.Equal("dot passed", Game.Tex(m.dot_arr[2]));
		Assert.Equal("dot selected", Game.Tex(m.dot_arr[3]));
		Assert.True(Game.Shown(m.challenge_butt[2]));
	}

	[Fact]
	public void ANewTrackInCupIIShowsTheUnlockTrackDialog()
	{
		menus m = BackFromRace(1, 5);
		// In cup II the fifth passed level unlocks track 4 instead of a car, and Escape closes
		// that dialog.
		Game.Frames(60);
		Assert.True(Game.Shown(m.unlocktrk_butt[1]));
		Assert.Equal("track 4", Game.Tex(m.unlocktrk_butt[3]));
		Assert.False(Game.Shown(m.unlockcar_butt[1]));
		Game.Key(KeyCode.Escape);
		Assert.False(Game.Shown(m.unlocktrk_butt[1]));
	}

	[Fact]
	public void TheSixthPassedLevelOfCupIAsksForARating()
	{
		menus m = BackFromRace(0, 6);
		Game.Frames(60);
		Assert.True(Game.Shown(m.rate_butt[1]));
		Game.Click(m.rate_butt[1]);
		Assert.Contains("URL opened: " + m.Config.rate_link, Engine.Outside);
		Assert.False(Game.Shown(m.rate_butt[1]));
	}

	[Fact]
	public void TheLastLevelOfTheCupShowsTheCredits()
	{
		// After the last level, 61 frames bring the credits in place of the cup screen, and the
		// showroom car exists.
		menus m = BackFromRace(0, 30);
		Assert.Equal("30/30", Game.Text(m.challenge_butt[3]));
		Game.Frames(61);
		Assert.True(Game.Shown(m.credits_butt[1]));
		Assert.False(Game.Shown(m.challenge_butt[0]));
		Assert.False(m.dot_arr[0].gameObject.activeInHierarchy);
		Assert.NotNull(m.mycar);
	}

	[Fact]
	public void ALostChallengeReturnsToTheCup()
	{
		// With IsPassed 0 the cup reopens on the level just raced, ready to start, and no Passed
		// screen is logged.
		menus m = BackFromRace(0, 2, 0);
		Assert.Equal("3/30", Game.Text(m.challenge_butt[3]));
		Assert.True(Game.Shown(m.challenge_butt[2]));
		Assert.DoesNotContain(Engine.Outside, o => o.StartsWith("analytics screen: Passed"));
	}
}
