/*
 * Answers on the upgrade popup: Yes confirms the purchase and plays the upgrade sound; No closes
 * it without paying.
 */
using UnityEngine;

public class ShopApplyAnswer : MonoBehaviour 
{	
	public bool isYes;
	
	private void OnMouseDown_Anim()
	{
		if(isYes)
		{
			ShopApply.instance.Hide(true); 	
			AudioPlayer.PlayAudio("upgraded", Vector3.zero, 1.0f);
		}
		else
		{
			ShopApply.instance.Hide(false); 		
		}
	}
}
