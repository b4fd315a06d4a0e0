/*
 * Keeps the animator off until PlayAnim. EndAnim turns it off and resets the rotation, and Update
 * restores the start rotation once more whenever the animator is off.
 */
using UnityEngine;

public class ChpAnim : MonoBehaviour
{
	Animator anim;
	Transform tr;
	Quaternion initRot;
	bool trRestored;
	
	void EndAnim()
	{
		anim.enabled = false;
		tr.rotation = initRot;
		trRestored = false;
	}
	
	void PlayAnim()
	{
		anim.enabled = true;
	}
	
	void Start()
	{
		tr = transform;
		initRot = tr.rotation;
		anim = gameObject.GetComponent<Animator>();
		anim.enabled = false;
	}
	
	void Update()
	{
		if( !anim.enabled ) 
		{
			if( !trRestored ) {
				tr.rotation = initRot; 
				trRestored = true;
			}
		}
	}
}
