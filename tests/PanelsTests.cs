/*
 * Runs the game's panels, pop-ups and list widgets the way play reaches them, mostly from a career
 * placed on the day of its first league match. Shared helpers build each stage on the one before:
 * StartAtFirstMatch sets the date, PressAdvanceOnMatchDay opens Match Day, and
 * OpenChangesDuringTheMatch kicks off and opens the changes panel. Each test then checks both the
 * widgets and the data behind them, such as the match-day squad, fixtures, tables, staff and user
 * preferences. Some tests end by checking that no exception came from the classes involved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The panels, pop-ups and list widgets written for the game, each reached as the game reaches it, in the host's
// scenes of a new career
public class PanelsTests : IDisposable
{
	readonly TestGame _game = new TestGame("PanelsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	// The user manages the leader of the first league, on the day of its first league match
	static Club StartAtFirstMatch()
	{
		Club club = TestGame.StartCareer(c => c == CompetitionManager.Leagues[0].GetLeagueTable()[0]);
		// Only league fixtures count, and the earliest by date is taken; First throws if the club
		// has none.
		Fixture fixture = FixtureManager.GetAllFixturesForClub(club).Where(f => f._fixtureType == FixtureType.League).OrderBy(f => f._matchDate).First();
		DateManager.SetDate(fixture._matchDate);
		return club;
	}

	static void AssertNothingThrownBy(params string[] classes)
	{
		// The leading space and trailing dot match a stack frame naming exactly that class, so
		// "MatchEngine" does not also match a class whose name only ends with it.
		Assert.Empty(Engine.Exceptions.Where(e => classes.Any(c => e.StackTrace.Contains(" " + c + "."))));
	}

	// On that day, what needs reading read, the user presses Advance and the Match Day scene opens on the team selection
	static void PressAdvanceOnMatchDay()
	{
		StartAtFirstMatch();
		TestGame.PressAdvanceOnMatchDay();
	}

	// The team as picked, the day's fixtures and the team sheets, to the match under way and the changes panel
	// brought in from it
	static MatchChangesPanel OpenChangesDuringTheMatch(out ActiveMatch_Panel match)
	{
		PressAdvanceOnMatchDay();
		match = TestGame.KickOff();
		MatchChangesPanel changes = match._changesPanel;

		match.MakeChanges_Pressed();
		// One frame runs before the checks, so the panel's activation and the engine pause are
		// only asserted after it.
		Engine.RunFrames(1);
		Assert.True(changes.IsActive());
		Assert.True(match.GetEngine().IsPaused());
		return changes;
	}

	[Fact]
	public void APlayerIsSubstitutedDuringTheMatchThroughTheChangesPanel()
	{
		MatchChangesPanel changes = OpenChangesDuringTheMatch(out ActiveMatch_Panel match);
		MatchSquad squad = GameController.Instance.GetMyClub()._squadController.GetMatchDaySquad();
		// Container 10 is the last of the eleven on the pitch, and sub container 0 is the first
		// bench place.
		PlayerChangeMarker starter = changes._activeElevenContainers[10].GetMarker();
		PlayerChangeMarker substitute = changes._subContainers[0].GetMarker();
		Player off = starter.GetPlayer();
		Player on = substitute.GetPlayer();
		Assert.Same(off, squad._activePlayers[10]);

		// Dropping the bench marker on the starter's marker returns true when the change is
		// accepted.
		Assert.True(changes.SwitchMarkers(substitute, starter));
		changes.Confirm();

		// Confirming un-pauses the engine; RunUntil allows up to 60 frames for that before the
		// assertion fails.
		Assert.True(Engine.RunUntil(() => !match.GetEngine().IsPaused(), 60));
		Assert.True(match.IsActive());
		Assert.Same(on, squad._activePlayers[10]);
		Assert.Contains(off, squad._reserves);
		Assert.DoesNotContain(on, squad._reserves);
		Assert.Equal(1, squad._stats._subsMade);
		// An end time of zero or more shows the substituted player's time on the pitch was closed.
		Assert.True(off._lastMatchStats._endTime >= 0);

		// the player taken off is no longer offered
		match.MakeChanges_Pressed();
		Engine.RunFrames(1);
		Assert.DoesNotContain(off, changes._subContainers.Select(z => z.GetMarker().GetPlayer()));
		AssertNothingThrownBy("MatchChangesPanel", "PlayerChangeMarker", "MatchEngine", "ActiveMatch_Panel");
	}

	[Fact]
	public void TheChangesPanelKeepsToTheSubstitutionLimitAndAPlannedChangeCanBeTakenBack()
	{
		MatchChangesPanel changes = OpenChangesDuringTheMatch(out ActiveMatch_Panel match);
		MatchSquad squad = GameController.Instance.GetMyClub()._squadController.GetMatchDaySquad();
		// This leaves exactly one substitution: with a limit of 3, two are counted as made.
		squad._stats._subsMade = match.GetEngine().GetSubCount() - 1;
		PlayerChangeMarker[] pitch = changes._activeElevenContainers.Select(z => z.GetMarker()).ToArray();
		PlayerChangeMarker[] bench = changes._subContainers.Select(z => z.GetMarker()).ToArray();
		Player[] startingEleven = squad._activePlayers.ToArray();

		Assert.True(changes.SwitchMarkers(bench[0], pitch[10]));
		// A second bench-for-pitch swap is refused, because the first one used the last
		// substitution.
		Assert.False(changes.SwitchMarkers(bench[1], pitch[9]));
		// dropping the pair back takes the change back, which frees the last substitution
		Assert.True(changes.SwitchMarkers(pitch[10], bench[0]));
		Assert.Same(pitch[10], changes._activeElevenContainers[10].GetMarker());
		Assert.True(changes.SwitchMarkers(bench[1], pitch[9]));
		// A swap between two pitch markers only moves players between positions, so it is accepted
		// without a substitution left.
		Assert.True(changes.SwitchMarkers(pitch[1], pitch[2]));
		// Two bench markers cannot be swapped.
		Assert.False(changes.SwitchMarkers(bench[2], bench[3]));
		changes.Confirm();

		// Only the change to position 9 remains after the take-back, so the count reaches the
		// limit exactly once.
		Assert.Equal(match.GetEngine().GetSubCount(), squad._stats._subsMade);
		Assert.Same(bench[1].GetPlayer(), squad._activePlayers[9]);
		Assert.Same(startingEleven[10], squad._activePlayers[10]);
		Assert.Same(startingEleven[2], squad._activePlayers[1]);
		Assert.Same(startingEleven[1], squad._activePlayers[2]);
		AssertNothingThrownBy("MatchChangesPanel", "PlayerChangeMarker");
	}

	[Fact]
	public void TheDaysFixturesOfTheCompetitionAreListedBeforeTheMatch()
	{
		PressAdvanceOnMatchDay();
		Fixture today = GameController.Instance.GetTodaysFixture();
		TodaysFixturesPanel fixtures = TestGame.Panel<TodaysFixturesPanel>();

		// Confirming the team selection moves on to the day's fixtures panel, whose rows are read
		// afterwards.
		TestGame.Panel<TeamSelection_Panel>().Confirm();

		FixtureEntry[] rows = fixtures.todaysFixtures.GetComponentsInChildren<FixtureEntry>();
		// The home teams must match the competition's fixtures for that date, row for row and in
		// order.
		Assert.Equal(FixtureManager.GetFixturesForCompetitionForDate(today._compID, today._matchDate).Select(f => f._homeTeam.ClubName), rows.Select(r => r._homeTeam.text));
		Assert.Contains(today._awayTeam.ClubName, rows.Select(r => r._awayTeam.text));
	}

	[Fact]
	public void TheTableOfAClubsLeagueShowsItsClubsInOrder()
	{
		Club club = StartAtFirstMatch();
		CompetitionDisplay_Panel tables = TestGame.Panel<CompetitionDisplay_Panel>();

		tables.SetStartLeague(club, 0);
		tables.BringIn();
		Engine.RunFrames(1);

		League league = club.GetCurrentLeague();
		Assert.Equal(CompetitionManager.GetCompetitionName(league._compID), tables._leagueName.text);
		// Only Text objects whose GameObject name starts with "_rowPrefab" count as table rows,
		// one per team.
		Text[] rows = tables._leagueTable._tableList.GetComponentsInChildren<Text>().Where(t => t.name.StartsWith("_rowPrefab")).ToArray();
		Assert.Equal(league.GetTeamCount(), rows.Length);
		Assert.StartsWith("1. " + league.GetLeagueTable()[0].ClubName, rows[0].text);
		Assert.Equal(club.Country, tables._leagueTable.GetCountry());
	}

	[Fact]
	public void TheFixturesScreenShowsTheUsersLeagueOnItsNextMatchDay()
	{
		Club club = StartAtFirstMatch();
		FixturesResultsDisplay_Panel fixtures = TestGame.Panel<FixturesResultsDisplay_Panel>();

		PanelManager.Instance.ShowFixtures();

		Assert.True(fixtures.IsActive());
		FixtureResultEntry[] rows = fixtures.GetComponentsInChildren<FixtureResultEntry>();
		Assert.Equal(FixtureManager.GetFixturesForCompetitionForDate(club.GetCurrentLeague()._compID, DateManager.GetDate()).Select(f => f._homeTeam.ClubName), rows.Select(r => r._homeTeam.text));
	}

	[Fact]
	public void TheManagerPlaysTheFormationSuggestedToHimUnlessHeIsOneWhoRefuses()
	{
		Club club = StartAtFirstMatch();
		PanelManager hub = PanelManager.Instance;
		Staff manager = club.GetStaffMember(StaffType.Manager);
		// Personality 1 is the value at which this test expects the manager to accept the
		// suggestion.
		manager.Personality = 1;
		// Picks the formation after the preferred one, wrapping to the first when the preferred
		// one is last before Count, so the suggestion always differs from the preferred formation.
		FormationID suggested = (FormationID)(((int)manager.PreferredFormation + 1) % (int)FormationID.Count);
		float morale = manager.Morale;

		ForceTacticsPopUp popUp = hub.GetForceTacticsPopUp();
		popUp.SetStaff(manager);
		popUp.BringIn();
		Assert.Equal(Utils.GetFormationString(manager.PreferredFormation), popUp._currentFormationText.text);
		popUp._formationDropdown.value = (int)suggested;
		popUp.OnConfirm();

		Assert.False(popUp.IsActive());
		Assert.Equal(suggested, manager.PreferredFormation);
		// Morale still drops when the manager accepts.
		Assert.True(manager.Morale < morale);
		// the manager's answer shows at once
		Assert.True(hub.GetTickerTapePopUp().IsActive());
		// he picks the side in it
		club._squadController.AutoSelectSquad();
		Assert.Equal(suggested, club._squadController.GetMatchDaySquad().GetFormation(false));

		// At personality 5 the manager refuses, so the formation set by the first answer stays.
		manager.Personality = 5;
		popUp.BringIn();
		popUp._formationDropdown.value = (int)FormationID._442;
		popUp.OnConfirm();
		Assert.Equal(suggested, manager.PreferredFormation);
		// queued behind the first answer
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.ManagerForceTacticsDisagree));
	}

	[Fact]
	public void AUserSignsInWithHisEmailAndGoesOnToTheSavedGames()
	{
		// A fresh address on each run keeps the account from existing before this test creates it.
		string email = Guid.NewGuid().ToString("N") + "@example.com";
		FirebaseManager.Instance.GetFirebaseAuth().CreateUserWithEmailAndPasswordAsync(email, "secret");
		Engine.LoadScene("Startup");
		Engine.RunFrames(1);
		LoginPanel login = TestGame.Panel<LoginPanel>();
		LoadSaveGamePanel saves = TestGame.Panel<LoadSaveGamePanel>();
		// without Firebase the start goes straight to the saves
		Assert.True(LoginPanel.ShouldBypass());

		login.BringIn();
		login.inputEmail.text = email;
		login.inputPassword.text = "wrong";
		login.SignInPressed();
		Engine.RunFrames(1);
		// A wrong password shows the error text and leaves the login panel open.
		Assert.True(login.errorMsg.gameObject.activeSelf);
		Assert.True(login.IsActive());

		login.inputPassword.text = "secret";
		login.SignInPressed();
		Engine.RunFrames(1);
		Assert.True(saves.IsActive());
		// A successful email sign-in records login type 1 and keeps the address as the sign-in
		// name.
		Assert.Equal(1, PlayerPrefs.GetInt("LastLoginType", -1));
		Assert.Equal(email, PlayerPrefs.GetString("signInName", string.Empty));
	}

	[Fact]
	public void TheStaffScreenOpensTheCardOfTheStaffMemberPressed()
	{
		Club club = StartAtFirstMatch();
		Staff_Panel staff = TestGame.Panel<Staff_Panel>();
		MyStaffDataCard card = TestGame.Panel<MyStaffDataCard>();

		staff.BringIn();
		// The panel takes the staff type as an int and opens the card for that type.
		staff.OnClickStaffMember((int)StaffType.Coach);

		Assert.True(card.IsActive());
		Assert.Equal(StaffType.Coach, card.GetStaffType());
		// TestGame.TextOf reads the card's text field named "_nameText".
		Assert.Equal(club.GetStaffMember(StaffType.Coach).Name, TestGame.TextOf(card, "_nameText"));
	}

	[Fact]
	public void ADataPackExportedFromTheEditorIsImportedBackFromItsList()
	{
		TestGame.StartCareer(c => true);
		FirebaseManager.Instance.GetFirebaseAuth().CreateUserWithEmailAndPasswordAsync(Guid.NewGuid().ToString("N") + "@example.com", "secret");
		Club club = DataManager.Instance.Clubs[0];
		string name = club.ClubName;
		string description = "Pack " + Guid.NewGuid().ToString("N");
		club.ClubName = "Renamed Rovers";
		bool exported = false;
		// The error callback ignores failures, so a failed export only shows up as the wait below
		// timing out.
		DataManager.Instance.ExportNames(description, () => exported = true, error => { });
		Assert.True(Engine.RunUntil(() => exported, 60));
		// Restoring the name locally means a rename seen later can only have come from the import.
		club.ClubName = name;
		EditorImport import = TestGame.Panel<EditorImport>();

		import.BringIn();
		// Up to 600 frames are allowed for the import list to load the pack with this description.
		Assert.True(Engine.RunUntil(() => import.GetComponentsInChildren<ImportEntry>().Any(e => e.descriptionText.text == description), 600));
		import.GetComponentsInChildren<ImportEntry>().First(e => e.descriptionText.text == description).Pressed();

		Assert.True(Engine.RunUntil(() => club.ClubName == "Renamed Rovers", 60));
		Assert.True(EditorMain.competitionNamesChanged);
	}
}
