/*
 * Exposes a fixed set of translation terms as static string properties. Each getter hands its own
 * literal key to LocalizationManager.GetTranslation and returns whatever string comes back. The
 * class is declared partial, and the properties here cover keys that begin with a digit, A or B.
 * They are listed in ordinal character order of the key, so digits come first, then capitals, then
 * lower case. Nothing is stored or shared between properties, so they can be read in any order,
 * and every getter passes the same six trailing arguments; entries differ only in the key.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Each name is built from its key by a fixed rule. Spaces and other characters not allowed
		/// in an identifier become underscores, and a key starting with a digit gets a leading
		/// underscore. So "1Year" becomes _1Year, because a C# identifier cannot begin with a
		/// digit. The getter has no backing field and repeats the lookup on every read.
		/// </summary>
		public static string _1Year { get { return LocalizationManager.GetTranslation("1Year", true, 0, true, false, null, null); } }
		/// <summary>
		/// "1st Team Manager" and "1stteammanager" are separate keys. Turning spaces into
		/// underscores gives them the distinct names _1st_Team_Manager and _1stteammanager, so both
		/// exist without clashing, and each asks for its own term.
		/// </summary>
		public static string _1st_Team_Manager { get { return LocalizationManager.GetTranslation("1st Team Manager", true, 0, true, false, null, null); } }
		public static string _1st_Team_Squad { get { return LocalizationManager.GetTranslation("1st Team Squad", true, 0, true, false, null, null); } }
		/// <summary>
		/// This sits after both "1st Team ..." keys because in ordinal order a space (code 32)
		/// sorts before the letter t (116), so "1st " precedes "1stt". That matches the ordering
		/// the rest of the list follows.
		/// </summary>
		public static string _1stteammanager { get { return LocalizationManager.GetTranslation("1stteammanager", true, 0, true, false, null, null); } }
		public static string _2Year { get { return LocalizationManager.GetTranslation("2Year", true, 0, true, false, null, null); } }
		/// <summary>
		/// A worked case of the name rule: "8 PAGES OF THE LATEST FOOTBALL NEWS" gains an
		/// underscore for its leading digit and one per space, giving
		/// _8_PAGES_OF_THE_LATEST_FOOTBALL_NEWS. GetTranslation receives the key with its original
		/// spaces and capitals, not the property name.
		/// </summary>
		public static string _8_PAGES_OF_THE_LATEST_FOOTBALL_NEWS { get { return LocalizationManager.GetTranslation("8 PAGES OF THE LATEST FOOTBALL NEWS", true, 0, true, false, null, null); } }
		/// <summary>
		/// The name matches the key exactly because nothing needed replacing. It comes right after
		/// the digit-led keys because the digits 0 to 9 sort before every capital letter.
		/// </summary>
		public static string A { get { return LocalizationManager.GetTranslation("A", true, 0, true, false, null, null); } }
		/// <summary>
		/// All-capital keys such as this one form their own run ahead of mixed-case keys. "ACADEMY
		/// MANAGERS REPORT" and "Academy Manager" are unrelated lookups despite the similar
		/// wording.
		/// </summary>
		public static string ACADEMY_MANAGERS_REPORT { get { return LocalizationManager.GetTranslation("ACADEMY MANAGERS REPORT", true, 0, true, false, null, null); } }
		/// <summary>
		/// ACCEPT_JOB and Accept_Job differ only in letter case. C# names are case-sensitive, so
		/// both compile, and each sends its own key, so the two can return different text.
		/// </summary>
		public static string ACCEPT_JOB { get { return LocalizationManager.GetTranslation("ACCEPT JOB", true, 0, true, false, null, null); } }
		public static string ACTION_AREAS { get { return LocalizationManager.GetTranslation("ACTION AREAS", true, 0, true, false, null, null); } }
		public static string AGREE { get { return LocalizationManager.GetTranslation("AGREE", true, 0, true, false, null, null); } }
		/// <summary>
		/// AOA1 to AOA5 form a numbered run with one property per number. No getter here takes an
		/// index, so a sixth entry needs both the term and a matching property added.
		/// </summary>
		public static string AOA1 { get { return LocalizationManager.GetTranslation("AOA1", true, 0, true, false, null, null); } }
		public static string AOA2 { get { return LocalizationManager.GetTranslation("AOA2", true, 0, true, false, null, null); } }
		public static string AOA3 { get { return LocalizationManager.GetTranslation("AOA3", true, 0, true, false, null, null); } }
		public static string AOA4 { get { return LocalizationManager.GetTranslation("AOA4", true, 0, true, false, null, null); } }
		public static string AOA5 { get { return LocalizationManager.GetTranslation("AOA5", true, 0, true, false, null, null); } }
		/// <summary>
		/// The underscore in AREAS_1 is already in the key "AREAS_1", so the name equals the key.
		/// It does not come from a replaced space, and renaming the property would not change the
		/// key that is sent.
		/// </summary>
		public static string AREAS_1 { get { return LocalizationManager.GetTranslation("AREAS_1", true, 0, true, false, null, null); } }
		public static string AREAS_2 { get { return LocalizationManager.GetTranslation("AREAS_2", true, 0, true, false, null, null); } }
		public static string AREAS_3 { get { return LocalizationManager.GetTranslation("AREAS_3", true, 0, true, false, null, null); } }
		public static string AREAS_4 { get { return LocalizationManager.GetTranslation("AREAS_4", true, 0, true, false, null, null); } }
		/// <summary>
		/// AT1 to AT5 are another numbered run. ATTRIBUTES sorts after AT5 because the digit 5 (53)
		/// has a lower code than the letter T (84).
		/// </summary>
		public static string AT1 { get { return LocalizationManager.GetTranslation("AT1", true, 0, true, false, null, null); } }
		public static string AT2 { get { return LocalizationManager.GetTranslation("AT2", true, 0, true, false, null, null); } }
		public static string AT3 { get { return LocalizationManager.GetTranslation("AT3", true, 0, true, false, null, null); } }
		public static string AT4 { get { return LocalizationManager.GetTranslation("AT4", true, 0, true, false, null, null); } }
		public static string AT5 { get { return LocalizationManager.GetTranslation("AT5", true, 0, true, false, null, null); } }
		public static string ATTRIBUTES { get { return LocalizationManager.GetTranslation("ATTRIBUTES", true, 0, true, false, null, null); } }
		/// <summary>
		/// "ATTRIBUTES" precedes "Above" because capital T (84) is below lower-case b (98). Once
		/// spaces become underscores this key is exactly 50 characters (Above=5, _is=8, _my=11,
		/// _strongest=21, _11=24, _in=27, _my=30, _preferred=40, _formation=50), so its name keeps
		/// the whole phrase.
		/// </summary>
		public static string Above_is_my_strongest_11_in_my_preferred_formation { get { return LocalizationManager.GetTranslation("Above is my strongest 11 in my preferred formation", true, 0, true, false, null, null); } }
		public static string Academy { get { return LocalizationManager.GetTranslation("Academy", true, 0, true, false, null, null); } }
		public static string Academy_Costs { get { return LocalizationManager.GetTranslation("Academy Costs", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Academy Facilites" and "Academy Facilities" are two separate keys with separate
		/// properties. The spelling is part of the key, so changing either one changes which term
		/// that property asks for.
		/// </summary>
		public static string Academy_Facilites { get { return LocalizationManager.GetTranslation("Academy Facilites", true, 0, true, false, null, null); } }
		public static string Academy_Facilities { get { return LocalizationManager.GetTranslation("Academy Facilities", true, 0, true, false, null, null); } }
		/// <summary>
		/// Academy_Manager (key "Academy Manager") and AcademyManager (key "AcademyManager") are
		/// distinct keys. The underscore from the space is what keeps the two identifiers from
		/// colliding.
		/// </summary>
		public static string Academy_Manager { get { return LocalizationManager.GetTranslation("Academy Manager", true, 0, true, false, null, null); } }
		public static string Academy_Player { get { return LocalizationManager.GetTranslation("Academy Player", true, 0, true, false, null, null); } }
		/// <summary>
		/// Keys written without spaces, like "AcademyFacilitiesPoor", follow every spaced "Academy
		/// ..." key because a space sorts before any letter.
		/// </summary>
		public static string AcademyFacilitiesPoor { get { return LocalizationManager.GetTranslation("AcademyFacilitiesPoor", true, 0, true, false, null, null); } }
		public static string AcademyLevel { get { return LocalizationManager.GetTranslation("AcademyLevel", true, 0, true, false, null, null); } }
		public static string AcademyManager { get { return LocalizationManager.GetTranslation("AcademyManager", true, 0, true, false, null, null); } }
		/// <summary>
		/// "AcademyManagerRecommend" precedes "AcademyManagerRemind" because after the shared
		/// "AcademyManagerRe" the c sorts before m.
		/// </summary>
		public static string AcademyManagerRecommend { get { return LocalizationManager.GetTranslation("AcademyManagerRecommend", true, 0, true, false, null, null); } }
		public static string AcademyManagerRemind { get { return LocalizationManager.GetTranslation("AcademyManagerRemind", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Accept" is a prefix of "Accept Job" and "Acceptresignation". The shorter key sorts
		/// first, then the spaced one, then the one continuing with a letter.
		/// </summary>
		public static string Accept { get { return LocalizationManager.GetTranslation("Accept", true, 0, true, false, null, null); } }
		public static string Accept_Job { get { return LocalizationManager.GetTranslation("Accept Job", true, 0, true, false, null, null); } }
		public static string Acceptresignation { get { return LocalizationManager.GetTranslation("Acceptresignation", true, 0, true, false, null, null); } }
		/// <summary>
		/// Keys come in pairs that differ only by the ACH suffix. Each member of a pair is its own
		/// lookup, so changing the text stored under one term does not affect the other.
		/// </summary>
		public static string Achieve100MilRevenue { get { return LocalizationManager.GetTranslation("Achieve100MilRevenue", true, 0, true, false, null, null); } }
		public static string Achieve100MilRevenueACH { get { return LocalizationManager.GetTranslation("Achieve100MilRevenueACH", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Achieve1BilRevenue" comes after "Achieve100MilRevenueACH" because after the shared
		/// "Achieve1" the digit 0 sorts before the letter B. Numeric size plays no part in the
		/// order.
		/// </summary>
		public static string Achieve1BilRevenue { get { return LocalizationManager.GetTranslation("Achieve1BilRevenue", true, 0, true, false, null, null); } }
		public static string Achieve1BilRevenueACH { get { return LocalizationManager.GetTranslation("Achieve1BilRevenueACH", true, 0, true, false, null, null); } }
		public static string Achieve1MilRevenue { get { return LocalizationManager.GetTranslation("Achieve1MilRevenue", true, 0, true, false, null, null); } }
		public static string Achieve1MilRevenueACH { get { return LocalizationManager.GetTranslation("Achieve1MilRevenueACH", true, 0, true, false, null, null); } }
		public static string Achieve3CupWins { get { return LocalizationManager.GetTranslation("Achieve3CupWins", true, 0, true, false, null, null); } }
		public static string Achieve3CupWinsACH { get { return LocalizationManager.GetTranslation("Achieve3CupWinsACH", true, 0, true, false, null, null); } }
		public static string Achieve3Promotions { get { return LocalizationManager.GetTranslation("Achieve3Promotions", true, 0, true, false, null, null); } }
		public static string Achieve3PromotionsACH { get { return LocalizationManager.GetTranslation("Achieve3PromotionsACH", true, 0, true, false, null, null); } }
		/// <summary>
		/// AchievementCompleted follows the "Achieve3..." keys because the digit 3 sorts before
		/// lower-case m. "Achievements" then follows it because C sorts before s.
		/// </summary>
		public static string AchievementCompleted { get { return LocalizationManager.GetTranslation("AchievementCompleted", true, 0, true, false, null, null); } }
		public static string Achievements { get { return LocalizationManager.GetTranslation("Achievements", true, 0, true, false, null, null); } }
		public static string AchillesTendonitis { get { return LocalizationManager.GetTranslation("AchillesTendonitis", true, 0, true, false, null, null); } }
		/// <summary>
		/// This phrase key maps to a 34-character name, under the 50-character limit seen elsewhere
		/// in this list, so it keeps every word.
		/// </summary>
		public static string Acquire_coins_to_spend_on_upgrades { get { return LocalizationManager.GetTranslation("Acquire coins to spend on upgrades", true, 0, true, false, null, null); } }
		public static string Active_Searches { get { return LocalizationManager.GetTranslation("Active Searches", true, 0, true, false, null, null); } }
		public static string ActualCost { get { return LocalizationManager.GetTranslation("ActualCost", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Ad Board Revenue" precedes "Ad Boards": after the shared "Ad Board", the space sorts
		/// before s. Both names keep their words apart with underscores.
		/// </summary>
		public static string Ad_Board_Revenue { get { return LocalizationManager.GetTranslation("Ad Board Revenue", true, 0, true, false, null, null); } }
		public static string Ad_Boards { get { return LocalizationManager.GetTranslation("Ad Boards", true, 0, true, false, null, null); } }
		public static string Adequate { get { return LocalizationManager.GetTranslation("Adequate", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Advance" and "Advancing" are separate terms. Neither text is derived from the other in
		/// this class.
		/// </summary>
		public static string Advance { get { return LocalizationManager.GetTranslation("Advance", true, 0, true, false, null, null); } }
		public static string Advancing { get { return LocalizationManager.GetTranslation("Advancing", true, 0, true, false, null, null); } }
		public static string Afghan { get { return LocalizationManager.GetTranslation("Afghan", true, 0, true, false, null, null); } }
		public static string Age { get { return LocalizationManager.GetTranslation("Age", true, 0, true, false, null, null); } }
		public static string Aged { get { return LocalizationManager.GetTranslation("Aged", true, 0, true, false, null, null); } }
		public static string Agent { get { return LocalizationManager.GetTranslation("Agent", true, 0, true, false, null, null); } }
		/// <summary>
		/// The AgentAdvice keys come in pairs such as NoAgent and WithAgent. Each property returns
		/// only its own text, so code reading them must choose which member of the pair to use.
		/// </summary>
		public static string AgentAdviceClubToGoodNoAgent { get { return LocalizationManager.GetTranslation("AgentAdviceClubToGoodNoAgent", true, 0, true, false, null, null); } }
		public static string AgentAdviceClubToGoodWithAgent { get { return LocalizationManager.GetTranslation("AgentAdviceClubToGoodWithAgent", true, 0, true, false, null, null); } }
		public static string AgentAdviceResignWithAgent { get { return LocalizationManager.GetTranslation("AgentAdviceResignWithAgent", true, 0, true, false, null, null); } }
		public static string AgentAdviceResignWithoutAgent { get { return LocalizationManager.GetTranslation("AgentAdviceResignWithoutAgent", true, 0, true, false, null, null); } }
		public static string AgentAdviceSackingWithAgent { get { return LocalizationManager.GetTranslation("AgentAdviceSackingWithAgent", true, 0, true, false, null, null); } }
		public static string AgentAdviceSackingWithoutAgent { get { return LocalizationManager.GetTranslation("AgentAdviceSackingWithoutAgent", true, 0, true, false, null, null); } }
		public static string AgentBusy { get { return LocalizationManager.GetTranslation("AgentBusy", true, 0, true, false, null, null); } }
		public static string AgentConfirm { get { return LocalizationManager.GetTranslation("AgentConfirm", true, 0, true, false, null, null); } }
		/// <summary>
		/// "AgentCountryRequest" follows "AgentConfirm" because the n in "Con" sorts before the u
		/// in "Cou".
		/// </summary>
		public static string AgentCountryRequest { get { return LocalizationManager.GetTranslation("AgentCountryRequest", true, 0, true, false, null, null); } }
		public static string AgentFinalOffer { get { return LocalizationManager.GetTranslation("AgentFinalOffer", true, 0, true, false, null, null); } }
		public static string AgentJobHighestRated { get { return LocalizationManager.GetTranslation("AgentJobHighestRated", true, 0, true, false, null, null); } }
		public static string AgentJobLowerLeagues { get { return LocalizationManager.GetTranslation("AgentJobLowerLeagues", true, 0, true, false, null, null); } }
		public static string AgentJobSearch { get { return LocalizationManager.GetTranslation("AgentJobSearch", true, 0, true, false, null, null); } }
		public static string AgentJobText { get { return LocalizationManager.GetTranslation("AgentJobText", true, 0, true, false, null, null); } }
		/// <summary>
		/// "AgentNo" is a prefix of "AgentNoJobs" and sorts before it. "AgentYes" appears much
		/// later, since Y follows every other capital used in these Agent keys.
		/// </summary>
		public static string AgentNo { get { return LocalizationManager.GetTranslation("AgentNo", true, 0, true, false, null, null); } }
		public static string AgentNoJobs { get { return LocalizationManager.GetTranslation("AgentNoJobs", true, 0, true, false, null, null); } }
		public static string AgentOffer { get { return LocalizationManager.GetTranslation("AgentOffer", true, 0, true, false, null, null); } }
		public static string AgentOtherBidsIntro { get { return LocalizationManager.GetTranslation("AgentOtherBidsIntro", true, 0, true, false, null, null); } }
		public static string AgentRejected { get { return LocalizationManager.GetTranslation("AgentRejected", true, 0, true, false, null, null); } }
		public static string AgentRenewal { get { return LocalizationManager.GetTranslation("AgentRenewal", true, 0, true, false, null, null); } }
		public static string AgentUltimatum { get { return LocalizationManager.GetTranslation("AgentUltimatum", true, 0, true, false, null, null); } }
		public static string AgentUltimatumThreshold { get { return LocalizationManager.GetTranslation("AgentUltimatumThreshold", true, 0, true, false, null, null); } }
		public static string AgentWageDemand { get { return LocalizationManager.GetTranslation("AgentWageDemand", true, 0, true, false, null, null); } }
		public static string AgentYes { get { return LocalizationManager.GetTranslation("AgentYes", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Agents Fee" and "Agents Fee s" are separate keys; the trailing " s" becomes _s by the
		/// space rule. Both follow "AgentYes" because capital Y (89) sorts below lower-case s
		/// (115).
		/// </summary>
		public static string Agents_Fee { get { return LocalizationManager.GetTranslation("Agents Fee", true, 0, true, false, null, null); } }
		public static string Agents_Fee_s { get { return LocalizationManager.GetTranslation("Agents Fee s", true, 0, true, false, null, null); } }
		public static string Aggressive { get { return LocalizationManager.GetTranslation("Aggressive", true, 0, true, false, null, null); } }
		/// <summary>
		/// The AgreeTo keys are ordered New, Old, Proceed, Targets purely by their letters after
		/// "AgreeTo".
		/// </summary>
		public static string AgreeToNewTarget { get { return LocalizationManager.GetTranslation("AgreeToNewTarget", true, 0, true, false, null, null); } }
		public static string AgreeToOldTarget { get { return LocalizationManager.GetTranslation("AgreeToOldTarget", true, 0, true, false, null, null); } }
		public static string AgreeToProceed { get { return LocalizationManager.GetTranslation("AgreeToProceed", true, 0, true, false, null, null); } }
		public static string AgreeToTargets { get { return LocalizationManager.GetTranslation("AgreeToTargets", true, 0, true, false, null, null); } }
		/// <summary>
		/// Keys like this one are interleaved with unrelated terms because the list is ordered only
		/// by key characters, not grouped by topic. A new entry of any kind goes at its ordinal
		/// position.
		/// </summary>
		public static string Albanian { get { return LocalizationManager.GetTranslation("Albanian", true, 0, true, false, null, null); } }
		public static string Algerian { get { return LocalizationManager.GetTranslation("Algerian", true, 0, true, false, null, null); } }
		/// <summary>
		/// "All" is a prefix of "Allcomps" and sorts first.
		/// "AlreadySearchingForPlayersChangeCriteria" contains no spaces, so its 40-character name
		/// equals its key.
		/// </summary>
		public static string All { get { return LocalizationManager.GetTranslation("All", true, 0, true, false, null, null); } }
		public static string Allcomps { get { return LocalizationManager.GetTranslation("Allcomps", true, 0, true, false, null, null); } }
		public static string AlreadySearchingForPlayersChangeCriteria { get { return LocalizationManager.GetTranslation("AlreadySearchingForPlayersChangeCriteria", true, 0, true, false, null, null); } }
		public static string American { get { return LocalizationManager.GetTranslation("American", true, 0, true, false, null, null); } }
		public static string Andorran { get { return LocalizationManager.GetTranslation("Andorran", true, 0, true, false, null, null); } }
		public static string Angolan { get { return LocalizationManager.GetTranslation("Angolan", true, 0, true, false, null, null); } }
		/// <summary>
		/// The Annual keys run through every spaced variant first, then "AnnualBonus",
		/// "AnnualIncome" and "AnnualWageBudget", because a space sorts before B.
		/// </summary>
		public static string Annual { get { return LocalizationManager.GetTranslation("Annual", true, 0, true, false, null, null); } }
		public static string Annual_Revenue { get { return LocalizationManager.GetTranslation("Annual Revenue", true, 0, true, false, null, null); } }
		public static string Annual_Sponsorship { get { return LocalizationManager.GetTranslation("Annual Sponsorship", true, 0, true, false, null, null); } }
		public static string Annual_Sponsorship_Revenue { get { return LocalizationManager.GetTranslation("Annual Sponsorship Revenue", true, 0, true, false, null, null); } }
		public static string Annual_TV_Money { get { return LocalizationManager.GetTranslation("Annual TV Money", true, 0, true, false, null, null); } }
		public static string AnnualBonus { get { return LocalizationManager.GetTranslation("AnnualBonus", true, 0, true, false, null, null); } }
		public static string AnnualIncome { get { return LocalizationManager.GetTranslation("AnnualIncome", true, 0, true, false, null, null); } }
		public static string AnnualWageBudget { get { return LocalizationManager.GetTranslation("AnnualWageBudget", true, 0, true, false, null, null); } }
		public static string AnteriorCruciateLigamentTear { get { return LocalizationManager.GetTranslation("AnteriorCruciateLigamentTear", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Antiguan" and "Antiguans" are separate keys with separate lookups. The plural is not
		/// built from the singular here.
		/// </summary>
		public static string Antiguan { get { return LocalizationManager.GetTranslation("Antiguan", true, 0, true, false, null, null); } }
		public static string Antiguans { get { return LocalizationManager.GetTranslation("Antiguans", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Any" precedes "Anycountry" for the same prefix reason. Both sit after "Antiguans"
		/// because t sorts before y.
		/// </summary>
		public static string Any { get { return LocalizationManager.GetTranslation("Any", true, 0, true, false, null, null); } }
		public static string Anycountry { get { return LocalizationManager.GetTranslation("Anycountry", true, 0, true, false, null, null); } }
		public static string Apply { get { return LocalizationManager.GetTranslation("Apply", true, 0, true, false, null, null); } }
		/// <summary>
		/// The key contains {0}. The name rule turns " {0} " into "__0__" (space, brace, 0, brace,
		/// space becomes _, _, 0, _, _). The getter takes no argument, so any value for the
		/// placeholder has to be filled in by the caller after the string comes back, for example
		/// with string.Format and a number of months.
		/// </summary>
		public static string Approx__0__months { get { return LocalizationManager.GetTranslation("Approx {0} months", true, 0, true, false, null, null); } }
		public static string Approx__0__weeks { get { return LocalizationManager.GetTranslation("Approx {0} weeks", true, 0, true, false, null, null); } }
		/// <summary>
		/// The name is cut to its first 50 characters, ending at "download_you", which splits the
		/// word "your". GetTranslation still receives the full sentence ending "to device", so the
		/// returned text is unaffected by the short name.
		/// </summary>
		public static string Are_you_sure_you_wish_to_continue_and_download_you { get { return LocalizationManager.GetTranslation("Are you sure you wish to continue and download your cloud back up to device", true, 0, true, false, null, null); } }
		public static string Argentina { get { return LocalizationManager.GetTranslation("Argentina", true, 0, true, false, null, null); } }
		public static string Argentinean { get { return LocalizationManager.GetTranslation("Argentinean", true, 0, true, false, null, null); } }
		public static string Armenian { get { return LocalizationManager.GetTranslation("Armenian", true, 0, true, false, null, null); } }
		/// <summary>
		/// This name is also truncated at 50 characters and ends in "imp". The full key, a long
		/// phrase with no punctuation, is what gets sent, so an edit to the stored term must keep
		/// that exact wording to stay matched with this property.
		/// </summary>
		public static string Arrows_next_to_players_mean_you_should_look_to_imp { get { return LocalizationManager.GetTranslation("Arrows next to players mean you should look to improve this position The redder the arrow the more this position needs improving", true, 0, true, false, null, null); } }
		public static string Asking_Price { get { return LocalizationManager.GetTranslation("Asking Price", true, 0, true, false, null, null); } }
		public static string Assertive { get { return LocalizationManager.GetTranslation("Assertive", true, 0, true, false, null, null); } }
		public static string Assistant_Manager { get { return LocalizationManager.GetTranslation("Assistant Manager", true, 0, true, false, null, null); } }
		/// <summary>
		/// "AssistantMan..." and "AsstManager..." are different key prefixes for separate terms.
		/// "Asst" on its own is a further key with its own property.
		/// </summary>
		public static string AssistantManPlayerConcerns { get { return LocalizationManager.GetTranslation("AssistantManPlayerConcerns", true, 0, true, false, null, null); } }
		public static string AssistantManPromoteNo { get { return LocalizationManager.GetTranslation("AssistantManPromoteNo", true, 0, true, false, null, null); } }
		public static string AssistantManPromoteOfferYes { get { return LocalizationManager.GetTranslation("AssistantManPromoteOfferYes", true, 0, true, false, null, null); } }
		public static string AssistantResigns { get { return LocalizationManager.GetTranslation("AssistantResigns", true, 0, true, false, null, null); } }
		public static string AssistantResponse { get { return LocalizationManager.GetTranslation("AssistantResponse", true, 0, true, false, null, null); } }
		public static string Assists { get { return LocalizationManager.GetTranslation("Assists", true, 0, true, false, null, null); } }
		public static string Asst { get { return LocalizationManager.GetTranslation("Asst", true, 0, true, false, null, null); } }
		public static string AsstManagerGen1 { get { return LocalizationManager.GetTranslation("AsstManagerGen1", true, 0, true, false, null, null); } }
		public static string AsstManagerGen2 { get { return LocalizationManager.GetTranslation("AsstManagerGen2", true, 0, true, false, null, null); } }
		/// <summary>
		/// AsstManagerPer1 to AsstManagerPer9 is the longest numbered run here. A tenth key
		/// "AsstManagerPer10" would sort between Per1 and Per2, since ordinal order compares the
		/// character 1 before the character 2.
		/// </summary>
		public static string AsstManagerPer1 { get { return LocalizationManager.GetTranslation("AsstManagerPer1", true, 0, true, false, null, null); } }
		public static string AsstManagerPer2 { get { return LocalizationManager.GetTranslation("AsstManagerPer2", true, 0, true, false, null, null); } }
		public static string AsstManagerPer3 { get { return LocalizationManager.GetTranslation("AsstManagerPer3", true, 0, true, false, null, null); } }
		public static string AsstManagerPer4 { get { return LocalizationManager.GetTranslation("AsstManagerPer4", true, 0, true, false, null, null); } }
		public static string AsstManagerPer5 { get { return LocalizationManager.GetTranslation("AsstManagerPer5", true, 0, true, false, null, null); } }
		public static string AsstManagerPer6 { get { return LocalizationManager.GetTranslation("AsstManagerPer6", true, 0, true, false, null, null); } }
		public static string AsstManagerPer7 { get { return LocalizationManager.GetTranslation("AsstManagerPer7", true, 0, true, false, null, null); } }
		public static string AsstManagerPer8 { get { return LocalizationManager.GetTranslation("AsstManagerPer8", true, 0, true, false, null, null); } }
		public static string AsstManagerPer9 { get { return LocalizationManager.GetTranslation("AsstManagerPer9", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Attack", "Attackers" and "Attacking" show that a key which is a prefix of another sorts
		/// first. After "Attack", e sorts before i.
		/// </summary>
		public static string Attack { get { return LocalizationManager.GetTranslation("Attack", true, 0, true, false, null, null); } }
		public static string Attackers { get { return LocalizationManager.GetTranslation("Attackers", true, 0, true, false, null, null); } }
		public static string Attacking { get { return LocalizationManager.GetTranslation("Attacking", true, 0, true, false, null, null); } }
		public static string Attendance { get { return LocalizationManager.GetTranslation("Attendance", true, 0, true, false, null, null); } }
		public static string Audio { get { return LocalizationManager.GetTranslation("Audio", true, 0, true, false, null, null); } }
		public static string Australian { get { return LocalizationManager.GetTranslation("Australian", true, 0, true, false, null, null); } }
		public static string Austrian { get { return LocalizationManager.GetTranslation("Austrian", true, 0, true, false, null, null); } }
		/// <summary>
		/// The underscore in Auto_Pick is the replaced space from "Auto Pick". The key sent keeps
		/// its space.
		/// </summary>
		public static string Auto_Pick { get { return LocalizationManager.GetTranslation("Auto Pick", true, 0, true, false, null, null); } }
		public static string Available { get { return LocalizationManager.GetTranslation("Available", true, 0, true, false, null, null); } }
		public static string Available_Funds { get { return LocalizationManager.GetTranslation("Available Funds", true, 0, true, false, null, null); } }
		public static string Available_Jobs { get { return LocalizationManager.GetTranslation("Available Jobs", true, 0, true, false, null, null); } }
		/// <summary>
		/// This phrase maps to a 43-character name (Available=9, _players=17, _for=21,
		/// _selection=31, _is=34, _very=39, _low=43), so it is not shortened. It precedes
		/// "AvailableFundsAmount" because the space sorts before F.
		/// </summary>
		public static string Available_players_for_selection_is_very_low { get { return LocalizationManager.GetTranslation("Available players for selection is very low", true, 0, true, false, null, null); } }
		public static string AvailableFundsAmount { get { return LocalizationManager.GetTranslation("AvailableFundsAmount", true, 0, true, false, null, null); } }
		public static string AvailableWages { get { return LocalizationManager.GetTranslation("AvailableWages", true, 0, true, false, null, null); } }
		public static string Average { get { return LocalizationManager.GetTranslation("Average", true, 0, true, false, null, null); } }
		/// <summary>
		/// Every spaced "Average ..." key comes before "AveragePtsPerGame", since a space sorts
		/// before P. "Average Gate Receipts" is a prefix of the "Per Game" key, and the two are
		/// separate lookups.
		/// </summary>
		public static string Average_Age { get { return LocalizationManager.GetTranslation("Average Age", true, 0, true, false, null, null); } }
		public static string Average_Gate_Receipts { get { return LocalizationManager.GetTranslation("Average Gate Receipts", true, 0, true, false, null, null); } }
		public static string Average_Gate_Receipts_Per_Game { get { return LocalizationManager.GetTranslation("Average Gate Receipts Per Game", true, 0, true, false, null, null); } }
		public static string Average_Matchday_Merchandise_Revenue { get { return LocalizationManager.GetTranslation("Average Matchday Merchandise Revenue", true, 0, true, false, null, null); } }
		public static string Average_Merchandise_Revenue_Per_Game { get { return LocalizationManager.GetTranslation("Average Merchandise Revenue Per Game", true, 0, true, false, null, null); } }
		public static string Average_Ticket_Price { get { return LocalizationManager.GetTranslation("Average Ticket Price", true, 0, true, false, null, null); } }
		public static string Average_Wage { get { return LocalizationManager.GetTranslation("Average Wage", true, 0, true, false, null, null); } }
		public static string Average_Weekly_Commercial_Revenue { get { return LocalizationManager.GetTranslation("Average Weekly Commercial Revenue", true, 0, true, false, null, null); } }
		public static string AveragePtsPerGame { get { return LocalizationManager.GetTranslation("AveragePtsPerGame", true, 0, true, false, null, null); } }
		public static string Avoidrelegation { get { return LocalizationManager.GetTranslation("Avoidrelegation", true, 0, true, false, null, null); } }
		/// <summary>
		/// "AwardCoachingBadge" is a prefix of "AwardCoachingBadgeType", and both precede
		/// "AwardsCountryIntro" because C sorts before s.
		/// </summary>
		public static string AwardCoachingBadge { get { return LocalizationManager.GetTranslation("AwardCoachingBadge", true, 0, true, false, null, null); } }
		public static string AwardCoachingBadgeType { get { return LocalizationManager.GetTranslation("AwardCoachingBadgeType", true, 0, true, false, null, null); } }
		public static string AwardsCountryIntro { get { return LocalizationManager.GetTranslation("AwardsCountryIntro", true, 0, true, false, null, null); } }
		public static string AwardsIntro { get { return LocalizationManager.GetTranslation("AwardsIntro", true, 0, true, false, null, null); } }
		public static string AwayShort { get { return LocalizationManager.GetTranslation("AwayShort", true, 0, true, false, null, null); } }
		public static string Azerbaijani { get { return LocalizationManager.GetTranslation("Azerbaijani", true, 0, true, false, null, null); } }
		/// <summary>
		/// "BACK" and "Back" differ only by case, like the ACCEPT JOB pair. Capitals-first ordering
		/// places the other all-capital B keys between them.
		/// </summary>
		public static string BACK { get { return LocalizationManager.GetTranslation("BACK", true, 0, true, false, null, null); } }
		public static string BUDGET_INCREASE_REQUEST { get { return LocalizationManager.GetTranslation("BUDGET INCREASE REQUEST", true, 0, true, false, null, null); } }
		public static string BUY_UPGRADE_WITH_COINS { get { return LocalizationManager.GetTranslation("BUY UPGRADE WITH COINS", true, 0, true, false, null, null); } }
		public static string Back { get { return LocalizationManager.GetTranslation("Back", true, 0, true, false, null, null); } }
		public static string Back_To_List { get { return LocalizationManager.GetTranslation("Back To List", true, 0, true, false, null, null); } }
		/// <summary>
		/// BackToBackPromotions and its ACH partner are a further suffix pair, each with its own
		/// lookup.
		/// </summary>
		public static string BackToBackPromotions { get { return LocalizationManager.GetTranslation("BackToBackPromotions", true, 0, true, false, null, null); } }
		public static string BackToBackPromotionsACH { get { return LocalizationManager.GetTranslation("BackToBackPromotionsACH", true, 0, true, false, null, null); } }
		public static string BackToInbox { get { return LocalizationManager.GetTranslation("BackToInbox", true, 0, true, false, null, null); } }
		public static string Bahamian { get { return LocalizationManager.GetTranslation("Bahamian", true, 0, true, false, null, null); } }
		public static string Bahraini { get { return LocalizationManager.GetTranslation("Bahraini", true, 0, true, false, null, null); } }
		/// <summary>
		/// "Balanced" and "BalancedInfo" are separate terms. The Info key is not built from the
		/// base key here.
		/// </summary>
		public static string Balanced { get { return LocalizationManager.GetTranslation("Balanced", true, 0, true, false, null, null); } }
		public static string BalancedInfo { get { return LocalizationManager.GetTranslation("BalancedInfo", true, 0, true, false, null, null); } }
		public static string Bangladeshi { get { return LocalizationManager.GetTranslation("Bangladeshi", true, 0, true, false, null, null); } }
		public static string Bank_Balance { get { return LocalizationManager.GetTranslation("Bank Balance", true, 0, true, false, null, null); } }
		public static string Barbadian { get { return LocalizationManager.GetTranslation("Barbadian", true, 0, true, false, null, null); } }
		public static string Barbudans { get { return LocalizationManager.GetTranslation("Barbudans", true, 0, true, false, null, null); } }
		public static string Batswana { get { return LocalizationManager.GetTranslation("Batswana", true, 0, true, false, null, null); } }
		public static string BeginMatch { get { return LocalizationManager.GetTranslation("BeginMatch", true, 0, true, false, null, null); } }
		public static string Belarusian { get { return LocalizationManager.GetTranslation("Belarusian", true, 0, true, false, null, null); } }
		public static string Belgian { get { return LocalizationManager.GetTranslation("Belgian", true, 0, true, false, null, null); } }
		public static string Belizean { get { return LocalizationManager.GetTranslation("Belizean", true, 0, true, false, null, null); } }
		/// <summary>
		/// This is the third name truncated at 50 characters: Below=5, _is=8, _our=12,
		/// _standard=21, _weekly=28, _training=37, _schedule=46, _and=50. The rest of the sentence
		/// survives only in the key.
		/// </summary>
		public static string Below_is_our_standard_weekly_training_schedule_and { get { return LocalizationManager.GetTranslation("Below is our standard weekly training schedule and our training focus for the current week", true, 0, true, false, null, null); } }
		public static string Beninese { get { return LocalizationManager.GetTranslation("Beninese", true, 0, true, false, null, null); } }
		public static string Bermudian { get { return LocalizationManager.GetTranslation("Bermudian", true, 0, true, false, null, null); } }
		/// <summary>
		/// Only a leading digit gets an underscore prefix. The 11 inside "Best 11 Rating" stays as
		/// is, and this key precedes "Best Value" because the digit 1 sorts before V.
		/// </summary>
		public static string Best_11_Rating { get { return LocalizationManager.GetTranslation("Best 11 Rating", true, 0, true, false, null, null); } }
		public static string Best_Value { get { return LocalizationManager.GetTranslation("Best Value", true, 0, true, false, null, null); } }
		public static string Betatest { get { return LocalizationManager.GetTranslation("Betatest", true, 0, true, false, null, null); } }
		/// <summary>
		/// At 42 characters (Better=6, _scout=12, _rating=19, _needed=26, _for=30, _this=35,
		/// _search=42) this name keeps the whole phrase. It follows "Betatest" because a sorts
		/// before t.
		/// </summary>
		public static string Better_scout_rating_needed_for_this_search { get { return LocalizationManager.GetTranslation("Better scout rating needed for this search", true, 0, true, false, null, null); } }
		public static string Bhutanese { get { return LocalizationManager.GetTranslation("Bhutanese", true, 0, true, false, null, null); } }
		/// <summary>
		/// Like every getter here, this one repeats the lookup on each read. Code that reads it
		/// many times in one place can keep the returned string in a local; once stored, that local
		/// keeps whatever text the lookup gave when it was read.
		/// </summary>
		public static string Billionaire_Investment { get { return LocalizationManager.GetTranslation("Billionaire Investment", true, 0, true, false, null, null); } }
	}
}
