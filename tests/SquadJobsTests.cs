using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The squad's jobs (jobs.md, E), run from a new career in the host's scenes through the panels the user presses
public class SquadJobsTests : IDisposable
{
	readonly TestGame _game = new TestGame("SquadJobsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	static CSDUser User
	{
		get { return DataManager.Instance.CurrentUser; }
	}

	// A full-screen panel of the hub
	static T Hub<T>() where T : BasePanel
	{
		return PanelManager.Instance.GetPanelGroup("MainNav").m_panels.OfType<T>().First();
	}

	// A pop-up of the scene
	static T Popup<T>() where T : BasePanel
	{
		return PanelManager.Instance.m_panelGroups.SelectMany(g => g.m_panels).OfType<T>().First();
	}

	// A widget a component keeps in a private field: its object is named after the field
	static T Field<T>(Component owner, string field) where T : Component
	{
		return owner.GetComponentsInChildren<T>(true).First(t => t.name == field && t.transform.parent == owner.transform);
	}

	static string TextOf(Component owner, string field)
	{
		return Field<Text>(owner, field).text;
	}

	// The user opens the squad from the home screen and presses the player's row
	static PlayerInfo_Panel OpenCard(Player player)
	{
		PanelManager.Instance.homeScreen.ShowSquadList();
		ScrollList rows = PanelManager.Instance.squadListPanel._scrollList;
		Enumerable.Range(0, rows.Count()).Select(i => rows.GetItem(i).GetComponent<PlayerStatsEntry>())
			.First(row => TextOf(row, "_playerName") == player.PlayerName).OnSelectPlayer();
		Engine.RunFrames(1);
		return Hub<PlayerInfo_Panel>();
	}

	// The warning the game shows next, once it is up
	static string Warning()
	{
		WarningsPopUp warning = Popup<WarningsPopUp>();
		Assert.True(Engine.RunUntil(() => warning.IsActive(), 60));
		return warning.bodyText.text;
	}

	[Fact]
	public void TheSquadListOpensTheCardOfThePlayerPressed()
	{
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().Last();

		PlayerInfo_Panel card = OpenCard(player);

		Assert.True(TestGame.Showing<PlayerInfo_Panel>("Game Hub", "MainNav"));
		Assert.Same(player, card._player);
		Assert.Equal(player.PlayerName, TextOf(card, "_name"));
		Assert.Equal(Utils.GetFormattedCurrency(player.Wage), TextOf(card, "_wage"));
	}

	[Fact]
	public void ThePlayersCardOffersTransferAndLoanOnlyInTheWindowAndNoLoanWhileInjured()
	{
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().First(p => !p.IsInjured() && !p.IsTransferLocked());
		Player injured = club._squadController.GetPlayers().First(p => p != player && !p.IsTransferLocked());
		injured.InjurePlayer(0);

		// a new career starts on 7 June, before the window
		PlayerInfo_Panel card = OpenCard(player);
		Assert.False(Field<Button>(card, "transferButton").interactable);
		Assert.False(Field<Button>(card, "loanButton").interactable);
		Assert.True(Field<Button>(card, "renewContractButton").interactable);

		DateManager.SetDate(new DateTime(2019, 7, 1));
		card = OpenCard(player);
		Assert.True(Field<Button>(card, "transferButton").interactable);
		Assert.True(Field<Button>(card, "loanButton").interactable);

		card = OpenCard(injured);
		Assert.True(Field<Button>(card, "transferButton").interactable);
		Assert.False(Field<Button>(card, "loanButton").interactable);
	}

	[Fact]
	public void TheManagersReportPutsHisBestElevenOnThePitchAndOpensTheCardOfOnePressed()
	{
		Club club = TestGame.StartCareer(c => true);
		ManagerAdvice_Panel report = Hub<ManagerAdvice_Panel>();

		report.BringIn();
		Engine.RunFrames(1);

		PlayerAdvice_Display[] pitch = report._pitchDisplay.GetComponentsInChildren<PlayerAdvice_Display>(true);
		// a position no one in the squad can play is left open, a hole to fill
		Player[] eleven = pitch.Select(d => d._player).Where(p => p != null).ToArray();
		Assert.Equal(11, pitch.Length);
		Assert.All(eleven, p => Assert.Contains(p, club._squadController.GetPlayers()));
		Assert.Equal(eleven.Length, eleven.Distinct().Count());
		Assert.NotEmpty(ManagerAdvice_Panel.GetManagersThoughts1());

		pitch.First(d => d._player != null).OnPressed();
		Assert.True(TestGame.Showing<PlayerInfo_Panel>("Game Hub", "MainNav"));
		Assert.Same(eleven[0], Hub<PlayerInfo_Panel>()._player);
	}

	[Fact]
	public void APlayerSignsTheNewContractOfferedFromHisCard()
	{
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().First(p => p.GetRemainingContractMonths() <= 18 && p.GetRemainingContractDays() >= p.GetDaysToContractDeadline()
			&& !p.GetWontRenewContract() && p.IsPlayerAttractedToNewContract());
		string contractEnd = player.ContractEnd;
		int wage = player.Wage;

		OpenCard(player).OnClickRenewContract();
		StaffRenewContractPopUp offer = Popup<StaffRenewContractPopUp>();
		Assert.True(offer.IsActive());
		// the agent has his say, then waits for the offer
		Engine.RunFrames(600);
		// a bigger signing-on fee, which leaves the wage bill within the board's budget
		for (int i = 0; i < 10; i++)
		{
			offer.IncreaseSigningFee();
		}
		offer.OnAccept();

		Assert.NotEqual(contractEnd, player.ContractEnd);
		Assert.Equal(wage, player.Wage);
		offer.OnAccept();
		Assert.True(TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"));
	}

	[Fact]
	public void ARenewalIsRefusedWithYearsLeftOnTheDealOrWhileTheClubIsOverBudget()
	{
		Club club = TestGame.StartCareer(c => true);
		Player settled = club._squadController.GetPlayers().First(p => p.GetRemainingContractMonths() > 18 && p.IsPlayerAttractedToNewContract() && !p.GetWontRenewContract());

		OpenCard(settled).OnClickRenewContract();
		Assert.Equal(I2.Loc.ScriptLocalization.ThanksForInterestFewYearsLeft, Warning());
		TestGame.ClosePopUps();

		User.DaysOverBudget = 1;
		OpenCard(settled).OnClickRenewContract();
		Assert.Equal(I2.Loc.ScriptLocalization.BoardBlocksOffers, Warning());
		Assert.False(Popup<StaffRenewContractPopUp>().IsActive());
	}

	[Fact]
	public void AReleasedPlayerLeavesWithHisSeveranceUnlessTheBoardNeedsHim()
	{
		Club club = TestGame.StartCareer(c => true);
		Player surplus = club._squadController.GetPlayers().First(p => p._squadStatus != SquadStatus.FirstString && !p.IsOnLoan() && p.Wage > 0);
		Player regular = club._squadController.GetPlayers().First(p => p._squadStatus == SquadStatus.FirstString);
		int severance = club._squadController.GetDefaultSeverence(surplus);
		int funds = club._financeController.GetRemainingTransferBudget(true);
		MailManager.HardReset();

		OpenCard(regular).OnClickTerminateContract();
		Popup<StaffTerminateContractPopUp>().OnAccept();
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TerminateContractBoardRefusal1, regular));
		Assert.Same(club, regular.GetClub());
		TestGame.ClosePopUps();

		OpenCard(surplus).OnClickTerminateContract();
		StaffTerminateContractPopUp release = Popup<StaffTerminateContractPopUp>();
		Assert.Equal(Utils.GetFormattedCurrency(severance), release.compensationText.text);
		release.OnAccept();

		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TerminateContractAgreed, surplus));
		Assert.Null(surplus.GetClub());
		Assert.DoesNotContain(surplus, club._squadController.GetPlayers());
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
		card.OnClickTransferListPlayer();
		Popup<TransferListPlayerPopUp>().OnConfirm();
		Assert.True(player.IsTransferListed());

		card.OnClickTransferListPlayer();

		Assert.False(player.IsTransferListed());
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TransferListRemoval, player));
		Assert.False(Popup<TransferListPlayerPopUp>().IsActive());
	}

	// The user presses Advance: the next day is played
	static void AdvanceADay()
	{
		GameController.Instance.Advance();
		Assert.True(Engine.RunUntil(() => !GameController.Instance.IsAdvancing(), 600));
	}

	[Fact]
	public void APlayerOfferedOutOnLoanJoinsTheClubWhoseCallIsAgreedAndIsRecalledFromHisCard()
	{
		Club club = TestGame.StartCareer(c => true);
		DateManager.SetDate(new DateTime(2019, 7, 1));
		// the clubs start their searches for players, the loan takers the board looks among, as the days go by
		AdvanceADay();
		TestGame.ClosePopUps();
		Player player = club._squadController.GetPlayers().First(p => p._squadStatus == SquadStatus.Surplus && !p.IsInjured());

		OpenCard(player).OnClickLoanOutPlayer();
		Assert.Equal(I2.Loc.ScriptLocalization.E_LoanAccepted, Warning());
		TestGame.ClosePopUps();
		AdvanceADay();
		Mail enquiry = MailManager.GetMail(true).First(m => m._mailType == Mail.MailType.LoanEnquiryPlayer && m.GetPlayer() == player);
		MailDisplay_Panel display = Hub<MailDisplay_Panel>();
		display.SetMail(enquiry);
		display.BringIn();
		display.OnAccept();
		PhoneCallPopUp call = Popup<PhoneCallPopUp>();
		Assert.True(Engine.RunUntil(() => call.IsActive(), 60));
		call.OnAnswer();
		call.OnAgree();

		Assert.True(player.IsOnLoan());
		Assert.Same(enquiry.GetClub(), player.GetClub());
		TestGame.ClosePopUps();

		// the board's mail says so, and opens his card
		display.SetMail(MailManager.GetMail(true).Single(m => m._mailType == Mail.MailType.LoanPlayerAgreed));
		display.BringIn();
		display.OnSelectPlayerCard();
		Assert.Same(player, Hub<PlayerInfo_Panel>()._player);
		Hub<PlayerInfo_Panel>().OnClickLoanOutPlayer();

		Assert.Equal(I2.Loc.ScriptLocalization.E_LoanRecalled, Warning());
		Assert.False(player.IsOnLoan());
		Assert.Same(club, player.GetClub());
	}
}
