/*
 * Manages a club's season-to-season and facility state, with much of it packed into a few fields.
 * Relegation moves Tier down, cuts fanbase and staff ratings, and resets expectations.
 * StadiumLevel (1 to 30) encodes both stadium tier and seating tier; the getters decode it, the
 * setters re-encode it and never lower it, and capacity, upgrade costs and rating strings all
 * derive from it. Expected-finish helpers map an expected rank to a band, using league team,
 * promotion and relegation counts. The U23 flow runs in order: CheckForU23Game picks an opponent
 * and stores its ID on the current user, then CheckForU23Result simulates that match and mails a
 * result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using I2.Loc;

public partial class Club
{
    /// <summary>
    /// Raises manager, assistant manager and coach ratings by 2 each, capped at 95, skipping any
    /// role that is unfilled; e.g. 94 becomes 95 and 95 stays 95.
    /// </summary>
    private void AdjustStaffRatingsAfterPromotion()
    {
        Staff mngr = GetStaffMember(StaffType.Manager);
        if (mngr != null)
        {
            // The addition is done in int before the cap, so the sbyte cast never sees a value
            // above 95.
            mngr.Rating = (sbyte)Mathf.Min(mngr.Rating + 2, 95);
        }

        Staff asstMngr = GetStaffMember(StaffType.AssistantManager);
        if (asstMngr != null)
        {
            asstMngr.Rating = (sbyte)Mathf.Min(asstMngr.Rating + 2, 95);
        }

        Staff coach = GetStaffMember(StaffType.Coach);
        if (coach != null)
        {
            coach.Rating = (sbyte)Mathf.Min(coach.Rating + 2, 95);
        }
    }

    /// <summary>
    /// Moves the club down one tier, or two when twoLeagueRelegation is set, then applies the
    /// money, fanbase, expectation and staff penalties for the new tier.
    /// </summary>
    public void Relegate(bool twoLeagueRelegation = false)
    {
        if (Country == Country.England)
        {
            UnityEngine.Debug.Log(ClubName + " relegated to tier " + (Tier + 1));
        }
        // From the bottom league the club drops out of the league structure: Tier becomes league
        // count + 1. The expected-finish and expected-rank methods treat any tier above the league
        // count as a special case.
        if (_currentLeague.IsBottomLeague())
        {
            Tier = (sbyte)(CompetitionManager.GetLeagueCountForCountry(Country) + 1);
        }
        else
        {
            if (twoLeagueRelegation)
            {
                Tier += 2;
            }
            else
            {
                Tier += 1;
            }
        }

        // A club arriving in tier 2 gets a supplementary payment of 60% of its TV money, rounded
        // by Utils; e.g. 10,000,000 TV money gives a rounded 6,000,000.
        if (Tier == 2)
        {
            int tvPayment = (int)Utils.RoundToSignificantFigure(_financeController._tvMoney * 0.6f);
            _financeController.SetSupplementaryPayment(tvPayment);
        }

        // Last season's rank is cleared to 0 here; later code can read that as "no rank recorded".
        _lastSeasonRank = 0;

        // Only the player's own club changes user state (relegation flag, counter, -2.5
        // reputation) and takes the tier-scaled fanbase loss. Other clubs lose a flat tenth.
        if (GameController.Instance.GetMyClub() == this)
        {
            DataManager.Instance.CurrentUser.RelegatedLastSeason = true;
            DataManager.Instance.CurrentUser._relegations++;
            DataManager.Instance.CurrentUser.AdjustReputation(-2.5f, true);

            // The switch uses the new tier. Fanbase / 10 is integer division done before scaling;
            // e.g. Fanbase 12,345 in tier 2 loses 1,234 * 4 = 4,936. Tiers outside 1 to 5 lose
            // nothing.
            switch (Tier)
            {
                case 1:
                    AdjustFanbase(-(Fanbase / 10) * 6);
                    break;

                case 2:
                    AdjustFanbase(-(Fanbase / 10) * 4);
                    break;

                case 3:
                    AdjustFanbase(-(Fanbase / 10) * 3);
                    break;

                case 4:
                    AdjustFanbase(-(Fanbase / 10) * 3);
                    break;

                case 5:
                    AdjustFanbase(-(Fanbase / 10) * 3);
                    break;

                default:
                    break;
            }
        }
        else
        {
            AdjustFanbase(-(Fanbase / 10));
        }
        // After relegation the club is expected to finish first in its new league.
        ExpectedRank = 1;

        AdjustStaffRatingsAfterRelegation();
    }

    /// <summary>
    /// Mirror of the promotion adjustment: manager, assistant manager and coach each lose 2 rating
    /// points, floored at 45, and unfilled roles are skipped.
    /// </summary>
    private void AdjustStaffRatingsAfterRelegation()
    {
        Staff mngr = GetStaffMember(StaffType.Manager);
        if (mngr != null)
        {
            mngr.Rating = (sbyte)Mathf.Max(mngr.Rating - 2, 45);
        }

        Staff asstMngr = GetStaffMember(StaffType.AssistantManager);
        if (asstMngr != null)
        {
            asstMngr.Rating = (sbyte)Mathf.Max(asstMngr.Rating - 2, 45);
        }

        Staff coach = GetStaffMember(StaffType.Coach);
        if (coach != null)
        {
            coach.Rating = (sbyte)Mathf.Max(coach.Rating - 2, 45);
        }
    }

    /// <summary>
    /// Prepares a club for a newly hired manager. If the club's current league exists, ExpectedRank
    /// is set to that league's promotion count; otherwise ExpectedRank keeps its old value. A
    /// billionaire investment is then always applied through the finance controller.
    /// </summary>
    public void SetUpNewJobWithFunding()
    {
        //set expected rank and funding
        League league = CompetitionManager.GetLeague(Country, Tier);
        if (league != null)
        {
            sbyte promotionRank = (sbyte)league.GetPromotionCount(true);
            ExpectedRank = promotionRank;
        }

        _financeController.ClubInvestment(FinanceController.InvestmentType.Billionaire);
    }

    /// <summary>
    /// Re-encodes StadiumLevel as (newTier - 1) * 5 + seatingLevel. Example: SetStadiumTier(4)
    /// gives 16, which is tier 4 seating 1, capped at 30. A level below the current one is ignored,
    /// so the stadium can only grow.
    /// </summary>
    public void SetStadiumTier(int newTier, int seatingLevel = 1)
    {
        //Update the fanbase
        AdjustFanbaseByPercentage((((float)(newTier - GetStadiumTier()) * 1.05f)));

        sbyte newStadiumLevel = (sbyte)(((newTier - 1) * 5) + seatingLevel);

        if (newStadiumLevel > 30)
        {
            newStadiumLevel = 30;
        }

        // This floor is what prevents downgrades; e.g. level 12 with SetStadiumTier(3, 1) computes
        // 11 and keeps 12.
        if (newStadiumLevel < StadiumLevel)
        {
            newStadiumLevel = StadiumLevel;
        }

        StadiumLevel = newStadiumLevel;
    }

    /// <summary>
    /// Decodes the stadium tier from StadiumLevel: level 12 gives (11 / 5) + 1 = 3. As a side
    /// effect, any stored level above 30 is clamped to 30.
    /// </summary>
    public int GetStadiumTier()
    {
        if (StadiumLevel > 30)
        {
            StadiumLevel = 30;
        }
        return ((StadiumLevel - 1) / 5) + 1;
    }

    /// <summary>
    /// Replaces the seating part of StadiumLevel while keeping the stadium tier: level 12 (seating
    /// 2) with seatingLevel 4 gives 12 - 2 + 4 = 14. With the default 0 the result falls below the
    /// current level, so the level stays unchanged. Values above 5 carry into the next stadium tier
    /// (12 - 2 + 6 = 16).
    /// </summary>
    public void SetSeatingTier(int seatingLevel = 0)
    {
        sbyte newSeatingLevel = (sbyte)(StadiumLevel - GetSeatingTier() + seatingLevel);

        if (newSeatingLevel > 30)
        {
            newSeatingLevel = 30;
        }

        if (newSeatingLevel < StadiumLevel)
        {
            newSeatingLevel = StadiumLevel;
        }

        StadiumLevel = newSeatingLevel;
    }

    /// <summary>
    /// Decodes the seating tier as ((StadiumLevel - 1) % 5) + 1; level 12 gives 2. It clamps levels
    /// above 30 the same way GetStadiumTier does.
    /// </summary>
    public int GetSeatingTier()
    {
        if (StadiumLevel > 30)
        {
            StadiumLevel = 30;
        }
        return ((StadiumLevel - 1) % 5) + 1;
    }

    /// <summary>
    /// The maximum seating tier of 5 matches the modulus used in the level encoding.
    /// </summary>
    public int GetMaxSeatingTier()
    {
        return 5;
    }

    /// <summary>
    /// Six stadium tiers of five seating tiers each give the 30 levels covered by the capacity
    /// table.
    /// </summary>
    public int GetMaxStadiumTier()
    {
        return 6;
    }

    /// <summary>
    /// Converts StadiumLevel to seats through the capacity table. The sbyte argument binds to the
    /// int overload, not this bool one. When the flag is true and a seating construction job
    /// exists, the result is four fifths of the table value, with the division done first: 15,500
    /// becomes 3,100 * 4 = 12,400.
    /// </summary>
    public int GetCapacity(bool excludeConstructionReductions = false)
    {
        if (excludeConstructionReductions)
        {
            if (ConstructionController.JobExists(ClubID, ConstructionType.seating))
            {
                return 4 * (GetCapacity(StadiumLevel) / 5);
            }
        }
        return GetCapacity(StadiumLevel);
    }

    /// <summary>
    /// Encodes stadium tier and seating tier into a level and looks up its capacity; e.g. (3, 2)
    /// gives level 12 and 15,500 seats.
    /// </summary>
    public static int GetCapacity(int stadiumTier, int seatingTier)
    {
        return GetCapacity((((stadiumTier - 1) * 5) + seatingTier));
    }

    /// <summary>
    /// Weighted facility score: (stadiumTier * 5 + facilities + youth * 2 + training * 3 + medical
    /// + fitness) / 5, plus Tier / 2.5. Example: levels 3, 3, 2, 3, 2, 2 give 35 / 5 = 7; in Tier 2
    /// the total is 7.8. A larger Tier number adds more.
    /// </summary>
    public float GetFacilitiesReputation()
    {
        float reputation = 0f;
        float stadiumRep = (((float)GetStadiumTier() * 5) + FacilitiesLevel + (YouthLevel * 2) + (TrainingLevel * 3) + MedicalLevel + FitnessLevel) / 5f;
        reputation = stadiumRep + ((float)Tier / 2.5f);
        return reputation;
    }
    
    /// <summary>
    /// Capacity table for levels 1 to 30. Each stadium tier spans five consecutive levels. Any
    /// other level logs an error and returns 0 seats.
    /// </summary>
    public static int GetCapacity(int level)
    {
        switch (level)
        {
            case 1:
                return 1000;

            case 2:
                return 2000;

            case 3:
                return 3000;

            case 4:
                return 4000;

            case 5:
                return 5000;

            case 6:
                return 6000;

            case 7:
                return 7500;

            case 8:
                return 9000;

            case 9:
                return 10500;

            case 10:
                return 12000;

            case 11:
                return 13000;

            case 12:
                return 15500;

            case 13:
                return 18000;

            case 14:
                return 20500;

            case 15:
                return 23000;

            case 16:
                return 24000;

            case 17:
                return 27500;

            case 18:
                return 31000;

            case 19:
                return 34500;

            case 20:
                return 38000;

            case 21:
                return 39000;

            case 22:
                return 43500;

            case 23:
                return 48000;

            case 24:
                return 52500;

            case 25:
                return 57000;

            case 26:
                return 58000;

            case 27:
                return 68000;

            case 28:
                return 78000;

            case 29:
                return 88000;

            case 30:
                return 98000;

            default:
                UnityEngine.Debug.LogError("Invalid stadium level");
                return 0;
        }
    }

    /// <summary>
    /// Reports the seats and cost for going up exactly one seating tier. When the seating tier is
    /// already at its maximum of 5, it returns false with both outputs at zero.
    /// </summary>
    public bool CanUpgradeSeating(out int extraSeats, out int cost)
    {
        int seatingTier = GetSeatingTier();
        if (seatingTier < GetMaxSeatingTier())
        {
            // Calculate how many new seats will be gained.
            int newCapacity = GetCapacity(GetStadiumTier(), seatingTier + 1);
            // The gain is measured against the capacity without the construction reduction; e.g.
            // level 12 to 13 gives 18,000 - 15,500 = 2,500 extra seats.
            extraSeats = newCapacity - GetCapacity(false);
            // Calculate what to upgrade costs.
            cost = Fanbase * GetStadiumTier();
            // The cost is Fanbase * stadium tier before rounding; e.g. Fanbase 12,000 in stadium
            // tier 3 gives 36,000, which Utils then rounds.
            cost = (int)Utils.RoundToSignificantFigure(cost);
            return true;
        }
        else
        {
            extraSeats = 0;
            cost = 0;
            return false;
        }
    }

    /// <summary>
    /// Generalises CanUpgradeSeating to any target seating tier. The cost scales with the absolute
    /// number of tiers moved, so a lower target also costs money and yields negative extraSeats.
    /// Example: seating 2 to 4 at level 12 gives 20,500 - 15,500 = 5,000 seats at Fanbase * tier *
    /// 2.
    /// </summary>
    public void GetSeatingUpgradeDetails(int upgradeToSeatingTier, out int extraSeats, out int cost)
    {
        int thisSeatingTier = GetSeatingTier();
        if (thisSeatingTier == upgradeToSeatingTier)
        {
            // Upgrading from the seating tier to itself?
            extraSeats = 0;
            cost = 0;
            return;
        }

        // Calculate how many new seats will be gained.
        int capacityDifference = GetCapacity(GetStadiumTier(), upgradeToSeatingTier);
        extraSeats = capacityDifference - GetCapacity(false);

        // Calculate what to upgrade costs.
        cost = Fanbase * GetStadiumTier() * Mathf.Abs(upgradeToSeatingTier - thisSeatingTier);
        cost = (int)Utils.RoundToSignificantFigure(cost);
    }

    /// <summary>
    /// Returns the same cost as GetSeatingUpgradeDetails without computing seats. The capacity
    /// value it reads does not affect the result.
    /// </summary>
    public int GetSeatingUpgradeCost(int upgradeToSeatingTier)
    {
        int thisSeatingTier = GetSeatingTier();
        if (thisSeatingTier == upgradeToSeatingTier)
        {
            // Upgrading from the seating tier to itself?
            return 0;
        }

        // Calculate how many new seats will be gained.
        int capacityDifference = GetCapacity(GetStadiumTier(), upgradeToSeatingTier);
        return (int)Utils.RoundToSignificantFigure(Fanbase * GetStadiumTier() * Mathf.Abs(upgradeToSeatingTier - thisSeatingTier));
    }

    /// <summary>
    /// True while the stadium tier is below 6. Seating can still be raised within tier 6.
    /// </summary>
    public bool CanUpgradeStadium()
    {
        if (GetStadiumTier() < GetMaxStadiumTier())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True as soon as any one upgrade is both allowed and strictly cheaper than the remaining
    /// transfer budget. The checks run in this order: training ground (capped by stadium tier),
    /// academy (capped by training level), stadium facilities (capped by stadium tier), then one
    /// seating step.
    /// </summary>
    public bool CanAffordUpgrade()
    {
        if (TrainingLevel < GetStadiumTier())
        {
            if (GetTrainingGroundUpgradeCost() < _financeController.GetRemainingTransferBudget(true))
            {
                return true;
            }
        }

        if (YouthLevel < TrainingLevel)
        {
            if (GetAcademyUpgradeCost() < _financeController.GetRemainingTransferBudget(true))
            {
                return true;
            }
        }

        if (FacilitiesLevel < GetStadiumTier())
        {
            if (GetFacilitiesUpgradeCost() < _financeController.GetRemainingTransferBudget(true))
            {
                return true;
            }
        }

        if (GetSeatingTier() < GetMaxSeatingTier())
        {
            if (GetSeatingUpgradeCost(GetSeatingTier() + 1) < _financeController.GetRemainingTransferBudget(true))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Expected crowd: Fanbase times FanDesire, truncated toward zero.
    /// </summary>
    public int GetTicketDemand()
    {
        return (int)(Fanbase * FanDesire);
    }

    /// <summary>
    /// Same as the parameterless version, but uses the fan desire the player's club would have at
    /// the given gate price.
    /// </summary>
    public int GetTicketDemand(CSDUser.GatePriceEnum withGatePrice)
    {
        return (int)(Fanbase * GetFanDesireForPlayerClub(withGatePrice));
    }

    /// <summary>
    /// Tries integer prices 80, 90, 100, 110 and 120 (step (120 - 80) / 4 = 10), each cast to
    /// GatePriceEnum, and keeps the one with the highest ticket demand. The strict comparison means
    /// ties go to the cheaper price, and VeryLow is returned if every demand is 0.
    /// </summary>
    public CSDUser.GatePriceEnum GetOptimalTicketPrice()
    {
        int cheapest = 80;
        int mostExpensive = 120;
        int interval = (mostExpensive - cheapest) / 4;

        int bestAverage = 0;
        CSDUser.GatePriceEnum bestPrice = CSDUser.GatePriceEnum.VeryLow;

        for (int price = cheapest; price <= mostExpensive; price += interval)
        {
            int fans = GetTicketDemand((CSDUser.GatePriceEnum)price);
            if (fans > bestAverage)
            {
                bestAverage = fans;
                bestPrice = (CSDUser.GatePriceEnum)price;
            }
        }

        return bestPrice;
    }

    public string GetStadiumRatingString(bool includePrefix = true)
    {
        string ratingString;
        // Compares demand with full capacity (no construction reduction). A ratio above 1 is
        // Inadequate, below 0.9 is Adequate, and 0.9 to 1 inclusive is Excellent; e.g. 14,000 /
        // 15,500 = 0.903 is Excellent.
        float stadiumUtilisationRatio = (float)GetTicketDemand() / (float)GetCapacity(false);
        if (stadiumUtilisationRatio > 1f)
        {
            ratingString = ScriptLocalization.Inadequate;
        }
        else if (stadiumUtilisationRatio < 0.9)
        {
            ratingString = ScriptLocalization.Adequate;
        }
        else
        {
            ratingString = ScriptLocalization.Excellent;
        }

        if (includePrefix)
        {
            return Utils.StringFormat(ScriptLocalization.ClubsStadiumRatedAs, ratingString);
        }
        else
        {
            return ratingString;
        }
    }

    /// <summary>
    /// Stadium facilities count as adequate once FacilitiesLevel reaches the stadium tier.
    /// </summary>
    public string GetStadiumFacilitiesRatingString(bool includePrefix = true)
    {
        string ratingString;
        if (FacilitiesLevel < GetStadiumTier())
        {
            ratingString = ScriptLocalization.Inadequate;
        }
        else
        {
            ratingString = ScriptLocalization.Adequate;
        }

        if (includePrefix)
        {
            return Utils.StringFormat(ScriptLocalization.FacilitiesAtStadiumRatedAs, ratingString);
        }
        else
        {
            return ratingString;
        }
    }

    /// <summary>
    /// The training ground is rated against the stadium tier, the same cap CanAffordUpgrade uses
    /// for training upgrades.
    /// </summary>
    public string GetTrainingGroundRatingString(bool includePrefix = true)
    {
        string ratingString;
        if (TrainingLevel < GetStadiumTier())
        {
            ratingString = ScriptLocalization.Inadequate;
        }
        else
        {
            ratingString = ScriptLocalization.Adequate;
        }

        if (includePrefix)
        {
            return Utils.StringFormat(ScriptLocalization.ClubsTrainingGroundRatedAs, ratingString);
        }
        else
        {
            return ratingString;
        }
    }

    /// <summary>
    /// The academy is rated against the stadium tier, whereas CanAffordUpgrade caps youth upgrades
    /// by the training level.
    /// </summary>
    public string GetAcademyRatingString(bool includePrefix = true)
    {
        string ratingString;
        if (YouthLevel < GetStadiumTier())
        {
            ratingString = ScriptLocalization.Inadequate;
        }
        else
        {
            ratingString = ScriptLocalization.Adequate;
        }

        if (includePrefix)
        {
            return Utils.StringFormat(ScriptLocalization.ClubsAcademyFacilitiesRatedAs, ratingString);
        }
        else
        {
            return ratingString;
        }
    }

    /// <summary>
    /// Always reports Adequate; no fitness level is checked.
    /// </summary>
    public string GetFitnessFacilitiesRatingString(bool includePrefix = true)
    {
        string ratingString = ScriptLocalization.Adequate;

        if (includePrefix)
        {
            return Utils.StringFormat(ScriptLocalization.ClubsAcademyFacilitiesRatedAs, ratingString);
        }
        else
        {
            return ratingString;
        }
    }

    /// <summary>
    /// Always reports Adequate; no medical level is checked.
    /// </summary>
    public string GetMedicalFacilitiesRatingString(bool includePrefix = true)
    {
        string ratingString = ScriptLocalization.Adequate;

        if (includePrefix)
        {
            return Utils.StringFormat(ScriptLocalization.ClubsAcademyFacilitiesRatedAs, ratingString);
        }
        else
        {
            return ratingString;
        }
    }

    /// <summary>
    /// Revenue per head is 2.5 * facilitiesLevel * (commercial manager rating / 100); e.g. level 4
    /// with rating 70 gives 7.0. The staff lookup is dereferenced directly, so a commercial manager
    /// must be in post.
    /// </summary>
    public float GetMatchdayRevenuePerHead(int facilitiesLevel)
    {
        float commericalRating = _staffController.GetStaffMember(StaffType.CommercialManager).Rating;
        commericalRating /= 100f;
        return ((float)(2.5f * facilitiesLevel) * commericalRating);
    }

    /// <summary>
    /// Uses the club's own FacilitiesLevel.
    /// </summary>
    public float GetMatchdayRevenuePerHead()
    {
        return GetMatchdayRevenuePerHead(FacilitiesLevel);
    }

    /// <summary>
    /// Cost is (newLevel * 2)^4 * 20,000, rounded to a multiple of 1,000,000. Example: newLevel 3
    /// gives 6^4 = 1,296, times 20,000 = 25,920,000 before rounding.
    /// </summary>
    public int GetNewStadiumCost(int newLevel)
    {
        return (int)Utils.RoundToIncrement(Mathf.Pow(newLevel * 2, 4) * 20000, 1000000);
    }

    /// <summary>
    /// Cost scales with both the current facilities level and the current capacity; e.g. level 3
    /// with 15,500 seats gives 3 * 60 * 15,500 = 2,790,000 before rounding.
    /// </summary>
    public int GetFacilitiesUpgradeCost()
    {
        return (int)Utils.RoundToSignificantFigure((FacilitiesLevel * 60) * GetCapacity(false));
    }

    /// <summary>
    /// Cost is 0.8 * TrainingLevel * Fanbase; e.g. level 3 with Fanbase 12,000 gives 28,800 before
    /// rounding. A level of 0 costs nothing.
    /// </summary>
    public int GetTrainingGroundUpgradeCost()
    {
        return (int)Utils.RoundToSignificantFigure(TrainingLevel * (0.8f) * Fanbase);
    }

    /// <summary>
    /// The academy, fitness and medical costs below use a 0.9 factor on their own level and
    /// Fanbase, so each costs more than the training ground at the same level.
    /// </summary>
    public int GetAcademyUpgradeCost()
    {
        return (int)Utils.RoundToSignificantFigure(YouthLevel * (0.9f) * Fanbase);
    }

    public int GetFitnessUpgradeCost()
    {
        return (int)Utils.RoundToSignificantFigure(FitnessLevel * (0.9f) * Fanbase);
    }

    public int GetMedicalUpgradeCost()
    {
        return (int)Utils.RoundToSignificantFigure(MedicalLevel * (0.9f) * Fanbase);
    }

    /// <summary>
    /// Delegates sponsor setup for a new manager to the finance controller.
    /// </summary>
    public void SetSponsorsForNewManager()
    {
        _financeController.SetSponsorsForNewManager();
    }

    /// <summary>
    /// Maps an expected rank to a finish band. It walks the bands from best to worst and takes the
    /// first whose lower bound is not below the rank. Example: a 20-team top league with 3
    /// relegated has bounds 1, 4, 6, 12, 16, so rank 9 is MidTable and rank 17 is AvoidRelegation.
    /// </summary>
    public static ExpectedFinish GetExpectedFinish(int expectedRank, int tier, Country country)
    {
		var leagueCount = CompetitionManager.GetLeagueCountForCountry(country);
		// Tiers beyond the country's leagues (for example, after relegation from the bottom
		// league) always count as UpperMid.
		if (tier > leagueCount)
		{
			return ExpectedFinish.UpperMid;
		}
		else if (tier == 1)
		{
			//top league	
			if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.Win, tier, country))
			{
				return ExpectedFinish.Win;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.TopFour, tier, country))
			{
				return ExpectedFinish.TopFour;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.QualifyEuropa, tier, country))
			{
				return ExpectedFinish.QualifyEuropa;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.MidTable, tier, country))
			{
				return ExpectedFinish.MidTable;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.LowerMid, tier, country))
			{
				return ExpectedFinish.LowerMid;
			}
			else
			{
				return ExpectedFinish.AvoidRelegation;
			}
		}
		else
		{
			//NOT top leageue
			if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.Promotion, tier, country))
			{
				return ExpectedFinish.Promotion;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.Playoffs, tier, country))
			{
				return ExpectedFinish.Playoffs;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.UpperMid, tier, country))
			{
				return ExpectedFinish.UpperMid;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.MidTable, tier, country))
			{
				return ExpectedFinish.MidTable;
			}
			else if (expectedRank <= GetExpectedFinishLowerBound(ExpectedFinish.LowerMid, tier, country))
			{
				return ExpectedFinish.LowerMid;
			}
			else
			{
				return ExpectedFinish.AvoidRelegation;
			}
		}
	}

    /// <summary>
    /// Returns the worst rank that still counts as the given finish band in this tier. A band that
    /// does not belong to the tier's switch falls to the default, which is teamCount -
    /// relegationCount.
    /// </summary>
    public static int GetExpectedFinishLowerBound(ExpectedFinish expectedFinish, int tier, Country country)
    {
		var leagueCount = CompetitionManager.GetLeagueCountForCountry(country);
		if (tier > leagueCount)
		{
			// Out-of-league tiers use a fixed bound of 9.
			return 9;
		}
		else if (tier == 1)
		{
			// This top-league branch uses the league without a null check, so it relies on a
			// tier-1 league existing for the country.
			League league = CompetitionManager.GetLeague(country, tier);
			int teamCount = league.GetTeamCount();
			int relegationCount = league.GetRelegationCount(true);

			switch (expectedFinish)
			{
				case ExpectedFinish.Win:
					return 1;

				case ExpectedFinish.TopFour:
					return 4;

				case ExpectedFinish.QualifyEuropa:
					return 6;

				case ExpectedFinish.MidTable:
					// MidTable spans to two places below halfway: 20 teams gives 12. LowerMid ends
					// one place above the relegation zone: 20 - 3 - 1 = 16.
					return (teamCount / 2) + 2;

				case ExpectedFinish.LowerMid:
					return teamCount - relegationCount - 1;

				case ExpectedFinish.AvoidRelegation:
				default:
					return teamCount - relegationCount;
			}
		}
		else
		{
            League league = CompetitionManager.GetLeague(country, tier);
            if (league != null)
            {
                int teamCount = league.GetTeamCount();
                int leaguePromotionCount = league.GetPromotionCount(true);
                int relegationCount = league.GetRelegationCount(true);

                switch (expectedFinish)
                {
                    case ExpectedFinish.Promotion:
                        return leaguePromotionCount;

                    case ExpectedFinish.Playoffs:
                        // Playoffs reach four places past the promotion places, and UpperMid ends
                        // two places above halfway; e.g. 24 teams gives 10.
                        return leaguePromotionCount + 4;

                    case ExpectedFinish.UpperMid:
                        return (teamCount / 2) - 2;

                    case ExpectedFinish.MidTable:
                        return (teamCount / 2) + 2;

                    case ExpectedFinish.LowerMid:
                        return teamCount - relegationCount - 1;

                    case ExpectedFinish.AvoidRelegation:
                    default:
                        return teamCount - relegationCount;
                }
            }
		}
		// Reached only when a lower-tier league cannot be found.
		return 1;
	}
    /// <summary>
    /// The worst rank that still keeps the club's current expected-finish band.
    /// </summary>
    public int GetExpectedFinishLowerBound()
    {
        return GetExpectedFinishLowerBound(GetExpectedFinish(ExpectedRank, Tier, Country), Tier, Country);
    }

    public ExpectedFinish GetExpectedFinish()
    {
        return GetExpectedFinish(ExpectedRank, Tier, Country);
    }

    /// <summary>
    /// Returns the lower bound of the band one step better than the club's current expected rank,
    /// so raising expectations moves one band at a time. Example: a 20-team top league with 3
    /// relegated maps rank 9 to 6 and rank 14 to 12. Ranks already in the best band return 1.
    /// </summary>
    public sbyte GetNextHighestExpectedRank()
    {
        League league = CompetitionManager.GetLeague(Country, Tier);
        var leagueCount = CompetitionManager.GetLeagueCountForCountry(Country);

        if (Tier > leagueCount)
        {
            return 1;
        }
        else if (Tier == 1)
        {
            //top league
            if (ExpectedRank == 1)
            {
                return 1;
            }
            else if (ExpectedRank <= 4)
            {
                return 1;
            }
            else if (ExpectedRank <= 6)
            {
                return 4;
            }
            else if (ExpectedRank <= (league.GetTeamCount() / 2) + 2)
            {
                return 6;
            }
            else if (ExpectedRank < league.GetTeamCount() - league.GetRelegationCount(false))
            {
                return (sbyte)((league.GetTeamCount() / 2) + 2);
            }
            else
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
        }
        else
        {
            //NOT top leageue
            if (ExpectedRank <= league.GetPromotionCount(true))
            {
                return 1;
            }
            else if (ExpectedRank <= league.GetPromotionCount(true) + 4)
            {
                return (sbyte)(league.GetPromotionCount(true));
            }
            else if (ExpectedRank <= (league.GetTeamCount() / 2) - 2)
            {
                return (sbyte)(league.GetPromotionCount(true) + 4);
            }
            else if (ExpectedRank <= (league.GetTeamCount() / 2) + 2)
            {
                return (sbyte)((league.GetTeamCount() / 2) - 2);
            }
            else if (ExpectedRank < league.GetTeamCount() - league.GetRelegationCount(false))
            {
                return (sbyte)((league.GetTeamCount() / 2) + 2);
            }
            else
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
        }
    }

    /// <summary>
    /// Counterpart of GetNextHighestExpectedRank: returns the worst rank of the next weaker band.
    /// Example: in a 20-team top league with 3 relegated, rank 1 goes to 4, rank 3 to 7 and rank 6
    /// to 12. Anything from 8 down returns 16, since there is no weaker target below LowerMid.
    /// </summary>
    public sbyte GetNextLowestExpectedRank()
    {
        League league = CompetitionManager.GetLeague(Country, Tier);

        var leagueCount = CompetitionManager.GetLeagueCountForCountry(Country);

        if (Tier > leagueCount)
        {
            return 1;
        }
        else if (Tier == 1)
        {
            //top league
            if (ExpectedRank == 1)
            {
                return 4;
            }
            else if (ExpectedRank <= 4)
            {
                return 7;
            }
            else if (ExpectedRank <= 7)
            {
                return (sbyte)((league.GetTeamCount() / 2) + 2);
            }
            else if (ExpectedRank <= (league.GetTeamCount() / 2) + 2)
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
            else if (ExpectedRank < league.GetTeamCount() - league.GetRelegationCount(false))
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
            else
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
        }
        else
        {
            //NOT top league
            if (ExpectedRank <= league.GetPromotionCount(true))
            {
                return (sbyte)(league.GetPromotionCount(true) + 4);
            }
            else if (ExpectedRank <= league.GetPromotionCount(true) + 4)
            {
                return (sbyte)((league.GetTeamCount() / 2) - 2);
            }
            else if (ExpectedRank <= (league.GetTeamCount() / 2) - 2)
            {
                return (sbyte)((league.GetTeamCount() / 2) + 2);
            }
            else if (ExpectedRank <= (league.GetTeamCount() / 2) + 2)
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
            else if (ExpectedRank < league.GetTeamCount() - league.GetRelegationCount(false))
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
            else
            {
                return (sbyte)(league.GetTeamCount() - league.GetRelegationCount(false) - 1);
            }
        }
    }

    /// <summary>
    /// The finish band for the rank GetNextHighestExpectedRank would set.
    /// </summary>
    public ExpectedFinish GetNextHighestExpectedFinish()
    {
        return GetExpectedFinish(GetNextHighestExpectedRank(), Tier, Country);
    }

    public string GetExpectedRankString()
    {
        return GetPositionString(ExpectedRank);
    }

    /// <summary>
    /// Appends the localised ordinal suffix. Numbers 10 to 19 always take the "th" suffix;
    /// otherwise the last digit decides, so 11 gives th, 21 gives st, 112 gives nd and 0 gives th.
    /// </summary>
    public static string GetPositionString(int pos)
    {
        //First deal with those pesky teens!
        if (pos > 9 && pos < 20) return pos.ToString() + I2.Loc.ScriptLocalization.OridnalIndicatorTh;

        switch (pos % 10)
        {
            case 1:
                return pos.ToString() + I2.Loc.ScriptLocalization.OridnalIndicatorSt;

            case 2:
                return pos.ToString() + I2.Loc.ScriptLocalization.OridnalIndicatorNd;

            case 3:
                return pos.ToString() + I2.Loc.ScriptLocalization.OridnalIndicatorRd;

            default:
                return pos.ToString() + I2.Loc.ScriptLocalization.OridnalIndicatorTh;
        }
    }

    /// <summary>
    /// Formats the club's current league rank as an ordinal.
    /// </summary>
    public string GetCurrentPositionString()
    {
        return GetPositionString(_leagueRank);
    }

    public string GetExpectedFinishAsString()
    {
        return Utils.GetExpectedFinishAsString(GetExpectedFinish(), GetCountry());
    }

    /// <summary>
    /// Board styles 1 to 5 map to localised labels; any other value returns null.
    /// </summary>
    public string GetBoardStyleString()
    {
        switch (BoardStyle)
        {
            case 1:
                return I2.Loc.ScriptLocalization.Loyal;

            case 2:
                return I2.Loc.ScriptLocalization.Supportive;

            case 3:
                return I2.Loc.ScriptLocalization.Expectant;

            case 4:
                return I2.Loc.ScriptLocalization.Impatient;

            case 5:
                return I2.Loc.ScriptLocalization.Erratic;
        }

        return null;
    }

    /// <summary>
    /// U23 games are off from May through July (months 5 to 7). Otherwise they need a U23 manager
    /// and a next fixture that does not fall on Tuesday, Wednesday or Thursday, so midweek rounds
    /// block them.
    /// </summary>
    public bool CanPlayU23GameThisWeek()
    {
        System.DateTime dateTime = DateManager.GetDate();

        if (dateTime.Month > 4 && dateTime.Month < 8)
        {
            return false;
        }

        Fixture fixture = FixtureManager.GetNextFixtureForClub(this);

        //Only have U23s if the club has a U23 manager, and there is a game this weekend.
        if (GetStaffMember(StaffType.U23Manager) != null)
        {
            if (fixture != null)
            {
                if (fixture._matchDate.DayOfWeek != System.DayOfWeek.Tuesday &&
                    fixture._matchDate.DayOfWeek != System.DayOfWeek.Wednesday &&
                    fixture._matchDate.DayOfWeek != System.DayOfWeek.Thursday)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// First step of the weekly U23 flow. It stores the chosen opponent's ID on the current user,
    /// or -1 when no game is played, and CheckForU23Result later reads that ID.
    /// </summary>
    public void CheckForU23Game()
    {
        if (CanPlayU23GameThisWeek())
        {
            Club opponent = SelectU23OpponentAndSendMail();

            if (opponent != null)
            {
                DataManager.Instance.CurrentUser.U23OpponentClubID = opponent.ClubID;
            }
            else
            {
                DataManager.Instance.CurrentUser.U23OpponentClubID = -1;
            }
        }
        else
        {
            DataManager.Instance.CurrentUser.U23OpponentClubID = -1;
        }
    }

    /// <summary>
    /// Picks reserves who need match sharpness (below 70) and are fit (above 90), youngest first,
    /// at most three. It returns null rather than an empty list when none qualify.
    /// </summary>
    public List<Player> GetFirstTeamPlayersInU23Match()
    {
        List<Player> list = _squadController.GetPlayers().FindAll(p => p._squadStatus == SquadStatus.Reserves && p.GetMatchSharpness() < 70 && p.Fitness > 90).OrderBy(p => p.GetAge()).ToList();

        List<Player> players = null;

        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                //Players to play in U23 game, youngest first, max 3 players
                if (i < 3)
                {
                    if (players == null)
                    {
                        players = new List<Player>();
                    }
                    players.Add(list[i]);
                }
            }
        }

        return players;
    }

    /// <summary>
    /// Joins the selected players' names with the localised newline. The result is null when no
    /// first-team player is involved.
    /// </summary>
    public string GetFirstTeamPlayersInU23MatchString()
    {
        string names = null;
        List<Player> players = GetFirstTeamPlayersInU23Match();

        if (players != null)
        {
            for (int i = 0; i < players.Count; i++)
            {
                if (i != 0)
                {
                    names = names + ScriptLocalization.NewLine;
                }

                names = names + players[i].PlayerName;
            }
        }

        return names;
    }

    /// <summary>
    /// Builds the U23 pool from prospects, the up-to-three first-team reserves and every non-null
    /// entry in YouthManager._youthPlayers. CheckForU23Result draws random scorers from this pool.
    /// </summary>
    public List<Player> GetAllPlayersInU23Match()
    {
        List<Player> squadProspects = _squadController.GetPlayers().FindAll(p => p._squadStatus == SquadStatus.Prospects);
        if (squadProspects == null || squadProspects.Count == 0)
        {
            squadProspects = new List<Player>();
        }

        List<Player> firstTeamPlayers = GetFirstTeamPlayersInU23Match();
        if (firstTeamPlayers != null && firstTeamPlayers.Count > 0)
        {
            //Add all the first team to the list
            for (int i = 0; i < firstTeamPlayers.Count; i++)
            {
                if (firstTeamPlayers[i] != null)
                {
                    squadProspects.Add(firstTeamPlayers[i]);
                }
            }
        }

        if (YouthManager._youthPlayers != null && YouthManager._youthPlayers.Length > 0)
        {
            for (int i = 0; i < YouthManager._youthPlayers.Length; i++)
            {
                if (YouthManager._youthPlayers[i] != null)
                {
                    squadProspects.Add(YouthManager._youthPlayers[i]);
                }
            }
        }

        return squadProspects;
    }

    /// <summary>
    /// Picks a uniformly random club from tiers 1 to 3 (or fewer if the country has fewer leagues)
    /// in the same country. Excluding the stored U23OpponentClubID, which still holds the previous
    /// opponent when CheckForU23Game calls this, stops the same opponent being picked twice in a
    /// row. It then mails the U23 manager about the game.
    /// </summary>
    public Club SelectU23OpponentAndSendMail()
    {
        Club opponent = null;

        Staff U23Manager = GetStaffMember(StaffType.U23Manager);
        if (U23Manager != null)
        {
            int tiersToPickFrom = Mathf.Min(CompetitionManager.GetLeagueCountForCountry(GetCountry()), 3);
            List<Club> opponents = DataManager.Instance.Clubs.FindAll(c => c.Tier >= 1 && c.Tier <= (tiersToPickFrom) && c.Country == GetCountry() && c.ClubID != ClubID && c.ClubID != DataManager.Instance.CurrentUser.U23OpponentClubID);

            if (opponents != null)
            {
                // Random.Range with ints excludes the upper bound, so every index from 0 to Count
                // - 1 can be drawn.
                opponent = opponents[UnityEngine.Random.Range(0, opponents.Count)];

                MailManager.AddMail(Mail.MailType.U23GameThisWeek, U23Manager.Name, 7, 0, -1, null, null, opponent, 0, GetFirstTeamPlayersInU23MatchString(), 0, 0, 0, 0);
            }
        }
        return opponent;
    }

    /// <summary>
    /// Plays the stored U23 fixture. The stored ID is left in place, and the next CheckForU23Game
    /// overwrites it.
    /// </summary>
    public void CheckForU23Result()
    {
        Staff U23Manager = GetStaffMember(StaffType.U23Manager);
        if (DataManager.Instance.CurrentUser.U23OpponentClubID != -1 && U23Manager != null)
        {
            // Range(0, 100) gives 0 to 99, and only 51 to 99 pass, so the club is at home 49% of
            // the time.
            bool homeGame = (UnityEngine.Random.Range(0, 100) > 50);
            Club opponent = DataManager.Instance.Clubs.Find(c => c.ClubID == DataManager.Instance.CurrentUser.U23OpponentClubID);

            // The match engine is a component, so it is attached to a temporary GameObject that is
            // destroyed right after the quick simulation.
            MatchEngine engine = new GameObject().AddComponent<MatchEngine>();
            Fixture U23Fixture = new Fixture();
            U23Fixture._compID = "U23";
            U23Fixture._fixtureType = FixtureType.Friendly;
            U23Fixture._replay = -1;
            U23Fixture._played = false;

            if (homeGame)
            {
                U23Fixture._homeTeamID = ClubID;
                U23Fixture._homeTeam = this;
                U23Fixture._awayTeamID = opponent.ClubID;
                U23Fixture._awayTeam = opponent;
            }
            else
            {
                U23Fixture._homeTeamID = opponent.ClubID;
                U23Fixture._homeTeam = opponent;
                U23Fixture._awayTeamID = ClubID;
                U23Fixture._awayTeam = this;
            }

            engine.QuickSimFixture(U23Fixture, false);
            UnityEngine.Object.Destroy(engine.gameObject);

            string scorelineString = Utils.StringFormat("{0} {1} - {2} {3}", U23Fixture._homeTeam.ClubName, U23Fixture._homeScore, U23Fixture._awayTeam.ClubName, U23Fixture._awayScore);
            List<Player> players = GetAllPlayersInU23Match();

            // Two distinct scorers are drawn at random from the pool, whatever the scoreline.
            // Removing the first before drawing again prevents a repeat. With fewer than two
            // players, no result mail is sent.
            if (players != null && players.Count >= 2)
            {
                Player scorer1 = players[UnityEngine.Random.Range(0, players.Count)];

                players.Remove(scorer1);

                Player scorer2 = players[UnityEngine.Random.Range(0, players.Count)];

                MailManager.AddMail(Mail.MailType.U23Game, U23Manager.Name, 7, 0, -1, null, null, opponent, scorer1._pID, scorelineString, scorer2._pID, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Runs only when the squad has more than 24 players. It walks surplus and reserve players in
    /// list order, skips transfer-locked and loaned players, and stops at the first player for whom
    /// FindImmediateBuyersForPlayer at the generic valuation returns true.
    /// </summary>
    private void ForceSellPlayer()
    {
        if (_squadController.GetPlayerCount() > 24)
        {
            List<Player> players = _squadController.GetSurplusAndReservePlayers();

            if (players != null && players.Count > 0)
            {
                for (int i = 0; i < players.Count; i++)
                {
                    if (!players[i].IsTransferLocked() && !players[i].IsOnLoan())
                    {
                        if (TransferMarket.FindImmediateBuyersForPlayer(players[i], players[i].GetGenericPlayerValuation(), true))
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

}
