using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Section J and K jobs: the user's career (board, fans, morale, contract, jobs, agent, badge, reputation) and the
// messages (mail, ticker tape, calls, newspaper, news bar, reminders), run in the host's scenes from a new career.
public class CareerJobsTests : IDisposable
{
	/// <summary>
	/// xUnit makes an instance for each test and disposes it afterwards, so every test gets a fresh
	/// TestGame.
	/// </summary>
	readonly TestGame _game = new TestGame("CareerJobsTests");

	public CareerJobsTests()
	{
		// Seeded anew for each test, so the game's random draws repeat from run to run.
		UnityEngine.Random.InitState(11);
	}

	public void Dispose()
	{
		_game.Dispose();
	}

	static CSDUser User
	{
		get { return DataManager.Instance.CurrentUser; }
	}

	static TickerTapePopUp TickerPopUp
	{
		get { return PanelManager.Instance.GetTickerTapePopUp(); }
	}

	// The message the ticker tape pop-up shows, read to its end (null when none shows)
	static string Ticker()
	{
		TickerTapePopUp popUp = TickerPopUp;
		// Waits at most 120 frames for the pop-up to be up and done with its transition.
		if (!Engine.RunUntil(() => popUp.IsActive() && !popUp.IsTransitioning(), 120))
			return null;
		popUp.OnClickThrough();
		Engine.RunFrames(1);
		// With no language source a term reads as itself. Once the colour tags are stripped, the
		// text is the message's term, such as BoardSetPhilosophy.
		return popUp.messageText.text.Replace("<color=#FFFFFF>", "").Replace("</color><color=#00000000></color>", "");
	}

	// The user reads the headlines and the ticker tape messages that show, closing them (back, or else the first
	// button), until the message starting `text` shows; null when none does
	static string Read(string text)
	{
		// At most 30 items are closed. Headlines, rewards, badge rewards and season awards go
		// before the ticker tape, each closed with 30 frames for its transition.
		for (int i = 0; i < 30; i++)
		{
			Newspaper headline = PanelManager.Instance.GetNewsPapers().FirstOrDefault(n => n.IsActive());
			if (headline != null)
			{
				headline.OnDismiss();
				Engine.RunFrames(30);
				continue;
			}
			RewardsPopUp reward = PanelManager.Instance.GetRewardsPopUp();
			if (reward.IsActive())
			{
				reward.OnClaimReward();
				Engine.RunFrames(30);
				continue;
			}
			BadgeAchievementRewardPopUp badge = PanelManager.Instance.GetBadgeAchievementRewardsPopUp();
			if (badge.IsActive())
			{
				badge.OnClaimReward();
				Engine.RunFrames(30);
				continue;
			}
			SeasonAwardsPanel awards = PanelManager.Instance.awardsPanel;
			if (awards != null && awards.IsActive())
			{
				awards.OnSkip();
				Engine.RunFrames(30);
				continue;
			}
			string shown = Ticker();
			// The matching message is left showing, for the caller to answer.
			if (shown == null || shown.StartsWith(text))
				return shown;
			// A message showing button1 is declined. Otherwise its first button is pressed.
			if (TickerPopUp.button1.activeSelf)
				TickerPopUp.OnDecline();
			else
				TickerPopUp.OnAccept(0);
		}
		return null;
	}

	static void ReadUntil(string text)
	{
		Assert.NotNull(Read(text));
	}

	// The user advances day by day from the hub until the message starting `text` shows, reading what comes first
	static void AdvanceUntil(string text)
	{
		// Thirty days at most, then the test fails.
		for (int i = 0; i < 30; i++)
		{
			Advance();
			if (Read(text) != null)
				return;
		}
		Assert.Fail(text + " never showed");
	}

