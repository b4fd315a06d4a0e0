/*
 * Plays scene 4 through the Game helpers, stepping Host one frame at a time and reading state from
 * the Marble and GameScore singletons. Open prepares the prefs so the level starts without help or
 * standby. Fall drives the marble into the pit and waits until control returns. Stop settles the
 * marble before a checkpoint. Each test starts with Game.Reset, and tests never run in parallel,
 * so the statics from one run cannot leak into the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// These properties read the singleton on every access, so they always follow the latest scene
	/// load rather than an old instance.
	/// </summary>
	static Marble marble { get { return Marble.instance; } }
	static GameScore score { get { return GameScore.instance; } }
	/// <summary>
	/// Dropping y lets speed checks ignore vertical motion.
	/// </summary>
	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	// a level with its help already seen three times, played once the standby ends
	static void Open(bool android = false, bool joystick = false)
	{
		Game.Reset(android);
		// A value of 3 is past the three showings that the help test counts, so the help page
		// never holds the standby here.
		PlayerPrefs.SetInt("HelpPageShowed", 3);
		// A value of 0 keeps tilt control on Android; 1 switches to the touch pad.
		PlayerPrefs.SetInt("JoystickOn", joystick ? 1 : 0);
		Game.Load(4);
		// These two frames let the start-up standby end; the assert stops the test early if it has
		// not.
		Host.Frames(2);
		Assert.False(score.isStandby);
	}

	// rolls into the pit and waits for the respawn's standby to end
	static void Fall()
	{
		// Placing the marble at z 10 puts it over the pit; y 0.25 is its resting height on the
		// floor.
		marble.tr.position = new Vector3(0, 0.25f, 10);
		// Both waits are capped at 600 frames, so a fall that is never reported, or a standby that
		// never ends, fails the assert instead of hanging the run.
		for (int i = 0; i < 600 && !score.fallen; i++) Host.Frames(1);
		Assert.True(score.fallen);
		// This waits out the fall and the respawn standby after it, so the caller resumes with
		// control back.
		for (int i = 0; i < 600 && (score.fallen || score.isStandby); i++) Host.Frames(1);
		Assert.False(score.fallen);
	}

	static void Stop()
	{
		// Checkpoints are placed only when the marble is slow, so callers stop the marble before
		// placing one.
		marble.rBody.velocity = Vector3.zero;
		Host.Frames(5);
	}

	[Fact]
	public void KeyboardRollsTheMarbleUpToItsSpeed()
	{
		Open();
		Host.Down(KeyCode.UpArrow);
		Host.Frames(100);
		Host.Up(KeyCode.UpArrow);
		Assert.InRange(marble.tr.position.z, 2, 8);
		// The upper bound is AttrMgr's curSpeed plus 0.2 of slack, so keyboard input must not push
		// the marble past its upgraded speed.
		Assert.InRange(Flat(marble.rBody.velocity).magnitude, 4, AttrMgr.instance.curSpeed + 0.2f);
		Assert.Equal(0.25f, marble.tr.position.y, 1);
		// While the marble is moving, the checkpoint HUD shows the not-allowed texture.
		Assert.Equal("Gui/chp_notAllow", Game.Find("GameScore/HUD/hudCheckpoint").renderer.material.mainTexture.name);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BrakesSlowTheMarbleCountDownAndRunOut()
	{
		Open();
		Host.Axis("Vertical", 1);
		Host.Frames(60);
		Host.Axis("Vertical", 0);
		// Speed is read after the axis is released, so braking is measured against coasting.
		float speed = marble.rBody.velocity.magnitude;
		Host.Down(KeyCode.LeftShift);
		Host.Frames(20);
		Assert.Equal("Gui/brake_push", Game.Find("GameScore/HUD/hudBrake").renderer.material.mainTexture.name);
		Host.Up(KeyCode.LeftShift);
		Host.Frames(1);
		// Holding the brake for 20 frames must cut speed below 60% of that coasting speed.
		Assert.True(marble.rBody.velocity.magnitude < speed * 0.6f);
		// The counter starts at 20 and one held press uses one brake.
		Assert.Equal("19", Game.Text("GameScore/HUD/hudBrakeText"));

		// With one brake left, the next press empties the counter and turns its text red. The two
		// presses after that leave the count at -1 while the text shows 0.
		score.brakes = 1;
		Game.Key(KeyCode.LeftShift);
		Assert.Equal(Color.red, Game.Find("GameScore/HUD/hudBrakeText").renderer.material.color);
		Game.Key(KeyCode.LeftShift);
		Game.Key(KeyCode.LeftShift);
		Assert.Equal(-1, score.brakes);
		Assert.Equal("0", Game.Text("GameScore/HUD/hudBrakeText"));
		// With no brakes left, holding Shift while steering must neither set the brake state nor
		// stop the marble.
		Host.Axis("Horizontal", 1);
		Host.Frames(30);
		Host.Down(KeyCode.LeftShift);
		Host.Frames(10);
		Assert.False(marble.IsBrakePushed());
		Assert.True(marble.rBody.velocity.magnitude > 2);
	}

	[Fact]
	public void OnAndroidTiltMovesAndTouchesBrakeOrPlaceACheckpoint()
	{
		Open(true);
		// A flat device reads (0, 0, -1); the 0.3 on x tilts it to the right.
		Host.Tilt(new Vector3(0.3f, 0, -1));
		Host.Frames(60);
		Assert.True(marble.tr.position.x > 0.5f);
		Host.Tilt(new Vector3(0, 0, -1));
		// A touch at x 1000 brakes, while a touch at x 200 places a checkpoint.
		Host.Touch(1000, 300);
		Host.Frames(5);
		Host.Untouch();
		Assert.Equal(19, score.brakes);
		Stop();
		Host.Touch(200, 300);
		Host.Frames(3);
		Host.Untouch();
		// Checkpoints start at 3, so 2 means exactly one was placed.
		Assert.Equal(2, score.checkpoints);
		Assert.True(Game.Shown("Checkpoint"));
	}

	[Fact]
	public void OnAndroidTheJoystickPadMovesBrakesAndIsDrawn()
	{
		Open(true, true);
		// Host.gui holds each GUI call as a string, so this checks that the pad's range texture
		// was drawn.
		Assert.Contains(Host.gui, g => g.StartsWith("DrawTexture") && g.Contains("JoystickMode/JoyStickRange"));
		// GUI rectangles count y from the top, while Touch takes y from the bottom, so each touch
		// y is written as 720 minus the GUI value.
		Host.Touch(262 + 100, 720 - 503);
		Host.Frames(30);
		Host.Untouch();
		Assert.True(marble.tr.position.x > 0.5f);
		Rect brake = new Rect(1280 - 314.88f, 720 - 299.52f, 210, 210);
		Host.Touch(brake.center.x, 720 - brake.center.y);
		Host.Frames(5);
		Assert.Equal(19, score.brakes);
		// While the brake button is held, it is drawn at 0.8 alpha.
		Assert.Contains(Host.gui, g => g.Contains("JoystickMode/JoyBrake RGBA(1.00, 1.00, 1.00, 0.80)"));
		Host.Untouch();
		Stop();
		Host.Frames(20);
		// joyChpRect is read from the marble, so the touch lands on the checkpoint button wherever
		// it was laid out.
		Host.Touch(marble.joyChpRect.center.x, 720 - marble.joyChpRect.center.y);
		Host.Frames(3);
		Host.Untouch();
		Assert.Equal(2, score.checkpoints);
	}

	[Fact]
	public void CheckpointsArePlacedOnAGridWhenSlowWithACooldown()
	{
		Open();
		// Each Key call steps one frame. Within the first 60 frames two presses leave the count at
		// 3, so placing waits out a start cooldown.
		Game.Key(KeyCode.Space);
		Game.Key(KeyCode.Space);
		Assert.Equal(3, score.checkpoints);
		Host.Frames(60);
		// Once the cooldown passes, the HUD shows the allowed texture.
		Assert.Equal("Gui/chp", Game.Find("GameScore/HUD/hudCheckpoint").renderer.material.mainTexture.name);
		// The second pair of presses places one checkpoint. The pair right after it places none,
		// because of the cooldown.
		Game.Key(KeyCode.Space);
		Game.Key(KeyCode.Space);
		Assert.Equal(2, score.checkpoints);
		Transform chp = Game.Find("Checkpoint").transform;
		// The checkpoint lies at y 0.03, and the spawn point sits 0.4 above it.
		Assert.Equal(0.03f, chp.position.y, 2);
		Assert.Equal(chp.position + new Vector3(0, 0.4f, 0), Game.Find("Spawn").transform.position);
		Game.Key(KeyCode.Space);
		Game.Key(KeyCode.Space);
		Assert.Equal(2, score.checkpoints);

		// Presses made while rolling right at speed place nothing.
		Host.Down(KeyCode.RightArrow);
		Host.Frames(30);
		Host.Up(KeyCode.RightArrow);
		Game.Key(KeyCode.Space);
		Game.Key(KeyCode.Space);
		Assert.Equal(2, score.checkpoints);
		Host.Frames(30);
		// A speed of 0.5 along x is slow enough to place. The checkpoint snaps to x 2, and the
		// spawn faces the direction of travel.
		marble.rBody.velocity = new Vector3(0.5f, 0, 0);
		Game.Key(KeyCode.Space);
		Game.Key(KeyCode.Space);
		Assert.Equal(1, score.checkpoints);
		// Only one Checkpoint object remains after a second placement.
		Assert.Single(Host.Show(), l => l == "Checkpoint");
		Assert.Equal(2, Game.Find("Checkpoint").transform.position.x);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), Game.Find("Spawn").transform.forward) < 0.001f);
		// At zero checkpoints the counter text turns red.
		score.checkpoints = 0;
		Host.Frames(1);
		Assert.Equal(Color.red, Game.Find("GameScore/HUD/hudCheckpointText").renderer.material.color);

		// one press of Space places it, on a frame with a physics step or without
		for (int wait = 60; wait < 66; wait++)
		{
			Open();
			Host.Frames(wait);
			// Waits from 60 to 65 shift the press across frames, and every one must place exactly
			// one checkpoint from the starting 3.
			Game.Key(KeyCode.Space, 2);
			Assert.Equal(2, score.checkpoints);
		}
	}

	[Fact]
	public void AFallRespawnsAtTheCheckpointWithItsCountsLessThreeFish()
	{
		Open();
		// Passing false sets 5 fish without the flying label. The checkpoint placed after this
		// records 5 fish and 20 brakes.
		score.SetFishScore(5, false);
		Host.Frames(60);
		Game.Key(KeyCode.Space);
		Game.Key(KeyCode.Space);
		Vector3 spawn = Game.Find("Spawn").transform.position;
		score.SetFishScore(2, true);
		Game.Key(KeyCode.LeftShift);
		Assert.Equal(19, score.brakes);

		// Eighty frames cover the roll into the pit and start the fade. Ninety more reach the
		// respawn standby, with the marble at rest on the spawn point.
		marble.tr.position = new Vector3(0, 0.25f, 10);
		Host.Frames(80);
		Assert.True(score.fallen);
		Assert.True(score.IsFading());
		Assert.True(Game.Find("GameScore/Fade").renderer.material.color.a > 0);
		Host.Frames(90);
		Assert.True(score.isStandby);
		Assert.Equal(Vector3.zero, marble.rBody.velocity);
		Assert.Equal(spawn, marble.tr.position);
		// The respawn restores the checkpoint's 20 brakes and its 5 fish less 3, leaving 2. One
		// back_fish sound plays per fish taken.
		Assert.Equal(2, score.fishes);
		Assert.Equal(20, score.brakes);
		Assert.Equal("2", Game.Text("GameScore/HUD/hudFishText"));
		Assert.Equal(3, Host.sounds.Count(s => s == "Sounds/back_fish"));
		Assert.Equal(1, AttrMgr.instance.fallDowns);
		Host.Frames(100);
		Assert.False(score.isStandby);
		Assert.False(score.fallen);

		// A second fall leaves the fish at 2 and plays no further back_fish sound, while fallDowns
		// still rises.
		Fall();
		Assert.Equal(2, score.fishes);
		Assert.Equal(2, AttrMgr.instance.fallDowns);
		Assert.Equal(3, Host.sounds.Count(s => s == "Sounds/back_fish"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ARespawnResetsTheObstaclesSinceTheCheckpoint()
	{
		Open();
		// A marble hit of 200 damage removes the Notron within 70 frames.
		Game.Find("Notron").SendMessage("OnDamage", new DamageInfo(200, Vector3.zero, "Marble"));
		Host.Frames(70);
		Assert.False(Game.Shown("Notron"));
		// Rolling forward from z 3.5 passes the roll trigger, which hides its sign and starts the
		// single barrel rolling.
		marble.tr.position = new Vector3(0, 0.25f, 3.5f);
		marble.rBody.velocity = new Vector3(0, 0, 2);
		Host.Frames(30);
		Assert.False(Game.Shown("RollTrigger/Sign"));
		Assert.True(Barrel.instances.Single().rolling);
		// Resting at z -2 sets the scroll platform travelling.
		marble.tr.position = new Vector3(0, 0.25f, -2);
		marble.rBody.velocity = Vector3.zero;
		Host.Frames(60);
		Assert.True(ScrollPlatform.instances.Single().isTravel);

		Fall();
		// After the respawn the obstacles are back: the Notron and the sign are shown, and
		// Barrel.instances holds two entries, none of them rolling. The platform is stopped at z
		// -2.
		Assert.True(Game.Shown("Notron"));
		Assert.True(Game.Shown("RollTrigger/Sign"));
		Assert.Equal(2, Barrel.instances.Count);
		Assert.DoesNotContain(Barrel.instances, b => b.rolling);
		Assert.False(ScrollPlatform.instances.Single().isTravel);
		Assert.Equal(-2, Game.Find("ScrollPlatform").transform.position.z, 3);
	}

	[Fact]
	public void OnAndroidAnInterstitialShowsEveryFiveToSevenRespawnsInTurn()
	{
		Open(true);
		// On Android the log shows an interstitial preloaded before any fall.
		Assert.True(Game.Logged("AppLovin: interstitial preloaded"));
		int falls = 0;
		// Game.Reset zeroes the ad counter and the network turn, so the first interstitial must
		// come within 5 to 7 falls. The other network is requested then and must show within seven
		// more falls.
		while (!Game.Logged("interstitial shown"))
		{
			Fall();
			falls++;
		}
		Assert.InRange(falls, 5, 7);
		Assert.True(Game.Logged("AppLovin: interstitial shown"));
		Assert.True(Game.Logged("AdMob: interstitial requested"));
		for (int i = 0; i < 7 && !Game.Logged("AdMob: interstitial shown"); i++) Fall();
		Assert.True(Game.Logged("AdMob: interstitial shown"));
	}

	[Fact]
	public void FishScoreFliesToTheHudAndCounts()
	{
		Open();
		// Passing true sends the label flying. The HUD count stays at 0 until the flight ends at
		// hudFish 45 frames later.
		score.SetFishScore(3, true);
		GameObject fish = Game.Find("GameScore/HUD/FishScore");
		Assert.Equal("Gui/FishLabel2", fish.renderer.material.mainTexture.name);
		Assert.Equal("0", Game.Text("GameScore/HUD/hudFishText"));
		Host.Frames(45);
		Assert.False(Game.Shown("GameScore/HUD/FishScore"));
		Assert.True(Vector3.Distance(Game.Find("hudFish").transform.position, fish.transform.position) < 0.01f);
		Assert.Equal("3", Game.Text("GameScore/HUD/hudFishText"));
		Assert.Contains("Sounds/fish_noise", Host.sounds);
	}

	[Fact]
	public void PauseStopsTimeAndResumesOrLeavesForTheMenu()
	{
		Open();
		// The pause screen's total adds the saved 40 fish to the 2 gathered in the level.
		PlayerPrefs.SetInt("Fishes", 40);
		score.SetFishScore(2, false);
		Game.Tap("GameScore/HUD/PauseButton", 2);
		Assert.Equal(GameScore.States.Pause, score.state);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Total Fishes: 42", Game.Text("GameScore/PauseScreen/TotalFishes"));
		Vector3 fish = Game.Find("GameScore/HUD/FishScore").transform.position;
		// With timeScale at 0, the flying fish label must not move.
		Host.Frames(60);
		Assert.Equal(fish, Game.Find("GameScore/HUD/FishScore").transform.position);
		// Escape toggles the pause: the first press resumes, the next one pauses again.
		Game.Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.Shown("GameScore/PauseScreen"));
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown("GameScore/PauseScreen"));
		Game.Tap("GameScore/PauseScreen/ResumeButton", 2);
		Assert.Equal(GameScore.States.HUD, score.state);
		// Resume must also give touch back.
		Assert.True(score.allowTouch);
		Game.Key(KeyCode.Escape);
		Game.Tap("GameScore/PauseScreen/MenuButton", 2);
		Assert.Equal("Menu", Application.loadedLevelName);
		// Leaving for the menu from the pause restores timeScale to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void InGameHelpShowsTheFirstThreeTimesAndHoldsTheStandby()
	{
		for (int shown = 0; shown < 3; shown++)
		{
			// Reset and Load are separate calls here, so the help counter can be set before the
			// scene reads it.
			Game.Reset();
			PlayerPrefs.SetInt("HelpPageShowed", shown);
			Game.Load(4);
			Host.Frames(30);
			Assert.Equal(new Vector3(0, 0, 2), Game.Find("GameScore/Help").transform.localPosition);
			Assert.True(score.isStandby);
			// Escape while the help is up opens no pause screen.
			Game.Key(KeyCode.Escape);
			Assert.Equal(GameScore.States.HUD, score.state);
			// The first tap keeps the standby. The second tap, or Escape, closes the help to y 10
			// and raises its counter.
			Game.Tap("GameScore/Help/Col", 40);
			Assert.True(score.isStandby);
			if (shown == 0) Game.Key(KeyCode.Escape, 40);
			else Game.Tap("GameScore/Help/Col", 40);
			Assert.Equal(10, Game.Find("GameScore/Help").transform.localPosition.y);
			Assert.False(score.isStandby);
			Assert.Equal(shown + 1, PlayerPrefs.GetInt("HelpPageShowed"));
		}
		// Loading again without a Reset keeps the counter at 3, so this time no help appears.
		Game.Load(4);
		Host.Frames(2);
		Assert.False(score.isStandby);
		Game.Reset();
		// A save with UnlockedLevelIndex 6 skips the help even with its counter at 0, and leaves
		// the counter untouched.
		PlayerPrefs.SetInt("UnlockedLevelIndex", 6);
		PlayerPrefs.SetInt("JoystickOn", 1);
		Game.Load(4);
		Host.Frames(2);
		Assert.False(score.isStandby);
		Assert.Equal(0, PlayerPrefs.GetInt("HelpPageShowed"));
		Assert.Contains(Host.gui, g => g.Contains("JoystickMode/JoyStickRange"));
	}

	[Fact]
	public void CameraShakesAndAFallCancelsIt()
	{
		Open();
		Transform cam = Game.Find("GameCamera").transform;
		Vector3 home = cam.position;
		// The camera stays home for 3 frames and then moves within 0.3 in x and 0.2 in y.
		CameraShakeMaker.MakeCameraShake(2, 0.3f, 0.2f, 0.1f);
		Host.Frames(3);
		Assert.Equal(home, cam.position);
		Host.Frames(10);
		Assert.NotEqual(home, cam.position);
		Assert.InRange(cam.position.x - home.x, -0.3f, 0.3f);
		Assert.InRange(cam.position.y - home.y, -0.2f, 0.2f);
		// Once the fall is reported, the camera is back home and stays there.
		marble.tr.position = new Vector3(0, 0.25f, 10);
		for (int i = 0; i < 600 && !score.fallen; i++) Host.Frames(1);
		Assert.Equal(home, cam.position);
		Host.Frames(10);
		Assert.Equal(home, cam.position);
	}

	[Fact]
	public void DynamicObstaclesDieOnceAndAnExplosionHastensTheirEnd()
	{
		Open();
		GameObject pipes = Game.Find("PipesObstacle");
		// Three marble hits of 60 kill the pipes, but one hit alone does not. The dead pipes stay
		// shown for 55 frames and are gone by 65.
		pipes.SendMessage("OnDamage", new DamageInfo(60, Vector3.zero, "Marble"));
		Assert.False(pipes.GetComponent<Dynamic>().IsDead());
		pipes.SendMessage("OnDamage", new DamageInfo(60, Vector3.zero, "Marble"));
		pipes.SendMessage("OnDamage", new DamageInfo(60, Vector3.zero, "Marble"));
		Assert.True(pipes.GetComponent<Dynamic>().IsDead());
		Host.Frames(55);
		Assert.True(Game.Shown("PipesObstacle"));
		Host.Frames(10);
		Assert.False(Game.Shown("PipesObstacle"));

		// Damage from an Explosion removes the Notron within 8 frames.
		Game.Find("Notron").SendMessage("OnDamage", new DamageInfo(500, Vector3.zero, "Explosion"));
		Host.Frames(8);
		Assert.False(Game.Shown("Notron"));
		Fall();
		Assert.True(Game.Shown("Notron"));
		Assert.True(Game.Shown("PipesObstacle"));
		// After the respawn both obstacles are back, with just one PipesObstacle in the scene.
		Assert.Single(Host.Show(), l => l == "PipesObstacle");
	}
}
