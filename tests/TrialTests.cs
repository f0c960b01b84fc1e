/*
 * Exercises the menus under trial, lite and bought builds, clicking buttons and checking which
 * panels Game.Shown reports. Buy dialogs appear where locked content is chosen, and their buy
 * button either requests a purchase or opens the store link, depending on the build. Levels.Menus
 * is used where the config must change before the first frame runs.
 */
using UnityEngine;
using Xunit;

public class TrialTests
{
	[Fact]
	public void SingleRaceInATrialBuildShowsTheBuyDialogAndAPurchaseRequestLeavesItUnpaid()
	{
		Game.Fresh();
		menus m = Game.Menus();
		Game.Click(m.main_butt[1]);
		// Single race opens the buy dialog instead of the car screen.
		Assert.True(Game.Shown(m.buy_butt[1]));
		Assert.False(Game.Shown(m.car_butt[2]));
		Game.Click(m.buy_butt[1]);
		Assert.Contains("purchase requested", Engine.Outside);
		// Requesting a purchase closes the dialog but leaves the build in trial.
		Assert.True(m.Config.isTrial);
		Assert.False(Game.Shown(m.buy_butt[1]));
		Game.Click(m.main_butt[1]);
		Assert.True(Game.Shown(m.buy_butt[1]));
		// The second buy button dismisses the dialog back to the main menu.
		Game.Click(m.buy_butt[2]);
		Assert.False(Game.Shown(m.buy_butt[1]));
		Assert.True(Game.Shown(m.main_butt[1]));
	}

	[Fact]
	public void ACupILevelPastTheSecondShowsTheBuyDialogInATrialBuild()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("ChallengePassed", 2);
		menus m = Game.Menus();
		Game.Click(m.main_butt[0]);
		Game.Click(m.challengeRoot_butt[2]);
		Game.Click(m.challenge_butt[2]);
		Assert.True(Game.Shown(m.buy_butt[1]));
		Assert.DoesNotContain("level loaded: 2", Engine.Outside);
		// Escape closes the dialog back to the level list.
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(m.challenge_butt[2]));
	}

	[Fact]
	public void CupIIShowsTheBuyDialogInALiteBuildWhoseBuyButtonOpensTheStore()
	{
		Game.Fresh();
		menus m = Levels.Menus();
		m.Config.isTrial = false;
		m.Config.isLite = true;
		// One frame is needed so the lite ad appears before navigating.
		Game.Frames(1);
		Assert.Contains("ad shown", Engine.Outside);
		Game.Click(m.main_butt[0]);
		Game.Click(m.challengeRoot_butt[3]);
		Assert.True(Game.Shown(m.buy_butt[1]));
		Game.Click(m.buy_butt[1]);
		Assert.Contains("URL opened: " + m.Config.buy_link, Engine.Outside);
		Assert.True(Game.Shown(m.challengeRoot_butt[3]));
	}

	[Fact]
	public void TheMainMenusBuyButtonDependsOnTheBuild()
	{
		Game.Fresh();
		menus m = Game.Menus();
		Game.Click(m.main_butt[4]);
		Assert.Contains("purchase requested", Engine.Outside);
		Assert.False(Game.Shown(m.quit_butt[1]));
		m.Config.isTrial = false;
		Game.Click(m.main_butt[4]);
		Assert.True(Game.Shown(m.quit_butt[1]));
	}

	[Fact]
	public void ABoughtGameReachesTheCarScreenThroughUpdateTrial()
	{
		Game.Fresh();
		menus m = Game.Menus();
		// With a bought licence, single race clears isTrial and goes straight to the car screen.
		PhoneStore.Licence.bought = true;
		Game.Click(m.main_butt[1]);
		Assert.False(m.Config.isTrial);
		Assert.True(Game.Shown(m.car_butt[2]));
		Assert.False(Game.Shown(m.buy_butt[1]));
	}
}