	// The user presses the hub's advance button, with the mail read (and today's match played, as the match scene
	// plays it), and the calendar runs until it stops
	static void Advance()
	{
		if (GameController.Instance.IsMatchDay())
			TestGame.PlayMatch(GameController.Instance.GetTodaysFixture());
		// Mail awaiting an answer keeps the next day from coming (see
		// TheUserLeavesForAClubHisAgentFound), so every mail is marked -2 first.
		MailManager.GetMail(false).ForEach(m => m._requiresAction = -2);
		PanelManager.Instance.homeScreen.AdvancePressed();
		// Waits until the calendar stops, at most MaxFrames.
		Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, TestGame.MaxFrames));
	}

	// The season ends with its last matches on 25 May 2020 (those before them skipped), and the board's review falls due
	// on the day the new season starts. The days to it pass for the messages alone: the new season can't be drawn
	// from a season whose matches were skipped.
	static void EndSeason()
	{
		DateManager.SetDate(new DateTime(2020, 5, 25));
		Advance();
		// The awards panel shows once the last matches are played, and must be skipped before any
		// message can be read.
		Assert.True(PanelManager.Instance.awardsPanel.IsActive());
		PanelManager.Instance.awardsPanel.OnSkip();
		Engine.RunFrames(30);
		// Only the ticker tape's days advance here, not the game's calendar.
		for (DateTime day = DateManager.GetDate(); day < new DateTime(2020, 6, 7); day = day.AddDays(1))
			TickerTapeList.AdvanceDay();
		PanelManager.Instance.homeScreen.RefreshPanel();
	}

	// The user has read the welcome messages of a new job
	static Club StartCareer(Func<Club, bool> which)
	{
		Club club = TestGame.StartCareer(which);
		// Drops the welcome messages, so Read starts from those the test brings on.
		TickerTapeList.ClearAllMessages();
		return club;
	}

	// The user, sacked, waits in the unemployment hub
	static UnemploymentHub Unemployed()
	{
		User.SetFiredFromJob(true);
		GameController.Instance.SetClub(null);
		Engine.RunFrames(1);
		TestGame.ClosePopUps();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<UnemploymentHub>("Unemployment", "Main"), TestGame.MaxFrames));
		return Find<UnemploymentHub>();
	}

	// The user answers the board's questions to the end of the interview, which brings in the overview of the club
	static void SitInterview(InterviewPanel interview)
	{
		Engine.RunFrames(30);
		// Ten questions at most. The loop ends once the interview closes.
		for (int i = 0; i < 10 && interview.IsActive(); i++)
		{
			interview.OnAccept();
			Engine.RunFrames(30);
		}
		Assert.True(interview.jobTargetPanel.IsActive());
	}

	// The user opens the mail of the type from the mailbox's list
	static MailDisplay_Panel OpenMail(MailBox_Panel mailBox, Mail.MailType type)
	{
		// Single throws unless the list holds exactly one mail of this type.
		Enumerable.Range(0, mailBox._mailList.Count()).Select(i => mailBox._mailList.GetItem(i).GetComponent<EmailEntry>()).Single(e => e.GetMail()._mailType == type).Pressed();
		Engine.RunFrames(30);
		MailDisplay_Panel display = PanelManager.Instance.GetMailDisplayPanel();
		Assert.True(display.IsActive());
		Assert.Equal(type, display.GetMail()._mailType);
		return display;
	}

	static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	static Staff Manager(Club club)
	{
		return club.GetStaffMember(StaffType.Manager);
	}

	// The user sets the club's philosophy from the hub: the board answers, and the manager is asked to play that way
	[Fact]
	public void TheUserSetsThePhilosophyAndTheManagerIsAskedToAdoptIt()
	{
		// Personality 5 refuses to adopt the user's style (see
		// TheMostStubbornManagerWontAdoptTheUsersPhilosophy).
		Club club = StartCareer(c => c.Country == Country.England && Manager(c) != null && Manager(c).Personality != 5);
		// Buttons 0 to 4 stand for styles 1 to 5. The button picked is neither the club's style
		// nor the manager's, so both the board's answer and the manager's question follow. With
		// club style 1 and manager style 2, button 2 (style 3) is picked.
		int button = Enumerable.Range(0, 5).First(i => i + 1 != club.PlayingStyle && i + 1 != Manager(club).PreferredPlaystyle);

		Find<MainHubManager>().OnChangePhilosophy();
		Assert.Equal("BoardSetPhilosophy", Ticker());
		TickerPopUp.OnAccept(button);
		// The button pressed sets the user's style to its index plus one.
		Assert.Equal(button + 1, User.PreferredPlaystyle);
		Assert.Equal("BoardPhilosopyResponse2", Ticker());
		TickerPopUp.OnAccept(0);
		AdvanceUntil("ManagerAdoptPlaystyle");
		TickerPopUp.OnAccept(0);

		// 1 once the manager has agreed to play the user's way.
		Assert.Equal(1, User.ForceManagerToMatchYourPlayStyle);
		Assert.Equal("ManagerAdoptPlaystyleYes", Ticker());
	}

	// The board's targets show on its page; the user finds the budget too small, and the board answers before the targets are agreed
	[Fact]
	public void TheUserDisputesTheBudgetBeforeAgreeingTheSeasonTargets()
	{
		// a board that will listen, at the club with its league's biggest wage budget
		Club club = TestGame.StartCareer(c => c.Country == Country.England && c.BoardStyle != 3 && c.BoardStyle != 5 && c._financeController.FinancialHealth < 4
			&& c.GetCurrentLeague().GetLeagueTable().All(o => o._financeController.GetTotalWageBudget() <= c._financeController.GetTotalWageBudget()));
		BoardOfDirectorsPanel board = (BoardOfDirectorsPanel)PanelManager.Instance.GetPanelByName("The Board - Main");
		board.BringIn();
		TargetExpectation[] rows = board.targetsExpectations.targets;
		Assert.Equal("League", rows[0].targetType.text);
		Assert.Equal(club.GetExpectedFinishAsString(), rows[0].targetExpectation.text);
		Assert.All(rows, row => Assert.NotEmpty(row.targetType.text));

		PanelManager.Instance.GoToHomeScreenPanel();
		ReadUntil("BoardBudgetsSet");
		// Declining the budgets brings the complaint. Its button 0 disputes the budget, and button
		// 1 the targets.
		TickerPopUp.OnDecline();
		ReadUntil("BoardTargetNotHappy");
		// Read before the dispute is answered, to compare with the budget once targets are agreed.
		int wageBudget = club._financeController.GetWeeklyWageBudget();
		TickerPopUp.OnAccept(0);
		ReadUntil("BoardTargetNotHappyBudget4");
		TickerPopUp.OnAccept(0);

		ReadUntil("BoardTargetsAgreed");
		Assert.True(club._financeController.GetWeeklyWageBudget() > wageBudget);
	}

	// A manager of the most stubborn personality won't change his style for the user's philosophy
	[Fact]
	public void TheMostStubbornManagerWontAdoptTheUsersPhilosophy()
	{
		Club club = StartCareer(c => c.Country == Country.England && Manager(c) != null);
		// Set after the club is picked, so any club with a manager will do.
		Manager(club).Personality = 5;
		int button = Enumerable.Range(0, 5).First(i => i + 1 != Manager(club).PreferredPlaystyle);

		Find<MainHubManager>().OnChangePhilosophy();
		ReadUntil("BoardSetPhilosophy");
		TickerPopUp.OnAccept(button);

		AdvanceUntil("ManagerWontAdoptPlaystyle");
		// Once he refuses, no adoption question is left pending.
		Assert.False(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyle));
		Assert.Equal(0, User.ForceManagerToMatchYourPlayStyle);
	}

	// A user who finds the targets unrealistic and would resign over them is asked to confirm; going
	// back, the budgets are put to him again, and confirming, he leaves the club of his own accord
	[Fact]
	public void ResigningOverTheTargetsIsConfirmedFirst()
	{
		Club club = TestGame.StartCareer(c => c.Country == Country.England && c.BoardStyle >= 3);
		PanelManager.Instance.homeScreen.RefreshPanel();
		ReadUntil("BoardBudgetsSet");
		TickerPopUp.OnDecline();
		ReadUntil("BoardTargetNotHappy");
		TickerPopUp.OnAccept(1);
		ReadUntil("BoardTargetNotHappyTargets1");
		TickerPopUp.OnDecline();
		ReadUntil("BoardTargetsResign");
		// Going back from the resignation puts the budgets to the user again.
		TickerPopUp.OnDecline();
		ReadUntil("BoardBudgetsSet");
		TickerPopUp.OnDecline();
		ReadUntil("BoardTargetNotHappy");
		TickerPopUp.OnAccept(1);
		ReadUntil("BoardTargetNotHappyTargets1");
		TickerPopUp.OnDecline();
		ReadUntil("BoardTargetsResign");
		// Confirmed this time, so the user leaves the club.
		TickerPopUp.OnAccept(0);

		Assert.Null(GameController.Instance.GetMyClub());
		// Resigning is not a sacking.
		Assert.False(User.GetFiredFromJob());
		Assert.Equal(club.ClubID, User._playerClubRecords.Last()._clubID);
	}

	// The board reviews the club's progress in December
	[Fact]
	public void TheBoardReviewsTheClubsProgressInDecember()
	{
		DateTime day = new DateTime(2019, 12, 1);
		// A day with no fixture for the user's club, so Advance plays no match.
		Club club = StartCareer(c => c.Country == Country.England && FixtureManager.GetFixturesForDate(day).All(f => f._homeTeam != c && f._awayTeam != c));
		DateManager.SetDate(day);

		Advance();

		// One day on, from 1 to 2 December.
		Assert.Equal(new DateTime(2019, 12, 2), DateManager.GetDate());
		string review = Ticker();
		// Any of the three December reviews passes, as the verdict depends on the club's progress.
		Assert.Matches("^BoardProgress(Concerns|Satisfied|Pleased)Dec$", review);
	}

	// A take-over (nothing in the game starts one): the new board resets its confidence in the user and changes the club's funding
	[Fact]
	public void ANewBoardTakesOverOnceAndMakesItsOwnMind()
	{
		Club club = StartCareer(c => c.Country == Country.England);

		club.SetupNewBoard();
		float confidence = User.BoardConfidenceInYou;
		// A second take-over leaves the confidence set by the first.
		club.SetupNewBoard();

		// Confidence is 75 less 5 for each step of board style, so style 3 gives 60.
		Assert.Equal(75 - club.BoardStyle * 5, confidence);
		Assert.Equal(confidence, User.BoardConfidenceInYou);
		Assert.True(MailManager.DoesMailExist(Mail.MailType.NewBoardInstalledAtClub));
		// Exactly one of the three funding messages is pending.
		Assert.Single(new[] { TickerTapeEntry.TickerTapePanelType.NewBoardInvestment, TickerTapeEntry.TickerTapePanelType.NewBoardNoInvestment, TickerTapeEntry.TickerTapePanelType.NewBoardReducedInvestment }, TickerTapeList.IsTickerTapePending);
		Assert.Equal((int)Newspaper.NewsPaperHeadline.NewBoard, User.PendingNewsPaperHeadline);
	}

	// As the transfer window opens, an unhappy player asks to leave; turned down, he is unhappier still
	[Fact]
	public void AnUnhappyPlayerTurnedDownWhenHeAsksToLeaveLosesMorale()
	{
		Club club = StartCareer(c => c.Country == Country.England);
		Player player = club._squadController.GetPlayers()[0];
		// Adjusts by the difference, setting morale to 30.
		player.AdjustMorale(30f - player.Morale);
		DateManager.SetDate(new DateTime(2019, 6, 30));

		AdvanceUntil("PlayerUnhappy");
		// the other unhappy players ask first: the user turns them down too
		while (TickerPopUp.titleTextTop.text != player.PlayerName)
		{
			// Each other player asking to leave is turned down, and the next is read.
			TickerPopUp.OnDecline();
			ReadUntil("PlayerUnhappy");
		}
		TickerPopUp.OnDecline();

		// Turned down, his morale drops by 10, from 30 to 20.
		Assert.Equal(20f, player.Morale);
		Assert.False(player.IsTransferListed());
	}

	// The season over, the board reviews it and offers the user, who has won the league, a new two-year deal
	[Fact]
	public void TheBoardReviewsTheSeasonAndTheUserSignsTheNewDealOffered()
	{
		Club club = StartCareer(c => c.Country == Country.England && c.GetTier(false) == 1 && c.GetCurrentRank() == 1);
		EndSeason();
		// Read before the review, to compare with the years after signing.
		int years = User.GetRemainingContractYears();

		ReadUntil("EndSeasonReviewIntro");
		TickerPopUp.OnAccept(0);
		ReadUntil("ContractNew2YearOffer");
		TickerPopUp.OnAccept(0);
		ReadUntil("ContractOfferWithoutAgent");
		int wage = User.GetMonthlyWage();
		TickerPopUp.OnAccept(0);

		ReadUntil("ContractOfferAcceptance");
		// The new deal adds two years.
		Assert.Equal(years + 2, User.GetRemainingContractYears());
		Assert.True(User.GetMonthlyWage() > wage);
	}

	// Turning down the board's best offer with a year of the contract left, the user stays on it
	[Fact]
	public void TheUserTurningDownTheBoardsBestOfferStaysUnderContract()
	{
		Club club = StartCareer(c => c.Country == Country.England && c.GetTier(false) == 1 && c.GetCurrentRank() == 1);
		EndSeason();
		int years = User.GetRemainingContractYears();

		ReadUntil("ContractNew2YearOffer");
		TickerPopUp.OnAccept(0);
		ReadUntil("ContractOfferWithoutAgent");
		TickerPopUp.OnDecline();
		ReadUntil("ContractOfferBest");
		TickerPopUp.OnDecline();

		// With a year left, declining the best offer keeps the current contract.
		ReadUntil("ContractOfferDeclineUnderContract");
		TickerPopUp.OnAccept(0);
		Engine.RunFrames(30);
		Assert.Same(club, GameController.Instance.GetMyClub());
		Assert.Equal(years, User.GetRemainingContractYears());
	}

	// The season over, the board reviews it and dismisses the user, who has missed the target, with compensation
	[Fact]
	public void TheBoardDismissesTheUserAtTheSeasonsEndWithCompensation()
	{
		Club club = StartCareer(c => c.Country == Country.England && c.GetTier(false) == 1 && c.GetCurrentRank() == 20);
		EndSeason();
		int coins = User.GetCoinBalance();

		ReadUntil("EndSeasonContractDismiss");
		TickerPopUp.OnAccept(0);
		ReadUntil("ContractDismissCompensation");
		TickerPopUp.OnAccept(0);

		// The compensation is 10000 coins.
		Assert.Equal(coins + 10000, User.GetCoinBalance());
		Assert.Equal((int)Newspaper.NewsPaperHeadline.ContactDismissed, User.PendingNewsPaperHeadline);
		Assert.True(User.GetFiredFromJob());
		Engine.RunFrames(30);
		// The agent's advice follows the dismissal, and closing it leads to the unemployment hub.
		ReadUntil("AgentAdvice");
		TickerPopUp.OnDecline();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<UnemploymentHub>("Unemployment", "Main"), TestGame.MaxFrames));
		Assert.Equal(club.ClubID, User._playerClubRecords.Last()._clubID);
	}

	// Jobs 95 and 103, a call from the board to sack the user (nothing in the game places one): hung up on twice, the
	// board calls once more, then says it on the ticker tape the next day
	[Fact]
	public void TheBoardCallsToSackTheUserWhoHangsUpAndHearsItNextDay()
	{
		Club club = StartCareer(c => c.Country == Country.England);
		PhoneCallPopUp call = PanelManager.Instance.phoneCallPopUp;

		PhoneCallPopUp.SetPendingPhoneCall(PhoneCallPopUp.PhoneCallType.SackedByBoard);
		PanelManager.Instance.homeScreen.RefreshPanel();
		Engine.RunFrames(30);
		Assert.True(call.IsActive());
		Assert.True(PhoneCallPopUp.inPhoneCall);
		call.OnHangUp();
		// Hung up on once, the board calls again within 300 frames.
		Assert.True(Engine.RunUntil(() => call.IsActive(), 300));
		call.OnHangUp();
		Engine.RunFrames(30);
		// Hung up on twice, the call is over and the user is still at the club.
		Assert.False(PhoneCallPopUp.inPhoneCall);
		Assert.Same(club, GameController.Instance.GetMyClub());

		AdvanceUntil("E_BoardSacksYou");
		TickerPopUp.OnAccept(0);
		Assert.True(User.GetFiredFromJob());
		Assert.Null(GameController.Instance.GetMyClub());
	}

	// Three months into the job the user may resign from the options, and leaves for the unemployment hub
	[Fact]
	public void TheUserResignsAfterThreeMonthsAndIsOutOfWork()
	{
		Club club = StartCareer(c => c.Country == Country.England);
		ResignPopup resign = Find<MainHubManager>().resignPopUp;

		Find<MainHubManager>().OnResign();
		Engine.RunFrames(30);
		// A new job can't yet be resigned from.
		Assert.True(resign.cantResignText.gameObject.activeSelf);
		Assert.False(resign.canResignText.gameObject.activeSelf);
		resign.OnDismiss();
		Engine.RunFrames(30);
		// Ninety days on, resigning is offered.
		DateManager.SetDate(DateManager.GetDate().AddDays(90));
		Find<MainHubManager>().OnResign();
		Engine.RunFrames(30);
		Assert.True(resign.canResignText.gameObject.activeSelf);
		resign.ResignPressed();
		ReadUntil("AgentAdviceResign");
		TickerPopUp.OnDecline();

		Assert.True(Engine.RunUntil(() => TestGame.Showing<UnemploymentHub>("Unemployment", "Main"), TestGame.MaxFrames));
		Assert.Null(GameController.Instance.GetMyClub());
		Assert.False(User.GetFiredFromJob());
		Assert.Equal(club.ClubID, User._playerClubRecords.Last()._clubID);
	}

	// Out of work, the user advances a month in the unemployment hub, the club he left without a manager
	// playing on; then he picks a vacancy, sits the interview and takes the job
	[Fact]
	public void AnUnemployedUserAdvancesAMonthThenIsInterviewedForAVacancyAndTakesTheJob()
	{
		Club club = StartCareer(c => c.Country == Country.England && Manager(c) != null);
		DateManager.SetDate(new DateTime(2019, 9, 1));
		UnemploymentHub hub = Unemployed();
		// Leaves the club the user left without a manager while the month passes.
		club._staffController.Fire(Manager(club), true, false);
		DateTime monthOn = DateManager.GetDate().AddDays(30);

		// At most 10 presses to pass 30 days.
		for (int presses = 0; DateManager.GetDate() < monthOn && presses < 10; presses++)
		{
			hub.AdvancePressed();
			// Waits until the calendar stops or the month has passed, whichever comes first.
			Engine.RunUntil(() => !CalendarDisplay._isActive || DateManager.GetDate() >= monthOn, TestGame.MaxFrames);
			// the user taps the calendar to stop it
			GameController.Instance.HaltAdvance();
			// On failure, the message lists the exceptions the engine caught.
			Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, TestGame.MaxFrames), string.Join("\n", Engine.Exceptions));
			TestGame.ClosePopUps();
		}
		// No exception is raised through the whole month.
		Assert.Empty(Engine.Exceptions);
		Assert.True(DateManager.GetDate() >= monthOn);

		// Selecting the first vacancy shows its club's name, by which the club is found.
		hub._jobButtons[0].OnToggled(true);
		Club vacancy = JobManager.GetJobs().Select(j => j._club).Single(c => c.ClubName == hub.clubText.text);
		hub.SeeMore_Pressed();
		SitInterview(hub.interviewPanel);
		hub.interviewPanel.jobTargetPanel.ApplyPressed();
		// One frame lets the scene change be requested before the pop-ups are closed and the hub
		// is awaited.
		Engine.RunFrames(1);
		TestGame.ClosePopUps();

		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), TestGame.MaxFrames));
		Assert.Same(vacancy, GameController.Instance.GetMyClub());
	}

	// The user hires an agent offered on a new job, paying in coins, and is rated higher for it
	[Fact]
	public void TheUserHiresTheAgentOfferedWithTheNewJob()
	{
		Club club = TestGame.StartCareer(c => c.Country == Country.England);
		HireAgentPopUp agents = (HireAgentPopUp)PanelManager.Instance.GetPanelByName("Hire Agent Pop Up");
		// the hub shows the welcome messages left
		PanelManager.Instance.homeScreen.RefreshPanel();
		ReadUntil("AgentOffer");
		TickerPopUp.OnAccept(0);
		Engine.RunFrames(30);
		Assert.True(agents.IsActive());
		float rating = User.GetRating();
		// Adds the difference, so the balance equals agent 2's cost exactly and is 0 after hiring.
		// For example, a balance of 120 and a cost of 500 add 380.
		User.AddCoins(Utils.GetAgentCost(2) - User.GetCoinBalance());

		agents.OnAgentSelected(2);

		Assert.Equal(2, User.GetAgent());
		Assert.Equal(0, User.GetCoinBalance());
		Assert.True(User.GetRating() > rating);
		// The agent's contract runs to 2020.
		Assert.Equal(2020, User.GetAgentContractExpire());
		agents.BringIn();
		Engine.RunFrames(30);
		// A hired agent's button is off.
		Assert.False(agents.agentBtns[2].interactable);
	}

	// Jobs 96, 98 and 101: the agent's job search arrives as mail, which waits for an answer before the next day; it
	// lists the clubs he found, and the user leaves for one of them after the interview, resigning his job
	[Fact]
	public void TheUserLeavesForAClubHisAgentFound()
	{
		Club club = StartCareer(c => c.Country == Country.England);
		// a user of some standing (a new one has none)
		User.AdjustReputation(50f, false);
		// Buys agent 1 with coins added for exactly his cost.
		User.AddCoins(Utils.GetAgentCost(1));
		Assert.True(StoreManager.HireAgent(1));
		// Ninety days on, resigning is allowed (see TheUserResignsAfterThreeMonthsAndIsOutOfWork),
		// which leaving for the new club needs.
		DateManager.SetDate(DateManager.GetDate().AddDays(90));
		MailManager.GetMail(false).ForEach(m => m._requiresAction = -2);
		// what the agent sends once asked for the better clubs of the user's country
		MailManager.AddMail(Mail.MailType.AgentJobFind, Utils.GetAgentName(1), 14, 1, -1, null, null, null, 1, null, 1);
		PanelManager.Instance.homeScreen.AdvancePressed();
		Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, TestGame.MaxFrames));

		// The agent's mail awaits an answer, so this press opens the mailbox instead of a new day.
		PanelManager.Instance.homeScreen.AdvancePressed();
		Engine.RunFrames(30);
		MailBox_Panel mailBox = (MailBox_Panel)PanelManager.Instance.GetPanelByName("Mail Box");
		Assert.True(mailBox.IsActive());
		MailDisplay_Panel display = OpenMail(mailBox, Mail.MailType.AgentJobFind);
		display.OnAccept();
		Engine.RunFrames(30);
		JobsScreen_Panel jobs = display.jobScreenPanel;
		Assert.True(jobs.IsActive());
		JobButton job = jobs.jobList.GetItem(0).GetComponent<JobButton>();
		job.OnToggled(true);
		Club next = DataManager.Instance.Clubs.Single(c => c.ClubName == jobs.clubText.text);
		jobs.SeeMore_Pressed();
		InterviewPanel interview = jobs.interviewPanel;
		SitInterview(interview);
		interview.jobTargetPanel.ApplyPressed();
		Engine.RunFrames(30);
		// Applying while still in a job asks the user to resign first.
		ResignPopup resign = interview.jobTargetPanel.resignPopUp;
		Assert.True(resign.IsActive());
		resign.ResignPressed();
		Engine.RunFrames(1);
		TestGame.ClosePopUps();

		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), TestGame.MaxFrames));
		Assert.Same(next, GameController.Instance.GetMyClub());
		Assert.NotSame(club, next);
		Assert.Equal(club.ClubID, User._playerClubRecords.Last()._clubID);
		Assert.False(User.GetFiredFromJob());
	}

	// Out of work, the user is shown clubs above his rating too; applying to one, the board asks for a
	// better coaching badge and shows the badges on sale
	[Fact]
	public void AClubAboveTheUsersRatingAsksForABetterBadge()
	{
		StartCareer(c => c.Country == Country.England);
		UnemploymentHub hub = Unemployed();
		InterviewPanel interview = hub.interviewPanel;
		// the first club listed that the user may not apply to
		Enumerable.Range(0, hub.jobList.Count()).Select(i => hub.jobList.GetItem(i).GetComponent<JobButton>())
			.First(b => { b.OnToggled(true); return !User.CanApplyForJob(DataManager.Instance.Clubs.Single(c => c.ClubName == hub.clubText.text)); });

		// The search above toggles each button in turn and stops at the first club the user may
		// not apply to, which is left selected.
		hub.SeeMore_Pressed();
		SitInterview(interview);
		interview.jobTargetPanel.ApplyPressed();
		Engine.RunFrames(30);

		// The board turns him down, so he stays out of work.
		Assert.Null(GameController.Instance.GetMyClub());
		Assert.True(interview.IsActive());
		// The interview's message is the tier check's term, wrapped in its colour tag.
		Assert.StartsWith("<color=#FFFFFF>InterviewCheckTier", interview.messageText.text);
		interview.OnAccept();
		Engine.RunFrames(30);
		Assert.True(interview.coachingBadgePopUp.IsActive());
	}

	// A club's job offer by mail (nothing in the game sends one), turned down from the mailbox, makes the news
	[Fact]
	public void AJobOfferTurnedDownByMailMakesTheNews()
	{
		StartCareer(c => c.Country == Country.England);
		Club offering = JobManager.GetJobs()[0]._club;
		MailManager.AddMail(Mail.MailType.JobEmail1, offering.ClubName, 14, 0, -1, null, null, offering, 0, null, 2);
		MailBox_Panel mailBox = (MailBox_Panel)PanelManager.Instance.GetPanelByName("Mail Box");

		mailBox.BringIn();
		Engine.RunFrames(30);
		// Going back from the offer turns it down.
		OpenMail(mailBox, Mail.MailType.JobEmail1).OnBack();

		Assert.False(MailManager.DoesMailExist(Mail.MailType.JobEmail1));
		Assert.Equal((int)Newspaper.NewsPaperHeadline.YouJobReject, User.PendingNewsPaperHeadline);
		// The headline's parameter is the offering club's ID.
		Assert.Equal(offering.ClubID, User.PendingNewsIntPaperParam1);
	}

	// An agent the user can't pay for sends him to buy coins; one hired, his button is off; his
	// contract not renewed in March, the user has no agent
	[Fact]
	public void TheAgentIsPaidInCoinsAndLeavesWhenNotRenewed()
	{
		StartCareer(c => c.Country == Country.England);
		HireAgentPopUp agents = (HireAgentPopUp)PanelManager.Instance.GetPanelByName("Hire Agent Pop Up");
		agents.BringIn();
		Engine.RunFrames(30);
		// Spends every coin, so no agent can be paid for.
		User.SpendCoins(User.GetCoinBalance());

		// Unpaid, the agent is not hired and the coin store opens.
		agents.OnAgentSelected(0);
		Engine.RunFrames(30);
		Assert.Equal(-1, User.GetAgent());
		Assert.True(PanelManager.Instance.GetPurchaseCoinsPanel().IsActive());

		TestGame.ClosePopUps();
		// Exactly agent 0's cost.
		User.AddCoins(Utils.GetAgentCost(0));
		agents.BringIn();
		Engine.RunFrames(30);
		agents.OnAgentSelected(0);
		agents.BringIn();
		Engine.RunFrames(30);
		Assert.False(agents.agentBtns[0].interactable);
		Assert.True(agents.agentBtns[1].interactable);
		TestGame.ClosePopUps();

		// 2020 is a leap year, so March comes two days on.
		DateManager.SetDate(new DateTime(2020, 2, 28));
		AdvanceUntil("AgentRenewal");
		TickerPopUp.OnDecline();
		Assert.Equal(-1, User.GetAgent());
	}

	// A rising reputation earns the user a free badge; a badge bought from the pop-up extends the contract
	[Fact]
	public void TheUserEarnsABadgeByReputationAndBuysTheNext()
	{
		// A rating of 65 or more keeps the reputation cap (rating + 10) at 75 or above, clear of
		// the 55 set next.
		Club club = StartCareer(c => c.Country == Country.England && c.GetClubRating() >= 65);
		UpgradeCoachingBadgePopUp badges = (UpgradeCoachingBadgePopUp)PanelManager.Instance.GetPanelByName("You IAP Pop Up - Upgrade Badge");
		// Adjusts by the difference, setting reputation to 55, which is badge level 2.
		User.AdjustReputation(55f - User.GetReputation(false), false);
		Assert.Equal(2, User.GetCoachingLevel());
		ReadUntil("AwardCoachingBadge");
		TickerPopUp.OnAccept(0);

		badges.BringIn();
		Engine.RunFrames(30);
		Assert.Equal(new[] { false, true, false, true, true, true }, badges.coahcingButtons.Select(b => b.gameObject.activeSelf));
		Assert.Equal(new[] { false, false, true, false, false, false }, badges.discountButtons.Select(b => b.gameObject.activeSelf));
		int years = User.GetRemainingContractYears();
		// the store's purchase of the next badge (real money, which can't be had here) completes with the pop-up's handler
		badges.OnDoUpgrade(3);

		Assert.Equal(3, User.GetCoachingLevel());
		AdvanceUntil("UpgradeCoachingBadge1");
		TickerPopUp.OnAccept(0);
		// The bought badge adds a year to the contract.
		Assert.Equal(years + 1, User.GetRemainingContractYears());
	}

	// The user's profile lists the clubs he has managed, the current one first
	[Fact]
	public void TheProfileListsTheClubsTheUserHasManaged()
	{
		Club first = StartCareer(c => c.Country == Country.England);
		Club second = JobManager.GetJobs()[0]._club;
		// The user moves to a second club, so the history holds two.
		GameController.Instance.SetClub(second);
		Engine.RunFrames(1);
		TestGame.ClosePopUps();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), TestGame.MaxFrames));
		MyProfilePanel profile = (MyProfilePanel)PanelManager.Instance.GetPanelByName("My Profile");

		profile.BringIn();
		Engine.RunFrames(30);

		List<string> rows = profile.careerStats.careerHistory.GetComponentsInChildren<CareerHistoryListItem>().Select(r => r.clubName.text).ToList();
		Assert.Equal(new[] { second.ClubName, first.ClubName }, rows);

		// saved and started again, the list is the same
		TestGame.Panel<OptionsPanel>().OnSaveGame();
		// Sixty frames for the save to finish before the relaunch.
		Engine.RunFrames(60);
		TestGame.Relaunch();
		profile = (MyProfilePanel)PanelManager.Instance.GetPanelByName("My Profile");
		profile.BringIn();
		Engine.RunFrames(30);
		rows = profile.careerStats.careerHistory.GetComponentsInChildren<CareerHistoryListItem>().Select(r => r.clubName.text).ToList();
		Assert.Equal(new[] { second.ClubName, first.ClubName }, rows);
	}

	// The user's reputation rises no further than ten above his club's rating, and falls no lower than 50
	[Fact]
	public void TheUsersReputationStaysWithinItsBounds()
	{
		Club club = StartCareer(c => c.Country == Country.England);

		User.AdjustReputation(100f, false);
		// Capped at the club's rating plus 10: a rating of 70 caps reputation at 80.
		Assert.Equal(club.GetClubRating() + 10, User.GetReputation(false));
		User.AdjustReputation(-100f, false);
		// Never below 50.
		Assert.Equal(50f, User.GetReputation(false));
	}

	// A headline shows over the hub, the newest replacing one still waiting; shared (no service to share to
	// here) and closed, its follow-up comes: the fans calling for the user's head cost him the board's confidence
	[Fact]
	public void TheNewestHeadlineShowsAndClosingItHasItsEffect()
	{
		StartCareer(c => c.Country == Country.England);
		float confidence = User.BoardConfidenceInYou;
		Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.BoringFootball, -1, null, -1, 0);
		// Set while the first still waits, so it replaces it.
		Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.FansWantYouSacked, -1, null, -1, 0);

		PanelManager.Instance.homeScreen.RefreshPanel();
		Engine.RunFrames(30);
		Newspaper paper = PanelManager.Instance.GetNewsPapers().Single(n => n.IsActive());
		Assert.True(Newspaper.showingHeadline);
		Assert.Equal("NewsHeadlineFansWantYouSacked", paper.headline.text);
		// Sharing changes nothing here; only the dismissal has an effect.
		paper.OnTweet();
		paper.OnDismiss();
		Engine.RunFrames(30);

		Assert.False(Newspaper.showingHeadline);
		Assert.False(Newspaper.IsPendingNewsPaperHeadline());
		// The fans' call costs one point of the board's confidence.
		Assert.Equal(confidence - 1, User.BoardConfidenceInYou);
	}

	// The hub's news bar runs the latest moves: the club's manager just sacked
	[Fact]
	public void TheNewsBarRunsTheSackingOfTheManager()
	{
		Club club = StartCareer(c => c.Country == Country.England && Manager(c) != null);
		NewsBar bar = PanelManager.Instance.homeScreen.newsBar;

		club._staffController.Fire(Manager(club), true, false);
		PanelManager.Instance.homeScreen.RefreshPanel();

		// The lines are read once and then watched for up to 60 frames.
		Text[] lines = bar.defaultText.transform.parent.GetComponentsInChildren<Text>();
		Assert.True(Engine.RunUntil(() => lines.Any(l => l.text.StartsWith("NewsBarManagerSacked")), 60));
	}

	// Back in the game, a return reminder it had scheduled pays the return bonus; the next reminders are set
	[Fact]
	public void ReturningAfterAReminderPaysTheReturnBonus()
	{
		StartCareer(c => c.Country == Country.England);
		// the reminder of the bonus was scheduled for yesterday
		PlayerPrefs.SetInt("LastNotificationType0", (int)CSDNotificationManager.CSDNotificationType.ReturnBonus);
		// Written in DataManager.DateCulture so the game can read the date back on relaunch.
		PlayerPrefs.SetString("LastNotificationDate0", DateTime.Now.AddDays(-1).ToString(DataManager.DateCulture));
		int coins = User.GetCoinBalance();

		TestGame.Relaunch();
		RewardsPopUp reward = PanelManager.Instance.GetRewardsPopUp();
		Assert.True(reward.IsActive());
		reward.OnClaimReward();

		Assert.Equal(coins + Reward.GetRewardAmount(Reward.RewardType.ReturnBonus), User.GetCoinBalance());
	}

	// Warnings show one at a time, each after the one before is closed; a ticker tape message with
	// nothing to say is dropped
	[Fact]
	public void WarningsShowInTurnAndAnEmptyTickerMessageIsDropped()
	{
		Club club = StartCareer(c => c.Country == Country.England);
		WarningsPopUp warning = PanelManager.Instance.GetWarningPopUp();

		PanelManager.Instance.ShowWarning("First", "one", 0);
		// Asked for while the first shows, it waits until the first is closed.
		PanelManager.Instance.ShowWarning("Second", "two", 0);
		Engine.RunFrames(30);
		Assert.Equal("one", warning.bodyText.text);
		warning.OnDismiss();
		Engine.RunFrames(30);
		Assert.True(warning.IsActive());
		Assert.Equal("two", warning.bodyText.text);
		warning.OnDismiss();
		Engine.RunFrames(30);
		Assert.False(warning.IsActive());

		// the manager's praise for a manager who has left the club
		PanelManager.Instance.ShowTickerTapeMessage(club, TickerTapeEntry.TickerTapePanelType.ImpressedWithManager, null, "OK", 0, -1);
		// Nothing shows and nothing is left queued.
		Assert.Null(Ticker());
		Assert.Equal(0, TickerTapeList.GetAvailableEntries());
	}
}
