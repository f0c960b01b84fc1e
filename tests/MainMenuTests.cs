/*
 * Builds the main menu with given PlayerPrefs and store settings and checks what its first frame
 * reads and shows. It also checks the quit dialog, the credits and the page link.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void MainMenuReadsOptionsAndProgressAndTurnsTheShowroomCar()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Control Mode", 2);
		PlayerPrefs.SetFloat("volume_music", 0.4f);
		PlayerPrefs.SetInt("ChallengePassed", 5);
		PlayerPrefs.SetInt("ChallengePassedII", 1);
		PlayerPrefs.SetInt("Car ID0", 3);
		menus m = Game.Menus();
		// The saved options and progress are read on the first frame. The showroom car is the
		// saved car, disabled and without a Rigidbody, and it turns on each later frame.
		Assert.Equal(2, m.ControlMode);
		Assert.Equal(0.4f, m.menu_music.volume);
		Assert.True(m.menu_music.isPlaying);
		Assert.Equal(new[] { 5, 1 }, m.ChallengePassed);
		Assert.Equal("car 3", m.mycar.name);
		Assert.False(m.mycar.Enabled);
		Assert.Null(m.mycar.GetComponent<Rigidbody>());
		Assert.True(Game.Shown(m.main_butt[0]) && Game.Shown(m.trial_butt[0]));
		Quaternion before = m.mycar.transform.rotation;
		Game.Frames(1);
		Assert.NotEqual(before.y, m.mycar.transform.rotation.y);
	}

	[Theory]
	[InlineData(2, 5, 4, 3)]	// store 2 has four control modes: mode 5 is cut to the last
	[InlineData(5, 0, 7, 6)]	// store 5 forces mode 6
	public void ControlModesDependOnTheStore(int store, int saved, int count, int mode)
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Control Mode", saved);
		menus m = Levels.Menus();
		// The store is set after the level is built but before its first frame, so the first frame
		// already sees it.
		m.Config.Store = store;
		Game.Frames(1);
		Assert.Equal(count, m.control_length);
		Assert.Equal(mode, m.ControlMode);
		// Only store 5 replaces main_butt[5] with null_butt.
		Assert.Equal(store == 5, m.main_butt[5] == m.null_butt);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogWhoseButtonsQuitOrGoBack()
	{
		Game.Fresh();
		menus m = Game.Menus();
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(m.quit_butt[1]));
		// quit_butt[2] closes the dialog and quit_butt[1] quits, which the engine records as
		// "quit".
		Game.Click(m.quit_butt[2]);
		Assert.False(Game.Shown(m.quit_butt[1]));
		Game.Key(KeyCode.Escape);
		Game.Click(m.quit_butt[1]);
		Assert.Contains("quit", Engine.Outside);
	}

	[Fact]
	public void CreditsScrollWithTheVersionLabelAndTheRateLink()
	{
		Game.Fresh();
		menus m = Game.Menus();
		Game.Click(m.main_butt[3]);
		Assert.True(Game.Shown(m.credits_butt[1]));
		Assert.Contains(GUI.Drawn, d => d.StartsWith("label \"1.2.3\""));
		float y = m.credits_butt[1].position.y;
		Game.Frames(4);
		// The credits text climbs 0.0025 per frame, so it rises 0.01 over 4 frames.
		Assert.Equal(y + 0.01f, m.credits_butt[1].position.y, 4);
		Game.Click(m.credits_butt[3]);
		Assert.Contains("URL opened: " + m.Config.rate_link, Engine.Outside);
		Game.Click(m.credits_butt[2]);
		Assert.True(Game.Shown(m.main_butt[0]));
		Assert.False(Game.Shown(m.credits_butt[1]));
	}

	[Fact]
	public void CreditsEndByThemselvesWhenTheTextHasScrolledAway()
	{
		Game.Fresh();
		menus m = Game.Menus();
		Game.Click(m.main_butt[3]);
		// With no click at all, 1210 frames are enough for the credits to scroll away and return
		// to the main menu.
		Game.Frames(1210);
		Assert.True(Game.Shown(m.main_butt[0]));
		Assert.False(Game.Shown(m.credits_butt[1]));
	}

	[Fact]
	public void FacebookOpensThePage()
	{
		Game.Fresh();
		menus m = Game.Menus();
		Game.Click(m.main_butt[5]);
		Assert.Contains(Engine.Outside, o => o.StartsWith("URL opened: http://www.facebook.com/"));
	}
}
