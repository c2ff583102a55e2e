/*
 * Drives the in-game data editor through its panels in a running test game and checks both the
 * game's data and the exported data pack. Each test starts a career with StartCareer, which also
 * signs a fresh user in, and then reaches the editor through OpenEditor. The helpers EditClub,
 * Row, Entries, Entry and Exported chain panel calls, running one engine frame after each step so
 * the panels can react before anything is read. Assertions compare the model's values, such as
 * competition, club, staff and player names, with the panel texts that show them. Every test ends
 * by requiring that Engine.Exceptions stayed empty.
 */
using System;
using System.IO;
using System.Linq;
using Firebase.Storage;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The data editor's jobs, from a new career's hub in the host's scenes: the editor the options
// open, renaming competitions, editing clubs, their staff and players, exporting a data pack. The game's start switches Firebase
// off (DataManager.Start), which hides the options' editor button and bypasses the sign-in: the tests sign in and press
// what the button would.
public class EditorJobsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new class instance for each fact, so every test gets its own TestGame,
	/// released again in Dispose.
	/// </summary>
	readonly TestGame _game = new TestGame("EditorJobsTests");

	public void Dispose()
	{
		// xUnit calls this after each fact, ending the game this instance created.
		_game.Dispose();
	}

	// A new career at Scotland's first top-flight club, the user signed in to the cloud
	static Club StartCareer()
	{
		// The user's club is in Scotland's top tier, so that league heads the editor's list, as
		// the first test checks, and second-tier clubs are never the user's.
		Club club = TestGame.StartCareer(c => c.Country == Country.Scotland && c.GetTier(false) == 1);
		// Start-up tickers and pop-ups are cleared so later checks see only what the test itself
		// caused.
		TickerTapeList.ClearAllMessages();
		TestGame.ClosePopUps();
		// A GUID-based address is new on every run, so no two tests sign up the same account.
		FirebaseManager.Instance.GetFirebaseAuth().CreateUserWithEmailAndPasswordAsync(Guid.NewGuid().ToString("N") + "@example.com", "secret");
		// Exceptions logged during start-up and sign-in are dropped, so each test's final
		// Assert.Empty covers only its own steps.
		Engine.Exceptions.Clear();
		return club;
	}

	// From the options, the editor: its list of competitions
	static CompetitionEntry[] OpenEditor()
	{
		OptionsPanel options = TestGame.Panel<OptionsPanel>();
		options.BringIn();
		Engine.RunFrames(1);
		// The button is asserted hidden before OnEditor is called in its place.
		Assert.False(options.editorButton.gameObject.activeSelf);
		options.OnEditor();
		// One frame lets the editor come in before IsActive is checked.
		Engine.RunFrames(1);
		EditorMain editor = TestGame.Panel<EditorMain>();
		Assert.True(editor.IsActive());
		return Entries(editor);
	}

	static CompetitionEntry[] Entries(EditorMain editor)
	{
		ScrollList list = editor.competitionDisplay.competitionList;
		// Reads every row of the editor's competition list in display order, as CompetitionEntry
		// components.
		return Enumerable.Range(0, list.Count()).Select(i => list.GetItem(i).GetComponent<CompetitionEntry>()).ToArray();
	}

	static TextEntryPopUp TextEntry()
	{
		// Callers use this right after an edit action, so a pop-up that failed to open fails the
		// test here.
		TextEntryPopUp textEntry = TestGame.Panel<TextEntryPopUp>();
		Assert.True(textEntry.IsActive());
		return textEntry;
	}

	[Fact]
	public void TheEditorListsEveryCountrysLeaguesAndCupsTheUsersFirstAndTheEuropeanCups()
	{
		StartCareer();

		CompetitionEntry[] entries = OpenEditor();

		// Every Country value except Max that has at least one league; a country without leagues
		// adds no rows, cups included.
		Country[] countries = ((Country[])Enum.GetValues(typeof(Country))).Where(c => c != Country.Max && CompetitionManager.GetLeagueCountForCountry(c) > 0).ToArray();
		// Each such country gives its leagues plus its cups, and two European cups are added on
		// top. For example, a country with 4 leagues and 2 cups gives 6 rows.
		Assert.Equal(countries.Sum(c => CompetitionManager.GetLeagueCountForCountry(c) + CompetitionManager.GetCupCountForCountry(c)) + 2, entries.Length);
		// The user's league comes first and UEFA_2 comes last.
		Assert.Equal(CompetitionManager.GetCompetitionName(CompetitionManager.GetLeagueID(Country.Scotland, 1)), entries[0].competitionName.text);
		Assert.Equal(CompetitionManager.GetCompetitionName("UEFA_2"), entries.Last().competitionName.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ACompetitionRenamedInTheEditorIsShownAndKeptUnderItsNewName()
	{
		StartCareer();
		string leagueID = CompetitionManager.GetLeagueID(Country.Scotland, 1);

		// Row 0 is the user's league, whose ID leagueID holds, so renaming that row renames this
		// league.
		OpenEditor()[0].OnEditName();
		Engine.RunFrames(1);
		TextEntryPopUp textEntry = TextEntry();
		// The pop-up opens pre-filled with the current name.
		Assert.Equal(CompetitionManager.GetCompetitionName(leagueID), textEntry.inputField.text);
		textEntry.inputField.text = "Highland League";
		textEntry.OnEndEdit();
		Engine.RunFrames(1);

		// The rename is checked in CompetitionManager and in the list as it is re-read, so it
		// reaches both the data and the display.
		Assert.Equal("Highland League", CompetitionManager.GetCompetitionName(leagueID));
		Assert.Equal("Highland League", Entries(TestGame.Panel<EditorMain>())[0].competitionName.text);
		Assert.Empty(Engine.Exceptions);
	}

	// From the editor's list, the league's table, and the overview of a club in it, opened for editing from its row
	static ClubOverviewPanel EditClub(Club club)
	{
		CompetitionEntry[] entries = OpenEditor();
		// The league's row is found by its shown name; First takes the earliest row whose name
		// matches.
		entries.First(e => e.competitionName.text == CompetitionManager.GetCompetitionName(club.GetCurrentLeague()._compID)).OnGoToLeague();
		Engine.RunFrames(1);
		// The editor opens its own table panel, looked up by name.
		Assert.True(TestGame.Panel<CompetitionDisplay_Panel>("League EDITOR").IsActive());
		// Clicking the club's row in the editor's table opens the club overview.
		Row(club).GetComponent<Button>().onClick.Invoke();
		Engine.RunFrames(1);
		ClubOverviewPanel overview = (ClubOverviewPanel)PanelManager.Instance.GetPanelByName("Board - Club Overview");
		Assert.True(overview.IsActive());
		return overview;
	}

	// The editor's table's row of a club
	static Text Row(Club club)
	{
		ScrollList rows = TestGame.Panel<CompetitionDisplay_Panel>("League EDITOR")._leagueTable._tableList;
		// The row index is the club's position in its league's current table, so the scroll list
		// is expected to show the table in that order.
		return rows.GetItem(club.GetCurrentLeague().GetLeagueTable().IndexOf(club)).GetComponent<Text>();
	}

	// The text of a file of the data pack then exported from the editor (the test's cloud holds no other pack)
	static string Exported(string file)
	{
		EditorExport export = TestGame.Panel<EditorExport>();
		export.BringIn();
		Engine.RunFrames(1);
		export.inputField.text = "Edited";
		// OnTextEntryChanged is called after setting the text so the panel takes in the
		// description that export requires.
		export.OnTextEntryChanged();
		export.OnExport();
		Engine.RunFrames(1);
		// Pack number 1 is read. Result blocks until the download URL is ready, and that URL's
		// local path is the file whose text is returned.
		return File.ReadAllText(FirebaseManager.Instance.GetFirebaseRootStorageRef().Child("datapacks/1/" + file).GetDownloadUrlAsync().Result.LocalPath);
	}

	[Fact]
	public void AClubsNameGroundAndKitAreEditedFromTheEditorsTableOnlyInTheEditorAndExported()
	{
		Club myClub = StartCareer();
		// The top of Scotland's second tier, never the user's club, which plays in the top tier.
		Club club = CompetitionManager.GetLeague(Country.Scotland, 2).GetLeagueTable()[0];
		ClubOverviewPanel overview = EditClub(club);

		overview.OnEditName();
		Engine.RunFrames(1);
		TextEntryPopUp textEntry = TextEntry();
		// The pop-up opens with the club's current name.
		Assert.Equal(club.ClubName, textEntry.inputField.text);
		textEntry.inputField.text = "Harbour Rovers";
		textEntry.OnEndEdit();
		Engine.RunFrames(1);
		// The same pop-up object serves the ground, so textEntry still refers to it.
		overview.OnEditGround();
		Engine.RunFrames(1);
		textEntry.inputField.text = "The Quay";
		textEntry.OnEndEdit();
		Engine.RunFrames(1);

		Assert.Equal("Harbour Rovers", club.ClubName);
		Assert.Equal("Harbour Rovers", overview.clubName.text);
		Assert.Equal("The Quay", club.Ground);
		Assert.Equal("The Quay", overview.stadium.text);
		overview.OnEditKit();
		Engine.RunFrames(1);
		// Kit style 5 shows as overview.Kits[4], so the kit index is the style number minus one.
		TestGame.Panel<KitEditor>().SetKitStyle(5);
		TestGame.Panel<KitEditor>().Apply();
		Engine.RunFrames(1);
		Assert.Equal(5, club.KitStyle);
		Assert.True(overview.Kits[4].gameObject.activeSelf);
		// Going back to the editor's table, whose row must already carry the new name.
		overview.GoToLastPanel();
		Engine.RunFrames(1);
		Assert.Contains("Harbour Rovers", Row(club).text);
		Assert.Contains("Harbour Rovers", Exported("ClubNamesBinary.txt"));

		// out of the editor the overview is the user's club's, and its names are not for editing
		overview.OnLeaveEditor();
		PanelManager.Instance.GoToHomeScreenPanel();
		Engine.RunFrames(1);
		overview.BringIn();
		Engine.RunFrames(1);
		// Outside the editor OnEditName opens no pop-up, and the overview shows the user's club's
		// name.
		overview.OnEditName();
		Engine.RunFrames(1);
		Assert.False(TestGame.Panel<TextEntryPopUp>().IsActive());
		Assert.Equal(myClub.ClubName, overview.clubName.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AStaffMembersNameIsEditedOnlyWithBothItsPartsAndHisAvatarIsOpenedForEditing()
	{
		StartCareer();
		Club club = CompetitionManager.GetLeague(Country.Scotland, 2).GetLeagueTable()[0];
		Staff coach = club.GetStaffMember(StaffType.Coach);
		// The name is kept from before any edit to show that a rejected edit leaves it alone.
		string name = coach.Name;
		EditClub(club).OnEditStaff();
		Engine.RunFrames(1);
		Staff_Panel staffEditor = (Staff_Panel)PanelManager.Instance.GetPanelByName("Staff EDITOR");
		Assert.True(staffEditor.IsActive());
		// The staff editor is set up for the club whose overview opened it.
		Assert.Same(club, staffEditor.GetSetupForClub());

		// Staff slots are indexed by their StaffType value.
		staffEditor.OnEditStaffName((int)StaffType.Coach);
		Engine.RunFrames(1);
		TextEntryPopUp textEntry = TextEntry();
		// Names are held as initial, dot and surname, for example J.Brodie, and the pop-up splits
		// them between its two fields.
		Assert.Equal(name, textEntry.inputFieldInitial.text + "." + textEntry.inputFieldSurname.text);
		textEntry.inputFieldInitial.text = "J";
		textEntry.inputFieldSurname.text = "";
		// With the surname empty, OnEndEdit keeps the pop-up open and leaves the name unchanged.
		textEntry.OnEndEdit();
		Engine.RunFrames(1);
		Assert.True(textEntry.IsActive());
		Assert.Equal(name, coach.Name);
		textEntry.inputFieldSurname.text = "Brodie";
		textEntry.OnEndEdit();
		Engine.RunFrames(1);
		Assert.False(textEntry.IsActive());
		Assert.Equal("J.Brodie", coach.Name);

		// Clicking the staff member opens the avatar editor for him.
		staffEditor.OnClickStaffMember((int)StaffType.Coach);
		Engine.RunFrames(1);
		CreateAvatar_Panel avatarEditor = TestGame.Panel<CreateAvatar_Panel>();
		Assert.True(avatarEditor.IsActive());
		avatarEditor.SetSkinColor(3);
		avatarEditor.OnEndEdit();
		// Skin colour 3 is expected in bits 6 to 9 of the avatar ID: shift right by 6, then mask
		// with 0xF.
		Assert.Equal(3, (coach._avatarID >> 6) & 0xF);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APlayerOpenedFromTheSquadEditorIsShownWithHisNewNameAndAvatarAndExportedSo()
	{
		StartCareer();
		Club club = CompetitionManager.GetLeague(Country.Scotland, 2).GetLeagueTable()[0];
		// The first player of the first-team squad; his row in the squad editor is later found by
		// name.
		Player player = club._squadController.GetFirstTeamSquad()[0];
		EditClub(club).OnEditSquad();
		Engine.RunFrames(1);
		SquadList_Panel squadEditor = PanelManager.Instance.GetSquadListEditorPanel();
		Assert.True(squadEditor.IsActive());

		// Clicking a player's row opens the name pop-up first, and the avatar editor is expected
		// once the name is entered.
		Entry(squadEditor, player).GetComponent<Button>().onClick.Invoke();
		Engine.RunFrames(1);
		TextEntryPopUp textEntry = TextEntry();
		textEntry.inputFieldInitial.text = "K";
		textEntry.inputFieldSurname.text = "Moffat";
		textEntry.OnEndEdit();
		Engine.RunFrames(1);
		// Entry searches by player.PlayerName, which is now the new name, so finding the row at
		// all also proves the rename.
		Assert.Equal("K.Moffat", Entry(squadEditor, player)._playerName.text);
		CreateAvatar_Panel avatarEditor = TestGame.Panel<CreateAvatar_Panel>();
		Assert.True(avatarEditor.IsActive());
		avatarEditor.SetSkinColor(3);
		avatarEditor.OnEndEdit();
		Engine.RunFrames(1);

		Assert.Equal(3, (player._avatarID >> 6) & 0xF);
		// The row's avatar seed equals the updated avatar ID, so the row was redrawn.
		Assert.Equal(player._avatarID, Entry(squadEditor, player)._avatar.GetSeed());
		Assert.Contains("K.Moffat", Exported("PlayerNamesBinary.txt"));
		Assert.Empty(Engine.Exceptions);
	}

	// The squad editor's row showing a player's name
	static PlayerStatsEntry Entry(SquadList_Panel squadEditor, Player player)
	{
		// Single throws if no row shows the player's name or if more than one does.
		return Enumerable.Range(0, squadEditor._scrollList.Count()).Select(i => squadEditor._scrollList.GetItem(i).GetComponent<PlayerStatsEntry>()).Single(e => e._playerName.text == player.PlayerName);
	}

	[Fact]
	public void ADataPackIsExportedUnderTheDescriptionTypedWhichExportNeeds()
	{
		StartCareer();
		EditorExport export = TestGame.Panel<EditorExport>();
		export.BringIn();
		Engine.RunFrames(1);
		// Export stays disabled while no description has been typed.
		Assert.False(export.exportButton.interactable);
		// A GUID makes the description unique, so the exported pack can be recognised.
		string description = "Pack " + Guid.NewGuid().ToString("N");
		export.inputField.text = description;
		export.OnTextEntryChanged();
		Assert.True(export.exportButton.interactable);

		export.OnExport();
		Engine.RunFrames(1);

		// the newest pack in the storage is the one exported
		StorageReference packs = FirebaseManager.Instance.GetFirebaseRootStorageRef().Child("datapacks");
		int count = 0;
		// Probes numbered pack folders from 1 until a metadata request faults, and takes the last
		// one found as the newest. For example, with packs 1 and 2 present, probe 3 faults and
		// count ends at 2.
		while (!packs.Child((count + 1) + "/Description.txt").GetMetadataAsync().IsFaulted)
			count++;
		StorageReference exported = packs.Child(count + "/Description.txt");
		// folder is the local directory that holds the exported pack's files.
		string folder = Path.GetDirectoryName(exported.GetDownloadUrlAsync().Result.LocalPath);
		// The finally removes the parent of folder, the whole datapacks directory with every pack,
		// whether the asserts pass or fail.
		try
		{
			// The description is stored as custom metadata under descriptionMetaName.
			Assert.Equal(description, exported.GetMetadataAsync().Result.GetCustomMetadata(FirebaseManager.descriptionMetaName));
			Assert.True(File.Exists(Path.Combine(folder, "ClubNamesBinary.txt")));
			// A finished export closes its panel.
			Assert.False(export.IsActive());
		}
		finally
		{
			// the packs live in the storage stand-in's folder
			Directory.Delete(Path.GetDirectoryName(folder), true);
		}
		Assert.Empty(Engine.Exceptions);
	}
}
