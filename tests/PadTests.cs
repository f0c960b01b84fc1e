/*
 * Drives the menus with game-pad keys and checks the focus index, the scale of the focused button
 * and what the action and back buttons do. Every press goes through Game.Pad. WithPad names one
 * joystick before the menus are built and runs an extra frame.
 */
using UnityEngine;
using Xunit;

public class PadTests
{
	static menus WithPad()
	{
		Game.Fresh();
		Input.joystickNames = new[] { "Game pad" };
		menus m = Game.Menus();
		Game.Frames(1);
		return m;
	}

	[Fact]
	public void TheDPadMovesTheFocusAndAAndBAct()
	{
		menus m = WithPad();
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.DownArrow);
		Assert.Equal(2, m.focus_index);
		// The focused button is drawn 1.1 times larger, 0.396 against 0.36.
		Assert.Equal(0.396f, m.main_butt[2].localScale.x);
		Assert.Equal(0.36f, m.main_butt[0].localScale.x);
		// JoystickButton0 acts on the focused button, here opening the options. JoystickButton1
		// then goes back and saves the control mode that the right arrow changed.
		Game.Pad(KeyCode.JoystickButton0);
		Assert.True(Game.Shown(m.options_buttA[1]));
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.RightArrow);
		Assert.Equal(1, m.ControlMode);
		Game.Pad(KeyCode.JoystickButton1);
		Assert.True(Game.Shown(m.main_butt[2]));
		Assert.Equal(1, PlayerPrefs.GetInt("Control Mode"));
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.DownArrow);
		Assert.Equal(4, m.focus_index);
		Game.Pad(KeyCode.JoystickButton0);
		// JoystickButton0 on focus 4 opens the quit dialog, where left and then JoystickButton0
		// quits.
		Assert.True(Game.Shown(m.quit_butt[1]));
		Game.Pad(KeyCode.LeftArrow);
		Game.Pad(KeyCode.JoystickButton0);
		Assert.Contains("quit", Engine.Outside);
	}

	[Fact]
	public void OnStore5UpFromOptionsBackSkipsTheHiddenControlModeArrows()
	{
		Game.Fresh();
		Input.joystickNames = new[] { "Game pad" };
		menus m = Levels.Menus();
		// Store 5 forces control mode 6 and hides the mode arrows.
		m.Config.Store = 5;
		Game.Frames(2);
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.JoystickButton0);
		Game.Pad(KeyCode.DownArrow);
		Game.Pad(KeyCode.LeftArrow);
		Assert.Equal(2, m.focus_index);
		// Up from focus 2 goes straight to focus 0, skipping the hidden arrows. Left there leaves
		// the forced mode 6 unchanged.
		Game.Pad(KeyCode.UpArrow);
		Assert.Equal(0, m.focus_index);
		Game.Pad(KeyCode.LeftArrow);
		Assert.Equal(6, m.ControlMode);
	}

	[Fact]
	public void AHeldDirectionMovesTheFocusOnce()
	{
		menus m = WithPad();
		// Holding down for five frames moves the focus only one step.
		Input.SetKey(KeyCode.DownArrow, true);
		Game.Frames(5);
		Input.SetKey(KeyCode.DownArrow, false);
		Game.Frames(1);
		Assert.Equal(1, m.focus_index);
	}

	[Fact]
	public void TheCupsLevelsAreBrowsedWithTheDPad()
	{
		menus m = WithPad();
		Game.Pad(KeyCode.JoystickButton0);
		Assert.True(Game.Shown(m.challengeRoot_butt[2]));
		Game.Pad(KeyCode.JoystickButton0);
		Assert.Equal("1/30", Game.Text(m.challenge_butt[3]));
		// Left from 1/30 wraps to the locked 30/30. Right, pressed after the picture slide has
		// finished, returns to 1/30.
		Game.Pad(KeyCode.LeftArrow);
		Assert.Equal("30/30", Game.Text(m.challenge_butt[3]));
		Assert.Equal("track locked", Game.Tex(m.track_inst));
		Game.Frames(12);
		Game.Pad(KeyCode.RightArrow);
		Game.Frames(12);
		// The first JoystickButton0 moves the focus to index 2. The second starts level 1/30,
		// stored as ChallengeLevel 0.
		Game.Pad(KeyCode.JoystickButton0);
		Assert.Equal(2, m.focus_index);
		Game.Pad(KeyCode.JoystickButton0);
		Assert.Contains("level loaded: 2", Engine.Outside);
		Assert.Equal(0, PlayerPrefs.GetInt("ChallengeLevel"));
	}

	[Fact]
	public void AConnectedMogaDrivesTheMenusAndSetsItsControlMode()
	{
		Game.Fresh();
		menus m = Levels.Menus();
		// Without a MogaControllerManager object, the menus see no Moga.
		Assert.False(m.isMogaConnected);
		Engine.Unload();
		var moga = new GameObject("MogaControllerManager");
		moga.AddComponent<Moga_Input>();
		// The manager object is built before the menus, so they find it connected; with store 1
		// that sets control mode 5.
		moga.AddComponent<Moga_ControllerManager>().connected = true;
		m = Levels.Menus();
		m.Config.Store = 1;
		Game.Frames(2);
		Assert.True(m.isMogaConnected);
		Assert.Equal(5, m.ControlMode);
		// Joystick1Button7 moves the focus, Joystick1Button14 acts and Joystick1Button13 goes
		// back.
		Game.Pad(KeyCode.Joystick1Button7);
		Game.Pad(KeyCode.Joystick1Button7);
		Game.Pad(KeyCode.Joystick1Button14);
		Assert.True(Game.Shown(m.options_buttA[1]));
		Game.Pad(KeyCode.Joystick1Button13);
		Assert.True(Game.Shown(m.main_butt[2]));
	}
}
