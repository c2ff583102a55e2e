/*
 * Drives the staff screens of a running game through the calls their buttons make, then checks the
 * club's staff, mail and finances. Each fact starts a career at a Scottish first-tier club through
 * the local StartCareer, which also clears tickers, pop-ups and logged exceptions, so
 * AssertNothingThrown sees only what the fact's own steps raise. Helpers chain the usual paths:
 * OpenMyStaffCard feeds FireFromTheCard, Approach leads to OfferAContract, and Advance and
 * ReadUntil move the calendar and clear messages until a ticker carrying a given term appears.
 * Frames are run after presses so panels can react before being read.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The staff jobs, from a new career in the host's scenes, through the panels the player presses
public class StaffJobsTests : IDisposable
{
	readonly TestGame _game = new TestGame("StaffJobsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	// A new career at Scotland's first top-flight club (the first `which` picks), its welcome messages read: what the
	// tests see thrown is what the user's own steps throw
	static Club StartCareer(Func<Club, bool> which = null)
	{
		// The extra filter is optional; null accepts any Scottish first-tier club.
		Club club = TestGame.StartCareer(c => c.Country == Country.Scotland && c.GetTier(false) == 1 && (which == null || which(c)));
		TickerTapeList.ClearAllMessages();
		TestGame.ClosePopUps();
		// Cleared after setup so the setup's own exceptions don't fail the fact.
		Engine.Exceptions.Clear();
		return club;
	}

	static void AssertNothingThrown()
	{
		Assert.Empty(Engine.Exceptions);
	}

	// The warning the user is shown, which he then closes
	static string Warning()
	{
		// Unlike a waiting helper, this expects the warning to be up already, then dismisses it
		// and runs a frame so the next press finds it closed.
		WarningsPopUp warning = PanelManager.Instance.GetWarningPopUp();
		Assert.True(warning.IsActive());
		string text = warning.bodyText.text;
		warning.OnDismiss();
		Engine.RunFrames(1);
		return text;
	}

	// The user reads what comes up, turning each message down or closing it, until the ticker with the term shows
	static void ReadUntil(string term)
	{
		// Up to 20 rounds; each closes the active panel of the first popup group that has one,
		// declining it if it is the ticker, then waits 30 frames. The fact fails if the term never
		// shows.
		for (int i = 0; i < 20; i++)
		{
			TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
			if (ticker.IsActive() && TestGame.TickerText().Contains(term))
				return;
			// Groups whose id contains POPUP and have an active panel; First throws if none is
			// open.
			PanelGroup open = PanelManager.Instance.m_panelGroups.First(g => g.m_groupID.Contains("POPUP") && g.m_activePanelIndex >= 0);
			BasePanel panel = open.m_panels[open.m_activePanelIndex];
			if (panel == ticker)
				ticker.OnDecline();
			else
				panel.Dismiss();
			Engine.RunFrames(30);
		}
		Assert.Fail(term + " never came up");
	}

	// The user opens one of his staff's cards from the staff screen
	static StaffDataCard OpenMyStaffCard(StaffType role)
	{
		Staff_Panel staffScreen = TestGame.Panel<Staff_Panel>();
		staffScreen.BringIn();
		// A frame after each press so the screen and then the card fill in.
		Engine.RunFrames(1);
		staffScreen.OnClickStaffMember((int)role);
		Engine.RunFrames(1);
		StaffDataCard card = TestGame.Panel<MyStaffDataCard>().GetComponent<StaffDataCard>();
		Assert.True(TestGame.Panel<MyStaffDataCard>().IsActive());
		// The card shown must be for the role asked, not one left open.
		Assert.Equal(role, card.GetStaffType());
		return card;
	}

	// From the staff member's card, the user terminates his contract
	static StaffTerminateContractPopUp FireFromTheCard(StaffType role)
	{
		OpenMyStaffCard(role).OnClickTerminateContract();
		Engine.RunFrames(1);
		StaffTerminateContractPopUp terminate = TestGame.Panel<StaffTerminateContractPopUp>();
		Assert.True(terminate.IsActive());
		// Accepts the terms shown; the pop-up is returned so the caller can read what it showed.
		terminate.OnAccept();
		Engine.RunFrames(1);
		return terminate;
	}

	// From the staff market's card of a staff member, the user makes an approach
	static void Approach(Staff staff)
	{
		StaffSearchDataCard card = TestGame.Panel<StaffSearchDataCard>();
		// SetStaff before BringIn, so the card comes in on this staff member.
		card.SetStaff(staff);
		card.BringIn();
		Engine.RunFrames(1);
		card.OnMakeApproach();
		Engine.RunFrames(1);
	}

	// In the contract pop-up the user raises the wage offered until the agent agrees
	static void OfferAContract(Func<bool> agreed)
	{
		StaffRenewContractPopUp contract = TestGame.Panel<StaffRenewContractPopUp>();
		Assert.True(contract.IsActive());
		// the agent introduces himself first
		Engine.RunFrames(600);
		// Up to five rounds of raising the wage and accepting, stopping as soon as the caller's
		// condition holds; if it already holds, no offer is made here.
		for (int offers = 0; !agreed() && offers < 5; offers++)
		{
			contract.IncreaseWage();
			contract.OnAccept();
			Engine.RunFrames(1);
		}
	}

	// The user opens the newest mail of the type from the mail box
	static MailDisplay_Panel OpenMail(Mail.MailType type)
	{
		MailBox_Panel mailBox = TestGame.Panel<MailBox_Panel>();
		mailBox.BringIn();
		Engine.RunFrames(1);
		// The last matching entry; true includes inactive entries; Last throws if no mail of the
		// type is listed.
		mailBox._mailList.GetComponentsInChildren<EmailEntry>(true).Last(e => e.GetMail()._mailType == type).Pressed();
		Engine.RunFrames(1);
		MailDisplay_Panel mail = PanelManager.Instance.GetMailDisplayPanel();
		Assert.True(mail.IsActive());
		return mail;
	}

	// A bigger club offers for one of the user's staff, as the other clubs' searches do
	static Club ApproachFor(Staff staff, int wage)
	{
		// The club with the highest rating makes the offer, at the wage given and a fixed fee.
		Club bigClub = DataManager.Instance.Clubs.OrderByDescending(c => c.GetClubRating()).First();
		StaffTransferMarket.MakeOffer(staff, new StaffTransferOffer { _linkedRequestID = -1, _club = bigClub, _clubID = bigClub.ClubID, _wageAmount = wage, _feeAmount = 100000 });
		return bigClub;
	}

	// Having read his mail, the user presses advance on the home screen and the calendar moves on to the next thing
	// that needs him
	static void Advance()
	{
		TestGame.ClosePopUps();
		// Every mail's _requiresAction is set to -2 before advancing.
		MailManager.GetMail(false).ForEach(m => m._requiresAction = -2);
		PanelManager.Instance.GoToHomeScreenPanel();
		Engine.RunFrames(1);
		PanelManager.Instance.homeScreen.AdvancePressed();
		// Waits, up to TestGame.MaxFrames, for the calendar display to close.
		Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, TestGame.MaxFrames));
	}

	[Fact]
	public void TheStaffMarketListsTheCoachesInTheRatingBandBestFirstAndOpensTheOnePressed()
	{
		Club myClub = StartCareer();
		StaffTransferMarket_Panel market = TestGame.Panel<StaffTransferMarket_Panel>();
		market.BringIn();
		Engine.RunFrames(1);

		StaffTransferFilter_Panel filter = market.filterPanel;
		// Dropdowns are set by index, then the search is run again.
		TestGame.Field<Dropdown>(filter, "_staffPosition").value = 2;
		TestGame.Field<Dropdown>(filter, "_contractStatus").value = 1;
		TestGame.Field<Dropdown>(filter, "_staffRating").value = 3;
		TestGame.Field<Dropdown>(filter, "_interestedInClub").value = 1;
		filter.UpdateSearch_Pressed();
		Engine.RunFrames(1);

		StaffTransferMarket_ListItem[] rows = market._targetDisplayList.GetComponentsInChildren<StaffTransferMarket_ListItem>();
		// The expected coaches come straight from the data: at another club and rated 66 to 75
		// inclusive.
		Staff[] expected = DataManager.Instance.Staff.Where(s => s.Position == StaffType.Coach && s.GetClub() != null && s.GetClub() != myClub && s.Rating >= 66 && s.Rating <= 75).ToArray();
		Assert.NotEmpty(expected);
		Assert.Equal(expected.Length, rows.Length);
		// Ratings read back from the rows' text must run high to low and start at the best in the
		// expected set.
		int[] ratings = rows.Select(r => int.Parse(TestGame.Field<Text>(r, "_targetRating").text)).ToArray();
		Assert.Equal(ratings.OrderByDescending(r => r), ratings);
		Assert.Equal(expected.Max(s => s.Rating), ratings[0]);

		rows[0].Pressed();
		// 30 frames for the pressed row's card to come in.
		Engine.RunFrames(30);
		StaffSearchDataCard card = TestGame.Panel<StaffSearchDataCard>();
		Assert.True(card.IsActive());
		Assert.Equal(TestGame.Field<Text>(rows[0], "_targetName").text, TestGame.Field<Text>(card, "_nameText").text);
		AssertNothingThrown();
	}

	[Fact]
	public void ACoachAtAnotherClubIsHiredThroughTheApproachTheCompensationAndTheContract()
	{
		Club myClub = StartCareer();
		Staff oldCoach = myClub.GetStaffMember(StaffType.Coach);
		// The coach is fired first so the role is empty; with it filled the approach is refused,
		// as the next fact shows.
		myClub._staffController.Fire(oldCoach, true, false);
		Staff manager = myClub.GetStaffMember(StaffType.Manager);
		// A coach the manager accepts, rated within 10 of him either way, attracted to the club,
		// and with compensation under the transfer budget.
		Staff coach = DataManager.Instance.Staff.First(s => s.Position == StaffType.Coach && s.GetClub() != null && s.GetClub() != myClub && s.IsStaffMemberAtractedToClub(myClub)
			&& s.Rating + 10 >= manager.Rating && s.Rating <= manager.Rating + 10 && s.GetCompensationValue(myClub) < myClub._financeController.GetRemainingTransferBudget(true));
		Club oldClub = coach.GetClub();

		Approach(coach);
		StaffAgreeCompensationPopUp compensation = TestGame.Panel<StaffAgreeCompensationPopUp>();
		Assert.True(compensation.IsActive());
		compensation.OnAccept();
		Engine.RunFrames(1);
		// Agreeing the compensation records the accepted bid and mails it.
		Assert.True(StaffTransferMarket.HasHadBidAccepted(coach));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.StaffOfferAccepted));
		TestGame.ClosePopUps();
		// the fee agreed, the approach goes on to the contract
		Approach(coach);
		// Done once the coach belongs to the user's club.
		OfferAContract(() => coach.GetClub() == myClub);

		Assert.Same(myClub, coach.GetClub());
		Assert.Same(coach, myClub.GetStaffMember(StaffType.Coach));
		// He is no longer among his old club's staff.
		Assert.DoesNotContain(coach, oldClub._staffController.GetAllStaff());
		Assert.True(MailManager.DoesMailExist(Mail.MailType.StaffTransferComplete));
		// The accepted bid is cleared once the move completes.
		Assert.False(StaffTransferMarket.HasHadBidAccepted(coach));
		AssertNothingThrown();
	}

	[Fact]
	public void AnApproachIsRefusedWhileTheRoleIsFilledAndForOneTheManagerRatesFarBelowHim()
	{
		Club myClub = StartCareer();
		Staff manager = myClub.GetStaffMember(StaffType.Manager);
		Staff[] coaches = DataManager.Instance.Staff.Where(s => s.Position == StaffType.Coach && s.GetClub() != null && s.GetClub() != myClub).ToArray();

		// With the coach role still filled, even a coach rated within 10 of the manager is
		// refused.
		Approach(coaches.First(s => Math.Abs(s.Rating - manager.Rating) <= 10));
		Assert.Contains("NeedToFire", Warning());

		myClub._staffController.Fire(myClub.GetStaffMember(StaffType.Coach), true, false);
		// With the role empty, a coach more than 10 below the manager is refused by him.
		Approach(coaches.First(s => s.Rating + 10 < manager.Rating && s.Rating <= 75));
		Assert.Contains("ManagerNoHire", Warning());

		AssertNothingThrown();
	}

	[Fact]
	public void AnApplicantForTheVacancyIsPickedFromTheMailAndHired()
	{
		Club myClub = StartCareer();
		// another club lets go of a coach who would suit the user's club: a free agent
		Staff released = StaffTransferMarket.GetPotentialStaffForRole(myClub, StaffType.Coach, true, false, false).First(s => s.GetClub() != null && s.GetAge() < 65);
		// Freed from his club, so he is a free agent who can apply.
		released.GetClub()._staffController.Fire(released, true, false);

		// Firing opens the vacancy; one advance brings the applications.
		FireFromTheCard(StaffType.Coach);
		Advance();

		// the user opens the applications for the coach's job, as their row in the mail box does
		Mail applications = MailManager.GetMail(false).First(m => m._mailType == Mail.MailType.MultipleStaffJobApply && m.GetStaff().Position == StaffType.Coach);
		MailDisplay_Panel mailDisplay = PanelManager.Instance.GetMailDisplayPanel();
		mailDisplay.SetMail(applications);
		mailDisplay.BringIn();
		Engine.RunFrames(1);

		StaffTransferMarket_ListItem[] rows = mailDisplay._staffListEmail.GetComponentsInChildren<StaffTransferMarket_ListItem>();
		Assert.NotEmpty(rows);
		rows[0].Pressed();
		Engine.RunFrames(1);
		StaffSearchDataCard card = TestGame.Panel<StaffSearchDataCard>();
		Assert.True(card.IsActive());
		// The applicant is found by the card's name and the coach role; no club confirms a free
		// agent.
		Staff applicant = DataManager.Instance.Staff.First(s => s.Name == TestGame.Field<Text>(card, "_nameText").text && s.Position == StaffType.Coach);
		Assert.Null(applicant.GetClub());
		card.OnMakeApproach();
		Engine.RunFrames(1);
		OfferAContract(() => applicant.GetClub() == myClub);

		Assert.Same(applicant, myClub.GetStaffMember(StaffType.Coach));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.NewContractOfferConfirmed));
		// the applications are answered
		Assert.DoesNotContain(applications, MailManager.GetMail(false));
		AssertNothingThrown();
	}

	[Fact]
	public void TheCoachIsFiredFromHisCardWithHisSeveranceAndACaretakerTakesHisPlace()
	{
		Club myClub = StartCareer();
		Staff coach = myClub.GetStaffMember(StaffType.Coach);
		int severance = coach.GetDefaultSeverence();
		int funds = myClub._financeController.GetRemainingTransferBudget(true);

		StaffTerminateContractPopUp terminate = FireFromTheCard(StaffType.Coach);

		Assert.Equal(Utils.GetFormattedCurrency(severance), terminate.compensationText.text);
		// The raise button is hidden, so the severance is shown as fixed.
		Assert.False(terminate.increaseBtn.activeSelf);

		Assert.Null(coach.GetClub());
		// A StaffID of -1 is what the other filters here treat as not a hired staff member.
		Assert.Equal(-1, myClub.GetStaffMember(StaffType.Coach).StaffID);
		Assert.Equal(funds - severance, myClub._financeController.GetRemainingTransferBudget(true));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.TerminateContractAgreed));
		Assert.True(TestGame.Panel<NotificationPopUp>().IsActive());
		AssertNothingThrown();
	}

	[Fact]
	public void TheBoardRefusesToLetGoAStaffMemberRatedAboveTheManager()
	{
		// Only clubs where a staff member other than the manager is rated at least two above him.
		Club myClub = StartCareer(c => c._staffController.GetAllStaff().Any(s => s != null && s.StaffID != -1 && s.Position != StaffType.Manager && s.Rating >= c.GetStaffMember(StaffType.Manager).Rating + 2));
		Staff manager = myClub.GetStaffMember(StaffType.Manager);
		Staff valued = myClub._staffController.GetAllStaff().First(s => s != null && s.StaffID != -1 && s.Position != StaffType.Manager && s.Rating >= manager.Rating + 2);
		// The severance fits the budget, so money can't be what the board refuses on.
		Assert.True(valued.GetDefaultSeverence() <= myClub._financeController.GetRemainingTransferBudget(true));
		int funds = myClub._financeController.GetRemainingTransferBudget(true);

		FireFromTheCard(valued.Position);

		Assert.Same(valued, myClub.GetStaffMember(valued.Position));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.TerminateContractBoardRefusal1));
		Assert.False(MailManager.DoesMailExist(Mail.MailType.TerminateContractAgreed));
		// Funds are unchanged, since nothing was paid.
		Assert.Equal(funds, myClub._financeController.GetRemainingTransferBudget(true));
		AssertNothingThrown();
	}

	[Fact]
	public void AStaffMembersContractIsRenewedFromHisCard()
	{
		Club myClub = StartCareer();
		// 18 months or fewer left, not past the deadline, and attracted to a new deal.
		Staff staff = myClub._staffController.GetAllStaff().First(s => s != null && s.StaffID != -1 && s.GetRemainingContractMonths() <= 18
			&& s.GetRemainingContractDays() >= s.GetDaysToContractDeadline() && s.IsStaffMemberAtractedToNewContract());
		int expiry = staff.GetContractExpiryYear();

		OpenMyStaffCard(staff.Position).OnClickRenewContract();
		Engine.RunFrames(1);
		// Done once the expiry year moves past the old one.
		OfferAContract(() => staff.GetContractExpiryYear() > expiry);

		Assert.True(staff.GetContractExpiryYear() > expiry);
		Assert.True(MailManager.DoesMailExist(Mail.MailType.ContractRenewalAccepted));
		AssertNothingThrown();
	}

	[Fact]
	public void AContractIsNotRenewedWithMoreThanEighteenMonthsLeftNorForAnUnhappyStaffMember()
	{
		Club myClub = StartCareer();
		Staff[] staff = myClub._staffController.GetAllStaff().Where(s => s != null && s.StaffID != -1 && s.IsStaffMemberAtractedToNewContract() && s.GetRemainingContractDays() >= s.GetDaysToContractDeadline()).ToArray();
		// One staff member with over 18 months left and one within; First throws if either is
		// missing.
		Staff longContract = staff.First(s => s.GetRemainingContractMonths() > 18);
		Staff unhappy = staff.First(s => s.GetRemainingContractMonths() <= 18);
		// Morale cut to 10 so the second refuses on morale alone.
		unhappy.Morale = 10f;

		OpenMyStaffCard(longContract.Position).OnClickRenewContract();
		Engine.RunFrames(1);
		Assert.Contains("YearsLeft", Warning());
		OpenMyStaffCard(unhappy.Position).OnClickRenewContract();
		Engine.RunFrames(1);
		Assert.Contains("NotInterestedNewChallenge", Warning());

		// Neither refusal opens the contract pop-up.
		Assert.False(TestGame.Panel<StaffRenewContractPopUp>().IsActive());
		AssertNothingThrown();
	}

	[Fact]
	public void TheCoachIsSentOnACourseForCoinsAndWithoutThemTheCoinStoreOpens()
	{
		Club myClub = StartCareer();
		CSDUser user = DataManager.Instance.CurrentUser;
		// The balance is zeroed, so the first purchase falls to the coin store.
		user.SpendCoins(user.GetCoinBalance());
		Staff coach = myClub.GetStaffMember(StaffType.Coach);
		int price = StoreManager.GetStaffTrainingPrice(coach);
		float morale = coach.Morale;

		OpenMyStaffCard(StaffType.Coach).OnClickTraining();
		Engine.RunFrames(1);
		StaffTrainingPopUp training = TestGame.Panel<StaffTrainingPopUp>();
		Assert.True(training.IsActive());
		Assert.Equal(price.ToString(), training.cost.text);
		training.PurchasePressed();
		Engine.RunFrames(30);
		Assert.True(PanelManager.Instance.GetPurchaseCoinsPanel().IsActive());
		// No course starts while the coins are short.
		Assert.False(TickerTapeList.IsStaffTrainingInProgress(coach));
		TestGame.ClosePopUps();

		user.AddCoins(price, false);
		OpenMyStaffCard(StaffType.Coach).OnClickTraining();
		Engine.RunFrames(1);
		training.PurchasePressed();
		Engine.RunFrames(30);

		Assert.Equal(0, user.GetCoinBalance());
		// Morale up 25, capped at 100: 90 gives 100.
		Assert.Equal(Mathf.Min(100f, morale + 25f), coach.Morale);
		Assert.Contains("StaffTrainingConfirm", TestGame.TickerText());
		// the course ends in 60 days
		Assert.True(TickerTapeList.IsStaffTrainingInProgress(coach));
		AssertNothingThrown();
	}

	[Fact]
	public void TheUserLetsHisCoachGoToTheClubThatApproachedHim()
	{
		Club myClub = StartCareer();
		Staff coach = myClub.GetStaffMember(StaffType.Coach);
		// The bigger club offers double his wage.
		Club bigClub = ApproachFor(coach, coach.Wage * 2);

		// Accepting the approach lets him go at once.
		OpenMail(Mail.MailType.StaffApproachRequest).OnAccept();
		Engine.RunFrames(1);

		Assert.Same(bigClub, coach.GetClub());
		Assert.Same(coach, bigClub.GetStaffMember(StaffType.Coach));
		// His role is left with the id that marks it empty.
		Assert.Equal(-1, myClub.GetStaffMember(StaffType.Coach).StaffID);
		Assert.True(MailManager.DoesMailExist(Mail.MailType.StaffApproachSuccess));
		Assert.False(MailManager.DoesMailExist(Mail.MailType.StaffApproachRequest));
		AssertNothingThrown();
	}

	[Fact]
	public void ACoachKeptFromABiggerClubAsksForABetterDealWhichGivesHimTheWageAYearAndMorale()
	{
		Club myClub = StartCareer();
		Staff coach = myClub.GetStaffMember(StaffType.Coach);
		// content enough not to walk out, not so taken with the club as to turn a bigger one down
		coach.Morale = 40f;
		// The offer is doubled again, and the expiry year is read before any reply.
		ApproachFor(coach, coach.Wage * 2);
		int expiry = coach.GetContractExpiryYear();

		// OnBack leaves the club's request unanswered; the next advance brings the coach's own
		// request, also left, and the one after it his demand for a better deal.
		OpenMail(Mail.MailType.StaffApproachRequest).OnBack();
		Advance();
		OpenMail(Mail.MailType.StaffApproachStaffRequest).OnBack();
		Advance();
		Mail betterDeal = MailManager.GetMail(false).Single(m => m._mailType == Mail.MailType.StaffWantsBetterDeal);
		float morale = coach.Morale;
		OpenMail(Mail.MailType.StaffWantsBetterDeal).OnAccept();

		Assert.Same(myClub, coach.GetClub());
		// His wage becomes the mail's _value3, his contract gains a year and his morale 30.
		Assert.Equal(betterDeal._value3, coach.Wage);
		Assert.Equal(expiry + 1, coach.GetContractExpiryYear());
		Assert.Equal(morale + 30f, coach.Morale);
		AssertNothingThrown();
	}

	[Fact]
	public void TheManagerTurnedDownForABetterDealThanTheCoachHiredOnMoreThanHimCanStayOnUnhappy()
	{
		Club myClub = StartCareer();
		Staff manager = myClub.GetStaffMember(StaffType.Manager);
		myClub._staffController.Fire(myClub.GetStaffMember(StaffType.Coach), true, false);
		// The first free coach in the data; First throws if there is none.
		Staff coach = DataManager.Instance.Staff.First(s => s.Position == StaffType.Coach && s.GetClub() == null);

		// a coach taken on for more than the manager earns: the next day the manager asks for a better deal, turned down
		myClub._staffController.Hire(coach, manager.Wage + 1000, 0);
		Advance();
		ReadUntil("ManagerWantsImprovedDeal");
		float morale = manager.Morale;
		// a draw from the half in which he stays on rather than resigning
		UnityEngine.Random.InitState(2);
		// Declining is what applies the draw.
		PanelManager.Instance.GetTickerTapePopUp().OnDecline();
		Engine.RunFrames(1);

		Assert.Same(manager, myClub.GetStaffMember(StaffType.Manager));
		// Morale falls by 50 and stops at zero: 30 gives 0.
		Assert.Equal(Math.Max(0f, morale - 50f), manager.Morale);
		AssertNothingThrown();
	}

	[Fact]
	public void TheManagerAndTheCoachAreMadeToPlayTheUsersStyle()
	{
		Club myClub = StartCareer();
		CSDUser user = DataManager.Instance.CurrentUser;
		Staff manager = myClub.GetStaffMember(StaffType.Manager);
		Staff coach = myClub.GetStaffMember(StaffType.Coach);
		// Personality set to 1 on both before asking.
		manager.Personality = 1;
		coach.Personality = 1;
		// The user's style is moved off the manager's: 4 becomes 1 and 2 becomes 3, so for styles
		// 1 to 4 it always differs.
		user.PreferredPlaystyle = (sbyte)(manager.PreferredPlaystyle % 4 + 1);
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();

		OpenMyStaffCard(StaffType.Manager).OnMeetManager();
		Engine.RunFrames(1);
		Assert.Contains("TM_Intro", TestGame.TickerText());
		// Answer 1 to the intro leads to the playstyle question, and answer 0 there agrees.
		ticker.OnAccept(1);
		Engine.RunFrames(1);
		Assert.Contains("ManagerAdoptPlaystyle", TestGame.TickerText());
		ticker.OnAccept(0);
		Engine.RunFrames(1);
		Assert.Contains("ManagerAdoptPlaystyleYes", TestGame.TickerText());
		Assert.Equal(user.PreferredPlaystyle, manager.PreferredPlaystyle);
		TestGame.ClosePopUps();

		// The coach is asked through his own card.
		OpenMyStaffCard(StaffType.Coach).OnSetPlayingStyle();
		Engine.RunFrames(1);
		Assert.Contains("CoachAdoptPlaystyle", TestGame.TickerText());
		ticker.OnAccept(0);
		Engine.RunFrames(1);
		Assert.Contains("CoachAdoptPlaystyleYes", TestGame.TickerText());
		Assert.Equal(user.PreferredPlaystyle, coach.PreferredPlaystyle);
		AssertNothingThrown();
	}

	[Fact]
	public void AfterTheManagerIsFiredHisResigningAssistantIsOfferedTheJobAndTakesIt()
	{
		// Only clubs whose assistant is rated no more than 2 below the club's rating.
		Club myClub = StartCareer(c => c.GetStaffMember(StaffType.AssistantManager).Rating >= c.GetClubRating() - 2);
		Staff assistant = myClub.GetStaffMember(StaffType.AssistantManager);
		// unhappy enough to go with the manager
		assistant.Morale = 0f;
		// His wage is read before the promotion so the rise can be checked.
		int wage = assistant.Wage;
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();

		FireFromTheCard(StaffType.Manager);
		Advance();
		ReadUntil("AssistantResigns");
		// the manager's job, with an improved contract
		ticker.OnAccept(1);
		// Answer 0 then takes the offered job.
		Engine.RunFrames(1);
		Assert.Contains("AssistantManPromoteOfferYes", TestGame.TickerText());
		ticker.OnAccept(0);
		Engine.RunFrames(1);

		Assert.Same(assistant, myClub.GetStaffMember(StaffType.Manager));
		Assert.Equal(StaffType.Manager, assistant.Position);
		Assert.True(assistant.Wage > wage);
		// The flag stays false after the promotion.
		Assert.False(DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager);
		// The assistant's old role is left empty.
		Assert.Equal(-1, myClub.GetStaffMember(StaffType.AssistantManager).StaffID);
		AssertNothingThrown();
	}

	[Fact]
	public void TheStaffScreenShowsTheStaffsRatingAndWagesAndAVacantRoleOpensNoCard()
	{
		Club myClub = StartCareer();
		// The coach is fired so one role is vacant.
		myClub._staffController.Fire(myClub.GetStaffMember(StaffType.Coach), true, false);
		Staff_Panel staffScreen = TestGame.Panel<Staff_Panel>();

		staffScreen.BringIn();
		Engine.RunFrames(1);
		// The screen shows the club's staff rating and total wages as the data gives them.
		Assert.Equal(myClub.GetStaffRating().ToString(), staffScreen.staffRatingText.text);
		Assert.Equal(Utils.GetFormattedCurrency(myClub._staffController.GetTotalStaffWage()), staffScreen.totalStaffWages.text);
		staffScreen.OnClickStaffMember((int)StaffType.Coach);
		Engine.RunFrames(1);

		// Pressing the vacant slot opens no card, and the staff screen stays up.
		Assert.False(TestGame.Panel<MyStaffDataCard>().IsActive());
		Assert.True(staffScreen.IsActive());
		AssertNothingThrown();
	}
}
