/*
 * Applies startup settings (multitouch, the stored mute preference, no screen sleep, and an ad SDK
 * on Android), then loads scene 1 after three seconds.
 */
using UnityEngine;

public class IntroLogo : MonoBehaviour
{
	public static bool isLoaded;
	
	float displayTimer = 3.0f;
	
	void Start()
	{
		isLoaded = true;
		
		Input.multiTouchEnabled = true;
		
		int soundIsOff = AttrMgr.instance.GetInt("SoundIsOff", 0);
		// A stored value of 1 mutes all audio.
		AudioListener.volume = soundIsOff == 1 ? 0 : 1;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// only in android!
		if( Application.platform == RuntimePlatform.Android )
		{
			AppLovin.InitializeSdk();
		}
	}
	
	void Update()
	{
		if( displayTimer != 0.0f )
		{
			displayTimer -= Time.deltaTime;
			if( displayTimer < 0.0f )
			{
				Application.LoadLevel(1);
			}
		}
	}
}
