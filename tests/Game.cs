// The tests' host: a fresh engine state for each test, and the player's input, as the example gives it.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	/// <summary>
	/// Each process gets its own prefs file, so separate test runs never share saved state. Inside
	/// one run, tests run one at a time.
	/// </summary>
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "tempest-racer-tests-" + Environment.ProcessId + ".txt");

	public static void Fresh()
	{
		Engine.Unload();
		Engine.Outside.Clear();
		Input.Reset();
		// Deleting before opening makes every test start with no saved prefs.
		File.Delete(prefs);
		PlayerPrefs.Open(prefs);
		Social.localUser.authenticated = false;
		PhoneStore.Licence.bought = false;
		Application.loadedLevel = 0;
		Time.time = 0;
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	public static void Click(Transform butt)
	{
		// Button positions are fractions of the screen. Scaling by the screen size gives the pixel
		// position the menus hit-test.
		Input.mousePosition = new Vector3(Screen.width * butt.localPosition.x, Screen.height * butt.localPosition.y, 0);
		// A click takes two frames: pressed in one and released in the next.
		Input.SetMouseButton(0, true); Frames(1);
		Input.SetMouseButton(0, false); Frames(1);
	}

	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true); Frames(1);
		Input.SetKey(key, false); Frames(1);
	}

	// a game-pad button: the menus take the next press only after a frame with none held
	public static void Pad(KeyCode key)
	{
		Key(key);
		Frames(1);
	}

	public static bool Shown(Transform butt) =>
		butt.GetComponent<GUITexture>() is GUITexture t ? t.enabled : butt.GetComponent<GUIText>().enabled;

	public static string Tex(Transform butt) => butt.GetComponent<GUITexture>().texture.name;

	public static string Text(Transform butt) => butt.GetComponent<GUIText>().text;

	// the menus level, after its first frame (Start)
	public static menus Menus()
	{
		menus m = Levels.Menus();
		Frames(1);
		return m;
	}

	/// <summary>
	/// Reads a field by reflection, private ones included. A wrong field name gives a null
	/// FieldInfo and so a NullReferenceException.
	/// </summary>
	public static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
}
