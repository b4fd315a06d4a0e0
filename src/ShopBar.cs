/*
 * One upgrade bar in the shop. Its object name is both the key for its saved level and the way its
 * cost table is chosen. Start shows one child per level reached, a tap opens ShopApply unless the
 * bar is full, and UpdateElements moves up one step and saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopBar : MonoBehaviour 
{
	/// <summary>
	/// Level 5 is the top; each cost table has six entries, for levels 0 to 5.
	/// </summary>
	private const int barLevelMaxIndex = 5; 

	private string barLevelIndexKey;
	
	private Transform tr; 
	
	/// <summary>
	/// Entry i is the cost of moving to level i; after Start the next level is at least 1, so entry
	/// 0 is not charged.
	/// </summary>
	private int[] speedCosts      = new int[]{0, 20, 35, 60, 100, 200}; 
	private int[] weightCosts     = new int[]{0, 10, 20, 40, 70, 100}; 
	private int[] brakePowerCosts = new int[]{0, 12, 22, 42, 72, 112}; 
	private int[] brakesCountCosts = new int[]{0, 15, 30, 60, 120, 240}; 
	private int[] checkpointCosts = new int[]{0, 25, 40, 70, 120, 180}; 
	private int[] accelCosts      = new int[]{0, 15, 30, 50, 80, 120}; 
	    	
	private List<GameObject> elements = new List<GameObject>();
	
	/// <summary>
	/// Stays -1 until Start loads the level.
	/// </summary>
	private int barLevelIndexValue = -1; 
	
	public int[] SpeedCosts
	{
		get { return speedCosts; }
	}
	
	public int[] WeightCosts
	{
		get { return weightCosts; }
	}
	
	public int[] BrakePowerCosts
	{
		get { return brakePowerCosts; }
	}
	
	public int[] BrakesCountCosts
	{
		get { return brakesCountCosts; }
	}
	
	public int[] CheckpointCosts
	{
		get { return checkpointCosts; }
	}
	
	public int[] AccelCosts
	{
		get { return accelCosts; }
	}
	
	public int BarLevelIndex
	{
		get { return barLevelIndexValue; }
	}

	
	public int GetCurLevelCost()
	{
		string name = gameObject.name; 		
		// Example: a Speed bar at level 1 costs speedCosts[2], which is 35; a name with no known
		// key returns -1.
		int barIndex = barLevelIndexValue + 1; 
		
		if(name.Contains("Speed"))
			return speedCosts[barIndex];			
		
		if(name.Contains("Accel"))
			return accelCosts[barIndex];

		if(name.Contains("Weight"))
			return weightCosts[barIndex];
					
		if (name.Contains("BrakesCount"))
			return brakesCountCosts[barIndex];
	
		if(name.Contains("BrakePower"))
			return brakePowerCosts[barIndex];

		if(name.Contains("Checkpoint"))
			return checkpointCosts[barIndex];

		return -1; 
	}
														
	private void Start () 
	{
		barLevelIndexKey = gameObject.name;		
		tr  = transform;
		
		for(int i = 0; i < tr.childCount; i++) 
		{
			GameObject child = tr.GetChild(i).gameObject;
			elements.Add(child); 
		}		

		// A missing key starts the bar at level 0 and writes that value without calling Save.
		if(AttrMgr.instance.HasKey(barLevelIndexKey))
			barLevelIndexValue = AttrMgr.instance.GetInt(barLevelIndexKey); 
		else {
			barLevelIndexValue = 0; 
			AttrMgr.instance.SetInt(barLevelIndexKey, barLevelIndexValue); 
		}
	
		for(int i = 0; i < elements.Count; i++) 
		{
			GameObject element = elements[i]; 
			// Child i is visible for levels i and above, so level 0 shows only the first child.
			element.SetActive(i <= barLevelIndexValue); 
		}		
	}		
	
	public void UpdateElements()
	{
		// Stops at the last child, so here the child count caps the level, while IsFull uses the
		// constant.
		if(barLevelIndexValue < tr.childCount - 1) 
		{
			barLevelIndexValue++; 
			elements[barLevelIndexValue].SetActive(true); 
			SaveBar(); 
		}
	}	
	
	public bool IsFull()
	{
		return barLevelIndexValue >= barLevelMaxIndex; 
	}
	
	private void OnMouseDown_Anim()
	{
		if(!IsFull())
			ShopApply.instance.Show(this); 	
	}
	
	private void SaveBar()
	{
		AttrMgr.instance.SetInt(barLevelIndexKey, barLevelIndexValue); 
		AttrMgr.instance.Save(); 
	}
}
