/*
 * A lazily created singleton over PlayerPrefs: it keeps the fish count, the joystick switch and
 * each shop bar's level under that bar's name. It turns a level into a stat by indexing six-entry
 * tables. Every stat getter reads the level from prefs on each call, so an upgrade applies at
 * once. Only SetFishes calls Save itself.
 */
using UnityEngine;

public class AttrMgr
{
	private static AttrMgr _instance;
	public static AttrMgr instance
	{
		get {
			if (_instance == null) {
				_instance = new AttrMgr();
			}
			return _instance;
		}
	}
	
	// per level of the shop bars (0 to 5)
	private int[] brakes      = new int[]{20, 35, 50, 70, 100, 150};
	private int[] checkpoints = new int[]{3, 5, 8, 12, 20, 30};
	private float[] speeds      = new float[]{5.0f, 5.6f, 6.2f, 6.8f, 7.4f, 8.0f};
	private float[] forces      = new float[]{400.0f, 440.0f, 480.0f, 520.0f, 560.0f, 600.0f};
	private float[] accels      = new float[]{1.5f, 1.7f, 1.9f, 2.1f, 2.3f, 2.5f};
	private float[] weights     = new float[]{1.0f, 1.2f, 1.4f, 1.6f, 1.8f, 2.0f};
	private float[] brakePowers = new float[]{0.95f, 0.94f, 0.93f, 0.92f, 0.91f, 0.9f};
	
	private int _fallDowns;
	/// <summary>
	/// Kept only in memory, never written to prefs.
	/// </summary>
	public int fallDowns
	{
		get { return _fallDowns; }
		set { _fallDowns = value; }
	}
	
	public bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}
	
	public int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
	
	public int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}
	
	public void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
	
	public void Save()
	{
		PlayerPrefs.Save();
	}
	
	public int GetFishes()
	{
		return GetInt("Fishes", 0);
	}
	
	public void SetFishes(int fishes)
	{
		SetInt("Fishes", fishes);
		Save();
	}
	
	public bool JoystickOn
	{
		get { return GetInt("JoystickOn", 0) == 1; }
		set { SetInt("JoystickOn", value ? 1 : 0); }
	}
	
	// a shop bar keeps its level under its name
	private int BarLevel(string barName)
	{
		// A bar never bought reads as level 0; a stored level outside 0 to 5 would index past the
		// tables.
		return GetInt(barName, 0);
	}
	
	public int getBrakes()
	{
		return brakes[BarLevel("BrakesCount")];
	}
	
	public int getCheckpoints()
	{
		return checkpoints[BarLevel("Checkpoint")];
	}
	
	public float curSpeed
	{
		get { return speeds[BarLevel("Speed")]; }
	}
	
	public float curForce
	{
		// Force and acceleration both follow the "Accel" bar: level 2 gives 480 and 1.9.
		get { return forces[BarLevel("Accel")]; }
	}
	
	public float curAccel
	{
		get { return accels[BarLevel("Accel")]; }
	}
	
	public float curWeight
	{
		get { return weights[BarLevel("Weight")]; }
	}
	
	public float curBrakePower
	{
		get { return brakePowers[BarLevel("BrakePower")]; }
	}
}
