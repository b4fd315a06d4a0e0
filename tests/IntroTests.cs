/*
 * Checks that the intro applies a saved sound-off setting at once, and that it switches to the
 * menu only after about three seconds of frames.
 */
using UnityEngine;
using Xunit;

public class IntroTests
{
	[Fact]
	public void IntroAppliesTheSoundSettingAndOpensTheMenuAfterThreeSeconds()
	{
		Game.Reset();
		PlayerPrefs.SetInt("SoundIsOff", 1);
		Game.Load(0);
		Assert.Equal(0, AudioListener.volume);
		// After 170 frames the intro is still shown, and 15 more frames reach the menu.
		Host.Frames(170);
		Assert.Equal("Intro", Application.loadedLevelName);
		Host.Frames(15);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}
}
