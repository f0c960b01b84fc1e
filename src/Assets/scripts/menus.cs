/*
 * Sets up the menu scene when it loads: Awake resizes several button transforms to the screen
 * proportions and looks up an optional controller manager, and Start restores saved options and
 * progress, applies per-store control limits, fills the race setup labels, starts the music and
 * picks the opening screen. Unity runs Awake before Start, so the arrays Awake creates exist when
 * Start writes saved values into them. Start reads awake_id and IsPassed from PlayerPrefs once and
 * then writes them back as 0, so they only affect the next menu load.
 */
using UnityEngine;
using System;

[System.Serializable]
public partial class menus : MonoBehaviour {
	
	public GUITexture menu_black;
	public Transform null_butt;
	public Texture2D fadeTexture;
	public config Config;
	
	public Car[] Cars;
	public Car mycar;
	public ChallengeList challengelist;
	public Challenge single_level;
	
	public Texture[] Cars_menu;
	public Texture[] Tracks_menu;
	public Texture Tracks_menu_dark;
	public Texture[] challenge_menu;
	public Texture[] control_menu;
	public Texture[] camera_menu;
	public Texture[] option_menu;
	public Texture[] setup_speed;
	public Texture[] race_type;
	
	public Transform[] main_butt;
	public Transform[] credits_butt;
	public Transform[] options_tab;
	public Transform[] options_buttA, options_buttB, options_buttC;
	public Transform[] gamepad_butt;
	public Transform[] gamepadset_butt;
	public Transform[] tilt_butt;
	
	public Transform[] car_butt;
	public Texture[] left_butt_tex;
	public Texture[] right_butt_tex;
	public Texture[] check_tex;
	
	public Texture[] camera_tex;
	public Texture[] control_tex;
	
	public Transform[] track_butt;
	public Transform track_inst;
	public int slide_count;
	public Transform[] challengeRoot_butt;
	public Transform[] challenge_butt;
	public Transform[] setup_butt;
	public Transform[] setup_buttB;
	public Transform[] quit_butt;
	public Transform[] buy_butt;
	public Transform[] trial_butt;
	public Transform[] unlock_butt;
	public Transform[] unlockcar_butt;
	public Transform[] unlocktrk_butt;
	public Transform[] rate_butt;
	
	public Transform select_dot;
	public Transform[] dot_arr;
	public Texture[] dot_tex;
	
	public AudioSource menu_sound, pos_sound, neg_sound, stamp_sound, menu_music;
	
	public int[] cars_unlock;
	public int[] tracks_unlock;
	
	private Controller carController;
	private int menu_id = 0, carId = 0, track_id = 0, buyback_id = 0;
	public int ChallengeCup = 0;
	private int ChallengeLevel = -1;
	public int[] ChallengePassed;
	private int GameLaps = 0, CarCount = 0;
	private int SpeedP = 2, SpeedAI = 1;
	private int ScreenGridX, ScreenGridY;
	private int single_mode = 0;
	
	private int black_count = 0;
	private string textAreaString = "text area";
	private int selectionGridInt = 0;
	private string[] selectionStrings = new string[] {"Normal Race", "Elimination", "Drift", "Free Practice"};
	
	public int ControlMode;
	public int control_length = 3;
	private int ControlAuto, ControlHide, CameraMode;
	private float volume_sfx = 0.9f;
	private float volume_music = 0.9f;
	private int IGM, RPM = 1;
	
	// key mapping
	private int Control_steerL= -1;
	private int Control_steerR= -2;
	private int Control_acc= (int)KeyCode.JoystickButton0;
	private int Control_brake= (int)KeyCode.JoystickButton1;
	private int Control_camera= (int)KeyCode.JoystickButton3;
	private int Control_reset= (int)KeyCode.JoystickButton2;
	private int Control_pause= (int)KeyCode.Return;
	private int Control_index= 0;
	
	// tilt control
	public float Control_tiltSen = 0.5f;
	private float[] axis_init;
	private float lastx;
	private float car_rotate = 0.15f;
	
	// drag click
	public Transform car_drag;
	
