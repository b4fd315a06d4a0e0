/*
 * Sine ease-in-out: t = 0, 0.5 and 1 give 0, 0.5 and 1; the type argument is not read.
 */
using UnityEngine;

public enum EasingType { Sine }

public static class Easing
{
	// t between 0 and 1
	public static float EaseInOut(float t, EasingType type)
	{
		return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1.0f);
	}
}
