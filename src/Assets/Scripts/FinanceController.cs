/*
 * Keeps one club's money: a balance, annual wage and transfer budgets, and income and cost figures
 * held at three levels. Event methods such as AddFixtureRevenue, PayTransferFee, SpendDevFunds and
 * ReceiveFunds add to the _tw fields. UpdateWeeklyFinances copies those into the _lw fields, adds
 * them to the _net running totals, clears the _tw fields and moves Balance by last week's net.
 * CalculateBudgets copies the _net totals into the _lastYears fields, clears every level and
 * rebuilds TV money, WageBudget and TransferBudget from fanbase, tier, financial health and
 * expected finish. Sponsorship and stadium advertising deals sit in fixed-size arrays that feed
 * weekly sponsorship income, and the state is saved both through Json.NET attributes and through
 * the Serialize/Deserialize byte layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MemberSerialization value 1 is Json.NET's OptIn mode, so only members marked JsonProperty are
/// written; _parentClub, the private sponsorship arrays, FinancesUpdated and _loanedOutWages are
/// left out of the JSON.
/// </summary>
[global::Newtonsoft.Json.JsonObjectAttribute((global::Newtonsoft.Json.MemberSerialization)(1))]
public class FinanceController
{
    /// <summary>
    /// The club whose fanbase, tiers, squad and staff drive nearly every figure here. It is set
    /// only by Initialise and is never saved, so Initialise must run after creating or loading the
    /// controller, before any method that reads the club.
    /// </summary>
    private Club _parentClub;
    /// <summary>
    /// Annual wage budget for the season; weekly figures divide it by 52. Changes during the season
    /// go into _netWageChanges, but GiveAllBudgetBoost, AcceptAllBudgetIncreaseRequest and
    /// AcceptAllBudgetDecreaseRequest overwrite it directly.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    private int WageBudget;
    /// <summary>
    /// Set by PayEndOfSeasonRewardBonus and cleared by the next UpdateWeeklyFinances, which adds
    /// one year's bonus to that week's wage cost when the user's bonus rate is not zero.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public bool _payHitSeasonTargetBonus;
    /// <summary>
    /// How many more regular advertising offer mails may still be generated; UseAdvertisingOffer
    /// lowers it by one and RecalculateRemainingAdvertisingOffers resets it.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int remainingStadiumAdvertisingOffers;
    /// <summary>
    /// Checked before a naming-rights offer mail is created and set to zero when the naming-rights
    /// deal expires; no method in this class raises it.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int remainingStadiumNamingRightsOffers;
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int remainingStadiumScoreboardPartnerOffers;
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int remainingStadiumDigitalPartnerOffers;
    /// <summary>
    /// One entry per SponsorshipType, indexed by its integer value; -1 means the slot has no
    /// sponsor. Index 5 is the slot that the naming-rights branches read.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int[] _sponsorshipIds = new int[6]
    {
        -1,
        -1,
        -1,
        -1,
        -1,
        -1
    };
    /// <summary>
    /// Expiry year per sponsorship slot; GetSponsorExpiry turns it into 30 June of that year.
    /// CheckSponsorshipRenewals skips slots whose year is negative, such as the initial -1.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int[] _sponsorshipExpiryYears = new int[6]
    {
        -1,
        -1,
        -1,
        -1,
        -1,
        -1
    };
    /// <summary>
    /// Weekly revenue per sponsorship slot. The naming-rights slot (index 5) is treated
    /// differently: GetSponsorshipRevenue adds a third of its value instead of multiplying it by
    /// 52.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int[] _sponsorshipRevenueWeekly = new int[6];
    /// <summary>
    /// Ten advertising slot ids, -1 when empty. Regular slots are the indices below
    /// GetNumStadiumAdvertisingSlots; premium slots live at index 8 plus the PremiumAdvertisingType
    /// value.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int[] _stadiumAdvertisingIds = new int[10]
    {
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1
    };
    /// <summary>
    /// Revenue per advertising slot, stored as the whole amount for the rest of the season (weekly
    /// rate times weeks left) and credited once as a sponsorship bonus when the slot is filled.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int[] _stadiumAdvertisingRevenue = new int[10];
    /// <summary>
    /// Private copies read by the sponsorship getters. They start as separate arrays; Initialise
    /// and UpdateSponsorship point them at the serialized arrays, after which both names share the
    /// same array objects.
    /// </summary>
    private int[] sponsorshipIds = new int[6]
    {
        -1,
        -1,
        -1,
        -1,
        -1,
        -1
    };
    private int[] sponsorshipExpiryYears = new int[6]
    {
        -1,
        -1,
        -1,
        -1,
        -1,
        -1
    };
    private int[] sponsorshipRevenueWeekly = new int[6];
    /// <summary>
    /// Invoked with no arguments at the end of every UpdateWeeklyFinances when something has
    /// subscribed.
    /// </summary>
    public System.Action FinancesUpdated;
    /// <summary>
    /// Runs from 1 (best) to 5 (worst) as set by GetCurrentFinancialHealth. A new instance holds 0
    /// until AdjustFinancialHealth or a load sets it, and the lookup tables fall to their default
    /// result for 0.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public sbyte FinancialHealth { get; private set; }

    /// <summary>
    /// Changed through UpdateBalance, which clamps to plus or minus 999,999,999, except in
    /// ClearBalance, which sets it to zero.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int Balance { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int DevBudget { get; private set; }

    /// <summary>
    /// Snapshot of TransferBudget taken at the end of CalculateBudgets; NewBoardInvestmentReduction
    /// halves this figure to size its cut.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int InitialTransferBudget { get; private set; }

    /// <summary>
    /// Spending is not subtracted here; GetRemainingTransferBudget subtracts the transfer, agent
    /// and development cost totals from it at read time.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int TransferBudget { get; private set; }

    /// <summary>
    /// Annual TV amount rebuilt by CalculateBudgets; each weekly update books a fifty-second of it
    /// as TV income.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public float _tvMoney { get; private set; }

    /// <summary>
    /// Annual amount set by SetSupplementaryPayment. A fifty-second of it joins other income each
    /// week, it enters the wage and transfer budget formulas together with TV money, and
    /// CalculateBudgets lowers it by 12,000,000 per season without going below zero.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public float _supplementaryMoney { get; private set; }

    /// <summary>
    /// Every _lw field is overwritten by each weekly update and holds that update's figure only;
    /// GetLastWeekIncome and GetLastWeekOutgoings sum them.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwCommercialIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwCompetitionIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwMerchIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwSponsorshipIncome { get; private set; }

    /// <summary>
    /// Collects both the regular weekly sponsorship sum and lump sums from RecieveSponshordhipBonus
    /// until the next weekly update copies and clears it.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twSponsorshipIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwTVIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwGateIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwTransferFeesIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwOtherIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twMerchIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twGateIncome { get; private set; }

    /// <summary>
    /// Fixture counts since the last weekly update, split by the revenue case AddFixtureRevenue
    /// chose. The weekly update adds them to the _net counters, which serve as divisors for the
    /// per-game averages.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _homeGateReceiptsCollected { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _awayGateReceiptsCollected { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _neutralGateReceiptsCollected { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netHomeGateReceiptsCollected { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netAwayGateReceiptsCollected { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netNeutralGateReceiptsCollected { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twTransferFeesIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twCompetitionIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twOtherIncome { get; private set; }

    /// <summary>
    /// Every _net field is a running total since the last CalculateBudgets, built by adding the _lw
    /// figure at each weekly update.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netCommercialIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netMerchIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netCompetitionIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netSponsorshipIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netTVIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netGateIncome { get; private set; }

    /// <summary>
    /// Sum of the per-fixture ticket prices recorded since the last weekly update;
    /// GetAverageTicketPrice divides the season total of it by the season's game count.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _seasonTotalTicketPrice { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netSeasonTotalTicketPrice { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netTransferFeesIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netOtherIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwDevCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwTransferCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwAgentCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwWageCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwWageFines { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwOtherWageCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwOperatingCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwStadCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwCommercialCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwTrainingCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lwAcademyCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twDevCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twTransferCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _twAgentCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netDevCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netTransferCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netAgentCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netWageCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netOtherWageCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netOperatingCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netStadCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netCommercialCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netTrainingCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netAcademyCosts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _witheldWages { get; private set; }

    /// <summary>
    /// Transfer money set aside but not yet spent. Only GetRemainingTransferBudget(true) subtracts
    /// it; paying a fee with withheld funds releases it, and CalculateBudgets clears it.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _witheldTransfer { get; private set; }

    /// <summary>
    /// In-season change to the wage budget: GetTotalWageBudget returns WageBudget plus this value.
    /// Transfers between budgets, board investment and AdjustWageBudget move it, and
    /// CalculateBudgets resets it to zero.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _netWageChanges { get; private set; }

    /// <summary>
    /// The _lastYears fields are filled by CalculateBudgets from the season totals just before
    /// those totals are cleared.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lastYearsTVRevenue { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lastYearsSponsorshipRevenue { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lastYearsGateReceipts { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lastYearsMerchandiseRevenue { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lastYearsCommercialSalesRevenue { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lastYearsCompetitionIncome { get; private set; }

    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int _lastYearsRevenue { get; private set; }

    /// <summary>
    /// Share of a large balance that CalculateBudgets adds on top of the formula transfer budget;
    /// it is zero unless Balance exceeded two and a half thresholds at the last rebuild.
    /// </summary>
    [global::Newtonsoft.Json.JsonPropertyAttribute]
    public int additionalBudgetFromFunds { get; private set; }

    /// <summary>
    /// Weekly wages of players out on loan that the club still pays. It is neither serialized nor
    /// in the JSON, so it starts at zero on a new instance and grows only through AddLoaneeWage.
    /// </summary>
    public int _loanedOutWages { get; private set; }

    /// <summary>
    /// Writes the fields in a fixed order with no tags or length prefixes: one byte of health, 70
    /// four-byte values, one byte for the bonus flag, 38 array ints and six trailing ints, 458
    /// bytes in all. BitConverter uses the machine's byte order. Any change here must be mirrored
    /// in Deserialize.
    /// </summary>
    public byte[] Serialize()
    {
        System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
        // The sbyte is written as its raw byte, so a value of -1 would appear as 255 and read back
        // as -1 after the cast in Deserialize.
        list.Add((byte)FinancialHealth);
        byte[] bytes = System.BitConverter.GetBytes(Balance);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(WageBudget);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(DevBudget);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(InitialTransferBudget);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(TransferBudget);
        list.AddRange(bytes);
        // Floats also take four bytes, so the reader can step by 4 for every value after the first
        // byte.
        bytes = System.BitConverter.GetBytes(_tvMoney);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_supplementaryMoney);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwCommercialIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwCompetitionIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwMerchIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwSponsorshipIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twSponsorshipIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwTVIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwGateIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwTransferFeesIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwOtherIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twMerchIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twGateIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_homeGateReceiptsCollected);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_awayGateReceiptsCollected);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_neutralGateReceiptsCollected);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netHomeGateReceiptsCollected);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netAwayGateReceiptsCollected);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netNeutralGateReceiptsCollected);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twTransferFeesIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twCompetitionIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twOtherIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netCommercialIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netMerchIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netCompetitionIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netSponsorshipIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netTVIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netGateIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_seasonTotalTicketPrice);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netSeasonTotalTicketPrice);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netTransferFeesIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netOtherIncome);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwDevCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwTransferCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwAgentCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwWageCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwWageFines);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwOtherWageCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwOperatingCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwStadCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwCommercialCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwTrainingCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lwAcademyCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twDevCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twTransferCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_twAgentCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netDevCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netTransferCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netAgentCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netWageCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netOtherWageCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netOperatingCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netStadCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netCommercialCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netTrainingCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netAcademyCosts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_witheldWages);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_witheldTransfer);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_netWageChanges);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lastYearsTVRevenue);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lastYearsSponsorshipRevenue);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lastYearsGateReceipts);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lastYearsMerchandiseRevenue);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lastYearsCommercialSalesRevenue);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lastYearsCompetitionIncome);
        list.AddRange(bytes);
        // BitConverter writes a bool as a single byte, which is why the reader advances by one
        // here instead of four.
        bytes = System.BitConverter.GetBytes(_payHitSeasonTargetBonus);
        list.AddRange(bytes);
        // Arrays go out with no length; the reader uses the lengths of its own arrays, so the six,
        // six, six, ten and ten sizes must stay the same on both sides.
        for (int i = 0; i < _sponsorshipIds.Length; i++)
        {
            bytes = System.BitConverter.GetBytes(_sponsorshipIds[i]);
            list.AddRange(bytes);
        }
        for (int j = 0; j < _sponsorshipExpiryYears.Length; j++)
        {
            bytes = System.BitConverter.GetBytes(_sponsorshipExpiryYears[j]);
            list.AddRange(bytes);
        }
        for (int k = 0; k < _sponsorshipRevenueWeekly.Length; k++)
        {
            bytes = System.BitConverter.GetBytes(_sponsorshipRevenueWeekly[k]);
            list.AddRange(bytes);
        }
        for (int l = 0; l < _stadiumAdvertisingIds.Length; l++)
        {
            bytes = System.BitConverter.GetBytes(_stadiumAdvertisingIds[l]);
            list.AddRange(bytes);
        }
        for (int m = 0; m < _stadiumAdvertisingRevenue.Length; m++)
        {
            bytes = System.BitConverter.GetBytes(_stadiumAdvertisingRevenue[m]);
            list.AddRange(bytes);
        }
        bytes = System.BitConverter.GetBytes(remainingStadiumAdvertisingOffers);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(remainingStadiumNamingRightsOffers);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(remainingStadiumScoreboardPartnerOffers);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(remainingStadiumDigitalPartnerOffers);
        list.AddRange(bytes);
        bytes = System.BitConverter.GetBytes(_lastYearsRevenue);
        list.AddRange(bytes);
        // Kept as the final value so that saves older than version 3, which lack it, can stop
        // reading just before it.
        bytes = System.BitConverter.GetBytes(additionalBudgetFromFunds);
        list.AddRange(bytes);

        return list.ToArray();
    }

    /// <summary>
    /// Reads the Serialize layout starting at index and returns the position just past the last
    /// value read, so the caller can carry on with the next block. Starting at 0, a version 3 or
    /// later save returns 458 and an older one returns 454. There are no length checks, so a short
    /// buffer makes BitConverter throw partway through, leaving the fields read so far already
    /// changed.
    /// </summary>
    public int Deserialize(byte[] data, int index, int saveVersion)
    {
        FinancialHealth = (sbyte)data[index];
        index++;
        Balance = System.BitConverter.ToInt32(data, index);
        index += 4;
        WageBudget = System.BitConverter.ToInt32(data, index);
        index += 4;
        DevBudget = System.BitConverter.ToInt32(data, index);
        index += 4;
        InitialTransferBudget = System.BitConverter.ToInt32(data, index);
        index += 4;
        TransferBudget = System.BitConverter.ToInt32(data, index);
        index += 4;
        // The two money floats come back with ToSingle to match how they were written.
        _tvMoney = System.BitConverter.ToSingle(data, index);
        index += 4;
        _supplementaryMoney = System.BitConverter.ToSingle(data, index);
        index += 4;
        _lwCommercialIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwCompetitionIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwMerchIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwSponsorshipIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twSponsorshipIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwTVIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwGateIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwTransferFeesIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwOtherIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twMerchIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twGateIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _homeGateReceiptsCollected = System.BitConverter.ToInt32(data, index);
        index += 4;
        _awayGateReceiptsCollected = System.BitConverter.ToInt32(data, index);
        index += 4;
        _neutralGateReceiptsCollected = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netHomeGateReceiptsCollected = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netAwayGateReceiptsCollected = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netNeutralGateReceiptsCollected = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twTransferFeesIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twCompetitionIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twOtherIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netCommercialIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netMerchIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netCompetitionIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netSponsorshipIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netTVIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netGateIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _seasonTotalTicketPrice = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netSeasonTotalTicketPrice = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netTransferFeesIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netOtherIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwDevCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwTransferCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwAgentCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwWageCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwWageFines = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwOtherWageCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwOperatingCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwStadCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwCommercialCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwTrainingCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lwAcademyCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twDevCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twTransferCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _twAgentCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netDevCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netTransferCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netAgentCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netWageCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netOtherWageCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netOperatingCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netStadCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netCommercialCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netTrainingCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netAcademyCosts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _witheldWages = System.BitConverter.ToInt32(data, index);
        index += 4;
        _witheldTransfer = System.BitConverter.ToInt32(data, index);
        index += 4;
        _netWageChanges = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lastYearsTVRevenue = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lastYearsSponsorshipRevenue = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lastYearsGateReceipts = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lastYearsMerchandiseRevenue = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lastYearsCommercialSalesRevenue = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lastYearsCompetitionIncome = System.BitConverter.ToInt32(data, index);
        index += 4;
        // BitConverter reads any nonzero byte as true.
        _payHitSeasonTargetBonus = System.BitConverter.ToBoolean(data, index);
        index++;
        // Values are written into the existing arrays in place, so private copies that Initialise
        // already pointed at these arrays see the loaded data.
        for (int i = 0; i < _sponsorshipIds.Length; i++)
        {
            _sponsorshipIds[i] = System.BitConverter.ToInt32(data, index);
            index += 4;
        }
        for (int j = 0; j < _sponsorshipExpiryYears.Length; j++)
        {
            _sponsorshipExpiryYears[j] = System.BitConverter.ToInt32(data, index);
            index += 4;
        }
        for (int k = 0; k < _sponsorshipRevenueWeekly.Length; k++)
        {
            _sponsorshipRevenueWeekly[k] = System.BitConverter.ToInt32(data, index);
            index += 4;
        }
        for (int l = 0; l < _stadiumAdvertisingIds.Length; l++)
        {
            _stadiumAdvertisingIds[l] = System.BitConverter.ToInt32(data, index);
            index += 4;
        }
        for (int m = 0; m < _stadiumAdvertisingRevenue.Length; m++)
        {
            _stadiumAdvertisingRevenue[m] = System.BitConverter.ToInt32(data, index);
            index += 4;
        }
        remainingStadiumAdvertisingOffers = System.BitConverter.ToInt32(data, index);
        index += 4;
        remainingStadiumNamingRightsOffers = System.BitConverter.ToInt32(data, index);
        index += 4;
        remainingStadiumScoreboardPartnerOffers = System.BitConverter.ToInt32(data, index);
        index += 4;
        remainingStadiumDigitalPartnerOffers = System.BitConverter.ToInt32(data, index);
        index += 4;
        _lastYearsRevenue = System.BitConverter.ToInt32(data, index);
        index += 4;
        // Older saves end here, and additionalBudgetFromFunds keeps whatever value it already had,
        // zero on a new instance.
        if (saveVersion < 3)
        {
            return index;
        }
        additionalBudgetFromFunds = System.BitConverter.ToInt32(data, index);
        index += 4;

        return index;
    }

    /// <summary>
    /// Links the controller to its club and points the private sponsorship arrays at whatever
    /// arrays the serialized fields hold at that moment, for example ones a JSON load put there. A
    /// serialized field that is null leaves the matching private array as it was.
    /// </summary>
    public void Initialise(Club parentClub)
    {
        _parentClub = parentClub;
        if (_sponsorshipIds != null)
        {
            sponsorshipIds = _sponsorshipIds;
        }
        if (_sponsorshipExpiryYears != null)
        {
            sponsorshipExpiryYears = _sponsorshipExpiryYears;
        }
        if (_sponsorshipRevenueWeekly != null)
        {
            sponsorshipRevenueWeekly = _sponsorshipRevenueWeekly;
        }
    }

    /// <summary>
    /// Integer division by 52, so a total budget of 1,000,000 gives 19,230 a week.
    /// </summary>
    public int GetWeeklyWageBudget()
    {
        return GetTotalWageBudget() / 52;
    }

    public int GetInitialWageBudget()
    {
        return WageBudget;
    }

    public int GetInitialWeeklyWageBudget()
    {
        return WageBudget / 52;
    }

    public int GetTotalWageBudget()
    {
        return WageBudget + _netWageChanges;
    }

    /// <summary>
    /// With perWeek set, it compares this week's weekly budget with the current full wage bill,
    /// loanees included: a 10,000 budget and a 9,500 bill give 500. Otherwise it gives the season's
    /// total budget minus the wages already booked this season, ignoring the weeks still to come.
    /// </summary>
    public int GetRemainingWageBudget(bool perWeek = false)
    {
        if (perWeek)
        {
            return GetWeeklyWageBudget() - GetTotalWageBill(true);
        }
        return GetTotalWageBudget() - _netWageCosts;
    }

    /// <summary>
    /// Subtracts both the season totals and the not-yet-booked _tw amounts for transfers, agents
    /// and development. For example a budget of 1,000,000, 300,000 in past transfers, 50,000
    /// pending, 100,000 in development and 20,000 in agents leaves 530,000; with excludeWitheld and
    /// 80,000 withheld it leaves 450,000.
    /// </summary>
    public int GetRemainingTransferBudget(bool excludeWitheld = false)
    {
        if (excludeWitheld)
        {
            return TransferBudget - _netTransferCosts - _witheldTransfer - _twTransferCosts - _netDevCosts - _netAgentCosts - _twAgentCosts - _twDevCosts;
        }
        return TransferBudget - _netTransferCosts - _twTransferCosts - _netDevCosts - _netAgentCosts - _twAgentCosts - _twDevCosts;
    }

    /// <summary>
    /// Counts both booked and pending amounts: fees received minus fees and agent costs paid.
    /// Receiving 2,000,000 while paying 1,200,000 in fees and 100,000 to agents gives 700,000.
    /// </summary>
    public int GetTransferProfitLoss()
    {
        int num = _netTransferFeesIncome + _twTransferFeesIncome;
        int num2 = _netAgentCosts + _twAgentCosts + _netTransferCosts + _twTransferCosts;
        return num - num2;
    }

    /// <summary>
    /// Both kinds of wage cost as a whole-number percentage of the season's income: 6,000,000 in
    /// wages on 10,000,000 of income gives 60. No income gives 0 instead of a division by zero.
    /// </summary>
    public int GetFinancialFairPlay()
    {
        float num = _netWageCosts + _netOtherWageCosts;
        float annualIncome = GetAnnualIncome();
        float num2;
        if (annualIncome == 0f)
        {
            num2 = 0f;
        }
        else
        {
            num2 = num / annualIncome * 100f;
        }
        return (int)num2;
    }

    public void ClearBalance()
    {
        Balance = 0;
    }

    public void AddLoaneeWage(int wage)
    {
        _loanedOutWages += wage;
    }

    /// <summary>
    /// Floors at zero, so removing more than was recorded cannot leave a negative loan wage.
    /// </summary>
    public void RemoveLoaneeWage(int wage)
    {
        _loanedOutWages -= wage;
        if (_loanedOutWages < 0)
        {
            _loanedOutWages = 0;
        }
    }

    /// <summary>
    /// Spreads the annual wage budget over the target squad size plus nine more heads: a target of
    /// 25 gives 34 heads and a divisor of 1,768, so 1,768,000 becomes 1,000 a week.
    /// </summary>
    public int GetAverageWage()
    {
        return WageBudget / (52 * (_parentClub._squadController.GetDefaultTargetSquadSize() + 9));
    }

    /// <summary>
    /// Severance is booked as a pending transfer cost, so it reduces the remaining transfer budget
    /// rather than the wage budget.
    /// </summary>
    public void PaySeverance(int amount)
    {
        _twTransferCosts += amount;
    }

    /// <summary>
    /// Releases withheld funds first so the same money is not counted both as withheld and as
    /// spent. The selling club books the fee as income and also pays an agent cost computed from
    /// the fee.
    /// </summary>
    public void PayTransferFee(Club payee, int amount, bool usingWitheldFunds = false)
    {
        if (usingWitheldFunds)
        {
            ReleaseWitheldTransferFunds(amount);
        }
        _twTransferCosts += amount;
        if (payee != null)
        {
            payee._financeController.ReceiveTransferFee(amount);
            payee._financeController.PayAgentFee(amount);
        }
    }

    /// <summary>
    /// Agent share of a whole contract: weekly wage times 52 times years. With the default 10%
    /// rate, 1,000 a week for 3 years gives 15,600. The rate comes from the current user's agent,
    /// whichever club this controller belongs to.
    /// </summary>
    public int GetAgentFee(int wage, int term)
    {
        float num = 0.1f;
        int agent = DataManager.Instance.CurrentUser.GetAgent();
        if (agent != -1)
        {
            num = Utils.GetAgentFee(agent);
        }
        return (int)((float)(wage * 52 * term) * num);
    }

    /// <summary>
    /// Same rate as the contract overload, applied to a lump sum: 500,000 at 10% gives 50,000.
    /// </summary>
    public int GetAgentFee(int amount)
    {
        float num = 0.1f;
        int agent = DataManager.Instance.CurrentUser.GetAgent();
        if (agent != -1)
        {
            num = Utils.GetAgentFee(agent);
        }
        return (int)((float)amount * num);
    }

    public void PayAgentFee(int wage, int term)
    {
        PayAgentFee(GetAgentFee(wage, term));
    }

    /// <summary>
    /// The agent rate is applied here, so callers pass the base sum rather than a finished fee.
    /// </summary>
    public void PayAgentFee(int amount)
    {
        _twAgentCosts += GetAgentFee(amount);
    }

    /// <summary>
    /// Ten per cent of the full contract value when the player comes from another club, five per
    /// cent otherwise: 1,000 a week over 3 years is 156,000, giving 15,600 or 7,800.
    /// </summary>
    public static int GetSigningOnFee(int wage, int term, bool signingFromAnotherClub)
    {
        if (signingFromAnotherClub)
        {
            return (int)((float)(wage * 52 * term) * 0.1f);
        }
        return (int)((float)(wage * 52 * term) * 0.05f);
    }

    public void PaySigningOnFee(int wage, int term, bool signingFromAnotherClub)
    {
        _twTransferCosts += GetSigningOnFee(wage, term, signingFromAnotherClub);
    }

    public void PaySigningOnFee(int amount)
    {
        _twTransferCosts += amount;
    }

    /// <summary>
    /// Only part of a sale returns to the transfer budget, falling with financial health: the
    /// factor is 1.0 at health 1, 0.75 at 2, 0.5 at 3, 0.25 at 4 and 0 at 5. So 1,000,000 received
    /// at health 2 adds 750,000 to the budget.
    /// </summary>
    public void ReceiveTransferFee(int amount)
    {
        _twTransferFeesIncome += amount;
        TransferBudget += (int)((float)amount * (1.25f - 0.25f * (float)FinancialHealth));
    }

    public void ReceiveFunds(int amount)
    {
        _twOtherIncome += amount;
    }

    /// <summary>
    /// Lump sums go into the pending sponsorship income, which the next weekly update counts as
    /// part of last week's sponsorship income.
    /// </summary>
    public void RecieveSponshordhipBonus(int amount)
    {
        _twSponsorshipIncome += amount;
    }

    public void WitholdTransferFunds(int amount)
    {
        _witheldTransfer += amount;
    }

    /// <summary>
    /// Floors at zero, so releasing more than was withheld does not leave a negative reserve.
    /// </summary>
    public void ReleaseWitheldTransferFunds(int amount)
    {
        _witheldTransfer -= amount;
        if (_witheldTransfer < 0)
        {
            _witheldTransfer = 0;
        }
    }

    /// <summary>
    /// Fines go straight into the weekly fines figure, which the next weekly update subtracts from
    /// that week's wage cost before setting the fines back to zero.
    /// </summary>
    public void FinePlayer(int fineAmount)
    {
        _lwWageFines += fineAmount;
    }

    /// <summary>
    /// Scale for the balance bands used across the class: first-tier clubs get twenty times their
    /// fanbase, all others five times. A fanbase of 10,000 gives 200,000 or 50,000.
    /// </summary>
    public int GetThreshold()
    {
        if (_parentClub.GetFinancialTier() == 1)
        {
            return _parentClub.Fanbase * 20;
        }
        return _parentClub.Fanbase * 5;
    }

    /// <summary>
    /// Sorts Balance into bands of the threshold. With a threshold of 200,000: 700,000 gives 1,
    /// 400,000 gives 2, 0 gives 3, -400,000 gives 4 and -700,000 gives 5.
    /// </summary>
    public sbyte GetCurrentFinancialHealth()
    {
        int threshold = GetThreshold();
        if (Balance > threshold * 3)
        {
            return 1;
        }
        if ((double)Balance > (double)threshold * 1.5 && Balance < threshold * 3)
        {
            return 2;
        }
        if ((double)Balance < (double)threshold * 1.5 && (double)Balance > (double)(-threshold) * 1.5)
        {
            return 3;
        }
        if ((double)Balance < (double)(-threshold) * 1.5 && Balance > threshold * -3)
        {
            return 4;
        }
        return 5;
    }

    /// <summary>
    /// A lower number means better health, so for the user's club a drop in the number raises the
    /// user's reputation by one and a rise lowers it by one.
    /// </summary>
    public void AdjustFinancialHealth()
    {
        int financialHealth = FinancialHealth;
        FinancialHealth = GetCurrentFinancialHealth();
        if (_parentClub == GameController.Instance.GetMyClub())
        {
            if (financialHealth > FinancialHealth)
            {
                DataManager.Instance.CurrentUser.AdjustReputation(1f, true);
            }
            else if (financialHealth < FinancialHealth)
            {
                DataManager.Instance.CurrentUser.AdjustReputation(-1f, true);
            }
        }
    }

    /// <summary>
    /// Staff wages plus every squad player's wage, plus loaned-out wages when asked. The weekly
    /// update always includes the loanees.
    /// </summary>
    public int GetTotalWageBill(bool includeLoanees = false)
    {
        int num = _parentClub._staffController.GetTotalStaffWage();
        System.Collections.Generic.List<Player> players = _parentClub._squadController.GetPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            num += players[i].Wage;
        }
        if (includeLoanees)
        {
            num += _loanedOutWages;
        }
        return num;
    }

    /// <summary>
    /// Same as GetTotalWageBill but without staff wages.
    /// </summary>
    public int GetTotalPlayerWageBill(bool includeLoanees = false)
    {
        int num = 0;
        System.Collections.Generic.List<Player> players = _parentClub._squadController.GetPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            num += players[i].Wage;
        }
        if (includeLoanees)
        {
            num += _loanedOutWages;
        }
        return num;
    }

    /// <summary>
    /// Players on zero wage are left out of both the sum and the count, so wages of 0, 1,000 and
    /// 3,000 average 2,000.
    /// </summary>
    public int GetAveragePlayerWageBill()
    {
        float num = 0f;
        int num2 = 0;
        System.Collections.Generic.List<Player> players = _parentClub._squadController.GetPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].Wage > 0)
            {
                num += (float)players[i].Wage;
                num2++;
            }
        }
        return (int)(num / (float)num2);
    }

    /// <summary>
    /// Only raises the flag; the bonus itself is charged by the next UpdateWeeklyFinances.
    /// </summary>
    public void PayEndOfSeasonRewardBonus()
    {
        _payHitSeasonTargetBonus = true;
    }

    public void GrantAwardMoney(int amount)
    {
        if (amount != 0)
        {
            _twCompetitionIncome += amount;
        }
    }

    /// <summary>
    /// A balance above two and a half thresholds triggers an extra development cost of 30% to 50%
    /// of one threshold, booked as pending and so charged at the next weekly update. With a
    /// threshold of 200,000 that is 60,000 to 100,000. A balance below minus two and a half
    /// thresholds gets the same range paid into Balance at once instead.
    /// </summary>
    public void ProcessEndOfSeasonCosts()
    {
        if (Balance > GetThreshold() * 2.5f)
        {
            int num = (int)((float)GetThreshold() * UnityEngine.Random.Range(0.3f, 0.5f));
            SpendDevFunds(num);
            if (_parentClub != null && _parentClub == GameController.Instance.GetMyClub())
            {
                MailManager.AddMail(Mail.MailType.UnexpectedCosts, I2.Loc.ScriptLocalization.The_Board, 14, 0, -1, null, null, _parentClub, num, null);
            }
            return;
        }
        if (Balance < -(GetThreshold() * 2.5f))
        {
            int num2 = (int)((float)GetThreshold() * UnityEngine.Random.Range(0.3f, 0.5f));
            UpdateBalance(num2);
            if (_parentClub != null && _parentClub == GameController.Instance.GetMyClub())
            {
                MailManager.AddMail(Mail.MailType.InjectedFunds, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, _parentClub, num2, null);
            }
        }
    }

    /// <summary>
    /// Books 20% of the season's net as tax or rebate, rounded to steps of 25, then may pay a
    /// dividend out of the user's club's balance when health is 1 or 2 and both the annual net and
    /// the balance are positive.
    /// </summary>
    public void ProcessTaxAndDividends()
    {
        int annualNet = GetAnnualNet();
        Club myClub = GameController.Instance.GetMyClub();
        // The sign is flipped so that a profit gives a payment: an annual net of 1,000,000 gives
        // -200,000 paid, and a loss of 500,000 gives +100,000 back.
        int num = (int)Utils.RoundToIncrement((float)(-annualNet) * 0.2f, 25f);
        UpdateBalance(num);
        if (num != 0 && _parentClub == myClub)
        {
            if (num > 0)
            {
                MailManager.AddMail(Mail.MailType.AnnualTaxRebate, I2.Loc.ScriptLocalization.The_Board, 7, 0, -2, null, null, null, num, null, Balance);
            }
            else
            {
                MailManager.AddMail(Mail.MailType.AnnualTaxPaid, I2.Loc.ScriptLocalization.The_Board, 7, 0, -2, null, null, null, -num, null, Balance);
            }
        }
        // The tax has already changed Balance, so the dividend bands below use the balance after
        // tax.
        if (_parentClub == myClub && (FinancialHealth == 1 || FinancialHealth == 2) && _parentClub._financeController.GetAnnualNet() > 0 && _parentClub._financeController.Balance > 0)
        {
            int num2 = 0;
            if (_parentClub._financeController.Balance > GetThreshold() * 8)
            {
                if (UnityEngine.Random.Range(0, 100) < 50)
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.4f);
                }
                else
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.5f);
                }
            }
            else if (_parentClub._financeController.Balance > GetThreshold() * 6)
            {
                // Each roll is a fresh draw from 0 to 89, so the lowest share is taken one time in
                // three, the middle one four times in nine and the highest two times in nine.
                // Above eight thresholds a single 50/50 roll picks 40% or 50% of the balance.
                if (UnityEngine.Random.Range(0, 90) < 30)
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.2f);
                }
                else if (UnityEngine.Random.Range(0, 90) < 60)
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.3f);
                }
                else
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.4f);
                }
            }
            else if (_parentClub._financeController.Balance > GetThreshold() * 4.5f)
            {
                if (UnityEngine.Random.Range(0, 90) < 30)
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.1f);
                }
                else if (UnityEngine.Random.Range(0, 90) < 60)
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.2f);
                }
                else
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.3f);
                }
            }
            else if (_parentClub._financeController.Balance > GetThreshold() * 2.5f)
            {
                if (UnityEngine.Random.Range(0, 90) < 30)
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.1f);
                }
                else if (UnityEngine.Random.Range(0, 90) < 60)
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.2f);
                }
                else
                {
                    num2 = (int)Utils.RoundToSignificantFigure((float)_parentClub._financeController.Balance * 0.3f);
                }
            }
            // A balance at or below two and a half thresholds matches no band and pays nothing.
            if (num2 > 0)
            {
                UpdateBalance(-num2);
                MailManager.AddMail(Mail.MailType.Dividends, I2.Loc.ScriptLocalization.The_Board, 7, 0, -2, null, null, null, num2, null);
            }
        }
    }

    /// <summary>
    /// Eighteen plus one per 50,000 fans, truncated: 1,000,000 fans give 38 and 120,000 give 20.
    /// </summary>
    public static int GetBaseVenueTicketPrice(Club ground)
    {
        return (int)(18f + (float)ground.Fanbase / 50000f);
    }

    /// <summary>
    /// The user's own ground uses the chosen price level; every other ground uses the base price.
    /// </summary>
    public static int GetHomeVenueTicketPrice(Club ground)
    {
        if (ground.ClubID == DataManager.Instance.CurrentUser._club)
        {
            return (int)GetActualTicketPrice((CSDUser.GatePriceEnum)DataManager.Instance.CurrentUser.GatePrice);
        }
        return GetBaseVenueTicketPrice(ground);
    }

    /// <summary>
    /// The enum's underlying value is read as a percentage of the user's club's base price, so a
    /// value of 120 on a base of 38 gives 45.6.
    /// </summary>
    public static float GetActualTicketPrice(CSDUser.GatePriceEnum forGatePrice)
    {
        float baseVenueTicketPrice = (float)GetBaseVenueTicketPrice(GameController.Instance.GetMyClub());
        float num = (float)forGatePrice;
        num /= 100f;
        return baseVenueTicketPrice * num;
    }

    /// <summary>
    /// Uses the combined fanbase of both clubs: 600,000 and 400,000 fans give 30 + 20 = 50.
    /// </summary>
    public static int GetNeutralVenueTicketPrice(Club _homeTeam, Club _awayTeam)
    {
        return (int)(30f + (float)(_homeTeam.Fanbase + _awayTeam.Fanbase) / 50000f);
    }

    /// <summary>
    /// Books gate and merchandise income for one fixture from this club's side. League fixtures and
    /// competition fixtures of revenue type 0 pay only when this club is at home; revenue types 1
    /// and 2 split the gate in half for whichever club books them.
    /// </summary>
    public void AddFixtureRevenue(Fixture f)
    {
        int num = 0;
        // Only fixtures whose competition id is longer than three characters get a prematch award
        // and a competition revenue type; shorter ids keep type 0.
        if (f._compID.Length > 3)
        {
            GrantAwardMoney(CompetitionManager.GetPrematchAward(f));
            num = CompetitionManager.GetRevenueType(f);
        }
        int num2 = 0;
        int num3 = f.GetAttendance(false);
        // With a price of 38 and 20,000 attending, the home club books 38 × 20,000 × 0.45 =
        // 342,000 in gate income, and with facilities 3 and commercial level 1 it books 20,000 ×
        // 1.1 × 3 = 66,000 in merchandise.
        if (num == 0)
        {
            if (f._homeTeam == _parentClub)
            {
                num2 = GetHomeVenueTicketPrice(_parentClub);
                _twGateIncome += (int)((float)num2 * (float)num3 * 0.45f);
                _twMerchIncome += (int)((float)num3 * 1.1f * _parentClub.FacilitiesLevel * _parentClub._staffController.GetCommercialLevel());
                _homeGateReceiptsCollected++;
            }
        }
        else if (num == 1)
        {
            num2 = GetHomeVenueTicketPrice(f._homeTeam);
            // The 45% share is truncated to an int before the halving, so the same 342,000 becomes
            // 171,000. Merchandise uses the home team's facilities and commercial level at half
            // the home rate.
            _twGateIncome += (int)((float)num2 * (float)num3 * 0.45f) / 2;
            _twMerchIncome += (int)((float)num3 * 0.55 * f._homeTeam.FacilitiesLevel * f._homeTeam._staffController.GetCommercialLevel());
            _awayGateReceiptsCollected++;
        }
        else if (num == 2)
        {
            num2 = GetNeutralVenueTicketPrice(f._homeTeam, f._awayTeam);
            _twGateIncome += (int)((float)num2 * (float)num3 * 0.45f) / 2;
            _twMerchIncome += (int)((float)num3 * 0.55 * f._homeTeam.FacilitiesLevel * f._homeTeam._staffController.GetCommercialLevel());
            _neutralGateReceiptsCollected++;
        }
        // A type 0 fixture away from home adds a price of zero but does not add to any game
        // counter.
        _seasonTotalTicketPrice += num2;
    }

    /// <summary>
    /// Development spending is pending until the weekly update and also counts against the
    /// remaining transfer budget.
    /// </summary>
    public void SpendDevFunds(int amount)
    {
        _twDevCosts += amount;
    }

    public void AddMatchReward()
    {
    }

    /// <summary>
    /// Stored as an annual amount; the weekly update books a fifty-second of it as other income.
    /// </summary>
    public void SetSupplementaryPayment(int amount)
    {
        _supplementaryMoney = amount;
    }

    /// <summary>
    /// Fanbase divided by financial tier, times five per facilities level, times the commercial
    /// level, spread over 52 weeks: 52,000 fans, tier 2, facilities 3 and level 1 give 26,000 × 15
    /// / 52 = 7,500 a week.
    /// </summary>
    public int GetWeeklyCommercialIncome()
    {
        return (int)((float)_parentClub.Fanbase / (float)_parentClub.GetFinancialTier() * (_parentClub.FacilitiesLevel * 5f) * _parentClub._staffController.GetCommercialLevel() / 52f);
    }

    /// <summary>
    /// The order matters: income is snapshotted and totalled first, because operating costs are
    /// derived from last week's income, and Balance moves only after both income and costs for the
    /// week are set.
    /// </summary>
    public void UpdateWeeklyFinances()
    {
        _lwCommercialIncome = GetWeeklyCommercialIncome();
        _lwTVIncome = (int)(_tvMoney / 52f);
        // The user's club is paid the weekly sum of its actual sponsorship deals, while every
        // other club gets the full weekly base sponsorship amount from its fanbase and tiers.
        if (_parentClub == GameController.Instance.GetMyClub())
        {
            _twSponsorshipIncome += GetSponsorshipRevenue(SponsorshipType.max, false);
        }
        else
        {
            _twSponsorshipIncome += GetBaseSponsorshipAmount(SponsorshipType.max, false);
        }
        // Each pending income figure becomes last week's figure; other income also gets a
        // fifty-second of the supplementary payment.
        _lwGateIncome = _twGateIncome;
        _lwMerchIncome = _twMerchIncome;
        _lwTransferFeesIncome = _twTransferFeesIncome;
        _lwOtherIncome = _twOtherIncome + (int)(_supplementaryMoney / 52f);
        _lwCompetitionIncome = _twCompetitionIncome;
        _lwSponsorshipIncome = _twSponsorshipIncome;
        // Season totals grow by last week's figures, and the fixture counters and ticket price
        // sums are folded in alongside.
        _netCompetitionIncome += _lwCompetitionIncome;
        _netCommercialIncome += _lwCommercialIncome;
        _netTVIncome += _lwTVIncome;
        _netSponsorshipIncome += _lwSponsorshipIncome;
        _netGateIncome += _lwGateIncome;
        _netMerchIncome += _lwMerchIncome;
        _netTransferFeesIncome += _lwTransferFeesIncome;
        _netOtherIncome += _lwOtherIncome;
        _netHomeGateReceiptsCollected += _homeGateReceiptsCollected;
        _netAwayGateReceiptsCollected += _awayGateReceiptsCollected;
        _netNeutralGateReceiptsCollected += _neutralGateReceiptsCollected;
        _netSeasonTotalTicketPrice += _seasonTotalTicketPrice;
        // The pending figures are cleared so the next week starts from zero.
        _twCompetitionIncome = 0;
        _twGateIncome = 0;
        _twMerchIncome = 0;
        _twTransferFeesIncome = 0;
        _twOtherIncome = 0;
        _homeGateReceiptsCollected = 0;
        _awayGateReceiptsCollected = 0;
        _neutralGateReceiptsCollected = 0;
        _seasonTotalTicketPrice = 0;
        _twSponsorshipIncome = 0;
        // Wage cost is the full bill including loaned-out wages, minus the fines collected since
        // the last update.
        _lwWageCosts = GetTotalWageBill(true) - _lwWageFines;
        if (_payHitSeasonTargetBonus)
        {
            if (DataManager.Instance.CurrentUser.hittingTargetBonus != 0f)
            {
                _lwWageCosts += GetEndOfSeasoRewardBonus();
            }
            _payHitSeasonTargetBonus = false;
        }
        // A tenth of the weekly wage budget, plus this week's unspent or overspent weekly budget
        // capped at that same tenth either way. With 520,000 a year the tenth is 1,000: a 500
        // surplus gives 1,500, and a 2,000 overspend is capped at -1,000, giving 0.
        int num = WageBudget / 52 / 10;
        _lwOtherWageCosts = WageBudget / 52 / 10 + Mathf.Clamp(GetRemainingWageBudget(true), -num, num);
        // Operating costs are last week's income divided by 6 at health 1, rising by 4 per step
        // down to 22 at health 5; 520,000 of income at health 3 costs 37,142.
        int num2 = 2 + FinancialHealth * 4;
        _lwOperatingCosts = GetLastWeekIncome() / num2;
        int capacity = _parentClub.GetCapacity(false);
        // Capacity times stadium tier times 20 a year, spread over 52 weeks and scaled down when
        // fanbase times fan desire is below capacity. A full 30,000-seat ground at tier 3 costs
        // 34,615 a week.
        _lwStadCosts = (int)((float)capacity * _parentClub.GetStadiumTier() * 20f / 52f * Mathf.Min(1f, _parentClub.Fanbase * _parentClub.FanDesire / capacity));
        _lwCommercialCosts = (int)((float)GetWeeklyCommercialIncome() * 0.25f);
        // Training and academy costs grow with fanbase in whole steps of 500 and 250 fans: 10,000
        // fans with training level 3 cost 20 × 5 = 100.
        _lwTrainingCosts = _parentClub.Fanbase / 500 * (_parentClub.TrainingLevel + 2);
        _lwAcademyCosts = _parentClub.Fanbase / 250 * (_parentClub.YouthLevel + 2);
        // Pending agent, transfer and development costs become last week's costs and join the
        // season totals, then the pending amounts and the fines are cleared.
        _lwAgentCosts = _twAgentCosts;
        _lwTransferCosts = _twTransferCosts;
        _lwDevCosts = _twDevCosts;
        _netAgentCosts += _lwAgentCosts;
        _netTransferCosts += _lwTransferCosts;
        _netDevCosts += _lwDevCosts;
        _netWageCosts += _lwWageCosts;
        _netOtherWageCosts += _lwOtherWageCosts;
        _netOperatingCosts += _lwOperatingCosts;
        _netStadCosts += _lwStadCosts;
        _netCommercialCosts += _lwCommercialCosts;
        _netTrainingCosts += _lwTrainingCosts;
        _netAcademyCosts += _lwAcademyCosts;
        _twAgentCosts = 0;
        _twTransferCosts = 0;
        _twDevCosts = 0;
        _lwWageFines = 0;
        // Balance moves only here during normal weeks, by last week's income minus last week's
        // costs.
        UpdateBalance(GetLastWeekNet());
        // The revenue checks use the season's income so far, so each can pass several times in a
        // season.
        if (_parentClub == GameController.Instance.GetMyClub())
        {
            if (GetAnnualIncome() > 1000000)
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Achieve1MilRevenue);
            }
            if (GetAnnualIncome() > 100000000)
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Achieve100MilRevenue);
            }
            if (GetAnnualIncome() > 1000000000)
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Achieve1BilRevenue);
            }
        }
        if (FinancesUpdated != null)
        {
            FinancesUpdated();
        }
    }

    /// <summary>
    /// The clamp keeps the balance within plus or minus 999,999,999.
    /// </summary>
    public void UpdateBalance(int amount)
    {
        Balance += amount;
        Balance = Mathf.Clamp(Balance, -999999999, 999999999);
    }

    /// <summary>
    /// Covers everything since the last CalculateBudgets, not a rolling twelve months.
    /// </summary>
    public int GetAnnualNet()
    {
        return GetAnnualIncome() - GetAnnualOutgoings();
    }

    public int GetAnnualOutgoings()
    {
        return _netAgentCosts + _netTransferCosts + _netDevCosts + _netWageCosts + _netOtherWageCosts + _netOperatingCosts + _netStadCosts + _netCommercialCosts + _netTrainingCosts + _netAcademyCosts;
    }

    public int GetAnnualIncome()
    {
        return _netCompetitionIncome + _netCommercialIncome + _netMerchIncome + _netSponsorshipIncome + _netTVIncome + _netGateIncome + _netTransferFeesIncome + _netOtherIncome;
    }

    public int GetLastWeekNet()
    {
        return GetLastWeekIncome() - GetLastWeekOutgoings();
    }

    public int GetLastWeekOutgoings()
    {
        return _lwAgentCosts + _lwTransferCosts + _lwDevCosts + _lwWageCosts + _lwOtherWageCosts + _lwOperatingCosts + _lwStadCosts + _lwCommercialCosts + _lwTrainingCosts + _lwAcademyCosts;
    }

    public int GetLastWeekIncome()
    {
        return _lwCompetitionIncome + _lwCommercialIncome + _lwMerchIncome + _lwSponsorshipIncome + _lwTVIncome + _lwGateIncome + _lwTransferFeesIncome + _lwOtherIncome;
    }

    /// <summary>
    /// Games are counted from all three revenue cases. Like the income totals, the counters change
    /// only at the weekly update, and with no games the result is 0.
    /// </summary>
    public float GetGateReceiptsPerGame()
    {
        int num = _netHomeGateReceiptsCollected + _netAwayGateReceiptsCollected + _netNeutralGateReceiptsCollected;
        if (num == 0)
        {
            return 0f;
        }
        return (float)_netGateIncome / (float)num;
    }

    public float GetMerchRevenuePerGame()
    {
        int num = _netHomeGateReceiptsCollected + _netAwayGateReceiptsCollected + _netNeutralGateReceiptsCollected;
        if (num == 0)
        {
            return 0f;
        }
        return (float)_netMerchIncome / (float)num;
    }

    public float GetAverageTicketPrice()
    {
        int num = _netHomeGateReceiptsCollected + _netAwayGateReceiptsCollected + _netNeutralGateReceiptsCollected;
        if (num == 0)
        {
            return 0f;
        }
        return (float)_netSeasonTotalTicketPrice / (float)num;
    }

    /// <summary>
    /// The argument is a factor on the annual budget: 1.1 on 1,000,000 adds 100,000 to the
    /// in-season changes, and 0.9 removes 100,000.
    /// </summary>
    public void AdjustWageBudget(float percent)
    {
        _netWageChanges += (int)((float)WageBudget * (percent - 1f));
    }

    /// <summary>
    /// Unless the limit is ignored, the amount must be strictly below the remaining transfer budget
    /// after withheld funds, or nothing moves.
    /// </summary>
    public void TransferToWageBudget(int amount, bool ignoreBudgetLimit = false)
    {
        if (ignoreBudgetLimit || amount < GetRemainingTransferBudget(true))
        {
            TransferBudget -= amount;
            _netWageChanges += amount;
        }
    }

    /// <summary>
    /// Moves wage budget into the transfer budget without any check.
    /// </summary>
    public void WageToTransferBudget(int amount)
    {
        _netWageChanges -= amount;
        TransferBudget += amount;
    }

    /// <summary>
    /// Season rebuild. It first saves this season's totals into the _lastYears fields, then clears
    /// every pending, weekly and season figure, and finally recomputes TV money and both budgets
    /// from the club's current state.
    /// </summary>
    public void CalculateBudgets()
    {
        _lastYearsTVRevenue = (int)_tvMoney;
        _lastYearsSponsorshipRevenue = _netSponsorshipIncome;
        _lastYearsGateReceipts = _netGateIncome;
        _lastYearsMerchandiseRevenue = _netMerchIncome;
        _lastYearsCommercialSalesRevenue = _netCommercialIncome;
        _lastYearsCompetitionIncome = _netCompetitionIncome;
        _lastYearsRevenue = GetAnnualIncome();
        _lwCompetitionIncome = 0;
        _lwCommercialIncome = 0;
        _lwMerchIncome = 0;
        _lwSponsorshipIncome = 0;
        _lwTVIncome = 0;
        _lwGateIncome = 0;
        _lwTransferFeesIncome = 0;
        _lwOtherIncome = 0;
        _twMerchIncome = 0;
        _twGateIncome = 0;
        _twCompetitionIncome = 0;
        _twTransferFeesIncome = 0;
        _twOtherIncome = 0;
        _netCompetitionIncome = 0;
        _netCommercialIncome = 0;
        _netMerchIncome = 0;
        _netSponsorshipIncome = 0;
        _netTVIncome = 0;
        _netGateIncome = 0;
        _netTransferFeesIncome = 0;
        _netOtherIncome = 0;
        _lwDevCosts = 0;
        _lwAgentCosts = 0;
        _lwTransferCosts = 0;
        _lwWageCosts = 0;
        _lwOtherWageCosts = 0;
        _lwOperatingCosts = 0;
        _lwStadCosts = 0;
        _lwCommercialCosts = 0;
        _lwTrainingCosts = 0;
        _lwAcademyCosts = 0;
        _twDevCosts = 0;
        _twAgentCosts = 0;
        _twTransferCosts = 0;
        _netAgentCosts = 0;
        _netDevCosts = 0;
        _netTransferCosts = 0;
        _netWageCosts = 0;
        _netOtherWageCosts = 0;
        _netOperatingCosts = 0;
        _netStadCosts = 0;
        _netCommercialCosts = 0;
        _netTrainingCosts = 0;
        _netAcademyCosts = 0;
        _homeGateReceiptsCollected = 0;
        _awayGateReceiptsCollected = 0;
        _neutralGateReceiptsCollected = 0;
        _seasonTotalTicketPrice = 0;
        _netHomeGateReceiptsCollected = 0;
        _netAwayGateReceiptsCollected = 0;
        _netNeutralGateReceiptsCollected = 0;
        _netSeasonTotalTicketPrice = 0;
        _netWageChanges = 0;
        _witheldTransfer = 0;
        // The supplementary payment shrinks by 12,000,000 each season and stops at zero.
        if (_supplementaryMoney > 0f)
        {
            _supplementaryMoney -= 12000000f;
        }
        if (_supplementaryMoney < 0f)
        {
            _supplementaryMoney = 0f;
        }
        // TV money must be recomputed before the budgets, because both budget formulas read
        // _tvMoney.
        float expectationsModifier = GetExpectationsModifier(_parentClub.GetExpectedFinish());
        _tvMoney = GetTVMoney();
        _tvMoney = (int)Utils.RoundToSignificantFigure(_tvMoney);
        // The wage budget is rounded through its weekly value, so the annual figure stays a whole
        // multiple of 52.
        WageBudget = GetWageBudget(expectationsModifier);
        WageBudget /= 52;
        WageBudget = (int)Utils.RoundToSignificantFigure((float)WageBudget);
        WageBudget *= 52;
        // With a board style of 3 the share is (12 - 3) × 2 = 18% of the balance, so 5,000,000
        // adds 900,000. This must run before GetTransferBudget, which adds the value in.
        if (Balance > GetThreshold() * 2.5f)
        {
            additionalBudgetFromFunds = (int)((float)Balance * ((12f - _parentClub.BoardStyle) * 2f / 100f));
            additionalBudgetFromFunds = (int)Utils.RoundToSignificantFigure((float)((int)additionalBudgetFromFunds));
        }
        else
        {
            additionalBudgetFromFunds = 0;
        }
        TransferBudget = GetTransferBudget(expectationsModifier);
        TransferBudget = (int)Utils.RoundToSignificantFigure((float)((int)TransferBudget));
        InitialTransferBudget = TransferBudget;
    }

    /// <summary>
    /// The staff rating's lead over the club rating, clamped to -22 to 25, moves the share of the
    /// weekly wage budget between 0.5% and 12.25%. A lead of 10 gives 8.5%, so a 5,200,000 budget
    /// gives 8,500 before the position modifier.
    /// </summary>
    public static int GetBoardRecommendWageForStaff(Staff staff)
    {
        Club myClub = GameController.Instance.GetMyClub();
        int num = staff.Rating - myClub.GetClubRating();
        num = Mathf.Clamp(num, -22, 25);
        return (int)((float)myClub._financeController.WageBudget * (0.06f + (float)num * 0.0025f) / 52f * Staff.GetWageModifier(staff.Position));
    }

    /// <summary>
    /// Weekly wage per fan by financial tier; tiers outside 1 to 8 get 0, which removes the fanbase
    /// part of the wage budget formula.
    /// </summary>
    public static float GetWageModifier(int tier)
    {
        switch (tier)
        {
            case 1:
                return 0.7f;
            case 2:
                return 0.25f;
            case 3:
                return 0.16f;
            case 4:
                return 0.12f;
            case 5:
                return 0.11f;
            case 6:
            case 7:
            case 8:
                return 0.1f;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Multiplier applied to the summed league fanbase in GetTVMoney; tiers outside 1 to 8 receive
    /// no TV money.
    /// </summary>
    public static float GetTVModifier(int tier)
    {
        switch (tier)
        {
            case 1:
                return 1.8f;
            case 2:
                return 0.18f;
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                return 0.1f;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Transfer budget per fan; every tier other than 1 and 2 gets 1.
    /// </summary>
    public static float GetTransferModifier(int tier)
    {
        switch (tier)
        {
            case 1:
                return 20f;
            case 2:
                return 3f;
            default:
                return 1f;
        }
    }

    /// <summary>
    /// Budget multiplier from the board's expected finish, from 1.2 for the top aims down to 1.0
    /// for anything not listed.
    /// </summary>
    public static float GetExpectationsModifier(ExpectedFinish ef)
    {
        if (ef == ExpectedFinish.Promotion || ef == ExpectedFinish.Win)
        {
            return 1.2f;
        }
        if (ef == ExpectedFinish.Playoffs || ef == ExpectedFinish.TopFour)
        {
            return 1.15f;
        }
        if (ef == ExpectedFinish.UpperMid || ef == ExpectedFinish.QualifyEuropa)
        {
            return 1.1f;
        }
        if (ef == ExpectedFinish.MidTable)
        {
            return 1.06f;
        }
        if (ef == ExpectedFinish.LowerMid)
        {
            return 1.04f;
        }
        return 1f;
    }

    /// <summary>
    /// A null club gets 1. The wage factor is a little lower for the user's club at health 1 and 2
    /// (1.4 and 1.2 against 1.5 and 1.3). The Development type and any health outside 1 to 5 fall
    /// through to 1.
    /// </summary>
    public static float GetFinancialHealthModifier(FinanceController.FinancialHealthMod type, Club forClub)
    {
        if (forClub == null)
        {
            return 1f;
        }
        switch (type)
        {
            case FinanceController.FinancialHealthMod.Wage:
                switch (forClub._financeController.FinancialHealth)
                {
                    case 1:
                        if (GameController.Instance != null && forClub == GameController.Instance.GetMyClub())
                        {
                            return 1.4f;
                        }
                        return 1.5f;
                    case 2:
                        if (GameController.Instance != null && forClub == GameController.Instance.GetMyClub())
                        {
                            return 1.2f;
                        }
                        return 1.3f;
                    case 3:
                        return 1f;
                    case 4:
                        return 0.9f;
                    case 5:
                        return 0.75f;
                }
                break;
            case FinanceController.FinancialHealthMod.Transfer:
                switch (forClub._financeController.FinancialHealth)
                {
                    case 1:
                        return 1.5f;
                    case 2:
                        return 1.2f;
                    case 3:
                        return 1f;
                    case 4:
                        return 0.25f;
                    case 5:
                        return 0.1f;
                }
                break;
            case FinanceController.FinancialHealthMod.TransferReinvest:
                switch (forClub._financeController.FinancialHealth)
                {
                    case 1:
                        return 0.75f;
                    case 2:
                        return 0.6f;
                    case 3:
                        return 0.4f;
                    case 4:
                        return 0.2f;
                    case 5:
                        return 0f;
                }
                break;
        }
        return 1f;
    }

    /// <summary>
    /// Returns null for health values outside 1 to 5, such as the 0 of a new instance.
    /// </summary>
    public string GetFinancialHealthString()
    {
        sbyte b = FinancialHealth;
        if (b == 1)
        {
            return I2.Loc.ScriptLocalization.HealthVerygood;
        }
        if (b == 2)
        {
            return I2.Loc.ScriptLocalization.HealthGood;
        }
        if (b == 3)
        {
            return I2.Loc.ScriptLocalization.HealthOkay;
        }
        if (b == 4)
        {
            return I2.Loc.ScriptLocalization.HealthWeak;
        }
        if (b != 5)
        {
            return null;
        }
        return I2.Loc.ScriptLocalization.HealthVeryPoor;
    }

    /// <summary>
    /// The transfer increase is paid into Balance as well as the transfer budget; the wage increase
    /// goes into the in-season changes.
    /// </summary>
    public void NewBoardInvestment(int transferBudgetIncrease, int wageBudgetIncrease)
    {
        UpdateBalance(transferBudgetIncrease);
        TransferBudget += transferBudgetIncrease;
        _netWageChanges += wageBudgetIncrease;
    }

    /// <summary>
    /// Cuts the wage budget by up to 20% of its initial value, books one threshold as a development
    /// cost, then halves the initial transfer budget against what is left. It returns the threshold
    /// charged.
    /// </summary>
    public int NewBoardInvestmentReduction()
    {
        int num = (int)((float)GetInitialWageBudget() * 0.2f);
        int num2 = GetTotalWageBill(true) * DateManager.GetWeeksUntilEndOfSeason();
        int totalWageBudget = GetTotalWageBudget();
        int failedBudgetReductionWage = _netWageCosts;
        // The cut only goes as far as the unspent wage budget still covers the bill for the rest
        // of the season. With a 5,200,000 budget, 2,000,000 already paid and a 1,040,000 cut: a
        // projected 2,000,000 allows the full cut, and a projected 2,500,000 limits it to 700,000.
        if (num2 < totalWageBudget - failedBudgetReductionWage)
        {
            if (num2 <= totalWageBudget - failedBudgetReductionWage - num)
            {
                _netWageChanges -= num;
            }
            else
            {
                num = totalWageBudget - failedBudgetReductionWage - num2;
                _netWageChanges -= num;
            }
        }
        int threshold = GetThreshold();
        // The development charge is pending, and GetRemainingTransferBudget already subtracts it,
        // so it also shrinks the room for the transfer cut below.
        SpendDevFunds(threshold);
        // The cut is half of the initial transfer budget, or whatever remains if that is less; a
        // budget already at or below zero is left alone.
        if (GetRemainingTransferBudget(true) > 0)
        {
            int num3 = InitialTransferBudget / 2;
            if (num3 <= GetRemainingTransferBudget(true))
            {
                TransferBudget -= num3;
            }
            else
            {
                num3 = GetRemainingTransferBudget(true);
                TransferBudget -= num3;
            }
        }
        return threshold;
    }

    /// <summary>
    /// Fanbase times league tier times a tier factor (15, 4 or 1), with a floor of 500,000, rounded
    /// to steps of 5,000,000, 1,000,000 or 250,000 depending on size. A second-tier club with
    /// 30,000 fans gives 240,000, so the floor applies.
    /// </summary>
    public int GetBaseInvestment()
    {
        int num = _parentClub.GetTier(true);
        int num2;
        if (num == 1)
        {
            num2 = 15;
        }
        else if (num == 2)
        {
            num2 = 4;
        }
        else
        {
            num2 = 1;
        }
        int num3 = Mathf.Max(_parentClub.Fanbase * num * num2, 500000);
        if (num3 >= 10000000)
        {
            num3 = (int)Utils.RoundToIncrement((float)num3, 5000000f);
        }
        else if (num3 >= 1000000)
        {
            num3 = (int)Utils.RoundToIncrement((float)num3, 1000000f);
        }
        else
        {
            num3 = (int)Utils.RoundToIncrement((float)num3, 250000f);
        }
        return num3;
    }

    /// <summary>
    /// Each investment type is a fixed multiple of the base, from 0.25 for Global to 2 for
    /// Billionaire.
    /// </summary>
    public int GetInvestmentForType(FinanceController.InvestmentType investmentType)
    {
        GetBaseInvestment();
        switch (investmentType)
        {
            case FinanceController.InvestmentType.Billionaire:
                return GetBaseInvestment() * 2;
            case FinanceController.InvestmentType.Global:
                return (int)((float)GetBaseInvestment() * 0.25f);
            case FinanceController.InvestmentType.MultiMillionaire:
                return (int)((float)GetBaseInvestment() * 0.75f);
            case FinanceController.InvestmentType.Celebrity:
                return GetBaseInvestment();
            case FinanceController.InvestmentType.Supporters:
                return (int)((float)GetBaseInvestment() * 0.6f);
            case FinanceController.InvestmentType.Local:
                return (int)((float)GetBaseInvestment() * 0.4f);
            default:
                return 0;
        }
    }

    /// <summary>
    /// For each type the investment is booked as other income, added to Balance and added to the
    /// transfer budget, then the club's fanbase is raised by the type's percentage and a ticker
    /// message is shown; finally a save is triggered when the panel manager exists.
    /// </summary>
    public void ClubInvestment(FinanceController.InvestmentType investmentType)
    {
        switch (investmentType)
        {
            case FinanceController.InvestmentType.Global:
                {
                    int num = GetInvestmentForType(investmentType);
                    ReceiveFunds(num);
                    UpdateBalance(num);
                    TransferBudget += num;
                    int num2 = 0;
                    float num3 = 0f;
                    // The out parameters refill the amount with the same figure and give the
                    // fanbase percentage, which becomes a factor: 5 gives 1.05.
                    GetInvestmentIncrease(investmentType, out num2, out num, out num3);
                    num3 /= 100f;
                    num3 += 1f;
                    _parentClub.AdjustFanbaseByPercentage(num3);
                    PanelManager.Instance.ShowTickerTapeMessage(_parentClub, TickerTapeEntry.TickerTapePanelType.NewBillionaireInvestmentNonewDeal, null, I2.Loc.ScriptLocalization.ButtonOkay, 1, num, num2, -1);
                    // The per-season investment counters feed GetWageCapMultiplier.
                    DataManager.Instance.CurrentUser.GlobalInvestmentsThisSeason++;
                    if (PanelManager.Instance != null)
                    {
                        PanelManager.Instance.DoNotifiedSave();
                        break;
                    }
                    break;
                }
            case FinanceController.InvestmentType.Local:
                {
                    int num4 = GetInvestmentForType(investmentType);
                    ReceiveFunds(num4);
                    UpdateBalance(num4);
                    TransferBudget += num4;
                    int num5 = 0;
                    float num6 = 0f;
                    GetInvestmentIncrease(investmentType, out num5, out num4, out num6);
                    num6 /= 100f;
                    num6 += 1f;
                    _parentClub.AdjustFanbaseByPercentage(num6);
                    PanelManager.Instance.ShowTickerTapeMessage(_parentClub, TickerTapeEntry.TickerTapePanelType.GlobalLocalInvestment, null, I2.Loc.ScriptLocalization.ButtonOkay, 1, num4, -1, -1);
                    if (PanelManager.Instance != null)
                    {
                        PanelManager.Instance.DoNotifiedSave();
                        break;
                    }
                    break;
                }
            case FinanceController.InvestmentType.Celebrity:
                {
                    int num7 = GetInvestmentForType(investmentType);
                    ReceiveFunds(num7);
                    UpdateBalance(num7);
                    TransferBudget += num7;
                    int num8 = 0;
                    float num9 = 0f;
                    GetInvestmentIncrease(investmentType, out num8, out num7, out num9);
                    num9 /= 100f;
                    num9 += 1f;
                    _parentClub.AdjustFanbaseByPercentage(num9);
                    PanelManager.Instance.ShowTickerTapeMessage(_parentClub, TickerTapeEntry.TickerTapePanelType.GlobalLocalInvestment, null, I2.Loc.ScriptLocalization.ButtonOkay, 1, num7, -1, -1);
                    if (PanelManager.Instance != null)
                    {
                        PanelManager.Instance.DoNotifiedSave();
                        break;
                    }
                    break;
                }
            case FinanceController.InvestmentType.Supporters:
                {
                    int num10 = GetInvestmentForType(investmentType);
                    ReceiveFunds(num10);
                    UpdateBalance(num10);
                    TransferBudget += num10;
                    int num11 = 0;
                    float num12 = 0f;
                    GetInvestmentIncrease(investmentType, out num11, out num10, out num12);
                    num12 /= 100f;
                    num12 += 1f;
                    _parentClub.AdjustFanbaseByPercentage(num12);
                    PanelManager.Instance.ShowTickerTapeMessage(_parentClub, TickerTapeEntry.TickerTapePanelType.GlobalLocalInvestment, null, I2.Loc.ScriptLocalization.ButtonOkay, 1, num10, -1, -1);
                    if (PanelManager.Instance != null)
                    {
                        PanelManager.Instance.DoNotifiedSave();
                        break;
                    }
                    break;
                }
            case FinanceController.InvestmentType.MultiMillionaire:
                {
                    int num13 = GetInvestmentForType(investmentType);
                    ReceiveFunds(num13);
                    UpdateBalance(num13);
                    TransferBudget += num13;
                    int num14 = 0;
                    float num15 = 0f;
                    GetInvestmentIncrease(investmentType, out num14, out num13, out num15);
                    num15 /= 100f;
                    num15 += 1f;
                    _parentClub.AdjustFanbaseByPercentage(num15);
                    PanelManager.Instance.ShowTickerTapeMessage(_parentClub, TickerTapeEntry.TickerTapePanelType.NewBillionaireInvestmentNonewDeal, null, I2.Loc.ScriptLocalization.ButtonOkay, 1, num13, num14, -1);
                    DataManager.Instance.CurrentUser.MillionaireInvestmentsThisSeason++;
                    if (PanelManager.Instance != null)
                    {
                        PanelManager.Instance.DoNotifiedSave();
                        break;
                    }
                    break;
                }
            case FinanceController.InvestmentType.Billionaire:
                int investmentForType = GetInvestmentForType(investmentType);
                ReceiveFunds(investmentForType);
                UpdateBalance(investmentForType);
                TransferBudget += investmentForType;
                // For a Billionaire deal the fanbase rise and the message happen only for the
                // user's club, but the funds and the season counter apply to every club.
                if (_parentClub == GameController.Instance.GetMyClub())
                {
                    int num16 = 0;
                    float num17 = 0f;
                    GetInvestmentIncrease(investmentType, out num16, out investmentForType, out num17);
                    num17 /= 100f;
                    num17 += 1f;
                    _parentClub.AdjustFanbaseByPercentage(num17);
                    if (DataManager.Instance.CurrentUser.playingAnyClubMode || _parentClub.IsCustomClub())
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(_parentClub, TickerTapeEntry.TickerTapePanelType.NewBillionaireInvestmentNonewDeal, null, I2.Loc.ScriptLocalization.ButtonOkay, 1, investmentForType, num16, -1);
                    }
                    else
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(_parentClub, TickerTapeEntry.TickerTapePanelType.NewBillionaireInvestment, null, I2.Loc.ScriptLocalization.ButtonOkay, 1, investmentForType, num16, -1);
                    }
                }
                DataManager.Instance.CurrentUser.BillionaireInvestmentsThisSeason++;
                if (PanelManager.Instance != null)
                {
                    PanelManager.Instance.DoNotifiedSave();
                }
                break;
        }
        // Morale and contract effects apply only when the investing club is the user's.
        if (_parentClub == GameController.Instance.GetMyClub())
        {
            MoraleManager.IncreaseMoraleAfterInvestment(investmentType);
            DataManager.Instance.CurrentUser.ExtendContractAfterInvestment(investmentType);
        }
    }

    /// <summary>
    /// Table of effects per type: Billionaire 15, MultiMillionaire 10 and Global 5 as wage-cap
    /// percentages, matching the steps GetWageCapMultiplier adds per investment, and fanbase
    /// percentages from 1 (Local) to 10 (Billionaire). Other types leave the wage figure at 0.
    /// </summary>
    public void GetInvestmentIncrease(FinanceController.InvestmentType investmentType, out int wageCapIncreasewage, out int addedFunds, out float fanbase)
    {
        wageCapIncreasewage = 0;
        addedFunds = 0;
        fanbase = 0f;
        switch (investmentType)
        {
            case FinanceController.InvestmentType.Billionaire:
                addedFunds = GetInvestmentForType(investmentType);
                wageCapIncreasewage = 15;
                fanbase = 10f;
                break;
            case FinanceController.InvestmentType.Global:
                addedFunds = GetInvestmentForType(investmentType);
                wageCapIncreasewage = 5;
                fanbase = 5f;
                break;
            case FinanceController.InvestmentType.MultiMillionaire:
                addedFunds = GetInvestmentForType(investmentType);
                wageCapIncreasewage = 10;
                fanbase = 5f;
                break;
            case FinanceController.InvestmentType.Local:
                addedFunds = GetInvestmentForType(investmentType);
                fanbase = 1f;
                break;
            case FinanceController.InvestmentType.Supporters:
                addedFunds = GetInvestmentForType(investmentType);
                fanbase = 2f;
                break;
            case FinanceController.InvestmentType.Celebrity:
                addedFunds = GetInvestmentForType(investmentType);
                fanbase = 4f;
                break;
        }
    }

    /// <summary>
    /// Regular advertising slots are the stadium tier plus two.
    /// </summary>
    public int GetNumStadiumAdvertisingSlots()
    {
        return _parentClub.GetStadiumTier() + 2;
    }

    /// <summary>
    /// On renewal it allows four offers per free slot, clamped between one and three times the slot
    /// count: four free slots give 16, cut to 12. Otherwise it needs a commercial manager and uses
    /// twice the slots plus half the manager's rating lead: 4 slots and a lead of 10 give 13, cut
    /// to 12. With no manager it returns 0 and leaves the counter as it was.
    /// </summary>
    public int RecalculateRemainingAdvertisingOffers(bool renewal = true)
    {
        if (renewal)
        {
            remainingStadiumAdvertisingOffers = GetStadiumAdvertisingSlotsAvailable() * 4;
            remainingStadiumAdvertisingOffers = Mathf.Clamp(remainingStadiumAdvertisingOffers, GetNumStadiumAdvertisingSlots(), GetNumStadiumAdvertisingSlots() * 3);
            return remainingStadiumAdvertisingOffers;
        }
        Staff staffMember = _parentClub.GetStaffMember(StaffType.CommercialManager);
        if (staffMember != null)
        {
            float num = (float)(staffMember.Rating - _parentClub.GetClubRating()) / 2f;
            float num2 = GetNumStadiumAdvertisingSlots() * 2 + num;
            remainingStadiumAdvertisingOffers = (int)Mathf.Clamp(num2, (float)GetNumStadiumAdvertisingSlots(), GetNumStadiumAdvertisingSlots() * 3);
            return remainingStadiumAdvertisingOffers;
        }
        return 0;
    }

    public int GetRemaingAdvertisingOffers()
    {
        return remainingStadiumAdvertisingOffers;
    }

    public void UseAdvertisingOffer()
    {
        if (remainingStadiumAdvertisingOffers > 0)
        {
            remainingStadiumAdvertisingOffers--;
        }
    }

    /// <summary>
    /// Clears every advertising slot, premium ones included, before the new season. When a
    /// commercial manager exists it resets the offer counters and mails a verdict on how many
    /// offers each slot can expect.
    /// </summary>
    public void StartSeasonSponsorship()
    {
        ClearAllAdvertiseringSlots();
        Staff staffMember = _parentClub.GetStaffMember(StaffType.CommercialManager);
        if (staffMember != null)
        {
            float num = RecalculateRemainingAdvertisingOffers(false);
            for (int i = 0; i < 2; i++)
            {
                SetRemainingAdvertisingOffers((PremiumAdvertisingType)i, 0);
            }
            // Offers per slot: 10 offers for 4 slots is 2.5, which gives the best verdict; above
            // 1.4 is good and anything else is bad.
            float num2 = num / (float)GetNumStadiumAdvertisingSlots();
            if (num2 > 2.3f)
            {
                MailManager.AddMail(Mail.MailType.AdvertisingEmailGreat, staffMember.Name, 7, 0, -1, null, null, null, 0, null);
            }
            else if (num2 > 1.4f)
            {
                MailManager.AddMail(Mail.MailType.AdvertisingEmailGood, staffMember.Name, 7, 0, -1, null, null, null, 0, null);
            }
            else
            {
                MailManager.AddMail(Mail.MailType.AdvertisingEmailBad, staffMember.Name, 7, 0, -1, null, null, null, 0, null);
            }
        }
        // A naming-rights deal pays a third of its stored value as a lump sum at each season start
        // while it has under three years to run.
        if (GetSponsor(SponsorshipType.NamingRights) != -1)
        {
            RecieveSponshordhipBonus(GetSponsorshipRevenue(SponsorshipType.NamingRights, true));
        }
    }

    /// <summary>
    /// At most one mail for each offer kind per call, each on a roll of 0 to 10 out of 0 to 99 (11
    /// in 100) and only when no mail of that kind is already waiting. Nothing happens without a
    /// commercial manager.
    /// </summary>
    public void UpdateStadiumAdvertoserEmails()
    {
        Staff staffMember = _parentClub.GetStaffMember(StaffType.CommercialManager);
        if (staffMember == null)
        {
            return;
        }
        float num = (float)staffMember.Rating / 100f;
        if (IsStadiumAdvertisingSlotAvailable() && GetRemaingAdvertisingOffers() > 0 && !MailManager.DoesMailExist(Mail.MailType.AdvertisingOffer) && !MailManager.DoesMailExist(Mail.MailType.AdvertisingOfferIncrease) && UnityEngine.Random.Range(0, 100) <= 10 && staffMember != null)
        {
            int sponsor = SponsorshipManager.GenerateRandomSponsor(_parentClub);
            // Five per cent of the weekly base sponsorship, varied by up to 20% either way and
            // scaled by the manager's rating out of 100: a base of 20,000 at rating 80 gives about
            // 800. A result of zero or less becomes 10.
            float num2 = (float)GetBaseSponsorshipAmount(SponsorshipType.max, false);
            num2 *= 0.05f;
            num2 *= UnityEngine.Random.Range(0.8f, 1.2f);
            num2 *= num;
            num2 = (int)Utils.RoundToSignificantFigure(num2);
            if (num2 <= 0f)
            {
                num2 = 10f;
            }
            MailManager.AddMail(Mail.MailType.AdvertisingOffer, staffMember.Name, 7, 0, 0, null, staffMember, _parentClub, sponsor, null, (int)num2);
            UseAdvertisingOffer();
        }
        // The loop returns after sending one premium offer, so a call that sends one skips the
        // naming-rights check that follows.
        for (int i = 0; i < 2; i++)
        {
            if (GetStadiumAdvertiser((PremiumAdvertisingType)i) == -1 && GetRemainingPremiumAdvertisingOffers((PremiumAdvertisingType)i) > 0 && !MailManager.DoesMailExist(Mail.MailType.PremiumAdvertisingOffer) && UnityEngine.Random.Range(0, 100) <= 10 && staffMember != null)
            {
                int sponsor2 = SponsorshipManager.GenerateRandomSponsor(_parentClub);
                float num3 = (float)GetPremiumSponsorshipAmount((PremiumAdvertisingType)i, false);
                num3 *= UnityEngine.Random.Range(0.8f, 1.2f);
                MailManager.AddMail(Mail.MailType.PremiumAdvertisingOffer, staffMember.Name, 7, 0, 0, null, staffMember, _parentClub, sponsor2, null, (int)Utils.RoundToSignificantFigure(num3), i, 0, 0);
                ReduceRemainingAdvertisingOffers((PremiumAdvertisingType)i);
                return;
            }
        }
        if (remainingStadiumNamingRightsOffers > 0 && GetSponsor(SponsorshipType.NamingRights) == -1 && !MailManager.DoesMailExist(Mail.MailType.NamingRightsOffer) && UnityEngine.Random.Range(0, 100) <= 10 && staffMember != null)
        {
            int sponsor3 = SponsorshipManager.GenerateRandomSponsor(_parentClub);
            float num4 = (float)GetBaseSponsorshipAmount(SponsorshipType.NamingRights, true);
            num4 *= UnityEngine.Random.Range(0.8f, 1.2f);
            int num5;
            // Deals offered before June run to the year after next, later ones a year longer, so
            // the expiry always falls at the end of a season two or more years ahead.
            int num6 = DateManager.GetDate().Year;
            if (DateManager.GetDate().Month < 6)
            {
                num5 = num6 + 2;
            }
            else
            {
                num5 = num6 + 3;
            }
            MailManager.AddMail(Mail.MailType.NamingRightsOffer, staffMember.Name, 7, 0, 0, null, staffMember, _parentClub, sponsor3, null, (int)Utils.RoundToSignificantFigure(num4), num5, 0, 0);
        }
    }

    private void CheckForSponsorshipAchievements(int totalRevenue)
    {
        if (totalRevenue >= 10000000)
        {
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Sign10MillSponsorshipDeal);
        }
        if (totalRevenue >= 100000000)
        {
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Sign100MillSponsorshipDeal);
        }
    }

    /// <summary>
    /// Fills the first empty id among all ten entries and pays the remaining-season value at once:
    /// 500 a week with 30 weeks left credits 15,000. When no entry is empty nothing is stored or
    /// paid.
    /// </summary>
    public void UpdateStadiumAdvertiser(int sponsor, int revenue)
    {
        for (int i = 0; i < _stadiumAdvertisingIds.Length; i++)
        {
            if (_stadiumAdvertisingIds[i] == -1)
            {
                _stadiumAdvertisingIds[i] = sponsor;
                _stadiumAdvertisingRevenue[i] = revenue * DateManager.GetWeeksUntilEndOfSeason();
                RecieveSponshordhipBonus(_stadiumAdvertisingRevenue[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Only the regular slots are checked, so the premium entries at 8 and 9 never count as free
    /// here.
    /// </summary>
    public bool IsStadiumAdvertisingSlotAvailable()
    {
        for (int i = 0; i < GetNumStadiumAdvertisingSlots(); i++)
        {
            if (_stadiumAdvertisingIds[i] == -1)
            {
                return true;
            }
        }
        return false;
    }

    public int GetStadiumAdvertisingSlotsAvailable()
    {
        int num = 0;
        for (int i = 0; i < GetNumStadiumAdvertisingSlots(); i++)
        {
            if (_stadiumAdvertisingIds[i] == -1)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Empties every slot, premium ones included, and zeroes their stored revenue.
    /// </summary>
    public void ClearAllAdvertiseringSlots()
    {
        for (int i = 0; i < _stadiumAdvertisingIds.Length; i++)
        {
            _stadiumAdvertisingIds[i] = -1;
            _stadiumAdvertisingRevenue[i] = 0;
        }
    }

    /// <summary>
    /// Any other type has no counter and reports 0.
    /// </summary>
    public int GetRemainingPremiumAdvertisingOffers(PremiumAdvertisingType advertisingType)
    {
        switch (advertisingType)
        {
            case PremiumAdvertisingType.ScoreboardPartner:
                return remainingStadiumScoreboardPartnerOffers;
            case PremiumAdvertisingType.DigitalPartner:
                return remainingStadiumDigitalPartnerOffers;
            default:
                return 0;
        }
    }

    public void ReduceRemainingAdvertisingOffers(PremiumAdvertisingType advertisingType)
    {
    }

    /// <summary>
    /// Types without a counter are ignored.
    /// </summary>
    public void SetRemainingAdvertisingOffers(PremiumAdvertisingType advertisingType, int amount)
    {
        switch (advertisingType)
        {
            case PremiumAdvertisingType.ScoreboardPartner:
                remainingStadiumScoreboardPartnerOffers = amount;
                break;
            case PremiumAdvertisingType.DigitalPartner:
                remainingStadiumDigitalPartnerOffers = amount;
                break;
        }
    }

    /// <summary>
    /// Slots past the end report -1, the same as an empty slot.
    /// </summary>
    public int GetStadiumAdvertiser(int slot)
    {
        if (slot >= _stadiumAdvertisingIds.Length)
        {
            return -1;
        }
        return _stadiumAdvertisingIds[slot];
    }

    /// <summary>
    /// Premium types map to entries 8 and 9; the max value and beyond report -1.
    /// </summary>
    public int GetStadiumAdvertiser(PremiumAdvertisingType advertisingType)
    {
        if (advertisingType >= PremiumAdvertisingType.max)
        {
            return -1;
        }
        return GetStadiumAdvertiser(8 + (int)advertisingType);
    }

    public int GetStadiumAdvertiserRevenue(int slot)
    {
        if (slot >= _stadiumAdvertisingRevenue.Length)
        {
            return 0;
        }
        return _stadiumAdvertisingRevenue[slot];
    }

    public int GetStadiumAdvertiserRevenue(PremiumAdvertisingType advertisingType)
    {
        if (advertisingType >= PremiumAdvertisingType.max)
        {
            return 0;
        }
        return GetStadiumAdvertiserRevenue(8 + (int)advertisingType);
    }

    /// <summary>
    /// Overwrites the premium entry even if it is filled and pays the remaining-season value at
    /// once, as UpdateStadiumAdvertiser does.
    /// </summary>
    public void UpdatePremiumStadiumAdvertiser(PremiumAdvertisingType type, int sponsor, int revenue)
    {
        _stadiumAdvertisingIds[8 + (int)type] = sponsor;
        _stadiumAdvertisingRevenue[8 + (int)type] = revenue * DateManager.GetWeeksUntilEndOfSeason();
        RecieveSponshordhipBonus(_stadiumAdvertisingRevenue[8 + (int)type]);
    }

    public int GetPremiumStadiumAdvertiser(PremiumAdvertisingType type)
    {
        return _stadiumAdvertisingIds[8 + (int)type];
    }

    public int GetPremiumStadiumAdvertiserRevenue(PremiumAdvertisingType type)
    {
        return _stadiumAdvertisingRevenue[8 + (int)type];
    }

    /// <summary>
    /// Stores the deal in the private arrays and points the serialized fields at them so both names
    /// keep sharing the same data. A sponsor of -1 clears the slot and stops before any achievement
    /// or news.
    /// </summary>
    public void UpdateSponsorship(SponsorshipType type, int sponsor, int expiryYear, int revenue)
    {
        sponsorshipIds[(int)type] = sponsor;
        sponsorshipExpiryYears[(int)type] = expiryYear;
        sponsorshipRevenueWeekly[(int)type] = revenue;
        _sponsorshipIds = sponsorshipIds;
        _sponsorshipExpiryYears = sponsorshipExpiryYears;
        _sponsorshipRevenueWeekly = sponsorshipRevenueWeekly;
        if (sponsor == -1)
        {
            return;
        }
        if (type != SponsorshipType.NamingRights)
        {
            CheckForSponsorshipAchievements(revenue);
        }
        // Kit and ShirtS deals make the news when the weekly rate times 52 beats the annual base;
        // naming rights compare the stored value with the annual base directly.
        if (type == SponsorshipType.Kit || type == SponsorshipType.ShirtS)
        {
            if (revenue * 52 > GetBaseSponsorshipAmount(type, true))
            {
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.MajorSponorshipDeal, (int)type, null, revenue * 52, 1);
            }
        }
        else if (type == SponsorshipType.NamingRights && revenue > GetBaseSponsorshipAmount(type, true))
        {
            Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.MajorSponorshipDeal, (int)type, null, revenue, 1);
        }
    }

    public int GetSponsor(SponsorshipType type)
    {
        return sponsorshipIds[(int)type];
    }

    /// <summary>
    /// A slot still holding the initial -1 year would make DateTime throw, so callers check the
    /// sponsor or year first.
    /// </summary>
    public DateTime GetSponsorExpiry(SponsorshipType type)
    {
        return new DateTime(sponsorshipExpiryYears[(int)type], 6, 30);
    }

    /// <summary>
    /// Weekly sums skip index 5. Annual figures multiply that sum by 52, add a third of the
    /// naming-rights value when that deal has under three years to run, and for the full total add
    /// the stadium advertising revenue, which is already a season amount. A naming-rights request
    /// without annual returns 0.
    /// </summary>
    public int GetSponsorshipRevenue(SponsorshipType type, bool annual)
    {
        int num = 0;
        if (type == SponsorshipType.max)
        {
            for (int i = 0; i < sponsorshipRevenueWeekly.Length; i++)
            {
                if (i != 5)
                {
                    num += sponsorshipRevenueWeekly[i];
                }
            }
        }
        else if (type != SponsorshipType.NamingRights)
        {
            num = sponsorshipRevenueWeekly[(int)type];
        }
        if (annual)
        {
            if (num > 0)
            {
                num *= 52;
            }
            // Weekly sums of 3,000, a stored naming value of 900,000 and 15,000 in advertising
            // give 156,000 + 300,000 + 15,000 = 471,000 for the full annual total.
            if ((type == SponsorshipType.NamingRights || type == SponsorshipType.max) && GetSponsor(SponsorshipType.NamingRights) != -1)
            {
                int year = DateManager.GetEndOfSeasonDate().Year;
                if (GetSponsorExpiry(SponsorshipType.NamingRights).Year - year < 3)
                {
                    num += sponsorshipRevenueWeekly[5] / 3;
                }
            }
            if (type == SponsorshipType.max)
            {
                for (int j = 0; j < _stadiumAdvertisingRevenue.Length; j++)
                {
                    num += _stadiumAdvertisingRevenue[j];
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Hands the five regular slots a random sponsor at base weekly revenue and shares out five
    /// expiry years among them, so their deals end in different seasons. Before June three end this
    /// year and two next; later, four end next year and one the year after.
    /// </summary>
    public void SetSponsorsForNewManager()
    {
        int[] array;
        int year = DateManager.GetDate().Year;
        if (DateManager.GetDate().Month < 6)
        {
            array = new int[5]
            {
                year,
                year,
                year,
                year + 1,
                year + 1
            };
        }
        else
        {
            array = new int[5]
            {
                year + 1,
                year + 1,
                year + 1,
                year + 1,
                year + 2
            };
        }
        for (int i = 0; i < sponsorshipIds.Length; i++)
        {
            if (i != 5)
            {
                // The range top is exclusive and shrinks as entries are used, so each pick lands
                // on one of the still-unused years, which the walk below finds by skipping entries
                // marked -1.
                int num = UnityEngine.Random.Range(0, array.Length - i);
                int num2 = 0;
                for (int j = 0; j < array.Length; j++)
                {
                    if (array[j] != -1)
                    {
                        if (num == num2)
                        {
                            UpdateSponsorship((SponsorshipType)i, SponsorshipManager.GenerateRandomSponsor(_parentClub), array[j], GetBaseSponsorshipAmount((SponsorshipType)i, false));
                            array[j] = -1;
                            break;
                        }
                        num2++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fanbase plus 200,000, doubled, times 8.5 minus the league tier, times half the stadium tier.
    /// 100,000 fans in tier 1 with stadium tier 4 give 9,000,000 a year, of which the scoreboard
    /// deal is 5% (450,000) and the digital one 3% (270,000); other types return the whole figure.
    /// </summary>
    public int GetPremiumSponsorshipAmount(PremiumAdvertisingType type, bool annual)
    {
        float num = (float)(_parentClub.Fanbase + 200000) * 2f * (8.5f - (float)_parentClub.GetTier(false)) * (_parentClub.GetStadiumTier() / 2f);
        if (!annual)
        {
            num /= 52f;
        }
        switch (type)
        {
            case PremiumAdvertisingType.ScoreboardPartner:
                return RoundSponsorship(num * 0.05f);
            case PremiumAdvertisingType.DigitalPartner:
                return RoundSponsorship(num * 0.03f);
            default:
                return RoundSponsorship(num);
        }
    }

    /// <summary>
    /// The base grows with fanbase and falls with financial tier. 50,000 fans, financial tier 1 and
    /// stadium tier 4 give 1,000 + 40,000 = 41,000 a week, so a kit deal is 20% of that, 8,200.
    /// Naming rights use the premium formula instead.
    /// </summary>
    public int GetBaseSponsorshipAmount(SponsorshipType type, bool annual)
    {
        float num = (int)((float)_parentClub.Fanbase / 50f + (float)_parentClub.Fanbase / (float)_parentClub.GetFinancialTier() / (((float)_parentClub.GetFinancialTier() - 0.5f) * 5f) / (float)_parentClub.GetFinancialTier() * (_parentClub.GetStadiumTier() / 2f));
        // Clubs other than the user's have the commercial level built in, since their income comes
        // straight from this figure.
        if (_parentClub != GameController.Instance.GetMyClub())
        {
            num *= _parentClub._staffController.GetCommercialLevel();
        }
        if (annual)
        {
            num *= 52f;
        }
        switch (type)
        {
            case SponsorshipType.Kit:
                return RoundSponsorship(num * 0.2f);
            case SponsorshipType.ShirtS:
                return RoundSponsorship(num * 0.3f);
            case SponsorshipType.Partner1:
                return RoundSponsorship(num * 0.12f);
            case SponsorshipType.Partner2:
                return RoundSponsorship(num * 0.1f);
            case SponsorshipType.Partner3:
                return RoundSponsorship(num * 0.08f);
            case SponsorshipType.NamingRights:
                return GetPremiumSponsorshipAmount(PremiumAdvertisingType.max, annual);
            default:
                return RoundSponsorship(num);
        }
    }

    /// <summary>
    /// Rounds to steps that grow with size: under 200 to tens (187 gives 190), under 1,000 to
    /// fifties (730 gives 750), otherwise to hundreds (12,345 gives 12,300).
    /// </summary>
    private int RoundSponsorship(float sponsorship)
    {
        if (sponsorship < 200f)
        {
            sponsorship = Mathf.Round(sponsorship / 10f) * 10f;
            return (int)sponsorship;
        }
        if (sponsorship < 1000f)
        {
            sponsorship = Mathf.Round(sponsorship / 50f) * 50f;
            return (int)sponsorship;
        }
        sponsorship = Mathf.Round(sponsorship / 100f) * 100f;
        return (int)sponsorship;
    }

    /// <summary>
    /// Runs through all six sponsorship slots each day. Exactly seven days before a regular deal
    /// ends it mails a renewal or a refusal; on the expiry day it clears the slot and starts new
    /// offers; and an empty regular slot gets fresh offers on 3 July.
    /// </summary>
    public void CheckSponsorshipRenewals()
    {
        for (int i = 0; i < 6; i++)
        {
            int sponsor = GetSponsor((SponsorshipType)i);
            if (sponsor != -1)
            {
                // A negative expiry year, such as the initial -1, is skipped so GetSponsorExpiry
                // is never asked to build an impossible date.
                if (sponsorshipExpiryYears[i] < 0)
                {
                    continue;
                }
                DateTime sponsorExpiry = GetSponsorExpiry((SponsorshipType)i);
                Staff staffMember = _parentClub.GetStaffMember(StaffType.CommercialManager);
                string from;
                if (staffMember != null)
                {
                    from = staffMember.Name;
                }
                else
                {
                    from = I2.Loc.ScriptLocalization.Commercial_Manager;
                }
                // Whole days until 30 June of the expiry year; past dates give negative values,
                // which no branch acts on.
                int days = (sponsorExpiry - DateManager.GetDate()).Days;
                if (days > 0 && i != 5)
                {
                    if (7 == days)
                    {
                        GetBaseSponsorshipAmount((SponsorshipType)i, true);
                        // Finishing more than six places below the expected rank ends the deal;
                        // any place below expected offers 80% of the weekly rate, otherwise 110%.
                        // At 1,000 a week that is 800 or 1,100, for one or two years since the
                        // range top is exclusive.
                        if (_parentClub.GetCurrentRank() > _parentClub.ExpectedRank + 6)
                        {
                            MailManager.AddMail(Mail.MailType.SponsorNoRenewal, from, 7, 0, -1, null, null, _parentClub, i, null, sponsor);
                        }
                        else if (_parentClub.GetCurrentRank() > _parentClub.ExpectedRank)
                        {
                            float num = (float)GetSponsorshipRevenue((SponsorshipType)i, false) * 0.8f;
                            num = RoundSponsorship(num);
                            MailManager.AddMail(Mail.MailType.SponsorRenewal, from, 2, 0, 0, null, null, _parentClub, i, null, (int)num, UnityEngine.Random.Range(1, 3));
                        }
                        else
                        {
                            float num2 = (float)GetSponsorshipRevenue((SponsorshipType)i, false) * 1.1f;
                            num2 = RoundSponsorship(num2);
                            MailManager.AddMail(Mail.MailType.SponsorRenewal, from, 2, 0, 0, null, null, _parentClub, i, null, (int)num2, UnityEngine.Random.Range(1, 3));
                        }
                    }
                }
                else if (days == 0)
                {
                    // The cleared slot keeps the current year as its expiry. Naming rights get no
                    // mail or new offers; their offer counter is set to zero.
                    UpdateSponsorship((SponsorshipType)i, -1, DateManager.GetDate().Year, 0);
                    if (i != 5)
                    {
                        MailManager.AddMail(Mail.MailType.SponsorshipExpired, from, 7, 0, -1, null, null, _parentClub, i, null, sponsor);
                        GenerateNewSponsorshipOffers((SponsorshipType)i);
                    }
                    else
                    {
                        remainingStadiumNamingRightsOffers = 0;
                    }
                }
            }
            else
            {
                DateTime d = new DateTime(DateManager.GetDate().Year, 7, 3);
                if ((d - DateManager.GetDate()).Days == 0 && i != 5)
                {
                    GenerateNewSponsorshipOffers((SponsorshipType)i);
                }
            }
        }
    }

    /// <summary>
    /// Offer counts rise with the commercial manager's rating: 5 to 7 at 85 or more, 4 to 6 at 70,
    /// 3 to 5 at 55 and 2 to 4 below that. Without a manager no offers are made.
    /// </summary>
    private void GenerateNewSponsorshipOffers(SponsorshipType type)
    {
        int numOffers;
        Staff staffMember = _parentClub.GetStaffMember(StaffType.CommercialManager);
        if (staffMember != null)
        {
            if (staffMember.Rating >= 85)
            {
                numOffers = UnityEngine.Random.Range(5, 8);
            }
            else if (staffMember.Rating >= 70)
            {
                numOffers = UnityEngine.Random.Range(4, 7);
            }
            else if (staffMember.Rating >= 55)
            {
                numOffers = UnityEngine.Random.Range(3, 6);
            }
            else
            {
                numOffers = UnityEngine.Random.Range(2, 5);
            }
            int sponsorId = SponsorshipManager.GenerateRandomSponsor(_parentClub);
            CreateSponsorOffer(type, sponsorId, numOffers, false, 0);
        }
    }

    /// <summary>
    /// The board expects 15% above the base contract amount.
    /// </summary>
    public float GetBoardExpectations(SponsorshipType type)
    {
        return (float)GetBaseAmountForNewContract(type) * 1.15f;
    }

    /// <summary>
    /// The manager's rating lead over the club, doubled and clamped to 25 either way, scales the
    /// weekly base between 0.75 and 1.25: a lead of 10 gives 1.2. It reads the manager's rating
    /// directly, so a commercial manager must exist.
    /// </summary>
    public int GetBaseAmountForNewContract(SponsorshipType type)
    {
        Staff staffMember = _parentClub.GetStaffMember(StaffType.CommercialManager);
        float num = GetBaseSponsorshipAmount(type, false);
        float num2 = staffMember.Rating - _parentClub.GetClubRating();
        num2 *= 2f;
        num2 = Mathf.Clamp(num2, -25f, 25f);
        num2 += 100f;
        num2 /= 100f;
        return (int)(num * num2);
    }

    /// <summary>
    /// Offers are only made for the user's club. The amount is the base contract value plus a
    /// random 0% to 30%, then rounded.
    /// </summary>
    public void CreateSponsorOffer(SponsorshipType type, int startSponsor, int numOffers, bool finalOffer, int mailDelay = 0)
    {
        if (GameController.Instance.GetMyClub() == null || GameController.Instance.GetMyClub() != _parentClub)
        {
            return;
        }
        Staff staffMember = _parentClub.GetStaffMember(StaffType.CommercialManager);
        float baseAmountForNewContract = GetBaseAmountForNewContract(type);
        float num = UnityEngine.Random.Range(0f, 0.3f);
        float num2 = baseAmountForNewContract + baseAmountForNewContract * num;
        num2 = RoundSponsorship(num2);
        // A final offer is signed at once at the plain base amount, with the deal ending next
        // year.
        if (finalOffer)
        {
            num2 = RoundSponsorship(baseAmountForNewContract);
            _parentClub._financeController.UpdateSponsorship(type, startSponsor, DateManager.GetDate().Year + 1, (int)num2);
            MailManager.AddMail(Mail.MailType.SponsorOfferFinal, staffMember.Name, 2, mailDelay, -1, null, null, _parentClub, (int)type, null, startSponsor, (int)num2, 1);
            return;
        }
        // An offer counts as good when it reaches the board's 115%: with a base of 10,000 the
        // offer lies between 10,000 and 13,000 and needs 11,500.
        if (num2 >= GetBoardExpectations(type))
        {
            MailManager.AddMail(Mail.MailType.SponsorOfferGood, staffMember.Name, 2, mailDelay, 0, null, null, _parentClub, (int)type, null, startSponsor, (int)num2, UnityEngine.Random.Range(1, 3), numOffers);
            return;
        }
        MailManager.AddMail(Mail.MailType.SponsorOfferNotGood, staffMember.Name, 2, mailDelay, 0, null, null, _parentClub, (int)type, null, startSponsor, (int)num2, UnityEngine.Random.Range(1, 3), numOffers);
    }

    /// <summary>
    /// The board's target is 20% above the base sponsorship amount.
    /// </summary>
    public int GetBoardSponsorshipExpectations(SponsorshipType type, bool annual)
    {
        float num = GetBaseSponsorshipAmount(type, annual);
        num *= 1.2f;
        return RoundSponsorship(num);
    }

    /// <summary>
    /// Moves the amount from transfer to wage budget even if it exceeds what remains.
    /// </summary>
    public void AcceptEmergencyWageBudgetIncreaseRequest(float emergencyAmount)
    {
        TransferToWageBudget((int)emergencyAmount, true);
    }

    public bool CanAffordWageBudgetIncrease()
    {
        if (!GetNewBudgetsIfWageIncreaseRequestAccepted(out int _, out int _))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Moves exactly the gap between the proposed and the current total wage budget, then counts
    /// the request, which makes the next proposal smaller.
    /// </summary>
    public void AcceptWageBudgetIncreaseRequest()
    {
        GetNewBudgetsIfWageIncreaseRequestAccepted(out int newWageBudget, out int _);
        int amount = newWageBudget - GetTotalWageBudget();
        TransferToWageBudget(amount, true);
        DataManager.Instance.CurrentUser.NumberWageBudgetRequests++;
    }

    /// <summary>
    /// Weekly overspend times weeks left is the shortfall: -2,000 a week over 20 weeks needs
    /// 40,000. It moves only when the transfer budget after withheld funds is strictly larger, and
    /// a club under budget gets false.
    /// </summary>
    public bool ForceWageBudgetIncreaseWhenOverBudget()
    {
        int num = GetRemainingWageBudget(true) * DateManager.GetWeeksUntilEndOfSeason();
        num *= -1;
        if (num < 0)
        {
            return false;
        }
        if (num < GetRemainingTransferBudget(true))
        {
            TransferToWageBudget(num, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Covers a negative remaining transfer budget from the wage surplus for the rest of the
    /// season. A 50,000 shortfall needs a surplus of at least 50,000: 1,000 a week for 20 weeks
    /// fails, 3,000 a week moves 50,000.
    /// </summary>
    public bool ForceTransferBudgetIncreaseWhenOverBudget()
    {
        int num = GetRemainingTransferBudget(true);
        num *= -1;
        if (num < 0)
        {
            return false;
        }
        int num2 = GetRemainingWageBudget(true) * DateManager.GetWeeksUntilEndOfSeason();
        if (num2 < 0)
        {
            return false;
        }
        if (num2 >= num)
        {
            int amount = Mathf.Min(num, num2);
            WageToTransferBudget(amount);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each earlier request lowers the terms. The first offers up to half the remaining transfer
    /// budget, spread weekly, with at least 5% and at most 12% of the weekly wage budget; later
    /// ones use 30% with 5%-8% and then 4%-6%. After three requests no increase is offered.
    /// </summary>
    public bool GetNewBudgetsIfWageIncreaseRequestAccepted(out int newWageBudget, out int newTransferBudget)
    {
        float num3;
        float num4;
        float num;
        switch (DataManager.Instance.CurrentUser.NumberWageBudgetRequests)
        {
            case 0:
                num = 0.5f;
                num4 = 0.05f;
                num3 = 0.12f;
                break;
            case 1:
                num = 0.3f;
                num4 = 0.05f;
                num3 = 0.08f;
                break;
            case 2:
                num = 0.3f;
                num4 = 0.04f;
                num3 = 0.06f;
                break;
            default:
                newWageBudget = GetTotalWageBudget();
                newTransferBudget = TransferBudget;
                return false;
        }
        float num2 = GetRemainingTransferBudget(true);
        float num5 = (float)GetTotalWageBudget() / 52f;
        float num6 = DateManager.GetWeeksUntilEndOfSeason();
        int num7;
        // With 1,000,000 left, 20 weeks and a 50,000 weekly budget, the first request offers
        // 25,000 a week, above the 6,000 cap, so 120,000 moves. With 200,000 left it offers 5,000,
        // between floor and cap, giving 100,000. With 60,000 left it offers 1,500, below the 2,500
        // floor, and the method returns false.
        float num8 = num2 * num / num6;
        num4 *= num5;
        num3 *= num5;
        if (num8 > num3)
        {
            num7 = (int)Utils.RoundToSignificantFigure(num3 * num6);
            newWageBudget = GetTotalWageBudget() + num7;
            newWageBudget /= 52;
            newWageBudget = (int)Utils.RoundToSignificantFigure(newWageBudget);
            newWageBudget *= 52;
            newTransferBudget = TransferBudget - num7;
            return true;
        }
        if (num8 > num4)
        {
            num7 = (int)Utils.RoundToSignificantFigure(num8 * num6);
            newWageBudget = GetTotalWageBudget() + num7;
            newWageBudget /= 52;
            newWageBudget = (int)Utils.RoundToSignificantFigure(newWageBudget);
            newWageBudget *= 52;
            newTransferBudget = TransferBudget - num7;
            return true;
        }
        newWageBudget = GetTotalWageBudget();
        newTransferBudget = TransferBudget;
        return false;
    }

    /// <summary>
    /// From April to 7 June, or when no increase can be afforded, the board grants one and a half
    /// average player wages only if fewer than 19 players are available, otherwise it refuses.
    /// Outside that window it mails the computed proposal. Both request paths record the current
    /// month as the month of the request.
    /// </summary>
    public void RequestWageBudgetIncrease()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            string from = Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board);
            bool flag = false;
            if ((DateManager.GetDate().Month > 3 && DateManager.GetDate().Month < 6) || (DateManager.GetDate().Month == 6 && DateManager.GetDate().Day < 8))
            {
                flag = true;
            }
            int newWageBudget2;
            int newTransferBudget2;
            if (flag || !myClub._financeController.CanAffordWageBudgetIncrease())
            {
                if (myClub._squadController.GetAvailablePlayerCount() < 19)
                {
                    int num2 = (int)Utils.RoundToSignificantFigure((float)myClub._financeController.GetAveragePlayerWageBill() * 1.5f);
                    int num3 = GetTotalWageBudget() + num2;
                    MailManager.AddMail(Mail.MailType.WageBudgetIncreaseRequest, from, 7, 0, 0, null, null, GameController.Instance.GetMyClub(), num3 / 52, null, num2, 1);
                    DataManager.Instance.CurrentUser.BudgetChangedRequested = DateManager.GetDate().Month;
                    DataManager.Instance.CurrentUser.BudgetChangedPreviously = 1;
                }
                else
                {
                    MailManager.AddMail(Mail.MailType.BudgetIncreaseRequestRefused, from, 7, 0, -1, null, null, GameController.Instance.GetMyClub(), 0, null);
                }
            }
            else
            {
                myClub._financeController.GetNewBudgetsIfWageIncreaseRequestAccepted(out newWageBudget2, out newTransferBudget2);
                int num4 = myClub._financeController.TransferBudget - newTransferBudget2;
                MailManager.AddMail(Mail.MailType.WageBudgetIncreaseRequest, from, 7, 0, 0, null, null, GameController.Instance.GetMyClub(), newWageBudget2 / 52, null, num4);
                DataManager.Instance.CurrentUser.BudgetChangedRequested = DateManager.GetDate().Month;
                DataManager.Instance.CurrentUser.BudgetChangedPreviously = 1;
            }
        }
    }

    /// <summary>
    /// Refused when a request was already made, when budgets cannot rise or inside the April to 7
    /// June window. Otherwise it mails the budgets that a raised expected finish would bring.
    /// </summary>
    public void RequestAllBudgetsIncrease()
    {
        string from = Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board);
        bool flag = false;
        if ((DateManager.GetDate().Month > 3 && DateManager.GetDate().Month < 6) || (DateManager.GetDate().Month == 6 && DateManager.GetDate().Day < 8))
        {
            flag = true;
        }
        if (DataManager.Instance.CurrentUser.BudgetChangedRequested > 0 || !_parentClub._financeController.CanIncreaseBudgets() || flag)
        {
            MailManager.AddMail(Mail.MailType.BudgetIncreaseRequestRefused, from, 7, 0, -1, null, null, GameController.Instance.GetMyClub(), 0, null);
        }
        else
        {
            _parentClub._financeController.GetNewBudgetsIfIncreaseAccepted(out int newWageBudget, out int newTransferBudget);
            MailManager.AddMail(Mail.MailType.AllBudgetsIncreaseRequest, from, 7, 0, 0, null, null, GameController.Instance.GetMyClub(), newWageBudget / 52, null, newTransferBudget, (int)_parentClub.GetNextHighestExpectedFinish());
            DataManager.Instance.CurrentUser.BudgetChangedRequested = DateManager.GetDate().Month;
            DataManager.Instance.CurrentUser.BudgetChangedPreviously = 1;
        }
    }

    /// <summary>
    /// The board funds a seating upgrade only when ticket demand exceeds one and a half times
    /// capacity, the balance is positive and the club can upgrade; the fee is added to the transfer
    /// budget.
    /// </summary>
    public void RequestBudgetIncreaseForSeating()
    {
        if (_parentClub.GetTicketDemand() > (float)_parentClub.GetCapacity(false) * 1.5f && Balance > 0)
        {
            if (_parentClub.CanUpgradeSeating(out int _, out int fee))
            {
                fee = (int)Utils.RoundToSignificantFigure(fee);
                TransferBudget += fee;
                MailManager.AddMail(Mail.MailType.FundsIncreaseCapacity, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, fee, null);
            }
            else
            {
                MailManager.AddMail(Mail.MailType.FundsIncreaseCapacityNo, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, GameController.Instance.GetMyClub(), 0, null);
            }
        }
        else
        {
            MailManager.AddMail(Mail.MailType.FundsIncreaseCapacityNo, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, GameController.Instance.GetMyClub(), 0, null);
        }
    }

    /// <summary>
    /// Applies the raised budgets with no expectation change; AcceptAllBudgetIncreaseRequest below
    /// also moves the expected rank up.
    /// </summary>
    public void GiveAllBudgetBoost()
    {
        GetNewBudgetsIfIncreaseAccepted(out int newWageBudget, out int newTransferBudget);
        WageBudget = newWageBudget;
        TransferBudget = newTransferBudget;
    }

    /// <summary>
    /// Clubs already expected to win or go up get nothing.
    /// </summary>
    public void AcceptAllBudgetIncreaseRequest()
    {
        ExpectedFinish expectedFinish = _parentClub.GetExpectedFinish();
        if (expectedFinish != ExpectedFinish.Promotion && expectedFinish != ExpectedFinish.Win)
        {
            GetNewBudgetsIfIncreaseAccepted(out int newWageBudget, out int newTransferBudget);
            WageBudget = newWageBudget;
            TransferBudget = newTransferBudget;
            _parentClub.ExpectedRank = _parentClub.GetNextHighestExpectedRank();
        }
    }

    /// <summary>
    /// Raises the expectations modifier by 0.05 and rebuilds the wage budget from it. The transfer
    /// budget keeps its current value plus the difference between the formula's new and old
    /// results, so money already moved stays moved. At 1.06 against 1.11 on a formula base of
    /// 410,000 the gain is 20,500.
    /// </summary>
    public void GetNewBudgetsIfIncreaseAccepted(out int newWageBudget, out int newTransferBudget)
    {
        float num = GetExpectationsModifier(_parentClub.GetExpectedFinish());
        int transferBudget = GetTransferBudget(num);
        num += 0.05f;
        newWageBudget = GetWageBudget(num);
        newWageBudget /= 52;
        newWageBudget = (int)Utils.RoundToSignificantFigure(newWageBudget);
        newWageBudget *= 52;
        newTransferBudget = TransferBudget + (GetTransferBudget(num) - transferBudget);
        newTransferBudget = (int)Utils.RoundToSignificantFigure(newTransferBudget);
    }

    /// <summary>
    /// Clubs already only aiming to avoid relegation are left unchanged.
    /// </summary>
    public void AcceptAllBudgetDecreaseRequest()
    {
        if (_parentClub.GetExpectedFinish() != ExpectedFinish.AvoidRelegation)
        {
            GetNewBudgetsIfTargetsLowered(out int newWageBudget, out int newTransferBudget);
            WageBudget = newWageBudget;
            TransferBudget = newTransferBudget;
            _parentClub.ExpectedRank = _parentClub.GetNextLowestExpectedRank();
        }
    }

    /// <summary>
    /// The mirror of GetNewBudgetsIfIncreaseAccepted with the modifier lowered by 0.05, so the
    /// transfer budget falls by the drop in the formula result.
    /// </summary>
    public void GetNewBudgetsIfTargetsLowered(out int newWageBudget, out int newTransferBudget)
    {
        float num = GetExpectationsModifier(_parentClub.GetExpectedFinish());
        int transferBudget = GetTransferBudget(num);
        num -= 0.05f;
        newWageBudget = GetWageBudget(num);
        newWageBudget /= 52;
        newWageBudget = (int)Utils.RoundToSignificantFigure(newWageBudget);
        newWageBudget *= 52;
        newTransferBudget = TransferBudget + (GetTransferBudget(num) - transferBudget);
        newTransferBudget = (int)Utils.RoundToSignificantFigure(newTransferBudget);
    }

    /// <summary>
    /// Health 5 or an expectation of winning or promotion blocks any increase.
    /// </summary>
    public bool CanIncreaseBudgets()
    {
        if (FinancialHealth > 4 || _parentClub.GetExpectedFinish() == ExpectedFinish.Promotion || _parentClub.GetExpectedFinish() == ExpectedFinish.Win)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sums the fanbase of every club in the same country and league tier; a club placed below the
    /// country's lowest league is measured against that lowest league. The sum is scaled by the
    /// financial tier's TV modifier: 2,000,000 fans at financial tier 1 give 3,600,000.
    /// </summary>
    private float GetTVMoney()
    {
        int num = 0;
        List<Club> list;
        if (CompetitionManager.GetLeagueCountForCountry(_parentClub.Country) < _parentClub.GetTier(false))
        {
            list = DataManager.Instance.Clubs.FindAll((Club c) => c.GetTier(false) == CompetitionManager.GetLeagueCountForCountry(_parentClub.Country) && c.Country == _parentClub.Country);
        }
        else
        {
            list = DataManager.Instance.Clubs.FindAll((Club c) => c.GetTier(false) == _parentClub.GetTier(false) && c.Country == _parentClub.Country);
        }
        for (int i = 0; i < list.Count; i++)
        {
            num += list[i].Fanbase;
        }
        return num * GetTVModifier(_parentClub.GetFinancialTier());
    }

    /// <summary>
    /// Weekly wage per fan for the year plus 40% of supplementary and TV money, scaled by health
    /// and expectations. 20,000 fans at tier 2 give 260,000, TV of 1,000,000 adds 400,000, and at
    /// health 3 with modifier 1.06 the result is 699,600.
    /// </summary>
    public int GetWageBudget(float expMod)
    {
        return (int)(((float)_parentClub.Fanbase * GetWageModifier(_parentClub.GetFinancialTier()) * 52f + (_supplementaryMoney + _tvMoney) * 0.4f) * GetFinancialHealthModifier(FinanceController.FinancialHealthMod.Wage, _parentClub) * expMod);
    }

    /// <summary>
    /// Fanbase times the tier's transfer modifier plus 35% of supplementary and TV money, scaled by
    /// health and expectations, plus the funds share. The same club gives 60,000 + 350,000 =
    /// 410,000, then 434,600 at 1.06.
    /// </summary>
    private int GetTransferBudget(float expMod)
    {
        return (int)(((float)_parentClub.Fanbase * GetTransferModifier(_parentClub.GetFinancialTier()) + (_supplementaryMoney + _tvMoney) * 0.35f) * GetFinancialHealthModifier(FinanceController.FinancialHealthMod.Transfer, _parentClub) * expMod) + additionalBudgetFromFunds;
    }

    /// <summary>
    /// Starts from 18 points per step of health above 6 (54 at health 3) and adds terms for annual
    /// net, weekly wage room, transfer room and balance, each per fan and scaled by tier. Net,
    /// transfer and balance terms are clamped. At tier 2 with 20,000 fans, net 100,000, weekly room
    /// 2,000, transfer room 500,000 and balance 1,000,000 the sum is 54 + 5 + 0.2 + 10 + 20 = 89.
    /// </summary>
    public int GetFinancialConfidence()
    {
        float num = (6 - FinancialHealth) * 18;
        float num2 = (float)GetAnnualNet() / (float)_parentClub.Fanbase * ((float)_parentClub.GetTier(true) * 0.5f);
        num2 = Mathf.Clamp(num2, -10f, 10f);
        float num3 = (float)GetRemainingWageBudget(true) / (float)_parentClub.Fanbase * (float)_parentClub.GetTier(true);
        float num4 = (float)GetRemainingTransferBudget(true) / (float)_parentClub.Fanbase * (float)_parentClub.GetTier(true);
        num4 = Mathf.Clamp(num4, -10f, 10f);
        float num5 = (float)Balance / (float)_parentClub.Fanbase * ((float)_parentClub.GetTier(true) * 0.5f);
        num5 = Mathf.Clamp(num5, -15f, 20f);
        return (int)Mathf.Clamp(num + num2 + num3 + num4 + num5, 5f, 99f);
    }

    /// <summary>
    /// Sales are forced when confidence is at or below a cut-off set by board style, from 28 for
    /// style 1 up to 38 for style 5 or any other style. Confidence 35 forces a sale under style 4
    /// but not style 3.
    /// </summary>
    public bool ShouldForceSell()
    {
        if (_parentClub == null)
        {
            return false;
        }
        int num = 38;
        switch (_parentClub.BoardStyle)
        {
            case 1:
                num = 28;
                break;
            case 2:
                num = 32;
                break;
            case 3:
                num = 34;
                break;
            case 4:
                num = 36;
                break;
            case 5:
                num = 38;
                break;
        }
        if (GetFinancialConfidence() <= num)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The health base runs from 1.5 down to 1.0; a custom club adds 0.1 and each investment this
    /// season adds 0.15, 0.1 or 0.05 by type. Health 2 with one billionaire investment gives 1.5.
    /// </summary>
    public float GetWageCapMultiplier()
    {
        float num;
        switch (FinancialHealth)
        {
            case 1:
                num = 1.5f;
                break;
            case 2:
                num = 1.35f;
                break;
            case 3:
                num = 1.25f;
                break;
            case 4:
                num = 1.1f;
                break;
            default:
                num = 1f;
                break;
        }
        if (_parentClub.IsCustomClub())
        {
            num += 0.1f;
        }
        num += (float)DataManager.Instance.CurrentUser.BillionaireInvestmentsThisSeason * 0.15f;
        num += (float)DataManager.Instance.CurrentUser.GlobalInvestmentsThisSeason * 0.05f;
        return num + (float)DataManager.Instance.CurrentUser.MillionaireInvestmentsThisSeason * 0.1f;
    }

    /// <summary>
    /// Shows the part above 1 as a rounded percentage: 1.5 gives "50%".
    /// </summary>
    public string GetWageCapMultiplierText()
    {
        return Mathf.RoundToInt((GetWageCapMultiplier() - 1f) * 100f) + "%";
    }

    /// <summary>
    /// A full year of the current wage bill times the user's bonus rate: a 100,000 weekly bill at
    /// 0.1 gives 520,000.
    /// </summary>
    public int GetEndOfSeasoRewardBonus()
    {
        return (int)((float)GetTotalWageBill(true) * 52f * DataManager.Instance.CurrentUser.hittingTargetBonus);
    }

    /// <summary>
    /// Wages already paid plus the current bill for each remaining week plus the season bonus. On
    /// the end-of-season date itself, with zero weeks left, a full 52 weeks are assumed instead.
    /// </summary>
    public int GetProjectedAnnualWage()
    {
        int num = DateManager.GetWeeksUntilEndOfSeason();
        if (num == 0 && DateManager.GetDate() == DateManager.GetEndOfSeasonDate())
        {
            num = 52;
        }
        return _netWageCosts + GetTotalWageBill(true) * num + GetEndOfSeasoRewardBonus();
    }

    /// <summary>
    /// The type selects which table GetFinancialHealthModifier uses; Development has none and
    /// always yields 1.
    /// </summary>
    public enum FinancialHealthMod
    {
        Wage = 0,
        Transfer = 1,
        TransferReinvest = 2,
        Development = 3
    }

    /// <summary>
    /// Each type has its own multiple of the base investment, its own fanbase and wage-cap effect
    /// and its own message in ClubInvestment.
    /// </summary>
    public enum InvestmentType
    {
        Billionaire = 0,
        Global = 1,
        Local = 2,
        Supporters = 3,
        Celebrity = 4,
        MultiMillionaire = 5
    }
}
