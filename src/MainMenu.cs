/*
 * Drives the menu scene as a chain of panels: main menu, level pages, environment choice, then a
 * loading screen that shows ads and loads the GamePlay scene. Choices reach the game through
 * PlayerPrefs. "Level" and "Environment" are written here, and the per-level unlock strings
 * written by GamePlay decide which level buttons work. The music setting is also kept in
 * PlayerPrefs and reapplied on every menu load. Banner ads are shown and removed in step with each
 * panel change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.Audio;

public class MainMenu : MonoBehaviour
{
	public GameObject MainMenuPanel, LevelsPanel, EnvironmentPanel, LoadingPanel;
	public GameObject level1to9, level10to15;
	public GameObject Next, Back;
	public Button[] LevelButtons;

	public Sprite soundOn, soundOff;
	public Button sound;
	public AudioMixer audio;
	private bool isSoundOn = true;

	public Material TrainMainColor, TrainFrontColor;
	public GameObject Train;

	void Awake()
	{
		// Time.timeScale is global and survives scene loads. GamePlay sets it to 0 when a level
		// ends, and ShowAdmob waits on scaled time, so without this reset the loading wait would
		// never finish.
		Time.timeScale = 1;

		// The flag is cleared at once, so only the one load after that button opens straight on
		// the levels page.
		if (PlayUI.IsNextLevelButtonClick == true) {
			PlayUI.IsNextLevelButtonClick = false;

			MainMenuPanel.SetActive (false);
			LevelsPanel.SetActive (true);
			AdsScript.ShowTopLeftBanner ();
		} else {
			AdsScript.ShowTopRightBanner ();
		}

		// The "Sound" value 1 means muted (-80 dB on "Music") and 2 means full level (0 dB). A
		// missing key reads as 0 and matches neither branch, leaving the mixer, the sprite and the
		// default isSoundOn of true as they are.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			audio.SetFloat ("Music", -80f);
			sound.image.sprite = soundOff;
			isSoundOn = false;
		} else if (PlayerPrefs.GetInt ("Sound") == 2) {
			audio.SetFloat ("Music", 0f);
			sound.image.sprite = soundOn;
			isSoundOn = true;
		}
	}

	/// <summary>
	/// Button i unlocks level i + 2, so LevelButtons[0] follows "LevelTwoUnlock" and [3] follows
	/// "LevelFiveUnlock". Only an exact "T" unlocks, and a missing key never equals it, so that
	/// button keeps its scene state. Each button needs a child named "LockImage".
	/// </summary>
	void Start ()
	{
		if (PlayerPrefs.GetString ("LevelTwoUnlock").Equals ("T")) {
			LevelButtons [0].enabled = true;
			LevelButtons [0].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelThreeUnlock").Equals ("T")) {
			LevelButtons [1].enabled = true;
			LevelButtons [1].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelFourUnlock").Equals ("T")) {
			LevelButtons [2].enabled = true;
			LevelButtons [2].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelFiveUnlock").Equals ("T")) {
			LevelButtons [3].enabled = true;
			LevelButtons [3].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelSixUnlock").Equals ("T")) {
			LevelButtons [4].enabled = true;
			LevelButtons [4].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelSevenUnlock").Equals ("T")) {
			LevelButtons [5].enabled = true;
			LevelButtons [5].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelEightUnlock").Equals ("T")) {
			LevelButtons [6].enabled = true;
			LevelButtons [6].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelNineUnlock").Equals ("T")) {
			LevelButtons [7].enabled = true;
			LevelButtons [7].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelTenUnlock").Equals ("T")) {
			LevelButtons [8].enabled = true;
			LevelButtons [8].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelElevenUnlock").Equals ("T")) {
			LevelButtons [9].enabled = true;
			LevelButtons [9].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelTwelveUnlock").Equals ("T")) {
			LevelButtons [10].enabled = true;
			LevelButtons [10].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelThirteenUnlock").Equals ("T")) {
			LevelButtons [11].enabled = true;
			LevelButtons [11].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelFourteenUnlock").Equals ("T")) {
			LevelButtons [12].enabled = true;
			LevelButtons [12].transform.Find ("LockImage").gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetString ("LevelFifteenUnlock").Equals ("T")) {
			LevelButtons [13].enabled = true;
			LevelButtons [13].transform.Find ("LockImage").gameObject.SetActive (false);
		}	
	}

	public void LevelOn1To10()
	{
		level1to9.SetActive(true);
		level10to15.SetActive(false);
		Next.SetActive (true);
		Back.SetActive (false);
	}

	public void LevelOn10To15()
	{
		level1to9.SetActive(false);
		level10to15.SetActive(true);
		Next.SetActive(false);
		Back.SetActive (true);
	}

	/// <summary>
	/// The stored "Level" is what GamePlay.UnlockLevels reads on completion to pick the next level
	/// to unlock.
	/// </summary>
	public void OnLevelSelection(int l)
	{
		PlayerPrefs.SetInt ("Level", l);

		LevelsPanel.SetActive (false);
		EnvironmentPanel.SetActive (true);

		AdsScript.ShowBottomLeftBanner ();
	}
		
	public void OnEnvironmentSelection(int e)
	{
		AdsScript.RemoveTopLeftBanner ();
		AdsScript.RemoveTopRightBanner ();
		AdsScript.RemoveBottomLeftBanner ();

		LoadingPanel.SetActive (true);

		PlayerPrefs.SetInt ("Environment", e);

		// StartCoroutine with a string finds the method by name, so ShowAdmob must keep that exact
		// name.
		StartCoroutine ("ShowAdmob");
	}

	/// <summary>
	/// Keeps the native ad up for four seconds of scaled time in total, then shows the
	/// interstitial, and only then loads GamePlay.
	/// </summary>
	IEnumerator ShowAdmob()
	{
		AdsScript.ShowCenterNativeAd ();
		yield return new WaitForSeconds (3f);

		yield return new WaitForSeconds (1f);

		AdsScript.ShowAdmob ();
		AdsScript.RemoveCenterNativeAd ();

		Application.LoadLevel ("GamePlay");
	}

	/// <summary>
	/// Entering the level list swaps the main menu's native ads for the top-left banner.
	/// OnBackClick restores the top-right one.
	/// </summary>
	public void OnPlayClick()
	{
		AdsScript.RemoveBottomRightNativeAd ();
		AdsScript.RemoveTopRightNativeAd ();

		MainMenuPanel.SetActive (false);
		LevelsPanel.SetActive (true);

		AdsScript.ShowTopLeftBanner ();
	}

	public void OnBackClick()
	{
		LevelsPanel.SetActive (false);
		MainMenuPanel.SetActive (true);

		AdsScript.ShowTopRightBanner ();
		AdsScript.RemoveTopLeftBanner ();
	}

	public void OnEnvironmentBackClick()
	{
		EnvironmentPanel.SetActive (false);
		LevelsPanel.SetActive (true);

		AdsScript.ShowTopLeftBanner ();
	}

	public void OnRateUsClick()
	{
		Application.OpenURL ("market://details?id=" + "YOUR_APP_ID");
	}

	public void More()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample%20Studio");
	}

	/// <summary>
	/// Flips between muted and full volume and saves 1 or 2 under "Sound" so Awake restores the
	/// same state next load.
	/// </summary>
	public void musicOnff(){

		if (isSoundOn)
		{
			audio.SetFloat ("Music", -80f);
			sound.image.sprite = soundOff;

			isSoundOn = false;
			PlayerPrefs.SetInt ("Sound", 1);
		}
		else
		{
			audio.SetFloat ("Music", 0f);
			sound.image.sprite = soundOn;

			isSoundOn = true;
			PlayerPrefs.SetInt ("Sound", 2);
		}
	}
}
