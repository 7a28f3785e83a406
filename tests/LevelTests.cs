/*
 * Checks that each level and scenery builds the right world, and tests the play screen's controls.
 * Scenery checks look at the active environment, the sky, the terrain textures and the light.
 * Level checks look at the station, tracks, extra objects, the level prefab, the one playing
 * announcement, the hints and the countdown's starting value. The rest covers the instruction
 * panels, throttle behaviour, pause, restart, replay, going home and camera switching.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Harness
{
	/// <summary>
	/// Name lists for ShownOf, which keeps only the active names in list order, so each assertion
	/// compares an exact ordered set.
	/// </summary>
	static readonly string[] Environments = { "CityEnvironment", "DesertEnvironment", "ForestEnvironment" };
	static readonly string[] Stations = { "TrainStationOne", "TrainStationTwo", "TrainStationThree", "TrainStationFive" };
	static readonly string[] Tracks = { "TrackOne", "TrackTwo", "TrackThree", "TrackFour" };

	static string[] ShownOf (string[] names) => names.Where (Shown).ToArray ();

	[Theory]
	[InlineData (1, "CityEnvironment", "CitySky")]
	[InlineData (2, "DesertEnvironment", "DesertSky")]
	[InlineData (3, "ForestEnvironment", "MountainSky")]
	[InlineData (4, "ForestEnvironment", "MountainSky")]
	public void EachSceneryShowsItsWorldAndSky (int environment, string world, string sky)
	{
		// The level is fixed at 3 and only the scenery varies. Sceneries 3 and 4 share the forest
		// and its sky, and 4 adds snow textures and a light at half intensity.
		Play (3, environment);
		Assert.Equal (new[] { world }, ShownOf (Environments));
		Assert.Equal (sky, RenderSettings.skybox.name);
		bool snow = environment == 4;
		Assert.Equal (snow ? "Snow1 Snow2 Snow3" : "Grass Sand Rock",
			string.Join (" ", Get<Terrain> ("Terrain").terrainData.splatPrototypes.Select (p => p.texture.name)));
		Assert.Equal (snow ? 0.5f : 1f, Get<Light> ("Directional Light").intensity);
	}

	/// <summary>
	/// Each row gives level, scenery, station, active tracks, extras, prefab, announcement and
	/// countdown seconds. Several levels share a layout, for example 9 with 3 and 15 with 12, and
	/// level 7 has a check post only in scenery 2.
	/// </summary>
	[Theory]
	[InlineData (2, 2, "TrainStationOne", "TrackOne TrackTwo", "", "LevelTwoThings", "StationOneAnnouncement", 120)]
	[InlineData (3, 2, "TrainStationTwo", "TrackOne TrackTwo", "", "LevelThreeThings", "StationTwoAnnouncement", 150)]
	[InlineData (9, 2, "TrainStationTwo", "TrackOne TrackTwo", "", "LevelThreeThings", "StationTwoAnnouncement", 150)]
	[InlineData (4, 2, "TrainStationThree", "TrackTwo TrackThree", "PassingTrain", "LevelFourThings", "StationThreeAnnouncement", 150)]
	[InlineData (8, 2, "TrainStationThree", "TrackTwo TrackThree", "PassingTrain", "LevelFourThings", "StationThreeAnnouncement", 150)]
	[InlineData (14, 2, "TrainStationThree", "TrackTwo TrackThree", "PassingTrain", "LevelFourThings", "StationThreeAnnouncement", 150)]
	[InlineData (5, 2, "TrainStationOne", "TrackOne TrackTwo TrackThree", "PassingTrain", "LevelFiveThings", "StationOneAnnouncement", 150)]
	[InlineData (10, 2, "TrainStationOne", "TrackOne TrackTwo TrackThree", "PassingTrain", "LevelFiveThings", "StationOneAnnouncement", 150)]
	[InlineData (6, 2, "TrainStationFive", "TrackThree TrackFour", "PassingTrain2", "LevelSixThings", "StationFiveAnnouncement", 130)]
	[InlineData (11, 2, "TrainStationFive", "TrackThree TrackFour", "PassingTrain2", "LevelSixThings", "StationFiveAnnouncement", 130)]
	[InlineData (7, 2, "TrainStationTwo", "TrackTwo TrackThree", "PassingTrain CheckPost", "LevelSevenThings", "StationTwoAnnouncement", 150)]
	[InlineData (7, 1, "TrainStationTwo", "TrackTwo TrackThree", "PassingTrain", "LevelSevenThings", "StationTwoAnnouncement", 150)]
	[InlineData (13, 2, "TrainStationTwo", "TrackTwo TrackThree", "PassingTrain CheckPost", "LevelSevenThings", "StationTwoAnnouncement", 150)]
	[InlineData (12, 2, "TrainStationOne", "TrackOne TrackTwo TrackThree", "PassingTrain", "LevelEightThings", "StationOneAnnouncement", 150)]
	[InlineData (15, 2, "TrainStationOne", "TrackOne TrackTwo TrackThree", "PassingTrain", "LevelEightThings", "StationOneAnnouncement", 150)]
	public void EachLevelBuildsItsLayout (int level, int environment, string station, string tracks, string extras, string prefab, string announcement, int seconds)
	{
		Play (level, environment);
		Assert.Equal (new[] { station }, ShownOf (Stations));
		Assert.Equal (tracks, string.Join (" ", ShownOf (Tracks)));
		Assert.Equal (extras, string.Join (" ", ShownOf (new[] { "PassingTrain", "PassingTrain2", "CheckPost" })));
		Assert.True (Shown (prefab + "(Clone)"));
		// Exactly one announcement clip is playing, found among all objects, active or not.
		Assert.Equal (new[] { announcement }, Engine.All ().Select (g => g.GetComponent<AudioSource> ())
			.Where (a => a != null && a.isPlaying && a.clip.name.StartsWith ("Announcement")).Select (a => a.gameObject.name));
		Assert.True (Get<AudioSource> ("BackGroundMusic").isPlaying);
		Assert.Equal (level == 2, Shown ("LoadPassengerText") && Shown ("TutorialCollider"));
		// The passenger-loading hand appears at 4 s and only on levels above 2.
		Run ("wait 3.9");
		Assert.False (Shown ("LoadPassengerHand"));
		Run ("wait 0.1");
		Assert.Equal (level > 2, Shown ("LoadPassengerHand"));
		Run ("tap PlayUI.LoadPassenger", "wait 6");
		// Six seconds after boarding starts the timer shows one second less than its start, so 150
		// shows "149".
		Assert.Equal ((seconds - 1).ToString (), Get<Text> ("TimeText").text);
	}

	[Fact]
	public void LevelOneShowsTheEngineTextInstructionsAndThrottleAtOnce ()
	{
		Play (1);
		Assert.True (!Shown ("LoadPassenger") && !Shown ("StationOne"));
		Assert.True (Shown ("LevelOne") && Shown ("AttachEngineText") && Shown ("InstructionPanel") && Shown ("RaceBrakeButtons"));
		Assert.Equal ("TrackOne", string.Join (" ", ShownOf (Tracks)));
		Assert.True (Get<AudioSource> ("BackGroundMusic").isPlaying);
		// Level 1 has no boarding: the handler throws at its lookup, which is logged, and play goes on.
		Assert.Contains ("Error: NullReferenceException", Run ("tap PlayUI.LoadPassenger"));
		// On level 1 Play brings up the slider hand but no loading hand.
		Run ("tap PlayUI.OnPlayClick");
		Assert.True (!Shown ("InstructionPanel") && Shown ("SliderHand") && !Shown ("LoadPassengerHand"));
	}

	[Fact]
	public void LevelTwoShowsTheInstructionsAfterFiveSecondsAndPlayHidesThem ()
	{
		// On level 2 the instructions appear at 5 s, not at 4.9 s.
		Play (2);
		Run ("wait 4.9");
		Assert.False (Shown ("InstructionPanel"));
		Run ("wait 0.1");
		Assert.True (Shown ("InstructionPanel") && Shown ("LoadPassengerText"));
		Run ("tap PlayUI.OnPlayClick");
		Assert.True (!Shown ("InstructionPanel") && !Shown ("LoadPassengerText") && Shown ("SliderHand") && Shown ("LoadPassengerHand"));
	}

	[Fact]
	public void ThrottleRampsUpWhilePressedAndBrakesAfterRelease ()
	{
		Play (1);
		var slider = Get<Slider> ("RaceBrakeButtons");
		var speed = Get<Text> ("SpeedText");
		// The speed text is always four times the slider value, for example 6 and "24". Releasing
		// drops the value by one at once and braking keeps lowering it. After 5 s of braking it
		// holds at 0, and after a long press the same pattern continues from 50.
		Run ("press", "wait 0.5");
		Assert.Equal ((6f, "24"), (slider.value, speed.text));
		Run ("release");
		Assert.Equal ((5f, "20"), (slider.value, speed.text));
		Run ("wait 0.5");
		Assert.Equal ((4f, "16"), (slider.value, speed.text));
		Run ("wait 5");
		Assert.Equal ((0f, "0"), (slider.value, speed.text));
		Run ("press", "wait 5");
		Assert.Equal ((50f, "200"), (slider.value, speed.text));
		Run ("release", "press", "wait 0.5");
		Assert.Equal ((48f, "192"), (slider.value, speed.text));
		Run ("release", "wait 0.5");
		Assert.Equal ((46f, "184"), (slider.value, speed.text));
	}

	[Fact]
	public void PauseStopsTimeAndTheThrottleUntilResume ()
	{
		Play (1);
		// The slider reads 3 after 0.2 s of pressing, and it stays at 3 through a full second of
		// pause.
		Run ("tap PlayUI.OnPlayClick", "press", "wait 0.2", "tap PlayUI.OnPause", "wait 1");
		Assert.True (Shown ("PausePanel") && !Shown ("PlayPanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (3f, Get<Slider> ("RaceBrakeButtons").value);
		Run ("tap PlayUI.OnResume");
		Assert.True (!Shown ("PausePanel") && Shown ("PlayPanel"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RestartReplayAndHomeFromPause ()
	{
		Play (3);
		Run ("tap PlayUI.OnRestart");
		Assert.True (Engine.Scene == "GamePlay" && Shown ("LevelThreeThings(Clone)"));
		// Replay lowers the saved level by one before reloading, so a saved 5 replays level 4.
		PlayerPrefs.SetInt ("Level", 5);
		Run ("tap PlayUI.OnLevelCompleteReplay");
		Assert.Equal (4, PlayerPrefs.GetInt ("Level"));
		Assert.True (Shown ("LevelFourThings(Clone)"));
		// Going home from pause passes through the loading scene, which opens the menu after 4 s.
		Run ("tap PlayUI.OnPause", "tap PlayUI.OnHomeClick");
		Assert.Equal ("Loading", Engine.Scene);
		Run ("wait 4");
		Assert.True (Engine.Scene == "MainMenu" && Shown ("MainMenuPanel"));
	}

	[Fact]
	public void BothCameraButtonsCycleCockpitOrbitPassenger ()
	{
		Play (1);
		string[] cameras = { "CockpitCam", "OrbitCam", "PassengerViewCam" };
		// PlayUI's button cycles cockpit, orbit, passenger by enabling the cameras; after three
		// taps it is back on the cockpit.
		foreach (string expected in new[] { "OrbitCam", "PassengerViewCam", "CockpitCam" }) {
			Run ("tap PlayUI.OnChangeCamView");
			Assert.Equal (new[] { expected }, cameras.Where (c => Get<Camera> (c).enabled));
		}
		// GamePlay's button goes through the same cycle starting from the cockpit, but it
		// deactivates one camera object and activates the next.
		for (int n = 0; n < 3; n++) {
			Run ("tap GamePlay.OnChangeCamView");
			Assert.True (!Shown (cameras [n]) && Shown (cameras [(n + 1) % 3]));
		}
	}
}
