/*
 * Holds the human manager's whole profile: names and avatar, coin balance, reputation and coaching
 * rating, board, fan and manager confidence gauges, many once-per-period message counters,
 * contract and pay, match records and retraining timers. It persists two ways. Newtonsoft JSON
 * with opt-in members is written to User.txt by SaveClassObject and read back by LoadUser. A
 * hand-packed byte layout is written by Serialize and read by Deserialize, which must visit the
 * same fields in the same order and widths, with the newest tail gated by saveVersion. Reputation
 * changes go through AdjustReputation, which scales them by club rating, caps them, awards free
 * coaching badges and raises ReputationChanged; coin changes through AddCoins and SpendCoins raise
 * BalanceChanged. Badge changes through UpgradeToLevel and AdjustManagerialRating raise
 * BadgeChanged and store the level in PlayerPrefs, and the nested ClubRecord keeps win, draw and
 * loss tallies.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using System.Globalization;

using System.Linq;
using UnityEngine.SceneManagement;
using I2.Loc;
using UnityEngine.EventSystems;

/// <summary>
/// JSON is opt-in, so only members marked JsonProperty reach User.txt. That leaves
/// _retrainingTimers, trophiesWon and contractExpiry to travel only in the byte layout, and the
/// events and runtime flags are never persisted.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class CSDUser
{
    /// <summary>
    /// Private but opted into JSON. It changes through AddCoins, SpendCoins and
    /// OverrideCoinBalance, and Deserialize adds the stored value onto it rather than assigning it.
    /// </summary>
    [JsonProperty] private int _coins;

    // Records
    [JsonProperty]
    public int _leagueTitles = 0;
    [JsonProperty]
    public int _cupWins = 0;

    [JsonProperty]
    public int _promotions = 0;
    [JsonProperty]
    public int _relegations = 0;
    [JsonProperty]
    public int playerSales = 0;
    [JsonProperty]
    public int playerPurchases = 0;

    [JsonProperty]
	public int repBoosts = 0;

    /// <summary>
    /// Null is tolerated here. Serialize, Deserialize and AddResultToRecords each create these
    /// records on demand, and AddResultToRecords also Resets them to today's date and the current
    /// club.
    /// </summary>
    [JsonProperty]
    public ClubRecord _currentManagerRecords; //Wins, Draws, Losses
    [JsonProperty]
    public ClubRecord _currentClubRecords;    //Wins, Draws, Losses
    [JsonProperty]
    public ClubRecord _allTimeRecords;        //Wins, Draws, Losses
    [JsonProperty]
    public List<ClubRecord> _playerClubRecords;    //A list of all clubs this user tenured.

    [JsonProperty]
    public int currentAgent = -1;

	[JsonProperty]
	public Country _prefCountry = Country.England;

	[JsonProperty]
	public int CustomClub = -1000;

	[JsonProperty]
	public List<ConstructionJob> constructionJobs = new List<ConstructionJob>();

    [JsonProperty]
	public TargetsController targets = new TargetsController();

	[JsonProperty]
    public int uefaWinner = 38;

	[JsonProperty]
    public int champsWinner = 43;

    [JsonProperty]
	public Dictionary<string,int> domCupWinners = new Dictionary<string, int>();


    /// <summary>
    /// Backing field for GatePrice and not persisted itself; 0 counts as unset and the getter turns
    /// it into 100.
    /// </summary>
    private int 		gatePrice;
	/// <summary>
	/// Medium equals the default GatePrice of 100, and the other members step 10 apart on either
	/// side of it.
	/// </summary>
	public enum GatePriceEnum
	{
		VeryLow = 80,
		Low = 90,
		Medium = 100,
		High = 110,
		VeryHigh = 120
	}

	/// <summary>
	/// Backing fields for the confidence properties further down. The Adjust methods change these
	/// directly and clamp them to 0..100, while the property setters do no clamping.
	/// </summary>
	private float 	fansConfidenceInYou;
	private float    fansConfidenceInManager;
	private float    boardConfidenceInYou;
	private float    boardConfidenceInFinances;
	private float    boardConfidenceInManager;
	private float    boardMorale;

	/// <summary>
	/// Raised only when a call to AdjustReputation runs to the end; the early returns at the club
	/// cap skip it.
	/// </summary>
	public System.Action ReputationChanged;
	/// <summary>
	/// Running total of coins added with storeBackup since the last SaveClassObject. It is mirrored
	/// into PlayerPrefs under AdditionalCoins and zeroed on save.
	/// </summary>
	private int	_additionalCoins;

	/// <summary>
	/// Static, so purchases can be queued before any user object exists; Initialise grants them and
	/// clears the list.
	/// </summary>
	private static List<string> _unawardedPurchases = new List<string>();


	// use a bool array for compressed on-off message flags
	[JsonProperty]
	public bool[] achievementAwardGiven = new bool[100];
	/// <summary>
	/// Always written as 100 length-prefixed strings, empty slots included, so this array takes at
	/// least 200 bytes of a save.
	/// </summary>
	[JsonProperty]
	public string[] competitionNames = new string[100];

	/// <summary>
	/// Four floats, 16 bytes, in the byte layout. The loops follow the array length, so resizing it
	/// changes the format.
	/// </summary>
	[JsonProperty]
	public float[] agentConfidenceInYou = new float[4];

	[JsonIgnore] private int paidToApproachPlayerStaff; //Used as a confirmation that you will pay a boost for Agent Connection.

	/// <summary>
	/// Runtime flag only, set and read through SetFiredFromJob and GetFiredFromJob. It is saved in
	/// neither format.
	/// </summary>
	[JsonIgnore] private bool firedFromJob = false;

	[JsonIgnore]
	public System.Action BalanceChanged;
    [JsonIgnore]
    public System.Action BadgeChanged;


    [JsonProperty]
    public string _firstName { get; set; }
    [JsonProperty]
    public string _lastName { get; set; }
    [JsonProperty]
    public string _nationality { get; set; }
    /// <summary>
    /// Serialize and SaveClassObject overwrite this with the current game date in M/d/yyyy form
    /// before writing.
    /// </summary>
    [JsonProperty]
    public string _gameDate { get; set; }
    [JsonProperty]
    public int _avatar { get; set; }
    [JsonProperty]
    public int _club { get; set;}
    [JsonProperty]
    public int _clubBadge { get; set;}
    [JsonProperty]
    public int _wage { get; set; }
    /// <summary>
    /// Contract end year. It is not marked for JSON, so after LoadUser it holds the year parsed
    /// from contractExpiryDate, or 0 when that string is empty or does not parse. The byte layout
    /// stores it directly.
    /// </summary>
    public int contractExpiry { get; set; }
    [JsonProperty]
    public int coachingLevel { get; set; }
    [JsonProperty]
    public int experience { get; set; }
    /// <summary>
    /// Drives GetCoachingLevel. UpgradeToLevel caps it at 99 and AdjustManagerialRating and
    /// GetRating cap it at 100, while Deserialize never lowers it.
    /// </summary>
    [JsonProperty]
    public int managerialRating { get; set; }
    [JsonProperty]
	public float reputation { get; set; }
    [JsonProperty]
    public float FansConfidenceInYou { get => fansConfidenceInYou; set { fansConfidenceInYou = value;} }
    [JsonProperty]
    public float FansConfidenceInManager { get => fansConfidenceInManager; set { fansConfidenceInManager = value;} }
    [JsonProperty]
    public float BoardConfidenceInYou { get => boardConfidenceInYou; set { boardConfidenceInYou = value; } }
    [JsonProperty]
    public float BoardConfidenceInFinances { get => boardConfidenceInFinances; set { boardConfidenceInFinances = value; } }
    [JsonProperty]
    public float BoardConfidenceInManager { get => boardConfidenceInManager; set { boardConfidenceInManager = value; } }
    [JsonProperty]
    public int BoardConfidenceInStaff { get; set; }
	[JsonProperty]
	public float BoardMorale { get => boardMorale; set { boardMorale = value; } }
	[JsonProperty]
	public float BoardMoraleChange { get; set; }
	[JsonProperty]
	public int ManagerConfidenceInYou { get; set; }
	[JsonProperty]
	public int ManagerConfidenceInSquad { get; set; }
	[JsonProperty]
	public int ManagerConfidenceInStaff { get; set; }
	[JsonProperty]
	public int ManagerConfidenceInTransfers { get; set; }
	[JsonProperty]
	public int ManagerConfidenceInTrainingFacilities { get; set; }
	/// <summary>
	/// A stored 0, whether on a fresh object or after a load, is turned into 100 on the first read.
	/// </summary>
	[JsonProperty]
	public int GatePrice { get { if (gatePrice == 0) { gatePrice = 100; } return gatePrice; } set { gatePrice = value;} }
	[JsonProperty]
	public int ConfidenceInManagerQuestioned { get; set; }
	[JsonProperty]
	public int LastBoardActionOnManager { get; set; }
	[JsonProperty]
	public bool ManagerHiredMidSeason { get; set; }
	[JsonProperty]
	public bool ManagerRequestedSupport { get; set; }
	[JsonProperty]
	public int LastSquadMoraleMessage { get; set; }
	[JsonProperty]
	public int LastManagerMoraleMessage { get; set; }
	[JsonProperty]
	public int BudgetChangedRequested { get; set; }
	[JsonProperty]
	public int BudgetChangedPreviously { get; set; }
	[JsonProperty]
	public int NumberWageBudgetRequests { get; set; }
	[JsonProperty]
	public int FacilitiesMessageShown { get; set; }
	[JsonProperty]
	public int PlayerStyleMessageShown { get; set; }
	[JsonProperty]
	public int SquadMoraleMessageShown { get; set; }
	[JsonProperty]
	public int CoachDoesntSuitManagerMessageShown { get; set; }
	[JsonProperty]
	public int PlayerLikesManagerMessageShown { get; set; }
	[JsonProperty]
	public int PlayerDoesntLikeCoachMessageShown { get; set; }
	[JsonProperty]
	public int PlayerLikesCoachMessageShown { get; set; }
	[JsonProperty]
	public int PlayerDoesntLikeTrainingGroundMessageShown { get; set; }
	[JsonProperty]
	public int PlayerLikesManagerStyleMessageShown { get; set; }
	[JsonProperty]
	public int PlayerSquadNotGoodEnoughMessageShown { get; set; }
	[JsonProperty]
	public int PlayerSpecialistTrainingMessageShown { get; set; }
	[JsonProperty]
	public sbyte PreferredPlaystyle { get; set; }
	[JsonProperty]
	public float hittingTargetBonus { get; set; }
	[JsonProperty]
	public int DaysOverBudget { get; set; }
	[JsonProperty]
	public int OverBudgetMessageShown { get; set; }
	[JsonProperty]
	public int TrainingCampMessageShown { get; set; }
	[JsonProperty]
	public int NeedToPlayMoreMessageShown { get; set; }
	[JsonProperty]
	public int ManagerFacilitiesMessageShown { get; set; }
	[JsonProperty]
	public int ScoutReportMessageShown { get; set; }
	[JsonProperty]
	public int LastManagerStaffCheck { get; set; }
	[JsonProperty]
	public int ForceManagerToMatchYourPlayStyle { get; set; }
	[JsonProperty]
	public int ForceCoachToMatchYourPlayStyle { get; set; }
	[JsonProperty]
	public int PendingPreMatchQuestion { get; set; }
	[JsonProperty]
	public int PendingPreMatchParam { get; set; }
	[JsonProperty]
	public int PreMatchGeneral2Asked { get; set; }
	[JsonProperty]
	public int PreMatchGeneral3Asked { get; set; }
	[JsonProperty]
	public int PreMatchLowPlayerMorale1Asked { get; set; }
	[JsonProperty]
	public int PreMatchLowPlayerMorale2Asked { get; set; }
	[JsonProperty]
	public int PreMatchBoardConfInManager2Asked { get; set; }
	[JsonProperty]
	public int PreMatchBoardConfInManager1Asked { get; set; }
	[JsonProperty]
	public int PreMatchFansConfInYouAsked { get; set; }
	[JsonProperty]
	public int PreMatchBoardConfAsked { get; set; }
	[JsonProperty]
	public int PreMatchFansConfInManager1Asked { get; set; }
	[JsonProperty]
	public int PreMatchFansConfInManager2Asked { get; set; }
	[JsonProperty]
	public int PendingNewsPaperHeadline { get; set; }
	[JsonProperty]
	public int PendingNewsIntPaperParam1 { get; set; }
	[JsonProperty]
	public int PendingNewsIntPaperParam2 { get; set; }
	[JsonProperty]
	public string PendingNewsStringPaperParam1 { get; set; }
	[JsonProperty]
	public int PendingNewsDayIdx { get; set; }
	[JsonProperty]
	public int UpgradeCoachingBadgeMsgShown { get; set; }
	[JsonProperty]
	public int ManagerBemoansInjuriesHeadline { get; set; }
	[JsonProperty]
	public int FansBooManagerHeadline { get; set; }
	[JsonProperty]
	public int LowCoinsMessageShown { get; set; }
	[JsonProperty]
	public bool HitTargets { get; set; }
	[JsonProperty]
	public bool FinanceSuitableForJobOffers { get; set; }
	[JsonProperty]
	public int FanbaseBoostRequestShown { get; set; }
	[JsonProperty]
	public int UpgradeStadiumFacilitiesRequestShown { get; set; }
	[JsonProperty]
	public bool DailyBonusStarted { get; set; }
	[JsonProperty]
	public string lastSaveDate { get; set; }
	[JsonProperty]
	public int TrainingFocus { get; set; }
	[JsonProperty]
	public int PreMatchManagerMoraleQuestioned { get; set; }
	[JsonProperty]
	public bool RelegationFearsAdmitted { get; set; }
	[JsonProperty]
	public int FansUnhappyWithTicketAvailabilityShown { get; set; }
	[JsonProperty]
	public int GamesTicketWhereDamandExceededAvailability { get; set; }
	[JsonProperty]
	public int BoringFootballHeadline { get; set; }
	[JsonProperty]
	public int PoorStyleNotPassingHeadline { get; set; }
	[JsonProperty]
	public int PoorStyleNotLongBallDirectHeadline { get; set; }
	[JsonProperty]
	public bool ManagerPerfomancePraised { get; set; }
	[JsonProperty]
	public bool ManagerImprovementDemanded { get; set; }
	[JsonProperty]
	public int BillionaireInvestmentsThisSeason { get; set; }
	[JsonProperty]
	public bool RelegatedLastSeason { get; set; }
	[JsonProperty]
	public int ConsecutiveDaysPlayed { get; set; }
	[JsonProperty]
	public int SportsScientistMsgShown { get; set; }
	[JsonProperty]
	public int ScoutReqHireMsgShown { get; set; }
	[JsonProperty]
	public int U23NeedplayersMsgShown { get; set; }
	[JsonProperty]
	public int U23Loanplayers { get; set; }
	[JsonProperty]
	public int LastPromotionYear { get; set; }
	[JsonProperty]
	public int PlayersSigned { get; set; }
	[JsonProperty]
	public int ManagerUnhappyAtYouMsgShown { get; set; }
	[JsonProperty]
	public bool ManagerQuitThreatInterferenceIssued { get; set; }
	[JsonProperty]
	public int TeamMeddlingCostToDate { get; set; }
	[JsonProperty]
	public int SquadRatingAtStartOfTransferWindow { get; set; }
	[JsonProperty]
	public int FansWantYouSackedHeadline { get; set; }
	[JsonProperty]
	public bool BoardTakenOver { get; set; }
	[JsonProperty]
	public int agentContractExpireYear { get; set; }
	[JsonProperty]
	public int monthlyWage { get; set; }
	[JsonProperty]
	public int winBonus { get; set; }
	[JsonProperty]
	public int hitTargetBonus { get; set; }
	[JsonProperty]
	public bool restPlayersForNextMatch { get; set; }
	[JsonProperty]
	public bool playingAnyClubMode { get; set; }
	[JsonProperty]
	public int trainingIntensity { get; set; }

	/// <summary>
	/// Not opted into JSON, so timers survive only in the byte layout, where each entry packs into
	/// 5 bytes.
	/// </summary>
	public List<PlayerRetrainingTimer>	_retrainingTimers	= new List<PlayerRetrainingTimer>();
	[JsonProperty]
	public int	PendingPhoneCall { get; set; }
	[JsonProperty]
	public bool	PromotedAssistantManagerToManager { get; set; }
	[JsonProperty]
	public int AssistantManagerRestoreRating { get; set; }
	/// <summary>
	/// Not opted into JSON. IncreaseCupWins and IncreaseLeagueTitles append to it, and the byte
	/// layout keeps it with a one-byte count.
	/// </summary>
	public List<TrophiesWon> trophiesWon = new List<TrophiesWon>();

	[JsonProperty]
	public int PlayerMoansAboutTrainingMsgShown { get; set; }
	[JsonProperty]
	public int SportsScientistTrainingAdviceMsgShown { get; set; }
	[JsonProperty]
	public int U23OpponentClubID { get; set; }
	[JsonProperty]
	public bool AnyClubModePurchased { get; set; }
	[JsonProperty]
	public int PlayersAskforChangeMsgShown { get; set; }
	[JsonProperty]
	public int PhysioRequestUpgradeMsgShown { get; set; }
	[JsonProperty]
	public int SportsSrequestsUpgradeMsgShown { get; set; }
	[JsonProperty]
	public int DaysOverTransferBudget { get; set; }
	[JsonProperty]
	public bool[] upgradesThisSeason = new bool[7];	//	needs to be set to be as big as the number of upgrades!!!!
	[JsonProperty]
	public int GlobalInvestmentsThisSeason { get; set; }
	[JsonProperty]
	public int MillionaireInvestmentsThisSeason { get; set; }


	[JsonProperty]
	public string contractExpiryDate { get; set; }	// for backwards compatibility

    /// <summary>
    /// Packs the user into bytes in a fixed order that Deserialize walks exactly. Ints and floats
    /// take 4 bytes in machine byte order and bools take 1 byte. Each string is an Int16 UTF-8 byte
    /// count followed by the bytes, with null and empty both written as a bare 0, so strings over
    /// 32767 bytes overflow that prefix. Inserting, removing or reordering a field here without the
    /// same change in Deserialize shifts every field after it.
    /// </summary>
    public byte[] Serialize()
    {
		var _bytes = new List<byte>();

        byte[] temp;

        if (string.IsNullOrEmpty(_firstName))
            _bytes.AddRange(BitConverter.GetBytes((Int16)0));
        else
        {
            _bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(_firstName)));
            temp = System.Text.Encoding.UTF8.GetBytes(_firstName);
            _bytes.AddRange(temp);
        }

        if (string.IsNullOrEmpty(_lastName))
            _bytes.AddRange(BitConverter.GetBytes((Int16)0));
        else
        {
            _bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(_lastName)));
            temp = System.Text.Encoding.UTF8.GetBytes(_lastName);
            _bytes.AddRange(temp);
        }

        if (string.IsNullOrEmpty(_nationality))
            _bytes.AddRange(BitConverter.GetBytes((Int16)0));
        else
        {
            _bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(_nationality)));
            temp = System.Text.Encoding.UTF8.GetBytes(_nationality);
            _bytes.AddRange(temp);
        }

		// Side effect: the object's _gameDate is replaced with today's game date before it is
		// written, so the saved date is always the save-time date.
		_gameDate = DateManager.GetDate().ToString("M/d/yyyy");
        if (string.IsNullOrEmpty(_gameDate))
            _bytes.AddRange(BitConverter.GetBytes((Int16)0));
        else
        {
            _bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(_gameDate)));
            temp = System.Text.Encoding.UTF8.GetBytes(_gameDate);
            _bytes.AddRange(temp);
        }

		// One byte, so only Country values 0..255 round-trip.
		_bytes.Add((byte)_prefCountry);

        // A long run of fixed 4-byte fields starts here, and Deserialize reads them at the same
        // widths.
        temp = BitConverter.GetBytes(_avatar);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(_coins);
		_bytes.AddRange(temp);        

        temp = BitConverter.GetBytes(_club);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(_clubBadge);
        _bytes.AddRange(temp);   
        
        temp = BitConverter.GetBytes(_wage);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(contractExpiry);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(coachingLevel);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(experience);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(managerialRating);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(_leagueTitles);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(_cupWins);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(_promotions);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(_relegations);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(playerSales);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(playerPurchases);
        _bytes.AddRange(temp);

        temp = BitConverter.GetBytes(reputation);
        _bytes.AddRange(temp);

		temp = BitConverter.GetBytes(repBoosts);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FansConfidenceInYou);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FansConfidenceInManager);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BoardConfidenceInYou);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BoardConfidenceInFinances);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BoardConfidenceInManager);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BoardConfidenceInStaff);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BoardMorale);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BoardMoraleChange);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerConfidenceInYou);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerConfidenceInSquad);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerConfidenceInStaff);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerConfidenceInTransfers);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerConfidenceInTrainingFacilities);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(GatePrice);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ConfidenceInManagerQuestioned);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(LastBoardActionOnManager);
		_bytes.AddRange(temp);

		// Bools are one byte, which is why Deserialize advances by 1 for these rather than 4.
		temp = BitConverter.GetBytes(ManagerHiredMidSeason);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerRequestedSupport);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(LastSquadMoraleMessage);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(LastManagerMoraleMessage);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BudgetChangedRequested);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BudgetChangedPreviously);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(NumberWageBudgetRequests);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FacilitiesMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerStyleMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(SquadMoraleMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(CoachDoesntSuitManagerMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerLikesManagerMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerDoesntLikeCoachMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerLikesCoachMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerDoesntLikeTrainingGroundMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerLikesManagerStyleMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerSquadNotGoodEnoughMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayerSpecialistTrainingMessageShown);
		_bytes.AddRange(temp);

		// Casting through byte keeps the bit pattern, so a negative playstyle comes back unchanged
		// when Deserialize casts to sbyte.
		_bytes.Add((byte)PreferredPlaystyle);

		temp = BitConverter.GetBytes(hittingTargetBonus);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(DaysOverBudget);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(OverBudgetMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(TrainingCampMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(NeedToPlayMoreMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerFacilitiesMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ScoutReportMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(LastManagerStaffCheck);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ForceManagerToMatchYourPlayStyle);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ForceCoachToMatchYourPlayStyle);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PendingPreMatchQuestion);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PendingPreMatchParam);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchGeneral2Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchGeneral3Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchLowPlayerMorale1Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchLowPlayerMorale2Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchBoardConfInManager2Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchBoardConfInManager1Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchFansConfInYouAsked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchBoardConfAsked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchFansConfInManager1Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchFansConfInManager2Asked);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PendingNewsPaperHeadline);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PendingNewsIntPaperParam1);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PendingNewsIntPaperParam2);
		_bytes.AddRange(temp);

		// The same length-prefix scheme as the names; an empty parameter costs only its 2-byte
		// zero length.
		if (string.IsNullOrEmpty(PendingNewsStringPaperParam1))
			_bytes.AddRange(BitConverter.GetBytes((Int16)0));
		else
		{
			_bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(PendingNewsStringPaperParam1)));
			temp = System.Text.Encoding.UTF8.GetBytes(PendingNewsStringPaperParam1);
			_bytes.AddRange(temp);
		}

		temp = BitConverter.GetBytes(PendingNewsDayIdx);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(UpgradeCoachingBadgeMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerBemoansInjuriesHeadline);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FansBooManagerHeadline);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(CustomClub);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(LowCoinsMessageShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(HitTargets);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FinanceSuitableForJobOffers);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FanbaseBoostRequestShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(UpgradeStadiumFacilitiesRequestShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(DailyBonusStarted);
		_bytes.AddRange(temp);

		if (string.IsNullOrEmpty(lastSaveDate))
			_bytes.AddRange(BitConverter.GetBytes((Int16)0));
		else
		{
			_bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(lastSaveDate)));
			temp = System.Text.Encoding.UTF8.GetBytes(lastSaveDate);
			_bytes.AddRange(temp);
		}

		temp = BitConverter.GetBytes(TrainingFocus);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PreMatchManagerMoraleQuestioned);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(RelegationFearsAdmitted);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FansUnhappyWithTicketAvailabilityShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(GamesTicketWhereDamandExceededAvailability);
		_bytes.AddRange(temp);
        temp = BitConverter.GetBytes(BoringFootballHeadline);
        _bytes.AddRange(temp);
        temp = BitConverter.GetBytes(PoorStyleNotPassingHeadline);
        _bytes.AddRange(temp);
        temp = BitConverter.GetBytes(PoorStyleNotLongBallDirectHeadline);
        _bytes.AddRange(temp);


        temp = BitConverter.GetBytes(ManagerPerfomancePraised);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerImprovementDemanded);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BillionaireInvestmentsThisSeason);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(RelegatedLastSeason);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ConsecutiveDaysPlayed);
		_bytes.AddRange(temp);

		// The count takes one byte, so more than 255 jobs wrap it. Each job then writes its own
		// bytes, and ConstructionJob.Deserialize must consume exactly that many because it returns
		// the next index.
		_bytes.Add((byte)constructionJobs.Count);
		for (int i = 0; i < constructionJobs.Count; ++i) {
			_bytes.AddRange (constructionJobs [i].Serialize());
		}

		// A null record is replaced by an empty one, with clubID -1 and zero tallies, so the
		// layout always holds three records here.
		if (_currentManagerRecords == null)
		{
			_currentManagerRecords = new CSDUser.ClubRecord();
		}
		_bytes.AddRange (_currentManagerRecords.Serialize());

		if (_currentClubRecords == null)
        {
            _currentClubRecords = new CSDUser.ClubRecord();
        }
        _bytes.AddRange(_currentClubRecords.Serialize());

        if (_allTimeRecords == null)
        {
            _allTimeRecords = new CSDUser.ClubRecord();
        }
        _bytes.AddRange(_allTimeRecords.Serialize());

        if (_playerClubRecords == null)
        {
            _playerClubRecords = new List<ClubRecord>();
        }
        // Unlike the other list counts, this one is an Int16.
        _bytes.AddRange(BitConverter.GetBytes((Int16)_playerClubRecords.Count));
        for (int i = 0; i < _playerClubRecords.Count; i++)
        {
            _bytes.AddRange(_playerClubRecords[i].Serialize());
        }

        // targets writes its own block, and its Deserialize has to return the index just past that
        // block.
        _bytes.AddRange (targets.Serialize());

        temp = BitConverter.GetBytes (champsWinner);
		_bytes.AddRange (temp);

		temp = BitConverter.GetBytes (uefaWinner);
		_bytes.AddRange (temp);

		// One-byte count, then for each entry a length-prefixed key and a 4-byte club id, in
		// dictionary enumeration order.
		_bytes.Add ((byte)domCupWinners.Count);
		if (domCupWinners.Count > 0) {
			foreach (var item in domCupWinners) {
				if (string.IsNullOrEmpty (item.Key)) {
					_bytes.AddRange (BitConverter.GetBytes ((Int16)0));
				} else {
					_bytes.AddRange (BitConverter.GetBytes ((Int16)System.Text.Encoding.UTF8.GetByteCount (item.Key)));
					temp = System.Text.Encoding.UTF8.GetBytes (item.Key);
					_bytes.AddRange (temp);
				}
				temp = BitConverter.GetBytes (item.Value);
				_bytes.AddRange (temp);
			}
		}

		temp = BitConverter.GetBytes(currentAgent);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(SportsScientistMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ScoutReqHireMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(U23NeedplayersMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(U23Loanplayers);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(LastPromotionYear);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayersSigned);
		_bytes.AddRange(temp);

		// One byte per flag, 100 in total.
		for (int i = 0; i < achievementAwardGiven.Length; ++i) {
			temp = BitConverter.GetBytes(achievementAwardGiven[i]);
			_bytes.AddRange(temp);
		}

		// Every slot is written, even an empty one, so Deserialize can read a fixed 100 entries.
		for (int i = 0; i < competitionNames.Length; ++i)
        {
            if (string.IsNullOrEmpty(competitionNames[i])) {
                _bytes.AddRange(BitConverter.GetBytes((Int16)0));
			}

            else
            {
                _bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(competitionNames[i])));
                temp = System.Text.Encoding.UTF8.GetBytes(competitionNames[i]);
                _bytes.AddRange(temp);
            }

           
        }

		temp = BitConverter.GetBytes(ManagerUnhappyAtYouMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(ManagerQuitThreatInterferenceIssued);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(TeamMeddlingCostToDate);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(SquadRatingAtStartOfTransferWindow);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(FansWantYouSackedHeadline);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(BoardTakenOver);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(agentContractExpireYear);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(monthlyWage);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(winBonus);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(hitTargetBonus);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(restPlayersForNextMatch);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(playingAnyClubMode);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(trainingIntensity);
		_bytes.AddRange(temp);

		// One float per agent slot, 4 bytes each.
		for (int i=0; i<agentConfidenceInYou.Length; ++i) {
			temp = BitConverter.GetBytes(agentConfidenceInYou[i]);
			_bytes.AddRange(temp);
		}

		temp = BitConverter.GetBytes((Int32)PendingPhoneCall);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PromotedAssistantManagerToManager);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes((Int32)AssistantManagerRestoreRating);
		_bytes.AddRange(temp);

		// Each timer packs into 5 bytes: pID and countdown as Int16 and the new position as a
		// byte. Ids or countdowns outside the Int16 range wrap.
		_bytes.Add((byte)_retrainingTimers.Count);	//	generally should fit the same way data doesn't exceed 254
		if (_retrainingTimers.Count > 0)
		{
			for (int i=0; i<_retrainingTimers.Count; ++i)
			{
				_bytes.AddRange(BitConverter.GetBytes((Int16)_retrainingTimers[i].pID));
				_bytes.AddRange(BitConverter.GetBytes((Int16)_retrainingTimers[i].countdown));
				_bytes.Add((byte)_retrainingTimers[i].newPos);
			}
		}

		temp = BitConverter.GetBytes(PlayerMoansAboutTrainingMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(SportsScientistTrainingAdviceMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(U23OpponentClubID);
		_bytes.AddRange(temp);


		// Each trophy is a length-prefixed competition id followed by a 4-byte year.
		_bytes.Add((byte)trophiesWon.Count);	//	generally should fit the same way data doesn't exceed 254
		if (trophiesWon.Count > 0)
		{
			for (int i=0; i<trophiesWon.Count; ++i)
			{
				if (string.IsNullOrEmpty(trophiesWon[i].competitionID))
				{
					_bytes.AddRange (BitConverter.GetBytes ((Int16)0));
				}
				else
				{
					_bytes.AddRange (BitConverter.GetBytes ((Int16)System.Text.Encoding.UTF8.GetByteCount (trophiesWon[i].competitionID)));
					temp = System.Text.Encoding.UTF8.GetBytes (trophiesWon[i].competitionID);
					_bytes.AddRange (temp);
				}

				temp = BitConverter.GetBytes(trophiesWon[i].year);
				_bytes.AddRange(temp);
			}
		}


		temp = BitConverter.GetBytes(AnyClubModePurchased);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PlayersAskforChangeMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(PhysioRequestUpgradeMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(SportsSrequestsUpgradeMsgShown);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(DaysOverTransferBudget);
		_bytes.AddRange(temp);

		// One byte per upgrade flag, as many as the array holds.
		for (int i = 0; i < upgradesThisSeason.Length; ++i)
		{
			temp = BitConverter.GetBytes(upgradesThisSeason[i]);
			_bytes.AddRange(temp);
		}

		// The final two ints. Deserialize reads them only for saveVersion 4 and up; otherwise they
		// are left unread at the end of the data.
		temp = BitConverter.GetBytes(GlobalInvestmentsThisSeason);
		_bytes.AddRange(temp);

		temp = BitConverter.GetBytes(MillionaireInvestmentsThisSeason);
		_bytes.AddRange(temp);

		return _bytes.ToArray();
	}
	/// <summary>
	/// Reads the layout written by Serialize from index 0, advancing idx by each field's width, so
	/// a width or order mismatch misreads every field after it. saveVersion decides whether the
	/// upgrade flags (2+) and investment counts (4+) at the tail are read. Lists are appended to
	/// and dictionary entries merged, not cleared first. Data that ends early makes BitConverter or
	/// GetString throw partway, with the fields read before that point already overwritten.
	/// </summary>
	public void Deserialize(byte[] data, int saveVersion)
    {
        Int16 strSize = 0;
        int idx = 0;

        // A length of 0 or less yields an empty string and skips no bytes.
        strSize = BitConverter.ToInt16(data, idx);
        idx +=2;

        if (strSize > 0)
        {
            _firstName = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
            idx += strSize;
        } else
            _firstName = string.Empty;

        strSize = BitConverter.ToInt16(data, idx);
        idx += 2;

        if (strSize > 0)
        {
            _lastName = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
            idx += strSize;
        }
        else
            _lastName = string.Empty;

        strSize = BitConverter.ToInt16(data, idx);
        idx += 2;

        if (strSize > 0)
        {
            _nationality = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
            idx += strSize;
        }
        else
            _nationality = string.Empty;

        strSize = BitConverter.ToInt16(data, idx);
        idx += 2;

        if (strSize > 0)
        {
            _gameDate = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
            idx += strSize;
        }
        else
            _gameDate = string.Empty;

		// One byte cast back to the enum without a range check.
		_prefCountry = (Country) data[idx];
		idx++;

        _avatar = BitConverter.ToInt32(data, idx);
        idx += 4;

		// The stored balance is added onto whatever _coins already holds, so a fresh object ends
		// up with exactly the saved value.
		_coins += BitConverter.ToInt32(data, idx);
        idx += 4;

        _club = BitConverter.ToInt32(data, idx);
        idx += 4;

        _clubBadge = BitConverter.ToInt32(data, idx);
        idx += 4;

        _wage = BitConverter.ToInt32(data, idx);
        idx += 4;

        contractExpiry = BitConverter.ToInt32(data, idx);
        idx += 4;

        coachingLevel = BitConverter.ToInt32(data, idx);
        idx += 4;

        experience = BitConverter.ToInt32(data, idx);
        idx += 4;

		// Keeps the larger of the saved rating and the one already in memory, so loading can raise
		// managerialRating but never lower it.
		managerialRating = Mathf.Max( BitConverter.ToInt32(data, idx), managerialRating);
		idx += 4;

		_leagueTitles = BitConverter.ToInt32(data, idx);
		idx += 4;

        _cupWins = BitConverter.ToInt32(data, idx);
        idx += 4;

        _promotions = BitConverter.ToInt32(data, idx);
        idx += 4;

        _relegations = BitConverter.ToInt32(data, idx);
        idx += 4;

        playerSales = BitConverter.ToInt32(data, idx);
        idx += 4;

        playerPurchases = BitConverter.ToInt32(data, idx);
        idx += 4;

        reputation = BitConverter.ToSingle(data, idx);
        idx += 4;

		repBoosts = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		fansConfidenceInYou = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		fansConfidenceInManager = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		BoardConfidenceInYou = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		BoardConfidenceInFinances = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		BoardConfidenceInManager = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		BoardConfidenceInStaff = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		BoardMorale = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		BoardMoraleChange = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		ManagerConfidenceInYou = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ManagerConfidenceInSquad = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ManagerConfidenceInStaff = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ManagerConfidenceInTransfers = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ManagerConfidenceInTrainingFacilities = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		// A saved 0 still reads back as 100 through the GatePrice getter.
		GatePrice = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ConfidenceInManagerQuestioned = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		LastBoardActionOnManager = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		// Bools take one byte here, matching BitConverter.GetBytes(bool) in Serialize.
		ManagerHiredMidSeason = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		ManagerRequestedSupport = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		LastSquadMoraleMessage = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		LastManagerMoraleMessage = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		BudgetChangedRequested = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		BudgetChangedPreviously = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		NumberWageBudgetRequests = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		FacilitiesMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerStyleMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		SquadMoraleMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		CoachDoesntSuitManagerMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerLikesManagerMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerDoesntLikeCoachMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerLikesCoachMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerDoesntLikeTrainingGroundMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerLikesManagerStyleMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerSquadNotGoodEnoughMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PlayerSpecialistTrainingMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;

		// Casts the byte back to sbyte. The check just below replaces 0 with 4, so a saved 0 never
		// survives a load.
		PreferredPlaystyle = (sbyte)data[idx];
		idx += 1;
		if (PreferredPlaystyle == 0) {
			PreferredPlaystyle = 4; }
		
		hittingTargetBonus = BitConverter.ToSingle(data, idx);
		idx += 4;
		
		DaysOverBudget = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		OverBudgetMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		TrainingCampMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		NeedToPlayMoreMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ManagerFacilitiesMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ScoutReportMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		LastManagerStaffCheck = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ForceManagerToMatchYourPlayStyle = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ForceCoachToMatchYourPlayStyle = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PendingPreMatchQuestion = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PendingPreMatchParam = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchGeneral2Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchGeneral3Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchLowPlayerMorale1Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchLowPlayerMorale2Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchBoardConfInManager2Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchBoardConfInManager1Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchFansConfInYouAsked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchBoardConfAsked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchFansConfInManager1Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchFansConfInManager2Asked = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PendingNewsPaperHeadline = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PendingNewsIntPaperParam1 = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PendingNewsIntPaperParam2 = BitConverter.ToInt32(data, idx);
		idx += 4;

		// Same length-prefix reading as the names at the start.
		strSize = BitConverter.ToInt16(data, idx);
		idx += 2;
		
		if (strSize > 0)
		{
			PendingNewsStringPaperParam1 = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
			idx += strSize;
		}
		else
			PendingNewsStringPaperParam1 = string.Empty;
	
		
		PendingNewsDayIdx = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		UpgradeCoachingBadgeMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ManagerBemoansInjuriesHeadline = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		FansBooManagerHeadline = BitConverter.ToInt32(data, idx);
		idx += 4;

		CustomClub = BitConverter.ToInt32(data, idx);
		idx += 4;

		LowCoinsMessageShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		HitTargets = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		FinanceSuitableForJobOffers = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		FanbaseBoostRequestShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		UpgradeStadiumFacilitiesRequestShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		DailyBonusStarted = BitConverter.ToBoolean(data, idx);
		idx += 1;

		strSize = BitConverter.ToInt16(data, idx);
		idx += 2;
		
		if (strSize > 0)
		{
			lastSaveDate = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
			idx += strSize;
		}
		else
			lastSaveDate = string.Empty;
	
		
		TrainingFocus = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PreMatchManagerMoraleQuestioned = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		RelegationFearsAdmitted = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		FansUnhappyWithTicketAvailabilityShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		GamesTicketWhereDamandExceededAvailability = BitConverter.ToInt32(data, idx);
		idx += 4;

        BoringFootballHeadline = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PoorStyleNotPassingHeadline = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PoorStyleNotLongBallDirectHeadline = BitConverter.ToInt32(data, idx);
		idx += 4;

		ManagerPerfomancePraised = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		ManagerImprovementDemanded = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		BillionaireInvestmentsThisSeason = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		RelegatedLastSeason = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		ConsecutiveDaysPlayed = BitConverter.ToInt32(data, idx);
		idx += 4;

		// One-byte job count. Jobs are appended to constructionJobs, so a list that already held
		// jobs keeps them as well.
		byte numReports = data[idx];
		idx += 1;
		
		for (int i = 0; i < numReports; i++)
		{
			ConstructionJob report = new ConstructionJob();
			idx = report.Deserialize(data, idx);
			constructionJobs.Add(report);
		}

		// Created if missing so that the record bytes are always consumed and idx stays aligned.
		if (_currentManagerRecords == null) {
			_currentManagerRecords = new CSDUser.ClubRecord();
		}
		idx = _currentManagerRecords.Deserialize (data, idx);

		if (_currentClubRecords == null)
        {
            _currentClubRecords = new CSDUser.ClubRecord();
        }
        idx = _currentClubRecords.Deserialize(data, idx);

        if (_allTimeRecords == null)
        {
            _allTimeRecords = new CSDUser.ClubRecord();
        }
        idx = _allTimeRecords.Deserialize(data, idx);

        // strSize is reused here as the Int16 count of past club records, which are appended to
        // _playerClubRecords.
        strSize = BitConverter.ToInt16(data, idx);
        idx += 2;
        if (_playerClubRecords == null)
            _playerClubRecords = new List<ClubRecord>();
        for (int i = 0; i < strSize; i++)
        {
            ClubRecord newRecord = new ClubRecord();
            idx = newRecord.Deserialize(data, idx);
            _playerClubRecords.Add(newRecord);
        }

        // Hands over to targets, which returns the index after its block.
        idx = targets.Deserialize(data, idx);

        champsWinner = BitConverter.ToInt32(data, idx);
        idx += 4;

        uefaWinner = BitConverter.ToInt32(data, idx);
        idx += 4;

        // One-byte entry count for the cup winner map.
        byte numDomDictionary = data[idx];
        idx += 1;

        string tempstr = string.Empty;
        int tempint = 0;
        for (int i = 0; i < numDomDictionary; i++) {

            strSize = BitConverter.ToInt16(data, idx);
            idx += 2;

            if (strSize > 0)
            {
                tempstr = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
                idx += strSize;
            }
            else
                tempstr = string.Empty;

            tempint = BitConverter.ToInt32(data, idx);
            idx += 4;

			// An empty key is dropped, but its 4-byte value has already been consumed, so
			// alignment holds. An existing key is overwritten with the saved club id.
			if (!string.IsNullOrEmpty (tempstr)) {
				if (domCupWinners.ContainsKey (tempstr)) {
					domCupWinners [tempstr] = tempint;
				} else {
					domCupWinners.Add (tempstr, tempint);
				}
			}
        }

		   
        
        currentAgent = BitConverter.ToInt32(data, idx);
        idx += 4;

		SportsScientistMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;

		ScoutReqHireMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;

		U23NeedplayersMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;

		U23Loanplayers = BitConverter.ToInt32(data, idx);
		idx += 4;

		LastPromotionYear = BitConverter.ToInt32(data, idx);
		idx += 4;

		PlayersSigned = BitConverter.ToInt32(data, idx);
		idx += 4;


		// store achievements as flag array to save space
		for (int i = 0; i < achievementAwardGiven.Length; ++i)
		{
			achievementAwardGiven[i] = BitConverter.ToBoolean(data, idx);
			idx ++;
		}

		// Reads exactly as many names as the array has slots, and empty slots come back as empty
		// strings rather than null.
		for (int i = 0; i < competitionNames.Length; ++i)
        {
            strSize = BitConverter.ToInt16(data, idx);
            idx += 2;

            if (strSize > 0)
            {
                competitionNames[i] = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
                idx += strSize;
            }
            else
				competitionNames[i] = string.Empty;
        }

		ManagerUnhappyAtYouMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		ManagerQuitThreatInterferenceIssued = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		TeamMeddlingCostToDate = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		SquadRatingAtStartOfTransferWindow = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		FansWantYouSackedHeadline = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		BoardTakenOver = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		agentContractExpireYear = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		monthlyWage = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		winBonus = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		hitTargetBonus = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		restPlayersForNextMatch = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		playingAnyClubMode = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		trainingIntensity = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		// The array length drives the loop, so four floats are read, matching the save.
		for (int i=0; i<agentConfidenceInYou.Length; ++i)
		{
			agentConfidenceInYou[i] = BitConverter.ToSingle(data, idx);
			idx += 4;
		}
		
		PendingPhoneCall = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PromotedAssistantManagerToManager = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		AssistantManagerRestoreRating = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		// One-byte timer count; each timer takes 5 bytes and is appended to _retrainingTimers.
		byte numTimers = data[idx];
		idx += 1;
		
		for (byte i2=0; i2<numTimers; ++i2)
		{
			PlayerRetrainingTimer tm = new PlayerRetrainingTimer();
			tm.pID = BitConverter.ToInt16(data, idx);
			idx += 2;
			tm.countdown = BitConverter.ToInt16(data, idx);
			idx += 2;
			tm.newPos = (PlayingPosition) data[idx];
			idx += 1;

			_retrainingTimers.Add(tm);
		}
		
		PlayerMoansAboutTrainingMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		SportsScientistTrainingAdviceMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		U23OpponentClubID = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		// One-byte trophy count; trophies are appended to trophiesWon.
		byte numTrophies = data[idx];
		idx += 1;
		
		for (byte i2=0; i2<numTrophies; ++i2)
		{
			TrophiesWon trophy = new TrophiesWon();

			strSize = BitConverter.ToInt16(data, idx);
			idx += 2;

			if (strSize > 0)
			{
				trophy.competitionID = System.Text.Encoding.UTF8.GetString(data, idx, strSize);
				idx += strSize;
			}
			else
				trophy.competitionID = string.Empty;

			trophy.year = BitConverter.ToInt32(data, idx);
			idx += 4;

			trophiesWon.Add(trophy);
		}
		
		AnyClubModePurchased = BitConverter.ToBoolean(data, idx);
		idx += 1;
		
		PlayersAskforChangeMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		PhysioRequestUpgradeMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		SportsSrequestsUpgradeMsgShown = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		DaysOverTransferBudget = BitConverter.ToInt32(data, idx);
		idx += 4;
		
		// at version 2, upgrades this season flags added!
		if (saveVersion >= 2) {
			// A null array is rebuilt at 7 entries so the 7 saved flag bytes are still consumed.
			if (upgradesThisSeason == null) {
				upgradesThisSeason = new bool[7];	// 	needs to be set to be as big as the number of upgrades!!!!
			}

			if (upgradesThisSeason != null) {
				for (int i = 0; i < upgradesThisSeason.Length; ++i) {
					upgradesThisSeason [i] = BitConverter.ToBoolean (data, idx);
					idx++;
				}
			}
		}

		// at version 4, investments this season flags added!
		if (saveVersion >= 4) {
			GlobalInvestmentsThisSeason = BitConverter.ToInt32(data, idx);
			idx += 4;

			MillionaireInvestmentsThisSeason = BitConverter.ToInt32(data, idx);
			idx += 4;
		}

	}

	/// <summary>
	/// Inserts or overwrites, so each competition id keeps only its latest winner.
	/// </summary>
	public void SetDomCupWinner(string comp, int clubID) {
		if (domCupWinners.ContainsKey (comp)) {
			domCupWinners [comp] = clubID;
		} else {
			domCupWinners.Add (comp, clubID);
		}
	}

	/// <summary>
	/// Returns -1 when no winner is recorded for cupID.
	/// </summary>
	public int GetDomCupWinner(string cupID) {
		if (domCupWinners.ContainsKey (cupID)) {
			return domCupWinners [cupID];
		}

		return -1;
	}

    /// <summary>
    /// Most gauges restart at 75, but manager confidence in the squad, staff and training
    /// facilities drops to 0, and the gate price returns to 100.
    /// </summary>
    public void ResetConfidenceForNewJob()
    {
        FansConfidenceInYou = 75;
        FansConfidenceInManager = 75;
        BoardConfidenceInYou = 75;
        BoardConfidenceInFinances = 75;
        BoardConfidenceInManager = 75;
        BoardConfidenceInStaff = 75;
        BoardMorale = 75;
        ManagerConfidenceInYou = 75;
        ManagerConfidenceInSquad = 0;
        ManagerConfidenceInStaff = 0;
        ManagerConfidenceInTransfers = 75;
        ManagerConfidenceInTrainingFacilities = 0;
        GatePrice = 100;
    }

	/// <summary>
	/// True when any timer carries this player id; it uses the same lookup as
	/// GetPlayerRetrainingTimer.
	/// </summary>
	public bool IsPlayerRetraining(short pID)
	{
		if (_retrainingTimers.FirstOrDefault(p => p.pID == pID) != null)
			return true;
		
		return false;
	}

	/// <summary>
	/// Returns the first matching timer, or null when the player has none.
	/// </summary>
	public PlayerRetrainingTimer GetPlayerRetrainingTimer(short pID) {
		return _retrainingTimers.FirstOrDefault(p => p.pID == pID);
	}

	/// <summary>
	/// Adds a timer without looking for an existing one, so a second call for the same player makes
	/// a second entry. The coach ticker message appears only when the user has a club and that club
	/// has a coach.
	/// </summary>
	public void AddRetrainingTimer(short playerID, short duration, PlayingPosition newPos)
	{
		PlayerRetrainingTimer tm = new PlayerRetrainingTimer ();
		tm.pID = playerID;
		tm.countdown = duration;
		tm.newPos = newPos;
		_retrainingTimers.Add(tm);

		Club userClub = GameController.Instance.GetMyClub();
		if (userClub != null)
		{
			Staff coach = userClub.GetStaffMember(StaffType.Coach);
			if (coach != null)
			{
				PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.SpecialistTrainingCommence, null, ScriptLocalization.ButtonOkay, -1, playerID, (int)newPos);
			}
		}		
	}

	/// <summary>
	/// Counts every timer down by one per call. When a countdown reaches 0 or below, the player
	/// moves to the new position and the timer is dropped, so a timer added with duration 3 fires
	/// on the third call. The loop runs backwards so that RemoveAt(i) does not skip the next entry.
	/// </summary>
	public void UpdateRetraining()
	{
		for (int i = _retrainingTimers.Count-1; i >= 0; --i)
		{
			_retrainingTimers[i].countdown -= 1;
			
			if (_retrainingTimers[i].countdown <= 0)
			{
				Player p = DataManager.Instance.Players.FirstOrDefault(pl => pl._pID == _retrainingTimers[i].pID);
				// The switch applies only if the player is still at the club in _club; otherwise
				// the timer is just removed.
				if( p != null && p.GetClub() != null && p.ClubID == _club)
				{
					p.SwitchPosition(_retrainingTimers[i].newPos);
					if (p.GetClub() == GameController.Instance.GetMyClub())
					{
						Staff coach = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Coach);
						if (coach != null)
						{
							PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.PlayerTrainedNewPos, null, ScriptLocalization.ButtonOkay, 0, p._pID);
						}
					}
				}
					
				
				// Removed whether or not the position switch happened.
				_retrainingTimers.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// True when the club id in _club equals CustomClub.
	/// </summary>
	public bool RunningCustomClub() {
		return _club == CustomClub;
	}

    /// <summary>
    /// Builds initial, dot, surname: first name "Ab" and last name "Cd" give "A.Cd". An empty first
    /// name returns the last name alone.
    /// </summary>
    public string GetFormalName()
    {
        if (_firstName.Length > 0)
            return _firstName[0] + "." + _lastName;
        else
        {
            return _lastName;
        }
      
    }
    
    /// <summary>
    /// Queued in the static list until Initialise grants it.
    /// </summary>
    public static void AddUnawardedPurchase(string id)
    {
        _unawardedPurchases.Add(id);
    }

	/// <summary>
	/// Only ever raises the balance. An amount at or below the current coins is ignored, and
	/// BalanceChanged is not raised either way.
	/// </summary>
	public void OverrideCoinBalance(int amount) {
		if (amount > _coins) {
			_coins = amount;
		}
	}

    /// <summary>
    /// Applies the badge level stored in PlayerPrefs, then grants every queued purchase. Coin packs
    /// go through AddCoins with a backup and badge purchases through UpgradeToLevel, while ids with
    /// no case are dropped when the queue is cleared. Grants go to
    /// DataManager.Instance.CurrentUser, which need not be this object.
    /// </summary>
    public void Initialise()
    {
        int tempCoachLevel = PlayerPrefs.GetInt("Badge", 0);
		// With no stored badge, level 0 gives a target rating of 35, which UpgradeToLevel applies
		// only if managerialRating is lower.
		UpgradeToLevel(tempCoachLevel);
		Debug.Log ("Initialising: " + _unawardedPurchases.Count);
        for (int i = 0; i < _unawardedPurchases.Count; i++)
        {
            switch (_unawardedPurchases[i])
            {
                case "CoinPack1":
					DataManager.Instance.CurrentUser.AddCoins(5000, true);
                    break;
                case "CoinPack2":
					DataManager.Instance.CurrentUser.AddCoins(8000, true);
                    break;
                case "CoinPack3":
					DataManager.Instance.CurrentUser.AddCoins(15000, true);
                    break;
                case "CoinPack4":
					DataManager.Instance.CurrentUser.AddCoins(40000, true);
                    break;
                case "CoinPack5":
					DataManager.Instance.CurrentUser.AddCoins(100000, true);
                    break;
				case "Uefa2":
					DataManager.Instance.CurrentUser.UpgradeToLevel(2);
					break;
				case "UefaB":
					DataManager.Instance.CurrentUser.UpgradeToLevel(3);
					break;
				case "UefaA":
				case "UefaAD":
					DataManager.Instance.CurrentUser.UpgradeToLevel(4);
					break;
				case "UefaPro":
				case "UefaProD":
					DataManager.Instance.CurrentUser.UpgradeToLevel(5);
					break;
				case "UefaProCon":
				case "UefaProConD":
					DataManager.Instance.CurrentUser.UpgradeToLevel(6);
					break;
            }
        }

        // Cleared after the loop so that each queued purchase is granted once.
        _unawardedPurchases.Clear();

		///added after releasing the game without this in ...
		domCupWinners.Add("E_1", 110);
		// Together with the E_1 entry above, these use Dictionary.Add, which throws if a key is
		// already present, so Initialise relies on domCupWinners not yet holding these keys.
		domCupWinners.Add("F_1", 33);
		domCupWinners.Add("I_1", 66);
		domCupWinners.Add("G_1", 46);
		domCupWinners.Add("S_1", 34);

		// Clamps the rating to 100 after the upgrades above.
		if (managerialRating > 100)
		{
			managerialRating = 100;
		}
    }

	/// <summary>
	/// Averages reputation, including any agent boost, with managerialRating, then floors and caps
	/// the result at 100: reputation 70 and rating 55 give floor(62.5) = 62. A managerialRating
	/// above 100 is clamped first and stays clamped.
	/// </summary>
	public float GetRating()
	{
		if (managerialRating > 100) {
			managerialRating = 100;
		}
		return Mathf.Min( Mathf.Floor( (GetReputation()+managerialRating) / 2), 100 );
	}

	public List<ConstructionJob> GetConstructionJobs()
	{
		return constructionJobs;
	}

	/// <summary>
	/// Recreates the list if it is null before adding.
	/// </summary>
	public void RegisterConstructionJob(ConstructionJob newJob)
	{
		if (constructionJobs == null) {
			constructionJobs = new List<ConstructionJob>();
		}

		constructionJobs.Add(newJob);
	}


    #region Club Records

    //Records
    public class ClubRecord : IListData
    {
        /// <summary>
        /// -1 means the record is not tied to a club. ClearCurrentClubRecords does not archive such
        /// a record, and HasManagedInAnotherCountry skips it.
        /// </summary>
        public int _clubID = -1;
        public int _played;
        public int _won;
        public int _drawn;
        public int _lost;
        public int _leaguePlayed;
        public int _points;
        /// <summary>
        /// Dates are strings in M/d/yyyy form, written by Reset and ClearCurrentClubRecords.
        /// </summary>
        public string _startDate;
        public string _endDate;

        public ClubRecord()
        {

        }

        /// <summary>
        /// Seven 4-byte ints (28 bytes) with clubID last among them, then start and end dates as
        /// Int16-prefixed UTF-8 strings. Deserialize reads the same order.
        /// </summary>
        public byte[] Serialize()
        {
            var _bytes = new List<byte>();
            byte[] temp;

            temp = BitConverter.GetBytes(_played);
            _bytes.AddRange(temp);

            temp = BitConverter.GetBytes(_won);
            _bytes.AddRange(temp);

            temp = BitConverter.GetBytes(_drawn);
            _bytes.AddRange(temp);

            temp = BitConverter.GetBytes(_lost);
            _bytes.AddRange(temp);

            temp = BitConverter.GetBytes(_leaguePlayed);
            _bytes.AddRange(temp);

            temp = BitConverter.GetBytes(_points);
            _bytes.AddRange(temp);

            temp = BitConverter.GetBytes(_clubID);
            _bytes.AddRange(temp);

            if (string.IsNullOrEmpty(_startDate))
                _bytes.AddRange(BitConverter.GetBytes((Int16)0));
            else
            {
                _bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(_startDate)));
                temp = System.Text.Encoding.UTF8.GetBytes(_startDate);
                _bytes.AddRange(temp);
            }

            if (string.IsNullOrEmpty(_endDate))
                _bytes.AddRange(BitConverter.GetBytes((Int16)0));
            else
            {
                _bytes.AddRange(BitConverter.GetBytes((Int16)System.Text.Encoding.UTF8.GetByteCount(_endDate)));
                temp = System.Text.Encoding.UTF8.GetBytes(_endDate);
                _bytes.AddRange(temp);
            }

            return _bytes.ToArray();
        }

        /// <summary>
        /// Reads from index and returns the index just past this record, which the caller must
        /// carry on with.
        /// </summary>
        public int Deserialize(byte[] data, int index)
        {
            Int16 strSize = 0;

            _played = BitConverter.ToInt32(data, index);
            index += 4;

            _won = BitConverter.ToInt32(data, index);
            index += 4;

            _drawn = BitConverter.ToInt32(data, index);
            index += 4;

            _lost = BitConverter.ToInt32(data, index);
            index += 4;

            _leaguePlayed = BitConverter.ToInt32(data, index);
            index += 4;

            _points = BitConverter.ToInt32(data, index);
            index += 4;

            _clubID = BitConverter.ToInt32(data, index);
            index += 4;

            strSize = BitConverter.ToInt16(data, index);
            index += 2;
            if (strSize > 0)
            {
                _startDate = System.Text.Encoding.UTF8.GetString(data, index, strSize);
                index += strSize;
            }
            else
                _startDate = string.Empty;

            strSize = BitConverter.ToInt16(data, index);
            index += 2;
            if (strSize > 0)
            {
                _endDate = System.Text.Encoding.UTF8.GetString(data, index, strSize);
                index += strSize;
            }
            else
                _endDate = string.Empty;

            return index;
        }

        /// <summary>
        /// Every call counts a played game. League games also add to _leaguePlayed and earn 3
        /// points for a win or 1 for a draw, and any result that is neither WIN nor DRAW counts as
        /// a loss. A league win followed by a cup draw gives played 2, league played 1 and points
        /// 3.
        /// </summary>
        public void AddResult(int result, bool leagueGame)
        {
            _played += 1;
            if (leagueGame)
                _leaguePlayed += 1;

            if (result == (int)MatchReport.ResultType.WIN)
            {
                _won += 1;
                if (leagueGame)
                    _points += 3;
            }
            else if (result == (int) MatchReport.ResultType.DRAW)
            {
                _drawn += 1;
                if (leagueGame)
                    _points += 1;
            }
            else
                _lost += 1;
        }

        /// <summary>
        /// Zeroes the tallies, stamps today's date as the start and clears the end date. It ties
        /// the record to the user's current club, or -1 when there is none.
        /// </summary>
        public void Reset()
        {
            _played = 0;
            _won = 0;
            _drawn = 0;
            _lost = 0;
            _leaguePlayed = 0;
            _points = 0;
            _startDate = DateManager.GetDate().ToString("M/d/yyyy");
            _endDate = "";
            if (GameController.Instance.GetMyClub() != null)
                _clubID = GameController.Instance.GetMyClub().ClubID;
            else
                _clubID = -1;
        }

        /// <summary>
        /// Copies everything except _endDate, which the caller sets afterwards.
        /// </summary>
        public void SetFromRecord(ClubRecord oldRecord)
        {
            _played = oldRecord._played;
            _won = oldRecord._won;
            _drawn = oldRecord._drawn;
            _lost = oldRecord._lost;
            _leaguePlayed = oldRecord._leaguePlayed;
            _points = oldRecord._points;
            _startDate = oldRecord._startDate;
            _clubID = oldRecord._clubID;
        }
    }

    /// <summary>
    /// Missing records are created and Reset first so they get a start date and club before the
    /// result lands. The same result then goes to all three records.
    /// </summary>
    public void AddResultToRecords(int result, bool leagueGame = true)
    {
        if (_currentManagerRecords == null)
        {
            _currentManagerRecords = new CSDUser.ClubRecord();
            _currentManagerRecords.Reset();
        }
        if (_currentClubRecords == null)
        {
            _currentClubRecords = new CSDUser.ClubRecord();
            _currentClubRecords.Reset();
        }
        if (_allTimeRecords == null)
        {
            _allTimeRecords = new CSDUser.ClubRecord();
            _allTimeRecords.Reset();
        }

        _currentManagerRecords.AddResult(result, leagueGame);
        _currentClubRecords.AddResult(result, leagueGame);
        _allTimeRecords.AddResult(result, leagueGame);  
    }

    /// <summary>
    /// Starts a fresh manager spell: creates the record if missing and Resets it to today and the
    /// current club.
    /// </summary>
    public void ClearCurrentManagerRecords()
    {
        if (_currentManagerRecords == null)
            _currentManagerRecords = new CSDUser.ClubRecord();

        _currentManagerRecords.Reset();
    }

    /// <summary>
    /// Archives the current club spell and then starts a new one. The copy must be taken before
    /// Reset, which would otherwise zero the figures being archived. A record with clubID -1 is
    /// only reset, not archived.
    /// </summary>
    public void ClearCurrentClubRecords()
    {
        if (_playerClubRecords == null)
            _playerClubRecords = new List<ClubRecord>();

        if (_currentClubRecords != null)
        {
            if (_currentClubRecords._clubID != -1)
            {
                ClubRecord oldRecord = new ClubRecord();
                oldRecord.SetFromRecord(_currentClubRecords);
                oldRecord._endDate = DateManager.GetDate().ToString("M/d/yyyy");
                _playerClubRecords.Add(oldRecord);
            }
        }

        if (_currentClubRecords != null) {
			_currentClubRecords.Reset ();
		} else {
			_currentClubRecords = new ClubRecord ();
			_currentClubRecords.Reset ();
		}
    }

    /// <summary>
    /// Days from the start date of the current user's club record, read through DataManager, to the
    /// game date. Returns 0 when the record is missing or its start date does not parse with
    /// DataManager.DateCulture.
    /// </summary>
    public int GetTimeInCurrentJob()
    {
        DateTime startDate;
        if (DataManager.Instance.CurrentUser._currentClubRecords != null)
        {
            if (DateTime.TryParse(DataManager.Instance.CurrentUser._currentClubRecords._startDate, DataManager.DateCulture, DateTimeStyles.None, out startDate))
            {
                TimeSpan length = DateManager.GetDate() - startDate;
                return length.Days;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns true at the first club, current or past, whose country differs from country. Past
    /// spells are checked newest first, and ids that match no club in DataManager.Instance.Clubs
    /// are skipped.
    /// </summary>
    public bool HasManagedInAnotherCountry(Country country)
    {
        //Loop through records to check clubs countries - including current club. Exclude clubs in current country.
        if (_currentClubRecords != null)
        {
            if (_currentClubRecords._clubID != -1)
            {
                Club thisClub = DataManager.Instance.Clubs.Find(c => c.ClubID == _currentClubRecords._clubID);
                if (thisClub != null)
                    if (thisClub.Country != country)
                        return true;
            }
        }

        if (_playerClubRecords != null)
        {
            for (int i = _playerClubRecords.Count - 1; i >= 0; i--)
            {
                if (_playerClubRecords[i] != null)
                    if (_playerClubRecords[i]._clubID >= 0)
                    {
                        Club thisClub = DataManager.Instance.Clubs.Find(c => c.ClubID == _playerClubRecords[i]._clubID);
                        if (thisClub != null)
                            if (thisClub.Country != country)
                                return true;
                    }
            }
        }

        return false;
    }



    #endregion Club Records

    /// <summary>
    /// Passes 5 through AdjustReputation, so the modifiers and the club cap can shrink it or cancel
    /// it; repBoosts counts the call either way.
    /// </summary>
    public void BoostReputation()
	{
		AdjustReputation(5.0f);
		repBoosts++;
	}
	
	/// <summary>
	/// Adds the change and clamps to 0..100: 95 plus 10 gives 100, and 3 minus 10 gives 0.
	/// </summary>
	public void AdjustFansConfidenceInYou(float confidenceChange)
	{
		fansConfidenceInYou += confidenceChange;
		if (fansConfidenceInYou < 0)
			fansConfidenceInYou = 0;
		if (fansConfidenceInYou > 100)
			fansConfidenceInYou = 100;
	}
	
	/// <summary>
	/// Same clamping to 0..100 as the other confidence adjusters.
	/// </summary>
	public void AdjustFansConfidenceInManager(float confidenceChange)
	{
		fansConfidenceInManager += confidenceChange;
		if (fansConfidenceInManager < 0)
			fansConfidenceInManager = 0;
		if (fansConfidenceInManager > 100)
			fansConfidenceInManager = 100;
	}
	
	public void AdjustBoardConfidenceInYou(float confidenceChange)
	{
		boardConfidenceInYou += confidenceChange;
		if (boardConfidenceInYou < 0)
			boardConfidenceInYou = 0;
		if (boardConfidenceInYou > 100)
			boardConfidenceInYou = 100;
	}
	
	public void AdjustBoardConfidenceInFinances(float confidenceChange)
	{
		boardConfidenceInFinances += confidenceChange;
		if (boardConfidenceInFinances < 0)
			boardConfidenceInFinances = 0;
		if (boardConfidenceInFinances > 100)
			boardConfidenceInFinances = 100;
	}
	
	public void AdjustBoardConfidenceInManager(float confidenceChange)
	{
		boardConfidenceInManager += confidenceChange;
		if (boardConfidenceInManager < 0)
			boardConfidenceInManager = 0;
		if (boardConfidenceInManager > 100)
			boardConfidenceInManager = 100;
	}
	
	/// <summary>
	/// Clamps to 0..100 but records the requested change, not the applied one: morale 98 with +5
	/// ends at 100 while BoardMoraleChange holds 5.
	/// </summary>
	public void AdjustBoardMorale(float moraleChange)
	{
		boardMorale += moraleChange;
		if (boardMorale < 0)
			boardMorale = 0;
		if (boardMorale > 100)
			boardMorale = 100;
		BoardMoraleChange = moraleChange;
	}

	/// <summary>
	/// Reputation that grants a free badge level: 55 for level 2, 75 for level 3 and 95 for level
	/// 4. Any other level gives -1.
	/// </summary>
	public int GetRepNeededForFreeBadgeUpgrade(int level) {
		switch (level) {

			case 2:
				return 55;
			case 3:
				return 75;
			case 4:
				return 95;
				default:
				return -1;
		}
	}
	
	/// <summary>
	/// Scales, caps and applies a reputation change, then hands out free badges. With useModifiers
	/// and a club, gains are multiplied by club rating over user rating clamped to 0.5..1, and
	/// losses by user rating over club rating clamped to 0.5..1.2. A user rated 80 at a club of 60
	/// turns +4 into +3 and -5 into -6.
	/// </summary>
	public void AdjustReputation(float amount, bool useModifiers = true)
    {
        Club thisClub = GameController.Instance.GetMyClub();
		if (useModifiers && thisClub != null) {
			float modifier = 1.0f;
			if (amount > 0) {
				modifier = thisClub.GetClubRating () / GetRating ();
				modifier = Mathf.Clamp (modifier, 0.5f, 1.0f);
			} else if (amount < 0) {
				modifier = GetRating () / thisClub.GetClubRating ();
				modifier = Mathf.Clamp (modifier, 0.5f, 1.2f);
			}
			amount *= modifier;
		}

		// UpdateClubRating runs first so the cap uses a fresh club rating. Already above the cap,
		// the gain is dropped; crossing it sets reputation to club rating plus 10. Both returns
		// skip the 50 floor, the badge awards, ReputationChanged and the leaderboard post.
		if (amount > 0) { //You can't gain more reputation in any one job than 10 points above the club reputation
			if (thisClub != null) {
				thisClub.UpdateClubRating ();
				if (reputation > thisClub.GetClubRating () + 10) {
					return;
				} else if (reputation + amount > thisClub.GetClubRating () + 10) {
					reputation = thisClub.GetClubRating () + 10;
					return;
				}
			}
		}

		reputation += amount;

		// Reputation never drops below 50 on this path.
		if (reputation < 50) {
			reputation = 50;
		}

		// Each threshold is checked in turn, so one large jump can award levels 2, 3 and 4 in a
		// single call. A reward is logged only when there is a current club, and the ticker needs
		// thisClub.
		if (reputation >= GetRepNeededForFreeBadgeUpgrade (2) && GetCoachingLevel () < 2) {

			UpgradeToLevel (2);
			if (GameController.Instance != null && GameController.Instance.GetMyClub () != null) {
				RewardsList.NewReward (Reward.RewardType.Badge, 2);
			}

			if (thisClub != null) {
				PanelManager.Instance.ShowTickerTapeMessage (thisClub, TickerTapeEntry.TickerTapePanelType.AwardCoachingBadge, null, ScriptLocalization.ButtonOkay, 0, 2);
			}
		}
		if (reputation >= GetRepNeededForFreeBadgeUpgrade (3) && GetCoachingLevel () < 3) {

			UpgradeToLevel (3);
			if (GameController.Instance != null && GameController.Instance.GetMyClub () != null) {
				RewardsList.NewReward (Reward.RewardType.Badge, 3);
			}

			if (thisClub != null) {
				PanelManager.Instance.ShowTickerTapeMessage (thisClub, TickerTapeEntry.TickerTapePanelType.AwardCoachingBadgeType, null, ScriptLocalization.ButtonOkay, 0, 3);
			}
		}
		if (reputation >= GetRepNeededForFreeBadgeUpgrade (4) && GetCoachingLevel () < 4) {

			UpgradeToLevel (4);
			if (GameController.Instance != null && GameController.Instance.GetMyClub () != null) {
				RewardsList.NewReward (Reward.RewardType.Badge, 4);
			}

			if (thisClub != null) {
				PanelManager.Instance.ShowTickerTapeMessage (thisClub, TickerTapeEntry.TickerTapePanelType.AwardCoachingBadgeType, null, ScriptLocalization.ButtonOkay, 0, 4);
			}
		}

		// The 100 cap comes after the badge checks; with every threshold at 95 or below, that
		// order does not change which badges are awarded.
		if (reputation > 100) {
			reputation = 100;
		}

        if (ReputationChanged != null)
            ReputationChanged();

        // The leaderboard receives the raw reputation truncated to an int, without the agent
        // boost.
        AchievementManager.PostToLeaderboard((int)reputation);
    }

    /// <summary>
    /// The ceiling is GetRating() plus 6, plus 8 more while the rating is 50 or less on the User
    /// Creation scene. A club is refused only when it is above that ceiling and rated 59 or more,
    /// or when it has no current league. A rating of 50 at creation gives 64, so a club rated 62 is
    /// allowed and one rated 65 refused, while clubs below 59 stay open.
    /// </summary>
    public bool CanApplyForJob(Club club) {
		float maxRated = MaxRatedJobYouCanApplyFor ();
		if (GetRating () <= 50) {
			if (SceneManager.GetActiveScene ().name == "User Creation") {
				maxRated += 8;
			}
		}

		if ((club.GetClubRating () > maxRated && club.GetClubRating() >= 59) || club.GetCurrentLeague() == null) {
			return false;
		}

		return true;
	}


    public float MaxRatedJobYouCanApplyFor () {
		return GetRating () + 6;
	}

	/// <summary>
	/// Adds and caps at 100, then stores the resulting coaching level under the Badge key in
	/// PlayerPrefs.
	/// </summary>
	public void AdjustManagerialRating(int amount)
    {
		managerialRating = Mathf.Min(managerialRating + amount, 100);
		if(BadgeChanged != null)
			BadgeChanged();
		PlayerPrefs.SetInt("Badge", GetCoachingLevel());
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Maps a badge level to a rating of level*10 + 35, with levels above 6 treated as 6: level 2
	/// gives 55, level 4 gives 75 and level 6 gives 95. The rating is only raised, never lowered,
	/// and level 6 also lifts reputation to at least 75. The rating is capped at 99, and the Badge
	/// key receives toLevel even when nothing was raised.
	/// </summary>
	public void UpgradeToLevel(int toLevel)
    {
		if (toLevel > 6) {
			toLevel = 6;
		}
		int ratingLevel = toLevel * 10 + 35;
		
		if (ratingLevel > managerialRating) {
			managerialRating = ratingLevel;
		} else {
			Debug.LogError("Purchasing lower or equality quality license to already owned");
		}

		if (6 == toLevel) {
			if (reputation < 75) {
				reputation = 75;
			}
		}

		if (managerialRating > 99) {
			managerialRating = 99;
		}

		if(BadgeChanged != null)
			BadgeChanged();
		PlayerPrefs.SetInt("Badge", toLevel);
		PlayerPrefs.Save();
	}
	
	public int GetCoachingLevel()
    {
		// The level comes from Staff.GetCoachingLevelFromRating plus one.
		return Staff.GetCoachingLevelFromRating(managerialRating) + 1;
	}
	
	public string GetCoachingLevelString()
    {
	return Staff.GetCoachingQualification(managerialRating);
	}

    /// <summary>
    /// The contract runs to the current game year plus numYears.
    /// </summary>
    public void SignContract(int numYears)
    {
        contractExpiry = DateManager.GetDate().Year + numYears;
    }
	
	/// <summary>
	/// Adds years to contractExpiry and unlocks the achievement. With a club and
	/// moveOutOfAnyClubIfApplicabe set, it leaves any-club mode and fills pay fields that are still
	/// 0 from the club's calculated values, keeping any pay that is already non-zero.
	/// </summary>
	public void ExtendContract(int numYears, bool moveOutOfAnyClubIfApplicabe = true)
    {

        contractExpiry += numYears;

        AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.EarnNewContract);

        Club playerClub = GameController.Instance.GetMyClub();

        if (playerClub != null)
        {
            if (playingAnyClubMode && moveOutOfAnyClubIfApplicabe == true)
            {
                playingAnyClubMode = false;
            }

            if (monthlyWage == 0 && moveOutOfAnyClubIfApplicabe == true)
            {
                monthlyWage = playerClub.GetMonthlyWageCalc();
            }

            if (winBonus == 0 && moveOutOfAnyClubIfApplicabe == true)
            {
                winBonus = playerClub.GetWinBonusCalc();
            }

            if (hitTargetBonus == 0 && moveOutOfAnyClubIfApplicabe == true)
            {
                hitTargetBonus = playerClub.GetHitTargetBonusCalc();
            }
        }
	}
	
	/// <summary>
	/// Like the other overload, but it replaces all three pay values outright as long as the user
	/// has a club.
	/// </summary>
	public void ExtendContract(int numYears, int newMonthlyWage, int newWinBonus, int newHitTargetBonus)
	{
		contractExpiry += numYears;

		AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.EarnNewContract);

		if (GameController.Instance.GetMyClub() != null)
		{
			if (playingAnyClubMode == true)
				playingAnyClubMode = false;

			monthlyWage = newMonthlyWage;
			winBonus = newWinBonus;
			hitTargetBonus = newHitTargetBonus;
		}
	}
	
	/// <summary>
	/// Only a Billionaire investment extends the contract, by one year, and only at a non-custom
	/// club outside any-club mode; a newspaper headline is then queued.
	/// </summary>
	public void ExtendContractAfterInvestment(FinanceController.InvestmentType type)
	{
		if(type != FinanceController.InvestmentType.Billionaire)
		{
			return;
		}
		
		Club c = GameController.Instance.GetMyClub();
		
		if(c != null && DataManager.Instance.CurrentUser.playingAnyClubMode == false && c.IsCustomClub() == false)
		{
			ExtendContract(1, true);
			Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractNewDealYou, 1);
		}
	}

    /// <summary>
    /// Goes negative once the game year passes contractExpiry.
    /// </summary>
    public int GetRemainingContractYears()
    {
        return contractExpiry - DateManager.GetDate().Year;
    }

	public void SetAvatarID(int id) {
		_avatar = id;
	}

	public int GetCoinBalance()
	{
		return _coins;
	}

    #region Client to device drive read/write funcs
    /// <summary>
    /// Stamps _gameDate, converts this object to JSON and writes User.txt. _additionalCoins and its
    /// PlayerPrefs mirror are zeroed right after WriteDataFile returns. An exception while
    /// converting or starting the write is logged and reported as callback(false).
    /// </summary>
    public void SaveClassObject(Action<bool> callback)
    {
        _gameDate = DateManager.GetDate().ToString("M/d/yyyy");
        try
        {
            string json = DataManager.ToJSON(this);
            DataManager.Instance.WriteDataFile("User.txt", json, callback);
            _additionalCoins = 0;
			PlayerPrefs.SetInt("AdditionalCoins", _additionalCoins);
			PlayerPrefs.Save();
        }
        catch (Exception ex)
        {
            Debug.LogError("An error occurred saving the user : " + ex.Message);
            callback(false);
        }
    }

	/// <summary>
	/// Reads User.txt as JSON and rebuilds contractExpiry, which JSON skips, from the year in
	/// contractExpiryDate when it parses with DataManager.DateCulture. The callback gets whatever
	/// FromJSON returned, null included.
	/// </summary>
	public static void LoadUser(Action<CSDUser> callback)
    {
        CSDUser user = DataManager.FromJSON<CSDUser>(DataManager.Instance.ReadTextFile("User.txt"));
        DateTime date;
        if (user != null && !string.IsNullOrEmpty(user.contractExpiryDate) && DateTime.TryParse(user.contractExpiryDate, DataManager.DateCulture, DateTimeStyles.None, out date))
        {
            user.contractExpiry = date.Year;
        }

        callback(user);
    }
    #endregion Client to device drive read/write funcs
	
	/// <summary>
	/// An amount equal to the balance is affordable and would leave exactly 0.
	/// </summary>
	public bool CanAfford(int amount)
    {
		if (amount <= _coins)
			return true;
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// storeBackup also adds the amount to _additionalCoins and writes that to PlayerPrefs without
	/// calling Save; SaveClassObject later zeroes it.
	/// </summary>
	public void AddCoins(int amount, bool storeBackup = true)
    {
		_coins += amount;
		if(storeBackup)
		{
			_additionalCoins += amount;
			PlayerPrefs.SetInt("AdditionalCoins", _additionalCoins);
		}
		
		if(BalanceChanged != null)
			BalanceChanged();
	}
	
	/// <summary>
	/// Deducts and raises BalanceChanged only when affordable; otherwise it returns false and
	/// leaves the balance as it was.
	/// </summary>
	public bool SpendCoins(int amount)
	{
		if (CanAfford(amount))
		{
			_coins-=amount;

			if(BalanceChanged != null)
				BalanceChanged();

			return true;
		}
		else
			return false;
	}
	
	public int GetAgent()
	{
		return currentAgent;
	}

	public int GetAgentContractExpire()
	{
		return agentContractExpireYear;
	}

	/// <summary>
	/// A new agent's contract ends this year when signed in January or February, and next year from
	/// March on. Removing the agent with -1 leaves agentContractExpireYear unchanged. The job list
	/// is cleared and regenerated after every call.
	/// </summary>
	public void SetAgent(int agent) {
		currentAgent = agent;

		if (agent != -1) {
			if (DateManager.GetDate ().Month < 3) {
				agentContractExpireYear = DateManager.GetDate ().Year;
			} else {
				agentContractExpireYear = DateManager.GetDate ().Year + 1;
			}
		}
		JobManager.ClearJobs();
		JobManager.GenerateVacancies();
	}
	
	/// <summary>
	/// Adds the agent boost of DataManager's current user, when that user has an agent, and caps
	/// the sum at 100. withAgentBoost false gives the raw reputation, still capped.
	/// </summary>
	public float GetReputation(bool withAgentBoost = true)
    {
		float agentBoost = 0.0f;
		if (withAgentBoost) {
			int agent = DataManager.Instance.CurrentUser.GetAgent ();
			if (agent != -1) {
				agentBoost = Utils.GetAgentRepBoost (agent);
			}
		}
		return Mathf.Min(reputation + agentBoost, 100);
	}

	/// <summary>
	/// Counts the cup, records it with its year and posts a trophy reward; the achievement unlock
	/// is requested on every win from the third on.
	/// </summary>
	public void IncreaseCupWins(string cupID, int year) {
		_cupWins += 1;
		TrophiesWon trophy = new TrophiesWon(cupID, year);
		trophiesWon.Add(trophy);

		if (_cupWins >= 3) {
			AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Achieve3CupWins);
		}
		
		RewardsList.NewReward(Reward.RewardType.Trophy, 5, cupID, 0);
	}

	/// <summary>
	/// The title achievements are checked against DataManager's current user's count at 3, 5 and
	/// 10.
	/// </summary>
	public void IncreaseLeagueTitles(string leagueID, int year) {
		_leagueTitles += 1;
		TrophiesWon trophy = new TrophiesWon(leagueID, year);
		trophiesWon.Add(trophy);
		
		if (DataManager.Instance.CurrentUser._leagueTitles >= 3)
		{
			AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Win3LeagueTitles);
		}
		
		if (DataManager.Instance.CurrentUser._leagueTitles >= 5)
		{
			AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Win5LeagueTitles);
		}
		
		if (DataManager.Instance.CurrentUser._leagueTitles >= 10)
		{
			AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Win10LeagueTitles);
		}
		RewardsList.NewReward(Reward.RewardType.Trophy, 5, leagueID, 0);
	}

	public int GetMonthlyWage()
	{
		return monthlyWage;
	}

	/// <summary>
	/// Leaving any-club mode first fills zero pay fields from the club's calculations, so the raise
	/// has something to scale. Each pay value is then multiplied by increase and rounded with
	/// Utils.RoundToIncrement to an increment of 10.
	/// </summary>
	public void IncreaseSalaryWithNewContract(float increase) {
		Club thisClub = GameController.Instance.GetMyClub();
		if (playingAnyClubMode) {
			playingAnyClubMode = false;
			if (monthlyWage == 0) {
				monthlyWage = thisClub.GetMonthlyWageCalc ();
			}
			if (winBonus == 0) {
				winBonus = thisClub.GetWinBonusCalc ();
			}
			if (hitTargetBonus == 0) {
				hitTargetBonus = thisClub.GetHitTargetBonusCalc ();
			}
		}

		float temp = monthlyWage * increase;
		monthlyWage = (int)Utils.RoundToIncrement (temp, 10.0f);
		
		float temp2 = winBonus * increase;
		winBonus = (int)Utils.RoundToIncrement (temp2, 10.0f);

		float temp3 = hitTargetBonus * increase;
		hitTargetBonus = (int)Utils.RoundToIncrement (temp3, 10.0f);
	}

	public int GetWinBonus()
	{
		return winBonus;
	}

	/// <summary>
	/// A quarter of the win bonus, using integer division: 250 gives 62.
	/// </summary>
	public int GetDrawBonus() {
		return GetWinBonus () / 4;
	}

	public int GetHitTargetBonus()
	{
		return hitTargetBonus;
	}
	
	public int GetPaidToApproachPlayerStaff()
	{
		return paidToApproachPlayerStaff;
	}

	public void SetPaidToApproachPlayerStaff(int playerStaffID)
	{
		paidToApproachPlayerStaff = playerStaffID;
	}

	// call after hiring new people ...
	public void ResetPaidToApproachPlayerStaff()
	{
		// -1 marks that no approach is paid for; before this first runs, the field holds 0.
		paidToApproachPlayerStaff = -1;
	}

	public void SetFiredFromJob(bool fired) {
		firedFromJob = fired;
	}
	
	public bool GetFiredFromJob() {
		return firedFromJob;
	}

	/// <summary>
	/// The bands use strict comparisons: exactly 1,000,000 coins gives 6, 1,000,001 gives 10, and
	/// 350,000 gives 1.
	/// </summary>
	public int GetStoreMultiplier() {
		if (GetCoinBalance() > 1000000) {
			return 10;
		} else if (GetCoinBalance() > 750000) {
			return 6;
		} else if (GetCoinBalance() > 500000) {
			return 4;
		} else if (GetCoinBalance() > 350000) {
			return 2;
		} else {
			return 1;
		}
	}
}
