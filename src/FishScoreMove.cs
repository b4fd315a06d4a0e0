/*
 * Flies a fish along a quadratic Bézier curve over pTime seconds while it spins. The curve starts
 * at the fish's position, passes a control point scaled to the screen, and ends at the "hudFish"
 * label. At the end the fish destroys itself and updates the score text.
 */
using UnityEngine;

public class FishScoreMove : MonoBehaviour
{
	GameObject fishLabel;

	Vector3 p1, p2, p3;
	
	Transform tr;
	// between 0 and 1
	float pTimer;
	
	float distW = 3.2f, distH = 1.8f;
	
	float pTime = 0.65f;
	
	public bool isBack;
	
	int diveSign = 1;
	
	// Use this for initialization
	void Start ()
	{
		fishLabel = GameObject.Find("hudFish");
		
		tr = transform;
		
		if( isBack ){
			distW = -2.5f;
			distH = 3.8f;
			pTime = 0.8f;
		}
		
		p1 = tr.position;
		float _w = distW * GUIDocker.widthCoefOffset;
		float _h = distH * GUIDocker.heightCoefOffset;
		p2 = tr.position + new Vector3(_w, _h, 0.0f);
		if( isBack ){
			p3 = fishLabel.transform.position + new Vector3(-4.3f, -2.2f, 0.0f);
		}else{
			p3 = fishLabel.transform.position;
		}
		
		if( !isBack ){
			int rndSgn = Random.Range(-10, 10);
		 	// Range(-10, 10) gives -10 to 9, so 9 of the 20 values spin one way and 11 spin the
		 	// other.
		 	diveSign = rndSgn > 0 ? 1 : -1;
		}
	}
	
	void Update()
	{
		pTimer += Time.deltaTime;
		float t = pTimer / pTime;
		
		// Lerps p1 to p2 and p2 to p3 by t, then lerps between those two points by t.
		Vector3 p = p1 + (p2-p1) * t + ( ( p2 + (p3-p2) * t ) - ( p1 + (p2-p1) * t ) ) * t;
		
		tr.position = p;
		
		tr.Rotate(0.0f, 0.0f, diveSign * 135 * Time.deltaTime);
		
		if( t >= 1.0f ) 
			EndMove();
	}
	
	void EndMove()
	{
		DestroyObject(gameObject);
		if( !isBack )
		    fishLabel.SendMessage("PlayAnim");
		GameScore.instance.CorrectFishText();
	}
}
