/*
 * Drives the stadium screens of a new career, from the hub through the stadium's windows and the
 * upgrade pop-up and back. Every panel is looked up by its scene name and cast to the type the
 * test needs. Each test picks a club whose tiers, levels and funds fit its case, pays either from
 * the transfer budget or in coins, and then checks the construction job, the money, the mails and
 * the objects shown in the scene. The expedite test also goes back to the hub and lets days pass
 * until the work is done.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stadium jobs, from a new career's hub to the host's Stadium scene: its windows, the upgrade pop-ups, the
// building work over the days and back to the hub.
public class StadiumJobsTests : IDisposable
{
	readonly TestGame _game = new TestGame("StadiumJobsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	static T Panel<T>(string name) where T : BasePanel
	{
		// The cast throws if the panel found under that name is of another type.
		return (T)PanelManager.Instance.GetPanelByName(name);
	}

	// The user goes from the hub's home screen to the stadium
	static Stadium_Panel GoToStadium()
	{
		Panel<HomeScreen_Panel>("Home").GoToStadium();
		// Waits until TestGame.Showing reports the stadium panel in the Stadium scene, then
		// returns it.
		Assert.True(Engine.RunUntil(() => TestGame.Showing<Stadium_Panel>("Stadium", "Main"), TestGame.MaxFrames));
		return Panel<Stadium_Panel>("Stadium");
	}

	// Back to the hub, where the days go by
	static void BackToTheHub(Stadium_Panel stadium)
	{
		stadium.HomePressed();
		Assert.True(Engine.RunUntil(() => TestGame.Showing<HomeScreen_Panel>("Game Hub", "MainNav"), TestGame.MaxFrames));
	}

	static FacilitiesUpgradePopUp UpgradePopUp()
	{
		return Panel<FacilitiesUpgradePopUp>("Facilities Upgrade Pop Up");
	}

	[Fact]
	public void AStadiumPaidForInCoinsIsBuiltWithAYearsMoreOnTheContract()
	{
		// A tier below 5 leaves a higher rank to move to.
		Club club = TestGame.StartCareer(c => c.GetStadiumTier() < 5);
		CSDUser user = DataManager.Instance.CurrentUser;
		int tier = club.GetStadiumTier();
		int contract = user.contractExpiry;
		Stadium_Panel stadium = GoToStadium();

		// the seating window's button to develop the stadium
		StadiumUpgrade_Popup ranks = Panel<StadiumUpgrade_Popup>("Stadium Upgrade Pop Up");
		ranks.BringIn();
		// At the club's own rank, going back is blocked and upgrading is not offered.
		ranks.PrevRankPressed();
		Assert.False(ranks._prevRankBtn.interactable);
		Assert.False(ranks._upgradeBtn.interactable);
		ranks.NextRankPressed();
		Assert.True(ranks._upgradeBtn.interactable);
		int coins = StoreManager.GetBasePrice(StoreManager.PurchaseID.StadiumUpgrade);
		// The price is shown with digit grouping, such as 5,000 for 5000.
		Assert.Equal(coins.ToString("#,#"), ranks._price.text);
		ranks.PurchasePressed();
		Assert.True(UpgradePopUp().IsActive());
		// The user gets exactly the price, so the balance of 0 checked afterwards means the whole
		// amount was taken.
		user.AddCoins(coins, false);
		UpgradePopUp().CoinPurchasePressed();

		Assert.Equal(0, user.GetCoinBalance());
		ConstructionJob job = ConstructionController.GetActiveJobsForClub(club.ClubID).Single();
		Assert.Equal(ConstructionType.stadium, job._jobType);
		Assert.Equal(tier + 1, job._newLevel);
		// The coin route also adds one to the user's contract expiry.
		Assert.Equal(contract + 1, user.contractExpiry);
		Assert.True(MailManager.DoesMailExist(Mail.MailType.UpgradeStadiumConfirmed));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.StadiumUpgradeNewContract));
		Assert.Equal(job, stadium._activeStadiumJob);
	}

	[Fact]
	public void AnUpgradeCostingMoreThanTheFundsOrTheCoinsIsNotBuilt()
	{
		Club club = TestGame.StartCareer(c => c.GetStadiumTier() == 5);
		int funds = club._financeController.GetRemainingTransferBudget(true);
		Stadium_Panel stadium = GoToStadium();
		// The test relies on a tier-6 stadium costing more than the club's transfer budget.
		Assert.True(club.GetNewStadiumCost(6) > funds);

		stadium.OnUpgradeStadium(6);
		Assert.False(UpgradePopUp().upgradeButton.interactable);
		Assert.True(UpgradePopUp()._notEnoughFundsDisplay.activeSelf);
		// Pressing the disabled finance option anyway closes the pop-up without building anything.
		UpgradePopUp().FinancePurchasePress();
		Assert.False(UpgradePopUp().IsActive());

		stadium.OnUpgradeStadium(6);
		// The coin route, short of coins, opens the coin purchase panel instead.
		UpgradePopUp().CoinPurchasePressed();
		Assert.True(PanelManager.Instance.GetPurchaseCoinsPanel().IsActive());

		Assert.Empty(ConstructionController.GetActiveJobsForClub(club.ClubID));
		Assert.Equal(funds, club._financeController.GetRemainingTransferBudget(true));
	}

	// A club with room for more seats that it can pay for
	static bool CanAffordSeats(Club club)
	{
		// Tier below 4 keeps the next tier at 4 or lower, and its cost must fit in the transfer
		// budget.
		return club.GetSeatingTier() < 4 && club.GetSeatingUpgradeCost(club.GetSeatingTier() + 1) <= club._financeController.GetRemainingTransferBudget(true);
	}

	[Fact]
	public void MoreSeatsPaidFromTheFundsAreBuiltWhileTheGroundHoldsFewer()
	{
		Club club = TestGame.StartCareer(CanAffordSeats);
		int seating = club.GetSeatingTier();
		int capacity = club.GetCapacity(false);
		int funds = club._financeController.GetRemainingTransferBudget(true);
		Stadium_Panel stadium = GoToStadium();
		SeatingWindow seats = Panel<SeatingWindow>("Seating");
		Assert.True(seats.IsActive());

		seats.IncreasePressed();
		Assert.Equal(seating + 1, seats.GetPotentialTier());
		// The scene must show the model for the previewed seating tier, found by name.
		Assert.True(GameObject.Find("Seating " + (seating + 1)) != null);
		seats.UpgradePressed();
		Assert.True(UpgradePopUp().upgradeButton.interactable);
		UpgradePopUp().FinancePurchasePress();

		ConstructionJob job = stadium._activeSeatingJob;
		Assert.Equal(ConstructionType.seating, job._jobType);
		Assert.Equal(seating + 1, job._newLevel);
		Assert.Equal(funds - club.GetSeatingUpgradeCost(seating + 1), club._financeController.GetRemainingTransferBudget(true));
		// During the work the ground holds four fifths of its capacity, with integer division
		// first: 12003 gives 2400, then 9600.
		Assert.Equal(4 * (capacity / 5), club.GetCapacity(true));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.UpgradeSeatingConfirmed));
	}

	[Fact]
	public void SeatingGoesNoHigherThanTheFifthTierNorBelowTheGroundsOwn()
	{
		Club club = TestGame.StartCareer(c => c.GetSeatingTier() < 5);
		GoToStadium();
		SeatingWindow seats = Panel<SeatingWindow>("Seating");

		// Decreasing from the club's own tier leaves it unchanged.
		seats.DecreasePressed();
		Assert.Equal(club.GetSeatingTier(), seats.GetPotentialTier());
		// Six presses are more than the room below 5 from any starting tier, so the cap is
		// reached.
		for (int i = 0; i < 6; i++)
			seats.IncreasePressed();
		Assert.Equal(5, seats.GetPotentialTier());
		for (int i = 0; i < 6; i++)
			seats.DecreasePressed();
		Assert.Equal(club.GetSeatingTier(), seats.GetPotentialTier());
	}

	// A club whose fitness centre can be upgraded from its funds
	static bool CanAffordFitness(Club club)
	{
		// The fitness level must be below the stadium tier, and the upgrade cost must fit in the
		// budget.
		return club.FitnessLevel < club.GetStadiumTier() && club.GetFitnessUpgradeCost() <= club._financeController.GetRemainingTransferBudget(true);
	}

	[Fact]
	public void AFitnessCentreUpgradePaidFromTheFundsStartsItsBuildingWork()
	{
		Club club = TestGame.StartCareer(CanAffordFitness);
		int level = club.FitnessLevel;
		int funds = club._financeController.GetRemainingTransferBudget(true);
		Stadium_Panel stadium = GoToStadium();
		// Going back twice from the seating window lands on the fitness window.
		stadium.PreviousTarget();
		stadium.PreviousTarget();
		FitnessWindow fitness = Panel<FitnessWindow>("Fitness");
		Assert.True(fitness.IsActive());

		fitness.UpgradePressed();
		Assert.True(UpgradePopUp().upgradeButton.interactable);
		UpgradePopUp().FinancePurchasePress();

		ConstructionJob job = stadium._activeFitnessJob;
		Assert.Equal(level + 1, job._newLevel);
		Assert.Equal(ConstructionController.GetDefaultJobDuration(ConstructionType.fitness, level + 1, false), job._jobLength);
		Assert.Equal(funds - club.GetFitnessUpgradeCost(), club._financeController.GetRemainingTransferBudget(true));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.UpgradeFitnessConfirmed));
		// The season's upgrade flags are indexed by construction type.
		Assert.True(DataManager.Instance.CurrentUser.upgradesThisSeason[(int)ConstructionType.fitness]);
		// The construction object in the scene is named after the construction type's index plus
		// one.
		Assert.True(GameObject.Find("Construction " + ((int)ConstructionType.fitness + 1)) != null);
	}

	[Fact]
	public void ExpeditedWorkIsPaidPerDayLeftInCoinsAndFinishesInAThirdOfTheTime()
	{
		Club club = TestGame.StartCareer(CanAffordFitness);
		CSDUser user = DataManager.Instance.CurrentUser;
		int level = club.FitnessLevel;
		Stadium_Panel stadium = GoToStadium();
		stadium.OnUpgradeFitness();
		UpgradePopUp().FinancePurchasePress();
		ConstructionJob job = stadium._activeFitnessJob;

		stadium.OnExpediteFitness();
		// The price is the base expedite price times the days left, rounded by RoundToIncrement
		// with a step of 250.
		int coins = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.ConstructionExpedite) * job.GetRemainingJobDuration(), 250);
		Assert.Equal(coins.ToString("#,#"), UpgradePopUp().expediteCostText.text);
		// In the expedite pop-up this button pays in coins; being short opens the coin panel and
		// leaves the job unexpedited.
		UpgradePopUp().FinancePurchasePress();
		Assert.True(PanelManager.Instance.GetPurchaseCoinsPanel().IsActive());
		Assert.False(job._expedited);
		// The coin panel must be closed before the expedite can be tried again.
		TestGame.ClosePopUps();

		user.AddCoins(coins, false);
		stadium.OnExpediteFitness();
		UpgradePopUp().FinancePurchasePress();
		Assert.True(job._expedited);
		Assert.Equal(0, user.GetCoinBalance());

		BackToTheHub(stadium);
		// Adding 2 before dividing rounds up: a 10-day job finishes in 4 days, and a 9-day job in
		// 3.
		DateTime done = DateManager.GetDate().AddDays((job._jobLength + 2) / 3);
		// On the day before, the level must still be unchanged; on the day itself it rises and the
		// job is gone.
		TestGame.AdvanceTo(done.AddDays(-1));
		Assert.Equal(level, club.FitnessLevel);
		TestGame.AdvanceTo(done);
		Assert.Equal(level + 1, club.FitnessLevel);
		Assert.Empty(ConstructionController.GetActiveJobsForClub(club.ClubID));
		Assert.True(MailManager.DoesMailExist(Mail.MailType.UpgradeFitnessCompleted));
	}

	[Fact]
	public void TheStadiumsFacilitiesAreBrowsedAndTheNextRankPreviewed()
	{
		Club club = TestGame.StartCareer(c => c.GetStadiumTier() < 6 && c.FacilitiesLevel < c.GetStadiumTier());
		int tier = club.GetStadiumTier();
		Stadium_Panel stadium = GoToStadium();
		// Each stadium tier has its own scene object, named "Stadium " plus the tier.
		Assert.True(GameObject.Find("Stadium " + tier) != null);

		stadium.NextTarget();
		FacilitiesWindow facilities = Panel<FacilitiesWindow>("Facilities");
		Assert.True(facilities.IsActive());
		Assert.False(Panel<SeatingWindow>("Seating").IsActive());
		// The preview swaps the current tier's model for the next one, and pressing again swaps it
		// back.
		facilities.PreviewPressed();
		Assert.True(stadium.IsPreviewActive());
		Assert.True(GameObject.Find("Stadium " + (tier + 1)) != null);
		Assert.True(GameObject.Find("Stadium " + tier) == null);
		facilities.PreviewPressed();
		Assert.True(GameObject.Find("Stadium " + tier) != null);

		// Five more steps from the facilities window wrap round to the seating window.
		for (int i = 0; i < 5; i++)
			stadium.NextTarget();
		Assert.True(Panel<SeatingWindow>("Seating").IsActive());
		BackToTheHub(stadium);
	}
}
