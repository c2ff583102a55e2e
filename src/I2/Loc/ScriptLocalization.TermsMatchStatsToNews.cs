/*
 * Exposes a fixed set of I2 localization terms as static string properties, each of which asks
 * LocalizationManager for the translation of one hard-coded term key every time it is read. No
 * state is held here: the getters cache nothing and share no fields, so each result follows
 * whatever language and term data the manager holds at the moment of the call. Every getter passes
 * the same trailing arguments (true, 0, true, false, null, null), so they differ only in the key
 * string. Property names mostly mirror the keys, with spaces and other characters not allowed in
 * identifiers turned into underscores.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Members run in ordinal order of their keys, not numeric order. "MatchStatsText4" is a
		/// prefix of "MatchStatsText40", so it sorts first, and 40 through 49 all come before 5
		/// because comparison stops at the first differing character, '4' against '5'. Keep this
		/// order in mind when looking for a term by number.
		/// </summary>
		public static string MatchStatsText4
		{
			get
			{
				// Only the quoted key reaches the lookup; the property name plays no part in it.
				// The key must match the term name in the I2 term source exactly, including case,
				// or the lookup finds nothing for it.
				return LocalizationManager.GetTranslation("MatchStatsText4", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The digits are plain key text. Nothing here builds a key from a number, so code wanting
		/// text 40 must read this property by name, or call GetTranslation with the composed key
		/// itself.
		/// </summary>
		public static string MatchStatsText40
		{
			get
			{
				// The result is fetched again on every read, so a caller that shows this text
				// every frame pays for a lookup each time; holding the string until the language
				// changes is left to the caller.
				return LocalizationManager.GetTranslation("MatchStatsText40", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText41
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText41", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText42
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText42", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText43
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText43", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText44
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText44", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText45
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText45", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText46
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText46", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText47
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText47", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText48
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText48", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText49
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText49", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Comes after MatchStatsText49 because the ordinal comparison of "MatchStatsText49" with
		/// "MatchStatsText5" is decided at the fifteenth character, where '4' sorts before '5'.
		/// </summary>
		public static string MatchStatsText5
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText5", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Same pattern as its neighbours: one key, the same fixed arguments, no caching, and the
		/// text resolved for the current language at the moment of the read.
		/// </summary>
		public static string MatchStatsText50
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText50", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText51
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText51", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText52
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText52", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText53
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText53", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText54
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText54", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText55
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText55", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText56
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText56", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText57
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText57", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText58
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText58", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText59
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText59", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Placed after 59 and before 60 by the same ordinal rule: "MatchStatsText6" is a prefix of
		/// "MatchStatsText60", so the shorter key sorts first.
		/// </summary>
		public static string MatchStatsText6
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText6", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText60
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText60", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText61
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText61", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText62
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText62", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText63
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText63", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText7
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText7", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Sits after 7 because "MatchStatsText7" is a prefix of "MatchStatsText79", and before 8
		/// because '7' sorts before '8'. The gap in numbering between 63 and 79 has no meaning to
		/// this getter; each key is looked up on its own.
		/// </summary>
		public static string MatchStatsText79
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText79", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText8
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText8", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText80
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText80", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText81
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText81", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText82
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText82", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText9
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText9", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "MatchStatsText98" follows "MatchStatsText9" as a longer key with the same prefix, and
		/// 99 follows 98 on the last digit.
		/// </summary>
		public static string MatchStatsText98
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText98", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsText99
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsText99", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Digits sort before letters in ordinal order, so the StarPlayer and WorstPlayer keys come
		/// after every numbered MatchStatsText key, and 'S' before 'W' places the star group ahead
		/// of the worst group.
		/// </summary>
		public static string MatchStatsTextStarPlayer1
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsTextStarPlayer1", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsTextStarPlayer2
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsTextStarPlayer2", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsTextStarPlayer3
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsTextStarPlayer3", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The trailing digit again belongs to the key only; WorstPlayer1 to 3 are three separate
		/// terms, each translated independently.
		/// </summary>
		public static string MatchStatsTextWorstPlayer1
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsTextWorstPlayer1", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsTextWorstPlayer2
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsTextWorstPlayer2", true, 0, true, false, null, null);
			}
		}

		public static string MatchStatsTextWorstPlayer3
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchStatsTextWorstPlayer3", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key is "Matchday Revenue Overview"; each space became an underscore in the property
		/// name. It sorts after the MatchStats keys because lowercase 'd' (0x64) comes after
		/// uppercase 'S' (0x53) in ordinal comparison.
		/// </summary>
		public static string Matchday_Revenue_Overview
		{
			get
			{
				// The spaces in the key are significant: the term in the source must be named with
				// spaces, not underscores, for this call to resolve.
				return LocalizationManager.GetTranslation("Matchday Revenue Overview", true, 0, true, false, null, null);
			}
		}

		public static string Matchday_Revenues
		{
			get
			{
				return LocalizationManager.GetTranslation("Matchday Revenues", true, 0, true, false, null, null);
			}
		}

		public static string Matchday_Ticket_Demand
		{
			get
			{
				return LocalizationManager.GetTranslation("Matchday Ticket Demand", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "Matchday…" sorts before "Matches…" because 'd' precedes 'e', and both sort after the
		/// MatchStats keys for the case reason given above.
		/// </summary>
		public static string MatchesManagersPreferredPlayStyle
		{
			get
			{
				return LocalizationManager.GetTranslation("MatchesManagersPreferredPlayStyle", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "Matchsharpness low", with a lowercase word after the space; case and spacing must
		/// match the source term exactly.
		/// </summary>
		public static string Matchsharpness_low
		{
			get
			{
				return LocalizationManager.GetTranslation("Matchsharpness low", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "Mauritanian" precedes "Mauritian" because the seventh character 'a' sorts before 'i';
		/// nearby country terms stay in key order, not alphabetical order by meaning.
		/// </summary>
		public static string Mauritanian
		{
			get
			{
				return LocalizationManager.GetTranslation("Mauritanian", true, 0, true, false, null, null);
			}
		}

		public static string Mauritian
		{
			get
			{
				return LocalizationManager.GetTranslation("Mauritian", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// A short key with no spaces, so the property name and the key are identical; renaming the
		/// property alone does not touch the lookup.
		/// </summary>
		public static string MaxSquad
		{
			get
			{
				return LocalizationManager.GetTranslation("MaxSquad", true, 0, true, false, null, null);
			}
		}

		public static string MaxThreeLoanPlayers
		{
			get
			{
				return LocalizationManager.GetTranslation("MaxThreeLoanPlayers", true, 0, true, false, null, null);
			}
		}

		public static string MaxWageBudget
		{
			get
			{
				return LocalizationManager.GetTranslation("MaxWageBudget", true, 0, true, false, null, null);
			}
		}

		public static string Medical
		{
			get
			{
				return LocalizationManager.GetTranslation("Medical", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Medical and MedicalFacilities are distinct keys; a term named as a prefix of another is
		/// resolved independently, and changing one translation never affects the other.
		/// </summary>
		public static string MedicalFacilities
		{
			get
			{
				return LocalizationManager.GetTranslation("MedicalFacilities", true, 0, true, false, null, null);
			}
		}

		public static string MedicalLigamentStrain
		{
			get
			{
				return LocalizationManager.GetTranslation("MedicalLigamentStrain", true, 0, true, false, null, null);
			}
		}

		public static string MedicalRehabWarning
		{
			get
			{
				return LocalizationManager.GetTranslation("MedicalRehabWarning", true, 0, true, false, null, null);
			}
		}

		public static string MeetTarget
		{
			get
			{
				return LocalizationManager.GetTranslation("MeetTarget", true, 0, true, false, null, null);
			}
		}

		public static string MeetTargetACH
		{
			get
			{
				return LocalizationManager.GetTranslation("MeetTargetACH", true, 0, true, false, null, null);
			}
		}

		public static string MeetTheBoard
		{
			get
			{
				return LocalizationManager.GetTranslation("MeetTheBoard", true, 0, true, false, null, null);
			}
		}

		public static string MeetTheManager
		{
			get
			{
				return LocalizationManager.GetTranslation("MeetTheManager", true, 0, true, false, null, null);
			}
		}

		public static string Mentality
		{
			get
			{
				return LocalizationManager.GetTranslation("Mentality", true, 0, true, false, null, null);
			}
		}

		public static string Merchandise
		{
			get
			{
				return LocalizationManager.GetTranslation("Merchandise", true, 0, true, false, null, null);
			}
		}

		public static string Messages
		{
			get
			{
				return LocalizationManager.GetTranslation("Messages", true, 0, true, false, null, null);
			}
		}

		public static string Mexican
		{
			get
			{
				return LocalizationManager.GetTranslation("Mexican", true, 0, true, false, null, null);
			}
		}

		public static string Mexico
		{
			get
			{
				return LocalizationManager.GetTranslation("Mexico", true, 0, true, false, null, null);
			}
		}

		public static string Micronesian
		{
			get
			{
				return LocalizationManager.GetTranslation("Micronesian", true, 0, true, false, null, null);
			}
		}

		public static string Midfield
		{
			get
			{
				return LocalizationManager.GetTranslation("Midfield", true, 0, true, false, null, null);
			}
		}

		public static string Midfielders
		{
			get
			{
				return LocalizationManager.GetTranslation("Midfielders", true, 0, true, false, null, null);
			}
		}

		public static string Midtable
		{
			get
			{
				return LocalizationManager.GetTranslation("Midtable", true, 0, true, false, null, null);
			}
		}

		public static string MildConcussion
		{
			get
			{
				return LocalizationManager.GetTranslation("MildConcussion", true, 0, true, false, null, null);
			}
		}

		public static string MinorGroinTear
		{
			get
			{
				return LocalizationManager.GetTranslation("MinorGroinTear", true, 0, true, false, null, null);
			}
		}

		public static string MinorHeadInjury
		{
			get
			{
				return LocalizationManager.GetTranslation("MinorHeadInjury", true, 0, true, false, null, null);
			}
		}

		public static string Moldovan
		{
			get
			{
				return LocalizationManager.GetTranslation("Moldovan", true, 0, true, false, null, null);
			}
		}

		public static string Monacan
		{
			get
			{
				return LocalizationManager.GetTranslation("Monacan", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Placed among nationality terms purely by key order: "Monday" sorts between "Monacan" and
		/// "Mongolian" on the fourth and fifth characters.
		/// </summary>
		public static string Monday
		{
			get
			{
				return LocalizationManager.GetTranslation("Monday", true, 0, true, false, null, null);
			}
		}

		public static string Mongolian
		{
			get
			{
				return LocalizationManager.GetTranslation("Mongolian", true, 0, true, false, null, null);
			}
		}

		public static string Montenegrin
		{
			get
			{
				return LocalizationManager.GetTranslation("Montenegrin", true, 0, true, false, null, null);
			}
		}

		public static string MonthlySalary
		{
			get
			{
				return LocalizationManager.GetTranslation("MonthlySalary", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "MonthlySalary" comes before "Montserratian" because 'h' sorts before 's' at the fifth
		/// character.
		/// </summary>
		public static string Montserratian
		{
			get
			{
				return LocalizationManager.GetTranslation("Montserratian", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key is used exactly as written; the getter adds nothing to it and does not interpret
		/// the name.
		/// </summary>
		public static string MoodWMorale
		{
			get
			{
				return LocalizationManager.GetTranslation("MoodWMorale", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "More Info" with a space, mapped to the identifier More_Info.
		/// </summary>
		public static string More_Info
		{
			get
			{
				return LocalizationManager.GetTranslation("More Info", true, 0, true, false, null, null);
			}
		}

		public static string Moroccan
		{
			get
			{
				return LocalizationManager.GetTranslation("Moroccan", true, 0, true, false, null, null);
			}
		}

		public static string Mosotho
		{
			get
			{
				return LocalizationManager.GetTranslation("Mosotho", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "Most Popular"; as with every getter here, the text returned is whatever the manager
		/// resolves for that exact key at call time.
		/// </summary>
		public static string Most_Popular
		{
			get
			{
				return LocalizationManager.GetTranslation("Most Popular", true, 0, true, false, null, null);
			}
		}

		public static string Motswana
		{
			get
			{
				return LocalizationManager.GetTranslation("Motswana", true, 0, true, false, null, null);
			}
		}

		public static string Mozambican
		{
			get
			{
				return LocalizationManager.GetTranslation("Mozambican", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Like the rest, passes false as the fifth argument, the same value as every other getter
		/// in this class, so no getter here differs from the others in that setting.
		/// </summary>
		public static string MultiMillionaireInvestment
		{
			get
			{
				return LocalizationManager.GetTranslation("MultiMillionaireInvestment", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// A long single-word key; property name and key are identical, so the name can be searched
		/// for directly in the term source.
		/// </summary>
		public static string MultipleBuildingJobsOfSameTypeActive
		{
			get
			{
				return LocalizationManager.GetTranslation("MultipleBuildingJobsOfSameTypeActive", true, 0, true, false, null, null);
			}
		}

		public static string MustUpgradeTrainingGroundFirst
		{
			get
			{
				return LocalizationManager.GetTranslation("MustUpgradeTrainingGroundFirst", true, 0, true, false, null, null);
			}
		}

		public static string MustUpgradeYouthAcademyFirst
		{
			get
			{
				return LocalizationManager.GetTranslation("MustUpgradeYouthAcademyFirst", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The property name is a shortened form of the key, while the key itself is the whole
		/// sentence, with its punctuation left out and spaces kept. Editing that sentence in the
		/// term source without editing this string makes the lookup miss, because the sentence text
		/// is the term name.
		/// </summary>
		public static string My_squad_report_will_detail_what_i_believe_is_my_b
		{
			get
			{
				return LocalizationManager.GetTranslation("My squad report will detail what i believe is my best starting team in my preferred formation You will see symbols by certain players which are explained below and sometimes gaps where players for certain positions are required", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Uppercase keys like "NEW…" sort before "NO…" ('E' before 'O'), and the whole uppercase-N
		/// run sorts before "Namibian" because uppercase 'O' (0x4F) precedes lowercase 'a' (0x61).
		/// </summary>
		public static string NEWBillionaireInvestment
		{
			get
			{
				return LocalizationManager.GetTranslation("NEWBillionaireInvestment", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// A separate term whose key merely starts with the previous key; the two are looked up and
		/// translated independently.
		/// </summary>
		public static string NEWBillionaireInvestmentnonewdeal
		{
			get
			{
				return LocalizationManager.GetTranslation("NEWBillionaireInvestmentnonewdeal", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "NO THANKS". It sorts before "NO1" because a space (0x20) comes before the digit '1'
		/// (0x31).
		/// </summary>
		public static string NO_THANKS
		{
			get
			{
				return LocalizationManager.GetTranslation("NO THANKS", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// NO1 to NO5 are five distinct keys; the digit is only part of the key text and no getter
		/// chooses among them.
		/// </summary>
		public static string NO1
		{
			get
			{
				return LocalizationManager.GetTranslation("NO1", true, 0, true, false, null, null);
			}
		}

		public static string NO2
		{
			get
			{
				return LocalizationManager.GetTranslation("NO2", true, 0, true, false, null, null);
			}
		}

		public static string NO3
		{
			get
			{
				return LocalizationManager.GetTranslation("NO3", true, 0, true, false, null, null);
			}
		}

		public static string NO4
		{
			get
			{
				return LocalizationManager.GetTranslation("NO4", true, 0, true, false, null, null);
			}
		}

		public static string NO5
		{
			get
			{
				return LocalizationManager.GetTranslation("NO5", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "NOT SURE"; it precedes "NOTENOUGHCOINS" because the space sorts before 'E'.
		/// </summary>
		public static string NOT_SURE
		{
			get
			{
				return LocalizationManager.GetTranslation("NOT SURE", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// All-capitals key, matched case-sensitively like every other.
		/// </summary>
		public static string NOTENOUGHCOINS
		{
			get
			{
				return LocalizationManager.GetTranslation("NOTENOUGHCOINS", true, 0, true, false, null, null);
			}
		}

		public static string Namibian
		{
			get
			{
				return LocalizationManager.GetTranslation("Namibian", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// NationalStadium and Nationality share a prefix only; "NationalS" precedes "Nationali"
		/// because uppercase 'S' sorts before lowercase 'i'.
		/// </summary>
		public static string NationalStadium
		{
			get
			{
				return LocalizationManager.GetTranslation("NationalStadium", true, 0, true, false, null, null);
			}
		}

		public static string Nationality
		{
			get
			{
				return LocalizationManager.GetTranslation("Nationality", true, 0, true, false, null, null);
			}
		}

		public static string Nauruan
		{
			get
			{
				return LocalizationManager.GetTranslation("Nauruan", true, 0, true, false, null, null);
			}
		}

		public static string NeckStrain
		{
			get
			{
				return LocalizationManager.GetTranslation("NeckStrain", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "Need Help - Get in touch": space, hyphen and space each became an underscore, which
		/// gives the three in a row in the name. The _1 suffix separates this property from the
		/// next one, whose key yields the same base identifier.
		/// </summary>
		public static string Need_Help___Get_in_touch_1
		{
			get
			{
				return LocalizationManager.GetTranslation("Need Help - Get in touch", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key differs from the previous one only by a trailing space, so these are two
		/// separate terms. Trimming that space here would make this getter return the other term's
		/// text.
		/// </summary>
		public static string Need_Help___Get_in_touch_2
		{
			get
			{
				return LocalizationManager.GetTranslation("Need Help - Get in touch ", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "Need Help…" sorts before "NeedToFire" because the space after "Need" comes before 'T'.
		/// </summary>
		public static string NeedToFire
		{
			get
			{
				return LocalizationManager.GetTranslation("NeedToFire", true, 0, true, false, null, null);
			}
		}

		public static string Negotiate
		{
			get
			{
				return LocalizationManager.GetTranslation("Negotiate", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Negotiate and NegotiateOffer are separate keys; neither one falls back to the other.
		/// </summary>
		public static string NegotiateOffer
		{
			get
			{
				return LocalizationManager.GetTranslation("NegotiateOffer", true, 0, true, false, null, null);
			}
		}

		public static string Nepalese
		{
			get
			{
				return LocalizationManager.GetTranslation("Nepalese", true, 0, true, false, null, null);
			}
		}

		public static string Netherlander
		{
			get
			{
				return LocalizationManager.GetTranslation("Netherlander", true, 0, true, false, null, null);
			}
		}

		public static string Netherlands
		{
			get
			{
				return LocalizationManager.GetTranslation("Netherlands", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Keys beginning "New " with a space, such as "New Caledonian", all sort before
		/// "NewBoard…" because a space sorts before any letter.
		/// </summary>
		public static string New_Caledonian
		{
			get
			{
				return LocalizationManager.GetTranslation("New Caledonian", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "New Contract" with a space. It is a different term from "NewContract" further down,
		/// so the two can carry different translations and each must be kept up separately.
		/// </summary>
		public static string New_Contract
		{
			get
			{
				return LocalizationManager.GetTranslation("New Contract", true, 0, true, false, null, null);
			}
		}

		public static string New_Stadium_Cost
		{
			get
			{
				return LocalizationManager.GetTranslation("New Stadium Cost", true, 0, true, false, null, null);
			}
		}

		public static string New_Zealander
		{
			get
			{
				return LocalizationManager.GetTranslation("New Zealander", true, 0, true, false, null, null);
			}
		}

		public static string NewBoardInvestment
		{
			get
			{
				return LocalizationManager.GetTranslation("NewBoardInvestment", true, 0, true, false, null, null);
			}
		}

		public static string NewBoardNoInvestment
		{
			get
			{
				return LocalizationManager.GetTranslation("NewBoardNoInvestment", true, 0, true, false, null, null);
			}
		}

		public static string NewBoardReducedInvestment
		{
			get
			{
				return LocalizationManager.GetTranslation("NewBoardReducedInvestment", true, 0, true, false, null, null);
			}
		}

		public static string NewBoardWantsNewDirector
		{
			get
			{
				return LocalizationManager.GetTranslation("NewBoardWantsNewDirector", true, 0, true, false, null, null);
			}
		}

		public static string NewCapacityAmount
		{
			get
			{
				return LocalizationManager.GetTranslation("NewCapacityAmount", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Key "NewContract" without a space; see New_Contract for the separate spaced term.
		/// </summary>
		public static string NewContract
		{
			get
			{
				return LocalizationManager.GetTranslation("NewContract", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Resolved like any other term: whatever text is stored under "NewLine" is returned
		/// unchanged, with no special handling in this getter.
		/// </summary>
		public static string NewLine
		{
			get
			{
				return LocalizationManager.GetTranslation("NewLine", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "NewLine" precedes "NewsBar…" because uppercase 'L' sorts before lowercase 's'; all
		/// NewsBar, NewsHeadline and NewsQuote keys follow in ordinal order.
		/// </summary>
		public static string NewsBarFreeTransfer
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarFreeTransfer", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarLoan
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarLoan", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarManagerAppointed
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarManagerAppointed", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarManagerSacked
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarManagerSacked", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarScorePenalties
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarScorePenalties", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarStaffAppointed
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarStaffAppointed", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarStaffLeft
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarStaffLeft", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarTransfer
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarTransfer", true, 0, true, false, null, null);
			}
		}

		public static string NewsBarYouthPromoted
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsBarYouthPromoted", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineAvoidRelegation
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineAvoidRelegation", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineBoringFootball
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineBoringFootball", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key is used exactly as spelled here; the term in the source must carry the same
		/// spelling for the lookup to hit.
		/// </summary>
		public static string NewsHeadlineContactDismissed
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineContactDismissed", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineContractExpired
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineContractExpired", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineContractNoDealFinalYear
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineContractNoDealFinalYear", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineContractTwoYearDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineContractTwoYearDeal", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineCupFinalLoss
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineCupFinalLoss", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineExceptionalResult
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineExceptionalResult", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineFansBooManager
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineFansBooManager", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineFansUnhappyWithTicketAvailability
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineFansUnhappyWithTicketAvailability", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineFansUnrest
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineFansUnrest", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineFansWantYouSacked
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineFansWantYouSacked", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineGoodCupResult
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineGoodCupResult", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineLeaveClubToJoinClub
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineLeaveClubToJoinClub", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineMajorRenewal
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineMajorRenewal", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key must match the source term character for character as written; changing the
		/// spelling in only one of the two places breaks the lookup.
		/// </summary>
		public static string NewsHeadlineMajorSponorshipDeal
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineMajorSponorshipDeal", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineManagerAdmitsRelegationFears
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagerAdmitsRelegationFears", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineManagerAdmitsWeInDogFight
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagerAdmitsWeInDogFight", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Same rule: the key string is the term name as it stands, and the property name repeats
		/// it.
		/// </summary>
		public static string NewsHeadlineManagerBemonasInjuries
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagerBemonasInjuries", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineManagerResigns
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagerResigns", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineManagerSackingRumour
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagerSackingRumour", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Ordinal order puts this after ManagerSackingRumour because lowercase 'l' sorts after
		/// uppercase 'S'; ManagerofMonth and Managersacked1 follow on 'o' and then 's'.
		/// </summary>
		public static string NewsHeadlineManagerleaves
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagerleaves", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineManagerofMonth
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagerofMonth", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Managersacked1 and Managersacked3 are independent keys; the digit does not select
		/// anything at runtime.
		/// </summary>
		public static string NewsHeadlineManagersacked1
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagersacked1", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineManagersacked3
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineManagersacked3", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineNewAcademyFacilitiesOpen
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewAcademyFacilitiesOpen", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineNewBoard
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewBoard", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineNewDealYou
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewDealYou", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// As with the sacked pair, the trailing digits name two separate appointment terms.
		/// </summary>
		public static string NewsHeadlineNewManagerAppointment1
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewManagerAppointment1", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineNewManagerAppointment3
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewManagerAppointment3", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineNewSigningBig
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewSigningBig", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// NewSigningFans1 and NewSigningFans3 come after NewSigningBig because 'B' precedes 'F'.
		/// </summary>
		public static string NewsHeadlineNewSigningFans1
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewSigningFans1", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineNewSigningFans3
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewSigningFans3", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineNewTrainingGroundOpen
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineNewTrainingGroundOpen", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineOtherManagerSacked
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineOtherManagerSacked", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlinePlayerSold
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlinePlayerSold", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlinePoorResult1
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlinePoorResult1", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlinePoorStyle
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlinePoorStyle", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineScore
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineScore", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineSquadnotgoodenough
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineSquadnotgoodenough", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineStarPlayer
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineStarPlayer", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineTeamLosesCupGameToLowRankedTeam
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineTeamLosesCupGameToLowRankedTeam", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Long descriptive keys are looked up like short ones; only exact string equality with the
		/// source term matters.
		/// </summary>
		public static string NewsHeadlineTeamLosesInSemiFinalOfAnyCup
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineTeamLosesInSemiFinalOfAnyCup", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineTeamPromoted
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineTeamPromoted", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineTeamWinsCups
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineTeamWinsCups", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Follows NewsHeadlineTeamWinsCups because uppercase 'W' sorts before lowercase 'w' in
		/// ordinal comparison.
		/// </summary>
		public static string NewsHeadlineTeamwinsLeague
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineTeamwinsLeague", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineTicketPricesChange
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineTicketPricesChange", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineWinlessRun
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineWinlessRun", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineWinstreak
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineWinstreak", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineYouAppointed
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineYouAppointed", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// A separate term from NewsHeadlineYouAppointed that only extends its key; each is
		/// translated independently.
		/// </summary>
		public static string NewsHeadlineYouAppointedNeg
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineYouAppointedNeg", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineYouJobReject
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineYouJobReject", true, 0, true, false, null, null);
			}
		}

		public static string NewsHeadlineYouthPlayerPromoted
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineYouthPlayerPromoted", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Sorts after every other NewsHeadline key because lowercase 'u' comes after all uppercase
		/// letters.
		/// </summary>
		public static string NewsHeadlineunbeatenrun
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsHeadlineunbeatenrun", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// "NewsQuote…" keys follow all "NewsHeadline…" keys because 'Q' sorts after 'H'; a quote
		/// and a headline with matching endings are still separate terms.
		/// </summary>
		public static string NewsQuoteAvoidRelegation
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsQuoteAvoidRelegation", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Like every getter here, reads the term afresh on each access, so a language switch shows
		/// up the next time this property is read.
		/// </summary>
		public static string NewsQuoteBoringFootball
		{
			get
			{
				return LocalizationManager.GetTranslation("NewsQuoteBoringFootball", true, 0, true, false, null, null);
			}
		}
	}
}
