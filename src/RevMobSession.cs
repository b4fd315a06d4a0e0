/*
 * Starts a RevMob session once and shows the single ad type chosen in adType. Awake starts the
 * shared session, and Start creates a fullscreen, banner or popup ad. For the Link type, OnGUI
 * shows a button that opens an ad link on each click. OnDestroy releases whatever ads this
 * component created. The listener callbacks only write to the log.
 */
using System.Collections.Generic;
using UnityEngine;

public class RevMobSession : MonoBehaviour, IRevMobListener {

	/// <summary>
	/// These are static, so RevMob.Start runs once per process even if several of these components
	/// awake; later instances reuse the shared revmob.
	/// </summary>
	private static bool initialized = false;
	private static RevMob revmob = null;
	
	private readonly static Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string> {
		{ "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
		{ "IOS", "copy your iOS RevMob Media ID here" }
	};
	
	#region Samples
	// Samples:
	// You can see and example of how to integrate RevMob in Unity here
	private RevMobFullscreen ad_FS = null;
	private RevMobBanner ad_Ban = null;
	private RevMobLink ad_link = null;
	private RevMobPopup ad_pp = null;

	/// <summary>
	/// None creates no ad at all, and Link creates nothing in Start but shows a button in OnGUI
	/// instead.
	/// </summary>
	public enum AdTypes {None, FullScreen, Banner, Link, PopUp};

	public AdTypes adType = AdTypes.FullScreen;
	#endregion

	void Awake() {
		if (!initialized) {
			initialized = true;
			
			revmob = RevMob.Start(REVMOB_APP_IDS, gameObject.name);
		}
			
	}

	/// <summary>
	/// Runs after Awake, so revmob is already set unless RevMob.Start returned null; each ad handle
	/// stored here is released in OnDestroy.
	/// </summary>
	void Start() {
		// Load and show the fullscreen
		
		if(revmob != null){
			if (adType == AdTypes.FullScreen) {
				ad_FS = revmob.ShowFullscreen ();
			}
			
			if (adType == AdTypes.Banner) {
				ad_Ban = revmob.CreateBanner(); // The banner can be placed at the top or bottom of the screen
				ad_Ban.Show();
			}


			if (adType == AdTypes.PopUp) {
				ad_pp = revmob.ShowPopup ();
			}
		}

	}

	void OnGUI() {
		// Create the AdLink
		if (revmob != null && (adType == AdTypes.Link) && GUI.Button(new Rect(0, 0, 320, 50), "Download a Free Game")) {
			ad_link = revmob.OpenAdLink ();
		}
	}

	/// <summary>
	/// Releases only this component's ads; the shared static revmob session is left untouched.
	/// </summary>
	void OnDestroy() {
		if (ad_FS != null)
			ad_FS.Release ();

		if (ad_Ban != null)
			ad_Ban.Release ();

		if (ad_link != null)
			ad_link.Release ();

		if (ad_pp != null)
			ad_pp.Release ();
	}

	#region IRevMobListener implementation

	/// <summary>
	/// None of these callbacks changes state; they only log the RevMob event.
	/// </summary>
	public void SessionIsStarted() {
		Debug.Log("Session started.");
	}

	public void SessionNotStarted(string revMobAdType)
	{
		Debug.Log("Session not started.");
	}

	public void AdDidReceive(string revMobAdType) 
	{
		Debug.Log("Ad did receive.");
	}

	public void AdDidFail(string revMobAdType) 
	{
		Debug.Log("Ad did fail.");
	}

	public void AdDisplayed(string revMobAdType) 
	{
		Debug.Log("Ad displayed.");
	}

	public void UserClickedInTheAd(string revMobAdType)
	{
		Debug.Log("Ad clicked.");
	}

	public void UserClosedTheAd(string revMobAdType)
	{
		Debug.Log("Ad closed.");
	}
	
	public void InstallDidReceive(string message) {
		Debug.Log("Install received");
	}
	
	public void InstallDidFail(string message) {
		Debug.Log("Install not received");
	}
	
	public void EulaIsShown() {
		Debug.Log("Eula is displayed");
	}
	
	public void EulaAccepted() {
		Debug.Log("Eula was accepted");
	}
	
	public void EulaRejected() {
		Debug.Log("Eula was rejected");
	}
	#endregion
}
