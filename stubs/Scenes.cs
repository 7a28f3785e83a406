// Stand-in for the game's Unity scenes and prefabs, which are not part of the scripts. Each scene
// is built blank: only the objects that the scripts look up by name or have wired into their
// public fields, with the components and active states that the code assumes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using ZenFulcrum.Track;

public static class Scenes
{
	/// <summary>The menu's mixer asset; it lives as long as the program.</summary>
	public static AudioMixer Mixer;

	public static void Register ()
	{
		Mixer = Asset<AudioMixer> ("MainMixer");
		Mixer.SetFloat ("Music", 0);
		Engine.Scenes ["Loading"] = () => Add<Loading> (Obj ("Loading"));
		Engine.Scenes ["MainMenu"] = BuildMainMenu;
		Engine.Scenes ["GamePlay"] = BuildGamePlay;
		foreach (var name in new[] { "LevelTwoThings", "LevelFiveThings", "LevelEightThings" })
			Resources.Prefabs [name] = () => Obj (name);
		Resources.Prefabs ["LevelThreeThings"] = () => Passengers ("LevelThreeThings", "PassengersLevel3", true);
		Resources.Prefabs ["LevelSevenThings"] = () => Passengers ("LevelSevenThings", "PassengersLevel3", true);
		Resources.Prefabs ["LevelFourThings"] = () => Passengers ("LevelFourThings", "PassengersLevel4", false, "Male3", "Male4");
		Resources.Prefabs ["LevelSixThings"] = () => Passengers ("LevelSixThings", "PassengersLevel6", false);
	}

	static void BuildMainMenu ()
	{
		var canvas = Obj ("Canvas");
		var sound = Obj ("Sound", Obj ("MainMenuPanel", canvas));
		Sprite soundOn = Asset<Sprite> ("SoundOn"), soundOff = Asset<Sprite> ("SoundOff");
		Add<Image> (sound).sprite = soundOn;
		var levels = Obj ("LevelsPanel", canvas, false);
		var pages = new[] { Obj ("level1to9", levels), Obj ("level10to15", levels, false) };
		Obj ("Next", levels);
		Obj ("Back", levels, false);
		// Levels 2 to 15, locked: the Button off and its LockImage showing.
		Button[] buttons = Enumerable.Range (2, 14).Select (level => {
			var button = Obj ("Level" + level, pages [level <= 9 ? 0 : 1]);
			Obj ("LockImage", button);
			return Add<Button> (button, false);
		}).ToArray ();
		Obj ("EnvironmentPanel", canvas, false);
		Obj ("LoadingPanel", canvas, false);
		Obj ("Train");
		Wire (Add<MainMenu> (canvas), "LevelButtons", buttons, "sound", Add<Button> (sound), "soundOn", soundOn, "soundOff", soundOff,
			"audio", Mixer, "TrainMainColor", Asset<Material> ("TrainMainColor"), "TrainFrontColor", Asset<Material> ("TrainFrontColor"));
	}

