/*
 * Runs one season of a Champions League cup by writing clubs into fixtures that FixtureManager
 * already holds under "UEFA_1": two two-legged qualifying rounds, an eight-group stage, two-legged
 * knockout ties and a single final. Initialise seeds round 1. ReportMatchResult is then called
 * with each played fixture, and when the countdown _matchesRemaining reaches zero it resolves the
 * round and fills the next round's fixtures. Load rebuilds the round, the countdown and the group
 * tables from saved results. Places depend on clubs' last-season ranks and on the current user's
 * champsWinner and uefaWinner IDs, and round 2's resolution also starts
 * CompetitionManager.EuroLeague.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds only the current round, a countdown of matches left in it and the group tables. Every
/// fixture lives in FixtureManager and is changed in place, so the order of fixtures by match date
/// is what ties legs, groups and rounds together.
/// </summary>
public class ChampionsLeague : Competition
{
    /// <summary>
    /// Countdown for the current round. In two-legged rounds only second legs (_replay &gt;= 0)
    /// decrement it, so it starts at the number of ties (4, 6 or 8). In the group stage every
    /// result decrements it, so it starts at 96, which is 8 groups × 6 matchdays × 2 matches.
    /// </summary>
    private int _matchesRemaining = 0;
    /// <summary>
    /// Round numbers follow the cases in ReportMatchResult: 1 and 2 are qualifying, 3 is the group
    /// stage, 4 to 6 are two-legged knockouts and 7 is the final.
    /// </summary>
    private int _currentRound = 0;
    public int GetCurrentRound() { return _currentRound; }

    //GROUP STAGE
    private CupEntry[][] _groups = new CupEntry[8][];
    /// <summary>
    /// Gives each of the eight groups four slots. The inner arrays are later replaced by sorted
    /// copies, so callers must not keep references to them.
    /// </summary>
    public ChampionsLeague()
    {
        for (int i = 0; i < _groups.Length; i++)
            _groups[i] = new CupEntry[4];
    }
    /// <summary>
    /// Clears the groups and fills the round 1 fixtures with eight clubs: set national places plus
    /// shuffled fill-ins. Both the champsWinner and the uefaWinner ID must match a club, because
    /// their Country is read without a null check.
    /// </summary>
    public void Initialise()
    {
        //clear groups
        for (int i = 0; i < _groups.Length; i++)
        {
            // Clearing the slots drops last season's entries. The groups are only filled again
            // when round 2 resolves, or by Load once round 3 is reached.
            for (int j = 0; j < _groups[i].Length; j++)
                _groups[i][j] = null;
        }

        //get 8 qualifiers for first qualifying round
        List<Club> cl_preQual = new List<Club>();

        // Last season's winners, looked up by the IDs stored on the current user. The final of
        // this competition overwrites champsWinner.
        Club champWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.champsWinner);
        Club uefaWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.uefaWinner);
        // loopInt later walks the shuffled fill-in list while the entry list is topped up to
        // eight.
        int loopInt;
        Club club;
        // The Scottish place goes to the club with last-season rank 1 unless one of the winners is
        // Scottish. In that case the rank to search for is pushed down past any winner ranked at
        // or above it.
        if (champWinner.Country != Country.Scotland && uefaWinner.Country != Country.Scotland)
        {
            // Only a tier-1 club with that exact rank qualifies, so this may find nothing, and the
            // place is then left to the fill-in clubs.
            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Scotland && c.GetTier(false) == 1 && c._lastSeasonRank == 1);
            if (club != null)//Need if as team could be promoted/relegated during the off season
                cl_preQual.Add(club);
        }
        else
        {
            int intendedRank = 1;
            // Example: a Scottish champsWinner in tier 1 with rank 1 raises intendedRank to 2. If
            // uefaWinner is also Scottish with rank 2, the second check (2 <= 2) raises it to 3,
            // and the third-placed club enters.
            if (champWinner.Country == Country.Scotland && champWinner.GetTier(true) == 1 && champWinner._lastSeasonRank <= intendedRank)
                intendedRank++; //reduce it each time you encounter someone higher up as they will move up to the intended position
            if (uefaWinner.Country == Country.Scotland && uefaWinner.GetTier(true) == 1 && uefaWinner._lastSeasonRank <= intendedRank)
                intendedRank++;

            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Scotland && c.GetTier(false) == 1 && c._lastSeasonRank == intendedRank);
            if (club != null)//Need if as team could be promoted/relegated during the off season
                cl_preQual.Add(club);
        }

        // Portugal's qualifying place is its rank 2 club. With a Portuguese winner the rank shifts
        // the same way.
        if (champWinner.Country != Country.Portugal && uefaWinner.Country != Country.Portugal)
        {
            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Portugal && c.GetTier(false) == 1 && c._lastSeasonRank == 2);
            if (club != null)//Need if as team could be promoted/relegated during the off season
                cl_preQual.Add(club);
        }
        else
        {
            int intendedRank = 2;
            // The shift keeps qualifying entries apart from group-stage places. Round 2 gives
            // Portugal one automatic place and skips the winners when walking its table. Example:
            // a Portuguese champsWinner at rank 1 makes the automatic place go to rank 2, so
            // qualifying must start at rank 3. Without the shift, round 2 would throw its "group
            // stage twice" exception.
            if (champWinner.Country == Country.Portugal && champWinner.GetTier(true) == 1 && champWinner._lastSeasonRank <= intendedRank)
                intendedRank++; //reduce it each time you encounter someone higher up as they will move up to the intended position
            if (uefaWinner.Country == Country.Portugal && uefaWinner.GetTier(true) == 1 && uefaWinner._lastSeasonRank <= intendedRank)
                intendedRank++;

            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Portugal && c.GetTier(false) == 1 && c._lastSeasonRank == intendedRank);
            if (club != null)//Need if as team could be promoted/relegated during the off season
                cl_preQual.Add(club);
        }

        // The Netherlands enter here with their rank 2 club. Their rank 1 club enters in round 2,
        // so each stage takes a different Dutch club.
        if (champWinner.Country != Country.Netherlands && uefaWinner.Country != Country.Netherlands)
        {
            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Netherlands && c.GetTier(false) == 1 && c._lastSeasonRank == 2);
            if (club != null)//Need if as team could be promoted/relegated during the off season
                cl_preQual.Add(club);
        }
        else
        {
            int intendedRank = 2;
            // Example: a Dutch champsWinner at rank 1 gives intendedRank 3 here, while round 2's
            // shift picks rank 2. The two qualifying stages still take different clubs.
            if (champWinner.Country == Country.Netherlands && champWinner.GetTier(true) == 1 && champWinner._lastSeasonRank <= intendedRank)
                intendedRank++; //reduce it each time you encounter someone higher up as they will move up to the intended position
            if (uefaWinner.Country == Country.Netherlands && uefaWinner.GetTier(true) == 1 && uefaWinner._lastSeasonRank <= intendedRank)
                intendedRank++;

            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Netherlands && c.GetTier(false) == 1 && c._lastSeasonRank == intendedRank);
            if (club != null)//Need if as team could be promoted/relegated during the off season
                cl_preQual.Add(club);
        }

        // Countries whose last-season rank 1 clubs may top up the eight entries. Unlike the
        // national places above, tier is not checked for these.
        List<Country> dummyCountries = new List<Country>();
        dummyCountries.Add(Country.Wales);
        dummyCountries.Add(Country.ROI);
        dummyCountries.Add(Country.Greece);
        dummyCountries.Add(Country.Austria);
        dummyCountries.Add(Country.Serbia);
        dummyCountries.Add(Country.Romania);
        dummyCountries.Add(Country.Denmark);
        //Find dummy clubs, excluding current winners
        List<Club> dummyClubs = DataManager.Instance.Clubs.FindAll(delegate (Club c) { return (dummyCountries.Contains(c.Country) && c._lastSeasonRank == 1 && c != uefaWinner && c != champWinner); });
        // Shuffling makes the choice of fill-ins random when more are available than needed.
        Utils.Shuffle(dummyClubs);

        // This guard makes the topping-up loop below stay within dummyClubs. Example: 3 national
        // entries plus 7 fill-ins gives 10, which passes, and the loop then takes the first 5
        // shuffled fill-ins.
        int configCount = dummyClubs.Count + cl_preQual.Count;
        if (configCount < 8)
            throw new Exception("Not enough valid clubs for Champions League Qualifying Round 1");

        //Add dummy clubs in to fill pot 1
        loopInt = 0;
        while (cl_preQual.Count < 8)
        {
            cl_preQual.Add(dummyClubs[loopInt]);
            loopInt++;
        }
        // A second shuffle randomises the pairings, since entry i is paired with entry i + 4
        // below.
        Utils.Shuffle(cl_preQual);

        // Exactly eight round 1 fixtures are expected, four ties of two legs. In date order the
        // first four are first legs and the last four are return legs.
        List<Fixture> initialFixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 1).OrderBy(f => f._matchDate).ToList();
        if (initialFixtures.Count != 8)
            throw new Exception("Incorrect number of Fixtures found for Champions League Qualifying Round 1");

        // Entry i hosts entry i + 4 in the first leg. Fixture i + 4 swaps home and away, and its
        // _replay holds the first leg's _gameID. A first leg gets _replay -1. GoToExtraTime,
        // ReportMatchResult and Load all tell the legs apart and find a tie's partner leg through
        // this link.
        for (int i = 0; i < 4; i++)
        {
            initialFixtures[i]._replay = -1;
            initialFixtures[i]._homeTeam = cl_preQual[i];
            initialFixtures[i]._awayTeam = cl_preQual[i + 4];
            // The IDs are kept alongside the object references because Load looks clubs up by
            // _homeTeamID and _awayTeamID.
            initialFixtures[i]._homeTeamID = initialFixtures[i]._homeTeam.ClubID;
            initialFixtures[i]._awayTeamID = initialFixtures[i]._awayTeam.ClubID;

            initialFixtures[i+4]._replay = initialFixtures[i]._gameID;
            initialFixtures[i+4]._homeTeam = initialFixtures[i]._awayTeam;
            initialFixtures[i+4]._awayTeam = initialFixtures[i]._homeTeam;
            initialFixtures[i+4]._homeTeamID = initialFixtures[i+4]._homeTeam.ClubID;
            initialFixtures[i+4]._awayTeamID = initialFixtures[i+4]._awayTeam.ClubID;
        }

        // Four ties; only the four second legs count down.
        _matchesRemaining = 4;
        _currentRound = 1;

        _displayName = I2.Loc.ScriptLocalization.ChampionsLeague;
        _displayNameShort = "CL";
    }
    /// <summary>
    /// Rebuilds state after a save is loaded, using only the fixtures. The current round is the
    /// round of the earliest unplayed fixture by date. If every fixture has been played,
    /// _currentRound keeps the value it already had.
    /// </summary>
    public void Load()
    {
        List<Fixture> allFixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").OrderBy(f=>f._matchDate).ToList();
        //Determine current round
        for (int i = 0; i < allFixtures.Count; i++)
        {
            if (!allFixtures[i]._played)
            {
                _currentRound = allFixtures[i]._round;
                break;
            }
        }
        // The check finds whether the current round has return legs. If it does, only unplayed
        // return legs are counted, matching ReportMatchResult, which decrements only on those.
        // Otherwise every unplayed fixture counts, as in the group stage.
        bool containsReplays = false;
        List<Fixture> currentRoundFixtures = allFixtures.FindAll(f => f._round == _currentRound);
        for (int i = 0; i < currentRoundFixtures.Count; i++)
        {
            if (currentRoundFixtures[i]._replay >= 0)
            {
                containsReplays = true;
                break;
            }
        }
        if (containsReplays)
            _matchesRemaining = currentRoundFixtures.FindAll(f => !f._played && f._replay >= 0).Count; //only count replays
        else
            _matchesRemaining = currentRoundFixtures.FindAll(f => !f._played).Count;

        // From the group stage on, the four slots of each group are rebuilt from the first
        // matchday. Round 2 assigned group j's opening matches to round 3 fixtures 2j (slots 0 v
        // 1) and 2j + 1 (slots 2 v 3) in the same date-then-ID order, so the slots come back as
        // drawn.
        if (_currentRound >= 3)
        {
            currentRoundFixtures = allFixtures.FindAll(f => f._round == 3).OrderBy(f => f._matchDate).ThenBy(f => f._gameID).ToList();
            //Load group tables
            Dictionary<int, CupEntry> tempEntryReference = new Dictionary<int, CupEntry>();
            int groupIndex = 0;
            int matchIndex = 1;
            for (int i = 0; i < _groups.Length; i++)
            {
                // Example: group 3 reads fixtures 6 and 7. Slots 0 and 1 come from fixture 6,
                // slots 2 and 3 from fixture 7.
                groupIndex = i * 2;
                matchIndex = groupIndex + 1;
                _groups[i][0] = new CupEntry(currentRoundFixtures[groupIndex]._homeTeam);
                _groups[i][1] = new CupEntry(currentRoundFixtures[groupIndex]._awayTeam);
                _groups[i][2] = new CupEntry(currentRoundFixtures[matchIndex]._homeTeam);
                _groups[i][3] = new CupEntry(currentRoundFixtures[matchIndex]._awayTeam);
                // Entries are keyed by ClubID for the tally below. Dictionary.Add throws if one
                // club appears in two groups.
                tempEntryReference.Add(_groups[i][0]._club.ClubID, _groups[i][0]);
                tempEntryReference.Add(_groups[i][1]._club.ClubID, _groups[i][1]);
                tempEntryReference.Add(_groups[i][2]._club.ClubID, _groups[i][2]);
                tempEntryReference.Add(_groups[i][3]._club.ClubID, _groups[i][3]);
            }

            CupEntry home;
            CupEntry away;
            // Results are tallied in date-then-ID order, and the loop stops at the first unplayed
            // fixture. Only results before that point go into the tables.
            for (int i = 0; i < currentRoundFixtures.Count; i++)
            {
                if (!currentRoundFixtures[i]._played)
                    break;
                home = tempEntryReference[currentRoundFixtures[i]._homeTeamID];
                away = tempEntryReference[currentRoundFixtures[i]._awayTeamID];
                // Scoring matches ReportMatchResult's group case: 3 points for a win, 1 each for a
                // draw, none for a loss. No award money is paid here.
                home._info.played++;
                home._info.goalsFor += currentRoundFixtures[i]._homeScore;
                home._info.goalsAgainst += currentRoundFixtures[i]._awayScore;
                away._info.played++;
                away._info.goalsFor += currentRoundFixtures[i]._awayScore;
                away._info.goalsAgainst += currentRoundFixtures[i]._homeScore;
                if (currentRoundFixtures[i]._homeScore > currentRoundFixtures[i]._awayScore)
                {
                    home._info.won++;
                    home._info.points += 3;
                    away._info.lost++;
                }
                else if (currentRoundFixtures[i]._homeScore == currentRoundFixtures[i]._awayScore)
                {
                    home._info.drawn++;
                    home._info.points += 1;
                    away._info.drawn++;
                    away._info.points += 1;
                }
                else
                {
                    home._info.lost++;
                    away._info.won++;
                    away._info.points += 3;
                }
                // Goal difference is recomputed from the running totals rather than adjusted, so
                // it always equals goalsFor minus goalsAgainst.
                home._info.goalDiff = home._info.goalsFor - home._info.goalsAgainst;
                away._info.goalDiff = away._info.goalsFor - away._info.goalsAgainst;
            }

            for (int i = 0; i < _groups.Length; i++)
            {
                // Ranking is points, then goal difference, then goals scored. OrderByDescending is
                // stable, so clubs still level keep their slot order. Slots 0 and 1 later decide
                // who reaches the knockouts.
                _groups[i] = _groups[i].OrderByDescending(c => c._info.points).ThenByDescending(c => c._info.goalDiff).ThenByDescending(c => c._info.goalsFor).ToArray();
            }
        }
    }

    /// <summary>
    /// Tells the match engine whether a drawn-level match needs extra time. Group matches and first
    /// legs never do, and only return legs and the final (round 7) are checked.
    /// </summary>
    public override bool GoToExtraTime(Fixture fixture)
    {
        if (fixture._round == 3) //Group stage will NEVER go to extra time
            return false;
        if (fixture._replay >= 0)
        {
            // The partner first leg is found through _replay. Home and away are swapped between
            // the legs, so each club's aggregate adds its own score here to its opponent-side
            // score there.
            Fixture sameMatch = FixtureManager.GetAllFixturesForCompetition(fixture._compID).Find(f => f._gameID == fixture._replay);
            // Example: leg 1 A 2-1 B, leg 2 B 1-0 A. team1 (B) is 1 + 1 = 2 and team2 (A) is 0 + 2
            // = 2, a tie. A's away goals in leg 2 (0) differ from B's in leg 1 (1), so no extra
            // time. After 1-1 and 1-1 the away goals are equal, so extra time is played.
            int team1Score = fixture._homeScore + sameMatch._awayScore;
            int team2Score = fixture._awayScore + sameMatch._homeScore;
            if (team1Score == team2Score)//Agg Score is tied
            {
                if (fixture._awayScore != sameMatch._awayScore)//Away Goals Don't count
                    return false;
                else
                    return true;
            }
            else
                return false;
        }
        else
        {
            // The final is one match, so only its current score matters.
            if (fixture._round == 7)
            {
                //only the final goes to extra time at all. Use current score for decision
                if (fixture._homeScore == fixture._awayScore)
                    return true;
                else
                    return false;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the live array for the group. Every result replaces it with a newly sorted array, so
    /// a held reference keeps the old order, although its CupEntry totals still change.
    /// </summary>
    public CupEntry[] GetGroup(int index) { return _groups[index]; }

    /// <summary>
    /// Called once for each played fixture. It dispatches on the fixture's round, and each case
    /// builds the next round when the countdown reaches zero.
    /// </summary>
    public override void ReportMatchResult(Fixture fixture)
    {
        switch (fixture._round)
        {
            case 1://1st Qualifying round (play two matches with away goals)
                {
                    // Only return legs count down, so the round resolves when the fourth return
                    // leg is reported.
                    if (fixture._replay >= 0)
                        _matchesRemaining--;
                    if (_matchesRemaining == 0)
                    {
                        Club champWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.champsWinner);
                        Club uefaWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.uefaWinner);
                        // preQualParticipants gathers every round 1 club so that none of them is
                        // picked again as a round 2 fill-in.
                        List<Club> preQualParticipants = new List<Club>();
                        List<Club> cl_preQual = new List<Club>();
                        Club winner;
                        Club club;

                        //get winners from pre qual
                        List<Fixture> allPreQualfixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 1);

                        int aggHome = 0;
                        int aggAway = 0;
                        Fixture matchFixture;
                        // Each tie is read once, from its return leg, and that leg finds the first
                        // leg through _replay. aggHome is the total of the first leg's home club.
                        for (int i = 0; i < allPreQualfixtures.Count; i++)
                        {
                            if (allPreQualfixtures[i]._replay >= 0)
                            {
                                preQualParticipants.Add(allPreQualfixtures[i]._homeTeam);
                                preQualParticipants.Add(allPreQualfixtures[i]._awayTeam);

                                matchFixture = allPreQualfixtures.FirstOrDefault(f => f._gameID == allPreQualfixtures[i]._replay);

                                aggHome = matchFixture._homeScore;
                                aggAway = matchFixture._awayScore;
                                //Calculate Agg score
                                aggHome += allPreQualfixtures[i]._awayScore;
                                aggAway += allPreQualfixtures[i]._homeScore;
                                // Example: leg 1 A 1-0 B, leg 2 B 2-1 A gives aggHome (A) 1 + 1 =
                                // 2 and aggAway (B) 0 + 2 = 2. B scored 0 away goals and A scored
                                // 1, so A, the return leg's away club, goes through.
                                if (aggHome == aggAway)//Agg Score is tied
                                {
                                    //Away goal rule must apply (only take the away goals of the away team from that leg as the other leg, they have been converted to 'home' goals)
                                    if (matchFixture._awayScore > allPreQualfixtures[i]._awayScore)
                                        cl_preQual.Add(matchFixture._awayTeam);
                                    else//Winner decided by second leg
                                        cl_preQual.Add(allPreQualfixtures[i]._awayTeam);
                                }
                                else
                                {
                                    if (aggHome > aggAway)
                                        cl_preQual.Add(matchFixture._homeTeam);
                                    else if (aggAway > aggHome)
                                        cl_preQual.Add(matchFixture._awayTeam);
                                    else
                                        throw new Exception("No winner in Champions League Qualifying Round 1 match pair");
                                }
                            }
                        }

                        // The four round 1 winners are joined by France's rank 3, the Netherlands'
                        // rank 1 and Turkey's rank 2 clubs. Fill-ins then top the list up to
                        // twelve.
                        if (champWinner.Country != Country.France && uefaWinner.Country != Country.France)
                        {
                            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.France && c.GetTier(false) == 1 && c._lastSeasonRank == 3);
                            if (club != null)//Need if as team could be promoted/relegated during the off season
                                cl_preQual.Add(club);
                        }
                        else
                        {
                            int intendedRank = 3;
                            // Example: a French champsWinner at rank 1 gives intendedRank 4. Round
                            // 2 fills France's two automatic places from ranks 2 and 3, skipping
                            // the winner, so qualifying must begin at rank 4.
                            if (champWinner.Country == Country.France && champWinner.GetTier(true) == 1 && champWinner._lastSeasonRank <= intendedRank)
                                intendedRank++; //reduce it each time you encounter someone higher up as they will move up to the intended position
                            if (uefaWinner.Country == Country.France && uefaWinner.GetTier(true) == 1 && uefaWinner._lastSeasonRank <= intendedRank)
                                intendedRank++;

                            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.France && c.GetTier(false) == 1 && c._lastSeasonRank == intendedRank);
                            if (club != null)//Need if as team could be promoted/relegated during the off season
                                cl_preQual.Add(club);
                        }

                        if (champWinner.Country != Country.Netherlands && uefaWinner.Country != Country.Netherlands)
                        {
                            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Netherlands && c.GetTier(false) == 1 && c._lastSeasonRank == 1);
                            if (club != null)//Need if as team could be promoted/relegated during the off season
                                cl_preQual.Add(club);
                        }
                        else
                        {
                            int intendedRank = 1;
                            if (champWinner.Country == Country.Netherlands && champWinner.GetTier(true) == 1 && champWinner._lastSeasonRank <= intendedRank)
                                intendedRank++; //reduce it each time you encounter someone higher up as they will move up to the intended position
                            if (uefaWinner.Country == Country.Netherlands && uefaWinner.GetTier(true) == 1 && uefaWinner._lastSeasonRank <= intendedRank)
                                intendedRank++;

                            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Netherlands && c.GetTier(false) == 1 && c._lastSeasonRank == intendedRank);
                            if (club != null)//Need if as team could be promoted/relegated during the off season
                                cl_preQual.Add(club);
                        }

                        if (champWinner.Country != Country.Turkey && uefaWinner.Country != Country.Turkey)
                        {
                            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Turkey && c.GetTier(false) == 1 && c._lastSeasonRank == 2);
                            if (club != null)//Need if as team could be promoted/relegated during the off season
                                cl_preQual.Add(club);
                        }
                        else
                        {
                            int intendedRank = 2;
                            if (champWinner.Country == Country.Turkey && champWinner.GetTier(true) == 1 && champWinner._lastSeasonRank <= intendedRank)
                                intendedRank++; //reduce it each time you encounter someone higher up as they will move up to the intended position
                            if (uefaWinner.Country == Country.Turkey && uefaWinner.GetTier(true) == 1 && uefaWinner._lastSeasonRank <= intendedRank)
                                intendedRank++;

                            club = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Turkey && c.GetTier(false) == 1 && c._lastSeasonRank == intendedRank);
                            if (club != null)//Need if as team could be promoted/relegated during the off season
                                cl_preQual.Add(club);
                        }

                        // This fill-in pool is wider than round 1's. Any club that played round 1
                        // is excluded, along with both winners.
                        List<Country> dummyCountries = new List<Country>();
                        dummyCountries.Add(Country.Poland);
                        dummyCountries.Add(Country.Croatia);
                        dummyCountries.Add(Country.Czech_Republic);
                        dummyCountries.Add(Country.Sweden);
                        dummyCountries.Add(Country.Switzerland);
                        dummyCountries.Add(Country.Wales);
                        dummyCountries.Add(Country.ROI);
                        dummyCountries.Add(Country.Greece);
                        dummyCountries.Add(Country.Austria);
                        dummyCountries.Add(Country.Serbia);
                        dummyCountries.Add(Country.Romania);
                        dummyCountries.Add(Country.Denmark);
                        //Find dummy clubs, excluding current winners
                        List<Club> dummyClubs = DataManager.Instance.Clubs.FindAll(delegate (Club c) { return (dummyCountries.Contains(c.Country) && c._lastSeasonRank == 1 && !preQualParticipants.Contains(c) && c != uefaWinner && c != champWinner); });
                        Utils.Shuffle(dummyClubs);

                        // Twelve entries are needed for six ties. The guard keeps the topping-up
                        // loop within dummyClubs.
                        int configCount = dummyClubs.Count + cl_preQual.Count;
                        if (configCount < 12)
                            throw new Exception("Not enough valid clubs for Champions League Qualifying Round 1");

                        //Add dummy clubs in to fill pot 1
                        int loopIn = 0;
                        while (cl_preQual.Count < 12)
                        {
                            cl_preQual.Add(dummyClubs[loopIn]);
                            loopIn++;
                        }

                        Utils.Shuffle(cl_preQual);

                        // Indexes 0 to 11, so at least twelve round 2 fixtures must exist. The
                        // first six by date become first legs and the next six become their return
                        // legs.
                        List<Fixture> allFixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 2).OrderBy(f => f._matchDate).ToList();
                        for (int i = 0; i < 6; i++)
                        {
                            allFixtures[i]._replay = -1;
                            allFixtures[i]._homeTeam = cl_preQual[i];
                            allFixtures[i]._awayTeam = cl_preQual[i + 6];
                            allFixtures[i]._homeTeamID = allFixtures[i]._homeTeam.ClubID;
                            allFixtures[i]._awayTeamID = allFixtures[i]._awayTeam.ClubID;

                            // The same leg link as round 1. Fixture i + 6 swaps the clubs and
                            // points _replay at fixture i.
                            allFixtures[i + 6]._replay = allFixtures[i]._gameID;
                            allFixtures[i + 6]._homeTeam = allFixtures[i]._awayTeam;
                            allFixtures[i + 6]._awayTeam = allFixtures[i]._homeTeam;
                            allFixtures[i + 6]._homeTeamID = allFixtures[i + 6]._homeTeam.ClubID;
                            allFixtures[i + 6]._awayTeamID = allFixtures[i + 6]._awayTeam.ClubID;
                        }

                        //ADVANCE ROUND
                        _currentRound = 2;
                        // Six ties; only the six return legs count down.
                        _matchesRemaining = 6;
                    }
                    break;
                }
            // Resolves round 2, draws the 32-club group stage, fills all 96 group fixtures and
            // starts the Europa League. All of this happens once the sixth return leg is reported.
            case 2://2nd Qualifying round (play two matches with away goals)
                {
                    if (fixture._replay >= 0)
                        _matchesRemaining--;
                    if (_matchesRemaining == 0)
                    {
                        Club champWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.champsWinner);
                        Club uefaWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.uefaWinner);
                        // preQualParticipants here becomes the list of every club used so far. It
                        // blocks duplicates in the pots and is passed to the Europa League.
                        // Winners go into qualPart3Participants and losers into qualPart3Losers.
                        List<Club> preQualParticipants = new List<Club>();
                        List<Club> qualPart3Participants = new List<Club>();
                        List<Club> qualPart3Losers = new List<Club>();

                        //get winners from round 2 (last round)
                        List<Fixture> allFixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 2);

                        Fixture matchFixture;

                        int aggHome = 0;
                        int aggAway = 0;
                        for (int i = 0; i < allFixtures.Count; i++)
                        {
                            if (allFixtures[i]._replay >= 0)
                            {
                                preQualParticipants.Add(allFixtures[i]._homeTeam);
                                preQualParticipants.Add(allFixtures[i]._awayTeam);

                                matchFixture = allFixtures.FirstOrDefault(f => f._gameID == allFixtures[i]._replay);

                                aggHome = matchFixture._homeScore;
                                aggAway = matchFixture._awayScore;
                                //Calculate Agg score
                                aggHome += allFixtures[i]._awayScore;
                                aggAway += allFixtures[i]._homeScore;
                                // Ties are broken on away goals exactly as in round 1. Each branch
                                // records one winner and one loser, so six of each come out.
                                if (aggHome == aggAway)//Agg Score is tied
                                {
                                    //Away goal rule must apply (only take the away goals of the away team from that leg as the other leg, they have been converted to 'home' goals)
                                    if (matchFixture._awayScore > allFixtures[i]._awayScore)
                                    {
                                        qualPart3Participants.Add(matchFixture._awayTeam);
                                        qualPart3Losers.Add(matchFixture._homeTeam);
                                    }
                                    else//Winner decided by second leg
                                    {
                                        qualPart3Participants.Add(allFixtures[i]._awayTeam);
                                        qualPart3Losers.Add(allFixtures[i]._homeTeam);
                                    }
                                }
                                else
                                {
                                    if (aggHome > aggAway)
                                    {
                                        qualPart3Participants.Add(matchFixture._homeTeam);
                                        qualPart3Losers.Add(matchFixture._awayTeam);
                                    }
                                    else if (aggAway > aggHome)
                                    {
                                        qualPart3Participants.Add(matchFixture._awayTeam);
                                        qualPart3Losers.Add(matchFixture._homeTeam);
                                    }
                                    else
                                        throw new Exception("No winner in Champions League Qualifying Round 2 match pair");
                                }
                            }
                        }

                        //Add round 1 teams not in qualifying round 2
                        allFixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 1 && f._replay >= 0);
                        // Round 1 clubs not yet listed lost in round 1 and are added to the losers
                        // too. Reading only return legs lists each club once, because every return
                        // leg names both clubs of its tie.
                        for (int i = 0; i < allFixtures.Count; i++)
                        {
                            if(!preQualParticipants.Contains(allFixtures[i]._homeTeam))
                            {
                                preQualParticipants.Add(allFixtures[i]._homeTeam);
                                qualPart3Losers.Add(allFixtures[i]._homeTeam);
                            }
                            if (!preQualParticipants.Contains(allFixtures[i]._awayTeam))
                            {
                                preQualParticipants.Add(allFixtures[i]._awayTeam);
                                qualPart3Losers.Add(allFixtures[i]._awayTeam);
                            }
                        }

                        //Organise into Pots
                        List<Club>[] pots = new List<Club>[4];
                        // There are four pots of eight. A group's slot j is later drawn from pot
                        // j, and pot index 0 is the seeded pot.
                        for (int i = 0; i < pots.Length; i++)
                            pots[i] = new List<Club>();

                        //Place Champs winner straight into pot 1
                        preQualParticipants.Add(champWinner);
                        pots[0].Add(champWinner);

                        //Country,#Additional Clubs in the League Stage of the Competition
                        Dictionary<Country, int> euroQualifiers = new Dictionary<Country, int>();
                        // Automatic group places per country, taken from the top of each league by
                        // last-season rank. They add up to 24, and with the champsWinner, one more
                        // seeded club and the six qualifiers that makes the 32 slots of 8 groups ×
                        // 4.
                        euroQualifiers.Add(Country.England, 4);
                        euroQualifiers.Add(Country.France, 2);
                        euroQualifiers.Add(Country.Germany, 4);
                        euroQualifiers.Add(Country.Italy, 4);
                        euroQualifiers.Add(Country.Spain, 4);
                        euroQualifiers.Add(Country.Russia, 2);
                        euroQualifiers.Add(Country.Turkey, 1);
                        euroQualifiers.Add(Country.Portugal, 1);
                        euroQualifiers.Add(Country.Belgium, 1);
                        euroQualifiers.Add(Country.Ukraine, 1);

                        //Determing if sparse country worth seeding Champions League qualifying places
                        int sparseCountries = 0;
                        // Counts winners from Belgium or Ukraine. A positive count sends the
                        // second seeded place to fill-in clubs instead of the uefaWinner.
                        if (champWinner.Country == Country.Ukraine || champWinner.Country == Country.Belgium)
                            sparseCountries++;
                        if (uefaWinner.Country == Country.Belgium || uefaWinner.Country == Country.Ukraine)
                            sparseCountries++;

                        // When one club won both, an error is logged. If its country has automatic
                        // places that country gets one more. Otherwise the spare seeded place goes
                        // to a fill-in.
                        if (sparseCountries == 0 && champWinner == uefaWinner)
                        {
                            UnityEngine.Debug.LogError("Champions league winner was also Uefa Winner");
                            if (euroQualifiers.ContainsKey(champWinner.Country))
                                euroQualifiers[champWinner.Country]++;
                            else
                                sparseCountries++;
                        }

                        // One fill-in club per counted case goes straight into the seeded pot.
                        // These come from the wider country list and exclude every club already
                        // used.
                        if (sparseCountries > 0)//No natural replacement for seeded champ league place so pick dummy
                        {
                            List<Country> dummyCountries = new List<Country>();
                            dummyCountries.Add(Country.Poland);
                            dummyCountries.Add(Country.Croatia);
                            dummyCountries.Add(Country.Czech_Republic);
                            dummyCountries.Add(Country.Sweden);
                            dummyCountries.Add(Country.Switzerland);
                            dummyCountries.Add(Country.Wales);
                            dummyCountries.Add(Country.ROI);
                            dummyCountries.Add(Country.Greece);
                            dummyCountries.Add(Country.Austria);
                            dummyCountries.Add(Country.Serbia);
                            dummyCountries.Add(Country.Romania);
                            dummyCountries.Add(Country.Denmark);
                            //Find dummy clubs, excluding current winners
                            List<Club> dummyClubs = DataManager.Instance.Clubs.FindAll(delegate (Club c) { return (dummyCountries.Contains(c.Country) && c._lastSeasonRank == 1 && !preQualParticipants.Contains(c) && c != uefaWinner && c != champWinner); });
                            Utils.Shuffle(dummyClubs);

                            if (dummyClubs.Count == 0)
                                throw new Exception("Unable to find dummy for group stage of Champions League");

                            //Add dummy in place of Alternate
                            for (int i = 0; i < sparseCountries; i++)
                            {
                                preQualParticipants.Add(dummyClubs[i]);
                                pots[0].Add(dummyClubs[i]);//Add to pot 1
                            }
                        }
                        else//No alternate needed add UEFA winner to pot 2
                        {
                            // In this branch the uefaWinner takes the extra place. It goes to pot
                            // 2 when it shares a country with the champsWinner, otherwise it is
                            // seeded in pot 1.
                            if (champWinner.Country == uefaWinner.Country)//Seed uefaWinner in Pot 2
                            {
                                preQualParticipants.Add(uefaWinner);
                                pots[1].Add(uefaWinner);
                            }
                            else//Seed Winner into Pot 1
                            {
                                preQualParticipants.Add(uefaWinner);
                                pots[0].Add(uefaWinner);
                            }
                        }

                        // The six qualifiers alternate between pots 3 and 4: list positions 0, 2
                        // and 4 go to pot index 2, and positions 1, 3 and 5 go to pot index 3.
                        for (int i = 0; i < qualPart3Participants.Count; i++)
                            pots[2 + (i % 2)].Add(qualPart3Participants[i]);

                        //Add Europa League participants automatically gaining places into Champions League
                        //Select # of Clubs per country by order of league position
                        int addCount = 0;
                        int potIndex = 0;
                        int loopInt = 0;
                        // Each country's places are taken from its top-tier table in last-season
                        // rank order, skipping both winners. Clubs are dealt round-robin across
                        // the pots, starting from pot 1 for every country.
                        foreach (KeyValuePair<Country, int> cntry in euroQualifiers)
                        {
                            League league = CompetitionManager.GetLeague(cntry.Key, 1);
                            loopInt = 0;
                            potIndex = 0;
                            addCount = 0;
                            if (league != null)
                            {
                                // Indexing walks this table until the country's quota is met, so
                                // the table must hold enough clubs besides the winners.
                                List<Club> clubs = league.GetLeagueTable().OrderBy(c => c._lastSeasonRank).ToList();
                                while (addCount < cntry.Value)
                                {
                                    if (clubs[loopInt] != champWinner && clubs[loopInt] != uefaWinner)
                                    {
                                        // Throws if a club already placed is reached, for example
                                        // a club that played in qualifying. The rank shifts in the
                                        // qualifying rounds exist to keep this from firing when a
                                        // winner comes from that country.
                                        if (preQualParticipants.Contains(clubs[loopInt]))
                                            throw new Exception("Trying to add " + clubs[loopInt].ClubName + " to Champ league group stage twice");
                                        preQualParticipants.Add(clubs[loopInt]);
                                        //Place in pot with space
                                        int innerLoop = 0;
                                        // If the target pot already has eight clubs, the next pot
                                        // is tried, wrapping around. Once all four have been tried
                                        // the method throws, so the 32-club total cannot be
                                        // exceeded silently.
                                        while (pots[potIndex].Count >= 8 && innerLoop < pots.Length)
                                        {
                                            innerLoop++;
                                            potIndex++;
                                            if (potIndex == pots.Length)
                                                potIndex = 0;
                                            if (innerLoop == pots.Length)
                                                throw new Exception("All Champions league pots full but still trying to add teams");
                                        }
                                        pots[potIndex].Add(clubs[loopInt]);

                                        addCount++;
                                    }
                                    // potIndex moves on even for a skipped winner. Example:
                                    // England's 4 clubs land in pots 1 to 4 when none of them is a
                                    // winner.
                                    potIndex++;
                                    if (potIndex == pots.Length)
                                        potIndex = 0;
                                    loopInt++;
                                }
                            }
                            else
                            {
                                //Use any other teams to make up numbers (might not be any qualifier)
                                List<Club> clubs = DataManager.Instance.Clubs.FindAll(c => c.Country == cntry.Key && !preQualParticipants.Contains(c));
                                while (addCount < cntry.Value)
                                {
                                    if (preQualParticipants.Contains(clubs[loopInt]))
                                        throw new Exception("Trying to add " + clubs[loopInt].ClubName + " to Champ league group stage twice");
                                    preQualParticipants.Add(clubs[loopInt]);

                                    //Place in pot with space
                                    int innerLoop = 0;
                                    while (pots[potIndex].Count == 8 && innerLoop < pots.Length)
                                    {
                                        innerLoop++;
                                        potIndex++;
                                        if (potIndex == pots.Length)
                                            potIndex = 0;
                                        if (innerLoop == pots.Length)
                                            throw new Exception("All Champions league pots full but still trying to add teams");
                                    }
                                    pots[potIndex].Add(clubs[loopInt]);

                                    loopInt++;
                                    potIndex++;
                                    addCount++;
                                }
                            }

                        }

                        //Shuffle Pots
                        for (int i = 0; i < pots.Length; i++)
                            Utils.Shuffle(pots[i]);

                        //Assign groups
                        bool groupTrap = false;
                        // Each group takes the head of the seeded pot. For each later pot j it
                        // then takes the first club whose country differs from all slots 0 to j −
                        // 1. Each pot must hold at least eight clubs, one per group.
                        for (int i = 0; i < _groups.Length; i++)
                        {
                            _groups[i][0] = new CupEntry(pots[0][0]);
                            pots[0].RemoveAt(0);

                            for (int j = 1; j < pots.Length; j++)
                            {
                                for (int k = 0; k < pots[j].Count; k++)
                                {
                                    groupTrap = false;
                                    for (int l = 0; l < j; l++)
                                    {
                                        if (_groups[i][l]._club.Country == pots[j][k].Country)//Criteria matches one already there already
                                            groupTrap = true;
                                    }
                                    if (!groupTrap)
                                    {
                                        _groups[i][j] = new CupEntry(pots[j][k]);
                                        pots[j].RemoveAt(k);
                                        break;
                                    }
                                    else if (k == pots[j].Count - 1)
                                    {
                                        UnityEngine.Debug.LogError("Two teams from same country in same Champions League group");
                                        _groups[i][j] = new CupEntry(pots[j][k]);
                                        pots[j].RemoveAt(k);
                                        break;
                                    }
                                }
                            }
                        }

                        // All 96 group fixtures are filled in date-then-ID order: for matchday i
                        // and group j, fixtures 16i + 2j and 16i + 2j + 1. Load depends on this
                        // layout for matchday 0.
                        List<Fixture> allFixtures2 = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 3).OrderBy(f => f._matchDate).ThenBy(f => f._gameID).ToList();
                        int home = 0;
                        int away = 1;
                        int home2 = 2;
                        int away2 = 3;
                        int groupMatchIndex = 0;
                        // Six matchdays form a double round-robin. Matchdays 3 to 5 replay 0 to 2
                        // with home and away reversed, so each pair of clubs meets once at each
                        // ground and every club plays once per matchday.
                        for (int i = 0; i < 6; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    home = 0;
                                    away = 1;
                                    home2 = 2;
                                    away2 = 3;
                                    break;
                                case 1:
                                    home = 0;
                                    away = 2;
                                    home2 = 1;
                                    away2 = 3;
                                    break;
                                case 2:
                                    home = 0;
                                    away = 3;
                                    home2 = 1;
                                    away2 = 2;
                                    break;
                                case 3:
                                    home = 1;
                                    away = 0;
                                    home2 = 3;
                                    away2 = 2;
                                    break;
                                case 4:
                                    home = 2;
                                    away = 0;
                                    home2 = 3;
                                    away2 = 1;
                                    break;
                                case 5:
                                    home = 3;
                                    away = 0;
                                    home2 = 2;
                                    away2 = 1;
                                    break;
                            }
                            //assign fixtures for each group
                            for (int j = 0; j < _groups.Length; j++)
                            {
                                allFixtures2[groupMatchIndex]._homeTeam = _groups[j][home]._club;
                                allFixtures2[groupMatchIndex]._awayTeam = _groups[j][away]._club;
                                allFixtures2[groupMatchIndex]._homeTeamID = allFixtures2[groupMatchIndex]._homeTeam.ClubID;
                                allFixtures2[groupMatchIndex]._awayTeamID = allFixtures2[groupMatchIndex]._awayTeam.ClubID;
                                groupMatchIndex++;

                                allFixtures2[groupMatchIndex]._homeTeam = _groups[j][home2]._club;
                                allFixtures2[groupMatchIndex]._awayTeam = _groups[j][away2]._club;
                                allFixtures2[groupMatchIndex]._homeTeamID = allFixtures2[groupMatchIndex]._homeTeam.ClubID;
                                allFixtures2[groupMatchIndex]._awayTeamID = allFixtures2[groupMatchIndex]._awayTeam.ClubID;
                                groupMatchIndex++;
                            }
                        }

                        //ADVANCE ROUND
                        _matchesRemaining = 96;
                        _currentRound = 3;

                        // Round 2 and round 1 losers, plus every club used so far, are passed on
                        // to the Europa League.
                        CompetitionManager.EuroLeague.Initialise(qualPart3Losers, preQualParticipants);
                    }
                    break;
                }
            case 3://GROUP STAGE
                {
                    // Every group result counts down, unlike the two-legged rounds.
                    _matchesRemaining--;
                    CupEntry home = null;
                    CupEntry away = null;
                    int groupIndex = -1;
                    // Finds both clubs' entries by reference across all groups. The home club also
                    // identifies the group to re-sort.
                    for (int i = 0; i < _groups.Length; i++)
                    {
                        for (int j = 0; j < _groups[i].Length; j++)
                        {
                            if (_groups[i][j]._club == fixture._homeTeam)
                            {
                                home = _groups[i][j];
                                groupIndex = i;
                            }
                            else if (_groups[i][j]._club == fixture._awayTeam)
                                away = _groups[i][j];
                        }
                    }

                    home._info.played++;
                    home._info.goalsFor += fixture._homeScore;
                    home._info.goalsAgainst += fixture._awayScore;
                    away._info.played++;
                    away._info.goalsFor += fixture._awayScore;
                    away._info.goalsAgainst += fixture._homeScore;
                    if (fixture._homeScore > fixture._awayScore)
                    {
                        home._info.won++;
                        home._info.points += 3;
                        away._info.lost++;
                        // Award money per result: 1000000 to a winner, 500000 to each club in a
                        // draw.
                        fixture._homeTeam._financeController.GrantAwardMoney(1000000);
                    }
                    else if (fixture._homeScore == fixture._awayScore)
                    {
                        home._info.drawn++;
                        home._info.points += 1;
                        away._info.drawn++;
                        away._info.points += 1;
                        fixture._homeTeam._financeController.GrantAwardMoney(500000);
                        fixture._awayTeam._financeController.GrantAwardMoney(500000);
                    }
                    else
                    {
                        home._info.lost++;
                        away._info.won++;
                        away._info.points += 3;
                        fixture._awayTeam._financeController.GrantAwardMoney(1000000);
                    }
                    home._info.goalDiff = home._info.goalsFor - home._info.goalsAgainst;
                    away._info.goalDiff = away._info.goalsFor - away._info.goalsAgainst;

                    // Re-sorting after each result keeps slots 0 and 1 as the current top two,
                    // which the knockout draw reads once the last match is in.
                    _groups[groupIndex] = _groups[groupIndex].OrderByDescending(c => c._info.points).ThenByDescending(c => c._info.goalDiff).ThenByDescending(c => c._info.goalsFor).ToArray();

                    // After all 96 results, the group winners and runners-up go through. The
                    // user's club gets a message by its finishing slot: first or second, third, or
                    // fourth.
                    if (_matchesRemaining == 0)
                    {
                        Club user = GameController.Instance.GetMyClub();
                        List<Club> cupWinners = new List<Club>();
                        List<Club> roundOf16Losers = new List<Club>();

                        for (int i = 0; i < _groups.Length; i++)
                        {
                            cupWinners.Add(_groups[i][0]._club);
                            roundOf16Losers.Add(_groups[i][1]._club);

                            if (_groups[i][0]._club == user || _groups[i][1]._club == user)
                                PanelManager.Instance.ShowTickerTapeMessage(user, TickerTapeEntry.TickerTapePanelType.ChampLeagueKnockOutQual, null, I2.Loc.ScriptLocalization.ButtonOkay, 0, -1, -1, -1, false);
                            else if (_groups[i][2]._club == user)
                                PanelManager.Instance.ShowTickerTapeMessage(user, TickerTapeEntry.TickerTapePanelType.ChampLeagueKnockoutFailUEFAQual, null, I2.Loc.ScriptLocalization.ButtonOkay, 0, -1, -1, -1, false);
                            else if (_groups[i][3]._club == user)
                                PanelManager.Instance.ShowTickerTapeMessage(user, TickerTapeEntry.TickerTapePanelType.ChampLeagueKnockoutFail, null, I2.Loc.ScriptLocalization.ButtonOkay, 0, -1, -1, -1, false);
                        }

                        // The first eight round 4 fixtures by date are first legs hosted by group
                        // winners, and fixtures i + 8 are the return legs.
                        List<Fixture> initialRoundOf16Fixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 4).OrderBy(f => f._matchDate).ToList();

                        for (int i = 0; i < 8; i++)
                        {
                            initialRoundOf16Fixtures[i]._homeTeam = cupWinners[i];
                            // Winner i draws the first unused runner-up from another group and
                            // another country. Example: if group 0's winner is Spanish and group
                            // 1's runner-up is Spanish, it goes on to group 2's runner-up.
                            for (int j = 0; j < 8; j++)
                            {
                                if (j != i && roundOf16Losers[j] != null && roundOf16Losers[j].Country != cupWinners[i].Country)
                                {
                                    initialRoundOf16Fixtures[i]._awayTeam = roundOf16Losers[j];
                                    roundOf16Losers[j] = null;
                                    break;
                                }
                            }
                            // The fallback takes any unused runner-up and depends on the fixture's
                            // _awayTeam being null before this loop.
                            if (initialRoundOf16Fixtures[i]._awayTeam == null)
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (roundOf16Losers[j] != null)
                                    {
                                        initialRoundOf16Fixtures[i]._awayTeam = roundOf16Losers[j];
                                        roundOf16Losers[j] = null;
                                        break;
                                    }
                                }
                            }
                            initialRoundOf16Fixtures[i]._homeTeamID = initialRoundOf16Fixtures[i]._homeTeam.ClubID;
                            initialRoundOf16Fixtures[i]._awayTeamID = initialRoundOf16Fixtures[i]._awayTeam.ClubID;

                            initialRoundOf16Fixtures[i]._replay = -1;

                            initialRoundOf16Fixtures[i + 8]._replay = initialRoundOf16Fixtures[i]._gameID;
                            initialRoundOf16Fixtures[i + 8]._homeTeam = initialRoundOf16Fixtures[i]._awayTeam;
                            initialRoundOf16Fixtures[i + 8]._awayTeam = initialRoundOf16Fixtures[i]._homeTeam;
                            initialRoundOf16Fixtures[i + 8]._homeTeamID = initialRoundOf16Fixtures[i]._awayTeam.ClubID;
                            initialRoundOf16Fixtures[i + 8]._awayTeamID = initialRoundOf16Fixtures[i]._homeTeam.ClubID;

                            // Each club in the round of 16 receives 2000000.
                            initialRoundOf16Fixtures[i]._homeTeam._financeController.GrantAwardMoney(2000000);
                            initialRoundOf16Fixtures[i]._awayTeam._financeController.GrantAwardMoney(2000000);
                        }

                        _currentRound = 4;
                        _matchesRemaining = 8;
                    }
                    break;
                }
            // Resolves a two-legged knockout round once its last return leg is reported, then
            // fills the next round's fixtures from the shuffled winners.
            case 4://Round of 16 (LEG 1)
            case 5://QuarterFinal (LEG 1)
            case 6://SemiFinal (LEG 1)
                {
                    if (fixture._replay >= 0)
                        _matchesRemaining--;
                    if (_matchesRemaining == 0)
                    {
                        List<Club> qualifierWinners = new List<Club>();
                        //get winners from this round
                        List<Fixture> roundfixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == fixture._round && f._played);
                        List<Fixture> secondLegs = roundfixtures.FindAll(f => f._replay >= 0);

                        // Played return legs must be exactly half of the round's played fixtures,
                        // otherwise the method throws.
                        if (secondLegs.Count != roundfixtures.Count / 2)
                            throw new Exception("Leg count does not match up in " + _displayName + " round " + fixture._round);

                        Fixture matchFixture = null;
                        int aggHome = 0;
                        int aggAway = 0;
                        for (int k = 0; k < secondLegs.Count; k++)
                        {
                            matchFixture = roundfixtures.FirstOrDefault(f => f._gameID == secondLegs[k]._replay);
                            if (matchFixture != null)
                            {
                                //Calculate Agg score
                                aggHome = matchFixture._homeScore + secondLegs[k]._awayScore;
                                aggAway = matchFixture._awayScore + secondLegs[k]._homeScore;
                                // Away goals decide level aggregates as before. The first leg's
                                // home club is the return leg's away club.
                                if (aggHome == aggAway)//Agg Score is tied
                                {
                                    //Away goal rule must apply (only take the away goals of the away team from that leg as the other leg, they have been converted to 'home' goals)
                                    if (matchFixture._awayScore > secondLegs[k]._awayScore)
                                        qualifierWinners.Add(matchFixture._awayTeam);
                                    else//Winner decided by second leg
                                        qualifierWinners.Add(matchFixture._homeTeam);
                                }
                                else
                                {
                                    if (aggHome > aggAway)
                                        qualifierWinners.Add(matchFixture._homeTeam);
                                    else if (aggAway > aggHome)
                                        qualifierWinners.Add(matchFixture._awayTeam);
                                    else
                                        throw new Exception("Winner not decided in a leg of " + _displayName + " round " + fixture._round);
                                }
                            }
                            else
                                throw new Exception("Corresponding first leg doesn't exist in " + _displayName + " round " + fixture._round);
                        }

                        // The next round's fixtures decide its format. As many fixtures as winners
                        // means two legs per tie; fewer means single matches. Example: 2
                        // semi-final winners and 1 round 7 fixture give a one-match final.
                        roundfixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == fixture._round + 1).OrderBy(f => f._matchDate).ToList();

                        bool resetFixtures = false;
                        //Two legs when there are as many fixtures as winners
                        if (roundfixtures.Count == qualifierWinners.Count)
                        {
                            resetFixtures = true;
                        }

                        Utils.Shuffle(qualifierWinners);

                        if (resetFixtures)
                        {
                            // Example: 8 winners and 8 fixtures give halfCount 4. Winners 2i and
                            // 2i + 1 meet in fixture i, and fixture i + 4 is its return leg.
                            int halfCount = roundfixtures.Count / 2;
                            for (int i = 0; i < halfCount; i++)
                            {
                                roundfixtures[i]._homeTeam = qualifierWinners[i * 2];
                                roundfixtures[i]._homeTeamID = roundfixtures[i]._homeTeam.ClubID;
                                roundfixtures[i]._awayTeam = qualifierWinners[i * 2 + 1];
                                roundfixtures[i]._awayTeamID = roundfixtures[i]._awayTeam.ClubID;

                                roundfixtures[i + halfCount]._replay = roundfixtures[i]._gameID;
                                roundfixtures[i + halfCount]._homeTeam = roundfixtures[i]._awayTeam;
                                roundfixtures[i + halfCount]._awayTeam = roundfixtures[i]._homeTeam;
                                roundfixtures[i + halfCount]._homeTeamID = roundfixtures[i]._awayTeam.ClubID;
                                roundfixtures[i + halfCount]._awayTeamID = roundfixtures[i]._homeTeam.ClubID;
                            }

                            // Only the return legs will count down.
                            _matchesRemaining = halfCount;
                        }
                        else
                        {
                            // Single matches pair winners 0 and 1, 2 and 3, and so on. Every
                            // fixture counts down.
                            for (int i = 0; i < roundfixtures.Count; i++)
                            {
                                roundfixtures[i]._homeTeam = qualifierWinners[i * 2];
                                roundfixtures[i]._homeTeamID = roundfixtures[i]._homeTeam.ClubID;
                                roundfixtures[i]._awayTeam = qualifierWinners[i * 2 + 1];
                                roundfixtures[i]._awayTeamID = roundfixtures[i]._awayTeam.ClubID;
                            }

                            _currentRound++;
                            _matchesRemaining = roundfixtures.Count;
                        }

                        // Prize money for winning the round: 3000000 after round 4, 4000000 after
                        // round 5, 5000000 after round 6.
                        for (int i = 0; i < qualifierWinners.Count; i++)
                        {
                            switch (fixture._round)
                            {
                                case 4:
                                    qualifierWinners[i]._financeController.GrantAwardMoney(3000000);
                                    break;
                                case 5:
                                    qualifierWinners[i]._financeController.GrantAwardMoney(4000000);
                                    break;
                                case 6:
                                    qualifierWinners[i]._financeController.GrantAwardMoney(5000000);
                                    break;
                            }
                        }
                    }
                    break;
                }
            case 7://Final has no legs so all treated as 1 match
                {
                    // Stores the winner's ID, which the next season's Initialise reads to set its
                    // entry places.
                    DataManager.Instance.CurrentUser.champsWinner = fixture.GetWinner().ClubID;
                    fixture.GetWinner()._financeController.GrantAwardMoney(10500000);
                    fixture.GetLoser()._financeController.GrantAwardMoney(6500000);

                    Club mine2 = GameController.Instance.GetMyClub();
                    // A newspaper headline is set only when the user's club played no part in the
                    // final.
                    if (fixture.GetWinner() != null && fixture.GetWinner() != mine2 && fixture.GetLoser() != mine2)
                        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamWinsCups, fixture.GetWinner().ClubID, fixture._compID, -1, 1);
                    if (fixture.GetWinner() == mine2)
                    {
                        DataManager.Instance.CurrentUser.IncreaseCupWins(fixture._compID, DateManager.GetDate().Year);
                        RewardsList.NewReward(Reward.RewardType.WinChampionsLeague, 0);
                        AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.WinChampionsLeague);
                        // The double needs a league title as well. The treble is checked inside
                        // that branch, so it also needs a domestic cup.
                        if (mine2.HasWonLeague())
                        {
                            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.WinLeagueAndCupDouble);
                            if (mine2.HasWonDomesticCup())
                                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.DoTheTreble);
                        }
                        PaperPlaneTools.RateBox.Instance.Show();                        
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// The switch has only a default case, so every round number gives an empty string.
    /// </summary>
    public static string GetRoundName(int round)
    {
        switch (round)
        {
            default:
                return string.Empty;
        }
    }
}
