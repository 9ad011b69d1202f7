using System;

/// <summary>Starts the named scene (scene1 by default) and runs one command a line from standard
/// input, a frame after each, until the input ends.</summary>
public static class Program
{
	public static void Main (string[] args)
	{
		var host = new Host ();
		host.Start (args.Length > 0 ? args [0] : "scene1");
		string line;
		while ((line = Console.ReadLine ()) != null) host.Execute (line);
	}
}