	public int awake_id;
	public int IsPassed;
	public int focus_index;
	public bool dpad_pressed = true;
	
	public Moga_Input MogaInput;
	public Moga_ControllerManager MyMoga;
	public bool isMogaConnected;
	
	public string[] AchievementID;
	
	
	/// <summary>
	/// Creates axis_init and ChallengePassed here because Start stores saved challenge progress
	/// into ChallengePassed and expects its two slots to exist.
	/// </summary>
	public void Awake() {
		AchievementID = new string[9];
		AchievementID[0] = "ACHIEVEMENT_ID_0";
		AchievementID[1] = "ACHIEVEMENT_ID_1";
		AchievementID[2] = "ACHIEVEMENT_ID_2";
		AchievementID[3] = "ACHIEVEMENT_ID_3";
		AchievementID[4] = "ACHIEVEMENT_ID_4";
		AchievementID[5] = "ACHIEVEMENT_ID_5";
		AchievementID[6] = "ACHIEVEMENT_ID_6";
		AchievementID[7] = "ACHIEVEMENT_ID_7";
		AchievementID[8] = "ACHIEVEMENT_ID_8";
		// If no object with this name exists, MogaInput, MyMoga and isMogaConnected keep their
		// existing values.
		if(GameObject.Find("MogaControllerManager") != null) {
			MogaInput = (Moga_Input)GameObject.Find("MogaControllerManager").GetComponent(typeof(Moga_Input));
			MyMoga = (Moga_ControllerManager)GameObject.Find("MogaControllerManager").GetComponent(typeof(Moga_ControllerManager));
			isMogaConnected = MyMoga.isControllerConnected();
		}
				
		// -1 is Unity's NeverSleep value, so the screen does not dim while the menu is open.
		Screen.sleepTimeout = (-1);
		QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		axis_init =  new float[7];
		ChallengePassed =  new int[2];
		// Multiplying by 1f forces float division; for 1920x1080 this gives 1.777…, where plain
		// integer division would give 1.
		float screen_ratio = (1f * Screen.width) / Screen.height;
		// change the w and h
		Vector3 scale = main_butt[6].localScale;
		scale.y = 0.125f * scale.x * screen_ratio;
		main_butt[6].localScale = scale;
		
		scale = challenge_butt[6].localScale;
		scale.y = 0.5f * scale.x * screen_ratio;
		challenge_butt[6].localScale = scale;
		
		scale = options_buttB[2].localScale;
		scale.y = 0.5f * scale.x * screen_ratio;
		options_buttB[2].localScale = scale;
		
		scale = options_buttA[5].localScale;
		scale.y = 0.5f * scale.x * screen_ratio;
		options_buttA[5].localScale = scale;
		
		scale = challengeRoot_butt[2].localScale;
		scale.y = scale.x * screen_ratio;
		challengeRoot_butt[2].localScale = scale;
		
		scale = challengeRoot_butt[3].localScale;
		scale.y = scale.x * screen_ratio;
		challengeRoot_butt[3].localScale = scale;
	}
	
