/*
 * Upgrade confirmation popup for shop bars. ShopBar calls Show with itself, and Show compares the
 * player's fish with the bar's next cost. It shows Yes/No when the upgrade is affordable and only
 * Cancel otherwise, then fills in the description and cost. Hide(true), called by the Yes answer,
 * stores the reduced fish count and advances the bar; every Hide clears the bar and shows the tap
 * hint again. OnEnable starts the opening animation, and EndAnim stops it so Update can restore
 * the starting rotation.
 */
using UnityEngine;

public class ShopApply : MonoBehaviour 
{
	private static ShopApply _instance; 
	private ShopBar _shopBar; 
	
	private Transform tr; 
	private GameObject yesNoObj;
	private GameObject cancelObj;
	/// <summary>
	/// Fish balance to store on confirm: reduced by the cost when affordable, unchanged otherwise.
	/// </summary>
	private int curFishes;
	private GameObject shopApplyObj;
	private bool isHidden; 
	/// <summary>
	/// Assigned in the inspector; hidden while the popup is open.
	/// </summary>
	public GameObject tapMsg; 
	
	private Quaternion initRot; 
	private bool trRestored = false; 	
	private Animator anim;
	
		
	/// <summary>
	/// Description tables indexed by the bar's next level, BarLevelIndex + 1, from 1 to 5; entry 0
	/// is empty and pairs with the 0 first entry of each ShopBar cost table.
	/// </summary>
	private string[] shopAccelInfos = new string[]{string.Empty,
	  "Upgrade the Acceleration item to increase\n your ball acceleration. This item is more\n effective when you're playing in Accelerometer\n mode.",	
	  "Upgrade the Acceleration item to increase\n your ball acceleration. This item is more\n effective when you're playing in Accelerometer\n mode.",	
	  "Upgrade the Acceleration item to increase\n your ball acceleration. This item is more\n effective when you're playing in Accelerometer\n mode.",	
	  "Upgrade the Acceleration item to increase\n your ball acceleration. This item is more\n effective when you're playing in Accelerometer\n mode.",	
	  "Upgrade the Acceleration item to increase\n your ball acceleration. This item is more\n effective when you're playing in Accelerometer\n mode."	
	};
	
	private string[] shopSpeedInfos = new string[]{string.Empty,
	"Upgrade the Speed item to increase your\n ball maximum speed. So you can more easily\n break the obstacles and pass the holes.",  
	"Upgrade the Speed item to increase your\n ball maximum speed. So you can more easily\n break the obstacles and pass the holes.", 
	"Upgrade the Speed item to increase your\n ball maximum speed. So you can more easily\n break the obstacles and pass the holes.", 
	"Upgrade the Speed item to increase your\n ball maximum speed. So you can more easily\n break the obstacles and pass the holes.", 
	"Upgrade the Speed item to increase your\n ball maximum speed. So you can more easily\n break the obstacles and pass the holes."	
	};
	
	/// <summary>
	/// Only this table and the checkpoint table change per level, naming the count the next upgrade
	/// gives.
	/// </summary>
	private string[] shopBrakesCountInfos = new string[]{string.Empty,
	"You can increase your brakes count in the\n level width upgrading Brakes Count item.\n You will have 35 brakes.",  
	"You can increase your brakes count in the\n level width upgrading Brakes Count item.\n You will have 50 brakes.", 
	"You can increase your brakes count in the\n level width upgrading Brakes Count item.\n You will have 70 brakes.", 
	"You can increase your brakes count in the\n level width upgrading Brakes Count item.\n You will have 100 brakes.", 
	"You can increase your brakes count in the\n level width upgrading Brakes Count item.\n You will have 150 brakes."	
	};
	
	private string[] shopBrakePowerInfos = new string[]{string.Empty,
	"Width upgrading Brake Strength item you\n power your brake. So you have more\n powerfull brake and control over the\n ball.",  
	"Width upgrading Brake Strength item you\n power your brake. So you have more\n powerfull brake and control over the\n ball.", 
	"Width upgrading Brake Strength item you\n power your brake. So you have more\n powerfull brake and control over the\n ball.", 	
	"Width upgrading Brake Strength item you\n power your brake. So you have more\n powerfull brake and control over the\n ball.", 
	"Width upgrading Brake Strength item you\n power your brake. So you have more\n powerfull brake and control over the\n ball."	
	};
	
	private string[] shopWeightInfos = new string[]{string.Empty,
	"Power item maximizes your ball power to smash\n the wood box an urn on your way.",  
	"Power item maximizes your ball power to smash\n the wood box an urn on your way.", 	
	"Power item maximizes your ball power to smash\n the wood box an urn on your way.", 
	"Power item maximizes your ball power to smash\n the wood box an urn on your way.",
	"Power item maximizes your ball power to smash\n the wood box an urn on your way." 
	};
	
