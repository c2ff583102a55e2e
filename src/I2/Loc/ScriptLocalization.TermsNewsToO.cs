/*
 * Exposes one read-only static string property per localization term, for terms in the N–O stretch
 * of the alphabet (news quotes and sub-texts, nationalities, offer and contract messages, menu
 * labels). Every getter calls LocalizationManager.GetTranslation with a fixed key literal, so the
 * text is looked up on each read rather than held in a field. Callers therefore get the text for
 * whatever language the manager holds at the moment of the read. This is one part of the partial
 * ScriptLocalization class, and it shares no state beyond the manager it calls. Renaming a
 * property is harmless, but changing a literal changes which term is fetched.
 */
using I2.Loc;
namespace I2.Loc {
    public static partial class ScriptLocalization {
        /// <summary>
        /// Each getter has the same shape: it passes one literal key to GetTranslation and returns
        /// the result unchanged, with no caching, fallback or formatting. Here the key matches the
        /// property name character for character, as it does for every identifier in this file that
        /// has no underscore. A string a caller copies out keeps the language that was active when
        /// it was read. To pick up a language switch, the caller must read the property again.
        /// </summary>
        public static string NewsQuoteContractExpired { get { return LocalizationManager.GetTranslation("NewsQuoteContractExpired"); } }
        public static string NewsQuoteContractNoDealFinalYear { get { return LocalizationManager.GetTranslation("NewsQuoteContractNoDealFinalYear"); } }
        public static string NewsQuoteContractTwoYearDeal { get { return LocalizationManager.GetTranslation("NewsQuoteContractTwoYearDeal"); } }
        public static string NewsQuoteExceptionalResult { get { return LocalizationManager.GetTranslation("NewsQuoteExceptionalResult"); } }
        public static string NewsQuoteFansBooManager { get { return LocalizationManager.GetTranslation("NewsQuoteFansBooManager"); } }
        public static string NewsQuoteFansUnhappyWithTicketAvailability { get { return LocalizationManager.GetTranslation("NewsQuoteFansUnhappyWithTicketAvailability"); } }
        public static string NewsQuoteFansUnrest { get { return LocalizationManager.GetTranslation("NewsQuoteFansUnrest"); } }
        public static string NewsQuoteFansWantYouSacked { get { return LocalizationManager.GetTranslation("NewsQuoteFansWantYouSacked"); } }
        public static string NewsQuoteGoodCupResult { get { return LocalizationManager.GetTranslation("NewsQuoteGoodCupResult"); } }
        public static string NewsQuoteInterimManager { get { return LocalizationManager.GetTranslation("NewsQuoteInterimManager"); } }
        public static string NewsQuoteLeaveClubToJoinClub { get { return LocalizationManager.GetTranslation("NewsQuoteLeaveClubToJoinClub"); } }
        /// <summary>
        /// The three Lose terms are separate keys, and each is fetched on its own. Choosing one of
        /// them, and how, is left to the caller. Each language's table can give the three different
        /// wording.
        /// </summary>
        public static string NewsQuoteLose1 { get { return LocalizationManager.GetTranslation("NewsQuoteLose1"); } }
        public static string NewsQuoteLose2 { get { return LocalizationManager.GetTranslation("NewsQuoteLose2"); } }
        public static string NewsQuoteLose3 { get { return LocalizationManager.GetTranslation("NewsQuoteLose3"); } }
        public static string NewsQuoteMajorRenewal { get { return LocalizationManager.GetTranslation("NewsQuoteMajorRenewal"); } }
        /// <summary>
        /// The key is the exact literal shown, spelling included. GetTranslation is given this
        /// string as it stands, so the literal must stay as it is even if the property is renamed.
        /// If the literal is edited, the term must be renamed in the localization data too, or the
        /// lookup no longer finds the same entry.
        /// </summary>
        public static string NewsQuoteMajorSponorshipDeal { get { return LocalizationManager.GetTranslation("NewsQuoteMajorSponorshipDeal"); } }
        public static string NewsQuoteManagerAdmitsRelegationFears { get { return LocalizationManager.GetTranslation("NewsQuoteManagerAdmitsRelegationFears"); } }
        public static string NewsQuoteManagerAdmitsWeInDogFight { get { return LocalizationManager.GetTranslation("NewsQuoteManagerAdmitsWeInDogFight"); } }
        /// <summary>
        /// This literal is also kept exactly as written. The matching sub-text property further
        /// down uses the same spelling in its key, so the two terms stay parallel by name.
        /// </summary>
        public static string NewsQuoteManagerBemonasInjuries { get { return LocalizationManager.GetTranslation("NewsQuoteManagerBemonasInjuries"); } }
        public static string NewsQuoteManagerResigns { get { return LocalizationManager.GetTranslation("NewsQuoteManagerResigns"); } }
        public static string NewsQuoteManagerSackingRumour { get { return LocalizationManager.GetTranslation("NewsQuoteManagerSackingRumour"); } }
        public static string NewsQuoteManagerleaves { get { return LocalizationManager.GetTranslation("NewsQuoteManagerleaves"); } }
        public static string NewsQuoteManagerofMonth { get { return LocalizationManager.GetTranslation("NewsQuoteManagerofMonth"); } }
        /// <summary>
        /// Managersacked1 and Managersacked3 are independent keys with no link between them in this
        /// code. The numeric suffix is part of the key string and nothing more.
        /// </summary>
        public static string NewsQuoteManagersacked1 { get { return LocalizationManager.GetTranslation("NewsQuoteManagersacked1"); } }
        public static string NewsQuoteManagersacked3 { get { return LocalizationManager.GetTranslation("NewsQuoteManagersacked3"); } }
        public static string NewsQuoteNewAcademyFacilitiesOpen { get { return LocalizationManager.GetTranslation("NewsQuoteNewAcademyFacilitiesOpen"); } }
        public static string NewsQuoteNewBoard { get { return LocalizationManager.GetTranslation("NewsQuoteNewBoard"); } }
        public static string NewsQuoteNewDealYou { get { return LocalizationManager.GetTranslation("NewsQuoteNewDealYou"); } }
        /// <summary>
        /// The numbered appointment terms are, like the others, plain lookups. Any numbering scheme
        /// the caller relies on lives only in the key literals.
        /// </summary>
        public static string NewsQuoteNewManagerAppointment1 { get { return LocalizationManager.GetTranslation("NewsQuoteNewManagerAppointment1"); } }
        public static string NewsQuoteNewManagerAppointment3 { get { return LocalizationManager.GetTranslation("NewsQuoteNewManagerAppointment3"); } }
        public static string NewsQuoteNewSigningFans1 { get { return LocalizationManager.GetTranslation("NewsQuoteNewSigningFans1"); } }
        public static string NewsQuoteNewSigningFans3 { get { return LocalizationManager.GetTranslation("NewsQuoteNewSigningFans3"); } }
        public static string NewsQuoteNewTrainingGroundOpen { get { return LocalizationManager.GetTranslation("NewsQuoteNewTrainingGroundOpen"); } }
        /// <summary>
        /// This getter returns only the raw term text. If the translation holds placeholders for
        /// names or amounts, nothing here fills them, so substitution has to happen after the
        /// getter returns.
        /// </summary>
        public static string NewsQuotePlayerSold { get { return LocalizationManager.GetTranslation("NewsQuotePlayerSold"); } }
        public static string NewsQuotePoorResult1 { get { return LocalizationManager.GetTranslation("NewsQuotePoorResult1"); } }
        public static string NewsQuotePoorStyleNotDirectLong { get { return LocalizationManager.GetTranslation("NewsQuotePoorStyleNotDirectLong"); } }
        public static string NewsQuotePoorStyleNotpassing { get { return LocalizationManager.GetTranslation("NewsQuotePoorStyleNotpassing"); } }
        public static string NewsQuoteSquadnotgoodenough { get { return LocalizationManager.GetTranslation("NewsQuoteSquadnotgoodenough"); } }
        public static string NewsQuoteStarPlayer { get { return LocalizationManager.GetTranslation("NewsQuoteStarPlayer"); } }
        public static string NewsQuoteTeamLosesCupGameToLowRankedTeam { get { return LocalizationManager.GetTranslation("NewsQuoteTeamLosesCupGameToLowRankedTeam"); } }
        public static string NewsQuoteTeamLosesInSemiFinalOfAnyCup { get { return LocalizationManager.GetTranslation("NewsQuoteTeamLosesInSemiFinalOfAnyCup"); } }
        public static string NewsQuoteTeamPromoted { get { return LocalizationManager.GetTranslation("NewsQuoteTeamPromoted"); } }
        public static string NewsQuoteTeamWinsCups { get { return LocalizationManager.GetTranslation("NewsQuoteTeamWinsCups"); } }
        public static string NewsQuoteTeamwinsLeague { get { return LocalizationManager.GetTranslation("NewsQuoteTeamwinsLeague"); } }
        public static string NewsQuoteTicketPricesChange { get { return LocalizationManager.GetTranslation("NewsQuoteTicketPricesChange"); } }
        public static string NewsQuoteWin1 { get { return LocalizationManager.GetTranslation("NewsQuoteWin1"); } }
        public static string NewsQuoteWin2 { get { return LocalizationManager.GetTranslation("NewsQuoteWin2"); } }
        public static string NewsQuoteWin3 { get { return LocalizationManager.GetTranslation("NewsQuoteWin3"); } }
        public static string NewsQuoteWinlessRun { get { return LocalizationManager.GetTranslation("NewsQuoteWinlessRun"); } }
        public static string NewsQuoteWinstreak { get { return LocalizationManager.GetTranslation("NewsQuoteWinstreak"); } }
        public static string NewsQuoteYouAppointed { get { return LocalizationManager.GetTranslation("NewsQuoteYouAppointed"); } }
        public static string NewsQuoteYouAppointedNeg { get { return LocalizationManager.GetTranslation("NewsQuoteYouAppointedNeg"); } }
        public static string NewsQuoteYouJobReject { get { return LocalizationManager.GetTranslation("NewsQuoteYouJobReject"); } }
        public static string NewsQuoteYouthPlayerPromoted { get { return LocalizationManager.GetTranslation("NewsQuoteYouthPlayerPromoted"); } }
        /// <summary>
        /// This quote key ends in "unbeatenrun". The sub-text key for the same idea (the
        /// NewsSubunbeatonrun property) uses a different spelling and has no "Text" infix. Code
        /// that builds one key from the other by swapping prefixes would not reach it, so the two
        /// must be used through their own properties.
        /// </summary>
        public static string NewsQuoteunbeatenrun { get { return LocalizationManager.GetTranslation("NewsQuoteunbeatenrun"); } }
        /// <summary>
        /// From here, several sub-text keys start with "NewsSub" directly, with no "Text" after it:
        /// FansWantYouSacked, MajorRenewal, MajorSponorshipDeal, NewBoard, NewDealYou and
        /// StarPlayer. Most other events use "NewsSubText". A caller pairing a quote with its
        /// sub-text must use the exact prefix each key has.
        /// </summary>
        public static string NewsSubFansWantYouSacked { get { return LocalizationManager.GetTranslation("NewsSubFansWantYouSacked"); } }
        public static string NewsSubMajorRenewal { get { return LocalizationManager.GetTranslation("NewsSubMajorRenewal"); } }
        /// <summary>
        /// The literal repeats the spelling of the matching quote key,
        /// NewsQuoteMajorSponorshipDeal. The quote and sub-text entries share that exact suffix.
        /// </summary>
        public static string NewsSubMajorSponorshipDeal { get { return LocalizationManager.GetTranslation("NewsSubMajorSponorshipDeal"); } }
        public static string NewsSubNewBoard { get { return LocalizationManager.GetTranslation("NewsSubNewBoard"); } }
        public static string NewsSubNewDealYou { get { return LocalizationManager.GetTranslation("NewsSubNewDealYou"); } }
        public static string NewsSubStarPlayer { get { return LocalizationManager.GetTranslation("NewsSubStarPlayer"); } }
        /// <summary>
        /// The NewsSubText block starts here and runs to YouthPlayerPromoted. Many of its entries
        /// mirror a NewsQuote key with the same suffix. A few stand alone, such as AvoidRelegation,
        /// BoringFootball, CupFinalLoss and OtherManagerSacked.
        /// </summary>
        public static string NewsSubTextAvoidRelegation { get { return LocalizationManager.GetTranslation("NewsSubTextAvoidRelegation"); } }
        public static string NewsSubTextBoringFootball { get { return LocalizationManager.GetTranslation("NewsSubTextBoringFootball"); } }
        /// <summary>
        /// The key literal is taken exactly as given. The sub-text for the contract terms below
        /// uses a different word stem, so these keys are not derived from one another.
        /// </summary>
        public static string NewsSubTextContactDismissed { get { return LocalizationManager.GetTranslation("NewsSubTextContactDismissed"); } }
        public static string NewsSubTextContractExpired { get { return LocalizationManager.GetTranslation("NewsSubTextContractExpired"); } }
        public static string NewsSubTextContractNoDealFinalYear { get { return LocalizationManager.GetTranslation("NewsSubTextContractNoDealFinalYear"); } }
        public static string NewsSubTextContractTwoYearDeal { get { return LocalizationManager.GetTranslation("NewsSubTextContractTwoYearDeal"); } }
        public static string NewsSubTextCupFinalLoss { get { return LocalizationManager.GetTranslation("NewsSubTextCupFinalLoss"); } }
        public static string NewsSubTextExceptionalResult { get { return LocalizationManager.GetTranslation("NewsSubTextExceptionalResult"); } }
        public static string NewsSubTextFansBooManager { get { return LocalizationManager.GetTranslation("NewsSubTextFansBooManager"); } }
        public static string NewsSubTextFansUnhappyWithTicketAvailability { get { return LocalizationManager.GetTranslation("NewsSubTextFansUnhappyWithTicketAvailability"); } }
        public static string NewsSubTextFansUnrest { get { return LocalizationManager.GetTranslation("NewsSubTextFansUnrest"); } }
        public static string NewsSubTextInterimManager { get { return LocalizationManager.GetTranslation("NewsSubTextInterimManager"); } }
        public static string NewsSubTextLeaveClubToJoinClub { get { return LocalizationManager.GetTranslation("NewsSubTextLeaveClubToJoinClub"); } }
        public static string NewsSubTextLose1 { get { return LocalizationManager.GetTranslation("NewsSubTextLose1"); } }
        public static string NewsSubTextLose2 { get { return LocalizationManager.GetTranslation("NewsSubTextLose2"); } }
        public static string NewsSubTextLose3 { get { return LocalizationManager.GetTranslation("NewsSubTextLose3"); } }
        public static string NewsSubTextManagerAdmitsRelegationFears { get { return LocalizationManager.GetTranslation("NewsSubTextManagerAdmitsRelegationFears"); } }
        public static string NewsSubTextManagerAdmitsWeInDogFight { get { return LocalizationManager.GetTranslation("NewsSubTextManagerAdmitsWeInDogFight"); } }
        public static string NewsSubTextManagerBemonasInjuries { get { return LocalizationManager.GetTranslation("NewsSubTextManagerBemonasInjuries"); } }
        public static string NewsSubTextManagerResigns { get { return LocalizationManager.GetTranslation("NewsSubTextManagerResigns"); } }
        public static string NewsSubTextManagerSackingRumour { get { return LocalizationManager.GetTranslation("NewsSubTextManagerSackingRumour"); } }
        public static string NewsSubTextManagerleaves { get { return LocalizationManager.GetTranslation("NewsSubTextManagerleaves"); } }
        public static string NewsSubTextManagerofMonth { get { return LocalizationManager.GetTranslation("NewsSubTextManagerofMonth"); } }
        public static string NewsSubTextManagersacked1 { get { return LocalizationManager.GetTranslation("NewsSubTextManagersacked1"); } }
        public static string NewsSubTextManagersacked3 { get { return LocalizationManager.GetTranslation("NewsSubTextManagersacked3"); } }
        public static string NewsSubTextNewAcademyFacilitiesOpen { get { return LocalizationManager.GetTranslation("NewsSubTextNewAcademyFacilitiesOpen"); } }
        public static string NewsSubTextNewManagerAppointment1 { get { return LocalizationManager.GetTranslation("NewsSubTextNewManagerAppointment1"); } }
        public static string NewsSubTextNewManagerAppointment3 { get { return LocalizationManager.GetTranslation("NewsSubTextNewManagerAppointment3"); } }
        public static string NewsSubTextNewSigningFans1 { get { return LocalizationManager.GetTranslation("NewsSubTextNewSigningFans1"); } }
        public static string NewsSubTextNewSigningFans3 { get { return LocalizationManager.GetTranslation("NewsSubTextNewSigningFans3"); } }
        public static string NewsSubTextNewTrainingGroundOpen { get { return LocalizationManager.GetTranslation("NewsSubTextNewTrainingGroundOpen"); } }
        /// <summary>
        /// OtherManagerSacked has no NewsQuote counterpart in this file. It is fetched the same way
        /// as every other term.
        /// </summary>
        public static string NewsSubTextOtherManagerSacked { get { return LocalizationManager.GetTranslation("NewsSubTextOtherManagerSacked"); } }
        public static string NewsSubTextPlayerSold { get { return LocalizationManager.GetTranslation("NewsSubTextPlayerSold"); } }
        public static string NewsSubTextPoorResult1 { get { return LocalizationManager.GetTranslation("NewsSubTextPoorResult1"); } }
        public static string NewsSubTextPoorStyleNotDirectLong { get { return LocalizationManager.GetTranslation("NewsSubTextPoorStyleNotDirectLong"); } }
        public static string NewsSubTextPoorStyleNotpassing { get { return LocalizationManager.GetTranslation("NewsSubTextPoorStyleNotpassing"); } }
        public static string NewsSubTextSquadnotgoodenough { get { return LocalizationManager.GetTranslation("NewsSubTextSquadnotgoodenough"); } }
        public static string NewsSubTextTeamLosesCupGameToLowRankedTeam { get { return LocalizationManager.GetTranslation("NewsSubTextTeamLosesCupGameToLowRankedTeam"); } }
        public static string NewsSubTextTeamLosesInSemiFinalOfAnyCup { get { return LocalizationManager.GetTranslation("NewsSubTextTeamLosesInSemiFinalOfAnyCup"); } }
        public static string NewsSubTextTeamPromoted { get { return LocalizationManager.GetTranslation("NewsSubTextTeamPromoted"); } }
        public static string NewsSubTextTeamWinsCups { get { return LocalizationManager.GetTranslation("NewsSubTextTeamWinsCups"); } }
        public static string NewsSubTextTeamwinsLeague { get { return LocalizationManager.GetTranslation("NewsSubTextTeamwinsLeague"); } }
        public static string NewsSubTextTicketPricesChange { get { return LocalizationManager.GetTranslation("NewsSubTextTicketPricesChange"); } }
        public static string NewsSubTextWin1 { get { return LocalizationManager.GetTranslation("NewsSubTextWin1"); } }
        public static string NewsSubTextWin2 { get { return LocalizationManager.GetTranslation("NewsSubTextWin2"); } }
        public static string NewsSubTextWin3 { get { return LocalizationManager.GetTranslation("NewsSubTextWin3"); } }
        public static string NewsSubTextYouAppointed { get { return LocalizationManager.GetTranslation("NewsSubTextYouAppointed"); } }
        /// <summary>
        /// YouAppointed, YouAppointedCreatedClub and YouAppointednew are three separate sub-text
        /// keys. Which one is used is chosen outside this file. Each one resolves only to its own
        /// entry.
        /// </summary>
        public static string NewsSubTextYouAppointedCreatedClub { get { return LocalizationManager.GetTranslation("NewsSubTextYouAppointedCreatedClub"); } }
        public static string NewsSubTextYouAppointednew { get { return LocalizationManager.GetTranslation("NewsSubTextYouAppointednew"); } }
        public static string NewsSubTextYouthPlayerPromoted { get { return LocalizationManager.GetTranslation("NewsSubTextYouthPlayerPromoted"); } }
        public static string NewsSubWinlessRun { get { return LocalizationManager.GetTranslation("NewsSubWinlessRun"); } }
        public static string NewsSubWinstreak { get { return LocalizationManager.GetTranslation("NewsSubWinstreak"); } }
        public static string NewsSubYouJobReject { get { return LocalizationManager.GetTranslation("NewsSubYouJobReject"); } }
        /// <summary>
        /// The key ends in "unbeatonrun", which is not the same text as the "unbeatenrun" ending of
        /// the quote key NewsQuoteunbeatenrun. Each property fetches only its own literal, so the
        /// two entries are separate terms in the localization data.
        /// </summary>
        public static string NewsSubunbeatonrun { get { return LocalizationManager.GetTranslation("NewsSubunbeatonrun"); } }
        public static string NewsbarTopPlayer { get { return LocalizationManager.GetTranslation("NewsbarTopPlayer"); } }
        /// <summary>
        /// The raw term text is returned as stored. If it contains slots for a page number or date,
        /// they are still unfilled when the caller receives the string.
        /// </summary>
        public static string NewspaperTitlePageAndDate { get { return LocalizationManager.GetTranslation("NewspaperTitlePageAndDate"); } }
        public static string Next { get { return LocalizationManager.GetTranslation("Next"); } }
        /// <summary>
        /// C# identifiers cannot hold spaces, so the property uses an underscore while the key
        /// keeps its space ("Next Match"). Only the quoted literal reaches GetTranslation. The
        /// property name is never used for the lookup.
        /// </summary>
        public static string Next_Match { get { return LocalizationManager.GetTranslation("Next Match"); } }
        /// <summary>
        /// The key holds a hyphen, which an identifier cannot, so the property name uses an
        /// underscore in its place. The lookup uses the hyphenated literal.
        /// </summary>
        public static string Ni_Vanuatu { get { return LocalizationManager.GetTranslation("Ni-Vanuatu"); } }
        public static string Nicaraguan { get { return LocalizationManager.GetTranslation("Nicaraguan"); } }
        /// <summary>
        /// Nigerian and Nigerien differ by one letter but are distinct keys and distinct
        /// properties. Each returns its own entry, so they must not be merged.
        /// </summary>
        public static string Nigerian { get { return LocalizationManager.GetTranslation("Nigerian"); } }
        public static string Nigerien { get { return LocalizationManager.GetTranslation("Nigerien"); } }
        /// <summary>
        /// This follows the same space-to-underscore mapping: the key is "No Thanks" with its
        /// space, and the identifier replaces the space.
        /// </summary>
        public static string No_Thanks { get { return LocalizationManager.GetTranslation("No Thanks"); } }
        public static string NoInterestInJoiningClubOfYourSize { get { return LocalizationManager.GetTranslation("NoInterestInJoiningClubOfYourSize"); } }
        public static string NoInterestInJoiningDueToFitnessLevel { get { return LocalizationManager.GetTranslation("NoInterestInJoiningDueToFitnessLevel"); } }
        public static string NoInterestInJoiningDueToMedicalLevel { get { return LocalizationManager.GetTranslation("NoInterestInJoiningDueToMedicalLevel"); } }
        /// <summary>
        /// The NoInterest, NoMoreOffers and NotAccepting keys are whole-word literals identical to
        /// their property names. Each is looked up separately, so two messages that read alike in
        /// one language can still differ in another.
        /// </summary>
        public static string NoManagerIntroduction { get { return LocalizationManager.GetTranslation("NoManagerIntroduction"); } }
        public static string NoMoreOffersCanBeMadeToday { get { return LocalizationManager.GetTranslation("NoMoreOffersCanBeMadeToday"); } }
        public static string NoMoreOffersToday { get { return LocalizationManager.GetTranslation("NoMoreOffersToday"); } }
        public static string None { get { return LocalizationManager.GetTranslation("None"); } }
        public static string NormalSearch { get { return LocalizationManager.GetTranslation("NormalSearch"); } }
        /// <summary>
        /// Multi-word nationality keys keep their spaces in the literal, while the identifiers join
        /// the words with underscores.
        /// </summary>
        public static string North_Korean { get { return LocalizationManager.GetTranslation("North Korean"); } }
        public static string Northern_Irish { get { return LocalizationManager.GetTranslation("Northern Irish"); } }
        public static string Norwegian { get { return LocalizationManager.GetTranslation("Norwegian"); } }
        /// <summary>
        /// The key is a full phrase with spaces. Only the identifier's underscores differ from it,
        /// so the literal must be kept word for word.
        /// </summary>
        public static string Not_In_Managers_Plans_Consider_Selling { get { return LocalizationManager.GetTranslation("Not In Managers Plans Consider Selling"); } }
        public static string Not_Sure { get { return LocalizationManager.GetTranslation("Not Sure"); } }
        /// <summary>
        /// The property name stops partway through the final words of the phrase, but the key
        /// passed in is the whole sentence. The full literal, not the shortened name, decides which
        /// term is fetched.
        /// </summary>
        public static string Not_enough_available_funds_Either_buy_with_coins_o { get { return LocalizationManager.GetTranslation("Not enough available funds Either buy with coins or raise additional funds"); } }
        public static string NotAcceptingOffersForPlayerNow { get { return LocalizationManager.GetTranslation("NotAcceptingOffersForPlayerNow"); } }
        public static string NotAcceptingOffersFromYouAtThisTime { get { return LocalizationManager.GetTranslation("NotAcceptingOffersFromYouAtThisTime"); } }
        public static string NotApplicable { get { return LocalizationManager.GetTranslation("NotApplicable"); } }
        public static string NotEnoughBudget { get { return LocalizationManager.GetTranslation("NotEnoughBudget"); } }
        public static string NotInterestedInSpecialistTraining { get { return LocalizationManager.GetTranslation("NotInterestedInSpecialistTraining"); } }
        public static string NotNow { get { return LocalizationManager.GetTranslation("NotNow"); } }
        public static string Nothing { get { return LocalizationManager.GetTranslation("Nothing"); } }
        /// <summary>
        /// NumDays and NumYears return only the term text. No count is passed in or inserted here,
        /// so any number in the displayed text is added by the caller.
        /// </summary>
        public static string NumDays { get { return LocalizationManager.GetTranslation("NumDays"); } }
        public static string NumYears { get { return LocalizationManager.GetTranslation("NumYears"); } }
        /// <summary>
        /// OFF and ON are all-capital keys, passed exactly as written. They are separate entries
        /// from any mixed-case term with similar wording.
        /// </summary>
        public static string OFF { get { return LocalizationManager.GetTranslation("OFF"); } }
        public static string ON { get { return LocalizationManager.GetTranslation("ON"); } }
        /// <summary>
        /// The key "OTHER AREAS" keeps its space and capitals. It is a separate term from the plain
        /// "Other" key used further down.
        /// </summary>
        public static string OTHER_AREAS { get { return LocalizationManager.GetTranslation("OTHER AREAS"); } }
        public static string OUT { get { return LocalizationManager.GetTranslation("OUT"); } }
        /// <summary>
        /// Two-word labels again map a space in the key to an underscore in the identifier, as in
        /// Off Target and Offer Contract.
        /// </summary>
        public static string Off_Target { get { return LocalizationManager.GetTranslation("Off Target"); } }
        public static string Offer_Contract { get { return LocalizationManager.GetTranslation("Offer Contract"); } }
        public static string Offer_Pro_Contract { get { return LocalizationManager.GetTranslation("Offer Pro Contract"); } }
        public static string Offer_to_Clubs { get { return LocalizationManager.GetTranslation("Offer to Clubs"); } }
        /// <summary>
        /// The pending-offer messages for players and for staff members are separate keys, so each
        /// can have its own text.
        /// </summary>
        public static string OfferForPlayerPending { get { return LocalizationManager.GetTranslation("OfferForPlayerPending"); } }
        public static string OfferForStaffMemberPending { get { return LocalizationManager.GetTranslation("OfferForStaffMemberPending"); } }
        public static string OfferImprovedContract { get { return LocalizationManager.GetTranslation("OfferImprovedContract"); } }
        public static string OfferManager { get { return LocalizationManager.GetTranslation("OfferManager"); } }
        public static string Offerreceived { get { return LocalizationManager.GetTranslation("Offerreceived"); } }
        public static string Okay { get { return LocalizationManager.GetTranslation("Okay"); } }
        public static string OldAge { get { return LocalizationManager.GetTranslation("OldAge"); } }
        public static string Omani { get { return LocalizationManager.GetTranslation("Omani"); } }
        public static string OnLoan { get { return LocalizationManager.GetTranslation("OnLoan"); } }
        /// <summary>
        /// OnLoan, OnLoanFrom and OnLoanTo are three separate lookups. No club name is appended
        /// here, so the returned text is just the stored term.
        /// </summary>
        public static string OnLoanFrom { get { return LocalizationManager.GetTranslation("OnLoanFrom"); } }
        public static string OnLoanTo { get { return LocalizationManager.GetTranslation("OnLoanTo"); } }
        public static string Opening_Balance { get { return LocalizationManager.GetTranslation("Opening Balance"); } }
        /// <summary>
        /// The key is "Option A" with its space, matched by an underscore in the identifier.
        /// </summary>
        public static string Option_A { get { return LocalizationManager.GetTranslation("Option A"); } }
        public static string Options { get { return LocalizationManager.GetTranslation("Options"); } }
        /// <summary>
        /// The four ordinal keys (St, Nd, Rd, Th) each fetch their own entry, and the literal keeps
        /// the key's spelling exactly. Which one applies to a given number is not decided in this
        /// file.
        /// </summary>
        public static string OridnalIndicatorNd { get { return LocalizationManager.GetTranslation("OridnalIndicatorNd"); } }
        public static string OridnalIndicatorRd { get { return LocalizationManager.GetTranslation("OridnalIndicatorRd"); } }
        public static string OridnalIndicatorSt { get { return LocalizationManager.GetTranslation("OridnalIndicatorSt"); } }
        public static string OridnalIndicatorTh { get { return LocalizationManager.GetTranslation("OridnalIndicatorTh"); } }
        /// <summary>
        /// Orientation, OrientationText and the two OrientationAdvice keys are fetched
        /// independently. The Land and Port suffixes are part of each literal.
        /// </summary>
        public static string Orientation { get { return LocalizationManager.GetTranslation("Orientation"); } }
        public static string OrientationText { get { return LocalizationManager.GetTranslation("OrientationText"); } }
        public static string OrientationadviceLand { get { return LocalizationManager.GetTranslation("OrientationadviceLand"); } }
        public static string OrientationadvicePort { get { return LocalizationManager.GetTranslation("OrientationadvicePort"); } }
        public static string Other { get { return LocalizationManager.GetTranslation("Other"); } }
        /// <summary>
        /// Other Income, Other Operating Costs and Other Wages keep their spaces in the key. Each
        /// is looked up on every read, like every other property in this part of the class.
        /// </summary>
        public static string Other_Income { get { return LocalizationManager.GetTranslation("Other Income"); } }
        public static string Other_Operating_Costs { get { return LocalizationManager.GetTranslation("Other Operating Costs"); } }
        /// <summary>
        /// This last getter works the same way as all the others: the literal key "Other Wages"
        /// goes to GetTranslation, and whatever comes back is returned unchanged.
        /// </summary>
        public static string Other_Wages { get { return LocalizationManager.GetTranslation("Other Wages"); } }
    }
}
