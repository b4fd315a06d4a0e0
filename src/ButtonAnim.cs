/*
 * Gives a GUI button a short scale pulse on release, and only when the pulse ends sends
 * "OnMouseDown_Anim", so click actions elsewhere run after it. A release is ignored during a start
 * delay, while another button pulses, when the touch ray hits a different collider, while the
 * camera slides, or when a full shop bar is on the object. In pause state the action fires at once
 * with no pulse. Level-select buttons also open the record panel after a 0.8 second hold.
 */
using UnityEngine;

public class ButtonAnim : MonoBehaviour
{
	const float animSize = 0.18f;
	const float animDuration = 0.12f;
	
	Vector3 initScl;
	Transform tr;
	
	public float delayStart;
	public bool applyToParent;
	public bool isSelLevel;
	
	float mouseDownTimer;
	
	float animTimer, animSign;
	/// <summary>
	/// Static, so one pulsing button blocks releases on every other ButtonAnim until its pulse
	/// ends.
	/// </summary>
	static bool animIsPlaying;
	
	void PlayAnim()
	{
		animSign = 1.0f;
		animTimer = 0.0f;
		animIsPlaying = true;
	}
	
	void Start ()
	{
		if( !applyToParent )
		    tr = transform;
		else
			tr = transform.parent;
		
		initScl = tr.localScale;
	}
	
	void Update ()
	{
		// Runs while growing up to animDuration, then while shrinking back to zero; an animSign of
		// 0 means idle.
		if( animSign == 1.0f && animTimer <= animDuration ||
		    animSign == -1.0f && animTimer != 0.0f )
		{
			animTimer += animSign * Time.deltaTime;					
			if( animTimer > animDuration ) 
			{
				animTimer = animDuration;
				animSign = -1.0f;
			}
			if( animTimer <= 0.0f )
				animTimer = 0.0f;
			float t = animTimer / animDuration;
			float coef = Easing.EaseInOut(t, EasingType.Sine);
			// The eased coefficient times 0.18 is added on top of the rest scale, which is largest
			// when animTimer reaches animDuration.
			tr.localScale = (coef*animSize + 1.0f) * initScl;
			if( animSign == -1.0f && animTimer == 0.0f )
			{
				animSign = 0.0f;
				EndAnim();
			}
		}
		
		// Returns while delayStart counts down, so the hold timer also waits until the delay is
		// over.
		if( delayStart != 0.0f )
		{
			delayStart -= Time.deltaTime;
			if( delayStart < 0.0f )
				delayStart = 0.0f;
			return;
		}
		
		if( mouseDownTimer != 0.0f )
		{
			mouseDownTimer -= Time.deltaTime;
			if( mouseDownTimer <= 0.0f )
			{
				mouseDownTimer = 0.0f;
				SelLevelButton selLevelBtn = Behv.GetBehv("SelLevelButton", gameObject) as SelLevelButton;
				// The hold only counts if the pointer still hits this collider when the 0.8
				// seconds run out.
				if( selLevelBtn != null && RecordStatCol.instance != null && RecordStatCol.instance.hidden )
				{
					// select same level as pressed (as sel level button)
					GameObject _cam = GameObject.Find("Camera");
				
					if( _cam != null && GameScore.instance == null )
					{
						Vector3 mPos = Input.mousePosition;
	
						Ray ray = _cam.camera.ScreenPointToRay(mPos);
	
						RaycastHit hit;
						int mask = LayerMaskUtil.GetLayerMask("GUI");
						bool result = Physics.Raycast(ray, out hit, 20.0f, mask);
				
						if( result && hit.collider == collider )
						{
							RecordStatCol.instance.Show(true, selLevelBtn.levelIndex);
						}
					}
				}
			}
		}
	}
	
	void Docked()
	{
		string _name = gameObject.name;
		if( _name == "Prev" || _name == "Next" )
		{			
			initScl = tr.localScale; // overwrite its scale because it belongs to docker and changed its scale!
		}
	}
	
	void OnMouseDown()
	{
		if( isSelLevel )
			mouseDownTimer = 0.8f;
	}
	
	void OnMouseUp()
	{
		if( gameObject.name == "ResumeButton" ) return;
		// Any release cancels a pending hold.
		mouseDownTimer = 0.0f;
		
		if( delayStart != 0.0f )  return;
		if( animIsPlaying ) return;
		
		GameObject _cam = GameObject.Find("Camera");
		if( _cam == null ) return;
		
		if( GameScore.instance == null )
		{
			Vector3 mPos = Input.mousePosition;

			Ray ray = _cam.camera.ScreenPointToRay(mPos);

			RaycastHit hit;
			int mask = LayerMaskUtil.GetLayerMask("GUI");
			bool result = Physics.Raycast(ray, out hit, 20.0f, mask);
	
			if( result && hit.collider != collider )
			{
				// wrong touch!
				return;
			}
		}
		
		CameraMove _camMove = Behv.GetBehv("CameraMove", _cam) as CameraMove;
		if( _camMove != null && _camMove.IsMoving() ) 
			return;
		
		ShopBar _shop = Behv.GetBehv("ShopBar", gameObject) as ShopBar;
		if( _shop != null && _shop.IsFull() )
			return;
				
		if( GameScore.instance != null && GameScore.instance.state == GameScore.States.Pause )
		{
			gameObject.SendMessage("OnMouseDown_Anim", SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		// do not anim if level is disabled in next/prev level
		SelLevelNextPrev selLevelNxtPrv = Behv.GetBehv("SelLevelNextPrev", gameObject) as SelLevelNextPrev;
		if( selLevelNxtPrv == null || !selLevelNxtPrv.isDisable ) 
		{
			PlayAnim();	
			AudioPlayer.PlayAudio("touch_button");
		}
	}
	
	void OnDisable()
	{
		// Clears the shared flag if the button is hidden mid-pulse, and OnEnable sets it again, so
		// other buttons are not left blocked.
		if( animSign != 0.0f )
			animIsPlaying = false;
	}
	
	void OnEnable()
	{
		if( animSign != 0.0f )
			animIsPlaying = true;
	}
	
	void EndAnim()
	{
		animIsPlaying = false;
		gameObject.SendMessage("OnMouseDown_Anim", SendMessageOptions.DontRequireReceiver);
	}		
}
