/*
 * Holds a club's persistent data and runs its game-side rules: stats tied to the league and
 * season, fan desire, healing, budget alerts, and daily, weekly and end-of-season processing.
 * Json.NET persists only the members marked JsonProperty, while Serialize and Deserialize write
 * and read a parallel binary layout and then pass the remaining bytes to the finance controller.
 * Initialise must run once before use; it hands this club to the staff, finance and squad
 * controllers, and PostInitialisation follows it to re-register loans. Rank, league results and
 * season stats are kept in fields shared across these methods, and the end-of-season steps in
 * FinalWeeklyUpdate run in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

using System.Text;
using System;
using Random = UnityEngine.Random;

[JsonObject(MemberSerialization.OptIn)]
public partial class Club
{
    /// <summary>
    /// Guards Initialise so that its controller setup runs only once per instance. It is set only
    /// after that setup finishes.
    /// </summary>
    private bool _initialised;
    /// <summary>
    /// Set through SetCurrentLeague. AwardFinalTvMoney checks it for null, but GetTVRewardMoney,
    /// SendTVMoneyEmail and the half-season check in AddLeagueResult expect it to be set.
    /// </summary>
    private League _currentLeague;

    /// <summary>
    /// Static, so subscribers outlive any one club. AddLeagueResult invokes it after every recorded
    /// result, and HardReset clears it.
    /// </summary>
    public static Action LeagueInfoUpdated;

    //Club stats
    [JsonProperty]
    public int ClubID { get; set; }

    [JsonProperty]
    public string ClubName { get; set; }

    [JsonProperty]
    public Country Country { get; set; }

    /// <summary>
    /// Private and read through GetTier or GetFinancialTier. Initialise (for a new game) and the
    /// end of FinalWeeklyUpdate copy it into LastTier.
    /// </summary>
    [JsonProperty]
    private sbyte Tier { get; set; }

    [JsonProperty]
    public sbyte LastTier { get; private set; }

    const int maxFanbase = 5000000;

    /// <summary>
    /// With applyLowerLimit, any tier above 6 is reported as 6, so Tier 8 returns 6 and Tier 3
    /// returns 3. Without it, the stored value is returned unchanged.
    /// </summary>
    public sbyte GetTier(bool applyLowerLimit = false)
    {
        if (applyLowerLimit)
        {
            return (sbyte)Mathf.Min(Tier, 6);
        }
        return Tier;
    }
    
    [JsonProperty]
    public string Ground { get; set; }

    [JsonProperty]
    public sbyte BoardStyle { get; set; } // 0 = v careful - 1 career to 5 = v risky

    [JsonProperty]
    public sbyte PlayingStyle { get; set; }

    /// <summary>
    /// Private. Initialise resets any value outside 0..30 to 30.
    /// </summary>
    [JsonProperty]
    private sbyte StadiumLevel
    {
        get; set;
    }

    [JsonProperty]
    public sbyte FacilitiesLevel { get; set; }

    [JsonProperty]
    public sbyte TrainingLevel { get; set; }

    [JsonProperty]
    public sbyte YouthLevel { get; set; }

    [JsonProperty]
    public sbyte FitnessLevel { get; set; }

    [JsonProperty]
    public sbyte MedicalLevel { get; set; }

    [JsonProperty]
    public sbyte KitStyle { get; set; }

    [JsonProperty]
    public string Color1 { get; set; }

    [JsonProperty]
    public string Color2 { get; set; }

    [JsonProperty]
    public int Fanbase { get; set; }

    /// <summary>
    /// Rewritten at season end by FinalWeeklyUpdate, using one rule for the user's club and another
    /// for every other club.
    /// </summary>
    [JsonProperty]
    public sbyte ExpectedRank { get; set; }

    /// <summary>
    /// DailyUpdate snapshots the current rank here every Monday and Thursday, so it holds the rank
    /// from the most recent such day.
    /// </summary>
    [JsonProperty]
    public sbyte _oldRank { get; private set; }

    /// <summary>
    /// Copied from the current rank by SetLastSeasonRank.
    /// </summary>
    [JsonProperty]
    public sbyte _lastSeasonRank { get; set; }
    
    /// <summary>
    /// Writes little-endian or big-endian bytes according to the machine, since BitConverter
    /// follows host byte order. Order: 4-byte ID, length-prefixed name, three single bytes
    /// (country, tier, last tier), length-prefixed ground, nine single-byte levels and styles, two
    /// length-prefixed colours, 4-byte fanbase, three rank bytes, four season-count bytes, two
    /// 4-byte attendances, then the finance controller's bytes. Deserialize must read exactly this
    /// sequence, so any new field has to be added at the same position in both methods.
    /// </summary>
    public byte[] Serialize()
    {
        List<byte> data = new List<byte>();

        byte[] bytes;

        bytes = BitConverter.GetBytes(ClubID);
        data.AddRange(bytes);

        // Each string is written as a 2-byte UTF-8 byte count followed by the bytes. A null or
        // empty string writes only a count of 0, which Deserialize turns into string.Empty. The
        // byte count has to fit in a short.
        if (string.IsNullOrEmpty(ClubName))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(ClubName)));
            bytes = Encoding.UTF8.GetBytes(ClubName);
            data.AddRange(bytes);
        }

        // Enum and sbyte values are stored as one byte each. A negative sbyte such as -1 is
        // written as 255 and reads back as -1 through the sbyte cast.
        data.Add((byte)Country);
        data.Add((byte)Tier);
        data.Add((byte)LastTier);

        if (string.IsNullOrEmpty(Ground))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(Ground)));
            bytes = Encoding.UTF8.GetBytes(Ground);
            data.AddRange(bytes);
        }
        data.Add((byte)BoardStyle);
        data.Add((byte)PlayingStyle);
        data.Add((byte)StadiumLevel);
        data.Add((byte)FacilitiesLevel);
        data.Add((byte)TrainingLevel);
        data.Add((byte)YouthLevel);
        data.Add((byte)FitnessLevel);
        data.Add((byte)MedicalLevel);
        data.Add((byte)KitStyle);

        if (string.IsNullOrEmpty(Color1))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(Color1)));
            bytes = Encoding.UTF8.GetBytes(Color1);
            data.AddRange(bytes);
        }

        if (string.IsNullOrEmpty(Color2))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(Color2)));
            bytes = Encoding.UTF8.GetBytes(Color2);
            data.AddRange(bytes);
        }
        bytes = BitConverter.GetBytes(Fanbase);
        data.AddRange(bytes);
        data.Add((byte)ExpectedRank);
        data.Add((byte)_oldRank);
        data.Add((byte)_lastSeasonRank);

        // The season counts get one byte each, so each one must stay within sbyte range to survive
        // the round trip. The attendance values are full 4-byte ints.
        data.Add((byte)_seasonStats.played);
        data.Add((byte)_seasonStats.won);
        data.Add((byte)_seasonStats.drawn);
        data.Add((byte)_seasonStats.lost);
        bytes = BitConverter.GetBytes(_seasonStats.highestAttendance);
        data.AddRange(bytes);
        bytes = BitConverter.GetBytes(_seasonStats.lowestAttendance);
        data.AddRange(bytes);


        // The finance data goes last and has no length prefix. Only the finance controller knows
        // how many bytes it takes.
        data.AddRange(_financeController.Serialize());

        return data.ToArray();
    }

    /// <summary>
    /// Reads the layout written by Serialize, starting at index, and returns the index just past
    /// this club's finance data, so a caller can read several clubs back to back from one buffer.
    /// The saveVersion value is used only by the finance controller.
    /// </summary>
    public int Deserialize(byte[] data, int index, int saveVersion)
    {
        short len = 0;


        ClubID = BitConverter.ToInt32(data, index);
        index += 4;

        // Example: a name of "Rovers" was stored as a count of 6 followed by 6 bytes, so index
        // moves 2 then 6.
        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            ClubName = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            ClubName = string.Empty;
        }

        // Each single-byte field advances index by exactly one, and the order must match Serialize
        // field for field.
        Country = (Country)data[index];
        ++index;

        Tier = (sbyte)data[index];
        ++index;

        LastTier = (sbyte)data[index];
        ++index;

        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            Ground = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            Ground = string.Empty;
        }

        BoardStyle = (sbyte)data[index];
        ++index;

        PlayingStyle = (sbyte)data[index];
        ++index;

        StadiumLevel = (sbyte)data[index];
        ++index;

        FacilitiesLevel = (sbyte)data[index];
        ++index;

        TrainingLevel = (sbyte)data[index];
        ++index;

        YouthLevel = (sbyte)data[index];
        ++index;

        FitnessLevel = (sbyte)data[index];
        ++index;
        
        MedicalLevel = (sbyte)data[index];
        ++index;
        
        KitStyle = (sbyte)data[index];
        ++index;

        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            Color1 = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            Color1 = string.Empty;
        }

        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            Color2 = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            Color2 = string.Empty;
        }
        Fanbase = BitConverter.ToInt32(data, index);
        index += 4;

        ExpectedRank = (sbyte)data[index];
        ++index;

        _oldRank = (sbyte)data[index];
        ++index;

        _lastSeasonRank = (sbyte)data[index];
        ++index;

        _seasonStats.played = (sbyte)data[index];
        ++index;
        _seasonStats.won = (sbyte)data[index];
        ++index;
        _seasonStats.drawn = (sbyte)data[index];
        ++index;
        _seasonStats.lost = (sbyte)data[index];
        ++index;
        _seasonStats.highestAttendance = BitConverter.ToInt32(data, index);
        index += 4;
        _seasonStats.lowestAttendance = BitConverter.ToInt32(data, index);
        index += 4;

        
        // The finance controller continues from the current offset and reports where it stopped.
        // That value becomes this method's result.
        index = _financeController.Deserialize(data, index, saveVersion);
        return index;
    }

    #region Editor methods
    /// <summary>
    /// Builds a smaller editor record with only the ID, name, ground, kit style and both colours.
    /// It uses the same length-prefixed string encoding as Serialize, but it has no stats, tiers or
    /// finance data.
    /// </summary>
    public static byte[] SerializeEditorExportData(Club club)
    {
        List<byte> data = new List<byte>();
        byte[] bytes;

        bytes = BitConverter.GetBytes(club.ClubID);
        data.AddRange(bytes);

        if (string.IsNullOrEmpty(club.ClubName))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(club.ClubName)));
            bytes = Encoding.UTF8.GetBytes(club.ClubName);
            data.AddRange(bytes);
        }

        if (string.IsNullOrEmpty(club.Ground))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(club.Ground)));
            bytes = Encoding.UTF8.GetBytes(club.Ground);
            data.AddRange(bytes);
        }

        data.Add((byte)club.KitStyle);

        if (string.IsNullOrEmpty(club.Color1))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(club.Color1)));
            bytes = Encoding.UTF8.GetBytes(club.Color1);
            data.AddRange(bytes);
        }

        if (string.IsNullOrEmpty(club.Color2))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(club.Color2)));
            bytes = Encoding.UTF8.GetBytes(club.Color2);
            data.AddRange(bytes);
        }
        return data.ToArray();
    }

    /// <summary>
    /// Reads one record in the order written by SerializeEditorExportData. It returns the values
    /// through out parameters and does not touch any club, and the result is the index just past
    /// the second colour.
    /// </summary>
    public static int DeserializeEditorExportData(byte[] data, int index, out int clubID, out string name, out string groundName, out sbyte kitStyle, out string colour1, out string colour2)
    {
        short len = 0;


        clubID = BitConverter.ToInt32(data, index);
        index += 4;

        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            name = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            name = string.Empty;
        }

        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            groundName = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            groundName = string.Empty;
        }

        kitStyle = (sbyte)data[index];
        ++index;

        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            colour1 = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            colour1 = string.Empty;
        }

        len = BitConverter.ToInt16(data, index);
        index += 2;

        if (len > 0)
        {
            colour2 = Encoding.UTF8.GetString(data, index, len);
            index += len;
        }
        else
        {
            colour2 = string.Empty;
        }

        return index;
    }
    #endregion

    /// <summary>
    /// Desire is the likelihood a fan wants to attend. the higher their fandesire, the more people will attend the stadium.
    /// </summary>
    public float FanDesire
    {
        // The user's club uses its gate-price setting. Every other club uses 0.0225 times a form
        // factor clamped to 0.85..1.05. Example: 10 wins, 5 draws and 3 losses give 1 + 0.005 +
        // 0.04 - 0.015 = 1.03, so the result is about 0.02318.
        get
        {
            if (ClubID == DataManager.Instance.CurrentUser._club)
            {
                return GetFanDesireForPlayerClub((CSDUser.GatePriceEnum)DataManager.Instance.CurrentUser.GatePrice);
            }
            return 0.0225f * Mathf.Clamp(1f + (_seasonStats.drawn * 0.001f) + (_seasonStats.won * 0.004f) + (_seasonStats.lost * -0.005f), 0.85f, 1.05f);
        }
    }

    /// <summary>
    /// Sets a base rate from the gate price, where a cheaper gate gives a higher rate (0.028 for
    /// very low down to 0.017 for very high, and 0.0225 for medium or any unlisted value). It then
    /// scales that rate by 0.8 + 0.005 × the fans' confidence in the manager. Example: medium price
    /// with confidence 40 gives 0.0225 × 1.0 = 0.0225.
    /// </summary>
    public float GetFanDesireForPlayerClub(CSDUser.GatePriceEnum withGatePrice)
    {
        float baseated = 0.0225f;
        switch (withGatePrice)
        {
            case CSDUser.GatePriceEnum.VeryLow:
                baseated = 0.028f;
                break;
            case CSDUser.GatePriceEnum.Low:
                baseated = 0.025f;
                break;
            case CSDUser.GatePriceEnum.Medium:
                baseated = 0.0225f;
                break;
            case CSDUser.GatePriceEnum.High:
                baseated = 0.02f;
                break;
            case CSDUser.GatePriceEnum.VeryHigh:
                baseated = 0.017f;
                break;
            default:
                break;
        }
        return baseated * (DataManager.Instance.CurrentUser.FansConfidenceInManager * 0.005f + 0.8f) ;
    }

    /// <summary>
    /// Drops every static subscriber, so handlers from an earlier session are not called after a
    /// reset.
    /// </summary>
    public static void HardReset()
    {
        LeagueInfoUpdated = null;
    }
    
    /// <summary>
    /// Zeroing lowestAttendance matters because UpdateSeasonStats reads 0 as "no home match
    /// recorded yet".
    /// </summary>
    public void ResetSeasonStats()
    {
        _seasonStats.played = 0;
        _seasonStats.won = 0;
        _seasonStats.drawn = 0;
        _seasonStats.lost = 0;
        _seasonStats.highestAttendance = 0;
        _seasonStats.lowestAttendance = 0;
    }

    /// <summary>
    /// Set last season's rank to the current rank
    /// </summary>
    public void SetLastSeasonRank()
    {
        // Needs to run before the current rank is overwritten for the new season, or the old rank
        // is lost.
        _lastSeasonRank = _leagueRank;
    }
    
    /// <summary>
    /// Called when preseason matches complete
    /// </summary>
    /// <param name="result">1 for win, 0 for draw and -1 for lose</param>
    /// <param name="attendance">The attendance for this match</param>
    public void UpdateSeasonStats(int result, int attendance, bool hosting)
    {
        // Every call counts as a played match. A result other than 1, 0 or -1 adds to played only.
        _seasonStats.played++;

        // Attendance records update only for home matches. Away matches change played and the
        // result counts.
        if (hosting)
        {
            if (attendance > _seasonStats.highestAttendance)
            {
                _seasonStats.highestAttendance = attendance;
            }

            // A lowest value of 0 means no record yet, so the first home crowd fills it. Example:
            // home crowds of 12000 then 9000 leave the highest at 12000 and the lowest at 9000.
            if (attendance < _seasonStats.lowestAttendance || _seasonStats.lowestAttendance == 0)
            {
                _seasonStats.lowestAttendance = attendance;
            }
        }

        if (result == 1)
        {
            _seasonStats.won++;
        }
        else if (result == 0)
        {
            _seasonStats.drawn++;
        }
        else if (result == -1)
        {
            _seasonStats.lost++;
        }
    }

    /// <summary>
    /// Set current league
    /// </summary>
    /// <param name="league">Current league</param>
    public void SetCurrentLeague(League league)
    {
        _currentLeague = league;
    }

    /// <summary>
    /// Set club's current rank
    /// </summary>
    /// <param name="rank">Set current rank</param>
    public void SetCurrentRank(sbyte rank)
    {
        // Other methods read this rank: the promotion and relegation checks, the TV money share,
        // rank differences and expectation updates.
        _leagueRank = rank;
    }

    /// <summary>
    /// Get club's current rank
    /// </summary>
    /// <returns>Club's current rank</returns>
    public sbyte GetCurrentRank()
    {
        return _leagueRank;
    }
    
    /// <summary>
    /// Get club's country
    /// </summary>
    /// <returns>Club's country</returns>
    public Country GetCountry()
    {
        return Country;
    }
    
    /// <summary>
    /// Get league which club is currently in
    /// </summary>
    /// <returns>League</returns>
    public League GetCurrentLeague()
    {
        return _currentLeague;
    }

    /// <summary>
    /// Get staff member
    /// </summary>
    /// <param name="type">Staff type (eg. manager, assistant etc.)</param>
    /// <returns>Staff instance</returns>
    public Staff GetStaffMember(StaffType type)
    {
        return _staffController.GetStaffMember(type);
    }
    
    /// <summary>
    /// Get healing rate (medical staff provides better bonus than shit staff)
    /// </summary>
    /// <returns>Healing rate</returns>
    public float GetHealingModifier()
    {
        float sum;
        // With a physio the base is 1 + (rating - 60) / 200, so a rating of 80 gives 1.1 and 40
        // gives 0.9. Without one the base is 0.7.
        if (_staffController.GetStaffMember(StaffType.Physiotherapist) != null)
        {
            sum = 1 + (_staffController.GetStaffMember(StaffType.Physiotherapist).Rating - 60) / 200f;
        }
        else
        {
            sum = 0.7f;
        }
        // The medical level scales the base by 0.9 + 0.04 per level, so level 5 turns 1.1 into
        // 1.21. The training-intensity adjustment below is added after this scaling.
        sum *= 0.9f + 0.04f * MedicalLevel;
        // Only the user's club is affected by the current user's training intensity: plus 0.05 for
        // very intense, minus 0.05 for relaxed.
        if (this == GameController.Instance.GetMyClub())
        {
            switch (DataManager.Instance.CurrentUser.trainingIntensity)
            {
                case (int)StaffDataCardTrainingIntensity.TrainingIntensity.VeryIntense:
                    sum += 0.05f;
                    break;
                case (int)StaffDataCardTrainingIntensity.TrainingIntensity.Relaxed:
                    sum -= 0.05f;
                    break;
                default:
                    break;
            }
        }

        return sum;
    }

    /// <summary>
    /// Get all matches
    /// </summary>
    /// <param name="count">Number of matches to get</param>
    /// <returns>Match history</returns>
    public string GetMatchHistory(int count)
    {
        // Builds the localized short won, drawn or lost tokens in the order the fixture manager
        // returns them, with three spaces between tokens and none at the end. A fixture with no
        // winner counts as drawn.
        List<Fixture> fixtures = FixtureManager.GetLastXFixturesForClub(ClubID, count);
        string sum = string.Empty;
        for (int i = 0; i < fixtures.Count; ++i)
        {
            Club club = fixtures[i].GetWinner();
            if (club == null)
            {
                sum += ScriptLocalization.DrawnShort;
            }
            else if (club == this)
            {
                sum += ScriptLocalization.WonShort;
            }
            else
            {
                sum += ScriptLocalization.LostShort;
            }
            if (i < fixtures.Count - 1) sum += "   ";
        }
        return sum;
    }

    public int GetPointsEarnedInLastXGames(int numGames, bool leagueOnly = false)
    {
        List<Fixture> fixtures;
        // Fixtures come from the current league's competition only when leagueOnly is set and a
        // league exists. Otherwise fixtures from all competitions are used.
        if (leagueOnly && GetCurrentLeague() != null)
        {
            fixtures = FixtureManager.GetLastXFixturesForClubAndCompetition(ClubID, GetCurrentLeague()._compID, numGames);
        } else
        {
            fixtures = FixtureManager.GetLastXFixturesForClub(ClubID, numGames);
        }

        
        // Returns -1 when fewer than numGames fixtures are found, which lets callers tell "not
        // enough games" apart from a real total of 0. Example: win, draw, loss gives 3 + 1 + 0 =
        // 4.
        if (fixtures.Count >= numGames)
        {
            int sum = 0;
            for (int i = 0; i < fixtures.Count; ++i)
            {
                if (fixtures[i].GetWinner() == this) //won, 3 points earned
                {
                    sum += 3;
                }
                else if (fixtures[i].GetWinner() == null) //drawn, 1 pointed earned
                {
                    ++sum;
                }
                //else - lost, 0 points earned
            }
            return sum;
        }
        return -1;
    }
    
    /// <summary>
    /// Get finance tier, (since every league above tier 5 will have the same budget we need this)
    /// </summary>
    /// <returns>Finance tier</returns>
    public int GetFinancialTier()
    {
        // Caps the tier at 5, so Tier 7 and Tier 5 share the same financial tier and Tier 3 stays
        // 3.
        return Mathf.Min(Tier, 5);
    }
    
    /// <summary>
    /// Initialise club when first loaded
    /// </summary>
    /// <param name="newGame">If true, this is a new game</param>
    public void Initialise(bool newGame)
    {
        if (_initialised)
        {
            Debug.LogWarning("Squad already initialised");
        }
        else
        {
            // All three controllers get this club before any new-game step runs, since those steps
            // read budgets, players and staff through them.
            _staffController.Initialise(this);
            _financeController.Initialise(this);
            _squadController.Initialise(this);
            if (newGame)
            {
                // Only for a new game: budgets are worked out first, then each player's wage is
                // set from the club's estimate, then staff wages, then retirees are chosen.
                _financeController.CalculateBudgets();
                LastTier = Tier;
                List<Player> players = _squadController.GetPlayers();
                for (int i = 0; i < players.Count; ++i)
                {
                    players[i].Wage = players[i].GetWageEstimateForClub(this);
                }

                _staffController.InitialiseWages();
                _squadController.DetermineRetirees();
            }
            _initialised = true;
            // Runs for both loaded and new games, so a stored stadium level outside 0..30 is
            // corrected on every first initialisation.
            if (StadiumLevel > 30 || StadiumLevel < 0)
                StadiumLevel = 30; // Hardcoded
        }
    }
    
    /// <summary>
    /// Post initialise
    /// </summary>
    public void PostInitialisation()
    {
        // Meant to run after Initialise, once the squad controller has been set up.
        _squadController.ReregisterLoans();
    }

    /// <summary>
    /// Get league info - played, drawn, win, lost, goal scored etc.
    /// </summary>
    /// <returns>League info</returns>
    public LeagueInfo GetLeagueInfo()
    {
        return _leagueInfo;
    }

    public void AddLeagueResult(int goalsFor, int goalsAgainst)
    {
        // Points follow 3 for a win, 1 for a draw and 0 for a loss. The goal difference is
        // recalculated from the running totals, not added to match by match.
        _leagueInfo.played++;
        _leagueInfo.goalsFor += goalsFor;
        _leagueInfo.goalsAgainst += goalsAgainst;

        if (goalsFor > goalsAgainst) //Win
        {
            _leagueInfo.won++;
            _leagueInfo.points += 3;
        }
        else if (goalsFor == goalsAgainst) //Draw
        {
            _leagueInfo.drawn++;
            _leagueInfo.points += 1;
        }
        else //Lose
        {
            _leagueInfo.lost++;
        }

        _leagueInfo.goalDiff = _leagueInfo.goalsFor - _leagueInfo.goalsAgainst;
        // Subscribers are notified after every total has been updated, so they read consistent
        // figures.
        LeagueInfoUpdated?.Invoke();

        //messaging
        if (GameController.Instance != null && this == GameController.Instance.GetMyClub())
        {
            League league = GetCurrentLeague();

            //is it half time?
            if (_leagueInfo.played == (league.GetTeamCount() / 2))
            {
                Staff manager = GetStaffMember(StaffType.Manager);
                if (GetClubRating() < manager.Rating - 2 && GetCurrentRank() > GetExpectedFinishLowerBound() + 3)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerTargetsToHard, ScriptLocalization.ButtonOkay, ScriptLocalization.ViewExpectations, 1, -1, -1, -1, false);
                }
            }
        }
    }

    public void ClearLeagueInfo()
    {
        _leagueInfo.played = 0;
        _leagueInfo.won = 0;
        _leagueInfo.drawn = 0;
        _leagueInfo.lost = 0;
        _leagueInfo.goalsFor = 0;
        _leagueInfo.goalsAgainst = 0;
        _leagueInfo.goalDiff = 0;
        _leagueInfo.points = 0;
    }

    /// <summary>
    /// Get club overall rating
    /// </summary>
    /// <returns>club overall rating</returns>
    public int GetClubRating()
    {
        // A negative cached value means the rating has not been computed, so it is worked out from
        // the squad on first use. UpdateClubRating forces a fresh value.
        if (_clubRating < 0)
        {
            UpdateClubRating();
        }
        return _clubRating;
    }

    /// <summary>
    /// Update club rating
    /// </summary>
    public void UpdateClubRating()
    {
        _clubRating = _squadController.GetClubRating();
    }

    /// <summary>
    /// Get staff overall rating
    /// </summary>
    /// <returns>Staff overall rating</returns>
    public int GetStaffRating()
    {
        // Uses the same lazy scheme as GetClubRating: a negative value triggers a calculation by
        // the staff controller.
        if (_staffRating < 0)
        {
            UpdateStaffRating();
        }
        return _staffRating;
    }

    /// <summary>
    /// Update staff rating
    /// </summary>
    public void UpdateStaffRating()
    {
        _staffRating = _staffController.GetStaffRating();
    }

    /// <summary>
    /// Get difference between current rank and expected rank
    /// </summary>
    /// <returns>Get difference between current rank and expected rank</returns>
    public int GetRankDifference()
    {
        // A positive result means the club sits below its expected finish. Example: rank 12
        // against a lower bound of 8 gives 4.
        return GetCurrentRank() - GetExpectedFinishLowerBound();
    }

    /// <summary>
    /// Get club attractiveness to new players available for hire
    /// </summary>
    /// <returns>Club attractiveness</returns>
    public float GetClubAttractiveness()
    {
        // Combines the user rating with the club and manager ratings weighted 2.5 each, divides by
        // 6, and adds half the facilities reputation. Example: 60, 70 and 70 give 410 / 6 ≈ 68.3
        // before facilities. A club with no manager scores 0.
        float sum = 6;
        Staff manager = GetStaffMember(StaffType.Manager);
        if (manager != null)
        {
            return (DataManager.Instance.CurrentUser.GetRating() + GetClubRating() * 2.5f + manager.Rating * 2.5f) / sum + (GetFacilitiesReputation() / 2f);
        }
        return 0;
    }

    /// <summary>
    /// Get ground name
    /// </summary>
    /// <returns>ground name</returns>
    public string GetGroundName()
    {
        // Only the user's club can show a sponsor's stadium name. The finance controller returns
        // -1 when there is no naming-rights sponsor, and the plain ground name is used in that
        // case.
        if (this == GameController.Instance.GetMyClub())
        {
            int nameRightsSponsor = _financeController.GetSponsor(SponsorshipType.NamingRights);
            if (nameRightsSponsor != -1)
            {
                return Utils.StringFormat(ScriptLocalization.SponsorStadiumName, SponsorshipManager.GetSponsorName(nameRightsSponsor));
            }
        }
        return Ground;
    }

    /// <summary>
    /// Calculate budget that user has budget cushion before red alert is shown
    /// </summary>
    public float GetBudgetMargin()
    {
        DateTime time = DateManager.GetDate();
        float margin;
        if (time.Month == 7)
        {
            margin = 0.2f; // Extra cushion for start of season.
        }
        else
        {
            // The month check uses the game date from DateManager, not real time.
            margin = 0.04f + (6 - BoardStyle) * 0.01f; // between 5% (if BoardStyle = 5) and 10% (if BoardStyle = 0).
        }
        return margin;
    }

    /// <summary>
    /// Check player's budgets aren't exceeded
    /// </summary>
    public void CheckBudgets(bool newDay = false)
    {
        float budgetMargin = GetBudgetMargin();

        // The wage bill may exceed the weekly budget by the margin before it counts as over.
        // Example: a budget of 100000 with a 0.05 margin allows up to 105000.
        float wageBudget = _financeController.GetWeeklyWageBudget();
        wageBudget *= (budgetMargin + 1);
        if (_financeController.GetTotalWageBill(true) > wageBudget)
        {
            // A new day adds one to the overspend counter. A check within the same day can only
            // move it from 0 to 1, so repeated checks do not inflate the count. Getting back under
            // the limit resets it to 0.
            if (newDay || DataManager.Instance.CurrentUser.DaysOverBudget == 0) DataManager.Instance.CurrentUser.DaysOverBudget++;
        }
        else if (DataManager.Instance.CurrentUser.DaysOverBudget > 0)
        {
            DataManager.Instance.CurrentUser.DaysOverBudget = 0;
        }

        // The transfer allowance is negative: overspending is tolerated until the remaining budget
        // falls below minus TransferBudget × margin.
        float transferBudget = _financeController.TransferBudget * budgetMargin;

        if (_financeController.GetRemainingTransferBudget(true) < (int)(transferBudget * -1))
        {
            if (newDay || DataManager.Instance.CurrentUser.DaysOverTransferBudget == 0) DataManager.Instance.CurrentUser.DaysOverTransferBudget++;
        }
        else if (DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
        {
            DataManager.Instance.CurrentUser.DaysOverTransferBudget = 0;
        }
    }

    /// <summary>
    /// Process at end of each day
    /// </summary>
    public void DailyUpdate(DayOfWeek day)
    {
        // Staff actions run for every club. The budget checks, fitness updates and injury
        // retirements run only for the user's club.
        bool IsPlayerClub = (this == GameController.Instance.GetMyClub());
        //Process daily updates for staff (physio attend to injuries, assistant searching for players, etc.)
        _staffController.ProcessStaffActions(IsPlayerClub);

        if (day == DayOfWeek.Monday || day == DayOfWeek.Thursday)
        {
            _oldRank = GetCurrentRank();
        }

        if (IsPlayerClub)
        {
            CheckBudgets(true);
            List<Player> players = _squadController.GetPlayers();
            //Update player fitness, contract and check for retirements
            for (int i = players.Count - 1; i >= 0; --i)
            {
                players[i].UpdateFitnessLevel();
                if (players[i].CheckForInjuryRetirement())
                {
                    Player player = players[i];
                    // The staff record is built from the player before the player is released,
                    // while the player's data is still attached.
                    Staff staff = CreateStaffMemberFromPlayer(player);
                    player.SetRetiring(true);
                    _squadController.ReleasePlayer(player, false, null, 0);
                    if (staff != null)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(staff, TickerTapeEntry.TickerTapePanelType.PlayerRetiresDueToInjury, null, ScriptLocalization.ButtonOkay, 0, (int)player._pID, -1, -1, false);
                    }
                }
            }

            _squadController.CheckLoanedPlayersForLongInjuries();
        }
    }

    /// <summary>
    /// If a player retires, they come back as a staff member. This creates that.
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private Staff CreateStaffMemberFromPlayer(Player player)
    {
        int staffID = 0;
        // Reuses the first free-agent staff member (ClubID 0 or below) and overwrites its fields
        // while keeping its ID. Only when none exists is a new Staff created, given the highest
        // existing ID plus one, and added to the shared list.
        List<Staff> freeAgentStaff = DataManager.Instance.Staff.FindAll(s => s.ClubID <= 0);
        Staff staff;
        if (freeAgentStaff != null && freeAgentStaff.Count > 0)
        {
            staff = freeAgentStaff[0];
            staffID = freeAgentStaff[0].StaffID;
        }
        else
        {
            staff = new Staff();
            for (int i = 0; i < DataManager.Instance.Staff.Count; ++i)
            {
                if (DataManager.Instance.Staff[i] != null && DataManager.Instance.Staff[i].StaffID > staffID)
                {
                    staffID = DataManager.Instance.Staff[i].StaffID;
                }
            }
            ++staffID;
            DataManager.Instance.Staff.Add(staff);
        }

        int rating = player.GetRoundedOverallRating();
        staff.Name = player.PlayerName;
        staff.PreferredPlaystyle = player.PreferredPlaystyle;
        staff.DateOfBirth = player.DateOfBirth;
        // Unity's integer Random.Range excludes its upper bound, so the formation is 0..15,
        // mentality and tactic are 0..2, personality is 1..5 and position is 0..9.
        staff.PreferredFormation = (FormationID)Random.Range(0, 16);
        staff.Mentality = (sbyte)Random.Range(0, 3);
        staff.Tactic = (sbyte)Random.Range(0, 3);
        staff.Personality = (sbyte)Random.Range(1, 6);
        staff.Nationality = player.Nationality;
        staff.StaffID = (short)staffID;
        staff.Morale = player.Morale;
        // The rating is drawn from max(r - 25, 50) up to but not including min(r + 15, 85).
        // Example: an overall of 80 gives 55..84.
        staff.Rating = (sbyte)Random.Range(Mathf.Max(rating - 25, 50), Mathf.Min(rating + 15, 85));
        staff.Wage = 0;
        staff.Position = (StaffType)Random.Range(0, 10);
        // The new staff member starts unattached, on zero wage.
        staff.SetClub(null);
        staff._avatarID = player._avatarID;
        return staff;
    }

    /// <summary>
    /// Perform weekly actions (pay wages etc.)
    /// </summary>
    public void WeeklyUpdate()
    {
        _financeController.UpdateWeeklyFinances();
    }

    /// <summary>
    /// Given a club's league position, get their TV money reward
    /// </summary>
    /// <param name="forRank">The club's league position</param>
    private int GetTVRewardMoney(int forRank)
    {
        // The share grows linearly as rank improves: (teams + 1 - rank) × tvMoney / teams,
        // truncated to int. Example: 20 teams and 1,000,000 give 1,050,000 for 1st place and
        // 50,000 for 20th.
        return (int)(((_currentLeague.GetTeamCount() + 1f - forRank) * _financeController._tvMoney) / _currentLeague.GetTeamCount());
    }

    /// <summary>
    /// Send TV money message at beginning of season, occurs when player club is in top division/league of a country.
    /// </summary>
    public void SendTVMoneyEmail()
    {
        // The mail carries the whole pot (tvMoney × team count), the base amount, and the
        // first-place and last-place payouts worked out above.
        int moneyMax = GetTVRewardMoney(1);
        int moneyMin = GetTVRewardMoney(_currentLeague.GetTeamCount());
        MailManager.AddMail(Mail.MailType.TVMoney, ScriptLocalization.The_Board, 3, 0, -1, null, null, null, (int)(_financeController._tvMoney*_currentLeague.GetTeamCount()), null, (int)_financeController._tvMoney, moneyMax, moneyMin, 0);
    }

    /// <summary>
    /// Award final TV money, occurs when season ends
    /// </summary>
    public void AwardFinalTvMoney()
    {
        // A club outside any league receives the flat TV amount, with no rank scaling and no mail.
        if (_currentLeague != null)
        {
            int money = GetTVRewardMoney(GetCurrentRank());
            _financeController.ReceiveFunds(money);

            if (this == GameController.Instance.GetMyClub())
            {
                MailManager.AddMail(Mail.MailType.TVMoneyAwarded, ScriptLocalization.The_Board, 3, 0, -1, null, null, this, money, null, GetCurrentRank(), 0, 0, 0);
            }
        }
        else
        {
            _financeController.ReceiveFunds((int)_financeController._tvMoney);
        }

    }

    /// <summary>
    /// End of season stuff
    /// </summary>
    public void FinalWeeklyUpdate()
    {
        if (this == GameController.Instance.GetMyClub())
        {
            int transferProfitLoss = _financeController.GetTransferProfitLoss();
            // The two checks are independent, so a profit of 50,000,000 or more unlocks both
            // achievements.
            if (transferProfitLoss >= 10000000)
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Generate10MillTransferProfit);
            }
            if (transferProfitLoss >= 50000000)
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Generate50MillTransferProfit);
            }
        }
        else
        {
            // Clubs other than the user's put a fifth of any positive remaining transfer budget
            // into development funds before the season's costs are taken.
            if (_financeController.GetRemainingTransferBudget(false) > 0)
            {
                _financeController.SpendDevFunds(_financeController.GetRemainingTransferBudget(false) / 5);
            }
        }

        // The order matters: end-of-season costs, then a normal weekly update, then tax and
        // dividends, then the financial health adjustment, so health reflects the season's final
        // payments.
        _financeController.ProcessEndOfSeasonCosts();
        WeeklyUpdate();
        _financeController.ProcessTaxAndDividends();

        _staffController.ClearSearchRequests(false);

        if (this == GameController.Instance.GetMyClub())
        {
            EndOfSeasonReview();
        }
        
        //if almost gone bust, pull your finances together
        _financeController.AdjustFinancialHealth();
        // A financial health above 3 removes the U23 manager. The user is told before the firing.
        if (_financeController.FinancialHealth > 3)
        {
            Staff u23Manager = GetStaffMember(StaffType.U23Manager);
            if (u23Manager != null)
            {
                if (this == GameController.Instance.GetMyClub())
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.CantAffordU23Squad, null, ScriptLocalization.ButtonOkay, 0, -1, -1, -1, false);
                }
                _staffController.Fire(u23Manager, true, false, true);
            }
        }

        if (this == GameController.Instance.GetMyClub())
        {
            // The reputation change is 0.2 per place between expected and actual finish, with a
            // free extra place, clamped to ±1.6. Example: expected 10 and finished 5 gives 1.2,
            // and finishing exactly 10th gives 0.2.
            float reputation = (ExpectedRank + 1 - GetCurrentRank()) * 0.2f;

            reputation = Mathf.Clamp(reputation, -1.6f, 1.6f);

            DataManager.Instance.CurrentUser.AdjustReputation(reputation, true);

            if (GetCurrentRank() < ExpectedRank) //if rank is 10 and expectation is 9, increase by 1
            {
                sbyte nextHighestRank = GetNextHighestExpectedRank();
                if (GetCurrentRank() < nextHighestRank) //if rank is 10 and expectation is 14, set expectation to be 10
                {
                    ExpectedRank = GetCurrentRank();
                }
                else //if rank is 10 and expectation is 13, set expectation to be 13
                {
                    ExpectedRank = nextHighestRank;
                }
            }
            else if (GetCurrentRank() == ExpectedRank) //rank 10 and expectation is 10, increase expecation to new rank
            {
                ExpectedRank = GetNextHighestExpectedRank();
            }                                                          
            //else, did well, no need to increase expectations
        }
        else
        {
            // For other clubs, the expectation moves halfway toward the actual finish, rounding
            // up. Example: expected 10 and finished 5 gives ceil(2.5) = 3, so 7. Expected 5 and
            // finished 10 gives ceil(-2.5) = -2, so also 7.
            ExpectedRank -= (sbyte)Mathf.CeilToInt((float)(ExpectedRank - GetCurrentRank()) / 2f);
        }

        // Records the tier this season ended in.
        LastTier = Tier;
    }

    public bool CheckForPromotion()
    {
        // Finds the league by country and Tier, not through the stored current league. It returns
        // false when no such league exists.
        League league = CompetitionManager.GetLeague((Country)GetCountry(), Tier);

        if (league != null)
        {
            // Promotion is granted either by a rank within the automatic promotion places or by
            // winning the promotion playoff.
            if (_leagueRank <= league.GetPromotionCount(true))
            {
                return true;
            }
            else if (this == league.PromotionPlayoffWinner())
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckForRelegation()
    {
        League league = CompetitionManager.GetLeague((Country)GetCountry(), Tier);

        if (league != null)
        {
            // Relegation covers the bottom relegation-count ranks. Example: 20 teams with 3
            // relegated covers ranks 18, 19 and 20, and losing the relegation playoff also counts.
            if (_leagueRank > league.GetTeamCount() - league.GetRelegationCount(true))
            {
                return true;
            }
            else if (this == league.RelegationPlayoffLoser())
            {
                return true;
            }
        }
        return false;
    }

/// <summary>
/// Adds points for each upgrade flag the user set this season: 10 for index 0 and 4 for any other
/// index. Example: flags true, false, true, true give 10 + 4 + 4 = 18.
/// </summary>
private int GetSeasonReviewUpgradesScore()
    {
        int total = 0;
        for (int i = 0; i < DataManager.Instance.CurrentUser.upgradesThisSeason.Length; i++)
        {
            if (DataManager.Instance.CurrentUser.upgradesThisSeason[i] == true)
            {
                if (i == 0)
                {
                    total += 10; //training bonus
                }
                else
                {
                    total += 4;
                }
            }
        }
        return total;
    }

}
