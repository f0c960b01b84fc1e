// Stand-in for the Moga game-pad plug-in (Moga_Input, Moga_ControllerManager), found on the object
// "MogaControllerManager". No device: the controller is not connected unless the host sets
// `connected`, and the pad's keys and axes are read from the engine's Input, which the host sets.
using UnityEngine;

public class Moga_Input : MonoBehaviour {
	public static bool GetKey(KeyCode key) => Input.GetKey(key);
	public static bool GetKeyUp(KeyCode key) => Input.GetKeyUp(key);
	public static float GetAxis(string axis) => Input.GetAxis(axis);
}

public class Moga_ControllerManager : MonoBehaviour {
	public bool connected;
	public bool isControllerConnected() => connected;
}
