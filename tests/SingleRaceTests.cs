/*
 * Goes through the single race screens for car, track and setup, with the licence bought. It
 * checks what starting the race writes and how locked cars and tracks are refused. CarScreen
 * resets the state and opens the car screen from the main menu.
 */
using UnityEngine;
using Xunit;

public class SingleRaceTests
{
	static menus CarScreen()
	{
		Game.Fresh();
		PhoneStore.Licence.bought = true;
		menus m = Game.Menus();
		Game.Click(m.main_butt[1]);
		return m;
	}

	[Fact]
	public void ASingleRaceWritesTheChosenCarTrackAndSetup()
	{
		menus m = CarScreen();
		Game.Click(m.car_butt[2]);
		Assert.True(Game.Shown(m.track_butt[2]));
		// The showroom car is gone once the track screen is open.
		Assert.Null(GameObject.Find("car 0"));
		Game.Click(m.track_butt[3]);
		Assert.True(Game.Shown(m.setup_butt[7]));
		Game.Click(m.setup_buttB[0]);
		Assert.Equal("1", Game.Text(m.setup_butt[3]));
		for (int i = 0; i < 4; i++) Game.Click(m.setup_buttB[5]);
		Assert.Equal("3", Game.Text(m.setup_butt[4]));
		for (int i = 0; i < 3; i++) Game.Click(m.setup_buttB[3]);
		Assert.Equal("speed 3", Game.Tex(m.setup_butt[5]));
		for (int i = 0; i < 3; i++) Game.Click(m.setup_buttB[7]);
		Assert.Equal("speed 2", Game.Tex(m.setup_butt[6]));
		Game.Click(m.setup_buttB[1]);
		Game.Click(m.setup_butt[2]);
		// Starting loads level 2 with four cars, ids 0 to 3, and 2 laps. The player's speed is
		// 1.25 against 1 for the last car, and the grids run from -7 to -1. ChallengeLevel -1
		// marks a race outside the cups.
		Assert.Contains("level loaded: 2", Engine.Outside);
		Assert.Equal(1, PlayerPrefs.GetInt("Game Type"));
		Assert.Equal(2, PlayerPrefs.GetInt("Game Laps"));
		Assert.Equal(4, PlayerPrefs.GetInt("Car Count"));
		Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { PlayerPrefs.GetInt("Car ID0"), PlayerPrefs.GetInt("Car ID1"), PlayerPrefs.GetInt("Car ID2"), PlayerPrefs.GetInt("Car ID3") });
		Assert.Equal(1.25f, PlayerPrefs.GetFloat("Car Speed0"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Car Speed3"));
		Assert.Equal(-7, PlayerPrefs.GetInt("Car Grid0"));
		Assert.Equal(-1, PlayerPrefs.GetInt("Car Grid3"));
		Assert.Equal(-1, PlayerPrefs.GetInt("ChallengeLevel"));
		Assert.Contains("analytics screen: Single_0_0", Engine.Outside);
	}

	[Fact]
	public void ALockedCarCannotBeChosen()
	{
		menus m = CarScreen();
		// car_butt[4] steps to car 1, which is locked: its dot is selected and the lock marker
		// shows. car_butt[2] then opens the unlock dialog instead of the track screen.
		Game.Click(m.car_butt[4]);
		Assert.Equal("car 1", m.mycar.name);
		Assert.Equal("dot selected", Game.Tex(m.dot_arr[1]));
		Assert.True(Game.Shown(m.challenge_butt[8]));
		Game.Click(m.car_butt[2]);
		Assert.True(Game.Shown(m.unlock_butt[1]));
		Assert.False(Game.Shown(m.track_butt[2]));
		Game.Click(m.unlock_butt[1]);
		// Two presses of car_butt[3] from car 1 must end on car 9.
		Game.Click(m.car_butt[3]);
		Game.Click(m.car_butt[3]);
		Assert.Equal("car 9", m.mycar.name);
	}

	[Fact]
	public void DraggingOverTheShowroomTurnsTheCar()
	{
		menus m = CarScreen();
		float y = Screen.height * m.car_drag.localPosition.y;
		Input.mousePosition = new Vector3(300, y, 0);
		Input.SetMouseButton(0, true);
		Game.Frames(1);
		Input.mousePosition = new Vector3(340, y, 0);
		Game.Frames(1);
		// car_rotate is private and read by reflection. A 40-pixel drag in one frame turns it
		// below -5, and 60 frames after release it has eased to between 0 and 0.16.
		Assert.True(Game.Get<float>(m, "car_rotate") < -5);
		Input.SetMouseButton(0, false);
		Game.Frames(60);
		Assert.InRange(Game.Get<float>(m, "car_rotate"), 0f, 0.16f);
	}

	[Fact]
	public void ALockedTrackCannotBeRacedOrSetUp()
	{
		menus m = CarScreen();
		Game.Click(m.car_butt[2]);
		// track_butt[5] steps to a locked track. Its picture and the empty track text show at
		// once, and the slide finishes after 12 frames.
		Game.Click(m.track_butt[5]);
		Assert.Equal("track locked", Game.Tex(m.track_inst));
		Assert.Equal("", Game.Text(m.track_butt[7]));
		Game.Frames(12);
		Assert.Equal("track locked", Game.Tex(m.track_butt[6]));
		// Both starting and setting up a locked track open the unlock dialog, and no level is
		// loaded.
		Game.Click(m.track_butt[2]);
		Assert.True(Game.Shown(m.unlock_butt[1]));
		Game.Key(KeyCode.Escape);
		Game.Click(m.track_butt[3]);
		Assert.True(Game.Shown(m.unlock_butt[1]));
		Assert.False(Game.Shown(m.setup_butt[7]));
		Assert.DoesNotContain("level loaded: 2", Engine.Outside);
	}
}
