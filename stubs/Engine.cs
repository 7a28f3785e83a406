// Stand-in for the Unity engine's core (UnityEngine): objects, components, scenes, messages,
// coroutines, time and PlayerPrefs, run headless on Unity's rules. It renders nothing; the player
// program (Player.cs) prints the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj)
		{
			if (obj is GameObject go) {
				go.transform.Detach ();
				foreach (var g in Engine.Walk (go)) {
					g.destroyed = true;
					g.components.ForEach (c => c.destroyed = true);
				}
			} else if (obj is Component c && !(c is Transform)) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
			Engine.Purge ();
		}

		/// <summary>Copies a GameObject with its components and children into the scene, as "name(Clone)".</summary>
		public static Object Instantiate (Object original)
		{
			if (original == null)
				throw new ArgumentException ("The Object you want to instantiate is null.");
			var copy = Clone ((GameObject)original, null);
			copy.name += "(Clone)";
			return copy;
		}

		static GameObject Clone (GameObject from, Transform parent)
		{
			var go = new GameObject (from.name) { tag = from.tag };
			go.SetActive (from.activeSelf);
			go.transform.parent = parent;
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localRotation = from.transform.localRotation;
			foreach (var c in from.components.Where (c => !(c is Transform))) {
				var copy = c.Copy ();
				copy.gameObject = go;
				go.components.Add (copy);
			}
			foreach (var child in from.transform.children)
				Clone (child.gameObject, go.transform);
			return go;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		bool active = true;

		/// <summary>A new object is a root of the loaded scene, as in Unity.</summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.Roots.Add (this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			Engine.Purge ();
		}

		public bool CompareTag (string t) => tag == t;

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);

		/// <summary>The object first, then its children depth first; active objects only.</summary>
		public T GetComponentInChildren<T> () => Engine.Walk (this).Where (g => g.activeInHierarchy)
			.Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);

		/// <summary>Finds active objects only.</summary>
		public static GameObject Find (string name) => Engine.All ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal virtual Component Copy () => (Component)MemberwiseClone ();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Detach ();
				parentTransform = value;
				if (value == null)
					Engine.Roots.Add (gameObject);
				else
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		internal void Detach ()
		{
			if (parentTransform == null)
				Engine.Roots.Remove (gameObject);
			else
				parentTransform.children.Remove (this);
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		/// <summary>A direct child by name, inactive ones too.</summary>
		public Transform Find (string name) => children.FirstOrDefault (c => c.gameObject.name == name);

		public void LookAt (Transform target)
		{
			Vector3 forward = target.position - position;
			if (forward.magnitude > 0)
				rotation = Quaternion.LookRotation (forward);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal double resumeAt;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the named IEnumerator method up to its first yield, then once a frame after Update.</summary>
		public Coroutine StartCoroutine (string methodName)
		{
			var method = GetType ().GetMethod (methodName, Engine.Flags, null, Type.EmptyTypes, null);
			if (method == null || method.ReturnType != typeof(IEnumerator)) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var c = new Coroutine { owner = this, name = methodName, routine = (IEnumerator)method.Invoke (this, null) };
			Engine.Step (c);
			return c;
		}

		public void StopCoroutine (string methodName)
		{
			Engine.Coroutines.RemoveAll (c => c.owner == this && c.name == methodName);
		}
	}

	/// <summary>
	/// The stand-in's main loop: the loaded scene's objects, its running coroutines, the frame
	/// and the scene loads.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> Roots = new List<GameObject> ();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine> ();
		/// <summary>Scene builders by scene name.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		internal static double Now;
		static string pending;

		public static string Scene { get; private set; }

		/// <summary>Every object of the loaded scene, depth first, inactive ones too.</summary>
		public static IEnumerable<GameObject> All () => Roots.ToList ().SelectMany (Walk);

		internal static IEnumerable<GameObject> Walk (GameObject go) =>
			new[] { go }.Concat (go.transform.children.ToList ().SelectMany (t => Walk (t.gameObject)));

		/// <summary>The scripts on active objects, in scene order.</summary>
		internal static List<MonoBehaviour> Scripts () =>
			All ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		public static void Reset ()
		{
			Roots.Clear ();
			Coroutines.Clear ();
			Now = 0;
			pending = null;
			Time.timeScale = 1;
		}

		internal static void Request (string scene) => pending = scene;

		/// <summary>Replaces every object of the scene before, with its coroutines, by the named scene.</summary>
		public static void Load (string scene)
		{
			if (!Scenes.TryGetValue (scene, out var build)) {
				Debug.LogError ("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			All ().ToList ().ForEach (g => g.destroyed = true);
			Roots.Clear ();
			Coroutines.Clear ();
			RenderSettings.skybox = null;
			Scene = scene;
			Console.WriteLine ("Scene: " + scene);
			build ();
			EndFrame ();
		}

		/// <summary>One frame: Update on started scripts, then the coroutines whose wait is over, then the frame's end.</summary>
		public static void Frame ()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Now += Time.deltaTime;
			foreach (var s in Scripts ())
				if (s.enabled && s.started && !s.destroyed && s.gameObject.activeInHierarchy)
					Send (s, "Update");
			foreach (var c in Coroutines.ToList ())
				if (Coroutines.Contains (c) && Now >= c.resumeAt - 1e-4)
					Step (c);
			EndFrame ();
		}

		/// <summary>
		/// Loads a requested scene, then calls Awake on scripts first active and Start on enabled
		/// ones not started, before the next Update.
		/// </summary>
		public static void EndFrame ()
		{
			var scene = pending;
			pending = null;
			if (scene != null) {
				Load (scene);
				return;
			}
			for (bool again = true; again;) {
				again = false;
				foreach (var s in Scripts ().Where (s => !s.destroyed && s.gameObject.activeInHierarchy)) {
					if (!s.awoken) {
						s.awoken = again = true;
						Send (s, "Awake");
					} else if (s.enabled && !s.started) {
						s.started = again = true;
						Send (s, "Start");
					}
				}
			}
		}

		/// <summary>Calls a message by name, private methods too; an exception is logged and the frame goes on.</summary>
		public static void Send (MonoBehaviour target, string message, params object[] args)
		{
			var method = target.GetType ().GetMethod (message, Flags);
			if (method == null)
				return;
			try {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}

		internal static void Step (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
				more = false;
			}
			if (!more || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
				Coroutines.Remove (c);
				return;
			}
			// WaitForSeconds counts scaled time, so at timeScale 0 it never ends.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Now + w.seconds : Now;
			if (!Coroutines.Contains (c))
				Coroutines.Add (c);
		}

		/// <summary>A coroutine ends when its object is destroyed or deactivated.</summary>
		internal static void Purge () =>
			Coroutines.RemoveAll (c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time => (float)Engine.Now;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine ("Log: " + message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
		public static void LogException (Exception e) => Console.WriteLine ("Error: " + e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
	}

	public static class Application
	{
		public static void LoadLevel (string name) => SceneManagement.SceneManager.LoadScene (name);
		public static void OpenURL (string url) => Console.WriteLine ("Open: " + url);
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		/// <summary>The top is excluded.</summary>
		public static int Range (int min, int max) => max <= min ? min : random.Next (min, max);
	}

	public static class Resources
	{
		/// <summary>Prefab builders by path; Load builds one outside the scene.</summary>
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>> ();

		public static Object Load (string path)
		{
			if (!Prefabs.TryGetValue (path, out var build))
				return null;
			var prefab = build ();
			prefab.transform.Detach ();
			return prefab;
		}
	}

	/// <summary>Kept in a plain text file, one "int Key=value" or "string Key=value" a line.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath = Environment.GetEnvironmentVariable ("TRAINGAME_PREFS")
			?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "TrainGame", "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		/// <summary>Every saved pref, read from the file on first use.</summary>
		public static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath))
						foreach (var line in File.ReadAllLines (FilePath).Where (l => l.Contains ('=')))
							values [line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
				}
				return values;
			}
		}

		public static void Reload () => values = null;

		public static int GetInt (string key) => Values.TryGetValue ("int " + key, out var v) ? int.Parse (v) : 0;
		public static string GetString (string key) => Values.TryGetValue ("string " + key, out var v) ? v : "";
		public static void SetInt (string key, int value) => Set ("int " + key, value.ToString ());
		public static void SetString (string key, string value) => Set ("string " + key, value);

		static void Set (string key, string value)
		{
			Values [key] = value;
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (FilePath)));
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "=" + p.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadScene (string sceneName) => Engine.Request (sceneName);
	}
}
