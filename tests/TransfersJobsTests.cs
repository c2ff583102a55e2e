/*
 * Drives the transfer side of a new career through the hub's panels and the game loop, pressing
 * the same handlers a user's clicks reach and then running engine frames so the panels catch up.
 * Each test starts a career through TestGame, usually at an English second-tier club, and often
 * advances day by day to the summer window before acting. Small helpers open a player's card, read
 * a mail, agree a contract, close a warning or ticker and report what it said. The tests then
 * check the results in the game's static state: clubs, squads, mail, shortlists, scout searches,
 * coins and the transfer history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The transfer jobs from a new career in the host's scenes: the market, the shortlist, the scout, offers both ways,
// contracts, loans, the staff's and agents' proposals and the windows, through the hub's panels and the game loop.
public class TransfersJobsTests : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so the save folder, the engine reset and
	/// the scene registration all happen before the random seed is set.
	/// </summary>
	readonly TestGame _game = new TestGame("TransfersJobsTests");

	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets the fresh TestGame above and
	/// this same seed.
	/// </summary>
	public TransfersJobsTests()
	{
		// the same draws each run, so that a failure can be followed
		UnityEngine.Random.InitState(11);
	}

	/// <summary>
	/// Called by xUnit after each test: restarts the game's static managers and deletes the save
	/// folder, so the next test starts from nothing.
	/// </summary>
	public void Dispose()
	{
		_game.Dispose();
	}

	// A new career at an English second-tier club (a squad with room for signings, a budget for them), in the hub with
	// the messages waiting there read
	static Club StartCareer(Func<Club, bool> which = null)
	{
		// With no picker given, the career is at the first English club of tier 2 that also has a
		// current league, which TestGame.StartCareer requires.
		Club club = TestGame.StartCareer(which ?? (c => c.Country == Country.England && c.GetTier(false) == 2));
		// Shows and closes the ticker messages already queued at the hub, at most 20, so that a
		// test's first pop-up is its own.
		for (int i = 0; i < 20 && TickerTapeList.GetAvailableEntries() > 0; i++)
		{
			TickerTapeList.ShowNextMessage();
			TestGame.ClosePopUps();
		}
		return club;
	}

	// A club of the lower leagues, whose scouts look for players within its reach (their searches aim above the club's
	// rating, and far above it from a rating of 80)
	static bool LowerLeagueClub(Club club)
	{
		// Only English clubs with a rating below 65 qualify.
		return club.Country == Country.England && club.GetClubRating() < 65;
	}

	static bool ShowingCard(Player player)
	{
		// True only when the hub's main navigation shows the player card and that card holds this
		// very player.
		return TestGame.Showing<PlayerInfo_Panel>("Game Hub", "MainNav") && TestGame.Panel<PlayerInfo_Panel>()._player == player;
	}

	static List<TransferMarket_ListItem> Rows(BasePanel panel)
	{
		// Passing false leaves out inactive rows, so hidden list items are not counted.
		return panel.GetComponentsInChildren<TransferMarket_ListItem>(false).ToList();
	}

	static string RowName(TransferMarket_ListItem row)
	{
		// The row's first Text, inactive ones included, holds the player's name.
		return row.GetComponentsInChildren<Text>(true)[0].text;
	}

	// One day on through the game loop (no match of the user's that day), what it raised left as it comes up
	static void NextDay()
	{
		// Plays no match, so today must not be a match day of the user's; AdvanceTo is the route
		// that plays one.
		Assert.False(GameController.Instance.IsMatchDay());
		GameController.Instance.Advance();
		Assert.True(Engine.RunUntil(() => !GameController.Instance.IsAdvancing(), 60));
	}

	// Other clubs' players who would come, and whom the club could pay twice their value for
	static IEnumerable<Player> Affordable(Club myClub)
	{
		// Twice the valuation must stay below the remaining budget: with 1,000,000 left, a
		// valuation of up to 499,999 qualifies.
		int funds = myClub._financeController.GetRemainingTransferBudget(true);
		// Leaves out the club's own players, players on loan and star players, and keeps only
		// those attracted to the club whose valuation is above zero.
		return DataManager.Instance.Players.Where(p => p.GetClub() != null && p.GetClub() != myClub && !p.IsOnLoan() && !p.IsStarPlayer()
			&& p.IsPlayerAttractedToClub(myClub) && p.GetGenericPlayerValuation() > 0 && p.GetGenericPlayerValuation() * 2 < funds);
	}

	// Opens the card of a player the user is shown, as pressing him does
	static PlayerInfo_Panel OpenCard(Player player)
	{
		// The scene holds a single player card, which is refilled with this player and brought in;
		// 30 frames give its transition time to finish.
		PlayerInfo_Panel card = TestGame.Panel<PlayerInfo_Panel>();
		card.SetPlayer(player);
		card.BringIn();
		Engine.RunFrames(30);
		return card;
	}

	// Opens the mail in the mail display, as pressing it in the mail box does
	static MailDisplay_Panel ReadMail(Mail mail)
	{
		// Uses the mail display panel the same way as the card: fill it, bring it in, then run 30
		// frames.
		MailDisplay_Panel display = PanelManager.Instance.GetMailDisplayPanel();
		display.SetMail(mail);
		display.BringIn();
		Engine.RunFrames(30);
		return display;
	}

	static Mail MailFor(Mail.MailType type, Player player)
	{
		// SingleOrDefault returns null when no mail matches and throws when two mails of the same
		// type name the same player.
		return MailManager.GetMail(false).SingleOrDefault(m => m._mailType == type && m._playerID == player._pID);
	}

	// The user agrees the player's terms in the contract pop-up: once his agent has spoken, offers until the deal is done
	static void AgreeTerms(StaffRenewContractPopUp contract)
	{
		Assert.True(contract.IsActive());
		// The accept button appears only once the agent has answered, which can take up to 600
		// frames.
		Assert.True(Engine.RunUntil(() => contract.acceptBtn.activeSelf, 600));
		// Each press submits the current offer; the loop stops when the button reads Okay (the
		// deal is done), after at most 10 offers.
		for (int offers = 0; offers < 10 && contract.acceptBtnText.text != I2.Loc.ScriptLocalization.ButtonOkay; offers++)
		{
			contract.OnAccept();
			Engine.RunFrames(1);
		}
		// This last press is the Okay that closes the pop-up once the deal is done.
		contract.OnAccept();
		Engine.RunFrames(30);
	}

	// The message of the ticker tape showing, once the user has clicked it through to its end
	static string TickerMessage()
	{
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		// Returns null when no ticker is up, which the scout test's loop treats as no result yet.
		if (!ticker.IsActive())
		{
			return null;
		}
		// Clicking through ends the typing, so the full message can be read after one frame.
		ticker.OnClickThrough();
		Engine.RunFrames(1);
		return ticker.messageText.text;
	}

	static T Field<T>(Component owner, string name) where T : Component
	{
		// Unlike TestGame.Field, the widget may be nested at any depth, but its name must be
		// unique under the owner or Single throws.
		return owner.GetComponentsInChildren<T>(true).Single(c => c.name == name);
	}

	// What the warning that comes up says (null for none), once the user has closed it
	static string Warning()
	{
		WarningsPopUp warning = PanelManager.Instance.GetWarningPopUp();
		if (!warning.IsActive())
		{
			return null;
		}
		// The text is read before the dismiss so it is still there.
		string said = warning.bodyText.text;
		warning.OnDismiss();
		Engine.RunFrames(30);
		return said;
	}

	static string Approach(Player player)
	{
		// Returns null when no warning came up, meaning the approach went on to an offer or
		// contract pop-up instead.
		OpenCard(player).OnClickMakeApproach();
		Engine.RunFrames(1);
		return Warning();
	}

	[Fact]
	public void SearchingThePlayerMarketByNameListsTheMatchesBestFirstAndOpensTheOnePressed()
	{
		Club myClub = StartCareer();
		// The first player whose ClubID is 159 and who is attracted to the user's club.
		Player wanted = DataManager.Instance.Players.First(p => p.ClubID == 159 && p.IsPlayerAttractedToClub(myClub));
		// Searches with all of the name but its first two characters, e.g. "Smith" gives "ith", so
		// that other players can match as well.
		string search = wanted.PlayerName.Substring(2);

		PlayerSearchPanel searchPanel = TestGame.Panel<PlayerSearchPanel>();
		searchPanel.BringIn();
		Engine.RunFrames(30);
		searchPanel.inputField.text = search;
		searchPanel.OnSubmitPlayerSearch();
		Engine.RunFrames(30);

		Assert.True(TestGame.Showing<TransferMarket_Panel>("Game Hub", "MainNav"));
		List<TransferMarket_ListItem> rows = Rows(TestGame.Panel<TransferMarket_Panel>());
		Assert.Contains(wanted.PlayerName, rows.Select(RowName));
		// Every listed name must contain the searched text.
		Assert.All(rows, r => Assert.Contains(search, RowName(r)));
		// Each row's second Text is parsed as its rating; int.Parse throws if it is not a whole
		// number.
		List<int> ratings = rows.Select(r => int.Parse(r.GetComponentsInChildren<Text>(true)[1].text)).ToList();
		// Compares the ratings to a copy sorted from highest to lowest, so equal ratings next to
		// each other still pass.
		Assert.Equal(ratings.OrderByDescending(r => r), ratings);

		rows.First(r => RowName(r) == wanted.PlayerName).Pressed();
		Engine.RunFrames(30);

		Assert.True(ShowingCard(wanted));
	}

	[Fact]
	public void TransferActivityIsClosedFromSevenJuneToTheEndOfJune()
	{
		StartCareer();
		TransferMarketMain_Panel transfers = TestGame.Panel<TransferMarketMain_Panel>();

		transfers.BringIn();
		Engine.RunFrames(30);
		// At the start of a career every transfer button is disabled and the unavailable notice is
		// showing.
		Assert.All(transfers._transferActivityButtons, b => Assert.False(b.interactable));
		Assert.True(transfers._unavailableDisplay.activeSelf);

		// The date is set directly, with no days run; going to the home screen and back makes the
		// transfers panel build itself again for the new date.
		DateManager.SetDate(new DateTime(2019, 7, 1));
		TestGame.Panel<HomeScreen_Panel>().BringIn();
		transfers.BringIn();
		Engine.RunFrames(30);
		Assert.All(transfers._transferActivityButtons, b => Assert.True(b.interactable));
		Assert.False(transfers._unavailableDisplay.activeSelf);
	}

	[Fact]
	public void AShortlistedPlayerIsAmongTheTargetsAsTheUsersPickUntilTakenOff()
	{
		Club myClub = StartCareer();
		Player wanted = DataManager.Instance.Players.First(p => p.ClubID == 159 && p.IsPlayerAttractedToClub(myClub));
		TransferMarketShortlist_Panel targets = TestGame.Panel<TransferMarketShortlist_Panel>();
		ShortlistFilterPanel filter = targets.filterPanel;

		// OnShortlist toggles: this first press adds the player, and the press further down takes
		// him off.
		OpenCard(wanted).OnShortlist();
		targets.BringIn();
		Engine.RunFrames(30);
		Assert.Equal(new[] { wanted.PlayerName }, Rows(targets).Select(RowName));

		// Filter value 3 leaves the list empty for a player the user shortlisted himself, while
		// value 1 lists him again.
		filter._shortlistedBy.value = 3;
		filter.UpdateSearch_Pressed();
		Engine.RunFrames(1);
		Assert.Empty(Rows(targets));
		filter._shortlistedBy.value = 1;
		filter.UpdateSearch_Pressed();
		Engine.RunFrames(1);
		Assert.Equal(new[] { wanted.PlayerName }, Rows(targets).Select(RowName));

		OpenCard(wanted).OnShortlist();
		targets.BringIn();
		Engine.RunFrames(30);
		Assert.Empty(Rows(targets));
	}

	[Fact]
	public void AClubsPlayerIsBoughtForTheAgreedFeeOnTheTermsHisAgentAccepts()
	{
		Club myClub = StartCareer();
		// Offers can only be made from the summer window's start date on.
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate());
		// Picks a target whose club accepts the valuation as rounded by the offer pop-up, so the
		// first offer goes through.
		Player target = Affordable(myClub).First(p => p.GetMinFeeThatTheClubWillAccept() <= TransfersMakeOfferPopUp.RoundTransferFee(p.GetGenericPlayerValuation()));
		Club seller = target.GetClub();
		int fee = TransfersMakeOfferPopUp.RoundTransferFee(target.GetGenericPlayerValuation());
		TransfersMakeOfferPopUp offer = TestGame.Panel<TransfersMakeOfferPopUp>();

		OpenCard(target).OnClickMakeApproach();
		Engine.RunFrames(1);
		Assert.True(offer.IsActive());
		// The offer pop-up opens at the player's valuation, rounded by RoundTransferFee.
		Assert.Equal(Utils.GetFormattedCurrency(fee), offer.offerText.text);
		offer.OnAccept();
		Assert.True(Engine.RunUntil(() => !offer.IsActive(), 600));

		Assert.True(TransferMarket.HasHadBidAccepted(target));
		// Once the bid is accepted, the player's mail about the contract leads to his card, where
		// a second approach opens the contract talks.
		ReadMail(MailFor(Mail.MailType.ContractOfferInterested, target)).OnAccept();
		Engine.RunFrames(30);
		Assert.True(ShowingCard(target));
		TestGame.Panel<PlayerInfo_Panel>().OnClickMakeApproach();
		Engine.RunFrames(1);
		AgreeTerms(TestGame.Panel<StaffRenewContractPopUp>());

		Assert.Same(myClub, target.GetClub());
		Assert.DoesNotContain(target, seller._squadController.GetPlayers());
		// One day in the game loop posts the completion mail and clears the contract mail.
		TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));
		Assert.NotNull(MailFor(Mail.MailType.YourTransferCompleted, target));
		Assert.Null(MailFor(Mail.MailType.ContractOfferInterested, target));
		TransferMarketMain_Panel transfers = TestGame.Panel<TransferMarketMain_Panel>();
		transfers.BringIn();
		Engine.RunFrames(30);
		Assert.Equal(Utils.GetFormattedCurrency(fee), transfers.feesPaid.text);
		TransferHistory_ListItem row = transfers.GetComponentsInChildren<TransferHistory_ListItem>(false).Single();
		// Of the history row's texts, those at positions 0, 2, 3 and 4 are compared (position 1
		// and those from 5 on are skipped): player, selling club, buying club and fee.
		Assert.Equal(new[] { target.PlayerName, seller.ClubName, myClub.ClubName, Utils.GetFormattedCurrency(fee) },
			row.GetComponentsInChildren<Text>(true).Select(t => t.text).Where((t, i) => i != 1 && i < 5));
	}

	[Fact]
	public void AFreeAgentSignsOnTheTermsHisAgentAccepts()
	{
		Club myClub = StartCareer();
		// The first player whose ClubID is 159 and who is attracted to the club; signing him takes
		// no fee, only terms.
		Player freeAgent = DataManager.Instance.Players.First(p => p.ClubID == 159 && p.IsPlayerAttractedToClub(myClub));
		int squad = myClub._squadController.GetPlayerCount();

		OpenCard(freeAgent).OnClickMakeApproach();
		Engine.RunFrames(1);
		AgreeTerms(TestGame.Panel<StaffRenewContractPopUp>());

		Assert.Same(myClub, freeAgent.GetClub());
		// Signing adds exactly one player to the squad.
		Assert.Equal(squad + 1, myClub._squadController.GetPlayerCount());
		TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));
		Assert.NotNull(MailFor(Mail.MailType.NewContractOfferConfirmed, freeAgent));
		Assert.True(freeAgent.GetRemainingContractMonths() > 0);
	}

	[Fact]
	public void AClubsOfferForOneOfTheUsersPlayersIsAcceptedAndHeLeavesForTheFee()
	{
		Club myClub = StartCareer();
		// One day past the window's start, so that other clubs have sent their offers.
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate().AddDays(1));
		// An unanswered offer of the first round whose _value2 is at least the player's wage.
		Mail offer = MailManager.GetMail(false).First(m => m._mailType == Mail.MailType.TransferOfferReceived1 && m._requiresAction == 0 && m._value2 >= m.GetPlayer().Wage);
		Player player = offer.GetPlayer();
		Club buyer = offer.GetClub();
		// The fee is worked out from the mail's type, _value1 and _value3, and must equal the
		// value on the completion mail.
		int fee = TransferMarket.GetTransferNegotiationPayement(offer._mailType, offer._value1, offer._value3);
		int budget = myClub._financeController.TransferBudget;

		ReadMail(offer).OnAccept();
		Engine.RunFrames(30);

		Assert.Same(buyer, player.GetClub());
		Assert.DoesNotContain(player, myClub._squadController.GetPlayers());
		// The sale must raise the transfer budget above what it was before.
		Assert.True(myClub._financeController.TransferBudget > budget);
		Assert.Equal(fee, MailFor(Mail.MailType.TransferCompleted, player)._value1);
		Assert.DoesNotContain(offer, MailManager.GetMail(false));
	}

	[Fact]
	public void AnotherClubsPlayerComesOnLoanForTheWageShareAgreed()
	{
		Club myClub = StartCareer();
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate());
		// The first uninjured player at another club whom the user's club may take on loan.
		Player target = DataManager.Instance.Players.First(p => p.GetClub() != null && p.GetClub() != myClub && !p.IsInjured() && p.IsPlayerLoanableByClub(myClub, true));
		Club parent = target.GetClub();
		LoanAgreement_Popup loan = TestGame.Panel<LoanAgreement_Popup>();

		PlayerInfo_Panel card = OpenCard(target);
		// The card's loan button has to be showing for this player.
		Assert.True(card.GetComponentsInChildren<Button>(true).Single(b => b.name == "loanButton").gameObject.activeSelf);
		card.OnClickLoanPlayer();
		Engine.RunFrames(1);
		Assert.True(loan.IsActive());
		loan.OnAgreeClick();
		Engine.RunFrames(30);

		Assert.False(loan.IsActive());
		Assert.Same(myClub, target.GetClub());
		Assert.True(target.IsOnLoan());
		Assert.Contains(target, parent._squadController.GetLoanedPlayers());
		Assert.NotNull(MailFor(Mail.MailType.LoanOfferClubAccept, target));
		// The loan goes into the transfer history with a fee of -1, and the season test's filter
		// on fees above zero leaves such entries out.
		Assert.Equal(-1, TransferMarket.GetTransferHistory().Single(t => t.player == target).fee);
	}

	/// <summary>
	/// The four types of mail in which the manager asks for a signing.
	/// </summary>
	static readonly Mail.MailType[] ManagerRequests = { Mail.MailType.ManagerSigningReq1stString, Mail.MailType.ManagerSigningReq1stStringUpgrade, Mail.MailType.ManagerSigningReqReserve, Mail.MailType.ManagerSigningReqReserveUpgrade };

	[Fact]
	public void TheManagersSigningRequestShortlistsThePlayerAndDecliningItTakesHimOff()
	{
		StartCareer();
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate());
		Mail request = null;
		// Goes a day at a time until such a request comes, stopping at the window's end; if none
		// has come by then, request is still null and the next line throws.
		while (request == null && DateManager.GetDate() < GameController.GetSummerTransferWindowEndDate())
		{
			TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));
			request = MailManager.GetMail(false).FirstOrDefault(m => ManagerRequests.Contains(m._mailType));
		}
		// A player the manager asks for is already on the shortlist with the manager as the one
		// who added him.
		Player player = request.GetPlayer();
		Assert.Equal(StaffType.Manager, TransferMarket.GetShortlistedBy(player));

		ReadMail(request).OnAccept();
		Engine.RunFrames(30);
		Assert.True(ShowingCard(player));

		// Going back from the card returns to the mail, and declining it there removes both the
		// mail and the shortlisting.
		TestGame.Panel<PlayerInfo_Panel>().GoToLastPanel();
		Engine.RunFrames(30);
		ReadMail(request).OnBack();
		Engine.RunFrames(30);

		Assert.DoesNotContain(request, MailManager.GetMail(false));
		Assert.False(TransferMarket.IsShortlisted(player));
	}

	[Fact]
	public void BribingTheAgentOfAPlayerWhoWouldNotComeOpensTheTalksOnHisTerms()
	{
		Club myClub = StartCareer();
		CSDUser user = DataManager.Instance.CurrentUser;
		// A player who isn't attracted to the club but could be persuaded, the case in which the
		// warning offers the bribe.
		Player freeAgent = DataManager.Instance.Players.First(p => p.ClubID == 159 && !p.IsPlayerAttractedToClub(myClub) && p.CanPlayerBePersuadedToJoinClub(myClub));
		int price = StoreManager.GetBasePrice(StoreManager.PurchaseID.AgentBribe);
		// Adds exactly the bribe's price, so the balance can pay for it.
		user.AddCoins(price);
		int coins = user.GetCoinBalance();
		WarningsPopUp warning = PanelManager.Instance.GetWarningPopUp();
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();

		OpenCard(freeAgent).OnClickMakeApproach();
		Engine.RunFrames(1);
		Assert.True(warning.IsActive());
		Assert.True(warning.bribeButton.activeSelf);
		Assert.False(TestGame.Panel<StaffRenewContractPopUp>().IsActive());
		// Taking the bribe way out of the warning opens the ticker that asks for the purchase,
		// confirmed with OnAccept(0).
		warning.OnWarningBypass();
		Engine.RunFrames(30);
		Assert.True(ticker.IsActive());
		ticker.OnAccept(0);
		Engine.RunFrames(30);

		Assert.Equal(coins - price, user.GetCoinBalance());
		// The user's record of the player he paid to approach now holds this player's ID.
		Assert.Equal(freeAgent._pID, user.GetPaidToApproachPlayerStaff());
		Assert.True(TestGame.Panel<StaffRenewContractPopUp>().IsActive());
		AgreeTerms(TestGame.Panel<StaffRenewContractPopUp>());
		Assert.Same(myClub, freeAgent.GetClub());
	}

	[Fact]
	public void TheScoutSentToFindACentralMidfielderShortlistsTheOnesHeFinds()
	{
		Club myClub = StartCareer(LowerLeagueClub);
		ScoutPanel scouting = TestGame.Panel<ScoutPanel>();
		ScoutSearch_Panel search = TestGame.Panel<ScoutSearch_Panel>();
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		// The scout must have at least one search slot for this test to work.
		Assert.True(TransferMarket.GetMaxScoutSearches() > 0);

		scouting.BringIn();
		Engine.RunFrames(30);
		// The first search slot's state goes from 1 here to 0 once a search is under way.
		Assert.Equal(1, scouting._searchDisplays[0].GetState());
		scouting.SearchPressed(0);
		Engine.RunFrames(30);
		Assert.True(TestGame.Showing<ScoutSearch_Panel>("Game Hub", "MainNav"));
		// The dropdown's option index is set to the position's enum value, so the options are
		// expected in the enum's order.
		Field<Dropdown>(search, "_posDD").value = (int)PlayingPosition.CM;
		search.SearchClicked();
		Engine.RunFrames(30);

		Assert.True(TransferMarket.DoesScoutSearchAlreadyExist(PlayingPosition.CM));
		Assert.Equal(0, scouting._searchDisplays[0].GetState());
		// The ticker that follows the search reads NormalSearch on its first button; declining
		// keeps the unpaid search, while the quick-search test pays through OnAccept(0).
		Assert.Equal(I2.Loc.ScriptLocalization.NormalSearch, ticker.button1Text.text);
		ticker.OnDecline();
		Engine.RunFrames(30);
		// The text the scout's result message carries for central midfielders.
		string results = Utils.StringFormat(I2.Loc.ScriptLocalization.ScoutSearchResults, Player.GetExactRoleString(PlayingPosition.CM));
		// the days go by, the user reading the messages as they come, until the scout's
		while (TickerMessage()?.Contains(results) != true && DateManager.GetDate() < new DateTime(2019, 7, 1))
		{
			// Each turn either closes what is up and shows the next queued message, or, with none
			// queued, runs one day; 1 July 2019 ends the loop.
			TestGame.ClosePopUps();
			if (TickerTapeList.GetAvailableEntries() > 0)
			{
				TickerTapeList.ShowNextMessage();
			}
			else
			{
				// NextDay plays no matches, so no match day of the user's may come before the
				// scout reports.
				NextDay();
			}
		}

		// Maps each shortlisted ID back to its player.
		List<Player> found = TransferMarket.GetShortlistedPlayerIDs().Select(id => DataManager.Instance.Players.Find(p => p._pID == id)).ToList();
		Assert.NotEmpty(found);
		Assert.All(found, p => Assert.Equal(PlayingPosition.CM, p.Position));
		Assert.All(found, p => Assert.Equal(StaffType.Scout, TransferMarket.GetShortlistedBy(p)));
		Assert.False(TransferMarket.DoesScoutSearchAlreadyExist(PlayingPosition.CM));
		// Accepting the result ticker opens the shortlist, which lists as many rows as there are
		// players shortlisted.
		ticker.OnAccept(0);
		Engine.RunFrames(30);
		Assert.True(TestGame.Showing<TransferMarketShortlist_Panel>("Game Hub", "MainNav"));
		Assert.Equal(found.Count, Rows(TestGame.Panel<TransferMarketShortlist_Panel>()).Count);
	}

	[Fact]
	public void AnOverseasScoutRecommendsAPlayerFromAbroadWhoseCardTheUserOpens()
	{
		Club myClub = StartCareer(LowerLeagueClub);
		// The highest-rated overseas scout without a club is hired at his own wage.
		Staff overseasScout = DataManager.Instance.Staff.Where(s => s.Position == StaffType.OverseasScout && s.GetClub() == null).OrderByDescending(s => s.Rating).First();
		myClub._staffController.Hire(overseasScout, overseasScout.Wage, 0);
		Mail recommendation = null;
		// Goes a day at a time until a recommendation comes or the summer window ends.
		while (recommendation == null && DateManager.GetDate() < GameController.GetSummerTransferWindowEndDate())
		{
			TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));
			recommendation = MailManager.GetMail(false).FirstOrDefault(m => m._mailType == Mail.MailType.ScoutPlayerRecommend);
		}
		Player player = recommendation.GetPlayer();

		// The recommended player plays for a club outside the user's country.
		Assert.NotEqual(myClub.Country, player.GetClub().Country);
		Assert.Equal(StaffType.OverseasScout, TransferMarket.GetShortlistedBy(player));
		ReadMail(recommendation).OnAccept();
		Engine.RunFrames(30);
		Assert.True(ShowingCard(player));
	}

	[Fact]
	public void TheSummerWindowOpensTheClubsDealsToTheNewsAndClosesAfterTheLastDayOfAugust()
	{
		StartCareer();

		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate());
		Assert.True(GameController.IsTransferWindowOpen());
		Assert.Contains(MailManager.GetMail(false), m => m._mailType == Mail.MailType.TransferWindowOpenSummer);
		TestGame.AdvanceTo(new DateTime(2019, 7, 8));
		// Completed deals between two different clubs for a fee above zero; loans, recorded with a
		// fee of -1, are left out.
		List<TransferHistory> deals = TransferMarket.GetGlobalTransferHistory().FindAll(t => t.from != null && t.to != null && t.from != t.to && t.fee > 0);
		Assert.NotEmpty(deals);
		// For a player moved more than once, only his last deal counts, and he must now be at that
		// deal's destination.
		Assert.All(deals.GroupBy(t => t.player).Select(g => g.Last()), t => Assert.Same(t.to, t.player.GetClub()));
		HomeScreen_Panel home = TestGame.Panel<HomeScreen_Panel>();
		home.RefreshPanel();
		Engine.RunFrames(60);
		Assert.Contains(home.newsBar.GetComponentsInChildren<Text>(true), line => line.text.Length > 0);

		// Jumps straight to 23 August without running those days, then runs one day so the closing
		// mail is posted.
		DateManager.SetDate(new DateTime(2019, 8, 23));
		TestGame.AdvanceTo(new DateTime(2019, 8, 24));
		Assert.Contains(MailManager.GetMail(false), m => m._mailType == Mail.MailType.TransferWindowClosing);
		TestGame.AdvanceTo(new DateTime(2019, 9, 1));

		Assert.False(GameController.IsTransferWindowOpen());
		Assert.Contains(MailManager.GetMail(false), m => m._mailType == Mail.MailType.TransferWindowClosed);
		// When the window has closed, no search requests remain and no player has an open offer.
		Assert.All(TransferMarket.s_searchRequests.Values, requests => Assert.Empty(requests));
		Assert.DoesNotContain(DataManager.Instance.Players, p => TransferMarket.HasOfferBeenMadeForPlayer(p));
	}

	[Fact]
	public void TheBoardAndTheAgentsTurnAnApproachAwayWhenItBreaksTheirRules()
	{
		Club myClub = StartCareer();
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate());
		int funds = myClub._financeController.GetRemainingTransferBudget(true);
		List<Player> others = DataManager.Instance.Players.FindAll(p => p.GetClub() != null && p.GetClub() != myClub && !p.IsOnLoan() && !p.IsStarPlayer());
		Player affordable = Affordable(myClub).First();
		// Worth more than three times what the club has left to spend.
		Player tooDear = others.First(p => p.GetGenericPlayerValuation() > funds * 3);
		// Worth less than the funds, so the refusal is about interest, not money.
		Player uninterested = others.First(p => !p.IsPlayerAttractedToClub(myClub) && !p.CanPlayerBePersuadedToJoinClub(myClub) && p.GetGenericPlayerValuation() < funds);
		// A squad player with the Surplus or Reserves status is moved to another club below, so
		// that approaching him is approaching a former player.
		Player sold = myClub._squadController.GetPlayers().First(p => p._squadStatus == SquadStatus.Surplus || p._squadStatus == SquadStatus.Reserves);

		Assert.Equal(I2.Loc.ScriptLocalization.ClubDoesNotHaveFunds, Approach(tooDear));
		Assert.Equal(I2.Loc.ScriptLocalization.NoInterestInJoiningClubOfYourSize, Approach(uninterested));
		// Moves him to the pricey player's club, using his wage and valuation as the terms.
		tooDear.GetClub()._squadController.Hire(sold, sold.Wage, sold.GetGenericPlayerValuation());
		Assert.Equal(I2.Loc.ScriptLocalization.ThanksWontBeRejoiningClub, Approach(sold));
		// Recording four offers today is enough for the next approach to be refused for the day.
		for (int offers = 0; offers < 4; offers++)
		{
			TransferMarket.PlayerOrStaffOfferMade();
		}
		Assert.Equal(I2.Loc.ScriptLocalization.NoMoreOffersToday, Approach(affordable));
		Assert.False(TestGame.Panel<TransfersMakeOfferPopUp>().IsActive());

		// the next day the user may make offers again, until the club spends past its transfer budget
		TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));
		// On the new day the approach brings up no warning and opens the offer pop-up, which is
		// left with OnBack.
		Assert.Null(Approach(affordable));
		Assert.True(TestGame.Panel<TransfersMakeOfferPopUp>().IsActive());
		TestGame.Panel<TransfersMakeOfferPopUp>().OnBack();
		Engine.RunFrames(30);
		// Spending twice the remaining budget puts the club past it; CheckBudgets then has the
		// board block both offers and loans.
		myClub._financeController.PayTransferFee(null, funds * 2);
		myClub.CheckBudgets();
		Assert.Equal(I2.Loc.ScriptLocalization.BoardBlocksOffers, Approach(affordable));
		OpenCard(affordable).OnClickLoanPlayer();
		Engine.RunFrames(1);
		Assert.Equal(I2.Loc.ScriptLocalization.BoardBlocksOffers, Warning());
		Assert.False(TestGame.Panel<LoanAgreement_Popup>().IsActive());
	}

	[Fact]
	public void AnOfferGoesNoLowerThanAFifthOfTheValueAndTooLowAnOneEndsInAnUltimatumWhichTheUserMayRefuse()
	{
		Club myClub = StartCareer();
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate());
		// A target whose club has a commercial manager.
		Player target = Affordable(myClub).First(p => p.GetClub().GetStaffMember(StaffType.CommercialManager) != null);
		int value = TransfersMakeOfferPopUp.RoundTransferFee(target.GetGenericPlayerValuation());
		// The ultimatum asks a quarter more than the club's minimum: a minimum of 400,000 gives
		// 500,000, then rounded by RoundTransferFee.
		int ultimatum = TransfersMakeOfferPopUp.RoundTransferFee((int)(target.GetMinFeeThatTheClubWillAccept() * 1.25f));
		TransfersMakeOfferPopUp offer = TestGame.Panel<TransfersMakeOfferPopUp>();

		Assert.Null(Approach(target));
		// Fifty presses reach the floor: with a value of 1,000,000 the offer stops at a fifth,
		// 200,000, rounded to a significant figure and then by RoundTransferFee.
		for (int presses = 0; presses < 50; presses++)
		{
			offer.DecreaseOffer();
		}
		Assert.Equal(Utils.GetFormattedCurrency(TransfersMakeOfferPopUp.RoundTransferFee((int)Utils.RoundToSignificantFigure(value * 0.2f))), offer.offerText.text);
		offer.OnAccept();
		Engine.RunFrames(1);

		Assert.True(offer.IsActive());
		Assert.Equal(Utils.GetFormattedCurrency(ultimatum), offer.offerText.text);
		// The ultimatum can only be taken or left: the button reads Accept and the increase button
		// is hidden.
		Assert.Equal(I2.Loc.ScriptLocalization.Accept, offer.acceptBtnText.text);
		Assert.False(offer.increaseOfferBtn.activeSelf);
		offer.OnBack();
		Engine.RunFrames(30);

		Assert.False(offer.IsActive());
		Assert.False(TransferMarket.HasHadBidAccepted(target));
		// Once the ultimatum is refused, the club takes no more approaches for this player.
		Assert.Equal(I2.Loc.ScriptLocalization.NotAcceptingOffersForPlayerNow, Approach(target));
		Assert.False(offer.IsActive());
	}

	[Fact]
	public void AClubTakesNoMoreThanThreePlayersOnLoanNorOneAlreadyOnLoan()
	{
		Club myClub = StartCareer();
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate());
		List<Player> loanable = DataManager.Instance.Players.FindAll(p => p.GetClub() != null && p.GetClub() != myClub && !p.IsInjured() && p.IsPlayerLoanableByClub(myClub, true));
		LoanAgreement_Popup loan = TestGame.Panel<LoanAgreement_Popup>();

		// Requires at least four loanable players; the first three join the club.
		foreach (Player player in loanable.Take(3))
		{
			OpenCard(player).OnClickLoanPlayer();
			Engine.RunFrames(1);
			loan.OnAgreeClick();
			Engine.RunFrames(30);
			Assert.Same(myClub, player.GetClub());
		}
		// A fourth loan is refused with the three-player warning and the loan pop-up stays closed.
		OpenCard(loanable[3]).OnClickLoanPlayer();
		Engine.RunFrames(1);

		Assert.Equal(I2.Loc.ScriptLocalization.MaxThreeLoanPlayers, Warning());
		Assert.False(loan.IsActive());
		Assert.NotSame(myClub, loanable[3].GetClub());
		// A player already at the club on loan is refused as not being open to offers.
		OpenCard(loanable[0]).OnClickLoanPlayer();
		Engine.RunFrames(1);
		Assert.Equal(I2.Loc.ScriptLocalization.NotAcceptingOffersForPlayerNow, Warning());
		Assert.False(loan.IsActive());
	}

	[Fact]
	public void TheBoardStopsASaleThatWouldLeaveTheSquadShort()
	{
		Club myClub = StartCareer();
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate().AddDays(1));
		Mail offer = MailManager.GetMail(false).First(m => m._mailType == Mail.MailType.TransferOfferReceived1 && m._requiresAction == 0 && m._value2 >= m.GetPlayer().Wage);
		Player player = offer.GetPlayer();
		// the squad is down to 18 after the other sales
		foreach (Player other in myClub._squadController.GetPlayers().Where(p => p != player).Skip(17).ToList())
		{
			// Skip(17) keeps 17 of the other players, which with the player on offer makes 18:
			// with 25 in the squad, 7 are moved to the bidding club.
			offer.GetClub()._squadController.Hire(other, other.Wage, other.GetGenericPlayerValuation());
		}
		// Eighteen is the squad size at which the board blocks this sale.
		Assert.Equal(18, myClub._squadController.GetPlayerCount());

		ReadMail(offer).OnAccept();
		Engine.RunFrames(30);

		Assert.Same(myClub, player.GetClub());
		Assert.NotNull(MailFor(Mail.MailType.TransferBlocked, player));
		Assert.DoesNotContain(offer, MailManager.GetMail(false));
	}

	[Fact]
	public void AnOfferTurnedDownInTheWindowComesBackBetterTheNextDay()
	{
		Club myClub = StartCareer();
		TestGame.AdvanceTo(GameController.GetSummerTransferWindowStartDate().AddDays(1));
		// An unanswered offer of the first round with a _value3 above zero.
		Mail first = MailManager.GetMail(false).First(m => m._mailType == Mail.MailType.TransferOfferReceived1 && m._requiresAction == 0 && m._value3 > 0);
		Player player = first.GetPlayer();
		int firstFee = TransferMarket.GetTransferNegotiationPayement(first._mailType, first._value1, first._value3);

		// Declining the offer removes the mail, and no second offer comes on the same day.
		ReadMail(first).OnBack();
		Engine.RunFrames(30);
		Assert.DoesNotContain(first, MailManager.GetMail(false));
		Assert.Null(MailFor(Mail.MailType.TransferOfferReceived2, player));
		TestGame.AdvanceTo(DateManager.GetDate().AddDays(1));

		// A day later exactly one second-round offer comes from the same club, with a higher fee.
		Mail second = MailManager.GetMail(false).Single(m => m._mailType == Mail.MailType.TransferOfferReceived2 && m._playerID == player._pID && m._clubID == first._clubID);
		Assert.True(TransferMarket.GetTransferNegotiationPayement(second._mailType, second._value1, second._value3) > firstFee);
		Assert.Same(myClub, player.GetClub());
	}

	// The user sends the scout on a permanent search for players of the position
	static void SendScout(PlayingPosition position)
	{
		ScoutSearch_Panel search = TestGame.Panel<ScoutSearch_Panel>();
		search.BringIn();
		Engine.RunFrames(30);
		// As in the scout test, the dropdown's option index is taken to be the position's enum
		// value.
		Field<Dropdown>(search, "_posDD").value = (int)position;
		search.SearchClicked();
		Engine.RunFrames(30);
	}

	[Fact]
	public void TheScoutSearchesForAPositionOnceAndAsManyAtATimeAsHisRatingAllows()
	{
		StartCareer(LowerLeagueClub);
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		// The number of searches at once, which may be at most 3 here, since positions[slots]
		// needs an entry in the four-position array.
		int slots = TransferMarket.GetMaxScoutSearches();
		PlayingPosition[] positions = { PlayingPosition.GK, PlayingPosition.CB, PlayingPosition.FB, PlayingPosition.CM };

		SendScout(positions[0]);
		Assert.Equal(I2.Loc.ScriptLocalization.NormalSearch, ticker.button1Text.text);
		ticker.OnDecline();
		Engine.RunFrames(30);
		SendScout(positions[0]);
		// A second search for the same position is refused, and there is still only one search.
		Assert.Equal(I2.Loc.ScriptLocalization.AlreadySearchingForPlayersChangeCriteria, Warning());
		Assert.Equal(1, TransferMarket.GetActiveScoutSearchCount());
		// Fills the other slots, one position each.
		for (int i = 1; i < slots; i++)
		{
			SendScout(positions[i]);
			ticker.OnDecline();
			Engine.RunFrames(30);
		}

		// A search beyond the slots gets a ticker reading CancelSearch, and declining it leaves
		// the count at the slots and no search for that position.
		SendScout(positions[slots]);
		Assert.Equal(I2.Loc.ScriptLocalization.CancelSearch, ticker.button1Text.text);
		ticker.OnDecline();
		Engine.RunFrames(30);

		Assert.Equal(slots, TransferMarket.GetActiveScoutSearchCount());
		Assert.False(TransferMarket.DoesScoutSearchAlreadyExist(positions[slots]));
	}

	[Fact]
	public void AQuickSearchIsPaidInCoinsAndWithoutThemTheUserIsOfferedTheCoinPacks()
	{
		StartCareer(LowerLeagueClub);
		CSDUser user = DataManager.Instance.CurrentUser;
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		PurchaseCoinsPopUp coinPacks = PanelManager.Instance.GetPurchaseCoinsPanel();
		int price = StoreManager.GetBasePrice(StoreManager.PurchaseID.SpeedUpScout);
		// Spends the whole balance so that the quick search cannot be paid for.
		user.SpendCoins(user.GetCoinBalance());

		SendScout(PlayingPosition.CM);
		ticker.OnAccept(0);
		Engine.RunFrames(30);
		Assert.True(coinPacks.IsActive());
		// Without coins the coin packs open, and the CM search's duration reads 0.
		Assert.Equal(0, TransferMarket.s_scoutSearches[PlayingPosition.CM]._searchDuration);
		TestGame.ClosePopUps();

		// Adds exactly the price, so paying for the quick search leaves a balance of 0.
		user.AddCoins(price);
		SendScout(PlayingPosition.CB);
		ticker.OnAccept(0);
		Engine.RunFrames(30);
		Assert.False(coinPacks.IsActive());
		Assert.Equal(0, user.GetCoinBalance());
		// The paid search's duration is one less than the normal search duration.
		Assert.Equal(TransferMarket.GetSearchDuration() - 1, TransferMarket.s_scoutSearches[PlayingPosition.CB]._searchDuration);
	}
}
