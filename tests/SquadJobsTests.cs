/*
 * Drives the squad screens of a running game through the same calls their buttons make, then
 * checks the game's state: squad, contracts, mail, finances, coins and the panels showing. Each
 * fact starts a fresh career through TestGame, and Dispose releases it. Small helpers stand in for
 * the user's taps. OpenCard goes home, opens the squad list and presses a row; Hub and Popup find
 * panels by type; Warning, Ticker and OfferingCoins wait a bounded number of frames for a pop-up.
 * DataManager, PanelManager, MailManager and DateManager are shared singletons, so facts reset
 * mail, close pop-ups or set the date before the step they check.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The squad's jobs, run from a new career in the host's scenes through the panels the user presses
public class SquadJobsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance of the class for each fact, so every fact gets its own TestGame,
	/// and Dispose tears it down afterward.
	/// </summary>
	readonly TestGame _game = new TestGame("SquadJobsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	/// <summary>
	/// Read again on each access, so it always follows the user of the career the current fact
	/// started.
	/// </summary>
	static CSDUser User
	{
		get { return DataManager.Instance.CurrentUser; }
	}

	// A full-screen panel of the hub
	static T Hub<T>() where T : BasePanel
	{
		// Matches T or any subclass of it within the MainNav group only, and takes the first;
		// First throws if the group holds no such panel.
		return PanelManager.Instance.GetPanelGroup("MainNav").m_panels.OfType<T>().First();
	}

	// A pop-up of the scene
	static T Popup<T>() where T : BasePanel
	{
		// Searches every panel group but matches the exact runtime type, so a subclass of T is not
		// returned; the exact match is what lets the cast hold, and First throws if no panel of
		// that type exists.
		return (T)PanelManager.Instance.m_panelGroups.SelectMany(g => g.m_panels).First(p => p.GetType() == typeof(T));
	}

	// The user opens the squad from the home screen and presses the player's row
	static PlayerInfo_Panel OpenCard(Player player)
	{
		// Goes through the home screen each time, so a card already open from an earlier call is
		// replaced by the one for this player.
		PanelManager.Instance.homeScreen.ShowSquadList();
		ScrollList rows = PanelManager.Instance.squadListPanel._scrollList;
		// Rows are found by the name their text shows rather than by index, so the list's order
		// doesn't matter; First throws if no row shows the name, and two players sharing a name
		// would resolve to the first row.
		Enumerable.Range(0, rows.Count()).Select(i => rows.GetItem(i).GetComponent<PlayerStatsEntry>())
			.First(row => TestGame.TextOf(row, "_playerName") == player.PlayerName).OnSelectPlayer();
		// One frame lets the card fill in its fields before the caller reads them.
		Engine.RunFrames(1);
		return Hub<PlayerInfo_Panel>();
	}

	// The warning the game shows next, once it is up
	static string Warning()
	{
		WarningsPopUp warning = Popup<WarningsPopUp>();
		// A timeout fails the fact here, rather than letting it go on to read a body text that may
		// still hold an older warning.
		Assert.True(Engine.RunUntil(() => warning.IsActive(), 60));
		return warning.bodyText.text;
	}

	[Fact]
	public void TheSquadListOpensTheCardOfThePlayerPressed()
	{
		// The predicate accepts every club, so the first club TestGame offers is the one managed.
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().Last();

		PlayerInfo_Panel card = OpenCard(player);

		// the rows are as active as the list's own
		ScrollList rows = PanelManager.Instance.squadListPanel._scrollList;
		// Every row index from 0 to Count minus 1 is checked, so a list with a hidden row fails.
		Assert.All(Enumerable.Range(0, rows.Count()), i => Assert.True(rows.GetItem(i).activeSelf));
		Assert.True(TestGame.Showing<PlayerInfo_Panel>("Game Hub", "MainNav"));
		Assert.Same(player, card._player);
		Assert.Equal(player.PlayerName, TestGame.TextOf(card, "_name"));
		// The wage is compared through the same formatter the card uses, so the check doesn't
		// depend on currency format.
		Assert.Equal(Utils.GetFormattedCurrency(player.Wage), TestGame.TextOf(card, "_wage"));
	}

	[Fact]
	public void ThePlayersCardOffersTransferAndLoanOnlyInTheWindowAndNoLoanWhileInjured()
	{
		Club club = TestGame.StartCareer(c => true);
		// The fit player and the one injured next are both free of transfer locks, so only the
		// date and the injury decide the buttons; the second excludes the first, so they are
		// always different players.
		Player player = club._squadController.GetPlayers().First(p => !p.IsInjured() && !p.IsTransferLocked());
		Player injured = club._squadController.GetPlayers().First(p => p != player && !p.IsTransferLocked());
		injured.InjurePlayer(0);

		// a new career starts on 7 June, before the window
		PlayerInfo_Panel card = OpenCard(player);
		// Renewing stays open outside the window while transfer and loan are shut.
		Assert.False(TestGame.Field<Button>(card, "transferButton").interactable);
		Assert.False(TestGame.Field<Button>(card, "loanButton").interactable);
		Assert.True(TestGame.Field<Button>(card, "renewContractButton").interactable);

		// The date is moved without playing the days between; the card is reopened so its buttons
		// are worked out again for the new date.
		DateManager.SetDate(new DateTime(2019, 7, 1));
		card = OpenCard(player);
		Assert.True(TestGame.Field<Button>(card, "transferButton").interactable);
		Assert.True(TestGame.Field<Button>(card, "loanButton").interactable);

		card = OpenCard(injured);
		// For the injured player, transfer stays open while loan is shut.
		Assert.True(TestGame.Field<Button>(card, "transferButton").interactable);
		Assert.False(TestGame.Field<Button>(card, "loanButton").interactable);
	}

	[Fact]
	public void TheManagersReportPutsHisBestElevenOnThePitchAndOpensTheCardOfOnePressed()
	{
		Club club = TestGame.StartCareer(c => true);
		ManagerAdvice_Panel report = Hub<ManagerAdvice_Panel>();

		// BringIn then one frame builds the pitch before its displays are read.
		report.BringIn();
		Engine.RunFrames(1);

		// Passing true includes inactive children, so all eleven slots are counted whether or not
		// they are filled.
		PlayerAdvice_Display[] pitch = report._pitchDisplay.GetComponentsInChildren<PlayerAdvice_Display>(true);
		// a position no one in the squad can play is left open, a hole to fill
		Player[] eleven = pitch.Select(d => d._player).Where(p => p != null).ToArray();
		// Eleven slots always, but the filled ones may be fewer, so later checks use eleven's own
		// length.
		Assert.Equal(11, pitch.Length);
		Assert.All(eleven, p => Assert.Contains(p, club._squadController.GetPlayers()));
		// Distinct count equal to length: no player is put in two slots.
		Assert.Equal(eleven.Length, eleven.Distinct().Count());
		Assert.NotEmpty(ManagerAdvice_Panel.GetManagersThoughts1());

		// The first filled slot is pressed, which is eleven[0], since both keep the pitch's child
		// order.
		pitch.First(d => d._player != null).OnPressed();
		Assert.True(TestGame.Showing<PlayerInfo_Panel>("Game Hub", "MainNav"));
		Assert.Same(eleven[0], Hub<PlayerInfo_Panel>()._player);

		// with the keepers let go, the hole in goal is his first thought when the report is opened again
		foreach (Player keeper in club._squadController.GetPlayers().Where(p => p.Position == PlayingPosition.GK).ToList())
			club._squadController.ReleasePlayer(keeper, false);
		// ToList took a fixed copy of the keepers before any release, so the loop does not walk
		// the squad while it changes; the report is then brought in again so it is worked out with
		// no keeper.
		report.BringIn();
		Engine.RunFrames(1);
		Assert.Equal(I2.Loc.ScriptLocalization.ManagersAdvFirstStringHoles, ManagerAdvice_Panel.GetManagersThoughts1());
	}

	[Fact]
	public void APlayerSignsTheNewContractOfferedFromHisCard()
	{
		Club club = TestGame.StartCareer(c => true);
		// Picks a player the renewal flow will take: 18 months or fewer left, the settled case in
		// the next fact has more, not past the deadline to renew, not refusing, and attracted to a
		// new deal.
		Player player = club._squadController.GetPlayers().First(p => p.GetRemainingContractMonths() <= 18 && p.GetRemainingContractDays() >= p.GetDaysToContractDeadline()
			&& !p.GetWontRenewContract() && p.IsPlayerAttractedToNewContract());
		string contractEnd = player.ContractEnd;
		int wage = player.Wage;

		// The card's renew press opens the offer pop-up for this player, found next by exact type.
		OpenCard(player).OnClickRenewContract();
		StaffRenewContractPopUp offer = Popup<StaffRenewContractPopUp>();
		Assert.True(offer.IsActive());
		// the agent has his say, then waits for the offer
		Engine.RunFrames(600);
		// a bigger signing-on fee, which leaves the wage bill within the board's budget
		for (int i = 0; i < 10; i++)
		{
			// Ten presses raise only the signing-on fee; the wage is never touched, which is why
			// the wage is asserted unchanged after signing.
			offer.IncreaseSigningFee();
		}
		offer.OnAccept();

		// Accepting these terms is expected to sign him at once, moving ContractEnd, read as text
		// before and after.
		Assert.NotEqual(contractEnd, player.ContractEnd);
		Assert.Equal(wage, player.Wage);
		// A second accept on the same pop-up is expected to close it and return to the home
		// screen.
		offer.OnAccept();
		Assert.True(TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"));
	}

	[Fact]
	public void ARenewalIsRefusedWithYearsLeftOnTheDealOrWhileTheClubIsOverBudget()
	{
		Club club = TestGame.StartCareer(c => true);
		// More than 18 months left, yet willing and attracted, so only the time left can cause the
		// first refusal.
		Player settled = club._squadController.GetPlayers().First(p => p.GetRemainingContractMonths() > 18 && p.IsPlayerAttractedToNewContract() && !p.GetWontRenewContract());

		OpenCard(settled).OnClickRenewContract();
		Assert.Equal(I2.Loc.ScriptLocalization.ThanksForInterestFewYearsLeft, Warning());
		// Closed before the next press, so the next Warning reads the new message rather than the
		// old one.
		TestGame.ClosePopUps();

		// The same settled player now gets the board's message, not the years-left one, so the
		// budget check runs before the years-left check; one day over budget is enough.
		User.DaysOverBudget = 1;
		OpenCard(settled).OnClickRenewContract();
		Assert.Equal(I2.Loc.ScriptLocalization.BoardBlocksOffers, Warning());
		// The refusal comes before the offer pop-up would open.
		Assert.False(Popup<StaffRenewContractPopUp>().IsActive());
	}

	[Fact]
	public void AReleasedPlayerLeavesWithHisSeveranceUnlessTheBoardNeedsHim()
	{
		Club club = TestGame.StartCareer(c => true);
		// A player outside the first team, not on loan and paid a wage, so the release has a
		// severance to pay.
		Player surplus = club._squadController.GetPlayers().First(p => p._squadStatus != SquadStatus.FirstString && !p.IsOnLoan() && p.Wage > 0);
		Player regular = club._squadController.GetPlayers().First(p => p._squadStatus == SquadStatus.FirstString);
		// Severance and transfer funds are read before any release, so the final equality measures
		// only this release's cost.
		int severance = club._squadController.GetDefaultSeverence(surplus);
		int funds = club._financeController.GetRemainingTransferBudget(true);
		// Mail is cleared so the mail checks below find only what these steps send.
		MailManager.HardReset();

		// A first-team regular: the board is expected to refuse, mail its refusal and keep him at
		// the club.
		OpenCard(regular).OnClickTerminateContract();
		Popup<StaffTerminateContractPopUp>().OnAccept();
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TerminateContractBoardRefusal1, regular));
		Assert.Same(club, regular.GetClub());
		TestGame.ClosePopUps();

		OpenCard(surplus).OnClickTerminateContract();
		StaffTerminateContractPopUp release = Popup<StaffTerminateContractPopUp>();
		// The pop-up shows the default severance through the common currency formatter.
		Assert.Equal(Utils.GetFormattedCurrency(severance), release.compensationText.text);
		release.OnAccept();

		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TerminateContractAgreed, surplus));
		Assert.Null(surplus.GetClub());
		Assert.DoesNotContain(surplus, club._squadController.GetPlayers());
		// Exactly the severance comes off the transfer budget: funds of 500000 and a severance of
		// 120000 leave 380000.
		Assert.Equal(funds - severance, club._financeController.GetRemainingTransferBudget(true));
		Assert.True(TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"));
	}

	[Fact]
	public void AListedPlayerIsTakenOffTheListFromHisCard()
	{
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().First(p => !p.IsTransferLocked() && !p.IsTransferListed());
		MailManager.HardReset();

		PlayerInfo_Panel card = OpenCard(player);
		// The first press on an unlisted player opens the confirm pop-up; the second press, on a
		// listed player, unlists him without it, as the final assertion checks.
		card.OnClickTransferListPlayer();
		Popup<TransferListPlayerPopUp>().OnConfirm();
		Assert.True(player.IsTransferListed());

		card.OnClickTransferListPlayer();

		Assert.False(player.IsTransferListed());
		// Unlisting sends its own mail, found because mail was reset at the start.
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TransferListRemoval, player));
		Assert.False(Popup<TransferListPlayerPopUp>().IsActive());
	}

	// What the coins on the user's balance buy
	static int Price(StoreManager.PurchaseID purchase)
	{
		// Base price only; facts add exactly this many coins, so a purchase priced above its base
		// would fail for want of coins.
		return StoreManager.GetBasePrice(purchase);
	}

	static void SpendAllCoins()
	{
		// Spends the whole balance, leaving zero, so any purchase falls through to the coin
		// offers.
		User.SpendCoins(User.GetCoinBalance());
	}

	// A ticker message the game raises (the user has closed what was showing) comes up over the hub, for the user to answer
	static TickerTapePopUp Ticker(Action raise)
	{
		// Closing pop-ups and clearing queued messages first means the ticker that shows is the
		// one raised here and not one left from earlier steps.
		TestGame.ClosePopUps();
		TickerTapeList.ClearAllMessages();
		raise();
		TickerTapePopUp ticker = Popup<TickerTapePopUp>();
		// Up to 120 frames for the ticker to come up; a timeout fails the fact.
		Assert.True(Engine.RunUntil(() => ticker.IsActive(), 120));
		return ticker;
	}

	// The coin deals come up when the coins run short
	static bool OfferingCoins()
	{
		// Reads Popup again on each frame; false if the coin offers don't show within 60 frames.
		return Engine.RunUntil(() => Popup<PurchaseCoinsPopUp>().IsActive(), 60);
	}

	// The user presses Advance: the next day is played (on the day of his club's match, once the match is played)
	static void AdvanceADay()
	{
		// On match day the fixture is played before Advance, as the user would, so the day can
		// move on.
		if (GameController.Instance.IsMatchDay())
		{
			TestGame.PlayMatch(GameController.Instance.GetTodaysFixture());
		}
		GameController.Instance.Advance();
		// Up to 600 frames for the day's processing to end; a timeout fails the fact.
		Assert.True(Engine.RunUntil(() => !GameController.Instance.IsAdvancing(), 600));
	}

	// The user opens a club's loan enquiry for the player and agrees its manager's offer on the phone
	static Mail AgreeLoanEnquiry(Player player)
	{
		// Takes the first loan enquiry for this player among the mail passed by true; First throws
		// if no club has enquired.
		Mail enquiry = MailManager.GetMail(true).First(m => m._mailType == Mail.MailType.LoanEnquiryPlayer && m.GetPlayer() == player);
		MailDisplay_Panel display = Hub<MailDisplay_Panel>();
		display.SetMail(enquiry);
		display.BringIn();
		// Accepting the mail leads to a phone call, which must be answered before the manager's
		// offer can be agreed, so the wait for the call comes between.
		display.OnAccept();
		PhoneCallPopUp call = Popup<PhoneCallPopUp>();
		Assert.True(Engine.RunUntil(() => call.IsActive(), 60));
		call.OnAnswer();
		call.OnAgree();
		return enquiry;
	}

	[Fact]
	public void APlayerOfferedOutOnLoanOnTheWindowsFirstDayJoinsTheClubWhoseCallIsAgreedAndIsRecalledFromHisCard()
	{
		Club club = TestGame.StartCareer(c => true);
		// Set one day before the window, so a single advance lands on its opening day and runs
		// that day's processing.
		DateManager.SetDate(new DateTime(2019, 6, 30));
		// the window opens on 1 July: the clubs start their searches for players, the loan takers the board looks among
		AdvanceADay();
		TestGame.ClosePopUps();
		// A fit surplus player, the kind the board is expected to accept for loan.
		Player player = club._squadController.GetPlayers().First(p => p._squadStatus == SquadStatus.Surplus && !p.IsInjured());

		OpenCard(player).OnClickLoanOutPlayer();
		Assert.Equal(I2.Loc.ScriptLocalization.E_LoanAccepted, Warning());
		TestGame.ClosePopUps();
		// One more day passes so a club sends the enquiry agreed next.
		AdvanceADay();
		Mail enquiry = AgreeLoanEnquiry(player);

		Assert.True(player.IsOnLoan());
		Assert.Same(enquiry.GetClub(), player.GetClub());
		TestGame.ClosePopUps();

		// the board's mail says so, and opens his card
		MailDisplay_Panel display = Hub<MailDisplay_Panel>();
		// Single: exactly one loan-agreed mail is expected.
		display.SetMail(MailManager.GetMail(true).Single(m => m._mailType == Mail.MailType.LoanPlayerAgreed));
		display.BringIn();
		display.OnSelectPlayerCard();
		Assert.Same(player, Hub<PlayerInfo_Panel>()._player);
		// Pressing loan again, on a player already out on loan, recalls him.
		Hub<PlayerInfo_Panel>().OnClickLoanOutPlayer();

		Assert.Equal(I2.Loc.ScriptLocalization.E_LoanRecalled, Warning());
		Assert.False(player.IsOnLoan());
		Assert.Same(club, player.GetClub());
	}

	[Fact]
	public void ALoanIsNotOfferedTwiceAndTheBoardKeepsARegularWhoseLoanCallIsAgreed()
	{
		Club club = TestGame.StartCareer(c => true);
		// This time the date is the window's first day, and the advance runs the day after it.
		DateManager.SetDate(new DateTime(2019, 7, 1));
		AdvanceADay();
		TestGame.ClosePopUps();
		// The lowest Overall among the fit first-team players.
		Player regular = club._squadController.GetPlayers().Where(p => p._squadStatus == SquadStatus.FirstString && !p.IsInjured()).OrderBy(p => p.Overall).First();

		OpenCard(regular).OnClickLoanOutPlayer();
		Assert.Equal(I2.Loc.ScriptLocalization.E_LoanAccepted, Warning());
		TestGame.ClosePopUps();
		// The second offer gets the repeat message and no new offer.
		OpenCard(regular).OnClickLoanOutPlayer();
		Assert.Equal(I2.Loc.ScriptLocalization.E_LoanAcceptedRepeat, Warning());
		TestGame.ClosePopUps();
		AdvanceADay();
		AgreeLoanEnquiry(regular);

		// The call is agreed, but the board keeps a first-team player and mails that it blocked
		// the loan.
		Assert.False(regular.IsOnLoan());
		Assert.Same(club, regular.GetClub());
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.LoanEnquiryPlayerBlocked, regular));
	}

	[Fact]
	public void APlayerRetrainedForCoinsPlaysHisNewPositionNinetyDaysOn()
	{
		Club club = TestGame.StartCareer(c => true);
		// Picks a player retraining will take: morale 40 or more, the next fact refuses 39, fit,
		// not refusing a contract, not past the deadline, and not a keeper.
		Player player = club._squadController.GetPlayers().First(p => p.Morale >= 40 && !p.IsInjured() && !p.GetWontRenewContract() && p.GetRemainingContractDays() >= p.GetDaysToContractDeadline()
			&& p.Position != PlayingPosition.GK);
		// Just the price is added, and the balance is read after, so the later check measures this
		// one spend.
		User.AddCoins(Price(StoreManager.PurchaseID.RetrainPlayerFirstPos), false);
		int coins = User.GetCoinBalance();

		OpenCard(player).GetPotentialPositions_Pressed();
		PlayerRetraining_Popup retraining = Popup<PlayerRetraining_Popup>();
		Assert.True(retraining.IsActive());
		// The first option's label names the new position; it is compared as text with the enum's
		// name.
		string newPosition = retraining._posOption1.text;
		Assert.NotEqual(player.Position.ToString(), newPosition);
		retraining.Option1_Pressed();

		Assert.Equal(coins - Price(StoreManager.PurchaseID.RetrainPlayerFirstPos), User.GetCoinBalance());
		Assert.False(retraining.IsActive());
		// the days go by (GameController.DailyUpdate)
		for (int day = 1; day < 90; day++)
		{
			// Starting at 1 and stopping before 90 runs 89 updates, after which he still plays his
			// old position; the 90th update below makes the switch.
			User.UpdateRetraining();
		}
		Assert.NotEqual(newPosition, player.Position.ToString());
		User.UpdateRetraining();
		Assert.Equal(newPosition, player.Position.ToString());
		// The switch queues a ticker telling the user.
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.PlayerTrainedNewPos));
	}

	[Fact]
	public void RetrainingIsRefusedByAnUnhappyPlayerAndWaitsForTheCoins()
	{
		Club club = TestGame.StartCareer(c => true);
		Player unhappy = club._squadController.GetPlayers().First(p => !p.IsInjured() && p.GetRemainingContractDays() >= p.GetDaysToContractDeadline() && p.Position != PlayingPosition.GK);
		Player player = club._squadController.GetPlayers().First(p => p != unhappy && p.Morale >= 40 && !p.IsInjured() && !p.GetWontRenewContract()
			&& p.GetRemainingContractDays() >= p.GetDaysToContractDeadline() && p.Position != PlayingPosition.GK);
		// One under the 40 the other player meets, so the refusal follows from morale alone.
		unhappy.Morale = 39;
		SpendAllCoins();

		OpenCard(unhappy).GetPotentialPositions_Pressed();
		Assert.Equal(I2.Loc.ScriptLocalization.NotInterestedInSpecialistTraining, Warning());
		Assert.False(Popup<PlayerRetraining_Popup>().IsActive());
		TestGame.ClosePopUps();

		OpenCard(player).GetPotentialPositions_Pressed();
		// With no coins the purchase opens the coin offers and no retraining timer is started for
		// him.
		Popup<PlayerRetraining_Popup>().Option1_Pressed();
		Assert.True(OfferingCoins());
		Assert.Null(User.GetPlayerRetrainingTimer(player._pID));
	}

	[Fact]
	public void ASeniorPlayersTrainingButtonOffersSpecialistTrainingAndTheSportsScientistsFitnessProgramIsBought()
	{
		// Only a club with a sports scientist, since the fitness request is raised as him.
		Club club = TestGame.StartCareer(c => c.GetStaffMember(StaffType.SportsScientist) != null);
		// Aged 23 or over: the card's training press gives specialist training rather than the
		// potential report, which the next fact shows for younger players.
		Player player = club._squadController.GetPlayers().First(p => p.GetAge() >= 23 && !p.IsInjured());
		// Fitness is lowered to 70, so the program's rise to 100 shows.
		player.Fitness = 70f;
		User.AddCoins(Price(StoreManager.PurchaseID.PlayerFitnessProgram), false);
		int coins = User.GetCoinBalance();

		OpenCard(player).OnSpecialistTrainingOrPotentialReport();
		Assert.True(Popup<SpecialistTrainingPopUp>().IsActive());
		Assert.Same(player, Popup<SpecialistTrainingPopUp>()._player);
		Assert.False(Popup<PotentialReportPopUp>().IsActive());
		TestGame.ClosePopUps();

		// the sports scientist's request, as the club's weekly review raises it
		Ticker(() => PanelManager.Instance.ShowTickerTapeMessage(club.GetStaffMember(StaffType.SportsScientist), TickerTapeEntry.TickerTapePanelType.SportsScientistPlayerFitnessboostrequest,
			I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.ButtonOkay, 0, player._pID))
			.OnAccept(0);

		// The ticker carries the player's id for the accept to act on; after accepting, fitness is
		// full and the program's price is taken.
		Assert.Equal(100f, player.Fitness);
		Assert.Equal(coins - Price(StoreManager.PurchaseID.PlayerFitnessProgram), User.GetCoinBalance());
	}

	[Fact]
	public void APotentialReportBoughtOnAYoungPlayerShowsHisPotentialAndWaitsForTheCoins()
	{
		// Needs at least two young players without a visible potential: one for the failed
		// purchase and one for the paid one.
		Club club = TestGame.StartCareer(c => c._squadController.GetPlayers().Count(p => p.GetAge() < 23 && !p.CanSeePotential()) >= 2);
		Player[] young = club._squadController.GetPlayers().Where(p => p.GetAge() < 23 && !p.CanSeePotential()).ToArray();
		SpendAllCoins();

		OpenCard(young[0]).OnSpecialistTrainingOrPotentialReport();
		PotentialReportPopUp report = Popup<PotentialReportPopUp>();
		Assert.True(report.IsActive());
		report.OnAccept();
		Assert.True(OfferingCoins());
		// The failed purchase leaves his potential hidden.
		Assert.False(young[0].CanSeePotential());
		TestGame.ClosePopUps();

		User.AddCoins(Price(StoreManager.PurchaseID.PotentialReport), false);
		OpenCard(young[1]).OnSpecialistTrainingOrPotentialReport();
		// The same report pop-up is reused for the second player, so accepting on the held
		// reference buys his report.
		report.OnAccept();

		Assert.True(young[1].CanSeePotential());
		// The balance was zero plus exactly the price, so a successful purchase ends at zero.
		Assert.Equal(0, User.GetCoinBalance());
		Assert.True(Popup<PotentialReport>().IsActive());
		Assert.False(report.IsActive());
	}

	[Fact]
	public void RehabBoughtAtTheManagersRequestHalvesAnInjuredPlayersTimeOut()
	{
		Club club = TestGame.StartCareer(c => c.GetStaffMember(StaffType.Physiotherapist) != null);
		Player player = club._squadController.GetPlayers().First();
		// a torn cruciate ligament: months out
		player.InjurePlayer(1);
		// Days out and the rehab price are read after the injury, since the price depends on the
		// player's injury.
		int daysOut = player.GetEstimatedDaysLeftUntilRecovery();
		int price = StoreManager.GetPlayerRehabPrice(player);
		User.AddCoins(price, false);
		int coins = User.GetCoinBalance();

		// the manager's request, as the club raises it for an injured first-team player
		Ticker(() => PanelManager.Instance.ShowTickerTapeMessage(club.GetStaffMember(StaffType.Manager), TickerTapeEntry.TickerTapePanelType.ManagerRequestPlayerRehab,
			I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.BtnYes, 0, player._pID, price))
			.OnAccept(0);

		// The ticker carries the price as its last argument, and that exact amount is what comes
		// off the balance.
		Assert.Equal(coins - price, User.GetCoinBalance());
		// Halved, within a day either way: 61 days out gives 30 and an accepted range of 29 to 31.
		Assert.InRange(player.GetEstimatedDaysLeftUntilRecovery(), daysOut / 2 - 1, daysOut / 2 + 1);
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.PlayerReturnsRehab));
	}

	[Fact]
	public void ThePhysiosListOfTheInjuredOpensARehabThatWaitsForTheCoins()
	{
		Club club = TestGame.StartCareer(c => c.GetStaffMember(StaffType.Physiotherapist) != null);
		Player player = club._squadController.GetPlayers().First();
		player.InjurePlayer(1);
		int daysOut = player.GetEstimatedDaysLeftUntilRecovery();
		SpendAllCoins();
		Staff_Panel staff = Hub<Staff_Panel>();
		PhysioPopUp physio = Popup<PhysioPopUp>();

		staff.BringIn();
		// The role is passed as its numeric value, the index the staff screen takes.
		staff.OnClickStaffMember((int)StaffType.Physiotherapist);
		StaffDataCardInjuredPlayers injured = Hub<MyStaffDataCard>().GetComponent<StaffDataCardInjuredPlayers>();
		// Exactly one row, so no one else in this career starts injured.
		Assert.Equal(1, injured.playerList.Count());
		Assert.Equal(player.PlayerName, TestGame.TextOf(injured.playerList.GetItem(0).GetComponent<InjuredPlayerBtn>(), "_nameText"));
		injured.playerList.GetItem(0).GetComponent<InjuredPlayerBtn>().Pressed();
		Assert.True(physio.IsActive());
		// The physio's cost is the plain number, not formatted as currency.
		Assert.Equal(StoreManager.GetPlayerRehabPrice(player).ToString(), physio.costText.text);
		physio.PurchasePressed();
		Assert.True(OfferingCoins());
		// Unchanged: the failed purchase leaves the injury as it was.
		Assert.Equal(daysOut, player.GetEstimatedDaysLeftUntilRecovery());
		TestGame.ClosePopUps();

		// Price read again for his current injury and added as the only coins.
		User.AddCoins(StoreManager.GetPlayerRehabPrice(player), false);
		injured.playerList.GetItem(0).GetComponent<InjuredPlayerBtn>().Pressed();
		physio.PurchasePressed();

		Assert.InRange(player.GetEstimatedDaysLeftUntilRecovery(), daysOut / 2 - 1, daysOut / 2 + 1);
		Assert.Equal(0, User.GetCoinBalance());
		Assert.False(physio.IsActive());
	}

	[Fact]
	public void AMoraleCampBoughtFromTheUpgradesLiftsTheSquadAndWaitsForTheCoins()
	{
		Club club = TestGame.StartCareer(c => c.GetStaffMember(StaffType.Manager) != null);
		UpgradesPanel upgrades = Hub<UpgradesPanel>();
		PurchasePopup purchase = Popup<PurchasePopup>();
		Player player = club._squadController.GetPlayers().First();
		player.Morale = 40f;
		SpendAllCoins();

		upgrades.BringIn();
		// Two frames for the upgrade buttons to settle before they are read.
		Engine.RunFrames(2);
		// no one is injured: squad rehab isn't on offer
		Assert.False(upgrades.squadRehabButton.interactable);
		// Single: exactly one morale-camp button among the panel's children, inactive ones
		// excluded.
		Button moraleCamp = upgrades.GetComponentsInChildren<PurchasePopup_Button>().Single(b => b._purchaseType == PurchasePopup_Button.PopupTypes.MoraleCamp).GetComponent<Button>();
		moraleCamp.onClick.Invoke();
		Assert.True(purchase.IsActive());
		Assert.Equal(Price(StoreManager.PurchaseID.MoraleCamp).ToString(), purchase._costText.text);
		purchase.PurchasePressed();
		Assert.True(OfferingCoins());
		// Morale stays at the 40 it was set to, since the coins ran short.
		Assert.Equal(40f, player.Morale);
		TestGame.ClosePopUps();

		User.AddCoins(Price(StoreManager.PurchaseID.MoraleCamp), false);
		moraleCamp.onClick.Invoke();
		purchase.PurchasePressed();

		// A rise above 40 shows the camp worked on this squad member.
		Assert.True(player.Morale > 40f);
		Assert.Equal(0, User.GetCoinBalance());
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.SquadMoraleCamp));
	}

	[Fact]
	public void APlayerFinedAtTheManagersRequestLosesAWeeksWageAndMorale()
	{
		Club club = TestGame.StartCareer(c => c.GetStaffMember(StaffType.Manager) != null);
		// Over 50, so the 30 drop checked below is not cut off at zero.
		Player player = club._squadController.GetPlayers().First(p => p.Morale > 50f);
		float morale = player.Morale;
		float managerMorale = club.GetStaffMember(StaffType.Manager).Morale;
		int fines = club._financeController._lwWageFines;

		// the manager's report of a player's behaviour, as the monthly review raises it
		Ticker(() => PanelManager.Instance.ShowTickerTapeMessage(club.GetStaffMember(StaffType.Manager), TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1,
			I2.Loc.ScriptLocalization.Decline, I2.Loc.ScriptLocalization.AGREE, 0, player._pID, -30))
			.OnAccept(0);

		// The ticker's last argument, -30, is the morale change applied on accept; the manager's
		// own morale is expected unchanged.
		Assert.Equal(morale - 30f, player.Morale);
		// A week's wage is added to the fines: a wage of 2000 on fines of 0 leaves 2000.
		Assert.Equal(fines + player.Wage, club._financeController._lwWageFines);
		Assert.Equal(managerMorale, club.GetStaffMember(StaffType.Manager).Morale);
	}

	[Fact]
	public void AnUnhappyPlayerIsListedAtHisValueWhenTheUserAgreesAndLosesMoraleWhenHeDeclines()
	{
		Club club = TestGame.StartCareer(c => true);
		// Two players not listed and over 30 morale, so the decline's fall of 10 is not cut off at
		// zero.
		Player[] unhappy = club._squadController.GetPlayers().Where(p => !p.IsTransferListed() && p.Morale > 30f).Take(2).ToArray();
		float morale = unhappy[1].Morale;

		Ticker(() => PanelManager.Instance.ShowTickerTapeMessage(unhappy[0], TickerTapeEntry.TickerTapePanelType.PlayerUnhappy, I2.Loc.ScriptLocalization.Decline, I2.Loc.ScriptLocalization.Accept))
			.OnAccept(0);
		Assert.True(unhappy[0].IsTransferListed());
		// Agreeing lists him at his generic valuation.
		Assert.Equal(unhappy[0].GetGenericPlayerValuation(), unhappy[0].GetListedValue());
		TestGame.ClosePopUps();

		Ticker(() => PanelManager.Instance.ShowTickerTapeMessage(unhappy[1], TickerTapeEntry.TickerTapePanelType.PlayerUnhappy, I2.Loc.ScriptLocalization.Decline, I2.Loc.ScriptLocalization.Accept))
			.OnDecline();

		Assert.False(unhappy[1].IsTransferListed());
		// Declining costs 10 morale: 45 falls to 35.
		Assert.Equal(morale - 10f, unhappy[1].Morale);
	}

	[Fact]
	public void TheCoachsCardSetsTheTrainingFocusAndIntensity()
	{
		TestGame.StartCareer(c => c.GetStaffMember(StaffType.Coach) != null);
		// Set to known values so the card's toggles can be checked against them.
		User.TrainingFocus = (int)StaffDataCardTrainingFocus.TrainingFocus.Defending;
		User.trainingIntensity = (int)StaffDataCardTrainingIntensity.TrainingIntensity.Balanced;
		Staff_Panel staff = Hub<Staff_Panel>();

		staff.BringIn();
		staff.OnClickStaffMember((int)StaffType.Coach);
		MyStaffDataCard card = Hub<MyStaffDataCard>();
		Assert.True(card.IsActive());
		StaffDataCardTrainingFocus focus = card.GetComponent<StaffDataCardTrainingFocus>();
		StaffDataCardTrainingIntensity intensity = card.GetComponent<StaffDataCardTrainingIntensity>();
		// the card shows the settings as they are
		Assert.True(focus.toggles[(int)StaffDataCardTrainingFocus.TrainingFocus.Defending].isOn);
		Assert.True(intensity.toggles[(int)StaffDataCardTrainingIntensity.TrainingIntensity.Balanced].isOn);

		// Setting isOn fires the toggle's change event, which is expected to write the choice back
		// to the user.
		focus.toggles[(int)StaffDataCardTrainingFocus.TrainingFocus.Finishing].isOn = true;
		intensity.toggles[(int)StaffDataCardTrainingIntensity.TrainingIntensity.Relaxed].isOn = true;

		Assert.Equal((int)StaffDataCardTrainingFocus.TrainingFocus.Finishing, User.TrainingFocus);
		Assert.Equal((int)StaffDataCardTrainingIntensity.TrainingIntensity.Relaxed, User.trainingIntensity);
	}

	// The academy's intake comes on the last day of May, one youth per level of the academy (the season's days before it
	// skipped); a prospect promoted from his card signs a one-year pro contract, and the next May brings a new intake
	[Fact]
	public void AnAcademyProspectOfTheMayIntakePromotedFromHisCardSignsAOneYearProContract()
	{
		// Starts the career, then jumps ahead to the intake.
		Club club = TestGame.StartCareer(c => true);
		DateManager.SetDate(new DateTime(2020, 5, 30));
		// Advancing from the day before runs the intake day's processing.
		TestGame.AdvanceTo(new DateTime(2020, 5, 31));
		AcademyManager_Panel academy = Hub<AcademyManager_Panel>();

		academy.BringIn();
		// One youth per academy level in the list.
		Assert.Equal(club.YouthLevel, academy._scrollList.Count());
		academy._scrollList.GetItem(0).GetComponent<ProspectListEntry>().Pressed();
		PlayerInfo_Panel card = Hub<PlayerInfo_Panel>();
		Player youth = card._player;
		Assert.Equal(17, youth.GetAge());
		// The renew button is shut for a prospect, and the call is made straight to promote him.
		Assert.False(TestGame.Field<Button>(card, "renewContractButton").interactable);
		card.OnClickRenewContract();

		Assert.Same(club, youth.GetClub());
		Assert.Contains(youth, club._squadController.GetPlayers());
		// A one-year contract: expiry year is the current year plus one.
		Assert.Equal(DateManager.GetDate().Year + 1, youth.GetContractExpiryYear());
		Assert.DoesNotContain(youth, YouthManager._youthPlayers);
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.ThanksForOfferOneYearProContract) || Popup<TickerTapePopUp>().IsActive());
		Assert.True(TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"));

		DateManager.SetDate(new DateTime(2021, 5, 30));
		TestGame.AdvanceTo(new DateTime(2021, 5, 31));
		// First intake less the promoted youth, plus the new intake: at level 3 that is 3 − 1 + 3
		// = 5; null slots are not counted.
		Assert.Equal(2 * club.YouthLevel - 1, YouthManager._youthPlayers.Count(p => p != null));
		// Nothing was thrown over the whole year run.
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheU23SidePlaysOnFridayTheOpponentItsManagerNamedOnMonday()
	{
		Club club = TestGame.StartCareer(c => true);
		// the user has taken on a U23 manager (no club starts with one)
		Staff u23Manager = DataManager.Instance.Staff.First(s => s.Position == StaffType.U23Manager && s.GetClub() == null);
		// Hired at his minimum wage, so the U23 games can be named.
		club._staffController.Hire(u23Manager, (int)u23Manager.GetMinimumWage(), 0, 2);
		// the U23 games run from September, and no game was named for the last Friday of August (29 August 2019 is a Thursday)
		DateManager.SetDate(new DateTime(2019, 8, 29));

		// One day at a time, closing pop-ups each time so nothing holds up the advance, until
		// Monday's mail names the opponent.
		while (DateManager.GetDate().DayOfWeek != DayOfWeek.Monday)
		{
			TestGame.ClosePopUps();
			AdvanceADay();
		}
		// Single: exactly one week-ahead mail; the opponent is another club of the same country.
		Mail weekAhead = MailManager.GetMail(false).Single(m => m._mailType == Mail.MailType.U23GameThisWeek);
		Assert.NotSame(club, weekAhead.GetClub());
		Assert.Equal(club.Country, weekAhead.GetClub().Country);
		while (DateManager.GetDate().DayOfWeek != DayOfWeek.Friday)
		{
			TestGame.ClosePopUps();
			AdvanceADay();
		}

		// Friday's result mail names the same club Monday's mail did, in its text and its club.
		Mail result = MailManager.GetMail(false).Single(m => m._mailType == Mail.MailType.U23Game);
		Assert.Same(weekAhead.GetClub(), result.GetClub());
		Assert.Contains(weekAhead.GetClub().ClubName, result._fixedString1);
	}

	[Fact]
	public void OnTheFirstOfJulyTheContractsThatEndedAreLetGoAndTheYoungGrow()
	{
		Club club = TestGame.StartCareer(c => true);
		// A player outside the first team whose contract is set to end the day before the advance
		// lands.
		Player leaving = club._squadController.GetPlayers().First(p => p._squadStatus != SquadStatus.FirstString);
		leaving.SetContract(new DateTime(2017, 7, 1), new DateTime(2019, 6, 30));
		// The youngest player with room to grow by more than one point.
		Player young = club._squadController.GetPlayers().Where(p => p.Potential > p.Overall + 1).OrderBy(p => p.GetAge()).First();
		float overall = young.Overall;
		DateManager.SetDate(new DateTime(2019, 6, 30));
		// Mail cleared so the single contract-expired mail is the one from this day.
		MailManager.HardReset();

		AdvanceADay();

		Assert.Null(leaving.GetClub());
		Assert.DoesNotContain(leaving, club._squadController.GetPlayers());
		Assert.Contains(leaving.PlayerName, MailManager.GetMail(false).Single(m => m._mailType == Mail.MailType.ContractExpired)._fixedString1);
		// Overall rises over that single day.
		Assert.True(young.Overall > overall);
	}

	[Fact]
	public void APlayerBannedForHisYellowCardsMissesTheClubsNextTwoMatches()
	{
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().Where(p => p._squadStatus == SquadStatus.FirstString && p.Position != PlayingPosition.GK).First();
		MailManager.HardReset();

		// his tenth yellow card of the season, as the club's post-match review counts it
		player.SuspendPlayer(2, false, 10);
		// An outfield regular, so selection would pick him were he free; the ban mails the user.
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.PlayerSuspendedManyYellows, player));
		// The club's next three league fixtures in date order; the first two fall under the ban.
		Fixture[] matches = FixtureManager.GetAllFixturesForClub(club).Where(f => f._fixtureType == FixtureType.League).OrderBy(f => f._matchDate).Take(3).ToArray();
		for (int i = 0; i < 2; i++)
		{
			// The date is set to each match's day before it is played.
			DateManager.SetDate(matches[i]._matchDate);
			TestGame.PlayMatch(matches[i]);
			// A start time below zero is what the fact takes as not having played.
			Assert.True(player._lastMatchStats._startTime < 0);
		}
		// After two matches the ban is over, and he starts the third at minute zero.
		Assert.False(player.IsSuspended());
		DateManager.SetDate(matches[2]._matchDate);
		TestGame.PlayMatch(matches[2]);
		Assert.Equal(0, player._lastMatchStats._startTime);
	}
}
