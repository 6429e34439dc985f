/*
 * Drives the race scene "extra" through Host and checks its timing, levels, controls and ads. Each
 * test starts from wiped saved values and sends standard output to a StringWriter. The ad classes
 * write lines beginning "ad: " there, which AdLines counts. Waits go in 0.02-second frames of
 * scaled time, so the delays being tested are counted in frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class RaceTests
{
	readonly Host host = new Host();
	// What the ad stand-ins write.
	readonly StringWriter output = new StringWriter();

	public RaceTests()
	{
		PlayerPrefs.DeleteAll();
		// Replaces the console writer for every test, so ad lines from an earlier test are not
		// counted.
		Console.SetOut(output);
	}

	Pause Race()
	{
		return (Pause)host.Script;
	}

	int AdLines(string kind)
	{
		// With an empty kind, every ad line is counted.
		return output.ToString().Split('\n').Count(line => line.StartsWith("ad: " + kind));
	}

	[Fact]
	public void LoadSetsUpAudioTheLevelAndTheLoadingPanelForAFifthOfASecond()
	{
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("LevelNumber", 5);
		// Left near zero so that the assertion below shows loading the race resets the time scale
		// to 1.
		Time.timeScale = 0.001f;
		host.Load("extra");
		Pause race = Race();
		Assert.Equal(1, Time.timeScale);
		Assert.True(AudioListener.pause && race.backgrndMusic.gameObject.activeSelf);
		// LevelNumber 5 activates only level[4] of the 36.
		Assert.Equal(new[] { "level[4]" }, race.level.Where(level => level.activeSelf).Select(level => level.name));
		Assert.True(race.LoadingPanl.enabled);
		// Nine frames keep the panel up. The tenth frame, 0.2 seconds in, takes it down.
		host.Do("wait 0.18");
		Assert.True(race.LoadingPanl.enabled);
		host.Do("wait 0.02");
		Assert.False(race.LoadingPanl.enabled);
	}

	[Theory]
	[InlineData(0, "SkyboxSunny", 1.6f, false)]
	[InlineData(3, "SkyboxRainy", 0.6f, true)]
	[InlineData(4, "SkyboxNight", 0.2f, false)]
	[InlineData(7, "SkyboxNight", 0.2f, true)]
	public void EachLevelHasItsSkySunAndRain(int levelNumber, string skybox, float sun, bool rain)
	{
		PlayerPrefs.SetInt("LevelNumber", levelNumber);
		host.Load("extra");
		Assert.Equal(skybox, RenderSettings.skybox.name);
		Assert.Equal(sun, Race().sun.intensity);
		Assert.Equal(rain, Race().RainStart.activeSelf);
	}

	[Fact]
	public void FirstRaceShowsInstructionsAndLaterRacesTheCountdownAndVehicles()
	{
		host.Load("extra");
		host.Do("wait 0.2");
		Assert.True(Race().InstructionPanel.activeSelf && Race().TransparentPanel.activeSelf && !Race().CounterPanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("gameplaystart"));

		host.Load("extra");
		// Keeps only the text before the music entry, so the check covers the shown objects and
		// the loading panel.
		Assert.EndsWith("shown: CounterPanel Quad1 Quad2 Quad3 Quad4 Quad5 | LoadingPanl down", host.Do("wait 0.2").Split(" | music")[0]);
	}

	[Fact]
	public void TimerCountsDownAndTheRaceIsLostWhenItRunsOut()
	{
		Player.winlose = 1;
		host.Load("extra");
		// One second in, the timer reads 02:39. After 119.6 seconds it reads 02:00, so the shown
		// time is rounded to whole seconds.
		Assert.Contains("timer \"02:39\"", host.Do("wait 1"));
		Race().UpdateLevelTimer(119.6f);
		Assert.Equal("02:00", Race().timer.text);

		// 159.9 seconds have now passed in total, just under 160, and TimesText is still hidden.
		// The next 0.2 seconds cross 160.
		host.Do("wait 158.9");
		Assert.False(Race().TimesText.activeSelf);
		host.Do("wait 0.2");
		Assert.True(Race().TimesText.activeSelf);
		host.Do("wait 2");
		Assert.Equal(0, Player.winlose);
		Assert.Equal(1, AdLines("interstitial"));
		Assert.Equal(0, AdLines("Unity"));
		Assert.Equal("extra", host.Scene);
		host.Do("wait 2");
		// "Ending" has no script, so Load stops after clearing the scene.
		Assert.Equal("Ending", host.Scene);
	}

	[Fact]
	public void TimerKeepsReadingZeroAfterItRunsOut()
	{
		host.Load("extra");
		host.Do("wait 161");
		Assert.Equal("00:00", Race().timer.text);
	}

	[Fact]
	public void SpeedometerShowsTheWholeSpeedAndFillsUpToAHundred()
	{
		host.Load("extra");
		// 57.8 shows as "57" and fills 0.578. At 150 the text reads "150" while the Image setter
		// clamps the fill to 1.
		host.Do("speed 57.8");
		host.Do("wait 0.02");
		Assert.Equal("57", Race().SpeedTxt.text);
		Assert.Equal(0.578f, Race().SpeedImg.fillAmount, 5);
		host.Do("speed 150");
		Assert.Contains("SpeedTxt \"150\" | SpeedImg 1 |", host.Do("wait 0.02"));
	}

	[Fact]
	public void PauseNearlyStopsTimeAndResumeRestartsIt()
	{
		host.Load("extra");
		host.Do("click PauseBtn");
		Assert.True(Race().PauseSetting.activeSelf);
		Assert.Equal(0.001f, Time.timeScale);
		host.Do("key E");
		Assert.False(Race().PauseSetting.activeSelf);
		Assert.Equal(1, Time.timeScale);
		host.Do("key Escape");
		Assert.True(Race().PauseSetting.activeSelf);
		Assert.Equal(0.001f, Time.timeScale);
		host.Do("click ResumeBtn");
		Assert.False(Race().PauseSetting.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheRaceWithAnInterstitialAndRestartTwoWithout()
	{
		host.Load("extra");
		Pause first = Race();
		host.Do("key R");
		Assert.NotSame(first, Race());
		Assert.Equal(1, AdLines("interstitial"));
		Pause second = Race();
		// Reads the private interstitial field of the second race so its state can be checked
		// after that race is replaced.
		InterstitialAd secondAd = (InterstitialAd)typeof(Pause).GetField("interstitial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(second);
		host.Do("click RestartTwoBtn");
		Assert.NotSame(second, Race());
		// The race left behind destroys its interstitial.
		Assert.False(secondAd.IsLoaded());
		Assert.Equal("extra", host.Scene);
		// Counting every ad line still gives 1, so RestartTwo shows no ad at all.
		Assert.Equal(1, AdLines(""));
	}

	[Fact]
	public void MenuKeyGoesBackToTheMenuScene()
	{
		host.Load("extra");
		host.Do("key M");
		Assert.IsType<MenuScreen>(host.Script);
		Assert.Equal(1, PlayerPrefs.GetInt("onlyone"));
	}

	[Fact]
	public void ControlGameplyStepsThroughTheFourSchemes()
	{
		host.Load("extra");
		// From 0 the scheme steps through 1, 2 and 3, then wraps back to 0.
		foreach (int expected in new[] { 1, 2, 3, 0 })
		{
			host.Do("click ControlGameply");
			Assert.Equal(expected, PlayerPrefs.GetInt("controlN"));
		}
	}

	[Theory]
	[InlineData(0, 1, 1)]
	[InlineData(1, 0, 0)]
	public void UnityAdsShowOnceTheInterstitialIsUsedUpAndRemoveAdsStopsBoth(int removeAds, int interstitials, int unityAds)
	{
		PlayerPrefs.SetInt("RemoveAds", removeAds);
		host.Load("extra");
		// Losing and restarting uses up the interstitial, so a Unity Ads video follows, unless
		// RemoveAds is set.
		host.Do("click Lose");
		host.Do("click RestartBtn");
		Assert.Equal(interstitials, AdLines("interstitial"));
		Assert.Equal(unityAds, AdLines("Unity"));
	}
}
