/*
 * Plays the hub and the user's match day through the same handlers the panels' buttons call, on a
 * new career at a Scottish top-flight club. A test either stays in the hub or jumps the date to a
 * chosen fixture and presses Advance, so that the Match Day scene opens on team selection. From
 * there the flow runs through today's fixtures, the squad preview, any pending press question, the
 * live match, half-time, the end screen, the stats page, the post-match results and press
 * conference, and back to the hub. Panels are found even while inactive, and private Text fields
 * are read by reflection. _thrownBefore is reset at each of these starting points, so
 * AssertNothingThrown judges only what the scene under test threw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day-by-day play in the hub and the player's match day, in the host's scenes, through the handlers the player
// presses: a new career at a Scottish top-flight club (its country's matches are played in full)
public class MatchDayJobsTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test has its own TestGame and its own
	/// _thrownBefore.
	/// </summary>
	readonly TestGame _game = new TestGame("MatchDayJobsTests");

	// What the game had thrown before the scene under test came in (the ticker pop-up of the new job's welcome
	// holds placeholders that throw in their own Update)
	int _thrownBefore;

	public void Dispose()
	{
		_game.Dispose();
	}

	Club StartCareer()
	{
		// The first Scottish tier-1 club that TestGame finds is taken, so every test starts at the
		// same club.
		Club club = TestGame.StartCareer(c => c.Country == Country.Scotland && c.GetTier(false) == 1);
		_thrownBefore = Engine.Exceptions.Count;
		return club;
	}

	// On the day of the club's first match that `which` picks, the user presses Advance and the Match Day scene opens
	// on the team selection
	Fixture PressAdvanceOnMatchDay(Func<Fixture, bool> which)
	{
		Club club = StartCareer();
		// The earliest of the club's fixtures that match `which`; First throws if there is none.
		Fixture fixture = FixtureManager.GetAllFixturesForClub(club).Where(which).OrderBy(f => f._matchDate).First();
		// The date jumps straight to the match day, so no day in between is processed.
		DateManager.SetDate(fixture._matchDate);
		TestGame.PressAdvanceOnMatchDay();
		// Counted again after the Match Day scene opens, so that exceptions from the career start
		// and the scene load are not held against the test.
		_thrownBefore = Engine.Exceptions.Count;
		return fixture;
	}

	Fixture PressAdvanceOnLeagueMatchDay()
	{
		return PressAdvanceOnMatchDay(f => f._fixtureType == FixtureType.League);
	}

	// The match skipped to its end, and the user presses Continue to the end of match screen
	static EndMatchPanel SkipToTheEnd(ActiveMatch_Panel match)
	{
		match.Skip_Pressed();
		match.Skip_Pressed();
		// Sixty frames are given for the end screen to come in before it must be showing.
		Engine.RunFrames(60);
		Assert.True(TestGame.Showing<EndMatchPanel>("Match Day", "Main"));
		return Panel<EndMatchPanel>();
	}

	static T Panel<T>() where T : Component
	{
		// Passing true includes inactive children, so a panel can be found before it has been
		// brought in.
		return PanelManager.Instance.GetComponentInChildren<T>(true);
	}

	// The text a panel shows in one of its fields
	static string Shown(object owner, string field)
	{
		// The field is looked up by name, public or private; a missing field or one that is not a
		// Text throws here.
		return ((Text)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner)).text;
	}

	void AssertNothingThrown()
	{
		Assert.Empty(Engine.Exceptions.Skip(_thrownBefore));
	}

	[Fact]
	public void AdvanceOpensTheMailThatNeedsAnAnswerInsteadOfMovingOn()
	{
		Club club = StartCareer();
		TestGame.ReadEverything();
		DateTime today = DateManager.GetDate();
		Club bidder = DataManager.Instance.Clubs.First(c => c != club && c.Country == Country.Scotland);
		// An OfferWithNoFee mail for the first player in the squad, from another Scottish club; as
		// mail that needs an answer it should stop Advance.
		MailManager.AddMail(Mail.MailType.OfferWithNoFee, "Agent", 7, 0, 0, club._squadController.GetPlayers()[0], null, bidder, 0, null, 1000);

		PanelManager.Instance.homeScreen.AdvancePressed();
		Engine.RunFrames(60);

		Assert.True(TestGame.Showing<MailBox_Panel>("Game Hub", "MainNav"));
		// The calendar never started and the date did not move.
		Assert.False(CalendarDisplay._isActive);
		Assert.Equal(today, DateManager.GetDate());
		AssertNothingThrown();
	}

	[Fact]
	public void AWeekOfDaysBooksEveryClubsWeeklyFinancesAndTheNewMonthGrowsThePlayers()
	{
		StartCareer();
		List<Club> clubs = CompetitionManager.Leagues.SelectMany(l => l.GetLeagueTable()).ToList();
		// At the start of the career, no club has any last-week wage costs booked.
		Assert.All(clubs, c => Assert.Equal(0, c._financeController._lwWageCosts));
		Dictionary<Player, float> overall = DataManager.Instance.Players.ToDictionary(p => p, p => p.Overall);

		// Each Advance must finish within 60 frames, or the test fails at that step.
		while (DateManager.GetDate() < new DateTime(2019, 7, 1))
		{
			GameController.Instance.Advance();
			Assert.True(Engine.RunUntil(() => !GameController.Instance.IsAdvancing(), 60));
		}

		// Every league club has booked wages, and at least one player's Overall changed once July
		// came in.
		Assert.All(clubs, c => Assert.True(c._financeController._lwWageCosts > 0, c.ClubName));
		Assert.Contains(DataManager.Instance.Players, p => p.Overall != overall[p]);
		AssertNothingThrown();
	}

	[Fact]
	public void TheHubAndTheBoardShowTheClubsNextMatchMailAndTargets()
	{
		Club club = StartCareer();
		HomeScreen_Panel home = PanelManager.Instance.homeScreen;
		Fixture next = FixtureManager.GetNextFixtureForClub(club);

		BoardOfDirectorsPanel board = Panel<BoardOfDirectorsPanel>();
		// BringIn, followed by 30 frames, lets the board panel fill its fields.
		board.BringIn();
		Engine.RunFrames(30);

		Assert.Equal(next._homeTeam.ClubName, Shown(home, "_nmHomeTeam"));
		Assert.Equal(next._awayTeam.ClubName, Shown(home, "_nmAwayTeam"));
		// The hub's mail counter must equal the count that GetMail(true) returns.
		Assert.Equal(MailManager.GetMail(true).Count.ToString(), Shown(home, "_mailCount"));
		Assert.Equal(club.ClubName, board.clubName.text);
		Assert.Equal(Utils.GetFormattedCurrency(club._financeController.Balance), board.bankBalance.text);
		TargetExpectation[] targets = board.targetsExpectations.targets;
		// The first target row shows the expected finish, and the second shows sub-target 0's
		// title and expectation.
		Assert.Equal(club.GetExpectedFinishAsString(), targets[0].targetExpectation.text);
		DataManager.Instance.CurrentUser.targets.GetSubTargetInfo(0, out string title, out string expectation, out _, out _);
		Assert.Equal(title, targets[1].targetType.text);
		Assert.Equal(expectation, targets[1].targetExpectation.text);
		AssertNothingThrown();
	}

	[Fact]
	public void TheTeamIsPickedForBothSidesAndConfirmedOnlyWithElevenAndThreeSubstitutes()
	{
		Fixture fixture = PressAdvanceOnLeagueMatchDay();
		TeamSelection_Panel selection = Panel<TeamSelection_Panel>();
		// The match-day squad the selection panel was built from; Confirm writes the choices back
		// into it.
		MatchSquad mine = GameController.Instance.GetMyClub()._squadController.GetMatchDaySquad();
		Club opponent = fixture._homeTeam == GameController.Instance.GetMyClub() ? fixture._awayTeam : fixture._homeTeam;

		Assert.Equal(mine._activePlayers, selection._startingEleven.Select(m => m.GetPlayer()));
		// The substitutes are the first seven reserves, with empty slots skipped.
		Assert.Equal(mine._reserves.Take(7), selection._substitutes.Where(m => m != null).Select(m => m.GetPlayer()));
		Assert.All(selection._oppStartingEleven, m => Assert.Equal(opponent, m.GetPlayer().GetClub()));
		Assert.Equal((int)mine.GetFormation(true), selection._formationDropdown.value);
		// These dropdown changes are checked only after the team is confirmed.
		selection._formationDropdown.value = (int)FormationID._4231;
		selection._mentalityDropdown.value = (int)Mentality.Attacking;
		selection._tacticDropdown.value = (int)DefensiveTactic.DropOff;

		// a starter dropped from the team: the eleven is short and Confirm stays
		selection.MoveToUnpicked(selection._startingEleven[10]);
		selection.Confirm();
		Engine.RunFrames(30);
		// Moving the eleventh starter to the unpicked list empties that slot in the squad at once.
		Assert.Null(mine._activePlayers[10]);
		Assert.True(TestGame.Showing<TeamSelection_Panel>("Match Day", "Main"));

		// After this button, Confirm goes through and all eleven slots are filled again.
		selection.ActionButton1_Pressed();
		selection.Confirm();
		Engine.RunFrames(30);
		Assert.True(TestGame.Showing<TodaysFixturesPanel>("Match Day", "Main"));
		Assert.All(mine._activePlayers, p => Assert.NotNull(p));
		Assert.Equal(FormationID._4231, mine.GetFormation(true));
		Assert.Equal(Mentality.Attacking, mine.GetMentality(false));
		Assert.Equal(DefensiveTactic.DropOff, mine.GetDefensiveTactic(false));
		AssertNothingThrown();
	}

	[Fact]
	public void TheDaysFixturesAndBothTeamSheetsArePreviewedThenTheMatchStartsWithNoQuestionPending()
	{
		Fixture fixture = PressAdvanceOnLeagueMatchDay();

		Panel<TeamSelection_Panel>().Confirm();
		Engine.RunFrames(30);
		Assert.True(TestGame.Showing<TodaysFixturesPanel>("Match Day", "Main"));
		Panel<TodaysFixturesPanel>().Continue();
		Engine.RunFrames(30);

		Assert.True(TestGame.Showing<SquadPreviewPanel>("Match Day", "Main"));
		// Both team sheets are held by the team selection panel, home first.
		SquadPreviewPanel[] sheets = { Panel<TeamSelection_Panel>()._homePreviewPanel, Panel<TeamSelection_Panel>()._awayPreviewPanel };
		Assert.Equal(new[] { fixture._homeTeam.ClubName, fixture._awayTeam.ClubName }, sheets.Select(s => s._teamNameText.text));
		// Each sheet places exactly eleven player previews on its pitch.
		Assert.All(sheets, s => Assert.Equal(11, s._pitchDisplay.GetComponentsInChildren<PlayerPreview>().Length));

		sheets[0].OnBeginMatch();
		Assert.True(Engine.RunUntil(() => Panel<ActiveMatch_Panel>().GetEngine() != null, 60));
		// With no pending question, the press conference is never brought in, and the match starts
		// straight away.
		Assert.False(Panel<MatchDayPrePressConference>().IsActive());
		AssertNothingThrown();
	}

	[Fact]
	public void APendingPressQuestionIsAskedBeforeKickOffAndAPositiveAnswerLiftsTheManager()
	{
		PressAdvanceOnLeagueMatchDay();
		Staff manager = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);
		// A pending question makes the press conference come in between the squad preview and
		// kick-off.
		MatchDayPrePressConference.SetPendingPreMatchQuestion(MatchDayPrePressConference.PreConferenceType.ThoughtsOnManager);
		Panel<TeamSelection_Panel>().Confirm();
		Panel<TodaysFixturesPanel>().Continue();
		Panel<SquadPreviewPanel>().OnBeginMatch();
		MatchDayPrePressConference press = Panel<MatchDayPrePressConference>();
		Assert.True(TestGame.Showing<MatchDayPrePressConference>("Match Day", "Main"));
		float morale = manager.Morale;

		// The answer buttons fill in over time, so the test waits for the positive button's text
		// before answering.
		Assert.True(Engine.RunUntil(() => press.positiveBtnText.text != "", 1200));
		press.OnPositiveResponse();
		Assert.True(Engine.RunUntil(() => Panel<ActiveMatch_Panel>().GetEngine() != null, 1200));

		Assert.True(manager.Morale > morale);
		// Answering clears the pending question to 0.
		Assert.Equal(0, DataManager.Instance.CurrentUser.PendingPreMatchQuestion);
		AssertNothingThrown();
	}

	[Fact]
	public void AMatchIsPlayedLiveWithCommentaryThroughHalfTimeToFullTime()
	{
		Fixture fixture = PressAdvanceOnLeagueMatchDay();
		ActiveMatch_Panel match = TestGame.KickOff();
		match.SpeedToggle_Pressed();
		// a speed chosen from the dropdown, the slowest, then the fastest to play on at
		Dropdown speed = TestGame.Field<Dropdown>(match, "_speedDropdown");
		speed.value = speed.options.FindIndex(o => o.text == ScriptLocalization.GameSpeedSlow);
		// The slowest option sets engine speed 0 and the ultra option sets speed 3.
		Assert.Equal(0, match.GetEngine().GetSpeed());
		speed.value = speed.options.FindIndex(o => o.text == ScriptLocalization.GameSpeedUltra);
		Assert.Equal(3, match.GetEngine().GetSpeed());
		Text commentary = Panel<CommentaryManager>().commentary;
		HashSet<string> commented = new HashSet<string>();
		// Add runs on every frame whatever done() returns, so each distinct line of commentary is
		// collected until done() holds or 20000 frames pass.
		Func<Func<bool>, bool> playUntil = done => Engine.RunUntil(() => commented.Add(commentary.text) && done() || done(), 20000);

		Assert.True(playUntil(() => TestGame.Showing<HalfTimePanel>("Match Day", "Main")));
		HalfTimePanel halfTime = Panel<HalfTimePanel>();
		Assert.Equal(match.GetEngine().GetHomeScore().ToString(), halfTime.homeTeamScore.text);
		// each speaker says his own piece
		Club club = GameController.Instance.GetMyClub();
		Assert.Equal(new[] { StaffType.Manager, StaffType.AssistantManager, StaffType.SportsScientist }.Select(s => club.GetStaffMember(s).Name),
			new[] { halfTime.managerMsg, halfTime.assistantManagerMsg, halfTime.sportsScientistMsg }.Select(m => m.fromName.text));
		// The engine stays paused while the half-time panel is up, until OnResume.
		Assert.True(match.GetEngine().IsPaused());
		halfTime.OnResume();
		Assert.True(playUntil(() => fixture._played));

		Assert.True(TestGame.Showing<ActiveMatch_Panel>("Match Day", "Main"));
		Assert.True(match.GetEngine().GetMatchTime() >= 5400);
		Assert.True(commented.Count > 10);
		Assert.Equal(fixture._homeScore.ToString(), Shown(match, "_homeScoreText"));
		// The user's club has exactly one league match played.
		Assert.Equal(1, GameController.Instance.GetMyClub().GetLeagueInfo().played);
		AssertNothingThrown();
	}

	[Fact]
	public void ChangesMadeInTheMatchCountAsMeddlingAndPastTheManagersLimitHeThreatensToQuit()
	{
		// results drawn so that no other word of the manager's comes before his word on meddling
		UnityEngine.Random.InitState(1);
		Club club = StartCareer();
		// The club's first two non-friendly fixtures, in date order.
		Fixture[] fixtures = FixtureManager.GetAllFixturesForClub(club).Where(f => f._fixtureType != FixtureType.Friendly).OrderBy(f => f._matchDate).Take(2).ToArray();
		// The manager's limit falls as Personality rises; a Personality of 5 gives (8 - 5) * 10 =
		// 30.
		int limit = (8 - club.GetStaffMember(StaffType.Manager).Personality) * 10;
		CSDUser user = DataManager.Instance.CurrentUser;
		// Starting above the limit lets the first match show how much a match with no changes
		// takes off.
		user.TeamMeddlingCostToDate = limit + 4;

		// a match without changes eases the manager
		DateManager.SetDate(fixtures[0]._matchDate);
		TestGame.PlayMatch(fixtures[0]);
		// A match with no changes takes 5 off: with a limit of 30, 34 becomes 29.
		Assert.Equal(limit - 1, user.TeamMeddlingCostToDate);

		// a substitution and a switch of positions
		DateManager.SetDate(fixtures[1]._matchDate);
		TestGame.PressAdvanceOnMatchDay();
		ActiveMatch_Panel match = TestGame.KickOff();
		match.MakeChanges_Pressed();
		Engine.RunFrames(1);
		MatchChangesPanel changes = match._changesPanel;
		// Each switch must succeed: the first substitute swaps with the eleventh starter, and then
		// starters 1 and 2 swap positions.
		Assert.True(changes.SwitchMarkers(changes._subContainers[0].GetMarker(), changes._activeElevenContainers[10].GetMarker()));
		Assert.True(changes.SwitchMarkers(changes._activeElevenContainers[1].GetMarker(), changes._activeElevenContainers[2].GetMarker()));
		changes.Confirm();
		SkipToTheEnd(match);

		Assert.Equal(2, match.GetEngine().GetMeddlingCost());
		// Those two changes add 2 to the running total, giving limit - 1 + 2 = limit + 1, just
		// past the limit.
		Assert.Equal(limit + 1, user.TeamMeddlingCostToDate);
		// his ticker comes, behind any other the match brought
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.ManagerQuitThreatInterference));
		AssertNothingThrown();
	}

	[Fact]
	public void TheEndOfTheMatchShowsTheScoreAndTheReactionsThenTheResults()
	{
		Fixture fixture = PressAdvanceOnLeagueMatchDay();
		EndMatchPanel end = SkipToTheEnd(TestGame.KickOff());

		Assert.Equal(fixture._homeScore.ToString(), end.homeTeamScore.text);
		Assert.Equal(fixture._awayScore.ToString(), end.awayTeamScore.text);
		Assert.NotEmpty(end.pressTweet.GetComponentsInChildren<Text>().Where(t => t.text != ""));
		// the press's tweet, a fan's, and one of the players' (under his club's name) where one has his say
		Assert.Equal("@sportsdesk", end.pressTweet.fromAddress.text);
		// The fan's tweet must come from an account other than the press's.
		Assert.NotEqual("@sportsdesk", end.fanTweet.fromAddress.text);
		if (end.playerTweet.gameObject.activeSelf)
			Assert.Contains(GameController.Instance.GetMyClub().ClubName, end.playerTweet.fromName.text);
		// the stats page the end screen's button brings in: each side's eleven with their ratings
		EndGameStats_Panel stats = Panel<EndGameStats_Panel>();
		stats.BringIn();
		foreach ((Club club, HTPlayerDisplay[] rows) in new[] { (fixture._homeTeam, stats._homePlayers), (fixture._awayTeam, stats._awayPlayers) })
		{
			// Ratings are held in hundredths and shown to one decimal, so 680 shows as 6.8; only
			// the first eleven rows are compared.
			Assert.Equal(club._squadController.GetLastStartingEleven().Select(p => p.PlayerName + " " + (p._matchRating[0] / 100f).ToString("N1")),
				rows.Take(11).Select(r => r._playerName.text + " " + r._matchRating.text));
		}
		stats.Continue();
		Engine.RunFrames(2);

		// Continuing from the stats page loads the Post Match scene on its results.
		Assert.True(TestGame.Showing<PMResults_Panel>("Post Match", "Main"));
		AssertNothingThrown();
	}

	[Fact]
	public void AfterTheMatchTheDaysResultsAndBothManagersSpeakThenTheGameIsSavedAndTheHubLoads()
	{
		Fixture fixture = PressAdvanceOnLeagueMatchDay();
		SkipToTheEnd(TestGame.KickOff()).Continue();
		Engine.RunFrames(2);
		PMResults_Panel results = Panel<PMResults_Panel>();
		PMPressConference_Panel conference = Panel<PMPressConference_Panel>();

		FixtureEntry[] rows = results.GetComponentsInChildren<FixtureEntry>();
		// One row for each fixture of the same competition on the same date.
		Assert.Equal(FixtureManager.GetFixturesForCompetitionForDate(fixture._compID, fixture._matchDate).Count, rows.Length);
		results.OnGoToPressConference();
		// The home side's manager speaks first, and after one advance the away side's manager
		// does.
		Assert.Equal(fixture._homeTeam.GetStaffMember(StaffType.Manager).Name, conference.managerName.text);
		conference.OnAdvance();
		Assert.Equal(fixture._awayTeam.GetStaffMember(StaffType.Manager).Name, conference.managerName.text);
		conference.OnAdvance();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), 600));

		// The ForceLoss flag is 0 once the match has been finished and the flow has reached the
		// hub.
		Assert.Equal(0, PlayerPrefs.GetInt("ForceLoss"));
		Assert.True(fixture._played);
		Assert.False(GameController.Instance.IsMatchDay());
		AssertNothingThrown();
	}

	[Fact]
	public void AFriendlySkipsTheDaysFixturesAndHasNoPressConferenceAfterIt()
	{
		// Fixtures with compID "F" are taken as the club's friendlies.
		PressAdvanceOnMatchDay(f => f._compID == "F");

		Panel<TeamSelection_Panel>().Confirm();
		Engine.RunFrames(30);
		// For a friendly, Confirm goes straight to the live match, with no fixtures list or team
		// sheets in between.
		Assert.True(TestGame.Showing<ActiveMatch_Panel>("Match Day", "Main"));
		Assert.True(Engine.RunUntil(() => Panel<ActiveMatch_Panel>().GetEngine() != null, 60));
		SkipToTheEnd(Panel<ActiveMatch_Panel>()).Continue();
		Engine.RunFrames(2);
		// From a friendly's results, continuing returns to the hub with no press conference.
		Panel<PMResults_Panel>().ContinuePressed();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), 600));

		AssertNothingThrown();
	}
}
