/*
 * Tests that drive the main menu and its settings, tutorial and store screens through Game's text
 * commands. Each test starts from a fresh install on the menu, clicks named buttons or presses
 * keys, and then checks either the rendered screen text or the console log that Game captures.
 * Calling Start() mid-test stands for a restart, so it only passes when a setting was saved to the
 * prefs file.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void OpensOnTheMenuWithItsMusicAndAnInterstitial()
	{
		Assert.Contains("texture MainMenu_Start", Shown);
		Assert.Contains("sound MenuMusic", Shown);
		Assert.Contains("Chartboost shows an interstitial", log.ToString());
	}

	[Fact]
	public void MusicTurnedOffStaysOffAfterARestartAndTurnsOnAgain()
	{
		Do("click MainMenu_Settings", "click Settings_MusicON", "frames 1");
		Assert.DoesNotContain("sound", Shown);
		// Start() reloads prefs from the file, so the music staying off proves the setting was
		// saved and not just held in memory.
		Start();
		Assert.DoesNotContain("sound", Shown);
		Do("click MainMenu_Settings", "click Settings_MusicOFF", "frames 1");
		Assert.Contains("sound MenuMusic", Shown);
	}

	[Fact]
	public void TutorialOpensFromSettingsAndItsBackReturnsThere()
	{
		Do("click MainMenu_Settings", "click Settings_Tutorial");
		Assert.Contains("texture Tutorial_Background", Shown);
		Do("click Tutorial_Back");
		Assert.Contains("texture Settings_Background", Shown);
	}

	[Fact]
	public void RateLogsTheStorePageAndBackReturnsToTheMenu()
	{
		Do("click MainMenu_Settings", "click Settings_Rate");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
		Do("click Settings_Back");
		Assert.Contains("texture MainMenu_Start", Shown);
	}

	[Fact]
	public void MoreShowsMoreAppsAndGameCenterTheLeaderboard()
	{
		Do("click MainMenu_More", "click MainMenu_GameCenter");
		Assert.Contains("Chartboost shows more apps", log.ToString());
		Assert.Contains("Social.ShowLeaderboardUI", log.ToString());
	}

	[Fact]
	public void EscapeOnTheMenuClosesTheAdFirstThenQuits()
	{
		// The first Escape only closes the interstitial shown at start, so the level stays Main,
		// and only the second one loads Quit.
		Do("key Escape");
		Assert.Contains("closing the visible impression", log.ToString());
		Assert.Equal("Main", Engine.loadedLevel);
		Do("key Escape");
		Assert.Equal("Quit", Engine.loadedLevel);
	}

	[Fact]
	public void ButtonsAreHitAtTheirScaledPlaceOnAnotherScreenSize()
	{
		Screen.width = 320;
		Screen.height = 480;
		try
		{
			Start();
			// MainMenu_Settings is authored at (170, 500, 300, 100) on 640x960: its centre halves to (160, 275).
			Engine.Click(160, 480 - 275);
			Do("frames 1");
			Assert.Equal(GUIManager_Main.MainStates.SETTINGS, GUIManager_Main.Instance.mainstate);
		}
		finally
		{
			// Screen size is static and shared by every test, so it is put back even when an
			// assertion fails.
			Screen.width = 640;
			Screen.height = 960;
		}
	}
}
