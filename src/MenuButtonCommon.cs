using UnityEngine;

public class MenuButtonCommon : MonoBehaviour 
{	
	public enum ButtonTypes { Play, Helping, Exit, About, };
	public ButtonTypes buttonType;
	
	public GameObject helpPage;
	public GameObject aboutPage;
	public GameObject quitMsg;
	
	public GameObject menuCam;
	
	// prevent to exec below twice for the letter butons which is in another side!
	bool started;
	
	// Update is called once per frame
	void Update () 
	{
		// Only the Exit button handles Esc, and only on the root page with no camera move and no
		// help or about page showing.
		if( buttonType == ButtonTypes.Exit && Input.GetKeyDown(KeyCode.Escape) )
		{
			CameraMove menuCamComp = Behv.GetBehv("CameraMove", menuCam) as CameraMove;
			if( menuCamComp.offsetCounter == 0 && !menuCamComp.IsMoving() && HelpPage.IsHidden() && AboutPage.IsHidden() )
			{
				ShowQuitMsg();
			}
		}
	}
	
	void ShowQuitMsg()
	{
		quitMsg.SetActive(true);
	}
	
	void Awake()
	{
		// only in android!
		if( Application.platform == RuntimePlatform.Android && AdBuddizExample.instance.lunchAd)
		{
			// Cleared before showing, so later Awake calls skip the ad.
			AdBuddizExample.instance.lunchAd = false;
			AdBuddizBinding.ShowAd();
		}
	}
	
	void OnMouseDown_Anim()
	{
		// play the game!
		if( buttonType == ButtonTypes.Play && !started ){
			// Set before loading, so a second message cannot load the level again.
			started = true;
			Application.LoadLevel(2);
		}
		
		// help
		if( buttonType == ButtonTypes.Helping){
			helpPage.SetActive(true);
		}
		
		if( buttonType == ButtonTypes.Exit ){
			ShowQuitMsg();
		}
		
		if( buttonType == ButtonTypes.About ){
			aboutPage.SetActive(true);
		}
	}
}
