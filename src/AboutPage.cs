/*
 * Tracks in a static flag whether the about page is showing, and hides its parent object when it
 * is clicked or Escape is pressed.
 */
using UnityEngine;

public class AboutPage : MonoBehaviour
{
	GameObject gameObj;
	
	static bool _isHidden = true;
	
	void Start ()
	{
		gameObj = transform.parent.gameObject;
	}
	
	public static bool IsHidden()
	{
		return _isHidden;
	}
	
	void OnEnable()
	{
		_isHidden = false;
	}
	
	void OnMouseDown()
	{
		_isHidden = true;
		gameObj.SetActive(false);
	}
	
	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			_isHidden = true;
			gameObj.SetActive(false);					
		}		
	}
}
