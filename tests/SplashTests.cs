/*
 * Drives the splash scene frame by frame and checks what it hands to outside services.
 * Engine.Outside records those effects in order, and Game.Fresh resets state before each scenario.
 * The tests cover logo scaling, store settings, the frame at which the menus load, sign-in driven
 * by the saved "Authenticated" value, and when ads start.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void SplashScalesTheLogoHandsOnTheStoreAndLoadsTheMenusAfter150Frames()
	{
		Game.Fresh();
		splash s = Levels.Splash();
		// Expected y scale is 0.25 × 800/480 ≈ 0.4167, matched to four decimal places.
		Assert.Equal(0.5f * 0.5f * 800 / 480, s.ScaledTransform.localScale.y, 4);
		Assert.Equal("com.tempestracer.store7", PRSettings.bundleID);
		Assert.Equal("property-7", PRSettings.propertyID);
		Assert.Equal("800x480", GoogleAnalytics.resolution);
		// Level stays 0 through 151 frames and changes on the next one, which fixes the exact load
		// frame.
		Game.Frames(151);
		Assert.Equal(0, Application.loadedLevel);
		Game.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		// The whole list is compared, so any extra or reordered outside call fails.
		Assert.Equal(new[] { "Play Games activated", "analytics screen: Splash", "level loaded: 1" }, Engine.Outside);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void SplashSignsInAgainOnlyWhenSignedInBefore(int authenticated, bool signsIn)
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Authenticated", authenticated);
		Levels.Splash();
		Game.Frames(1);
		Assert.Equal(signsIn, Engine.Outside.Contains("signed in"));
		Assert.Equal(signsIn, Social.localUser.authenticated);
	}

	[Fact]
	public void AdsStartOnStoresOneAndThreeOnlyWhenSignedInBefore()
	{
		Game.Fresh();
		splash s = Levels.Splash();
		// Store 3 with default prefs: no ads start, and the launch flag is cleared.
		s.Store = 3;
		GoogleAds.launch = true;
		// 152 frames runs past the menu load at frame 152.
		Game.Frames(152);
		Assert.DoesNotContain("ads started", Engine.Outside);
		Assert.False(GoogleAds.launch);

		Game.Fresh();
		PlayerPrefs.SetInt("Authenticated", 0);
		Levels.Splash().Store = 1;
		Game.Frames(152);
		Assert.Contains("ads started", Engine.Outside);

		Game.Fresh();
		PlayerPrefs.SetInt("Authenticated", 1);
		Levels.Splash();
		Game.Frames(152);
		Assert.DoesNotContain("ads started", Engine.Outside);
	}
}
