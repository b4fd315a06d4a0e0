/*
 * Previous and next arrows that page the level-select camera between themes. A static counter
 * shared by both arrows tracks the page from 0 to 4. It is restored from ThemeCounter once the
 * intro has loaded, passed to the camera after the camera has started, and saved by
 * SaveOffsetCounter before a level loads. Each arrow hides itself at its own end of the range.
 */
using UnityEngine;

public class SelLevelNextPrev : MonoBehaviour {
	
	private static int _offsetCounter = 0; 	
	private GameObject prevObj = null;
	private GameObject nextObj = null; 
	private GameObject cameraObj = null; 
	private CameraMove camBehv = null; 
	private static bool needInstantOffset = false; 		
	
	public bool isPrev = false; 
	private const int maxOffsetCount = 4; 
	
	
	private bool _isDisable = false;
	[HideInInspector] public bool isDisable 
	{ 
		get { return _isDisable; }
	}
		
	private void Start () 
	{
        // Every Start resets the shared counter, so both arrows begin at 0 unless the saved value
        // is restored below.
        _offsetCounter = 0; 
		cameraObj = transform.parent.gameObject; 
		camBehv = (CameraMove)Behv.GetBehv("CameraMove", cameraObj); 
		
		if(isPrev)
			prevObj = gameObject; 
		else
			nextObj = gameObject; 
		
		if(IntroLogo.isLoaded && AttrMgr.instance.HasKey("ThemeCounter")) 
		{			
			_offsetCounter = AttrMgr.instance.GetInt("ThemeCounter"); 			
			needInstantOffset = _offsetCounter > 0;  
		}
	}
	
	private bool camOffsetCounterSet = false;
	
	private void Update()
	{
		if(camBehv.hasStarted && !camOffsetCounterSet) 
		{
			camOffsetCounterSet = true; 
			cameraObj.SendMessage("SetOffsetCounter", _offsetCounter, SendMessageOptions.DontRequireReceiver);
		}
		
		// A restored page moves the camera with one GoDown carrying the count; because the flag is
		// static, only the first arrow to update sends it.
		if(needInstantOffset)
		{
			cameraObj.SendMessage("GoDown", _offsetCounter, SendMessageOptions.DontRequireReceiver);
			needInstantOffset = false; 
		}
		
		if(!isPrev) 
		{
			_isDisable = _offsetCounter >= maxOffsetCount;
			nextObj.renderer.enabled = !_isDisable; 	
		}
		else
		{
			_isDisable = _offsetCounter < 1;
			prevObj.renderer.enabled = !_isDisable; 	
		}
	}
	
	private void OnMouseDown_Anim()
	{
		GoNextPrev();
	}
		
	public void GoNextPrev()
	{
		if(camBehv.IsMoving())
			return;
		
		if(_isDisable)		
			return; 
		
		if(isPrev) 
		{ 
			cameraObj.SendMessage("GoDown", 0, SendMessageOptions.DontRequireReceiver);
			_offsetCounter--; 			
		}
		else 
		{ 
			cameraObj.SendMessage("GoUp", 0, SendMessageOptions.DontRequireReceiver);	
			_offsetCounter++;
		}
		
		AudioSource audioSource = audio; 
		if(audioSource != null && !_isDisable)
			audioSource.Play(); 			
	}
	
	public static void SaveOffsetCounter() 
	{
		AttrMgr.instance.SetInt("ThemeCounter", _offsetCounter);      			          
	    AttrMgr.instance.Save(); 	
	}
}
