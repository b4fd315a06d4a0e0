/*
 * Drives the single player marble: each physics step it probes the ground, collects pickups, reads
 * brake input, applies steering force and braking, and checks for falling off the level. Input
 * comes from tilt, an on-screen joystick or keyboard axes, depending on platform and AttrMgr
 * settings, and movement attributes are copied from AttrMgr once at Awake. Explosion impulses
 * arrive by message, land two physics steps later and briefly block steering, braking and
 * checkpoints. OnGUI draws the joystick, brake and checkpoint buttons from rectangles computed
 * once in Start from the screen size.
 */
using UnityEngine;

public class Marble : MonoBehaviour
{
	/// <summary>
	/// Radius of the pickup overlap sphere, which is centred half a unit above the marble.
	/// </summary>
	private const float takeItemRadius = 0.28f;
	
	private Rigidbody _rBody;
	private TrailRenderer trail;
	public GameObject brakeEffect;
	
	private Cat _cat;
	
	private Transform _tr;
	
	/// <summary>
	/// Positive seconds on the ground or negative seconds in the air; each landing or takeoff
	/// resets it to zero before counting.
	/// </summary>
	private float onGroundTime;
	
	private bool isOnGround;
	
	private GameObject _groundObject;
	private Vector3 _groundNormal;
	private Vector3 _groundPosition;
	
	private bool braking;
	private bool isMobilePlatform;
	
	private bool fell;
	private float attrSpeed;
	private float attrAccel;
	private float attrForce;
	private float attrWeight;
	private float attrBrakePower;
	
	/// <summary>
	/// Brake inputs accepted this step; both stay false while GameScore.brakes is -1 or below.
	/// </summary>
	private bool isBrakeTouch;
	private bool isBrakeKey;
	/// <summary>
	/// Latch so that a held brake decrements GameScore.brakes only once per press.
	/// </summary>
	private bool brakeTouching;
	
	/// <summary>
	/// True while a touch lies on the brake area, even over GUI; it only tints the brake button.
	/// </summary>
	private bool isBrakeJoyTouch;
	
	private SphereCollider sphereCollider;
	
	/// <summary>
	/// Steps left until impulseVector is applied: 2 means the push lands on the second MoveAndBrake
	/// after OnImpulse.
	/// </summary>
	private int addForceCounter;
	private Vector3 impulseVector;
	
	/// <summary>
	/// While non-zero, brake input is ignored; it counts down in TouchAndKey.
	/// </summary>
	private float cancelBrakeTimer;
	
	/// <summary>
	/// While non-zero, no steering force is applied.
	/// </summary>
	private float cancelMoveTimer;
	
	/// <summary>
	/// While non-zero, HasCheckpointPermission is false; it counts down in Update.
	/// </summary>
	private float exploChpDisableTimer;
	public Rigidbody rBody
	{
		get {
			return _rBody;
		}
	}
	
	public Cat cat
	{
		get {
			return _cat;
		}
		set {
			_cat = value;
		}
	}
	
	public Transform tr
	{
		get {
			return _tr;
		}
	}
	
	private static Marble _instance;
	
	public static Marble instance
	{
		get {
			return _instance;
		}
	}
	
	public GameObject groundObject
	{
		get {
			return _groundObject;
		}
	}
	
	public Vector3 groundNormal
	{
		get {
			return _groundNormal;
		}
	}
	
	/// <summary>
	/// Returns the weight attribute.
	/// </summary>
	public float GetPowerAtrr()
	{
		return attrWeight;
	}
	
	/// <summary>
	/// A checkpoint is allowed only below 1 unit/s of total speed, outside the post-explosion
	/// cooldown, and with an object whose name contains Grid under the ground ray.
	/// </summary>
	public bool HasCheckpointPermission()
	{
		return (rBody.velocity.magnitude < 1.0f) && (exploChpDisableTimer == 0.0f) && (_groundObject != null 
		                                                                               && _groundObject.name.Contains("Grid"));
	}
	