	private string[] shopCheckpointInfos = new string[]{string.Empty,
	"Increase your checkpoins in the level. Create\n them and don't worry about your behind.\n You will have 5 checkpoints.",  
	"Increase your checkpoins in the level. Create\n them and don't worry about your behind.\n You will have 8 checkpoints.", 
	"Increase your checkpoins in the level. Create\n them and don't worry about your behind.\n You will have 12 checkpoints.", 
	"Increase your checkpoins in the level. Create\n them and don't worry about your behind.\n You will have 20 checkpoints.", 
	"Increase your checkpoins in the level. Create\n them and don't worry about your behind.\n You will have 30 checkpoints."	
	};
	
	
	/// <summary>
	/// Picks the description and cost tables by substrings of the bar's object name; when a name
	/// contains more than one key, the later match wins.
	/// </summary>
	private void SetShopInfoText()
	{	
		string shopBarName = shopBar.gameObject.name; 	
		TextMesh infoTextMesh = tr.FindChild("Info/InfoText").gameObject.GetComponent<TextMesh>();
		TextMesh priceTextMesh = tr.FindChild("Info/CostText").gameObject.GetComponent<TextMesh>();
					
		string[] info = null; 
		int[] cost = null; 		
		
		if(shopBarName.Contains("Accel"))
		{
			info = shopAccelInfos; 
			cost = shopBar.AccelCosts; 
		}
		if(shopBarName.Contains("Speed")) 
		{
            info = shopSpeedInfos; 
		    cost = shopBar.SpeedCosts; 
		}
		
		if(shopBarName.Contains("BrakePower"))
		{
			info = shopBrakePowerInfos;
			cost = shopBar.BrakePowerCosts; 
		}		
		
		if (shopBarName.Contains("BrakesCount"))
		{
			info = shopBrakesCountInfos; 
			cost = shopBar.BrakesCountCosts; 
		}
		
		if(shopBarName.Contains("Weight")) 
		{
            info = shopWeightInfos; 
		    cost = shopBar.WeightCosts; 
		}
		
		if(shopBarName.Contains("Checkpoint")) 
		{
            info = shopCheckpointInfos; 
		    cost = shopBar.CheckpointCosts; 
		}
		
		// Example: a Speed bar at level 2 shows entry 3, with a cost of 60.
		int barIndex = _shopBar.BarLevelIndex + 1; 
		infoTextMesh.text = info[barIndex]; 
		
		priceTextMesh.text = "Cost: " + cost[barIndex].ToString() + " Fishes";		
	}
			
	public bool IsHidden()
	{
		return isHidden; 
	}
	
	public static ShopApply instance
	{
		get { return _instance; }
	}
	
	public ShopBar shopBar
	{
		get { return _shopBar; }
	}
	
	/// <summary>
	/// Deactivates the popup without touching the bar or the saved fish.
	/// </summary>
	private void Docked()
	{
		shopApplyObj.SetActive(false); 
	}	
	
	public void Show(ShopBar shopBar) 
	{
		_shopBar = shopBar; 	
		shopApplyObj.SetActive(true); 
		
		// Fish are read again on every Show, so the check uses the current balance.
		curFishes = AttrMgr.instance.GetFishes();
		int costValue = shopBar.GetCurLevelCost(); 					
		
		GameObject cancelCol = tr.FindChild("Cancel/Col").gameObject;
		// ShopOkCancel closes the popup on tap only when cancel is true, so this flag follows
		// which button group is visible.
		ShopOkCancel shopOkCancel = (ShopOkCancel)Behv.GetBehv("ShopOkCancel", cancelCol); 
		// Example: with 40 fish and a cost of 35, Yes/No is shown and 5 is kept for a confirmed
		// buy; with 30 fish, only Cancel is shown.
		if(curFishes >= costValue) 
		{
			yesNoObj.SetActive(true); 
			cancelObj.SetActive(false); 
			
			curFishes = curFishes - costValue; 	
			shopOkCancel.cancel = false;
		}
		else
		{
			yesNoObj.SetActive(false); 
			cancelObj.SetActive(true); 	
			shopOkCancel.cancel = true;
		}
		
		// Runs after _shopBar is set, because it reads the bar's name and level.
		SetShopInfoText(); 

		isHidden = false;
		tapMsg.SetActive(false); 
	}
	
	public void Hide(bool yes) 
	{
		// Confirming pays first; UpdateElements then raises the bar's level and saves it.
		if(yes) {
			AttrMgr.instance.SetFishes(curFishes);
			_shopBar.UpdateElements(); 									
		}
		
		// Cleared on every Hide, so shopBar is valid only while the popup is open.
		_shopBar = null; 		
				
		shopApplyObj.SetActive(false);
		isHidden = true;
		   
		tapMsg.SetActive(true); 	
	}
	
	private void Start () 
	{
		_instance = this; 
		
		tr = transform; 
		anim = gameObject.GetComponent<Animator>();
		initRot = tr.rotation; 
		yesNoObj = tr.FindChild("YesNo").gameObject;
		cancelObj = tr.FindChild("Cancel").gameObject;		
		shopApplyObj = gameObject; 		
		isHidden = true; 
	}
	
	private void OnDestroy()
	{
		_instance = null; 	
	}
	
	/// <summary>
	/// On the first activation OnEnable runs before Start, while anim is still null, so that first
	/// enable plays no animation or sound.
	/// </summary>
	private void OnEnable() 
	{ 
		if(anim != null) 
		{
			anim.enabled = true; 
			audio.Play(); 
		}
	}
	
	private void Update()
	{
		// Puts back the rotation captured in Start once the animator is off; EndAnim resets
		// trRestored for the next opening.
		if(anim != null && !anim.enabled && !trRestored)
		{
			trRestored = true; 
			tr.rotation = initRot; 
		}
	}
	
	private void EndAnim() 
	{ 
		trRestored = false; 
		anim.enabled = false; 
	}	
}
