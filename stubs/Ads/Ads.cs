// Stand-in for the ad SDKs (AppLovin, AdBuddiz, Google Mobile Ads, RevMob): there is no ad network here,
// so each call logs what the network would have done and no ad is ever ready.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
	/// <summary>
	/// These only log; the AppLovin plugin initializes its SDK and loads and shows real
	/// interstitials.
	/// </summary>
	public static void InitializeSdk() { Debug.Log("AppLovin: SDK initialized"); }
	public static void PreloadInterstitial() { Debug.Log("AppLovin: interstitial preloaded"); }
	public static void ShowInterstitial() { Debug.Log("AppLovin: interstitial shown"); }
}

public static class AdBuddizBinding
{
	/// <summary>
	/// Always false here; the AdBuddiz SDK returns true once an ad is cached and ready.
	/// </summary>
	public static bool IsReadyToShowAd() { return false; }
	public static void ShowAd() { Debug.Log("AdBuddiz: ad shown"); }
	public static void CacheAds() { Debug.Log("AdBuddiz: ads cached"); }
}

public class AdBuddizExample
{
	public static AdBuddizExample instance = new AdBuddizExample();
	public bool lunchAd = true;
	public bool quiting;
}

public class GoogleMobileAdsDemoScript
{
	public static GoogleMobileAdsDemoScript instance = new GoogleMobileAdsDemoScript();
	public void RequestInterstitial() { Debug.Log("AdMob: interstitial requested"); }
	public void ShowInterstitial() { Debug.Log("AdMob: interstitial shown"); }
}

public interface IRevMobListener
{
	void SessionIsStarted();
	void SessionNotStarted(string revMobAdType);
	void AdDidReceive(string revMobAdType);
	void AdDidFail(string revMobAdType);
	void AdDisplayed(string revMobAdType);
	void UserClickedInTheAd(string revMobAdType);
	void UserClosedTheAd(string revMobAdType);
	void InstallDidReceive(string message);
	void InstallDidFail(string message);
	void EulaIsShown();
	void EulaAccepted();
	void EulaRejected();
}

public class RevMobAd
{
	readonly string kind;
	internal RevMobAd(string kind) { this.kind = kind; }
	public void Show() { Debug.Log("RevMob: " + kind + " shown"); }
	public void Release() { Debug.Log("RevMob: " + kind + " released"); }
}

public class RevMobFullscreen : RevMobAd { internal RevMobFullscreen() : base("fullscreen") { } }
public class RevMobBanner : RevMobAd { internal RevMobBanner() : base("banner") { } }
public class RevMobLink : RevMobAd { internal RevMobLink() : base("ad link") { } }
public class RevMobPopup : RevMobAd { internal RevMobPopup() : base("popup") { } }

public class RevMob
{
	/// <summary>
	/// The app IDs are not read and no session opens; the RevMob SDK starts a session with them.
	/// </summary>
	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		Debug.Log("RevMob: session started for " + gameObjectName);
		return new RevMob();
	}

	public RevMobFullscreen ShowFullscreen()
	{
		RevMobFullscreen ad = new RevMobFullscreen();
		ad.Show();
		return ad;
	}

	public RevMobBanner CreateBanner() { return new RevMobBanner(); }

	public RevMobPopup ShowPopup()
	{
		RevMobPopup ad = new RevMobPopup();
		ad.Show();
		return ad;
	}

	public RevMobLink OpenAdLink()
	{
		RevMobLink ad = new RevMobLink();
		ad.Show();
		return ad;
	}
}
