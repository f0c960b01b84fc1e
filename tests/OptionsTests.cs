/*
 * Runs the options screen through clicks and mouse drags. It checks that the chosen settings show,
 * are written to PlayerPrefs on leaving and are read again. Options resets the state, sets the
 * store before the first frame and opens the options screen.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
	static menus Options(int store = 7)
	{
		Game.Fresh();
		menus m = Levels.Menus();
		m.Config.Store = store;
		Game.Frames(1);
		Game.Click(m.main_butt[2]);
		return m;
	}

	static void Drag(Transform knob, float toX)
	{
		// Drag presses the mouse on the knob and moves it at most 4 pixels per frame toward toX
		// until it is within 1 pixel, then releases. A 400-pixel move takes 100 frames.
		Input.mousePosition = new Vector3(Screen.width * knob.position.x, Screen.height * knob.position.y, 0);
		Input.SetMouseButton(0, true);
		Game.Frames(1);
		while (Mathf.Abs(Input.mousePosition.x - toX) > 1) {
			Input.mousePosition = new Vector3(Input.mousePosition.x + Mathf.Clamp(toX - Input.mousePosition.x, -4, 4), Input.mousePosition.y, 0);
			Game.Frames(1);
		}
		Input.SetMouseButton(0, false);
		Game.Frames(1);
	}

	[Fact]
	public void OptionsChangedAreSavedOnLeavingAndReadAgain()
	{
		menus m = Options();
		Assert.Null(GameObject.Find("car 0"));
		Game.Click(m.options_buttA[4]);
		Assert.Equal("control mode 1", Game.Tex(m.options_buttA[5]));
		Assert.Equal("checked", Game.Tex(m.options_buttA[7]));	// mode 1 always accelerates
		Game.Click(m.options_buttA[8]);
		Assert.Equal("checked", Game.Tex(m.options_buttA[8]));
		Game.Click(m.options_tab[1]);
		Assert.Equal("tabs Controls|Camera|Sound, Camera on", Game.Tex(m.options_buttB[0]));
		Game.Click(m.options_buttB[3]);
		Assert.Equal("camera mode 2", Game.Tex(m.options_buttB[2]));
		Game.Click(m.options_tab[2]);
		Game.Click(m.options_buttC[5]);
		Assert.Equal("checked", Game.Tex(m.options_buttC[5]));
		// Dragging the sound knob to x 800 and the music knob to x 0 must give volumes of 1 and 0.
		Drag(m.options_buttC[3], 800);
		Assert.Equal(1f, m.menu_sound.volume, 3);
		Drag(m.options_buttC[4], 0);
		Assert.Equal(0f, m.menu_music.volume, 3);
		Game.Click(m.options_buttC[1]);
		Assert.True(Game.Shown(m.main_butt[2]));
		Assert.NotNull(GameObject.Find("car 0"));

		// Unloading without Fresh keeps the PlayerPrefs file, so the rebuilt menu reads back what
		// leaving the options saved.
		Engine.Unload();
		m = Game.Menus();
		Game.Click(m.main_butt[2]);
		Assert.Equal(1, m.ControlMode);
		Assert.Equal("checked", Game.Tex(m.options_buttA[8]));
		Assert.Equal(1f, PlayerPrefs.GetFloat("volume_sfx"), 3);
		Assert.Equal(0f, m.menu_music.volume, 3);
		// At music volume 0 the knob sits at 0.24 of the screen width, the low end of the slider.
		Assert.Equal(0.5f - 0.26f, m.options_buttC[4].position.x, 3);
		Assert.Equal("checked", Game.Tex(m.options_buttC[5]));
		Game.Click(m.options_tab[1]);
		Assert.Equal("camera mode 2", Game.Tex(m.options_buttB[2]));
	}

	[Fact]
	public void ControlModesCycleWithinTheStoresCount()
	{
		menus m = Options();
		// With store 7 the modes wrap at four: one step back from 0 gives 3, and one step forward
		// from 3 gives 0.
		Game.Click(m.options_buttA[3]);
		Assert.Equal(3, m.ControlMode);
		Game.Click(m.options_buttA[4]);
		Assert.Equal(0, m.ControlMode);
		Game.Click(m.options_buttA[7]);
		Assert.Equal("checked", Game.Tex(m.options_buttA[7]));
		Game.Click(m.options_buttA[7]);
		Assert.Equal("unchecked", Game.Tex(m.options_buttA[7]));
	}

	[Fact]
	public void TiltSensitivityIsSetOnItsSlider()
	{
		menus m = Options();
		Game.Click(m.options_buttA[5]);
		Assert.True(Game.Shown(m.tilt_butt[2]));
		Assert.Equal(0.5f, m.tilt_butt[2].position.x, 3);
		Drag(m.tilt_butt[2], 300);
		// The expected value treats 800 pixels as the screen width and the slider as running from
		// 0.24 to 0.76 of it. 300 px is 0.375, and (0.375 - 0.24) / 0.52 ≈ 0.26.
		Assert.Equal((300f / 800 - 0.24f) / 0.52f, m.Control_tiltSen, 2);
		Game.Click(m.tilt_butt[0]);
		Game.Click(m.options_buttA[1]);
		Assert.Equal(m.Control_tiltSen, PlayerPrefs.GetFloat("Control_tiltSen"));
	}

	[Fact]
	public void GamePadKeysAreMappedFromAKeyOrAnAxis()
	{
		menus m = Options(0);
		// With store 0, two steps back from mode 0 reach 4, so that store has six modes.
		Game.Click(m.options_buttA[3]);
		Game.Click(m.options_buttA[3]);
		Assert.Equal(4, m.ControlMode);
		Game.Click(m.options_buttA[5]);
		Assert.True(Game.Shown(m.gamepad_butt[3]));
		Game.Click(m.gamepad_butt[3]);
		Assert.True(Game.Shown(m.gamepadset_butt[0]));
		// Return closes the mapping dialog.
		Game.Key(KeyCode.Return);
		Assert.False(Game.Shown(m.gamepadset_butt[0]));
		// steer left from the stick pushed left: the same code as the default steer left (-1), a push to the minus side
		Game.Click(m.gamepad_butt[1]);
		Input.SetAxis("Horizontal", -0.9f);
		// The dialog closes on the same frame the stick is pushed.
		Game.Frames(1);
		Assert.False(Game.Shown(m.gamepadset_butt[0]));
		Input.SetAxis("Horizontal", 0);
		// gamepad_butt[0] leaves the pad panel before options_buttA[1] leaves the options and
		// saves.
		Game.Click(m.gamepad_butt[0]);
		Game.Click(m.options_buttA[1]);
		Assert.Equal(13, PlayerPrefs.GetInt("Control_acc"));
		Assert.Equal(-1, PlayerPrefs.GetInt("Control_steerL"));
		Game.Click(m.main_butt[2]);
		Game.Click(m.options_buttA[5]);
		Game.Click(m.gamepad_butt[2]);
		// A push of Axis3 to the plus side is saved for steer right as -6.
		Input.SetAxis("Axis3", 0.9f);
		Game.Frames(1);
		Game.Click(m.gamepad_butt[0]);
		Game.Click(m.options_buttA[1]);
		Assert.Equal(-6, PlayerPrefs.GetInt("Control_steerR"));
	}
}
