// Stand-in for the Unity engine (UnityEngine): the frame loop, Time, Input, Screen, Application,
// PlayerPrefs, GUI, Social and QualitySettings. The host (example/, tests/) sets the input and the
// screen, calls Engine.Frame() once a frame and builds the next level when Application.loadedLevel
// changes. What the game asks of the outside world (URLs, levels, sign-in, leaderboard,
// achievements, progress, ads, analytics, quit) is written to Engine.Outside, nothing more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<string> Outside = new List<string>();

		// one frame: Main() then Start() before a behaviour's first frame, then FixedUpdate, Update, OnGUI
		public static void Frame() {
			List<MonoBehaviour> live = GameObject.scene.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && !b.destroyed) { b.started = true; Send(b, "Main"); Send(b, "Start"); }
			GUI.drawn.Clear();
			// Here FixedUpdate runs exactly once per frame. Unity runs it once for each fixed time
			// step that has passed, which can be zero or several times.
			foreach (string message in new[] { "FixedUpdate", "Update", "OnGUI" })
				foreach (MonoBehaviour b in live)
					if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
			// Time.time grows by a fixed 0.02 per frame and ignores timeScale. In Unity, time is
			// scaled by timeScale and deltaTime is the real frame time.
			Time.time += Time.deltaTime;
			Input.EndFrame();
		}

		// the scene switch that Application.LoadLevel asks for: every object of the open scene goes
		public static void Unload() {
			foreach (GameObject g in GameObject.scene.ToArray()) if (!g.destroyed) g.DestroyTree();
			GUI.drawn.Clear();
		}

		internal static void Send(Component c, string message) {
			for (Type t = c.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					try { m.Invoke(c, null); }
					catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
					return;
				}
			}
		}
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static float timeScale = 1f;
	}

	public static class Screen {
		/// <summary>
		/// Stays 800 by 480 unless the host assigns other values. Unity's Screen.width and
		/// Screen.height are read-only and report the real window.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public enum KeyCode {
		Return = 13, Escape = 27,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333,
		Joystick1Button4 = 354, Joystick1Button5 = 355, Joystick1Button6 = 356, Joystick1Button7 = 357,
		Joystick1Button13 = 363, Joystick1Button14 = 364,
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static string[] joystickNames = new string[0];
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButton(int button) => held[button];
		public static bool GetMouseButtonDown(int button) => down[button];
		public static bool GetMouseButtonUp(int button) => up[button];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetKeyUp(string name) => GetKeyUp((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		public static string[] GetJoystickNames() => joystickNames;

		// the host's side: a press or release shows as Down / Up for the next frame only
		public static void SetMouseButton(int button, bool pressed) {
			if (pressed && !held[button]) down[button] = true;
			if (!pressed && held[button]) up[button] = true;
			held[button] = pressed;
		}
		public static void SetKey(KeyCode key, bool pressed) {
			if (pressed) { if (keys.Add(key)) keysDown.Add(key); }
			else if (keys.Remove(key)) keysUp.Add(key);
		}
		public static void SetAxis(string name, float value) => axes[name] = value;

		internal static void EndFrame() {
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			keysDown.Clear();
			keysUp.Clear();
		}
		internal static void Reset() {
			EndFrame();
			Array.Clear(held, 0, 3);
			keys.Clear();
			axes.Clear();
			joystickNames = new string[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Application {
		public static int loadedLevel;
		/// <summary>
		/// Only records the level number, and the host rebuilds the scene. Unity replaces the scene
		/// itself.
		/// </summary>
		public static void LoadLevel(int level) { loadedLevel = level; Engine.Outside.Add("level loaded: " + level); }
		public static void OpenURL(string url) => Engine.Outside.Add("URL opened: " + url);
		/// <summary>
		/// Only records "quit". A Unity player would exit.
		/// </summary>
		public static void Quit() => Engine.Outside.Add("quit");
	}

	// kept in a plain text file, one "key<TAB>value" a line, written at every change
	public static class PlayerPrefs {
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		public static void Open(string file) { path = file; values = null; }

		static Dictionary<string, string> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						string[] p = line.Split('\t');
						if (p.Length == 2) values[p[0]] = p[1];
					}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
		public static float GetFloat(string key) => Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

		/// <summary>
		/// Rewrites the whole file on every change. Unity keeps prefs in memory and writes them on
		/// Save or when the application quits.
		/// </summary>
		static void Set(string key, string value) {
			Values[key] = value;
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class GUI {
		internal static readonly List<string> drawn = new List<string>();
		public static IReadOnlyList<string> Drawn => drawn;
		public static void Label(Rect position, string text) => drawn.Add($"label \"{text}\" at {position}");
		public static void DrawTexture(Rect position, Texture image) => drawn.Add($"texture {image?.name} over {position}");
	}

	public class LocalUser {
		public bool authenticated;
		// a local sign-in: it always succeeds
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			Engine.Outside.Add("signed in");
			callback(true);
		}
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser();
		public static void ShowLeaderboardUI() => Engine.Outside.Add("leaderboard shown");
		public static void ShowAchievementsUI() => Engine.Outside.Add("achievements shown");
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Engine.Outside.Add($"progress reported: {achievementID} {progress}");
			callback(true);
		}
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public static class QualitySettings {
		public static AnisotropicFiltering anisotropicFiltering;
	}
}
