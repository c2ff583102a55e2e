using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game loop on the shipped world, in the host's scenes: a new career at a Scottish club (its country's
// matches are played in full, the others' quickly), advanced day by day through the game's GameController.
public class GameLoopTests : IDisposable
{
	readonly TestGame _game = new TestGame("GameLoopTests");
	/// <summary>
	/// Kept so Dispose can put the console back; otherwise later tests would keep writing into this
	/// test's log.
	/// </summary>
	readonly TextWriter _console = Console.Out;
	readonly StringWriter _log = new StringWriter();

	public GameLoopTests()
	{
		// the game logs every step of every match it plays
		Console.SetOut(_log);
	}

	public void Dispose()
	{
		// Restores the console captured at construction, so other tests' output doesn't go into
		// this writer.
		Console.SetOut(_console);
		_game.Dispose();
	}

	// A new career at the country's first top-flight club
	static Club StartNewGame(Country country)
	{
		return TestGame.StartCareer(c => c.Country == country && c.GetTier(false) == 1);
	}

	// Before pressing Advance the user reads what needs reading and deals with the messages
	static void ReadEverything()
	{
		TestGame.ReadEverything();
		TestGame.ClosePopUps();
	}

	// The user, having read everything, presses the hub's Advance and the calendar runs until it stops
	static void PressAdvance()
	{
		ReadEverything();
		PanelManager.Instance.homeScreen.AdvancePressed();
		// RunUntil returns false once the frame limit is reached, and the message then lists what
		// the loop threw.
		Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, TestGame.MaxFrames), string.Join("\n", TestGame.LoopExceptions()));
	}

	[Fact]
	public void AdvancingPlaysEveryClubsMatchesAndMovesTheLeagueTables()
	{
		StartNewGame(Country.Scotland);
		int days = 0;
		Action dayShown = () => days++;
		// DateChanged is static, so the handler is removed before the asserts; a leftover handler
		// would keep counting in later tests.
		DateManager.DateChanged += dayShown;

		TestGame.AdvanceTo(new DateTime(2019, 8, 19));
		DateManager.DateChanged -= dayShown;

		Assert.Empty(TestGame.LoopExceptions());
		Assert.Equal(73, days);
		// Fixtures with a side not yet known, such as undrawn cup ties, can't have been played and
		// are left out.
		Assert.All(FixtureManager.GetAllFixtures().FindAll(f => f._matchDate < DateManager.GetDate() && f._homeTeam != null && f._awayTeam != null), f => Assert.True(f._played));
		// A positive points total means at least one result reached that league's table; the
		// competition ID names a league that fails.
		Assert.All(CompetitionManager.Leagues, l => Assert.True(l.GetLeagueTable().Sum(c => c.GetLeagueInfo().points) > 0, l._compID));
	}

	[Fact]
	public void TheCalendarStopsOnTheUsersMatchDayAndAdvanceGoesToTheMatch()
	{
		Club myClub = StartNewGame(Country.Scotland);
		HomeScreen_Panel hub = PanelManager.Instance.homeScreen;
		Fixture firstMatch = FixtureManager.GetNextFixtureForClub(myClub);

		// Capped at 60 presses, so a calendar that never stops on the match day fails instead of
		// looping forever.
		for (int presses = 0; !GameController.Instance.IsMatchDay() && presses < 60; presses++)
		{
			PressAdvance();
		}

		Assert.Equal(firstMatch._matchDate, DateManager.GetDate());
		Assert.False(firstMatch._played);
		// Both strings are looked for in the log captured by the constructor.
		Assert.DoesNotContain("Skipped an anim", _log.ToString());
		Assert.DoesNotContain("El Problemo", _log.ToString());

		ReadEverything();
		hub.AdvancePressed();
		// On the match day, Advance loads the Match Day scene instead of running the calendar.
		Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "Match Day", TestGame.MaxFrames));

		Assert.Empty(TestGame.LoopExceptions());
		// By the time the scene shows, every other match of the day has been played but the user's
		// hasn't, and ForceLoss marks it as under way.
		Assert.False(firstMatch._played);
		Assert.All(FixtureManager.GetFixturesForDate(DateManager.GetDate()).FindAll(f => f != firstMatch && f._homeTeam != null && f._awayTeam != null), f => Assert.True(f._played));
		Assert.Equal(1, PlayerPrefs.GetInt("ForceLoss"));

		// the user leaves the game during the match: the load that follows counts it as lost
		GameController.Create();

		// Creating the controller again reads ForceLoss, records the user's match as a loss and
		// clears the flag.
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

		TestGame.AdvanceTo(new DateTime(2020, 6, 6));
		// Taken on 6 June, before the rollover, and ordered by rank so that [0] is the second
		// tier's champion.
		List<Club> secondTierTable = secondTier.GetLeagueTable().OrderBy(c => c.GetCurrentRank()).ToList();
		// No processing stage runs before 7 June.
		Assert.Empty(stages);
		TestGame.AdvanceTo(new DateTime(2020, 7, 13));
		GameController.ProcessingStageChanged -= stageShown;

		Assert.Empty(TestGame.LoopExceptions());
		// Every stage runs once, in order.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, stages);
		Assert.Equal(1, secondTierTable[0].GetTier(false));
		// The old season's fixtures are gone; the new ones start on 7 July, and some have been
		// played by 13 July.
		Assert.All(FixtureManager.GetAllFixtures(), f => Assert.True(f._matchDate >= new DateTime(2020, 7, 7)));
		Assert.Contains(FixtureManager.GetAllFixtures(), f => f._played);
	}

	[Fact]
	public void AClubRelegatedOutOfTheLeaguesIsLeftAtTheNewSeasonAndTheUserGoesToTheUnemploymentHub()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.Brazil && c.GetTier(false) == 2);
		TestGame.AdvanceTo(new DateTime(2020, 6, 6));
		// the club finished bottom of the bottom league
		myClub.GetLeagueInfo().points = -1;
		myClub.GetCurrentLeague().SetClubRanks();

		PressAdvance();
		// The rollover raises pop-ups after the calendar stops, and they must be closed before the
		// hub can show.
		TestGame.ClosePopUps();

		Assert.True(Engine.RunUntil(() => TestGame.Showing<UnemploymentHub>("Unemployment", "Main"), TestGame.MaxFrames));
		Assert.Empty(Engine.Exceptions);
		Assert.True(DateManager.GetDate() >= new DateTime(2020, 6, 7));
		Assert.Null(myClub.GetCurrentLeague());
		Assert.Null(GameController.Instance.GetMyClub());
	}

	[Fact]
	public void TheSackedUserWaitsInTheUnemploymentHubUntilTakingTheNextJob()
	{
		Club firstClub = StartNewGame(Country.Scotland);

		DataManager.Instance.CurrentUser.SetFiredFromJob(true);
		GameController.Instance.SetClub(null);
		// One frame lets the game act on the sacking and the empty club.
		Engine.RunFrames(1);
		TestGame.ClosePopUps();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<UnemploymentHub>("Unemployment", "Main"), TestGame.MaxFrames));
		TestGame.AdvanceTo(new DateTime(2019, 6, 12));
		Club nextClub = JobManager.GetJobs()[0]._club;
		GameController.Instance.SetClub(nextClub);
		Engine.RunFrames(1);
		TestGame.ClosePopUps();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), TestGame.MaxFrames));

		Assert.Empty(TestGame.LoopExceptions());
		Assert.Equal(nextClub, GameController.Instance.GetMyClub());
		Assert.Equal(nextClub.ClubID, DataManager.Instance.CurrentUser._club);
		// The first club's record is the latest one in the user's history.
		Assert.Equal(firstClub.ClubID, DataManager.Instance.CurrentUser._playerClubRecords.Last()._clubID);
	}

	// 1 July 2025, the summer window's first day, is a Tuesday, the day of the weekly update that looks for loan clubs
	// among the window's searches
	[Fact]
	public void AWindowOpeningOnTheWeeklyUpdatesDayIsAdvancedThrough()
	{
		Club club = StartNewGame(Country.Scotland);
		// the jump skips six seasons of the user's renewals: leave the squad as they would have, a third of it ending on 30 June 2025
		foreach (Player player in club._squadController.GetPlayers())
		{
			// For example, a contract to 2021 is extended 4 years for pID 9 (to 2025), 5 for pID
			// 10 (2026) and 6 for pID 11 (2027).
			player.ExtendContract(2025 - player.GetContractExpiryYear() + player._pID % 3);
		}
		DateManager.SetDate(new DateTime(2025, 6, 30));

		// The loop ends only once the date is past 1 July, so that day itself is advanced through.
		while (DateManager.GetDate() <= new DateTime(2025, 7, 1))
		{
			PressAdvance();
		}

		Assert.Empty(Engine.Exceptions);
	}
}
