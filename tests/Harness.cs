using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the program does, on empty prefs of its own, and plays it through the player's commands.</summary>
public abstract class Harness : IDisposable
{
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.Combine (Path.GetTempPath (), "traingame-test-prefs-" + Guid.NewGuid () + ".txt");

	protected Harness ()
	{
		PlayerPrefs.FilePath = prefs;
		Console.SetOut (output);
		Player.Start ();
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		File.Delete (prefs);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Run (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (var command in commands)
			Player.Command (command);
		return output.ToString ().Substring (from);
	}

	/// <summary>From the start, through the menu, into the level in the scenery.</summary>
	protected void Play (int level, int environment = 1)
	{
		Player.Start ();
		Run ("wait 4", "tap MainMenu.OnPlayClick", "tap MainMenu.OnLevelSelection " + level, "tap MainMenu.OnEnvironmentSelection " + environment, "wait 4");
	}

	protected static bool Shown (string name) => GameObject.Find (name) != null;
	/// <summary>A scene object by name, inactive ones too.</summary>
	protected static GameObject Any (string name) => Engine.All ().FirstOrDefault (g => g.name == name);
	protected static T Get<T> (string name) => Any (name).GetComponent<T> ();
}
