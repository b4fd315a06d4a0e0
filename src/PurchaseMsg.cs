/*
 * Message popup that lives on the parent object: Show activates it with optional new text, and
 * Escape or a tap hides it; the static instance stays reachable until the object is destroyed.
 */
using UnityEngine;

public class PurchaseMsg : MonoBehaviour 
{
	public static PurchaseMsg instance; 
	private TextMesh textMesh;
	private GameObject gameObj;
	private bool isHidden; 	
	
	public bool IsHidden()
	{
		return isHidden; 
	}
		
	private void Start () 
	{		
		instance = this; 
		gameObj = transform.parent.gameObject; 
		textMesh = gameObj.transform.FindChild("Msg/Text").GetComponent<TextMesh>(); 
		Hide(); 
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Hide(); 
	}
	
	private void OnMouseDown()
	{
		Hide(); 
	}
	
	private void OnDestroy()
	{
		instance = null; 	
	}
	
	
	public void Show(string msg)
	{
		gameObj.SetActive(true);  
		isHidden = false;
			
		// A null or empty message keeps the previous text.
		if(!string.IsNullOrEmpty(msg))
			textMesh.text = msg; 
	}
	
	public void Hide()
	{
		gameObj.SetActive(false); 
		isHidden = true; 	
	}	
}
