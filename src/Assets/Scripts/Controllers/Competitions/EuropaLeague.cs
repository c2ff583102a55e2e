/*
 * Runs a 48-club European cup. Initialise chooses the entrants, seeds them into four pots, draws
 * twelve groups of four and writes six matchdays of group games into the stored round-1 fixtures.
 * ReportMatchResult then updates the group tables, and when a round's counter reaches zero it
 * fills in the clubs for the next round's stored fixtures. Load rebuilds the same groups and
 * counter from saved fixtures, which works only because it reads the round-1 fixtures in the same
 * date-then-gameID order that Initialise wrote them. GoToExtraTime applies aggregate and away-goal
 * rules to decide whether a level match continues.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using PaperPlaneTools;

public class EuropaLeague : Competition
{
    /// <summary>
    /// Counts matches still to be reported before the current round is complete. The group stage
    /// counts every match (144 at the start), while rounds 2–5 count only second legs, because
    /// ReportMatchResult decrements in those rounds only when _replay is 0 or more.
    /// </summary>
    private int _matchesRemaining;
    /// <summary>
    /// Round number being played: 1 is the group stage, 2–5 are knockout rounds and 6 is the final.
    /// </summary>
    private int _currentRound;
    /// <summary>
    /// Twelve groups of four entries, 48 clubs in total. Until results come in, slot order matters,
    /// because the fixture schedule and Load both address clubs by slot index.
    /// </summary>
    private CupEntry[][] _groups = new CupEntry[12][];

    /// <summary>
    /// Allocates every group's four slots up front, so Clear, Initialise and Load can write into
    /// them without creating the inner arrays.
    /// </summary>
    public EuropaLeague()
    {
        for (int i = 0; i < _groups.Length; i++)
        {
            _groups[i] = new CupEntry[4];
        }
    }
    /// <summary>
    /// Empties all group slots and zeroes the match counter, but leaves _currentRound and the
    /// stored fixtures as they are.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _groups.Length; i++)
        {
            for (int j = 0; j < _groups[i].Length; j++)
            {
                _groups[i][j] = null;
            }
        }
        _matchesRemaining = 0;
    }

    /// <summary>
    /// Extends both passed-in lists in place. Clubs already in participants are skipped when league
    /// places are filled. Later, entrants is replaced locally by a sorted copy, so the caller's
    /// list gets the added clubs but not the sort. The round-1 fixtures must already exist, because
    /// this method only assigns teams to them.
    /// </summary>
    public void Initialise(List<Club> entrants, List<Club> participants)
    {
        var winnerChamp = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.champsWinner);
        var winnerEuro = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.uefaWinner);

        List<Club>[] clubPots = new List<Club>[4];
        for (int i = 0; i < clubPots.Length; i++)
        {
            clubPots[i] = new List<Club>();
        }
        // Number of top-division places taken from last season's table. Each of these nine
        // countries starts at two, and a country gets a third place when its domestic cup winner
        // is already in participants.
        Dictionary<Country, int> countryCounter = new Dictionary<Country, int>() {
            {Country.England,2 },
            { Country.France,2},
            { Country.Germany,2},
            { Country.Italy,2},
            { Country.Spain,2},
            { Country.Russia,2},
            { Country.Turkey,2},
            { Country.Portugal,2},
            { Country.Netherlands,2}
        };

        // Winner of previous cup (apart from champions league)
        Club winnerClub = participants.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("E_1"));
        // If the cup winner is already in participants, its place passes down the table, so
        // England takes three league clubs. Otherwise the winner is added directly and England
        // keeps two league places. If no stored winner is found, the draw is aborted.
        if (winnerClub != null)
            countryCounter[Country.England]++;
        else
        {
            winnerClub = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("E_1"));
            if (winnerClub != null)
            {
                entrants.Add(winnerClub);
                participants.Add(winnerClub);
            }
            else
            {
                throw new System.Exception("No stored winner for previous cup E_1");
            }
        }
        // Same rule as above for France. The blocks for Germany, Italy and Spain below repeat it
        // with their own cup codes.
        winnerClub = participants.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("F_1"));
        if (winnerClub != null)
            countryCounter[Country.France]++;
        else
        {
            winnerClub = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("F_1"));
            if (winnerClub != null)
            {
                entrants.Add(winnerClub);
                participants.Add(winnerClub);
            }
            else
            {
                throw new System.Exception("No stored winner for previous cup F_1");
            }
        }
        winnerClub = participants.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("G_1"));
        if (winnerClub != null)
            countryCounter[Country.Germany]++;
        else
        {
            winnerClub = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("G_1"));
            if (winnerClub != null)
            {
                entrants.Add(winnerClub);
                participants.Add(winnerClub);
            }
            else
            {
                throw new System.Exception("No stored winner for previous cup G_1");
            }
        }
        winnerClub = participants.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("I_1"));
        if (winnerClub != null)
            countryCounter[Country.Italy]++;
        else
        {
            winnerClub = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("I_1"));
            if (winnerClub != null)
            {
                entrants.Add(winnerClub);
                participants.Add(winnerClub);
            }
            else
            {
                throw new System.Exception("No stored winner for previous cup I_1");
            }
        }
        winnerClub = participants.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("S_1"));
        if (winnerClub != null)
            countryCounter[Country.Spain]++;
        else
        {
            winnerClub = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == DataManager.Instance.CurrentUser.GetDomCupWinner("S_1"));
            if (winnerClub != null)
            {
                entrants.Add(winnerClub);
                participants.Add(winnerClub);
            }
            else
            {
                throw new System.Exception("No stored winner for previous cup S_1");
            }
        }
        int club_index = 0;
        int count = 0;
        // For each country, walks its top division in last-season rank order, skipping clubs
        // already in participants, until the quota is met. Example: with a quota of 2 and the top
        // two already in participants, ranks three and four are added. Countries for which no
        // league is returned are skipped.
        foreach (KeyValuePair<Country, int> kvp in countryCounter)
        {
            League league = CompetitionManager.GetLeague(kvp.Key, 1);
            club_index = 0;
            count = 0;
            if (league != null)
            {
                List<Club> table = league.GetLeagueTable().OrderBy(c => c._lastSeasonRank).ToList();
                while (count < kvp.Value)
                {
                    if (!participants.Contains(table[club_index]))
                    {
                        participants.Add(table[club_index]);
                        entrants.Add(table[club_index]);
                        count++;
                        club_index++;
                    }
                    else
                    {
                        club_index++;
                    }
                }
            }
        }
        // fill up to 48 from dummy countries
        List<Country> dummyCountries = new List<Country>()
        {
            Country.Ukraine,
            Country.Belgium,
            Country.ROI,
            Country.Wales,
            Country.Greece,
            Country.Austria,
            Country.Poland,
            Country.Serbia,
            Country.Croatia,
            Country.Czech_Republic,
            Country.Sweden,
            Country.Romania,
            Country.Switzerland,
            Country.Denmark,
        };

        // Candidates for the remaining places come only from the listed countries and exclude any
        // club already in participants. Shuffling makes it random which of them get in.
        List<Club> extraClubs = DataManager.Instance.Clubs.FindAll(c => dummyCountries.Contains(c.Country) && !participants.Contains(c));
        Utils.Shuffle<Club>(extraClubs);

        // Checking the total first means the fill loop below can index extraClubs without running
        // past its end.
        if (entrants.Count + extraClubs.Count < 48)
        {
            throw new System.Exception("Not enough clubs to fill Europa League, Only " + entrants.Count.ToString() + " entrants and " + extraClubs.Count + " dummies");
        }
        else
        {
            club_index = 0;
            // Tops entrants up to 48 in shuffled order. If entrants already holds 48 or more,
            // nothing is added.
            while (entrants.Count < 48)
            {
                entrants.Add(extraClubs[club_index]);
                club_index++;
            }
        }

        // Split into pots based on ratings
        entrants = entrants.OrderByDescending(c => c.GetClubRating()).ToList();
        club_index = 0;
        bool clubinpot = false;
        // Seeds clubs from strongest rating to weakest. Each club goes into the lowest-numbered
        // pot that has fewer than 12 clubs and no club from its country. Example: if pot 0 already
        // holds an English club, the next English club goes to pot 1 even when pot 0 has room. Pot
        // 0 therefore holds mostly, but not strictly, the highest ratings.
        while (club_index < entrants.Count)
        {
            clubinpot = false;
            for (int i = 0; i < 4; i++)
            {
                if (clubPots[i].Count != 12)
                {
                    if (clubPots[i].FirstOrDefault(c => c.Country == entrants[club_index].Country) == null)
                    {
                        clubPots[i].Add(entrants[club_index]);
                        clubinpot = true;
                        break;
                    }
                    else continue;
                }
                else continue;
            }
            // No pot with room is free of the club's country, so the country rule is dropped and
            // the first pot with room takes the club.
            if (!clubinpot)
            {
                UnityEngine.Debug.LogWarning("Putting multiples from same country in same pot");
                for (int i = 0; i < 4; i++)
                {
                    if (clubPots[i].Count != 12)
                    {
                        clubPots[i].Add(entrants[club_index]);
                        clubinpot = true;
                        break;
                    }
                    else continue;
                }
            }
            club_index++;
        }
        // Shuffling within each pot makes the group draw random while keeping the seeding.
        for (int i = 0; i < clubPots.Length; i++)
        {
            Utils.Shuffle<Club>(clubPots[i]);
        }

        // start building groups
        bool found = false;
        // Each group takes the first club left in pot 0. From each of pots 1–3 it then takes the
        // first club whose country differs from every club already placed in that group. When
        // every remaining club in a pot clashes, the last one is placed anyway and an error is
        // logged, so a slot is filled as long as its pot still has clubs.
        for (int i = 0; i < _groups.Length; i++)
        {

            _groups[i][0] = new CupEntry(clubPots[0][0]);
            clubPots[0].RemoveAt(0);
            for (int j = 1; j < clubPots.Length; j++)
            {
                for (int k = 0; k < clubPots[j].Count; k++)
                {
                    found = false;
                    for (int l = 0; l < j; l++)
                    {
                        if (_groups[i][l]._club.Country == clubPots[j][k].Country)
                            found = true;
                    }
                    if (!found)
                    {
                        _groups[i][j] = new CupEntry(clubPots[j][k]);
                        clubPots[j].RemoveAt(k);
                        break;
                    }
                    else
                    {
                        // this will cause error
                        if (k == clubPots[j].Count - 1)
                        {
                            UnityEngine.Debug.LogError("Two teams from same country in same Europa League group");
                            _groups[i][j] = new CupEntry(clubPots[j][k]);
                            clubPots[j].RemoveAt(k);
                            break;
                        }
                        else continue;
                    }
                }
            }
        }
        // With 48 entrants split into four pots of 12, each of the twelve groups draws one club
        // per pot. Any club left over in a pot is only logged.
        for (int i = 0; i < clubPots.Length; i++)
        {
            if (clubPots[i].Count > 0)
            {
                UnityEngine.Debug.Log("Still remaining Teams in pot");
            }
        }

        // create fixtures
        List<Fixture> fixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_2").FindAll(c => c._round == 1).OrderBy(c => c._matchDate).ThenBy(c => c._gameID).ToList();
        // Round-1 fixtures are ordered by date, then game ID. The loops below fill them matchday
        // by matchday and, within a matchday, group by group with two matches per group, so 6 × 12
        // × 2 = 144 fixtures are used. Load depends on exactly this order.
        int a = 0;
        int b = 1;
        int c2 = 2;
        int d = 3;

        int fixtureIndex = 0;

        for (int i = 0; i < 6; i++)
        {
            // The six matchdays form a double round robin over slots 0–3, in which each pair meets
            // twice with home and away swapped. For example, slot 0 hosts slot 1 on the first
            // matchday and visits it on the fourth. The first matchday is always 0 v 1 and 2 v 3,
            // which is what Load reads to rebuild the groups.
            switch (i)
            {
                case 0:
                    a = 0;
                    b = 1;
                    c2 = 2;
                    d = 3;
                    break;
                case 1:
                    a = 0;
                    b = 2;
                    c2 = 1;
                    d = 3;
                    break;
                case 2:
                    a = 0;
                    b = 3;
                    c2 = 1;
                    d = 2;
                    break;
                case 3:
                    a = 1;
                    b = 0;
                    c2 = 3;
                    d = 2;
                    break;
                case 4:
                    a = 2;
                    b = 0;
                    c2 = 3;
                    d = 1;
                    break;
                case 5:
                    a = 3;
                    b = 0;
                    c2 = 2;
                    d = 1;
                    break;

            }
            for (int j = 0; j < _groups.Length; j++)
            {
                // Both the Club reference and its ID are written, because Load looks clubs up by
                // the ID fields while ReportMatchResult compares Club references.
                fixtures[fixtureIndex]._homeTeam = _groups[j][a]._club;
                fixtures[fixtureIndex]._awayTeam = _groups[j][b]._club;

                fixtures[fixtureIndex]._homeTeamID = fixtures[fixtureIndex]._homeTeam.ClubID;
                fixtures[fixtureIndex]._awayTeamID = fixtures[fixtureIndex]._awayTeam.ClubID;
                fixtureIndex++;

                fixtures[fixtureIndex]._homeTeam = _groups[j][c2]._club;
                fixtures[fixtureIndex]._awayTeam = _groups[j][d]._club;

                fixtures[fixtureIndex]._homeTeamID = fixtures[fixtureIndex]._homeTeam.ClubID;
                fixtures[fixtureIndex]._awayTeamID = fixtures[fixtureIndex]._awayTeam.ClubID;
                fixtureIndex++;
            }
        }


        // 6 matchdays × 2 matches × 12 groups = 144 group matches to report before round 2 is
        // drawn.
        _matchesRemaining = 6 * 2 * _groups.Length;
        _currentRound = 1;
        _displayName = I2.Loc.ScriptLocalization.EuropaLeague;
        _displayNameShort = "UCup";
    }

    /// <summary>
    /// Rebuilds the round, the match counter and the group tables purely from saved fixtures. Fresh
    /// CupEntry objects replace whatever the groups held, so all table stats are recomputed from
    /// scratch.
    /// </summary>
    public void Load()
    {
        List<Fixture> fixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_2").OrderBy(c => c._matchDate).ToList();
        if (fixtures[0]._homeTeam == null)
        {
            // no fixtures have been created yet so CupGroup can return in default state
            return;
        }
        // find current round
        for (int i = 0; i < fixtures.Count; i++)
        {
            // The current round is the round of the earliest unplayed fixture by date. If every
            // fixture has been played, _currentRound keeps its previous value.
            if (!fixtures[i]._played)
            {
                _currentRound = fixtures[i]._round;
                break;
            }
        }

        bool replayRound = false;
        List<Fixture> tempList = fixtures.FindAll(c => c._round == _currentRound);
        for (int i = 0; i < tempList.Count; i++)
        {
            if (tempList[i]._replay >= 0)
            {
                replayRound = true;
                break;
            }
        }
        // If the round contains any second legs, only unplayed second legs are counted. This
        // matches ReportMatchResult, which decrements in rounds 2–5 only for second legs. For the
        // group stage, every unplayed match is counted.
        if (replayRound)
        {
            _matchesRemaining = tempList.FindAll(c => !c._played && c._replay >= 0).Count;

        }
        else
        {
            _matchesRemaining = tempList.FindAll(c => !c._played).Count;
        }

        // Set List of Group Stage fixtures
        tempList = fixtures.FindAll(c => c._round == 1).OrderBy(c => c._matchDate).ThenBy(c => c._gameID).ToList();
        // group stage is played so add to league table
        // collect all the entrant fixtures and add to a dictionary so teams data can be processed
        Dictionary<int, CupEntry> _participants = new Dictionary<int, CupEntry>();

        int idx1 = 0;
        int idx2 = 1;
        // Group i's clubs come from fixtures 2i and 2i+1, the two first-matchday games that
        // Initialise wrote as slot 0 v 1 and slot 2 v 3, so the slots come back in their drawn
        // order. Example: group 3 reads fixtures 6 and 7.
        for (int i = 0; i < 12; i++)
        {
            idx1 = i * 2;
            idx2 = idx1 + 1;
            _groups[i][0] = new CupEntry(tempList[idx1]._homeTeam);
            _groups[i][1] = new CupEntry(tempList[idx1]._awayTeam);
            _groups[i][2] = new CupEntry(tempList[idx2]._homeTeam);
            _groups[i][3] = new CupEntry(tempList[idx2]._awayTeam);

            // Entries are keyed by club ID, and Dictionary.Add throws if the same club appears in
            // two groups.
            _participants.Add(_groups[i][0]._club.ClubID, _groups[i][0]);
            _participants.Add(_groups[i][1]._club.ClubID, _groups[i][1]);
            _participants.Add(_groups[i][2]._club.ClubID, _groups[i][2]);
            _participants.Add(_groups[i][3]._club.ClubID, _groups[i][3]);
        }
        // Stop at first non-played game as any games after that wont be played until next round
        for (int i = 0; i < tempList.Count; i++)
        {
            if (!tempList[i]._played)
            {
                break;
            }

            // Applies the same rules as ReportMatchResult: three points for a win, one each for a
            // draw, and goal difference recomputed after each match.
            CupEntry homeInfo = _participants[tempList[i]._homeTeamID];
            CupEntry awayInfo = _participants[tempList[i]._awayTeamID];

            homeInfo._info.played++;
            homeInfo._info.goalsFor += tempList[i]._homeScore;
            homeInfo._info.goalsAgainst += tempList[i]._awayScore;

            awayInfo._info.played++;
            awayInfo._info.goalsFor += tempList[i]._awayScore;
            awayInfo._info.goalsAgainst += tempList[i]._homeScore;

            if (tempList[i]._homeScore > tempList[i]._awayScore)
            {
                homeInfo._info.won++;
                homeInfo._info.points += 3;
                awayInfo._info.lost++;
            }
            else if (tempList[i]._homeScore == tempList[i]._awayScore)
            {
                homeInfo._info.drawn++;
                homeInfo._info.points += 1;
                awayInfo._info.drawn++;
                awayInfo._info.points += 1;
            }
            else
            {
                homeInfo._info.lost++;
                awayInfo._info.won++;
                awayInfo._info.points += 3;
            }
            homeInfo._info.goalDiff = homeInfo._info.goalsFor - homeInfo._info.goalsAgainst;
            awayInfo._info.goalDiff = awayInfo._info.goalsFor - awayInfo._info.goalsAgainst;
        }
        // Each group is sorted by points, then goal difference, then goals scored. From here on,
        // slot order means table position rather than drawn order.
        for (int i = 0; i < _groups.Length; i++)
        {
            _groups[i] = _groups[i].OrderByDescending(c => c._info.points).ThenByDescending(c => c._info.goalDiff).ThenByDescending(c => c._info.goalsFor).ToArray();
        }
    }

    /// <summary>
    /// Called once per finished fixture, and the fixture's round selects the handling. When the
    /// last counted match of a round is reported, the clubs for the next round are written into its
    /// stored fixtures.
    /// </summary>
    public override void ReportMatchResult(Fixture fixture)
    {
        switch (fixture._round)
        {
            case 1: // round 1 is group stage
                _matchesRemaining--;
                CupEntry home = null;
                CupEntry away = null;
                int index = -1;
                // find which group these clubs belong to
                for (int i = 0; i < _groups.Length; i++)
                {
                    for (int j = 0; j < _groups[i].Length; j++)
                    {
                        // Clubs are matched by reference, so the fixture must hold the same Club
                        // objects as the groups. index records the home club's group, and only
                        // that group is re-sorted below.
                        if (ReferenceEquals(_groups[i][j]._club, fixture._homeTeam))
                        {
                            home = _groups[i][j];
                            index = i;
                        }
                        else if (ReferenceEquals(_groups[i][j]._club, fixture._awayTeam))
                        {
                            away = _groups[i][j];
                        }
                    }
                }
                home._info.played++;
                home._info.goalsFor += fixture._homeScore;
                home._info.goalsAgainst += fixture._awayScore;

                away._info.played++;
                away._info.goalsFor += fixture._awayScore;
                away._info.goalsAgainst += fixture._homeScore;

                // A win gives 3 points, a draw 1 each and a loss none. For example, a 2-2 result
                // adds one draw and one point to both clubs.
                if (fixture._homeScore > fixture._awayScore)
                {
                    home._info.won++;
                    home._info.points += 3;
                    away._info.lost++;
                }
                else if (fixture._homeScore == fixture._awayScore)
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
                home._info.goalDiff = home._info.goalsFor - home._info.goalsAgainst;
                away._info.goalDiff = away._info.goalsFor - away._info.goalsAgainst;

                //group stage teams may have been already sorted if game is loaded

                _groups[index] = _groups[index].OrderByDescending(c => c._info.points).ThenByDescending(c => c._info.goalDiff).ThenByDescending(c => c._info.goalsFor).ToArray();

                if (_matchesRemaining == 0)
                {
                    // prepare 2nd round based on 1st and 2nd teams of each group
                    List<Club> first = new List<Club>();
                    List<Club> second = new List<Club>();
                    for (int i = 0; i < _groups.Length; i++)
                    {
                        first.Add(_groups[i][0]._club);
                        second.Add(_groups[i][1]._club);
                    }
                    List<Fixture> fixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_2");
                    fixtures = fixtures.FindAll(c => c._round == 2).OrderBy(c => c._matchDate).ToList();

                    // Adds the entry at index 2 of the groups returned by GetChampionsLeagueGroup:
                    // groups 0–3 join the winners' list and groups 4–7 join the runners-up list,
                    // giving 16 clubs on each side.
                    for (int i = 0; i < 4; i++)
                    {
                        first.Add(CompetitionManager.GetChampionsLeagueGroup(i)[2]._club);
                    }
                    for (int i = 4; i < 8; i++)
                    {
                        second.Add(CompetitionManager.GetChampionsLeagueGroup(i)[2]._club);
                    }
                    // 16 fixtures
                    for (int i = 0; i < 16; i++)
                    {
                        // Round-2 fixtures sorted by date must hold 16 first legs followed by 16
                        // second legs. Each first-list club hosts the first unused second-list
                        // club from a different country. Index i is skipped, so for i below 12 a
                        // group winner never meets its own group's runner-up.
                        fixtures[i]._homeTeam = first[i];
                        for (int j = 0; j < 16; j++)
                        {
                            if (j != i)
                            {
                                if (second[j] != null && second[j].Country != first[i].Country)
                                {
                                    fixtures[i]._awayTeam = second[j];
                                    second[j] = null;
                                    break;
                                }
                            }
                        }
                        // if cant find any left that are different to first then pick any for awayTeam
                        if (fixtures[i]._awayTeam == null)
                        {
                            // The fallback ignores country and may pick index i, but it still
                            // never reuses a club, because taken entries are set to null.
                            for (int j = 0; j < 16; j++)
                            {
                                if (second[j] != null)
                                {
                                    fixtures[i]._awayTeam = second[j];
                                    second[j] = null;
                                    break;
                                }
                            }
                        }
                        fixtures[i]._homeTeamID = fixtures[i]._homeTeam.ClubID;
                        fixtures[i]._awayTeamID = fixtures[i]._awayTeam.ClubID;
                        // -1 marks a first leg. Its paired fixture i+16 gets this fixture's game
                        // ID in _replay, which is how later rounds recognise second legs and link
                        // them back to their first legs.
                        fixtures[i]._replay = -1;

                        fixtures[i + 16]._replay = fixtures[i]._gameID;
                        fixtures[i + 16]._homeTeam = fixtures[i]._awayTeam;
                        fixtures[i + 16]._awayTeam = fixtures[i]._homeTeam;
                        fixtures[i + 16]._homeTeamID = fixtures[i]._awayTeam.ClubID;
                        fixtures[i + 16]._awayTeamID = fixtures[i]._homeTeam.ClubID;
                    }

                    // Only the 16 second legs decrement the counter, so round 3 is drawn after 16
                    // more reports.
                    _matchesRemaining = 16;
                    _currentRound = 2;
                }
                break;
            case 2:
            case 3:
            case 4:
            case 5:
                // matches are double skip if replay >= 0
                if (fixture._replay >= 0)
                    _matchesRemaining--;

                if (_matchesRemaining == 0)
                {
                    // Find Winners of round and Generate Fixtures for next round

                    List<Club> winners = new List<Club>();

                    List<Fixture> competitionFixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_2");
                    List<Fixture> thisRoundFixtures = competitionFixtures.FindAll(c => c._round == fixture._round && c._played);
                    List<Fixture> secondLegs = thisRoundFixtures.FindAll(c => c._replay >= 0);
                    // Each tie has exactly one first leg and one second leg, so played second legs
                    // must be exactly half of the round's played fixtures.
                    if (secondLegs.Count != thisRoundFixtures.Count / 2)
                        throw new Exception("Leg count does not match up in " + _displayName + " round " + fixture._round.ToString());
                    Fixture firstLeg = null;
                    int homeTotal = 0;
                    int awayTotal = 0;
                    for (int i = 0; i < secondLegs.Count; i++)
                    {
                        firstLeg = thisRoundFixtures.FirstOrDefault(f => f._gameID == secondLegs[i]._replay);
                        if (firstLeg != null)
                        {
                            // Totals are counted from the first-leg home team's side: its
                            // first-leg home goals plus its second-leg away goals. Example: 2-1,
                            // then 1-0 to the first-leg away club, gives 2 v 2.
                            homeTotal = firstLeg._homeScore + secondLegs[i]._awayScore;
                            awayTotal = firstLeg._awayScore + secondLegs[i]._homeScore;
                            // In that example the first-leg away club scored one away goal against
                            // none, so it goes through. If away goals are also level, the
                            // first-leg home team goes through.
                            if (homeTotal == awayTotal)
                            {
                                // Checking away goals
                                if (firstLeg._awayScore > secondLegs[i]._awayScore)
                                {
                                    winners.Add(firstLeg._awayTeam);
                                }
                                else
                                {
                                    winners.Add(firstLeg._homeTeam);
                                }
                            }
                            else if (homeTotal > awayTotal)
                            {
                                winners.Add(firstLeg._homeTeam);
                            }
                            else if (awayTotal > homeTotal)
                            {
                                winners.Add(firstLeg._awayTeam);
                            }
                            else
                            {
                                throw new Exception("Winner not decided in a leg of " + _displayName + " round " + fixture._round.ToString());
                            }
                        }
                        else
                        {
                            throw new Exception("Corresponding first leg doesn't exist in " + _displayName + " round " + fixture._round.ToString());
                        }
                    }

                    // get next round fixtures
                    List<Fixture> nextRoundFixtures = FixtureManager.GetAllFixturesForCompetition("UEFA_2").FindAll(c => c._round == fixture._round + 1).OrderBy(c => c._matchDate).ToList();
                    // Check next round has 2 legs
                    bool twoLeggedRound = false;

                    // For a two-legged round, the next round needs a first and a second leg per
                    // pair, so its fixture count equals the number of winners (for example, 8
                    // winners and 8 fixtures make 4 ties). Otherwise, one fixture per pair is
                    // used.
                    if (nextRoundFixtures.Count == winners.Count)
                    {
                        twoLeggedRound = true;
                    }

                    // Open draw: shuffling pairs the winners at random, with no country
                    // restriction.
                    Utils.Shuffle<Club>(winners);

                    if (twoLeggedRound)
                    {
                        // The first half of the date-sorted fixtures are first legs. The second
                        // half are the return legs, with home and away swapped.
                        int stop = nextRoundFixtures.Count / 2;
                        for (int i = 0; i < stop; i++)
                        {
                            nextRoundFixtures[i]._homeTeam = winners[i * 2];
                            nextRoundFixtures[i]._homeTeamID = nextRoundFixtures[i]._homeTeam.ClubID;
                            nextRoundFixtures[i]._awayTeam = winners[(i * 2) + 1];
                            nextRoundFixtures[i]._awayTeamID = nextRoundFixtures[i]._awayTeam.ClubID;

                            nextRoundFixtures[i + stop]._replay = nextRoundFixtures[i]._gameID;
                            nextRoundFixtures[i + stop]._homeTeam = nextRoundFixtures[i]._awayTeam;
                            nextRoundFixtures[i + stop]._awayTeam = nextRoundFixtures[i]._homeTeam;
                            nextRoundFixtures[i + stop]._homeTeamID = nextRoundFixtures[i]._awayTeam.ClubID;
                            nextRoundFixtures[i + stop]._awayTeamID = nextRoundFixtures[i]._homeTeam.ClubID;
                        }
                        // Counts second legs only, matching the decrement above.
                        _matchesRemaining = stop;
                        _currentRound++;
                    }
                    else
                    {
                        for (int i = 0; i < nextRoundFixtures.Count; i++)
                        {
                            nextRoundFixtures[i]._homeTeam = winners[i * 2];
                            nextRoundFixtures[i]._homeTeamID = nextRoundFixtures[i]._homeTeam.ClubID;
                            nextRoundFixtures[i]._awayTeam = winners[(i * 2) + 1];
                            nextRoundFixtures[i]._awayTeamID = nextRoundFixtures[i]._awayTeam.ClubID;
                        }
                        // The single-leg branch pairs winners[2i] with winners[2i+1], so 2 winners
                        // fill 1 fixture.
                        _matchesRemaining = nextRoundFixtures.Count;
                        _currentRound++;
                    }

                    break;
                }
                break;
            case 6:
                // final
                Debug.Log("Europa Winner is " + fixture.GetWinner().ClubName);
                // Records the winner's ID on the current user, then pays 6,500,000 to the winner
                // and 3,500,000 to the loser through their finance controllers.
                DataManager.Instance.CurrentUser.uefaWinner = fixture.GetWinner().ClubID;
                fixture.GetWinner()._financeController.GrantAwardMoney(6500000);

                fixture.GetLoser()._financeController.GrantAwardMoney(3500000);

                Club myclub = GameController.Instance.GetMyClub();


                // A newspaper headline is queued only when the player's club is not in the final.
                if (fixture.GetWinner() != null && fixture.GetWinner() != myclub && fixture.GetLoser() != myclub)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamWinsCups, fixture.GetWinner().ClubID, fixture._compID);
                }

                // If the player's club won, the cup win is recorded for the current year, a reward
                // and achievements are granted, and the rating prompt is shown. The double
                // requires a league win, and the treble also requires a domestic cup.
                if (fixture.GetWinner() == myclub)
                {
                    DataManager.Instance.CurrentUser.IncreaseCupWins(fixture._compID, DateManager.GetDate().Year);
                    RewardsList.NewReward(Reward.RewardType.WinMajorCup);
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.WinEurpaLeague);
                    if (myclub.HasWonLeague())
                    {
                        AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.WinLeagueAndCupDouble);
                        if (myclub.HasWonDomesticCup())
                        {
                            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.DoTheTreble);
                        }
                    }
                    RateBox.Instance.Show();
                }


                break;
        }

    }

    public int GetCurrentRound()
    {
        return _currentRound;
    }

    /// <summary>
    /// Decides whether a match that ends level continues into extra time. Second legs are judged by
    /// aggregate and away goals; single legs only in the final.
    /// </summary>
    public override bool GoToExtraTime(Fixture fixture)
    {
        if (fixture._replay >= 0)
        {
            // This is second leg
            Fixture firstLeg = FixtureManager.GetAllFixturesForCompetition(fixture._compID).Find(c => c._gameID == fixture._replay);
            // Totals are counted from this fixture's home side: its home goals now plus its away
            // goals in the first leg. Example: 1-1 then 1-1 gives 2 v 2 with one away goal each,
            // so extra time is played. By contrast, 0-0 then 1-1 is decided on away goals and
            // returns false.
            int homeTotal = fixture._homeScore + firstLeg._awayScore;
            int awayTotal = fixture._awayScore + firstLeg._homeScore;
            if (homeTotal == awayTotal)
            {
                if (fixture._awayScore != firstLeg._awayScore)
                {
                    // winner decided on away goals
                    return false;
                }
                else return true;
            }
            else return false;
        }
        else // single leg game in final
        {
            if (fixture._round == 6)
            {
                if (fixture._homeScore == fixture._awayScore)
                    return true;
                return false;
            }
            else
            {
                //Always going to Penalites now
                return false;
            }
        }
    }

    /// <summary>
    /// The result depends only on the round, so every group match and knockout leg before the final
    /// returns the same value.
    /// </summary>
    public override int GetRevenueType(Fixture fixture)
    {
        switch (fixture._round)
        {
            case 6: return 2;  // Final
            default: return 0; // normal game
        }


    }
    /// <summary>
    /// Returns the stored array itself. Sorting after results replaces it with a new array, so a
    /// caller holding an earlier reference keeps the old order, although it shares the same
    /// CupEntry objects.
    /// </summary>
    public CupEntry[] GetGroup(int index)
    {
        return _groups[index];
    }
    /// <summary>
    /// Returns an empty string for every round.
    /// </summary>
    public static string GetRoundName(int round)
    {
        return string.Empty;
    }

}
