/*
 * Runs the whole front-end menu as one state machine in Update. menu_id picks the active screen,
 * and a tap (mouse button released inside a ButtRect) or an escape press swaps button groups with
 * ShowButts and moves menu_id to the next screen. Screens share selection state (carId, track_id,
 * ChallengeCup, ChallengeLevel, dot_arr, track_inst, slide_count), so a screen must build dot_arr
 * or track_inst before the next screen indexes or slides them. Starting a race fills a level
 * description, writes progress to PlayerPrefs and loads scene 2. The slide states 16, 17, 26, 27
 * and 28 animate over counted frames and then return to their browsing screen.
 */
using UnityEngine;

public partial class menus : MonoBehaviour
{
public virtual void Update()
{
	// Shared loop counter for the dot and level loops in several branches below.
	int i;
	// Scratch vector: Transform.position and localScale return copies, so each change reads into
	// v, edits one component and writes the whole vector back.
	Vector3 v;
	
	// Unity's overloaded equality makes a destroyed car compare equal to null, so the spin stops
	// while the model is gone between screens.
	if(mycar != null)
	mycar.transform.Rotate(Vector3.up*car_rotate*Time.deltaTime*60);
	
	// Main menu. The branches form an else-if chain, so at most one button reacts per frame, in
	// the order written.
	if(menu_id == 0)
	{
		// Resets the spin each frame, undoing any drag speed left over from the car screen.
		car_rotate = 0.15f;
		if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[1]).Contains(Input.mousePosition))
		{
		menu_sound.Play();
		// isTrial is tested again right after the refresh, so the branch follows the refreshed
		// value, not the one from before the tap.
		if(Config.isTrial) Config.UpdateTrial();
		if(Config.isTrial)
		{
			ShowButts(buy_butt,true);
			// buyback_id records the screen the buy dialog returns to when it closes (state 6 sets
			// menu_id from it).
			buyback_id = 0;
			menu_id = 6;
		}
		else
		{
		ShowButts(main_butt,false);
		ShowButts(car_butt,true);
		// One dot per car. For 5 cars the x formula gives 0.4, 0.45, 0.5, 0.55, 0.6, a row centred
		// on 0.5 with 0.05 spacing.
		dot_arr = new Transform[Cars.Length];
		for(i=0;i<Cars.Length;i++)
		dot_arr[i] = Instantiate(select_dot,new Vector3(0.5f-0.025f*(Cars.Length-1)+i*0.05f,0.19f,0),Quaternion.identity);
		// dot_tex[1] marks the current selection; carId must already be within 0..Cars.Length-1.
		dot_arr[carId].GetComponent<GUITexture>().texture = dot_tex[1];
		// The car screen uses a steeper tilt and a narrower field of view; the back branch of
		// state 11 restores 3,350,0 and 35.
		transform.localEulerAngles = new Vector3(6,0,0);
		transform.camera.fieldOfView = 32;
		// challenge_butt[8] is reused as the lock overlay on the car and track screens as well as
		// the challenge screen.
		if(!isCarUnlocked(carId)) challenge_butt[8].GetComponent<GUITexture>().enabled = true;
		else challenge_butt[8].GetComponent<GUITexture>().enabled = false;
		menu_id = 11;
		}
		}
		else
		if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[0]).Contains(Input.mousePosition))
		{
		// Resets the challenge header texture so the root screen always opens with its first
		// image.
		challenge_butt[0].GetComponent<GUITexture>().texture = challenge_menu[0];
		menu_sound.Play();
		ShowButts(main_butt,false);
		ShowButts(trial_butt,false);
		if(Config.isTrial) Config.UpdateTrial();
		ShowButts(challengeRoot_butt,true);
		// The show car is removed while the challenge screens are up; the back branch of state 20
		// rebuilds it with InstanCar.
		Destroy(mycar.gameObject);
		menu_id = 20;
		}
		else
		if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[2]).Contains(Input.mousePosition))
		{
		menu_sound.Play();
		ShowButts(main_butt,false);
		ShowButts(trial_butt,false);
		ShowButts(options_buttA,true);
		Destroy(mycar.gameObject);
		
		// Every options widget on all three tabs is set from the current values now, so switching
		// tabs later shows correct settings without another refresh.
		options_buttA[0].GetComponent<GUITexture>().texture = option_menu[0];
		options_buttB[2].GetComponent<GUITexture>().texture = camera_menu[CameraMode];
		// Control mode 1 always shows the auto box as checked, whatever ControlAuto holds.
		if(ControlMode == 1) options_buttA[7].GetComponent<GUITexture>().texture = check_tex[1];
		else options_buttA[7].GetComponent<GUITexture>().texture = check_tex[ControlAuto];
		options_buttA[8].GetComponent<GUITexture>().texture = check_tex[ControlHide];
		options_buttB[5].GetComponent<GUITexture>().texture = camera_tex[CameraMode];
		options_buttA[5].GetComponent<GUITexture>().texture = control_menu[ControlMode];
		options_buttA[6].GetComponent<GUITexture>().texture = control_tex[ControlMode];
		
		// Inverse of the slider formula in state 33: x = centre - 0.26 + volume*0.52, so volume 0
		// sits at the left end, 0.5 at the centre and 1 at the right end.
		v = options_buttC[3].position; v.x = options_buttC[2].position.x-0.26f+volume_sfx*0.52f; options_buttC[3].position = v;
		v = options_buttC[4].position; v.x = options_buttC[2].position.x-0.26f+volume_music*0.52f; options_buttC[4].position = v;
		options_buttC[5].GetComponent<GUITexture>().texture = check_tex[IGM];
		options_buttC[6].GetComponent<GUITexture>().texture = check_tex[RPM];
		
		menu_id = 31;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[3]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(main_butt,false);
	ShowButts(trial_butt,false);
	// The credits text restarts below the screen at y = -0.8 and scrolls up in state 5.
	v = credits_butt[1].position; v.y = -0.8f; credits_butt[1].position = v;
	ShowButts(credits_butt,true);
    menu_id = 5;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[4]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// Lite builds and Store 2 open Config.buy_link; other trial builds use Config.Buy_WP8; a full
	// build shows the quit dialog from this button.
	if(Config.isLite || Config.Store==2) Application.OpenURL(Config.buy_link);
	else if(Config.isTrial) Config.Buy_WP8();
	else
	{
	ShowButts(quit_butt,true);
	menu_id = 4;
	}
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[7]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// With no signed-in user, sign-in runs first and ShowLeaderboard is passed as its completion
	// callback; an already signed-in user gets the leaderboard UI at once.
	if(!Social.localUser.authenticated) 
	Social.localUser.Authenticate(ShowLeaderboard);
	else Social.ShowLeaderboardUI();
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[8]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// Same sign-in-first pattern as the leaderboard button, for achievements.
	if(!Social.localUser.authenticated) 
	Social.localUser.Authenticate(ShowAchievements);
	else Social.ShowAchievementsUI();
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(main_butt[5]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	Application.OpenURL("http://www.facebook.com/ExampleGamePage");
	}
	else
	if(Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	// In Lite builds an ad call runs before the quit dialog opens.
	if(Config.isLite) GoogleAds.ShowAdmob();
	ShowButts(quit_butt,true);
    menu_id = 4;
	}
	
	} //main menu end
	else
	if(menu_id == 20)
	{
		// Back button or escape returns to the main menu, shows the trial buttons again and
		// rebuilds the show car destroyed on entry.
		if((Input.GetMouseButtonUp(0)
		&& ButtRect(challengeRoot_butt[1]).Contains(Input.mousePosition))
		|| Input.GetKeyUp("escape")
		)
		{
			menu_sound.Play();
			ShowButts(challengeRoot_butt,false);
			ShowButts(main_butt,true);
			if(Config.isTrial) ShowButts(trial_butt,true);
			InstanCar(carId);
			menu_id = 0;
			// focus_index is set at each return to the main menu (0 here, 1 from the car screen).
			focus_index = 0;
		}
		else
		if(Input.GetMouseButtonUp(0) && ButtRect(challengeRoot_butt[2]).Contains(Input.mousePosition))
		{
			// ChallengeCup selects the entry of ChallengePassed and challengelist.All_Challenges
			// used by every later challenge screen.
			ChallengeCup = 0;
			menu_sound.Play();
			ShowButts(challengeRoot_butt,false);
			GoChallenge();
		}
		else
		if(Input.GetMouseButtonUp(0) && ButtRect(challengeRoot_butt[3]).Contains(Input.mousePosition))
		{
			if(Config.isTrial) Config.UpdateTrial();
			// The second cup is closed to Lite and trial builds, which get the buy dialog and
			// return to this screen (buyback_id 20).
			if(Config.isLite || Config.isTrial)
			{
			menu_sound.Play();
			ShowButts(buy_butt,true);
			buyback_id = 20;
			menu_id = 6;
			}
			else
			{
			ChallengeCup = 1;
			menu_sound.Play();
			ShowButts(challengeRoot_butt,false);
			GoChallenge();
			}
		}
	}
	else
	if(menu_id == 2) //challenge levels
	{
	// Challenge level browser. ChallengePassed[ChallengeCup] counts the cleared levels: with 3
	// cleared, levels 0–2 show the done stamp, level 3 is playable and levels 4 and up are locked.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(challenge_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape")
	)
	{
		menu_sound.Play();
		challenge_butt[0].GetComponent<GUITexture>().texture = challenge_menu[0];
		// The dots built for this cup are destroyed before leaving; every screen that fills
		// dot_arr must clean it up like this.
		for(i=0;i<dot_arr.Length;i++)
		Destroy(dot_arr[i].gameObject);
		ShowButts(challenge_butt,false);
		ShowButts(challengeRoot_butt,true);
		menu_id = 20;
		focus_index = 0;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(challenge_butt[2]).Contains(Input.mousePosition))
	{
	if(Config.isTrial) Config.UpdateTrial();
	// Trial builds may start only levels 0 and 1.
	if(ChallengeLevel>1 && Config.isTrial)
	{
	menu_sound.Play();
	ShowButts(buy_butt,true);
	buyback_id = 2;
	menu_id = 6;
	}
	else
	if(ChallengeLevel>ChallengePassed[ChallengeCup])
	{
	// Locked level: a negative sound plus a one-frame enlargement of the lock overlay. The idle
	// else branch at the end of this state restores 0.16 by 0.2667 on the next frame with no tap.
	neg_sound.Play();
	v = challenge_butt[8].localScale; v.x = 0.18f; challenge_butt[8].localScale = v;
	v = challenge_butt[8].localScale; v.y = 0.29f; challenge_butt[8].localScale = v;
	}
	else
	{
	menu_sound.Play();
	// SetLevel gets the chosen level record; the PlayerPrefs values below carry the challenge
	// context into the race scene.
	SetLevel(challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel]);
	// Replay 0 marks a fresh start; ChallengeLevel is stored as the index, not the 1-based number.
	PlayerPrefs.SetInt("Replay",0); 
	PlayerPrefs.SetInt("ChallengeLevel",ChallengeLevel);
	// Each cup keeps its progress under its own key, so only the key of the active cup is written.
	if(ChallengeCup==0)
	PlayerPrefs.SetInt("ChallengePassed",ChallengePassed[0]);
	else
	if(ChallengeCup==1)
	PlayerPrefs.SetInt("ChallengePassedII",ChallengePassed[1]);
	PlayerPrefs.SetInt("ChallengeCup",ChallengeCup);
	// The logged name uses 1-based numbers: cup 0, level 4 becomes Challenge_1_5.
	GoogleAnalytics.LogScreen("Challenge_"+(ChallengeCup+1)+"_"+(ChallengeLevel+1));
	// Scene 2 is loaded, and menu_id 100 matches no branch, so the menu ignores input until the
	// scene changes.
	Application.LoadLevel(2);
	menu_id = 100;
	}
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(challenge_butt[4]).Contains(Input.mousePosition))
	{
	// Shows the pressed arrow image; the idle else branch swaps it back on the next frame without
	// a tap.
	challenge_butt[4].GetComponent<GUITexture>().texture = left_butt_tex[1];
	menu_sound.Play();
	// The dot being left goes back to the plain look, or to the cleared look if its index is below
	// the passed count.
	dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[0];
	if(ChallengeLevel < ChallengePassed[ChallengeCup]) dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[2];
	// The result indexes dot_arr and levels directly, so CircleIndex must return 0..Length-1 even
	// when given -1.
	ChallengeLevel = CircleIndex(ChallengeLevel-1,challengelist.All_Challenges[ChallengeCup].levels.Length);
	dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[1];
	
	// int addition runs before the string join: index 2 of 12 levels shows "3/12".
	challenge_butt[3].GetComponent<GUIText>().text = ChallengeLevel+1+"/"+challengelist.All_Challenges[ChallengeCup].levels.Length;
	challenge_butt[7].GetComponent<GUITexture>().texture = Cars_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].car_id[0]];
	challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
	challenge_butt[10].GetComponent<GUITexture>().texture = race_type[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].game_type];
	
	// challenge_butt[13] is the cleared stamp, shown only for levels below the passed count.
	if(ChallengeLevel < ChallengePassed[ChallengeCup]) challenge_butt[13].GetComponent<GUITexture>().enabled = true;
	else challenge_butt[13].GetComponent<GUITexture>().enabled = false;
	
	
	// A locked level hides laps, car image, race type and challenge_butt[14], so nothing of it is
	// shown before it opens.
	if(ChallengeLevel>ChallengePassed[ChallengeCup])
	{
	challenge_butt[9].GetComponent<GUIText>().text = "";
	challenge_butt[7].GetComponent<GUITexture>().enabled = false;
	challenge_butt[10].GetComponent<GUITexture>().enabled = false;
	challenge_butt[14].GetComponent<GUITexture>().enabled = false; }
	else
	{
	challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
	challenge_butt[7].GetComponent<GUITexture>().enabled = true;
	challenge_butt[10].GetComponent<GUITexture>().enabled = true;
	challenge_butt[14].GetComponent<GUITexture>().enabled = true;
	}
	
	
	// A copy of the track image is made off screen to the left at x -0.3; state 26 slides it to
	// the centre while the old image leaves to the right.
	track_inst = Instantiate(track_butt[6],new Vector3(-0.3f,0.51f,0),Quaternion.identity);
	track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
	// Ten plus one frames of sliding: the slide states end once slide_count drops below zero.
	slide_count = 10;
	
	if(ChallengeLevel>ChallengePassed[ChallengeCup])
	{
	challenge_butt[8].GetComponent<GUITexture>().enabled = true;
	track_butt[7].GetComponent<GUIText>().text = "";
	
	// A locked level shows the dark track image in place of its real track.
	track_inst.GetComponent<GUITexture>().texture = Tracks_menu_dark;
	challenge_butt[7].GetComponent<GUITexture>().enabled = false;
	challenge_butt[10].GetComponent<GUITexture>().enabled = false;
	challenge_butt[14].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	challenge_butt[8].GetComponent<GUITexture>().enabled = false;
	challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
	
	track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
	challenge_butt[7].GetComponent<GUITexture>().enabled = true;
	challenge_butt[10].GetComponent<GUITexture>().enabled = true;
	challenge_butt[14].GetComponent<GUITexture>().enabled = true;
	}
	
	// Sliding state; taps on this screen are ignored until state 26 returns to 2.
	menu_id = 26;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(challenge_butt[5]).Contains(Input.mousePosition))
	{
	// Right-arrow twin of the left branch above: the copy starts off the right edge at x 1.3 and
	// the state is 27.
	challenge_butt[5].GetComponent<GUITexture>().texture = right_butt_tex[1];
	menu_sound.Play();
	dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[0];
	if(ChallengeLevel < ChallengePassed[ChallengeCup]) dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[2];
	// CircleIndex must map Length back into range here, just as it maps -1 on the left arrow.
	ChallengeLevel = CircleIndex(ChallengeLevel+1,challengelist.All_Challenges[ChallengeCup].levels.Length);
	dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[1];
	
	challenge_butt[3].GetComponent<GUIText>().text = ChallengeLevel+1+"/"+challengelist.All_Challenges[ChallengeCup].levels.Length;
	challenge_butt[7].GetComponent<GUITexture>().texture = Cars_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].car_id[0]];
	challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
	challenge_butt[10].GetComponent<GUITexture>().texture = race_type[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].game_type];
	
	if(ChallengeLevel < ChallengePassed[ChallengeCup]) challenge_butt[13].GetComponent<GUITexture>().enabled = true;
	else challenge_butt[13].GetComponent<GUITexture>().enabled = false;
	
	if(ChallengeLevel>ChallengePassed[ChallengeCup])
	{
	challenge_butt[9].GetComponent<GUIText>().text = "";
	challenge_butt[7].GetComponent<GUITexture>().enabled = false;
	challenge_butt[10].GetComponent<GUITexture>().enabled = false;
	challenge_butt[14].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
	challenge_butt[7].GetComponent<GUITexture>().enabled = true;
	challenge_butt[10].GetComponent<GUITexture>().enabled = true;
	challenge_butt[14].GetComponent<GUITexture>().enabled = true;
	}
	
	track_inst = Instantiate(track_butt[6],new Vector3(1.3f,0.51f,0),Quaternion.identity);
	track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
	slide_count = 10;
	
	if(ChallengeLevel>ChallengePassed[ChallengeCup])
	{
	challenge_butt[8].GetComponent<GUITexture>().enabled = true;
	track_butt[7].GetComponent<GUIText>().text = "";
	
	track_inst.GetComponent<GUITexture>().texture = Tracks_menu_dark;
	
	challenge_butt[7].GetComponent<GUITexture>().enabled = false;
	challenge_butt[10].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	challenge_butt[8].GetComponent<GUITexture>().enabled = false;
	challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
	
	track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
	
	challenge_butt[7].GetComponent<GUITexture>().enabled = true;
	challenge_butt[10].GetComponent<GUITexture>().enabled = true;
	}
	
	// State 27 slides the old image out to the left.
	menu_id = 27;
	}
	else
	{
	// Idle frame: restores the unpressed arrow images and the normal lock size after any press or
	// refusal pulse.
	challenge_butt[4].GetComponent<GUITexture>().texture = left_butt_tex[0];
	challenge_butt[5].GetComponent<GUITexture>().texture = right_butt_tex[0];
	v = challenge_butt[8].localScale; v.x = 0.16f; challenge_butt[8].localScale = v;
	v = challenge_butt[8].localScale; v.y = 0.2667f; challenge_butt[8].localScale = v;
	}
	} //challenge level menu end
	else
	if(menu_id == 11) //car menu
	{
	// lastx is seeded on press so the first drag frame has zero delta.
	if(Input.GetMouseButtonDown(0)) lastx = Input.mousePosition.x;
	// While dragging on car_drag, the spin moves 80% of the way toward -0.2 times the per-frame
	// mouse delta: a 10 px swipe right targets -2 degrees per frame.
	if(Input.GetMouseButton(0) && ButtRect(car_drag).Contains(Input.mousePosition))
	car_rotate += 0.8f*(-0.2f*(Input.mousePosition.x-lastx)-car_rotate);
	else
	car_rotate += 0.1f*(0.15f-car_rotate);
	// lastx is updated every frame, so the delta is always measured per frame, not from the press
	// point.
	lastx = Input.mousePosition.x;
	
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(car_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(car_butt,false);
	ShowButts(main_butt,true);
	for(i=0;i<dot_arr.Length;i++)
		Destroy(dot_arr[i].gameObject);
	// Back to the main menu view angle and field of view; the car model stays, so no InstanCar is
	// needed.
	transform.localEulerAngles = new Vector3(3,350,0);
	transform.camera.fieldOfView = 35;
	menu_id = 0;
	focus_index = 1;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(car_butt[2]).Contains(Input.mousePosition))
	{
	// Only an unlocked car may continue; a locked one opens the unlock notice (state 14), which
	// closes back to 11.
	if(!isCarUnlocked(carId))
	{
	neg_sound.Play();
	v = challenge_butt[8].localScale; v.x = 0.18f; challenge_butt[8].localScale = v;
	v = challenge_butt[8].localScale; v.y = 0.29f; challenge_butt[8].localScale = v;
	ShowButts(unlock_butt,true);
	menu_id = 14;
	}
	else
	{
	menu_sound.Play();
	// The track image is set before the track group is shown, so the old picture never appears.
	track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[track_id];
	ShowButts(car_butt,false);
	ShowButts(track_butt,true);
	// The car model is destroyed; the back branch of state 12 recreates it.
	Destroy(mycar.gameObject);
	for(i=0;i<dot_arr.Length;i++)
		Destroy(dot_arr[i].gameObject);
	// dot_arr now holds one dot per track image instead of one per car, with the same centred
	// layout.
	dot_arr = new Transform[Tracks_menu.Length];
	for(i=0;i<Tracks_menu.Length;i++)
		dot_arr[i] = Instantiate(select_dot,new Vector3(0.5f-0.025f*(Tracks_menu.Length-1)+i*0.05f,0.19f,0),Quaternion.identity);
	dot_arr[track_id].GetComponent<GUITexture>().texture = dot_tex[1];
	// A locked track blanks the lap count, shows the dark image and hides track_butt[9].
	if(!isTrackUnlocked(track_id))
	{
	challenge_butt[8].GetComponent<GUITexture>().enabled = true;
	track_butt[7].GetComponent<GUIText>().text = "";
	track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu_dark;
	track_butt[9].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	challenge_butt[8].GetComponent<GUITexture>().enabled = false;
	track_butt[7].GetComponent<GUIText>().text = GameLaps.ToString();
	track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[track_id];
	track_butt[9].GetComponent<GUITexture>().enabled = true;
	}
	menu_id = 12;
	}
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(car_butt[3]).Contains(Input.mousePosition))
	{
	car_butt[3].GetComponent<GUITexture>().texture = left_butt_tex[1];
	menu_sound.Play();
	Destroy(mycar.gameObject);
	dot_arr[carId].GetComponent<GUITexture>().texture = dot_tex[0];
	// The new carId indexes dot_arr and Cars, so CircleIndex must keep it within 0..Cars.Length-1;
	// the old model is destroyed first so one car exists at a time.
	carId = CircleIndex(carId-1,Cars.Length);
	dot_arr[carId].GetComponent<GUITexture>().texture = dot_tex[1];
	InstanCar(carId);
	if(!isCarUnlocked(carId)) challenge_butt[8].GetComponent<GUITexture>().enabled = true;
	else challenge_butt[8].GetComponent<GUITexture>().enabled = false;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(car_butt[4]).Contains(Input.mousePosition))
	{
	car_butt[4].GetComponent<GUITexture>().texture = right_butt_tex[1];
	menu_sound.Play();
	Destroy(mycar.gameObject);
	dot_arr[carId].GetComponent<GUITexture>().texture = dot_tex[0];
	carId = CircleIndex(carId+1,Cars.Length);
	dot_arr[carId].GetComponent<GUITexture>().texture = dot_tex[1];
	InstanCar(carId);
	if(!isCarUnlocked(carId)) challenge_butt[8].GetComponent<GUITexture>().enabled = true;
	else challenge_butt[8].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	// Idle frame for the car screen: resets arrow images and the lock size.
	car_butt[3].GetComponent<GUITexture>().texture = left_butt_tex[0];
	car_butt[4].GetComponent<GUITexture>().texture = right_butt_tex[0];
	v = challenge_butt[8].localScale; v.x = 0.16f; challenge_butt[8].localScale = v;
	v = challenge_butt[8].localScale; v.y = 0.2667f; challenge_butt[8].localScale = v;
	}
	} //car menu end
	else
	if(menu_id == 12) //track menu
	{
	// Back to the car screen: the track dots are replaced by car dots and the model is rebuilt.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(track_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(track_butt,false);
	ShowButts(car_butt,true);
	for(i=0;i<dot_arr.Length;i++)
		Destroy(dot_arr[i].gameObject);
	dot_arr = new Transform[Cars.Length];
	for(i=0;i<Cars.Length;i++)
		dot_arr[i] = Instantiate(select_dot,new Vector3(0.5f-0.025f*(Cars.Length-1)+i*0.05f,0.19f,0),Quaternion.identity);
	dot_arr[carId].GetComponent<GUITexture>().texture = dot_tex[1];
	InstanCar(carId);
	
	if(!isCarUnlocked(carId)) challenge_butt[8].GetComponent<GUITexture>().enabled = true;
	else challenge_butt[8].GetComponent<GUITexture>().enabled = false;
	menu_id = 11;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(track_butt[3]).Contains(Input.mousePosition))
	{
	// Setup is reachable only for an unlocked track; a locked one opens the unlock notice (state
	// 15).
	if(!isTrackUnlocked(track_id))
	{
	neg_sound.Play();
	v = challenge_butt[8].localScale; v.x = 0.18f; challenge_butt[8].localScale = v;
	v = challenge_butt[8].localScale; v.y = 0.29f; challenge_butt[8].localScale = v;
	ShowButts(unlock_butt,true);
	menu_id = 15;
	}
	else
	{
	menu_sound.Play();
	ShowButts(track_butt,false);
	ShowButts(setup_butt,true);
	
	// Dots are hidden, not destroyed, on the setup screen; its back branch shows them again.
	for(i=0;i<dot_arr.Length;i++)
		dot_arr[i].GetComponent<GUITexture>().enabled = false;
	menu_id = 13;
	}
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(track_butt[2]).Contains(Input.mousePosition))
	{
	if(!isTrackUnlocked(track_id))
	{
	neg_sound.Play();
	v = challenge_butt[8].localScale; v.x = 0.18f; challenge_butt[8].localScale = v;
	v = challenge_butt[8].localScale; v.y = 0.29f; challenge_butt[8].localScale = v;
	ShowButts(unlock_butt,true);
	menu_id = 15;
	}
	else
	{
	menu_sound.Play();
	// Quick race from the track screen; the setup screen's start button fills single_level the
	// same way.
	single_level.game_type = 1;
	single_level.track_id = track_id;
	single_level.GameLaps = GameLaps;
	single_level.CarCount = CarCount;
	// single_level's car_id, car_speed and car_grid arrays must have at least CarCount entries;
	// the setup screen caps CarCount at 4.
	for(i=0;i<CarCount;i++)
	{
		if(i==0)
		{
		single_level.car_id[i] = carId;
		// Player speed maps SpeedP 0..3 to 0.5, 0.75, 1.0, 1.25.
		single_level.car_speed[i] = SpeedP*0.25f+0.5f;
		}
		else
		{
		// Opponents take the cars after the player's in list order, passed through CircleIndex to
		// stay within Cars.Length.
		single_level.car_id[i] = CircleIndex(carId+i,Cars.Length);
		// Opponent speed maps SpeedAI 0..2 to 0.5, 0.75, 1.0.
		single_level.car_speed[i] = SpeedAI*0.25f+0.5f;
		}
		// Grid values for CarCount 4: i 0..3 gives -7, -5, -3, -1, so the player gets the lowest
		// value and the last car -1.
		single_level.car_grid[i] = (i-CarCount+1)*2-1;
	}
	SetLevel(single_level);
	PlayerPrefs.SetInt("Replay",0); 
	// ChallengeLevel -1 tells the race scene that this is not a challenge.
	PlayerPrefs.SetInt("ChallengeLevel",-1);
	PlayerPrefs.SetInt("ChallengeCup",0);
	GoogleAnalytics.LogScreen("Single_"+carId+"_"+track_id);
	Application.LoadLevel(2);
	menu_id = 100;
	}
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(track_butt[4]).Contains(Input.mousePosition))
	{
	track_butt[4].GetComponent<GUITexture>().texture = left_butt_tex[1];
	menu_sound.Play();
	// The track arrows work like the car arrows, but the image change is animated by states 16 and
	// 17.
	dot_arr[track_id].GetComponent<GUITexture>().texture = dot_tex[0];
	track_id = CircleIndex(track_id-1,Tracks_menu.Length);
	dot_arr[track_id].GetComponent<GUITexture>().texture = dot_tex[1];
	if(!isTrackUnlocked(track_id))
	{
	track_butt[7].GetComponent<GUIText>().text = "";
	track_butt[9].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	track_butt[7].GetComponent<GUIText>().text = GameLaps.ToString();
	track_butt[9].GetComponent<GUITexture>().enabled = true;
	}
	
	// The copy starts off the left edge and state 16 slides it in; the lock check below picks its
	// image after it is made.
	track_inst = Instantiate(track_butt[6],new Vector3(-0.3f,0.51f,0),Quaternion.identity);
	slide_count = 10;
	menu_id = 16;
	
	
	if(!isTrackUnlocked(track_id))
	{
	    challenge_butt[8].GetComponent<GUITexture>().enabled = true;
		track_butt[7].GetComponent<GUIText>().text = "";
		
		track_inst.GetComponent<GUITexture>().texture = Tracks_menu_dark;
		
		track_butt[9].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	    challenge_butt[8].GetComponent<GUITexture>().enabled = false;
		track_butt[7].GetComponent<GUIText>().text = GameLaps.ToString();
		track_inst.GetComponent<GUITexture>().texture = Tracks_menu[track_id];
		track_butt[9].GetComponent<GUITexture>().enabled = true;
	}
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(track_butt[5]).Contains(Input.mousePosition))
	{
	track_butt[5].GetComponent<GUITexture>().texture = right_butt_tex[1];
	menu_sound.Play();
	dot_arr[track_id].GetComponent<GUITexture>().texture = dot_tex[0];
	track_id = CircleIndex(track_id+1,Tracks_menu.Length);
	dot_arr[track_id].GetComponent<GUITexture>().texture = dot_tex[1];
	if(!isTrackUnlocked(track_id))
	{
	track_butt[7].GetComponent<GUIText>().text = "";
	track_butt[9].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	track_butt[7].GetComponent<GUIText>().text = GameLaps.ToString();
	track_butt[9].GetComponent<GUITexture>().enabled = true;
	}
	
	// The copy starts off the right edge for the right arrow; state 17 slides it in.
	track_inst = Instantiate(track_butt[6],new Vector3(1.3f,0.51f,0),Quaternion.identity);
	slide_count = 10;
	
	menu_id = 17;
	
	if(!isTrackUnlocked(track_id))
	{
	    challenge_butt[8].GetComponent<GUITexture>().enabled = true;
		track_butt[7].GetComponent<GUIText>().text = "";
		track_inst.GetComponent<GUITexture>().texture = Tracks_menu_dark;
		track_butt[9].GetComponent<GUITexture>().enabled = false;
	}
	else
	{
	    challenge_butt[8].GetComponent<GUITexture>().enabled = false;
		track_butt[7].GetComponent<GUIText>().text = GameLaps.ToString();
		track_inst.GetComponent<GUITexture>().texture = Tracks_menu[track_id];
		track_butt[9].GetComponent<GUITexture>().enabled = true;
	}
	}
	else
	{
	// Idle frame for the track screen: resets arrow images and the lock size.
	track_butt[4].GetComponent<GUITexture>().texture = left_butt_tex[0];
	track_butt[5].GetComponent<GUITexture>().texture = right_butt_tex[0];
	v = challenge_butt[8].localScale; v.x = 0.16f; challenge_butt[8].localScale = v;
	v = challenge_butt[8].localScale; v.y = 0.2667f; challenge_butt[8].localScale = v;
	}
	} //track menu end
	else
	if(menu_id == 13)
	{
	// Race setup screen. Back returns to the track screen and shows the hidden dots again.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(setup_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(setup_butt,false);
	ShowButts(track_butt,true);
	for(i=0;i<dot_arr.Length;i++)
		dot_arr[i].GetComponent<GUITexture>().enabled = true;
	// The lap count may have changed here, so the track screen text is rewritten.
	track_butt[7].GetComponent<GUIText>().text = GameLaps.ToString();
	if(!isTrackUnlocked(track_id)) challenge_butt[8].GetComponent<GUITexture>().enabled = true;
	else challenge_butt[8].GetComponent<GUITexture>().enabled = false;
	menu_id = 12;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_butt[2]).Contains(Input.mousePosition))
	{
	// Same level build as the track screen's quick race, with the values chosen here.
	menu_sound.Play();
	single_level.game_type = 1;
	single_level.track_id = track_id;
	single_level.GameLaps = GameLaps;
	single_level.CarCount = CarCount;
	for(i=0;i<CarCount;i++)
	{
		if(i==0)
		{
		single_level.car_id[i] = carId;
		single_level.car_speed[i] = SpeedP*0.25f+0.5f;
		}
		else
		{
		single_level.car_id[i] = CircleIndex(carId+i,Cars.Length);
		single_level.car_speed[i] = SpeedAI*0.25f+0.5f;
		}
		single_level.car_grid[i] = (i-CarCount+1)*2-1;
	}
	SetLevel(single_level);
	PlayerPrefs.SetInt("Replay",0); 
	PlayerPrefs.SetInt("ChallengeLevel",-1);
	PlayerPrefs.SetInt("ChallengeCup",0);
	GoogleAnalytics.LogScreen("Single_"+carId+"_"+track_id);
	Application.LoadLevel(2);
	menu_id = 100;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[0]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// Laps are clamped to 1..100.
	GameLaps-=1;
	if(GameLaps<1) GameLaps=1;
	setup_butt[3].GetComponent<GUIText>().text = GameLaps.ToString();
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[1]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	GameLaps+=1;
	if(GameLaps>100) GameLaps=100;
	setup_butt[3].GetComponent<GUIText>().text = GameLaps.ToString();
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[2]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	SpeedP-=1;
	// SpeedP is clamped to 0..3 and indexes setup_speed, which therefore needs at least 4 entries.
	if(SpeedP<0) SpeedP=0;
	setup_butt[5].GetComponent<GUITexture>().texture = setup_speed[SpeedP];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[3]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	SpeedP+=1;
	if(SpeedP>3) SpeedP=3;
	setup_butt[5].GetComponent<GUITexture>().texture = setup_speed[SpeedP];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[4]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// CarCount is clamped to 1..4 and counts the player, so the shown number is opponents:
	// CarCount 4 shows 3.
	CarCount-=1;
	if(CarCount<1) CarCount=1;
	setup_butt[4].GetComponent<GUIText>().text = (CarCount-1).ToString();
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[5]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	CarCount+=1;
	if(CarCount>4) CarCount=4;
	setup_butt[4].GetComponent<GUIText>().text = (CarCount-1).ToString();
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[6]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	SpeedAI-=1;
	// SpeedAI is clamped to 0..2, one step lower than the player's limit.
	if(SpeedAI<0) SpeedAI=0;
	setup_butt[6].GetComponent<GUITexture>().texture = setup_speed[SpeedAI];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(setup_buttB[7]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	SpeedAI+=1;
	if(SpeedAI>2) SpeedAI=2;
	setup_butt[6].GetComponent<GUITexture>().texture = setup_speed[SpeedAI];
	}
	}
	else
	if(menu_id == 14) // unlock car
	{
	// Unlock notice for a car: it only closes, back to the car screen.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(unlock_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(unlock_butt,false);
	menu_id = 11;
	}
	}
	else
	if(menu_id == 15) // unlock track
	{
	// Unlock notice for a track: it closes back to the track screen.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(unlock_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(unlock_butt,false);
	menu_id = 12;
	}
	}
	else
	//"slide_left" to "track left" menu
	if(menu_id == 16)
	{
	    // Both images ease toward their targets each frame: the copy moves 43% of the way to
	    // 0.501, the old image 40% of the way to 1.35. From -0.3 the copy is within about 0.002 of
	    // centre after the 11 frames.
	    v = track_inst.position; v.x += 0.43f*(0.501f-v.x); track_inst.position = v;
	    v = track_butt[6].position; v.x += 0.4f*(1.35f-v.x); track_butt[6].position = v;
		slide_count--;
		if(slide_count<0)
		{
		    // The copy is destroyed and the real track_butt[6] snaps back to the centre with the
		    // new image, so only one track image is left.
		    Destroy(track_inst.gameObject);
			if(!isTrackUnlocked(track_id)) track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu_dark;
		    else track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[track_id];
			v = track_butt[6].position; v.x = 0.501f; track_butt[6].position = v;
			menu_id = 12;
		}
	}
	else
	//slide_right
	if(menu_id == 17)
	{
	    v = track_inst.position; v.x += 0.43f*(0.501f-v.x); track_inst.position = v;
	    // Mirror of state 16: the old image leaves toward -0.35 on the left.
	    v = track_butt[6].position; v.x += 0.4f*(-0.35f-v.x); track_butt[6].position = v;
		slide_count--;
		if(slide_count<0)
		{
		
		    Destroy(track_inst.gameObject);
		    if(!isTrackUnlocked(track_id)) track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu_dark;
		    else track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[track_id];
			v = track_butt[6].position; v.x = 0.501f; track_butt[6].position = v;
			menu_id = 12;
		}
	}
	else
	if(menu_id == 26)
	{
	    // Challenge version of the slide; the final image follows the level's lock state and the
	    // state returns to 2.
	    v = track_inst.position; v.x += 0.43f*(0.501f-v.x); track_inst.position = v;
	    v = track_butt[6].position; v.x += 0.4f*(1.35f-v.x); track_butt[6].position = v;
		slide_count--;
		if(slide_count<0)
		{
		    Destroy(track_inst.gameObject);
		    if(ChallengeLevel>ChallengePassed[ChallengeCup]) track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu_dark;
		    else track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
			v = track_butt[6].position; v.x = 0.501f; track_butt[6].position = v;
			menu_id = 2;
		}
	}
	else
	if(menu_id == 27)
	{
	    v = track_inst.position; v.x += 0.43f*(0.501f-v.x); track_inst.position = v;
	    v = track_butt[6].position; v.x += 0.4f*(-0.35f-v.x); track_butt[6].position = v;
		slide_count--;
		if(slide_count<0)
		{
		    Destroy(track_inst.gameObject);
		    if(ChallengeLevel>ChallengePassed[ChallengeCup]) track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu_dark;
		    else track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
			v = track_butt[6].position; v.x = 0.501f; track_butt[6].position = v;
			menu_id = 2;
		}
	}
	else
	if(menu_id == 28)
	{
	// Post-challenge sequence timed by slide_count, one step per frame: stamp at 60, stamp shrink
	// at 59 and 58, unlock checks at 31, level advance at 30, slide below 30, finish at 0.
	slide_count--;
	
	// The stamp appears with its sound, then goes 0.35 and 0.3 on the next two frames, a short
	// pop.
	if(slide_count == 60)
	{
	challenge_butt[13].GetComponent<GUITexture>().enabled = true;
	stamp_sound.Play();
	}
	else
	if(slide_count == 59)
	{
	v = challenge_butt[13].localScale; v.x = 0.35f; challenge_butt[13].localScale = v;
	v = challenge_butt[13].localScale; v.y = 0.35f; challenge_butt[13].localScale = v;
	}
	else
	if(slide_count == 58)
	{
	v = challenge_butt[13].localScale; v.x = 0.3f; challenge_butt[13].localScale = v;
	v = challenge_butt[13].localScale; v.y = 0.3f; challenge_butt[13].localScale = v;
	}
	else
	if(slide_count == 31) //try to unlock new item(s)
	{
	//challenge passed
	for(i=0;i<cars_unlock.Length;i++) if(isCarUnlocking(i))
	{
	pos_sound.Play();
	ShowButts(unlockcar_butt,true);
	unlockcar_butt[3].GetComponent<GUITexture>().texture = Cars_menu[i];
	menu_id = 29;
	}
	for(i=0;i<tracks_unlock.Length;i++) if(isTrackUnlocking(i))
	{
	pos_sound.Play();
	ShowButts(unlocktrk_butt,true);
	unlocktrk_butt[3].GetComponent<GUITexture>().texture = Tracks_menu[i];
	menu_id = 30;
	}
	// The rate prompt opens only in the first cup, when exactly 6 levels there are cleared.
	if(ChallengeCup==0 && ChallengePassed[0]==6) //show rate menu
	{
	pos_sound.Play();
	ShowButts(rate_butt,true);
	menu_id = 41;
	}
	
	}
	else
	if(slide_count == 30)
	{
	// Once every level of the cup is cleared, the browser is torn down and the credits roll
	// instead of advancing.
	if(ChallengePassed[ChallengeCup] == challengelist.All_Challenges[ChallengeCup].levels.Length)
	{
	menu_sound.Play();
	for(i=0;i<dot_arr.Length;i++)
	Destroy(dot_arr[i].gameObject);
	ShowButts(challenge_butt,false);
	v = credits_butt[1].position; v.y = -0.8f; credits_butt[1].position = v;
	ShowButts(credits_butt,true);
	InstanCar(carId);
	menu_id = 5;
	}
	else
	{
	// The finished level's dot gets the cleared look and the selection moves to the next level,
	// wrapping through CircleIndex.
	dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[2];
	ChallengeLevel = CircleIndex(ChallengeLevel+1,challengelist.All_Challenges[ChallengeCup].levels.Length);
	dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[1];
	
	challenge_butt[3].GetComponent<GUIText>().text = ChallengeLevel+1+"/"+challengelist.All_Challenges[ChallengeCup].levels.Length;
	challenge_butt[7].GetComponent<GUITexture>().texture = Cars_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].car_id[0]];
	challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
	challenge_butt[10].GetComponent<GUITexture>().texture = race_type[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].game_type];
	if(ChallengeLevel < ChallengePassed[ChallengeCup]) challenge_butt[13].GetComponent<GUITexture>().enabled = true;
	else challenge_butt[13].GetComponent<GUITexture>().enabled = false;
	
	// The next level's track image starts off the right edge; the frames below slide it in.
	track_inst = Instantiate(track_butt[6],new Vector3(1.3f,0.51f,0),Quaternion.identity);
	track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
	}
	
	}
	else //show level
	if(slide_count<30)
	{
	// Slide rate 0.2 per frame for 29 frames leaves about 0.15% of the starting distance when
	// slide_count reaches 0.
	v = track_inst.position; v.x += 0.2f*(0.501f-v.x); track_inst.position = v;
	v = track_butt[6].position; v.x += 0.2f*(-0.35f-v.x); track_butt[6].position = v;
	}
	
	if(slide_count == 0)
	{
	// Finish: the real track image is centred with the new level's track, and the browser's back,
	// start and arrow buttons are shown again.
	Destroy(track_inst.gameObject);
	track_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
	
	v = track_butt[6].position; v.x = 0.501f; track_butt[6].position = v;
	menu_sound.Play();
	menu_id = 2;
	
	if(menu_id == 2) //return challenge level menu
	{
		challenge_butt[1].GetComponent<GUITexture>().enabled = true;
		challenge_butt[2].GetComponent<GUITexture>().enabled = true;
		challenge_butt[4].GetComponent<GUITexture>().enabled = true;
		challenge_butt[5].GetComponent<GUITexture>().enabled = true;
	}
	
	}
	}
	else
	//unlock car menu
	if(menu_id == 29)
	{
	// Car unlock popup: closing it restores the browser buttons and resumes the sequence in state
	// 28.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(unlockcar_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(unlockcar_butt,false);
	challenge_butt[1].GetComponent<GUITexture>().enabled = true;
	challenge_butt[2].GetComponent<GUITexture>().enabled = true;
	challenge_butt[4].GetComponent<GUITexture>().enabled = true;
	challenge_butt[5].GetComponent<GUITexture>().enabled = true;
	menu_id = 28;
	}
	}
	else
	//unlock track menu
	if(menu_id == 30)
	{
	// Track unlock popup, closed the same way as the car popup.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(unlocktrk_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(unlocktrk_butt,false);
	challenge_butt[1].GetComponent<GUITexture>().enabled = true;
	challenge_butt[2].GetComponent<GUITexture>().enabled = true;
	challenge_butt[4].GetComponent<GUITexture>().enabled = true;
	challenge_butt[5].GetComponent<GUITexture>().enabled = true;
	menu_id = 28;
	}
	}
	else
	//rate
	if(menu_id == 41)
	{
	// Rate prompt: rate_butt[2] or escape dismisses it; rate_butt[1] also opens Config.rate_link.
	// Both resume state 28.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(rate_butt[2]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(rate_butt,false);
	challenge_butt[1].GetComponent<GUITexture>().enabled = true;
	challenge_butt[2].GetComponent<GUITexture>().enabled = true;
	challenge_butt[4].GetComponent<GUITexture>().enabled = true;
	challenge_butt[5].GetComponent<GUITexture>().enabled = true;
	menu_id = 28;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(rate_butt[1]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(rate_butt,false);
	challenge_butt[1].GetComponent<GUITexture>().enabled = true;
	challenge_butt[2].GetComponent<GUITexture>().enabled = true;
	challenge_butt[4].GetComponent<GUITexture>().enabled = true;
	challenge_butt[5].GetComponent<GUITexture>().enabled = true;
	Application.OpenURL(Config.rate_link);
	menu_id = 28;
	}
	}
	else
	//option menu---------------------------------
	if(menu_id == 31)
	{
	// Options, first tab (controls). Leaving saves through SaveOptions and rebuilds the show car
	// destroyed on entry.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(options_buttA[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(options_buttA,false);
	ShowButts(main_butt,true);
	if(Config.isTrial) ShowButts(trial_butt,true);
	InstanCar(carId);
	SaveOptions();
	menu_id = 0;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttA[5]).Contains(Input.mousePosition) && ControlMode == 4)
	{
	menu_sound.Play();
	ShowButts(options_buttA,false);
	ShowButts(gamepad_butt,true);
	menu_id = 34;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttA[5]).Contains(Input.mousePosition) && ControlMode == 0)
	{
	menu_sound.Play();
	// Places the tilt knob with the same ±0.26 mapping used by the volume sliders.
	v = tilt_butt[2].position; v.x = tilt_butt[1].position.x-0.26f+Control_tiltSen*0.52f; tilt_butt[2].position = v;
	ShowButts(options_buttA,false);
	ShowButts(tilt_butt,true);
	menu_id = 36;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttA[3]).Contains(Input.mousePosition))
	{
	options_buttA[3].GetComponent<GUITexture>().texture = left_butt_tex[1];
	menu_sound.Play();
	// ControlMode cycles over control_length entries, and control_menu and control_tex need at
	// least that many.
	ControlMode = CircleIndex(ControlMode-1,control_length);
	options_buttA[5].GetComponent<GUITexture>().texture = control_menu[ControlMode];
	options_buttA[6].GetComponent<GUITexture>().texture = control_tex[ControlMode];
	// The auto box shows as checked in mode 1 without changing the stored ControlAuto.
	if(ControlMode == 1) options_buttA[7].GetComponent<GUITexture>().texture = check_tex[1];
	else options_buttA[7].GetComponent<GUITexture>().texture = check_tex[ControlAuto];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttA[4]).Contains(Input.mousePosition))
	{
	options_buttA[4].GetComponent<GUITexture>().texture = right_butt_tex[1];
	menu_sound.Play();
	ControlMode = CircleIndex(ControlMode+1,control_length);
	options_buttA[5].GetComponent<GUITexture>().texture = control_menu[ControlMode];
	options_buttA[6].GetComponent<GUITexture>().texture = control_tex[ControlMode];
	if(ControlMode == 1) options_buttA[7].GetComponent<GUITexture>().texture = check_tex[1];
	else options_buttA[7].GetComponent<GUITexture>().texture = check_tex[ControlAuto];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_tab[1]).Contains(Input.mousePosition))
	{
	// Tab switch: the header texture changes and the groups swap; nothing is saved until the
	// options screen is left.
	menu_sound.Play();
	options_buttA[0].GetComponent<GUITexture>().texture = option_menu[1];
	ShowButts(options_buttA,false);
	ShowButts(options_buttB,true);
	menu_id = 32;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_tab[2]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	options_buttA[0].GetComponent<GUITexture>().texture = option_menu[2];
	ShowButts(options_buttA,false);
	ShowButts(options_buttC,true);
	menu_id = 33;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttA[7]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// Toggles between 0 and 1; any nonzero value reads as on and becomes 0.
	if(ControlAuto != 0)
	{
	ControlAuto = 0;
	options_buttA[7].GetComponent<GUITexture>().texture = check_tex[0];
	}
	else
	{
	ControlAuto = 1;
	options_buttA[7].GetComponent<GUITexture>().texture = check_tex[1];
	}
	// Mode 1 keeps the box drawn as checked even right after a toggle, though ControlAuto still
	// flips.
	if(ControlMode == 1) options_buttA[7].GetComponent<GUITexture>().texture = check_tex[1];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttA[8]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	if(ControlHide != 0)
	{
	ControlHide = 0;
	options_buttA[8].GetComponent<GUITexture>().texture = check_tex[0];
	}
	else
	{
	ControlHide = 1;
	options_buttA[8].GetComponent<GUITexture>().texture = check_tex[1];
	}
	}
	else
	{
	// Idle frame: restores unpressed arrow images.
	options_buttA[3].GetComponent<GUITexture>().texture = left_butt_tex[0];
	options_buttA[4].GetComponent<GUITexture>().texture = right_butt_tex[0];
	}
	}
	else
	
	
	//option menu---------------------------------
	if(menu_id == 32)
	{
	// Options, camera tab; leaving saves and rebuilds the car the same way.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(options_buttB[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(options_buttB,false);
	ShowButts(main_butt,true);
	if(Config.isTrial) ShowButts(trial_butt,true);
	InstanCar(carId);
	SaveOptions();
	menu_id = 0;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttB[3]).Contains(Input.mousePosition))
	{
	options_buttB[3].GetComponent<GUITexture>().texture = left_butt_tex[1];
	menu_sound.Play();
	// CameraMode cycles over camera_menu.Length, so camera_tex needs at least as many entries.
	CameraMode = CircleIndex(CameraMode-1,camera_menu.Length);
	options_buttB[2].GetComponent<GUITexture>().texture = camera_menu[CameraMode];
	options_buttB[5].GetComponent<GUITexture>().texture = camera_tex[CameraMode];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttB[4]).Contains(Input.mousePosition))
	{
	options_buttB[4].GetComponent<GUITexture>().texture = right_butt_tex[1];
	menu_sound.Play();
	CameraMode = CircleIndex(CameraMode+1,camera_menu.Length);
	options_buttB[2].GetComponent<GUITexture>().texture = camera_menu[CameraMode];
	options_buttB[5].GetComponent<GUITexture>().texture = camera_tex[CameraMode];
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_tab[0]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	options_buttB[0].GetComponent<GUITexture>().texture = option_menu[0];
	ShowButts(options_buttB,false);
	ShowButts(options_buttA,true);
	menu_id = 31;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_tab[2]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	options_buttB[0].GetComponent<GUITexture>().texture = option_menu[2];
	ShowButts(options_buttB,false);
	ShowButts(options_buttC,true);
	menu_id = 33;
	}
	else
	{
	options_buttB[3].GetComponent<GUITexture>().texture = left_butt_tex[0];
	options_buttB[4].GetComponent<GUITexture>().texture = right_butt_tex[0];
	}
	}
	else
	
		//option menu---------------------------------
	if(menu_id == 33)
	{
	// Volume sliders run every frame while held, outside the button chain below. The knob follows
	// the pointer only while the pointer stays on the knob's own rect.
	if(Input.GetMouseButton(0))
	if(ButtRect(options_buttC[3]).Contains(Input.mousePosition))
	{
	// The pointer's pixel x is divided by Screen.width to match the 0..1 screen coordinates of the
	// knob.
	v = options_buttC[3].position; v.x = Input.mousePosition.x/Screen.width; options_buttC[3].position = v;
	if(options_buttC[3].position.x>options_buttC[2].position.x+0.26f) { v = options_buttC[3].position; v.x = options_buttC[2].position.x+0.26f; options_buttC[3].position = v; }
	if(options_buttC[3].position.x<options_buttC[2].position.x-0.26f) { v = options_buttC[3].position; v.x = options_buttC[2].position.x-0.26f; options_buttC[3].position = v; }
	// Clamped position back to volume: centre - 0.26 gives 0, centre gives 0.5, centre + 0.26
	// gives 1.
	volume_sfx = (options_buttC[3].position.x -options_buttC[2].position.x+0.26f)/0.52f;
	// Effect volume is applied to the menu sounds at once, so the change can be heard while
	// dragging.
	menu_sound.volume = volume_sfx;
	neg_sound.volume = volume_sfx;
	stamp_sound.volume = volume_sfx;
	}
	if(Input.GetMouseButton(0))
	if(ButtRect(options_buttC[4]).Contains(Input.mousePosition))
	{
	v = options_buttC[4].position; v.x = Input.mousePosition.x/Screen.width; options_buttC[4].position = v;
	if(options_buttC[4].position.x>options_buttC[2].position.x+0.26f) { v = options_buttC[4].position; v.x = options_buttC[2].position.x+0.26f; options_buttC[4].position = v; }
	if(options_buttC[4].position.x<options_buttC[2].position.x-0.26f) { v = options_buttC[4].position; v.x = options_buttC[2].position.x-0.26f; options_buttC[4].position = v; }
	volume_music = (options_buttC[4].position.x -options_buttC[2].position.x+0.26f)/0.52f;
	menu_music.volume = volume_music;
	}
	
	// Leaving this tab saves the options and returns to the main menu, like the other tabs.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(options_buttC[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(options_buttC,false);
	ShowButts(main_butt,true);
	if(Config.isTrial) ShowButts(trial_butt,true);
	InstanCar(carId);
	SaveOptions();
	menu_id = 0;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_tab[0]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	options_buttC[0].GetComponent<GUITexture>().texture = option_menu[0];
	ShowButts(options_buttC,false);
	ShowButts(options_buttA,true);
	menu_id = 31;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_tab[1]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	options_buttC[0].GetComponent<GUITexture>().texture = option_menu[1];
	ShowButts(options_buttC,false);
	ShowButts(options_buttB,true);
	menu_id = 32;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttC[5]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// IGM and RPM are 0/1 flags shown by check_tex; any nonzero value toggles to 0.
	if(IGM != 0)
	{
	IGM = 0;
	options_buttC[5].GetComponent<GUITexture>().texture = check_tex[0];
	}
	else
	{
	IGM = 1;
	options_buttC[5].GetComponent<GUITexture>().texture = check_tex[1];
	}
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(options_buttC[6]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	if(RPM != 0)
	{
	RPM = 0;
	options_buttC[6].GetComponent<GUITexture>().texture = check_tex[0];
	}
	else
	{
	RPM = 1;
	options_buttC[6].GetComponent<GUITexture>().texture = check_tex[1];
	}
	}
	}
	else
	
	// control pad --------------------------------
	if(menu_id == 34)
	{
	// Gamepad binding list: each of the seven buttons picks one action to rebind.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(gamepad_butt[0]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(gamepad_butt,false);
	ShowButts(options_buttA,true);
	menu_id = 31;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(gamepad_butt[1]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,true);
	menu_id = 35;
	// GetInit runs before capture starts, and Control_index records which action state 35 writes.
	GetInit();
	Control_index = 1;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(gamepad_butt[2]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,true);
	menu_id = 35;
	GetInit();
	Control_index = 2;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(gamepad_butt[3]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,true);
	menu_id = 35;
	GetInit();
	Control_index = 3;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(gamepad_butt[4]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,true);
	menu_id = 35;
	GetInit();
	Control_index = 4;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(gamepad_butt[5]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,true);
	menu_id = 35;
	GetInit();
	Control_index = 5;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(gamepad_butt[6]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,true);
	menu_id = 35;
	GetInit();
	Control_index = 6;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(gamepad_butt[7]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,true);
	menu_id = 35;
	GetInit();
	Control_index = 7;
	}
	
	}
	else
	
	
	if(menu_id == 35)
	{
	// dpad_pressed is set every frame during capture, and GetControl is called before the cancel
	// check on each frame.
	dpad_pressed = true;
	var k = GetControl();
	// Cancel is tested before any captured input, so escape closes the dialog without rebinding.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(gamepadset_butt[1]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(gamepadset_butt,false);
	menu_id = 34;
	}
	else
	if(k!=0)
	{
	if(Control_index==1) Control_steerL=k;
	else
	if(Control_index==2) Control_steerR=k;
	else
	if(Control_index==3) Control_acc=k;
	else
	if(Control_index==4) Control_brake=k;
	else
	if(Control_index==5) Control_camera=k;
	else
	if(Control_index==6) Control_reset=k;
	else
	if(Control_index==7) Control_pause=k;
	menu_sound.Play();
	ShowButts(gamepadset_butt,false);
	menu_id = 34;
	}
	}
	else
	
	
	
	//tilt sensibility slider---------------------------------
	if(menu_id == 36)
	{
	// Tilt sensitivity slider, same drag and clamp as the volume sliders, giving Control_tiltSen
	// 0..1.
	if(Input.GetMouseButton(0))
	if(ButtRect(tilt_butt[2]).Contains(Input.mousePosition))
	{
	v = tilt_butt[2].position; v.x = Input.mousePosition.x/Screen.width; tilt_butt[2].position = v;
	if(tilt_butt[2].position.x>tilt_butt[1].position.x+0.26f) { v = tilt_butt[2].position; v.x = tilt_butt[1].position.x+0.26f; tilt_butt[2].position = v; }
	if(tilt_butt[2].position.x<tilt_butt[1].position.x-0.26f) { v = tilt_butt[2].position; v.x = tilt_butt[1].position.x-0.26f; tilt_butt[2].position = v; }
	Control_tiltSen = (tilt_butt[2].position.x -tilt_butt[1].position.x+0.26f)/0.52f;
	}
	
	// Back returns to the controls tab; the value is saved when the options screen itself is left.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(tilt_butt[0]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(tilt_butt,false);
	ShowButts(options_buttA,true);
	menu_id = 31;
	}
	}
	else
	
	
	
	//quit menu
	if(menu_id == 4)
	{
	// Quit dialog: back or escape closes it, and escape on the main menu opens it, so escape
	// toggles it.
	if((Input.GetMouseButtonUp(0)
	&& ButtRect(quit_butt[2]).Contains(Input.mousePosition))
	|| Input.GetKeyUp("escape"))
	{
	menu_sound.Play();
	ShowButts(quit_butt,false);
	menu_id = 0;
	}
	else
	if(Input.GetMouseButtonUp(0) && ButtRect(quit_butt[1]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	Application.Quit();
	}
	}
	else
	
	
	if(menu_id == 5)
	{
	// Credits rise 0.0025 per frame from -0.8; the 3.0 distance to 2.2 takes 1200 frames, about 20
	// seconds at 60 fps.
	v = credits_butt[1].position; v.y += 0.0025f; credits_butt[1].position = v;
	if(credits_butt[1].position.y > 2.2f)
	{
	ShowButts(credits_butt,false);
	// The scroll position is reset on every exit, so the next showing starts from the bottom.
	v = credits_butt[1].position; v.y = -0.8f; credits_butt[1].position = v;
	ShowButts(main_butt,true);
	if(Config.isTrial) ShowButts(trial_butt,true);
	menu_id = 0;
	}
	
	
	// && binds before ||, so this reads as (tap on the close button) or escape.
	if(Input.GetMouseButtonUp(0)
	&& ButtRect(credits_butt[2]).Contains(Input.mousePosition)
	|| Input.GetKeyUp("escape")
	)
	{
	menu_sound.Play();
	ShowButts(credits_butt,false);
	v = credits_butt[1].position; v.y = -0.8f; credits_butt[1].position = v;
	ShowButts(main_butt,true);
	if(Config.isTrial) ShowButts(trial_butt,true);
	menu_id = 0;
	}
	else
	if(Input.GetMouseButtonUp(0))
	if(ButtRect(credits_butt[3]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	Application.OpenURL(Config.rate_link);
	}
	}
	else
	if(menu_id == 6)
	{
	// Buy dialog: back or escape returns to the screen stored in buyback_id (0, 20 or 2).
	if(Input.GetMouseButtonUp(0)
	&& ButtRect(buy_butt[2]).Contains(Input.mousePosition)
	|| Input.GetKeyUp("escape")
	)
	{
	menu_sound.Play();
	ShowButts(buy_butt,false);
	menu_id = buyback_id;
	}
	else
	if(Input.GetMouseButtonUp(0))
	if(ButtRect(buy_butt[1]).Contains(Input.mousePosition))
	{
	menu_sound.Play();
	// Trial builds buy through Config.Buy_WP8, others open Config.buy_link; either way the dialog
	// closes to buyback_id.
	if(Config.isTrial) Config.Buy_WP8();
	else
	Application.OpenURL(Config.buy_link);
	ShowButts(buy_butt,false);
	menu_id = buyback_id;
	}
	
	}
	// Runs after the state machine on every frame in every state whenever a joystick name is
	// reported or isMogaConnected is set.
	if(Input.GetJoystickNames().Length>0 || isMogaConnected)
	DpadControl();
	
}
}
