using System;
using System.IO;
using UnityEngine;

// What a test that runs the game starts and ends with: a save folder of its own, the engine fresh with the
// game's scenes registered as the host registers them, and at the end the game's static managers wiped by the
// game's own restart, so the next test starts from nothing as a new process would.
public sealed class TestGame : IDisposable
{
	public readonly string Folder;

	public TestGame(string name)
	{
		Folder = Path.Combine(Path.GetTempPath(), "CSD-" + name);
		if (Directory.Exists(Folder))
			Directory.Delete(Folder, true);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder);
		Engine.Reset();
		Scenes.Register();
	}

	public void Dispose()
	{
		if (DataManager.Instance != null)
			DataManager.Restart(false);
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		if (Directory.Exists(Folder))
			Directory.Delete(Folder, true);
	}
}
