/*
 * Snapshots its own prefab and pose on Start; on removal by Dest, OnDie or ObjectRefresh it hands
 * that snapshot to GameScore and drops itself from GameScore's refresh list.
 */
using UnityEngine;

public class PipesObstacle : MonoBehaviour
{
	private CheckpointInfo chpInfo;
	
	private Transform tr;
	
	void Start()
	{
		tr = transform;
		GameObject obj = gameObject;
		string resourceDir = "PrefabTypes/";
		// The prefab is looked up by the object's current name, so the name must match a prefab
		// under PrefabTypes/.
		GameObject prefab = Resources.Load(resourceDir + obj.name) as GameObject;
		chpInfo = new CheckpointInfo(prefab, tr.position, tr.rotation, obj.name);
	}
	
	void Dest()
	{
		Object.DestroyObject(gameObject);
		AddCheckpointInfo();
		GameScore.instance.RemoveRefreshObject(gameObject);
	}
	
	public void OnDie(string prej)
	{
		AddCheckpointInfo();
		GameScore.instance.RemoveRefreshObject(gameObject);
	}
	
	private void ObjectRefresh()
	{
		GameObject obj = gameObject;
		GameScore.instance.RemoveRefreshObject(obj);
		Object.DestroyObject(obj);
		AddCheckpointInfo();
	}
	
	private void AddCheckpointInfo()
	{
		if(chpInfo != null)
		{
			GameScore.instance.AddCheckpointInfo(chpInfo);
		}
	}
}