	public void Start() {
		//  read options from your save file
		LoadOptions();
		// Overwrite control mode if a moga controller is connected, except for store 7
		if (isMogaConnected && Config.Store != 7) ControlMode = 5;
		// Runs after the controller override, so store 5 always ends in mode 6, whether or not a
		// controller is connected.
		if (Config.Store == 5) ControlMode = 6;
		// save the options, this will create an option file if first time
		SaveOptions();
		// read challenge state
		if(PlayerPrefs.HasKey("ChallengeCup")) ChallengeCup = PlayerPrefs.GetInt("ChallengeCup");
		if(PlayerPrefs.HasKey("ChallengePassed")) ChallengePassed[0] = PlayerPrefs.GetInt("ChallengePassed");
		if(PlayerPrefs.HasKey("ChallengePassedII")) ChallengePassed[1] = PlayerPrefs.GetInt("ChallengePassedII");
		// read selected car state
		if(PlayerPrefs.HasKey("Car ID0")) carId = PlayerPrefs.GetInt("Car ID0");
		// The flag is cleared right after reading, so the value is used only for this menu load.
		if(PlayerPrefs.HasKey("awake_id")) {
			awake_id = PlayerPrefs.GetInt("awake_id");
			PlayerPrefs.SetInt("awake_id", 0);
		}
		if(PlayerPrefs.HasKey("IsPassed")) {
			IsPassed = PlayerPrefs.GetInt("IsPassed");
			PlayerPrefs.SetInt("IsPassed", 0);
		}
		menu_sound.volume = volume_sfx;
		pos_sound.volume = volume_sfx;
		neg_sound.volume = volume_sfx;
		stamp_sound.volume = volume_sfx;
		menu_music.volume = volume_music;
		GameLaps = 1;
		CarCount = 2;
		// timeScale persists across scene loads, so it is reset here to run the menu at normal
		// speed whatever the previous scene set.
		Time.timeScale = 1f;
		// Integer division: 1920x1080 gives a grid cell of 120 by 67 pixels, with 67.5 truncated.
		ScreenGridX = Screen.width / 16;
		ScreenGridY = Screen.height / 16;
		InstanCar(carId);
		((GUIText)setup_butt[3].GetComponent(typeof(GUIText))).text = (GameLaps).ToString();
		((GUIText)setup_butt[4].GetComponent(typeof(GUIText))).text = (CarCount - 1).ToString();
		((GUITexture)setup_butt[5].GetComponent(typeof(GUITexture))).texture = setup_speed[SpeedP];
		((GUITexture)setup_butt[6].GetComponent(typeof(GUITexture))).texture = setup_speed[SpeedAI];
		// Sets how many control modes each store build offers; a store value outside 0–8 leaves
		// control_length unchanged.
		if (Config.Store == 0)
			control_length = 6;
		else if (Config.Store == 1)
			control_length = 6;
		else if (Config.Store == 2)
			control_length = 4;
		else if (Config.Store == 3)
			control_length = 4;
		else if (Config.Store == 4)
			control_length = 6;
		else if (Config.Store == 5) {
			((GUITexture)main_butt[5].GetComponent(typeof(GUITexture))).enabled = false;
			// The texture of the original main_butt[5] is disabled first, because once its slot
			// holds null_butt that transform can no longer be reached through the array.
			main_butt[5] = null_butt;
			credits_butt[3] = null_butt;
			options_buttA[3] = null_butt;
			options_buttA[4] = null_butt;
			options_buttA[8] = null_butt;
			options_buttA[10] = null_butt;
			control_length = 7;
		}
		else if (Config.Store == 6)
			control_length = 6;
		else if (Config.Store == 7)
			control_length = 4;
		else if (Config.Store == 8)
			control_length = 5;
		// Keeps ControlMode inside the store's range: store 2 has length 4, so a controller-forced
		// mode 5 becomes 3. Store 5's mode 6 passes unchanged because its length is 7.
		if (ControlMode > (control_length - 1)) ControlMode = (control_length - 1);
		menu_music.Play ();
		
		
		// With no saved key, authentication is requested and SaveAuthState gets the callback.
		// Otherwise achievements are updated only if the stored flag is 1 and the local user is
		// currently authenticated.
		if(!PlayerPrefs.HasKey("Authenticated")) {
			Social.localUser.Authenticate(SaveAuthState);
		}
		else {
			if(PlayerPrefs.GetInt("Authenticated") == 1 && Social.localUser.authenticated) UpdateAchievement();
		}
		
		if(Config.isLite) GoogleAds.ShowAdmob();
		if(awake_id == 2) {
			if(IsPassed != 0) {
				// The logged name uses ChallengeCup+1, so cup 0 logs as "Passed_1_…".
				// ChallengePassed has two slots, so ChallengeCup must be 0 or 1 here.
				GoogleAnalytics.LogScreen("Passed_" + (ChallengeCup+1) + "_" + ChallengePassed[ChallengeCup]);
				GoChallengePassed();
			} else GoChallenge();
		} else if (Config.isTrial) ShowButts(trial_butt, true);
	}
}
