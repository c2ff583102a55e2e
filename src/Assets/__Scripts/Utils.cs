/*
 * Collects static helpers for the game's screens: localised text for countries, roles, tactics and
 * morale, hex colour conversion, money formatting and rounding to coarse steps, age from a birth
 * date, and per-agent confidence scores. Agent methods that take a Staff or Player read its
 * PreferredPlaystyle, turn it into a PlayStyle and delegate to the PlayStyle overload, which maps
 * PlayStyle.None to Possession and subtracts one to index
 * DataManager.Instance.CurrentUser.agentConfidenceInYou; the int overloads use that zero-based
 * index directly. Several lookups fall back to an empty string, null or a default entry for values
 * they do not list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using System;
using System.Linq;
using UnityEngine.UI;
using System.Globalization;

using Random = UnityEngine.Random;

public static class Utils
{
   

	/// <summary>
	/// Ordered from best to worst; GetMoraleState chooses among these by descending thresholds and
	/// GetMoraleString maps each one to localised text.
	/// </summary>
	public enum MoraleState
	{
		VeryHappy,
		Happy,
		Okay,
		Unhappy,
		VeryUnhappy
	}

	#region List

	/// <summary>
	/// Returns a random sample from the specified IEnumerable.
	/// </summary>
	/// <typeparam name="T">The collection's type param</typeparam>
	/// <param name="list">The IEnumerable to return a random sample from</param>
	/// <param name="elementsCount">The number of elements to return</param>
	/// <returns>The random collection of items</returns>
	public static List<T> GetRandomElements<T>(this IEnumerable<T> list, int elementsCount)
	{
		// Sorts by a fresh Guid per element, which gives a new random order on each call; if the
		// collection holds fewer than elementsCount items, all of them come back shuffled. The
		// whole source is enumerated and sorted even when only a few items are wanted.
		return list.OrderBy(arg => Guid.NewGuid()).Take(elementsCount).ToList();
	}
	#endregion
	#region Color
	/// <summary>
	/// Converts a given Unity Color to a HEX color code
	/// </summary>
	/// <param name="color">The Color to convert (can be Color or Color32)</param>
	/// <returns>The color's hex code</returns>
	public static string ColorToHex(Color32 color)
	{
		// Alpha is dropped and each channel becomes two upper-case hex digits, e.g. (0, 114, 255)
		// gives "0072FF", the form HexToColor reads back.
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return hex;
	}
	public static char GetRandomLetter()
	{
		int num = Random.Range(0, 26); // Zero to 25
		// Random.Range with int bounds excludes the maximum, so the offset added to 'A' covers the
		// 26 capital letters.
		char let = (char)('A' + num);
		return let;
	}

	/// <summary>
	/// Converts the given HEX color code to a Unity usable component 
	/// </summary>
	/// <param name="hex">The hex color (as a string)</param>
	/// <param name="invert">Should the color be inverted?</param>
	/// <returns></returns>
	public static Color HexToColor(string hex, bool invert = false)
	{
		// Null or empty input yields gray instead of an exception; any other string must still
		// hold at least six hex digits after the prefixes are stripped, or Substring throws.
		if (string.IsNullOrEmpty(hex))
		{
			return Color.gray;
		}

		hex = hex.Replace("0x", "");//in case the string is formatted 0xFFFFFF
		hex = hex.Replace("#", "");//in case the string is formatted #FFFFFF

		byte a = 255;//assume fully visible unless specified in hex
		// Example: "#0072FF" becomes "0072FF" and parses to r 0, g 114, b 255 with alpha 255;
		// "0072FF80" also sets alpha to 128.
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		//Only use alpha if the string has enough characters
		if (hex.Length == 8)
		{
			a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
		}

		if (invert)
		{
			// Inversion flips only the colour channels and keeps alpha; the Color32 result
			// converts implicitly to a 0-1 float Color.
			return new Color32((byte)(255 - r), (byte)(255 - g), (byte)(255 - b), a);
		}
		else
		{
			return new Color32(r, g, b, a);
		}
	}
	#endregion

	#region Player
	/// <summary>
	/// Gets the currency string based on the players wage, and the current localised currency symbol.
	/// </summary>
	/// <param name="wage"></param>
	/// <returns>The currency string.</returns>
	public static string GetFormattedCurrency(int wage)
	{
        // The "#,#" pattern prints nothing for zero, so zero is handled here so that a digit still
        // follows the symbol.
        if (wage == 0)
        {
            return ScriptLocalization.CurrencySymbol + "0";
        }
        else
        {
            // Invariant culture groups with commas whatever the device locale, e.g. 1500000
            // becomes "1,500,000".
            string formatted = wage.ToString("#,#", CultureInfo.InvariantCulture);
            return ScriptLocalization.CurrencySymbol + formatted;
        }
		
	}
	

	public static string GetFormattedPriceCurrency(float price)
	{
		// No culture is passed, so the decimal separator follows the current culture; 3.5 gives
		// the symbol followed by "3.50" or "3,50".
		return ScriptLocalization.CurrencySymbol + price.ToString("0.00");
	}

	public static int ToBigInt(float value)
	{
		// The cast truncates toward zero, so 12.349 gives 1234 rather than 1235.
		return (int)(value * 100f); // 2 dp
	}
  

	#endregion

	#region Date

	public static int GetAge(string birthDate)
	{
        // Parses with DataManager.DateCulture, so the day and month order in the string must match
        // that setting; on failure it logs and falls back to an age of 30.
        if (DateTime.TryParse(birthDate, DataManager.DateCulture, DateTimeStyles.None, out var born))
        {
            // Compares day-of-year against the game date from DateManager, not the system clock:
            // for someone born on day 100 of 1990, the result on day 150 of 2020 is 30 and on day
            // 50 of 2020 is 29.
            if (DateManager.GetDate().DayOfYear <= born.DayOfYear)
            {
                return DateManager.GetDate().Year - (born.Year + 1);
            }
            else
            {
                return DateManager.GetDate().Year - born.Year;
            }
        }
        Debug.LogError("Invalid Date of Birth");
        return 30;
		

	}
	#endregion


	#region Player + Staff
	public static string GetCountryString(Country country)
	{
		// Some countries come from ScriptLocalization while others are fixed English text; a
		// Country that is not listed gives an empty string.
		switch (country)
		{
			case Country.Argentina:
				return ScriptLocalization.Argentina;
			case Country.Austria:
				return "Austria";
			case Country.Belgium:
				return "Belgium";
			case Country.Brazil:
				return ScriptLocalization.Brazil;
			case Country.China:
				return "China";
			case Country.Croatia:
				return "Croatia";
			case Country.Czech_Republic:
				return "Czech Republic";
			case Country.Denmark:
				return "Denmark";
			case Country.England:
				return ScriptLocalization.England;
			case Country.France:
				return ScriptLocalization.France;
			case Country.Germany:
				return ScriptLocalization.Germany;
			case Country.Greece:
				return "Greece";
			case Country.Italy:
				return ScriptLocalization.Italy;
			case Country.Japan:
				return "Japan";
			case Country.Mexico:
				return ScriptLocalization.Mexico;
			case Country.Netherlands:
				return ScriptLocalization.Netherlands;
			case Country.Poland:
				return "Poland";
			case Country.Portugal:
				return ScriptLocalization.Portugal;
			case Country.ROI:
				return "Republic of Ireland";
			case Country.Romania:
				return "Romania";
			case Country.Russia:
				return ScriptLocalization.Russia;
			case Country.Scotland:
				return ScriptLocalization.Scotland;
			case Country.Serbia:
				return "Serbia";
			case Country.Spain:
				return ScriptLocalization.Spain;
			case Country.Sweden:
				return "Sweden";
			case Country.Switzerland:
				return "Switerland";
			case Country.Turkey:
				return ScriptLocalization.Turkey;
			case Country.Ukraine:
				return "Ukraine";
			case Country.US:
				return ScriptLocalization.USA;
			case Country.Wales:
				return "Wales";
			default:
				return string.Empty;
		}
	}

	public static string GetNationality(Country country)
	{
		// Only the listed countries have a nationality word; every other Country, including some
		// that GetCountryString names, returns an empty string.
		switch (country)
		{
			case Country.Austria:
				return ScriptLocalization.Austrian;
			case Country.Belgium:
				return ScriptLocalization.Belgian;
			case Country.England:
				return ScriptLocalization.English;
			case Country.France:
				return ScriptLocalization.French;
			case Country.Germany:
				return ScriptLocalization.German;
			case Country.Greece:
				return ScriptLocalization.Greek;
			case Country.Italy:
				return ScriptLocalization.Italian;
			case Country.Netherlands:
				return ScriptLocalization.Dutch;
			case Country.Portugal:
				return ScriptLocalization.Portuguese;
			case Country.Russia:
				return ScriptLocalization.Russian;
			case Country.Scotland:
				return ScriptLocalization.Scottish;
			case Country.Spain:
				return ScriptLocalization.Spanish;
			case Country.Sweden:
				return ScriptLocalization.Swedish;
			case Country.Switzerland:
				return ScriptLocalization.Swiss;
			case Country.Turkey:
				return ScriptLocalization.Turkish;
			case Country.Ukraine:
				return ScriptLocalization.Ukrainian;
			default:
				return string.Empty;
		}
	}

    public static Color GetRoleColour(PlayerRole role)
    {
        // Forward shares its case with default, so any unlisted role gets the forward colour.
        switch (role)
        {
            case PlayerRole.GoalKeeper:
                return HexToColor("049810");
            case PlayerRole.Defender:
                return HexToColor("0072FF");
            case PlayerRole.Midfielder:
                return HexToColor("FF6A00");
            case PlayerRole.Forward:
            default:
                return HexToColor("E90009");
        }
    }

    public static Color GetRoleColour(PlayingPosition position)
    {
        // Maps the position to its role first, so all positions of one role share a colour.
        return GetRoleColour(Player.GetRole(position));
    }

    public static string GetPersonalityString(string personality)
	{
		// Text that is not an integer gives an empty string; numbers go to the int overload, where
		// anything outside 1 to 5 reads as Easygoing.
		if (int.TryParse(personality, out int result))
		{
			return GetPersonalityString(result);
		}
		else
		{
			return "";
		}
	}
	public static string GetPersonalityString(int personality)
	{
		switch (personality)
		{
			case 1:
				return ScriptLocalization.Easygoing;
			case 2:
				return ScriptLocalization.Relaxed;
			case 3:
				return ScriptLocalization.Flexible;
			case 4:
				return ScriptLocalization.Assertive;
			case 5:
				return ScriptLocalization.Controlling;
			default:
				return ScriptLocalization.Easygoing;
		}
	}

	/// <summary>
	/// Only 0, 1 and 2 are known; any other value returns null.
	/// </summary>
	public static string GetMentalityString(int mentality)
	{
		switch (mentality)
		{
			case 0:
				return ScriptLocalization.Cautious;
			case 1:
				return ScriptLocalization.Balanced;
			case 2:
				return ScriptLocalization.Attacking;
			default:
				return null;
		}
	}

	/// <summary>
	/// Uses the same 0 to 2 range as GetMentalityString, with 1 sharing the Balanced text; other
	/// values give null.
	/// </summary>
	public static string GetTacticString(int tactic)
	{
		switch (tactic)
		{
			case 0:
				return ScriptLocalization.Defend_Deep;
			case 1:
				return ScriptLocalization.Balanced;
			case 2:
				return ScriptLocalization.Press_High;
			default:
				return null;
		}
	}

	public static string GetPlayingStyleString(string playingStyle)
	{
		// Unlike GetPersonalityString, int.Parse throws on non-numeric or null text instead of
		// falling back.
		return GetPlayingStyleString(int.Parse(playingStyle));
	}

	public static string GetPlayingStyleString(int playingStyle)
	{
		// Only 1 to 3 are named; 0, negatives and anything above 3 read as Counter_Attack.
		switch (playingStyle)
		{
			case 1:
				return ScriptLocalization.Passing;
			case 2:
				return ScriptLocalization.Direct;
			case 3:
				return ScriptLocalization.Long_Ball;
			default:
				return ScriptLocalization.Counter_Attack;
		}
	}

	public static string GetPlayingStyleString(PlayStyle playStyle)
	{
		// Possession shows the same Passing text as code 1 of the int overload; None or any
		// unlisted value gives an empty string.
		switch (playStyle)
		{
			case PlayStyle.Direct:
				return ScriptLocalization.Direct;
			case PlayStyle.LongBall:
				return ScriptLocalization.Long_Ball;
			case PlayStyle.Counter:
				return ScriptLocalization.Counter_Attack;
			case PlayStyle.Possession:
				return ScriptLocalization.Passing;
			default:
				return string.Empty;
		}
	}

	public static string GetFormationString(FormationID formation)
	{
		// Turns the underscore-prefixed enum names into dashed text, e.g. _4231 becomes "4-2-3-1";
		// unknown values give an empty string.
		switch (formation)
		{
			case (FormationID._352):
				return "3-5-2";
			case (FormationID._343):
				return "3-4-3";
			case (FormationID._334):
				return "3-3-4";
			case (FormationID._3412):
				return "3-4-1-2";
			case (FormationID._3421):
				return "3-4-2-1";
			case (FormationID._451):
				return "4-5-1";
			case (FormationID._442):
				return "4-4-2";
			case (FormationID._442D):
				return "4-4-2D";
			case (FormationID._424):
				return "4-2-4";
			case (FormationID._433):
				return "4-3-3";
			case (FormationID._4231):
				return "4-2-3-1";
			case (FormationID._4321):
				return "4-3-2-1";
			case (FormationID._4411):
				return "4-4-1-1";
			case (FormationID._4141):
				return "4-1-4-1";
			case (FormationID._532):
				return "5-3-2";
			case (FormationID._541):
				return "5-4-1";
			default:
				return string.Empty;
		}
	}

	public static string GetRoleString(StaffType staffType)
	{
		// Unlisted staff types return null rather than an empty string.
		switch (staffType)
		{
			case StaffType.Manager:
			   return ScriptLocalization._1stteammanager;
			case StaffType.AssistantManager:
				return ScriptLocalization.Assistant_Manager;
			case StaffType.Coach:
				return ScriptLocalization.Head_Coach;
			case StaffType.Physiotherapist:
				return ScriptLocalization.Physiotherapist;
			case StaffType.AcademyManager:
				return ScriptLocalization.Academy_Manager;
			case StaffType.Scout:
				return ScriptLocalization.Head_Scout;
			case StaffType.CommercialManager:
				return ScriptLocalization.Commercial_Manager;
			case StaffType.SportsScientist:
				return ScriptLocalization.SportsScientist;
			case StaffType.OverseasScout:
				return ScriptLocalization.OverseasScout;
			case StaffType.U23Manager:
				return ScriptLocalization.U23Manager;
			default:
				return null;
		}
	}

	public static string GetTacticalInfoString(string staffPlayingStyle, string managerplayingStyle)
	{
		// Both strings go through int.Parse, so either one being non-numeric throws before any
		// text is built.
		return GetTacticalInfoString(int.Parse(staffPlayingStyle), int.Parse(managerplayingStyle));
	}

	public static string GetTacticalInfoString(int staffPlayingStyle, int managerplayingStyle)
	{
		// Matching styles use the one-placeholder TacticalString1; differing ones fill both
		// placeholders of TacticalString2, staff style first. Style numbers go through the int
		// overload, so 2 and 3 give Direct and Long_Ball.
		if (staffPlayingStyle == managerplayingStyle)
		{
			return string.Format(ScriptLocalization.TacticalString1, GetPlayingStyleString(staffPlayingStyle));
		}
		else
		{
			return string.Format(ScriptLocalization.TacticalString2, GetPlayingStyleString(staffPlayingStyle), GetPlayingStyleString(managerplayingStyle));
		}
	}
	#endregion

	#region Club

	public static MoraleState GetMoraleState(float morale)
	{
		// Thresholds are exclusive, so a boundary value drops to the lower state: 81 is VeryHappy
		// but 80 is Happy, 62 is Happy, 61 is Okay and 21 is VeryUnhappy.
		if (morale > 80)
		{
			return MoraleState.VeryHappy;
		}
		else if (morale > 61)
		{
			return MoraleState.Happy;
		}
		else if (morale > 41)
		{
			return MoraleState.Okay;
		}
		else if (morale > 21)
		{
			return MoraleState.Unhappy;
		}
		else
		{
			return MoraleState.VeryUnhappy;
		}
	}

	public static string GetMoraleString(float morale)
	{
		// GetMoraleState only returns the five listed states, so this switch always yields a
		// localised string.
		switch (GetMoraleState(morale))
		{
			case MoraleState.VeryHappy:
				return ScriptLocalization.VeryHappy;
			case MoraleState.Happy:
				return ScriptLocalization.Happy;
			case MoraleState.Okay:
				return ScriptLocalization.Okay;
			case MoraleState.Unhappy:
				return ScriptLocalization.Unhappy;
			case MoraleState.VeryUnhappy:
				return ScriptLocalization.VeryUnhappy;
			default:
				return null;
		}
	}

	public static string GetRecordAsString(CSDUser.ClubRecord record)
	{
		// Text used when there is no record: every count and the points-per-game show 0, with the
		// localised abbreviations around them.
		string play = StringFormat("{0} 0    {1} 0    {2} 0    {3} 0    0 {4}", new object[] { ScriptLocalization.P, ScriptLocalization.WonShort, ScriptLocalization.DrawnShort, ScriptLocalization.LostShort, ScriptLocalization.PointsPerGameShort });

		if (record != null)
		{
			float _ppg = 0f;

			// Points per game divides by league games only, not all games played; with no league
			// games it stays 0 to avoid dividing by zero. For example, 30 points from 12 league
			// games shows "2.5".
			if (record._leaguePlayed > 0)
			{
				_ppg = (float)record._points / (float)record._leaguePlayed;
			}

			play = StringFormat("{0} {1}    {2} {3}    {4} {5}    {6} {7}    {8} {9}", new object[] { ScriptLocalization.P, record._played, ScriptLocalization.WonShort, record._won, ScriptLocalization.DrawnShort, record._drawn, ScriptLocalization.LostShort, record._lost, _ppg.ToString("F1"), ScriptLocalization.PointsPerGameShort });
		}

		return play;
	}
	#endregion

	#region Contract
	public static void Shuffle<T>(this IList<T> list)
	{
		// In-place Fisher-Yates shuffle: position i swaps with a random index from i to Count-1,
		// because the int Random.Range excludes its maximum. An element may therefore stay where
		// it is, and every ordering can occur.
		for (var i = 0; i < list.Count; i++)
		{
			var temp = list[i];
			int randomIndex = Random.Range(i, list.Count);
			list[i] = list[randomIndex];
			list[randomIndex] = temp;
		}
	}

	public static int GetIncrement(float amount)
	{
		// Picks a step size by band with exclusive lower bounds, so an amount on a boundary uses
		// the smaller step: 750000 gives 50000, exactly 1000000 also gives 50000, and 1000001
		// gives 100000.
		if (amount > 10000000f)
		{
			return 1000000;
		}
		else if (amount > 5000000f)
		{
			return 500000;
		}
		else if (amount > 1000000f)
		{
			return 100000;
		}
		else if (amount > 500000f)
		{
			return 50000;
		}
		else if (amount > 100000f)
		{
			return 10000;
		}
		else if (amount > 50000f)
		{
			return 5000;
		}
		else if (amount > 10000f)
		{
			return 1000;
		}
		else if (amount > 5000f)
		{
			return 500;
		}
		else if (amount > 1000f)
		{
			return 100;
		}
		else
		{
			return 50;
		}
	}

	public static float RoundToSignificantFigure(float amount)
	{
		// Example: 1234567 takes increment 100000, so 12.34567 rounds to 12 and the result is
		// 1200000.
		int increment = GetIncrement(amount);

		amount = RoundToIncrement(amount, increment);

		return amount;
	}

	public static float GetSignificantFigureInterval(float amount, bool goingUp = false)
	{
		// Going up uses inclusive bounds while going down uses exclusive ones, so at a boundary
		// the upward step comes from the larger band. From 1000000 an upward step is 100000 (to
		// 1100000) and a downward step is 50000 (to 950000). From 950000 the next upward step of
		// 50000 lands back on 1000000.
		if (goingUp)
		{
			if (amount >= 10000000f)
			{
				return 1000000f;
			}
			else if (amount >= 5000000f)
			{
				return 500000f;
			}
			else if (amount >= 1000000f)
			{
				return 100000f;
			}
			else if (amount >= 500000f)
			{
				return 50000f;
			}
			else if (amount >= 100000f)
			{
				return 10000f;
			}
			else if (amount >= 50000f)
			{
				return 5000f;
			}
			else if (amount >= 10000f)
			{
				return 1000f;
			}
			else if (amount >= 5000f)
			{
				return 500f;
			}
			else if (amount >= 1000f)
			{
				return 100f;
			}
			else
			{
				return 50f;
			}
		}
		else
		{
			if (amount > 10000000f)
			{
				return 1000000f;
			}
			else if (amount > 5000000f)
			{
				return 500000f;
			}
			else if (amount > 1000000f)
			{
				return 100000f;
			}
			else if (amount > 500000f)
			{
				return 50000f;
			}
			else if (amount > 100000f)
			{
				return 10000f;
			}
			else if (amount > 50000f)
			{
				return 5000f;
			}
			else if (amount > 10000f)
			{
				return 1000f;
			}
			else if (amount > 5000f)
			{
				return 500f;
			}
			else if (amount > 1000f)
			{
				return 100f;
			}
			else
			{
				return 50f;
			}
		}
	}

	public static float Round(float value)
	{
		// Rounds to two decimals by scaling to hundredths, e.g. 3.14159 gives 3.14; Mathf.Round
		// sends exact halves to the even neighbour.
		return Mathf.Round((value * 100f)) / 100f;
	}

	public static float RoundToIncrement(float value, float increment)
	{
		// Rounds to the nearest multiple of increment: 1260 with 100 gives 12.6, which rounds to
		// 13, so the result is 1300.
		value = Mathf.Round(value / increment) * increment;
		return value;
	}
	#endregion

	#region Board
	public static float RoundSeverence(float compensation)
	{
		// Severance uses the same banded rounding as contract amounts, e.g. 73400 takes step 5000
		// and becomes 75000.
		compensation = RoundToSignificantFigure(compensation);

		return compensation;
	}

	public static string GetExpectedFinishAsString(ExpectedFinish expectedFinish, Country forCountry)
	{
		switch (expectedFinish)
		{
			case ExpectedFinish.Win:
				return ScriptLocalization.Wintheleague;
			case ExpectedFinish.TopFour:
				return ScriptLocalization.Topfour;
			case ExpectedFinish.QualifyEuropa:
				// For Argentina, Brazil, Mexico and the US, the Europe target is shown as a
				// top-six finish; every other country keeps the Europe text.
				switch (forCountry)
				{
					case Country.Argentina:
					case Country.Brazil:
					case Country.Mexico:
					case Country.US:
						return ScriptLocalization.TopSix;
					default:
						return ScriptLocalization.Qualifyforeurope;
				}
			case ExpectedFinish.MidTable:
				return ScriptLocalization.Midtable;
			case ExpectedFinish.LowerMid:
				return ScriptLocalization.Lowermidtable;
			case ExpectedFinish.AvoidRelegation:
				return ScriptLocalization.Avoidrelegation;
			case ExpectedFinish.Promotion:
				return ScriptLocalization.Promotion;
			case ExpectedFinish.Playoffs:
				return ScriptLocalization.Reachtheplayoffs;
			case ExpectedFinish.UpperMid:
				return ScriptLocalization.Uppermidtable;
		}
		// An ExpectedFinish value without a case returns null.
		return null;
	}
	#endregion

	#region Database

	public static string GetAgentName(Staff staff, bool dodgyAgent = false)
	{
		// The Staff and Player overloads pick the agent from PreferredPlaystyle, the same key the
		// confidence methods use.
		return GetAgentName((PlayStyle)(int)staff.PreferredPlaystyle, dodgyAgent);
	}

	public static string GetAgentName(Player player, bool dodgyAgent = false)
	{
		return GetAgentName((PlayStyle)(int)player.PreferredPlaystyle, dodgyAgent);
	}

	public static string GetAgentName(int agent)
	{
		// The int overloads take a zero-based agent index and shift it by one to reach the
		// PlayStyle value, the reverse of the minus-one indexing in the confidence methods.
		return GetAgentName((PlayStyle)(agent + 1));
	}
	public static string GetAgentName(PlayStyle playStyle, bool dodgyAgent = false)
	{
		// dodgyAgent, or a play style with no case such as None, returns the same fallback name;
		// unlike in the confidence methods, None is not mapped to Possession here.
		if (dodgyAgent)
		{
			return "K.Joorachan";
		}

		switch (playStyle)
		{

			case PlayStyle.Possession:
				return "J.Anderson";
			case PlayStyle.Direct:
				return "J.Barnett";
			case PlayStyle.LongBall:
				return "P.Zahavi";
			case PlayStyle.Counter:
				return "J.Mendes";
		}

		return "K.Joorachan";
	}



	public static int GetAgentAvatar(Staff staff, bool dodgyAgent = false)
	{
		return GetAgentAvatar((PlayStyle)(int)staff.PreferredPlaystyle, dodgyAgent);
	}

	public static int GetAgentAvatar(Player player, bool dodgyAgent = false)
	{
		return GetAgentAvatar((PlayStyle)(int)player.PreferredPlaystyle, dodgyAgent);
	}

	public static int GetAgentAvatar(int agent)
	{
		return GetAgentAvatar((PlayStyle)(agent + 1));
	}
	public static int GetAgentAvatar(PlayStyle playStyle, bool dodgyAgent = false)
	{
		// Mirrors GetAgentName: the dodgyAgent flag and any unlisted play style return the same
		// value.
		if (dodgyAgent)
		{
			return 440914136;
		}

		switch (playStyle)
		{

			case PlayStyle.Possession:
				return 330237168;
			case PlayStyle.Direct:
				return 512678136;
			case PlayStyle.LongBall:
				return 395183302;
			case PlayStyle.Counter:
				return 465497406;
		}

		return 440914136;
	}

	/// <summary>
	/// Confidence lives on a 0 to 100 scale, clamped by the set and adjust methods.
	/// </summary>
	const int defaultAgentConfidence = 70;

	public static void ResetAllAgentsConfidenceInYou()
	{
		// PlayStyle values 1 to 4 address array slots 0 to 3, one per agent.
		for (int i = 1; i < 5; i++)
		{
			SetAgentConfidenceInYou((PlayStyle)i, defaultAgentConfidence);
		}
	}

	public static void UpdateAllAgentsConfidenceInYou()
	{
		for (int i = 1; i < 5; i++)
		{
			// Only agents below 50 recover, by 15 per call: 40 becomes 55 and then stops rising,
			// while 45 jumps to 60.
			if (GetAgentConfidenceInYou((PlayStyle)i) < agentHappinessThreshold)
			{
				AdjustAgentConfidenceInYou((PlayStyle)i, agentDailyIncrease);
			}
		}
	}

	/// <summary>
	/// All of these are applied through AdjustAgentConfidenceInYou; the drops are negative, so the
	/// same add-and-clamp path lowers confidence.
	/// </summary>
	const int agentHappinessThreshold = 50;
	const int agentDailyIncrease = 15;
	const int boostOnSuccesfulAgentDeal = 40;
	const int agentConfidenceDropOnFailedBid = -10;
	const int agentConfidenceDropOnAwfulBid = -40;
	const int agentLostConfidence = 40;
	const int agentIncreaseOnBribe = 50;


	public static bool HasAgentLostConfidenceInYou(Staff staff)
	{
		return HasAgentLostConfidenceInYou((PlayStyle)(int)staff.PreferredPlaystyle);
	}

	public static bool HasAgentLostConfidenceInYou(Player player)
	{
		return HasAgentLostConfidenceInYou((PlayStyle)(int)player.PreferredPlaystyle);
	}

	public static bool HasAgentLostConfidenceInYou(PlayStyle playStyle)
	{
		// Only values below 40 count as lost, so exactly 40 still counts as confident.
		return GetAgentConfidenceInYou(playStyle) < agentLostConfidence;
	}

	public static void DropAgentConfidenceOnFailedBid(Staff staff)
	{
		AdjustAgentConfidenceInYou(staff, agentConfidenceDropOnFailedBid);
	}

	public static void DropAgentConfidenceOnFailedBid(Player player)
	{
		AdjustAgentConfidenceInYou(player, agentConfidenceDropOnFailedBid);
	}

	public static void DropAgentConfidenceOnAwfulBid(Staff staff)
	{
		AdjustAgentConfidenceInYou(staff, agentConfidenceDropOnAwfulBid);
	}

	public static void DropAgentConfidenceOnAwfulBid(Player player)
	{
		AdjustAgentConfidenceInYou(player, agentConfidenceDropOnAwfulBid);
	}

	public static void BoostAgentConfiedenceOnSuccessfulDeal(Staff staff)
	{
		AdjustAgentConfidenceInYou(staff, boostOnSuccesfulAgentDeal);
	}
	public static void BoostAgentConfiedenceOnSuccessfulDeal(Player player)
	{
		AdjustAgentConfidenceInYou(player, boostOnSuccesfulAgentDeal);
	}
	public static void BoostAgentConfidenceOnBribe(Staff staff)
	{
		AdjustAgentConfidenceInYou(staff, agentIncreaseOnBribe);
	}

	public static void BoostAgentConfidenceOnBribe(Player player)
	{
		AdjustAgentConfidenceInYou(player, agentIncreaseOnBribe);
	}

	public static void BoostAgentConfidenceOnBribe(int agent)
	{
		AdjustAgentConfidenceInYou(agent, agentIncreaseOnBribe);
	}

	public static void SetAgentConfidenceInYou(Staff staff, int confidence)
	{
		SetAgentConfidenceInYou((PlayStyle)(int)staff.PreferredPlaystyle, confidence);
	}

	public static void SetAgentConfidenceInYou(Player player, int confidence)
	{
		SetAgentConfidenceInYou((PlayStyle)(int)player.PreferredPlaystyle, confidence);
	}

	public static void SetAgentConfidenceInYou(PlayStyle playStyle, int confidence)
	{

		// PlayStyle.None has no slot of its own, so it uses Possession's; each slot index is the
		// enum value minus one.
		if (playStyle == PlayStyle.None)
		{
			playStyle = PlayStyle.Possession;
		}

		DataManager.Instance.CurrentUser.agentConfidenceInYou[((int)playStyle - 1)] = Mathf.Clamp(confidence, 0, 100);
	}

	public static int GetAgentConfidenceInYou(Staff staff)
	{
		return GetAgentConfidenceInYou((PlayStyle)(int)staff.PreferredPlaystyle);
	}

	public static int GetAgentConfidenceInYou(Player player)
	{
		return GetAgentConfidenceInYou((PlayStyle)(int)player.PreferredPlaystyle);
	}

	public static int GetAgentConfidenceInYou(PlayStyle playStyle)
	{
		if (playStyle == PlayStyle.None)
		{
			playStyle = PlayStyle.Possession;
		}

		// The cast to int truncates any fractional part left by a fractional adjustment, e.g. 62.5
		// reads as 62.
		return (int)DataManager.Instance.CurrentUser.agentConfidenceInYou[((int)playStyle - 1)];
	}

	public static void AdjustAgentConfidenceInYou(Staff staff, float adjustement)
	{
		AdjustAgentConfidenceInYou((PlayStyle)(int)staff.PreferredPlaystyle, adjustement);
	}

	public static void AdjustAgentConfidenceInYou(Player player, float adjustement)
	{
		AdjustAgentConfidenceInYou((PlayStyle)(int)player.PreferredPlaystyle, adjustement);
	}

	public static void AdjustAgentConfidenceInYou(PlayStyle playStyle, float adjustement)
	{
		if (playStyle == PlayStyle.None)
		{
			playStyle = PlayStyle.Possession;
		}

		AdjustAgentConfidenceInYou((int)playStyle - 1, adjustement);
	}

	public static void AdjustAgentConfidenceInYou(int agent, float adjustement)
	{
		// Takes the zero-based slot directly with no None remapping, and the sum is clamped: 35
		// with -10 gives 25, and 90 with 40 gives 100.
		DataManager.Instance.CurrentUser.agentConfidenceInYou[agent] = Mathf.Clamp(DataManager.Instance.CurrentUser.agentConfidenceInYou[agent] + adjustement, 0f, 100f);
	}

	public static int GetAgentCost(int agent)
	{
		// Base price per agent index, scaled by the user's store multiplier; index 3 and any
		// out-of-range index share the 5000 price.
		switch (agent)
		{
			case 0:
				return 10000 * DataManager.Instance.CurrentUser.GetStoreMultiplier();
			case 1:
				return 8000 * DataManager.Instance.CurrentUser.GetStoreMultiplier();
			case 2:
				return 3000 * DataManager.Instance.CurrentUser.GetStoreMultiplier();
			case 3:
			default:
				return 5000 * DataManager.Instance.CurrentUser.GetStoreMultiplier();
		}
	}

	public static float GetAgentFee(int agent)
	{
		// Fees are fractions, e.g. 0.15 is 15 percent; as with cost, any index outside 0 to 2 uses
		// index 3's rate.
		switch (agent)
		{
			case 0:
				return 0.15f;
			case 1:
				return 0.1f;
			case 2:
				return 0.06f;
			case 3:
			default:
				return 0.08f;
		}
	}

	public static int GetAgentRepBoost(int agent)
	{
		// Uses the same index fallback as cost and fee: any unlisted index gets index 3's boost.
		switch (agent)
		{
			case 0:
				return 8;
			case 1:
				return 6;
			case 2:
				return 3;
			case 3:
			default:
				return 4;
		}
	}



	public static int GetRandomAgent()
	{
		// The int overload of Random.Range excludes 4, so this yields 0 to 3, the indexes the
		// cost, fee and boost tables name.
		return Random.Range(0, 4);
	}
	#endregion


	/// <summary>
	/// When string.Format rejects the pattern, for example a placeholder index beyond args or
	/// unbalanced braces, this logs the message and returns the raw pattern instead of throwing;
	/// other exceptions still propagate.
	/// </summary>
	public static string StringFormat(string format, params object[] args)
	{
		try
		{
			return string.Format(format,args);
		}
		catch (FormatException e)
		{
			if (e != null && e.Message != null)
			Debug.Log(e.Message);
			return format;
		}
	}


}
