/*
 * Finds a MonoBehaviour on a GameObject by the simple name of its class, returning the first match
 * or null.
 */
using UnityEngine;

public static class Behv
{
	public static MonoBehaviour GetBehv(string behaviorName, GameObject gameObject)
	{
		MonoBehaviour[] behaviours = gameObject.GetComponents<MonoBehaviour>();
		MonoBehaviour found = null;
		foreach(var behaviour in behaviours)
		{
			if (behaviour.GetType().Name == behaviorName) {
				found = behaviour;
				break;
			}
		}
		return found;
	}
}
