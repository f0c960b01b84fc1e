/*
 * Drives the challenge-level browser and the options screen of the partial menus class. It also
 * saves and loads options and reads raw input for rebinding controls. ChallengeLeft and
 * ChallengeRight step ChallengeLevel through the current cup's levels, recolour the progress dots,
 * refresh the level panel and spawn a new track preview. GoChallengePassed rebuilds the dots and
 * the panel from scratch, and it sizes dot_arr to the cup's level count, which the arrow methods
 * index into. SaveOptions and LoadOptions use the same PlayerPrefs keys, and GetInit records axis
 * rest values that GetControl subtracts before it tests a deflection.
 */
using UnityEngine;

public partial class menus : MonoBehaviour {

	/// <summary>
	/// Steps one level back in the current cup. First the dot being left is restored: dot_tex[2] if
	/// its index is below ChallengePassed[ChallengeCup], otherwise dot_tex[0]. Then CircleIndex is
	/// given the decremented index and the cup's level count. The new dot gets dot_tex[1], and the
	/// "n/total" label shows the 1-based position.
	/// </summary>
	public virtual void ChallengeLeft () {
		dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[0];
		if(ChallengeLevel<ChallengePassed[ChallengeCup]) dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[2];
		ChallengeLevel = CircleIndex(ChallengeLevel-1, challengelist.All_Challenges[ChallengeCup].levels.Length);
		dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[1];
		challenge_butt[3].GetComponent<GUIText>().text = (ChallengeLevel + 1)+"/"+(challengelist.All_Challenges[ChallengeCup].levels.Length);
		challenge_butt[7].GetComponent<GUITexture>().texture = Cars_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].car_id[0]];
		challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
		challenge_butt[10].GetComponent<GUITexture>().texture = race_type[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].game_type];
		// challenge_butt[13] is visible only on levels whose index is below the passed count.
		if(ChallengeLevel<ChallengePassed[ChallengeCup]) challenge_butt[13].GetComponent<GUITexture>().enabled = true;
		else challenge_butt[13].GetComponent<GUITexture>().enabled = false;

		// An index equal to ChallengePassed is the next level to play, so it still shows its
		// details; only indices beyond it are hidden. For example, with 3 passed, levels 0 to 2
		// show as passed, level 3 shows normally, and levels 4 and up lose their laps text, car,
		// race type and challenge_butt[14].
		if(ChallengeLevel>ChallengePassed[ChallengeCup]) {
			challenge_butt[9].GetComponent<GUIText>().text = "";
			challenge_butt[7].GetComponent<GUITexture>().enabled = false;
			challenge_butt[10].GetComponent<GUITexture>().enabled = false;
			challenge_butt[14].GetComponent<GUITexture>().enabled = false;
		}
		else {
			challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
			challenge_butt[7].GetComponent<GUITexture>().enabled = true;
			challenge_butt[10].GetComponent<GUITexture>().enabled = true;
			challenge_butt[14].GetComponent<GUITexture>().enabled = true;
		}

		// A new copy of track_butt[6] is spawned at x = -0.3, which is left of the 0..1 screen
		// range that GUITexture positions use. ChallengeRight spawns its copy at 1.3 instead.
		// slide_count is reset to 10 each time a copy is spawned.
		track_inst = Instantiate(track_butt[6], new Vector3(-0.3f, 0.51f, 0), Quaternion.identity);
		track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
		slide_count = 10;

		// For a level beyond the next playable one, this block shows challenge_butt[8], clears
		// track_butt[7] and replaces the track texture set above with Tracks_menu_dark.
		if(ChallengeLevel>ChallengePassed[ChallengeCup]) {
			challenge_butt[8].GetComponent<GUITexture>().enabled = true;
			track_butt[7].GetComponent<GUIText>().text = "";
			track_inst.GetComponent<GUITexture>().texture = Tracks_menu_dark;
			challenge_butt[7].GetComponent<GUITexture>().enabled = false;
			challenge_butt[10].GetComponent<GUITexture>().enabled = false;
			challenge_butt[14].GetComponent<GUITexture>().enabled = false;
		}
		else {
			challenge_butt[8].GetComponent<GUITexture>().enabled = false;
			challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
			track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
			challenge_butt[7].GetComponent<GUITexture>().enabled = true;
			challenge_butt[10].GetComponent<GUITexture>().enabled = true;
			challenge_butt[14].GetComponent<GUITexture>().enabled = true;
		}
		// menu_id 26 marks the leftward step, and ChallengeRight sets 27.
		menu_id = 26;
	}

	/// <summary>
	/// Does the same as ChallengeLeft, but steps forward by one and spawns the preview at x = 1.3.
	/// In its second block, challenge_butt[14] is not changed, so it keeps the state set by the
	/// first block.
	/// </summary>
	public virtual void ChallengeRight () {
		dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[0];
		if(ChallengeLevel<ChallengePassed[ChallengeCup]) dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[2];
		ChallengeLevel = CircleIndex(ChallengeLevel+1, challengelist.All_Challenges[ChallengeCup].levels.Length);
		dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[1];
		challenge_butt[3].GetComponent<GUIText>().text = (ChallengeLevel + 1)+"/"+(challengelist.All_Challenges[ChallengeCup].levels.Length);
		challenge_butt[7].GetComponent<GUITexture>().texture = Cars_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].car_id[0]];
		challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
		challenge_butt[10].GetComponent<GUITexture>().texture = race_type[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].game_type];
		if(ChallengeLevel<ChallengePassed[ChallengeCup]) challenge_butt[13].GetComponent<GUITexture>().enabled = true;
		else challenge_butt[13].GetComponent<GUITexture>().enabled = false;

		if(ChallengeLevel>ChallengePassed[ChallengeCup]) {
			challenge_butt[9].GetComponent<GUIText>().text = "";
			challenge_butt[7].GetComponent<GUITexture>().enabled = false;
			challenge_butt[10].GetComponent<GUITexture>().enabled = false;
			challenge_butt[14].GetComponent<GUITexture>().enabled = false;
		}
		else {
			challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
			challenge_butt[7].GetComponent<GUITexture>().enabled = true;
			challenge_butt[10].GetComponent<GUITexture>().enabled = true;
			challenge_butt[14].GetComponent<GUITexture>().enabled = true;
		}

		track_inst = Instantiate(track_butt[6], new Vector3(1.3f, 0.51f, 0), Quaternion.identity);
		track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
		slide_count = 10;
		
		if(ChallengeLevel>ChallengePassed[ChallengeCup]) {
			challenge_butt[8].GetComponent<GUITexture>().enabled = true;
			track_butt[7].GetComponent<GUIText>().text = "";
			track_inst.GetComponent<GUITexture>().texture = Tracks_menu_dark;
			challenge_butt[7].GetComponent<GUITexture>().enabled = false;
			challenge_butt[10].GetComponent<GUITexture>().enabled = false;
		}
		else {
			challenge_butt[8].GetComponent<GUITexture>().enabled = false;
			challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
			track_inst.GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
			challenge_butt[7].GetComponent<GUITexture>().enabled = true;
			challenge_butt[10].GetComponent<GUITexture>().enabled = true;
		}
		menu_id = 27;
	}

	/// <summary>
	/// Hides the main buttons, shows options_buttA and destroys mycar's GameObject. The option
	/// textures are then set from the current settings, using each setting as an array index.
	/// </summary>
	public virtual void GoOptions () {
		ShowButts(main_butt, false);
		ShowButts(options_buttA, true);
		Destroy(mycar.gameObject);
		options_buttA[0].GetComponent<GUITexture>().texture = option_menu[0];
		options_buttB[2].GetComponent<GUITexture>().texture = camera_menu[CameraMode];
		// When ControlMode is 1, the auto checkbox is drawn checked whatever ControlAuto holds.
		if(ControlMode==1) options_buttA[7].GetComponent<GUITexture>().texture = check_tex[1];
		else options_buttA[7].GetComponent<GUITexture>().texture = check_tex[ControlAuto];
		options_buttA[8].GetComponent<GUITexture>().texture = check_tex[ControlHide];
		options_buttB[5].GetComponent<GUITexture>().texture = camera_tex[CameraMode];
		options_buttA[5].GetComponent<GUITexture>().texture = control_menu[ControlMode];
		options_buttA[6].GetComponent<GUITexture>().texture = control_tex[ControlMode];

		// Places each volume knob relative to options_buttC[2] with x = centre - 0.26 + volume *
		// 0.52. So a volume of 0 sits at centre - 0.26, 0.5 sits at the centre and 1 sits at
		// centre + 0.26. This gives a 0.52-wide track for volumes from 0 to 1.
		Vector3 v = options_buttC[3].position;
		v.x = options_buttC[2].position.x - 0.26f + volume_sfx*0.52f;
		options_buttC[3].position = v;

		v = options_buttC[4].position;
		v.x = options_buttC[2].position.x - 0.26f + volume_music*0.52f;
		options_buttC[4].position = v;

		// IGM and RPM index check_tex directly, so each is stored as 0 or 1.
		options_buttC[5].GetComponent<GUITexture>().texture = check_tex[IGM];
		options_buttC[6].GetComponent<GUITexture>().texture = check_tex[RPM];
		menu_id = 31;
	}

	/// <summary>
	/// Opens the level panel of cup ChallengeCup on its last passed level. challenge_menu is
	/// indexed with ChallengeCup + 1.
	/// </summary>
	public virtual void GoChallengePassed(){
		challenge_butt[0].GetComponent<GUITexture>().texture = challenge_menu[ChallengeCup + 1];
		// With 4 levels passed, ChallengeLevel becomes 3. The next line clamps the index to the
		// last level when the passed count is larger than the level count.
		ChallengeLevel = ChallengePassed[ChallengeCup] - 1; // CHALLENGE LEVEL RESTART
		if(ChallengeLevel>challengelist.All_Challenges[ChallengeCup].levels.Length-1) ChallengeLevel = challengelist.All_Challenges[ChallengeCup].levels.Length-1;
		ShowButts(main_butt, false);
		ShowButts(challenge_butt, true);
		challenge_butt[1].GetComponent<GUITexture>().enabled = false;
		challenge_butt[2].GetComponent<GUITexture>().enabled = false;
		challenge_butt[4].GetComponent<GUITexture>().enabled = false;
		challenge_butt[5].GetComponent<GUITexture>().enabled = false;

		Destroy(mycar.gameObject);
		// Lays out n dots with spacing dist = 0.96 / n, centred on x = 0.5. The first dot is at
		// 0.5 - 0.5 * dist * (n - 1). For example, with n = 4, dist is 0.24 and the dots sit at
		// 0.14, 0.38, 0.62 and 0.86.
		dot_arr = new Transform[challengelist.All_Challenges[ChallengeCup].levels.Length];
		float dist = 0.96f/challengelist.All_Challenges[ChallengeCup].levels.Length;
		for(int i=0;i<challengelist.All_Challenges[ChallengeCup].levels.Length;i++){
		dot_arr[i] = Instantiate(select_dot, new Vector3(0.5f - (0.5f*dist*(challengelist.All_Challenges[ChallengeCup].levels.Length-1)) + (i*dist), 0.175f, 0), Quaternion.identity);
			if(i<ChallengePassed[ChallengeCup]) dot_arr[i].GetComponent<GUITexture>().texture = dot_tex[2];
		}
		dot_arr[ChallengeLevel].GetComponent<GUITexture>().texture = dot_tex[1];

		challenge_butt[3].GetComponent<GUIText>().text = (ChallengeLevel + 1) +"/"+ challengelist.All_Challenges[ChallengeCup].levels.Length;
		challenge_butt[6].GetComponent<GUITexture>().texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
		challenge_butt[7].GetComponent<GUITexture>().texture = Cars_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].car_id[0]];
		challenge_butt[9].GetComponent<GUIText>().text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
		challenge_butt[10].GetComponent<GUITexture>().texture = race_type[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].game_type];

		// Shows the completion percentage using integer division. For example, 3 passed of 10
		// gives 30, and 1 of 3 gives 33.
		challenge_butt[11].GetComponent<GUIText>().text = (ChallengePassed[ChallengeCup]*100/challengelist.All_Challenges[ChallengeCup].levels.Length).ToString();
		challenge_butt[13].GetComponent<GUITexture>().enabled = false;
		challenge_butt[8].GetComponent<GUITexture>().enabled = false;

		// Reports achievements on every visit. slide_count 90 and menu_id 28 mark this entry, as
		// opposed to the arrow steps.
		UpdateAchievement();
		slide_count = 90;
		menu_id = 28;
	}        

	/// <summary>
	/// Reports 100 percent progress for each achievement whose condition on the passed counts
	/// holds, and ignores the success callback. Thresholds for cup 1 are read from cars_unlock and
	/// tracks_unlock minus 100, while cup 0 uses them as they are. For example, an entry of 110 is
	/// reached once ChallengePassed[1] is 10 or more. The same achievements are reported again on
	/// each call.
	/// </summary>
	public virtual void UpdateAchievement() {
		if(ChallengePassed[0] > 0 || ChallengePassed[1] > 0) Social.ReportProgress(AchievementID[0], 100.0f, delegate(bool success) {});
		if(ChallengePassed[0] >= cars_unlock[1] || ChallengePassed[1] >= cars_unlock[4]-100) Social.ReportProgress(AchievementID[1], 100.0f, delegate(bool success) {});
		if(ChallengePassed[0] >= tracks_unlock[1] || ChallengePassed[1] >= tracks_unlock[4]-100) Social.ReportProgress(AchievementID[2], 100.0f, delegate(bool success) {});
		if(ChallengePassed[0] == 30 && ChallengePassed[1] == 35) Social.ReportProgress(AchievementID[3], 100.0f, delegate(bool success) {});
		if(ChallengePassed[0] >= tracks_unlock[3] && ChallengePassed[1] >= tracks_unlock[7]-100) Social.ReportProgress(AchievementID[4], 100.0f, delegate(bool success) {});
		if(ChallengePassed[0] == 30) Social.ReportProgress(AchievementID[5], 100.0f, delegate(bool success) {});
		if(ChallengePassed[1] == 35) Social.ReportProgress(AchievementID[6], 100.0f, delegate(bool success) {});
		if(ChallengePassed[0] >= 15) Social.ReportProgress(AchievementID[7], 100.0f, delegate(bool success) {});
		if(ChallengePassed[1] >= 18) Social.ReportProgress(AchievementID[8], 100.0f, delegate(bool success) {});
	}

	/// <summary>
	/// Writes every option under its PlayerPrefs key. The keys must match LoadOptions exactly,
	/// including the spaces in "Control Mode" and "Camera Mode".
	/// </summary>
	public virtual void SaveOptions () {
		PlayerPrefs.SetInt("Control Mode", ControlMode);
		PlayerPrefs.SetInt("ControlAuto", ControlAuto);
		PlayerPrefs.SetInt("ControlHide", ControlHide);
		PlayerPrefs.SetInt("Camera Mode", CameraMode);
		PlayerPrefs.SetFloat("volume_sfx", volume_sfx);
		PlayerPrefs.SetFloat("volume_music", volume_music);
		PlayerPrefs.SetInt("IGM", IGM);
		PlayerPrefs.SetInt("RPM", RPM);
		PlayerPrefs.SetInt("Control_steerL", Control_steerL);
		PlayerPrefs.SetInt("Control_steerR", Control_steerR);
		PlayerPrefs.SetInt("Control_acc", Control_acc);
		PlayerPrefs.SetInt("Control_brake", Control_brake);
		PlayerPrefs.SetInt("Control_camera", Control_camera);
		PlayerPrefs.SetInt("Control_reset", Control_reset);
		PlayerPrefs.SetInt("Control_pause", Control_pause);
		PlayerPrefs.SetFloat("Control_tiltSen", Control_tiltSen);
	}

	/// <summary>
	/// Only keys that exist are read. A missing key leaves the field at its current value, so any
	/// value assigned before the first save stays in place.
	/// </summary>
	public virtual void LoadOptions () {		
		if(PlayerPrefs.HasKey("Control Mode")) ControlMode = PlayerPrefs.GetInt("Control Mode");
		if(PlayerPrefs.HasKey("ControlAuto")) ControlAuto = PlayerPrefs.GetInt("ControlAuto");
		if(PlayerPrefs.HasKey("ControlHide")) ControlHide = PlayerPrefs.GetInt("ControlHide");
		if(PlayerPrefs.HasKey("Camera Mode")) CameraMode = PlayerPrefs.GetInt("Camera Mode");
		if(PlayerPrefs.HasKey("volume_sfx")) volume_sfx = PlayerPrefs.GetFloat("volume_sfx");
		if(PlayerPrefs.HasKey("volume_music")) volume_music = PlayerPrefs.GetFloat("volume_music");
		if(PlayerPrefs.HasKey("IGM")) IGM = PlayerPrefs.GetInt("IGM");
		if(PlayerPrefs.HasKey("RPM")) RPM = PlayerPrefs.GetInt("RPM");
		if(PlayerPrefs.HasKey("Control_steerL")) Control_steerL = PlayerPrefs.GetInt("Control_steerL");
		if(PlayerPrefs.HasKey("Control_steerR")) Control_steerR = PlayerPrefs.GetInt("Control_steerR");
		if(PlayerPrefs.HasKey("Control_acc")) Control_acc = PlayerPrefs.GetInt("Control_acc");
		if(PlayerPrefs.HasKey("Control_brake")) Control_brake = PlayerPrefs.GetInt("Control_brake");
		if(PlayerPrefs.HasKey("Control_camera")) Control_camera = PlayerPrefs.GetInt("Control_camera");
		if(PlayerPrefs.HasKey("Control_reset")) Control_reset = PlayerPrefs.GetInt("Control_reset");
		if(PlayerPrefs.HasKey("Control_pause")) Control_pause = PlayerPrefs.GetInt("Control_pause");
		if(PlayerPrefs.HasKey("Control_tiltSen")) Control_tiltSen = PlayerPrefs.GetFloat("Control_tiltSen");
	}
	
	/// <summary>
	/// Returns one code for the input that is being bound. Keyboard and button releases come first:
	/// KeyCode values 1 to 349 are scanned, Escape is skipped, and the first key released this
	/// frame is returned as a positive number.
	/// </summary>
	public virtual int GetControl () {
		for(int i=1; i<350; i++) {
			if(Input.GetKeyUp((KeyCode)i) && i!=(int)KeyCode.Escape) return i;
		}
		// Axis values are measured from their axis_init rest values and need to move more than
		// 0.5. Horizontal is axis 1, Vertical is axis 2, and Axis3 to Axis7 follow in order. Axis
		// k returns -(2k-1) for the negative direction and -2k for the positive one, so lifting
		// Vertical to 0.8 from a rest of 0 gives -4. Axis12 and Axis13 are tested without a rest
		// value and only in the positive direction.
		if(Input.GetAxis("Horizontal")-axis_init[0] < -0.5f) return -1;
		else if(Input.GetAxis("Horizontal")-axis_init[0] > 0.5f) return -2;
		else if(Input.GetAxis("Vertical")-axis_init[1] < -0.5f) return -3;
		else if(Input.GetAxis("Vertical")-axis_init[1] > 0.5f) return -4;
		else if(Input.GetAxis("Axis3")-axis_init[2] < -0.5f) return -5;
		else if(Input.GetAxis("Axis3")-axis_init[2] > 0.5f) return -6;
		else if(Input.GetAxis("Axis4")-axis_init[3] < -0.5f) return -7;
		else if(Input.GetAxis("Axis4")-axis_init[3] > 0.5f) return -8;
		else if(Input.GetAxis("Axis5")-axis_init[4] < -0.5f) return -9;
		else if(Input.GetAxis("Axis5")-axis_init[4] > 0.5f) return -10;
		else if(Input.GetAxis("Axis6")-axis_init[5] < -0.5f) return -11;
		else if(Input.GetAxis("Axis6")-axis_init[5] > 0.5f) return -12;
		else if(Input.GetAxis("Axis7")-axis_init[6] < -0.5f) return -13;
		else if(Input.GetAxis("Axis7")-axis_init[6] > 0.5f) return -14;
		else if(Input.GetAxis("Axis12") > 0.5f) return -24;
		else if(Input.GetAxis("Axis13") > 0.5f) return -26;
		// 0 means no key was released and no axis crossed a threshold this frame.
		return 0;
	}
	
	/// <summary>
	/// Records the current value of the seven axes that GetControl compares against. If an axis
	/// rests away from 0, for example at -1, it is not reported as moved. This should run while the
	/// controls are untouched, before GetControl is polled.
	/// </summary>
	public virtual void GetInit () {
		axis_init[0] = Input.GetAxis("Horizontal");
		axis_init[1] = Input.GetAxis("Vertical");
		axis_init[2] = Input.GetAxis("Axis3");
		axis_init[3] = Input.GetAxis("Axis4");
		axis_init[4] = Input.GetAxis("Axis5");
		axis_init[5] = Input.GetAxis("Axis6");
		axis_init[6] = Input.GetAxis("Axis7");
	}
}
