/*
 * Exposes localized text for the terms "Group E" through "Inadequate" as static read-only
 * properties of the shared ScriptLocalization partial class. Each getter passes a fixed key to
 * LocalizationManager.GetTranslation and returns that call's result, so no state is held here and
 * there is no call order to keep. The lookup runs on every read, so the text reflects the language
 * active at that moment; a caller that stores the string keeps the old text after a language
 * switch. Properties appear in ordinal order of their keys, so uppercase letters, spaces and
 * punctuation sort ahead of lowercase letters.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{		
		/// <summary>
		/// The key "Group E" holds a space, which an identifier cannot, so the property name uses
		/// an underscore instead. The lookup uses only the string literal. Renaming the property
		/// leaves the fetched term unchanged, while editing the literal points the property at a
		/// different term.
		/// </summary>
		public static string Group_E
		{
			get{return LocalizationManager.GetTranslation ("Group E");}
		}

		public static string Group_F
		{
			get{return LocalizationManager.GetTranslation ("Group F");}
		}

		public static string Group_G
		{
			get{return LocalizationManager.GetTranslation ("Group G");}
		}

		public static string Group_H
		{
			get{return LocalizationManager.GetTranslation ("Group H");}
		}

		public static string Group_I
		{
			get{return LocalizationManager.GetTranslation ("Group I");}
		}

		public static string Group_J
		{
			get{return LocalizationManager.GetTranslation ("Group J");}
		}

		public static string Group_K
		{
			get{return LocalizationManager.GetTranslation ("Group K");}
		}

		public static string Group_L
		{
			get{return LocalizationManager.GetTranslation ("Group L");}
		}

		/// <summary>
		/// This key has no spaces, so the name and the key match exactly. The getter passes nothing
		/// but the key, so any round number shown with this text has to be inserted by the caller
		/// after the getter returns.
		/// </summary>
		public static string GroupStageRoundNumber
		{
			get{return LocalizationManager.GetTranslation ("GroupStageRoundNumber");}
		}

		/// <summary>
		/// "Guadeloupe" follows "GroupStageRoundNumber" because their third characters compare as
		/// 'r' (0x72) below 'u' (0x75).
		/// </summary>
		public static string Guadeloupe
		{
			get{return LocalizationManager.GetTranslation ("Guadeloupe");}
		}

		public static string Guam
		{
			get{return LocalizationManager.GetTranslation ("Guam");}
		}

		public static string Guaranteed_Annual_Revenues
		{
			get{return LocalizationManager.GetTranslation ("Guaranteed Annual Revenues");}
		}

		public static string Guatemalan
		{
			get{return LocalizationManager.GetTranslation ("Guatemalan");}
		}

		/// <summary>
		/// The hyphen in "Guinea-Bissauan" also becomes an underscore in the name. This key sorts
		/// before "Guinean" because at the seventh character '-' (0x2D) is lower than 'n' (0x6E).
		/// </summary>
		public static string Guinea_Bissauan
		{
			get{return LocalizationManager.GetTranslation ("Guinea-Bissauan");}
		}

		public static string Guinean
		{
			get{return LocalizationManager.GetTranslation ("Guinean");}
		}

		/// <summary>
		/// Worked mapping: "Guinean (Bissau)" contains a space, '(' and ')', and each becomes '_'.
		/// That gives "Guinean__Bissau_", with a double underscore in the middle and a trailing
		/// one. The three Guinea properties name different keys, so choosing the wrong one still
		/// compiles but fetches a different term.
		/// </summary>
		public static string Guinean__Bissau_
		{
			get{return LocalizationManager.GetTranslation ("Guinean (Bissau)");}
		}

		public static string Guyanese
		{
			get{return LocalizationManager.GetTranslation ("Guyanese");}
		}

		/// <summary>
		/// All-caps keys such as "HEAD SCOUT REPORT" are separate terms from mixed-case ones like
		/// "Head Scout" further down. They sort before "Haitian" because ordinal comparison ranks
		/// every uppercase letter below every lowercase one, for example 'E' (0x45) against 'a'
		/// (0x61).
		/// </summary>
		public static string HEAD_SCOUT_REPORT
		{
			get{return LocalizationManager.GetTranslation ("HEAD SCOUT REPORT");}
		}

		public static string HIDEPREVIEW
		{
			get{return LocalizationManager.GetTranslation ("HIDEPREVIEW");}
		}

		public static string HINTS_AND_TIPS
		{
			get{return LocalizationManager.GetTranslation ("HINTS AND TIPS");}
		}

		public static string Haitian
		{
			get{return LocalizationManager.GetTranslation ("Haitian");}
		}

		/// <summary>
		/// "Half Time" comes before "HalfTimeDraw1" because the space (0x20) at the fifth character
		/// is lower than 'T' (0x54).
		/// </summary>
		public static string Half_Time
		{
			get{return LocalizationManager.GetTranslation ("Half Time");}
		}

		/// <summary>
		/// The HalfTimeDraw keys run from 1 to 21, but they are listed in string order rather than
		/// numeric order. "HalfTimeDraw1" is followed by 10 through 19, then 2, 20 and 21, then 3
		/// to 9. To check whether a number exists, search by name, not by position.
		/// </summary>
		public static string HalfTimeDraw1
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw1");}
		}

		public static string HalfTimeDraw10
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw10");}
		}

		public static string HalfTimeDraw11
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw11");}
		}

		public static string HalfTimeDraw12
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw12");}
		}

		public static string HalfTimeDraw13
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw13");}
		}

		public static string HalfTimeDraw14
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw14");}
		}

		public static string HalfTimeDraw15
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw15");}
		}

		public static string HalfTimeDraw16
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw16");}
		}

		public static string HalfTimeDraw17
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw17");}
		}

		public static string HalfTimeDraw18
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw18");}
		}

		public static string HalfTimeDraw19
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw19");}
		}

		/// <summary>
		/// This property sits between HalfTimeDraw19 and HalfTimeDraw20 because '2' is compared
		/// before the following digit. A hypothetical 22 would likewise fall after 21 and before 3.
		/// </summary>
		public static string HalfTimeDraw2
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw2");}
		}

		public static string HalfTimeDraw20
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw20");}
		}

		public static string HalfTimeDraw21
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw21");}
		}

		public static string HalfTimeDraw3
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw3");}
		}

		public static string HalfTimeDraw4
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw4");}
		}

		public static string HalfTimeDraw5
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw5");}
		}

		public static string HalfTimeDraw6
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw6");}
		}

		public static string HalfTimeDraw7
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw7");}
		}

		public static string HalfTimeDraw8
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw8");}
		}

		public static string HalfTimeDraw9
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeDraw9");}
		}

		/// <summary>
		/// The HalfTimeLose keys number 1 to 36, the largest numbered set among these properties,
		/// and they follow the same string ordering. For example, HalfTimeLose3 sits between
		/// HalfTimeLose29 and HalfTimeLose30. No accessor here takes a number, so a caller that
		/// picks a variant at run time must map the number to a property itself.
		/// </summary>
		public static string HalfTimeLose1
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose1");}
		}

		public static string HalfTimeLose10
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose10");}
		}

		public static string HalfTimeLose11
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose11");}
		}

		public static string HalfTimeLose12
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose12");}
		}

		public static string HalfTimeLose13
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose13");}
		}

		public static string HalfTimeLose14
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose14");}
		}

		public static string HalfTimeLose15
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose15");}
		}

		public static string HalfTimeLose16
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose16");}
		}

		public static string HalfTimeLose17
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose17");}
		}

		public static string HalfTimeLose18
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose18");}
		}

		public static string HalfTimeLose19
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose19");}
		}

		public static string HalfTimeLose2
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose2");}
		}

		public static string HalfTimeLose20
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose20");}
		}

		public static string HalfTimeLose21
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose21");}
		}

		public static string HalfTimeLose22
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose22");}
		}

		public static string HalfTimeLose23
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose23");}
		}

		public static string HalfTimeLose24
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose24");}
		}

		public static string HalfTimeLose25
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose25");}
		}

		public static string HalfTimeLose26
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose26");}
		}

		public static string HalfTimeLose27
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose27");}
		}

		public static string HalfTimeLose28
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose28");}
		}

		public static string HalfTimeLose29
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose29");}
		}

		public static string HalfTimeLose3
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose3");}
		}

		public static string HalfTimeLose30
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose30");}
		}

		public static string HalfTimeLose31
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose31");}
		}

		public static string HalfTimeLose32
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose32");}
		}

		public static string HalfTimeLose33
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose33");}
		}

		public static string HalfTimeLose34
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose34");}
		}

		public static string HalfTimeLose35
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose35");}
		}

		public static string HalfTimeLose36
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose36");}
		}

		public static string HalfTimeLose4
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose4");}
		}

		public static string HalfTimeLose5
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose5");}
		}

		public static string HalfTimeLose6
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose6");}
		}

		public static string HalfTimeLose7
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose7");}
		}

		public static string HalfTimeLose8
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose8");}
		}

		public static string HalfTimeLose9
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeLose9");}
		}

		/// <summary>
		/// HalfTimeWin stops at 18, so the three outcome sets have 21, 36 and 18 members. Code that
		/// picks a variant by number has to keep a separate range per outcome, because a
		/// HalfTimeWin19 has no property among these.
		/// </summary>
		public static string HalfTimeWin1
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin1");}
		}

		public static string HalfTimeWin10
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin10");}
		}

		public static string HalfTimeWin11
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin11");}
		}

		public static string HalfTimeWin12
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin12");}
		}

		public static string HalfTimeWin13
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin13");}
		}

		public static string HalfTimeWin14
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin14");}
		}

		public static string HalfTimeWin15
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin15");}
		}

		public static string HalfTimeWin16
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin16");}
		}

		public static string HalfTimeWin17
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin17");}
		}

		public static string HalfTimeWin18
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin18");}
		}

		public static string HalfTimeWin2
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin2");}
		}

		public static string HalfTimeWin3
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin3");}
		}

		public static string HalfTimeWin4
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin4");}
		}

		public static string HalfTimeWin5
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin5");}
		}

		public static string HalfTimeWin6
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin6");}
		}

		public static string HalfTimeWin7
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin7");}
		}

		public static string HalfTimeWin8
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin8");}
		}

		public static string HalfTimeWin9
		{
			get{return LocalizationManager.GetTranslation ("HalfTimeWin9");}
		}

		public static string Handling
		{
			get{return LocalizationManager.GetTranslation ("Handling");}
		}

		public static string Happy
		{
			get{return LocalizationManager.GetTranslation ("Happy");}
		}

		public static string HasAdoptedStyleRequested
		{
			get{return LocalizationManager.GetTranslation ("HasAdoptedStyleRequested");}
		}

		/// <summary>
		/// Several terms come in pairs whose second key adds "ACH": this one, the two
		/// Have90PlusRated terms, HireOverseasScout, HireU23Manager and the four HomeAttendance
		/// terms. Each pair is two separate lookups, so changing one text leaves its partner as it
		/// was.
		/// </summary>
		public static string Have20ShotsOnTargetInAMatch
		{
			get{return LocalizationManager.GetTranslation ("Have20ShotsOnTargetInAMatch");}
		}

		public static string Have20ShotsOnTargetInAMatchACH
		{
			get{return LocalizationManager.GetTranslation ("Have20ShotsOnTargetInAMatchACH");}
		}

		public static string Have90PlusRatedSquad
		{
			get{return LocalizationManager.GetTranslation ("Have90PlusRatedSquad");}
		}

		public static string Have90PlusRatedSquadACH
		{
			get{return LocalizationManager.GetTranslation ("Have90PlusRatedSquadACH");}
		}

		public static string Have90PlusRatedStaff
		{
			get{return LocalizationManager.GetTranslation ("Have90PlusRatedStaff");}
		}

		public static string Have90PlusRatedStaffACH
		{
			get{return LocalizationManager.GetTranslation ("Have90PlusRatedStaffACH");}
		}

		public static string Head_Coach
		{
			get{return LocalizationManager.GetTranslation ("Head Coach");}
		}

		public static string Head_Scout
		{
			get{return LocalizationManager.GetTranslation ("Head Scout");}
		}

		public static string HealthGood
		{
			get{return LocalizationManager.GetTranslation ("HealthGood");}
		}

		public static string HealthOkay
		{
			get{return LocalizationManager.GetTranslation ("HealthOkay");}
		}

		/// <summary>
		/// The Health keys follow ordinal order, not the level they describe. "HealthVeryPoor"
		/// precedes "HealthVerygood" because uppercase 'P' (0x50) ranks below lowercase 'g' (0x67).
		/// The property name copies the key's lowercase 'g' instead of capitalizing it.
		/// </summary>
		public static string HealthVeryPoor
		{
			get{return LocalizationManager.GetTranslation ("HealthVeryPoor");}
		}

		public static string HealthVerygood
		{
			get{return LocalizationManager.GetTranslation ("HealthVerygood");}
		}

		public static string HealthWeak
		{
			get{return LocalizationManager.GetTranslation ("HealthWeak");}
		}

		public static string Help_Support
		{
			get{return LocalizationManager.GetTranslation ("Help Support");}
		}

		public static string Hernia
		{
			get{return LocalizationManager.GetTranslation ("Hernia");}
		}

		public static string Herzegovinian
		{
			get{return LocalizationManager.GetTranslation ("Herzegovinian");}
		}

		public static string High_Pressing
		{
			get{return LocalizationManager.GetTranslation ("High Pressing");}
		}

		/// <summary>
		/// Every space in this long key becomes an underscore, and the original case is kept, hence
		/// the lowercase "intensity". It sorts after "High Pressing" because 'P' ranks below 'i'.
		/// </summary>
		public static string High_intensity_session_or_midweek_game
		{
			get{return LocalizationManager.GetTranslation ("High intensity session or midweek game");}
		}

		/// <summary>
		/// "HighToLow" falls between "High intensity…" and "HigherRatedJobs". A space (0x20) ranks
		/// below 'T' (0x54), and 'T' ranks below 'e' (0x65).
		/// </summary>
		public static string HighToLow
		{
			get{return LocalizationManager.GetTranslation ("HighToLow");}
		}

		public static string HigherRatedJobs
		{
			get{return LocalizationManager.GetTranslation ("HigherRatedJobs");}
		}

		public static string Highest_Earner
		{
			get{return LocalizationManager.GetTranslation ("Highest Earner");}
		}

		/// <summary>
		/// For long keys the property name is cut short, while the full sentence is still passed to
		/// GetTranslation. This name stops at "the_" after exactly 50 characters. The two names
		/// starting "I_have" and the one starting "IGet" below are also cut at 50 characters. "High
		/// intensity session or midweek game" is short enough to keep in full. To learn which text
		/// a property fetches, read its literal, not its name.
		/// </summary>
		public static string Hint_The_better_rated_your_commercial_manager_the_
		{
			get{return LocalizationManager.GetTranslation ("Hint The better rated your commercial manager the greater commercial revenue you will generate");}
		}

		/// <summary>
		/// "Hints", "Hints Tips" and "Hints1" are three separate keys. The space in "Hints Tips"
		/// sorts it between the bare "Hints" and the numbered ones. "HINTS AND TIPS" further up is
		/// yet another term. The numbered Hints run from 1 to 25 in string order.
		/// </summary>
		public static string Hints
		{
			get{return LocalizationManager.GetTranslation ("Hints");}
		}

		public static string Hints_Tips
		{
			get{return LocalizationManager.GetTranslation ("Hints Tips");}
		}

		public static string Hints1
		{
			get{return LocalizationManager.GetTranslation ("Hints1");}
		}

		public static string Hints10
		{
			get{return LocalizationManager.GetTranslation ("Hints10");}
		}

		public static string Hints11
		{
			get{return LocalizationManager.GetTranslation ("Hints11");}
		}

		public static string Hints12
		{
			get{return LocalizationManager.GetTranslation ("Hints12");}
		}

		public static string Hints13
		{
			get{return LocalizationManager.GetTranslation ("Hints13");}
		}

		public static string Hints14
		{
			get{return LocalizationManager.GetTranslation ("Hints14");}
		}

		public static string Hints15
		{
			get{return LocalizationManager.GetTranslation ("Hints15");}
		}

		public static string Hints16
		{
			get{return LocalizationManager.GetTranslation ("Hints16");}
		}

		public static string Hints17
		{
			get{return LocalizationManager.GetTranslation ("Hints17");}
		}

		public static string Hints18
		{
			get{return LocalizationManager.GetTranslation ("Hints18");}
		}

		public static string Hints19
		{
			get{return LocalizationManager.GetTranslation ("Hints19");}
		}

		public static string Hints2
		{
			get{return LocalizationManager.GetTranslation ("Hints2");}
		}

		public static string Hints20
		{
			get{return LocalizationManager.GetTranslation ("Hints20");}
		}

		public static string Hints21
		{
			get{return LocalizationManager.GetTranslation ("Hints21");}
		}

		public static string Hints22
		{
			get{return LocalizationManager.GetTranslation ("Hints22");}
		}

		public static string Hints23
		{
			get{return LocalizationManager.GetTranslation ("Hints23");}
		}

		public static string Hints24
		{
			get{return LocalizationManager.GetTranslation ("Hints24");}
		}

		public static string Hints25
		{
			get{return LocalizationManager.GetTranslation ("Hints25");}
		}

		public static string Hints3
		{
			get{return LocalizationManager.GetTranslation ("Hints3");}
		}

		public static string Hints4
		{
			get{return LocalizationManager.GetTranslation ("Hints4");}
		}

		public static string Hints5
		{
			get{return LocalizationManager.GetTranslation ("Hints5");}
		}

		public static string Hints6
		{
			get{return LocalizationManager.GetTranslation ("Hints6");}
		}

		public static string Hints7
		{
			get{return LocalizationManager.GetTranslation ("Hints7");}
		}

		public static string Hints8
		{
			get{return LocalizationManager.GetTranslation ("Hints8");}
		}

		public static string Hints9
		{
			get{return LocalizationManager.GetTranslation ("Hints9");}
		}

		public static string Hire_Agent
		{
			get{return LocalizationManager.GetTranslation ("Hire Agent");}
		}

		public static string Hire_Staff
		{
			get{return LocalizationManager.GetTranslation ("Hire Staff");}
		}

		public static string HireOverseasScout
		{
			get{return LocalizationManager.GetTranslation ("HireOverseasScout");}
		}

		public static string HireOverseasScoutACH
		{
			get{return LocalizationManager.GetTranslation ("HireOverseasScoutACH");}
		}

		public static string HireU23Manager
		{
			get{return LocalizationManager.GetTranslation ("HireU23Manager");}
		}

		public static string HireU23ManagerACH
		{
			get{return LocalizationManager.GetTranslation ("HireU23ManagerACH");}
		}

		public static string HitTargets
		{
			get{return LocalizationManager.GetTranslation ("HitTargets");}
		}

		/// <summary>
		/// "Home", "Home Kit" and "HomeShort" are each fetched by their own key. Nothing here
		/// derives the short form from the longer one.
		/// </summary>
		public static string Home
		{
			get{return LocalizationManager.GetTranslation ("Home");}
		}

		public static string Home_Kit
		{
			get{return LocalizationManager.GetTranslation ("Home Kit");}
		}

		/// <summary>
		/// The digits are part of the key text only. Nothing here compares an attendance figure, so
		/// the caller decides which of the four levels to show.
		/// </summary>
		public static string HomeAttendance10000
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance10000");}
		}

		public static string HomeAttendance10000ACH
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance10000ACH");}
		}

		public static string HomeAttendance20000
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance20000");}
		}

		public static string HomeAttendance20000ACH
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance20000ACH");}
		}

		public static string HomeAttendance40000
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance40000");}
		}

		public static string HomeAttendance40000ACH
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance40000ACH");}
		}

		public static string HomeAttendance80000
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance80000");}
		}

		public static string HomeAttendance80000ACH
		{
			get{return LocalizationManager.GetTranslation ("HomeAttendance80000ACH");}
		}

		public static string HomeShort
		{
			get{return LocalizationManager.GetTranslation ("HomeShort");}
		}

		public static string Honduran
		{
			get{return LocalizationManager.GetTranslation ("Honduran");}
		}

		public static string Hungarian
		{
			get{return LocalizationManager.GetTranslation ("Hungarian");}
		}

		/// <summary>
		/// This key is a full sentence. It sorts first among the keys starting with "I" because the
		/// space after "I" (0x20) is lower than both the '-' (0x2D) in "I-Kiribati" and the 'A' in
		/// the IAP keys.
		/// </summary>
		public static string I_have_been_a_Director_of_Football_at_several_top_
		{
			get{return LocalizationManager.GetTranslation ("I have been a Director of Football at several top clubs and let me tell you it can be a tough job I will give you some advice to help you in your career");}
		}

		public static string I_have_identified_a_player_that_I_would_like_bring
		{
			get{return LocalizationManager.GetTranslation ("I have identified a player that I would like bring to the club");}
		}

		/// <summary>
		/// The hyphen in "I-Kiribati" becomes an underscore, which places the name I_Kiribati among
		/// the truncated I_have names even though its key is unrelated.
		/// </summary>
		public static string I_Kiribati
		{
			get{return LocalizationManager.GetTranslation ("I-Kiribati");}
		}

		/// <summary>
		/// Among these properties, the IAPCoinBtn terms have Title keys for buttons 1 to 6 but Desc
		/// keys only for 1 and 2. "IAPCoinBtn1Desc" sorts before "IAPCoinBtn1Title" because 'D'
		/// ranks below 'T'. Code that reads a Desc property per button finds none here past button
		/// 2.
		/// </summary>
		public static string IAPCoinBtn1Desc
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn1Desc");}
		}

		public static string IAPCoinBtn1Title
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn1Title");}
		}

		public static string IAPCoinBtn2Desc
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn2Desc");}
		}

		public static string IAPCoinBtn2Title
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn2Title");}
		}

		public static string IAPCoinBtn3Title
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn3Title");}
		}

		public static string IAPCoinBtn4Title
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn4Title");}
		}

		public static string IAPCoinBtn5Title
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn5Title");}
		}

		public static string IAPCoinBtn6Title
		{
			get{return LocalizationManager.GetTranslation ("IAPCoinBtn6Title");}
		}

		public static string IGet_better_jobs_and_attract_better_staff_and_play
		{
			get{return LocalizationManager.GetTranslation ("IGet better jobs and attract better staff and players");}
		}

		public static string IMPROVES_MORALE
		{
			get{return LocalizationManager.GetTranslation ("IMPROVES MORALE");}
		}

		/// <summary>
		/// The two-letter key "IN" is its own term. It sorts ahead of the INCREASE keys because it
		/// is a prefix of them.
		/// </summary>
		public static string IN
		{
			get{return LocalizationManager.GetTranslation ("IN");}
		}

		/// <summary>
		/// These keys use two kinds of separator. "INCREASE COACHING LEVEL" uses spaces, while
		/// "INCREASE_COMMERCIAL_LEVEL" and "INCREASE_PHYSIO_LEVEL" have underscores in the key
		/// itself. All three property names look alike, so check the key's separator when editing a
		/// literal.
		/// </summary>
		public static string INCREASE_COACHING_LEVEL
		{
			get{return LocalizationManager.GetTranslation ("INCREASE COACHING LEVEL");}
		}

		public static string INCREASE_WAGE_AND_AVAILABLE_FUNDS
		{
			get{return LocalizationManager.GetTranslation ("INCREASE WAGE AND AVAILABLE FUNDS");}
		}

		public static string INCREASE_WAGE_BUDGET
		{
			get{return LocalizationManager.GetTranslation ("INCREASE WAGE BUDGET");}
		}

		/// <summary>
		/// At the ninth character this key has 'S' (0x53) while "INCREASE_COMMERCIAL_LEVEL" has '_'
		/// (0x5F), so this key comes first. The "INCREASE WAGE" keys, with a space (0x20) at that
		/// position, come before both.
		/// </summary>
		public static string INCREASES_FITNESS_RECOVERY
		{
			get{return LocalizationManager.GetTranslation ("INCREASES FITNESS RECOVERY");}
		}

		public static string INCREASE_COMMERCIAL_LEVEL
		{
			get{return LocalizationManager.GetTranslation ("INCREASE_COMMERCIAL_LEVEL");}
		}

		public static string INCREASE_PHYSIO_LEVEL
		{
			get{return LocalizationManager.GetTranslation ("INCREASE_PHYSIO_LEVEL");}
		}

		public static string INJURED_PLAYER_REPORT
		{
			get{return LocalizationManager.GetTranslation ("INJURED PLAYER REPORT");}
		}

		public static string INTERVIEWED
		{
			get{return LocalizationManager.GetTranslation ("INTERVIEWED");}
		}

		public static string INVITE_FRIENDS
		{
			get{return LocalizationManager.GetTranslation ("INVITE FRIENDS");}
		}

		/// <summary>
		/// "Icelander" follows the all-caps IN keys because 'N' (0x4E) ranks below 'c' (0x63).
		/// "Icelander" and "Icelandic" differ only in their last letters but are separate terms.
		/// </summary>
		public static string Icelander
		{
			get{return LocalizationManager.GetTranslation ("Icelander");}
		}

		public static string Icelandic
		{
			get{return LocalizationManager.GetTranslation ("Icelandic");}
		}

		public static string Impatient
		{
			get{return LocalizationManager.GetTranslation ("Impatient");}
		}

		public static string Import
		{
			get{return LocalizationManager.GetTranslation ("Import");}
		}

		public static string Important_Star_Player
		{
			get{return LocalizationManager.GetTranslation ("Important Star Player");}
		}

		public static string ImpressedWithManager
		{
			get{return LocalizationManager.GetTranslation ("ImpressedWithManager");}
		}

		public static string ImproveOffer
		{
			get{return LocalizationManager.GetTranslation ("ImproveOffer");}
		}

		/// <summary>
		/// "In Pos Mentality" and "In Possession" share the prefix "In Pos". The space at the
		/// seventh character puts Mentality first. Both come before "Inadequate" because the space
		/// after "In" ranks below 'a'.
		/// </summary>
		public static string In_Pos_Mentality
		{
			get{return LocalizationManager.GetTranslation ("In Pos Mentality");}
		}

		public static string In_Possession
		{
			get{return LocalizationManager.GetTranslation ("In Possession");}
		}

		/// <summary>
		/// This is the last key in ordinal order, so it marks the end of the range these properties
		/// cover; any key sorting after "Inadequate" has no property among these.
		/// </summary>
		public static string Inadequate
		{
			get{return LocalizationManager.GetTranslation ("Inadequate");}
		}
	}
}
