/*
 * Cancel control of the upgrade popup: Escape closes it with a click sound, and a tap closes it
 * only when ShopApply set cancel, which happens when the upgrade is unaffordable.
 */
using UnityEngine;

public class ShopOkCancel : MonoBehaviour 
{	
	private bool _cancel = false; 
	public bool cancel 
	{
		get { return _cancel; }
		set { _cancel = value; }
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			ShopApply.instance.Hide(false); 
			AudioPlayer.PlayAudio("touch_button", Vector3.zero, 1.0f);	
		}
	}
	
	private void OnMouseDown()
	{
		if(cancel) {
			ShopApply.instance.Hide(false);
			AudioPlayer.PlayAudio("touch_button", Vector3.zero, 1.0f);	
		}
	}
}
