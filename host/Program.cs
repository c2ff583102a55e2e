// The start: does Unity's part for the game's scripts and no more. It registers the game's scenes (Scenes.cs),
// loads the first one ("Startup"), runs the frame loop for the number of frames given on the command line
// (default 1200, 20 seconds of game time), then says where the game stands: the scene, the world it loaded and the panels it shows.
// The game's log goes to the console. It exits non-zero if the game threw.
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
		Console.WriteLine("host: " + Engine.FrameCount + " frames, scene \"" + Engine.ActiveScene + "\"");
		if (DataManager.Instance != null && DataManager.Instance.DataLoaded)
			Console.WriteLine("host: world: " + DataManager.Instance.Clubs.Count + " clubs, " + DataManager.Instance.Players.Count + " players, " + DataManager.Instance.Staff.Count + " staff");
		if (PanelManager.Instance != null)
		{
			foreach (PanelGroup group in PanelManager.Instance.m_panelGroups)
			{
				if (group.m_activePanelIndex >= 0)
					Console.WriteLine("host: showing \"" + group.m_panels[group.m_activePanelIndex].name + "\"");
			}
		}
		Console.WriteLine("host: " + Engine.Exceptions.Count + " exception(s)");
		return Engine.Exceptions.Count == 0 ? 0 : 1;
	}
}
