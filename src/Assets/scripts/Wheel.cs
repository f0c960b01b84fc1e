using UnityEngine;

[System.Serializable]
public class Wheel
{
	public WheelCollider	collider;
	public Transform		brakeGraphic;		// moves with the suspension
	public Transform		tireGraphic;		// turns with the wheel
	public bool				steerWheel;
	public bool				driveWheel;
	public int				surf;				// surface under the wheel: index into GameControl.Surf
	public float			groundforce;
	public float			slipF;
	public float			slipS;
	public float			susPosition;
}
