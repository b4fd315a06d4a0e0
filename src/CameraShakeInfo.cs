/*
 * Holds the parameters of one camera shake, so they can travel as the single argument that
 * SendMessage accepts.
 */
using UnityEngine;

/// <summary>
/// Camera shake info.
/// </summary>
public class CameraShakeInfo
{
	// [ s ]
	public float duration;
	public float horizontal;
	public float vertical;
	public float latency;
	
	public CameraShakeInfo(float duration, float horizontal, float vertical, float latency)
	{
		this.duration = duration;
		this.horizontal = horizontal;
		this.vertical = vertical;
		this.latency = latency;
	}
}
