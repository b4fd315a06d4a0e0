/*
 * Toggles the stored joystick setting on each animated press, saves it, and swaps the texture. The
 * texture is "accel_off" while the joystick is on; Start reads the stored value first.
 */
using UnityEngine;

public class AccelButton : MonoBehaviour 
{
	bool joystickIsOn;
	
	void Start () 
	{		
		joystickIsOn = AttrMgr.instance.JoystickOn;
		UpdateTexture();
	}
	
	void UpdateTexture()
	{
		Texture2D tex = null;
		if (joystickIsOn) {
			tex = Resources.Load<Texture2D>("Gui/accel_off");
		}else{
			tex = Resources.Load<Texture2D>("Gui/accel_on");
		}
		renderer.material.mainTexture = tex;
	}	
	
	void OnMouseDown_Anim()
	{
		joystickIsOn = !joystickIsOn;
		AttrMgr.instance.JoystickOn = joystickIsOn;
		AttrMgr.instance.Save();
		UpdateTexture();
	}
}
