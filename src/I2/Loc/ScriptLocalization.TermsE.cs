/*
 * Exposes a fixed set of localization terms as read-only static string properties, so calling code
 * can write ScriptLocalization.Edit_Kit instead of repeating a raw key. Every getter passes one
 * string literal to LocalizationManager.GetTranslation with the same trailing arguments and
 * returns whatever that call yields. No state is kept here. Each read goes straight to the
 * localization manager, so the result reflects the language and term data the manager holds at
 * that moment. The literal, not the property name, drives the lookup, which matters wherever the
 * two differ.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// The arguments after the key follow the parameter order of I2 Localization's
		/// GetTranslation. They are: right-to-left fixing on, a maximum line length of 0 (no
		/// splitting of right-to-left text into lines), the ignore-RTL-numbers flag on, parameter
		/// application off, no local parameter root object, and no override language, so the
		/// currently selected language is used. Every getter in this class repeats exactly these
		/// values.
		/// </summary>
		public static string E_OfferWithNoFee
		{
			get
			{
				// The quoted literal is the term key. Renaming the property leaves the lookup
				// unchanged. Editing the literal makes the getter ask for a different term, and
				// that term must then exist in the loaded term data for a translation to come
				// back.
				return LocalizationManager.GetTranslation("E_OfferWithNoFee", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// No result is cached. Reading E_PersonRetiring twice calls GetTranslation twice, so if
		/// the current language changes between the reads, the second read returns text in the new
		/// language. A string a caller stored earlier does not update by itself.
		/// </summary>
		public static string E_PersonRetiring
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PersonRetiring", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The literal here reads exactly "E_PlayeDoesntWantDeal". The lookup matches the term name
		/// stored in the localization data character for character, not the meaning of the words.
		/// The literal and the stored term therefore have to change together or not at all.
		/// </summary>
		public static string E_PlayeDoesntWantDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayeDoesntWantDeal", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerInDemandWantsNewDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerInDemandWantsNewDeal", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerNoNewDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerNoNewDeal", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerReturnsTraining
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerReturnsTraining", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Parameter application is off, because the fifth argument is false. Any placeholder
		/// tokens inside the translated text come back as they are. A caller that needs names or
		/// amounts inserted must do that substitution on the returned string itself.
		/// </summary>
		public static string E_PlayerSoldByBoard
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerSoldByBoard", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerSuspended
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerSuspended", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerSuspendedManyYellows
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerSuspendedManyYellows", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerTransferRequest
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerTransferRequest", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerUnhappyListed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerUnhappyListed", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerUnhappyNoDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerUnhappyNoDeal", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerWantsDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerWantsDeal", true, 0, true, false, null, null);
			}
		}

		public static string E_PlayerWantsImprovedDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PlayerWantsImprovedDeal", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// This key puts lower-case words after "E_Player" ("E_Playerreactionnegative"). The lookup
		/// uses this exact spelling, so the literal cannot be reshaped to match neighbouring keys
		/// unless the term in the localization data is renamed the same way.
		/// </summary>
		public static string E_Playerreactionnegative
		{
			get
			{
				return LocalizationManager.GetTranslation("E_Playerreactionnegative", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Positive and negative reactions are two separate terms read through two separate
		/// properties. Nothing here chooses between them, so the calling code decides which one to
		/// read.
		/// </summary>
		public static string E_Playerreactionpositive
		{
			get
			{
				return LocalizationManager.GetTranslation("E_Playerreactionpositive", true, 0, true, false, null, null);
			}
		}

		public static string E_Playerwantstoendcareerwithclub
		{
			get
			{
				return LocalizationManager.GetTranslation("E_Playerwantstoendcareerwithclub", true, 0, true, false, null, null);
			}
		}

		public static string E_PotentialReport
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PotentialReport", true, 0, true, false, null, null);
			}
		}

		public static string E_PremiumAdvertisingOffer
		{
			get
			{
				return LocalizationManager.GetTranslation("E_PremiumAdvertisingOffer", true, 0, true, false, null, null);
			}
		}

		public static string E_ScoreboardOrDigitalPartner
		{
			get
			{
				return LocalizationManager.GetTranslation("E_ScoreboardOrDigitalPartner", true, 0, true, false, null, null);
			}
		}

		public static string E_ScoutPlayerRecommend
		{
			get
			{
				return LocalizationManager.GetTranslation("E_ScoutPlayerRecommend", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The trailing 2 is part of the key string, not an index. There is no numbering logic, and
		/// nothing falls back from "E_ScoutYouthPlayerRecommend2" to any other scout term if this
		/// one is missing.
		/// </summary>
		public static string E_ScoutYouthPlayerRecommend2
		{
			get
			{
				return LocalizationManager.GetTranslation("E_ScoutYouthPlayerRecommend2", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorNoRenewal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorNoRenewal", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorOfferAgreed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorOfferAgreed", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorOfferFinal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorOfferFinal", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorOfferGood
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorOfferGood", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The NEW suffix is part of the key, so E_SponsorOfferGood and E_SponsorOfferGoodNEW fetch
		/// two distinct terms and both stay reachable. Nothing in these getters routes one to the
		/// other.
		/// </summary>
		public static string E_SponsorOfferGoodNEW
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorOfferGoodNEW", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorOfferNotGood
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorOfferNotGood", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorOfferNotGoodNEW
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorOfferNotGoodNEW", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorOfferYesOrNo
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorOfferYesOrNo", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorRenewal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorRenewal", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorshipDealAgreed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorshipDealAgreed", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorshipExpired
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorshipExpired", true, 0, true, false, null, null);
			}
		}

		public static string E_SponsorshipRenewalAgreed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_SponsorshipRenewalAgreed", true, 0, true, false, null, null);
			}
		}

		public static string E_StadiumNamingRights
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StadiumNamingRights", true, 0, true, false, null, null);
			}
		}

		public static string E_StadiumUpgradeNewContract
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StadiumUpgradeNewContract", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The shared E_StaffApproach prefix is only part of each key. The lookup treats every key
		/// as a whole string, so there is no grouping or prefix search behind these six properties.
		/// </summary>
		public static string E_StaffApproachFailed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffApproachFailed", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffApproachRequest
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffApproachRequest", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffApproachStaffRequest
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffApproachStaffRequest", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffApproachStaffResigns
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffApproachStaffResigns", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffApproachStaffWillLeave
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffApproachStaffWillLeave", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffApproachSuccess
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffApproachSuccess", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffJobApply
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffJobApply", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// E_StaffJobApply and E_StaffJobApply2 are independent lookups. The 2 is literal key text,
		/// and no argument selects between the two.
		/// </summary>
		public static string E_StaffJobApply2
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffJobApply2", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffJobCandidates
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffJobCandidates", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffOfferAccepted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffOfferAccepted", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffOfferNo
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffOfferNo", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffResignsJoinsClub
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffResignsJoinsClub", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffTransferBlocked
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffTransferBlocked", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffTransferComplete
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffTransferComplete", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffTransferFailed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffTransferFailed", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The getters take no index argument. To vary text between E_StaffVacancyNotFilled1 and
		/// E_StaffVacancyNotFilled2, a caller must pick the property itself, for example with its
		/// own counter or random choice.
		/// </summary>
		public static string E_StaffVacancyNotFilled1
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffVacancyNotFilled1", true, 0, true, false, null, null);
			}
		}

		public static string E_StaffVacancyNotFilled2
		{
			get
			{
				return LocalizationManager.GetTranslation("E_StaffVacancyNotFilled2", true, 0, true, false, null, null);
			}
		}

		public static string E_Staffwantsbetterdeal
		{
			get
			{
				return LocalizationManager.GetTranslation("E_Staffwantsbetterdeal", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "E_TVMoney" is a prefix of "E_TVMoneyAward", but the lookup compares whole keys. This
		/// property never returns the award term, and the two can be translated independently.
		/// </summary>
		public static string E_TVMoney
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TVMoney", true, 0, true, false, null, null);
			}
		}

		public static string E_TVMoneyAward
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TVMoneyAward", true, 0, true, false, null, null);
			}
		}

		public static string E_TerminateContractAgreed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TerminateContractAgreed", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Three board-refusal variants follow, with keys ending in 1, 2 and 3. No getter takes a
		/// number, so choosing one by index needs a caller-side switch or array over these three
		/// properties.
		/// </summary>
		public static string E_TerminateContractBoardRefusal1
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TerminateContractBoardRefusal1", true, 0, true, false, null, null);
			}
		}

		public static string E_TerminateContractBoardRefusal2
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TerminateContractBoardRefusal2", true, 0, true, false, null, null);
			}
		}

		public static string E_TerminateContractBoardRefusal3
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TerminateContractBoardRefusal3", true, 0, true, false, null, null);
			}
		}

		public static string E_Topscores
		{
			get
			{
				return LocalizationManager.GetTranslation("E_Topscores", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// As with every key here, this literal is sent exactly as written. Its spelling has to
		/// stay identical to the term stored in the localization data, or the lookup asks for a
		/// term that is not there.
		/// </summary>
		public static string E_TransferAgreePayement
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferAgreePayement", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// E_TransferBlocked, E_TransferListBlocked, E_StaffTransferBlocked and
		/// E_YourTransferBlocked are four unrelated keys to the lookup. A shared word in their
		/// names gives them no shared translation.
		/// </summary>
		public static string E_TransferBlocked
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferBlocked", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferCancelled
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferCancelled", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferCompletedBoard
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferCompletedBoard", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferListAccepted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferListAccepted", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferListBlocked
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferListBlocked", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferListRemoval
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferListRemoval", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferOfferAccepted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferOfferAccepted", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// If these three values are copied into an array once, the array keeps strings in the
		/// language current at that time. Reading the properties at display time keeps the text in
		/// the current language.
		/// </summary>
		public static string E_TransferOfferReceived1
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferOfferReceived1", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferOfferReceived2
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferOfferReceived2", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferOfferReceived3
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferOfferReceived3", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferOfferWithdrawn
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferOfferWithdrawn", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferWindowClosed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferWindowClosed", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferWindowClosing
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferWindowClosing", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Summer and winter window openings are separate terms. The season is not a parameter, so
		/// the caller selects the matching property.
		/// </summary>
		public static string E_TransferWindowOpenSummer
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferWindowOpenSummer", true, 0, true, false, null, null);
			}
		}

		public static string E_TransferWindowOpenWinter
		{
			get
			{
				return LocalizationManager.GetTranslation("E_TransferWindowOpenWinter", true, 0, true, false, null, null);
			}
		}

		public static string E_U23Game
		{
			get
			{
				return LocalizationManager.GetTranslation("E_U23Game", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "1st" is literal key text here, and no number is passed into the lookup. E_U23Game,
		/// E_U23Game1stInc, E_U23GameNo1st and E_U23GameThisWeek are four independent terms.
		/// </summary>
		public static string E_U23Game1stInc
		{
			get
			{
				return LocalizationManager.GetTranslation("E_U23Game1stInc", true, 0, true, false, null, null);
			}
		}

		public static string E_U23GameNo1st
		{
			get
			{
				return LocalizationManager.GetTranslation("E_U23GameNo1st", true, 0, true, false, null, null);
			}
		}

		public static string E_U23GameThisWeek
		{
			get
			{
				return LocalizationManager.GetTranslation("E_U23GameThisWeek", true, 0, true, false, null, null);
			}
		}

		public static string E_U23ManagerSigningReq
		{
			get
			{
				return LocalizationManager.GetTranslation("E_U23ManagerSigningReq", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The SS suffix is part of the key, so this getter and E_U23ManagerSigningReq fetch
		/// different terms even though their names share a prefix.
		/// </summary>
		public static string E_U23ManagerSigningReqSS
		{
			get
			{
				return LocalizationManager.GetTranslation("E_U23ManagerSigningReqSS", true, 0, true, false, null, null);
			}
		}

		public static string E_UnexpectedCosts
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UnexpectedCosts", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeAcademyCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeAcademyCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeAcademyConfirmed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeAcademyConfirmed", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Only four upgrade areas in this class have a NEW-suffixed Confirmed term: academy,
		/// facilities, seating and TrainingG. Fitness, medical and stadium have only Completed and
		/// Confirmed. A caller picking the NEW text therefore finds no matching property for those
		/// three.
		/// </summary>
		public static string E_UpgradeAcademyConfirmedNEW
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeAcademyConfirmedNEW", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeFacilitiesCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeFacilitiesCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeFacilitiesConfirmed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeFacilitiesConfirmed", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeFacilitiesConfirmedNEW
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeFacilitiesConfirmedNEW", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeFitnessCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeFitnessCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeFitnessConfirmed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeFitnessConfirmed", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeMedicalCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeMedicalCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeMedicalConfirmed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeMedicalConfirmed", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeSeatingCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeSeatingCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeSeatingConfirmed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeSeatingConfirmed", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeSeatingConfirmedNEW
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeSeatingConfirmedNEW", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeStadiumCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeStadiumCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeStadiumConfirmed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeStadiumConfirmed", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeTimescales
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeTimescales", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key is written with "TrainingG" exactly as shown. The Completed, Confirmed and
		/// ConfirmedNEW getters for it all depend on that same spelling.
		/// </summary>
		public static string E_UpgradeTrainingGCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeTrainingGCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeTrainingGConfirmed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeTrainingGConfirmed", true, 0, true, false, null, null);
			}
		}

		public static string E_UpgradeTrainingGConfirmedNEW
		{
			get
			{
				return LocalizationManager.GetTranslation("E_UpgradeTrainingGConfirmedNEW", true, 0, true, false, null, null);
			}
		}

		public static string E_WageBudgetIncreaseRequest
		{
			get
			{
				return LocalizationManager.GetTranslation("E_WageBudgetIncreaseRequest", true, 0, true, false, null, null);
			}
		}

		public static string E_WeeklyFinance
		{
			get
			{
				return LocalizationManager.GetTranslation("E_WeeklyFinance", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Board-happy and board-not-happy outcomes are two terms. The getter does not inspect any
		/// board state; the caller decides which result applies and reads that property.
		/// </summary>
		public static string E_YouSackManagerBoardHappy
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YouSackManagerBoardHappy", true, 0, true, false, null, null);
			}
		}

		public static string E_YouSackManagerBoardNotHappy
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YouSackManagerBoardNotHappy", true, 0, true, false, null, null);
			}
		}

		public static string E_YourTransferBlocked
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YourTransferBlocked", true, 0, true, false, null, null);
			}
		}

		public static string E_YourTransferCompleted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YourTransferCompleted", true, 0, true, false, null, null);
			}
		}

		public static string E_YourTransferFailed
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YourTransferFailed", true, 0, true, false, null, null);
			}
		}

		public static string E_YourTransferOfferAccepted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YourTransferOfferAccepted", true, 0, true, false, null, null);
			}
		}

		public static string E_YouthPlayerPromoted
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YouthPlayerPromoted", true, 0, true, false, null, null);
			}
		}

		public static string E_YouthPlayerReleased
		{
			get
			{
				return LocalizationManager.GetTranslation("E_YouthPlayerReleased", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Here the property name and the key differ. Identifiers cannot hold spaces, so the name
		/// uses underscores while the literal keeps spaces. The 500 is part of the key text, not a
		/// value passed to the call. Even if a reward amount changes elsewhere, this property still
		/// asks for the term named "Earn 500 coins by watching a short advert", and any number
		/// shown comes from the term data.
		/// </summary>
		public static string Earn_500_coins_by_watching_a_short_advert
		{
			get
			{
				return LocalizationManager.GetTranslation("Earn 500 coins by watching a short advert", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Earn_Coins maps its single underscore to a space, so the lookup key is "Earn Coins".
		/// This is a different term from any of the EarnNewContract or EarnRevenue keys below.
		/// </summary>
		public static string Earn_Coins
		{
			get
			{
				return LocalizationManager.GetTranslation("Earn Coins", true, 0, true, false, null, null);
			}
		}

		public static string EarnNewContract
		{
			get
			{
				return LocalizationManager.GetTranslation("EarnNewContract", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The ACH suffix belongs to the key, so EarnNewContract and EarnNewContractACH are two
		/// separately translated terms.
		/// </summary>
		public static string EarnNewContractACH
		{
			get
			{
				return LocalizationManager.GetTranslation("EarnNewContractACH", true, 0, true, false, null, null);
			}
		}

		public static string EarnRevenue
		{
			get
			{
				return LocalizationManager.GetTranslation("EarnRevenue", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// One underscore in the property name stands for one space in the key: East_Timorese reads
		/// the term "East Timorese".
		/// </summary>
		public static string East_Timorese
		{
			get
			{
				return LocalizationManager.GetTranslation("East Timorese", true, 0, true, false, null, null);
			}
		}

		public static string Easygoing
		{
			get
			{
				return LocalizationManager.GetTranslation("Easygoing", true, 0, true, false, null, null);
			}
		}

		public static string Ecuadorean
		{
			get
			{
				return LocalizationManager.GetTranslation("Ecuadorean", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Edit_Ground, Edit_Kit, Edit_Staff and Edit_Team_Name use spaced keys. EditData, EditName
		/// and the related entries below use keys without spaces. The two styles are distinct terms
		/// even where the words overlap, such as "Edit Team Name" and "EditName".
		/// </summary>
		public static string Edit_Ground
		{
			get
			{
				return LocalizationManager.GetTranslation("Edit Ground", true, 0, true, false, null, null);
			}
		}

		public static string Edit_Kit
		{
			get
			{
				return LocalizationManager.GetTranslation("Edit Kit", true, 0, true, false, null, null);
			}
		}

		public static string Edit_Staff
		{
			get
			{
				return LocalizationManager.GetTranslation("Edit Staff", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Two underscores become two spaces: Edit_Team_Name looks up "Edit Team Name".
		/// </summary>
		public static string Edit_Team_Name
		{
			get
			{
				return LocalizationManager.GetTranslation("Edit Team Name", true, 0, true, false, null, null);
			}
		}

		public static string EditData
		{
			get
			{
				return LocalizationManager.GetTranslation("EditData", true, 0, true, false, null, null);
			}
		}

		public static string EditFirstName
		{
			get
			{
				return LocalizationManager.GetTranslation("EditFirstName", true, 0, true, false, null, null);
			}
		}

		public static string EditName
		{
			get
			{
				return LocalizationManager.GetTranslation("EditName", true, 0, true, false, null, null);
			}
		}

		public static string EditSquad
		{
			get
			{
				return LocalizationManager.GetTranslation("EditSquad", true, 0, true, false, null, null);
			}
		}

		public static string EditSurname
		{
			get
			{
				return LocalizationManager.GetTranslation("EditSurname", true, 0, true, false, null, null);
			}
		}

		public static string EditTeams
		{
			get
			{
				return LocalizationManager.GetTranslation("EditTeams", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// EditTeams and EditTeamsBtn are separate terms, so the same words can be translated
		/// differently in each place they are read.
		/// </summary>
		public static string EditTeamsBtn
		{
			get
			{
				return LocalizationManager.GetTranslation("EditTeamsBtn", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// This is an ordinary runtime lookup of the term named "Editor". Reading it does not
		/// depend on whether the code runs inside the Unity editor.
		/// </summary>
		public static string Editor
		{
			get
			{
				return LocalizationManager.GetTranslation("Editor", true, 0, true, false, null, null);
			}
		}

		public static string EditorExplain1
		{
			get
			{
				return LocalizationManager.GetTranslation("EditorExplain1", true, 0, true, false, null, null);
			}
		}

		public static string Egyptian
		{
			get
			{
				return LocalizationManager.GetTranslation("Egyptian", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The returned value is the translated text for the term "EmailAddress". The property
		/// holds no user data of its own.
		/// </summary>
		public static string EmailAddress
		{
			get
			{
				return LocalizationManager.GetTranslation("EmailAddress", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key is one run-together word with lower-case letters after the first
		/// ("Emailnotrecognised"), and the lookup uses that exact form.
		/// </summary>
		public static string Emailnotrecognised
		{
			get
			{
				return LocalizationManager.GetTranslation("Emailnotrecognised", true, 0, true, false, null, null);
			}
		}

		public static string Emirian
		{
			get
			{
				return LocalizationManager.GetTranslation("Emirian", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// This property is unrelated to String.Empty. It performs a normal lookup of the term
		/// named "Empty" and returns whatever text the term data holds for it.
		/// </summary>
		public static string Empty
		{
			get
			{
				return LocalizationManager.GetTranslation("Empty", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// End_Call reads "End Call". Like the other spaced keys, the property name cannot be
		/// pasted back as the key, because the underscores would not match.
		/// </summary>
		public static string End_Call
		{
			get
			{
				return LocalizationManager.GetTranslation("End Call", true, 0, true, false, null, null);
			}
		}

		public static string End_Of_Half
		{
			get
			{
				return LocalizationManager.GetTranslation("End Of Half", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The capitalisation inside the keys differs: "End Of Half" has a capital O, while "End of
		/// Season" has a lower-case o. Each literal must keep its own form to match its stored
		/// term.
		/// </summary>
		public static string End_of_Season
		{
			get
			{
				return LocalizationManager.GetTranslation("End of Season", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// EndOfSeasonPlayerStaffAward has no spaces and is a separate term from "End of Season".
		/// The shared words give no connection between the two lookups.
		/// </summary>
		public static string EndOfSeasonPlayerStaffAward
		{
			get
			{
				return LocalizationManager.GetTranslation("EndOfSeasonPlayerStaffAward", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Six EndSeasonContract properties follow. Each combines an outcome with an optional
		/// length and optional agent suffix, and each combination is its own term.
		/// </summary>
		public static string EndSeasonContractDismiss
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonContractDismiss", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonContractNewDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonContractNewDeal", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonContractNewDeal2Year
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonContractNewDeal2Year", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Both "2Year" and "WithAgent" are literal parts of the key. No length or agent flag is
		/// passed to GetTranslation, so these getters cannot produce text for any combination that
		/// lacks its own key.
		/// </summary>
		public static string EndSeasonContractNewDeal2YearWithAgent
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonContractNewDeal2YearWithAgent", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonContractNewDealWithAgent
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonContractNewDealWithAgent", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonContractNoDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonContractNoDeal", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Unlike the EndSeasonContract keys, which pair an unnumbered NewDeal with a 2Year one,
		/// the five EndSeasonExpire keys state both 1Year and 2Year explicitly. A caller moving
		/// between the two families cannot reuse one suffix pattern.
		/// </summary>
		public static string EndSeasonExpireDismiss
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonExpireDismiss", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonExpireNewDeal1Year
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonExpireNewDeal1Year", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonExpireNewDeal1YearWithAgent
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonExpireNewDeal1YearWithAgent", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonExpireNewDeal2Year
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonExpireNewDeal2Year", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonExpireNewDeal2YearWithAgent
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonExpireNewDeal2YearWithAgent", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// EndSeasonReview keys are numbered parts: CupWin 1 to 2, Finance 1 to 5, Target 1 to 3,
		/// and Upgrades 1 to 2. The class imposes no order on them, so composing a review means
		/// reading each needed property in the order the caller wants.
		/// </summary>
		public static string EndSeasonReviewCupWin1
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewCupWin1", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewCupWin2
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewCupWin2", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewFinance1
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewFinance1", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewFinance2
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewFinance2", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewFinance3
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewFinance3", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewFinance4
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewFinance4", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewFinance5
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewFinance5", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The Intro and Summary review terms are fetched like every other term. Nothing here ties
		/// them to the numbered parts or assembles a whole review.
		/// </summary>
		public static string EndSeasonReviewIntro
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewIntro", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewLgeWon
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewLgeWon", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewPromotion
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewPromotion", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewSummary
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewSummary", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewTarget1
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewTarget1", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewTarget2
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewTarget2", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewTarget3
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewTarget3", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "EndSeasonReviewUpgradedStad" and the numbered "EndSeasonReviewUpgrades" keys differ in
		/// wording, so they are distinct terms despite the similar names.
		/// </summary>
		public static string EndSeasonReviewUpgradedStad
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewUpgradedStad", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewUpgrades1
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewUpgrades1", true, 0, true, false, null, null);
			}
		}

		public static string EndSeasonReviewUpgrades2
		{
			get
			{
				return LocalizationManager.GetTranslation("EndSeasonReviewUpgrades2", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// England and English are two separate terms. One is not derived from the other.
		/// </summary>
		public static string England
		{
			get
			{
				return LocalizationManager.GetTranslation("England", true, 0, true, false, null, null);
			}
		}

		public static string English
		{
			get
			{
				return LocalizationManager.GetTranslation("English", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The three Enrol properties each read their own key. The role is fixed by which property
		/// is read, not by an argument.
		/// </summary>
		public static string EnrolCommercialManager
		{
			get
			{
				return LocalizationManager.GetTranslation("EnrolCommercialManager", true, 0, true, false, null, null);
			}
		}

		public static string EnrolPhysio
		{
			get
			{
				return LocalizationManager.GetTranslation("EnrolPhysio", true, 0, true, false, null, null);
			}
		}

		public static string EnrolStaff
		{
			get
			{
				return LocalizationManager.GetTranslation("EnrolStaff", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Six Enter_ properties use spaced keys. Enter_Name ("Enter Name") and Enter_Your_Name
		/// ("Enter Your Name") are different terms, so they can be translated independently.
		/// </summary>
		public static string Enter_Club_Name
		{
			get
			{
				return LocalizationManager.GetTranslation("Enter Club Name", true, 0, true, false, null, null);
			}
		}

		public static string Enter_Details
		{
			get
			{
				return LocalizationManager.GetTranslation("Enter Details", true, 0, true, false, null, null);
			}
		}

		public static string Enter_Ground_Name
		{
			get
			{
				return LocalizationManager.GetTranslation("Enter Ground Name", true, 0, true, false, null, null);
			}
		}

		public static string Enter_Name
		{
			get
			{
				return LocalizationManager.GetTranslation("Enter Name", true, 0, true, false, null, null);
			}
		}

		public static string Enter_Nationality
		{
			get
			{
				return LocalizationManager.GetTranslation("Enter Nationality", true, 0, true, false, null, null);
			}
		}

		public static string Enter_Your_Name
		{
			get
			{
				return LocalizationManager.GetTranslation("Enter Your Name", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// This last getter uses a key without spaces. A new term is exposed the same way: a
		/// get-only static property that returns GetTranslation with the new literal and the same
		/// trailing arguments used throughout this class.
		/// </summary>
		public static string EnterEmailAndPassword
		{
			get
			{
				return LocalizationManager.GetTranslation("EnterEmailAndPassword", true, 0, true, false, null, null);
			}
		}
	}
}
