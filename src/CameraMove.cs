/*
 * Slides the camera one page along x or y per GoUp or GoDown call, counts pages in offsetCounter,
 * and maps Escape to a step back. GUIDocker scales the page length once through
 * AdaptWidthHeightOffset, which also asks DockPoser to pull the docked pages closer together.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	Transform tr;
	
	float goingUp; // down if negative
	
	int _offsetCounter;
	[HideInInspector]
	public int offsetCounter{
		get { return _offsetCounter; }
		set { _offsetCounter = value; }
	}
	
	float offseter;
	public bool isHor;
	/// <summary>
	/// Zero until AdaptWidthHeightOffset runs, so a slide started before then ends at once without
	/// moving.
	/// </summary>
	float offsetDistAdapted;
	float offsetSpeed;
	
	float offsetDist;
	Vector3 initPos;
	
	bool offsetAdapted;
	
	public static bool needBuyFish;
	
	public bool backWithEsc;
	[HideInInspector]
	public bool hasStarted;
	
	void Awake()
	{
		tr = transform;
		initPos = tr.position;
		offsetDist = isHor ? 8.54f : 4.8f;
		offsetSpeed = isHor ? 9.5f : 9.2f;
	}
	
	void Start() 
	{
		if(needBuyFish){
			GoUp(2);
			needBuyFish = false;
		}
		
		hasStarted = true;
	}
	
	void SetOffsetCounter(int c)
	{
		_offsetCounter = c;
	}
	
	void AdaptWidthHeightOffset(float coef)
	{
		if( offsetAdapted ) return;
		offsetAdapted = true;
		
		// Example: a horizontal width coefficient of 0.9 makes a page 7.686 units instead of 8.54,
		// and DockPoser shifts page i back by 0.854 times i.
		offsetDistAdapted = offsetDist * coef;
		
		float poseOffset = offsetDist - offsetDistAdapted;
		if( poseOffset != 0.0f )
		{
			GameObject dockObj = GameObject.Find("DockPoser");
			if( dockObj != null )
			{
				DockPoser dockComp = Behv.GetBehv("DockPoser", dockObj) as DockPoser;
				dockComp.DockPose(poseOffset, isHor);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if( goingUp != 0.0f )
		{
			Vector3 p = tr.position;
			// The step shrinks as offseter nears the target, which eases the slide out. The 0.005
			// and 0.05 keep c above zero at the end, so the slide always finishes. Example: a
			// vertical 4.8 unit page with a 0.02 second frame takes a first step of about 0.88.
			float c = 1.0f - (offseter + 0.005f) / (offsetDistAdapted + 0.05f);
			float diff = offsetSpeed * Time.deltaTime;
			float toMove = c * offsetDistAdapted * diff;
			offseter += toMove;
			if( isHor )
				p.x += toMove * goingUp;
			else
				p.y += toMove * goingUp;			
			tr.position = p;
			// Snaps to the exact page position so rounding in the eased steps does not build up.
			if( offseter >= offsetDistAdapted )
			{
				if( isHor )
					initPos.x += goingUp * offsetDistAdapted;
				else
					initPos.y += goingUp * offsetDistAdapted;
				tr.position = initPos;
				offseter = 0.0f;
				goingUp = 0.0f;				
			}
		}
		
		if( !IsMoving() && backWithEsc && Input.GetKeyDown(KeyCode.Escape) )
		{
			bool statHidden = RecordStatCol.instance != null && RecordStatCol.instance.hidden;
			if( _offsetCounter > 0 )
			{
				// A horizontal camera steps back a theme via Prev only when the theme lock and
				// record panel are hidden; a vertical one slides down only when the purchase and
				// shop dialogs are hidden.
				int stage = 0; // 0 : nothing to do with esc key!
				if( isHor ) {
					stage = ThemeLockCol.IsHidden() ? 1 : 0;
					stage = statHidden ? stage : 0;
				}else{
					stage = (PurchaseMsg.instance.IsHidden() && ShopApply.instance.IsHidden()) ? 2 : 0;
				}
				if( stage > 0 )
				{
					if( stage == 1 )
					{
						// next/prev theme should be visisble
						tr.FindChild("Prev").gameObject.SendMessage("GoNextPrev");
					}else{
						GoDown(0);
					}
					audio.Play();
				}
			}else{
				// no offset! (at root page!)
				if( isHor && statHidden )
					Application.LoadLevel(1);
			}
		}
	}
	
	void GoUp(int count)
	{
		if( count == 0 ){
			goingUp = 1.0f;
			_offsetCounter++;
		}else{
			// A nonzero count jumps straight there with no slide and sets the counter instead of
			// adding to it.
			_offsetCounter = count;
			if( isHor )
				initPos.x += count * offsetDistAdapted;
			else
				initPos.y += count * offsetDistAdapted;
			tr.position = initPos;
		}
	}
	
	void GoDown(int count)
	{
		if( count == 0 ){
			goingUp = -1.0f;
			_offsetCounter--;
		}else{
			_offsetCounter = -count;
			if( isHor )
				initPos.x += count * offsetDistAdapted;
			else
				initPos.y += count * offsetDistAdapted;
			tr.position = initPos;
		}
	}
	
	public bool IsMoving()
	{
		return goingUp != 0.0f;
	}
}
