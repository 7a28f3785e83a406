/*
 * Plays levels through the harness and checks what happens during a drive. It covers passenger
 * boarding, the countdown, the signals, the landslide and check post, the tutorial pause,
 * derailing on a turn and the two endings, a barrier hit or a station stop. Each test calls Play
 * first and then moves game time only through Run, so every timing asserted is measured from the
 * last command. Ads, prefs and Time.timeScale are shared static state that the tests read after an
 * ending.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenFulcrum.Track;

public class DriveTests : Harness
{
	/// <summary>
	/// The three door animators that every boarding group enables and later closes.
	/// </summary>
	static readonly string[] Doors = { "AnimatedDoor", "AnimatedDoor2", "AnimatedDoorBack" };

	/// <summary>
	/// The state once boarding is over and driving can start: the cockpit camera is on and the
	/// throttle and camera buttons are active.
	/// </summary>
	static void AssertDriveReady () =>
		Assert.True (Get<Camera> ("CockpitCam").enabled && Shown ("RaceBrakeButtons") && Shown ("ChangeCamBtn"));

	[Fact]
	public void OnePassengerWalksTheWaypointsInOrderAndSits ()
	{
		Play (5);
		Run ("tap PlayUI.LoadPassenger");
		var walker = Any ("MovingPassenger");
		Assert.True (walker.GetComponent<Animator> ().GetBool ("Walk") && walker.GetComponent<WayPointMove> ().enabled);
		Assert.True (Get<Camera> ("PassengerCam").enabled && Get<Animator> ("AnimatedDoor").enabled);
		Assert.True (!Shown ("RaceBrakeButtons") && !Shown ("LoadPassenger"));
		// Waypoint positions are read before the walk starts; they are compared against the
		// walker's position on each sampled frame.
		var points = new[] { "Waypoint1", "Waypoint2", "Waypoint3" }.Select (n => Any (n).transform.position).ToArray ();
		// Each visit: the waypoint within 0.5, the frames spent there, the facing on arrival.
		var visits = new System.Collections.Generic.List<(int at, int frames, Vector3 facing)> ();
		// 150 steps of 0.02 s sample three seconds of game time.
		for (int frame = 0; frame < 150; frame++) {
			Run ("wait 0.02");
			// FindIndex gives -1 while the walker is more than 0.5 from every waypoint, so frames
			// spent between waypoints are not recorded.
			int at = System.Array.FindIndex (points, p => (p - walker.transform.position).magnitude < 0.5f);
			// Consecutive frames at the same waypoint add up into one visit. Coming back to a
			// waypoint after leaving it would add a second entry and fail the order check.
			if (at >= 0 && visits.Count > 0 && visits [^1].at == at)
				visits [^1] = (at, visits [^1].frames + 1, visits [^1].facing);
			else if (at >= 0)
				visits.Add ((at, 1, walker.transform.rotation * new Vector3 (0, 0, 1)));
		}
		Assert.Equal (new[] { 0, 1, 2 }, visits.Select (v => v.at));
		// 25 frames of 0.02 s make at least half a second of waiting at each of the first two
		// waypoints. The last one is not checked because sampling can end while the walker is
		// still there.
		Assert.True (visits [0].frames >= 25 && visits [1].frames >= 25);
		// Facing is the rotation applied to the forward axis (0,0,1): at the second waypoint the
		// walker faces close to +x, at the last close to +z.
		Assert.True (visits [1].facing.x > 0.9f && visits [2].facing.z > 0.9f);
		Run ("enter Seat MovingPassenger");
		var animator = walker.GetComponent<Animator> ();
		Assert.True (animator.GetBool ("Sit") && !animator.GetBool ("Walk"));
		// Any also finds inactive objects, so a null result means the seat object no longer
		// exists.
		Assert.True ((walker.transform.position - points [2]).magnitude < 1e-4f && Any ("Seat") == null);
		Assert.Null (walker.GetComponent<WayPointMove> ());
		Assert.True (Get<Animator> ("AnimatedDoor").GetBool ("DoorClose"));
		AssertDriveReady ();
	}

	[Fact]
	public void GroupOfLevelThreeBoardsAndFemaleSitsOnTheSeat ()
	{
		// Level 9 uses the level-3 passenger group.
		Play (9);
		Run ("tap PlayUI.LoadPassenger");
		Assert.True (Doors.All (d => Get<Animator> (d).enabled) && Get<Animator> ("PassengersLevel3").enabled);
		Assert.True (new[] { "Female", "Male", "Male2" }.All (p => Get<Animator> (p).GetBool ("Walk")));
		Assert.False (Shown ("RaceBrakeButtons"));
		var female = Any ("Female");
		var seat = GameObject.Find ("Seat").transform;
		// The starting distance to the seat, used later to check that the female has moved toward
		// it.
		float away = (seat.position - female.transform.position).magnitude;
		Run ("wait 3");
		Assert.True (!Shown ("Male") && !Shown ("Male2") && female.GetComponent<WalkAndSit> ().enabled);
		Assert.True (Doors.All (d => Get<Animator> (d).GetBool ("DoorClose")));
		Run ("wait 1");
		Assert.True ((seat.position - female.transform.position).magnitude < away - 0.9f);
		// Four seconds after the tap, driving is not ready yet; it is ready by six seconds.
		Assert.False (Get<Camera> ("CockpitCam").enabled && Shown ("RaceBrakeButtons"));
		Run ("wait 2");
		AssertDriveReady ();
		Run ("enter Seat Female");
		Assert.True (female.GetComponent<Animator> ().GetBool ("Sit") && female.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (female.transform.parent == seat && !female.GetComponent<CapsuleCollider> ().enabled && !seat.GetComponent<BoxCollider> ().enabled);
		// The seat moves after she sits, and she has to follow it because she is parented to it.
		seat.position += new Vector3 (5, 0, 0);
		Run ("wait 1");
		Assert.True ((seat.position - female.transform.position).magnitude < 1e-4f);
	}

	/// <summary>
	/// Levels 14 and 11 use the groups of levels 4 and 6; last names the group member whose walk
	/// flag is checked.
	/// </summary>
	[Theory]
	[InlineData (14, "PassengersLevel4", "Male3")]
	[InlineData (11, "PassengersLevel6", "Male2")]
	public void GroupsOfLevelsFourAndSixBoardAndAllGo (int level, string group, string last)
	{
		Play (level);
		Run ("tap PlayUI.LoadPassenger");
		Assert.True (Doors.All (d => Get<Animator> (d).enabled) && Get<Animator> (group).enabled && Get<Animator> (last).GetBool ("Walk"));
		Run ("wait 3");
		// After three seconds no passenger exists at all, not even inactive, so these groups are
		// removed rather than seated.
		Assert.True (new[] { "Female", "Male", "Male2", "Male3", "Male4" }.All (p => Any (p) == null));
		Assert.True (Doors.All (d => Get<Animator> (d).GetBool ("DoorClose")));
		Assert.False (Shown ("RaceBrakeButtons"));
		Run ("wait 2");
		AssertDriveReady ();
	}

	[Fact]
	public void CountdownAtZeroShowsTimesUpAndStopsTheGame ()
	{
		Play (6);
		// The countdown text stays empty for five seconds after the tap. It then starts from level
		// 6's 130 seconds: "129" at 6 s, "1" at 134 s, and "0" together with the fail panel at 135
		// s.
		Run ("tap PlayUI.LoadPassenger", "wait 5");
		Assert.Equal ("", Get<Text> ("TimeText").text);
		Run ("wait 1");
		Assert.Equal ("129", Get<Text> ("TimeText").text);
		Run ("wait 128");
		Assert.False (Shown ("LevelFailPanel"));
		string printed = Run ("wait 1");
		Assert.Equal ("0", Get<Text> ("TimeText").text);
		Assert.True (Shown ("LevelFailPanel") && Get<Text> ("TimesUpText").enabled && !Get<Text> ("HitBarrierText").enabled);
		// A failed run shows the native ad at top right and hides the top-left banner.
		Assert.True (AdsScript.Showing.Contains ("TopRightNativeAd") && !AdsScript.Showing.Contains ("TopLeftBanner"));
		Assert.Contains ("Ad: ShowAdOnLevelFail", printed);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void SignalsStartTheBarriersAndOpenFiveSecondsAfterTheSignalIsReached ()
	{
		// On level 4, entering the first signal starts both barriers. At 4.9 s after reaching it
		// the last light is still red; at 5.0 s all four lights are green and both barriers open.
		Play (4);
		Run ("enter Signal");
		Assert.True (Get<Animator> ("SignalBarrier").enabled && Get<Animator> ("Signal2Barrier").enabled);
		Run ("enter ReachSignal", "wait 4.9");
		Assert.True (Get<Animator> ("PassingTrain").enabled && Get<Light> ("SignalLight4").color.Equals (Color.red));
		Run ("wait 0.1");
		Assert.True (new[] { "SignalLight", "SignalLight2", "SignalLight3", "SignalLight4" }.All (l => Get<Light> (l).color.Equals (Color.green)));
		Assert.True (Get<Animator> ("SignalBarrier").GetBool ("SignalOpen") && Get<Animator> ("Signal2Barrier").GetBool ("SignalOpen"));

		// Play is called again within the test, which reloads the game into level 6.
		Play (6);
		Run ("enter Signal2");
		Assert.True (Get<Animator> ("SignalBarrier").enabled && !Get<Animator> ("Signal2Barrier").enabled);
		Run ("enter ReachSignal2", "wait 5");
		Assert.True (Get<Animator> ("PassingTrain2").enabled && Get<Animator> ("SignalBarrier").GetBool ("SignalOpen"));
		Assert.True (Get<Light> ("SignalLight2").color.Equals (Color.green) && Get<Light> ("SignalLight3").color.Equals (Color.red));
	}

	[Fact]
	public void LandslideAndCheckPost ()
	{
		// Level 7 is played in scenery 2, the one that includes the check post.
		Play (7, 2);
		Run ("enter LandSliding");
		Assert.True (Get<Text> ("LandSlidingText").enabled && !Get<Rigidbody> ("RockSlide").isKinematic && !Get<Rigidbody> ("RockSlide2").isKinematic);
		Run ("wait 3");
		Assert.False (Get<Text> ("LandSlidingText").enabled);
		Run ("enter CheckPost");
		Assert.True (Get<Text> ("CheckPostText").enabled && Get<Animator> ("CheckPostBarrier").enabled && Get<Light> ("SignalLightCP").color.Equals (Color.red));
		// The check post works like the signals: at 4.9 s after it is reached the second light is
		// still red, and at 5.0 s both lights are green and the barrier opens.
		Run ("enter ReachCheckPost", "wait 4.9");
		Assert.True (!Get<Text> ("CheckPostText").enabled && Get<Light> ("SignalLightCP2").color.Equals (Color.red));
		Run ("wait 0.1");
		Assert.True (Get<Light> ("SignalLightCP").color.Equals (Color.green) && Get<Light> ("SignalLightCP2").color.Equals (Color.green));
		Assert.True (Get<Animator> ("CheckPostBarrier").GetBool ("SignalOpen"));
	}

	[Fact]
	public void TutorialTriggerPausesWithTheSpeedLimitHintOnce ()
	{
		Play (2);
		Run ("enter Tutorial");
		// The tutorial trigger is gone after its first use, so it can pause the game only once.
		Assert.True (Shown ("SpeedLimitHint") && Shown ("InstructionPanel") && Shown ("PlayButton") && Any ("TutorialCollider") == null);
		Assert.Equal (0, Time.timeScale);
		Run ("tap PlayUI.OnTrainControlTutorialPlayClick");
		Assert.False (Shown ("InstructionPanel"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void OverTwentyFiveOnATurnDerailsAndFailsThreeSecondsLater ()
	{
		Play (1);
		// Pressing for 2.4 s brings the slider to exactly 25. At that value the first turn leaves
		// the train on its rail, and 0.1 s later, still pressing, the third turn derails it.
		Run ("press", "wait 2.4", "enter TurnCollider1");
		Assert.Equal (25f, Get<Slider> ("RaceBrakeButtons").value);
		Assert.True (!Get<Camera> ("TurnColliderOneCam").enabled && Get<TrackCart> ("Train").enabled);
		Run ("wait 0.1", "enter TurnCollider3");
		Assert.True (Get<Camera> ("TurnColliderThreeCam").enabled && Get<AudioSource> ("Directional Light").isPlaying);
		// Disabling TrackCart on the engine and on both cars releases them from the rail; the
		// cars' box colliders are enabled.
		Assert.True (new[] { "Train", "TrainCar1", "TrainCar2" }.All (t => !Get<TrackCart> (t).enabled));
		Assert.True (Get<BoxCollider> ("TrainCar1").enabled && Get<BoxCollider> ("TrainCar2").enabled);
		// The fail panel appears exactly three seconds after the derailment.
		Run ("wait 2.9");
		Assert.False (Shown ("LevelFailPanel"));
		Run ("wait 0.1");
		Assert.True (Shown ("LevelFailPanel") && Get<Text> ("SpeedLimitText").enabled && !Shown ("SpeedLimitHint"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void HittingABarrierFailsAndOnlyTheFirstEndingShowsAPanel ()
	{
		Play (1);
		string printed = Run ("hit Barrier");
		Assert.True (Get<AudioSource> ("Directional Light").isPlaying && Shown ("LevelFailPanel") && Get<Text> ("HitBarrierText").enabled);
		Assert.Contains ("Ad: ShowAdOnLevelFail", printed);
		Assert.Equal (new[] { "TopRightBanner" }, AdsScript.Showing);
		Assert.Equal (0, Time.timeScale);
		// A stop after the barrier crash neither completes the level nor raises the saved level,
		// because the first ending wins.
		Run ("stay StopPoint 102");
		Assert.False (Shown ("LevelCompletePanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void StoppingAtTheStationCompletesAndUnlocksTheNextLevel ()
	{
		Play (4);
		// This stay does not complete the level, while the next one does; the completed stop point
		// is then removed.
		Run ("stay StopPoint 101");
		Assert.False (Shown ("LevelCompletePanel"));
		string printed = Run ("stay StopPoint 1");
		Assert.True (Shown ("LevelCompletePanel") && Any ("StopPoint") == null);
		Assert.Contains ("Ad: ShowAdOnLevelCompleteOrPause", printed);
		Assert.Equal (new[] { "TopRightBanner" }, AdsScript.Showing);
		Assert.Equal (0, Time.timeScale);
		// Completing level 4 saves level 5 and marks level five as unlocked.
		Assert.Equal ((5, "T"), (PlayerPrefs.GetInt ("Level"), PlayerPrefs.GetString ("LevelFiveUnlock")));
		Run ("tap PlayUI.OnNextLevelClick");
		Assert.True (Shown ("LevelsPanel") && Get<Button> ("Level5").enabled && !Get<Button> ("Level6").enabled);
		// Starting again from the loading screen rebuilds the menu from prefs, so level 5 stays
		// open and its lock image stays hidden.
		Player.Start ();
		Run ("wait 4");
		Assert.True (Get<Button> ("Level5").enabled && !Any ("Level5").transform.Find ("LockImage").gameObject.activeSelf);
	}
}
