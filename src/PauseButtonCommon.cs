/*
 * Buttons on the pause screen: Resume returns GameScore from Pause to HUD on release or on Escape,
 * while Menu, on its animated press, clears per-level objects, resets the time scale to 1 and
 * loads scene 1.
 */
using UnityEngine;

public class PauseButtonCommon : MonoBehaviour 
{
	public enum ButtonTypes {Menu, Resume};
	public ButtonTypes buttonType; 
	
	private void OnMouseUp()
	{
		if(buttonType == ButtonTypes.Resume)
			ResumeGame(); 
	}
	
	private void OnMouseDown()
	{
		// Only Resume blocks touch on press; ResumeGame gives touch back.
		if(buttonType == ButtonTypes.Resume)
		{			
			GameScore gameScore = GameScore.instance;
			if(gameScore != null) 
				gameScore.allowTouch = false; 
		}
	}
	
	private void ResumeGame()
	{
		GameScore gameScore = GameScore.instance;
		
		if(gameScore != null && gameScore.state == GameScore.States.Pause)
		{
			gameScore.allowTouch = true; 
			gameScore.state = GameScore.States.HUD; 
		}					
	}
	
	private void Update()
	{
		GameScore gameScore = GameScore.instance; 		
		// Escape is ignored during a fade and in any state other than Pause.
		if(Input.GetKeyDown(KeyCode.Escape) && gameScore != null && 
			gameScore.state == GameScore.States.Pause && !gameScore.IsFading()) {			
			ResumeGame(); 
		}		
	}
	
	private void OnMouseDown_Anim()
	{
		if(buttonType == ButtonTypes.Menu)
		{
			GameScore gameScore = GameScore.instance; 
			if(gameScore != null)
				gameScore.ClearRefreshObjects(); 
				
			ScrollPlatform.instances.Clear(); 
			Time.timeScale = 1.0f; 
			Application.LoadLevel(1); 
		}		
	}
}
