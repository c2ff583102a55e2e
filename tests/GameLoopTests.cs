using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameLoopTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "CSD-GameLoopTests");
	readonly TextWriter _console = Console.Out;
	readonly StringWriter _log = new StringWriter();

	public GameLoopTests()
	{
		if (Directory.Exists(_folder))
		{
			Directory.Delete(_folder, true);
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _folder);
		// The game logs every step of every match it plays
		Console.SetOut(_log);
		Engine.Reset();
		// Engine.Reset forgets the objects of earlier tests without disabling them: their handlers stay on the loop's events
		typeof(DateManager).GetField("DateChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		typeof(GameController).GetField("AdvanceFinished", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		typeof(GameController).GetField("ProcessingStageChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Engine.RegisterScene("User Creation", () => BuildScene(false));
		Engine.RegisterScene("Game Hub", () => BuildScene(true));
		Engine.RegisterScene("Match Day", () => BuildScene(false));
		Engine.RegisterScene("Unemployment", () => BuildScene(false));
		Engine.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingScene>());
		Engine.RegisterScene("GameLoopTests End", () => { });
	}

	public void Dispose()
	{
		// the scene's panels let go of the game's events as they close
		Engine.LoadScene("GameLoopTests End");
		Engine.Reset();
		Console.SetOut(_console);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Directory.Delete(_folder, true);
	}

	// A scene's panel manager with the pop-ups the loop brings in; the hub has its home screen and calendar
	static void BuildScene(bool hub)
	{
		new GameObject("UIManager").AddComponent<UIManager>();
		PanelManager panelManager = new GameObject("PanelManager").AddComponent<PanelManager>();
		GameObject home = new GameObject("Home");
		List<PanelGroup> groups = new List<PanelGroup>();
		GameObject newspaper = new GameObject("Newspaper");
		if (hub)
		{
			home.transform.SetParent(panelManager.transform);
			HomeScreen_Panel homeScreen = home.AddComponent<HomeScreen_Panel>();
			homeScreen.m_startActive = true;
			homeScreen._advancementIcons = new Sprite[3];
			CalendarDisplay calendar = new GameObject("Calendar").AddComponent<CalendarDisplay>();
			calendar.transform.SetParent(home.transform);
			CalendarEntry[] entries = new CalendarEntry[6];
			for (int i = 0; i < entries.Length; i++)
			{
				entries[i] = new GameObject("Day " + i).AddComponent<CalendarEntry>();
				entries[i].transform.SetParent(calendar.transform);
			}
			typeof(CalendarDisplay).GetField("_entries", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(calendar, entries);
			newspaper.transform.SetParent(calendar.transform);
			groups.Add(new PanelGroup { m_groupID = "MainNav", m_panels = new BasePanel[] { homeScreen } });
			groups.Add(new PanelGroup { m_groupID = "Calendar", m_panels = new BasePanel[] { calendar } });
		}
		else
		{
			// Not shown here: kept aside so that its newspaper isn't taken for the pop-up one
			home.SetActive(false);
			panelManager.homeScreen = home.AddComponent<HomeScreen_Panel>();
			newspaper.transform.SetParent(panelManager.transform);
		}
		List<BasePanel> popUps = new List<BasePanel> { newspaper.AddComponent<Newspaper>() };
		foreach (Type type in new[] { typeof(TickerTapePopUp), typeof(RewardsPopUp), typeof(BadgeAchievementRewardPopUp), typeof(ProcessingPanel), typeof(SeasonAwardsPanel), typeof(PhoneCallPopUp) })
		{
			GameObject popUp = new GameObject(type.Name);
			popUp.transform.SetParent(panelManager.transform);
			popUps.Add((BasePanel)popUp.AddComponent(type));
		}
		SeasonAwardsPanel awards = popUps.OfType<SeasonAwardsPanel>().Single();
		awards.competitions = Enumerable.Range(0, 8).Select(i => new GameObject("Award " + i).AddComponent<SeasonAwardsEntry>()).ToArray();
		Array.ForEach(awards.competitions, a => a.transform.SetParent(awards.transform));
		// each in a group of its own, as one pop-up may come up over another
		groups.AddRange(popUps.Select(p => new PanelGroup { m_groupID = "POPUP " + p.name, m_panels = new[] { p } }));
		panelManager.m_panelGroups = groups.ToArray();
	}

	// A new game on the shipped world: the user takes the job at the club through the game's own choice of a club
	static Club StartNewGame(Country country)
	{
		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		new GameObject("AvatarManager").AddComponent<AvatarManager>();
		SponsorshipManager sponsorship = new GameObject("SponsorshipManager").AddComponent<SponsorshipManager>();
		sponsorship.sponsors = Enumerable.Range(0, 20).Select(i => new Sponsor { name = "Sponsor " + i }).ToArray();
		DataManager dataManager = new GameObject("DataManager").AddComponent<DataManager>();
		// what an earlier game in this process left behind goes, as when the user starts a new career
		DataManager.Restart(false);
		Assert.True(Engine.RunUntil(() => dataManager.DataLoaded && Engine.ActiveScene == "User Creation", 600));
		Engine.RunFrames(1);
		dataManager.CurrentUser._firstName = "Alex";
		dataManager.CurrentUser._lastName = "Morgan";

		Club club = dataManager.Clubs.First(c => c.Country == country && c.GetTier(false) == 1);
		GameController.Instance.SetClub(club);
		Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "Game Hub", 60));
		Engine.RunFrames(1);
		return club;
	}

	// What the game threw from within the loop (the placeholder panels of these scenes throw in their own Update)
	static IEnumerable<Exception> LoopExceptions()
	{
		return Engine.Exceptions.Where(e => e.StackTrace.Contains("GameController"));
	}

	// Today's match of the user's club, played as the match scene plays it
	static void PlayMyMatch()
	{
		MatchEngine engine = new GameObject().AddComponent<MatchEngine>();
		engine.QuickSimFixture(GameController.Instance.GetTodaysFixture());
		UnityEngine.Object.Destroy(engine.gameObject);
	}

	// The user closes each pop-up that comes up
	static void ClosePopUps()
	{
		for (int i = 0; i < 100 && PanelManager.Instance.IsPopUpActive(); i++)
		{
			PanelGroup open = PanelManager.Instance.m_panelGroups.First(g => g.m_groupID.Contains("POPUP") && g.m_activePanelIndex >= 0);
			open.m_panels[open.m_activePanelIndex].Dismiss();
			Engine.RunFrames(1);
		}
	}

	// Day by day, without the calendar
	static void AdvanceTo(DateTime date)
	{
		while (DateManager.GetDate() < date)
		{
			if (GameController.Instance.IsMatchDay())
			{
				PlayMyMatch();
			}
			GameController.Instance.Advance();
			Assert.True(Engine.RunUntil(() => !GameController.Instance.IsAdvancing(), 60), string.Join("\n", LoopExceptions()));
		}
	}

	[Fact]
	public void AdvancingPlaysEveryClubsMatchesAndMovesTheLeagueTables()
	{
		StartNewGame(Country.Scotland);
		int days = 0;
		Action dayShown = () => days++;
		DateManager.DateChanged += dayShown;

		AdvanceTo(new DateTime(2019, 8, 19));
		DateManager.DateChanged -= dayShown;

		Assert.Empty(LoopExceptions());
		Assert.Equal(73, days);
		Assert.All(FixtureManager.GetAllFixtures().FindAll(f => f._matchDate < DateManager.GetDate() && f._homeTeam != null && f._awayTeam != null), f => Assert.True(f._played));
		Assert.All(CompetitionManager.Leagues, l => Assert.True(l.GetLeagueTable().Sum(c => c.GetLeagueInfo().points) > 0, l._compID));
	}

	[Fact]
	public void TheCalendarStopsOnTheUsersMatchDayAndAdvanceGoesToTheMatch()
	{
		Club myClub = StartNewGame(Country.Scotland);
		HomeScreen_Panel hub = PanelManager.Instance.homeScreen;
		Fixture firstMatch = FixtureManager.GetNextFixtureForClub(myClub);

		for (int presses = 0; !GameController.Instance.IsMatchDay() && presses < 60; presses++)
		{
			// the user reads what needs reading and closes the pop-ups, then presses Advance
			MailManager.GetMail(false).ForEach(m => m._requiresAction = -2);
			TickerTapeList.ClearAllMessages();
			hub.AdvancePressed();
			Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, 600), string.Join("\n", LoopExceptions()));
		}

		Assert.Equal(firstMatch._matchDate, DateManager.GetDate());
		Assert.False(firstMatch._played);
		Assert.DoesNotContain("Skipped an anim", _log.ToString());
		Assert.DoesNotContain("El Problemo", _log.ToString());

		hub.AdvancePressed();
		Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "Match Day", 60));

		Assert.Empty(LoopExceptions());
		Assert.False(firstMatch._played);
		Assert.All(FixtureManager.GetFixturesForDate(DateManager.GetDate()).FindAll(f => f != firstMatch && f._homeTeam != null && f._awayTeam != null), f => Assert.True(f._played));
		Assert.Equal(1, PlayerPrefs.GetInt("ForceLoss"));

		// the user leaves the game during the match: the load that follows counts it as lost
		GameController.Create();

		Assert.True(firstMatch._played);
		Assert.Equal(myClub, firstMatch.GetLoser());
		Assert.Equal(0, PlayerPrefs.GetInt("ForceLoss"));
	}

	[Fact]
	public void TheSeasonRollsOverOnSevenJuneWithPromotionsAndNewFixtures()
	{
		StartNewGame(Country.Scotland);
		List<int> stages = new List<int>();
		Action<int> stageShown = stages.Add;
		GameController.ProcessingStageChanged += stageShown;
		League secondTier = CompetitionManager.GetLeague(Country.Scotland, 2);

		AdvanceTo(new DateTime(2020, 6, 6));
		List<Club> secondTierTable = secondTier.GetLeagueTable().OrderBy(c => c.GetCurrentRank()).ToList();
		Assert.Empty(stages);
		AdvanceTo(new DateTime(2020, 7, 13));
		GameController.ProcessingStageChanged -= stageShown;

		Assert.Empty(LoopExceptions());
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, stages);
		Assert.Equal(1, secondTierTable[0].GetTier(false));
		Assert.All(FixtureManager.GetAllFixtures(), f => Assert.True(f._matchDate >= new DateTime(2020, 7, 7)));
		Assert.Contains(FixtureManager.GetAllFixtures(), f => f._played);
	}

	[Fact]
	public void TheSackedUserWaitsInTheUnemploymentHubUntilTakingTheNextJob()
	{
		Club firstClub = StartNewGame(Country.Scotland);

		DataManager.Instance.CurrentUser.SetFiredFromJob(true);
		GameController.Instance.SetClub(null);
		Engine.RunFrames(1);
		Assert.Equal("Game Hub", Engine.ActiveScene);
		ClosePopUps();
		Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "Unemployment", 60));
		Engine.RunFrames(1);
		AdvanceTo(new DateTime(2019, 6, 12));
		Club nextClub = JobManager.GetJobs()[0]._club;
		GameController.Instance.SetClub(nextClub);
		Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "Game Hub", 60));

		Assert.Empty(LoopExceptions());
		Assert.Equal(nextClub, GameController.Instance.GetMyClub());
		Assert.Equal(nextClub.ClubID, DataManager.Instance.CurrentUser._club);
		Assert.Equal(firstClub.ClubID, DataManager.Instance.CurrentUser._playerClubRecords.Last()._clubID);
	}
}
