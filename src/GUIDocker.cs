/*
 * Measures the camera's visible world rect and publishes its ratio to the 8.54 by 4.8 reference as
 * static coefficients. It then tells the camera to rescale its page length and stretches the
 * backgrounds. Each listed GUI item is moved toward its anchored edge and scaled, then gets
 * "Docked" so it can re-read its scale.
 */
using UnityEngine;
using System.Collections.Generic;


public class GUIDocker : MonoBehaviour 
{
	public GameObject camObj;
	Camera cam;
	
	public List<string> dockItems = new List<string>();
	public List<GameObject> BGs = new List<GameObject>();
	
	Transform tr;
	Rect guiRectRef = new Rect(-4.27f, -4.8f, 8.54f, 4.8f);
	Rect guiRect;
	
	static float _widthCoefOffset;
	public static float widthCoefOffset {
		get { return _widthCoefOffset; }
	}
	
	static float _heightCoefOffset;
	public static float heightCoefOffset {
		get { return _heightCoefOffset; }
	}
	
	void Start ()
	{
		if( camObj == null ){
			Debug.Log("Camera not set in object " + transform.parent.gameObject.name);
			return;
		}
		
		tr = transform;
		cam = camObj.camera;
		
		Vector3 cPos = tr.position;
		guiRect.center = new Vector2(cPos.x, cPos.y);
		guiRect.xMin = cam.ScreenToWorldPoint(Vector3.zero).x;
		guiRect.yMin = cam.ScreenToWorldPoint(Vector3.zero).y;
		
		guiRect.xMax = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0.0f, 0.0f)).x;
		guiRect.yMax = cam.ScreenToWorldPoint(new Vector3(0.0f, Screen.height, 0.0f)).y;
		
		// Example: a visible width of 9.6 gives a width coefficient of about 1.124.
		_widthCoefOffset = Mathf.Abs(guiRect.width / guiRectRef.width);
		_heightCoefOffset = Mathf.Abs(guiRect.height / guiRectRef.height);
		
		CameraMove camComp = Behv.GetBehv("CameraMove", camObj) as CameraMove;
		if( camComp != null )
		{
			float offset = camComp.isHor ? _widthCoefOffset : _heightCoefOffset;
			camObj.SendMessage("AdaptWidthHeightOffset", offset, SendMessageOptions.DontRequireReceiver);
		}
		
		foreach (GameObject bg in BGs) {
			if( bg == null ) continue;
			Transform bgTr = bg.transform;
			Vector3 s = bgTr.localScale;
			s.x *= _widthCoefOffset;
			s.y *= _heightCoefOffset;
			bgTr.localScale = s;
		}
		
		// The shift is half the size difference. With width 9.6 and coefficient 1.124, offsetX is
		// about -0.60, so an "LT" item moves 0.60 to the left.
		float offsetX = guiRect.width * ((1.0f - _widthCoefOffset) * 0.5f);
		float offsetY = guiRect.height * ((1.0f - _heightCoefOffset) * 0.5f);
		// Items scale by the product of both coefficients, so a screen that is both wider and
		// taller grows them on both counts.
		float scaleXY = _widthCoefOffset * _heightCoefOffset;
		
		foreach (string item in dockItems) {
			if( string.IsNullOrEmpty(item) ) continue;
			// item[0] : the name of gui obj
			char[] splitter = {'_'};
			// Entries read "Name_Type" and only the first two pieces are used. A name with an
			// underscore is cut at it, and an entry with no type is only scaled.
			string[] arr = item.Split(splitter);
			string objName = arr[0];
			string docType = arr.Length > 1 ? arr[1] : "";
			// gui obj
			Transform guiTr = transform.parent.FindChild(objName);
			if( guiTr == null ) {
				Debug.LogException(new System.Exception("The object " + objName + " has not found in gui docker in object " + transform.parent.gameObject.name));
				continue;
			}
			GameObject guiObj = guiTr.gameObject;
			Transform objTr = guiObj.transform;
			Vector3 p = objTr.position;
			switch (docType)
			{
			case "LT":
				p.x += offsetX;
				p.y -= offsetY;
				break;				
			case "MT":
				p.y -= offsetY;
				break;
			case "RT":
				p.x -= offsetX;
				p.y -= offsetY;
				break;
			case "LC":
				p.x += offsetX;
				break;
			case "RC":
				p.x -= offsetX;
				break;
			case "LD":
				p.x += offsetX;
				p.y += offsetY;
				break;
			case "MD":
				p.y += offsetY;
				break;
			case "RD":
				p.x -= offsetX;
				p.y += offsetY;
				break;			
			// Scales the item's distance from the docker's centre instead of shifting it.
			case "MC":
				float xx = p.x - tr.position.x;
				float yy = p.y - tr.position.y;
				p.x = tr.position.x + xx * _widthCoefOffset;
				p.y = tr.position.y + yy * _heightCoefOffset;
				break;
			default:
				break;
			}
			objTr.position = p;
			objTr.localScale *= scaleXY;
			guiObj.SendMessage("Docked", SendMessageOptions.DontRequireReceiver);
		}
	}
}
