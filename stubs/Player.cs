// Stand-in for the Unity player: it starts the game on the "Loading" scene and plays it from
// typed commands, one a line on standard input, in frames of 0.02 s. Touch, the physics and the
// screen are the commands; see the README.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenFulcrum.Track;

public static class Player
{
	public static void Main ()
	{
		Start ();
		for (string line; (line = Console.ReadLine ()) != null;)
			Command (line);
	}

	/// <summary>Starts the program afresh: the saved prefs read again and "Loading" loaded.</summary>
	public static void Start ()
	{
		Engine.Reset ();
		PlayerPrefs.Reload ();
		PlayUI.IsNextLevelButtonClick = false;
		AdsScript.Showing.Clear ();
		Scenes.Register ();
		Engine.Load ("Loading");
	}

	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.FirstOrDefault ()) {
			case null:
				return;
			case "wait":
				for (int n = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / Engine.FrameTime); n > 0; n--)
					Engine.Frame ();
				return;
			case "tap":
				Tap (words [1].Split ('.'), words.Skip (2).Select (a => (object)int.Parse (a)).ToArray ());
				break;
			case "press":
			case "release":
				var race = Engine.Scripts ().OfType<Race> ().FirstOrDefault ();
				if (race == null)
					Console.WriteLine ("The throttle is not on the screen.");
				else
					Engine.Send (race, words [0] == "press" ? "OnPointerDown" : "OnPointerUp", new PointerEventData ());
				break;
			case "enter":
			case "stay":
			case "hit":
				Physics (words [0], words [1], words [0] == "stay" ? int.Parse (words [2]) : 1, words.ElementAtOrDefault (words [0] == "stay" ? 3 : 2));
				break;
			case "show":
				Show ();
				return;
			default:
				Console.WriteLine ("Unknown command: " + line);
				return;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine ("Bad command: " + line);
		}
		Engine.EndFrame ();
	}

	/// <summary>Calls the handler as its button would, on the active object that holds the script.</summary>
	static void Tap (string[] handler, object[] args)
	{
		var script = Engine.Scripts ().FirstOrDefault (s => s.GetType ().Name == handler [0]);
		var method = script?.GetType ().GetMethod (handler.Last ());
		if (handler.Length != 2 || method == null || method.GetParameters ().Length != args.Length)
			Console.WriteLine ("Nothing on the screen to tap for " + string.Join (".", handler) + " with " + args.Length + " argument(s).");
		else
			Engine.Send (script, method.Name, args);
	}

	/// <summary>
	/// The object (by default the train) enters the trigger tagged tag, stays in it for steps
	/// physics steps of a frame each, or hits it; a blank object with the tag stands in where the
	/// scene has none active.
	/// </summary>
	static void Physics (string kind, string tag, int steps, string objectName)
	{
		var mover = objectName == null ? Engine.Scripts ().OfType<GamePlay> ().FirstOrDefault ()?.gameObject : GameObject.Find (objectName);
		if (mover == null) {
			Console.WriteLine ("No active " + (objectName ?? "train") + ".");
			return;
		}
		var other = Engine.All ().FirstOrDefault (g => g.activeInHierarchy && g.CompareTag (tag));
		if (other == null) {
			other = new GameObject (tag) { tag = tag };
			other.AddComponent<BoxCollider> ();
		}
		string message = kind == "hit" ? "OnCollisionEnter" : kind == "enter" ? "OnTriggerEnter" : "OnTriggerStay";
		for (int n = 0; n < steps && mover.activeInHierarchy && other.activeInHierarchy && !mover.destroyed && !other.destroyed; n++) {
			Touch (mover, message, kind == "hit" ? new Collision { gameObject = other } : (object)other.GetComponent<Collider> ());
			Touch (other, message, kind == "hit" ? new Collision { gameObject = mover } : (object)mover.GetComponent<Collider> ());
			if (kind == "stay")
				Engine.Frame ();
		}
	}

	/// <summary>Physics messages reach disabled scripts too, as in Unity.</summary>
	static void Touch (GameObject go, string message, object arg)
	{
		foreach (var script in go.GetComponents<MonoBehaviour> ().Where (s => !s.destroyed))
			Engine.Send (script, message, arg);
	}

	/// <summary>Prints what a player sees and hears: each active object under its parent, then the sky, the music, the prefs and the ads.</summary>
	static void Show ()
	{
		Console.WriteLine ("Scene " + Engine.Scene + ", time scale " + Time.timeScale);
		foreach (var go in Engine.All ().Where (g => g.activeInHierarchy)) {
			int depth = 0;
			for (var p = go.transform.parent; p != null; p = p.parent)
				depth++;
			Console.WriteLine (new string (' ', 2 * depth + 2) + go.name + string.Concat (go.GetComponents<Component> ().Select (Seen)));
		}
		Console.WriteLine ("Skybox: " + (RenderSettings.skybox?.name ?? "none"));
		Console.WriteLine ("Music: " + (Scenes.Mixer.GetFloat ("Music", out float level) ? level : 0) + " dB");
		Console.WriteLine ("PlayerPrefs: " + string.Join (", ", PlayerPrefs.Values.Select (p => p.Key.Split (' ') [1] + "=" + p.Value)));
		Console.WriteLine ("Ads showing: " + string.Join (", ", AdsScript.Showing));
	}

	static string Seen (Component c) => c switch {
		Text t when t.enabled => " \"" + t.text + "\"",
		Slider s => " slider " + s.value,
		Camera k when k.enabled => " camera on",
		Animator a => " animator " + (a.enabled ? "on" : "off") + string.Concat (a.bools.Select (b => " " + b.Key + "=" + b.Value)),
		Light l => " light " + l.color + " intensity " + l.intensity,
		AudioSource a when a.isPlaying => " plays " + a.clip.name,
		Button b when !b.enabled => " button disabled",
		Terrain t => " textures " + string.Join (", ", t.terrainData.splatPrototypes.Select (p => p.texture.name)),
		_ => ""
	};
}