	static void BuildGamePlay ()
	{
		foreach (var name in new[] { "CityEnvironment", "DesertEnvironment", "ForestEnvironment", "TrainStationTwo", "TrainStationThree",
			"TrainStationFive", "TrackOne", "TrackTwo", "TrackThree", "TrackFour", "LevelOne" })
			Obj (name, null, false);
		Obj ("StationOne");
		foreach (var name in new[] { "PassingTrain", "PassingTrain2" })
			Add<Animator> (Obj (name, null, false), false);
		var checkPost = Obj ("CheckPost", null, false);
		Add<Animator> (Obj ("CheckPostBarrier", checkPost), false);
		Add<Light> (Obj ("SignalLightCP", checkPost));
		Add<Light> (Obj ("SignalLightCP2", checkPost));
		Add<BoxCollider> (Obj ("TutorialCollider", null, false, "Tutorial"));
		foreach (var name in new[] { "SignalBarrier", "Signal2Barrier" })
			Add<Animator> (Obj (name), false);
		foreach (var name in new[] { "SignalLight", "SignalLight2", "SignalLight3", "SignalLight4" })
			Add<Light> (Obj (name)).color = Color.red;
		foreach (var name in new[] { "RockSlide", "RockSlide2" })
			Add<Rigidbody> (Obj (name)).isKinematic = true;

		var train = Obj ("Train");
		Add<TrackCart> (train);
		Add<BoxCollider> (train);
		foreach (var name in new[] { "CockpitCam", "OrbitCam", "PassengerViewCam", "TurnColliderOneCam", "TurnColliderTwoCam", "TurnColliderThreeCam", "TurnColliderFourCam" })
			Add<Camera> (Obj (name, train), name == "CockpitCam");
		Add<Animator> (Obj ("AnimatedDoor", train), false);
		foreach (var (car, door) in new[] { ("TrainCar1", "AnimatedDoor2"), ("TrainCar2", "AnimatedDoorBack") }) {
			var go = Obj (car, train);
			Add<TrackCart> (go);
			Add<BoxCollider> (go, false);
			Add<Animator> (Obj (door, go), false);
		}

		var sun = Obj ("Directional Light");
		Add<Light> (sun);
		Add<AudioSource> (sun).clip = Asset<AudioClip> ("Crash");
		var terrain = Add<Terrain> (Obj ("Terrain"));
		terrain.terrainData.splatPrototypes = Assets<Texture2D> ("Grass", "Sand", "Rock").Select (t => new SplatPrototype { texture = t }).ToArray ();
		foreach (var name in new[] { "StationOneAnnouncement", "StationTwoAnnouncement", "StationThreeAnnouncement", "StationFiveAnnouncement", "BackGroundMusic" })
			Add<AudioSource> (Obj (name));

		var canvas = Obj ("Canvas");
		var play = Obj ("PlayPanel", canvas);
		Add<Button> (Obj ("LoadPassenger", play));
		Add<Text> (Obj ("TimeText", play));
		var throttle = Obj ("RaceBrakeButtons", play);
		var slider = Add<Slider> (throttle);
		slider.maxValue = 50;
		Add<Text> (Obj ("SpeedText", throttle)).text = "0";
		Add<Button> (Obj ("ChangeCamBtn", play, false));
		foreach (var name in new[] { "LoadPassengerHand", "SliderHand", "LoadPassengerText", "AttachEngineText" })
			Obj (name, play, false);
		var speedLimitHint = Obj ("SpeedLimitHint", play, false);
		foreach (var name in new[] { "LandSlidingText", "CheckPostText" })
			Add<Text> (Obj (name, play), false);
		Obj ("PlayButton", Obj ("InstructionPanel", canvas, false), false);
		Obj ("PausePanel", canvas, false);
		var fail = Obj ("LevelFailPanel", canvas, false);
		foreach (var name in new[] { "TimesUpText", "HitBarrierText", "SpeedLimitText" })
			Add<Text> (Obj (name, fail), false);
		Obj ("LevelCompletePanel", canvas, false);

		// The walker of the levels that board one passenger, with its waypoints and seat.
		var station = Obj ("TrainStationOne", null, false);
		var walker = Obj ("MovingPassenger", station);
		Add<Animator> (walker);
		Add<CharacterController> (walker);
		Add<Camera> (Obj ("PassengerCam", walker), false);
		Transform[] waypoints = new[] { new Vector3 (0, 0, 2), new Vector3 (2, 0, 2), new Vector3 (2, 0, 4) }.Select ((p, n) => {
			var point = Obj ("Waypoint" + (n + 1), station).transform;
			point.position = p;
			return point;
		}).ToArray ();
		var seat = Obj ("Seat", station, true, "Seat");
		Add<BoxCollider> (seat);
		seat.transform.position = waypoints [2].position;

		Wire (Add<PlayUI> (canvas), "trn", terrain, "SpeedSlider", slider, "TreeMat", Asset<Material> ("TreeMat"), "SnowTree", Asset<Texture> ("SnowTree"),
			"SnowTex", Assets<Texture2D> ("Snow1", "Snow2", "Snow3"), "StationSound", Assets<AudioClip> ("Announcement1", "Announcement2", "Announcement3"),
			"BackGroundMusics", Assets<AudioClip> ("Music1", "Music2"),
			"CitySky", Asset<Material> ("CitySky"), "DesertSky", Asset<Material> ("DesertSky"), "MountainSky", Asset<Material> ("MountainSky"));
		Wire (Add<GamePlay> (train), "SpeedLimitText", speedLimitHint, "SpeedSlider", slider);
		Wire (Add<Race> (throttle), "RaceBrakeSlider", slider);
		Wire (Add<WayPointMove> (walker, false), "waypoint", waypoints, "pauseDuration", 0.5f);
	}

	/// <summary>A level's passenger group: Female walks to the Seat where the group has one; the others only walk.</summary>
	static GameObject Passengers (string prefab, string group, bool seat, params string[] more)
	{
		var root = Obj (prefab);
		var people = Obj (group, root);
		Add<Animator> (people, false);
		var female = Obj ("Female", people);
		Add<Animator> (female);
		Add<WalkAndSit> (female, false);
		Add<Rigidbody> (female);
		Add<CapsuleCollider> (female);
		foreach (var name in new[] { "Male", "Male2" }.Concat (more))
			Add<Animator> (Obj (name, people));
		if (seat) {
			var s = Obj ("Seat", root, true, "Seat");
			Add<BoxCollider> (s);
			s.transform.position = new Vector3 (1, 0, 2);
		}
		return root;
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject (name) { tag = tag };
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive (active);
		return go;
	}

	static T Add<T> (GameObject go, bool enabled = true) where T : Component, new()
	{
		var c = go.AddComponent<T> ();
		if (c is Behaviour b)
			b.enabled = enabled;
		if (c is Collider k)
			k.enabled = enabled;
		return c;
	}

	static T Asset<T> (string name) where T : UnityEngine.Object, new() => new T { name = name };
	static T[] Assets<T> (params string[] names) where T : UnityEngine.Object, new() => names.Select (Asset<T>).ToArray ();

	/// <summary>
	/// Sets each public field of a script: to the given value, else to the scene object of the
	/// field's name (or its component of the field's type). A reference left unset throws.
	/// </summary>
	static void Wire (Component script, params object[] given)
	{
		var values = new Dictionary<string, object> ();
		for (int n = 0; n < given.Length; n += 2)
			values [(string)given [n]] = given [n + 1];
		foreach (var field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (!values.TryGetValue (field.Name, out var value)) {
				if (field.FieldType.IsValueType)
					continue;
				var named = Engine.All ().FirstOrDefault (g => g.name == field.Name);
				value = typeof(Component).IsAssignableFrom (field.FieldType) ? named?.GetComponent (field.FieldType) : (object)named;
			}
			// An unset reference throws here while the scene is built, unlike Unity, which leaves
			// an unassigned field null until it is used.
			field.SetValue (script, value ?? throw new InvalidOperationException (script.GetType ().Name + "." + field.Name + " is not wired"));
		}
	}
}
