/*
 * Hides mainObj, or this object if none is set, in Awake. Each later activation restarts the
 * animator and plays its sound; EndAnim stops the animator, and Update then puts the starting
 * rotation back once.
 */
using UnityEngine;

public class DialogueAnimMgr : MonoBehaviour
{
	Animator anim;
	Quaternion initRot;
	bool trRestored;
	Transform tr;
	AudioSource audioSource;
	
	public bool isExitButton;
	
	public GameObject mainObj;
	
	void Awake() 
	{
		tr = transform;
		anim = gameObject.GetComponent<Animator>();
		initRot = tr.rotation;
		audioSource = audio;
		if( mainObj == null ) mainObj = gameObject;
		// Deactivating here means the dialog starts hidden until something enables it.
		mainObj.SetActive(false);
	}
	
	void OnEnable()
	{
		if( anim != null ){
			anim.enabled = true;
		}
		if( audioSource != null ){
		    audioSource.Play();
		}
	}
	
	void EndAnim()
	{
		anim.enabled = false;
		trRestored = false;
	}
	
	void Update()
	{
		if( !anim.enabled && !trRestored )
		{
			tr.rotation = initRot;
			trRestored = true;
		}
	}
}
