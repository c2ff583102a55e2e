/*
 * Models one in-game inbox message and turns it into an avatar seed, a localized subject line and
 * a localized body. Each mail holds a MailType, sender text, send and appear dates, an action
 * code, an expiry, optional player, staff and club references, and spare slots for five integers
 * and one string. Only members tagged JsonProperty are saved, so the Player, Staff and Club
 * objects are kept as IDs and looked up again in DataManager the first time GetPlayer, GetStaff,
 * GetClub or GetHeader needs them. Staff whose StaffID is -1 are stored as a negative code built
 * from their club and position, and RevertCaretakerID decodes that code back into a staff member.
 * GetHeader and GetAvatar read the mail's own fields, while the static GetBody takes all
 * substitution text from its caller. For the four signing-request types, OnDestroy can push a
 * ticker message from the user's manager.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.Linq;

[Serializable]
[JsonObject(MemberSerialization.OptIn)]
public class Mail
{
    /// <summary>
    /// No member has an explicit value, so each one's number is its position counting from 0, and
    /// the regions only group them. Inserting, removing or reordering a member renumbers every
    /// member after it, which changes the meaning of any mail type already stored as a number.
    /// </summary>
    [Serializable]
    public enum MailType
    {
        #region General
        /// <summary>
        /// GetAvatar shows the user's physiotherapist for all seven of these. Only
        /// PlayerReturnsTraining has a subject line and body in this class; the other five get
        /// empty strings from GetHeader and GetBody.
        /// </summary>
        PlayerInjured1,
        PlayerInjured2,
        PlayerUnwell,
        SpecialistRehab,
        PlayerRecoveryFast,
        PlayerRecoverySlow,
        PlayerReturnsTraining,

        /// <summary>
        /// Both suspension types use the board avatar. In GetHeader, PlayerSuspended returns an
        /// empty subject when no player can be resolved. PlayerSuspendedManyYellows reads the
        /// player's name directly, so it needs a resolvable player.
        /// </summary>
        PlayerSuspended,
        PlayerSuspendedManyYellows,

        /// <summary>
        /// The first two show the user's academy manager. YouthPlayerPromoted takes the manager
        /// branch instead and is the only one of the three with a subject and body.
        /// </summary>
        YouthPlayerDoingWell,
        AcademyFacilitiesPoor,
        YouthPlayerPromoted,

        /// <summary>
        /// All six show the user's assistant manager and have no subject or body text here, so
        /// GetHeader and GetBody return empty strings for them.
        /// </summary>
        PlayersWantStyleChange, 
        PlayersDontSuitStyle,
        ManagerMoraleLow, 
        ManagerNotHappy,
        SquadMoraleLow, 
        SquadMoraleHigh,

        /// <summary>
        /// Six of these show the assistant manager. PlayerLikesCoach and PlayerLikesManagerStyle
        /// take the branch that prefers the attached player's avatar and falls back to the staff
        /// member's. None of the eight has a subject or body here.
        /// </summary>
        CoachDoesntSuitManager, 
        PlayerDislikesManager, 
        PlayerLikesManager, 
        PlayerDislikesCoach, 
        PlayerLikesCoach, 
        PlayerPrefersCoachStyle, 
        PlayerDoesntLikeTrainingGround, 
        PlayerLikesManagerStyle, 

        /// <summary>
        /// Four of these show the user's Scout. ScoutPlayerRecommend instead shows the
        /// OverseasScout, or -1 when that role is empty. Only ScoutYouthPlayerRecommend2 and
        /// ScoutPlayerRecommend have subjects, built from the attached player's name, and bodies,
        /// which take no extra text.
        /// </summary>
        ScoutYouthPlayerRecommend,
        ScoutYouthPlayerRecommend2,
        ScoutPlayerRecommend,
        ScoutTeamReport,
        ScoutRequestInfo,

        /// <summary>
        /// Shows an agent avatar chosen from the attached player's preferred play style; its
        /// subject needs a resolvable player.
        /// </summary>
        AgentPlayerOffer,

        /// <summary>
        /// StaffWantsTraining uses the player-then-staff avatar branch. The six ManagerRequest and
        /// Manager request-response types show the user's manager. None has subject or body text
        /// here.
        /// </summary>
        StaffWantsTraining, 
        ManagerRequestFitnessCamp,
        ManagerRequestMoraleCamp,
        ManagerRequestSpecialistTraining,
        ManagerRequestPlayerRehab,
        ManagerUnhappyRequestNo, 
        ManagerHappyRequestYes,

        /// <summary>
        /// Every type from here to ManagerYouthFacToPoor shows the user's manager, or -1 when the
        /// club has none. The four ManagerSigningReq types share the EH_TransferTarget subject, and
        /// they are the only types OnDestroy reacts to.
        /// </summary>
        ManagerSigningReq1stString,
        ManagerSigningReqReserve,
        ManagerSigningReq1stStringUpgrade,
        ManagerSigningReqReserveUpgrade,
        ManagerRequestUnhappy1, 
        ManagerRequestUnhappy2,
        ManagerDisapointedNoSigning,
        ManagerUnhappyNoSigning,
        ManagerHappyPlayerSigned,
        ManagerStaffRecommend,
        ManagersSquadReport,
        ManagerPlayerTerminateRequest,
        ManagerPlayerLoanRequest,
        ManagerNewPlayerDealRequest,
        ManagerNewStaffDealRequest,
        ManagerNoNewStaffDealRequest,
        ManagerSquadBelow,
        ManagerStaffMemberNoGood,
        ManagerTargetsToHard,
        ManagerBudgetToLowToTarget, 
        ManagerTrainingGroundPoor,
        ManagerYouthFacToPoor,

        /// <summary>
        /// All seven behaviour types share the manager avatar and the EH_UnacceptableBehaviour
        /// subject, but none has a body here.
        /// </summary>
        PlayerBehaviour1,
        PlayerBehaviour2,
        PlayerBehaviour3,
        PlayerBehaviour4,
        PlayerBehaviour5,
        PlayerBehaviour6,
        PlayerBehaviour7,

        /// <summary>
        /// All four show the manager. Three share the budgets subject, while
        /// ManagerThanksYouBudgetRequest has none. Only the wage and transfer requests have bodies,
        /// and neither takes extra text.
        /// </summary>
        ManagerWageBudgetRequest,
        ManagerTransferBudgetRequest,
        ManagerThanksYouBudgetRequest,
        ManagerUnhappyBudgetReqDenied,

        /// <summary>
        /// The bonus types show the user's manager and have no subject or body text in this class.
        /// </summary>
        ManagerRequestsBonus,
        ManagerThanksBonus,
        ManagerNotHappyNoBonus,

        /// <summary>
        /// The two Manager variants show the user's manager. The two Staff variants use the
        /// player-then-staff avatar branch.
        /// </summary>
        ForcePlayingStyleManager1,
        ForcePlayingStyleManager2,
        ForcePlayingStyleStaff1,
        ForcePlayingStyleStaff2,

        /// <summary>
        /// MediaReportsManagerInDemand is absent from GetAvatar and so gets -1. WeeklyFinance and
        /// the three OverBudget types use the finance seed. Only MediaReportsManagerInDemand and
        /// WeeklyFinance have subjects and bodies.
        /// </summary>
        MediaReportsManagerInDemand,
        WeeklyFinance,
        OverBudget1,
        OverBudget2,
        OverBudget3,

        #endregion

        #region Board

        /// <summary>
        /// The two job responses and YouJobOffer use the board seed of the user's club.
        /// YouJobOfferGranted instead uses the board seed of the club attached to the mail.
        /// </summary>
        JobResponseSuccess,
        JobResponseFailure,
        YouJobOffer,
        YouJobOfferGranted,

        /// <summary>
        /// Welcome, philosophy and finance-welcome mails all use the board avatar and have no
        /// subject or body here.
        /// </summary>
        BoardWelcome,
        BoardSetPhilosophy,
        BoardPhilosopyResponse1,
        BoardPhilosopyResponse2,
        BoardFinanceWelcome,

        /// <summary>
        /// Uses the finance seed; it has no subject or body in this class.
        /// </summary>
        SponsorshipIntroduction,

        /// <summary>
        /// Supporter mails return -1 from GetAvatar explicitly and have no subject or body here.
        /// </summary>
        SupportersHappyPhilosophy,
        SupportersHappyPhilosophyDifferent,
        SupportersNotHappyPhilosophy,

        /// <summary>
        /// Each introduction shows the user's own staff member in that role: manager, scout or
        /// commercial manager.
        /// </summary>
        ManagerIntroduction,
        ScoutIntroduction,
        ComManagerIntroduction,

        /// <summary>
        /// Everything through NewBoardInstalledAtClub uses the board avatar except
        /// ExBoardMemberAdvice, which GetAvatar does not list and so yields -1. The confidence and
        /// sacking subjects read the attached staff member's name, while BoardSacksYou uses the
        /// current user's full name.
        /// </summary>
        BoardProgressConcernsDec,
        BoardProgressConcernsJan,
        BoardProgressSatisfiedDec,
        BoardProgressSatisfiedJan,
        BoardProgressPleasedDec,
        BoardProgressPleasedJan,
        BoardConfInManager1,
        BoardConfInManager2,
        BoardSacksManager,
        YouSackManagerBoardHappy,
        BoardWantsToSackYou,
        ExBoardMemberAdvice,
        YouSackManagerBoardNotHappy,
        BoardSacksYou,
        BoardNoNewDealYou,
        BoardNewDealYou,
        NewBoardAtClub,
        NewBoardInstalledAtClub,

        /// <summary>
        /// The two "want sacked" types are not listed anywhere in this class, so they get -1 and
        /// empty text. Upgrade types use the board avatar and map to stadium, training ground or
        /// academy subjects. The Fans types explicitly return -1 from GetAvatar.
        /// </summary>
        FansWantManagerSacked,
        FansWantYouSack,
        UpgradeSeatingConfirmed,
        UpgradeSeatingCompleted,
        UpgradeStadiumConfirmed,
        UpgradeStadiumCompleted,
        UpgradeFacilitiesConfirmed,
        UpgradeFacilitiesCompleted,
        UpgradeTrainingGConfirmed,
        UpgradeTrainingGCompleted,
        UpgradeAcademyConfirmed,
        UpgradeAcademyCompleted,
        UpgradeTimescales,
        FansNotHappyNoTickets,
        FansNotHappyWithAmbition,
        FansNotHappyStadium,
        FansNotHappyFacilities,
        FansDelightedTicketPrices,
        FansHappyTicketPrices,
        FansSatisfiedTicketPrices,
        FansNotHappyTicketPrices,
        FansDisgustedTicketPrices,

        /// <summary>
        /// AgentPlayerOfferBung and AgentOffersIllegalPlayer call the agent avatar helper with an
        /// extra true argument, and return -1 without a player. AgentPlayerBoardSuprised and the
        /// investigation outcomes use the board avatar. Their subjects read the player's name or
        /// the current user's name.
        /// </summary>
        AgentPlayerOfferBung,
        AgentPlayerBoardSuprised,
        AgentOffersIllegalPlayer,
        BoardInternalInvestigation,
        BoardDemandsResignation, 
        BoardDismissesYou, 
        BoardAcceptsResignation, 
        BoardSupportsYou, 
        InvestigationOutcomeNothing, 
        InvestigationOutcomeGuilty,

        /// <summary>
        /// All three termination types use the board avatar. Their subject names the attached
        /// player if there is one, otherwise the staff member, and is empty if neither resolves.
        /// </summary>
        TerminateContractBoardRefusal1,
        TerminateContractBoardRefusal2,
        TerminateContractAgreed,

        /// <summary>
        /// These use the board avatar and the EH_TransferStatus subject, which reads the player's
        /// name directly.
        /// </summary>
        TransferListRemoval,
        TransferListAccepted, 
        TransferListBlocked,

        /// <summary>
        /// The three offers and the withdrawal show the manager of the club attached to the mail.
        /// Accepted, completed and cancelled show the user's board.
        /// </summary>
        TransferOfferReceived1,
        TransferOfferReceived2,
        TransferOfferReceived3,
        TransferOfferWithdrawn,
        TransferOfferAccepted,
        TransferCompleted,
        TransferCancelled,

        /// <summary>
        /// The avatars here differ by type. PlayerInDemandWantsNewDeal, PlayerNoNewDeal and
        /// PersonRetiring use the agent avatar, and PlayerTransferRequest uses the player avatar.
        /// The enquiry and refusal types show the attached club's manager, LoanPlayerAgreed the
        /// user's board, and LoanEnquiryPlayerBlocked the user's manager.
        /// </summary>
        PlayerInDemandWantsNewDeal,
        PlayerTransferRequest,
        ManagerEnquiryPlayer,
        LoanEnquiryPlayer, 
        LoanPlayerAgreed, 
        LoanEnquiryPlayerRefused, 
        LoanEnquiryPlayerBlocked, 
        PlayerNoNewDeal,
        PersonRetiring,

        /// <summary>
        /// The two player loan-offer replies and LoanOfferClub show the manager of the player's
        /// current club. The two recalls and LoanOfferClubAccept show the board, and
        /// PlayerUnhappyListed shows the player.
        /// </summary>
        LoanOfferPlayerReject,
        LoanOfferPlayerAccepted,
        LoanPlayerClubRecall,
        LoanPlayerUsRecall,
        PlayerUnhappyListed,
        LoanOfferClub,
        LoanOfferClubAccept,

        /// <summary>
        /// Job applications use the player-then-staff avatar, and the unfilled vacancy types use
        /// the board. The YourTransferOffer types show the manager of the player's club.
        /// StaffOfferNo is not listed in GetAvatar and gets -1, while StaffOfferAccepted has its
        /// own case.
        /// </summary>
        StaffJobApply,
        StaffJobApply2,
        StaffVacancyNotFilled1,
        StaffVacancyNotFilled2,
        YourTransferOfferRejected1,
        YourTransferOfferRejected2,
        YourTransferOfferRejected3,
        YourTransferOfferAccepted,
        YourTransferFailed,
        YourTransferCompleted,
        YourTransferBlocked,
        StaffOfferNo,
        StaffOfferAccepted,
        StaffTransferComplete,
        StaffTransferBlocked,
        StaffTransferFailed,

        /// <summary>
        /// Most contract negotiation types use the agent avatar built from the player's, else the
        /// staff member's, preferred play style. ContractRenewalAccepted, NewContractOfferConfirmed
        /// and ContractExpired use the board instead. ContractRenewalNo, ContractRenewalTooLow and
        /// ContractRenewalProposeOffer have no subject here.
        /// </summary>
        PlayerWantsDeal,
        PlayeDoesntWantDeal,
        PlayerUnhappyNoDeal, 
        PlayerWantsImprovedDeal,
        ContractRenewalNo,
        ContractRenewalAccepted,
        ContractRenewalRejected,
        ContractRenewalTooLow,
        ContractRenewalNotInterested,
        ContractRenewalProposeOffer,
        NewContractOfferRejected,
        NewContractOfferConfirmed,
        ContractOfferInterested,
        ContractOfferConsider,
        ContractOfferInviteBetterOffer,
        ContractOfferAccepted,
        ContractExpired,

        /// <summary>
        /// ContractRejectedOutBid shows the player's own avatar, while
        /// ContractOfferConsiderButOtherBids uses the agent avatar.
        /// </summary>
        ContractRejectedOutBid,
        ContractOfferConsiderButOtherBids,

        /// <summary>
        /// StaffApproachRequest shows the commercial manager of the attached club, and the
        /// staff-request and failed approaches show the staff member. Success, resignation and the
        /// two board blocks use the board avatar. StaffApproachFailed, StaffApproachSuccess and
        /// StaffResignsJoinsClub need both a staff member and a club for their subjects.
        /// </summary>
        StaffApproachRequest,
        StaffApproachStaffRequest,
        StaffApproachFailed,
        StaffApproachSuccess,
        StaffApproachStaffResigns,
        StaffResignsJoinsClub,
        BoardBlocksContractBudget,
        BoardBlocksContractSquadToBig,


        /// <summary>
        /// The two tax mails use the finance seed. TerminateContractBoardRefusal3 behaves like the
        /// other two refusal types.
        /// </summary>
        AnnualTaxPaid,
        AnnualTaxRebate,
        TerminateContractBoardRefusal3,

        /// <summary>
        /// From here the types are mixed. Transfer-window, board-sponsor and budget types use the
        /// board avatar, and the EmailB and "don't sell" types use the manager. The Sponsor types
        /// use the commercial manager, and their subject is built from _value1 via the sponsorship
        /// type string.
        /// </summary>
        TransferWindowOpenSummer,
        TransferWindowOpenWinter,
        ManagerNoPlayerDealRequest_EmailB,
        ManagerNoNewStaffDealRequest_EmailB,
        StaffApproachStaffWillLeave,
        TransferCompletedBoard,
        ManagerDontSellPlayer,
        ManagerDontSellPlayerRes,
        ManagerUnhappyWithSale,
        ManagerUnhappyWithSaleRes,
        TransferWindowClosing,
        TransferWindowClosed,
        SponsorRenewal,
        SponsorNoRenewal,
        SponsorOfferGood,
        SponsorOfferNotGood,
        SponsorOfferYesOrNo,
        SponsorOfferAgreed,
        SponsorOfferFinal,
        SponsorshipDealAgreed,
        SponsorshipRenewalAgreed,
        SponsorshipExpired,
        BoardSponsorExpectations,
        BoardLikesSponsorDeal,
        WageBudgetIncreaseRequest,
        BudgetIncreaseRequestRefused,
        AllBudgetsIncreaseRequest,
        ManagerForceHire,
        LoanExpired,
        PotentialReport,
        ManagerOfTheMonth,
        TopScorers,
        CupDraw,
        CupDrawFinal,

        /// <summary>
        /// Job emails use the board seed of the club attached to the mail, and their subject needs
        /// that club. YouthPlayerReleased shows the academy manager and takes its subject name from
        /// _fixedString1 rather than from a player object.
        /// </summary>
        JobEmail1,
        JobEmail2,
        JobEmail3,
        JobEmail4,
        JobEmail5,
        YouthPlayerReleased,

        /// <summary>
        /// TransferBlocked and the funds, TV, fixture and friendly types use the board avatar.
        /// ManagerKeyPlayerDealRequest uses the manager, TransferAgreePayement the agent avatar,
        /// and the advertising and naming-rights types the commercial manager.
        /// </summary>
        TransferBlocked,
        ManagerKeyPlayerDealRequest,
        FundsIncreaseCapacity, 
        FundsIncreaseCapacityNo, 
        UnexpectedCosts,
        InjectedFunds,
        TVMoney,
        Fixtures,
        Friendlies,
        TVMoneyAwarded,
        TransferAgreePayement,
        AdvertisingEmailGreat,
        AdvertisingEmailGood,
        AdvertisingEmailBad,
        AdvertisingOffer,
        AdvertisingOfferIncrease,
        AdvertisingSpaceAvailable,
        ScoreboardOrDigitalPartner,
        StadiumNamingRights,
        PremiumAdvertisingOffer,
        AdvertisingOfferNotInterested,
        NamingRightsOffer,
        /// <summary>
        /// The four U23 types show the user's U23 manager, or 0 when that role is empty.
        /// AgentJobOffer and AgentJobFind show the current user's agent unless _value1 is -1.
        /// </summary>
        U23ManagerSigningReq, 
        AgentJobOffer,
        U23ManagerSigningReqSS,
        EndOfYearFinance,
        PlayerWantsToEndCareerWithClub,
        PlayerReactionPositive,
        PlayerReactionNegative,
        AgentJobFind,
        InjuredLoanBackToAIClub,
        InjuredLoanBackToOurClub,
        StaffWantsBetterDeal,
        MultipleStaffJobApply,
        AssistantManagerReturns,
        U23GameThisWeek,
        U23Game,
        OfferWithNoFee,
        PlayerSoldByBoard,
        BoardContractsExpiring,
        UpgradeFitnessConfirmed,
        UpgradeFitnessCompleted,
        UpgradeMedicalConfirmed,
        UpgradeMedicalCompleted,
        StadiumUpgradeNewContract,
        /// <summary>
        /// Dividends uses the finance seed, and the wage rise and fall types use the board. All
        /// three share the EH_Finances subject.
        /// </summary>
        Dividends,
        PromotionWageRise,
        RelegationWageFall
        #endregion
    }

    /// <summary>
    /// This enum's single value is not tied to the _sender field, which is free text.
    /// </summary>
    public enum Sender
    {
        Other = 0
    }

    /// <summary>
    /// The values line up with the integer stored in _requiresAction. The constructor's default of
    /// -2 equals Stay.
    /// </summary>
    public enum Action
    {
        Stay = -2,
        NoAction = -1
    }

    /// <summary>
    /// Supplies the next mail ID and is post-incremented, so the first mail after a reset gets 0.
    /// Being static and untagged, it is not saved with any mail. In C#'s default unchecked context
    /// a uint past 4294967295 wraps back to 0.
    /// </summary>
    private static uint s_mailCount = 0;
    /// <summary>
    /// Set once in the constructor from s_mailCount. IDs are unique only among mails created since
    /// the last HardReset.
    /// </summary>
    [JsonProperty] public uint _mailID;

    /// <summary>
    /// Stored exactly as passed, with no lookup or localization.
    /// </summary>
    [JsonProperty] public string _sender;

	/// <summary>
	/// Already formatted with ToLongDateString, so it uses the culture active when the mail was
	/// built and is not reformatted if the language later changes.
	/// </summary>
	[JsonProperty] public string _sendDate;

    /// <summary>
    /// The field initializer is replaced by the constructor, whose default of -2 equals
    /// Action.Stay; -1 matches Action.NoAction.
    /// </summary>
    [JsonProperty] public int _requiresAction = 0;

    [JsonProperty] public int _mailExpiry = -1;

    /// <summary>
    /// Private but tagged JsonProperty, so the read state survives save and load. SetRead is the
    /// only writer and IsUnread the only reader here.
    /// </summary>
    [JsonProperty] private bool _read = false;

	/// <summary>
	/// The same game date as _sendDate plus the delay, kept as a DateTime so it can be compared
	/// rather than only shown.
	/// </summary>
	[JsonProperty] public DateTime _appearDate;

	/// <summary>
	/// A cache only, never serialized. It is null after loading until GetPlayer or GetHeader
	/// resolves it from _playerID.
	/// </summary>
	private Player _player = null;

    /// <summary>
    /// -1 means no player. Lookups only run for values of 0 or more.
    /// </summary>
    [JsonProperty] public int _playerID = -1;

	/// <summary>
	/// A cache only. After loading it is rebuilt by GetStaff, either from a real ID or from the
	/// negative caretaker code.
	/// </summary>
	private Staff _staff = null;

    /// <summary>
    /// Values of 0 or more are real StaffIDs, and -1 means no staff. Values of -100 or below are
    /// the code built in the constructor. Values from -99 to -2 are neither looked up nor decoded,
    /// so GetStaff leaves them null.
    /// </summary>
    [JsonProperty] public int _staffID = -1;

	/// <summary>
	/// A cache only. It is rebuilt from _clubID by GetClub or GetHeader.
	/// </summary>
	private Club _club = null;

    [JsonProperty] public int _clubID = -1;

	#region "Custom variables"

    /// <summary>
    /// Filled from the constructor's data parameter. GetHeader reads it as the competition key for
    /// CupDraw and CupDrawFinal, and as the player name for YouthPlayerReleased.
    /// </summary>
    [JsonProperty] public string _fixedString1 = null;
	/// <summary>
	/// Filled from the constructor's value1 parameter. GetHeader passes it to the sponsorship type
	/// string for sponsor mails and, with the club's country, to the league lookup for TopScorers.
	/// GetAvatar treats -1 as "no agent" for the agent job types.
	/// </summary>
	[JsonProperty] public int _value1 = 0;
	[JsonProperty] public int _value2 = 0;
	[JsonProperty] public int _value3 = 0;
	[JsonProperty] public int _value4 = 0;
	[JsonProperty] public int _value5 = 0;
    /// <summary>
    /// Drives every switch in this class, so each new member needs its own case in GetAvatar,
    /// GetHeader and GetBody, or it falls through to -1 and empty strings.
    /// </summary>
    [JsonProperty] public MailType _mailType;
	#endregion

	/// <summary>
	/// Only the counter is reset. Mails that already exist keep their IDs, so a later mail can
	/// reuse an ID that an older mail still holds.
	/// </summary>
	public static void HardReset()
	{
		s_mailCount = 0;
	}

	/// <summary>
	/// Note the positional order: value1 comes before data, and value2 to value5 come after it, so
	/// positional callers must not assume the integers are grouped. requiresAction defaults to -2
	/// (Action.Stay), and mailDelay shifts both dates by whole days.
	/// </summary>
	public Mail(MailType emailType, string sender, int mailExpiry, int requiresAction = -2, int mailDelay = 0, Player player = null, Staff staff = null, Club club = null, int value1 = 0, string data = null, int value2 = 0, int value3 = 0, int value4 = 0 ,int value5 = 0  )
	{

		// Post-increment hands out the current count and then advances it, so consecutive mails
		// get 0, 1, 2 and so on.
		_mailID = s_mailCount++;
        _mailType = emailType;
		_sender = sender;
		// For example, with a game date of 10 March and mailDelay 3, the stored text is the long
		// form of 13 March.
		_sendDate = DateManager.GetDate().AddDays(mailDelay).ToLongDateString();
		_requiresAction = requiresAction;
        _mailExpiry = mailExpiry;

		// The reference is cached so this session avoids a lookup, and the ID is stored so the
		// reference can be rebuilt after loading.
		if (player != null)
		{
			_player = player;
			_playerID = _player._pID;
		}

        if (staff != null)
		{
            _staff = staff;
            // A StaffID of -1 cannot be looked up later, so a code is built instead. For example,
            // club 5 and a position whose integer is 3 give (5 + 100) * -10 - 3 = -1053. Any club
            // ID of 0 or more yields a value of -1000 or below, inside the -100 range GetStaff
            // decodes. Decoding only round-trips when the position's integer is below 10.
            if (_staff.StaffID == -1)
            {
                // For club ID 159 the staff member's LastClub is encoded instead, so
                // RevertCaretakerID sees the previous club's ID.
                if (_staff.ClubID == 159)
                {
                    _staffID = ((_staff.LastClub + 100) * -10) - (int)_staff.Position;
                }
                else
                {
                    _staffID = ((_staff.ClubID + 100) * -10) - (int)_staff.Position;
                }
            }
            else
            {
                // Staff with a real ID are stored directly, and GetStaff finds them again by ID
                // after loading.
                _staffID = _staff.StaffID;
            }
		}

		// Without a club, _clubID stays -1, and GetClub and GetHeader then never search for one.
		if (club != null)
		{
			_club = club;
			_clubID = _club.ClubID;
		}

		_value1 = value1;
		_value2 = value2;
		_value3 = value3;
		_value4 = value4;
		_value5 = value5;
        // A null data argument leaves _fixedString1 null; the YouthPlayerReleased subject checks
        // for that and returns an empty string.
        _fixedString1 = data;

        // The game date is read again here rather than reused from _sendDate; it is the same day
        // unless the date changes between the two calls.
        _appearDate = DateManager.GetDate().AddDays(mailDelay);
	}

    /// <summary>
    /// The lookup is a linear search over all players. If it finds nothing, _player stays null and
    /// the search runs again on the next call.
    /// </summary>
    public Player GetPlayer()
	{
		// _player is set on construction, but as _playerID is serialized we need to check if it is null and lookup the ID if it is
		if (_player == null && _playerID >= 0)
		{
			_player = DataManager.Instance.Players.FirstOrDefault(p => p._pID == _playerID);
		}

		return _player;
	}

	/// <summary>
	/// Real IDs are matched against the global staff list. Codes of -100 or below are decoded by
	/// RevertCaretakerID, which sets _staff itself. IDs from -99 to -1 return null.
	/// </summary>
	public Staff GetStaff()
	{
		// _staff is set on construction, but as _staffID is serialized we need to check if it is null and lookup the ID if it is
		if (_staff == null)
		{
			if (_staffID >= 0)
			{
			    _staff = DataManager.Instance.Staff.FirstOrDefault(s => s.StaffID == _staffID);
			}
			else if (_staffID <= -100)
			{
			    //perhaps a mail from a caretaker
			    RevertCaretakerID();
			}
		}

		return _staff;
	}

	/// <summary>
	/// Same lazy pattern as GetPlayer, matching on ClubID over all clubs and retrying while the
	/// result is null.
	/// </summary>
	public Club GetClub()
	{
		// _club is set on construction, but as _clubID is serialized we need to check if it is null and lookup the ID if it is
		if (_club == null && _clubID >= 0)
		{
			_club = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == _clubID);
		}

		return _club;
	}

    /// <summary>
    /// The flag is set before MailManager is told, so anything MailManager reads during ReadMail
    /// already sees this mail as read.
    /// </summary>
    public void SetRead()
    {
        _read = true;
        MailManager.ReadMail();
    }

    /// <summary>
    /// This inverts the constructor's code. For -1053: -1053 % -10 is -3 in C#, since the remainder
    /// takes the dividend's sign, so the position is 3. Then (-1053 + 3) / 10 = -105, and -(-105 +
    /// 100) gives club 5.
    /// </summary>
    public void RevertCaretakerID()
    {
        if (_staffID <= -100)
        {
            // Mathf.Abs turns the negative remainder into the position's integer, which is why
            // positions of 10 or more cannot be recovered.
            StaffType position = (StaffType)Mathf.Abs(_staffID % -10);
            // Adding the position back makes the sum an exact multiple of 10, so the integer
            // division loses nothing.
            int clubID = -((_staffID + (int)position) / 10 + 100);

            // The club is found before the 159 check, but only the non-159 branch uses it.
            Club club = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == clubID);

            // For club 159 the staff member is taken from the global staff list as the first one
            // holding that position, whatever club they are at.
            if (clubID == 159)
            {
                _staff = DataManager.Instance.Staff.FirstOrDefault(s => s.Position == position);
            }
            else
            {
                // If the decoded club is gone, this throws instead of returning null. The
                // exception propagates out of GetStaff and GetHeader.
                if (club == null) { throw new Exception("Caretaker ID reversion failed, club with id: " + clubID + " does not exist"); }
                _staff = club._staffController.GetStaffMember(position);
                // If the club's holder of that position now has a real ID, the mail switches to
                // that ID. Later loads then go through the plain ID lookup instead of decoding.
                if (_staff.StaffID != -1)
                {
                    Debug.LogWarning("Mail staff reference is no longer a caretaker");
                    _staffID = _staff.StaffID;
                }
            }
        }
    }

    /// <summary>
    /// The inverse of the saved _read flag; it is true for a new mail until SetRead is called.
    /// </summary>
    public bool IsUnread()
    {
        return !_read;
    }

	/// <summary>
	/// Gets the seed for the avatar that will be displayed for this email
	/// </summary>
	public int GetAvatar()
	{
		// The result is either a staff member's _avatarID or a seed from the Avatar or Utils
		// helpers; -1 is the fallback for unlisted types and for branches that break. Most cases
		// look at the user's club from GameController. The job, approach and transfer cases
		// instead use the club, player or staff attached to the mail.
		switch (_mailType)
		{
			// These branches read _avatarID straight from GetStaffMember, so they assume the
			// user's club exists and has that role filled.
			case MailType.PlayerInjured1:
			case MailType.PlayerInjured2:
			case MailType.PlayerUnwell:
			case MailType.SpecialistRehab:
			case MailType.PlayerRecoveryFast:
			case MailType.PlayerRecoverySlow:
            case MailType.PlayerReturnsTraining:
				return GameController.Instance.GetMyClub().GetStaffMember(StaffType.Physiotherapist)._avatarID;
                
            case MailType.YouthPlayerDoingWell:
			case MailType.AcademyFacilitiesPoor:
			case MailType.YouthPlayerReleased:
				return GameController.Instance.GetMyClub().GetStaffMember(StaffType.AcademyManager)._avatarID;

			// Unlike the physio and academy branches, this one checks the manager for null and
			// falls through to -1 when there is none.
			case MailType.YouthPlayerPromoted:
			case MailType.ManagerRequestFitnessCamp:
			case MailType.ManagerRequestMoraleCamp:
			case MailType.ManagerRequestSpecialistTraining:
			case MailType.ManagerRequestPlayerRehab:
			case MailType.ManagerUnhappyRequestNo:
			case MailType.ManagerHappyRequestYes:
            case MailType.ManagerSigningReq1stString:
			case MailType.ManagerSigningReqReserve:
			case MailType.ManagerSigningReq1stStringUpgrade:
			case MailType.ManagerSigningReqReserveUpgrade:
			case MailType.ManagerRequestUnhappy1: 
			case MailType.ManagerRequestUnhappy2:
			case MailType.ManagerDisapointedNoSigning:
			case MailType.ManagerUnhappyNoSigning:
			case MailType.ManagerHappyPlayerSigned:
			case MailType.ManagerStaffRecommend:
            case MailType.ManagersSquadReport:
			case MailType.ManagerPlayerTerminateRequest:
			case MailType.ManagerPlayerLoanRequest:
			case MailType.ManagerNewPlayerDealRequest:
			case MailType.ManagerNewStaffDealRequest:
			case MailType.ManagerNoNewStaffDealRequest:
			case MailType.ManagerSquadBelow:
			case MailType.ManagerStaffMemberNoGood:
			case MailType.ManagerTargetsToHard:
			case MailType.ManagerBudgetToLowToTarget: 
			case MailType.ManagerTrainingGroundPoor: 
			case MailType.ManagerYouthFacToPoor:
			case MailType.PlayerBehaviour1:
			case MailType.PlayerBehaviour2:
			case MailType.PlayerBehaviour3:
			case MailType.PlayerBehaviour4:
			case MailType.PlayerBehaviour5:
			case MailType.PlayerBehaviour6:
			case MailType.PlayerBehaviour7:
			case MailType.ManagerWageBudgetRequest:
			case MailType.ManagerTransferBudgetRequest:
			case MailType.ManagerThanksYouBudgetRequest:
			case MailType.ManagerUnhappyBudgetReqDenied:
			case MailType.ManagerRequestsBonus:
			case MailType.ManagerThanksBonus:
			case MailType.ManagerNotHappyNoBonus:
			case MailType.ForcePlayingStyleManager1:
			case MailType.ForcePlayingStyleManager2:
			case MailType.ManagerIntroduction:
			case MailType.LoanEnquiryPlayerBlocked:
			case MailType.ManagerNoPlayerDealRequest_EmailB:
			case MailType.ManagerNoNewStaffDealRequest_EmailB:
            case MailType.ManagerDontSellPlayer:
            case MailType.ManagerDontSellPlayerRes:
            case MailType.ManagerUnhappyWithSale:
            case MailType.ManagerUnhappyWithSaleRes:
			case MailType.ManagerKeyPlayerDealRequest:
			{
				Staff myManager = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);
				if (myManager != null)
				{
					return myManager._avatarID;
				}
				break;
			}

			// TopScorers shares this branch, so its avatar is the user's assistant manager.
			case MailType.PlayersWantStyleChange:
			case MailType.PlayersDontSuitStyle:
			case MailType.ManagerMoraleLow: 
			case MailType.ManagerNotHappy:
			case MailType.SquadMoraleLow: 
			case MailType.SquadMoraleHigh:
			case MailType.CoachDoesntSuitManager: 
			case MailType.PlayerDislikesManager: 
			case MailType.PlayerLikesManager: 
			case MailType.PlayerDislikesCoach: 
			case MailType.PlayerPrefersCoachStyle: 
			case MailType.PlayerDoesntLikeTrainingGround: 
			case MailType.TopScorers:
				return GameController.Instance.GetMyClub().GetStaffMember(StaffType.AssistantManager)._avatarID;
		
            case MailType.ScoutYouthPlayerRecommend:
			case MailType.ScoutYouthPlayerRecommend2:
			case MailType.ScoutTeamReport:
			case MailType.ScoutRequestInfo:
            case MailType.ScoutIntroduction:
            case MailType.PotentialReport:
				return GameController.Instance.GetMyClub().GetStaffMember(StaffType.Scout)._avatarID;
				
			// Commercial and sponsorship types all resolve to the user's commercial manager and
			// assume that role is filled.
			case MailType.ComManagerIntroduction: 
			case MailType.SponsorRenewal:
			case MailType.SponsorNoRenewal:
			case MailType.SponsorOfferGood:
			case MailType.SponsorOfferNotGood:
			case MailType.SponsorOfferYesOrNo:
			case MailType.SponsorOfferAgreed:
			case MailType.SponsorOfferFinal:
			case MailType.SponsorshipDealAgreed:
			case MailType.SponsorshipRenewalAgreed:
			case MailType.SponsorshipExpired:
			case MailType.AdvertisingEmailGreat: 
			case MailType.AdvertisingEmailGood: 
			case MailType.AdvertisingEmailBad: 
			case MailType.AdvertisingOffer: 
			case MailType.AdvertisingOfferIncrease:
			case MailType.AdvertisingSpaceAvailable:
			case MailType.ScoreboardOrDigitalPartner: 
			case MailType.StadiumNamingRights: 
			case MailType.PremiumAdvertisingOffer: 
			case MailType.AdvertisingOfferNotInterested:
			case MailType.NamingRightsOffer:
				return GameController.Instance.GetMyClub().GetStaffMember(StaffType.CommercialManager)._avatarID;
			
			// The finance seed is derived by Avatar from the user's club rather than from any
			// staff member.
			case MailType.WeeklyFinance:
			case MailType.OverBudget1:
			case MailType.OverBudget2:
			case MailType.OverBudget3:
			case MailType.SponsorshipIntroduction:
			case MailType.AnnualTaxPaid:
			case MailType.AnnualTaxRebate:
			case MailType.EndOfYearFinance:	
            case MailType.Dividends:
				return Avatar.GetSeedForFinance(GameController.Instance.GetMyClub());
			
			// The attached player is tried before the staff member. A mail carrying both shows the
			// player, and one carrying neither gives -1.
			case MailType.PlayerLikesCoach: 
			case MailType.PlayerLikesManagerStyle: 
			case MailType.StaffWantsTraining:
			case MailType.ForcePlayingStyleStaff1:
			case MailType.ForcePlayingStyleStaff2:
			case MailType.PlayerTransferRequest:
			case MailType.PlayerUnhappyListed:
            case MailType.StaffJobApply:
			case MailType.StaffJobApply2:
			case MailType.ContractRejectedOutBid:
			case MailType.StaffApproachStaffRequest:
			case MailType.StaffApproachFailed:
			case MailType.StaffApproachStaffWillLeave:
            case MailType.StaffWantsBetterDeal:
				if (GetPlayer() != null)
                {
                    return GetPlayer()._avatarID;
                }
                if(GetStaff() != null)
                {
                    return GetStaff()._avatarID;
                }
				break;

			// The agent avatar is chosen from the attached person's PreferredPlaystyle, cast to
			// PlayStyle. Player mails use the player's style, staff mails the staff member's.
			case MailType.AgentPlayerOffer:
			case MailType.PlayerInDemandWantsNewDeal:
			case MailType.PlayerNoNewDeal:
            case MailType.PersonRetiring:
			case MailType.PlayerWantsDeal:
			case MailType.PlayeDoesntWantDeal:
			case MailType.PlayerUnhappyNoDeal: 
			case MailType.PlayerWantsImprovedDeal:
			case MailType.ContractRenewalNo:
			case MailType.ContractRenewalRejected:
			case MailType.ContractRenewalTooLow:
			case MailType.ContractRenewalNotInterested:
			case MailType.ContractRenewalProposeOffer:
			case MailType.NewContractOfferRejected:
			case MailType.ContractOfferInterested:
			case MailType.ContractOfferConsider:
			case MailType.ContractOfferInviteBetterOffer:
			case MailType.ContractOfferAccepted:
			case MailType.ContractOfferConsiderButOtherBids:
			case MailType.TransferAgreePayement:
            case MailType.PlayerWantsToEndCareerWithClub:
            case MailType.PlayerReactionPositive:
            case MailType.PlayerReactionNegative:
				if (GetPlayer() != null)
				{
                    return Utils.GetAgentAvatar((PlayStyle)GetPlayer().PreferredPlaystyle);
				}
				if (GetStaff() != null)
				{
                    return Utils.GetAgentAvatar((PlayStyle)GetStaff().PreferredPlaystyle);
				}
				break;

			// Only the player is consulted here, so a staff-only mail of these types gives -1.
			case MailType.AgentPlayerOfferBung:
			case MailType.AgentOffersIllegalPlayer:
				if (GetPlayer() != null)
				{
                    return Utils.GetAgentAvatar((PlayStyle)GetPlayer().PreferredPlaystyle, true);
				}
				break;

                #region BOARD
			// The board seed comes from the user's club. Without a club, a random seed is drawn,
			// so the avatar can differ between calls.
			case MailType.PlayerSuspended:
			case MailType.PlayerSuspendedManyYellows:
			case MailType.JobResponseSuccess:
			case MailType.JobResponseFailure:
			case MailType.YouJobOffer:
			case MailType.BoardWelcome:
			case MailType.BoardSetPhilosophy:
			case MailType.BoardPhilosopyResponse1:
			case MailType.BoardPhilosopyResponse2:
			case MailType.BoardFinanceWelcome:
			case MailType.BoardProgressConcernsDec:
			case MailType.BoardProgressConcernsJan:
			case MailType.BoardProgressSatisfiedDec:
			case MailType.BoardProgressSatisfiedJan:
			case MailType.BoardProgressPleasedDec:
			case MailType.BoardProgressPleasedJan:
			case MailType.BoardConfInManager1:
			case MailType.BoardConfInManager2:
			case MailType.BoardSacksManager:
			case MailType.YouSackManagerBoardHappy:
			case MailType.BoardWantsToSackYou:
			case MailType.YouSackManagerBoardNotHappy:
			case MailType.BoardSacksYou:
			case MailType.BoardNoNewDealYou:
			case MailType.BoardNewDealYou:
			case MailType.NewBoardAtClub:
			case MailType.NewBoardInstalledAtClub:
			case MailType.UpgradeSeatingConfirmed:
			case MailType.UpgradeSeatingCompleted:
			case MailType.UpgradeStadiumConfirmed:
			case MailType.UpgradeStadiumCompleted:
			case MailType.UpgradeFacilitiesConfirmed:
			case MailType.UpgradeFacilitiesCompleted:
			case MailType.UpgradeTrainingGConfirmed:
			case MailType.UpgradeTrainingGCompleted:
			case MailType.UpgradeAcademyConfirmed:
			case MailType.UpgradeAcademyCompleted:
			case MailType.UpgradeTimescales:
			case MailType.AgentPlayerBoardSuprised:
			case MailType.BoardInternalInvestigation:
			case MailType.BoardDemandsResignation:
			case MailType.BoardDismissesYou:
			case MailType.BoardAcceptsResignation:
			case MailType.BoardSupportsYou:
			case MailType.InvestigationOutcomeNothing:
			case MailType.InvestigationOutcomeGuilty:
			case MailType.TerminateContractBoardRefusal1:
			case MailType.TerminateContractBoardRefusal2:
			case MailType.TerminateContractAgreed:
			case MailType.TransferListRemoval:
			case MailType.TransferListAccepted: 
			case MailType.TransferListBlocked:
			case MailType.TransferOfferAccepted:
			case MailType.TransferCompleted:
			case MailType.TransferCancelled:
			case MailType.LoanPlayerAgreed:
			case MailType.LoanPlayerClubRecall:
			case MailType.LoanPlayerUsRecall:
			case MailType.LoanOfferClubAccept:
			case MailType.StaffVacancyNotFilled1:
			case MailType.StaffVacancyNotFilled2:
			case MailType.YourTransferFailed:
			case MailType.YourTransferCompleted:
			case MailType.YourTransferBlocked:
			case MailType.StaffTransferComplete:
			case MailType.StaffTransferBlocked:
			case MailType.StaffTransferFailed:
			case MailType.ContractRenewalAccepted:
			case MailType.NewContractOfferConfirmed:
			case MailType.ContractExpired:
			case MailType.StaffApproachSuccess:
			case MailType.StaffApproachStaffResigns:
			case MailType.StaffResignsJoinsClub:
			case MailType.BoardBlocksContractBudget:
			case MailType.BoardBlocksContractSquadToBig:
			case MailType.TerminateContractBoardRefusal3:
			case MailType.TransferWindowOpenSummer:
			case MailType.TransferWindowOpenWinter:
			case MailType.TransferCompletedBoard:
			case MailType.TransferWindowClosing:
			case MailType.TransferWindowClosed:
			case MailType.BoardSponsorExpectations:
			case MailType.BoardLikesSponsorDeal:
			case MailType.WageBudgetIncreaseRequest:
			case MailType.BudgetIncreaseRequestRefused:
			case MailType.AllBudgetsIncreaseRequest:
			case MailType.ManagerForceHire:
			case MailType.LoanExpired:
            case MailType.ManagerOfTheMonth:
            case MailType.CupDraw:
			case MailType.CupDrawFinal:
			case MailType.TransferBlocked:
			case MailType.FundsIncreaseCapacity:
			case MailType.FundsIncreaseCapacityNo:
			case MailType.UnexpectedCosts:
			case MailType.InjectedFunds:
			case MailType.TVMoney:
			case MailType.Fixtures:
			case MailType.Friendlies:
			case MailType.TVMoneyAwarded:
			case MailType.InjuredLoanBackToAIClub:
			case MailType.InjuredLoanBackToOurClub:
			case MailType.MultipleStaffJobApply:
			case MailType.AssistantManagerReturns:
            case MailType.PlayerSoldByBoard:
			case MailType.BoardContractsExpiring:
			case MailType.UpgradeFitnessConfirmed:
			case MailType.UpgradeFitnessCompleted:
			case MailType.UpgradeMedicalConfirmed:
			case MailType.UpgradeMedicalCompleted:
			case MailType.StadiumUpgradeNewContract:
			case MailType.PromotionWageRise:	
			case MailType.RelegationWageFall:	
				if (GameController.Instance.GetMyClub() != null)
				{
				    return Avatar.GetSeedForBoard(GameController.Instance.GetMyClub());    
				}
                return Avatar.GetRandomSeed(3,3);
                #endregion BOARD

			// These use the club stored on the mail, not the user's club, so the avatar belongs to
			// the club the job is at.
			case MailType.YouJobOfferGranted:
			case MailType.JobEmail1:
			case MailType.JobEmail2:
			case MailType.JobEmail3:
			case MailType.JobEmail4:
			case MailType.JobEmail5:
                return Avatar.GetSeedForBoard(GetClub());

			// The order is the attached club's commercial manager, then that club's board seed.
			// Without a club the method returns -1.
			case MailType.StaffApproachRequest:
				if (GetClub() != null)
				{
				    Staff comm = GetClub().GetStaffMember(StaffType.CommercialManager);

				    if (comm != null)
				    {
				        return comm._avatarID;
				    }
                    return Avatar.GetSeedForBoard(GetClub());
				}
                break;

			// Four steps are tried in turn. First the commercial manager of the staff member's
			// club, then that club's board seed, then the user's board seed, and finally -1.
			case MailType.StaffOfferAccepted:
				if (GetStaff() != null && GetStaff().GetClub() != null)
				{
					Staff commManager = GetStaff().GetClub().GetStaffMember(StaffType.CommercialManager);

                    if (commManager != null)
                    {
                        return commManager._avatarID;
                    }
                    return Avatar.GetSeedForBoard(GetStaff().GetClub());
				}
				if (GameController.Instance.GetMyClub() != null)
				{
				    return Avatar.GetSeedForBoard(GameController.Instance.GetMyClub());
				}
				break;

			// The manager of the player's current club is used. These types assume the attached
			// player has a club, since GetClub is not null-checked here.
			case MailType.LoanOfferPlayerReject:
            case MailType.LoanOfferPlayerAccepted:
			case MailType.LoanOfferClub:
			case MailType.YourTransferOfferRejected1:
			case MailType.YourTransferOfferRejected2:
			case MailType.YourTransferOfferRejected3:
			case MailType.YourTransferOfferAccepted:
				if (GetPlayer() != null)
				{
					Staff playerClubManager = GetPlayer().GetClub().GetStaffMember(StaffType.Manager);
					if (playerClubManager != null)
					{
						return playerClubManager._avatarID;
					}
				}
                break;

			// -1 is returned on purpose; callers get the same value as for any unlisted type.
			case MailType.SupportersHappyPhilosophy:
			case MailType.SupportersHappyPhilosophyDifferent:
			case MailType.SupportersNotHappyPhilosophy:
			case MailType.FansNotHappyNoTickets:
			case MailType.FansNotHappyWithAmbition:
			case MailType.FansNotHappyStadium:
			case MailType.FansNotHappyFacilities:
			case MailType.FansDelightedTicketPrices:
			case MailType.FansHappyTicketPrices:
			case MailType.FansSatisfiedTicketPrices:
			case MailType.FansNotHappyTicketPrices:
			case MailType.FansDisgustedTicketPrices:
				return -1;

			// The avatar is the manager of the club attached to the mail, the other side of the
			// enquiry or offer. Without that club or manager the method returns -1.
			case MailType.TransferOfferReceived1:
			case MailType.TransferOfferReceived2:
			case MailType.TransferOfferReceived3:
			case MailType.TransferOfferWithdrawn:
			case MailType.ManagerEnquiryPlayer:
			case MailType.LoanEnquiryPlayer:
			case MailType.LoanEnquiryPlayerRefused:
            case MailType.OfferWithNoFee:
				if (GetClub() != null)
				{
					Staff clubManager = GetClub().GetStaffMember(StaffType.Manager);
					if (clubManager != null)
					{
						return clubManager._avatarID;
					}
				}

                break;

			// These return 0 rather than -1 when the club has no U23 manager.
			case MailType.U23ManagerSigningReq:
			case MailType.U23ManagerSigningReqSS:
			case MailType.U23GameThisWeek:
			case MailType.U23Game:
			{
				Staff u23Manager = GameController.Instance.GetMyClub().GetStaffMember(StaffType.U23Manager);

				if (u23Manager != null)
				{
					return u23Manager._avatarID;
				}
				
				return 0;
			}

            // When _value1 is -1 the method returns -1. Otherwise the avatar comes from the
            // current user's agent, not from anyone attached to the mail.
            case MailType.AgentJobOffer:
            case MailType.AgentJobFind:
				if (_value1 != -1)
                {
                    return Utils.GetAgentAvatar(DataManager.Instance.CurrentUser.GetAgent());
                }
				break;

            // The overseas scout is null-checked, so a club without one gets -1.
            case MailType.ScoutPlayerRecommend:
				Staff overseasScout = GameController.Instance.GetMyClub().GetStaffMember(StaffType.OverseasScout);

				if (overseasScout != null)
				{
                    return overseasScout._avatarID;
                }
                break;

		}

		// Reached by every unlisted type and every case that ended with break.
		return -1;
	}

	/// <summary>
	/// Gets the localised subject line for this mail
	/// </summary>
	public string GetHeader()
	{
		// Lookup anything not serialized if we don't have it
		if (_player == null && _playerID >= 0)
		{
			// All three references are resolved up front so that the cases below can read _player,
			// _staff and _club directly. GetStaff is used for staff because only it handles the
			// caretaker code.
			_player = DataManager.Instance.Players.FirstOrDefault(p => p._pID == _playerID);
		}
		if (_staff == null)
		{
			GetStaff();
		}
		if (_club == null && _clubID >= 0)
		{
			_club = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == _clubID);
		}
			
		// Each case returns a string. Cases that check for a missing player, staff member or club
		// break out instead and return string.Empty. Cases without a check read the field
		// directly, so they need it resolved.
		switch (_mailType)
		{
			case MailType.PlayerReturnsTraining:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UpdatedPhysioReport);
			// This is the guarded version; the yellow-card variant below shares the template but
			// reads the player without a check.
			case MailType.PlayerSuspended:
				if (_player != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Suspended, _player.PlayerName);
				}
				break;
			case MailType.PlayerSuspendedManyYellows:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Suspended, _player.PlayerName);
			case MailType.YouthPlayerPromoted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_YouthPlayer__0_, _player.PlayerName);
			case MailType.ScoutYouthPlayerRecommend2:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_YouthPlayerRecommend__0_, _player.PlayerName);
			case MailType.ScoutPlayerRecommend:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ScoutReport__0_, _player.PlayerName);
			case MailType.AgentPlayerOffer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
            // All six signing-request types share one subject; the detail lives in the body text
            // built by GetBody.
            case MailType.ManagerSigningReq1stString:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferTarget);
			case MailType.ManagerSigningReqReserve:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferTarget);
			case MailType.ManagerSigningReq1stStringUpgrade:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferTarget);
			case MailType.ManagerSigningReqReserveUpgrade:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferTarget);
            case MailType.U23ManagerSigningReq:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferTarget);
            case MailType.U23ManagerSigningReqSS:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferTarget);
			case MailType.ManagerStaffRecommend:
				// Position.ToString() gives the enum member name, not localized text.
				// ManagerForceHire below uses Utils.GetRoleString instead.
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Recommended_0_, _staff.Position.ToString());
			case MailType.ManagerNoNewStaffDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _staff.Name);
            case MailType.ManagerStaffMemberNoGood:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _staff.Name);
            case MailType.ManagerBudgetToLowToTarget:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_CurrentProgress);
			case MailType.PlayerBehaviour1:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UnacceptableBehaviour);
			case MailType.PlayerBehaviour2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UnacceptableBehaviour);
			case MailType.PlayerBehaviour3:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UnacceptableBehaviour);
			case MailType.PlayerBehaviour4:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UnacceptableBehaviour);
			case MailType.PlayerBehaviour5:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UnacceptableBehaviour);
			case MailType.PlayerBehaviour6:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UnacceptableBehaviour);
			case MailType.PlayerBehaviour7:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_UnacceptableBehaviour);
            case MailType.ManagerWageBudgetRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_WageandTransferBudgets);
            case MailType.ManagerTransferBudgetRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_WageandTransferBudgets);
            case MailType.ManagerUnhappyBudgetReqDenied:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_WageandTransferBudgets);
			case MailType.MediaReportsManagerInDemand:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_MediaReports);
			case MailType.WeeklyFinance:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Finances);
			case MailType.JobResponseSuccess:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_JobApplication);
			case MailType.JobResponseFailure:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_JobApplication);
			// These read _staff.Name, so the mail must carry a staff member, or a caretaker code
			// that still decodes.
			case MailType.BoardConfInManager1:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_BoardConfidencein_0_, _staff.Name);
			case MailType.BoardConfInManager2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_BoardConfidencein_0_, _staff.Name);
			case MailType.BoardSacksManager:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _staff.Name);
			case MailType.YouSackManagerBoardHappy:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _staff.Name);
			case MailType.BoardWantsToSackYou:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_CurrentProgress);
			case MailType.ExBoardMemberAdvice:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_MediaCampaign);
			case MailType.YouSackManagerBoardNotHappy:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _staff.Name);
			case MailType.BoardSacksYou:
                // For mails addressed to the user, the name is the current user's first and last
                // name joined by one space.
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, DataManager.Instance.CurrentUser._firstName + " " + DataManager.Instance.CurrentUser._lastName);
			case MailType.NewBoardAtClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ClubTakeover);
			case MailType.NewBoardInstalledAtClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ClubTakeover);
			case MailType.UpgradeSeatingConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeSeatingCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeStadiumConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeStadiumCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeFacilitiesConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeFacilitiesCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeFitnessConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeFitnessCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeMedicalConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeMedicalCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.StadiumUpgradeNewContract:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UpgradeTrainingGConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TrainingGroundDevelopment);
			case MailType.UpgradeTrainingGCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TrainingGroundDevelopment);
			case MailType.UpgradeAcademyConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_YouthAcademy);
			case MailType.UpgradeAcademyCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_YouthAcademy);
			case MailType.UpgradeTimescales:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_DevelopmentTimescles);
			case MailType.FansNotHappyNoTickets:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_FansNotHappy);
			case MailType.FansNotHappyWithAmbition:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_FansNotHappy);
			case MailType.FansNotHappyStadium:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_FansNotHappy);
			case MailType.FansNotHappyFacilities:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_FansNotHappy);
			case MailType.AgentPlayerOfferBung:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.AgentPlayerBoardSuprised:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.AgentOffersIllegalPlayer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.BoardInternalInvestigation:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_InvestigationIntoIllegalsTransferDealings);
			case MailType.BoardDemandsResignation:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_InvestigationIntoIllegalsTransferDealings);
			case MailType.BoardDismissesYou:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, DataManager.Instance.CurrentUser._firstName + " " + DataManager.Instance.CurrentUser._lastName);
			case MailType.BoardAcceptsResignation:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, DataManager.Instance.CurrentUser._firstName + " " + DataManager.Instance.CurrentUser._lastName);
			case MailType.BoardSupportsYou:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_InvestigationIntoIllegalsTransferDealings);
			case MailType.InvestigationOutcomeNothing:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_InvestigationIntoIllegalsTransferDealings);
			case MailType.InvestigationOutcomeGuilty:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_InvestigationIntoIllegalsTransferDealings);
			// The subject names the attached player if there is one, otherwise the staff member.
			// With neither, control falls out of the switch to string.Empty.
			case MailType.TerminateContractBoardRefusal1:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _player.PlayerName);
				}
				else if (_staff != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _staff.Name);
				}
				break;
			case MailType.TerminateContractBoardRefusal2:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _player.PlayerName);
				}
				else if (_staff != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _staff.Name);
				}
				break;
			case MailType.TerminateContractAgreed:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _staff.Name);
				}
				break;
			case MailType.TransferListRemoval:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferStatus__0_, _player.PlayerName);
			case MailType.TransferListAccepted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferStatus__0_, _player.PlayerName);
			case MailType.TransferListBlocked:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferStatus__0_, _player.PlayerName);
		    // OfferWithNoFee shares this case, so it gets the same transfer-offer subject and the
		    // same null guard.
		    case MailType.TransferOfferReceived1:
            case MailType.OfferWithNoFee:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferOffer__0_, _player.PlayerName);
				}
				break;
			case MailType.TransferOfferReceived2:
				if (_player != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ImprovedTransferOffer__0_, _player.PlayerName);
				}
				break;
			case MailType.TransferOfferReceived3:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_FinalOffer__0_, _player.PlayerName);
			case MailType.TransferOfferWithdrawn:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferOffer__0_, _player.PlayerName);
			case MailType.TransferOfferAccepted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferOffer__0_, _player.PlayerName);
			case MailType.TransferCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferCompleted__0_, _player.PlayerName);
            case MailType.TransferCompletedBoard:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferCompleted__0_, _player.PlayerName);
			case MailType.TransferCancelled:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferOffer__0_, _player.PlayerName);
			case MailType.PlayerInDemandWantsNewDeal:
            case MailType.PlayerWantsToEndCareerWithClub:
            case MailType.PlayerReactionPositive:
            case MailType.PlayerReactionNegative:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_NewContractRequest__0_, _player.PlayerName);
			case MailType.PlayerTransferRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferRequest__0_, _player.PlayerName);
			case MailType.ManagerEnquiryPlayer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0__Availability, _player.PlayerName);
			case MailType.LoanEnquiryPlayer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0__Availability, _player.PlayerName);
			// Both the player and the destination club must resolve. If either is missing, the
			// subject is empty.
			case MailType.LoanPlayerAgreed:
				if (_player != null && _club != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Loanto_1_finalised, _player.PlayerName, _club.ClubName);	
				}
				break;
			case MailType.LoanEnquiryPlayerRefused:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0__Availability, _player.PlayerName);
			case MailType.LoanEnquiryPlayerBlocked:
				// The template takes two names in order: the blocking staff member first, then the
				// player.
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Blocks_1_LoanMove, _staff.Name, _player.PlayerName);
			case MailType.PlayerNoNewDeal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.PersonRetiring:
				if (_player != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
				}
				else if (_staff != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _staff.Name);
				}
				break;
			case MailType.LoanOfferPlayerReject:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0__Availability, _player.PlayerName);
			case MailType.LoanOfferPlayerAccepted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Loanto_1_finalised, _player.PlayerName, _club.ClubName);
			case MailType.LoanPlayerClubRecall:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.LoanPlayerUsRecall:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.PlayerUnhappyListed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_NotHappy_1);
			case MailType.LoanOfferClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_LoanOffer, _player.PlayerName);
			case MailType.LoanOfferClubAccept:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_LoanOffer, _player.PlayerName);
			case MailType.StaffJobApply:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Vacancy, _staff.Position.ToString());
			case MailType.StaffJobApply2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Vacancy, _staff.Position.ToString());
			case MailType.StaffVacancyNotFilled1:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Vacancy, _staff.Position.ToString());
			case MailType.StaffVacancyNotFilled2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Vacancy, _staff.Position.ToString());
			case MailType.YourTransferOfferAccepted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferOffer__0_, _player.PlayerName);
			case MailType.YourTransferFailed:
				if (_player != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferOff__0_, _player.PlayerName);
				}
				else if (_staff != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferOff__0_, _staff.Name);
				}
				break;
			case MailType.YourTransferCompleted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferCompleted__0_, _player.PlayerName);
			case MailType.YourTransferBlocked:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferBlocked__0_, _player.PlayerName);
				}
				else if (_staff != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferBlocked__0_, _staff.Name);
				}
				break;
			case MailType.StaffOfferNo:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Approachfor_0_, _staff.Name);
			case MailType.StaffOfferAccepted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Approachfor_0_, _staff.Name);
			case MailType.StaffTransferComplete:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Joinsas_1_, _staff.Name, _staff.Position.ToString());
			case MailType.StaffTransferBlocked:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractDealOff, _staff.Name);
			case MailType.StaffTransferFailed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractDealOff, _staff.Name);
			case MailType.PlayerWantsDeal:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractRequest, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractRequest, _staff.Name);
				}
				break;
			case MailType.PlayeDoesntWantDeal:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractExpiring, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractExpiring, _staff.Name);
				}
				break;
			case MailType.PlayerUnhappyNoDeal:
                // These join the localized RE text and a name with a plain space instead of
                // calling StringFormat. TransferAgreePayement sits under the PlayerUnhappyNoDeal
                // label and shares its code.
                case MailType.TransferAgreePayement:
				if (_player != null)
				{
                    return I2.Loc.ScriptLocalization.RE + " " + _player.PlayerName; 
				}
				else if (_staff != null)
				{
                    return I2.Loc.ScriptLocalization.RE + " " + _staff.Name;
				}
				break;
			case MailType.PlayerWantsImprovedDeal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractRequest, _player.PlayerName);
			case MailType.ContractRenewalAccepted:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalAccepted, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalAccepted, _staff.Name);
				}
				break;
			case MailType.ContractRenewalRejected:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _staff.Name);
				}
				break;
			case MailType.ContractRenewalNotInterested:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _staff.Name);
				}
				break;
			case MailType.NewContractOfferRejected:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _staff.Name);
				}
				break;
			case MailType.NewContractOfferConfirmed:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalAccepted, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalAccepted, _staff.Name);
				}
				break;
			case MailType.ContractOfferInterested:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _staff.Name);
				}
				break;
			case MailType.ContractOfferConsider:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _staff.Name);
				}
				break;
			case MailType.ContractOfferInviteBetterOffer:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _staff.Name);
				}
				break;
			case MailType.ContractOfferAccepted:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalAccepted, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalAccepted, _staff.Name);
				}
				break;
			case MailType.ContractExpired:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractsExpired);
			case MailType.ContractRejectedOutBid:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractProposalRejected, _staff.Name);
				}
				break;
			case MailType.ContractOfferConsiderButOtherBids:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractOffer, _staff.Name);
				}
				break;
			case MailType.StaffApproachRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Approachfor_0_, _staff.Name);
			case MailType.StaffApproachStaffRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Approachfor_0_, _staff.Name);
			case MailType.StaffApproachFailed:
				// These need both a staff member and a club, since each template takes the
				// person's name followed by the club's name.
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Notinterestedinjoining_1_, _staff.Name, _club.ClubName);
			case MailType.StaffApproachSuccess:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Hasjoined_1_, _staff.Name, _club.ClubName);
			case MailType.StaffApproachStaffResigns:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Resignationof_0_, _staff.Name);
			case MailType.StaffResignsJoinsClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Hasjoined_1_, _staff.Name, _club.ClubName);
			case MailType.BoardBlocksContractBudget:
				if (_player != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName); 
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _staff.Name);
				} 
				break;
			case MailType.BoardBlocksContractSquadToBig:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.AnnualTaxPaid:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_AnnualTax);
			case MailType.AnnualTaxRebate:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_AnnualTax);
			case MailType.TerminateContractBoardRefusal3:
				if (_player != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _player.PlayerName);
				}
				else if (_staff != null)
				{
					return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractTermination__0_, _staff.Name);
				}
				break;
			case MailType.TransferWindowOpenSummer:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferWindowOpen);
			case MailType.TransferWindowOpenWinter:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferWindowOpen);
			case MailType.ManagerNewPlayerDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_NewContract, _player.PlayerName);
			case MailType.ManagerNewStaffDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_NewContract, _staff.Name);
            case MailType.ManagerNoPlayerDealRequest_EmailB:
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractRenewal, _player.PlayerName);
            case MailType.ManagerNoNewStaffDealRequest_EmailB:
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractRenewal, _staff.Name);
			case MailType.StaffApproachStaffWillLeave:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Approachfor_0_, _staff.Name);
			case MailType.TransferWindowClosing:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferWindowClosing);
			case MailType.TransferWindowClosed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferWindowClosed);
		    case MailType.SponsorRenewal:
                // _value1 carries the sponsorship type, which SponsorshipManager turns into text.
                // The same RE-plus-type form is used for all twelve sponsor and board-sponsor
                // types.
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorNoRenewal:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorOfferGood:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorOfferNotGood:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorOfferYesOrNo:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorOfferAgreed:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorOfferFinal:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorshipDealAgreed:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorshipRenewalAgreed:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.SponsorshipExpired:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.BoardSponsorExpectations:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.BoardLikesSponsorDeal:
                return I2.Loc.ScriptLocalization.RE + " " + SponsorshipManager.GetSponsorShipTypeString(_value1);
			case MailType.WageBudgetIncreaseRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_WageandTransferBudgets);
			case MailType.BudgetIncreaseRequestRefused:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_WageandTransferBudgets);
			case MailType.AllBudgetsIncreaseRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_WageandTransferBudgets);
			case MailType.ManagerForceHire:
                // The role is rendered through Utils.GetRoleString instead of the raw enum name.
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Hired, Utils.GetRoleString(_staff.Position));
			case MailType.LoanExpired:
			case MailType.InjuredLoanBackToAIClub:
			case MailType.InjuredLoanBackToOurClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _player.PlayerName);
			case MailType.PotentialReport:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_PotentialReport__0_, _player.PlayerName);
			case MailType.ManagerOfTheMonth:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ManagerofthemonthAwards);
            case MailType.TopScorers:
                // The league is found from the attached club's country and _value1. If no league
                // matches, an error is logged and the subject is empty rather than an exception
                // being thrown.
                League _league = CompetitionManager.GetLeague(_club.Country, _value1);
                if (_league != null)
                {
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TopGoalscorers__0_, _league.Name());
                }
                else
                {
                    Debug.LogError("Top scorers email sent for league which does not exist");
                    return string.Empty;
                }
			case MailType.CupDraw:
			case MailType.CupDrawFinal:
				// _fixedString1 is the competition key that CompetitionManager turns into a
				// display name. A mail built without data passes null here.
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_CupDraw, CompetitionManager.GetCompetitionName(_fixedString1));
			case MailType.JobEmail1:
			case MailType.JobEmail2:
			case MailType.JobEmail3:
			case MailType.JobEmail4:
			case MailType.JobEmail5:
				// The club name comes from the mail's attached club, which must be set for job
				// emails.
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_JobOffer__0_, _club.ClubName);
			case MailType.YouthPlayerReleased:
				// The youth player's name is kept as text, since the released player may no longer
				// be found as a Player object.
				if (_fixedString1 != null)
				{
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_YouthPlayer__0_, _fixedString1);
				}
				break;
			case MailType.TransferBlocked:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferBlocked__0_, _player.PlayerName);
			case MailType.ManagerKeyPlayerDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_NewContract, _player.PlayerName);
			case MailType.FundsIncreaseCapacity:
            case MailType.FundsIncreaseCapacityNo:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumDevelopment);
			case MailType.UnexpectedCosts:
            case MailType.InjectedFunds:
            case MailType.Dividends:
            case MailType.PromotionWageRise:
            case MailType.RelegationWageFall:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Finances);
			case MailType.TVMoney:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TV);
			case MailType.Fixtures:
			case MailType.Friendlies:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Fixtures);
			case MailType.TVMoneyAwarded:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TV);
			case MailType.AdvertisingEmailGreat:
			case MailType.AdvertisingEmailGood:
			case MailType.AdvertisingEmailBad:
			case MailType.AdvertisingOffer:
			case MailType.AdvertisingOfferIncrease:
			case MailType.AdvertisingSpaceAvailable:
			case MailType.ScoreboardOrDigitalPartner:
			case MailType.StadiumNamingRights:
			case MailType.PremiumAdvertisingOffer:
			case MailType.AdvertisingOfferNotInterested:
			case MailType.NamingRightsOffer:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_StadiumAdvertising);
			case MailType.AgentJobOffer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_JobOffer__0_, _club.ClubName);
			case MailType.EndOfYearFinance:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Finances);
            case MailType.AgentJobFind:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_AgentJobFind);
			case MailType.StaffWantsBetterDeal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_ContractRequest, _staff.Name);
			case MailType.MultipleStaffJobApply:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH__0_Vacancy, _staff.Position.ToString());
			case MailType.AssistantManagerReturns:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Re__0_, _staff.Name);
			case MailType.U23GameThisWeek:
			case MailType.U23Game:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Fixtures);
            case MailType.PlayerSoldByBoard:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_TransferCompleted__0_, _player.PlayerName);
			case MailType.BoardContractsExpiring:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_ContractsExpired);

			// Types with no subject listed, such as the injury reports other than
			// PlayerReturnsTraining, return an empty string.
			default:
				return string.Empty;
		}
		// Reached only from cases that broke out because their player, staff member or club was
		// missing.
		return string.Empty;
	}
	
	/// <summary>
	/// Gets a localised string for the body of the email
	/// </summary>
	/// <param name="type">The type of email</param>
	/// <param name="extraText">This can be null only for emails that have no extra text i.e. YouthPlayerPromoted</param>
	/// <returns></returns>
	public static string GetBody(MailType type, string[] extraText = null)
	{
		if (extraText == null)
		{
			// Set the extra fields to something obvious so we know what's going on
			extraText = new string[] { "Variable1", "Variable2", "Variable3"};
		}
			
		// The body depends only on the type and the caller's extraText; no mail fields are read.
		// Callers must put values in the order the localized template numbers them.
		switch (type)
		{
			case MailType.PlayerReturnsTraining:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerReturnsTraining, extraText);
			case MailType.PlayerSuspended:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerSuspended, extraText);
			case MailType.PlayerSuspendedManyYellows:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerSuspendedManyYellows, extraText);
			case MailType.YouthPlayerPromoted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YouthPlayerPromoted, extraText);
			case MailType.ScoutYouthPlayerRecommend2:
                // Several types, starting here, pass no extraText, so their localized text is used
                // without substitution.
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ScoutYouthPlayerRecommend2);
            case MailType.ScoutPlayerRecommend:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ScoutPlayerRecommend);
			case MailType.AgentPlayerOffer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AgentPlayerOffer);
            case MailType.ManagerSigningReq1stString:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerSigningReq1stString, extraText);
			case MailType.ManagerSigningReqReserve:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerSigningReqReserve, extraText);
			case MailType.ManagerSigningReq1stStringUpgrade:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerSigningReq1stStringUpgrade, extraText);
			case MailType.ManagerSigningReqReserveUpgrade:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerSigningReqReserveUpgrade, extraText);
            case MailType.U23ManagerSigningReq:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_U23ManagerSigningReq, extraText);
            case MailType.U23ManagerSigningReqSS:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_U23ManagerSigningReqSS, extraText);
			case MailType.ManagerStaffRecommend:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerStaffRecommend, extraText);
			case MailType.ManagerNewPlayerDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerNewPlayerDealRequest, extraText);
			case MailType.ManagerNewStaffDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerNewStaffDealRequest, extraText);
			case MailType.ManagerNoNewStaffDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerNoNewStaffDealRequest, extraText);
			case MailType.ManagerStaffMemberNoGood:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerStaffMemberNoGood, extraText);
			case MailType.ManagerBudgetToLowToTarget:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerBudgetToLowToTarget);
			case MailType.ManagerWageBudgetRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerWageBudgetRequest);
			case MailType.ManagerTransferBudgetRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerTransferBudgetRequest);
            case MailType.MediaReportsManagerInDemand:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_MediaReportsManagerInDemand, extraText);
			case MailType.WeeklyFinance:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_WeeklyFinance);
			case MailType.BoardConfInManager1:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardConfInManager1);
			case MailType.BoardConfInManager2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardConfInManager2);
			case MailType.BoardSacksManager:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardSacksManager);
			case MailType.YouSackManagerBoardHappy:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YouSackManagerBoardHappy, extraText);
			case MailType.BoardWantsToSackYou:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardWantsToSackYou);
			case MailType.ExBoardMemberAdvice:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ExBoardMemberAdvice);
			case MailType.YouSackManagerBoardNotHappy:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YouSackManagerBoardNotHappy, extraText);
			case MailType.BoardSacksYou:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardSacksYou);
			case MailType.NewBoardAtClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_NewBoardAtClub);
			case MailType.NewBoardInstalledAtClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_NewBoardInstalledAtClub, extraText);
			case MailType.UpgradeSeatingConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeSeatingConfirmedNEW, extraText);
			case MailType.UpgradeSeatingCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeSeatingCompleted, extraText);
			case MailType.UpgradeStadiumConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeStadiumConfirmed, extraText);
			case MailType.UpgradeStadiumCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeStadiumCompleted, extraText);
			case MailType.UpgradeFacilitiesConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeFacilitiesConfirmedNEW, extraText);
			case MailType.UpgradeFacilitiesCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeFacilitiesCompleted);
			case MailType.UpgradeTrainingGConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeTrainingGConfirmedNEW, extraText);
			case MailType.UpgradeTrainingGCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeTrainingGCompleted);
			case MailType.UpgradeAcademyConfirmed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeAcademyConfirmedNEW, extraText);
			case MailType.UpgradeAcademyCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeAcademyCompleted);
			case MailType.UpgradeTimescales:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeTimescales, extraText);
			case MailType.FansNotHappyNoTickets:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_FansNotHappyNoTickets, extraText);
			case MailType.FansNotHappyWithAmbition:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_FansNotHappyWithAmbition);
			case MailType.FansNotHappyStadium:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_FansNotHappyStadium, extraText);
			case MailType.FansNotHappyFacilities:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_FansNotHappyFacilities);
			case MailType.AgentPlayerOfferBung:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AgentPlayerOfferBung, extraText);
			case MailType.AgentPlayerBoardSuprised:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AgentPlayerBoardSuprised, extraText);
			case MailType.AgentOffersIllegalPlayer:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AgentOffersIllegalPlayer, extraText);
			case MailType.BoardInternalInvestigation:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardInternalInvestigation);
			case MailType.BoardDemandsResignation:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardDemandsResignation);
			case MailType.BoardDismissesYou:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardDismissesYou);
			case MailType.BoardAcceptsResignation:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardAcceptsResignation);
			case MailType.BoardSupportsYou:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardSupportsYou);
			case MailType.InvestigationOutcomeNothing:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_InvestigationOutcomeNothing);
			case MailType.InvestigationOutcomeGuilty:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_InvestigationOutcomeGuilty);
			case MailType.TerminateContractBoardRefusal1:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TerminateContractBoardRefusal1, extraText);
		    case MailType.TerminateContractBoardRefusal2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TerminateContractBoardRefusal2);
			case MailType.TerminateContractAgreed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TerminateContractAgreed);
			case MailType.TransferListRemoval:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferListRemoval, extraText);
			case MailType.TransferListAccepted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferListAccepted, extraText);
			case MailType.TransferListBlocked:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferListBlocked);
			case MailType.TransferOfferReceived1:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferOfferReceived1, extraText);
			case MailType.TransferOfferReceived2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferOfferReceived2, extraText);
			case MailType.TransferOfferReceived3:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferOfferReceived3, extraText);
			case MailType.TransferOfferWithdrawn:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferOfferWithdrawn);
			case MailType.TransferOfferAccepted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferOfferAccepted, extraText);
			case MailType.TransferCompleted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferCompleted, extraText);
            case MailType.TransferCompletedBoard:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferCompletedBoard, extraText);
			case MailType.TransferCancelled:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferCancelled);
			case MailType.PlayerInDemandWantsNewDeal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerInDemandWantsNewDeal, extraText);
			case MailType.PlayerTransferRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerTransferRequest);
			case MailType.ManagerEnquiryPlayer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerEnquiryPlayer, extraText);
			case MailType.LoanEnquiryPlayer:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanOfferFromClubNew, extraText);
			case MailType.LoanPlayerAgreed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanPlayerAgreed, extraText);
			case MailType.LoanEnquiryPlayerRefused:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanEnquiryPlayerRefused);
			case MailType.LoanEnquiryPlayerBlocked:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanEnquiryPlayerBlocked, extraText);
			case MailType.PlayerNoNewDeal:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerNoNewDeal);
			case MailType.PersonRetiring:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PersonRetiring);
			case MailType.LoanOfferPlayerReject:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanOfferPlayerReject);
			case MailType.LoanOfferPlayerAccepted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanOfferPlayerAccepted);
			case MailType.LoanPlayerClubRecall:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanPlayerClubRecall, extraText);
			case MailType.LoanPlayerUsRecall:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanPlayerUsRecall, extraText);
			case MailType.PlayerUnhappyListed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerUnhappyListed);
			case MailType.LoanOfferClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanOfferClub, extraText);
			case MailType.LoanOfferClubAccept:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanOfferClubAccept, extraText);
			case MailType.StaffJobApply:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffJobApply, extraText);
			case MailType.StaffJobApply2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffJobApply2);
			case MailType.StaffVacancyNotFilled1:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffVacancyNotFilled1);
			case MailType.StaffVacancyNotFilled2:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffVacancyNotFilled2);
			case MailType.YourTransferOfferAccepted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YourTransferOfferAccepted, extraText);
			case MailType.YourTransferFailed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YourTransferFailed, extraText);
			case MailType.YourTransferCompleted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YourTransferCompleted, extraText);
			case MailType.YourTransferBlocked:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YourTransferBlocked);
			case MailType.StaffOfferNo:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffOfferNo, extraText);
			case MailType.StaffOfferAccepted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffOfferAccepted, extraText);
			case MailType.StaffTransferComplete:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffTransferComplete, extraText);
			case MailType.StaffTransferBlocked:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffTransferBlocked, extraText);
			case MailType.StaffTransferFailed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffTransferFailed, extraText);
			case MailType.PlayerWantsDeal:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerWantsDeal);
			case MailType.PlayeDoesntWantDeal:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayeDoesntWantDeal);
			case MailType.PlayerUnhappyNoDeal:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerUnhappyNoDeal);
			case MailType.PlayerWantsImprovedDeal:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerWantsImprovedDeal);
			case MailType.ContractRenewalAccepted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractRenewalAccepted, extraText);
			case MailType.ContractRenewalRejected:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractRenewalRejected);
			case MailType.ContractRenewalNotInterested:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractRenewalNotInterested);
			case MailType.NewContractOfferRejected:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_NewContractOfferRejected);
			case MailType.NewContractOfferConfirmed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_NewContractOfferConfirmed, extraText);
			case MailType.ContractOfferInterested:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractOfferInterested);
			case MailType.ContractOfferConsider:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractOfferConsider);
			case MailType.ContractOfferAccepted:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractOfferAccepted);
			case MailType.ContractExpired:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractExpired, extraText);
			case MailType.ContractRejectedOutBid:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractRejectedOutBid);
			case MailType.ContractOfferConsiderButOtherBids:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ContractOfferConsiderButOtherBids);
			case MailType.StaffApproachRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffApproachRequest, extraText);
			case MailType.StaffApproachStaffRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffApproachStaffRequest, extraText);
			case MailType.StaffApproachFailed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffApproachFailed, extraText);
			case MailType.StaffApproachSuccess:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffApproachSuccess, extraText);
			case MailType.StaffApproachStaffResigns:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffApproachStaffResigns, extraText);
			case MailType.StaffResignsJoinsClub:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffResignsJoinsClub, extraText);
			case MailType.BoardBlocksContractBudget:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardBlocksContractBudget);
			case MailType.BoardBlocksContractSquadToBig:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardBlocksContractSquadToBig);
			case MailType.AnnualTaxPaid:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AnnualTaxPaid, extraText);
			case MailType.AnnualTaxRebate:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AnnualTaxRebate, extraText);
			case MailType.TerminateContractBoardRefusal3:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TerminateContractBoardRefusal3);
			case MailType.TransferWindowOpenSummer:
				// The closing date is 31 August of the current game year, shown as a long date
				// string.
				DateTime summerClose = new DateTime(DateManager.GetDate().Year, 08, 31);
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferWindowOpenSummer, summerClose.ToLongDateString());
			case MailType.TransferWindowOpenWinter:
				// The year also comes from the current game date, so the named close date is 31
				// January of whatever year the game is in when the body is built.
				DateTime winterClose = new DateTime(DateManager.GetDate().Year, 01, 31);
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferWindowOpenWinter, winterClose.ToLongDateString());
            case MailType.ManagerNoPlayerDealRequest_EmailB:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerNoPlayerDealRequest_EmailB, extraText);
            case MailType.ManagerNoNewStaffDealRequest_EmailB:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerNoNewStaffDealRequest_EmailB, extraText);
			case MailType.StaffApproachStaffWillLeave:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffApproachStaffWillLeave);
			case MailType.TransferWindowClosing:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferWindowClosing);
			case MailType.TransferWindowClosed:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferWindowClosed);
			case MailType.SponsorRenewal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorRenewal, extraText);
			case MailType.SponsorNoRenewal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorNoRenewal, extraText);
			case MailType.SponsorOfferGood:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorOfferGoodNEW, extraText);
			case MailType.SponsorOfferNotGood:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorOfferNotGoodNEW, extraText);
			case MailType.SponsorOfferYesOrNo:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorOfferYesOrNo, extraText);
			case MailType.SponsorOfferAgreed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorOfferAgreed, extraText);
			case MailType.SponsorOfferFinal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorOfferFinal, extraText);
			case MailType.SponsorshipDealAgreed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorshipDealAgreed, extraText);
			case MailType.SponsorshipRenewalAgreed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorshipRenewalAgreed, extraText);
			case MailType.SponsorshipExpired:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_SponsorshipExpired, extraText);
			case MailType.BoardSponsorExpectations:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardSponsorExpectations, extraText);
			case MailType.BoardLikesSponsorDeal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BoardLikesSponsorDeal, extraText);
			case MailType.WageBudgetIncreaseRequest:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_WageBudgetIncreaseRequest, extraText);
			case MailType.BudgetIncreaseRequestRefused:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_BudgetIncreaseRequestRefused);
			case MailType.AllBudgetsIncreaseRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AllBudgetsIncreaseRequest, extraText);
			case MailType.ManagerForceHire:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerForceHire, extraText);
			case MailType.LoanExpired:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_LoanExpired);
			case MailType.PotentialReport:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PotentialReport, extraText);
			case MailType.ManagerOfTheMonth:
                // The whole body is the first extraText entry, so the caller builds these texts
                // itself. A null array yields the placeholder "Variable1".
                return Utils.StringFormat("{0}", extraText);
			case MailType.TopScorers:
                return Utils.StringFormat("{0}", extraText);
			case MailType.CupDraw:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_CupDraw, extraText);
			case MailType.CupDrawFinal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_CupDrawFinal, extraText);
			case MailType.JobEmail1:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_JobEmail1, extraText);
			case MailType.JobEmail2:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_JobEmail2, extraText);
			case MailType.JobEmail3:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_JobEmail3, extraText);
			case MailType.JobEmail4:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_JobEmail4, extraText);
			case MailType.JobEmail5:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_JobEmail5, extraText);
			case MailType.YouthPlayerReleased:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_YouthPlayerReleased, extraText);
			case MailType.TransferBlocked:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferBlocked);
			case MailType.ManagerKeyPlayerDealRequest:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ManagerKeyPlayerDealRequest, extraText);
			case MailType.FundsIncreaseCapacity:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_IncreaseCapacity, extraText);
			case MailType.FundsIncreaseCapacityNo:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_IncreaseCapacityNo, extraText);
			case MailType.UnexpectedCosts:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UnexpectedCosts, extraText);
			case MailType.InjectedFunds:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_InjectedFunds, extraText);
			case MailType.TVMoney:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TVMoney, extraText);
			case MailType.Fixtures:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Fixtures, extraText);
			case MailType.Friendlies:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.EH_Friendlies, extraText);
			case MailType.TVMoneyAwarded:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TVMoneyAward, extraText);
			case MailType.TransferAgreePayement:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_TransferAgreePayement, extraText);
			case MailType.AdvertisingEmailGreat:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AdvertisingEmailGreat);
			case MailType.AdvertisingEmailGood:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AdvertisingEmailGood);
			case MailType.AdvertisingEmailBad:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AdvertisingEmailBad);
			case MailType.AdvertisingOffer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AdvertisingOffer, extraText);
			case MailType.AdvertisingOfferIncrease:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AdvertisingOfferIncrease, extraText);
			case MailType.AdvertisingSpaceAvailable:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AdvertisingSpaceAvailable, extraText);
			case MailType.ScoreboardOrDigitalPartner:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_ScoreboardOrDigitalPartner, extraText);
			case MailType.StadiumNamingRights:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StadiumNamingRights);
			case MailType.PremiumAdvertisingOffer:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PremiumAdvertisingOffer, extraText);
			case MailType.AdvertisingOfferNotInterested:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AdvertisingOfferNotInterested);
			case MailType.NamingRightsOffer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_NamingRightsOffer, extraText);
			case MailType.AgentJobOffer:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Agentjoboffer);
			case MailType.EndOfYearFinance:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Endofyearfinance);
			case MailType.PlayerWantsToEndCareerWithClub:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Playerwantstoendcareerwithclub, extraText);
			case MailType.PlayerReactionPositive:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Playerreactionpositive, extraText);
			case MailType.PlayerReactionNegative:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Playerreactionnegative, extraText);
            case MailType.AgentJobFind:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AgentJobFind);
			case MailType.InjuredLoanBackToAIClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.InjuredLoanBackToAIClub, extraText);
			case MailType.InjuredLoanBackToOurClub:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.InjuredLoanBackToOurClub, extraText);
			case MailType.StaffWantsBetterDeal:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Staffwantsbetterdeal, extraText);
			case MailType.MultipleStaffJobApply:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StaffJobCandidates, extraText);
			case MailType.AssistantManagerReturns:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_AssistantManagerReturns, extraText);
			case MailType.U23GameThisWeek:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_U23GameThisWeek, extraText);
			case MailType.U23Game:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_U23Game, extraText);
			case MailType.OfferWithNoFee:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_OfferWithNoFee, extraText);
			case MailType.PlayerSoldByBoard:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_PlayerSoldByBoard, extraText);
			case MailType.BoardContractsExpiring:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.BoardContractsExpiring, extraText);
			case MailType.UpgradeFitnessConfirmed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeFitnessConfirmed);
			case MailType.UpgradeFitnessCompleted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeFitnessCompleted);
			case MailType.UpgradeMedicalConfirmed:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeMedicalConfirmed);
			case MailType.UpgradeMedicalCompleted:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_UpgradeMedicalCompleted);
			case MailType.StadiumUpgradeNewContract:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.E_StadiumUpgradeNewContract);
			case MailType.Dividends:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.E_Dividend, extraText);
			case MailType.PromotionWageRise:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.PromotionWageRise, extraText);
			case MailType.RelegationWageFall:
				return Utils.StringFormat(I2.Loc.ScriptLocalization.RelegationWageFall, extraText);
			// Unlisted types get an empty body, matching GetHeader's default.
			default:
				return String.Empty;
		}
	}

	/// <summary>
	/// Gets a formatted manager name from a club, or caretaker if there is no manager
	/// </summary>
	public static string GetManagerAtClubAddressLine(Club managersClub)
	{
		// A null club gives an empty line rather than an exception.
		if (managersClub == null)
		{
			return "";
		}
		
		// The localized caretaker label is the default and is replaced only when the club has a
		// manager.
		string staffName = I2.Loc.ScriptLocalization.Caretaker;
		Staff manager = managersClub.GetStaffMember(StaffType.Manager);
		if (manager != null) 
		{ 
			staffName = manager.Name; 
		}
		
		// The result is the name, a spaced hyphen, then the club name. For example, manager X at
		// club Y gives "X - Y".
		return Utils.StringFormat("{0} - {1}", staffName, managersClub.ClubName);
	}

    /// <summary>
    /// Only the four signing-request types react. For all others this method does nothing.
    /// </summary>
    public void OnDestroy()
    {
        switch (_mailType)
        {
            case MailType.ManagerSigningReq1stString:
            case MailType.ManagerSigningReq1stStringUpgrade:
                // Random.Range with integer bounds returns 0 to 99, so the test passes for 41 to
                // 99. That gives a 59 in 100 chance of the manager's message.
                if (UnityEngine.Random.Range(0, 100) > 40)
                {
                    Club managerClub = GameController.Instance.GetMyClub();
                    if (managerClub != null)
                    {
                        Staff staff = managerClub.GetStaffMember(StaffType.Manager);
                        if (staff != null)
                        {
                            // The message is skipped when the player has already joined the user's
                            // club, or when the player can no longer be resolved.
                            if (GetPlayer() != null && GetPlayer().GetClub() != managerClub)
                            {
                                // The first-team requests use the ManagerUnhappyNoSigning ticker
                                // type and pass the player's _pID.
                                PanelManager.Instance.ShowTickerTapeMessage(staff, TickerTapeEntry.TickerTapePanelType.ManagerUnhappyNoSigning, null, I2.Loc.ScriptLocalization.ButtonOkay, 0, GetPlayer()._pID);
                            }
                        }
                    }
                }
                break;
            case MailType.ManagerSigningReqReserve:
            case MailType.ManagerSigningReqReserveUpgrade:
                // Same 59-in-100 roll as the first-team case.
                if (UnityEngine.Random.Range(0, 100) > 40)
                {
                    Club managerClub = GameController.Instance.GetMyClub();
                    if (managerClub != null)
                    {
                        Staff staff = managerClub.GetStaffMember(StaffType.Manager);
                        if (staff != null)
                        {
                            if (GetPlayer() != null && GetPlayer().GetClub() != managerClub)
                            {
                                // The reserve requests differ only in using the
                                // ManagerDisapointedNoSigning ticker type.
                                PanelManager.Instance.ShowTickerTapeMessage(staff, TickerTapeEntry.TickerTapePanelType.ManagerDisapointedNoSigning, null, I2.Loc.ScriptLocalization.ButtonOkay, 0, GetPlayer()._pID);
				            }
                        }
                    }
                }
                break;
        }
    }
}
