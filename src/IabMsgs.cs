/*
 * Shows a white on-screen text label for a set number of seconds: ShowMessage sets text and timer,
 * Update counts down to zero, OnGUI draws while nonzero.
 */
using UnityEngine;
using Soomla.Store;

public class IabMsgs : MonoBehaviour
{
	public static IabMsgs instance = null;
	
	float showTime = 0;
	string showMessage;
	
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void ShowMessage(string msg, float t)
	{
		showMessage = msg;
		showTime = t;
	}
	
	void Update()
	{
		if (showTime != 0)
		{
			showTime -= Time.deltaTime;
			if (showTime < 0)
				showTime = 0;
		}
	}
	
	void OnGUI()
	{
		if (showTime != 0)		
		{
			GUI.color = Color.white;
			GUI.Label(new Rect(44, 26, 400, 50), showMessage);
		}
	}	
}
