/*
 * Holds one in-game message panel as a small serializable record and turns it into localized text.
 * The record keeps a panel kind, the ids of the player, staff member and club it concerns, three
 * general integers and button captions. The objects behind those ids are looked up in DataManager
 * when needed and cached in private fields. GetMessage switches on the panel kind, gathers names,
 * amounts and strings from the game state, and passes them with the matching ScriptLocalization
 * term to Utils.StringFormat. Cases that read entry.staff or entry.club see only what an earlier
 * GetMsg or SetMsg call cached, and any case missing its data yields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using I2.Loc;
using Newtonsoft.Json;

/// <summary>
/// Serializable for Unity, with JsonProperty on each saved field. Only the public ids, texts, delay
/// and parameter fields go into saved data. The cached object references further down are rebuilt
/// after loading.
/// </summary>
[System.Serializable]
public class TickerTapeEntry
{
	/// <summary>
	/// Each member selects one template in GetMessage. The panelType field stores this enum.
	/// Newtonsoft writes enums as their integer value unless a string converter is configured, so
	/// inserting or reordering members would change which panel an already-saved number stands for.
	/// </summary>
	[System.Serializable]
	public enum TickerTapePanelType
	{
		AcademyFacilitiesPoor,
		CoachDoesntSuitManager,
		PlayerINeedToPlayMore,
		ImpressedWithManager,
		ManagementChangesNeeded,
		ManagerTrainingGroundPoor,
		ManagerYouthFacToPoor,
		ManagerSquadBelow,
		ManagersMoodNotHelping,
		PlayerBehaviour7,
		PlayerDislikesCoach,
		PlayerDislikesManager,
		PlayerLikesManagerStyle,
		PlayerLikesCoach,
		PlayerDoesntLikeTrainingGround,
		PlayerLikesManager,
		PlayersWantStyleChange,
		ManagersSquadReport,
		SquadMoraleHigh,
		SquadMoraleLow,
		PlayerSquadNotStrongEnough,
		BoardIntroductionadvice,
		ComManagerIntroduction,
		ManagerIntroduction,
		NoManagerIntroduction,
		ScoutIntroduction,
		BoardWelcome,
		BoardWelcome1,
		CustomClubIntro,
		ScoutRequestInfo,
		ManagerMoraleLow,
		ManagerDontSellPlayer,
		ManagerDontSellPlayerRes,
		ManagerUnhappyWithSale,
		ManagerUnhappyWithSaleRes,
		ManagerDisapointedNoSigning,
		ManagerUnhappyNoSigning,
		ManagerHappyPlayerSigned,
		ManagerThanks,
		ManagerStaffNotWanted,
		ManagerStaffNotWanted2,
		PlayerLikeTrainingGround,
		ManagerLadsPerformedWell,
		ManagerNotHappyWithPerformance,
		ManagerNotHappyWithAttitude,
		ManagerMoanInjuries,
		BoardSetPhilosophy,
        BoardSetPhilosophyForCustom,
		ManagerTargetsToHard,
		ManagerRequestFitnessCamp,
		ManagerRequestPlayerRehab,
		ManagerRequestSpecialistTraining,
		ManagerPlayerTerminateRequest,
		ManagerPlayerNotInPlans,
		ManagerRequestMoraleCamp,
		ManagerRequestsBonus,
		PlayerBehaviour2,
		PlayerBehaviour3,
		PlayerBehaviour6,
		PlayerBehaviour1,
		PlayerBehaviour4,
		PlayerBehaviour5,
		BoardWageIncreaseOffer,
		ManagerNotHappyNoBonus,
		PlayerTransferRequest,
		BoardTargetSet,
		BoardBudgetsSet,
		StaffWantsTraining,
		BoardPhilosopyResponse1,
		BoardPhilosopyResponse2,
		ChampLeagueKnockOutQual,
		ChampLeagueKnockoutFail,
		ChampLeagueKnockoutFailUEFAQual,
		BoardDisapointedCupExit,
		BoardDelightedCupWin,
		BoardConcernedWithForm,
		BoardPleasedWithForm,
		BoardProgressConcernsDec,
		BoardProgressConcernsJan,
		BoardProgressSatisfiedDec,
		BoardProgressSatisfiedJan,
		BoardProgressPleasedDec,
		BoardProgressPleasedJan,
		OverBudget1,
		OverBudget2,
		ManagerStaffTerminationRejected,
        PlayerInjured1,
        Setticketpriceing,
        BoardUpgradeAdvice,
		ManagerUpgradeRequest,
		ScoutPotentialReport,
		PlayerWantsToJoinClub,
		PlayerMoansAboutPlayer,
		Boardurgesimprovements,
		ManagerLikesNewSigning,
		ManagerContractUp,
		ScoutSearchStart,
		ScoutSearchTooBusy,
		ScoutSearchResults,
		ScoutSearchNoResults,
		ManagerAdoptPlaystyle,
		ManagerAdoptPlaystyleYes,
		ManagerAdoptPlaystyleNo,
		ManagerWontAdoptPlaystyle,
		CoachAdoptPlaystyle,
		CoachAdoptPlaystyleYes,
		CoachAdoptPlaystyleNo,
		CoachWontAdoptPlaystyle,
		CoachAgreesWithPlaystyle,
		ManagerForceTacticsAgree,
		ManagerForceTacticsDisagree,
		EndSeasonReviewIntro,
		EndSeasonReviewFinance1,
		EndSeasonReviewFinance2,
		EndSeasonReviewFinance3,
		EndSeasonReviewFinance4,
        EndSeasonReviewTarget1,
        EndSeasonReviewTarget2,
        EndSeasonReviewTarget3,
        EndSeasonContractNewDeal,
        EndSeasonContractNewDeal2Year,
        EndSeasonContractNoDeal,
        EndSeasonContractDismiss,
        EndSeasonExpireNewDeal2Year,
        EndSeasonExpireNewDeal1Year,
        EndSeasonExpireDismiss,
        UpgradeCoachingBadge,
		BillionaireInvestment,
		GlobalLocalInvestment,
		SupportersCelebInvestment,
		SquadRecovery,
		ManagerAwayTrip,
		PlayerReturnsRehab,
		SquadRehab,
		StaffSquadLuxuryBreak,
		SquadMoraleCamp,
		UpgradeCoachingBadge1,
		StaffTrainingConfirm,
		StaffTrainingComplete,
		ManagerThanksSupport,
		ScoutSearchExternal,
		AcademyManagerRecommend,
		AcademyManagerRemind,
		BoardBuyCoins,
		Hints,
		BoardInvestmentReq,
		FanBoostRequest,
		LowerPricesRequest,
		UpgradeFacReq,
		PhysioPlayerReturn,
		PlayerUnhappy,
		PlayerVeryUnhappy,
		PlayerUrgesClubToAcceptOffer,
		DailyBonus,
		RateApp,
		AwardCoachingBadge,
		AwardCoachingBadgeType,
		WarnManagerForceHire,
		RetrieveLoan,
		TicketAvailability,
		ManagerRequestsSupport,
		ScoutNotGoodEnough,
		CommercialManNotGoodEnough,
		PlayerFineReaction,
		TalkToBoardIntro,
		TalkToBoardIncreaseFunds,
		TalkToBoardIncreaseFundsReply,
		TalkToBoardIncreaseFundsAlreadyAsked,
		TalkToBoardAvailableFundsQ1,
		TalkToBoardNewContract,
		TalkToManagerIntro,
		TalkToManagerPerformance,
		TalkToManagerPraisePerformanceAbove,
		TalkToManagerPraisePerformanceBelow,
		TalkToManagerPraiseDemandImprovementsAbove,
		TalkToManagerPraiseDemandImprovementsBelowWageLower,
		TalkToManagerPraiseDemandImprovementsBelowWageHigher,
		TalkToManagerDiscipline,
		TalkToManagerMatchPlaystyle,
		BoardSacksYou,
		ManagerWantsFocusDefending,
		ManagerWantsFocusPossession,
		ManagerWantsFocusAttacking,
		ManagerWantsFocusFinishing,
		ManagerWantsImprovedDeal,
		BoardTargetsIntro,
		BoardTargetNotHappy,
		BoardTargetNotHappyBudget1,
		BoardTargetNotHappyBudget2,
		BoardTargetNotHappyBudget3,
		BoardTargetNotHappyBudget4,
		BoardTargetNotHappyTargets1,
		BoardTargetNotHappyTargets2,
		BoardTargetsAgreed,
		BoardTargetsResign,
		U23ManagerHired,
		CantAffordU23Squad,
		AgentOffer,
		AgentNo,
		AgentYes,
		AgentRenewal,
		AgentJobSearch,
		SportsScientistPlayerFitnessLow,
		ManagerConcernsSportsS,
		ScoutReqHire,
		U23Needplayers,
		U23Loanplayers,
		ManagersThoughtsIntro,
		ManagersThoughts1,
		ManagersThoughts2,
		FriendlyGameSelect,
		ManagerUnhappyAtYou,
		ManagerQuitThreatInterference,
		ManagerQuitsInterference,
		ManagerNotImpressedWithSquadInvestment,
		ManagerQuitsNoInvestmentAndBehindTarget,
		ManagerImpressedWithRecruitment,
		ManagerRequestsLuxuryStay,
		SportsScientistPlayerFitnessboostrequest,
		BoardSacksManagerWithoutTelling,
		ManagerQuestionsYourAbility,
		TooManyPlayersNoU23Manager,
		TooManyPlayersU23ManagerHired,
		PlayerRetiresDueToInjury,
		AssistantManPlayerConcerns,
		BillionaireInvestmentNoDeal,
		AgentCountryRequest,
		AgentJobSearchIntro,
		AgentNoJobs,
		AgentConfirm,
		NewBoardWantsNewDirector,
		NewBoardInvestment,
		NewBoardNoInvestment,
		NewBoardReducedInvestment,
		ManagerResignsUnhappy,
		ManagerSelectionChoice,
		ManagerSelectionQ,
		FirstWin,
		AgentBribe,
		PromoteAssistantManagerToManager,
		MakeAssistantManagerPromotionPermenant,
		PromoteAssistantManagerToManagerAllSeason,
		AssistantManPromoteNo,
		AssistantManPromoteOfferYes,
		PhysioSendPlayerRehab,
		PlayerTrainedNewPos,
		SpecialistTrainingCommence,
		CoachTrainingInfo,
		PlayerInjuredTraining,
		PlayersMoansAboutTrainingToRelaxed,
		PlayerMoansAboutTrainingToHard,
		SportsScientistTrainingAdvice,
		AgentAdviceClubToGoodWithAgent,
		AgentAdviceClubToGoodNoAgent,
		AgentAdviceSackingWithAgent,
		AgentAdviceSackingWithoutAgent,
		AgentAdviceResignWithAgent,
		AgentAdviceResignWithoutAgent,
		ThanksForOfferOneYearProContract,
		CoachResigns,
		AssistantResigns,
		ManagerDemandsStaffTermination,
		ManagerThreatensQuitStaffTermination,
		ManagerResignsStaffTermination,
		ManagerFuriousWithNoStaffTermination,
		PlayerReactionToManagerLeaving,
		PlayersAskforChange,
		Physiorequestupgrade,
		SportsSrequestsUpgrade,
		ShareRequest,
		CommunityJoin,
		OverBudgetAvailableFunds,
		OverBudgetAvailableFunds2,
		OverBudgetAvailableFundsReduceWageBudget,
        ManagerTrainingVeryGood,
        ManagerTrainingGood,
        ManagerTrainingOkay,
        ManagerTrainingPoor,
        ManagerTrainingGeneric1,
        ManagerTrainingGeneric2,
        ManagerTrainingGeneric3,
        ManagerTrainingInjuries,
        TalkToManagerMonthly,
        ManagerNothing,
        BoardTargetsLateInSeason,
        NewBillionaireInvestment,
        NewBillionaireInvestmentNonewDeal,
		EndSeasonReviewLgeWon,
		EndSeasonReviewPromotion,
		EndSeasonReviewUpgradedStad,
		EndSeasonReviewUpgrades1,
		EndSeasonReviewUpgrades2,
		EndSeasonReviewCupWin1,
		EndSeasonReviewCupWin2,
        ContractDismissCompensation,
        ContractNew2YearOffer,
        EndSeasonReviewSummary,
		ContractOfferWithAgent,
		ContractOfferWithoutAgent,
		ContractOfferAcceptance,
		ContractOfferBest,
		ContractOfferDeclineNoContract,
		ContractOfferDeclineUnderContract,
		ContractOfferAgentImprove,
		ContractExpireNewDealOffer,
		ChooseAnyClubSalary,
        /// <summary>
        /// New members belong after this one so earlier numbers keep their meaning. A member with
        /// no case in GetMessage makes that method return null.
        /// </summary>
        EndSeasonReviewFinance5,
    }
	/// <summary>
	/// Key that GetMsgStaff matches against Staff.StaffID. Once a Staff has been cached or set, it
	/// is no longer consulted.
	/// </summary>
	[JsonProperty]
	public int staffID;
	/// <summary>
	/// Key that GetMsgPlayer matches against Player._pID. GetMessage never reads it: its player
	/// lookups take param1 and go through GetPlayer.
	/// </summary>
	[JsonProperty]
	public int playerID;
	/// <summary>
	/// Key that GetMsgClub matches against Club.ClubID. NoManagerIntroduction is the only
	/// GetMessage case that uses a club from this key, and it reads it only through the cached
	/// entry.club.
	/// </summary>
	[JsonProperty]
	public int clubID;
	/// <summary>
	/// Passed to Utils.GetAgentCost for the AgentRenewal message; no other case reads it.
	/// </summary>
	[JsonProperty]
	public int agent;
	/// <summary>
	/// Chooses the switch case in GetMessage, and so both the template and which of the param
	/// fields are read.
	/// </summary>
	[JsonProperty]
	public TickerTapePanelType panelType;
	/// <summary>
	/// Captions are stored per entry instead of being derived from panelType, so two entries of the
	/// same kind can carry different button text.
	/// </summary>
	[JsonProperty]
	public string backBtnText;
	[JsonProperty]
	public string advanceBtnText;
	[JsonProperty]
	public int delay;
	/// <summary>
	/// Meaning depends on panelType. GetMessage reads it as a player id (PlayerBehaviour7), a staff
	/// id (ImpressedWithManager), a club id (PlayerWantsToJoinClub), an amount shown as currency
	/// (Boardurgesimprovements), a raw count (ManagerMoraleLow), or casts it to an enum such as
	/// PlayingPosition, ExpectedFinish or the gate price enum.
	/// </summary>
	[JsonProperty]
	public int param1;
	/// <summary>
	/// Second argument for each panel type. It is read as a staff id (PlayerDislikesCoach), a club
	/// id (ManagerUnhappyWithSale, RetrieveLoan), a currency amount
	/// (ManagerPlayerTerminateRequest), a PlayingPosition (SpecialistTrainingCommence), or a plain
	/// number (ScoutSearchStart, EndSeasonContractNewDeal2Year).
	/// </summary>
	[JsonProperty]
	public int param2;
	/// <summary>
	/// Read only by BillionaireInvestment, BillionaireInvestmentNoDeal, NewBoardInvestment and
	/// NewBoardReducedInvestment, as their third currency amount, and by
	/// ContractExpireNewDealOffer, as a plain number.
	/// </summary>
	[JsonProperty]
	public int param3;
	[JsonProperty]
	public bool showInstQuit;

	/// <summary>
	/// Cached objects for the ids above. They are private and carry no JsonProperty, so default
	/// serializer settings skip them. After loading they start null and are filled by the GetMsg
	/// accessors or the SetMsg setters.
	/// </summary>
	private Staff staff;
	private Player player;
	private Club club;


	/// <summary>
	/// Looks up the player for playerID on first use with a linear FirstOrDefault scan of
	/// DataManager.Instance.Players, then keeps the result. A miss returns null and leaves the
	/// cache empty, so the next call scans again. If ids repeat, the first match in list order
	/// wins. Unlike the static GetPlayer, it still looks up a negative id.
	/// </summary>
	public Player GetMsgPlayer()
	{
		if (player == null)
		{
			player = DataManager.Instance.Players.FirstOrDefault(p => p._pID == playerID);
		}
		return player;
	}

    /// <summary>
    /// Replaces the cached player outright. Later GetMsgPlayer calls return this object without
    /// comparing it with playerID. Passing null makes the next call look the id up again.
    /// </summary>
    public void SetMsgPlayer(Player msgPlayer)
    {
        player = msgPlayer;
    }

	/// <summary>
	/// Same lazy lookup as GetMsgPlayer, keyed on StaffID. Calling it (or SetMsgStaff) before
	/// GetMessage fills entry.staff, which cases such as ManagerIntroduction, StaffWantsTraining
	/// and the playstyle messages read directly.
	/// </summary>
	public Staff GetMsgStaff()
	{
		if (staff == null)
		{
			staff = DataManager.Instance.Staff.FirstOrDefault(s => s.StaffID == staffID);
		}
		return staff;
	}

    /// <summary>
    /// Sets the cache that GetMessage's staff-based cases read. Setting null makes those cases
    /// return null until GetMsgStaff resolves the id again.
    /// </summary>
    public void SetMsgStaff(Staff msgStaff)
    {
        staff = msgStaff;
    }

	/// <summary>
	/// Same lazy lookup for the club, keyed on ClubID. The NoManagerIntroduction case depends on
	/// this cache being filled before GetMessage runs.
	/// </summary>
	public Club GetMsgClub()
	{
		if (club == null)
		{
			club = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == clubID);
		}
		return club;
	}

    /// <summary>
    /// Overrides the cached club without checking its id. Null clears it, so the next GetMsgClub
    /// call does a fresh lookup.
    /// </summary>
    public void SetMsgClub(Club msgClub)
    {
        club = msgClub;
    }

    /// <summary>
    /// Uncached lookup that GetMessage uses for ids carried in the param fields. A negative id
    /// returns null without scanning, so -1 serves as "none". A non-negative id with no match also
    /// yields null. For example, GetPlayer(-1) returns at once, while GetPlayer(42) scans every
    /// player until one has _pID 42.
    /// </summary>
    public static Player GetPlayer(int playerID)
    {
        if(playerID >= 0)
            return DataManager.Instance.Players.FirstOrDefault(p => p._pID == playerID);
        return null;
    }

    /// <summary>
    /// Staff version of GetPlayer, with the same shortcut for negative ids. Each call scans
    /// DataManager.Instance.Staff again.
    /// </summary>
    public static Staff GetStaff(int staffID)
    {
        if (staffID >= 0)
            return DataManager.Instance.Staff.FirstOrDefault(s => s.StaffID == staffID);
        return null;
    }

    /// <summary>
    /// Club version of GetPlayer. GetMessage uses it for club ids, for example param2 in
    /// ManagerUnhappyWithSale and RetrieveLoan, or param1 in PlayerWantsToJoinClub.
    /// </summary>
    public static Club GetClub(int clubID)
    {
        if (clubID >= 0)
            return DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == clubID);
        return null;
    }

	/// <summary>
	/// Builds the display text for an entry by switching on panelType. Simple cases return the
	/// localized term at once. Others first look up players, staff or clubs from the param fields,
	/// or read the current club and user. When a needed object is missing they break and fall to
	/// the final return null, and a few return null directly. Callers therefore get null both for
	/// missing data and for any panel type with no case.
	/// </summary>
	public static string GetMessage(TickerTapeEntry entry)
	{
		switch (entry.panelType)
		{
			// Cases like this take no arguments: the localized term is passed to
			// Utils.StringFormat on its own.
			case TickerTapePanelType.AcademyFacilitiesPoor:
				return Utils.StringFormat(ScriptLocalization.AcademyFacilitiesPoor);
			case TickerTapePanelType.CoachDoesntSuitManager:
				return Utils.StringFormat(ScriptLocalization.CoachDoesntSuitManager);
			case TickerTapePanelType.PlayerINeedToPlayMore:
				return Utils.StringFormat(ScriptLocalization.PlayerINeedToPlayMore);
			// Gives text only when the staff member named by param1 belongs to the user's club.
			// The equality test and the non-null test together exclude the case where both the
			// staff member's club and the current club are null.
			case TickerTapePanelType.ImpressedWithManager:

				Staff m = GetStaff(entry.param1);
				if (m != null && m.GetClub() == GameController.Instance.GetMyClub() && m.GetClub() != null)
				{
					return Utils.StringFormat(ScriptLocalization.ImpressedWithManager);
				}
				break;
			case TickerTapePanelType.ManagementChangesNeeded:
				return Utils.StringFormat(ScriptLocalization.ManagementChangesNeeded);
			case TickerTapePanelType.ManagerTrainingGroundPoor:
				return Utils.StringFormat(ScriptLocalization.ManagerTrainingGroundPoor);
			case TickerTapePanelType.ManagerYouthFacToPoor:
				return Utils.StringFormat(ScriptLocalization.ManagerYouthFacToPoor);
			case TickerTapePanelType.ManagerSquadBelow:
				return Utils.StringFormat(ScriptLocalization.ManagerSquadBelow);
			case TickerTapePanelType.ManagersMoodNotHelping:
				return Utils.StringFormat(ScriptLocalization.ManagersMoodNotHelping);
			// param1 is the player's id. If no player is found, the case breaks and the method
			// returns null, so no text is built with a missing name.
			case TickerTapePanelType.PlayerBehaviour7:

				Player plr = GetPlayer(entry.param1);
				if (plr != null)
				{
					return Utils.StringFormat(ScriptLocalization.PlayerBehaviour7, plr.PlayerName);
				}
				break;
			// Needs both the player from param1 and the staff member from param2. If either lookup
			// fails, there is no message.
			case TickerTapePanelType.PlayerDislikesCoach:
                Player pdc = GetPlayer(entry.param1);
                Staff psc = GetStaff(entry.param2);
                if (pdc != null && psc != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerDislikesCoach, pdc.PlayerName, psc.Name);
                }
				break;
			case TickerTapePanelType.PlayerDislikesManager:

				Player plr2 = GetPlayer(entry.param1);
				if (plr2 != null)
				{
					return Utils.StringFormat(ScriptLocalization.PlayerDislikesManager, plr2.PlayerName);
				}
				break;
			// param1 is looked up as a staff id here, and only that staff member's name goes into
			// the template.
			case TickerTapePanelType.PlayerLikesManagerStyle:
                Staff ptlms = GetStaff(entry.param1);
                if(ptlms != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerLikesManagerStyle, ptlms.Name);
                }
				break;
			case TickerTapePanelType.PlayerLikesCoach:
				return Utils.StringFormat(ScriptLocalization.PlayerLikesCoach);
			case TickerTapePanelType.PlayerDoesntLikeTrainingGround:
				return Utils.StringFormat(ScriptLocalization.PlayerDoesntLikeTrainingGround);
			case TickerTapePanelType.PlayerLikesManager:
				return Utils.StringFormat(ScriptLocalization.PlayerLikesManager);
			// param1 holds a playing-style number, which Utils.GetPlayingStyleString turns into
			// display text.
			case TickerTapePanelType.PlayersWantStyleChange:
				return Utils.StringFormat(ScriptLocalization.PlayersWantStyleChange, Utils.GetPlayingStyleString(entry.param1));
            case TickerTapePanelType.ManagersSquadReport:
				return Utils.StringFormat(ScriptLocalization.ManagersSquadReport);
            case TickerTapePanelType.SquadMoraleHigh:
				return Utils.StringFormat(ScriptLocalization.SquadMoraleHigh);
            case TickerTapePanelType.SquadMoraleLow:
				return Utils.StringFormat(ScriptLocalization.SquadMoraleLow);
            case TickerTapePanelType.PlayerSquadNotStrongEnough:
				return Utils.StringFormat(ScriptLocalization.PlayerSquadNotStrongEnough);
            case TickerTapePanelType.BoardIntroductionadvice:
				return Utils.StringFormat(ScriptLocalization.BoardIntroductionadvice);
            // Reads the cached entry.staff directly, so it yields null unless GetMsgStaff or
            // SetMsgStaff ran first. The staff member must also belong to the user's current club,
            // and that club must exist.
            case TickerTapePanelType.ComManagerIntroduction:
				if (entry.staff != null && entry.staff.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
				{
					return Utils.StringFormat(ScriptLocalization.ComManagerIntroduction);
				}
				break;
			// Same cache requirement and club check as ComManagerIntroduction.
			case TickerTapePanelType.ManagerIntroduction:
				if (entry.staff != null && entry.staff.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
				{
					return Utils.StringFormat(ScriptLocalization.ManagerIntroduction);
				}
				break;
			// Uses the cached entry.club and gives text only while that club has no manager.
			// GetStaffMember returning null, or returning a placeholder with StaffID -1, both
			// count as no manager. A club with a hired manager yields null.
			case TickerTapePanelType.NoManagerIntroduction:
				if (entry.club != null)
				{
					if (entry.club.GetStaffMember(StaffType.Manager) == null || entry.club.GetStaffMember(StaffType.Manager).StaffID == -1)
					{
						return Utils.StringFormat(ScriptLocalization.NoManagerIntroduction);
					}
				}
				break;
			// Same staff cache and club check as the introductions above.
			case TickerTapePanelType.ScoutIntroduction:
				if (entry.staff != null && entry.staff.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
				{
					return Utils.StringFormat(ScriptLocalization.ScoutIntroduction);
				}
				break;
			case TickerTapePanelType.BoardWelcome:
				return Utils.StringFormat(ScriptLocalization.BoardWelcome);
            case TickerTapePanelType.BoardWelcome1:
				return Utils.StringFormat(ScriptLocalization.BoardWelcome1);
			case TickerTapePanelType.CustomClubIntro:
				return Utils.StringFormat(ScriptLocalization.CustomClubIntro);
			case TickerTapePanelType.ScoutRequestInfo:
				return Utils.StringFormat(ScriptLocalization.ScoutRequestInfo);
            // param1 goes in as a raw number, with no lookup or currency formatting.
            case TickerTapePanelType.ManagerMoraleLow:
                return Utils.StringFormat(ScriptLocalization.ManagerMoraleLow, entry.param1); 
            case TickerTapePanelType.ManagerDontSellPlayer:
                Player mdsp = GetPlayer(entry.param1);
                if(mdsp != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerDontSellPlayer, mdsp.PlayerName);
                }
				break;
			// Same single-player shape as ManagerDontSellPlayer: param1 is the player's id and
			// only the name is inserted.
			case TickerTapePanelType.ManagerDontSellPlayerRes:
				Player mdsr = GetPlayer(entry.param1);
                if(mdsr != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerDontSellPlayerRes, mdsr.PlayerName);
                }
				break;
			// param1 is the player's id and param2 is a club id. Both must resolve, because the
			// player's name and the club's name fill the two slots.
			case TickerTapePanelType.ManagerUnhappyWithSale:
                Player muws = GetPlayer(entry.param1);
                Club muwsc = GetClub(entry.param2);
                if(muws != null && muwsc != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerUnhappyWithSale, muws.PlayerName, muwsc.ClubName);
                }
				break;
			case TickerTapePanelType.ManagerUnhappyWithSaleRes:
				Player muwsr = GetPlayer(entry.param1);
				Club muwscr = GetClub(entry.param2);
                if(muwsr != null && muwscr != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerUnhappyWithSaleRes, muwsr.PlayerName, muwscr.ClubName);
                }
				break;
			case TickerTapePanelType.ManagerDisapointedNoSigning:
				Player mdns = GetPlayer(entry.param1);
                if(mdns != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerDisapointedNoSigning, mdns.PlayerName);
                }
				break;
			case TickerTapePanelType.ManagerUnhappyNoSigning:
                Player mdnp = GetPlayer(entry.param1);
                if(mdnp != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerUnhappyNoSigning, mdnp.PlayerName);
                }
				break;
			case TickerTapePanelType.ManagerHappyPlayerSigned:
                Player mhps = GetPlayer(entry.param1);
                if(mhps != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerHappyPlayerSigned, mhps.PlayerName);
                }
				break;
			case TickerTapePanelType.ManagerThanks:
                return Utils.StringFormat(ScriptLocalization.ManagerThanks);
            // Fills three slots: the staff member's role text, their name, and their default
            // severance formatted as currency. The staff member from param1 must be at the user's
            // current club.
            case TickerTapePanelType.ManagerStaffNotWanted:
                Staff mns = GetStaff(entry.param1);
                if(mns != null && mns.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerStaffNotWanted, Utils.GetRoleString(mns.Position), mns.Name, Utils.GetFormattedCurrency(mns.GetDefaultSeverence()));
                }
				break;
			// Same checks and arguments as ManagerStaffNotWanted; only the template differs.
			case TickerTapePanelType.ManagerStaffNotWanted2:
                Staff mns2 = GetStaff(entry.param1);
                if(mns2 != null && mns2.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerStaffNotWanted2, Utils.GetRoleString(mns2.Position), mns2.Name, Utils.GetFormattedCurrency(mns2.GetDefaultSeverence()));
                }
				break;
			case TickerTapePanelType.PlayerLikeTrainingGround:
                return Utils.StringFormat(ScriptLocalization.PlayerLikeTrainingGround);
            case TickerTapePanelType.ManagerLadsPerformedWell:
                return Utils.StringFormat(ScriptLocalization.ManagerLadsPerformedWell);
            case TickerTapePanelType.ManagerNotHappyWithPerformance:
                return Utils.StringFormat(ScriptLocalization.ManagerNotHappyWithPerformance);
            case TickerTapePanelType.ManagerNotHappyWithAttitude:
                return Utils.StringFormat(ScriptLocalization.ManagerNotHappyWithAttitude);
            case TickerTapePanelType.ManagerMoanInjuries:
                return Utils.StringFormat(ScriptLocalization.ManagerMoanInjuries);
            // Takes the style from the user's current club rather than from param1. GetMyClub is
            // dereferenced without a null check, so this case assumes a current club exists.
            case TickerTapePanelType.BoardSetPhilosophy:
                int _style = GameController.Instance.GetMyClub().PlayingStyle;
                return Utils.StringFormat(ScriptLocalization.BoardSetPhilosophy, Utils.GetPlayingStyleString(_style));
            case TickerTapePanelType.BoardSetPhilosophyForCustom:
                return Utils.StringFormat(ScriptLocalization.BoardSetPhilosophyForCustom);
            case TickerTapePanelType.ManagerTargetsToHard:
                return Utils.StringFormat(ScriptLocalization.ManagerTargetsToHard);
            case TickerTapePanelType.ManagerRequestFitnessCamp:
                // param1 is passed as a plain number.
                return Utils.StringFormat(ScriptLocalization.ManagerRequestFitnessCamp, entry.param1); 
            // param1 is the player's id, and param2 goes in unformatted after the name.
            case TickerTapePanelType.ManagerRequestPlayerRehab:
                Player mrpr = GetPlayer(entry.param1);
                if(mrpr != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerRequestPlayerRehab, mrpr.PlayerName, entry.param2);  
                }
				break;
			// param2 is formatted as currency here, unlike the raw param2 in
			// ManagerRequestPlayerRehab.
			case TickerTapePanelType.ManagerPlayerTerminateRequest:
                Player mptr = GetPlayer(entry.param1);
                if(mptr != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerPlayerTerminateRequest, mptr.PlayerName, Utils.GetFormattedCurrency(entry.param2)); 
                }
				break;
			case TickerTapePanelType.ManagerPlayerNotInPlans:
                Player mpnip = GetPlayer(entry.param1);
                if(mpnip != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerPlayerNotInPlans, mpnip.PlayerName);
                }
				break;
			case TickerTapePanelType.ManagerRequestMoraleCamp:
                return Utils.StringFormat(ScriptLocalization.ManagerRequestMoraleCamp, entry.param1);
			// Reads the cached staff and requires it to belong to the user's club. param1 is cast
			// to ExpectedFinish and rendered for the country of the staff member's club.
			case TickerTapePanelType.ManagerRequestsBonus:
                if(entry.staff != null && entry.staff.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerRequestsBonus, Utils.GetExpectedFinishAsString((ExpectedFinish)entry.param1, entry.staff.GetClub().GetCountry()));
                }
				break;
			// All PlayerBehaviour cases share one pattern: param1 is a player id, only the name is
			// inserted, and a missing player gives null.
			case TickerTapePanelType.PlayerBehaviour2:
                Player pb2 = GetPlayer(entry.param1);
                if(pb2 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerBehaviour2, pb2.PlayerName);
                }
                break;
			case TickerTapePanelType.PlayerBehaviour3:
                Player pb3 = GetPlayer(entry.param1);
                if(pb3 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerBehaviour3, pb3.PlayerName); 
                }
                break;
			case TickerTapePanelType.PlayerBehaviour6:
                Player pb6 = GetPlayer(entry.param1);
                if(pb6 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerBehaviour6, pb6.PlayerName);
                }
                break;
			case TickerTapePanelType.PlayerBehaviour1:
                Player pb1 = GetPlayer(entry.param1);
                if(pb1 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerBehaviour1, pb1.PlayerName); 
                }
                break;
			case TickerTapePanelType.PlayerBehaviour4:
                Player pb4 = GetPlayer(entry.param1);
                if(pb4 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerBehaviour4, pb4.PlayerName);
                }
                break;
			case TickerTapePanelType.PlayerBehaviour5:
                Player pb5 = GetPlayer(entry.param1);
                if(pb5 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerBehaviour5, pb5.PlayerName); 
                }
                break;
			case TickerTapePanelType.BoardWageIncreaseOffer:
                return Utils.StringFormat(ScriptLocalization.BoardWageIncreaseOffer);
            case TickerTapePanelType.ManagerNotHappyNoBonus:
                return Utils.StringFormat(ScriptLocalization.ManagerNotHappyNoBonus);
            case TickerTapePanelType.PlayerTransferRequest:
                return Utils.StringFormat(ScriptLocalization.PlayerTransferRequest);
            // Uses the user's current club: its financial health text and its expected finish fill
            // the template's two slots.
            case TickerTapePanelType.BoardTargetSet:
                Club bts = GameController.Instance.GetMyClub();
                if (bts != null)
                {
                    bts._financeController.GetTotalWageBudget();
                    bts._financeController.GetRemainingTransferBudget(true);
                    return Utils.StringFormat(ScriptLocalization.BoardTargetSet, bts._financeController.GetFinancialHealthString(), bts.GetExpectedFinishAsString()); 
                }
				break;
			// The wage budget is divided by 52 to give a weekly figure, and integer division drops
			// the remainder. For example, 5,200,000 becomes 100,000 and 1,000,050 becomes 19,231.
			// The remaining transfer budget is shown without change.
			case TickerTapePanelType.BoardBudgetsSet:
				Club bbs = GameController.Instance.GetMyClub();
				if (bbs != null)
				{
					int totalWage = bbs._financeController.GetTotalWageBudget();
					int totalTransfer = bbs._financeController.GetRemainingTransferBudget(true);
					return Utils.StringFormat(ScriptLocalization.BoardBudgetsSet, Utils.GetFormattedCurrency((totalWage / 52)), Utils.GetFormattedCurrency(totalTransfer));
				}
				break;
			// Needs the cached staff. GetNextQualification supplies the qualification text, and
			// param1 goes in as a plain number.
			case TickerTapePanelType.StaffWantsTraining:
                if(entry.staff != null)
                {
                    return Utils.StringFormat(ScriptLocalization.StaffWantsTraining, Staff.GetNextQualification(entry.staff), entry.param1);  
                }
				break;
			case TickerTapePanelType.BoardPhilosopyResponse1:
                return Utils.StringFormat(ScriptLocalization.BoardPhilosopyResponse1);
            case TickerTapePanelType.BoardPhilosopyResponse2:
                return Utils.StringFormat(ScriptLocalization.BoardPhilosopyResponse2);
            case TickerTapePanelType.ChampLeagueKnockOutQual:
                return Utils.StringFormat(ScriptLocalization.ChampLeagueKnockOutQual);
            case TickerTapePanelType.ChampLeagueKnockoutFail:
                return Utils.StringFormat(ScriptLocalization.ChampLeagueKnockoutFail);
            case TickerTapePanelType.ChampLeagueKnockoutFailUEFAQual:
                return Utils.StringFormat(ScriptLocalization.ChampLeagueKnockoutFailUEFAQual);
            case TickerTapePanelType.BoardDisapointedCupExit:
                // Last Match
				List<Fixture> lastFixture = FixtureManager.GetLastXFixturesForClub(GameController.Instance.GetMyClub().ClubID, 1);
                if (lastFixture != null && lastFixture.Count > 0)
                {
                    return Utils.StringFormat(ScriptLocalization.BoardDisapointedCupExit, CompetitionManager.GetCompetitionName(lastFixture[0]._compID));
                }
				break;
			case TickerTapePanelType.BoardDelightedCupWin:
				// Last Match
				List<Fixture> lastFixtureW = FixtureManager.GetLastXFixturesForClub(GameController.Instance.GetMyClub().ClubID, 1);
				if (lastFixtureW != null && lastFixtureW.Count > 0)
				{
					return Utils.StringFormat(ScriptLocalization.BoardDelightedCupWin, CompetitionManager.GetCompetitionName(lastFixtureW[0]._compID));
				}
				break;
			case TickerTapePanelType.BoardConcernedWithForm:
                return Utils.StringFormat(ScriptLocalization.BoardConcernedWithForm);
            case TickerTapePanelType.BoardPleasedWithForm:
                return Utils.StringFormat(ScriptLocalization.BoardPleasedWithForm);
            case TickerTapePanelType.BoardProgressConcernsDec:
                return Utils.StringFormat(ScriptLocalization.BoardProgressConcernsDec);
            case TickerTapePanelType.BoardProgressConcernsJan:
                return Utils.StringFormat(ScriptLocalization.BoardProgressConcernsJan);
            case TickerTapePanelType.BoardProgressSatisfiedDec:
                return Utils.StringFormat(ScriptLocalization.BoardProgressSatisfiedDec);
            case TickerTapePanelType.BoardProgressSatisfiedJan:
                return Utils.StringFormat(ScriptLocalization.BoardProgressSatisfiedJan);
            case TickerTapePanelType.BoardProgressPleasedDec:
                return Utils.StringFormat(ScriptLocalization.BoardProgressPleasedDec);
            case TickerTapePanelType.BoardProgressPleasedJan:
                return Utils.StringFormat(ScriptLocalization.BoardProgressPleasedJan);
            case TickerTapePanelType.OverBudget1:
                return Utils.StringFormat(ScriptLocalization.OverBudget1);
            case TickerTapePanelType.OverBudget2:
                return Utils.StringFormat(ScriptLocalization.OverBudget2);
            case TickerTapePanelType.ManagerStaffTerminationRejected:
                return Utils.StringFormat(ScriptLocalization.ManagerStaffTerminationRejected);
            // Requires a non-negative _injuryIndex; a negative index yields null. The index then
            // names the injury through InjuryData, and the player supplies the recovery estimate.
            case TickerTapePanelType.PlayerInjured1:
                Player pi1 = GetPlayer(entry.param1);
                if(pi1 != null)
                {
                    if(pi1._injuryIndex >= 0)
                    {
                        return Utils.StringFormat(ScriptLocalization.PlayerInjured1, pi1.PlayerName, InjuryData.GetInjuryName(pi1._injuryIndex), pi1.GetEstimatedDaysLeftUntilRecoveryString());
                    }
                }
				break;
			case TickerTapePanelType.Setticketpriceing:
				return Utils.StringFormat(ScriptLocalization.Setticketpriceing);
            case TickerTapePanelType.BoardUpgradeAdvice:
                return Utils.StringFormat(ScriptLocalization.BoardUpgradeAdvice);
            case TickerTapePanelType.ManagerUpgradeRequest:
                return Utils.StringFormat(ScriptLocalization.ManagerUpgradeRequest);
            case TickerTapePanelType.ScoutPotentialReport:
                return Utils.StringFormat(ScriptLocalization.ScoutPotentialReport);
            // param1 is a club id here, not a player id. Only the club's name is inserted.
            case TickerTapePanelType.PlayerWantsToJoinClub:
                Club pwtjc = GetClub(entry.param1);
                if(pwtjc != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerWantsToJoinClub, pwtjc.ClubName);
                }
				break;
			case TickerTapePanelType.PlayerMoansAboutPlayer:
                Player pmap = GetPlayer(entry.param1);
                if(pmap != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerMoansAboutPlayer, pmap.PlayerName);
                }
				break;
			// param1 is an amount, shown as formatted currency.
			case TickerTapePanelType.Boardurgesimprovements:
				return Utils.StringFormat(ScriptLocalization.Boardurgesimprovements, Utils.GetFormattedCurrency((entry.param1)));
			case TickerTapePanelType.ManagerLikesNewSigning:
				Player mlns = GetPlayer(entry.param1);
				if (mlns != null)
				{
					return Utils.StringFormat(ScriptLocalization.ManagerLikesNewSigning, mlns.PlayerName);
				}
				break;
			case TickerTapePanelType.ManagerContractUp:
				if (entry.staff != null && entry.staff.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
				{
					return Utils.StringFormat(ScriptLocalization.ManagerContractUp);
				}
				break;
			// The number shown comes from param2; this template doesn't read param1.
			case TickerTapePanelType.ScoutSearchStart:
				return Utils.StringFormat(ScriptLocalization.ScoutSearchStart, entry.param2);
			case TickerTapePanelType.ScoutSearchTooBusy:
				return Utils.StringFormat(ScriptLocalization.ScoutSearchTooBusy, entry.param2);
			// param1 holds a PlayingPosition value. It is cast and turned into role text by
			// Player.GetExactRoleString, and both the results and no-results templates use it.
			case TickerTapePanelType.ScoutSearchResults:
				return Utils.StringFormat(ScriptLocalization.ScoutSearchResults, Player.GetExactRoleString((PlayingPosition)entry.param1));
			case TickerTapePanelType.ScoutSearchNoResults:
				return Utils.StringFormat(ScriptLocalization.ScoutSearchNoResults, Player.GetExactRoleString((PlayingPosition)entry.param1));
			// Requires the cached staff to have a real id (not -1) and to belong to the user's
			// club. Three slots are filled: the user's preferred style, the staff member's
			// preferred style, then the user's style again.
			case TickerTapePanelType.ManagerAdoptPlaystyle:
				if (entry.staff != null && entry.staff.StaffID != -1 && entry.staff.GetClub() == GameController.Instance.GetMyClub())
				{
					return Utils.StringFormat(ScriptLocalization.ManagerAdoptPlaystyle, Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle), Utils.GetPlayingStyleString((int)entry.staff.PreferredPlaystyle), Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle));
				}
				break;
			case TickerTapePanelType.ManagerAdoptPlaystyleNo:
				if (entry.staff != null && entry.staff.StaffID != -1 && entry.staff.GetClub() == GameController.Instance.GetMyClub())
				{
					return Utils.StringFormat(ScriptLocalization.ManagerAdoptPlaystyleNo);
				}
				break;
			case TickerTapePanelType.ManagerAdoptPlaystyleYes:
				if (entry.staff != null && entry.staff.StaffID != -1 && entry.staff.GetClub() == GameController.Instance.GetMyClub())
				{
					return Utils.StringFormat(ScriptLocalization.ManagerAdoptPlaystyleYes);
				}
				break;
			// Same check as ManagerAdoptPlaystyle. Two slots are filled: the user's style, then
			// the staff member's.
			case TickerTapePanelType.ManagerWontAdoptPlaystyle:
				if (entry.staff != null && entry.staff.StaffID != -1 && entry.staff.GetClub() == GameController.Instance.GetMyClub())
				{
					return Utils.StringFormat(ScriptLocalization.ManagerWontAdoptPlaystyle, Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle), Utils.GetPlayingStyleString((int)entry.staff.PreferredPlaystyle));
				}
				break;
			// The coach variants only need the cached staff to exist. Unlike the manager variants,
			// they don't check the club or the -1 id.
			case TickerTapePanelType.CoachAdoptPlaystyle:
				if (entry.staff != null)
				{
					return Utils.StringFormat(ScriptLocalization.CoachAdoptPlaystyle, Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle), Utils.GetPlayingStyleString((int)entry.staff.PreferredPlaystyle));
				}
				break;
			case TickerTapePanelType.CoachAdoptPlaystyleYes:
				return Utils.StringFormat(ScriptLocalization.CoachAdoptPlaystyleYes);
			case TickerTapePanelType.CoachAdoptPlaystyleNo:
				return Utils.StringFormat(ScriptLocalization.CoachAdoptPlaystyleNo);
			case TickerTapePanelType.CoachWontAdoptPlaystyle:
				if (entry.staff != null)
				{
					return Utils.StringFormat(ScriptLocalization.CoachWontAdoptPlaystyle, Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle), Utils.GetPlayingStyleString((int)entry.staff.PreferredPlaystyle));
				}
				break;
			// Only the staff member's own preferred style is inserted.
			case TickerTapePanelType.CoachAgreesWithPlaystyle:
				if (entry.staff != null)
				{
					return Utils.StringFormat(ScriptLocalization.CoachAgreesWithPlaystyle, Utils.GetPlayingStyleString((int)entry.staff.PreferredPlaystyle));
				}
				break;
			case TickerTapePanelType.ManagerForceTacticsAgree:
				return Utils.StringFormat(ScriptLocalization.ManagerForceTacticsAgree);
			case TickerTapePanelType.ManagerForceTacticsDisagree:
				return Utils.StringFormat(ScriptLocalization.ManagerForceTacticsDisagree);
			case TickerTapePanelType.EndSeasonReviewIntro:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewIntro);
			case TickerTapePanelType.EndSeasonReviewFinance1:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewFinance1);
			case TickerTapePanelType.EndSeasonReviewFinance2:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewFinance2);
			case TickerTapePanelType.EndSeasonReviewFinance3:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewFinance3);
			case TickerTapePanelType.EndSeasonReviewFinance4:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewFinance4);
			case TickerTapePanelType.EndSeasonReviewTarget1:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewTarget1);
			case TickerTapePanelType.EndSeasonReviewTarget2:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewTarget2);
			case TickerTapePanelType.EndSeasonReviewTarget3:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewTarget3);
            case TickerTapePanelType.EndSeasonContractNewDeal:
                return Utils.StringFormat(ScriptLocalization.EndSeasonContractNewDeal);
            // GetAgent returning -1 means the user has no agent and picks the plain term; any
            // other value picks the WithAgent term. param2 fills the slot in both. Both branches
            // return, so the case needs no break.
            case TickerTapePanelType.EndSeasonContractNewDeal2Year:
                if (DataManager.Instance.CurrentUser.GetAgent() == -1)
                {
                    return Utils.StringFormat(ScriptLocalization.EndSeasonContractNewDeal2Year, entry.param2);
                }
                else
                {
                    return Utils.StringFormat(ScriptLocalization.EndSeasonContractNewDeal2YearWithAgent, entry.param2);
                }
            case TickerTapePanelType.EndSeasonContractNoDeal:
                return Utils.StringFormat(ScriptLocalization.EndSeasonContractNoDeal);
            case TickerTapePanelType.EndSeasonContractDismiss:
                return Utils.StringFormat(ScriptLocalization.EndSeasonContractDismiss);
            // Same agent test as above, choosing between two terms that take no arguments.
            case TickerTapePanelType.EndSeasonExpireNewDeal2Year:
                if (DataManager.Instance.CurrentUser.GetAgent() == -1)
                {
                    return Utils.StringFormat(ScriptLocalization.EndSeasonExpireNewDeal2Year);
                }
                else
                {
                    return Utils.StringFormat(ScriptLocalization.EndSeasonExpireNewDeal2YearWithAgent);
                }
            case TickerTapePanelType.EndSeasonExpireNewDeal1Year:
                if (DataManager.Instance.CurrentUser.GetAgent() == -1)
                {
                    return Utils.StringFormat(ScriptLocalization.EndSeasonExpireNewDeal1Year);
                }
                else
                {
                    return Utils.StringFormat(ScriptLocalization.EndSeasonExpireNewDeal1YearWithAgent);
                }
            case TickerTapePanelType.EndSeasonExpireDismiss:
                return Utils.StringFormat(ScriptLocalization.EndSeasonExpireDismiss);
            case TickerTapePanelType.UpgradeCoachingBadge:
                return Utils.StringFormat(ScriptLocalization.UpgradeCoachingBadge);
            // All three params are amounts. Each is formatted as currency, in the order param1,
            // param2, param3.
            case TickerTapePanelType.BillionaireInvestment:
                return Utils.StringFormat(ScriptLocalization.BillionaireInvestment, Utils.GetFormattedCurrency(entry.param1), Utils.GetFormattedCurrency(entry.param2), Utils.GetFormattedCurrency(entry.param3));
            // Same three currency amounts as BillionaireInvestment, used with the
            // BillionaireInvestmentnonewdeal term.
            case TickerTapePanelType.BillionaireInvestmentNoDeal:
                return Utils.StringFormat(ScriptLocalization.BillionaireInvestmentnonewdeal, Utils.GetFormattedCurrency(entry.param1), Utils.GetFormattedCurrency(entry.param2), Utils.GetFormattedCurrency(entry.param3));
            case TickerTapePanelType.GlobalLocalInvestment:
                return Utils.StringFormat(ScriptLocalization.GlobalLocalInvestment, Utils.GetFormattedCurrency(entry.param1));
            case TickerTapePanelType.SupportersCelebInvestment:
                return Utils.StringFormat(ScriptLocalization.SupportersCelebInvestment, Utils.GetFormattedCurrency(entry.param1), Utils.GetFormattedCurrency(entry.param2));
            case TickerTapePanelType.SquadRecovery:
                return Utils.StringFormat(ScriptLocalization.SquadRecovery);
            case TickerTapePanelType.ManagerAwayTrip:
                return Utils.StringFormat(ScriptLocalization.ManagerAwayTrip);
            // Shows the recovery estimate only while IsInjured is true. A missing player, or one
            // IsInjured reports as fit, yields null.
            case TickerTapePanelType.PlayerReturnsRehab:
                Player prr = GetPlayer(entry.param1);
                if(prr != null)
                {
                    if (prr.IsInjured())
                    {
                        return Utils.StringFormat(ScriptLocalization.PlayerReturnsRehab, prr.PlayerName, prr.GetEstimatedDaysLeftUntilRecoveryString());
                    }
                }
				break;
			case TickerTapePanelType.SquadRehab:
                return Utils.StringFormat(ScriptLocalization.SquadRehab);
            case TickerTapePanelType.StaffSquadLuxuryBreak:
                return Utils.StringFormat(ScriptLocalization.StaffSquadLuxuryBreak);
            case TickerTapePanelType.SquadMoraleCamp:
                return Utils.StringFormat(ScriptLocalization.SquadMoraleCamp);
            // Inserts the user's current coaching level text; no params are read.
            case TickerTapePanelType.UpgradeCoachingBadge1:
                return Utils.StringFormat(ScriptLocalization.UpgradeCoachingBadge1, DataManager.Instance.CurrentUser.GetCoachingLevelString());
			// Both training messages need the cached staff and insert the qualification text
			// GetNextQualification returns for that staff member at the time of rendering.
			case TickerTapePanelType.StaffTrainingConfirm:
				if (entry.staff != null)
				{
					return Utils.StringFormat(ScriptLocalization.StaffTrainingConfirm, Staff.GetNextQualification(entry.staff));
				}
				break;
			case TickerTapePanelType.StaffTrainingComplete:
				if (entry.staff != null)
				{
					return Utils.StringFormat(ScriptLocalization.StaffTrainingComplete, Staff.GetNextQualification(entry.staff));
				}
				break;
			case TickerTapePanelType.ManagerThanksSupport:
				return Utils.StringFormat(ScriptLocalization.ManagerThanksSupport);
			case TickerTapePanelType.ScoutSearchExternal:
				return Utils.StringFormat(ScriptLocalization.ScoutSearchExternal);
            // param1 is the player's id; only the name is inserted.
            case TickerTapePanelType.AcademyManagerRecommend:
                Player amr = GetPlayer(entry.param1);
                if(amr != null)
                {
                    return Utils.StringFormat(ScriptLocalization.AcademyManagerRecommend, amr.PlayerName);
                }
				break;
			case TickerTapePanelType.AcademyManagerRemind:
                return Utils.StringFormat(ScriptLocalization.AcademyManagerRemind);
            case TickerTapePanelType.BoardBuyCoins:
                return Utils.StringFormat(ScriptLocalization.BoardBuyCoins);
            case TickerTapePanelType.Hints:
                return Utils.StringFormat(ScriptLocalization.Hints);
            case TickerTapePanelType.BoardInvestmentReq:
                return Utils.StringFormat(ScriptLocalization.BoardInvestmentReq);
            // param1 goes in as a plain number.
            case TickerTapePanelType.FanBoostRequest:
                return Utils.StringFormat(ScriptLocalization.FanBoostRequest, entry.param1);
            // Compares the user's current gate price with the one given in param1. Each gate-price
            // enum value goes through FinanceController.GetActualTicketPrice, is cast to int,
            // which drops any fractional part (24.99 becomes 24), and is then formatted as
            // currency, the current price first.
            case TickerTapePanelType.LowerPricesRequest:
                return Utils.StringFormat(ScriptLocalization.LowerPricesRequest,
                    Utils.GetFormattedCurrency((int)FinanceController.GetActualTicketPrice((CSDUser.GatePriceEnum)DataManager.Instance.CurrentUser.GatePrice)), 
                    Utils.GetFormattedCurrency((int)FinanceController.GetActualTicketPrice((CSDUser.GatePriceEnum)entry.param1))); 
            case TickerTapePanelType.UpgradeFacReq:
                return Utils.StringFormat(ScriptLocalization.UpgradeFacReq);
            case TickerTapePanelType.PhysioPlayerReturn:
                Player phrp = GetPlayer(entry.param1);
                if(phrp != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PhysioPlayerReturn, phrp.PlayerName);
                }
				break;
			case TickerTapePanelType.PlayerUnhappy:
                return Utils.StringFormat(ScriptLocalization.PlayerUnhappy);
            case TickerTapePanelType.PlayerVeryUnhappy:
                return Utils.StringFormat(ScriptLocalization.PlayerVeryUnhappy);
            // param1 is a club id; the club's name fills the slot.
            case TickerTapePanelType.PlayerUrgesClubToAcceptOffer:
                Club puctao = GetClub(entry.param1);
                if(puctao != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerUrgesClubToAcceptOffer, puctao.ClubName);
                }
				break;
			case TickerTapePanelType.DailyBonus:
                return Utils.StringFormat(ScriptLocalization.DailyBonus, entry.param1);
            case TickerTapePanelType.RateApp:
                return Utils.StringFormat(ScriptLocalization.RateApp);
            case TickerTapePanelType.AwardCoachingBadge:
                return Utils.StringFormat(ScriptLocalization.AwardCoachingBadge);
            // param1 is a coaching level, turned into text by Staff.GetCoachingStringForLevel.
            case TickerTapePanelType.AwardCoachingBadgeType:
                return Utils.StringFormat(ScriptLocalization.AwardCoachingBadgeType, Staff.GetCoachingStringForLevel(entry.param1));
            // Renders with the InterviewCurrentManagerNone term, not a term with this type's own
            // name.
            case TickerTapePanelType.WarnManagerForceHire:
                return Utils.StringFormat(ScriptLocalization.InterviewCurrentManagerNone); 
            // param1 is the player's id and param2 is the club's id. Both must resolve to show the
            // two names.
            case TickerTapePanelType.RetrieveLoan:
                Player rlp = GetPlayer(entry.param1);
                Club rlc = GetClub(entry.param2);
                if(rlp != null && rlc != null)
                {
                    return Utils.StringFormat(ScriptLocalization.RetrieveLoan, rlp.PlayerName, rlc.ClubName); 
                }
				break;
			case TickerTapePanelType.TicketAvailability:
                return Utils.StringFormat(ScriptLocalization.TicketAvailability);
            case TickerTapePanelType.ManagerRequestsSupport:
                if(entry.staff != null && entry.staff.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ManagerRequestsSupport); 
                }
				break;
			// The scout and commercial-manager cases look up a staff member by param1, require
			// that they belong to the user's current club, and insert only the name.
			case TickerTapePanelType.ScoutNotGoodEnough:
                Staff sngs = GetStaff(entry.param1);
                if(sngs != null && sngs.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ScoutNotGoodEnough, sngs.Name);
                }
				break;
			case TickerTapePanelType.CommercialManNotGoodEnough:
                Staff cngs = GetStaff(entry.param1);
                if(cngs != null && cngs.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.CommercialManNotGoodEnough, cngs.Name);
                }
				break;
			case TickerTapePanelType.PlayerFineReaction:
                return Utils.StringFormat(ScriptLocalization.PlayerFineReaction);
            // The talk-to-board and talk-to-manager types use terms named with TB_ and TM_. The
            // praise variants map in order to TM_PraisePerf1 through TM_PraisePerf5.
            case TickerTapePanelType.TalkToBoardIntro:
                return Utils.StringFormat(ScriptLocalization.TB_Intro);
            case TickerTapePanelType.TalkToBoardIncreaseFunds:
                return Utils.StringFormat(ScriptLocalization.TB_Fundsintro);
            case TickerTapePanelType.TalkToBoardIncreaseFundsReply:
                return Utils.StringFormat(ScriptLocalization.TB_FundsEnd);
            case TickerTapePanelType.TalkToBoardAvailableFundsQ1:
                return Utils.StringFormat(ScriptLocalization.TB_FundsQ1);
            case TickerTapePanelType.TalkToBoardNewContract:
                return Utils.StringFormat(ScriptLocalization.TB_ContractResponse);
            case TickerTapePanelType.TalkToManagerIntro:
                return Utils.StringFormat(ScriptLocalization.TM_Intro);
            case TickerTapePanelType.TalkToManagerMonthly:
                return Utils.StringFormat(ScriptLocalization.TM_IntroMonthly);
            case TickerTapePanelType.TalkToManagerPerformance:
                return Utils.StringFormat(ScriptLocalization.TM_PerformIntro);
            case TickerTapePanelType.TalkToManagerPraisePerformanceAbove:
                return Utils.StringFormat(ScriptLocalization.TM_PraisePerf1);
            case TickerTapePanelType.TalkToManagerPraisePerformanceBelow:
                return Utils.StringFormat(ScriptLocalization.TM_PraisePerf2);
            case TickerTapePanelType.TalkToManagerPraiseDemandImprovementsAbove:
                return Utils.StringFormat(ScriptLocalization.TM_PraisePerf3);
            case TickerTapePanelType.TalkToManagerPraiseDemandImprovementsBelowWageLower:
                return Utils.StringFormat(ScriptLocalization.TM_PraisePerf4);
            case TickerTapePanelType.TalkToManagerPraiseDemandImprovementsBelowWageHigher:
                return Utils.StringFormat(ScriptLocalization.TM_PraisePerf5);
            case TickerTapePanelType.TalkToManagerDiscipline:
                return Utils.StringFormat(ScriptLocalization.TM_PoorDiscipline1);
            case TickerTapePanelType.TalkToManagerMatchPlaystyle:
                return Utils.StringFormat(ScriptLocalization.TM_Playstylematch, Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle));
            case TickerTapePanelType.BoardSacksYou:
                return Utils.StringFormat(ScriptLocalization.E_BoardSacksYou);
            case TickerTapePanelType.ManagerWantsFocusDefending:
                return Utils.StringFormat(ScriptLocalization.ManagerWantsFocusDefending);
            case TickerTapePanelType.ManagerWantsFocusPossession:
                return Utils.StringFormat(ScriptLocalization.ManagerWantsFocusPossession);
            case TickerTapePanelType.ManagerWantsFocusAttacking:
                return Utils.StringFormat(ScriptLocalization.ManagerWantsFocusAttacking);
            case TickerTapePanelType.ManagerWantsFocusFinishing:
                return Utils.StringFormat(ScriptLocalization.ManagerWantsFocusFinishing);
            // param1 is the requested amount, formatted as currency.
            case TickerTapePanelType.ManagerWantsImprovedDeal:
                return Utils.StringFormat(ScriptLocalization.ManagerWantsImprovedDeal, Utils.GetFormattedCurrency(entry.param1));
            case TickerTapePanelType.TalkToBoardIncreaseFundsAlreadyAsked:
                return Utils.StringFormat(ScriptLocalization.TB_FundsEndAlreadyAsked);
            // Addresses the user by the _firstName from the current user record.
            case TickerTapePanelType.BoardTargetsIntro:
                return Utils.StringFormat(ScriptLocalization.BoardTargetsIntro, DataManager.Instance.CurrentUser._firstName);
            case TickerTapePanelType.BoardTargetNotHappy:
                return Utils.StringFormat(ScriptLocalization.BoardTargetNotHappy);
            case TickerTapePanelType.BoardTargetNotHappyBudget1:
                return Utils.StringFormat(ScriptLocalization.BoardTargetNotHappyBudget1);
            case TickerTapePanelType.BoardTargetNotHappyBudget2:
                return Utils.StringFormat(ScriptLocalization.BoardTargetNotHappyBudget2);
            case TickerTapePanelType.BoardTargetNotHappyBudget3:
                return Utils.StringFormat(ScriptLocalization.BoardTargetNotHappyBudget3);
            case TickerTapePanelType.BoardTargetNotHappyBudget4:
                return Utils.StringFormat(ScriptLocalization.BoardTargetNotHappyBudget4);
            case TickerTapePanelType.BoardTargetNotHappyTargets1:
                return Utils.StringFormat(ScriptLocalization.BoardTargetNotHappyTargets1);
            // Works out what lowering the targets would mean. The next-lowest expected rank
            // becomes an ExpectedFinish for the club's tier and country, and the finance
            // controller fills in the matching budgets through out parameters. The wage figure is
            // then shown per week, so a returned 2,600,000 appears as 50,000, and 2,600,051 also
            // as 50,000 because integer division drops the remainder.
            case TickerTapePanelType.BoardTargetNotHappyTargets2:
                Club c = GameController.Instance.GetMyClub();
                if(c != null)
                {
                    int wageBudget = 0;
                    int transferBudget = 0;
                    ExpectedFinish newTarget;
                    var ef = c.GetNextLowestExpectedRank();
                    int compLevel = (int)c.GetTier(false);
                    var country = c.Country;
                    newTarget = Club.GetExpectedFinish((int)ef, compLevel, country);
                    c._financeController.GetNewBudgetsIfTargetsLowered(out wageBudget, out transferBudget);
                    wageBudget = wageBudget / 52;  // weekly
                    return Utils.StringFormat(ScriptLocalization.BoardTargetNotHappyTargets2, Utils.GetExpectedFinishAsString(newTarget, c.GetCountry()), Utils.GetFormattedCurrency(wageBudget), Utils.GetFormattedCurrency(transferBudget)); 
                }
				break;
			case TickerTapePanelType.BoardTargetsAgreed:
                return Utils.StringFormat(ScriptLocalization.BoardTargetsAgreed);
            case TickerTapePanelType.BoardTargetsResign:
                return Utils.StringFormat(ScriptLocalization.BoardTargetsResign);
            // Renders the term spelled u23ManagerHired.
            case TickerTapePanelType.U23ManagerHired:
                return Utils.StringFormat(ScriptLocalization.u23ManagerHired);
            case TickerTapePanelType.CantAffordU23Squad:
                return Utils.StringFormat(ScriptLocalization.CantAffordU23Squad);
            case TickerTapePanelType.AgentOffer:
                return Utils.StringFormat(ScriptLocalization.AgentOffer, DataManager.Instance.CurrentUser._firstName);
            case TickerTapePanelType.AgentNo:
                return Utils.StringFormat(ScriptLocalization.AgentNo);
            case TickerTapePanelType.AgentYes:
                return Utils.StringFormat(ScriptLocalization.AgentYes);
            case TickerTapePanelType.AgentRenewal:
                // The cost comes from the entry's agent field, not from a param.
                return Utils.StringFormat(ScriptLocalization.AgentRenewal, Utils.GetAgentCost(entry.agent));
            case TickerTapePanelType.AgentJobSearch:
                return Utils.StringFormat(ScriptLocalization.AgentJobSearch);
            case TickerTapePanelType.SportsScientistPlayerFitnessLow:
                Player ss = GetPlayer(entry.param1);
                if(ss != null)
                {
                    return Utils.StringFormat(ScriptLocalization.SportsScientistPlayerFitnessLow, ss.PlayerName); 
                }
				break;
			case TickerTapePanelType.ManagerConcernsSportsS:
                return Utils.StringFormat(ScriptLocalization.ManagerConcernsSportsS);
            case TickerTapePanelType.ScoutReqHire:
                return Utils.StringFormat(ScriptLocalization.ScoutReqHire);
            case TickerTapePanelType.U23Needplayers:
                return Utils.StringFormat(ScriptLocalization.U23Needplayers);
            case TickerTapePanelType.U23Loanplayers:
                Player u23p = GetPlayer(entry.param1);
                if(u23p != null)
                {
                    return Utils.StringFormat(ScriptLocalization.U23Loanplayers, u23p.PlayerName);
                }
				break;
			// The term is used as is. The two thought cases after it return ManagerAdvice_Panel's
			// strings directly, without Utils.StringFormat.
			case TickerTapePanelType.ManagersThoughtsIntro:
				return Utils.StringFormat(ScriptLocalization.Above_is_my_strongest_11_in_my_preferred_formation);
			case TickerTapePanelType.ManagersThoughts1:
                return ManagerAdvice_Panel.GetManagersThoughts1();
            case TickerTapePanelType.ManagersThoughts2:
                return ManagerAdvice_Panel.GetManagersThoughts2();
            case TickerTapePanelType.FriendlyGameSelect:
                // Builds a TargetDate on a Saturday, converts it to a game date through
                // FixtureGenerator, and formats it with DateTime.ToLongDateString, which follows
                // the current culture's long date pattern.
                System.DateTime ffn = FixtureGenerator.GetGameDateFromTargetDate(new FixtureGenerator.TargetDate(0, System.DayOfWeek.Saturday, 1, 0));
                return Utils.StringFormat(ScriptLocalization.FriendlyGameSelect, ffn.ToLongDateString());
            case TickerTapePanelType.ManagerUnhappyAtYou:
                return Utils.StringFormat(ScriptLocalization.ManagerUnhappyatyou);
            case TickerTapePanelType.ManagerQuitThreatInterference:
                return Utils.StringFormat(ScriptLocalization.ManagerQuitThreatInterference);
            case TickerTapePanelType.ManagerQuitsInterference:
                return Utils.StringFormat(ScriptLocalization.ManagerQuitsInterference);
            case TickerTapePanelType.ManagerNotImpressedWithSquadInvestment:
                return Utils.StringFormat(ScriptLocalization.ManagerNotimpressedwithsquadinvestment);
            case TickerTapePanelType.ManagerQuitsNoInvestmentAndBehindTarget:
                return Utils.StringFormat(ScriptLocalization.ManagerQuitsnoinvestmentandbehindtarget);
            case TickerTapePanelType.ManagerImpressedWithRecruitment:
                return Utils.StringFormat(ScriptLocalization.ManagerImpressedwithrecruitment);
            case TickerTapePanelType.ManagerRequestsLuxuryStay:
                // The price shown is StoreManager's base price for the LuxuryStay item, not a
                // param value.
                return Utils.StringFormat(ScriptLocalization.ManagerRequestsLuxuryStay, StoreManager.GetBasePrice(StoreManager.PurchaseID.LuxuryStay));
            case TickerTapePanelType.SportsScientistPlayerFitnessboostrequest:
                // param1 is the player's id. The name and the PlayerFitnessProgram base price fill
                // the template.
                Player fpr = GetPlayer(entry.param1);
                if(fpr != null)
                {
                    return Utils.StringFormat(ScriptLocalization.SportsScientistPlayerFitnessboostrequest, fpr.PlayerName, StoreManager.GetBasePrice(StoreManager.PurchaseID.PlayerFitnessProgram)); 
                }
				break;
			// param1 is a staff id. Any staff member found qualifies, with no club check.
			case TickerTapePanelType.BoardSacksManagerWithoutTelling:
                Staff sm = GetStaff(entry.param1);
                if(sm != null)
                {
                    return Utils.StringFormat(ScriptLocalization.Boardsacksmanagerwithouttelling, sm.Name);
                }
				break;
			case TickerTapePanelType.ManagerQuestionsYourAbility:
                return Utils.StringFormat(ScriptLocalization.ManagerQuestionsYourAbility);
            // param2 is passed twice, so the second and third slots get the same number after
            // param1. The hired-manager variant below does the same.
            case TickerTapePanelType.TooManyPlayersNoU23Manager:
                return Utils.StringFormat(ScriptLocalization.Tomanyplayersnou23manager, entry.param1, entry.param2, entry.param2);
            case TickerTapePanelType.TooManyPlayersU23ManagerHired:
                return Utils.StringFormat(ScriptLocalization.Tomanyplayers23managerhired, entry.param1, entry.param2, entry.param2);
            // Reads the cached staff and inserts only the role text for its Position.
            case TickerTapePanelType.PlayerRetiresDueToInjury:
                if (entry.staff != null)
                {
                    return Utils.StringFormat(ScriptLocalization.Playerretiresduetoinjury, Utils.GetRoleString(entry.staff.Position));
                }
                break;
            case TickerTapePanelType.AssistantManPlayerConcerns:
                return Utils.StringFormat(ScriptLocalization.AssistantManPlayerConcerns);
            case TickerTapePanelType.AgentCountryRequest:
                return Utils.StringFormat(ScriptLocalization.AgentCountryRequest);
            case TickerTapePanelType.AgentJobSearchIntro:
                // Addresses the user by GetFormalName.
                return Utils.StringFormat(ScriptLocalization.AgentJobText, DataManager.Instance.CurrentUser.GetFormalName());
            case TickerTapePanelType.AgentNoJobs:
                return Utils.StringFormat(ScriptLocalization.AgentNoJobs);
            case TickerTapePanelType.AgentConfirm:
                return Utils.StringFormat(ScriptLocalization.AgentConfirm);
            case TickerTapePanelType.NewBoardWantsNewDirector:
                return Utils.StringFormat(ScriptLocalization.NewBoardWantsNewDirector);
            // Three currency amounts from param1 to param3, as in BillionaireInvestment. The
            // reduced variant below passes the same arguments.
            case TickerTapePanelType.NewBoardInvestment:
                return Utils.StringFormat(ScriptLocalization.NewBoardInvestment, Utils.GetFormattedCurrency(entry.param1), Utils.GetFormattedCurrency(entry.param2), Utils.GetFormattedCurrency(entry.param3));
            case TickerTapePanelType.NewBoardNoInvestment:
                return Utils.StringFormat(ScriptLocalization.NewBoardNoInvestment);
            case TickerTapePanelType.NewBoardReducedInvestment:
                return Utils.StringFormat(ScriptLocalization.NewBoardReducedInvestment, Utils.GetFormattedCurrency(entry.param1), Utils.GetFormattedCurrency(entry.param2), Utils.GetFormattedCurrency(entry.param3));
            case TickerTapePanelType.ManagerResignsUnhappy:
                return Utils.StringFormat(ScriptLocalization.ManagerResignsUnhappy);
            case TickerTapePanelType.ManagerSelectionChoice:
                return Utils.StringFormat(ScriptLocalization.ManagerSelectionChoice);
            case TickerTapePanelType.ManagerSelectionQ:
                return Utils.StringFormat(ScriptLocalization.ManagerSelectionQ);
            case TickerTapePanelType.FirstWin:
                return Utils.StringFormat(ScriptLocalization.FirstWin, DataManager.Instance.CurrentUser.GetFormalName());
            // Shows the store base price for the AgentBribe item.
            case TickerTapePanelType.AgentBribe:
                return Utils.StringFormat(ScriptLocalization.PersuadeAgentText, StoreManager.GetBasePrice(StoreManager.PurchaseID.AgentBribe));
            // Returns null directly instead of breaking. The prompt appears only when there is a
            // current club, its assistant-manager slot is filled (non-null with an id other than
            // -1), and its manager slot is empty (null or id -1). For example, assistant 17 with
            // manager -1 gives text, while assistant 17 with manager 5 gives null.
            case TickerTapePanelType.PromoteAssistantManagerToManager:
                Club ptam = GameController.Instance.GetMyClub();
                if (ptam == null)
                {
                    return null;
                }
                Staff _ptammngr = ptam.GetStaffMember(StaffType.Manager);
                Staff _ptamasman = ptam.GetStaffMember(StaffType.AssistantManager);
                if (_ptamasman == null || _ptamasman.StaffID == -1 || (_ptammngr != null && _ptammngr.StaffID != -1)) 
                {
                    return null;
                }
                return Utils.StringFormat(ScriptLocalization.PromoteAssistantInfo);
            // Needs a real manager at the user's club and the user's
            // PromotedAssistantManagerToManager flag to be true. Otherwise it returns null. The
            // manager's name fills the template.
            case TickerTapePanelType.MakeAssistantManagerPromotionPermenant:
                Club mampp = GameController.Instance.GetMyClub();
                if(mampp == null)
                {
                    return null;
                }
                Staff _mamppmngr = mampp.GetStaffMember(StaffType.Manager);
                if(_mamppmngr == null || _mamppmngr.StaffID == -1 || !DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
                {
                    return null;
                }
                return Utils.StringFormat(ScriptLocalization.MakeAssistantManagerPromotionPermenant, _mamppmngr.Name);
            // Same slot checks as PromoteAssistantManagerToManager, but it inserts the assistant's
            // name and uses the PromoteAssistantManagerToManager term.
            case TickerTapePanelType.PromoteAssistantManagerToManagerAllSeason:
                Club ptamas = GameController.Instance.GetMyClub();
                if(ptamas == null)
                {
                    return null;
                }
                Staff _ptamasmngr = ptamas.GetStaffMember(StaffType.Manager);
                Staff _ptamasasma = ptamas.GetStaffMember(StaffType.AssistantManager);
                if(_ptamasasma == null || _ptamasasma.StaffID == -1 || (_ptamasmngr != null && _ptamasmngr.StaffID != -1))
                {
                    return null;
                }
                return Utils.StringFormat(ScriptLocalization.PromoteAssistantManagerToManager, _ptamasasma.Name);
            case TickerTapePanelType.AssistantManPromoteNo:
                return Utils.StringFormat(ScriptLocalization.AssistantManPromoteNo);
            case TickerTapePanelType.AssistantManPromoteOfferYes:
                // param1 is shown raw and param2 as currency.
                return Utils.StringFormat(ScriptLocalization.AssistantManPromoteOfferYes, entry.param1, Utils.GetFormattedCurrency(entry.param2));
            case TickerTapePanelType.PhysioSendPlayerRehab:
                Player psrp = GetPlayer(entry.param1);
                if(psrp != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PhysioSendPlayerRehab, psrp.PlayerName);
                }
				break;
			// The role shown is the player's current Position, not a param value.
			case TickerTapePanelType.PlayerTrainedNewPos:
                Player np = GetPlayer(entry.param1);
                if(np != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerTrainedNewPos, np.PlayerName, Player.GetExactRoleString(np.Position)); 
                }
				break;
			// param1 is the player's id, and param2 is cast to PlayingPosition for the role text.
			case TickerTapePanelType.SpecialistTrainingCommence:
                Player stc1 = GetPlayer(entry.param1);
                if(stc1 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.SpecialistTrainingCommence, stc1.PlayerName, Player.GetExactRoleString((PlayingPosition)entry.param2)); 
                }
				break;
			// Always names the VeryIntense training intensity; no entry data is read.
			case TickerTapePanelType.CoachTrainingInfo:
                return Utils.StringFormat(ScriptLocalization.CoachTrainingInfo, StaffDataCardTrainingIntensity.GetTrainingINtensityString(StaffDataCardTrainingIntensity.TrainingIntensity.VeryIntense)); 
            // Only the player lookup is checked here. The injury index and recovery estimate are
            // taken from the player as they are.
            case TickerTapePanelType.PlayerInjuredTraining:
                Player iti = GetPlayer(entry.param1);
                if(iti != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerInjuredTraining, iti.PlayerName, InjuryData.GetInjuryName(iti._injuryIndex), iti.GetEstimatedDaysLeftUntilRecoveryString()); 
                }
				break;
			case TickerTapePanelType.PlayersMoansAboutTrainingToRelaxed:
                return Utils.StringFormat(ScriptLocalization.PlayersMoansAboutTrainingToRelaxed);
            case TickerTapePanelType.PlayerMoansAboutTrainingToHard:
                return Utils.StringFormat(ScriptLocalization.PlayerMoansAboutTrainingToHard);
            case TickerTapePanelType.SportsScientistTrainingAdvice:
                return Utils.StringFormat(ScriptLocalization.SportsScientistTrainingAdvice);
            // The agent-advice cases address the user by GetFormalName and read no params.
            case TickerTapePanelType.AgentAdviceClubToGoodWithAgent:
                return Utils.StringFormat(ScriptLocalization.AgentAdviceClubToGoodWithAgent,DataManager.Instance.CurrentUser.GetFormalName()); 
            case TickerTapePanelType.AgentAdviceClubToGoodNoAgent:
                return Utils.StringFormat(ScriptLocalization.AgentAdviceClubToGoodNoAgent, DataManager.Instance.CurrentUser.GetFormalName());
            case TickerTapePanelType.AgentAdviceSackingWithAgent:
                return Utils.StringFormat(ScriptLocalization.AgentAdviceSackingWithAgent, DataManager.Instance.CurrentUser.GetFormalName());
            case TickerTapePanelType.AgentAdviceSackingWithoutAgent:
                return Utils.StringFormat(ScriptLocalization.AgentAdviceSackingWithoutAgent, DataManager.Instance.CurrentUser.GetFormalName());
            case TickerTapePanelType.AgentAdviceResignWithAgent:
                return Utils.StringFormat(ScriptLocalization.AgentAdviceResignWithAgent, DataManager.Instance.CurrentUser.GetFormalName());
            case TickerTapePanelType.AgentAdviceResignWithoutAgent:
                return Utils.StringFormat(ScriptLocalization.AgentAdviceResignWithoutAgent, DataManager.Instance.CurrentUser.GetFormalName()); 
            case TickerTapePanelType.ThanksForOfferOneYearProContract:
                return Utils.StringFormat(ScriptLocalization.ThanksForOfferOneYearProContract);
            case TickerTapePanelType.CoachResigns:
                return Utils.StringFormat(ScriptLocalization.CoachResigns);
            case TickerTapePanelType.AssistantResigns:
                return Utils.StringFormat(ScriptLocalization.AssistantResigns);
            // The staff member from param1 must belong to some club. Unlike the other staff
            // checks, it need not be the user's club.
            case TickerTapePanelType.ManagerDemandsStaffTermination:
                Staff mdst = GetStaff(entry.param1);
                if(mdst != null)
                {
                    if(mdst.GetClub() != null)
                    {
                        return Utils.StringFormat(ScriptLocalization.ManagerDemandsStaffTermination, mdst.Name);  
                    }
                }
				break;
			case TickerTapePanelType.ManagerThreatensQuitStaffTermination:
                return Utils.StringFormat(ScriptLocalization.ManagerThreatensQuitStaffTermination);
            case TickerTapePanelType.ManagerResignsStaffTermination:
                return Utils.StringFormat(ScriptLocalization.ManagerResignsStaffTermination);
            case TickerTapePanelType.ManagerFuriousWithNoStaffTermination:
                return Utils.StringFormat(ScriptLocalization.ManagerFuriousWithNoStaffTermination);
            // param1 is a staff id; only the name is inserted.
            case TickerTapePanelType.PlayerReactionToManagerLeaving:
                Staff prtml = GetStaff(entry.param1);
                if(prtml != null)
                {
                    return Utils.StringFormat(ScriptLocalization.PlayerReactionToManagerLeaving, prtml.Name); 
                }
				break;
			case TickerTapePanelType.PlayersAskforChange:
                return Utils.StringFormat(ScriptLocalization.PlayersAskforChange);
			case TickerTapePanelType.Physiorequestupgrade:
                return Utils.StringFormat(ScriptLocalization.PhysioRequestUpgrade);
            case TickerTapePanelType.SportsSrequestsUpgrade:
                return Utils.StringFormat(ScriptLocalization.SportSRequestUpgrade);
            case TickerTapePanelType.ShareRequest:
                return Utils.StringFormat(ScriptLocalization.ShareRequest);
            case TickerTapePanelType.CommunityJoin:
                return Utils.StringFormat(ScriptLocalization.CommunityJoin);
            case TickerTapePanelType.OverBudgetAvailableFunds:
                return Utils.StringFormat(ScriptLocalization.OverBudgetAvailableFunds);
            case TickerTapePanelType.OverBudgetAvailableFunds2:
                return Utils.StringFormat(ScriptLocalization.OverBudgetAvailableFunds2);
            case TickerTapePanelType.OverBudgetAvailableFundsReduceWageBudget:
                return Utils.StringFormat(ScriptLocalization.OverBudgetAvailableFundsReduceWageBudget);
            case TickerTapePanelType.ManagerTrainingVeryGood:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingVeryGood);
            case TickerTapePanelType.ManagerTrainingGood:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingGood);
            case TickerTapePanelType.ManagerTrainingOkay:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingOkay);
            case TickerTapePanelType.ManagerTrainingPoor:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingPoor);
            case TickerTapePanelType.ManagerTrainingGeneric1:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingGeneric1);
            case TickerTapePanelType.ManagerTrainingGeneric2:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingGeneric2);
            case TickerTapePanelType.ManagerTrainingGeneric3:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingGeneric3);
            case TickerTapePanelType.ManagerTrainingInjuries:
                return Utils.StringFormat(ScriptLocalization.ManagerTrainingInjuries);
            case TickerTapePanelType.ManagerNothing:
                return Utils.StringFormat(ScriptLocalization.ManagerNothing);
            case TickerTapePanelType.BoardTargetsLateInSeason:
                return Utils.StringFormat(ScriptLocalization.BoardTargetsLateInSeason);
            // param1 is formatted as currency twice, filling the first two slots, and param2 fills
            // the third unformatted. The no-new-deal variant below passes the same arguments.
            case TickerTapePanelType.NewBillionaireInvestment:
                return Utils.StringFormat(ScriptLocalization.NEWBillionaireInvestment, Utils.GetFormattedCurrency(entry.param1), Utils.GetFormattedCurrency(entry.param1), entry.param2);
            case TickerTapePanelType.NewBillionaireInvestmentNonewDeal:
                return Utils.StringFormat(ScriptLocalization.NEWBillionaireInvestmentnonewdeal, Utils.GetFormattedCurrency(entry.param1), Utils.GetFormattedCurrency(entry.param1), entry.param2);
            case TickerTapePanelType.EndSeasonReviewLgeWon:
                return Utils.StringFormat(ScriptLocalization.EndSeasonReviewLgeWon);
            case TickerTapePanelType.EndSeasonReviewPromotion:
                return Utils.StringFormat(ScriptLocalization.EndSeasonReviewPromotion);
            case TickerTapePanelType.EndSeasonReviewUpgradedStad:
                return Utils.StringFormat(ScriptLocalization.EndSeasonReviewUpgradedStad);
            case TickerTapePanelType.EndSeasonReviewUpgrades1:
                return Utils.StringFormat(ScriptLocalization.EndSeasonReviewUpgrades1);
            case TickerTapePanelType.EndSeasonReviewUpgrades2:
                return Utils.StringFormat(ScriptLocalization.EndSeasonReviewUpgrades2);
            // param1 encodes which cup was won; -1 gives null. Values 0 and 1 map to the fixed ids
            // UEFA_1 and UEFA_2. Any other value asks CompetitionManager for a cup of the club's
            // country.
            case TickerTapePanelType.EndSeasonReviewCupWin1:
                Club ce = GameController.Instance.GetMyClub();
                if(ce != null && entry.param1 != -1)
                {
                    string compId;
                    switch (entry.param1)
                    {
                        case 0:
                            compId = "UEFA_1";
                            break;
                        case 1:
                            compId = "UEFA_2";
                            break;
                        default:
                            // Every other value arrives here, including negatives below -1. For
                            // example, param1 = 3 asks for cup index 2 and param1 = 2 for index 1.
                            compId = CompetitionManager.GetCupID(ce.Country, entry.param1 - 1);
                            break;
                    }

                    return Utils.StringFormat(ScriptLocalization.EndSeasonReviewCupWin1, CompetitionManager.GetCompetitionName(compId));
                }
				break;
			case TickerTapePanelType.EndSeasonReviewCupWin2:
                return Utils.StringFormat(ScriptLocalization.EndSeasonReviewCupWin2);
            // param1 goes in as a plain number.
            case TickerTapePanelType.ContractDismissCompensation:
                return Utils.StringFormat(ScriptLocalization.ContractDismissCompensation, entry.param1); 
            case TickerTapePanelType.ContractNew2YearOffer:
                return Utils.StringFormat(ScriptLocalization.ContractNew2YearOffer);
            case TickerTapePanelType.EndSeasonReviewSummary:
                return Utils.StringFormat(ScriptLocalization.EndSeasonReviewSummary);
            // Four figures come from the user's club, each calculated from param1 and param2:
            // monthly wage, win bonus, draw bonus and hit-target bonus, in that order.
            case TickerTapePanelType.ContractOfferWithAgent:
                Club cowa = GameController.Instance.GetMyClub();
                if(cowa != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ContractOfferWithAgent, cowa.GetNewContractMonthlyWageCalc(entry.param1, entry.param2),
                        cowa.GetNewContractWinBonusCalc(entry.param1, entry.param2), cowa.GetNewContractDrawBonusCalc(entry.param1, entry.param2), cowa.GetNewContractHitTargetBonusCalc(entry.param1, entry.param2));
                }
				break;
			// Same four calculations as ContractOfferWithAgent, used with the no-agent template.
			case TickerTapePanelType.ContractOfferWithoutAgent:
                Club cowoa = GameController.Instance.GetMyClub();
                if(cowoa != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ContractOfferWithoutAgent, cowoa.GetNewContractMonthlyWageCalc(entry.param1, entry.param2),
                        cowoa.GetNewContractWinBonusCalc(entry.param1, entry.param2), cowoa.GetNewContractDrawBonusCalc(entry.param1, entry.param2), cowoa.GetNewContractHitTargetBonusCalc(entry.param1, entry.param2)); 
                }
				break;
			case TickerTapePanelType.ContractOfferAcceptance:
				return Utils.StringFormat(ScriptLocalization.ContractOfferAcceptance);
			case TickerTapePanelType.ContractOfferBest:
				return Utils.StringFormat(ScriptLocalization.ContractOfferBest);
			case TickerTapePanelType.ContractOfferDeclineNoContract:
				return Utils.StringFormat(ScriptLocalization.ContractOfferDeclineNoContract);
			case TickerTapePanelType.ContractOfferDeclineUnderContract:
				return Utils.StringFormat(ScriptLocalization.ContractOfferDeclineUnderContract);
			// Same four calculations, with an extra true argument passed to each.
			case TickerTapePanelType.ContractOfferAgentImprove:
				Club caai = GameController.Instance.GetMyClub();
				if(caai != null)
				{
					return Utils.StringFormat(ScriptLocalization.ContractOfferAgentImprove,
	                    caai.GetNewContractMonthlyWageCalc(entry.param1, entry.param2, true),
						caai.GetNewContractWinBonusCalc(entry.param1, entry.param2, true),
	                    caai.GetNewContractDrawBonusCalc(entry.param1, entry.param2, true),
						caai.GetNewContractHitTargetBonusCalc(entry.param1, entry.param2, true));
				}
				break;
            // param3 goes in as a plain number.
            case TickerTapePanelType.ContractExpireNewDealOffer:
                return Utils.StringFormat(ScriptLocalization.ContractExpireNewDealOffer, entry.param3);
            // Same four contract figures as ContractOfferWithAgent, used with the
            // ChooseAnyClubSalary term.
            case TickerTapePanelType.ChooseAnyClubSalary:
                Club c_aclub_s = GameController.Instance.GetMyClub();
                if(c_aclub_s != null)
                {
                    return Utils.StringFormat(ScriptLocalization.ChooseAnyClubSalary, c_aclub_s.GetNewContractMonthlyWageCalc(entry.param1, entry.param2),
                        c_aclub_s.GetNewContractWinBonusCalc(entry.param1, entry.param2), c_aclub_s.GetNewContractDrawBonusCalc(entry.param1, entry.param2), c_aclub_s.GetNewContractHitTargetBonusCalc(entry.param1, entry.param2)); 
                }
				break;
			case TickerTapePanelType.EndSeasonReviewFinance5:
				return Utils.StringFormat(ScriptLocalization.EndSeasonReviewFinance5);
		}
		// Reached by every case that breaks because its data was missing and by any panelType with
		// no case, so callers must expect null.
		return null;
	}
}
