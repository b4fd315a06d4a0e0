/*
 * Pause button: a press blocks game touch input through GameScore.allowTouch, and a release after
 * that press plays a click, restores touch and sets GameScore to the Pause state.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{
	private bool mouseDowned = false; 

	private void OnMouseDown()
	{
		if(GameScore.instance.IsFading()) return;
		
		mouseDowned = true; 			
				
		GameScore gameScore = GameScore.instance; 
		if(gameScore != null)
			gameScore.allowTouch = false; 		
	}

	private void OnMouseUp()
	{
		if(!mouseDowned) return; 

		AudioPlayer.PlayAudio("touch_button", Vector3.zero, 1.0f); 
		mouseDowned = false; 
		
		GameScore gameScore = GameScore.instance; 
		
		if(gameScore != null)
		{
			gameScore.allowTouch = true; 
			gameScore.state = GameScore.States.Pause; 
		}					
	}
}
