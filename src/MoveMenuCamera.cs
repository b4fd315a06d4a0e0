/*
 * Menu button: unless the camera is already moving, it sends GoUp for the shop or purchase flags,
 * or GoDown for the menu or purchase-shop flags, and plays this object's sound.
 */
using UnityEngine;

public class MoveMenuCamera : MonoBehaviour 
{
	private GameObject cam;
	public bool isShop = false;
	public bool isMenu = false;
	public bool isPurchase = false;
	public bool isPurchaseShop = false;
	
	private CameraMove camMove;
	
	private void Start()
	{
		cam = GameObject.Find("Camera");
		camMove = (CameraMove)Behv.GetBehv("CameraMove", cam);
	}
	
	private void OnMouseDown_Anim()
	{
		
		// Taps during a camera move are dropped, so no second GoUp or GoDown is sent.
		if(camMove.IsMoving())
			return;
		
		if(isShop || isPurchase)  
			cam.SendMessage("GoUp", 0, SendMessageOptions.DontRequireReceiver);
			
		if(isMenu || isPurchaseShop) 
			cam.SendMessage("GoDown", 0, SendMessageOptions.DontRequireReceiver);

		audio.Play(); 
	}
}
