/*
 * Plays the same grow-and-shrink scale pulse as the button animation, 0.22 over 0.16 seconds each
 * way, with a sound and no callback at the end.
 */
using UnityEngine;

public class FishLabelNoise : MonoBehaviour 
{
	const float animSize = 0.22f;
	const float animDuration = 0.16f;
	
	Vector3 initScl;
	Transform tr;
	
	float animTimer, animSign;
	
	void Start ()
	{
		tr = transform;
		initScl = tr.localScale;
	}
	
	/// <summary>
	/// Called through SendMessage when a flying fish arrives; a call during a pulse restarts it
	/// from zero.
	/// </summary>
	public void PlayAnim()
	{
		animSign = 1.0f;
		animTimer = 0.0f;
		AudioPlayer.PlayAudio("fish_noise", Vector3.zero, 0.4f);
	}	
	
	void Update ()
	{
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
			tr.localScale = (coef*animSize + 1.0f) * initScl;
			if( animSign == -1.0f && animTimer == 0.0f )
			{
				animSign = 0.0f;
			}
		}
	}
}
