/*
 * On Android, keeps this button 1000 units above its place while no ad is ready and checks each
 * frame to bring it back down; tapping it shows the ad and caches the next one.
 */
using UnityEngine;

public class MoreGameAd : MonoBehaviour
{
	private Transform tr;
	private bool needShow; 
	
	private void Start () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			tr = transform;
			needShow = AdBuddizBinding.IsReadyToShowAd(); 
			if(!needShow) 
				tr.Translate(0.0f, 1000.0f, 0.0f);			
		}
	}
	
	private void OnMouseUp()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// Clearing needShow together with the move up lets Update lower the button again once
			// an ad is ready.
			needShow = false; 
			tr.Translate(0.0f, 1000.0f, 0.0f);
			AdBuddizBinding.ShowAd();
			AdBuddizBinding.CacheAds();
		}
	}
	
	private void Update()
	{
		if(Application.platform == RuntimePlatform.Android && !needShow) 
		{
			needShow = AdBuddizBinding.IsReadyToShowAd(); 
			if(needShow) tr.Translate(0.0f, -1000.0f, 0.0f);
		}
	}
}
