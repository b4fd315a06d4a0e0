/*
 * Packs shake parameters into a CameraShakeInfo and sends ShakeCamera or CancelShake by message to
 * the camera's GameObject, where any component with that method reacts.
 */
using UnityEngine;

public static class CameraShakeMaker
{
	public static void MakeCameraShake(float duration, float horizontal, float vertical, float latency)
	{
		// With no camera, the shake is skipped without error.
		if (CameraControl.instance == null) {
			return;
		}
	
		CameraShakeInfo info = new CameraShakeInfo(duration, horizontal, vertical, latency);
		
		GameObject cameraObj = CameraControl.instance.gameObject;
		
		cameraObj.SendMessage("ShakeCamera", info, SendMessageOptions.DontRequireReceiver);
	}
	
	public static void CancelCameraShake()
	{
		GameObject cameraObj = CameraControl.instance.gameObject;
		cameraObj.SendMessage("CancelShake", SendMessageOptions.DontRequireReceiver);
	}
}
