/*
 * Tests the level select scene and the rate page. Open saves UnlockedLevelIndex before loading
 * scene 2. The camera's x shows the current theme, one page apart. Each Themes/ThemeN/LevelM
 * object holds Lock and Unlock children for its state.
 */
using UnityEngine;
using Xunit;

public class SelectLevelTests
{
	static float CameraX() { return Game.Find("Camera").transform.position.x; }
	/// <summary>
	/// This reads the renderer flag, because Prev and Next stay active while hidden, and Game.Shown
	/// would still report them.
	/// </summary>
	static bool Visible(string path) { return Game.Find(path).renderer.enabled; }

	static void Open(int unlockedLevelIndex)
	{
		Game.Reset();
		PlayerPrefs.SetInt("UnlockedLevelIndex", unlockedLevelIndex);
		Game.Load(2);
	}

	[Fact]
	public void NextAndPrevMoveOneThemeAndTheThemeIsRestored()
	{
		Open(20);
		// A page is 4.8 times the aspect ratio wide; at 1280x720 that is 8.533.
		float page = 4.8f * Screen.width / Screen.height;
		Assert.False(Visible("Camera/Prev"));
		// Four taps reach the last theme, where Next is hidden and a further tap does nothing.
		for (int i = 0; i < 4; i++) Game.Tap("Camera/Next", 80);
		Assert.Equal(4 * page, CameraX(), 2);
		Assert.False(Visible("Camera/Next"));
		Game.Tap("Camera/Next", 80);
		Assert.Equal(4 * page, CameraX(), 2);
		Game.Tap("Camera/Prev", 80);
		// Escape acts like Prev while a later theme is shown.
		Game.Key(KeyCode.Escape, 80);
		Assert.Equal(2 * page, CameraX(), 2);
		Assert.True(Visible("Camera/Prev"));

		// After a level loads, going back to scene 2 restores that theme's camera x.
		Game.Tap("Themes/Theme3/Level8");
		Assert.Equal("lvl_3_2", Application.loadedLevelName);
		Application.LoadLevel(2);
		Host.Frames(3);
		Assert.Equal(2 * page, CameraX(), 2);
		Game.Key(KeyCode.Escape, 80);
		// Two Escapes go back to the first theme, and one more leaves for the menu.
		Game.Key(KeyCode.Escape, 80);
		Assert.Equal(0, CameraX(), 2);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Game.Key(KeyCode.Escape, 2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Host.errors);

		// a scene left while a button's press animation plays leaves the other buttons working
		Open(20);
		// Host.Tap steps no frames, so the scene is left while the press animation plays.
		Host.Tap("Camera/Next");
		Game.Key(KeyCode.Escape, 2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Game.Tap("MainPage/Play");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AFreshInstallUnlocksTheFirstLevelOnly()
	{
		// An index of 4 unlocks only Level1, the same as a fresh Reset with no saved index.
		Open(4);
		Assert.True(Game.Shown("Themes/Theme1/Level1/Unlock"));
		Assert.False(Game.Shown("Themes/Theme1/Level1/Lock"));
		Assert.True(Game.Shown("Themes/Theme1/Level2/Lock"));
		Game.Reset();
		Game.Load(2);
		Assert.True(Game.Shown("Themes/Theme1/Level1/Unlock"));
		Assert.True(Game.Shown("Themes/Theme1/Level2/Lock"));
	}

	[Fact]
	public void UnlockedLevelsFollowTheIndexAndTheLastCompletedIsMarked()
	{
		Game.Reset();
		// An index of 6 unlocks up to Level3. A LastLevelCompleted of 1 marks Level2, tinted
		// red-brown while the others stay white.
		PlayerPrefs.SetInt("UnlockedLevelIndex", 6);
		PlayerPrefs.SetInt("LastLevelCompleted", 1);
		Game.Load(2);
		Assert.True(Game.Shown("Themes/Theme1/Level3/Unlock"));
		Assert.True(Game.Shown("Themes/Theme2/Level4/Lock"));
		Assert.Equal(new Color(0.67f, 0.1f, 0.035f, 1.0f), Game.Find("Themes/Theme1/Level2/Unlock").renderer.material.color);
		Assert.Equal(Color.white, Game.Find("Themes/Theme1/Level1/Unlock").renderer.material.color);
	}

	[Fact]
	public void AnUnlockedLevelStopsTheMusicAndLoadsALockedOneDoesNothing()
	{
		Game.Open(1);
		Game.Tap("MainPage/Play", 22);
		Assert.NotNull(MusicManager.instance);
		// Tapping the locked Level2 keeps the scene.
		Game.Tap("Themes/Theme1/Level2");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Transform loading = Game.Find("Loading").transform;
		Game.Tap("Themes/Theme1/Level1");
		Assert.Equal("lvl_1_1", Application.loadedLevelName);
		// The Loading object moves to z -8.5, and the music and its manager are gone.
		Assert.Equal(new Vector3(0, 0, -8.5f), loading.position);
		Assert.Null(MusicManager.instance);
		Assert.False(Game.Shown("Music"));
	}

	[Fact]
	public void ALongPressShowsTheLevelStatsHiddenByTapOrEsc()
	{
		Open(4);
		// A 60-frame hold opens the stats instead of loading. With no saved stats, the fall line
		// asks for a finished level and the time is empty.
		Host.Press("Themes/Theme1/Level1");
		Host.Frames(60);
		Host.Release();
		Host.Frames(20);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal("You Must Compelete the Level to Rate", Game.Text("Camera/RecordStat/StatFall"));
		Assert.Equal("", Game.Text("Camera/RecordStat/StatTime"));
		Game.Tap("Camera/RecordStat/RecordCol", 1);
		Assert.False(Game.Shown("Camera/RecordStat"));

		// Stat keys end with the level index, 0 for Level1, and 125 seconds shows as 02 : 05.
		PlayerPrefs.SetInt("StatTime0", 125);
		PlayerPrefs.SetInt("StatFall0", 2);
		PlayerPrefs.SetInt("StatFish0", 14);
		Host.Press("Themes/Theme1/Level1");
		Host.Frames(60);
		Assert.Equal("Time Passed :   02 : 05", Game.Text("Camera/RecordStat/StatTime"));
		Assert.Equal("Fall Downs :   2", Game.Text("Camera/RecordStat/StatFall"));
		Assert.Equal("Missed Fishes :   14", Game.Text("Camera/RecordStat/StatFish"));
		Host.Release();
		Game.Key(KeyCode.Escape, 20);
		Assert.False(Game.Shown("Camera/RecordStat"));
		Assert.Equal("SelectLevel", Application.loadedLevelName);

		// A 20-frame hold is too short to open the stats.
		Host.Press("Themes/Theme1/Level1");
		Host.Frames(20);
		Host.Release();
		Assert.False(Game.Shown("Camera/RecordStat"));
	}

	[Fact]
	public void BuyFishFromThemesShowsTheFishAndOpensThePurchasePage()
	{
		Game.Reset();
		PlayerPrefs.SetInt("Fishes", 7);
		Game.Load(2);
		Assert.Equal("Your Fishes: 7", Game.Text("Camera/FishPanel/FishText"));
		// BuyFish goes to the menu with the camera at the purchase page height.
		Game.Tap("Camera/FishPanel/BuyFish", 22);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(9.6f, Game.Find("Camera").transform.position.y, 3);
	}
}

public class RatePageTests
{
	[Fact]
	public void RateNowOpensTheStoreOnAndroidLaterAndNeverGoBack()
	{
		// On Android, Now calls the native rate method and stays on the page. Later goes back with
		// no counter saved, and Never goes back and saves 1000000.
		Game.Open(3, true);
		Game.Tap("Now", 1);
		Assert.True(Game.Logged("AndroidJavaClass com.ZentaVo.BridgeUtils.BridgeUtilActivity.openRateUrl(https://play.google.com/store/apps/details?id=com.ZentaVo.KitiCat)"));
		Assert.Equal("RatePage", Application.loadedLevelName);
		Game.Tap("Later", 1);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("UserRateCounter"));
		Application.LoadLevel(3);
		Host.Frames(2);
		Game.Tap("Never", 1);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(1000000, PlayerPrefs.GetInt("UserRateCounter"));
	}
}
