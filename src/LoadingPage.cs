/*
 * The static flag is true until an instance starts and true again once it is destroyed.
 */
using UnityEngine;

public class LoadingPage : MonoBehaviour
{
	void Start()
	{
		isDestroyed = false;
	}
	
	void OnDestroy()
	{
		isDestroyed = true;
	}
	
	static bool isDestroyed = true;
	
	public static bool IsDestroyed()
	{
		return isDestroyed;
	}
}
