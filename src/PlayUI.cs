/*
 * Builds and runs one gameplay session from two saved PlayerPrefs integers: "Environment" picks
 * the scenery and skybox, and "Level" picks the stations, tracks, passing trains, resource prefab
 * and countdown length. Awake does all setup before the first frame. UI buttons then call
 * LoadPassenger, which animates boarding for the level's group, starts a door-closing coroutine
 * that gives control back by enabling the cockpit camera and race/brake buttons, and starts the
 * countdown. The other handlers pause, resume, restart, change camera and leave the scene, each
 * first adjusting banner ads through AdsScript and setting Time.timeScale, which every timed
 * coroutine here depends on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayUI : MonoBehaviour
{
	public GameObject CityEnvironment;
	public GameObject DesertEnvironment;
	public GameObject ForestEnvironment;

	public GameObject TrainStationOne;
	public GameObject TrainStationTwo;
	public GameObject TrainStationThree;
	public GameObject TrainStationFive;
	public GameObject PassingTrain;
	public GameObject PassingTrain2;

	public GameObject LevelOne;
	public Terrain trn;
	public Material TreeMat;
	public Texture SnowTree;
	public Texture2D[] SnowTex;

	public GameObject RaceBrakeButtons;
	public GameObject ChangeCamBtn;
	/// <summary>
	/// camIndex steps through 0, 1 and 2 in OnChangeCamView; soundIndex and musicIndex keep the
	/// last random clip picks.
	/// </summary>
	int camIndex,soundIndex,musicIndex;
	public GameObject TrackOne;
	public GameObject TrackTwo;
	public GameObject TrackThree;
	public GameObject TrackFour;
	public Slider SpeedSlider;
	public GameObject CheckPost;

	public AudioClip[] StationSound;
	public AudioSource StationOneAnnouncement;
	public AudioSource StationTwoAnnouncement;
	public AudioSource StationThreeAnnouncement;
	public AudioSource StationFiveAnnouncement;
	public AudioSource BackGroundMusic;
	public AudioClip[] BackGroundMusics;


	public GameObject LoadPassengerText;
	public GameObject AttachEngineText;

	public GameObject LoadPassengerHand;
	public GameObject SliderHand;

	public GameObject PlayPanel, PausePanel, LevelFailPanel,InstructionPanel;
	public GameObject TutorialCollider;
	public Text TimeText;

	/// <summary>
	/// Seconds left, set per level in Awake and lowered by TimeLeft; level 1 sets no value, so it
	/// keeps the default of zero.
	/// </summary>
	int time;
	public Material CitySky, DesertSky, MountainSky;

	/// <summary>
	/// Static, so the values outlive scene loads; IsNextLevelButtonClick is set just before
	/// MainMenu is loaded.
	/// </summary>
	public static bool IsSplashShow;
	public static bool IsNextLevelButtonClick;

	/// <summary>
	/// Runs before any Start, so every object switched on here is ready for the first frame.
	/// timeScale persists across scene loads and a pause or level fail sets it to 0, so it is put
	/// back to 1 here.
	/// </summary>
	void Awake()
	{
		// Controls start hidden; only level 1 turns them on here, and other levels get them back
		// once boarding ends.
		RaceBrakeButtons.SetActive(false);
		Time.timeScale = 1;
		AdsScript.RemoveBothBottomNativeAds();
		AdsScript.ShowBottomLeftBanner();
		// Values 3 and 4 both use the forest scenery and mountain sky, and 4 also swaps the
		// terrain to snow textures. Any other value activates no environment and keeps the scene's
		// own skybox.
		if (PlayerPrefs.GetInt("Environment") == 1)
		{
			CityEnvironment.SetActive(true);
			RenderSettings.skybox = CitySky;
		}

		else if (PlayerPrefs.GetInt("Environment") == 2)
		{
			DesertEnvironment.SetActive(true);
			RenderSettings.skybox = DesertSky;
		}

		else if (PlayerPrefs.GetInt("Environment") == 3)
		{
			ForestEnvironment.SetActive(true);
			RenderSettings.skybox = MountainSky;
		}

		else if (PlayerPrefs.GetInt("Environment") == 4)
		{
			ForestEnvironment.SetActive(true);
			ChangeTexturesForSnow ();
			RenderSettings.skybox = MountainSky;
		}


		// Several level numbers share one setup: 3 and 9 build the same scene, as do 4, 8 and 14.
		// Level 1 hides the load button, shows the controls and instruction panel at once, and
		// sets no countdown.
		if (PlayerPrefs.GetInt("Level") == 1)
		{
			// GameObject.Find searches only active objects, so each named object must still be
			// active when this runs.
			GameObject.Find ("LoadPassenger").gameObject.SetActive (false);
			LevelOne.SetActive (true);
			RaceBrakeButtons.SetActive (true);
			GameObject.Find("StationOne").gameObject.SetActive(false);
			TrackOne.SetActive (true);
			InstructionPanel.SetActive (true);
			AttachEngineText.SetActive (true);

		}


		else if (PlayerPrefs.GetInt("Level") == 2)
		{
			TrainStationOne.SetActive (true);
			TrackOne.SetActive (true);
			TrackTwo.SetActive (true);
			// Resources.Load needs a prefab with this name under a Resources folder; each level
			// group instantiates its own prefab.
			Instantiate (Resources.Load ("LevelTwoThings"));
			// Plays a random announcement on the AudioSource of station one, the station activated
			// just above.
			SetStationSound (1);
			LoadPassengerText.SetActive (true);
			TutorialCollider.SetActive (true);
			// Started by name, so it can also be stopped by name; after 5 seconds it shows the
			// play and instruction panels.
			StartCoroutine ("WaitForInstructionPanel");
			// Countdown length in seconds; it only starts ticking once LoadPassenger starts
			// TimeLeft.
			time = 120;
				
		}
			
		else if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 9)
		{
			TrainStationTwo.SetActive (true);
			TrackOne.SetActive (true);
			TrackTwo.SetActive (true);
			Instantiate (Resources.Load ("LevelThreeThings"));
			SetStationSound (2);
			StartCoroutine ("wait2");
			StartCoroutine ("wait3");
			time = 150;

		}

		else if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 14)
		{
			TrainStationThree.SetActive (true);
			TrackTwo.SetActive (true);
			TrackThree.SetActive (true);
			PassingTrain.SetActive (true);
			Instantiate (Resources.Load ("LevelFourThings"));
			SetStationSound (3);
			StartCoroutine ("wait2");
			StartCoroutine ("wait3");
			time = 150;
		}

		else if (PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 10)
		{
			TrainStationOne.SetActive (true);
			TrackOne.SetActive (true);
			TrackTwo.SetActive (true);
			TrackThree.SetActive (true);
			PassingTrain.SetActive (true);
			Instantiate (Resources.Load ("LevelFiveThings"));
			SetStationSound (1);
			StartCoroutine ("wait2");
			StartCoroutine ("wait3");
			time = 150;
		}

		else if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 11)
		{
			TrainStationFive.SetActive (true);
			TrackFour.SetActive (true);
			TrackThree.SetActive (true);
			PassingTrain2.SetActive (true);
			Instantiate (Resources.Load ("LevelSixThings"));
			// Station number 5 matches TrainStationFive, which is activated above.
			SetStationSound (5);
			StartCoroutine ("wait2");
			StartCoroutine ("wait3");
			time = 130;

		}

		else if (PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 13)
		{
			TrainStationTwo.SetActive (true);
			TrackTwo.SetActive (true);
			TrackThree.SetActive (true);
			PassingTrain.SetActive (true);
			Instantiate (Resources.Load ("LevelSevenThings"));
			// The check post appears only when level 7 or 13 is played in environment 2.
			if (PlayerPrefs.GetInt("Environment") == 2)
			{
				CheckPost.SetActive (true);
			}


			SetStationSound (2);
			StartCoroutine ("wait2");
			StartCoroutine ("wait3");
			time = 150;
		}

		else if (PlayerPrefs.GetInt("Level") == 12 || PlayerPrefs.GetInt("Level") == 15)
		{
			TrainStationOne.SetActive (true);
			TrackOne.SetActive (true);
			TrackTwo.SetActive (true);
			TrackThree.SetActive (true);
			PassingTrain.SetActive (true);
			Instantiate (Resources.Load ("LevelEightThings"));
			SetStationSound (1);
			StartCoroutine ("wait2");
			StartCoroutine ("wait3");
			time = 150;
		}

		SetBgMusic ();
	}

	//Load Passenger on play button click

	public void LoadPassenger()
	{
		// Uses the same level groups as Awake, except that 5, 10, 12 and 15 share level 2's single
		// walking passenger. That passenger follows waypoints, and WayPointMove's seat trigger
		// ends boarding, not a door coroutine.
		if (PlayerPrefs.GetInt("Level") == 2 ||PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 10 || PlayerPrefs.GetInt("Level") == 12 || PlayerPrefs.GetInt("Level") == 15)
		{
			GameObject.Find ("MovingPassenger").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("MovingPassenger").gameObject.GetComponent<WayPointMove> ().enabled = true;
			GameObject.Find ("MovingPassenger").gameObject.GetComponentInChildren<Camera> ().enabled = true;
			GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator> ().enabled = true;
			// Controls stay hidden during boarding. The door coroutine, or WayPointMove once the
			// passenger sits, switches them back on.
			RaceBrakeButtons.SetActive (false);
			LoadPassengerHand.SetActive (true);
		}

		else if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 7|| PlayerPrefs.GetInt("Level") == 9 || PlayerPrefs.GetInt("Level") == 13)
		{
			GameObject.Find ("AnimatedDoor2").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("AnimatedDoorBack").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("PassengersLevel3").GetComponent<Animator> ().enabled = true;
			GameObject.Find ("Female").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male2").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			RaceBrakeButtons.SetActive (false);
			LoadPassengerHand.SetActive (true);
			// After three seconds of walking, the men are removed, the woman is sent to her seat,
			// the doors close and the controls return.
			StartCoroutine ("WaitForDoorClose");
		}

		else if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 14)
		{

			GameObject.Find ("AnimatedDoor2").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("AnimatedDoorBack").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("PassengersLevel4").GetComponent<Animator> ().enabled = true;
			GameObject.Find ("Female").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male2").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male3").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male4").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			RaceBrakeButtons.SetActive (false);
			LoadPassengerHand.SetActive (true);
			// Levels 4, 8 and 14 set five passengers walking, and WaitForDoorClose2 removes all of
			// them, the woman too, so nobody is left to sit.
			StartCoroutine ("WaitForDoorClose2");
		}

		else if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 11)
		{
			GameObject.Find ("AnimatedDoor2").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("AnimatedDoorBack").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator> ().enabled = true;
			GameObject.Find ("PassengersLevel6").GetComponent<Animator> ().enabled = true;
			GameObject.Find ("Female").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			GameObject.Find ("Male2").gameObject.GetComponent<Animator> ().SetBool ("Walk", true);
			RaceBrakeButtons.SetActive (false);
			LoadPassengerHand.SetActive (true);
			// Reuses WaitForDoorClose2, which also destroys Female, so no passenger stays aboard
			// in this group either.
			StartCoroutine ("WaitForDoorClose2");
		}

		// The load button is hidden and the countdown started for every level that reaches this
		// point.
		GameObject.Find("LoadPassenger").gameObject.SetActive(false);
		StartCoroutine ("TimeLeft");
	}

	/// <summary>
	/// Gives level 2 five seconds after setup before the play and instruction panels appear.
	/// </summary>
	IEnumerator WaitForInstructionPanel()
	{
		yield return new WaitForSeconds (5);
		PlayPanel.SetActive (true);
		InstructionPanel.SetActive (true);
	}

	/// <summary>
	/// Shows the hand pointer at the load button four seconds after setup.
	/// </summary>
	IEnumerator wait2()
	{
		yield return new WaitForSeconds (4);
		LoadPassengerHand.SetActive (true);
	}

	/// <summary>
	/// Six seconds in total: three for the passengers to walk in, then the doors close, then three
	/// more before the cockpit camera and controls come back.
	/// </summary>
	IEnumerator WaitForDoorClose()
	{
		yield return new WaitForSeconds (3);
		Destroy (GameObject.Find ("Male"));
		Destroy (GameObject.Find ("Male2"));
		// Only the woman remains; WalkAndSit walks her to the object named Seat.
		GameObject.Find ("Female").gameObject.GetComponent<WalkAndSit> ().enabled = true;
		GameObject.Find ("AnimatedDoor2").gameObject.GetComponent<Animator> ().SetBool ("DoorClose", true);
		GameObject.Find ("AnimatedDoorBack").gameObject.GetComponent<Animator> ().SetBool ("DoorClose",true);
		GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator> ().SetBool ("DoorClose", true);
		yield return new WaitForSeconds (3);
		GameObject.Find ("CockpitCam").gameObject.GetComponent<Camera>().enabled = true;
		RaceBrakeButtons.SetActive (true);
		ChangeCamBtn.SetActive (true);
	}

	/// <summary>
	/// Five seconds in total, one less than WaitForDoorClose, since no passenger is left to reach a
	/// seat.
	/// </summary>
	IEnumerator WaitForDoorClose2()
	{
		
		yield return new WaitForSeconds (3);
		Destroy (GameObject.Find ("Male"));
		Destroy (GameObject.Find ("Male2"));
		Destroy (GameObject.Find ("Male3"));
		Destroy (GameObject.Find ("Male4"));
		Destroy (GameObject.Find ("Female"));
		GameObject.Find ("AnimatedDoor2").gameObject.GetComponent<Animator> ().SetBool ("DoorClose", true);
		GameObject.Find ("AnimatedDoorBack").gameObject.GetComponent<Animator> ().SetBool ("DoorClose",true);
		GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator> ().SetBool ("DoorClose", true);
		yield return new WaitForSeconds (2);
		GameObject.Find ("CockpitCam").gameObject.GetComponent<Camera>().enabled = true;
		RaceBrakeButtons.SetActive (true);
		ChangeCamBtn.SetActive (true);
	}

	/// <summary>
	/// Same timing as WaitForDoorClose2, but only Male, Male2 and Female are removed.
	/// </summary>
	IEnumerator WaitForDoorClose3()
	{
		yield return new WaitForSeconds (3);
		Destroy (GameObject.Find ("Male"));
		Destroy (GameObject.Find ("Male2"));
		Destroy (GameObject.Find ("Female"));
		GameObject.Find ("AnimatedDoor2").gameObject.GetComponent<Animator> ().SetBool ("DoorClose", true);
		GameObject.Find ("AnimatedDoorBack").gameObject.GetComponent<Animator> ().SetBool ("DoorClose",true);
		GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator>().SetBool ("DoorClose", true);
		yield return new WaitForSeconds (2);
		GameObject.Find ("CockpitCam").gameObject.GetComponent<Camera>().enabled = true;
		RaceBrakeButtons.SetActive (true);
		ChangeCamBtn.SetActive (true);
	}
		
	//Time left to complete the level
	IEnumerator TimeLeft()
	{
		// Five seconds of grace before the first tick. WaitForSeconds uses scaled time, so the
		// countdown freezes while timeScale is 0. Example: with time = 120 the fail panel shows
		// 125 seconds after boarding starts.
		yield return new WaitForSeconds (5);
		while (true) {

			yield return new WaitForSeconds (1);
			time--;
			TimeText.text = time.ToString ();

			// Setting timeScale to 0 means the next WaitForSeconds does not finish while it stays
			// 0, so the loop halts after showing the fail panel.
			if (time == 0) {
				LevelFailPanel.SetActive (true);
				GameObject.Find ("TimesUpText").GetComponent<Text>().enabled = true;
				AdsScript.RemoveTopLeftBanner();
				AdsScript.ShowTopRightNativeAd();
				AdsScript.ShowAdOnLevelFail();
				Time.timeScale = 0;
			}
		}

	}

	//Open pause panel
	public void OnPause()
	{
		// With scaled time stopped, TimeLeft and the door coroutines halt until OnResume restores
		// a timeScale of 1.
		PlayPanel.SetActive (false);
		PausePanel.SetActive (true);
		AdsScript.RemoveBottomLeftBanner();
		AdsScript.RemoveTopLeftBanner();
		AdsScript.ShowAdOnLevelCompleteOrPause();
		Time.timeScale = 0;
	}
	//Close pause panel
	public void OnResume()
	{
		AdsScript.RemoveTopLeftBanner();
		AdsScript.RemoveTopRightBanner();
		AdsScript.ShowBottomLeftBanner();
		PausePanel.SetActive(false);
		PlayPanel.SetActive(true);
		Time.timeScale = 1;
	}

	//Open a current level
	public void OnRestart()
	{
		// Reloading GamePlay runs Awake again, which resets timeScale and rebuilds the same level
		// from the unchanged "Level" pref.
		AdsScript.RemoveBottomRightBanner();
		AdsScript.RemoveTopRightBanner();
		Application.LoadLevel ("GamePlay");
	}

	//Open next level
	public void OnNextLevelClick()
	{

		AdsScript.RemoveTopRightBanner();
		AdsScript.RemoveBottomRightBanner();
		// Static, so MainMenu can still read it after the scene changes.
		IsNextLevelButtonClick = true;
		Application.LoadLevel ("MainMenu");
	}


	//Sound for stations
	void SetStationSound(int Station)
	{
		// The upper bound is exclusive, so soundIndex is 0, 1 or 2 and StationSound needs at least 3
		// clips.
		// A station number other than 1, 2, 3 or 5 plays nothing.
		soundIndex = Random.Range (0, 3);
		if (Station == 1) {
			StationOneAnnouncement.clip = StationSound [soundIndex];
			StationOneAnnouncement.Play ();
		}

		else if (Station == 2) {
			StationTwoAnnouncement.clip = StationSound [soundIndex];
			StationTwoAnnouncement.Play ();
		} 
		   
		else if (Station == 3) {
			StationThreeAnnouncement.clip = StationSound [soundIndex];
			StationThreeAnnouncement.Play ();

		} 

		else if (Station == 5) {
			StationFiveAnnouncement.clip = StationSound [soundIndex];
			StationFiveAnnouncement.Play ();
		}

	}


	//Background Music
	void SetBgMusic()
	{
		// The upper bound is exclusive, so this picks clip 0 or 1 and BackGroundMusics needs at
		// least two entries.
		musicIndex = Random.Range(0,2);
		BackGroundMusic.clip = BackGroundMusics[musicIndex];
		BackGroundMusic.Play();
	}

	//3D Camera View
	 
	public void OnChangeCamView()
	{
		 
		// Cycles cockpit, orbit, passenger view, then cockpit again; each step turns off the
		// camera the previous step turned on before enabling the next one.
		if (camIndex==0)
		{
			GameObject.Find("CockpitCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("OrbitCam").gameObject.GetComponent<Camera>().enabled = true;
			camIndex++;
		}
		else if (camIndex==1)
		{
			GameObject.Find("OrbitCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("PassengerViewCam").gameObject.GetComponent<Camera>().enabled = true;
			camIndex++;
		}
		else if (camIndex==2)
		{
			GameObject.Find("PassengerViewCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("CockpitCam").gameObject.GetComponent<Camera>().enabled = true;
			camIndex=0;
		}
	}

	//Back to home screen
	public void OnHomeClick()
	{
		
		AdsScript.RemoveTopLeftBanner();
		AdsScript.RemoveTopRightBanner();
		// Goes to the Loading scene, not MainMenu, and leaves the "Level" pref unchanged.
		Application.LoadLevel ("Loading");

	}

	//Snow effect for the snow environment

	void ChangeTexturesForSnow()
	{
		// Builds one splat layer per snow texture, in array order, and replaces all of the
		// terrain's layers with them; an empty SnowTex leaves the terrain with no layers.
		SplatPrototype[] Splat = new SplatPrototype[SnowTex.Length];
		for (int i = 0; i < SnowTex.Length; i++)
		{
			Splat [i] = new SplatPrototype();
			Splat [i].texture = SnowTex [i];
		}

		trn.terrainData.splatPrototypes = Splat;
		// Sets the light to a fixed 0.5 whatever its earlier intensity was.
		GameObject.Find ("Directional Light").GetComponent<Light> ().intensity = 0.5f;
	}

	//set the slider for game througout the game
	public void OnPlayClick()
	{
		// Hides the instructions for every level; only levels 1 and 2 add hand pointers, and level
		// 2 also points at the load button.
		InstructionPanel.SetActive (false);
		LoadPassengerText.SetActive (false);
		if (PlayerPrefs.GetInt("Level") == 1 )
		{
			SliderHand.SetActive (true);
		}

		else if (PlayerPrefs.GetInt("Level") == 2 )
		{
			SliderHand.SetActive (true);
			LoadPassengerHand.SetActive (true);
		}
	}

	public void OnTrainControlTutorialPlayClick()
	{
		InstructionPanel.SetActive (false);
		// Restores normal time in case the instruction panel was shown while the game was paused.
		Time.timeScale = 1;
	}


	//on level replay
	public void OnLevelCompleteReplay()
	{
		// Stores the level number minus one and reloads GamePlay, so Awake builds the lower level.
		// For example, a stored 5 becomes 4, and level 4's stations and tracks are set up. A
		// stored 1, or any value outside 2 to 15, is left unchanged. The hand pointers switched on
		// here belong to the scene being unloaded.
		if (PlayerPrefs.GetInt("Level") == 2)
		{
			SliderHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 1);
		}

		else if (PlayerPrefs.GetInt("Level") == 3 )
		{
			
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 2);
		}

		else if (PlayerPrefs.GetInt("Level") == 4 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 3);
		}

		else if (PlayerPrefs.GetInt("Level") == 5 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 4);
		}

		else if (PlayerPrefs.GetInt("Level") == 6 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 5);
		}

		else if (PlayerPrefs.GetInt("Level") == 7 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 6);
		}

		else if (PlayerPrefs.GetInt("Level") == 8 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 7);
		}

		else if (PlayerPrefs.GetInt("Level") == 9 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 8);
		}

		else if (PlayerPrefs.GetInt("Level") == 10 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 9);
		}

		else if (PlayerPrefs.GetInt("Level") == 11 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 10);
		}

		else if (PlayerPrefs.GetInt("Level") == 12 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 11);
		}

		else if (PlayerPrefs.GetInt("Level") == 13 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 12);
		}

		else if (PlayerPrefs.GetInt("Level") == 14 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 13);
		}

		else if (PlayerPrefs.GetInt("Level") == 15 )
		{
			LoadPassengerHand.SetActive (true);
			PlayerPrefs.SetInt ("Level", 14);
		}

		AdsScript.RemoveBottomRightBanner();
		AdsScript.RemoveTopRightBanner();
		Application.LoadLevel ("GamePlay");
	}

	 
}
