/*
 * Records a prefab with the position, rotation and name needed to recreate an object later.
 */
using UnityEngine;

public class CheckpointInfo
{
	public GameObject prefab;
	public Vector3 position;
	public Quaternion rotation;
	public string name;
	
	public CheckpointInfo(GameObject pref, Vector3 pos, Quaternion rot, string n)
	{
		prefab = pref;
		position = pos;
		rotation = rot;
		name = n;
	}
}
