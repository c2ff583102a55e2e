/*
 * Exposes localized interface text as read-only static string properties, one per translation key,
 * and each getter does nothing but pass its key string to LocalizationManager.GetTranslation and
 * return the result. No value is stored in the class, so every read performs a fresh lookup and
 * reflects whatever state LocalizationManager holds at that moment rather than the state when the
 * text was first read. Property names are derived from the keys by turning characters that cannot
 * appear in a C# identifier into underscores and by shortening very long keys. The quoted string
 * inside each getter, not the property name, decides which entry is read. Callers reach the text
 * through names that the compiler checks instead of repeating raw key strings.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Every getter in this class passes the same trailing arguments true, 0, true, false,
		/// null, null, so all terms are fetched with identical options and only the key varies. To
		/// change those options for one term, edit that getter alone; to change them for all terms,
		/// edit every line. When a key is a single joined word like this one, the property name is
		/// exactly the key.
		/// </summary>
		public static string	Chooseanyclubtext				{ get{ return LocalizationManager.GetTranslation ("Chooseanyclubtext", true, 0, true, false, null, null); } }
		public static string	ChooseanyjobNA				{ get{ return LocalizationManager.GetTranslation ("ChooseanyjobNA", true, 0, true, false, null, null); } }
		/// <summary>
		/// The key "Cleaning Up" contains a space, which becomes an underscore in the name
		/// Cleaning_Up, while the getter still passes the spaced form. Renaming the property leaves
		/// the lookup unchanged. Editing the quoted string points the getter at a different table
		/// entry, even though callers keep compiling.
		/// </summary>
		public static string	Cleaning_Up				{ get{ return LocalizationManager.GetTranslation ("Cleaning Up", true, 0, true, false, null, null); } }
		public static string	Closing_Balance				{ get{ return LocalizationManager.GetTranslation ("Closing Balance", true, 0, true, false, null, null); } }
		/// <summary>
		/// Here too each space in the key maps to one underscore: "Cloud Save Detected" becomes
		/// Cloud_Save_Detected. That is why names with underscores and joined names such as
		/// CloudBackUp sit side by side: they come from keys written in two styles.
		/// </summary>
		public static string	Cloud_Save_Detected				{ get{ return LocalizationManager.GetTranslation ("Cloud Save Detected", true, 0, true, false, null, null); } }
		public static string	CloudBackUp				{ get{ return LocalizationManager.GetTranslation ("CloudBackUp", true, 0, true, false, null, null); } }
		public static string	CloudSaveUploadSuccessful				{ get{ return LocalizationManager.GetTranslation ("CloudSaveUploadSuccessful", true, 0, true, false, null, null); } }
		public static string	Club_Director				{ get{ return LocalizationManager.GetTranslation ("Club Director", true, 0, true, false, null, null); } }
		public static string	Club_Fanbase				{ get{ return LocalizationManager.GetTranslation ("Club Fanbase", true, 0, true, false, null, null); } }
		public static string	Club_Finances				{ get{ return LocalizationManager.GetTranslation ("Club Finances", true, 0, true, false, null, null); } }
		public static string	Club_Overview				{ get{ return LocalizationManager.GetTranslation ("Club Overview", true, 0, true, false, null, null); } }
		public static string	Club_Partners				{ get{ return LocalizationManager.GetTranslation ("Club Partners", true, 0, true, false, null, null); } }
		public static string	Club_Records				{ get{ return LocalizationManager.GetTranslation ("Club Records", true, 0, true, false, null, null); } }
		public static string	Club_Seeks_Experienced_Director				{ get{ return LocalizationManager.GetTranslation ("Club Seeks Experienced Director", true, 0, true, false, null, null); } }
		/// <summary>
		/// The key is an entire passage of prose, and the lookup matches it as written, so the
		/// stored entry has to carry this exact text as its key, down to each character. The
		/// property name keeps only the first 50 characters of the underscore form: the words map
		/// one-for-one to underscore-joined segments until the name reaches 50 characters and is
		/// cut, which is why it ends with a trailing underscore.
		/// </summary>
		public static string	Club_Soccer_Director_allows_users_to_take_part_in_				{ get{ return LocalizationManager.GetTranslation ("Club Soccer Director allows users to take part in real world football environment and recreate events in a real world football environment Third party names are used only to describe actual involvement in such events and for no other reason No third party player club organisation or other endorses or is associated with Club Soccer Director and RennoBex Ltd makes no representation of any kind No proprietary image or likeness of any third party player club organisation stadium or other is intentionally used in this software product and any similarity with any graphical element of this software product is co incidental and does not imply any endorsement or association with Club Soccer Director All third party trademarks are the property of their respective owners and RennoBex Ltd makes no warranty or representations in respect of them", true, 0, true, false, null, null); } }
		/// <summary>
		/// This is another whole-passage key, with the name cut at 50 characters so that it ends
		/// partway through a word. Any rewording of the text on the table side must be matched in
		/// this quoted string, or the getter will look up a key that no longer exists in the table.
		/// </summary>
		public static string	Club_Soccer_Director_is_a_complex_game_and_at_time				{ get{ return LocalizationManager.GetTranslation ("Club Soccer Director is a complex game and at times can be challenging We hope you enjoy the game but if you are finding it difficult and need some advice then you can get it touch via our game forums https www clubsoccerdirector co uk forum club soccer community Facebook forum https www facebook com clubsoccerdirector Twitter https twitter com clubsoccergame If you have any issues or bugs to report or would like to suggest features to be added to the game then please contact us by email on info rennobex com Thank you for playing Club Soccer Director", true, 0, true, false, null, null); } }
		public static string	ClubDoesNotHaveFunds				{ get{ return LocalizationManager.GetTranslation ("ClubDoesNotHaveFunds", true, 0, true, false, null, null); } }
		public static string	ClubLoanText				{ get{ return LocalizationManager.GetTranslation ("ClubLoanText", true, 0, true, false, null, null); } }
		public static string	ClubsAcademyFacilitiesRatedAs				{ get{ return LocalizationManager.GetTranslation ("ClubsAcademyFacilitiesRatedAs", true, 0, true, false, null, null); } }
		public static string	ClubsStadiumRatedAs				{ get{ return LocalizationManager.GetTranslation ("ClubsStadiumRatedAs", true, 0, true, false, null, null); } }
		public static string	ClubsTrainingGroundRatedAs				{ get{ return LocalizationManager.GetTranslation ("ClubsTrainingGroundRatedAs", true, 0, true, false, null, null); } }
		/// <summary>
		/// CoachAdoptPlaystyle, CoachAdoptPlaystyleNo and CoachAdoptPlaystyleYes are three
		/// independent keys. Their shared prefix creates no link, and each getter reads only its
		/// own entry, so removing one does not affect the other two.
		/// </summary>
		public static string	CoachAdoptPlaystyle				{ get{ return LocalizationManager.GetTranslation ("CoachAdoptPlaystyle", true, 0, true, false, null, null); } }
		public static string	CoachAdoptPlaystyleNo				{ get{ return LocalizationManager.GetTranslation ("CoachAdoptPlaystyleNo", true, 0, true, false, null, null); } }
		public static string	CoachAdoptPlaystyleYes				{ get{ return LocalizationManager.GetTranslation ("CoachAdoptPlaystyleYes", true, 0, true, false, null, null); } }
		public static string	CoachAgreesWithPlaystyle				{ get{ return LocalizationManager.GetTranslation ("CoachAgreesWithPlaystyle", true, 0, true, false, null, null); } }
		public static string	CoachDoesntSuitManager				{ get{ return LocalizationManager.GetTranslation ("CoachDoesntSuitManager", true, 0, true, false, null, null); } }
		public static string	CoachResigns				{ get{ return LocalizationManager.GetTranslation ("CoachResigns", true, 0, true, false, null, null); } }
		public static string	CoachTrainingInfo				{ get{ return LocalizationManager.GetTranslation ("CoachTrainingInfo", true, 0, true, false, null, null); } }
		public static string	CoachWontAdoptPlaystyle				{ get{ return LocalizationManager.GetTranslation ("CoachWontAdoptPlaystyle", true, 0, true, false, null, null); } }
		public static string	CoachesProfile				{ get{ return LocalizationManager.GetTranslation ("CoachesProfile", true, 0, true, false, null, null); } }
		public static string	Coaching_Badge				{ get{ return LocalizationManager.GetTranslation ("Coaching Badge", true, 0, true, false, null, null); } }
		public static string	Coaching_Level				{ get{ return LocalizationManager.GetTranslation ("Coaching Level", true, 0, true, false, null, null); } }
		/// <summary>
		/// The six CoachingQualification keys run from 1 to 6 and each has its own property, with
		/// no indexed accessor. Code that chooses a qualification by number has to pick the
		/// matching property itself, and a seventh level would need both a new key and a new
		/// property.
		/// </summary>
		public static string	CoachingQualification1				{ get{ return LocalizationManager.GetTranslation ("CoachingQualification1", true, 0, true, false, null, null); } }
		public static string	CoachingQualification2				{ get{ return LocalizationManager.GetTranslation ("CoachingQualification2", true, 0, true, false, null, null); } }
		public static string	CoachingQualification3				{ get{ return LocalizationManager.GetTranslation ("CoachingQualification3", true, 0, true, false, null, null); } }
		public static string	CoachingQualification4				{ get{ return LocalizationManager.GetTranslation ("CoachingQualification4", true, 0, true, false, null, null); } }
		public static string	CoachingQualification5				{ get{ return LocalizationManager.GetTranslation ("CoachingQualification5", true, 0, true, false, null, null); } }
		public static string	CoachingQualification6				{ get{ return LocalizationManager.GetTranslation ("CoachingQualification6", true, 0, true, false, null, null); } }
		public static string	CoachingStyleRequested				{ get{ return LocalizationManager.GetTranslation ("CoachingStyleRequested", true, 0, true, false, null, null); } }
		public static string	Colombian				{ get{ return LocalizationManager.GetTranslation ("Colombian", true, 0, true, false, null, null); } }
		public static string	ComManagerIntroduction				{ get{ return LocalizationManager.GetTranslation ("ComManagerIntroduction", true, 0, true, false, null, null); } }
		public static string	ComittededBonusPercentage				{ get{ return LocalizationManager.GetTranslation ("ComittededBonusPercentage", true, 0, true, false, null, null); } }
		public static string	Commercial_Costs				{ get{ return LocalizationManager.GetTranslation ("Commercial Costs", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Commercial Manager" here and CommercialMan a few lines below are separate keys. They
		/// can hold different text, and replacing one property with the other changes what is
		/// shown.
		/// </summary>
		public static string	Commercial_Manager				{ get{ return LocalizationManager.GetTranslation ("Commercial Manager", true, 0, true, false, null, null); } }
		public static string	Commercial_Revenues				{ get{ return LocalizationManager.GetTranslation ("Commercial Revenues", true, 0, true, false, null, null); } }
		public static string	Commercial_Sales				{ get{ return LocalizationManager.GetTranslation ("Commercial Sales", true, 0, true, false, null, null); } }
		public static string	CommercialMan				{ get{ return LocalizationManager.GetTranslation ("CommercialMan", true, 0, true, false, null, null); } }
		public static string	CommercialManNotGoodEnough				{ get{ return LocalizationManager.GetTranslation ("CommercialManNotGoodEnough", true, 0, true, false, null, null); } }
		public static string	CommercialProfile				{ get{ return LocalizationManager.GetTranslation ("CommercialProfile", true, 0, true, false, null, null); } }
		public static string	CommunityJoin				{ get{ return LocalizationManager.GetTranslation ("CommunityJoin", true, 0, true, false, null, null); } }
		public static string	Comoran				{ get{ return LocalizationManager.GetTranslation ("Comoran", true, 0, true, false, null, null); } }
		/// <summary>
		/// Multi-word keys keep their original capitalisation in the name, as with "Compare to
		/// Squad" becoming Compare_to_Squad, so a name's casing tells you the exact casing of its
		/// key.
		/// </summary>
		public static string	Compare_to_Squad				{ get{ return LocalizationManager.GetTranslation ("Compare to Squad", true, 0, true, false, null, null); } }
		public static string	Compensation_Offer				{ get{ return LocalizationManager.GetTranslation ("Compensation Offer", true, 0, true, false, null, null); } }
		public static string	Competition_Income				{ get{ return LocalizationManager.GetTranslation ("Competition Income", true, 0, true, false, null, null); } }
		public static string	Competitions				{ get{ return LocalizationManager.GetTranslation ("Competitions", true, 0, true, false, null, null); } }
		public static string	Condition				{ get{ return LocalizationManager.GetTranslation ("Condition", true, 0, true, false, null, null); } }
		public static string	ConfirmSquad				{ get{ return LocalizationManager.GetTranslation ("ConfirmSquad", true, 0, true, false, null, null); } }
		public static string	Confirmed				{ get{ return LocalizationManager.GetTranslation ("Confirmed", true, 0, true, false, null, null); } }
		public static string	Congolese				{ get{ return LocalizationManager.GetTranslation ("Congolese", true, 0, true, false, null, null); } }
		/// <summary>
		/// Worked example of the character mapping: "Congolese (DRC)" has a space, an opening
		/// parenthesis and a closing parenthesis. Each becomes one underscore, giving Congolese +
		/// "__" + DRC + "_" = Congolese__DRC_. The getter still passes the key with its
		/// parentheses.
		/// </summary>
		public static string	Congolese__DRC_				{ get{ return LocalizationManager.GetTranslation ("Congolese (DRC)", true, 0, true, false, null, null); } }
		public static string	Construction_Time				{ get{ return LocalizationManager.GetTranslation ("Construction Time", true, 0, true, false, null, null); } }
		/// <summary>
		/// Keys ending in Amount or Weeks name text that sits beside a number, but no number
		/// reaches GetTranslation, because the only argument that varies is the key. Any value
		/// shown with this text has to be placed by the caller after the lookup.
		/// </summary>
		public static string	ConstructionDurationAmountWeeks				{ get{ return LocalizationManager.GetTranslation ("ConstructionDurationAmountWeeks", true, 0, true, false, null, null); } }
		public static string	Continue				{ get{ return LocalizationManager.GetTranslation ("Continue", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Contract Exp" and ContractExp further down differ only by the space, yet they are
		/// distinct keys with distinct properties, Contract_Exp and ContractExp. Code must use the
		/// one whose entry holds the intended text.
		/// </summary>
		public static string	Contract_Exp				{ get{ return LocalizationManager.GetTranslation ("Contract Exp", true, 0, true, false, null, null); } }
		public static string	Contract_Expiry				{ get{ return LocalizationManager.GetTranslation ("Contract Expiry", true, 0, true, false, null, null); } }
		public static string	Contract_Offer				{ get{ return LocalizationManager.GetTranslation ("Contract Offer", true, 0, true, false, null, null); } }
		public static string	Contract_Status				{ get{ return LocalizationManager.GetTranslation ("Contract Status", true, 0, true, false, null, null); } }
		public static string	Contract_Term				{ get{ return LocalizationManager.GetTranslation ("Contract Term", true, 0, true, false, null, null); } }
		public static string	Contract_Termination				{ get{ return LocalizationManager.GetTranslation ("Contract Termination", true, 0, true, false, null, null); } }
		public static string	ContractDismissCompensation				{ get{ return LocalizationManager.GetTranslation ("ContractDismissCompensation", true, 0, true, false, null, null); } }
		public static string	ContractExp				{ get{ return LocalizationManager.GetTranslation ("ContractExp", true, 0, true, false, null, null); } }
		public static string	ContractExpireNewDealOffer				{ get{ return LocalizationManager.GetTranslation ("ContractExpireNewDealOffer", true, 0, true, false, null, null); } }
		public static string	ContractExtensionOffer				{ get{ return LocalizationManager.GetTranslation ("ContractExtensionOffer", true, 0, true, false, null, null); } }
		/// <summary>
		/// The digit in ContractNew2YearOffer is part of the key and the name. It is not a value
		/// filled in at lookup, so a different contract length would need its own key.
		/// </summary>
		public static string	ContractNew2YearOffer				{ get{ return LocalizationManager.GetTranslation ("ContractNew2YearOffer", true, 0, true, false, null, null); } }
		public static string	ContractOfferAcceptance				{ get{ return LocalizationManager.GetTranslation ("ContractOfferAcceptance", true, 0, true, false, null, null); } }
		public static string	ContractOfferAgentImprove				{ get{ return LocalizationManager.GetTranslation ("ContractOfferAgentImprove", true, 0, true, false, null, null); } }
		public static string	ContractOfferBest				{ get{ return LocalizationManager.GetTranslation ("ContractOfferBest", true, 0, true, false, null, null); } }
		public static string	ContractOfferDeclineNoContract				{ get{ return LocalizationManager.GetTranslation ("ContractOfferDeclineNoContract", true, 0, true, false, null, null); } }
		public static string	ContractOfferDeclineUnderContract				{ get{ return LocalizationManager.GetTranslation ("ContractOfferDeclineUnderContract", true, 0, true, false, null, null); } }
		public static string	ContractOfferWithAgent				{ get{ return LocalizationManager.GetTranslation ("ContractOfferWithAgent", true, 0, true, false, null, null); } }
		public static string	ContractOfferWithoutAgent				{ get{ return LocalizationManager.GetTranslation ("ContractOfferWithoutAgent", true, 0, true, false, null, null); } }
		public static string	ContractWillExpire				{ get{ return LocalizationManager.GetTranslation ("ContractWillExpire", true, 0, true, false, null, null); } }
		public static string	Controlling				{ get{ return LocalizationManager.GetTranslation ("Controlling", true, 0, true, false, null, null); } }
		/// <summary>
		/// These two keys differ in a single four-digit token near their start. Their names are cut
		/// at the same length, and that token falls within the kept part, which is what keeps the
		/// two property names from colliding.
		/// </summary>
		public static string	Copyright_2017_RennoBex_Ltd_Club_Soccer_Direc				{ get{ return LocalizationManager.GetTranslation ("Copyright 2017 RennoBex Ltd Club Soccer Director is a trade mark of RennoBex Ltd All Rights Reserved", true, 0, true, false, null, null); } }
		public static string	Copyright_2018_RennoBex_Ltd_Club_Soccer_Direc				{ get{ return LocalizationManager.GetTranslation ("Copyright 2018 RennoBex Ltd Club Soccer Director is a trade mark of RennoBex Ltd All Rights Reserved", true, 0, true, false, null, null); } }
		/// <summary>
		/// Corner and CornerShort are separate keys, so a short form is a separate table entry
		/// rather than something derived from the full text here.
		/// </summary>
		public static string	Corner				{ get{ return LocalizationManager.GetTranslation ("Corner", true, 0, true, false, null, null); } }
		public static string	CornerShort				{ get{ return LocalizationManager.GetTranslation ("CornerShort", true, 0, true, false, null, null); } }
		public static string	Cost				{ get{ return LocalizationManager.GetTranslation ("Cost", true, 0, true, false, null, null); } }
		public static string	CostUpgradeAcademy				{ get{ return LocalizationManager.GetTranslation ("CostUpgradeAcademy", true, 0, true, false, null, null); } }
		public static string	CostUpgradeFacilities				{ get{ return LocalizationManager.GetTranslation ("CostUpgradeFacilities", true, 0, true, false, null, null); } }
		public static string	CostUpgradeTrainingGround				{ get{ return LocalizationManager.GetTranslation ("CostUpgradeTrainingGround", true, 0, true, false, null, null); } }
		public static string	Costa_Rican				{ get{ return LocalizationManager.GetTranslation ("Costa Rican", true, 0, true, false, null, null); } }
		public static string	Counter_Attack				{ get{ return LocalizationManager.GetTranslation ("Counter Attack", true, 0, true, false, null, null); } }
		public static string	Country				{ get{ return LocalizationManager.GetTranslation ("Country", true, 0, true, false, null, null); } }
		public static string	Create_Player_Search				{ get{ return LocalizationManager.GetTranslation ("Create Player Search", true, 0, true, false, null, null); } }
		public static string	Create_Player_Search_Via_Scout				{ get{ return LocalizationManager.GetTranslation ("Create Player Search Via Scout", true, 0, true, false, null, null); } }
		public static string	Create_Your_Avatar				{ get{ return LocalizationManager.GetTranslation ("Create Your Avatar", true, 0, true, false, null, null); } }
		public static string	Create_Your_Club				{ get{ return LocalizationManager.GetTranslation ("Create Your Club", true, 0, true, false, null, null); } }
		public static string	Create_a_Club				{ get{ return LocalizationManager.GetTranslation ("Create a Club", true, 0, true, false, null, null); } }
		/// <summary>
		/// CreateAccount and Createaccount differ only in the case of one letter. Both C#
		/// identifiers and the quoted keys are case-sensitive, so these are two properties reading
		/// two entries, and choosing the wrong one silently shows the other text.
		/// </summary>
		public static string	CreateAccount				{ get{ return LocalizationManager.GetTranslation ("CreateAccount", true, 0, true, false, null, null); } }
		/// <summary>
		/// Properties appear in ordinal order of their keys, with uppercase before lowercase and a
		/// space before any letter. That is why CreateAccount precedes Createaccount and "Create
		/// Your Avatar" precedes "Create a Club". A new term goes where its key falls in that
		/// order.
		/// </summary>
		public static string	Createaccount				{ get{ return LocalizationManager.GetTranslation ("Createaccount", true, 0, true, false, null, null); } }
		/// <summary>
		/// CreateaccountCSD is a third key beside the two above it. It sorts after Createaccount
		/// because it extends that key, and it is looked up independently of both.
		/// </summary>
		public static string	CreateaccountCSD				{ get{ return LocalizationManager.GetTranslation ("CreateaccountCSD", true, 0, true, false, null, null); } }
		public static string	Croatian				{ get{ return LocalizationManager.GetTranslation ("Croatian", true, 0, true, false, null, null); } }
		public static string	CrossShort				{ get{ return LocalizationManager.GetTranslation ("CrossShort", true, 0, true, false, null, null); } }
		/// <summary>
		/// Cuba and Cuban are two keys one character apart. A caller wanting the adjective rather
		/// than the noun form has to use the longer name.
		/// </summary>
		public static string	Cuba				{ get{ return LocalizationManager.GetTranslation ("Cuba", true, 0, true, false, null, null); } }
		public static string	Cuban				{ get{ return LocalizationManager.GetTranslation ("Cuban", true, 0, true, false, null, null); } }
		public static string	Cup_Wins				{ get{ return LocalizationManager.GetTranslation ("Cup Wins", true, 0, true, false, null, null); } }
		public static string	Curacaoan				{ get{ return LocalizationManager.GetTranslation ("Curacaoan", true, 0, true, false, null, null); } }
		/// <summary>
		/// Because this getter runs a new lookup on each read, code that keeps the returned symbol
		/// in its own field will not see a later change in LocalizationManager state. Read the
		/// property again when fresh text is needed.
		/// </summary>
		public static string	CurrencySymbol				{ get{ return LocalizationManager.GetTranslation ("CurrencySymbol", true, 0, true, false, null, null); } }
		public static string	Current_Club				{ get{ return LocalizationManager.GetTranslation ("Current Club", true, 0, true, false, null, null); } }
		public static string	Current_Form				{ get{ return LocalizationManager.GetTranslation ("Current Form", true, 0, true, false, null, null); } }
		public static string	Current_Jobs				{ get{ return LocalizationManager.GetTranslation ("Current Jobs", true, 0, true, false, null, null); } }
		public static string	Current_Philosophy				{ get{ return LocalizationManager.GetTranslation ("Current Philosophy", true, 0, true, false, null, null); } }
		public static string	Current_Saved_Game				{ get{ return LocalizationManager.GetTranslation ("Current Saved Game", true, 0, true, false, null, null); } }
		public static string	Current_Wage_Bill				{ get{ return LocalizationManager.GetTranslation ("Current Wage Bill", true, 0, true, false, null, null); } }
		public static string	Current_Wages				{ get{ return LocalizationManager.GetTranslation ("Current Wages", true, 0, true, false, null, null); } }
		public static string	CurrentAverageRevPerHeadAmount				{ get{ return LocalizationManager.GetTranslation ("CurrentAverageRevPerHeadAmount", true, 0, true, false, null, null); } }
		public static string	CurrentCapacityAmount				{ get{ return LocalizationManager.GetTranslation ("CurrentCapacityAmount", true, 0, true, false, null, null); } }
		/// <summary>
		/// Currently, Currently_15th_in_The_Championship and Currently_Weekly_Wage are distinct
		/// keys. A space sorts before a letter in ordinal order, so the spaced keys come before
		/// CurrentlyPosInLeague.
		/// </summary>
		public static string	Currently				{ get{ return LocalizationManager.GetTranslation ("Currently", true, 0, true, false, null, null); } }
		/// <summary>
		/// The league position is written into the key itself, not supplied at lookup. Nothing
		/// substitutes a number here, so this property always requests the entry for that one fixed
		/// position.
		/// </summary>
		public static string	Currently_15th_in_The_Championship				{ get{ return LocalizationManager.GetTranslation ("Currently 15th in The Championship", true, 0, true, false, null, null); } }
		public static string	Currently_Weekly_Wage				{ get{ return LocalizationManager.GetTranslation ("Currently Weekly Wage", true, 0, true, false, null, null); } }
		public static string	CurrentlyPosInLeague				{ get{ return LocalizationManager.GetTranslation ("CurrentlyPosInLeague", true, 0, true, false, null, null); } }
		public static string	CustomClubIntro				{ get{ return LocalizationManager.GetTranslation ("CustomClubIntro", true, 0, true, false, null, null); } }
		public static string	Cypriot				{ get{ return LocalizationManager.GetTranslation ("Cypriot", true, 0, true, false, null, null); } }
		public static string	Czech				{ get{ return LocalizationManager.GetTranslation ("Czech", true, 0, true, false, null, null); } }
		/// <summary>
		/// The key is the single letter D, and the name matches it exactly. It sorts before DAILY
		/// because a shorter key that is a prefix of another comes first.
		/// </summary>
		public static string	D				{ get{ return LocalizationManager.GetTranslation ("D", true, 0, true, false, null, null); } }
		public static string	DAILY				{ get{ return LocalizationManager.GetTranslation ("DAILY", true, 0, true, false, null, null); } }
		/// <summary>
		/// All-capital keys such as DECLINE are separate entries from mixed-case ones such as
		/// Decline below. Each getter reads only its own key, so the two may hold different text,
		/// not just a different case.
		/// </summary>
		public static string	DECLINE				{ get{ return LocalizationManager.GetTranslation ("DECLINE", true, 0, true, false, null, null); } }
		public static string	DEF				{ get{ return LocalizationManager.GetTranslation ("DEF", true, 0, true, false, null, null); } }
		public static string	DailyBonus				{ get{ return LocalizationManager.GetTranslation ("DailyBonus", true, 0, true, false, null, null); } }
		public static string	Danish				{ get{ return LocalizationManager.GetTranslation ("Danish", true, 0, true, false, null, null); } }
		public static string	Dateofsave				{ get{ return LocalizationManager.GetTranslation ("Dateofsave", true, 0, true, false, null, null); } }
		/// <summary>
		/// This is another key cut to a 50-character name, here after the first three letters of
		/// the final word. The full sentence remains the lookup key, so the property name alone
		/// does not show the complete text being requested.
		/// </summary>
		public static string	Day_off_provided_intensity_levels_were_high_on_tue				{ get{ return LocalizationManager.GetTranslation ("Day off provided intensity levels were high on tuesday", true, 0, true, false, null, null); } }
		public static string	DeadLeg				{ get{ return LocalizationManager.GetTranslation ("DeadLeg", true, 0, true, false, null, null); } }
		public static string	Dear				{ get{ return LocalizationManager.GetTranslation ("Dear", true, 0, true, false, null, null); } }
		/// <summary>
		/// Decline, Decline_Job, Decline_Offer and DeclineRole are four keys. The first three
		/// follow the space-to-underscore mapping, and the last is a joined key. No shared entry is
		/// reused among them.
		/// </summary>
		public static string	Decline				{ get{ return LocalizationManager.GetTranslation ("Decline", true, 0, true, false, null, null); } }
		public static string	Decline_Job				{ get{ return LocalizationManager.GetTranslation ("Decline Job", true, 0, true, false, null, null); } }
		public static string	Decline_Offer				{ get{ return LocalizationManager.GetTranslation ("Decline Offer", true, 0, true, false, null, null); } }
		public static string	DeclineRole				{ get{ return LocalizationManager.GetTranslation ("DeclineRole", true, 0, true, false, null, null); } }
		public static string	Defence				{ get{ return LocalizationManager.GetTranslation ("Defence", true, 0, true, false, null, null); } }
		public static string	Defend_Deep				{ get{ return LocalizationManager.GetTranslation ("Defend Deep", true, 0, true, false, null, null); } }
		public static string	Defender				{ get{ return LocalizationManager.GetTranslation ("Defender", true, 0, true, false, null, null); } }
		public static string	Defenders				{ get{ return LocalizationManager.GetTranslation ("Defenders", true, 0, true, false, null, null); } }
		public static string	Defending				{ get{ return LocalizationManager.GetTranslation ("Defending", true, 0, true, false, null, null); } }
		public static string	Defensive_Strategy				{ get{ return LocalizationManager.GetTranslation ("Defensive Strategy", true, 0, true, false, null, null); } }
		public static string	Delete				{ get{ return LocalizationManager.GetTranslation ("Delete", true, 0, true, false, null, null); } }
		public static string	DemoteBtn				{ get{ return LocalizationManager.GetTranslation ("DemoteBtn", true, 0, true, false, null, null); } }
		public static string	Depth_Rating				{ get{ return LocalizationManager.GetTranslation ("Depth Rating", true, 0, true, false, null, null); } }
		public static string	Determind				{ get{ return LocalizationManager.GetTranslation ("Determind", true, 0, true, false, null, null); } }
		public static string	Develop_New_Stadium				{ get{ return LocalizationManager.GetTranslation ("Develop New Stadium", true, 0, true, false, null, null); } }
		public static string	DevelopNewLevelStadium				{ get{ return LocalizationManager.GetTranslation ("DevelopNewLevelStadium", true, 0, true, false, null, null); } }
		public static string	Development_Conformation				{ get{ return LocalizationManager.GetTranslation ("Development Conformation", true, 0, true, false, null, null); } }
		public static string	Development_Costs				{ get{ return LocalizationManager.GetTranslation ("Development Costs", true, 0, true, false, null, null); } }
		public static string	DevelopmentConfirmation				{ get{ return LocalizationManager.GetTranslation ("DevelopmentConfirmation", true, 0, true, false, null, null); } }
		public static string	DevelopmentWAvailableFunds				{ get{ return LocalizationManager.GetTranslation ("DevelopmentWAvailableFunds", true, 0, true, false, null, null); } }
		public static string	DeviceSaveNotFound				{ get{ return LocalizationManager.GetTranslation ("DeviceSaveNotFound", true, 0, true, false, null, null); } }
		public static string	Dif				{ get{ return LocalizationManager.GetTranslation ("Dif", true, 0, true, false, null, null); } }
		public static string	Difficulty_Rating				{ get{ return LocalizationManager.GetTranslation ("Difficulty Rating", true, 0, true, false, null, null); } }
		public static string	Digital_Sponsorship_Partner				{ get{ return LocalizationManager.GetTranslation ("Digital Sponsorship Partner", true, 0, true, false, null, null); } }
		public static string	Direct				{ get{ return LocalizationManager.GetTranslation ("Direct", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Director Of Football" and "Director of Football" differ only in the case of one word.
		/// Since lookup keys are case-sensitive strings, the two properties fetch separate entries.
		/// </summary>
		public static string	Director_Of_Football				{ get{ return LocalizationManager.GetTranslation ("Director Of Football", true, 0, true, false, null, null); } }
		public static string	Director_of_Football				{ get{ return LocalizationManager.GetTranslation ("Director of Football", true, 0, true, false, null, null); } }
		public static string	Discuss_Loan				{ get{ return LocalizationManager.GetTranslation ("Discuss Loan", true, 0, true, false, null, null); } }
		public static string	DislocatedAnkle				{ get{ return LocalizationManager.GetTranslation ("DislocatedAnkle", true, 0, true, false, null, null); } }
		public static string	DislocatedShoulder				{ get{ return LocalizationManager.GetTranslation ("DislocatedShoulder", true, 0, true, false, null, null); } }
		public static string	Dismiss				{ get{ return LocalizationManager.GetTranslation ("Dismiss", true, 0, true, false, null, null); } }
		public static string	Djibouti				{ get{ return LocalizationManager.GetTranslation ("Djibouti", true, 0, true, false, null, null); } }
		public static string	Do_not_exit_app_whilst_loading				{ get{ return LocalizationManager.GetTranslation ("Do not exit app whilst loading", true, 0, true, false, null, null); } }
		/// <summary>
		/// The name is cut at 50 characters, one letter into a word, while the getter passes the
		/// complete question as its key. The next property is shortened the same way.
		/// </summary>
		public static string	Do_you_want_to_get_a_detailed_external_report_on_t				{ get{ return LocalizationManager.GetTranslation ("Do you want to get a detailed external report on this player to predict his potential future rating", true, 0, true, false, null, null); } }
		public static string	Do_you_wish_to_enrol_this_person_on_the_course_bel				{ get{ return LocalizationManager.GetTranslation ("Do you wish to enrol this person on the course below to improve their overall rating", true, 0, true, false, null, null); } }
		/// <summary>
		/// DoTheTreble and DoTheTrebleACH are separate keys, so the suffixed variant has its own
		/// text and is not built from the shorter one.
		/// </summary>
		public static string	DoTheTreble				{ get{ return LocalizationManager.GetTranslation ("DoTheTreble", true, 0, true, false, null, null); } }
		public static string	DoTheTrebleACH				{ get{ return LocalizationManager.GetTranslation ("DoTheTrebleACH", true, 0, true, false, null, null); } }
		public static string	DoesntMatchManagersPreferredPlayingStyle				{ get{ return LocalizationManager.GetTranslation ("DoesntMatchManagersPreferredPlayingStyle", true, 0, true, false, null, null); } }
		public static string	Dominican				{ get{ return LocalizationManager.GetTranslation ("Dominican", true, 0, true, false, null, null); } }
		public static string	DownloadData				{ get{ return LocalizationManager.GetTranslation ("DownloadData", true, 0, true, false, null, null); } }
		public static string	DrawBonus				{ get{ return LocalizationManager.GetTranslation ("DrawBonus", true, 0, true, false, null, null); } }
		public static string	DrawnShort				{ get{ return LocalizationManager.GetTranslation ("DrawnShort", true, 0, true, false, null, null); } }
		public static string	Duration				{ get{ return LocalizationManager.GetTranslation ("Duration", true, 0, true, false, null, null); } }
		public static string	Dutch				{ get{ return LocalizationManager.GetTranslation ("Dutch", true, 0, true, false, null, null); } }
		/// <summary>
		/// "EARN COINS" gets an underscore for its space. The EH_ keys that follow already contain
		/// underscores, which carry into the names unchanged, so for those names an underscore may
		/// stand for itself rather than for a replaced character.
		/// </summary>
		public static string	EARN_COINS				{ get{ return LocalizationManager.GetTranslation ("EARN COINS", true, 0, true, false, null, null); } }
		public static string	EH_AgentJobFind				{ get{ return LocalizationManager.GetTranslation ("EH_AgentJobFind", true, 0, true, false, null, null); } }
		public static string	EH_AnnualTax				{ get{ return LocalizationManager.GetTranslation ("EH_AnnualTax", true, 0, true, false, null, null); } }
		/// <summary>
		/// Worked example with braces: in "EH_Approachfor{0}" the opening and closing braces each
		/// become an underscore, giving EH_Approachfor_0_. The braces are literal characters of the
		/// key passed to GetTranslation and are not filled in by this getter, so any placeholder in
		/// the returned text is left for the caller.
		/// </summary>
		public static string	EH_Approachfor_0_				{ get{ return LocalizationManager.GetTranslation ("EH_Approachfor{0}", true, 0, true, false, null, null); } }
		public static string	EH_BoardConfidencein_0_				{ get{ return LocalizationManager.GetTranslation ("EH_BoardConfidencein{0}", true, 0, true, false, null, null); } }
		public static string	EH_ClubPhilosophy				{ get{ return LocalizationManager.GetTranslation ("EH_ClubPhilosophy", true, 0, true, false, null, null); } }
		public static string	EH_ClubTakeover				{ get{ return LocalizationManager.GetTranslation ("EH_ClubTakeover", true, 0, true, false, null, null); } }
		public static string	EH_ContractExpiring				{ get{ return LocalizationManager.GetTranslation ("EH_ContractExpiring", true, 0, true, false, null, null); } }
		/// <summary>
		/// In "EH_ContractTermination-{0}" the hyphen and the opening brace are adjacent, so they
		/// yield two underscores before the 0 and the closing brace yields the last one:
		/// EH_ContractTermination__0_. Only the name changes; the getter passes the hyphenated key.
		/// </summary>
		public static string	EH_ContractTermination__0_				{ get{ return LocalizationManager.GetTranslation ("EH_ContractTermination-{0}", true, 0, true, false, null, null); } }
		public static string	EH_ContractUpdate				{ get{ return LocalizationManager.GetTranslation ("EH_ContractUpdate", true, 0, true, false, null, null); } }
		public static string	EH_ContractsExpired				{ get{ return LocalizationManager.GetTranslation ("EH_ContractsExpired", true, 0, true, false, null, null); } }
		public static string	EH_CurrentProgress				{ get{ return LocalizationManager.GetTranslation ("EH_CurrentProgress", true, 0, true, false, null, null); } }
		public static string	EH_DevelopmentTimescles				{ get{ return LocalizationManager.GetTranslation ("EH_DevelopmentTimescles", true, 0, true, false, null, null); } }
		public static string	EH_FansNotHappy				{ get{ return LocalizationManager.GetTranslation ("EH_FansNotHappy", true, 0, true, false, null, null); } }
		/// <summary>
		/// The braces in this key map to underscores in the same way, and as elsewhere no argument
		/// is substituted at lookup, so the text comes back with whatever it stores.
		/// </summary>
		public static string	EH_FeedbackRegarding_0_				{ get{ return LocalizationManager.GetTranslation ("EH_FeedbackRegarding{0}", true, 0, true, false, null, null); } }
		/// <summary>
		/// The hyphen plus braces again become "__0_". Names produced by this mapping do not show
		/// whether an underscore came from a hyphen, a space, a brace or a literal underscore, so
		/// read the quoted key to know the exact entry.
		/// </summary>
		public static string	EH_FinalOffer__0_				{ get{ return LocalizationManager.GetTranslation ("EH_FinalOffer-{0}", true, 0, true, false, null, null); } }
		public static string	EH_Finances				{ get{ return LocalizationManager.GetTranslation ("EH_Finances", true, 0, true, false, null, null); } }
		/// <summary>
		/// This is the last term in the class, and it follows the same pattern as the rest. Any
		/// term added after it must keep a unique property name within the class, or the code will
		/// not compile.
		/// </summary>
		public static string	EH_Fixtures				{ get{ return LocalizationManager.GetTranslation ("EH_Fixtures", true, 0, true, false, null, null); } }
	}
}
