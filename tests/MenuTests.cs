/*
 * Tests the menu scene and its shop and purchase pages, each starting from a Reset so the prefs
 * and store events begin empty. The camera's height shows which page is current. Shop tests set
 * the saved fish before loading and check both the dialog and the prefs file. Purchases go through
 * SoomlaStore: PayNextPurchase makes the next purchase succeed, and without it a purchase ends
 * cancelled.
 */
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A y of 0 means the main page, 4.8 the shop and 9.6 the purchase page.
	/// </summary>
	static float CameraY() { return Game.Find("Camera").transform.position.y; }

	[Fact]
	public void PlayOpensTheLevelSelect()
	{
		Game.Open(1);
		Game.Tap("MainPage/Play");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HelpAndAboutPagesOpenAndCloseByTapOrEsc()
	{
		Game.Open(1);
		Game.Tap("MainPage/Help");
		Assert.True(Game.Shown("MainPage/HelpPage/Acc"));
		Assert.False(Game.Shown("MainPage/HelpPage/Joy"));
		// The first tap leaves the help page shown; after 60 frames, a second tap closes it.
		Game.Tap("MainPage/HelpPage/Col", 1);
		Assert.True(Game.Shown("MainPage/HelpPage"));
		Host.Frames(60);
		Game.Tap("MainPage/HelpPage/Col", 1);
		Assert.False(Game.Shown("MainPage/HelpPage"));
		// Eighty frames let the reopened help settle before Escape closes it.
		Game.Tap("MainPage/Help", 80);
		Game.Key(KeyCode.Escape);
		Assert.False(Game.Shown("MainPage/HelpPage"));

		Game.Tap("MainPage/About");
		Assert.True(Game.Shown("MainPage/AboutPage"));
		Game.Tap("MainPage/AboutPage/Col", 1);
		Assert.False(Game.Shown("MainPage/AboutPage"));
		Game.Tap("MainPage/About");
		Game.Key(KeyCode.Escape);
		Assert.False(Game.Shown("MainPage/AboutPage"));
		// An Escape that closes a page must not also open the quit dialog.
		Assert.False(Game.Shown("MainPage/QuitMsg"));
	}

	[Fact]
	public void QuitDialogOpensByExitOrEscClosesByNoOrEscAndYesQuitsOnAndroid()
	{
		Game.Open(1);
		Assert.False(Game.Shown("MainPage/QuitMsg"));
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown("MainPage/QuitMsg"));
		Game.Key(KeyCode.Escape);
		Assert.False(Game.Shown("MainPage/QuitMsg"));
		Game.Tap("MainPage/Exit");
		Game.Tap("MainPage/QuitMsg/Buttons/No");
		Assert.False(Game.Shown("MainPage/QuitMsg"));
		Game.Tap("MainPage/Exit");
		Game.Tap("MainPage/QuitMsg/Buttons/Yes");
		// Outside Android, Yes does not quit.
		Assert.False(Host.quit);

		// The launch ad flag outlives Game.Open. On Android the menu shows exactly one ad at start
		// and then clears the flag.
		AdBuddizExample.instance.lunchAd = true;
		Game.Open(1, true);
		Assert.Single(Host.log, l => l == "AdBuddiz: ad shown");
		Assert.False(AdBuddizExample.instance.lunchAd);
		Game.Tap("MainPage/Exit");
		Game.Tap("MainPage/QuitMsg/Buttons/Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void AccelButtonSwitchesTheControlModeAndSavesIt()
	{
		Game.Open(1);
		// Game.Line returns the first Host.Show line that starts with the name, including its
		// texture in brackets.
		Assert.Equal("  Accel [Gui/accel_on]", Game.Line("Accel"));
		Game.Tap("MainPage/Accel");
		Assert.Equal("  Accel [Gui/accel_off]", Game.Line("Accel"));
		// The mode is written to the prefs file at once, and the help then shows the joystick
		// page.
		Assert.Contains("JoystickOn=1", File.ReadAllLines(Game.prefsPath));
		Game.Tap("MainPage/Help");
		Assert.True(Game.Shown("MainPage/HelpPage/Joy"));
	}

	[Fact]
	public void CameraGoesUpToShopAndPurchaseAndBackByButtonsOrEsc()
	{
		Game.Open(1);
		Game.Tap("MainPage/Shop", 60);
		Assert.Equal(4.8f, CameraY(), 3);
		Game.Tap("ShopPage/Purchase", 60);
		Assert.Equal(9.6f, CameraY(), 3);
		// Escape on the purchase page goes back one page, to the shop.
		Game.Key(KeyCode.Escape, 60);
		Assert.Equal(4.8f, CameraY(), 3);
		Game.Tap("ShopPage/Back", 60);
		Assert.Equal(0, CameraY(), 3);
		Assert.False(Game.Shown("MainPage/QuitMsg"));
	}

	[Fact]
	public void GuiDockerFitsANarrowScreen()
	{
		Game.Reset();
		// On a 1024x768 screen the docker scales items to 0.75 and moves Exit to x 2.4.
		Host.SetScreen(1024, 768);
		Game.Load(1);
		Transform exit = Game.Find("MainPage/Exit").transform;
		Assert.Equal(2.4f, exit.position.x, 2);
		Assert.Equal(0.75f, exit.localScale.x, 2);
		Game.Tap("MainPage/Shop", 60);
		Assert.Equal(4.8f, CameraY(), 3);

		// past an item whose object is missing or that names no place, the docker docks the rest
		GameObject page = new GameObject("Page");
		GameObject plain = new GameObject("Plain"), box = new GameObject("Box");
		plain.transform.parent = box.transform.parent = page.transform;
		box.transform.position = new Vector3(3.2f, -1.8f, 0);
		GUIDocker docker = new GameObject("Docker").AddComponent<GUIDocker>();
		docker.transform.parent = page.transform;
		docker.camObj = Game.Find("Camera");
		docker.dockItems.AddRange(new[] { "Ghost_LT", "Plain", "Box_RD" });
		// One frame lets the new docker run. The missing Ghost logs one error, Plain is only
		// scaled and stays at the origin, and Box moves from x 3.2 to 2.4.
		Host.Frames(1);
		Assert.Single(Host.errors, e => e.Contains("The object Ghost has not found"));
		Assert.Equal(0.75f, plain.transform.localScale.x, 2);
		Assert.Equal(Vector3.zero, plain.transform.position);
		Assert.Equal(2.4f, box.transform.position.x, 2);
	}

	static void OpenShop(int fishes)
	{
		Game.Reset();
		PlayerPrefs.SetInt("Fishes", fishes);
		Game.Load(1);
		// Sixty frames bring the camera up to the shop.
		Game.Tap("MainPage/Shop", 60);
	}

	[Fact]
	public void ShopUpgradeSpendsFishGrowsTheBarAndSavesIt()
	{
		OpenShop(100);
		Game.Tap("ShopPage/Speed");
		Assert.StartsWith("Upgrade the Speed item", Game.Text("ShopPage/ShopApply/Info/InfoText"));
		// The Speed upgrade costs 20 at level 0 and 35 at level 1.
		Assert.Equal("Cost: 20 Fishes", Game.Text("ShopPage/ShopApply/Info/CostText"));
		// With enough fish, the Yes/No pair is shown and Cancel is hidden.
		Assert.False(Game.Shown("ShopPage/ShopApply/Cancel"));
		Assert.False(Game.Shown("ShopPage/TapMsg"));
		Game.Tap("ShopPage/ShopApply/YesNo/Yes");
		Assert.False(Game.Shown("ShopPage/ShopApply"));
		Assert.Equal(80, AttrMgr.instance.GetFishes());
		Assert.True(Game.Shown("ShopPage/Speed/E1"));
		// Buying saves Speed=1 at once and shows bar segment E1.
		Assert.Contains("Speed=1", File.ReadAllLines(Game.prefsPath));
		Assert.Equal("80", Game.Text("ShopPage/FishCount"));

		Game.Tap("ShopPage/Speed");
		Assert.Equal("Cost: 35 Fishes", Game.Text("ShopPage/ShopApply/Info/CostText"));
		Game.Tap("ShopPage/ShopApply/YesNo/No");
		Assert.False(Game.Shown("ShopPage/ShopApply"));
		Assert.Equal(80, AttrMgr.instance.GetFishes());
		Assert.False(Game.Shown("ShopPage/Speed/E2"));

		Game.Tap("ShopPage/BrakesCount");
		Assert.EndsWith("You will have 35 brakes.", Game.Text("ShopPage/ShopApply/Info/InfoText"));
		// Escape closes the dialog and keeps the camera on the shop.
		Game.Key(KeyCode.Escape, 60);
		Assert.False(Game.Shown("ShopPage/ShopApply"));
		Assert.Equal(4.8f, CameraY(), 3);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShopWithTooFewFishOnlyCancelsAndAFullBarDoesNotOpen()
	{
		OpenShop(10);
		Game.Tap("ShopPage/Checkpoint");
		// The Checkpoint upgrade costs 25, above the 10 fish held, so only Cancel is offered.
		Assert.Equal("Cost: 25 Fishes", Game.Text("ShopPage/ShopApply/Info/CostText"));
		Assert.False(Game.Shown("ShopPage/ShopApply/YesNo"));
		Game.Tap("ShopPage/ShopApply/Cancel/Col", 1);
		Assert.False(Game.Shown("ShopPage/ShopApply"));
		Assert.Equal(10, AttrMgr.instance.GetFishes());

		PlayerPrefs.SetInt("Weight", 5);
		// Loading without a Reset keeps the prefs. With Weight at 5 the bar is full, and tapping
		// it opens no dialog.
		Game.Load(1);
		Game.Tap("MainPage/Shop", 60);
		Assert.True(Game.Shown("ShopPage/Weight/E5"));
		Game.Tap("ShopPage/Weight");
		Assert.False(Game.Shown("ShopPage/ShopApply"));
	}

	static void OpenPurchase()
	{
		Game.Open(1);
		Game.Tap("MainPage/Shop", 60);
		Game.Tap("ShopPage/Purchase", 60);
	}

	[Fact]
	public void UnpaidFishPackShowsStartedThenCancelled()
	{
		OpenPurchase();
		Game.Tap("PurchasePage/Pail800");
		// An unpaid purchase logs that it started, then draws a cancelled label, adds no fish and
		// shows no message. After 400 frames no Label is drawn any more.
		Assert.True(Game.Logged("SOOMLA/UNITY onMarketPurchaseStarted"));
		Assert.Contains(Host.gui, g => g.EndsWith("\"800 fishes cancelled.\""));
		Assert.Equal(0, AttrMgr.instance.GetFishes());
		Assert.False(Game.Shown("PurchasePage/PurchaseMsg"));
		Host.Frames(400);
		Assert.DoesNotContain(Host.gui, g => g.StartsWith("Label"));
	}

	[Fact]
	public void PaidFishPackAddsFishAndShowsPurchaseMsgClosedByTapOrEsc()
	{
		OpenPurchase();
		// A paid pack adds 200 fish and saves Fishes=200 right away.
		SoomlaStore.PayNextPurchase();
		Game.Tap("PurchasePage/Pail200");
		Assert.Equal(200, AttrMgr.instance.GetFishes());
		Assert.Contains("Fishes=200", File.ReadAllLines(Game.prefsPath));
		Assert.Contains(Host.gui, g => g.Contains("You got 200 fishes... thanks for buying."));
		Assert.True(Game.Shown("PurchasePage/PurchaseMsg"));
		Game.Tap("PurchasePage/PurchaseMsg/Col", 1);
		Assert.False(Game.Shown("PurchasePage/PurchaseMsg"));

		SoomlaStore.PayNextPurchase();
		Game.Tap("PurchasePage/Pail5000");
		// The 5000 pack adds to the 200 already held.
		Assert.Equal(5200, AttrMgr.instance.GetFishes());
		// Escape closes the message and keeps the camera on the purchase page.
		Game.Key(KeyCode.Escape, 60);
		Assert.False(Game.Shown("PurchasePage/PurchaseMsg"));
		Assert.Equal(9.6f, CameraY(), 3);
	}

	[Fact]
	public void MusicPlaysAfterItsDelayAndStaysOneAcrossScenes()
	{
		Game.Open(1);
		Host.Frames(10);
		AudioSource music = Game.Find("Music").audio;
		Assert.True(music.isPlaying);
		Game.Tap("MainPage/Play", 22);
		// The same Music object carries over into SelectLevel, and only one exists.
		Assert.Same(music, Game.Find("Music").audio);
		Assert.Single(Host.Show(), l => l == "Music");
	}

	[Fact]
	public void AdsAndDecorationsRunOnTheMenu()
	{
		Game.Open(1, true);
		Assert.True(Game.Logged("RevMob: fullscreen shown"));
		Assert.Equal(1001.8f, Game.Find("MainPage/MoreGames").transform.position.y, 1);
		// The decoration's x changes within 30 frames.
		float x = Game.Find("MainPage/FishDecor").transform.position.x;
		Host.Frames(30);
		Assert.NotEqual(x, Game.Find("MainPage/FishDecor").transform.position.x);
	}
}
