// The start: does Unity's part for the game's scripts. It registers the game's scenes (Scenes.cs), loads the
// first one ("Startup"), runs the frame loop for the number of frames given on the command line (default 1200,
// 20 seconds of game time) and exits non-zero if the game threw. The game's log goes to the console.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 1200;
		Scenes.Register();
		Engine.LoadScene("Startup");
		Engine.RunFrames(frames);
		Console.WriteLine("host: " + Engine.FrameCount + " frames, scene \"" + Engine.ActiveScene + "\", " + Engine.Exceptions.Count + " exception(s)");
		return Engine.Exceptions.Count == 0 ? 0 : 1;
	}
}
