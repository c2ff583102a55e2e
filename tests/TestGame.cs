using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What a test that runs the game starts and ends with: a save folder and a cloud of its own (and of its test run's), the engine fresh with the
// game's scenes registered as the host registers them, and at the end the game's static managers wiped by the
// game's own restart, so the next test starts from nothing as a new process would. And the steps several test
// classes take: a new career from the start to the hub, the days advanced, a match played, the match day entered,
// the game launched again, closing pop-ups, reading a ticker, asking what a scene shows and finding its panels.
public sealed class TestGame : IDisposable
{
	public const int MaxFrames = 3000;

	public readonly string Folder;

	public TestGame(string name)
	{
		// The process id is in the name, so two runs at once never share a folder. A folder that a
		// stopped run left behind is deleted first.
		Folder = Path.Combine(Path.GetTempPath(), "CSD-" + name + "-" + Environment.ProcessId);
		if (Directory.Exists(Folder))
			Directory.Delete(Folder, true);
		// The game's saves and its cloud storage both go under the test's folder, and Dispose
		// deletes that folder.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder);
		Environment.SetEnvironmentVariable("FIREBASE_STORAGE_PATH", Path.Combine(Folder, "Cloud"));
		Engine.Reset();
		Scenes.Register();
		// flags a new process starts with: a pop-up an earlier test left showing leaves them set
		Newspaper.showingHeadline = false;
		SeasonAwardsPanel.inAwards = false;
		PhoneCallPopUp.inPhoneCall = false;
	}

	public void Dispose()
	{
		// Restart runs only if the game got as far as a DataManager, because a test may end before
		// any scene loads.
		if (DataManager.Instance != null)
			DataManager.Restart(false);
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Environment.SetEnvironmentVariable("FIREBASE_STORAGE_PATH", null);
		if (Directory.Exists(Folder))
			Directory.Delete(Folder, true);
	}

	public static bool Showing<T>(string scene, string groupID) where T : BasePanel
	{
		// Before a scene with a PanelManager is loaded this gives false, so RunUntil keeps waiting
		// rather than throwing.
		if (Engine.ActiveScene != scene || PanelManager.Instance == null)
			return false;
		PanelGroup group = PanelManager.Instance.GetPanelGroup(groupID);
		// An active index of -1 means the group shows no panel.
		return group.m_activePanelIndex >= 0 && group.m_panels[group.m_activePanelIndex] is T;
	}

	// The scene's panel of that type (the one named so, where it holds several)
	public static T Panel<T>(string name = null) where T : BasePanel
	{
		// First throws when the scene has no panel of the type, or none of that name.
		return PanelManager.Instance.m_panelGroups.SelectMany(g => g.m_panels).OfType<T>().First(p => name == null || p.name == name);
	}

	// A widget a component keeps in a private field: its object is named after the field
	public static T Field<T>(Component owner, string field) where T : Component
	{
		// Only direct children count, so a deeper object of the same name is never taken.
		return owner.GetComponentsInChildren<T>(true).First(t => t.name == field && t.transform.parent == owner.transform);
	}

	public static string TextOf(Component owner, string field)
	{
		return Field<Text>(owner, field).text;
	}

	// The ticker the user reads, once it has typed its message out
	public static string TickerText()
	{
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		Assert.True(ticker.IsActive());
		ticker.OnClickThrough();
		Engine.RunFrames(1);
		return ticker.messageText.text;
	}

	// A new career from the start: the Startup scene loads the shipped world, the user gives his name on the profile
	// screen, takes the job at the first club that `which` picks, closes the welcome and is in the hub
	public static Club StartCareer(Func<Club, bool> which)
	{
		Engine.LoadScene("Startup");
		Assert.True(Engine.RunUntil(() => Showing<UserCreation>("User Creation", "Main"), MaxFrames));
		UserCreation profile = PanelManager.Instance.GetComponentInChildren<UserCreation>();
		profile._firstName.text = "Alex";
		profile._lastName.text = "Morgan";
		profile.OnConfirm();
		// Only clubs in a league are taken. The club is set directly, with no jobs screen and no
		// interview.
		Club club = DataManager.Instance.Clubs.First(c => c.GetCurrentLeague() != null && which(c));
		GameController.Instance.SetClub(club);
		// One frame, so the welcome pop-ups have come up before they are closed.
		Engine.RunFrames(1);
		ClosePopUps();
		Assert.True(Engine.RunUntil(() => Showing<HomeScreen_Panel>("Game Hub", "MainNav"), MaxFrames));
		return club;
	}

	// The game is started again: the saved career resumes at the hub
	public static void Relaunch()
	{
		// The prefs are written before the engine is reset, so the relaunch reads the career's
		// slot and settings.
		PlayerPrefs.Save();
		Engine.Reset();
		Engine.LoadScene("Startup");
		Assert.True(Engine.RunUntil(() => Showing<HomeScreen_Panel>("Game Hub", "MainNav"), MaxFrames));
		Engine.RunFrames(30);
	}

	// The user has read what needs reading and dealt with the messages
	public static void ReadEverything()
	{
		MailManager.GetMail(false).ForEach(m => m._requiresAction = -2);
		TickerTapeList.ClearAllMessages();
	}

	// Today being a match day of the user's, what needs reading read, the user presses Advance and the Match Day scene
	// opens on the team selection
	public static void PressAdvanceOnMatchDay()
	{
		ReadEverything();
		PanelManager.Instance.homeScreen.AdvancePressed();
		Assert.True(Engine.RunUntil(() => Showing<TeamSelection_Panel>("Match Day", "Main") && !Panel<TeamSelection_Panel>().IsTransitioning(), MaxFrames));
	}

	// The team as picked, the day's fixtures and the team sheets, to the kick-off
	public static ActiveMatch_Panel KickOff()
	{
		Panel<TeamSelection_Panel>().Confirm();
		Panel<TodaysFixturesPanel>().Continue();
		Panel<SquadPreviewPanel>().OnBeginMatch();
		ActiveMatch_Panel match = Panel<ActiveMatch_Panel>();
		// A match time above zero means the match has kicked off, and that must happen within 600
		// frames.
		Assert.True(Engine.RunUntil(() => match.GetEngine() != null && match.GetEngine().GetMatchTime() > 0, 600));
		return match;
	}

	// Day by day through the game loop to `date`, the user's matches played on their days as the match scene plays
	// them; then the user closes what came up
	public static void AdvanceTo(DateTime date)
	{
		while (DateManager.GetDate() < date)
		{
			// A match day's fixture is played before the day is advanced, as the match scene would
			// play it.
			if (GameController.Instance.IsMatchDay())
				PlayMatch(GameController.Instance.GetTodaysFixture());
			GameController.Instance.Advance();
			// If the loop stalls, the failure message lists the exceptions the loop threw.
			Assert.True(Engine.RunUntil(() => !GameController.Instance.IsAdvancing(), 60), string.Join("\n", LoopExceptions()));
		}
		TickerTapeList.ClearAllMessages();
		ClosePopUps();
	}

	// What the game threw within the loop (the placeholders standing in for the match scene's widgets throw in their own Update)
	public static IEnumerable<Exception> LoopExceptions()
	{
		// Only exceptions whose stack passes through GameController count. Those the placeholders
		// throw in their own Update are left out.
		return Engine.Exceptions.Where(e => e.StackTrace.Contains("GameController"));
	}

	// A match played as the match scene plays it
	public static void PlayMatch(Fixture fixture)
	{
		// A MatchEngine on a throwaway object runs the quick simulation, and the object is
		// destroyed after it.
		MatchEngine engine = new GameObject().AddComponent<MatchEngine>();
		engine.QuickSimFixture(fixture);
		UnityEngine.Object.Destroy(engine.gameObject);
	}

	// The user closes each pop-up that comes up
	public static void ClosePopUps()
	{
		// At most 100 closes, so a pop-up that keeps coming back cannot hold the loop forever.
		for (int i = 0; i < 100 && PanelManager.Instance.IsPopUpActive(); i++)
		{
			PanelGroup open = PanelManager.Instance.m_panelGroups.First(g => g.m_groupID.Contains("POPUP") && g.m_activePanelIndex >= 0);
			BasePanel panel = open.m_panels[open.m_activePanelIndex];
			// a ticker's close also ends its message, so the next one can show
			if (panel is TickerTapePopUp ticker)
				ticker.DismissThisPanel();
			else
				panel.Dismiss();
			// Thirty frames let the closing finish and the next pop-up come up.
			Engine.RunFrames(30);
		}
	}
}
