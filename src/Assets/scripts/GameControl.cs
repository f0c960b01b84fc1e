using UnityEngine;

[System.Serializable]
public class Track
{
	public Texture	DustTex;					// texture of the dust that the cars raise on this track
}

[System.Serializable]
public class Surface
{
	public AudioClip S;							// sound when sliding on this surface
	public AudioClip G;							// sound when rolling on this surface

	public float	SpeedStart;					// grip starts to fall at this speed
	public float	SpeedEnd;					// and is down to SpeedValue at this speed
	public float	SpeedValue;
	public float	SlipStart;					// grip starts to fall at this slip
	public float	SlipEnd;					// and is down to SlipValue at this slip
	public float	SlipValue;
	public float	MultiplyF;					// forward grip
	public float	MultiplyS;					// sideways grip
	public float	Brake;						// rolling resistance
}

[System.Serializable]
public class GameControl : MonoBehaviour
{
	public Track		mytrack;
	public Surface[]	Surf;					// 0 = unknown, 1 = Tarmac, 2 = Dirt, 3 = Grass
	public int			GameState		= 0;	// 10 = paused
	public float		volume_sfx		= 0.9f;

	public virtual void Awake()
	{
		if (PlayerPrefs.HasKey("volume_sfx")) volume_sfx = PlayerPrefs.GetFloat("volume_sfx");
	}
}
