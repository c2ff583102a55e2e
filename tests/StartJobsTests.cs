/*
 * End-to-end tests that drive the start of the game and saving through the same panel methods a
 * player's presses call, then check the data, the scenes shown, PlayerPrefs and the save files.
 * Each test gets a fresh TestGame, which Dispose releases, and whose Folder holds the numbered
 * save slots. The static helpers chain in order: Launch reaches the profile screen, ToCareerChoice
 * confirms it and declines the introduction, Press selects a club on the jobs screen, Interview
 * answers the board, and ToHub waits for the hub's home screen. TestGame.StartCareer skips these
 * steps for tests that begin inside a career.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of the game's start (the user's profile, the introduction, the choice of a club, its kit, the orientation,
// a new career) and of saving, each taken from the start in the host's scenes through the panels the player presses.
public class StartJobsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance of the class for every test, so each test gets its own TestGame
	/// and Dispose runs after each one.
	/// </summary>
	readonly TestGame _game = new TestGame("StartJobsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	// A first launch, up to the profile screen of the new user
	static UserCreation Launch()
	{
		Engine.LoadScene("Startup");
		// RunUntil advances frames until the condition holds, or until MaxFrames is reached, and
		// reports which; the assertion fails if the profile screen never shows.
		Assert.True(Engine.RunUntil(() => TestGame.Showing<UserCreation>("User Creation", "Main"), TestGame.MaxFrames));
		return TestGame.Panel<UserCreation>();
	}

	// A first launch, up to the choice of a career (the introduction skipped)
	static JobsScreen_Panel ToCareerChoice()
	{
		// Declining on the first page of the introduction skips straight to the career options.
		Launch().OnConfirm();
		TestGame.Panel<InterviewPanel>().OnDecline();
		Assert.True(TestGame.Showing<CareerOptionsPanel>("User Creation", "Main"));
		return TestGame.Panel<JobsScreen_Panel>();
	}

	// The club whose button the user presses on the jobs screen
	static Club Press(JobsScreen_Panel jobs, JobButton button)
	{
		// Turning the toggle on makes the jobs screen show that button's club; the club is then
		// found by the name shown in clubText. First throws if no club has that name.
		button.GetToggle().isOn = true;
		return DataManager.Instance.Clubs.First(c => c.ClubName == jobs.clubText.text);
	}

	// The board's interview, answered yes up to the overview of the club, then the application
	static ClubOverviewPanel Interview(JobsScreen_Panel jobs)
	{
		InterviewPanel interview = TestGame.Panel<InterviewPanel>();
		jobs.SeeMore_Pressed();
		// Each accept answers one question of the board; the overview only follows once the
		// interview panel has closed.
		while (interview.IsActive())
		{
			interview.OnAccept();
		}
		Assert.True(TestGame.Showing<ClubOverviewPanel>("User Creation", "Main"));
		return TestGame.Panel<ClubOverviewPanel>();
	}

	// The welcome of the new club read, the user is in the hub
	static void ToHub(string scene = "Game Hub")
	{
		// One frame passes before the pop-ups are closed, then the hub is awaited in the scene
		// given, which is "Game Hub Port" after a portrait choice.
		Engine.RunFrames(1);
		TestGame.ClosePopUps();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>(scene, "MainNav"), TestGame.MaxFrames));
	}

	// The hub's overview of the user's club
	static ClubOverviewPanel Overview()
	{
		// The overview is found by its object name and brought in by hand, as the hub's board menu
		// would.
		ClubOverviewPanel overview = TestGame.Panel<ClubOverviewPanel>("Board - Club Overview");
		overview.BringIn();
		return overview;
	}

	static OptionsPanel Options()
	{
		OptionsPanel options = TestGame.Panel<OptionsPanel>();
		options.BringIn();
		return options;
	}

	[Fact]
	public void TheNameAndNationalityGivenOnTheProfileScreenAreTheNewUsersAndTheIntroductionFollows()
	{
		UserCreation profile = Launch();
		profile._firstName.text = "Alex";
		profile._lastName.text = "Morgan";
		profile._nationality.text = "Scottish";
		profile.OnConfirm();

		CSDUser user = DataManager.Instance.CurrentUser;
		Assert.Equal("Scottish", user._nationality);
		Assert.Equal("A.Morgan", user.GetFormalName());
		Assert.True(TestGame.Showing<GameIntro>("User Creation", "Game Intro"));
		Assert.True(TestGame.Showing<InterviewPanel>("User Creation", "Main"));
	}

	[Fact]
	public void TheUserChangesHisSurnameInTheStaffEditor()
	{
		TestGame.StartCareer(c => true);
		Overview().OnEditStaff();
		TestGame.Panel<Staff_Panel>("Staff EDITOR").OnEditUserName(true);

		TextEntryPopUp entry = TestGame.Panel<TextEntryPopUp>();
		Assert.True(entry.IsActive());
		Assert.Equal("Morgan", entry.inputField.text);
		entry.inputField.text = "Reyes";
		entry.OnEndEdit();

		Assert.Equal("A.Reyes", DataManager.Instance.CurrentUser.GetFormalName());
		Assert.False(entry.IsActive());
	}

	[Fact]
	public void TheIntroductionRunsItsEightPagesToTheCareerChoiceAndCanBeSkippedBeforeTheLast()
	{
		Launch().OnConfirm();
		InterviewPanel interview = TestGame.Panel<InterviewPanel>();
		GameObject skip = interview.actionBtns[0];

		// The count starts at 1 for the page showing now and grows with each accept while the skip
		// button is visible. It ends at 8: seven pages can be skipped, and the eighth has no skip
		// button.
		int pages = 1;
		for (; skip.activeSelf; pages++)
		{
			interview.OnAccept();
		}
		Assert.Equal(8, pages);
		// One more accept leaves the last page for the career options, which show the user's badge
		// and rating.
		interview.OnAccept();
		Assert.True(TestGame.Showing<CareerOptionsPanel>("User Creation", "Main"));
		CareerOptionsPanel careerOptions = TestGame.Panel<CareerOptionsPanel>();
		Assert.Equal(DataManager.Instance.CurrentUser.GetCoachingLevelString(), careerOptions.currentBadgeName.text);
		Assert.Equal(DataManager.Instance.CurrentUser.GetRating().ToString(), careerOptions.playerRating.text);

		// the introduction again (as GameIntro starts it), skipped from its first page
		interview.StartGameIntroduction();
		Assert.True(skip.activeSelf);
		interview.OnDecline();
		Assert.True(TestGame.Showing<CareerOptionsPanel>("User Creation", "Main"));
	}

	[Fact]
	public void AJobOfferedOnTheJobsScreenIsTakenAfterTheInterviewAndTheCareerGoesOnInTheHub()
	{
		JobsScreen_Panel jobs = ToCareerChoice();
		jobs.OnCarrerMode();
		// The job list is read only after the screen has finished moving in, waiting at most 60
		// frames.
		Assert.True(Engine.RunUntil(() => !jobs.IsTransitioning(), 60));

		Club club = Press(jobs, jobs.jobList.GetComponentsInChildren<JobButton>()[0]);
		// The first button stands for the first job JobManager offers.
		Assert.Same(JobManager.GetJobs()[0]._club, club);
		ClubOverviewPanel overview = Interview(jobs);
		Assert.Equal(club.ClubName, overview.clubName.text);
		overview.ApplyPressed();
		ToHub();

		CSDUser user = DataManager.Instance.CurrentUser;
		Assert.Same(club, GameController.Instance.GetMyClub());
		// A normal career sets the user's wage from the club's monthly wage calculation and leaves
		// any-club mode off.
		Assert.Equal(club.GetMonthlyWageCalc(), user.monthlyWage);
		Assert.False(user.playingAnyClubMode);

		// a month on with the hub's Advance, what came up closed, what needs reading read, the matches played on their days,
		// back on the home screen whose button it is (Advance opens the mail box on mail that needs a reply)
		DateTime monthOn = DateManager.GetDate().AddDays(30);
		// The cap of 60 presses stops the loop if the date never moves; the assertion after it
		// shows that the 30 days were really reached.
		for (int presses = 0; DateManager.GetDate() < monthOn && presses < 60; presses++)
		{
			TestGame.ClosePopUps();
			TestGame.ReadEverything();
			if (GameController.Instance.IsMatchDay())
				TestGame.PlayMatch(GameController.Instance.GetTodaysFixture());
			PanelManager.Instance.GoToHomeScreenPanel();
			Engine.RunFrames(1);
			PanelManager.Instance.homeScreen.AdvancePressed();
			// Each Advance shows the calendar; the next press waits until it has gone.
			Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, TestGame.MaxFrames));
		}
		Assert.True(DateManager.GetDate() >= monthOn);
		// No exception may have been logged by the engine during the whole month.
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AClubOutOfTheUsersReachSendsHimToTheCoachingBadgesInsteadOfTheJob()
	{
		JobsScreen_Panel jobs = ToCareerChoice();
		jobs.OnCarrerMode();
		Assert.True(Engine.RunUntil(() => !jobs.IsTransitioning(), 60));

		// the screen also lists clubs of the user's country he may not apply to
		JobButton outOfReach = jobs.jobList.GetComponentsInChildren<JobButton>().Last();
		Club club = Press(jobs, outOfReach);
		Assert.False(DataManager.Instance.CurrentUser.CanApplyForJob(club));
		InterviewPanel interview = TestGame.Panel<InterviewPanel>();
		Interview(jobs).ApplyPressed();

		// The application is not accepted: the interview panel stays open and offers the coaching
		// badges instead of the job.
		Assert.True(interview.IsActive());
		Assert.Equal(I2.Loc.ScriptLocalization.ViewCoachingBadges, interview.actionBtnsText[1].text);
		interview.OnAccept();
		Assert.True(TestGame.Panel<UpgradeCoachingBadgePopUp>().IsActive());
		Assert.Null(GameController.Instance.GetMyClub());
	}

	[Fact]
	public void AnyClubOfAnyLeagueMayBeChosenWithoutTheUsersRatingAndWithoutAWage()
	{
		JobsScreen_Panel jobs = ToCareerChoice();
		jobs.OnChooseAnyClub();
		Assert.True(Engine.RunUntil(() => !jobs.IsTransitioning(), 60));

		// the top league of the user's country, its clubs by name
		League league = CompetitionManager.GetLeague(DataManager.Instance.CurrentUser._prefCountry, 1);
		JobButton[] buttons = jobs.jobList.GetComponentsInChildren<JobButton>();
		// The buttons must list every club of the top league, sorted by name under the current
		// culture. Each button is pressed in turn to read its club.
		Assert.Equal(league.GetLeagueTable().Select(c => c.ClubName).OrderBy(n => n, StringComparer.CurrentCulture), buttons.Select(b => Press(jobs, b).ClubName));
		Club best = league.GetLeagueTable().OrderByDescending(c => c.GetClubRating()).First();
		// The result is discarded; the presses stop at the best-rated club, leaving it selected
		// for the interview.
		buttons.First(b => Press(jobs, b) == best);
		// The best club is out of the user's reach by rating, so taking it shows that this mode
		// ignores the rating.
		Assert.False(DataManager.Instance.CurrentUser.CanApplyForJob(best));
		ClubOverviewPanel overview = Interview(jobs);
		// In any-club mode the overview offers a wage of "0", and the user's monthly wage stays 0.
		Assert.Equal("0", overview.monthWage.text);
		overview.ApplyPressed();
		ToHub();

		Assert.Same(best, GameController.Instance.GetMyClub());
		Assert.True(DataManager.Instance.CurrentUser.playingAnyClubMode);
		Assert.Equal(0, DataManager.Instance.CurrentUser.monthlyWage);
	}

	[Fact]
	public void AClubCreatedByTheUserIsTakenOnInThePortraitScenesHeChose()
	{
		ToCareerChoice();
		ClubCreation_Panel creation = TestGame.Panel<ClubCreation_Panel>();
		creation.BringIn();
		creation.SetCountry(10);
		creation._clubName.text = "Harbour Town";
		creation._stadiumName.text = "The Quay";
		creation.SetKitStyle(3);
		// Only green is set; the expected yellow, Color(1, 1, 0), shows red at 1 and blue at 0 are
		// kept from the panel's starting values.
		creation._primaryGreen.value = 1;
		creation.UpdatePrimary();
		// The first Apply confirms the kit and the second, after the badge is set, confirms the
		// badge; the orientation choice follows.
		creation.Apply();
		creation.SetBadge(4);
		creation.Apply();
		Assert.True(TestGame.Showing<OrientationSelectPanel>("User Creation", "Main"));
		// Choosing false picks portrait, which is why the hub scene is "Game Hub Port" and the
		// stored "Orientation" is 1.
		TestGame.Panel<OrientationSelectPanel>().SelectOrientation(false);
		ToHub("Game Hub Port");

		Club club = GameController.Instance.GetMyClub();
		// The five values are compared at once as boxed objects, so each expected value must have
		// the exact type: KitStyle needs (sbyte)3, since a boxed int 3 would not equal it.
		Assert.Equal(new object[] { "Harbour Town", "The Quay", Country.Scotland, (sbyte)3, Utils.ColorToHex(new Color(1, 1, 0)) }, new object[] { club.ClubName, club.Ground, club.Country, club.KitStyle, club.Color1 });
		Assert.True(club.IsCustomClub());
		// A custom club starts in the bottom league of its country.
		Assert.True(club.GetCurrentLeague().IsBottomLeague());
		Assert.Equal(4, DataManager.Instance.CurrentUser._clubBadge);
		Assert.False(DataManager.IsLandscape());
		Assert.Equal(1, PlayerPrefs.GetInt("Orientation", 0));
	}

	[Fact]
	public void TheKitIsRecolouredFromTheClubOverviewAndBackPutsTheOldColoursBack()
	{
		Club club = TestGame.StartCareer(c => true);
		ClubOverviewPanel overview = Overview();
		// The secondary colour is kept so that Back can be checked against it later.
		string secondary = club.Color2;

		overview.OnEditKit();
		KitEditor editor = TestGame.Panel<KitEditor>();
		Assert.True(editor.IsActive());
		editor.SetKitStyle(5);
		editor._primaryRed.value = 0;
		editor._primaryGreen.value = 0;
		editor._primaryBlue.value = 1;
		editor.UpdatePrimary();
		editor.Apply();
		Assert.False(editor.IsActive());
		// Apply writes the style and the primary colour to the club and closes the editor.
		Assert.Equal(5, club.KitStyle);
		Assert.Equal(Utils.ColorToHex(new Color(0, 0, 1)), club.Color1);

		overview.OnEditKit();
		editor._secondaryRed.value = 0;
		editor._secondaryGreen.value = 1;
		editor._secondaryBlue.value = 0;
		// UpdateSecondary recolours the club at once, before any Apply.
		editor.UpdateSecondary();
		Assert.NotEqual(secondary, club.Color2);
		// Back puts back the colours from before this second editing only; the blue saved by the
		// first Apply stays.
		editor.Back();
		Assert.Equal(secondary, club.Color2);
		Assert.Equal(Utils.ColorToHex(new Color(0, 0, 1)), club.Color1);
	}

	[Fact]
	public void RestartingFromTheOptionsWipesTheCareerAndANewUserStartsOnTheProfileScreen()
	{
		TestGame.StartCareer(c => true);
		// Saves live in the slot folder named by "LastSave", each with a UserBinary.csd file.
		string saved = Path.Combine(_game.Folder, PlayerPrefs.GetInt("LastSave", 0).ToString(), "UserBinary.csd");
		Assert.True(File.Exists(saved));

		Options().RestartGame();
		TestGame.Panel<SimpleQuestionPopUp>().OnYes();

		Assert.True(Engine.RunUntil(() => TestGame.Showing<UserCreation>("User Creation", "Main"), TestGame.MaxFrames));
		// Restarting deletes that save file, clears the user's club, and leaves a user with no
		// surname.
		Assert.False(File.Exists(saved));
		Assert.Null(GameController.Instance.GetMyClub());
		Assert.Null(DataManager.Instance.CurrentUser._lastName);
	}

	[Fact]
	public void SavingFromTheOptionsWritesTheNextSlotAndASaveThatFailsKeepsTheLastOne()
	{
		Club club = TestGame.StartCareer(c => true);
		int slot = PlayerPrefs.GetInt("LastSave", 0);
		// Slots run 1 to 3 in a cycle: LastSave 0 gives slot 1, 2 gives 3, and 3 wraps to 1.
		int next = slot % 3 + 1;
		OptionsPanel options = Options();

		options.OnSaveGame();
		NotificationPopUp notification = TestGame.Panel<NotificationPopUp>();
		Assert.True(notification.IsActive());
		// The notification stays up while the save runs; its closing, within 300 frames, marks the
		// end.
		Assert.True(Engine.RunUntil(() => !notification.IsActive(), 300));
		Assert.Equal(next, PlayerPrefs.GetInt("LastSave", 0));
		Assert.True(File.Exists(Path.Combine(_game.Folder, next.ToString(), "UserBinary.csd")));
		Assert.Equal(club.ClubName, PlayerPrefs.GetString(DataManager.localSaveClubPref));
		Assert.Equal(DateManager.GetDate().ToLongDateString(), DataManager.Instance.CurrentUser.lastSaveDate);

		// the slot after it can't be written
		File.WriteAllText(Path.Combine(_game.Folder, (next % 3 + 1).ToString()), string.Empty);
		options.OnSaveGame();
		Assert.True(Engine.RunUntil(() => !notification.IsActive(), 300));
		Assert.Contains(Engine.Exceptions, e => e.Message.StartsWith("Game save failed"));
		// The failed save leaves "LastSave" on the slot that was written before.
		Assert.Equal(next, PlayerPrefs.GetInt("LastSave", 0));
	}

	[Fact]
	public void ARollbackFindsASaveOfTheEarlierSaveSystemOrSaysThereIsNone()
	{
		TestGame.StartCareer(c => true);
		OptionsPanel options = Options();
		WarningsPopUp warning = PanelManager.Instance.GetWarningPopUp();

		options.RollbackGame();
		Assert.True(warning.IsActive());
		Assert.Equal("No Data Found", warning.titleText.text);
		// "RollbackUsed" is set even when no save was found.
		Assert.Equal(1, PlayerPrefs.GetInt("RollbackUsed", 0));
		TestGame.ClosePopUps();

		// slot 2 holds the user as the earlier system saved it
		Directory.CreateDirectory(Path.Combine(_game.Folder, "2"));
		File.WriteAllText(Path.Combine(_game.Folder, "2", "User.txt"), "{}");
		// The slot-2 version key is set so that its reset can be seen afterwards.
		PlayerPrefs.SetInt("SaveVersion2", DataManager.SAVE_VERSION);
		options.RollbackGame();
		Assert.Equal("Save Data Located!", warning.titleText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("LastSave", 0));
		// The default of -1 makes this check prove the key was set to 0 and not removed.
		Assert.Equal(0, PlayerPrefs.GetInt("SaveVersion2", -1));
		// After a rollback is found, input stays locked.
		Assert.True(UIManager.Instance.InputLocked());
	}

	[Fact]
	public void AnAccountIsNotCreatedWhenThePasswordsDiffer()
	{
		Engine.LoadScene("Startup");
		Engine.RunFrames(1);
		CreateAccountPanel account = TestGame.Panel<CreateAccountPanel>();
		account.BringIn();
		account.inputEmail.text = "alex@example.com";
		account.inputPassword.text = "secret";
		account.inputRetypePassword.text = "secreT";
		// The retyped password differs only in the case of its last letter, which is enough for a
		// mismatch.
		account.CreateAccountPressed();
		Engine.RunFrames(1);

		Assert.True(account.errorMsg.gameObject.activeSelf);
		Assert.Equal(I2.Loc.ScriptLocalization.ErrorPasswordsDontMatch, account.errorMsg.text);
		// A sign-in with those details must not have succeeded, showing that no account was made.
		Assert.False(FirebaseManager.Instance.GetFirebaseAuth().SignInWithEmailAndPasswordAsync("alex@example.com", "secret").IsCompletedSuccessfully);
	}

	[Fact]
	public void TheLoginInTheHubLeadsToTheCreationOfAnAccount()
	{
		TestGame.StartCareer(c => true);
		PanelManager.Instance.GoToLoginPanel();
		TestGame.Panel<LoginPanel>().CreateAccountPressed();

		Assert.True(TestGame.Panel<CreateAccountPanel>().IsActive());
		// Opening the account screen from the hub's login must log no exceptions.
		Assert.Empty(Engine.Exceptions);
	}
}
