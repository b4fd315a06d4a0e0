/*
 * Rate dialog buttons: Now opens the store page through an Android Java bridge, Later loads scene
 * 2, and Never loads scene 2 and sets UserRateCounter to 1000000.
 */
using UnityEngine;

public class RatePageButton : MonoBehaviour 
{
	public enum RateTypes {Now, Later, Never}; 
	public RateTypes RateType; 
		
	public void OnClick()
	{
		if(RateType == RateTypes.Now)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass bridgeUtilsClass = new AndroidJavaClass("com.ZentaVo.BridgeUtils.BridgeUtilActivity"); 
				string targetAppSite = "https://play.google.com/store/apps/details?id=com.ZentaVo.KitiCat"; 		
				bridgeUtilsClass.CallStatic("openRateUrl", new object[]{targetAppSite});
			}
		}
		
		// Now stays on this scene; only Later and Never load scene 2.
		if(RateType == RateTypes.Later)
			Application.LoadLevel(2); 
		
		if(RateType == RateTypes.Never)
		{
			Application.LoadLevel(2); 
			AttrMgr.instance.SetInt("UserRateCounter", 1000000); 
		}
	}
}
