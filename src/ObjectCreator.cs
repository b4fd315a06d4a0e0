/*
 * Instantiates a prefab from Resources "PrefabTypes/" at a pose, renaming it when a name is given
 * so Unity's "(Clone)" suffix is avoided.
 */
using UnityEngine;

public static class ObjectCreator
{
	public static GameObject Create(string prefabName, Vector3 pos, Quaternion rot, string objName)
	{
		string dir = "PrefabTypes/";
		GameObject obj = Resources.Load<GameObject>(dir + prefabName);
		
		GameObject newObj = Object.Instantiate(obj, pos, rot) as GameObject;
		if (!string.IsNullOrEmpty(objName)) {
			newObj.name = objName;
		}
	
		return newObj;
	}
}
