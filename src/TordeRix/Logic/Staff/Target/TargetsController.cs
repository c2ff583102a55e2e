/*
 * Keeps up to four season targets for the player's club as two parallel arrays, one of target
 * types and one of values. Both arrays are persisted either through JSON or through a fixed
 * 32-byte binary form. SetupSeasonTargets fills them each season: slot 0 is the domestic cup, and
 * the other three slots are drawn at random from candidates chosen from the club's finances,
 * ratings, facilities and stadium. HasHitTarget and GetSubTargetInfo later check a slot against
 * live club data and return display strings plus a completion flag. OnHireYouthPlayer counts down
 * the youth target, and OnLeaveJob empties every slot.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class TargetsController
{
	/// <summary>
	/// Stages a cup target can ask for, stored in a slot's value as its int value. HasHitCupTarget
	/// measures the later stages back from the last round and the two earliest ones by fixed round
	/// numbers.
	/// </summary>
	public enum CupTarget
	{
		Win,
		SemiFinals,
		QuarterFinals,
		Last16,
		ThirdRound,
		FirstRound
	}

	/// <summary>
	/// The int value of each type indexes the candidate value table in SetupSeasonTargets. None
	/// marks a free slot. Max fills a slot left without a candidate and counts as taken.
	/// </summary>
	public enum SubTargetType
	{
		None = -1,
		DomesticCup,
		ChampionsLeague,
		EuropaLeague,
		MakeProfit,
		StaffRating,
		SquadRating,
		PromoteYouth,
		TrainingGround,
		YouthGround,
		Fitness,
		Medical,
		StadiumCapacity,
		SponsorshipRevenue,
		Under23Side,
		Revenue,
		Max
	}

	private const int maxSlots = 4;

	/// <summary>
	/// Target type for each slot, all free (None) by default. The matching subTargetValues entry
	/// means different things by type: a cast CupTarget, a rating, a facility level, a capacity, a
	/// currency amount or a countdown.
	/// </summary>
	[JsonProperty]
	public SubTargetType[] subTargets = new SubTargetType[4]
	{
		SubTargetType.None,
		SubTargetType.None,
		SubTargetType.None,
		SubTargetType.None
	};

	/// <summary>
	/// Indexed by the same slot as subTargets. Both arrays must keep length four, because the
	/// binary form and the per-slot loops below assume it.
	/// </summary>
	[JsonProperty]
	public int[] subTargetValues = new int[4];

	/// <summary>
	/// Writes the four types and then the four values as 32-bit integers in the machine's byte
	/// order, 32 bytes in all. Deserialize reads them back in the same order.
	/// </summary>
	public byte[] Serialize()
	{
		List<byte> list = new List<byte>();
		byte[] bytes;
		for (int i = 0; i < subTargets.Length; i++)
		{
			bytes = BitConverter.GetBytes((int)subTargets[i]);
			list.AddRange(bytes);
		}
		for (int j = 0; j < subTargetValues.Length; j++)
		{
			bytes = BitConverter.GetBytes(subTargetValues[j]);
			list.AddRange(bytes);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Reads 32 bytes starting at index into the existing arrays and returns the index just past
	/// them, so the caller can go on to the next record. BitConverter throws if fewer bytes remain.
	/// </summary>
	public int Deserialize(byte[] data, int index)
	{
		for (int i = 0; i < subTargets.Length; i++)
		{
			subTargets[i] = (SubTargetType)BitConverter.ToInt32(data, index);
			index += 4;
		}
		for (int j = 0; j < subTargetValues.Length; j++)
		{
			subTargetValues[j] = BitConverter.ToInt32(data, index);
			index += 4;
		}
		return index;
	}

	public void ClearTargets()
	{
		for (int i = 0; i < subTargets.Length; i++)
		{
			if (subTargets[i] == SubTargetType.None)
			{
				subTargets[i] = SubTargetType.None;
				subTargetValues[i] = 0;
			}
		}
	}

	/// <summary>
	/// Counts only free (None) slots, so slots that SetupSeasonTargets set to Max are not counted.
	/// </summary>
	public int NumSlotsAvailable()
	{
		int num = 0;
		for (int i = 0; i < subTargets.Length; i++)
		{
			if (subTargets[i] == SubTargetType.None)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Puts the target in the first free slot. Returns false when all four slots are taken, and
	/// then leaves the arrays unchanged.
	/// </summary>
	public bool SetNewTarget(SubTargetType targetType, int value)
	{
		for (int i = 0; i < subTargets.Length; i++)
		{
			if (subTargets[i] == SubTargetType.None)
			{
				subTargets[i] = targetType;
				subTargetValues[i] = value;
				return true;
			}
		}
		return false;
	}

	private string GetCompetitionTargetString(CupTarget cupTarget)
	{
		switch (cupTarget)
		{
		case CupTarget.Win:
			return I2.Loc.ScriptLocalization.Win;
		case CupTarget.SemiFinals:
			return I2.Loc.ScriptLocalization.Semifinals;
		case CupTarget.QuarterFinals:
			return I2.Loc.ScriptLocalization.Quarterfinals;
		case CupTarget.Last16:
			return I2.Loc.ScriptLocalization.Last16;
		case CupTarget.ThirdRound:
			return I2.Loc.ScriptLocalization.ThirdRound;
		default:
			return I2.Loc.ScriptLocalization.FirstRound;
		}
	}

	/// <summary>
	/// Checks the club's progress in one competition. An outright winner passes any target.
	/// Otherwise current gets the name of the highest round among the club's fixtures, or is empty
	/// if it has none, and that round number is compared with the target; Win then fails. For
	/// example, with 6 rounds and a highest round of 4, QuarterFinals passes (4 &gt;= 4) but
	/// SemiFinals fails (4 &gt;= 5 is false).
	/// </summary>
	private bool HasHitCupTarget(string compID, CupTarget cupTarget, out string current)
	{
		Club myClub = GameController.Instance.GetMyClub();
		if (CompetitionManager.GetCompetitionWinner(compID) == myClub)
		{
			current = I2.Loc.ScriptLocalization.RewardCupWin;
			return true;
		}
		List<Fixture> allFixturesForClubInCompetition = FixtureManager.GetAllFixturesForClubInCompetition(myClub.ClubID, compID);
		// Highest round the club has a fixture in; it stays -1 when the club has no fixtures in
		// the competition.
		int num = -1;
		for (int i = 0; i < allFixturesForClubInCompetition.Count; i++)
		{
			if (allFixturesForClubInCompetition[i]._round > num)
			{
				num = allFixturesForClubInCompetition[i]._round;
			}
		}
		if (num != -1)
		{
			current = CompetitionManager.GetRoundName(compID, num);
		}
		else
		{
			current = string.Empty;
		}
		int roundCount = CompetitionManager.GetRoundCount(compID);
		switch (cupTarget)
		{
		case CupTarget.Win:
			return false;
		case CupTarget.SemiFinals:
			if (num >= roundCount - 1)
			{
				return true;
			}
			return false;
		case CupTarget.QuarterFinals:
			if (num >= roundCount - 2)
			{
				return true;
			}
			return false;
		case CupTarget.Last16:
			if (num >= roundCount - 3)
			{
				return true;
			}
			return false;
		// The two earliest stages use fixed round numbers instead of counting back from
		// roundCount.
		case CupTarget.ThirdRound:
			if (num >= 3)
			{
				return true;
			}
			return false;
		default:
			if (num >= 1)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Returns the result for the first DomesticCup slot found. Other target types are skipped, and
	/// the method returns false if no slot holds the domestic cup.
	/// </summary>
	public bool HasHitDomesticCupTarget()
	{
		for (int i = 0; i < subTargets.Length; i++)
		{
			if (subTargets[i] == SubTargetType.None)
			{
				continue;
			}
			string current;
			switch (subTargets[i])
			{
			case SubTargetType.DomesticCup:
			{
				string cupID = CompetitionManager.GetCupID(GameController.Instance.GetMyClub().Country, 1);
				return HasHitCupTarget(cupID, (CupTarget)subTargetValues[i], out current);
			}
			}
		}
		return false;
	}

	/// <summary>
	/// Builds the display strings for one slot and tests that slot against live club data. slot
	/// must be 0 to 3, or the array read throws. Free slots and Max slots fall to the default case,
	/// which gives empty strings and false.
	/// </summary>
	public bool HasHitTarget(int slot, out string title, out string expectation, out string current)
	{
		Club myClub = GameController.Instance.GetMyClub();
		int num;
		SubTargetType subTargetType = subTargets[slot];
		switch (subTargetType)
		{
		case SubTargetType.DomesticCup:
		{
			string cupID2 = CompetitionManager.GetCupID(myClub.Country, 1);
			title = CompetitionManager.GetCompetitionName(cupID2);
			expectation = GetCompetitionTargetString((CupTarget)subTargetValues[slot]);
			return HasHitCupTarget(cupID2, (CupTarget)subTargetValues[slot], out current);
		}
		case SubTargetType.ChampionsLeague:
			title = I2.Loc.ScriptLocalization.ChampionsLeague;
			expectation = GetCompetitionTargetString((CupTarget)subTargetValues[slot]);
			return HasHitCupTarget("UEFA_1", (CupTarget)subTargetValues[slot], out current);
		case SubTargetType.EuropaLeague:
			title = I2.Loc.ScriptLocalization.EuropaLeague;
			expectation = GetCompetitionTargetString((CupTarget)subTargetValues[slot]);
			return HasHitCupTarget("UEFA_2", (CupTarget)subTargetValues[slot], out current);
		// The stored value is not read here; the target passes on any positive annual net.
		case SubTargetType.MakeProfit:
			title = I2.Loc.ScriptLocalization.Finances;
			expectation = I2.Loc.ScriptLocalization.MakeAProfit;
			num = myClub._financeController.GetAnnualNet();
			current = Utils.GetFormattedCurrency(num);
			if (num > 0)
			{
				return true;
			}
			return false;
		case SubTargetType.StaffRating:
			title = I2.Loc.ScriptLocalization.Staff;
			expectation = Utils.StringFormat(I2.Loc.ScriptLocalization.ReachRating, subTargetValues[slot]);
			current = myClub.GetStaffRating().ToString();
			if (myClub.GetStaffRating() >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		case SubTargetType.SquadRating:
			title = I2.Loc.ScriptLocalization.Squad;
			expectation = Utils.StringFormat(I2.Loc.ScriptLocalization.ReachRating, subTargetValues[slot]);
			current = myClub.GetClubRating().ToString();
			if (myClub.GetClubRating() >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		// The value counts remaining hires down through OnHireYouthPlayer, and at zero the target
		// is complete.
		case SubTargetType.PromoteYouth:
			title = I2.Loc.ScriptLocalization.Squad;
			expectation = I2.Loc.ScriptLocalization.PromoteAYouth;
			if (subTargetValues[slot] == 0)
			{
				current = I2.Loc.ScriptLocalization.SubTaskComplete;
				return true;
			}
			current = I2.Loc.ScriptLocalization.SubTaskNotComplete;
			return false;
		case SubTargetType.TrainingGround:
			title = I2.Loc.ScriptLocalization.Training_Ground;
			expectation = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeToLevel, subTargetValues[slot]);
			current = myClub.TrainingLevel.ToString();
			if (myClub.TrainingLevel >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		case SubTargetType.YouthGround:
			title = I2.Loc.ScriptLocalization.Youth_Academy;
			expectation = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeToLevel, subTargetValues[slot]);
			current = myClub.YouthLevel.ToString();
			if (myClub.YouthLevel >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		case SubTargetType.Fitness:
			title = I2.Loc.ScriptLocalization.FitnessFacilities;
			expectation = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeToLevel, subTargetValues[slot]);
			current = myClub.FitnessLevel.ToString();
			if (myClub.FitnessLevel >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		case SubTargetType.Medical:
			title = I2.Loc.ScriptLocalization.MedicalFacilities;
			expectation = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeToLevel, subTargetValues[slot]);
			current = myClub.MedicalLevel.ToString();
			if (myClub.MedicalLevel >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		case SubTargetType.StadiumCapacity:
			title = I2.Loc.ScriptLocalization.Stadium;
			expectation = subTargetValues[slot] + " " + I2.Loc.ScriptLocalization.Capacity;
			current = myClub.GetCapacity(false).ToString();
			if (myClub.GetCapacity(false) >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		case SubTargetType.SponsorshipRevenue:
			title = I2.Loc.ScriptLocalization.Finances;
			expectation = Utils.GetFormattedCurrency(subTargetValues[slot]) + " " + I2.Loc.ScriptLocalization.SponsorshipRevenue;
			current = Utils.GetFormattedCurrency(myClub._financeController.GetSponsorshipRevenue(SponsorshipType.max, true));
			if (myClub._financeController.GetSponsorshipRevenue(SponsorshipType.max, true) >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		// Done once the club has any U23 manager; the stored value is not read.
		case SubTargetType.Under23Side:
			title = I2.Loc.ScriptLocalization.Squad;
			expectation = I2.Loc.ScriptLocalization.EstablishU23Side;
			if (myClub.GetStaffMember(StaffType.U23Manager) != null)
			{
				current = I2.Loc.ScriptLocalization.SubTaskComplete;
				return true;
			}
			current = I2.Loc.ScriptLocalization.SubTaskNotComplete;
			return false;
		case SubTargetType.Revenue:
			title = I2.Loc.ScriptLocalization.Finances;
			expectation = Utils.StringFormat(I2.Loc.ScriptLocalization.EarnRevenue, Utils.GetFormattedCurrency(subTargetValues[slot]));
			current = Utils.GetFormattedCurrency(myClub._financeController.GetAnnualIncome());
			if (myClub._financeController.GetAnnualIncome() >= subTargetValues[slot])
			{
				return true;
			}
			return false;
		default:
			title = "";
			expectation = "";
			current = "";
			return false;
		}
	}

	/// <summary>
	/// Rebuilds all four slots for the season, and returns at once if there is no club. Candidate
	/// types go into list and their values into array, indexed by the type's int value, so array[4]
	/// holds StaffRating's value.
	/// </summary>
	public void SetupSeasonTargets()
	{
		Club myClub = GameController.Instance.GetMyClub();
		if (myClub == null)
		{
			return;
		}
		ClearTargets();
		List<SubTargetType> list = new List<SubTargetType>();
		// Size 15 covers every type up to Revenue. Indexes 0 to 2 (the cup types) stay unused
		// here.
		int[] array = new int[15];
		if (myClub._financeController.Balance < myClub._financeController.GetThreshold() * 0.8f)
		{
			list.Add(SubTargetType.MakeProfit);
			array[3] = 1;
		}
		// Applies when staff rating is more than 4 below club rating. For example, club 80 and
		// staff 75 (75 < 76) asks for a staff rating of 81.
		if (myClub.GetStaffRating() < myClub.GetClubRating() - 4)
		{
			list.Add(SubTargetType.StaffRating);
			array[4] = myClub.GetClubRating() + 1;
		}
		// num is the club's 1-based place when its league is sorted by club rating, not by table
		// position. It stays 0 if the club is missing from the table.
		int num = 0;
		int expectedFinishLowerBound = myClub.GetExpectedFinishLowerBound();
		League currentLeague = myClub.GetCurrentLeague();
		if (currentLeague != null)
		{
			List<Club> leagueTable = currentLeague.GetLeagueTable();
			if (leagueTable != null && leagueTable.Count > 0)
			{
				leagueTable = leagueTable.OrderByDescending((Club c) => c.GetClubRating()).ToList();
				for (int i = 0; i < leagueTable.Count; i++)
				{
					if (leagueTable[i] == myClub)
					{
						num = i + 1;
						break;
					}
				}
				if (num > expectedFinishLowerBound)
				{
					list.Add(SubTargetType.SquadRating);
					array[5] = myClub.GetClubRating() + 5;
				}
			}
		}
		if (myClub._squadController.GetSquadAverageAge() > 24)
		{
			list.Add(SubTargetType.PromoteYouth);
			array[6] = 1;
		}
		// Each facility target needs the level below the stadium tier and FinancialHealth at 3 or
		// less, and asks for one level more.
		if (myClub.TrainingLevel < myClub.GetStadiumTier() && myClub._financeController.FinancialHealth <= 3)
		{
			list.Add(SubTargetType.TrainingGround);
			array[7] = myClub.TrainingLevel + 1;
		}
		if (myClub.YouthLevel < myClub.GetStadiumTier() && myClub._financeController.FinancialHealth <= 3)
		{
			list.Add(SubTargetType.YouthGround);
			array[8] = myClub.YouthLevel + 1;
		}
		if (myClub.FitnessLevel < myClub.GetStadiumTier() && myClub._financeController.FinancialHealth <= 3)
		{
			list.Add(SubTargetType.Fitness);
			array[9] = myClub.FitnessLevel + 1;
		}
		if (myClub.MedicalLevel < myClub.GetStadiumTier() && myClub._financeController.FinancialHealth <= 3)
		{
			list.Add(SubTargetType.Medical);
			array[10] = myClub.MedicalLevel + 1;
		}
		// Asked for when demand tops 75% of capacity and a higher seating tier exists. The value
		// is the capacity at the next seating tier.
		if (myClub.GetTicketDemand() > (float)myClub.GetCapacity(false) * 0.75f && myClub.GetSeatingTier() < myClub.GetMaxSeatingTier())
		{
			list.Add(SubTargetType.StadiumCapacity);
			array[11] = Club.GetCapacity(myClub.GetStadiumTier(), myClub.GetSeatingTier() + 1);
		}
		// Always added as a candidate, so the draw below has at least one type to pick. Its value
		// scales base sponsorship by rating/100: a base of 2,000,000 at rating 75 gives 1,500,000
		// before rounding.
		list.Add(SubTargetType.SponsorshipRevenue);
		float num2 = (float)myClub.GetClubRating() / 100f;
		array[12] = (int)Utils.RoundToSignificantFigure((float)myClub._financeController.GetBaseSponsorshipAmount(SponsorshipType.max, true) * num2);
		// Applies only after moving to a lower tier number than last season, and only at tier 1 or
		// 2 with no U23 manager.
		if (myClub.LastTier > myClub.GetTier(false))
		{
			if ((myClub.GetTier(false) == 2 || myClub.GetTier(false) == 1) && myClub.GetStaffMember(StaffType.U23Manager) == null && myClub._financeController.FinancialHealth <= 3)
			{
				list.Add(SubTargetType.Under23Side);
				array[13] = 1;
			}
		}
		// Rounds last year's revenue to a step of five increments and adds one step if the
		// rounding went below it. For example, with revenue 1,230,000, a step of 500,000 and a
		// rounded value of 1,000,000, the target is 1,500,000.
		if (myClub._financeController._lastYearsRevenue > 0)
		{
			int num3 = myClub._financeController._lastYearsRevenue;
			int num4 = Utils.GetIncrement(num3) * 5;
			int num5 = (int)Utils.RoundToIncrement(num3, num4);
			if (num5 < num3)
			{
				num5 += num4;
			}
			list.Add(SubTargetType.Revenue);
			array[14] = num5;
		}
		int num6 = 0;
		// Slot 0 is always the domestic cup, so the random draw starts at slot 1.
		subTargets[0] = SubTargetType.DomesticCup;
		subTargetValues[0] = (int)GetDomesticCupTarget();
		for (int j = num6 + 1; j < 4; j++)
		{
			if (list.Count > 0)
			{
				// Unity's integer Random.Range excludes the upper bound. Each drawn type is
				// removed, so no type repeats, and slots left after the list runs out get Max.
				int index = UnityEngine.Random.Range(0, list.Count);
				SubTargetType subTargetType = list[index];
				subTargets[j] = subTargetType;
				subTargetValues[j] = array[(int)subTargetType];
				list.Remove(subTargetType);
				UnityEngine.Debug.Log("CLM, Target " + j + " = " + subTargets[j].ToString() + ", value = " + subTargetValues[j]);
			}
			else
			{
				subTargets[j] = SubTargetType.Max;
				subTargetValues[j] = 0;
			}
		}
	}

	/// <summary>
	/// Ranks the club by rating among all clubs in its country, starting from 1. Places 1 to 4 aim
	/// to win, 5 to 8 semi-finals, 9 to 16 quarter-finals, 17 to 32 last 16, 33 to 50 third round,
	/// and lower places first round.
	/// </summary>
	private CupTarget GetDomesticCupTarget()
	{
		Club myClub = GameController.Instance.GetMyClub();
		if (myClub == null)
		{
			return CupTarget.FirstRound;
		}
		int num = -1;
		List<Club> list = DataManager.Instance.Clubs.FindAll((Club c) => c.Country == myClub.Country);
		list = list.OrderByDescending((Club c) => c.GetClubRating()).ToList();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].ClubID == myClub.ClubID)
			{
				num = i + 1;
				break;
			}
		}
		if (num <= 4)
		{
			return CupTarget.Win;
		}
		if (num <= 8)
		{
			return CupTarget.SemiFinals;
		}
		if (num <= 16)
		{
			return CupTarget.QuarterFinals;
		}
		if (num <= 32)
		{
			return CupTarget.Last16;
		}
		if (num <= 50)
		{
			return CupTarget.ThirdRound;
		}
		return CupTarget.FirstRound;
	}

	private CupTarget GetEuropenCupTarget()
	{
		return CupTarget.FirstRound;
	}

	/// <summary>
	/// Slots 4 and above return empty strings and not complete, instead of reading past the arrays.
	/// </summary>
	public void GetSubTargetInfo(int slot, out string title, out string expectation, out string current, out bool complete)
	{
		if (slot < 4)
		{
			complete = HasHitTarget(slot, out title, out expectation, out current);
		}
		else
		{
			title = "";
			expectation = "";
			current = "";
			complete = false;
		}
	}

	/// <summary>
	/// Decrements each PromoteYouth countdown but not below zero. SetupSeasonTargets starts it at
	/// 1, so one hire completes the target.
	/// </summary>
	public void OnHireYouthPlayer()
	{
		for (int i = 0; i < 4; i++)
		{
			if (subTargets[i] == SubTargetType.PromoteYouth && subTargetValues[i] > 0)
			{
				subTargetValues[i]--;
			}
		}
	}

	/// <summary>
	/// Frees all four slots, so NumSlotsAvailable then reports 4 and SetNewTarget fills from slot
	/// 0.
	/// </summary>
	public void OnLeaveJob()
	{
		for (int i = 0; i < 4; i++)
		{
			subTargets[i] = SubTargetType.None;
			subTargetValues[i] = 0;
		}
	}
}
