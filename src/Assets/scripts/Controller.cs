using UnityEngine;

/// <summary>
/// Added to every car Levels.CarObject builds; Enabled starts true.
/// </summary>
[System.Serializable]
public class Controller : MonoBehaviour
{
	public bool		Enabled			= true;		// will not drive the car if false (showroom car in the menus)
}
