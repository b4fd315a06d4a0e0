using UnityEngine;

public class BuyPail : MonoBehaviour {
	public string productId;
	void OnMouseDown_Anim()
	{
		
	}
}
