using UnityEngine;

public static class Behv
{
	public static MonoBehaviour GetBehv(string behaviorName, GameObject gameObject)
	{
		MonoBehaviour[] potens = gameObject.GetComponents<MonoBehaviour>();
		MonoBehaviour pot = null;
		foreach(var pote in potens)
		{
			if (pote.GetType().Name == behaviorName) {
				pot = pote;
				break;
			}
		}
		return pot;
	}
}
