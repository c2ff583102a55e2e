/*
 * Runs one national league division across a season: it loads its clubs by country and tier,
 * counts down the league matches still to play, keeps the table sorted after each result, and once
 * the count reaches zero fills in the playoff fixtures from table positions. ReportMatchResult is
 * the entry point for both league and playoff results. The order of _teams is what SetUpPlayoffs,
 * HandlePromotionRelegation and the promotion and relegation queries read as finishing positions.
 * Promotion and relegation playoffs pair clubs with the league one tier above or below through
 * CompetitionManager, and a bottom league draws extra clubs from the tier under its own.
 * End-of-season messages, rewards, achievements and manager awards are derived from the same table
 * and fixture lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class League : Competition
{
    public int _universalTier;
    private int _automaticPromotion;
    private int _automaticRelegation;
    private int _teamCount;
    private bool _bottomLeague;
    private bool _splitLeague;
    /// <summary>
    /// Competition ID under which this league's own playoff fixtures are stored; the constructor
    /// turns null into an empty string. A OneUpOneDown tie is played under the upper league's ID,
    /// not this one.
    /// </summary>
    public string _playoffID;
    /// <summary>
    /// League fixtures not yet played. PopulateLeague sets it and ReportMatchResult decrements it
    /// once per league result, so reaching zero is what triggers SetUpPlayoffs and makes AllPlayed
    /// true.
    /// </summary>
    private int matchesRemaining;
    private PlayoffType _playoffs;
    /// <summary>
    /// Clubs in table order once SetClubRanks has run, index 0 at the top. Playoff pairings,
    /// promotion and relegation read positions straight from these indices, so they rely on the
    /// table being current.
    /// </summary>
    private List<Club> _teams = new List<Club>();

    /// <summary>
    /// Standard is a four-club playoff of two-legged semi-finals and a final under _playoffID.
    /// OneUpOneDown sends this league's best non-automatic club against the upper league's club
    /// just above the drop. OneDownOneUp pairs this league's club just above the drop with a
    /// challenger from below. OneUpAndOneDown does both.
    /// </summary>
    public enum PlayoffType
    {
        None = 0,
        Standard = 1,
        OneUpOneDown = 2,
        OneDownOneUp = 3,
        OneUpAndOneDown = 4
    }

    /// <summary>
    /// Builds the league and loads its clubs at once. Passing false lets PopulateLeague resume the
    /// remaining-match count from saved fixtures when any exist. It throws if the clubs found at
    /// this country and tier do not number teamCount.
    /// </summary>
    public League(string ID, string displayName, string displayNameShort, Country country, int tier, int teamCount, int autoRelegation, int autoPromotion = 0, string playoffID = null, PlayoffType playoffs = PlayoffType.None, bool bottomLeague = false, bool splitLeague = false)
    {
        _compID = ID;
        _displayName = displayName;
        _displayNameShort = displayNameShort;
        _country = country;
        _tier = tier;
        _teamCount = teamCount;
        _automaticRelegation = autoRelegation;
        _automaticPromotion = autoPromotion;
        _playoffID = string.IsNullOrEmpty(playoffID) ? string.Empty : playoffID;
        _playoffs = playoffs;
        _bottomLeague = bottomLeague;
        _splitLeague = splitLeague;
        PopulateLeague(false);
    }

    public bool AllPlayed()
    {
        return matchesRemaining == 0;
    }

    public bool IsBottomLeague()
    {
        return _bottomLeague;
    }

    /// <summary>
    /// League fixtures update both clubs' records, re-sort the table and count down, and the last
    /// league result also sets up the playoff. Any other fixture reaching here is treated as a
    /// playoff match, and only Standard playoffs need a follow-up, to fill the final.
    /// </summary>
    public override void ReportMatchResult(Fixture fixture)
    {
        if (fixture._compID == _compID)
        {
            fixture._homeTeam.AddLeagueResult(fixture._homeScore, fixture._awayScore);
            fixture._awayTeam.AddLeagueResult(fixture._awayScore, fixture._homeScore);
            // Ranks are refreshed before the headline check so that _teams[0] there is the current
            // leader.
            SetClubRanks();
            CheckForLeagueTableHeadlines(fixture);
            matchesRemaining--;
            // SetUpPlayoffs runs on the step from one remaining match to zero, when the table is
            // final.
            if (matchesRemaining == 0)
            {
                SetUpPlayoffs();
            }
            return;
        }

        if (_playoffs == PlayoffType.Standard)
        {
            UpdatePlayoffFinal(fixture);
        }
    }

    private void SetUpPlayoffs()
    {
        switch (_playoffs)
        {
            case PlayoffType.Standard:
            {
                List<Fixture> playoff = GetFixturesByDate(_playoffID);
                // _automaticPromotion is the 0-based index of the best club not promoted
                // automatically. With two automatic places, indices 2 to 5 (3rd to 6th) enter the
                // playoff.
                int firstPlace = _automaticPromotion;
                // Date-sorted legs 0 and 2 form one semi-final, and legs 1 and 3 the other. The
                // lower-placed club is home first, so 6th hosts 3rd and 5th hosts 4th before the
                // return legs.
                SetTwoLeggedTie(playoff, 0, 2, _teams[firstPlace + 3], _teams[firstPlace]);
                SetTwoLeggedTie(playoff, 1, 3, _teams[firstPlace + 2], _teams[firstPlace + 1]);
                break;
            }
            case PlayoffType.OneUpOneDown:
                SetUpPromotionPlayoff(_automaticPromotion);
                break;
            case PlayoffType.OneDownOneUp:
                SetUpRelegationPlayoff();
                break;
            case PlayoffType.OneUpAndOneDown:
                SetUpPromotionPlayoff(_automaticPromotion);
                SetUpRelegationPlayoff();
                break;
        }
    }

    // Pairs one of our clubs with the club above the drop zone of the league above.
    private void SetUpPromotionPlayoff(int challengerIndex)
    {
        // The upper league's table must be final before its club can be chosen; until then nothing
        // is paired here. The upper league's own SetUpRelegationPlayoff, when its type has one,
        // makes the identical pairing from its side, so whichever of the two leagues finishes
        // later does the work.
        League upper = CompetitionManager.GetLeague(_country, _tier - 1);
        if (!upper.AllPlayed())
        {
            return;
        }
        List<Fixture> playoff = GetFixturesByDate(upper._playoffID);
        // Index _teamCount - (_automaticRelegation + 1) is the lowest club above the automatic
        // drop: with 20 clubs and 3 relegated that is index 16, 17th place. The lower league's
        // club is home in the first leg.
        SetTwoLeggedTie(playoff, 0, 1, _teams[challengerIndex], upper._teams[upper._teamCount - (upper._automaticRelegation + 1)]);
    }

    // Pairs our club above the drop zone with a challenger from the level below.
    private void SetUpRelegationPlayoff()
    {
        Club challenger;
        // A bottom league has no league below, so a club from the tier under it is drawn at random
        // as the challenger.
        if (_bottomLeague)
        {
            challenger = PickDummyPlayoffClub();
        }
        else
        {
            League lower = CompetitionManager.GetLeague(_country, _tier + 1);
            if (!lower.AllPlayed())
            {
                return;
            }
            // The lower league's first club outside its automatic promotion places is the
            // challenger.
            challenger = lower._teams[lower._automaticPromotion];
        }
        List<Fixture> playoff = GetFixturesByDate(_playoffID);
        // Same slot as in SetUpPromotionPlayoff: the club just above the automatic relegation
        // places, away in the first leg.
        SetTwoLeggedTie(playoff, 0, 1, challenger, _teams[_teamCount - (_automaticRelegation + 1)]);
    }

    /// <summary>
    /// Clubs just below the lowest league have tier league-count + 1; a country with four leagues
    /// gives tier 5. Random.Range with int arguments excludes its upper bound, so every index in
    /// the list can be drawn. Throws when the country has no such club.
    /// </summary>
    private Club PickDummyPlayoffClub()
    {
        int dummyTier = CompetitionManager.GetLeagueCountForCountry(_country) + 1;
        List<Club> dummies = DataManager.Instance.Clubs.FindAll(c => c.Country == _country && c.GetTier(false) == dummyTier);
        if (dummies.Count == 0)
        {
            throw new Exception("No dummy teams found for promotion into bottom league " + _country.ToString() + " " + _tier);
        }
        return dummies[UnityEngine.Random.Range(0, dummies.Count)];
    }

    /// <summary>
    /// Fills the final's two clubs from the semi-final aggregates. It acts only on a return leg
    /// (round 1 with a non-negative _replay link), and only once exactly four playoff fixtures are
    /// played, which is when the last semi-final leg comes in.
    /// </summary>
    private void UpdatePlayoffFinal(Fixture fixture)
    {
        List<Fixture> playoff = FixtureManager.GetAllFixturesForCompetition(_playoffID);
        if (fixture._round != 1 || fixture._replay < 0)
        {
            return;
        }
        if (playoff.FindAll(f => f._played).Count != 4)
        {
            return;
        }
        // Sorting by date puts the four semi-final legs at 0 to 3 and the final at 4. OrderBy is
        // stable, so legs that share a date keep the fixture manager's order.
        playoff = playoff.OrderBy(f => f._matchDate).ToList();

        int firstReturnLeg = 2;
        int secondReturnLeg = 3;
        // A return leg swaps home and away. If leg 0's home club is not leg 2's away club, then
        // leg 3 is the return of leg 0 and leg 2 the return of leg 1.
        if (playoff[0]._homeTeamID != playoff[2]._awayTeamID)
        {
            firstReturnLeg = 3;
            secondReturnLeg = 2;
        }

        // The winner of the first semi-final is home in the final and the winner of the second is
        // away.
        playoff[4]._homeTeam = WinnerOnAggregate(playoff[0], playoff[firstReturnLeg]);
        playoff[4]._homeTeamID = playoff[4]._homeTeam.ClubID;
        playoff[4]._awayTeam = WinnerOnAggregate(playoff[1], playoff[secondReturnLeg]);
        playoff[4]._awayTeamID = playoff[4]._awayTeam.ClubID;
    }

    /// <summary>
    /// Adds each club's goals over both legs, keeping in mind that the first leg's home club is
    /// away in the second. Example: 2-1 then 1-1 gives 3 against 2 for the first-leg home club. A
    /// level aggregate returns the first leg's away club.
    /// </summary>
    private static Club WinnerOnAggregate(Fixture firstLeg, Fixture secondLeg)
    {
        int homeAggregate = firstLeg._homeScore + secondLeg._awayScore;
        int awayAggregate = firstLeg._awayScore + secondLeg._homeScore;
        return homeAggregate > awayAggregate ? firstLeg._homeTeam : firstLeg._awayTeam;
    }

    /// <summary>
    /// Playoff fixtures sorted by match date, so leg positions come from the calendar rather than
    /// from storage order.
    /// </summary>
    private static List<Fixture> GetFixturesByDate(string compID)
    {
        return FixtureManager.GetAllFixturesForCompetition(compID).OrderBy(f => f._matchDate).ToList();
    }

    /// <summary>
    /// Writes both legs of a tie, reversing venues for the second leg, and stores the first leg's
    /// game ID in the second leg's _replay. GoToExtraTime and UpdatePlayoffFinal use that link to
    /// tell return legs apart and to find the matching first leg.
    /// </summary>
    private static void SetTwoLeggedTie(List<Fixture> fixtures, int firstLeg, int secondLeg, Club home, Club away)
    {
        fixtures[firstLeg]._homeTeam = home;
        fixtures[firstLeg]._homeTeamID = home.ClubID;
        fixtures[firstLeg]._awayTeam = away;
        fixtures[firstLeg]._awayTeamID = away.ClubID;
        fixtures[secondLeg]._homeTeam = away;
        fixtures[secondLeg]._homeTeamID = away.ClubID;
        fixtures[secondLeg]._awayTeam = home;
        fixtures[secondLeg]._awayTeamID = home.ClubID;
        fixtures[secondLeg]._replay = fixtures[firstLeg]._gameID;
    }

    /// <summary>
    /// Detaches the clubs it holds, then rebuilds the list from every club of this country whose
    /// tier matches. This lets it run again at a new season after promotions and relegations have
    /// changed tiers.
    /// </summary>
    public void PopulateLeague(bool newSeason)
    {
        for (int i = 0; i < _teams.Count; i++)
        {
            _teams[i].ClearLeagueInfo();
        }
        _teams.Clear();
        _teams = DataManager.Instance.Clubs.FindAll(c => c.Country == _country && c.GetTier(false) == _tier);
        for (int i = 0; i < _teams.Count; i++)
        {
            _teams[i].SetCurrentLeague(this);
        }

        // Logs and throws if the stored tiers do not yield exactly _teamCount clubs.
        if (_teams.Count != _teamCount)
        {
            string message = "Incorrect Number of teams detected in league " + _country.ToString() + " tier " + _tier.ToString();
            Debug.LogError(message);
            throw new Exception(message);
        }

        List<Fixture> fixtures = FixtureManager.GetAllFixturesForCompetition(_compID);
        // Existing fixtures outside a new season mean a resumed season, so the count is taken from
        // the fixtures still unplayed.
        if (fixtures.Count > 0 && !newSeason)
        {
            matchesRemaining = fixtures.FindAll(f => !f._played).Count;
            return;
        }

        // Each club meets every other home and away: 20 clubs give 19 × 20 = 380 matches.
        // Scotland's count is doubled, so 12 clubs give 264.
        matchesRemaining = (_teamCount - 1) * _teamCount;
        if (_country == Country.Scotland)
        {
            matchesRemaining *= 2;
        }
    }

    /// <summary>
    /// Ignores a club that is already listed. It does not re-sort, so table order holds again only
    /// after the next SetClubRanks.
    /// </summary>
    public void AddClub(Club club)
    {
        if (!_teams.Contains(club))
        {
            _teams.Add(club);
            club.SetCurrentLeague(this);
        }
    }

    /// <summary>
    /// Orders by points, then goal difference, then goals scored, all descending. Club name
    /// ascending is the last tiebreaker, so equal records still give a fixed order.
    /// </summary>
    private void Sort()
    {
        _teams = _teams
            .OrderByDescending(c => c.GetLeagueInfo().points)
            .ThenByDescending(c => c.GetLeagueInfo().goalDiff)
            .ThenByDescending(c => c.GetLeagueInfo().goalsFor)
            .ThenBy(c => c.ClubName)
            .ToList();
    }

    /// <summary>
    /// Returns a copy, so callers can reorder it without moving the league's positions.
    /// </summary>
    public List<Club> GetLeagueTable()
    {
        return _teams.ToList();
    }

    /// <summary>
    /// Ranks are 1-based and stored as sbyte, in the order Sort leaves.
    /// </summary>
    public void SetClubRanks()
    {
        Sort();
        for (int i = 0; i < _teams.Count; i++)
        {
            _teams[i].SetCurrentRank((sbyte)(i + 1));
        }
    }

    public int GetTeamCount()
    {
        return _teams.Count;
    }

    /// <summary>
    /// Integer mean of the club ratings, truncated toward zero; an empty list throws
    /// DivideByZeroException.
    /// </summary>
    public int GetAverageSquadRating()
    {
        int total = 0;
        for (int i = 0; i < _teams.Count; i++)
        {
            total += _teams[i].GetClubRating();
        }
        return total / _teams.Count;
    }

    /// <summary>
    /// Posts a title headline for another club in the user's preferred country once the competition
    /// has no season fixtures left. The user's own title is announced by
    /// CheckForCompetitionMessages instead.
    /// </summary>
    private void CheckForLeagueTableHeadlines(Fixture fixture)
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (_country == DataManager.Instance.CurrentUser._prefCountry
            && !FixtureManager.AnyRemainingSeasonFixturesInCompetition(fixture._compID)
            && _teams != null
            && _teams[0] != null
            && _teams[0] != myClub)
        {
            Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamwinsLeague, _teams[0].ClubID, fixture._compID, -1, 1);
        }
    }

    /// <summary>
    /// Applies end-of-season movement from the final table and the playoff results. PopulateLeague
    /// replaces _teams with clubs chosen by tier, so this relies on being called while _teams still
    /// holds the finished table. Last season's rank is saved first, before any tier changes.
    /// </summary>
    public void HandlePromotionRelegation()
    {
        for (int i = 0; i < _teams.Count; i++)
        {
            _teams[i].SetLastSeasonRank();
        }

        // Tier 1 promotes nobody. A split league sends its top clubs to the nearest unsplit league
        // above, not to the tier directly above.
        if (_tier > 1)
        {
            if (_splitLeague)
            {
                League upper = FindUnsplitLeagueAbove();
                if (upper != null)
                {
                    for (int i = 0; i < _automaticPromotion; i++)
                    {
                        _teams[i].Promote((sbyte)upper._tier);
                    }
                }
            }
            else
            {
                for (int i = 0; i < _automaticPromotion; i++)
                {
                    _teams[i].Promote((sbyte)(_tier - 1));
                }
            }
        }

        League lower = CompetitionManager.GetLeague(_country, _tier + 1);
        for (int i = 0; i < _automaticRelegation; i++)
        {
            // When the league below is split, relegated clubs alternate the flag by position: the
            // last club gets false, the second last true, the third last false, and so on.
            bool alternate = lower != null && lower._splitLeague && i % 2 != 0;
            _teams[_teamCount - 1 - i].Relegate(alternate);
        }

        switch (_playoffs)
        {
            case PlayoffType.None:
                // Without playoffs, a bottom league refills its relegation places with clubs from
                // the tier below.
                if (IsBottomLeague() && _automaticRelegation > 0)
                {
                    PromoteDummyClubs(_automaticRelegation);
                }
                break;

            case PlayoffType.Standard:
            {
                // The round 2 fixture is the final.
                Fixture final = FixtureManager.GetAllFixturesForCompetition(_playoffID).First(f => f._round == 2);
                if (_splitLeague)
                {
                    League upper = FindUnsplitLeagueAbove();
                    if (upper != null)
                    {
                        final.GetWinner().Promote((sbyte)upper._tier);
                    }
                }
                else
                {
                    if (final.GetWinner() == null)
                    {
                        throw new Exception("Playoff final has no winner " + _displayName);
                    }
                    final.GetWinner().Promote((sbyte)Mathf.Min(5, _tier - 1));
                }
                if (IsBottomLeague())
                {
                    PromoteDummyClubs(_automaticRelegation);
                }
                break;
            }

            case PlayoffType.OneDownOneUp:
            case PlayoffType.OneUpAndOneDown:
            {
                List<Fixture> playoff = FixtureManager.GetAllFixturesForCompetition(_playoffID);
                Club home = playoff[0]._homeTeam;
                Club away = playoff[0]._awayTeam;
                int homeAggregate = playoff[0]._homeScore + playoff[1]._awayScore;
                int awayAggregate = playoff[0]._awayScore + playoff[1]._homeScore;
                // The winner changes tier only if it came from the lower division, judged by
                // GetTier(true). A level aggregate takes the else branch and counts as a win for
                // the first-leg away club.
                if (homeAggregate > awayAggregate)
                {
                    if (home.GetTier(true) > away.GetTier(true))
                    {
                        home.Promote((sbyte)_tier);
                        away.Relegate(false);
                    }
                }
                else if (away.GetTier(true) > home.GetTier(true))
                {
                    away.Promote((sbyte)_tier);
                    home.Relegate(false);
                }
                if (IsBottomLeague())
                {
                    // The candidate check uses the relegation count that includes the playoff
                    // place, and both playoff clubs are kept out of the candidate list.
                    PromoteDummyClubs(GetRelegationCount(false), home, away);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Walks up from the tier above until it meets a league that is not split, and returns null
    /// when every league above is split.
    /// </summary>
    private League FindUnsplitLeagueAbove()
    {
        for (int tier = _tier - 1; tier > 0; tier--)
        {
            League upper = CompetitionManager.GetLeague(_country, tier);
            if (!upper._splitLeague)
            {
                return upper;
            }
        }
        return null;
    }

    // Fills the places left by relegated clubs with clubs that are in no league.
    private void PromoteDummyClubs(int required, Club excludedA = null, Club excludedB = null)
    {
        // Candidates are clubs of this country at the tier under the lowest league that have no
        // current league, minus up to two excluded clubs. It throws before promoting anyone when
        // there are fewer than required, and the shuffle makes the choice random.
        int dummyTier = CompetitionManager.GetLeagueCountForCountry(_country) + 1;
        List<Club> candidates = DataManager.Instance.Clubs.FindAll(c =>
            c.Country == _country
            && c.GetTier(false) == dummyTier
            && c.GetCurrentLeague() == null
            && c != excludedA
            && c != excludedB);
        if (candidates.Count < required)
        {
            throw new Exception("Not enough dummy clubs to promote: " + _country.ToString() + " " + _tier.ToString());
        }
        Utils.Shuffle<Club>(candidates);
        for (int i = 0; i < _automaticRelegation; i++)
        {
            candidates[i].Promote((sbyte)_tier);
        }
    }

    /// <summary>
    /// A playoff that can send a club up from this league adds one place: two automatic places with
    /// a Standard playoff give 3.
    /// </summary>
    public int GetPromotionCount(bool automaticOnly)
    {
        if (automaticOnly)
        {
            return _automaticPromotion;
        }
        switch (_playoffs)
        {
            case PlayoffType.Standard:
            case PlayoffType.OneUpOneDown:
            case PlayoffType.OneUpAndOneDown:
                return _automaticPromotion + 1;
            default:
                return _automaticPromotion;
        }
    }

    /// <summary>
    /// Only playoffs that can send a club down from this league add one: three automatic places
    /// with OneDownOneUp give 4.
    /// </summary>
    public int GetRelegationCount(bool automaticOnly)
    {
        if (automaticOnly)
        {
            return _automaticRelegation;
        }
        switch (_playoffs)
        {
            case PlayoffType.None:
            case PlayoffType.Standard:
            case PlayoffType.OneUpOneDown:
                return _automaticRelegation;
            case PlayoffType.OneDownOneUp:
            case PlayoffType.OneUpAndOneDown:
                return _automaticRelegation + 1;
            default:
                return _automaticPromotion;
        }
    }

    public bool HasRelegationPlayoff()
    {
        return _playoffs == PlayoffType.OneUpAndOneDown || _playoffs == PlayoffType.OneDownOneUp;
    }

    /// <summary>
    /// Returns the club that drops through this league's relegation playoff. That happens only when
    /// the aggregate winner sits in a higher-numbered tier than the loser. A level aggregate, a win
    /// by the club already higher, or no relegation playoff all give null.
    /// </summary>
    public Club RelegationPlayoffLoser()
    {
        if (HasRelegationPlayoff())
        {
            List<Fixture> playoff = FixtureManager.GetAllFixturesForCompetition(_playoffID);
            int homeAggregate = playoff[0]._homeScore + playoff[1]._awayScore;
            int awayAggregate = playoff[0]._awayScore + playoff[1]._homeScore;
            if (homeAggregate > awayAggregate)
            {
                if (playoff[0]._homeTeam.GetTier(false) > playoff[0]._awayTeam.GetTier(false))
                {
                    return playoff[0]._awayTeam;
                }
            }
            else if (homeAggregate < awayAggregate && playoff[0]._awayTeam.GetTier(false) > playoff[0]._homeTeam.GetTier(false))
            {
                return playoff[0]._homeTeam;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the club promoted through this league's playoff, or null. For the OneUp types the
    /// tie is stored under the upper league's playoff ID, and only a winner from the lower tier
    /// counts.
    /// </summary>
    public Club PromotionPlayoffWinner()
    {
        switch (_playoffs)
        {
            case PlayoffType.Standard:
                return FixtureManager.GetAllFixturesForCompetition(_playoffID).First(f => f._round == 2).GetWinner();

            case PlayoffType.OneUpOneDown:
            case PlayoffType.OneUpAndOneDown:
            {
                League upper = CompetitionManager.GetLeague(_country, _tier - 1);
                if (upper != null)
                {
                    List<Fixture> playoff = FixtureManager.GetAllFixturesForCompetition(upper._playoffID);
                    int homeAggregate = playoff[0]._homeScore + playoff[1]._awayScore;
                    int awayAggregate = playoff[0]._awayScore + playoff[1]._homeScore;
                    if (homeAggregate > awayAggregate)
                    {
                        if (playoff[0]._homeTeam.GetTier(false) > playoff[0]._awayTeam.GetTier(false))
                        {
                            return playoff[0]._homeTeam;
                        }
                    }
                    else if (homeAggregate < awayAggregate && playoff[0]._awayTeam.GetTier(false) > playoff[0]._homeTeam.GetTier(false))
                    {
                        return playoff[0]._awayTeam;
                    }
                }
                return null;
            }

            default:
                return null;
        }
    }

    /// <summary>
    /// Picks the manager whose club took the largest share of points from fixtures dated from the
    /// first of the current month. The comparison is strict, so ties keep the club higher in table
    /// order. Because bestRatio starts at zero, a month in which nobody earned a point returns
    /// null.
    /// </summary>
    public Staff GetManagerOfTheMonth()
    {
        DateTime today = DateManager.GetDate();
        DateTime monthStart = new DateTime(today.Year, today.Month, 1);
        Staff best = null;
        float bestRatio = 0f;
        for (int i = 0; i < _teams.Count; i++)
        {
            Staff manager = _teams[i].GetStaffMember(StaffType.Manager);
            if (manager == null)
            {
                continue;
            }
            List<Fixture> fixtures = FixtureManager.GetFixturesForClubFromDate(_teams[i], monthStart, true);
            float ratio = GetPointsRatio(fixtures, _teams[i]);
            if (ratio > bestRatio)
            {
                best = manager;
                bestRatio = ratio;
            }
        }
        return best;
    }

    /// <summary>
    /// Uses the same ratio over every fixture returned for the club. Clubs with fewer fixtures than
    /// half the club count are skipped, using integer division, so 20 clubs need at least 10.
    /// </summary>
    public Staff GetManagerOfTheSeason()
    {
        Staff best = null;
        float bestRatio = 0f;
        for (int i = 0; i < _teams.Count; i++)
        {
            Staff manager = _teams[i].GetStaffMember(StaffType.Manager);
            if (manager == null)
            {
                continue;
            }
            List<Fixture> fixtures = FixtureManager.GetAllFixturesForClub(_teams[i]);
            if (fixtures.Count < _teams.Count / 2)
            {
                continue;
            }
            float ratio = GetPointsRatio(fixtures, _teams[i]);
            if (ratio > bestRatio)
            {
                best = manager;
                bestRatio = ratio;
            }
        }
        return best;
    }

    // Share of the available points the club took from the played fixtures.
    private static float GetPointsRatio(List<Fixture> fixtures, Club club)
    {
        // Three points are available per played fixture, and a null winner counts as a draw worth
        // one. Two wins, a draw and a loss give 7 of 12, about 0.58. With nothing played both
        // totals are zero and the float division gives NaN, which never compares greater, so that
        // club is passed over.
        int available = 0;
        int earned = 0;
        for (int i = 0; i < fixtures.Count; i++)
        {
            if (!fixtures[i]._played)
            {
                continue;
            }
            available += 3;
            Club winner = fixtures[i].GetWinner();
            if (winner == null)
            {
                earned++;
            }
            else if (winner == club)
            {
                earned += 3;
            }
        }
        return (float)earned / (float)available;
    }

    public List<Player> GetLeaguePlayers()
    {
        List<Player> players = new List<Player>();
        for (int i = 0; i < _teams.Count; i++)
        {
            // Concatenates every club's squad in table order.
            players.AddRange(_teams[i]._squadController.GetPlayers());
        }
        return players;
    }

    /// <summary>
    /// Sends the user's news, rewards and achievements. Playoff fixtures are handled on their own
    /// and return early. Any other fixture matters only once every league match is played, when the
    /// user's final position decides the messages.
    /// </summary>
    public override void CheckForCompetitionMessages(int result, Fixture fixture, int ourRank, Club opponent, int opponentRank)
    {
        Club myClub = GameController.Instance.GetMyClub();

        if (fixture._compID.Equals(_playoffID))
        {
            switch (_playoffs)
            {
                case PlayoffType.Standard:
                    // Only the Standard final (round 2) decides promotion; semi-final legs produce
                    // nothing here.
                    if (fixture._round == 2)
                    {
                        if (fixture.GetWinner() == myClub)
                        {
                            AnnouncePromotion(fixture._compID);
                        }
                        else if (fixture.GetLoser() == myClub)
                        {
                            Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.CupFinalLoss, opponent.ClubID, fixture._compID, -1, 1);
                        }
                    }
                    break;

                case PlayoffType.OneDownOneUp:
                case PlayoffType.OneUpAndOneDown:
                {
                    List<Fixture> playoff = FixtureManager.GetAllFixturesForCompetition(_playoffID);
                    // Waits until both legs are played, then decides on aggregate, with a level
                    // aggregate going to the first-leg away club.
                    if (playoff.Count < 2 || !playoff[0]._played || !playoff[1]._played)
                    {
                        break;
                    }
                    int homeAggregate = playoff[0]._homeScore + playoff[1]._awayScore;
                    int awayAggregate = playoff[0]._awayScore + playoff[1]._homeScore;
                    Club winner = homeAggregate > awayAggregate ? playoff[0]._homeTeam : playoff[0]._awayTeam;
                    Club loser = homeAggregate > awayAggregate ? playoff[0]._awayTeam : playoff[0]._homeTeam;
                    // A win by the club already in the higher division changes nothing, so no
                    // message follows.
                    if (winner.GetTier(true) <= loser.GetTier(true))
                    {
                        break;
                    }
                    if (winner == myClub)
                    {
                        if (winner.GetTier(false) > loser.GetTier(false))
                        {
                            AnnouncePromotion(fixture._compID);
                        }
                    }
                    else if (loser == myClub)
                    {
                        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.CupFinalLoss, opponent.ClubID, fixture._compID, -1, 1);
                    }
                    break;
                }
            }
            return;
        }

        LeagueInfo info = myClub.GetLeagueInfo();
        // Because of this gate, the unbeaten check below covers the full season.
        if (!AllPlayed())
        {
            return;
        }

        if (info.lost == 0)
        {
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SeasonUnbeaten);
        }

        if (myClub.GetCurrentRank() == 1)
        {
            Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamwinsLeague, myClub.ClubID, fixture._compID, -1, 1);
            RewardsList.NewReward(Reward.RewardType.WinLeague, 0);
            // Winning any tier other than 1 also earns the promotion reward.
            if (myClub.GetTier(false) != 1)
            {
                RewardsList.NewReward(Reward.RewardType.Promotion, 0);
            }
            PaperPlaneTools.RateBox.Instance.Show();

            UnlockLeagueTitleAchievement(myClub);

            if (myClub != null && myClub.HasWonDomesticCup())
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.WinLeagueAndCupDouble);
                if (myClub.HasWonEuropeanCup())
                {
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.DoTheTreble);
                }
            }
        }
        else
        {
            // Covers finishing in the automatic places; playoff promotion is announced by the
            // playoff branch above.
            if (_automaticPromotion > 0 && myClub.GetCurrentRank() <= _automaticPromotion)
            {
                AnnouncePromotion(fixture._compID);
                PaperPlaneTools.RateBox.Instance.Show();
            }
            else if (DataManager.Instance.CurrentUser.RelegationFearsAdmitted && myClub.GetCurrentRank() <= _teamCount - _automaticRelegation)
            {
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.AvoidRelegation, -1, null, -1, 1);
            }
        }

        // A rank difference of zero or less counts as meeting the season target and pays the
        // end-of-season bonus.
        if (myClub.GetRankDifference() <= 0)
        {
            if (DataManager.Instance.CurrentUser.GetHitTargetBonus() > 0)
            {
                RewardsList.NewReward(Reward.RewardType.HitSeasonTarget, 0);
            }
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.MeetTarget);
            myClub._financeController.PayEndOfSeasonRewardBonus();
        }
    }

    /// <summary>
    /// Shared by league and playoff promotion, so both paths post the same headline, reward and
    /// morale update.
    /// </summary>
    private static void AnnouncePromotion(string compID)
    {
        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamPromoted, -1, compID, -1, 1);
        RewardsList.NewReward(Reward.RewardType.Promotion, 0);
        MoraleManager.UpdateConfidenceImmediatlyAfterPromotion();
    }

    /// <summary>
    /// Maps the country and the tier the club holds when called to a title achievement; other
    /// combinations unlock nothing.
    /// </summary>
    private static void UnlockLeagueTitleAchievement(Club club)
    {
        int tier = club.GetTier(false);
        AchievementManager achievements = AchievementManager.Instance;
        switch (club.Country)
        {
            case Country.England:
                switch (tier)
                {
                    case 1: achievements.UnlockAchievement(AchievementManager.Achievement.WinE1); break;
                    case 2: achievements.UnlockAchievement(AchievementManager.Achievement.WinE2); break;
                    case 3: achievements.UnlockAchievement(AchievementManager.Achievement.WinE3); break;
                    case 4: achievements.UnlockAchievement(AchievementManager.Achievement.WinE4); break;
                    case 5: achievements.UnlockAchievement(AchievementManager.Achievement.WinE5); break;
                }
                break;
            case Country.France:
                switch (tier)
                {
                    case 1: achievements.UnlockAchievement(AchievementManager.Achievement.WinF1); break;
                    case 2: achievements.UnlockAchievement(AchievementManager.Achievement.WinF2); break;
                }
                break;
            case Country.Germany:
                switch (tier)
                {
                    case 1: achievements.UnlockAchievement(AchievementManager.Achievement.WinG1); break;
                    case 2: achievements.UnlockAchievement(AchievementManager.Achievement.WinG2); break;
                }
                break;
            case Country.Italy:
                switch (tier)
                {
                    case 1: achievements.UnlockAchievement(AchievementManager.Achievement.WinI1); break;
                    case 2: achievements.UnlockAchievement(AchievementManager.Achievement.WinI2); break;
                }
                break;
            case Country.Spain:
                switch (tier)
                {
                    case 1: achievements.UnlockAchievement(AchievementManager.Achievement.WinS1); break;
                    case 2: achievements.UnlockAchievement(AchievementManager.Achievement.WinS2); break;
                }
                break;
            case Country.Scotland:
                switch (tier)
                {
                    case 1: achievements.UnlockAchievement(AchievementManager.Achievement.WinSco1); break;
                    case 2: achievements.UnlockAchievement(AchievementManager.Achievement.WinSco2); break;
                }
                break;
            case Country.Portugal:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinP1);
                break;
            case Country.Netherlands:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinN1);
                break;
            case Country.Turkey:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinT1);
                break;
            case Country.Russia:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinR1);
                break;
            case Country.US:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinUS1);
                break;
            case Country.Argentina:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinA1);
                break;
            case Country.Brazil:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinB1);
                break;
            case Country.Mexico:
                if (tier == 1) achievements.UnlockAchievement(AchievementManager.Achievement.WinM1);
                break;
        }
    }

    /// <summary>
    /// League matches never go to extra time, and neither do first legs, marked by a negative
    /// _replay. A return leg does when the aggregate is level, and any other playoff match, such as
    /// the Standard final, does when the score is level.
    /// </summary>
    public override bool GoToExtraTime(Fixture fixture)
    {
        if (fixture._compID == _compID)
        {
            return false;
        }

        if (_playoffs == PlayoffType.OneUpAndOneDown || _playoffs == PlayoffType.OneUpOneDown)
        {
            if (fixture._replay < 0)
            {
                return false;
            }
            // For ties stored under the upper league's playoff ID, the legs are read by storage
            // position 0 and 1.
            List<Fixture> playoff = FixtureManager.GetAllFixturesForCompetition(fixture._compID);
            int homeAggregate = playoff[0]._homeScore + playoff[1]._awayScore;
            int awayAggregate = playoff[0]._awayScore + playoff[1]._homeScore;
            return homeAggregate == awayAggregate;
        }

        if (fixture._round == 1)
        {
            if (fixture._replay < 0)
            {
                return false;
            }
            Fixture firstLeg = FixtureManager.GetAllFixturesForCompetition(fixture._compID).Find(f => f._gameID == fixture._replay);
            // The return leg's home club was away in the first leg, so its aggregate is this
            // match's home score plus the first leg's away score. A first leg of 0-1 and a return
            // of 0-1 give 1-1, so extra time.
            int homeAggregate = fixture._homeScore + firstLeg._awayScore;
            return fixture._awayScore + firstLeg._homeScore == homeAggregate;
        }

        return fixture._homeScore == fixture._awayScore;
    }

    public override int GetRevenueType(Fixture fixture)
    {
        // Playoff fixtures in round 2 get revenue type 2, and all other fixtures get 0.
        if (fixture._fixtureType == FixtureType.Playoffs && fixture._round == 2)
        {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Returns dates for the fixtures under this league's own playoff ID. None and OneUpOneDown get
    /// null, since the latter's tie is played under the upper league's ID. The relegation playoff
    /// types get two legs. Standard gets five, one for each fixture that SetUpPlayoffs and
    /// UpdatePlayoffFinal index as 0 to 4, with timing that varies by tier.
    /// </summary>
    public FixtureGenerator.TargetDate[] GetPlayoffDates()
    {
        if (_playoffs == PlayoffType.None || _playoffs == PlayoffType.OneUpOneDown)
        {
            return null;
        }

        FixtureGenerator.TargetDate[] dates;
        if (_playoffs == PlayoffType.OneUpAndOneDown || _playoffs == PlayoffType.OneDownOneUp)
        {
            dates = new FixtureGenerator.TargetDate[2];
            dates[0].SetData(46, DayOfWeek.Tuesday, 1, 1);
            dates[1].SetData(46, DayOfWeek.Thursday, 1, 1);
            return dates;
        }

        dates = new FixtureGenerator.TargetDate[5];
        switch (_tier)
        {
            case 2:
                dates[0].SetData(45, DayOfWeek.Friday, 1, 1);
                dates[1].SetData(45, DayOfWeek.Saturday, 1, 1);
                dates[2].SetData(45, DayOfWeek.Monday, 1, 2);
                dates[3].SetData(46, DayOfWeek.Tuesday, 1, 2);
                dates[4].SetData(47, DayOfWeek.Saturday, 1, 3);
                return dates;
            case 3:
                dates[0].SetData(45, DayOfWeek.Saturday, 1, 1);
                dates[1].SetData(45, DayOfWeek.Sunday, 1, 1);
                dates[2].SetData(46, DayOfWeek.Thursday, 1, 2);
                dates[3].SetData(46, DayOfWeek.Friday, 1, 2);
                dates[4].SetData(47, DayOfWeek.Sunday, 1, 3);
                return dates;
            case 4:
                dates[0].SetData(45, DayOfWeek.Thursday, 1, 1);
                dates[1].SetData(45, DayOfWeek.Saturday, 1, 1);
                dates[2].SetData(45, DayOfWeek.Sunday, 1, 2);
                dates[3].SetData(46, DayOfWeek.Wednesday, 1, 2);
                dates[4].SetData(47, DayOfWeek.Monday, 1, 3);
                return dates;
            default:
                dates[0].SetData(44, DayOfWeek.Wednesday, 1, 1);
                dates[1].SetData(44, DayOfWeek.Wednesday, 1, 1);
                dates[2].SetData(44, DayOfWeek.Sunday, 1, 2);
                dates[3].SetData(44, DayOfWeek.Sunday, 1, 2);
                dates[4].SetData(45, DayOfWeek.Sunday, 1, 3);
                return dates;
        }
    }
}
