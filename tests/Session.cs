using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts a scene in the host and runs the user's commands, keeping what was printed.</summary>
public sealed class Session : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();
	readonly Host host = new Host ();

	public Session (string scene = "scene1")
	{
		Console.SetOut (output);
		host.Start (scene);
	}

	/// <summary>Runs each command line; returns what they printed.</summary>
	public string Run (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (string command in commands) host.Execute (command);
		return output.ToString ().Substring (from);
	}

	public static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	public static string Sprite (string name) { return Get<UIButton> (name).normalSprite; }

	public void Dispose ()
	{
		Console.SetOut (console);
		Engine.Clear ();
	}
}
