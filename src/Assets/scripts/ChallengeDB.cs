/*
 * Plain serializable data for challenge levels: each Challenge holds its game settings and per-car
 * arrays, and Challenges groups them.
 */
using UnityEngine;

[System.Serializable]
public class Challenge
{
	public int game_type;
	
	public int track_id;

	public int GameLaps;

	public float attack_time;

	public int CarCount;
	
	public int[] car_id;

	public float[] car_speed;

	public int[] car_grid;
}

[System.Serializable]
public class Challenges 
{
	public Challenge[] levels;
}
