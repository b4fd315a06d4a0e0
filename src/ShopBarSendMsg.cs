/*
 * Animation event relay: forwards EndAnim to the first child not named Label, and to that child
 * only.
 */
using UnityEngine;

public class ShopBarSendMsg : MonoBehaviour 
{
	private void EndAnim2()
	{
		Transform parent = transform;
		
		for(int i = 0; i < parent.childCount; i++)
		{
			GameObject child = parent.GetChild(i).gameObject; 		
			if(child.name == "Label") continue;
			
			child.SendMessage("EndAnim", SendMessageOptions.DontRequireReceiver); 
			break;
		}
	}
}
