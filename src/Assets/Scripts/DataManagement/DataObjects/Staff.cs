/*
 * Holds one staff member's saved record and the game rules built on it: a byte layout that
 * Serialize writes and Deserialize reads back in the same field order, contract dates, morale,
 * age, wage and agent demands, qualification labels, and whether a club attracts the staff member.
 * ContractStart and ContractEnd are the persisted contract values, and InitialiseContract must run
 * after loading to rebuild the DateTime fields that the expiry, remaining-time and status methods
 * read. SetClub keeps ClubID, LastClub and the cached Club reference in step, with ClubID 159
 * meaning no club. Several checks read the current user and club from GameController and
 * DataManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class Staff : IListData
{
	[JsonProperty]
	public short StaffID { get; set; }

	[JsonProperty]
	public string Name { get; set; }

	[JsonProperty]
	public string DateOfBirth { get; set; }

	[JsonProperty]
	public StaffType Position { get; set; }

	[JsonProperty]
	public int ClubID { get; private set; }

	/// <summary>
	/// The setter passes every assigned value through Utils.RoundToSignificantFigure, so a
	/// deserialised or computed wage is stored rounded, not as given.
	/// </summary>
	[JsonProperty]
	public int Wage { get { return wage; } set { wage = (int)Utils.RoundToSignificantFigure(value); } }

	[JsonProperty]
	public string Nationality { get; set; }

	[JsonProperty]
	public sbyte Personality { get; set; }

	[JsonProperty]
	public FormationID PreferredFormation { get; set; }

	[JsonProperty]
	public sbyte PreferredPlaystyle { get
		{
			// The override applies only to a Manager or Coach at the user's own club whose
			// matching user setting equals 1; everyone else, and any call made before a club
			// exists, gets the stored value.
			if(GameController.Instance != null && GameController.Instance.GetMyClub() != null && this.ClubID == GameController.Instance.GetMyClub().ClubID)
			{
				if ((Position == StaffType.Manager && DataManager.Instance.CurrentUser.ForceManagerToMatchYourPlayStyle == 1) ||
                (Position == StaffType.Coach && DataManager.Instance.CurrentUser.ForceCoachToMatchYourPlayStyle == 1))
				{
					return DataManager.Instance.CurrentUser.PreferredPlaystyle;
				}
				else return prefferedPlayStyle;
			}
			return prefferedPlayStyle;
		}
		set
		{
			prefferedPlayStyle = value;
		}
	}

	[JsonProperty]
	public sbyte Mentality { get; set; }

	[JsonProperty]
	public sbyte Tactic { get; set; }

	[JsonProperty]
	public sbyte Rating { get; set; }

	[JsonProperty]
	public int _avatarID { get; set; }

	[JsonProperty]
	public float Morale { get { return morale; } set { morale = value; } }

	/// <summary>
	/// Persisted start date as text; SetContract writes it as month/day/year without leading zeros,
	/// and InitialiseContract parses it with DataManager.DateCulture.
	/// </summary>
	[JsonProperty]
	private string ContractStart;

	/// <summary>
	/// Only the end year is persisted, so InitialiseContract rebuilds the end date on a fixed day
	/// of that year and any other day set by SetContract is not kept across a save.
	/// </summary>
	[JsonProperty]
	private ushort ContractEnd;

	[JsonProperty]
	public int LastClub { get; set; }

	[JsonProperty]
	private bool _wontRenew;

	/// <summary>
	/// Not serialised; it is set only through SetClub or Retire.
	/// </summary>
	private Club _currentClub;
	private DateTime _contractStartDate;
	private DateTime _contractEndDate;

	private int wage;
	private sbyte prefferedPlayStyle;
	/// <summary>
	/// Changed by GetNewMinimumAndAgentDemands for clubs that already employ the staff member; the
	/// free-agent branch there uses whatever value an earlier call left, 1.35 on a fresh object.
	/// </summary>
	private float baseRatingModifier = 1.35f;
	private float morale;
	private const int CoachingLevels = 6;
	public float MoraleChange { get; set; }

	/// <summary>
	/// Writes fields with BitConverter in machine byte order: StaffID as 2 bytes, each string as a
	/// 2-byte UTF-8 byte count followed by its bytes (count 0 for null or empty), small values as
	/// single bytes, ints and Morale as 4 bytes. Deserialize must read in exactly this order.
	/// </summary>
	public byte[] Serialize()
    {
        var bytes = new System.Collections.Generic.List<byte>();

        var toAdd = System.BitConverter.GetBytes(StaffID);
        bytes.AddRange(toAdd);

        if (System.String.IsNullOrEmpty(Name))
        {
			bytes.AddRange(System.BitConverter.GetBytes(((short)0)));
        }
        else
        {
            bytes.AddRange(System.BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(Name)));

            toAdd = System.Text.Encoding.UTF8.GetBytes(Name);
            bytes.AddRange(toAdd);
        }

        if (System.String.IsNullOrEmpty(DateOfBirth))
        {
			bytes.AddRange(System.BitConverter.GetBytes(((short)0)));
        }
        else
        {
			bytes.AddRange(System.BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(DateOfBirth)));

			toAdd = System.Text.Encoding.UTF8.GetBytes(DateOfBirth);
            bytes.AddRange(toAdd);
        }

        bytes.Add((byte)Position);

        toAdd = System.BitConverter.GetBytes(ClubID);
        bytes.AddRange(toAdd);

        toAdd = System.BitConverter.GetBytes(Wage);
        bytes.AddRange(toAdd);

        if (System.String.IsNullOrEmpty(Nationality))
        {
			bytes.AddRange(System.BitConverter.GetBytes(((short)0)));
        }
        else
        {
			bytes.AddRange(System.BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(Nationality)));

			toAdd = System.Text.Encoding.UTF8.GetBytes(Nationality);
            bytes.AddRange(toAdd);
        }

        bytes.Add((byte)Personality);
        bytes.Add((byte)PreferredFormation);
        // Written through the getter, so for the user's overridden Manager or Coach this byte is
        // the user's playstyle rather than the stored one.
        bytes.Add((byte)PreferredPlaystyle);
        bytes.Add((byte)Mentality);
        bytes.Add((byte)Tactic);
        bytes.Add((byte)Rating);

        toAdd = System.BitConverter.GetBytes(_avatarID);
        bytes.AddRange(toAdd);

        toAdd = System.BitConverter.GetBytes(Morale);
        bytes.AddRange(toAdd);

        if (String.IsNullOrEmpty(ContractStart))
        {
            bytes.AddRange(BitConverter.GetBytes(((short)0)));
        }
        else
        {
            bytes.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(ContractStart)));

            toAdd = System.Text.Encoding.UTF8.GetBytes(ContractStart);
            bytes.AddRange(toAdd);
        }
        
        toAdd = System.BitConverter.GetBytes(ContractEnd);
        bytes.AddRange(toAdd);

        toAdd = System.BitConverter.GetBytes(LastClub);
        bytes.AddRange(toAdd);

        toAdd = System.BitConverter.GetBytes(_wontRenew);
        bytes.AddRange(toAdd);

        return bytes.ToArray();
    }

    /// <summary>
    /// Reads the layout written by Serialize starting at index and returns the index just past this
    /// record, so several records can be read back to back from one buffer. Contract DateTimes and
    /// the Club reference are not rebuilt here.
    /// </summary>
    public int Deserialize(byte[] data, int index)
    {
        short stringDataLength = 0;

        StaffID = System.BitConverter.ToInt16(data, index);
        index += 2;

        stringDataLength = System.BitConverter.ToInt16(data, index);
        index += 2;
        if (stringDataLength > 0)
        {
            Name = System.Text.Encoding.UTF8.GetString(data, index, stringDataLength);
            index += stringDataLength;
        }
        else
        {
            Name = System.String.Empty;
        }

        stringDataLength = System.BitConverter.ToInt16(data, index);
        index += 2;
        if (stringDataLength > 0)
        {
            DateOfBirth = System.Text.Encoding.UTF8.GetString(data, index, stringDataLength);
            index += stringDataLength;
        }
        else
        {
            DateOfBirth = System.String.Empty;
        }

        Position = (StaffType)data[index];
        index++;

        ClubID = System.BitConverter.ToInt32(data, index);
        index += 4;

        // Goes through the Wage setter, so the loaded value is rounded again.
        Wage = System.BitConverter.ToInt32(data, index);
        index += 4;

        stringDataLength = System.BitConverter.ToInt16(data, index);
        index += 2;
        if (stringDataLength > 0)
        {
            Nationality = System.Text.Encoding.UTF8.GetString(data, index, stringDataLength);
            index += stringDataLength;
        }
        else
        {
            Nationality = System.String.Empty;
        }

        Personality = (sbyte)data[index];
        index++;

        PreferredFormation = (FormationID)data[index];
        index++;

        PreferredPlaystyle = (sbyte)data[index];
        index++;
        // A stored 0 is read as playstyle 4; fresh staff get 1 to 4 from
        // InitialiseAsNewStaffMember.
        if(PreferredPlaystyle == 0)
        {
            PreferredPlaystyle = 4;
        }

        Mentality = (sbyte)data[index];
        index++;

        Tactic = (sbyte)data[index];
        index++;

        Rating = (sbyte)data[index];
        index++;

        _avatarID = System.BitConverter.ToInt32(data, index);
        index += 4;

        Morale = System.BitConverter.ToSingle(data, index);
        index += 4;

        stringDataLength = System.BitConverter.ToInt16(data, index);
        index += 2;
        if (stringDataLength > 0)
        {
            ContractStart = System.Text.Encoding.UTF8.GetString(data, index, stringDataLength);
            index += stringDataLength;
        }
        else
        {
            ContractStart = System.String.Empty;
        }

        ContractEnd = System.BitConverter.ToUInt16(data, index);
        index += 2;

        LastClub = System.BitConverter.ToInt32(data, index);
        index += 4;

        // One byte, matching the single byte BitConverter.GetBytes(bool) produced.
        _wontRenew = System.BitConverter.ToBoolean(data, index);
        index++;

        return index;
    }

    /// <summary>
    /// Fills a new free agent with random traits. UnityEngine.Random.Range with ints excludes its
    /// upper bound, so playstyle is 1 to 4, age 30 to 60 years of 365 days, formation 0 to 15,
    /// mentality and tactic 0 to 2, personality 1 to 5; the float morale range is 50 to 75.
    /// </summary>
    public void InitialiseAsNewStaffMember(string name, int rating, string nationality, StaffType position)
	{
		this.Name = name;

		PreferredPlaystyle = (sbyte)UnityEngine.Random.Range(1, 5);

		DateTime dateOfBirth = DateManager.GetDate();
		dateOfBirth = dateOfBirth.AddDays(-365 * UnityEngine.Random.Range(30, 61));
		this.DateOfBirth = dateOfBirth.ToString("M/d/yyyy");

		this.PreferredFormation = (FormationID)UnityEngine.Random.Range(0, 16);
		this.Mentality = (sbyte)UnityEngine.Random.Range(0, 3);
		this.Tactic = (sbyte)UnityEngine.Random.Range(0, 3);
		this.Personality = (sbyte)UnityEngine.Random.Range(1, 6);
		this.Nationality = nationality;
		this.Morale = UnityEngine.Random.Range(50f, 75f);
		this.Rating = (sbyte)rating;
		this.Position = position;

		this.Wage = 0;

		// Makes the staff member a free agent (ClubID 159) and records the previous ClubID, 0 on a
		// fresh object, as LastClub.
		SetClub(null);

		this._avatarID = Avatar.GetRandomSeed(0, 3);
	}

	/// <summary>
	/// Returns the staff member's preferred playstyle.
	/// </summary>
	/// <param name="withoutIntervention">True to get the original value, not including user overrides of playstyle</param>
	/// <returns>The preferred playstyle</returns>
	public int GetPreferredPlaystyle(bool withoutIntervention)
	{
		if(withoutIntervention)
		{
			return prefferedPlayStyle;
		}
		return PreferredPlaystyle;
	}

	public DateTime GetContractExpiry()
	{
		return _contractEndDate;
	}
	public int GetContractExpiryYear()
	{
		return _contractEndDate.Year;
	}
	public string GetContractExpiryYearString()
	{
		if (GetClub() != null)
		{
            return _contractEndDate.Year.ToString();
		}
		else
		{
			return "-";
		}
	}

	public string GetContractExpiryDateString()
	{
		if (GetClub() != null)
		{
			return _contractEndDate.ToString("M/d/yyyy");
		}
		else
		{
			return "-";
		}
	}

	public string GetContractExpiryMonthYearString()
	{
		if (GetClub() != null)
		{
            return _contractEndDate.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture) + " " + _contractEndDate.Year.ToString();
		}
		else
		{
			return "-";
		}
	}

	/// <summary>
	/// A year of 1 means the start date was never set or failed to parse; it is replaced by a fixed
	/// fallback that then stays in the field.
	/// </summary>
	public string GetContractStartDateString()
	{
		if (GetClub() != null)
		{
			//backward compat for save files without contract start date
			if (_contractStartDate.Year == 1)
			{
				_contractStartDate = new DateTime(2017, 6, 7);
			}

			return _contractStartDate.ToString("M/d/yyyy");
		}
		else
		{
			return "-";
		}
	}

	/// <summary>
	/// Morale is clamped to 0..100, but MoraleChange keeps the requested change, not the amount
	/// actually applied.
	/// </summary>
	public void AdjustMorale(float moraleChange)
	{
		morale += moraleChange;
		if (morale < 0)
		{
			morale = 0;
		}
		if (morale > 100)
		{
			morale = 100;
		}
		MoraleChange = moraleChange;
	}

	/// <summary>
	/// Whole days since contract start, or -1 for a free agent.
	/// </summary>
	public int GetTimeInJob()
	{
		if (ClubID == 159) //is free agent
		{
			return -1;
		}

		return DateManager.GetDate().Subtract(_contractStartDate).Days;
	}

	//Populates the contract start and end DateTime objects from the stored contract values.
	public void InitialiseContract()
	{
		DateTime.TryParse(ContractStart, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out _contractStartDate);

		if (ContractEnd > 0)
		{
			_contractEndDate = new DateTime(ContractEnd, 06, 30);
		}
		else
		{
			_contractEndDate = new DateTime(2001, 06, 30);
		}
	}

	/// <summary>
	/// Also clears the won't-renew flag, so a new contract always starts renewable.
	/// </summary>
	public void SetContract(DateTime startDate, DateTime endDate)
	{
		_contractStartDate = startDate;
		_contractEndDate = endDate;

		this.ContractStart = _contractStartDate.Month.ToString() + "/" + _contractStartDate.Day.ToString() + "/" + _contractStartDate.Year.ToString();
		this.ContractEnd = ((ushort)_contractEndDate.Year);

		_wontRenew = false;
	}

	public void SetWontRenewContract()
	{
		_wontRenew = true;
	}

	public bool GetWontRenewContract()
	{
		return _wontRenew;
	}

	/// <summary>
	/// Pays fees only when a Club reference is cached: the agent fee from the current wage, then
	/// the given signing-on fee when it is above 0, otherwise one derived from wage and years.
	/// </summary>
	public void ExtendContract(int years, int withAlternateSigningOnFee = -1)
	{
		_contractEndDate = _contractEndDate.AddYears(years);

		this.ContractEnd = ((ushort)_contractEndDate.Year);

		_wontRenew = false;

		if (_currentClub != null)
		{
			_currentClub._financeController.PayAgentFee(this.Wage, years);
			if (withAlternateSigningOnFee > 0)
			{
				_currentClub._financeController.PaySigningOnFee(withAlternateSigningOnFee);
			}
			else
			{
				_currentClub._financeController.PaySigningOnFee(this.Wage, years, false);
			}
		}
	}

	public int GetRemainingContractDays()
	{
		if (ClubID == 159) //is free agent
		{
			return 0;
		}

		return Mathf.Max(_contractEndDate.Subtract(DateManager.GetDate()).Days, 0);
	}

	public int GetRemainingContract()
	{
		if (ClubID == 159) //is free agent
		{
			return 0;
		}

		// Integer division gives whole weeks, e.g. 20 days left gives 2; a past end date gives 0.
		return Mathf.Max(_contractEndDate.Subtract(DateManager.GetDate()).Days / 7, 0); //returns weeks
	}

	public int GetRemainingContractMonths()
	{
		if (ClubID == 159) //is free agent
		{
			return 0;
		}

		return Mathf.Max(_contractEndDate.Subtract(DateManager.GetDate()).Days / 30, 0); //returns months
	}

	/// <summary>
	/// Rating minus 20 plus age; rating 60 at age 45 gives 85. GetContractStatusString compares
	/// remaining contract days against this.
	/// </summary>
	public int GetDaysToContractDeadline()
	{
		return Rating - 20 + GetAge();
	}

	/// <summary>
	/// Only negative IDs move, one step toward 0 per call; 0 and positive IDs are unchanged.
	/// </summary>
	public void IncrementClubID()
    {
		if(ClubID < 0)
        {
			ClubID++;
        }
    }

    /// <summary>
    /// No chance before 65; from then on the chance is (age - 64) * 10 percent against a roll of 0
    /// to 99, so 65 gives 10%, 70 gives 60% and 74 or older always retires.
    /// </summary>
    public bool RetirementRoll()
    {
        int age = GetAge();
		if (age >= 65 && UnityEngine.Random.Range(0,100) < ((age - 64) * 10))
        {
            return true;
        }

        return false;
    }

    public void Retire()
    {
        _currentClub = null;
        // Negative, so IncrementClubID will move it back toward 0 on later calls.
        ClubID = -4;
    }

    /// <summary>
    /// Age in whole years against the game date: with a birthday day-of-year of 120, a current
    /// day-of-year of 100 and a 40-year gap, the result is 39. An unparsable date is replaced by a
    /// fixed fallback and the method runs again.
    /// </summary>
    public int GetAge()
    {
        if (DateTime.TryParse(DateOfBirth, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out DateTime dob))
        {
            if (DateManager.GetDate().DayOfYear >= dob.DayOfYear)
            {
                return DateManager.GetDate().Year - dob.Year;
            }
            else
            {
                return DateManager.GetDate().Year - dob.Year - 1;
            }
        }
        DateOfBirth = "1975-04-30";
        return GetAge();
    }

	/// <summary>
	/// Rating is mapped so that 70 gives 1.0. Below 1.4 an exponential curve applies: rating 70
	/// gives 37500 * 2^-4 + 150 = 2493.75. At 1.4 and above (rating 82 and up) a curve that levels
	/// off applies: rating 82 gives 20050. The result is clamped to 150..275000 and scaled by the
	/// position's wage factor.
	/// </summary>
	public float GetMinimumWage()
	{
		float ratingPercentage = (Rating - 40f) / 30f;
		
		float wage;
		if (ratingPercentage < 1.4f)
		{
			wage = 37500f * Mathf.Pow(2f, 10f * (ratingPercentage - 1.4f)) + 150f;
		}
		else
		{
			wage = 20000f * (-Mathf.Pow(2f, -10f * (ratingPercentage - 1.4f)) + 2f) + 50f;
		}
		wage = Mathf.Clamp(wage, 150f, 275000f);
		return wage * GetWageModifier(Position);
	}

	/// <summary>
	/// Produces the agent's asking wage and the lowest wage accepted, both rounded to a significant
	/// figure. The starting wage is the current wage for a club that employs the staff member or
	/// another employer, or the minimum wage times a rating factor for a free agent.
	/// </summary>
	public void GetNewMinimumAndAgentDemands(Club biddingClub, out int agentDemands, out int minWage)
	{
		float agentWage;
		if (biddingClub == _currentClub)
		{
			agentWage = wage * 1f;
			baseRatingModifier = 1.15f;
		}
		else
		{
			if (_currentClub != null)
			{
				agentWage = wage;
				baseRatingModifier = 1.2f;
			}
			else
			{
				float ratingModifier = 2.1f - (Rating - 40) / 50f;
				agentWage = GetMinimumWage() * ratingModifier;
			}
		}

		// Stronger staff ask more from weaker clubs: rating 70 at a club rated 64 gives 0.3, kept
		// within -0.4..0.35; a third of it, 0.1, becomes the minimum-wage share, kept within
		// 0.08..0.28.
		float demandWageModifier = (Rating - biddingClub.GetClubRating()) * 0.05f;
		demandWageModifier = Mathf.Clamp(demandWageModifier, -0.4f, 0.35f);

		float minWageModifier = demandWageModifier / 3f;
		minWageModifier = Mathf.Clamp(minWageModifier, 0.08f, 0.28f);

		// With the renewal base 1.15 the example reaches 1.45; renewals are clamped to 1.2..2.5,
		// other clubs to 1.3..2.5.
		demandWageModifier += baseRatingModifier;
		if (biddingClub == _currentClub)
		{
			demandWageModifier = Mathf.Clamp(demandWageModifier, 1.2f, 2.5f);
		}
		else
		{
			demandWageModifier = Mathf.Clamp(demandWageModifier, 1.3f, 2.5f);
		}

		float boardSalaryPreference;
		// The board's recommended wage pulls the starting wage toward it by the gap divided by
		// 1.6; for renewals only upward, for other clubs in either direction.
		if (biddingClub == _currentClub)
		{
			boardSalaryPreference = FinanceController.GetBoardRecommendWageForStaff(this) - agentWage;
			boardSalaryPreference /= 1.6f;
			if (boardSalaryPreference < 0)
			{
				boardSalaryPreference = 0;
			}
		}
		else
		{
			boardSalaryPreference = FinanceController.GetBoardRecommendWageForStaff(this) - agentWage;
			boardSalaryPreference /= 1.6f;
		}
		agentWage += boardSalaryPreference;

		// With a modifier of 1.45 this multiplies by about 1.16 before the demand is taken as the
		// wage times 1.45.
		agentWage *= (demandWageModifier - 1) / 2.8f + 1f;

		agentDemands = (int)(agentWage * demandWageModifier);
		// The demand is at least 1.3 times the minimum wage, then rounded to the nearest 50.
		agentDemands = RoundWage(Mathf.Max(agentDemands, (int)GetMinimumWage() * 1.3f), 100f);

		if (biddingClub == _currentClub)
		{
			// On renewal the accepted wage moves toward the demand by (0.8 - morale/100) of the
			// gap: morale 60 closes 20%, morale above 80 pulls it back down.
			float inflationModifier = agentDemands - agentWage;
			inflationModifier *= 0.8f - morale / 100f;
			agentWage += inflationModifier;
		}

		// The accepted wage never falls below the demand times (0.65 plus the minimum-wage share),
		// nor below the minimum wage.
		float minWageDecrement = (int)Mathf.Max(agentDemands * (0.65f + minWageModifier), GetMinimumWage() * 1f);
		agentWage = Mathf.Max(agentWage, (int)minWageDecrement);

		minWage = (int)Utils.RoundToSignificantFigure(agentWage);
		agentDemands = (int)Utils.RoundToSignificantFigure(agentDemands);
	}

	/// <summary>
	/// Rounds to the nearest 50, e.g. 1234 becomes 1250.
	/// </summary>
	private int RoundWage(float wage, float roundBy)
	{
		wage = Mathf.Round(wage / 50f) * 50f;
		return (int)wage;
	}

	/// <summary>
	/// Remaining weeks times weekly wage times 0.75, raised 2% per rating point above the bidding
	/// club's rating: 52 weeks at 1000 with a 10-point gap gives 39000 * 1.2 = 46800 before
	/// rounding.
	/// </summary>
	public int GetCompensationValue(Club biddingClub)
	{
		float value = (GetRemainingContract() * Wage) * 0.75f;

		float modifier = Rating - biddingClub.GetClubRating();
		modifier *= 0.02f;

		return (int)Utils.RoundToSignificantFigure(value * (1f + modifier));
	}

	/// <summary>
	/// LastClub is updated only when the staff member had a club and is leaving it or moving to a
	/// different one; becoming a free agent also sets ClubID to 159 and the wage to 0.
	/// </summary>
	public void SetClub(Club club)
	{
		if (ClubID != 159)
		{
			//ClubID 159 is a free agent
			//moving manager to new club or retiring manager
			if (club == null || ClubID != club.ClubID)
			{
				LastClub = ClubID;
			}
		}

		if (club == null)
		{
			ClubID = 159;
			Wage = 0;
		}
		else
		{
			ClubID = club.ClubID;
		}
		_currentClub = club;
	}

	/// <summary>
	/// Logs when ClubID names a club but no Club reference is cached, as after loading before
	/// SetClub runs.
	/// </summary>
	public Club GetClub()
	{
		if (_currentClub == null && ClubID != 159)
		{
			Debug.Log("Staff member has null club but club id is: " + ClubID);
		}
		return _currentClub;
	}

	/// <summary>
	/// Positions not listed, including Scout and SportsScientist, fall to 0.35.
	/// </summary>
	public static float GetWageModifier(StaffType Position)
	{
		switch (Position)
		{
			case StaffType.Manager:
				return 1.0f;
			case StaffType.AssistantManager:
				return 0.5f;
			case StaffType.Coach:
				return 0.5f;
			case StaffType.CommercialManager:
				return 0.5f;
			case StaffType.Physiotherapist:
				return 0.3f;
			default:
				return 0.35f;
		}
	}

	/// <summary>
	/// Maps a rating to one of six localized coaching labels through GetCoachingLevelFromRating.
	/// </summary>
	public static string GetCoachingQualification(int rating)
	{
		int coachingLevel = GetCoachingLevelFromRating(rating);

		switch (coachingLevel)
		{
			case 0:
				return ScriptLocalization.CoachingQualification1;
			case 1:
				return ScriptLocalization.CoachingQualification2;
			case 2:
				return ScriptLocalization.CoachingQualification3;
			case 3:
				return ScriptLocalization.CoachingQualification4;
			case 4:
				return ScriptLocalization.CoachingQualification5;
			case 5:
				return ScriptLocalization.CoachingQualification6;
			default:
				return null;
		}
	}

	/// <summary>
	/// Takes a 1-based level: 1 to 6 map to the six labels, 0 or below and above 6 give null.
	/// </summary>
	public static string GetCoachingStringForLevel(int level)
	{
		if (level <= 0)
		{
			return null;
		}
		else
		{
			level--;
		}

		switch (level)
		{
			case 0:
				return ScriptLocalization.CoachingQualification1;
			case 1:
				return ScriptLocalization.CoachingQualification2;
			case 2:
				return ScriptLocalization.CoachingQualification3;
			case 3:
				return ScriptLocalization.CoachingQualification4;
			case 4:
				return ScriptLocalization.CoachingQualification5;
			case 5:
				return ScriptLocalization.CoachingQualification6;
			default:
				return null;
		}
	}

	public static string GetPhysioQualification(int rating)
	{
		int coachingLevel = GetCoachingLevelFromRating(rating);

		switch (coachingLevel)
		{
			case 0:
				return ScriptLocalization.PhysioQualifications1;
			case 1:
				return ScriptLocalization.PhysioQualifications2;
			case 2:
				return ScriptLocalization.PhysioQualifications3;
			case 3:
				return ScriptLocalization.PhysioQualifications4;
			case 4:
				return ScriptLocalization.PhysioQualifications5;
			case 5:
				return ScriptLocalization.PhysioQualifications6;
			default:
				return null;
		}
	}

	/// <summary>
	/// Upper bounds (exclusive) of each level: rating 50 is below 56 and gives level 1, and 100 or
	/// above gives level 5.
	/// </summary>
	private static int[] coachingLevelLimits = new int[6] { 46, 56, 66, 76, 86, 100 };
	public static int GetCoachingLevelFromRating(int rating)
	{
		for (int i = 0; i < 6; i++)
		{
			if (rating < coachingLevelLimits[i])
			{
				return i;
			}
		}

		return 5; //Max level
	}

	/// <summary>
	/// One level above the current one, held at the top level, so a rating of 90 or more returns
	/// the sixth label.
	/// </summary>
	private static string GetNextCoachingQualification(int rating)
	{
		int coachingLevel = GetCoachingLevelFromRating(rating);

		if (coachingLevel < 5)
		{
			coachingLevel++;
		}

		switch (coachingLevel)
		{
			case 0:
				return ScriptLocalization.CoachingQualification1;
			case 1:
				return ScriptLocalization.CoachingQualification2;
			case 2:
				return ScriptLocalization.CoachingQualification3;
			case 3:
				return ScriptLocalization.CoachingQualification4;
			case 4:
				return ScriptLocalization.CoachingQualification5;
			case 5:
				return ScriptLocalization.CoachingQualification6;
			default:
				return null;
		}
	}

	private static string GetNextPhysioQualification(int rating)
	{
		int coachingLevel = GetCoachingLevelFromRating(rating);

		if (coachingLevel < 5)
		{
			coachingLevel++;
		}

		switch (coachingLevel)
		{
			case 0:
				return ScriptLocalization.PhysioQualifications1;
			case 1:
				return ScriptLocalization.PhysioQualifications2;
			case 2:
				return ScriptLocalization.PhysioQualifications3;
			case 3:
				return ScriptLocalization.PhysioQualifications4;
			case 4:
				return ScriptLocalization.PhysioQualifications5;
			case 5:
				return ScriptLocalization.PhysioQualifications6;
			default:
				return null;
		}
	}

	/// <summary>
	/// Coaching-type positions get the next coaching label; Physiotherapist, SportsScientist and
	/// CommercialManager get the next physio label; any other position gets null.
	/// </summary>
	public static string GetNextQualification(Staff staff)
	{
		switch (staff.Position)
		{
			case StaffType.Manager:
			case StaffType.AssistantManager:
			case StaffType.Coach:
			case StaffType.AcademyManager:
			case StaffType.Scout:
			case StaffType.OverseasScout:
			case StaffType.U23Manager:
				return GetNextCoachingQualification(staff.Rating);
			case StaffType.Physiotherapist:
				return GetNextPhysioQualification(staff.Rating);
			case StaffType.SportsScientist:
				return GetNextPhysioQualification(staff.Rating);
			case StaffType.CommercialManager:
				return GetNextPhysioQualification(staff.Rating);
		}

		return null;
	}

	public void IncreaseStaffRatingAfterTraining()
	{
		// Adds 10 to the rating, capped at 95, before morale is updated.
		Rating = (sbyte)Mathf.Min(95, Rating + 10);
		MoraleManager.UpdateStaffMoraleAfterTrainingComplete(this);

	}

	/// <summary>
	/// True only for staff at the user's own club who have not refused renewal, have morale of 20
	/// or more, and whose rating is within the attractiveness from GetAtrractivenessWithMorale.
	/// </summary>
	public bool IsStaffMemberAtractedToNewContract()
	{
		if(DataManager.Instance.CurrentUser == null || _currentClub == null || _currentClub != GameController.Instance.GetMyClub())
		{
			return false;
		}
		if(_wontRenew)
        {
			return false;
        }
		if (_currentClub.GetStaffMember(StaffType.Manager) != null && morale >= 20f)
		{
			float myAttractivenessWithMorale = GetAtrractivenessWithMorale();
			if (Rating <= myAttractivenessWithMorale)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// (user rating + club rating * 3) / 4 + facilities reputation + 1 + (morale - 50) * 0.2: user
	/// 60, club 70, reputation 2 and morale 60 give 67.5 + 3 + 2 = 72.5. It returns 0 when the
	/// rating is above that value or the preconditions fail.
	/// </summary>
	public float GetAtrractivenessWithMorale()
	{
		if (DataManager.Instance.CurrentUser == null || _currentClub == null || _currentClub != GameController.Instance.GetMyClub())
		{
			return 0f;
		}
		if (_currentClub.GetStaffMember(StaffType.Manager) != null && morale >= 20f)
		{
			float attractiveness = DataManager.Instance.CurrentUser.GetRating() + _currentClub.GetClubRating() * 3;
			attractiveness /= 4;
			attractiveness += _currentClub.GetFacilitiesReputation() + 1;
			attractiveness += (morale - 50) * 0.2f;

			if (Rating <= attractiveness)
			{
				return attractiveness;
			}
		}
		return 0f;
	}

	/// <summary>
	/// Only physiotherapists and sports scientists are checked, against the medical and fitness
	/// levels; everyone else is satisfied. Each rating band needs a higher level: up to 55
	/// anything, up to 60 above 1, up to 70 above 2, and so on, and above 90 a level above 5.
	/// </summary>
	public bool AreFacilitiesGoodEnoughForStaff(Club interestedClub)
	{
		if (interestedClub == null)
		{
			return false;
		}

		int valueToUse = -1;
		switch (Position)
		{
			case StaffType.Physiotherapist:
				valueToUse = interestedClub.MedicalLevel;
				break;
			case StaffType.SportsScientist:
				valueToUse = interestedClub.FitnessLevel;
				break;

            default:
				return true;
        }

		if(Rating <= 55)
        {
			return true;
        }
		if(Rating <= 60 && valueToUse > 1)
        {
			return true;
        }
		if (Rating <= 70 && valueToUse > 2)
		{
			return true;
		}
		if (Rating <= 80 && valueToUse > 3)
		{
			return true;
		}
		if (Rating <= 90 && valueToUse > 4)
		{
			return true;
		}
		if (valueToUse > 5)
		{
			return true;
		}
		return false;
	}

	//used by the AI, ignores medical and fitness
	public bool IsStaffMemberAtractedToClub(Club interestedClub)
    {
		if (DataManager.Instance.CurrentUser != null && interestedClub != null && interestedClub.GetStaffMember(StaffType.Manager) != null)
		{
			// (user rating + club rating * 4) / 5 plus facilities reputation / 1.5; the staff
			// member is attracted when their rating is at most this.
			float attractiveness = DataManager.Instance.CurrentUser.GetRating() + interestedClub.GetClubRating() * 4f;
			attractiveness /= 5;
			attractiveness += interestedClub.GetFacilitiesReputation() / 1.5f;
			if (Rating <= attractiveness)
			{
				return true;
			}
		}
		return false;
	}

	//used by the AI, ignores medical and fitness
	public bool CanPlayerBePersuadedToJoinClub(Club interestedClub)
	{
		if (DataManager.Instance.CurrentUser != null && interestedClub != null && interestedClub.GetStaffMember(StaffType.Manager) != null)
		{
			// A looser test than IsStaffMemberAtractedToClub: (user rating + club rating * 2.5) /
			// 3.5 plus the full facilities reputation, with 2 points of extra margin.
			float maxAttractiveness = DataManager.Instance.CurrentUser.GetRating() + interestedClub.GetClubRating() * 2.5f;
			maxAttractiveness /= 3.5f;
			maxAttractiveness += (interestedClub.GetFacilitiesReputation());

			if (Rating <= (maxAttractiveness + 2))
			{
				return true;
			}
		}
		return false;
	}

	public string GetContractStatusString()
	{
		if(this._currentClub == null)
        {
			return ScriptLocalization.FreeAgent;
		}

        // Checked in order: fewer days left than GetDaysToContractDeadline or a refusal shows as
        // won't renew, then under 12 months of 30 days shows as expiring, otherwise under
        // contract.
        if (GetRemainingContractDays() < GetDaysToContractDeadline() || _wontRenew == true)
        {
			return ScriptLocalization.Won_tRenew;

		}
        else if(GetRemainingContractMonths() < 12)
        {
			return ScriptLocalization.ContractExp;
		}

		return ScriptLocalization.Undercontract;
	}

	//Give the user an indicator of how much will be deducted should they choose to sack a staff member. This is done with their unmodified value (e.g. regardless of morale).
	public int GetDefaultSeverence()
	{
		// Remaining weeks times wage; for anyone but the manager this is scaled by morale/100 with
		// a floor of 0.25, so morale 10 still costs a quarter.
		float MoraleModifier = Mathf.Max(Morale / 100f, 0.25f);
		float pretendValue = (float)GetRemainingContract() * (float)Wage;
		if (Position != StaffType.Manager)
		{
			pretendValue = pretendValue * MoraleModifier;
		}

		pretendValue = Utils.RoundSeverence(pretendValue);
		return (int)pretendValue;
	}

	public static class WarningTypes
	{
		public const int None = 2;
	}
}
