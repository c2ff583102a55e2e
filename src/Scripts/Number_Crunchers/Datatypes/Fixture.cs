/*
 * Holds one fixture between two clubs. JSON fills only the IDs and the date string, and Initialise
 * then turns these into club references and a parsed date. Serialize and Deserialize write and
 * read a fixed-order binary record with length-prefixed UTF-8 strings, and Deserialize returns the
 * index just past the record. The result helpers read the stored scores. GetAttendance sizes the
 * crowd by revenue type and, at match completion, updates the user's ticket-demand counter and
 * achievements.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// With OptIn, only members marked JsonProperty go into JSON; round, replay, scores, penalties and
/// fixture type travel only through the binary format.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class Fixture : IListData
{
    [JsonProperty]
    public string _compID { get; set; }

    [JsonProperty]
    public int _gameID { get; set; }

    [JsonProperty]
    public string _dateString { get; set; }

    [JsonProperty]
    public int _homeTeamID { get; set; }

    [JsonProperty]
    public int _awayTeamID { get; set; }

    /// <summary>
    /// Defaults to 1, and GetAttendance boosts Playoffs fixtures only in round 1.
    /// </summary>
    public byte _round = 1;

    public int _replay = -1;

    public bool _played;

    public byte _homeScore;

    public byte _awayScore;

    public byte _homePenalties;

    public byte _awayPenalties;

    public FixtureType _fixtureType;

    public Club _homeTeam;

    public Club _awayTeam;

    public System.DateTime _matchDate;

    public MatchStats homeTeamStats;

    public MatchStats awayTeamStats;

    /// <summary>
    /// Call after JSON load and after DataManager's club list is filled; an ID with no matching
    /// club leaves that reference null, and GetAttendance and GetWinner read these references.
    /// </summary>
    public void Initialise()
    {
        _homeTeam = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == _homeTeamID);
        _awayTeam = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == _awayTeamID);

        // On a failed parse, TryParse leaves _matchDate at default(DateTime) and the method only
        // logs.
        if (!System.DateTime.TryParse(_dateString, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out _matchDate))
        {
            Debug.LogError("Fixture date not valid : " + _dateString);
        }
    }

    /// <summary>
    /// Layout is int16 length and compID bytes, int32 gameID, int16 length and date bytes, byte
    /// round, int32 replay, one byte played, four score bytes, int32 home ID, int32 away ID, byte
    /// fixture type; that is 27 fixed bytes, so a 3-byte compID and a 10-byte date give 40 bytes.
    /// BitConverter uses the machine's byte order.
    /// </summary>
    public byte[] Serialize()
    {
        List<byte> output = new List<byte>();

        if (string.IsNullOrEmpty(_compID))
        {
            output.AddRange(System.BitConverter.GetBytes((short)0));
        }
        else
        {
            // The prefix is the UTF-8 byte count rather than the character count, which is what
            // Deserialize needs to slice multi-byte text correctly.
            output.AddRange(System.BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(_compID)));
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(_compID);
            output.AddRange(buffer);
        }

        byte[] outPut = System.BitConverter.GetBytes(_gameID);
        output.AddRange(outPut);

        if (string.IsNullOrEmpty(_dateString))
        {
            output.AddRange(System.BitConverter.GetBytes((short)0));
        }
        else
        {
            output.AddRange(System.BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(_dateString)));
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(_dateString);
            output.AddRange(buffer);
        }

        output.Add(_round);

        outPut = System.BitConverter.GetBytes(_replay);
        output.AddRange(outPut);

        // GetBytes on a bool yields exactly one byte, matching the single-byte step in
        // Deserialize.
        outPut = System.BitConverter.GetBytes(_played);
        output.AddRange(outPut);

        output.Add(_homeScore);
        output.Add(_awayScore);
        output.Add(_homePenalties);
        output.Add(_awayPenalties);

        outPut = System.BitConverter.GetBytes(_homeTeamID);
        output.AddRange(outPut);

        outPut = System.BitConverter.GetBytes(_awayTeamID);
        output.AddRange(outPut);

        output.Add((byte)_fixtureType);

        return output.ToArray();
    }

    /// <summary>
    /// Must read fields in exactly the order Serialize writes them, or every later field shifts; a
    /// null or empty string comes back as string.Empty, not null.
    /// </summary>
    public int Deserialize(byte[] data, int index)
    {
        short length = 0;

        length = System.BitConverter.ToInt16(data, index);
        index += 2;
        if (length > 0)
        {
            _compID = System.Text.Encoding.UTF8.GetString(data, index, length);
            index += length;
        }
        else
        {
            _compID = string.Empty;
        }

        _gameID = System.BitConverter.ToInt32(data, index);
        index += 4;

        length = System.BitConverter.ToInt16(data, index);
        index += 2;
        if (length > 0)
        {
            _dateString = System.Text.Encoding.UTF8.GetString(data, index, length);
            index += length;
        }
        else
        {
            _dateString = string.Empty;
        }

        _round = data[index];
        index++;

        _replay = System.BitConverter.ToInt32(data, index);
        index += 4;

        // Reads one byte, and any nonzero value is true.
        _played = System.BitConverter.ToBoolean(data, index);
        index++;

        _homeScore = data[index];
        index++;

        _awayScore = data[index];
        index++;

        _homePenalties = data[index];
        index++;

        _awayPenalties = data[index];
        index++;


        _homeTeamID = System.BitConverter.ToInt32(data, index);
        index += 4;

        _awayTeamID = System.BitConverter.ToInt32(data, index);
        index += 4;

        _fixtureType = (FixtureType)data[index];
        index++;

        return index;
    }

    public void LogFixtureStats()
    {
    }

    /// <summary>
    /// Unplayed fixtures and equal scores return null; penalty counts are not consulted, so a tie
    /// decided on penalties also returns null.
    /// </summary>
    public Club GetWinner()
    {
        if (!_played || _homeScore == _awayScore)
            return null;

        if (_homeScore > _awayScore)
            return _homeTeam;
        else
            return _awayTeam;
    }

    public Club GetLoser()
    {
        if (!_played || _homeScore == _awayScore)
            return null;

        if (_homeScore < _awayScore)
            return _homeTeam;
        else
            return _awayTeam;
    }

    /// <summary>
    /// Revenue types 0 and 1 use a home-fanbase formula clamped to stadium capacity; type 2 uses
    /// both fanbases capped at 100000; any other value returns 0.
    /// </summary>
    public int GetAttendance(bool onMatchCompletion = false)
    {
        int attendance = 0;
        switch (CompetitionManager.GetRevenueType(this))
        {
            case 0:
            case 1:
                // Example: home fanbase 20000, away 10000, FanDesire 0.5, equal tiers gives 0.5 ×
                // (0.5 × 0.15 + 0.85) = 0.4625, so 9250; each tier of difference moves the
                // multiplier by 0.0015.
                attendance = Mathf.CeilToInt(_homeTeam.Fanbase * (_homeTeam.FanDesire * (((float)_awayTeam.Fanbase / (float)_homeTeam.Fanbase) * 0.15f + 0.85f) + (_homeTeam.GetTier(true) - _awayTeam.GetTier(true)) * 0.0015f));

                int capacity = _homeTeam.GetCapacity(true);

                // Adds 175 percent, so the total is 2.75 times, before the capacity clamp; 9250
                // becomes 9250 + 16187 = 25437.
                if (_fixtureType == FixtureType.Playoffs && _round == 1)
                {
                    attendance += (int)(attendance * 1.75f);
                }

                // Demand is compared with capacity before clamping, so a game counts when demand
                // meets or exceeds the seats.
                if (onMatchCompletion && _homeTeam == GameController.Instance.GetMyClub())
                {
                    if (attendance >= capacity)
                    {
                        DataManager.Instance.CurrentUser.GamesTicketWhereDamandExceededAvailability++;
                        // From the fourth such game on, the penalty fires at most once per five
                        // weeks; 0 means it was never shown, and a showing in week 10 allows the
                        // next in week 15.
                        if (DataManager.Instance.CurrentUser.GamesTicketWhereDamandExceededAvailability > 3)
                        {
                            int currentWeek = DateManager.GetWeek();

                            if (DataManager.Instance.CurrentUser.FansUnhappyWithTicketAvailabilityShown == 0 || DataManager.Instance.CurrentUser.FansUnhappyWithTicketAvailabilityShown + 5 <= currentWeek)
                            {
                                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.FansUnhappyWithTicketAvailability, -1, null, -1, 1);
                                MoraleManager.AdjustFansConfidenceInYouByPercentage(-10f);
                                PanelManager.Instance.ShowTickerTapeMessage(_homeTeam, TickerTapeEntry.TickerTapePanelType.TicketAvailability, null, I2.Loc.ScriptLocalization.ButtonOkay, 1);
                                DataManager.Instance.CurrentUser.FansUnhappyWithTicketAvailabilityShown = currentWeek;
                            }
                        }
                    }
                    else if (DataManager.Instance.CurrentUser.GamesTicketWhereDamandExceededAvailability > 0)
                    {
                        // The counter drops by one for each home game below capacity and does not
                        // go under zero.
                        DataManager.Instance.CurrentUser.GamesTicketWhereDamandExceededAvailability--;
                    }

                }

                if (attendance > capacity)
                {
                    attendance = capacity;
                }

                if (onMatchCompletion)
                {
                    if (_homeTeam == GameController.Instance.GetMyClub())
                    {
                        if (attendance > 10000)
                            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.HomeAttendance10000);

                        if (attendance > 20000)
                            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.HomeAttendance20000);

                        if (attendance > 40000)
                            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.HomeAttendance40000);

                        if (attendance > 80000)
                            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.HomeAttendance80000);

                    }

                    // This check sits outside the player's-club test, so it runs for whichever
                    // club is at home; after the clamp, any demand at or above capacity meets it.
                    if (attendance >= (_homeTeam.GetCapacity(true)))
                        AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.StadiumSellOut);
                }

                break;
            case 2:
                // Example: fanbases 20000 and 10000 with desires 0.5 and 0.5 give 30000 × 1.0 ×
                // 0.75 = 22500.
                attendance = (int)((_homeTeam.Fanbase + _awayTeam.Fanbase) * (_homeTeam.FanDesire + _awayTeam.FanDesire) * 0.75f);

                // A five-character compID adds 15000, so 22500 becomes 37500, still under the cap.
                if (this._compID.Length == 5)
                {
                    attendance += 15000;
                }
                if (attendance > 100000)
                {
                    attendance = 100000;
                }
                break;
        }

        return attendance;
    }

    public void SetMatchStats(MatchStats homeTeamMatchStats, MatchStats awayTeamMatchStats)
    {
        homeTeamStats = homeTeamMatchStats;
        awayTeamStats = awayTeamMatchStats;
    }

    /// <summary>
    /// Returns null for either side until SetMatchStats has been called.
    /// </summary>
    public MatchStats GetTeamStats(bool homeTeam)
    {
        if (homeTeam)
            return homeTeamStats;
        else
            return awayTeamStats;
    }

    /// <summary>
    /// True when either side has a nonzero penalty count, regardless of the goal scores.
    /// </summary>
    public bool WentToPenalties()
    {
        if (_homePenalties > 0 || _awayPenalties > 0)
            return true;
        else
            return false;
    }
}
