/*
 * Shakes the camera it sits on, and keeps the last awakened instance reachable until it is
 * destroyed. ShakeCamera first undoes any running shake, then waits info.latency seconds. For the
 * next info.duration seconds, each frame takes back the previous offset and adds a new random one
 * within plus or minus horizontal and vertical. With latency 0.2 and duration 0.5, the timer
 * starts at 0.7 and shaking begins once it falls to 0.5.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	private static CameraControl _instance;
	public static CameraControl instance
	{
		get { return _instance; }
	}
	
	private Transform tr;
	private CameraShakeInfo shakeInfo;
	private float shakeTimer;
	private Vector3 shakeOffset;
	
	void Awake()
	{
		_instance = this;
		tr = transform;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	
	void ShakeCamera(CameraShakeInfo info)
	{
		CancelShake();
		shakeInfo = info;
		shakeTimer = info.latency + info.duration;
	}
	
	void CancelShake()
	{
		tr.position -= shakeOffset;
		shakeOffset = Vector3.zero;
		shakeInfo = null;
		shakeTimer = 0.0f;
	}
	
	void Update()
	{
		if( shakeInfo == null ) return;
		
		// back to the place, then shake again while the duration lasts
		tr.position -= shakeOffset;
		shakeOffset = Vector3.zero;
		shakeTimer -= Time.deltaTime;
		if( shakeTimer <= 0.0f )
		{
			shakeInfo = null;
			return;
		}
		if( shakeTimer <= shakeInfo.duration )
		{
			shakeOffset = new Vector3(Random.Range(-shakeInfo.horizontal, shakeInfo.horizontal), Random.Range(-shakeInfo.vertical, shakeInfo.vertical), 0.0f);
			tr.position += shakeOffset;
		}
	}
}
