using UnityEngine;
using Xunit;

public class ChallengeTests
{
	static menus CupI(int passed)
	{
		Game.Fresh();
		PlayerPrefs.SetInt("ChallengePassed", passed);
		menus m = Game.Menus();
		Game.Click(m.main_butt[0]);
		Game.Click(m.challengeRoot_butt[2]);
		return m;
	}

	[Fact]
	public void CupIOpensAtTheFirstUnpassedLevelAndStartsIt()
	{
		// With one level passed, the cup opens on level 2 of 30, with the first dot marked passed
		// and the second selected.
		menus m = CupI(1);
		Assert.Equal("cup I", Game.Tex(m.challenge_butt[0]));
		Assert.Equal("2/30", Game.Text(m.challenge_butt[3]));
		Assert.Equal("3", Game.Text(m.challenge_butt[11]));
		Assert.Equal("dot passed", Game.Tex(m.dot_arr[0]));
		Assert.Equal("dot selected", Game.Tex(m.dot_arr[1]));
		Assert.Equal("race", Game.Tex(m.challenge_butt[10]));
		// Starting the level loads level 2 and writes the race setup. ChallengeLevel is
		// zero-based, so level 2/30 is stored as 1, and the passed count is left as it was.
		Game.Click(m.challenge_butt[2]);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Game Type"));
		Assert.Equal(2, PlayerPrefs.GetInt("Car Count"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car ID1"));
		Assert.Equal(0.65f, PlayerPrefs.GetFloat("Car Speed1"));
		Assert.Equal(-3, PlayerPrefs.GetInt("Car Grid0"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengeLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengePassed"));
		Assert.Equal(0, PlayerPrefs.GetInt("ChallengeCup"));
		Assert.Contains("analytics screen: Challenge_1_2", Engine.Outside);
		Assert.Contains(GUI.Drawn, d => d.StartsWith("texture fade"));
	}

	[Fact]
	public void BrowsingWrapsAndSlidesTheTrackPicture()
	{
		menus m = CupI(0);
		// Stepping back from level 1 wraps to 30/30, which is locked with nothing passed. The lock
		// marker shows, challenge_butt[9] is empty and the locked track picture is set at once.
		Game.Click(m.challenge_butt[4]);
		Assert.Equal("30/30", Game.Text(m.challenge_butt[3]));
		Assert.Equal("dot selected", Game.Tex(m.dot_arr[29]));
		Assert.Equal("dot", Game.Tex(m.dot_arr[0]));
		Assert.True(Game.Shown(m.challenge_butt[8]));
		Assert.Equal("", Game.Text(m.challenge_butt[9]));
		Assert.Equal("track locked", Game.Tex(m.track_inst));
		// The track picture slides in over several frames and has reached x 0.501 after 12.
		Game.Frames(12);
		Assert.Equal("track locked", Game.Tex(m.track_butt[6]));
		Assert.Equal(0.501f, m.track_butt[6].position.x);
		// Stepping forward from 30/30 wraps to 1/30, which is open.
		Game.Click(m.challenge_butt[5]);
		Game.Frames(12);
		Assert.Equal("1/30", Game.Text(m.challenge_butt[3]));
		Assert.Equal("track 0", Game.Tex(m.track_butt[6]));
		Assert.False(Game.Shown(m.challenge_butt[8]));
	}

	[Fact]
	public void ALockedLevelDoesNotStart()
	{
		menus m = CupI(2);
		// With the licence bought, only the passed count can lock level 4 when two levels are
		// passed.
		PhoneStore.Licence.bought = true;
		Game.Click(m.challenge_butt[5]);
		Game.Frames(12);
		Assert.Equal("4/30", Game.Text(m.challenge_butt[3]));
		// Starting a locked level loads nothing, plays the negative sound and leaves the lock
		// marker at scale 0.18.
		Game.Click(m.challenge_butt[2]);
		Assert.DoesNotContain("level loaded: 2", Engine.Outside);
		Assert.True(m.neg_sound.isPlaying);
		Assert.Equal(0.18f, m.challenge_butt[8].localScale.x);
	}

	[Fact]
	public void BackLeavesTheCupAndTheChallengeMenu()
	{
		menus m = CupI(0);
		// Escape steps back one screen, from the cup to the cup choice, and hides the dots. The
		// next back button returns to the main menu, where the showroom car exists again.
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(m.challengeRoot_butt[2]));
		Assert.False(Game.Shown(m.challenge_butt[2]));
		Assert.False(m.dot_arr[0].gameObject.activeInHierarchy);
		Game.Click(m.challengeRoot_butt[1]);
		Assert.True(Game.Shown(m.main_butt[0]));
		Assert.NotNull(GameObject.Find("car 0"));
	}
}
