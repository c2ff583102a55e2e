/*
 * Returns translated text through read-only static string properties, each of which passes one
 * fixed key to LocalizationManager.GetTranslation and returns the result unchanged. No field
 * stores a result and the properties share no state, so every read runs a new lookup, and any
 * property can be read at any time without setup here. The key is the only part that varies.
 * Property names come from the keys by the pattern shown below, and members are listed in ordinal
 * order of their keys.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// When a key is already a valid C# identifier, as this one is, it is used verbatim as the
        /// property name. The name and the quoted key then match character for character, and
        /// whatever spelling the key has is carried into the name callers use.
        /// </summary>
        public static string OurRecommendenationAmount { get { return LocalizationManager.GetTranslation("OurRecommendenationAmount"); } }
        /// <summary>
        /// A key with spaces cannot be an identifier, so each space becomes an underscore in the
        /// name: "Out Pos Mentality" gives Out_Pos_Mentality. The key passed to GetTranslation
        /// keeps its spaces, so searching the code for the key text will not find the property
        /// name.
        /// </summary>
        public static string Out_Pos_Mentality { get { return LocalizationManager.GetTranslation("Out Pos Mentality"); } }
        /// <summary>
        /// Members are sorted by ordinal comparison of their keys, not their names. "Out Pos
        /// Mentality" comes before "Out of Possession" because 'P' (code 80) is below 'o' (code
        /// 111). The order only helps a reader find entries; no result depends on it.
        /// </summary>
        public static string Out_of_Possession { get { return LocalizationManager.GetTranslation("Out of Possession"); } }
        public static string OverBudget1 { get { return LocalizationManager.GetTranslation("OverBudget1"); } }
        public static string OverBudget2 { get { return LocalizationManager.GetTranslation("OverBudget2"); } }
        public static string OverBudgetAvailableFunds { get { return LocalizationManager.GetTranslation("OverBudgetAvailableFunds"); } }
        public static string OverBudgetAvailableFunds2 { get { return LocalizationManager.GetTranslation("OverBudgetAvailableFunds2"); } }
        public static string OverBudgetAvailableFundsReduceWageBudget { get { return LocalizationManager.GetTranslation("OverBudgetAvailableFundsReduceWageBudget"); } }
        /// <summary>
        /// Uppercase letters sort before lowercase ones in this ordinal order, so OverTwenty ('T',
        /// 84) sits ahead of Overall_Rating ('a', 97), although a case-insensitive sort would
        /// reverse them.
        /// </summary>
        public static string OverTwenty { get { return LocalizationManager.GetTranslation("OverTwenty"); } }
        public static string Overall_Rating { get { return LocalizationManager.GetTranslation("Overall Rating"); } }
        public static string Overall_Staff_Rating { get { return LocalizationManager.GetTranslation("Overall Staff Rating"); } }
        public static string Overheads { get { return LocalizationManager.GetTranslation("Overheads"); } }
        public static string OverseasScout { get { return LocalizationManager.GetTranslation("OverseasScout"); } }
        /// <summary>
        /// Even a one-letter name follows the same rule as the rest: the name is the key, and each
        /// read returns GetTranslation("P").
        /// </summary>
        public static string P { get { return LocalizationManager.GetTranslation("P"); } }
        public static string PASSES { get { return LocalizationManager.GetTranslation("PASSES"); } }
        /// <summary>
        /// The PC_Sponsor entries are independent keys that share a prefix. Nothing in the class
        /// links them, so the caller decides which one to show in a given case.
        /// </summary>
        public static string PC_SponsorNeg2 { get { return LocalizationManager.GetTranslation("PC_SponsorNeg2"); } }
        public static string PC_SponsorNeg3 { get { return LocalizationManager.GetTranslation("PC_SponsorNeg3"); } }
        public static string PC_SponsorNoDeal { get { return LocalizationManager.GetTranslation("PC_SponsorNoDeal"); } }
        public static string PC_SponsorOffer { get { return LocalizationManager.GetTranslation("PC_SponsorOffer"); } }
        public static string PC_SponsorOfferAccepted { get { return LocalizationManager.GetTranslation("PC_SponsorOfferAccepted"); } }
        public static string PC_SponsorOfferBest { get { return LocalizationManager.GetTranslation("PC_SponsorOfferBest"); } }
        public static string PC_SponsorUltimatum { get { return LocalizationManager.GetTranslation("PC_SponsorUltimatum"); } }
        /// <summary>
        /// PEN_1 comes before PE_1 because comparing "PEN_1" with "PE_1" meets 'N' (78) against '_'
        /// (95) at the third character. A new key should be inserted by the same comparison.
        /// </summary>
        public static string PEN_1 { get { return LocalizationManager.GetTranslation("PEN_1"); } }
        public static string PE_1 { get { return LocalizationManager.GetTranslation("PE_1"); } }
        public static string PE_2 { get { return LocalizationManager.GetTranslation("PE_2"); } }
        public static string PE_3 { get { return LocalizationManager.GetTranslation("PE_3"); } }
        public static string PF_1 { get { return LocalizationManager.GetTranslation("PF_1"); } }
        public static string PF_2 { get { return LocalizationManager.GetTranslation("PF_2"); } }
        public static string PF_3 { get { return LocalizationManager.GetTranslation("PF_3"); } }
        public static string PF_4 { get { return LocalizationManager.GetTranslation("PF_4"); } }
        public static string PF_5 { get { return LocalizationManager.GetTranslation("PF_5"); } }
        public static string PHYSIO_REPORT { get { return LocalizationManager.GetTranslation("PHYSIO REPORT"); } }
        public static string PLAYER_POTENTIAL_REPORT { get { return LocalizationManager.GetTranslation("PLAYER POTENTIAL REPORT"); } }
        /// <summary>
        /// Numbered entries such as PN_Return1 to PN_Return5 are separate properties, not an array,
        /// so there is no index to loop over. Code that picks one by number must map the number to
        /// the property itself, and a sixth entry needs another line here.
        /// </summary>
        public static string PN_Return1 { get { return LocalizationManager.GetTranslation("PN_Return1"); } }
        public static string PN_Return2 { get { return LocalizationManager.GetTranslation("PN_Return2"); } }
        public static string PN_Return3 { get { return LocalizationManager.GetTranslation("PN_Return3"); } }
        public static string PN_Return4 { get { return LocalizationManager.GetTranslation("PN_Return4"); } }
        public static string PN_Return5 { get { return LocalizationManager.GetTranslation("PN_Return5"); } }
        /// <summary>
        /// The Bonus, Game, Incident and Long suffixes continue the PN_Return prefix. They sort
        /// after the digits because digits ('1' is 49) come before uppercase letters in ordinal
        /// order.
        /// </summary>
        public static string PN_ReturnBonus { get { return LocalizationManager.GetTranslation("PN_ReturnBonus"); } }
        public static string PN_ReturnGame { get { return LocalizationManager.GetTranslation("PN_ReturnGame"); } }
        public static string PN_ReturnIncident { get { return LocalizationManager.GetTranslation("PN_ReturnIncident"); } }
        public static string PN_ReturnLong1 { get { return LocalizationManager.GetTranslation("PN_ReturnLong1"); } }
        public static string PN_ReturnLong2 { get { return LocalizationManager.GetTranslation("PN_ReturnLong2"); } }
        public static string PN_ReturnLong3 { get { return LocalizationManager.GetTranslation("PN_ReturnLong3"); } }
        public static string POS { get { return LocalizationManager.GetTranslation("POS"); } }
        public static string POSDEF { get { return LocalizationManager.GetTranslation("POSDEF"); } }
        public static string POSFOR { get { return LocalizationManager.GetTranslation("POSFOR"); } }
        public static string POSGK { get { return LocalizationManager.GetTranslation("POSGK"); } }
        public static string POSMID { get { return LocalizationManager.GetTranslation("POSMID"); } }
        public static string POSS { get { return LocalizationManager.GetTranslation("POSS"); } }
        /// <summary>
        /// POS_1 follows POSS because 'S' (83) is below '_' (95). The underscore is part of the key
        /// itself, not a converted space, so key and name are identical.
        /// </summary>
        public static string POS_1 { get { return LocalizationManager.GetTranslation("POS_1"); } }
        public static string POS_2 { get { return LocalizationManager.GetTranslation("POS_2"); } }
        public static string POS_3 { get { return LocalizationManager.GetTranslation("POS_3"); } }
        public static string POS_4 { get { return LocalizationManager.GetTranslation("POS_4"); } }
        public static string POTENTIAL { get { return LocalizationManager.GetTranslation("POTENTIAL"); } }
        /// <summary>
        /// "PR Campaign" gives PR_Campaign: only the space is replaced, and letter case stays as in
        /// the key.
        /// </summary>
        public static string PR_Campaign { get { return LocalizationManager.GetTranslation("PR Campaign"); } }
        public static string PRE_MATCH_PRESS_CONFERENCE { get { return LocalizationManager.GetTranslation("PRE MATCH PRESS CONFERENCE"); } }
        public static string PREVIEW_UPGRADE { get { return LocalizationManager.GetTranslation("PREVIEW UPGRADE"); } }
        public static string PROCEED { get { return LocalizationManager.GetTranslation("PROCEED"); } }
        public static string PROPOSE_FEE { get { return LocalizationManager.GetTranslation("PROPOSE FEE"); } }
        public static string PS_CO_1 { get { return LocalizationManager.GetTranslation("PS_CO_1"); } }
        public static string PS_CO_2 { get { return LocalizationManager.GetTranslation("PS_CO_2"); } }
        public static string PS_DIR_1 { get { return LocalizationManager.GetTranslation("PS_DIR_1"); } }
        public static string PS_DIR_2 { get { return LocalizationManager.GetTranslation("PS_DIR_2"); } }
        public static string PS_LB_1 { get { return LocalizationManager.GetTranslation("PS_LB_1"); } }
        public static string PS_LB_2 { get { return LocalizationManager.GetTranslation("PS_LB_2"); } }
        public static string PS_POS_1 { get { return LocalizationManager.GetTranslation("PS_POS_1"); } }
        public static string PS_POS_2 { get { return LocalizationManager.GetTranslation("PS_POS_2"); } }
        public static string PURCHASECOINS { get { return LocalizationManager.GetTranslation("PURCHASECOINS"); } }
        /// <summary>
        /// Pakistani begins the keys whose second character is lowercase. Every key above it from
        /// "P" onward has an uppercase letter, or nothing, in second position, and uppercase codes
        /// are lower than lowercase ones.
        /// </summary>
        public static string Pakistani { get { return LocalizationManager.GetTranslation("Pakistani"); } }
        public static string Palauan { get { return LocalizationManager.GetTranslation("Palauan"); } }
        public static string Panamanian { get { return LocalizationManager.GetTranslation("Panamanian"); } }
        public static string Papua_New_Guinean { get { return LocalizationManager.GetTranslation("Papua New Guinean"); } }
        public static string Paraguayan { get { return LocalizationManager.GetTranslation("Paraguayan"); } }
        public static string Pass { get { return LocalizationManager.GetTranslation("Pass"); } }
        public static string Passes_Comp { get { return LocalizationManager.GetTranslation("Passes Comp"); } }
        public static string Passes_Made { get { return LocalizationManager.GetTranslation("Passes Made"); } }
        public static string Passing { get { return LocalizationManager.GetTranslation("Passing"); } }
        public static string Password { get { return LocalizationManager.GetTranslation("Password"); } }
        /// <summary>
        /// Each getter returns whatever GetTranslation yields at the moment of the read, and the
        /// result is never stored here. A caller that needs the text to stay fixed for a while,
        /// such as while a message is on screen, must keep its own copy.
        /// </summary>
        public static string PasswordResetEmail { get { return LocalizationManager.GetTranslation("PasswordResetEmail"); } }
        public static string PastClubs { get { return LocalizationManager.GetTranslation("PastClubs"); } }
        public static string Penalty { get { return LocalizationManager.GetTranslation("Penalty"); } }
        public static string PenaltyShort { get { return LocalizationManager.GetTranslation("PenaltyShort"); } }
        public static string PerMonth { get { return LocalizationManager.GetTranslation("PerMonth"); } }
        public static string PermanentManager { get { return LocalizationManager.GetTranslation("PermanentManager"); } }
        public static string PersuadeAgent { get { return LocalizationManager.GetTranslation("PersuadeAgent"); } }
        public static string PersuadeAgentText { get { return LocalizationManager.GetTranslation("PersuadeAgentText"); } }
        public static string Peruvian { get { return LocalizationManager.GetTranslation("Peruvian"); } }
        public static string Philippine { get { return LocalizationManager.GetTranslation("Philippine"); } }
        public static string Physio { get { return LocalizationManager.GetTranslation("Physio"); } }
        public static string Physio_Level { get { return LocalizationManager.GetTranslation("Physio Level"); } }
        public static string PhysioPlayerReturn { get { return LocalizationManager.GetTranslation("PhysioPlayerReturn"); } }
        /// <summary>
        /// The six PhysioQualifications properties differ only in the last digit of their keys.
        /// With single digits, ordinal order and numeric order agree; from 10 upward they no longer
        /// do, as the PostMatchDrawText entries at the end show.
        /// </summary>
        public static string PhysioQualifications1 { get { return LocalizationManager.GetTranslation("PhysioQualifications1"); } }
        public static string PhysioQualifications2 { get { return LocalizationManager.GetTranslation("PhysioQualifications2"); } }
        public static string PhysioQualifications3 { get { return LocalizationManager.GetTranslation("PhysioQualifications3"); } }
        public static string PhysioQualifications4 { get { return LocalizationManager.GetTranslation("PhysioQualifications4"); } }
        public static string PhysioQualifications5 { get { return LocalizationManager.GetTranslation("PhysioQualifications5"); } }
        public static string PhysioQualifications6 { get { return LocalizationManager.GetTranslation("PhysioQualifications6"); } }
        public static string PhysioRequestUpgrade { get { return LocalizationManager.GetTranslation("PhysioRequestUpgrade"); } }
        public static string PhysioSendPlayerRehab { get { return LocalizationManager.GetTranslation("PhysioSendPlayerRehab"); } }
        public static string Physiotherapist { get { return LocalizationManager.GetTranslation("Physiotherapist"); } }
        /// <summary>
        /// Pl and Pld (further down) are two separate keys. Pl sorts after Physiotherapist because
        /// 'l' (108) follows 'h' (104). It comes before "Play Game" because a string that is a
        /// prefix of another sorts first.
        /// </summary>
        public static string Pl { get { return LocalizationManager.GetTranslation("Pl"); } }
        /// <summary>
        /// "Play Game" comes before Play100ConsecutiveDays because its key has a space (32) where
        /// the other has '1' (49). Compared by property name, '_' (95) would put it after, which
        /// shows the list is ordered by key text.
        /// </summary>
        public static string Play_Game { get { return LocalizationManager.GetTranslation("Play Game"); } }
        public static string Play_on_another_device { get { return LocalizationManager.GetTranslation("Play on another device"); } }
        /// <summary>
        /// Each pair below, such as Play100ConsecutiveDays and Play100ConsecutiveDaysACH, is two
        /// distinct lookups; reading one never reads the other.
        /// </summary>
        public static string Play100ConsecutiveDays { get { return LocalizationManager.GetTranslation("Play100ConsecutiveDays"); } }
        public static string Play100ConsecutiveDaysACH { get { return LocalizationManager.GetTranslation("Play100ConsecutiveDaysACH"); } }
        public static string Play10Seasons { get { return LocalizationManager.GetTranslation("Play10Seasons"); } }
        public static string Play10SeasonsACH { get { return LocalizationManager.GetTranslation("Play10SeasonsACH"); } }
        public static string Play20Seasons { get { return LocalizationManager.GetTranslation("Play20Seasons"); } }
        public static string Play20SeasonsACH { get { return LocalizationManager.GetTranslation("Play20SeasonsACH"); } }
        public static string Played { get { return LocalizationManager.GetTranslation("Played"); } }
        /// <summary>
        /// "Player Age" comes before "PlayerBehaviour1" because the space (32) after "Player" sorts
        /// below 'B' (66). It follows "Played" because 'd' sorts below 'r' at the sixth character.
        /// </summary>
        public static string Player_Age { get { return LocalizationManager.GetTranslation("Player Age"); } }
        public static string Player_Overview { get { return LocalizationManager.GetTranslation("Player Overview"); } }
        /// <summary>
        /// Name and key share the spelling "Positon". The key string is what reaches
        /// GetTranslation, so changing only the key changes which entry is requested, while
        /// changing only the name affects every caller.
        /// </summary>
        public static string Player_Positon { get { return LocalizationManager.GetTranslation("Player Positon"); } }
        public static string Player_Potential_Report_Cost { get { return LocalizationManager.GetTranslation("Player Potential Report Cost"); } }
        public static string Player_Wages { get { return LocalizationManager.GetTranslation("Player Wages"); } }
        public static string Player_not_Wanted_Sell_or_Release { get { return LocalizationManager.GetTranslation("Player not Wanted Sell or Release"); } }
        public static string PlayerBehaviour1 { get { return LocalizationManager.GetTranslation("PlayerBehaviour1"); } }
        public static string PlayerBehaviour2 { get { return LocalizationManager.GetTranslation("PlayerBehaviour2"); } }
        public static string PlayerBehaviour3 { get { return LocalizationManager.GetTranslation("PlayerBehaviour3"); } }
        public static string PlayerBehaviour4 { get { return LocalizationManager.GetTranslation("PlayerBehaviour4"); } }
        public static string PlayerBehaviour5 { get { return LocalizationManager.GetTranslation("PlayerBehaviour5"); } }
        public static string PlayerBehaviour6 { get { return LocalizationManager.GetTranslation("PlayerBehaviour6"); } }
        public static string PlayerBehaviour7 { get { return LocalizationManager.GetTranslation("PlayerBehaviour7"); } }
        public static string PlayerDislikesCoach { get { return LocalizationManager.GetTranslation("PlayerDislikesCoach"); } }
        public static string PlayerDislikesManager { get { return LocalizationManager.GetTranslation("PlayerDislikesManager"); } }
        public static string PlayerDoesntLikeTrainingGround { get { return LocalizationManager.GetTranslation("PlayerDoesntLikeTrainingGround"); } }
        public static string PlayerFineReaction { get { return LocalizationManager.GetTranslation("PlayerFineReaction"); } }
        public static string PlayerFormGood { get { return LocalizationManager.GetTranslation("PlayerFormGood"); } }
        public static string PlayerFormPoorandmoralepoor { get { return LocalizationManager.GetTranslation("PlayerFormPoorandmoralepoor"); } }
        public static string PlayerFormPoorbutmoralegood { get { return LocalizationManager.GetTranslation("PlayerFormPoorbutmoralegood"); } }
        public static string PlayerHasPotential { get { return LocalizationManager.GetTranslation("PlayerHasPotential"); } }
        public static string PlayerINeedToPlayMore { get { return LocalizationManager.GetTranslation("PlayerINeedToPlayMore"); } }
        public static string PlayerInjured1 { get { return LocalizationManager.GetTranslation("PlayerInjured1"); } }
        public static string PlayerInjuredTraining { get { return LocalizationManager.GetTranslation("PlayerInjuredTraining"); } }
        public static string PlayerLikeTrainingGround { get { return LocalizationManager.GetTranslation("PlayerLikeTrainingGround"); } }
        public static string PlayerLikesCoach { get { return LocalizationManager.GetTranslation("PlayerLikesCoach"); } }
        public static string PlayerLikesManager { get { return LocalizationManager.GetTranslation("PlayerLikesManager"); } }
        public static string PlayerLikesManagerStyle { get { return LocalizationManager.GetTranslation("PlayerLikesManagerStyle"); } }
        public static string PlayerMoansAboutPlayer { get { return LocalizationManager.GetTranslation("PlayerMoansAboutPlayer"); } }
        public static string PlayerMoansAboutTrainingToHard { get { return LocalizationManager.GetTranslation("PlayerMoansAboutTrainingToHard"); } }
        public static string PlayerNameTransferListed { get { return LocalizationManager.GetTranslation("PlayerNameTransferListed"); } }
        /// <summary>
        /// PlayerOfTheYear and Playeroftheyear (further down) are two keys that differ only in
        /// letter case. C# identifiers are case-sensitive, so both exist as separate properties,
        /// each requesting its own key.
        /// </summary>
        public static string PlayerOfTheYear { get { return LocalizationManager.GetTranslation("PlayerOfTheYear"); } }
        public static string PlayerProfile { get { return LocalizationManager.GetTranslation("PlayerProfile"); } }
        public static string PlayerReachedFullPotential { get { return LocalizationManager.GetTranslation("PlayerReachedFullPotential"); } }
        public static string PlayerReactionToManagerLeaving { get { return LocalizationManager.GetTranslation("PlayerReactionToManagerLeaving"); } }
        public static string PlayerReturnsRehab { get { return LocalizationManager.GetTranslation("PlayerReturnsRehab"); } }
        public static string PlayerSearch { get { return LocalizationManager.GetTranslation("PlayerSearch"); } }
        public static string PlayerShortlists { get { return LocalizationManager.GetTranslation("PlayerShortlists"); } }
        public static string PlayerSquadNotStrongEnough { get { return LocalizationManager.GetTranslation("PlayerSquadNotStrongEnough"); } }
        public static string PlayerTrainedNewPos { get { return LocalizationManager.GetTranslation("PlayerTrainedNewPos"); } }
        public static string PlayerTransferRequest { get { return LocalizationManager.GetTranslation("PlayerTransferRequest"); } }
        public static string PlayerUnhappy { get { return LocalizationManager.GetTranslation("PlayerUnhappy"); } }
        public static string PlayerUrgesClubToAcceptOffer { get { return LocalizationManager.GetTranslation("PlayerUrgesClubToAcceptOffer"); } }
        public static string PlayerValuation { get { return LocalizationManager.GetTranslation("PlayerValuation"); } }
        public static string PlayerVeryUnhappy { get { return LocalizationManager.GetTranslation("PlayerVeryUnhappy"); } }
        public static string PlayerWantsToJoinClub { get { return LocalizationManager.GetTranslation("PlayerWantsToJoinClub"); } }
        public static string PlayerWillDevelopIntoCertainlyFourthTier { get { return LocalizationManager.GetTranslation("PlayerWillDevelopIntoCertainlyFourthTier"); } }
        public static string PlayerWillDevelopIntoCouldFourthTier { get { return LocalizationManager.GetTranslation("PlayerWillDevelopIntoCouldFourthTier"); } }
        public static string PlayerWillDevelopIntoGoodPlayer { get { return LocalizationManager.GetTranslation("PlayerWillDevelopIntoGoodPlayer"); } }
        public static string PlayerWillDevelopIntoPlayerCapableHighestLevel { get { return LocalizationManager.GetTranslation("PlayerWillDevelopIntoPlayerCapableHighestLevel"); } }
        public static string PlayerWillDevelopIntoPlayerSecondTier { get { return LocalizationManager.GetTranslation("PlayerWillDevelopIntoPlayerSecondTier"); } }
        public static string PlayerWillStruggle { get { return LocalizationManager.GetTranslation("PlayerWillStruggle"); } }
        /// <summary>
        /// This key sorts after PlayerWillStruggle because 'o' (111) follows 'W' (87). It is the
        /// lowercase twin of PlayerOfTheYear above, not the same lookup.
        /// </summary>
        public static string Playeroftheyear { get { return LocalizationManager.GetTranslation("Playeroftheyear"); } }
        public static string Playerretiresduetoinjury { get { return LocalizationManager.GetTranslation("Playerretiresduetoinjury"); } }
        /// <summary>
        /// "Players Contracts Expiring" follows "Playerretiresduetoinjury" because, after "Player",
        /// 's' (115) comes after 'r' (114). The space only matters from the next character on.
        /// </summary>
        public static string Players_Contracts_Expiring { get { return LocalizationManager.GetTranslation("Players Contracts Expiring"); } }
        public static string Players_Low_on_Fitness { get { return LocalizationManager.GetTranslation("Players Low on Fitness"); } }
        public static string Players_Low_on_Match_Sharpness { get { return LocalizationManager.GetTranslation("Players Low on Match Sharpness"); } }
        /// <summary>
        /// PlayersAskforChange comes after the "Players ..." keys that contain spaces, because a
        /// space (32) sorts below 'A' (65).
        /// </summary>
        public static string PlayersAskforChange { get { return LocalizationManager.GetTranslation("PlayersAskforChange"); } }
        public static string PlayersMoansAboutTrainingToRelaxed { get { return LocalizationManager.GetTranslation("PlayersMoansAboutTrainingToRelaxed"); } }
        public static string PlayersWantStyleChange { get { return LocalizationManager.GetTranslation("PlayersWantStyleChange"); } }
        public static string Playing_Style { get { return LocalizationManager.GetTranslation("Playing Style"); } }
        public static string Playoffs { get { return LocalizationManager.GetTranslation("Playoffs"); } }
        public static string Pld { get { return LocalizationManager.GetTranslation("Pld"); } }
        /// <summary>
        /// "Please Wait Processing" sorts ahead of "Please advise..." because 'W' (87) is below 'a'
        /// (97).
        /// </summary>
        public static string Please_Wait_Processing { get { return LocalizationManager.GetTranslation("Please Wait Processing"); } }
        /// <summary>
        /// Long sentence keys give names cut to 50 characters. Converting "Please advise what
        /// transfer offer you would like to make..." gives a name ending in "like_t", exactly 50
        /// characters, while the full sentence is still passed as the key. Two keys sharing their
        /// first 50 characters would produce the same name, which C# rejects as a duplicate member.
        /// </summary>
        public static string Please_advise_what_transfer_offer_you_would_like_t { get { return LocalizationManager.GetTranslation("Please advise what transfer offer you would like to make and we will send it to them immediately"); } }
        /// <summary>
        /// Here the cut falls right after "older", the 50th character, so " devices" remains only
        /// in the key.
        /// </summary>
        public static string Please_note_Loading_times_can_take_longer_on_older { get { return LocalizationManager.GetTranslation("Please note Loading times can take longer on older devices"); } }
        public static string Please_select_what_formation_and_tactics_you_belie { get { return LocalizationManager.GetTranslation("Please select what formation and tactics you believe the manager should use"); } }
        /// <summary>
        /// A key that converts to 50 characters or fewer keeps its full text in the name: "Please
        /// set the ticket pricing below" becomes a 35-character name with nothing dropped.
        /// </summary>
        public static string Please_set_the_ticket_pricing_below { get { return LocalizationManager.GetTranslation("Please set the ticket pricing below"); } }
        public static string Plus_Agents_Fee { get { return LocalizationManager.GetTranslation("Plus Agents Fee"); } }
        public static string PointsPerGameShort { get { return LocalizationManager.GetTranslation("PointsPerGameShort"); } }
        public static string Polish { get { return LocalizationManager.GetTranslation("Polish"); } }
        /// <summary>
        /// Portugal and Portuguese are separate keys, so a caller chooses between the two entries
        /// by choosing the property.
        /// </summary>
        public static string Portugal { get { return LocalizationManager.GetTranslation("Portugal"); } }
        public static string Portuguese { get { return LocalizationManager.GetTranslation("Portuguese"); } }
        public static string Position { get { return LocalizationManager.GetTranslation("Position"); } }
        public static string Position_Needs_Filling { get { return LocalizationManager.GetTranslation("Position Needs Filling"); } }
        public static string Position_Needs_Upgrading { get { return LocalizationManager.GetTranslation("Position Needs Upgrading"); } }
        public static string Possession { get { return LocalizationManager.GetTranslation("Possession"); } }
        /// <summary>
        /// This converted name is 46 characters, under the 50-character limit, so every word of the
        /// key appears in it.
        /// </summary>
        public static string Post_about_the_game_on_facebook_and_earn_coins { get { return LocalizationManager.GetTranslation("Post about the game on facebook and earn coins"); } }
        public static string PostMatchDrawText1 { get { return LocalizationManager.GetTranslation("PostMatchDrawText1"); } }
        /// <summary>
        /// In ordinal order "PostMatchDrawText10" sorts before "PostMatchDrawText2" because '1'
        /// (49) is below '2' (50) at the first differing character. That is why 10 to 18 follow 1
        /// directly in this list.
        /// </summary>
        public static string PostMatchDrawText10 { get { return LocalizationManager.GetTranslation("PostMatchDrawText10"); } }
        public static string PostMatchDrawText11 { get { return LocalizationManager.GetTranslation("PostMatchDrawText11"); } }
        public static string PostMatchDrawText12 { get { return LocalizationManager.GetTranslation("PostMatchDrawText12"); } }
        public static string PostMatchDrawText13 { get { return LocalizationManager.GetTranslation("PostMatchDrawText13"); } }
        public static string PostMatchDrawText14 { get { return LocalizationManager.GetTranslation("PostMatchDrawText14"); } }
        public static string PostMatchDrawText15 { get { return LocalizationManager.GetTranslation("PostMatchDrawText15"); } }
        public static string PostMatchDrawText16 { get { return LocalizationManager.GetTranslation("PostMatchDrawText16"); } }
        public static string PostMatchDrawText17 { get { return LocalizationManager.GetTranslation("PostMatchDrawText17"); } }
        /// <summary>
        /// Like every getter above it, this one returns the lookup result with no check or
        /// fallback, so whatever GetTranslation returns, including null or an empty string, reaches
        /// the caller as is.
        /// </summary>
        public static string PostMatchDrawText18 { get { return LocalizationManager.GetTranslation("PostMatchDrawText18"); } }
    }
}
