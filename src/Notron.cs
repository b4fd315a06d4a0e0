/*
 * Reacts to damage and death of its object: explosion damage shortens the destroy time by message,
 * and death registers a checkpoint record so the object can be recreated.
 */
using UnityEngine;

public class Notron : MonoBehaviour
{
	private const float destroyTimeExplo = 0.1f;
	public bool hasTrigger = true;
	
	private CheckpointInfo chpInfo;
	
	void Start()
	{
		tr = transform;
		// Only objects without a trigger record a CheckpointInfo; others register nothing on
		// death.
		if (!hasTrigger) {
			GameObject obj = gameObject;
			string resourceDir = "PrefabTypes/";
			GameObject prefab = Resources.Load(resourceDir + obj.name) as GameObject;
		
			chpInfo = new CheckpointInfo(prefab, tr.position, tr.rotation, obj.name);
		}
	}
	
	public void OnDie(string prej)
	{
		AddCheckpointInfo();
	}
	
	private Transform tr;
	
	public void OnDamage(DamageInfo info)
	{
		if (info.prejudicial.Contains("Explosion")) {
			SendMessage("ChangeDestroyTime", destroyTimeExplo, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void AddCheckpointInfo()
	{
		if(chpInfo != null)
		{
			GameScore.instance.AddCheckpointInfo(chpInfo);
		}
	}
}
