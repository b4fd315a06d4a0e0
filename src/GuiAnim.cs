/*
 * While enabled, runs one of three looping animations each frame: a texture-sheet flipbook with
 * random pauses, a steady spin, or a back-and-forth slide along x with a randomized speed.
 */
using UnityEngine;

public class GuiAnim : MonoBehaviour
{
	// Rotate or Move Right and Left, or Sheet
	public bool rotate, isSheet;
	public float animSpeed = 0.1f;
	
	public int sheetCount;
	
	public Vector2 randomPlayRange;
	float randomPlayTimer;
	
	public bool isAnimEnable = true;
	
	float frameSize = 2.0f;
	
	Vector3 initPos;
	Transform tr;
	
	Material sheetMat;
	const float sheetTime = 0.02f;
	float sheetTimer;
	int sheetCounter;
	
	// sheet play once
	bool playOnce;
	
	public float moveAnimDist = 4.0f;
	public int moveSigner = 1;
	
	// bubble for fish horizontal movement
	public GameObject bubble;
	
	void Start () 
	{
		tr = transform;
		initPos = tr.position;
		sheetMat = renderer.material;
		if( isSheet ) {
			// The offset step per frame equals the horizontal texture scale, so each step moves
			// one frame width.
			frameSize = sheetMat.mainTextureScale.x;
		}
		
		randomPlayTimer = Random.Range(randomPlayRange.x, randomPlayRange.y);
		
		if( !rotate ) {
			animSpeed = Random.Range(animSpeed * 0.8f, animSpeed * 1.2f);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( isAnimEnable )
		{
			PlayAnim();
		}
	}
	
	void PlayAnim()
	{
		if( isSheet )
		{
			// Waits a random time from randomPlayRange before each run through the sheet.
			if( randomPlayTimer != 0.0f )
			{
				randomPlayTimer -= Time.deltaTime;
				if( randomPlayTimer < 0.0f )
					randomPlayTimer = 0.0f;
				return;
			}
			
			if( sheetTimer < sheetTime )
			{
				// animSpeed scales time here: at 0.1 a frame lasts 0.2 seconds.
				sheetTimer += Time.deltaTime * animSpeed;
				if( sheetTimer >= sheetTime )
				{
					sheetTimer = 0.0f;
					sheetCounter++;
					Vector2 offset = sheetMat.mainTextureOffset;
					if( sheetCounter >= sheetCount )
					{
						sheetCounter = 0;
						randomPlayTimer = Random.Range(randomPlayRange.x, randomPlayRange.y);
					}
					offset.x += frameSize;
					sheetMat.mainTextureOffset = offset;
					if( sheetCounter == 0 && playOnce )
					{
						isAnimEnable = false;
						playOnce = false;
					}
					// bubble for sheet
					if( bubble != null )
					{
						// Plays the bubble particles on every frame change.
						bubble.particleSystem.Play();
					}
				}
			}
		}else if( rotate ) {
		    // animSpeed is in degrees per second here and is not randomized.
		    tr.Rotate(0.0f, 0.0f, animSpeed * Time.deltaTime);
		}else{
			Vector3 p = tr.position;
			p.x += animSpeed * moveSigner * Time.deltaTime;
			tr.position = p;
			Vector3 dif = tr.position - initPos;
			float dist = dif.magnitude;
			// Turns around after moving moveAnimDist from the last turning point and re-rolls the
			// speed within 20 percent of its current value, so the speed drifts over time.
			if( dist >= moveAnimDist )
			{
				moveSigner = -moveSigner;
				initPos = tr.position;
				animSpeed = Random.Range(animSpeed * 0.8f, animSpeed * 1.2f);
			}
		}
	}
}
