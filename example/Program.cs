// Tempest Racer on the engine stand-in: `-- [STORE] [moga]` starts one store's build (0-8, default 7, the
// phone store's trial build; any other, that store's lite build; moga: the Moga controller is connected)
// at level 0 (splash), runs frames from typed commands, one a line, and after each prints what is on the
// screen. Commands:
//   frames N | click X Y | drag X1 Y X2 | key NAME | pad up|down|left|right|a|b
//   in level 2: throttle V | steer V (degrees) | handbrake 0|1 | stop 0|1
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the game from standard input. Each command runs engine frames and is followed by a
/// printout of the screen.
/// </summary>
static class Program
{
	/// <summary>
	/// level is the level last built. After every frame it is compared with
	/// Application.loadedLevel. frame counts the frames run so far.
	/// </summary>
	static int level, frame;

	static void Main(string[] args)
	{
		int store = 7;
		// && binds tighter than ||. Accepted: no arguments, "3", or "3 moga". Rejected: "9", "x",
		// "7 moga" and any three arguments.
		if (args.Length > 2 || args.Length > 0 && !int.TryParse(args[0], out store) || store < 0 || store > 8 || args.Length == 2 && (args[1] != "moga" || store == 7)) {
			Console.WriteLine("usage: dotnet run --project example -- [STORE 0-8, default 7] [moga, not on store 7]");
			return;
		}
		Levels.Store = store;
		Levels.Moga = args.Length == 2;
		Levels.Build(0);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Blank lines are skipped without echo or printout.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// A missing word gives IndexOutOfRange, including an unknown pad name, which is index
			// -1. A bad number gives Format or Overflow, an unknown key name gives Argument, and
			// an unknown command gives Format; all of these print the usage line. Exceptions from
			// game code are not caught.
			try { Command(w); }
			catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("usage: frames N | click X Y | drag X1 Y X2 | key NAME | pad up|down|left|right|a|b | throttle V | steer V | handbrake 0|1 | stop 0|1"); }
			// Runs even after a failed command, so the screen is printed every time.
			if (!Show()) return;	// the game quit
		}
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Frames(int n)
	{
		// Checked after every frame. If a frame loads a new level, the old scene is unloaded and
		// the new one built before the next frame, and any remaining frames of n run in the new
		// level.
		for (int i = 0; i < n; i++) {
			Engine.Frame();
			frame++;
			if (Application.loadedLevel != level) {
				level = Application.loadedLevel;
				Engine.Unload();
				Levels.Build(level);
			}
		}
	}

	static void Command(string[] w)
	{
		// Looked up before the command. Outside level 2, the car commands fall through to default
		// and print the usage line.
		Car car = level == 2 ? PlayerCar() : null;
		switch (w[0]) {
		case "frames": Frames(int.Parse(w[1])); break;
		case "click":
			Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
			// A click takes two frames: one with the button held and one with it released. Each
			// frame sees the matching Down or Up flag.
			Input.SetMouseButton(0, true); Frames(1);
			Input.SetMouseButton(0, false); Frames(1);
			break;
		case "drag":
			float x = F(w[1]), y = F(w[2]), to = F(w[3]);
			Input.mousePosition = new Vector3(x, y, 0);
			Input.SetMouseButton(0, true); Frames(1);
			// Moves at most 4 pixels per frame. From 100 to 110 that is ceil(10/4) = 3 steps,
			// through 103.3, 106.7 and 110. When the start and end are equal there are no steps,
			// so the drag is just a press and a release.
			for (int steps = (int)Math.Ceiling(Math.Abs(to - x) / 4), i = 1; i <= steps; i++) {
				Input.mousePosition = new Vector3(x + (to - x) * i / steps, y, 0);
				Frames(1);
			}
			Input.SetMouseButton(0, false); Frames(1);
			break;
		case "key": Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
		// This guarded case comes first, so on store 7 a pad command never reaches the key
		// mapping.
		case "pad" when Levels.Store == 7: Console.WriteLine("  the phone build has no game pad"); break;
		case "pad":
			int b = Array.IndexOf(new[] { "up", "down", "left", "right", "a", "b" }, w[1]);
			// Without Moga, a pad name is added once and a frame is run, so the game sees a
			// joystick before the first press.
			if (!Levels.Moga && Input.joystickNames.Length == 0) { Input.joystickNames = new[] { "Game pad" }; Frames(1); }
			// Both arrays follow the order of the six names. "a" is index 4, which maps to
			// Joystick1Button14 with Moga and JoystickButton0 without.
			Press(Levels.Moga ? new[] { KeyCode.Joystick1Button6, KeyCode.Joystick1Button7, KeyCode.Joystick1Button4, KeyCode.Joystick1Button5, KeyCode.Joystick1Button14, KeyCode.Joystick1Button13 }[b]
				: new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.JoystickButton0, KeyCode.JoystickButton1 }[b]);
			Frames(1);	// the menus take the next press only after a frame with none held
			break;
		// No frame runs here. The value takes effect in whatever frames later commands run.
		case "throttle" when car != null: car.throttle = F(w[1]); break;
		case "steer" when car != null: car.steer = F(w[1]); break;
		case "handbrake" when car != null: car.handbrake = w[1] == "1"; break;
		case "stop" when car != null: car.stop = w[1] == "1"; break;
		default: throw new FormatException();
		}
	}

	/// <summary>
	/// A press takes two frames: one with the key held and one after its release.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.SetKey(key, true); Frames(1);
		Input.SetKey(key, false); Frames(1);
	}

	/// <summary>
	/// Returns false once the game has recorded "quit".
	/// </summary>
	static bool Show()
	{
		Console.WriteLine($"== level {level}, frame {frame} ==");
		// Lists only enabled GUITextures and GUITexts at x >= 0, which leaves out null_butt.
		var shown = UnityEngine.Object.FindObjectsOfType(typeof(Behaviour)).Cast<Behaviour>()
			.Where(b => b.enabled && (b is GUITexture || b is GUIText) && b.transform.position.x >= 0).ToList();
		for (int i = 0, j; i < shown.Count; i = j + 1) {
			// Merges runs of neighbours with the same name into one line, with a count and the
			// first and last positions.
			for (j = i; j + 1 < shown.Count && shown[j + 1].name == shown[i].name; j++) { }
			string at = At(shown[i]) + (j > i ? " to " + At(shown[j]) : "");
			string what = string.Join(", ", shown.Skip(i).Take(j - i + 1).Select(b => b is GUITexture t ? $"texture \"{t.texture?.name}\"" : $"text \"{((GUIText)b).text}\""));
			// the game-pad focus: DpadControl draws the focused button 1.1 times its size
			if (new[] { 0.396f, 0.099f, 0.0495f }.Any(x => Math.Abs(shown[i].transform.localScale.x - x) < 1e-4f)) what += " [focus]";
			Console.WriteLine($"  {shown[i].name}{(j > i ? " x" + (j - i + 1) : "")} {at}: {what}");
		}
		// Every car other than the player's is a showroom car.
		foreach (Car c in UnityEngine.Object.FindObjectsOfType(typeof(Car)).Cast<Car>().Where(c => !c.PlayerCar))
			Console.WriteLine($"  showroom {c.name}: turned to {c.transform.localEulerAngles.y:0} degrees");
		foreach (string d in GUI.Drawn) Console.WriteLine("  GUI " + d);
		if (level == 2) ShowRace();
		foreach (string o in Engine.Outside) Console.WriteLine("  outside: " + o);
		// Outside is cleared after printing, so each recorded event is shown once.
		bool running = !Engine.Outside.Contains("quit");
		Engine.Outside.Clear();
		return running;
	}

	/// <summary>
	/// Turns screen fractions into pixels: (0.5, 0.5) becomes (400, 240) on 800 by 480.
	/// </summary>
	static string At(Component c) => $"at ({Screen.width * c.transform.position.x:0}, {Screen.height * c.transform.position.y:0})";

	static Car PlayerCar() => UnityEngine.Object.FindObjectsOfType(typeof(Car)).Cast<Car>().FirstOrDefault(c => c.PlayerCar);
	static string OnOff(bool on) => on ? "on" : "off";

	static void ShowRace()
	{
		Car car = PlayerCar();
		// Prints nothing while there is no player car or its pDust is still null.
		if (car == null || car.pDust == null) return;
		Console.WriteLine($"  {car.name}: {car.kmh} km/h, surface {car.surf_i}, throttle {car.throttle}, steer {car.steer}, handbrake {OnOff(car.handbrake)}, stop {OnOff(car.stop)}");
		foreach (WheelCollider w in car.GetComponentsInChildren(typeof(WheelCollider)))
			Console.WriteLine($"    {w.name}: motor torque {w.motorTorque:0.#}, brake torque {w.brakeTorque:0.#}, steer angle {w.steerAngle:0.#}");
		Console.WriteLine($"    brake light {OnOff(car.brakelight.GetComponent<MeshRenderer>().enabled)}, dust {OnOff(car.pDust.enableEmission)}, smoke {OnOff(car.pSmoke.enableEmission)}, shadow {OnOff(car.shadow_show)}");
		foreach (AudioSource a in car.GetComponentsInChildren(typeof(AudioSource)))
			Console.WriteLine($"    sound {a.clip?.name}: pitch {a.pitch:0.00}, volume {a.volume:0.00}{(a.isPlaying ? "" : " (not playing)")}");
		foreach (SeaScroller sea in UnityEngine.Object.FindObjectsOfType(typeof(SeaScroller)))
			Console.WriteLine($"  {sea.name}: texture offset {sea.renderer.material.mainTextureOffset}, detail offset {sea.renderer.material.GetTextureOffset("_Detail")}");
		foreach (waterfall fall in UnityEngine.Object.FindObjectsOfType(typeof(waterfall)))
			Console.WriteLine($"  {fall.name}: texture offset {fall.renderer.material.mainTextureOffset}");
	}
}
