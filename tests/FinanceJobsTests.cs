/*
 * Plays a new career in a test game and checks the club's money as the finance panels, the board's
 * mails and tickers, the sponsors and the weekly updates change it. Each test picks a club with a
 * predicate passed to TestGame.StartCareer and moves the calendar with TestGame.AdvanceTo. It acts
 * through panels looked up by name with Panel, or through mails opened from the mail box with
 * OpenMail. Most assertions compare FinanceController figures, or panel texts, with values the
 * test computes from the same controller's getters. BoardCanRaiseBudgets and HasCommercialManager
 * choose clubs whose state lets the tested request or offer happen at all.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The finance jobs, from a new career's hub in the host's scenes: the finances and board screens, the raise-finance
// and ticket-price pop-ups, the board's mails and tickers, and what the days bring.
public class FinanceJobsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so each test has its own game, ended in Dispose.
	/// </summary>
	readonly TestGame _game = new TestGame("FinanceJobsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	static T Panel<T>(string name) where T : BasePanel
	{
		// Looks a panel up by its scene name and casts it; a panel of another type throws
		// InvalidCastException.
		return (T)PanelManager.Instance.GetPanelByName(name);
	}

	// The user opens the newest mail of the type from the mail box, from the home screen
	static MailDisplay_Panel OpenMail(Mail.MailType type)
	{
		// Starting from the home screen makes the mail box open the same way on every call.
		PanelManager.Instance.GoToHomeScreenPanel();
		Panel<MailBox_Panel>("Mail Box").BringIn();
		Engine.RunFrames(1);
		// Inactive entries are included, and First takes the earliest entry of the type, throwing
		// if there is none.
		EmailEntry entry = Panel<MailBox_Panel>("Mail Box")._mailList.GetComponentsInChildren<EmailEntry>(true).First(e => e.GetMail()._mailType == type);
		entry.Pressed();
		Engine.RunFrames(1);
		// The opened mail shows in the shared mail display panel, which callers answer with
		// OnAccept or OnBack.
		return PanelManager.Instance.GetMailDisplayPanel();
	}

	[Fact]
	public void TheFinancesScreenShowsTheBudgetsAndTheBreakdownTheSeasonsMoney()
	{
		Club club = TestGame.StartCareer(c => true);
		FinanceController finances = club._financeController;
		// A week of play gives the finances figures to show; the non-zero annual income asserted
		// below depends on it.
		TestGame.AdvanceTo(DateManager.GetDate().AddDays(7));

		BudgetsPanel budgets = Panel<BudgetsPanel>("Finances");
		budgets.BringIn();
		FinancialBreakdown_Panel breakdown = Panel<FinancialBreakdown_Panel>("Financial Breakdown");
		breakdown.BringIn();

		Assert.Equal(Utils.GetFormattedCurrency(finances.GetWeeklyWageBudget()), budgets.weeklyWageBudget.text);
		Assert.Equal(Utils.GetFormattedCurrency(finances.TransferBudget), budgets.totalAvailableFundsBudget.text);
		Assert.Equal(finances.GetFinancialHealthString(), budgets.financialHealth.text);
		Assert.NotEqual(0, finances.GetAnnualIncome());
		// The profit or loss shown is annual income minus annual outgoings, formatted as currency.
		Assert.Equal(Utils.GetFormattedCurrency(finances.GetAnnualIncome() - finances.GetAnnualOutgoings()), breakdown.profitLoss.text);
		Assert.Equal(Utils.GetFormattedCurrency(finances.Balance), breakdown.balance.text);
	}

	[Fact]
	public void MoneyMovesBetweenWagesAndFundsInStepsUpToTheWageCapAndDownToTheWageBill()
	{
		Club club = TestGame.StartCareer(c => true);
		FinanceController finances = club._financeController;
		BudgetsPanel budgets = Panel<BudgetsPanel>("Finances");
		budgets.BringIn();
		// Each move shifts 5% of the initial weekly wage budget. For example, an initial budget of
		// 20,000 gives a step of 1,000, truncated to a whole number.
		int step = (int)(finances.GetInitialWeeklyWageBudget() * 0.05f);
		int cap = (int)(finances.GetInitialWeeklyWageBudget() * finances.GetWageCapMultiplier());
		int funds = finances.TransferBudget;

		budgets.OnMoveToWageBudget();
		Assert.Equal(finances.GetInitialWeeklyWageBudget() + step, finances.GetWeeklyWageBudget());
		// A weekly step costs the funds 52 times over, a full year of it, so a 1,000 step takes
		// 52,000 from the funds.
		Assert.Equal(funds - step * 52, finances.TransferBudget);
		Assert.Equal(Utils.GetFormattedCurrency(finances.GetWeeklyWageBudget()), budgets.weeklyWageBudget.text);

		for (int i = 0; i < 20; i++)
			budgets.OnMoveToWageBudget();
		// Twenty more presses are expected to reach the cap, leaving the budget at or below it
		// with no room for another step.
		Assert.True(finances.GetWeeklyWageBudget() <= cap && finances.GetWeeklyWageBudget() + step > cap);

		for (int i = 0; i < 40; i++)
			budgets.OnMoveToAvailableFunds();
		// Forty presses back are expected to stop at the total wage bill: never below it, and less
		// than one step above it.
		Assert.True(finances.GetWeeklyWageBudget() >= finances.GetTotalWageBill(true) && finances.GetWeeklyWageBudget() - step < finances.GetTotalWageBill(true));
		// The moves make and lose no money: the funds plus the gain in the total wage budget equal
		// the starting funds.
		Assert.Equal(funds, finances.TransferBudget + finances.GetTotalWageBudget() - finances.GetInitialWageBudget());
	}

	// A club whose board may raise its budgets: not expected to win or go up, finances healthy enough
	static bool BoardCanRaiseBudgets(Club club)
	{
		// A FinancialHealth value of 4 or lower passes the check.
		return club.GetExpectedFinish() != ExpectedFinish.Win && club.GetExpectedFinish() != ExpectedFinish.Promotion && club._financeController.FinancialHealth <= 4;
	}

	[Fact]
	public void TheBoardMetForBiggerBudgetsOffersThemByMailAgainstAHigherTarget()
	{
		Club club = TestGame.StartCareer(BoardCanRaiseBudgets);
		FinanceController finances = club._financeController;
		// The date is past the early-summer window in which the board refuses requests, as the
		// next test shows.
		TestGame.AdvanceTo(new DateTime(2019, 6, 10));
		int wageBudget = finances.GetTotalWageBudget();
		int funds = finances.TransferBudget;
		int expectedRank = club.ExpectedRank;
		Panel<BudgetsPanel>("Finances").BringIn();

		Panel<BudgetsPanel>("Finances").OnMeetTheBoard();
		// The ticker's lines are matched by these TB_ names as they appear in TestGame.TickerText.
		Assert.Contains("TB_Intro", TestGame.TickerText());
		// the board's question, its two answers on the ticker's buttons, the nav bar locked meanwhile
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		// IncreaseFunds is the first answer button, so OnAccept(0) below chooses it.
		Assert.Equal(new[] { I2.Loc.ScriptLocalization.IncreaseFunds, I2.Loc.ScriptLocalization.NewContract }, ticker.actionBtnsText.Where(t => t.gameObject.activeSelf).Select(t => t.text));
		Assert.NotEmpty(PanelManager.Instance.homeScreen.navButtons);
		Assert.DoesNotContain(PanelManager.Instance.homeScreen.navButtons, b => b.interactable);
		PanelManager.Instance.GetTickerTapePopUp().OnAccept(0);
		Assert.Contains("TB_Fundsintro", TestGame.TickerText());
		PanelManager.Instance.GetTickerTapePopUp().OnAccept(0);
		Assert.Contains("TB_FundsEnd", TestGame.TickerText());
		TestGame.ClosePopUps();
		// The board's offer arrives as an AllBudgetsIncreaseRequest mail, and accepting it applies
		// the raise.
		OpenMail(Mail.MailType.AllBudgetsIncreaseRequest).OnAccept();

		Assert.True(finances.GetTotalWageBudget() > wageBudget);
		Assert.True(finances.TransferBudget > funds);
		// A lower ExpectedRank is a higher target.
		Assert.True(club.ExpectedRank < expectedRank);
		// An answered offer is removed from the mail box.
		Assert.False(MailManager.DoesMailExist(Mail.MailType.AllBudgetsIncreaseRequest));
	}

	[Fact]
	public void TheBoardRefusesBudgetRequestsUntilEightJuneAndOncePerRequestAndAnswersAPendingOneOnlyOnce()
	{
		Club club = TestGame.StartCareer(BoardCanRaiseBudgets);
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();

		// 7 June: the season's budgets are still being set, when the user short of funds asks the board
		NotEnoughFundsPopUp noFunds = Panel<NotEnoughFundsPopUp>("Not Enough Funds Pop Up");
		noFunds.BringIn();
		// The request button is enabled even during the refusal period; the refusal arrives by
		// mail instead.
		Assert.True(noFunds.boardRequestButton.interactable);
		noFunds.OnRequestFundsFromBoard();
		Assert.True(MailManager.DoesMailExist(Mail.MailType.BudgetIncreaseRequestRefused));
		Assert.False(MailManager.DoesMailExist(Mail.MailType.AllBudgetsIncreaseRequest));

		TestGame.AdvanceTo(new DateTime(2019, 6, 10));
		// Every mail is destroyed so the checks that follow see only the mails the next steps
		// create.
		MailManager.GetMail(false).ForEach(MailManager.DestroyMail);
		Panel<BudgetsPanel>("Finances").BringIn();
		Panel<BudgetsPanel>("Finances").OnMeetTheBoard();
		// Two presses of button 0: first IncreaseFunds, then the funds step that follows it.
		ticker.OnAccept(0);
		ticker.OnAccept(0);
		TestGame.ClosePopUps();
		Assert.True(MailManager.DoesMailExist(Mail.MailType.AllBudgetsIncreaseRequest));

		// asked again while the offer waits in the mail box
		Panel<BudgetsPanel>("Finances").OnMeetTheBoard();
		ticker.OnAccept(0);
		ticker.OnAccept(0);
		// A pending offer brings a different closing line instead of a second mail.
		Assert.Contains("TB_FundsEndAlreadyAsked", TestGame.TickerText());
		TestGame.ClosePopUps();

		// asked again once it has been answered
		OpenMail(Mail.MailType.AllBudgetsIncreaseRequest).OnAccept();
		// Once the offer has been answered, a new request is refused outright and no new offer
		// arrives.
		club._financeController.RequestAllBudgetsIncrease();
		Assert.True(MailManager.DoesMailExist(Mail.MailType.BudgetIncreaseRequestRefused));
		Assert.False(MailManager.DoesMailExist(Mail.MailType.AllBudgetsIncreaseRequest));
	}

	// The board's pop-up for a bigger wage budget: the board moves funds to wages three times at most
	[Fact]
	public void AWageBudgetRaiseRequestedFromTheBoardIsPaidFromTheFundsThreeTimesAtMost()
	{
		Club club = TestGame.StartCareer(BoardCanRaiseBudgets);
		FinanceController finances = club._financeController;
		TestGame.AdvanceTo(new DateTime(2019, 6, 10));
		// The sum of the wage budget and the funds, which every raise has to keep unchanged.
		int total = finances.GetTotalWageBudget() + finances.TransferBudget;

		for (int i = 0; i < 3; i++)
		{
			// The wage budget the raise should give is taken from the controller before each
			// request; the second out value is discarded.
			finances.GetNewBudgetsIfWageIncreaseRequestAccepted(out int wageBudget, out int _);
			Panel<BudgetIncreasePopUp>("Budget Increase Pop Up").BringIn();
			Panel<BudgetIncreasePopUp>("Budget Increase Pop Up").OnRequestWageBudgetIncrease();
			OpenMail(Mail.MailType.WageBudgetIncreaseRequest).OnAccept();
			Assert.Equal(wageBudget, finances.GetTotalWageBudget());
			Assert.Equal(total, finances.GetTotalWageBudget() + finances.TransferBudget);
		}
		// A fourth request is made directly on the controller and is refused, with no offer mail.
		finances.RequestWageBudgetIncrease();
		Assert.False(MailManager.DoesMailExist(Mail.MailType.WageBudgetIncreaseRequest));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.BudgetIncreaseRequestRefused));
	}

	// The raise-finance pop-up as the board's button brings it in, its buttons set up
	static InvestmentPanel OpenRaiseFinance()
	{
		InvestmentPanel investors = Panel<InvestmentPanel>("Board - IAP Pop Up - Raise Finance");
		investors.BringIn();
		Engine.RunFrames(1);
		return investors;
	}

	static Button Investor(InvestmentPanel investors, PurchasePopup_Button.PopupTypes type)
	{
		// The first button of the purchase type, inactive ones included; throws if there is none.
		return investors.GetComponentsInChildren<PurchasePopup_Button>(true).First(b => b._purchaseType == type).GetComponent<Button>();
	}

	[Fact]
	public void ALocalInvestorBoughtWithCoinsBringsFundsAndFans()
	{
		Club club = TestGame.StartCareer(c => true);
		FinanceController finances = club._financeController;
		TestGame.AdvanceTo(new DateTime(2019, 6, 10));
		int funds = finances.TransferBudget;
		int balance = finances.Balance;
		int fanbase = club.Fanbase;
		int investment = finances.GetInvestmentForType(FinanceController.InvestmentType.Local);
		// Exactly enough coins for one local investment, so the purchase should leave a zero
		// balance.
		DataManager.Instance.CurrentUser.AddCoins(StoreManager.GetBasePrice(StoreManager.PurchaseID.LocalInvestment), false);

		InvestmentPanel investors = OpenRaiseFinance();
		Assert.True(Investor(investors, PurchasePopup_Button.PopupTypes.LocalInvestment).interactable);
		Investor(investors, PurchasePopup_Button.PopupTypes.LocalInvestment).onClick.Invoke();
		PurchasePopup purchase = Panel<PurchasePopup>("Purchase Pop Up");
		Assert.True(purchase.IsActive());
		purchase.PurchasePressed();

		Assert.Equal(0, DataManager.Instance.CurrentUser.GetCoinBalance());
		// The funds rise by exactly the investment amount.
		Assert.Equal(funds + investment, finances.TransferBudget);
		Assert.True(finances.Balance > balance);
		// The fanbase grows by 1%: for example, 20,000 fans become 20,200, truncated to a whole
		// number.
		Assert.Equal((int)(fanbase * 1.01f), club.Fanbase);
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.GlobalLocalInvestment));
	}

	[Fact]
	public void InvestorsAreLockedOutOfSeasonAndTheBigOnesPastTheWageCapAndWithoutCoinsTheStoreOpens()
	{
		Club club = TestGame.StartCareer(c => true);
		// the billionaire's button is the investment pop-up's own, enabled by the club's balance alone
		InvestmentPanel investors = OpenRaiseFinance();
		// Before the date is advanced, every investor button except the billionaire's is disabled.
		Assert.All(investors.GetComponentsInChildren<PurchasePopup_Button>(true).Where(b => b._purchaseType != PurchasePopup_Button.PopupTypes.BillionaireInvestment), b => Assert.False(b.GetComponent<Button>().interactable));
		investors.Dismiss();

		TestGame.AdvanceTo(new DateTime(2019, 6, 10));
		// With the season's billionaire count set to 7, the billionaire button is asserted
		// disabled.
		DataManager.Instance.CurrentUser.BillionaireInvestmentsThisSeason = 7;
		// Adds whatever brings the balance to exactly 500,000,001. At that balance the global and
		// multi-millionaire buttons are asserted disabled, while the celebrity button stays
		// enabled.
		club._financeController.UpdateBalance(500000001 - club._financeController.Balance);
		investors = OpenRaiseFinance();
		Assert.True(Investor(investors, PurchasePopup_Button.PopupTypes.CelebrityInvestment).interactable);
		Assert.False(Investor(investors, PurchasePopup_Button.PopupTypes.GlobalInvestment).interactable);
		Assert.False(Investor(investors, PurchasePopup_Button.PopupTypes.MultiMillionaireInvestment).interactable);
		Assert.False(Investor(investors, PurchasePopup_Button.PopupTypes.BillionaireInvestment).interactable);

		Investor(investors, PurchasePopup_Button.PopupTypes.CelebrityInvestment).onClick.Invoke();
		int funds = club._financeController.TransferBudget;
		// No coins were added, so the purchase leaves the funds unchanged and opens the coin
		// store.
		Panel<PurchasePopup>("Purchase Pop Up").PurchasePressed();
		Assert.Equal(funds, club._financeController.TransferBudget);
		Assert.True(PanelManager.Instance.GetPurchaseCoinsPanel().IsActive());
	}

	[Fact]
	public void TicketsSetAtTheTopPriceUpsetTheFansAndMakeTheNews()
	{
		TestGame.StartCareer(c => true);
		CSDUser user = DataManager.Instance.CurrentUser;
		float fansConfidence = user.FansConfidenceInYou;
		MatchdayRevenuePanel revenue = Panel<MatchdayRevenuePanel>("Matchday Revenue");
		revenue.BringIn();
		SetTicketPricePopUp prices = Panel<SetTicketPricePopUp>("Set Ticket Price Pop Up");
		prices.BringIn();

		// One press from the starting price gives 110, and setting it leaves fan confidence
		// untouched.
		prices.OnIncrease();
		prices.OnSetTicketPrice();

		Assert.Equal(110, user.GatePrice);
		Assert.Equal(fansConfidence, user.FansConfidenceInYou);
		Assert.Equal(Utils.GetFormattedCurrency((int)FinanceController.GetActualTicketPrice((CSDUser.GatePriceEnum)110)), revenue.averageTicketPrice.text);

		prices.BringIn();
		prices.OnIncrease();
		// Two presses from 110 reach 120, the top price; the second press does not go past it.
		prices.OnIncrease();
		Assert.Equal(Utils.GetFormattedCurrency((int)FinanceController.GetActualTicketPrice((CSDUser.GatePriceEnum)120)), prices.ticketPriceText.text);
		prices.OnSetTicketPrice();

		Assert.Equal(120, user.GatePrice);
		// Fan confidence falls by a fifth, compared to 3 decimal places.
		Assert.Equal(fansConfidence * 0.8f, user.FansConfidenceInYou, 3);
		Assert.Equal((int)Newspaper.NewsPaperHeadline.TicketPricesChange, user.PendingNewsPaperHeadline);
	}

	[Fact]
	public void TicketPricesStayBetweenTheirBoundsAndAnUnchangedTopPriceUpsetsNoOneAgain()
	{
		TestGame.StartCareer(c => true);
		CSDUser user = DataManager.Instance.CurrentUser;
		SetTicketPricePopUp prices = Panel<SetTicketPricePopUp>("Set Ticket Price Pop Up");
		prices.BringIn();
		// Five presses down stop at the floor of 80. From 100, for example, the price goes 90,
		// then 80, then stays at 80 three times.
		for (int i = 0; i < 5; i++)
			prices.OnDecrease();
		prices.OnSetTicketPrice();
		Assert.Equal(80, user.GatePrice);

		// The top price is set directly, so the following increase and set change nothing.
		user.GatePrice = 120;
		float fansConfidence = user.FansConfidenceInYou;
		prices.BringIn();
		prices.OnIncrease();
		prices.OnSetTicketPrice();
		Assert.Equal(120, user.GatePrice);
		Assert.Equal(fansConfidence, user.FansConfidenceInYou);
		Assert.NotEqual((int)Newspaper.NewsPaperHeadline.TicketPricesChange, user.PendingNewsPaperHeadline);
	}

	[Fact]
	public void AFanBoostBoughtFromTheMatchdayScreenOrTheClubOverviewGrowsTheFanbaseUntilItIsTooBigToOffer()
	{
		Club club = TestGame.StartCareer(c => true);
		MatchdayRevenuePanel revenue = Panel<MatchdayRevenuePanel>("Matchday Revenue");
		ClubOverviewPanel overview = Panel<ClubOverviewPanel>("Board - Club Overview");

		// The same purchase is tried from both screens, each with its own button object.
		foreach ((BasePanel screen, GameObject button) in new[] { (revenue, revenue.increaseFanbaseBtn), ((BasePanel)overview, overview.increaseFanbaseBtn) })
		{
			// Exactly enough coins for one boost, so each round leaves a zero coin balance.
			DataManager.Instance.CurrentUser.AddCoins(StoreManager.GetBasePrice(StoreManager.PurchaseID.FanbaseIncrease), false);
			int fanbase = club.Fanbase;
			screen.BringIn();
			Engine.RunFrames(1);
			Assert.True(button.activeSelf);
			button.GetComponent<Button>().onClick.Invoke();
			Panel<PurchasePopup>("Purchase Pop Up").PurchasePressed();
			// The fanbase grows by 5%: for example, 10,000 fans become 10,500.
			Assert.Equal((int)(fanbase * 1.05f), club.Fanbase);
			Assert.Equal(0, DataManager.Instance.CurrentUser.GetCoinBalance());
		}

		// Once the fanbase is pushed this high, neither screen offers the boost.
		club.AdjustFanbase(4500000);
		revenue.BringIn();
		Assert.False(revenue.increaseFanbaseBtn.activeSelf);
		overview.BringIn();
		Assert.False(overview.increaseFanbaseBtn.activeSelf);
	}

	[Fact]
	public void OverTheWageBudgetTheBoardCountsTheDaysAndTakesFundsForWagesBeforeTheWindowCloses()
	{
		Club club = TestGame.StartCareer(c => true);
		FinanceController finances = club._financeController;
		CSDUser user = DataManager.Instance.CurrentUser;
		finances.AdjustWageBudget(0.85f);
		TestGame.AdvanceTo(new DateTime(2019, 6, 9));
		// After AdjustWageBudget(0.85f) the club is over its wage budget, and two days have been
		// counted by this date.
		Assert.Equal(2, user.DaysOverBudget);

		// the user funds the wages from the finances screen
		BudgetsPanel budgets = Panel<BudgetsPanel>("Finances");
		budgets.BringIn();
		for (int i = 0; i < 5; i++)
			budgets.OnMoveToWageBudget();
		// Moving money to wages clears the count.
		Assert.Equal(0, user.DaysOverBudget);

		// or the board does, two weeks before the summer window closes (the weeks between skipped)
		finances.AdjustWageBudget(0.7f);
		DateManager.SetDate(new DateTime(2019, 8, 15));
		TestGame.AdvanceTo(new DateTime(2019, 8, 16));
		int funds = finances.TransferBudget;
		// GetRemainingWageBudget is negative when the club is over budget, so the shortfall is the
		// weekly overspend times the weeks left. For example, 2,000 over with 40 weeks left gives
		// 80,000.
		int shortfall = -finances.GetRemainingWageBudget(true) * DateManager.GetWeeksUntilEndOfSeason();
		Assert.True(shortfall > 0);
		TestGame.AdvanceTo(new DateTime(2019, 8, 17));
		// The next day the board takes exactly that shortfall from the funds.
		Assert.Equal(funds - shortfall, finances.TransferBudget);
		Assert.True(finances.GetRemainingWageBudget() >= 0);
	}

	// The mail of the type that has arrived today, if any
	static Mail Arrived(Mail.MailType type)
	{
		// LastOrDefault gives the last mail of the type in the list, or null when there is none.
		return MailManager.GetMail(false).LastOrDefault(m => m._mailType == type);
	}

	[Fact]
	public void AHomeMatchFillsTheGroundAndEarnsGateAndMerchandiseButAnUnder23GameNothing()
	{
		Club club = TestGame.StartCareer(c => true);
		FinanceController finances = club._financeController;
		// The club's earliest home fixture by date.
		Fixture home = FixtureManager.GetAllFixtures().Where(f => f._homeTeam == club).OrderBy(f => f._matchDate).First();
		Club opponent = home._awayTeam;

		// an under-23 game, as the under-23 manager's week plays it, booked on Tuesday
		Fixture under23 = new Fixture { _compID = "U23", _fixtureType = FixtureType.Friendly, _replay = -1, _homeTeamID = club.ClubID, _homeTeam = club, _awayTeamID = opponent.ClubID, _awayTeam = opponent };
		TestGame.PlayMatch(under23);
		TestGame.AdvanceTo(new DateTime(2019, 6, 11));
		// After the Tuesday update, neither club has earned gate receipts from the game.
		Assert.Equal(0, finances.GetGateReceiptsPerGame());
		Assert.Equal(0, opponent._financeController.GetGateReceiptsPerGame());

		// the club's first home match, booked on the Tuesday after
		TestGame.AdvanceTo(home._matchDate);
		int attendance = home.GetAttendance(false);
		// Expected gate: home ticket price times attendance times 0.45. For example, 20 × 10,000 ×
		// 0.45 gives 90,000, truncated to a whole number.
		int gate = (int)(FinanceController.GetHomeVenueTicketPrice(club) * attendance * 0.45f);
		// Expected merchandise: attendance times 1.1 times facilities level times commercial
		// level. For example, 10,000 × 1.1 × 2 × 3 gives 66,000.
		int merchandise = (int)(attendance * 1.1f * club.FacilitiesLevel * club._staffController.GetCommercialLevel());
		TestGame.PlayMatch(home);
		DateTime tuesday = home._matchDate.AddDays(1);
		// Finds the first Tuesday after match day, when the week's money is booked.
		while (tuesday.DayOfWeek != DayOfWeek.Tuesday)
			tuesday = tuesday.AddDays(1);
		TestGame.AdvanceTo(tuesday);

		Assert.True(attendance <= club.GetCapacity(true));
		Assert.Equal(gate, finances.GetGateReceiptsPerGame());
		Assert.Equal(merchandise, finances.GetMerchRevenuePerGame());
		MatchdayRevenuePanel revenue = Panel<MatchdayRevenuePanel>("Matchday Revenue");
		revenue.BringIn();
		Assert.Equal(Utils.GetFormattedCurrency(gate), revenue.averageGateRecipts.text);
	}

	[Fact]
	public void EachTuesdayTheWeeksWagesAndIncomeAreBookedAndTheSeasonsEndTaxesItsProfit()
	{
		Club club = TestGame.StartCareer(c => true);
		FinanceController finances = club._financeController;
		int balance = finances.Balance;
		// The TV money mail is already there when the career starts.
		Assert.NotNull(Arrived(Mail.MailType.TVMoney));

		TestGame.AdvanceTo(new DateTime(2019, 6, 10));
		// The balance does not move before Tuesday, and then it moves by last week's net.
		Assert.Equal(balance, finances.Balance);
		TestGame.AdvanceTo(new DateTime(2019, 6, 11));
		Assert.Equal(balance + finances.GetLastWeekNet(), finances.Balance);
		Assert.True(finances.GetLastWeekOutgoings() > finances.GetTotalWageBill(true));
		// Weekly income is at least a 52nd of the TV money plus the weekly commercial income.
		Assert.True(finances.GetLastWeekIncome() >= (int)(finances._tvMoney / 52f) + finances.GetWeeklyCommercialIncome());

		// the season's last weekly update, as the game loop makes it once the last match is played
		club.FinalWeeklyUpdate();
		// The tax is 20% of the annual net, rounded to a multiple of 25; a net of 100,000 gives
		// 20,000. A loss gives a negative tax and a rebate mail instead.
		int tax = (int)Utils.RoundToIncrement(finances.GetAnnualNet() * 0.2f, 25f);
		Mail taxMail = Arrived(tax > 0 ? Mail.MailType.AnnualTaxPaid : Mail.MailType.AnnualTaxRebate);
		Assert.NotNull(taxMail);
		// The mail carries the amount as a positive number in _value1.
		Assert.Equal(Math.Abs(tax), taxMail._value1);
	}

	// A club with a commercial manager, who deals with the sponsors, and not yet below its target, which sponsors
	// renew with
	static bool HasCommercialManager(Club club)
	{
		return club.GetStaffMember(StaffType.CommercialManager) != null && club.GetCurrentRank() <= club.ExpectedRank;
	}

	[Fact]
	public void AKitDealAboutToEndIsRenewedFromItsMail()
	{
		Club club = TestGame.StartCareer(HasCommercialManager);
		FinanceController finances = club._financeController;
		int sponsor = finances.GetSponsor(SponsorshipType.Kit);
		// Keeps the same sponsor and revenue but sets the deal's expiry year so that it is about
		// to end, which brings a renewal mail.
		finances.UpdateSponsorship(SponsorshipType.Kit, sponsor, 2019, finances.GetSponsorshipRevenue(SponsorshipType.Kit, false));

		TestGame.AdvanceTo(new DateTime(2019, 6, 23));
		Mail renewal = Arrived(Mail.MailType.SponsorRenewal);
		Assert.NotNull(renewal);
		OpenMail(Mail.MailType.SponsorRenewal).OnAccept();

		Assert.Equal(sponsor, finances.GetSponsor(SponsorshipType.Kit));
		// _value3 holds the years added and _value2 the weekly revenue.
		Assert.Equal(2019 + renewal._value3, finances.GetSponsorExpiry(SponsorshipType.Kit).Year);
		Assert.Equal(renewal._value2, finances.GetSponsorshipRevenue(SponsorshipType.Kit, false));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.SponsorshipRenewalAgreed));
		Panel<CommercialSponsorshipPanel>("Commercial Overview").BringIn();
		// The panel shows the weekly revenue times 52, as a yearly figure.
		Assert.Equal(Utils.GetFormattedCurrency(renewal._value2 * 52), Panel<CommercialSponsorshipPanel>("Commercial Overview").kitSponsorRevenue.text);
	}

	[Fact]
	public void AnEndedKitDealBringsANewSponsorWhoseOfferIsAgreedOnThePhoneAndThenStands()
	{
		Club club = TestGame.StartCareer(HasCommercialManager);
		FinanceController finances = club._financeController;
		finances.UpdateSponsorship(SponsorshipType.Kit, finances.GetSponsor(SponsorshipType.Kit), 2019, finances.GetSponsorshipRevenue(SponsorshipType.Kit, false));
		TestGame.AdvanceTo(new DateTime(2019, 6, 23));
		// OnBack leaves the renewal unanswered, so the deal runs out.
		OpenMail(Mail.MailType.SponsorRenewal).OnBack();

		TestGame.AdvanceTo(new DateTime(2019, 6, 30));
		// -1 means no kit sponsor.
		Assert.Equal(-1, finances.GetSponsor(SponsorshipType.Kit));
		// Either kind of offer mail may come.
		Mail offer = Arrived(Mail.MailType.SponsorOfferGood) ?? Arrived(Mail.MailType.SponsorOfferNotGood);
		Assert.NotNull(offer);
		OpenMail(offer._mailType).OnBack();
		// The phone call pop-up is found among the PanelManager's children, inactive ones
		// included.
		PhoneCallPopUp phone = PanelManager.Instance.GetComponentInChildren<PhoneCallPopUp>(true);
		Assert.True(phone.IsActive());
		phone.OnAnswer();
		phone.OnAgree();
		// The revenue is read after OnAgree and before OnDisagree, to show that a later
		// disagreement does not undo the agreed deal.
		int revenue = finances.GetSponsorshipRevenue(SponsorshipType.Kit, false);
		phone.OnDisagree();

		// _value2 holds the new sponsor's ID and _value3 the lowest revenue the agreed deal may
		// bring.
		Assert.Equal(offer._value2, finances.GetSponsor(SponsorshipType.Kit));
		Assert.True(revenue >= offer._value3);
		Assert.Equal(revenue, finances.GetSponsorshipRevenue(SponsorshipType.Kit, false));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.SponsorOfferAgreed));
		Assert.False(MailManager.DoesMailExist(Mail.MailType.SponsorOfferYesOrNo) || MailManager.DoesMailExist(Mail.MailType.SponsorOfferFinal));
	}

	// Day by day until the commercial manager's mail of the type arrives
	static Mail AwaitMail(Mail.MailType type, DateTime until)
	{
		// Advances one day at a time until the mail arrives or the date limit is reached.
		while (Arrived(type) == null && DateManager.GetDate() < until)
			TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));
		// Fails if the mail has not arrived by the limit.
		Assert.NotNull(Arrived(type));
		return Arrived(type);
	}

	[Fact]
	public void AStadiumAdvertiserAcceptedFillsABoardForTheRestOfTheSeason()
	{
		Club club = TestGame.StartCareer(HasCommercialManager);
		FinanceController finances = club._financeController;
		int boards = finances.GetStadiumAdvertisingSlotsAvailable();
		// SponsorshipType.max together with true asks for the total across all sponsorship.
		int sponsorship = finances.GetSponsorshipRevenue(SponsorshipType.max, true);
		Mail offer = AwaitMail(Mail.MailType.AdvertisingOffer, new DateTime(2019, 7, 7));

		OpenMail(Mail.MailType.AdvertisingOffer).OnAccept();

		Assert.Equal(boards - 1, finances.GetStadiumAdvertisingSlotsAvailable());
		Assert.Equal(offer._value1, finances.GetStadiumAdvertiser(0));
		// The deal pays _value2 each week for every week left in the season.
		Assert.Equal(offer._value2 * DateManager.GetWeeksUntilEndOfSeason(), finances.GetStadiumAdvertiserRevenue(0));
		Assert.Equal(sponsorship + finances.GetStadiumAdvertiserRevenue(0), finances.GetSponsorshipRevenue(SponsorshipType.max, true));
	}

	[Fact]
	public void AStadiumAdvertiserCounteredComesBackWithFivePercentMoreUntilPastTheLimitAndThenLosesInterest()
	{
		Club club = TestGame.StartCareer(HasCommercialManager);
		FinanceController finances = club._financeController;
		// The limit is 5% of the base sponsorship amount.
		float limit = finances.GetBaseSponsorshipAmount(SponsorshipType.max, false) * 0.05f;
		Mail offer = AwaitMail(Mail.MailType.AdvertisingOffer, new DateTime(2019, 7, 7));

		while (offer._value2 < limit)
		{
			OpenMail(offer._mailType).OnBack();
			Mail increased = AwaitMail(Mail.MailType.AdvertisingOfferIncrease, DateManager.GetDate().AddDays(1));
			// Each refusal brings an offer 5% higher within a day, truncated to a whole number:
			// for example, 1,000 becomes 1,050.
			Assert.Equal((int)(offer._value2 * 1.05f), increased._value2);
			offer = increased;
		}
		// Once the offer is at or above the limit, refusing it brings the not-interested mail and
		// leaves every slot free.
		OpenMail(offer._mailType).OnBack();
		TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));

		Assert.NotNull(Arrived(Mail.MailType.AdvertisingOfferNotInterested));
		Assert.False(MailManager.DoesMailExist(Mail.MailType.AdvertisingOfferIncrease));
		Assert.Equal(finances.GetNumStadiumAdvertisingSlots(), finances.GetStadiumAdvertisingSlotsAvailable());
	}
}
