/*
 * Level statistics panel on the parent object. For a chosen level, it shows the saved time, fall
 * and missed-fish values. Show turns the panel and its animator on or off, plays a sound, and
 * fills the three texts from AttrMgr keys that end in the level index; Hide, a tap or Escape
 * closes it. EndAnim2, sent by RecordStatSendMsg when the animation ends, stops the animator so
 * Update can put the starting rotation back once.
 */
using UnityEngine;

public class RecordStatCol : MonoBehaviour 
{
	private TextMesh statTimeText;
	private TextMesh statFallText;
	private TextMesh statFishText;
	
	private GameObject gameObj;
	private Transform tr; 
	private Animator anim;
	/// <summary>
	/// Makes the rotation reset run only once per animation end; EndAnim2 clears it again.
	/// </summary>
	private bool trRestored = false; 	
	private Quaternion initRot; 	
	
	private static RecordStatCol _instance; 	
	public static RecordStatCol instance
	{
		get { return _instance; }
	}
	
	private int selButtonIndex;
	private bool _hidden; 
	
	public bool hidden
	{
		get { return _hidden; }
	}
	
	private void Start () 
	{
		_instance = this; 
		
		tr = transform.parent;
		gameObj = tr.gameObject; 
		anim = gameObj.GetComponent<Animator>(); 
		initRot = tr.rotation; 
		
		statTimeText = tr.FindChild("StatTime").gameObject.GetComponent<TextMesh>();
		statFallText = tr.FindChild("StatFall").gameObject.GetComponent<TextMesh>();
		statFishText = tr.FindChild("StatFish").gameObject.GetComponent<TextMesh>();		
		
		// The panel starts hidden; _instance stays set while it is inactive, because only
		// OnDestroy clears it.
		gameObj.SetActive(false); 
		_hidden = true; 
	}
	
	private void OnDestroy()
	{
		_instance = null; 
	}

	private void Update () 
	{
		if(!anim.enabled && !trRestored)
		{
			trRestored = true; 
			tr.rotation = initRot; 
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
			Hide(); 	
	}
	
	public void Show(bool show, int index)
	{
		selButtonIndex = index; 

		gameObj.SetActive(show);
		_hidden = !show; 
	
		if(show)
		{
			anim.enabled = true; 
			gameObj.audio.Play(); 
		}
		else
		{
			anim.enabled = false;
			AudioPlayer.PlayAudio("touch_button", Vector3.zero, 1.0f); 
		}								

		if(show)
		{
			string timePassedStr       = string.Empty; 
			// When no time is saved for the level, the time and fish lines stay blank and this
			// prompt fills the middle line.
			string fallDownStr         = "You Must Compelete the Level to Rate";
			string missedFishStr       = string.Empty; 
			
			string levelStr = selButtonIndex.ToString();	 
						
			string timeKeyName = "StatTime" + levelStr; 
			string fallKeyName = "StatFall" + levelStr; 
			string fishKeyName = "StatFish" + levelStr;
			
			// Only the time key is checked; the fall and fish keys are read whenever it exists.
			if(AttrMgr.instance.HasKey(timeKeyName))
			{
				int timeStat = AttrMgr.instance.GetInt(timeKeyName); 
				int fallStat = AttrMgr.instance.GetInt(fallKeyName); 
				int fishStat = AttrMgr.instance.GetInt(fishKeyName); 
				
				// Splits seconds into two-digit fields, e.g. 125 becomes 02 : 05.
				int minutes = timeStat / 60; 
				int seconds = timeStat % 60; 
				string minStr = minutes.ToString(); 
				string secStr = seconds.ToString(); 
				if(minStr.Length == 1) minStr = "0" + minStr; 
				if(secStr.Length == 1) secStr = "0" + secStr; 
				
				timePassedStr  = "Time Passed :   " + minStr + " : " + secStr; 
				fallDownStr    = "Fall Downs :   " + fallStat.ToString(); 
				missedFishStr = "Missed Fishes :   " + fishStat.ToString(); 
			}
		
			statTimeText.text = timePassedStr; 
			statFallText.text = fallDownStr; 
			statFishText.text = missedFishStr; 
		}				
	}
	
	private void OnMouseDown()
	{
		Hide(); 
	}
	
	public void Hide()
	{
		Show(false, -1);
	}
	
	private void EndAnim2()
	{
		anim.enabled = false; 
		trRestored = false;
	}
}
