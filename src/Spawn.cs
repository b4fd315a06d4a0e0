/*
 * At Start and on each Reset, puts the Marble here with no motion and sets GameScore to standby.
 * Each frame, once the help page is fully hidden and GameScore is ready after a fall, standby and
 * fallen clear and touch is allowed.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
	void Start()
	{
		Reset();
	}
	
	public void Reset()
	{
		Marble marble = Marble.instance;
		marble.tr.position = transform.position;
		marble.rBody.velocity = Vector3.zero;
		marble.rBody.angularVelocity = Vector3.zero;
		GameScore.instance.isStandby = true;
	}
	
	void Update()
	{
		GameScore gameScore = GameScore.instance;
		if( gameScore.isStandby && HelpPage.IsHiddenComplete() && gameScore.IsReadyToStartAfterFall() )
		{
			gameScore.isStandby = false;
			gameScore.fallen = false;
			gameScore.allowTouch = true;
		}
	}
}
