/*
 * Runs the game's start the way the host does and checks three outcomes: a first launch, a launch
 * after a saved career, and a launch with a broken world file. Launch resets the engine before
 * loading the Startup scene, so each run starts from scratch, while the files in the test's folder
 * carry over. Each test waits for the expected screen and then checks the loaded data, the files
 * and the preferences.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The game's start as the host runs it: the Startup scene's DataManager loads the world, then the game loads the
// scene of its first screen.
public class StartTests : IDisposable
{
	readonly TestGame _game = new TestGame("StartTests");

	string _folder => _game.Folder;

	public void Dispose()
	{
		_game.Dispose();
	}

	static void Launch()
	{
		Engine.Reset();
		Engine.LoadScene("Startup");
	}

	[Fact]
	public void AFirstLaunchLoadsTheWorldAndWaitsOnTheProfileOfANewUser()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");	// Steam's UI language: German
		Launch();
		Engine.RunFrames(1);
		// The culture is restored after the first frame, once the start has read it, as the
		// prefLanguage check below shows.
		CultureInfo.CurrentUICulture = culture;

		Assert.True(Engine.RunUntil(() => TestGame.Showing<UserCreation>("User Creation", "Main"), TestGame.MaxFrames));
		// Sixty more frames confirm the screen stays put and nothing throws.
		Engine.RunFrames(60);
		Assert.Empty(Engine.Exceptions);
		Assert.True(TestGame.Showing<UserCreation>("User Creation", "Main"));
		Assert.True(DataManager.Instance.DataLoaded);
		Assert.True(File.Exists(Path.Combine(_folder, "ClubsBinary.csd")));
		// No club is chosen yet, because the new user's profile is still pending.
		Assert.Null(GameController.Instance.GetMyClub());
		Assert.Equal("de-DE", PlayerPrefs.GetString("prefLanguage"));
	}

	[Fact]
	public void ASecondLaunchResumesTheSavedCareerAtTheHub()
	{
		Club club = TestGame.StartCareer(c => true);

		// The second launch uses the same folder, so it finds the save written by StartCareer.
		Launch();

		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), TestGame.MaxFrames));
		Engine.RunFrames(60);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(club.ClubID, GameController.Instance.GetMyClub().ClubID);
		Assert.Equal("Morgan", DataManager.Instance.CurrentUser._lastName);
	}

	[Fact]
	public void AWorldFileThatFailsToLoadIsKeptAsideAndTheCorruptDataPopUpShows()
	{
		Directory.CreateDirectory(_folder);
		File.Copy(Path.Combine(Application.streamingAssetsPath, "ClubsBinary.csd"), Path.Combine(_folder, "ClubsBinary.csd"));
		File.Copy(Path.Combine(Application.streamingAssetsPath, "PlayerBinary.csd"), Path.Combine(_folder, "PlayerBinary.csd"));
		// Three bytes cannot be a valid staff file, so loading fails on it.
		File.WriteAllBytes(Path.Combine(_folder, "StaffBinary.csd"), new byte[] { 1, 2, 3 });
		// The Binaryfilescopied preference is set to 1 and saved, so the start uses the files
		// placed here.
		PlayerPrefs.SetInt("Binaryfilescopied", 1);
		PlayerPrefs.Save();

		Launch();

		Assert.True(Engine.RunUntil(() => TestGame.Showing<BasePanel>("Startup", "Corrupt Data Pop Up POPUP"), TestGame.MaxFrames));
		Assert.Empty(Engine.Exceptions);
		Assert.False(DataManager.Instance.DataLoaded);
		// The failed file is moved into the CorruptData subfolder with its bytes unchanged.
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(_folder, "CorruptData", "StaffBinary.csd")));
	}
}
