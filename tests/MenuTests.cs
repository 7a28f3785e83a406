/*
 * Drives the menu scene, from the loading screen onward. It checks the four-second switch, which
 * panels and banners each button shows, level locks read from prefs, choosing a level and scenery,
 * the sound toggle and its persistence, and the store links. It also checks that the next-level
 * button opens the level list only once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void LoadingScreenOpensTheMenuAfterFourSeconds ()
	{
		Run ("wait 3.9");
		Assert.Equal ("Loading", Engine.Scene);
		Assert.Contains ("Scene: MainMenu", Run ("wait 0.1"));
		Assert.True (Shown ("MainMenuPanel"));
		Assert.False (Shown ("LevelsPanel"));
	}

	[Fact]
	public void PlayPagesAndBackChangePanelsAndAds ()
	{
		Run ("wait 4");
		// AdsScript.Showing lists the banners in order: only top right on the main panel, with top
		// left added on the level list.
		Assert.Equal (new[] { "TopRightBanner" }, AdsScript.Showing);
		Run ("tap MainMenu.OnPlayClick");
		Assert.True (!Shown ("MainMenuPanel") && Shown ("level1to9") && Shown ("Next") && !Shown ("level10to15") && !Shown ("Back"));
		Assert.Equal (new[] { "TopLeftBanner", "TopRightBanner" }, AdsScript.Showing);
		Run ("tap MainMenu.LevelOn10To15");
		Assert.True (!Shown ("level1to9") && !Shown ("Next") && Shown ("level10to15") && Shown ("Back"));
		Run ("tap MainMenu.LevelOn1To10");
		Assert.True (Shown ("level1to9") && Shown ("Next") && !Shown ("level10to15") && !Shown ("Back"));
		Run ("tap MainMenu.OnBackClick");
		Assert.True (Shown ("MainMenuPanel") && !Shown ("LevelsPanel"));
		Assert.Equal (new[] { "TopRightBanner" }, AdsScript.Showing);
	}

	[Fact]
	public void OnlyLevelsSavedAsUnlockedAreOpen ()
	{
		// These prefs are set before restarting, because the harness already started the game on
		// empty prefs. Only "T" unlocks a level; "F" and missing keys stay locked.
		PlayerPrefs.SetString ("LevelThreeUnlock", "T");
		PlayerPrefs.SetString ("LevelFifteenUnlock", "T");
		PlayerPrefs.SetString ("LevelFourUnlock", "F");
		Player.Start ();
		Run ("wait 4");
		for (int level = 2; level <= 15; level++) {
			bool open = level == 3 || level == 15;
			Assert.Equal (open, Get<Button> ("Level" + level).enabled);
			Assert.Equal (!open, Any ("Level" + level).transform.Find ("LockImage").gameObject.activeSelf);
		}
	}

	[Fact]
	public void ChoosingALevelAndSceneryLoadsTheGameAfterTheNativeAd ()
	{
		// Choosing a level saves it at once and opens the scenery panel in place of the level
		// list.
		Run ("wait 4", "tap MainMenu.OnPlayClick", "tap MainMenu.OnLevelSelection 5");
		Assert.Equal (5, PlayerPrefs.GetInt ("Level"));
		Assert.True (Shown ("EnvironmentPanel") && !Shown ("LevelsPanel"));
		Assert.Contains ("BottomLeftBanner", AdsScript.Showing);
		Run ("tap MainMenu.OnEnvironmentBackClick");
		Assert.True (!Shown ("EnvironmentPanel") && Shown ("LevelsPanel"));
		// Choosing a scenery saves it and shows only the center native ad. The game scene loads 4
		// s later and the ad is hidden.
		Run ("tap MainMenu.OnLevelSelection 5", "tap MainMenu.OnEnvironmentSelection 3");
		Assert.Equal (3, PlayerPrefs.GetInt ("Environment"));
		Assert.True (Shown ("LoadingPanel"));
		Assert.Equal (new[] { "CenterNativeAd" }, AdsScript.Showing);
		Run ("wait 3.9");
		Assert.Equal ("MainMenu", Engine.Scene);
		string printed = Run ("wait 0.1");
		Assert.Contains ("Ad: ShowAdmob", printed);
		Assert.Contains ("Scene: GamePlay", printed);
		Assert.DoesNotContain ("CenterNativeAd", AdsScript.Showing);
	}

	[Fact]
	public void SoundToggleMutesTheMusicAndIsAppliedAfterARestart ()
	{
		// The toggle alternates the music between -80 and 0 and saves Sound as 1 for off and 2 for
		// on. After a third tap it is off, and a restart applies that setting to the mixer and the
		// icon.
		Run ("wait 4", "tap MainMenu.musicOnff");
		Assert.True (Scenes.Mixer.GetFloat ("Music", out float level) && level == -80);
		Assert.Equal ("SoundOff", Get<Image> ("Sound").sprite.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		Run ("tap MainMenu.musicOnff");
		Assert.True (Scenes.Mixer.GetFloat ("Music", out level) && level == 0);
		Assert.Equal ("SoundOn", Get<Image> ("Sound").sprite.name);
		Assert.Equal (2, PlayerPrefs.GetInt ("Sound"));
		Run ("tap MainMenu.musicOnff");
		Player.Start ();
		Run ("wait 4");
		Assert.True (Scenes.Mixer.GetFloat ("Music", out level) && level == -80);
		Assert.Equal ("SoundOff", Get<Image> ("Sound").sprite.name);
		Run ("tap MainMenu.musicOnff");
		Assert.True (Scenes.Mixer.GetFloat ("Music", out level) && level == 0);
	}

	[Fact]
	public void RateUsAndMoreOpenTheStore ()
	{
		string printed = Run ("wait 4", "tap MainMenu.OnRateUsClick", "tap MainMenu.More");
		Assert.Contains ("Open: market://details?id=YOUR_APP_ID", printed);
		Assert.Contains ("Open: https://play.google.com/store/apps/developer?id=Sample%20Studio", printed);
	}

	[Fact]
	public void NextLevelOpensTheMenuOnTheLevelListThatOnce ()
	{
		// Next level opens the menu on the level list, but going home after that opens the main
		// panel again.
		Play (1);
		Run ("tap PlayUI.OnNextLevelClick");
		Assert.Equal ("MainMenu", Engine.Scene);
		Assert.True (Shown ("LevelsPanel") && !Shown ("MainMenuPanel"));
		Assert.Contains ("TopLeftBanner", AdsScript.Showing);
		Run ("tap MainMenu.OnLevelSelection 1", "tap MainMenu.OnEnvironmentSelection 1", "wait 4", "tap PlayUI.OnHomeClick", "wait 4");
		Assert.Equal ("MainMenu", Engine.Scene);
		Assert.True (Shown ("MainMenuPanel") && !Shown ("LevelsPanel"));
	}
}