	/// <summary>
	/// A second Marble logs an error and skips all setup, so its _tr and _rBody stay null and its
	/// Update and FixedUpdate do nothing.
	/// </summary>
	void Init()
	{
		if (_instance != null) {
			Debug.LogError("Marble class must be unique instance");
			return;
		}
		_instance = this;
		_tr = transform;
		
		// Attributes are copied once, so later changes in AttrMgr do not reach this marble.
		attrAccel = AttrMgr.instance.curAccel;
		attrSpeed = AttrMgr.instance.curSpeed;
		attrForce = AttrMgr.instance.curForce;
		attrWeight = AttrMgr.instance.curWeight;
		attrBrakePower = AttrMgr.instance.curBrakePower;
		
		// Selects the touch and tilt input paths on Android, iPhone and WP8 players.
		isMobilePlatform = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player);
		
		_rBody = rigidbody;
		
		_rBody.sleepVelocity = 0.14f;
		
		// Sets gravity for every body in the scene, not just the marble.
		Physics.gravity = new Vector3(0, -12.0f, 0);
		
		// CheckIsOnGround reads this collider's radius.
		sphereCollider = collider as SphereCollider;
		
		// to avoid pipe checkpoint going down
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Checkpoint"), true);
	}
	
	void Awake()
	{
		Init();
	}
	
	/// <summary>
	/// Sizes are percentages of the mean of screen width and height and positions are percentages
	/// of width and height; DockJoystickUI overwrites both with pixels.
	/// </summary>
	private float joyRangeSize = 31.5f;
	private float joyStickSize = 13.5f;
	
	private float joyChpSize = 17.5f;
	private float joyBrakeSize = 21.0f;
	
	/// <summary>
	/// Positions are measured from the bottom-left corner, the brake position from the
	/// bottom-right.
	/// </summary>
	private Vector2 joyRangePos = new Vector2(8.2f, 52f);
	private Vector2 joyChpPos = new Vector2(10.5f, 86.4f);
	private Vector2 joyBrakePos = new Vector2(24.6f, 41.6f);
	
	private Rect joyRangeRect;
	private Rect joyStickRect;
	private Rect joyBrakeRect;
	public Rect joyChpRect;
	
	private Texture joyStickRangeTex;
	private Texture joyStickTex;
	private Texture joyBrakeTex;
	private Texture joyChpTex;
	
	private bool stickMoving;
	private Vector2 stickMovingPos;
	
	/// <summary>
	/// Converts the percentage fields to pixels in place, so it must run only once, as Start does.
	/// E.g. on 1280x720 the mean is 1000, so joyRangeSize 31.5 becomes 315 px and joyRangePos.x 8.2
	/// becomes about 105 px.
	/// </summary>
	private void DockJoystickUI()
	{
		float screenW = Screen.width;
		float screenH = Screen.height;
		float ratioV = (screenW + screenH) / 2.0f;
		
		joyRangeSize = (joyRangeSize / 100.0f) * ratioV;
		joyStickSize = (joyStickSize / 100.0f) * ratioV;
		joyChpSize = (joyChpSize / 100.0f) * ratioV;
		joyBrakeSize = (joyBrakeSize / 100.0f) * ratioV;
		
		joyRangePos.x = (joyRangePos.x / 100.0f) * screenW;
		joyRangePos.y = (joyRangePos.y / 100.0f) * screenH;
		
		joyChpPos.x = (joyChpPos.x / 100.0f) * screenW;
		joyChpPos.y = (joyChpPos.y / 100.0f) * screenH;
		
		joyBrakePos.x = (joyBrakePos.x / 100.0f) * screenW;
		joyBrakePos.y = (joyBrakePos.y / 100.0f) * screenH;
		
		joyStickTex = Resources.Load<Texture>("JoystickMode/JoyStickMiddle");
		joyStickRangeTex = Resources.Load<Texture>("JoystickMode/JoyStickRange");
		joyBrakeTex = Resources.Load<Texture>("JoystickMode/JoyBrake");
		joyChpTex = Resources.Load<Texture>("JoystickMode/JoyCheckpoint");
		
		// GUI rectangles have a top-left origin, so the bottom-based y is flipped and the
		// rectangle's top edge sits at that height.
		joyRangeRect = new Rect(joyRangePos.x, Screen.height - joyRangePos.y, joyRangeSize, joyRangeSize);
		// Centres the stick knob inside the range area.
		joyStickRect = new Rect(joyRangePos.x + (joyRangeSize * 0.5f - joyStickSize * 0.5f), 
		                        Screen.height - joyRangePos.y + (joyRangeSize * 0.5f - joyStickSize * 0.5f), 
		                        joyStickSize, joyStickSize);
		
		joyChpRect = new Rect(joyChpPos.x, Screen.height - joyChpPos.y, joyChpSize, joyChpSize);
		joyBrakeRect = new Rect(Screen.width - joyBrakePos.x, Screen.height - joyBrakePos.y, joyBrakeSize, joyBrakeSize);
	}
	
	void Start()
	{
		DockJoystickUI();
		
		trail = gameObject.GetComponent<TrailRenderer>();
	}
	
	void Update()
	{
		if (exploChpDisableTimer != 0.0f) {
			exploChpDisableTimer -= Time.deltaTime;
			if (exploChpDisableTimer < 0.0f) {
				exploChpDisableTimer = 0.0f;
			}
		}
		
		if (_rBody != null) {
			Vector3 velocity = _rBody.velocity;
			velocity.y = 0.0f;
			bool standby = (GameScore.instance != null) && GameScore.instance.isStandby;
			// The trail shows only above 0.2 horizontal speed, outside standby and when not over a
			// Platform object.
			trail.enabled = (standby == false) && (velocity.magnitude > 0.2f) && !IsOnPlatform();
		}
	}
	
	private void OnImpulse(Vector3 vec)
	{
		// An impulse weaker than the pending one is ignored; the pending one is cleared when the
		// brake cancel timer runs out.
		if (vec.sqrMagnitude < impulseVector.sqrMagnitude) {
			return;
		}
		addForceCounter = 2;
		impulseVector = vec;
		cancelBrakeTimer = 0.8f;
		cancelMoveTimer = 0.8f;
		
		exploChpDisableTimer = 0.5f;
	}
	
	/// <summary>
	/// Blocks braking for t seconds, replacing any running brake cancel time.
	/// </summary>
	private void OnWindImpulse(float t)
	{
		cancelBrakeTimer = t;
	}
	
	void StopVel() {
		if (_rBody == null) {
			return;
		}
		_rBody.velocity = Vector3.zero;
		_rBody.angularVelocity = Vector3.zero;
	}
	
	public Vector3 groundPosition
	{
		get {
			return _groundPosition;
		}
	}
	
	public bool IsOnGround
	{
		get {
			return isOnGround;
		}
	}
	/// <summary>
	/// Casts 4 units down on Ground and Default layers and records the hit object, normal and
	/// point, but counts as grounded only within the scaled radius plus 0.05; e.g. radius 0.5 at x
	/// scale 1 gives 0.55.
	/// </summary>
	private bool CheckIsOnGround()
	{
		// Cleared first so a miss leaves no stale ground object; normal and position keep their
		// last values.
		_groundObject = null;
		
		Ray ray = new Ray(_tr.position, Vector3.down);
		RaycastHit hit;
		
		const float hitDistance = 4.0f;
		const float margin = 0.05f;
		int layerMask1 = LayerMaskUtil.GetLayerMask("Ground");
		int layerMask2 = LayerMaskUtil.GetLayerMask("Default");
		int layerMask = layerMask1 | layerMask2;
		
		bool rc = Physics.Raycast(ray, out hit, hitDistance, layerMask);
		if (rc) {
			_groundObject = hit.collider.gameObject;
			_groundNormal = hit.normal;
			_groundPosition = hit.point;
			return (hit.distance <= (sphereCollider.radius * _tr.localScale.x + margin));
		}
		return false;
	}
	
	/// <summary>
	/// Turns Shift keys and touches into the brake flags that MoveAndBrake reads right after it in
	/// FixedUpdate.
	/// </summary>
	private void TouchAndKey()
	{
		if (GameScore.instance.isStandby) {
			return;
		}
		if (GameScore.instance.allowTouch == false) {
			return;
		}
		if (brakeEffect != null) {
			// Keeps the brake effect 0.4 units behind the marble on z.
			brakeEffect.transform.position = _tr.position - new Vector3(0, 0, 0.4f);
		}
		
		isBrakeJoyTouch = false;
		isBrakeKey = false;
		isBrakeTouch = false;
		
		bool brakeKeyDown = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
		bool brakeTouchPushedBool = false;
		// Only the first touch on the brake area counts; the loop stops there.
		foreach(Touch touch in Input.touches)
		{
			Vector2 pos = touch.position;
			
			// touched brake
			bool isJoyStickMode = AttrMgr.instance.JoystickOn;
			bool bIsTouchBrake = false;
			if (isJoyStickMode) {
				// Touch y is bottom-based and is flipped to match the GUI rectangle.
				Vector2 touchScreenedPos = new Vector2(pos.x, Screen.height - pos.y);
				bIsTouchBrake = joyBrakeRect.Contains( touchScreenedPos );
			}
			else {
				// Without the joystick, any touch on the right half of the screen brakes.
				bIsTouchBrake = (pos.x > (Screen.width / 2));
			}
			
			if(bIsTouchBrake)
			{
				isBrakeJoyTouch = true;
				
				Ray ray = GameScore.instance.getCamera().ScreenPointToRay(new Vector3(pos.x, pos.y, 0));
				
				// Touches over a GUI-layer collider within 10 units tint the button but do not
				// brake.
				if (Physics.Raycast(ray, 10, LayerMaskUtil.GetLayerMask("GUI")) == false)
				{
					brakeTouchPushedBool = true;
				}
				
				break;
			}
		}
		
		// cancel brake
		if (cancelBrakeTimer != 0.0f) {
			// An impulse blocks braking; when the timer ends it also frees steering and clears the
			// pending impulse, so weaker impulses are accepted again.
			brakeKeyDown = false;
			brakeTouchPushedBool = false;
			cancelBrakeTimer -= Time.deltaTime;
			if (cancelBrakeTimer <= 0.0f) {
				cancelBrakeTimer = 0.0f;
				cancelMoveTimer = 0.0f;
				impulseVector = Vector3.zero;
			}
		}
		
		// check free brake times
		if (GameScore.instance.brakes > -1) {
			// E.g. brakes at 0 still allows one press, which then drops the count to -1.
			isBrakeTouch = brakeTouchPushedBool;
			isBrakeKey = brakeKeyDown;
		}
		
		bool mergeBrakes = isBrakeKey || brakeTouchPushedBool;
		
		// brake count
		if (mergeBrakes && !brakeTouching) {
			GameScore.instance.brakes -= 1;
			brakeTouching = true;
		}
		if (!mergeBrakes) {
			brakeTouching = false;
		}
	}
	
	public bool IsOnPlatform()
	{
		return _groundObject != null && _groundObject.name.Contains("Platform");
	}
	
	/// <summary>
	/// Reports a fall while airborne, GameScore.fallen is false and no Ground or Default collider
	/// lies within 6.2 units.
	/// </summary>
	private void CheckFall()
	{
		if (!isOnGround && !GameScore.instance.fallen) {
			int layer1 = LayerMaskUtil.GetLayerMask("Ground");
			int layer2 = LayerMaskUtil.GetLayerMask("Default");
			int layerMask = layer1 | layer2;
			if (!Physics.CheckSphere(_tr.position, 6.2f, layerMask)) {
				GameScore.instance.Fall();
			}
		}
	}
	
	/// <summary>
	/// The ground probe feeds braking and the fall check, and TouchAndKey sets the brake flags that
	/// MoveAndBrake reads in the same step.
	/// </summary>
	void FixedUpdate()
	{
		if (_tr != null && _rBody != null) {
			isOnGround = CheckIsOnGround();
			TakeItem();
			TouchAndKey();
			MoveAndBrake();
			CheckFall();
		}
	}
	
	private void MoveAndBrake()
	{
		GameScore gameScore = GameScore.instance;
		if (gameScore == null) {
			return;
		}
		
		// Reset each step; the joystick loop sets it again while a touch is in range, and OnGUI
		// reads it.
		stickMoving = false;
		
		// In standby gravity is off and no force, braking or drag change is applied.
		if (gameScore.isStandby) {
			_rBody.useGravity = false;
			return;
		}
		
		_rBody.useGravity = true;
		
		// Drag is low on Platform objects or in the air, higher on other ground, and strong while
		// fading.
		if (_groundObject != null) {
			if (IsOnPlatform()) {
				_rBody.drag = 0.05f;
			} else {
				_rBody.drag = 0.8f;
			}
		} else {
			_rBody.drag = 0.05f;
		}
		
		if (gameScore.IsFading())
		{
			_rBody.drag = 3.0f;
		}
		

		// OnLand fires only after more than one airborne step: after one step onGroundTime is
		// exactly -dt, which is not below -dt, so a one-step bounce is ignored.
		if (isOnGround) {
			if (onGroundTime < 0.0f) {
				if (onGroundTime < -Time.fixedDeltaTime) {
					OnLand();
				}
				onGroundTime = 0.0f;
			}
			onGroundTime += Time.fixedDeltaTime;
		}
		else {
			if (onGroundTime > 0.0f) {
				onGroundTime = 0.0f;
			}
			onGroundTime -= Time.fixedDeltaTime;
		}
		
		
		float maxSpeed = attrSpeed;
		float force = attrForce;
		
		Vector3 dir = Vector3.zero;
		
		if (isMobilePlatform) {
			bool isStickMode = AttrMgr.instance.JoystickOn;
			
			if(isStickMode)
			{
				foreach(Touch touch in Input.touches) {
					Vector2 pos = touch.position;
					Vector2 ftPos = new Vector2(pos.x, Screen.height - pos.y);
					
					// Offset from the range centre in GUI coordinates, where y grows downward,
					// hence z takes -y.
					Vector2 toPos = ftPos - joyRangeRect.center;
					
					// The active radius is the diagonal of 42% of width and height; e.g. a 315 px
					// square gives about 187 px.
					float radius = new Vector2(joyRangeRect.width * 0.42f, joyRangeRect.height * 0.42f).magnitude;
					float dist = toPos.magnitude;
					
					if (dist <= radius) {
						Vector3 toDir = new Vector3();
						toDir.z = -toPos.y;
						toDir.x = toPos.x;
						
						stickMoving = true;
						stickMovingPos = joyRangeRect.center + toPos;
						
						// Ratio reaches 2 at the rim, but dir is clamped to length 1 below, so
						// full force is reached halfway out.
						float ratio = (dist / radius) * 2.0f;
						dir = toDir.normalized * ratio;
						break;
					}
				}
			}
			else {
				Vector3 accel = Input.acceleration + new Vector3(0, 0, 1.0f);

				accel *= attrAccel;
				// Tilt y drives forward and x drives sideways, both scaled by attrAccel.
				dir.z = accel.y;
				dir.x = accel.x;
			}
		}
		else {
			dir = new Vector3 {
				z = Input.GetAxis("Vertical"),
				x = Input.GetAxis("Horizontal")
				};
		}
		
		// Caps input at length 1, while smaller input stays proportional.
		if (dir.magnitude > 1.0f) {
			dir.Normalize();
		}
		
		braking = false;
		bool brakeonout = false;
		
		// Mobile brakes only by touch, other platforms only by key.
		bool isBrakePushed = (isMobilePlatform)? isBrakeTouch : isBrakeKey;
		// Braking needs more than 0.05 s grounded and is off on IceGrid and SuperJump;
		// _groundObject is set here because a positive onGroundTime requires a ground hit this
		// step.
		if (isBrakePushed && (onGroundTime > 0.05f) && _groundObject.name != "IceGrid" && _groundObject.name != "SuperJump") {
			braking = true;
			
			Vector3 velocity = _rBody.velocity;
			Vector3 angularVelocity = rBody.angularVelocity;
			// Velocity is scaled every step, so a power below 1 decays speed geometrically; e.g.
			// 0.9 over 10 steps leaves about 35%.
			velocity *= attrBrakePower;
			angularVelocity *= attrBrakePower;
			_rBody.velocity = velocity;
			_rBody.angularVelocity = angularVelocity;
			
			force = 0;
			velocity.y = 0;
			
			// Brake sound and effect run only while horizontal speed stays above 1.2.
			brakeonout = velocity.magnitude > 1.2f;
			// Except on objects named Collider, a nearly stopped marble (horizontal speed squared
			// below 0.05) is put to sleep.
			if (_groundObject.name != "Collider") {
				velocity.y = 0;
				if (velocity.sqrMagnitude < 0.05f) {
					_rBody.Sleep();
				}
			}
		}
		
		if (brakeonout) {
			if (!audio.isPlaying) {
				audio.Play();
			}
			if (brakeEffect != null) {
				brakeEffect.SetActive(true);
			}
		}
		else {
			audio.Stop();
			if (brakeEffect != null) {
				brakeEffect.SetActive(false);
			}
		}
		
		if (cancelMoveTimer != 0.0f) {
			cancelMoveTimer -= Time.deltaTime;
			if (cancelMoveTimer < 0.0f) {
				cancelMoveTimer = 0.0f;
			}
		}
		
		// Force is added only while horizontal speed is at most attrSpeed, so steering cannot pass
		// the cap, though slopes and impulses can.
		bool isBlockedMove = cancelMoveTimer != 0.0f;
		if (!isBlockedMove) {
			Vector3 vel = _rBody.velocity;
			vel.y = 0;
			if (vel.magnitude <= maxSpeed) {
				_rBody.AddForce(dir * force * Time.fixedDeltaTime);
			}
		}
		// The pending impulse fires when the counter reaches zero.
		if (addForceCounter !=  0) {
			addForceCounter -= 1;
			if (addForceCounter == 0) {
				_rBody.AddForce(impulseVector, ForceMode.Impulse);
			}
		}
	}
	
	private void OnLand()
	{
	}
	
	/// <summary>
	/// Clears the singleton so a new Marble can register.
	/// </summary>
	void OnDestroy()
	{
		_instance = null;
	}
	
	
	/// <summary>
	/// Draws the controls only in joystick mode, outside pause and while the help page is hidden;
	/// buttons brighten while pressed.
	/// </summary>
	private void OnGUI()
	{
		GameScore gameScore = GameScore.instance;
		if (gameScore == null)
			return;
		
		if (gameScore.state == GameScore.States.Pause)
			return;
		
		if (AttrMgr.instance.JoystickOn == false)
			return;
		
		if (!HelpPage.IsHidden())
			return;
		
		Color defaultCol = new Color(1, 1, 0.9f, 0.6f);
		Color pushedCol = new Color(1f, 1f, 1f, 0.8f);
		
		GUI.color = defaultCol;
		if (isBrakeJoyTouch) {
			GUI.color = pushedCol;
		}
		GUI.DrawTexture(joyBrakeRect, joyBrakeTex);
		
		GUI.color = defaultCol;
		if (GameScore.instance != null && GameScore.instance.IsChpPushed()) {
			GUI.color = pushedCol;
		}
		GUI.DrawTexture(joyChpRect, joyChpTex);
		
		GUI.color = defaultCol;
		GUI.DrawTexture(joyRangeRect, joyStickRangeTex);
		
		// While a touch steers, the knob follows the touch point; otherwise it sits centred.
		if (stickMoving) {
			Rect stickRectL = new Rect((stickMovingPos.x - joyStickSize/2.0f), (stickMovingPos.y - joyStickSize/2.0f), joyStickSize, joyStickSize);
			GUI.color = pushedCol;
			GUI.DrawTexture(stickRectL, joyStickTex);
		}
		else {
			GUI.color = defaultCol;
			GUI.DrawTexture(joyStickRect, joyStickTex);
		}
	}

	/// <summary>
	/// Reports the accepted input flags, not whether braking actually happened; see IsBraking.
	/// </summary>
	public bool IsBrakePushed()
	{
		// brake run out: return false
		return isBrakeKey || isBrakeTouch;
	}
	
	public bool IsBraking()
	{
		return braking;
	}
	
	/// <summary>
	/// Sends Take to every PickupItem collider within takeItemRadius, unless in standby or the
	/// Dynamic component on this object reports dead.
	/// </summary>
	private void TakeItem()
	{
		if (GameScore.instance == null || GameScore.instance.isStandby) {
			return;
		}
		// Looks the component up by type name on every physics step.
		Dynamic dynamic = Behv.GetBehv("Dynamic", gameObject) as Dynamic;
		if (dynamic != null && dynamic.IsDead()) {
			return;
		}
		
		if (_tr == null) {
			return;
		}
		int collectItemLayerMask = LayerMaskUtil.GetLayerMask("PickupItem");
		
		Collider[] cols = Physics.OverlapSphere(_tr.position + new Vector3(0, 0.5f, 0), takeItemRadius, collectItemLayerMask);
		foreach (Collider hitCol in cols) {
			hitCol.SendMessage("Take", SendMessageOptions.DontRequireReceiver);
		}
	}
}
