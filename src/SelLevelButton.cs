/*
 * Level select button. At start it reads the unlock progress to show its Lock or Unlock child and
 * tints the last completed level. When unlocked, a press loads the level's scene and first records
 * the index and the theme page.
 */
using UnityEngine;

public class SelLevelButton : MonoBehaviour 
{
	public int levelIndex;
	private Transform tr; 
	private bool isUnlock = false;
	private GameObject lockObj;
	private GameObject unlockObj;
	
	private static int _lastLevelIndex = 0; 
	public static int lastLevelIndex
	{
		get { return _lastLevelIndex; }
	}
	
	public bool Unlocked
	{
		get { return isUnlock; }
	}
	
	private void OnMouseDown_Anim()
	{
		if(isUnlock)
		{
			GameObject cam = GameObject.Find("Camera");	
			GameObject loading = GameObject.Find("Loading");
			loading.transform.position = cam.transform.position + new Vector3(0.0f, 0.0f, 1.5f);		

			if(MusicManager.instance != null) MusicManager.instance.DestroyObj(); 	
			
			_lastLevelIndex = levelIndex; 
            SelLevelNextPrev.SaveOffsetCounter(); 
			
			// Level scenes start at build index 4, e.g. levelIndex 2 loads scene 6.
			Application.LoadLevel(4 + levelIndex);					
		}
	}
	
	private void Start()
	{
		tr = transform;
		lockObj = tr.FindChild("Lock").gameObject;
		unlockObj = tr.FindChild("Unlock").gameObject;
		
		// Unlock progress is stored as a scene index with a default of 4, which unlocks levelIndex
		// 0; a stored 6 unlocks levels 0 to 2.
		int unlockLevelIndex = AttrMgr.instance.GetInt("UnlockedLevelIndex", 4);
		if(unlockLevelIndex - 4 >= levelIndex) 
			isUnlock = true; 
		
		unlockObj.SetActive(isUnlock); 
		lockObj.SetActive(!isUnlock); 
		
		if(AttrMgr.instance.HasKey("LastLevelCompleted"))
		{
			int lastLevelCompleted = AttrMgr.instance.GetInt("LastLevelCompleted");
			if(lastLevelCompleted == levelIndex)
			{
				transform.FindChild("Unlock").renderer.material.color = new Color(0.67f, 0.1f, 0.035f, 1.0f); 	
			}
		}
	}
}
