/*
 * Quit dialog answers: No, or Escape on the No button, closes the dialog two levels up; Yes on
 * Android shows a ready ad marked as quitting, or quits at once when no ad is ready.
 */
using UnityEngine;

public class QuitGameAnswer : MonoBehaviour 
{
	public bool isNo = false; 
	private bool adShowed = false; 
		
	private void Update()
	{
		if(isNo && Input.GetKeyDown(KeyCode.Escape)) 
			NoPushed(true);		
	}

	private void OnMouseDown_Anim()
	{
		if(isNo) { NoPushed(false); return; }
	
		if(Application.platform == RuntimePlatform.Android)
		{
			if(AdBuddizBinding.IsReadyToShowAd()) 
			{
				AdBuddizExample.instance.quiting = true;
				AdBuddizBinding.ShowAd(); 
			}
			else
				Exit(); 
		}
	}
	
	private void NoPushed(bool sound)
	{
		transform.parent.parent.gameObject.SetActive(false); 
		
		if(sound) AudioPlayer.PlayAudio("touch_button", Vector3.zero, 1.0f); 		
	}
	
	private void Exit()
	{
		Application.Quit(); 
	}
}
