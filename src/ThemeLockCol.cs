/*
 * A shared flag that is true until an instance is enabled, and true again when any instance is
 * disabled.
 */
using UnityEngine;

public class ThemeLockCol : MonoBehaviour
{
	static bool _isHidden = true;
	
	public static bool IsHidden()
	{
		return _isHidden;
	}
	
	void OnEnable()
	{
		_isHidden = false;
	}
	
	void OnDisable()
	{
		_isHidden = true;
	}
}
