/*
 * A text variant shows the stored fish count every frame, and a manage variant mirrors its enabled
 * state onto the sibling "BuyFish". A press sets CameraMove.needBuyFish and loads scene 1, whose
 * camera then jumps two pages in Start.
 */
using UnityEngine;

public class BuyFishTheme : MonoBehaviour 
{
	public bool isForText;
	public bool isForManage;
	TextMesh fishText;
	
	void OnEnable()
	{
		if(isForManage)
		{
         	GameObject BuyFish = transform.parent.FindChild("BuyFish").gameObject;
			BuyFish.SetActive(true);
		}
	}
	
	void OnDisable()
	{
		if(isForManage)
		{
         	GameObject BuyFish = transform.parent.FindChild("BuyFish").gameObject;
			BuyFish.SetActive(false);	
		}
	}
	
	void OnMouseDown_Anim()
	{
		CameraMove.needBuyFish = true;
		Application.LoadLevel(1);
	}
	
	void Start() 
	{
		if(isForText)
		{
			fishText = gameObject.GetComponent<TextMesh>();
		}
	}
	
	void Update()
	{
		if(isForText && fishText != null)
		{
			fishText.text = "Your Fishes: " + AttrMgr.instance.GetFishes().ToString();
		}
	}
}
