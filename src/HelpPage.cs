using UnityEngine;

public class HelpPage : MonoBehaviour
{
	Transform tr;
	GameObject gameObj;
	
	public const int showTime = 3;
	
	public bool isInMenu;
	
	public GameObject objAcc;
	public GameObject objJoy;
	
	static bool isHidden = true;
	public static bool IsHidden()
	{
		return isHidden;
	}
	
	/// <summary>
	/// 0 means fully hidden, a positive value counts down the 0.5 s after hiding, and -1 means
	/// showing.
	/// </summary>
	static float hiddenTimer;
	public static bool IsHiddenComplete()
	{
		return hiddenTimer == 0.0f;
	}
	
	// do not allow the player to touch till the below timer get 0
	// this timer only used when the player enters the help page
	// from the menu!
	float allowHideTimer;
	
	void Start()
	{
		tr = transform.parent;
		gameObj = tr.gameObject;
		if( !isInMenu ) NeedShow();
	}
	
	public void NeedShow()
	{
		// if the player has played till level 6
		// then help page wouldn't be showed anymore.
		int showCount = AttrMgr.instance.GetInt("HelpPageShowed");
		if( showCount >= showTime || AttrMgr.instance.GetInt("UnlockedLevelIndex") >= 6 )
		{
			// this is not for being showed again!
			isHidden = true;
			// Parked off screen instead of disabled.
			tr.localPosition = new Vector3(0.0f, 10.0f, 2.0f);
		}else{
			isHidden = false;
			tr.localPosition = new Vector3(0.0f, 0.0f, 2.0f); 
			ShowJoyOrAccel();
			// so that the Esc is acceptable.
			// the -1 keeps IsHiddenComplete() false until the page is hidden.
			hiddenTimer = -1.0f;
			allowHideTimer = 1.0f;
		}
	}
	
	void Update()
	{
		if( hiddenTimer > 0.0f )
		{
			hiddenTimer -= Time.deltaTime;
			if( hiddenTimer < 0.0f )
				hiddenTimer = 0.0f;
		}
		
		// Taps and Esc are ignored for 1 s after showing, so the opening tap cannot close the
		// page.
		if( allowHideTimer != 0.0f )
		{
			allowHideTimer -= Time.deltaTime;
			if( allowHideTimer < 0.0f )
				allowHideTimer = 0.0f;
		}
		
		
		if( Input.GetKeyDown(KeyCode.Escape) )
		{			
			HidePage();
		}
	}
	
	void ShowJoyOrAccel()
	{
		bool joyIsOn = AttrMgr.instance.JoystickOn;
		objAcc.SetActive(!joyIsOn);
		objJoy.SetActive(joyIsOn);
	}
	
	/// <summary>
	/// Disabling counts as fully hidden, so the timer skips straight to 0.
	/// </summary>
	void OnDisable()
	{
		// hidden completed too.
		isHidden = true;
		
		hiddenTimer = 0.0f;
	}
	
	void OnEnable()
	{
		isHidden = false;
		if( isInMenu ) 
			allowHideTimer = 1.0f;
		ShowJoyOrAccel();
	}
	
	void OnMouseDown()
	{
		HidePage();
	}
	
	void HidePage()
	{
		// The isHidden check also stops a second close from counting HelpPageShowed twice.
		if( allowHideTimer != 0.0f || isHidden ) 
			return;
		
		if( isInMenu ){
			gameObj.SetActive(false);
		}else{
			// only set position as animation gameobject is disabled right away!
			tr.localPosition = new Vector3(0.0f, 10.0f, 2.0f);
			// Counts each close; after showTime (3) closes, NeedShow keeps the page off screen.
			int showCount = AttrMgr.instance.GetInt("HelpPageShowed");
			showCount++;
			AttrMgr.instance.SetInt("HelpPageShowed", showCount);
			AttrMgr.instance.Save();
		}
		AudioPlayer.PlayAudio( "touch_button" );
		
		isHidden = true;
		hiddenTimer = 0.5f;
	}
}
