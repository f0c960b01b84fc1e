// The host's part that Unity's scenes play: each level's objects, built in code, with blank
// textures and clips named by their role. Level 0 = splash, 1 = menus, 2 = race.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each level's objects in code, chosen by level number. Every texture and clip is an empty
/// object whose name is its only content. Program prints those names to show what is on the screen.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Program sets this before level 0 is built. Splash and Menus copy it into splash.Store and
	/// config.Store at build time, so a later change only reaches levels built afterwards.
	/// </summary>
	public static int Store = 7;	// 7: the phone store's trial build, its licence decides; any other: that store's lite build
	/// <summary>
	/// Menus copies it into Moga_ControllerManager.connected. Program sets it true only for the
	/// "moga" argument, which it refuses on store 7.
	/// </summary>
	public static bool Moga;		// the Moga controller is connected (not on the phone)

	public static void Build(int level)
	{
		// Any level other than 0 and 1, for example 3 or -1, builds the race.
		if (level == 0) Splash();
		else if (level == 1) Menus();
		else Race();
	}

	/// <summary>
	/// Only the name tells one texture from another, and Show prints it as texture "name".
	/// </summary>
	static Texture2D Tex(string name) => new Texture2D { name = name };
	/// <summary>
	/// Names the textures by role and index: Texs("car", 3) gives "car 0", "car 1" and "car 2".
	/// </summary>
	static Texture[] Texs(string role, int count) => Enumerable.Range(0, count).Select(i => Tex(role + " " + i)).ToArray();
	static AudioClip Clip(string name) => new AudioClip { name = name };
	/// <summary>
	/// Gives nine strings, one for each store number 0 to 8, the range Program accepts. For
	/// example, PerStore("property-")[4] is "property-4".
	/// </summary>
	static string[] PerStore(string value) => Enumerable.Range(0, 9).Select(i => value + i).ToArray();

	/// <summary>
	/// The logo sits at screen fractions (0.5, 0.5), which Program's At turns into pixel (400, 240)
	/// on the default 800 by 480 screen.
	/// </summary>
	public static splash Splash()
	{
		var logo = new GameObject("logo");
		logo.AddComponent<GUITexture>().texture = Tex("logo");
		logo.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
		logo.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		var g = new GameObject("splash");
		// The splash object stays inactive while its transform, store and per-store lists are
		// filled in. It is switched on only once all of them are set.
		g.SetActive(false);
		var s = g.AddComponent<splash>();
		s.ScaledTransform = logo.transform;
		s.Store = Store;
		s.bundleID = PerStore("com.tempestracer.store");
		s.appName = PerStore("Tempest Racer ");
		s.propertyID = PerStore("property-");
		g.SetActive(true);
		return s;
	}

	// menu buttons: GUITexture (or GUIText) objects, each at its own place on a grid;
	// localEulerAngles (1, 1, 0) are the factors that menus.ButtRect reads
	static int cell;
	/// <summary>
	/// Makes one menu button. It gets a GUIText when text is true and a GUITexture otherwise. Its
	/// screen position is x and y, its size is w and h, and shown sets the component's enabled
	/// flag, which Show requires before listing it.
	/// </summary>
	static Transform Butt(string name, bool text, bool shown, float x, float y, float w, float h)
	{
		var g = new GameObject(name);
		// The label is the part of the name after its first space, so "main_butt[2] Options" shows
		// "Options". A name with no space, such as "null_butt", is used whole, because IndexOf
		// gives -1.
		if (text) { var t = g.AddComponent<GUIText>(); t.text = name.Substring(name.IndexOf(' ') + 1); t.enabled = shown; }
		else { var t = g.AddComponent<GUITexture>(); t.texture = Tex(name.Substring(name.IndexOf(' ') + 1)); t.enabled = shown; }
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(w, h, 1);
		g.transform.localEulerAngles = new Vector3(1, 1, 0);
		return g.transform;
	}
	/// <summary>
	/// Gives each comma-separated role the next free grid cell, counted across all groups. texts
	/// holds the role indices, within this group, that get a GUIText instead of a GUITexture.
	/// </summary>
	static Transform[] Butts(string group, bool shown, string roles, params int[] texts)
	{
		// ToArray forces the lazy Select to run at once and in order, so cell numbers follow the
		// order of the groups in Menus.
		return roles.Split(',').Select((role, i) => {
			int c = cell++;
			// The grid has 13 columns. Cell 14 lands in column 1, row 1, at (0.125, 0.865). The
			// 118 roles in Menus fill rows 0 to 9, and the lowest row has y 0.345.
			return Butt(group + "[" + i + "] " + role, texts.Contains(i), shown, 0.05f + 0.075f * (c % 13), 0.93f - 0.065f * (c / 13), 0.065f, 0.055f);
		}).ToArray();
	}

	public static menus Menus()
	{
		// Resets the grid on each menus build. Without this, a second visit to the menus would
		// start below the first one's cells and push buttons off the bottom of the screen.
		cell = 0;
		var moga = new GameObject("MogaControllerManager");
		moga.AddComponent<Moga_Input>();
		moga.AddComponent<Moga_ControllerManager>().connected = Moga;
		var cfg = new GameObject("config").AddComponent<config>();
		cfg.Store = Store;
		// Exactly one of isTrial and isLite is true: trial on store 7, lite on every other store.
		cfg.isTrial = Store == 7;
		cfg.isLite = Store != 7;
		// Store 7 uses the phone store's own URI scheme. Every other store gets a scheme built
		// from its number, such as "store3" for store 3.
		cfg.buy_link = Store == 7 ? "ms-windows-store:navigate?appid=tempest-racer" : "store" + Store + "://buy/tempest-racer";
		cfg.rate_link = Store == 7 ? "ms-windows-store:review?appid=tempest-racer" : "store" + Store + "://review/tempest-racer";
		cfg.bundleVersion = "1.2.3";

		var cam = new GameObject("Main Camera");
		// Kept inactive until every menus field is assigned; it is activated at the end of this
		// method.
		cam.SetActive(false);
		cam.AddComponent<Camera>().fieldOfView = 35;
		cam.transform.localEulerAngles = new Vector3(3, 350, 0);
		var m = cam.AddComponent<menus>();
		m.Config = cfg;
		m.challengelist = new GameObject("ChallengeList").AddComponent<ChallengeList>();
		m.single_level = new Challenge { car_id = new int[4], car_speed = new float[4], car_grid = new int[4] };
		// Ten showroom cars stay inactive. Their drive types cycle 0, 1, 2, so car 4 gets drive
		// type 1.
		m.Cars = Enumerable.Range(0, 10).Select(i => CarObject("car " + i, i % 3)).ToArray();
		// One entry per car (10 entries) and one per track (8 entries), matching the lengths of
		// Cars, Cars_menu, Tracks_menu and tracks_unlock.
		m.cars_unlock = new[] { 0, 3, 8, 12, 103, 18, 24, 110, 29, 120 };
		m.tracks_unlock = new[] { 0, 4, 10, 16, 105, 110, 115, 125 };
		// All five sounds are separate AudioSources on the camera object itself.
		m.menu_sound = Sound(cam, "menu sound");
		m.pos_sound = Sound(cam, "positive sound");
		m.neg_sound = Sound(cam, "negative sound");
		m.stamp_sound = Sound(cam, "stamp sound");
		m.menu_music = Sound(cam, "menu music");

		m.fadeTexture = Tex("fade");
		m.Cars_menu = Texs("car", 10);
		m.Tracks_menu = Texs("track", 8);
		m.Tracks_menu_dark = Tex("track locked");
		m.challenge_menu = new Texture[] { Tex("challenge"), Tex("cup I"), Tex("cup II") };
		m.control_menu = Texs("control mode", 7);
		m.control_tex = Texs("control picture", 7);
		m.camera_menu = Texs("camera mode", 3);
		m.camera_tex = Texs("camera picture", 3);
		// One tab-strip texture for each options page: A, B and C.
		m.option_menu = new Texture[] { Tex("tabs Controls|Camera|Sound, Controls on"), Tex("tabs Controls|Camera|Sound, Camera on"), Tex("tabs Controls|Camera|Sound, Sound on") };
		m.setup_speed = Texs("speed", 4);
		m.race_type = new Texture[] { Tex("time attack"), Tex("race") };
		m.left_butt_tex = new Texture[] { Tex("left"), Tex("left pressed") };
		m.right_butt_tex = new Texture[] { Tex("right"), Tex("right pressed") };
		m.check_tex = new Texture[] { Tex("unchecked"), Tex("checked") };
		m.dot_tex = new Texture[] { Tex("dot"), Tex("dot selected"), Tex("dot passed") };

		// Only the main buttons start shown. Every other group starts hidden, and its buttons are
		// left out of Show until something enables them.
		m.main_butt = Butts("main_butt", true, "Challenge,Single race,Options,Credits,Quit,Facebook,Logo,Leaderboard,Achievements");
		m.trial_butt = Butts("trial_butt", false, "Trial");
		m.challengeRoot_butt = Butts("challengeRoot_butt", false, "Challenge,Back,Cup I,Cup II");
		// Indices 3, 9 and 11 are Level, Laps and Progress, which become texts.
		m.challenge_butt = Butts("challenge_butt", false, "Cup,Back,Start,Level,Left,Right,Track,Car,Locked,Laps,Race type,Progress,Percent,Passed stamp,Laps icon", 3, 9, 11);
		m.car_butt = Butts("car_butt", false, "Car,Back,Next,Left,Right");
		// Index 7 is Laps.
		m.track_butt = Butts("track_butt", false, "Track,Back,Race,Setup,Left,Right,Track picture,Laps,Laps label,Laps icon", 7);
		// Indices 3 and 4 are Laps and Opponents.
		m.setup_butt = Butts("setup_butt", false, "Setup,Back,Race,Laps,Opponents,Own speed,Their speed,Laps -/+,Own speed -/+,Opponents -/+,Their speed -/+", 3, 4);
		m.options_buttA = Butts("options_buttA", false, "Options,Back,Camera mode,Control left,Control right,Control mode,Control picture,Auto accelerate,Hide controls,Auto label,Hide label");
		m.options_buttB = Butts("options_buttB", false, "Options,Back,Camera mode,Camera left,Camera right,Camera picture");
		m.options_buttC = Butts("options_buttC", false, "Options,Back,Slider,SFX,Music,IGM,RPM,IGM label,Volume labels,RPM label");
		m.gamepad_butt = Butts("gamepad_butt", false, "Back,Steer left,Steer right,Accelerate,Brake,Camera,Reset,Pause");
		m.gamepadset_butt = Butts("gamepadset_butt", false, "Press a key,Cancel");
		m.tilt_butt = Butts("tilt_butt", false, "Back,Slider,Sensitivity");
		m.credits_butt = Butts("credits_butt", false, "Credits,Credits text,Back,Rate");
		m.quit_butt = Butts("quit_butt", false, "Quit?,Quit,Cancel");
		m.buy_butt = Butts("buy_butt", false, "Buy the full game?,Buy,Cancel");
		m.unlock_butt = Butts("unlock_butt", false, "Locked,OK");
		m.unlockcar_butt = Butts("unlockcar_butt", false, "New car,OK,Unlocked,Car");
		m.unlocktrk_butt = Butts("unlocktrk_butt", false, "New track,OK,Unlocked,Track");
		m.rate_butt = Butts("rate_butt", false, "Rate the game?,Rate,Later");
		// one object in several arrays: the options header, Back and camera mode, the track picture, laps and laps icon
		Share(m.options_buttA, m.options_buttB, 0, 0);
		Share(m.options_buttA, m.options_buttC, 0, 0);
		Share(m.options_buttA, m.options_buttB, 1, 1);
		Share(m.options_buttA, m.options_buttC, 1, 1);
		Share(m.options_buttA, m.options_buttB, 2, 2);
		// The challenge screen's Track, Laps and Laps icon objects replace the track screen's
		// slots 6, 7 and 9, so both screens hold the same three objects.
		Share(m.challenge_butt, m.track_butt, 6, 6);
		Share(m.challenge_butt, m.track_butt, 9, 7);
		Share(m.challenge_butt, m.track_butt, 14, 9);
		// the options header is the three tabs; the sliders and the track picture have rows of their own
		Place(m.options_buttA[0], 0.5f, 0.9f, 0.6f, 0.08f);
		// The three tabs use Region's default width of 0.2 at x steps of 0.2. Together they are as
		// wide as the 0.6 header.
		m.options_tab = new[] { Region("Controls tab", 0.3f), Region("Camera tab", 0.5f), Region("Sound tab", 0.7f) };
		// Slot 2 is the slider, and slots 3 and 4 are the SFX and Music knobs. The SFX knob shares
		// the slider's y of 0.16, and the Music knob sits at 0.08.
		Place(m.options_buttC[2], 0.5f, 0.16f, 0.52f, 0.02f);
		Place(m.options_buttC[3], 0.5f, 0.16f, 0.045f, 0.06f);
		Place(m.options_buttC[4], 0.5f, 0.08f, 0.045f, 0.06f);
		Place(m.tilt_butt[1], 0.5f, 0.16f, 0.52f, 0.02f);
		Place(m.tilt_butt[2], 0.5f, 0.16f, 0.045f, 0.06f);
		// Slot 6 is the challenge screen's Track object after sharing, so this call moves that
		// object too.
		Place(m.track_butt[6], 0.501f, 0.51f, 0.4f, 0.3f);
		// the setup rows: their - and + are places at the rows' ends
		m.setup_buttB = new Transform[8];
		// Rows r = 0 to 3 place setup_butt[7..10] at y 0.6, 0.5, 0.4 and 0.3. Each row's "-"
		// region goes at x 0.35 and its "+" region at x 0.65. For example, r = 2 fills
		// setup_buttB[4] and setup_buttB[5] at y 0.4.
		for (int r = 0; r < 4; r++) {
			Place(m.setup_butt[7 + r], 0.5f, 0.6f - 0.1f * r, 0.4f, 0.08f);
			m.setup_buttB[2 * r] = Region(m.setup_butt[7 + r].name + " -", 0.35f, 0.6f - 0.1f * r, 0.08f, 0.08f);
			m.setup_buttB[2 * r + 1] = Region(m.setup_butt[7 + r].name + " +", 0.65f, 0.6f - 0.1f * r, 0.08f, 0.08f);
		}
		m.car_drag = Region("car drag area", 0.5f, 0.12f, 0.6f, 0.2f);
		// Show skips anything with x < 0, so this hidden, zero-sized button never appears in its
		// output.
		m.null_butt = Butt("null_butt", false, false, -1, -1, 0, 0);	// off the screen; store 5 puts it in place of its missing buttons
		// The dot takes dot_tex[0] itself, so it shares that exact texture object with the menus'
		// array. The dot is then deactivated until something switches it on.
		var dot = Butt("select_dot", false, true, 0, 0, 0.02f, 0.03f);
		dot.GetComponent<GUITexture>().texture = m.dot_tex[0];
		dot.gameObject.SetActive(false);
		m.select_dot = dot;
		cam.SetActive(true);
		return m;
	}

	/// <summary>
	/// Destroys the destination's own object first, then stores the source there. After this, both
	/// arrays hold one Transform, and enabling or moving it through either array changes both.
	/// </summary>
	static void Share(Transform[] from, Transform[] to, int i, int j)
	{
		UnityEngine.Object.Destroy(to[j].gameObject);
		to[j] = from[i];
	}

	// a place that takes clicks and shows nothing
	static Transform Region(string name, float x, float y = 0.9f, float w = 0.2f, float h = 0.08f)
	{
		// Has no GUI component, so Show never lists it. The Euler angles (1, 1, 0) are set to
		// match the ones Butt gives buttons.
		var t = new GameObject(name).transform;
		Place(t, x, y, w, h);
		t.localEulerAngles = new Vector3(1, 1, 0);
		return t;
	}

	/// <summary>
	/// Leaves the rotation alone, so an object made by Butt keeps its (1, 1, 0) angles.
	/// </summary>
	static void Place(Transform butt, float x, float y, float w, float h)
	{
		butt.localPosition = new Vector3(x, y, 0);
		butt.localScale = new Vector3(w, h, 1);
	}

	/// <summary>
	/// Every call adds one more AudioSource to the same owner.
	/// </summary>
	static AudioSource Sound(GameObject owner, string clip)
	{
		var a = owner.AddComponent<AudioSource>();
		a.clip = Clip(clip);
		return a;
	}

	// a car, inactive (a prefab) until the level activates it: four wheels on steering pivots with a
	// tire each, "dust" and "smoke", a brake light, a Rigidbody, a Controller and a CarShadow child
	public static Car CarObject(string name, int drivetype)
	{
		// The car stays inactive until a level activates it. Race activates the player car, while
		// the menus' showroom cars stay inactive.
		var g = new GameObject(name);
		g.SetActive(false);
		var car = g.AddComponent<Car>();
		g.AddComponent<Rigidbody>().mass = 1000;
		g.AddComponent<Controller>();
		car.Drivetype = drivetype;
		car.LowEngineClip = Clip("low engine");
		car.HighEngineClip = Clip("high engine");
		car.CrashClip = Clip("crash");
		string[] wheels = { "front left", "front right", "rear left", "rear right" };
		var t = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Even i gives left wheels at x -0.8, and i < 2 gives front wheels at z 1.3. So i = 3,
			// rear right, sits at (0.8, -0.1, -1.3).
			Transform pivot = Child(g, wheels[i] + " pivot", new Vector3(i % 2 == 0 ? -0.8f : 0.8f, -0.1f, i < 2 ? 1.3f : -1.3f));
			// Each wheel is a child of its pivot and a parent of its tire. frontWheels and
			// rearWheels hold these middle objects, not the pivots or the tires.
			t[i] = Child(pivot.gameObject, wheels[i], Vector3.zero);
			Child(t[i].gameObject, wheels[i] + " tire", Vector3.zero);
		}
		car.frontWheels = new[] { t[0], t[1] };
		car.rearWheels = new[] { t[2], t[3] };
		// Dust and smoke are two children at the same point behind and below the body, each with a
		// ParticleSystem and a Renderer.
		foreach (string fx in new[] { "dust", "smoke" }) {
			Transform p = Child(g, fx, new Vector3(0, -0.4f, -1.5f));
			p.gameObject.AddComponent<ParticleSystem>();
			p.gameObject.AddComponent<Renderer>();
		}
		car.brakelight = Child(g, "brake light", new Vector3(0, 0.3f, -2));
		car.brakelight.gameObject.AddComponent<MeshRenderer>();
		car.carbody = Child(g, "body", Vector3.zero);
		Transform shadow = Child(g, "shadow", new Vector3(0, -0.45f, 0));
		shadow.gameObject.AddComponent<MeshRenderer>();
		shadow.gameObject.AddComponent<CarShadow>();
		return car;
	}

	static Transform Child(GameObject parent, string name, Vector3 localPosition)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = localPosition;
		return g.transform;
	}

	/// <summary>
	/// A 40 by 40 box, 1 high, centred at y -0.5, so its top is at y 0. Placed at z 0, 40 and 80,
	/// the grounds touch end to end: tarmac covers z -20 to 20, dirt 20 to 60 and grass 60 to 100.
	/// </summary>
	static void Ground(string name, int layer, float z)
	{
		// Tarmac uses layer 8, and dirt and grass both use layer 9.
		var g = new GameObject(name + " ground") { layer = layer };
		g.transform.position = new Vector3(0, -0.5f, z);
		var box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(40, 1, 40);
		box.sharedMaterial = new PhysicMaterial(name);
	}

	/// <summary>
	/// All surfaces share the same speed and slip thresholds. Only MultiplyF, MultiplyS and Brake
	/// differ between them.
	/// </summary>
	static Surface Surf(string name, float multiplyF, float multiplyS, float brake) => new Surface {
		S = Clip(name + " slide"), G = Clip(name + " roll"),
		SpeedStart = 5, SpeedEnd = 30, SpeedValue = 0.7f, SlipStart = 2, SlipEnd = 10, SlipValue = 0.5f,
		MultiplyF = multiplyF, MultiplyS = multiplyS, Brake = brake,
	};

	public static Car Race()
	{
		Ground("Tarmac", 8, 0);
		Ground("Dirt", 9, 40);
		Ground("Grass", 9, 80);
		var gc = new GameObject("GameControl").AddComponent<GameControl>();
		gc.mytrack = new Track { DustTex = Tex("dust") };
		// The order unknown, tarmac, dirt, grass matches the indices given on GameControl.Surf.
		gc.Surf = new[] { Surf("unknown", 1, 1, 0), Surf("tarmac", 1.2f, 1.1f, 0), Surf("dirt", 0.8f, 0.7f, 2), Surf("grass", 0.6f, 0.5f, 5) };
		var cam = new GameObject("Main_Camera");
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 3, -7);
		// A missing "Car ID0" key reads as 0, so car 0 is used. id % 3 gives the same drive type
		// as the showroom car with that index in Menus.
		int id = PlayerPrefs.GetInt("Car ID0");
		Car car = CarObject("player car " + id, id % 3);
		// Program finds the driven car by this flag and leaves it out of the showroom list.
		car.PlayerCar = true;
		car.GCtrl = gc;
		car.transform.position = new Vector3(0, 0.5f, 0);
		// Activated only after GCtrl and the start position are set.
		car.gameObject.SetActive(true);
		var sea = new GameObject("sea");
		sea.AddComponent<MeshRenderer>();
		sea.AddComponent<SeaScroller>().scrollSpeed2 = 0.5f;
		var fall = new GameObject("waterfall");
		fall.AddComponent<MeshRenderer>();
		fall.AddComponent<waterfall>().scrollSpeed = 2;
		return car;
	}
}
