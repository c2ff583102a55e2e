/*
 * Builds one season's fixture list: friendlies, domestic-cup-winner against league-champion ties,
 * two continental competitions, domestic cups, league round-robins and league playoffs, all
 * concatenated by GenerateFixtures. Non-league generators place games on fixed week and weekday
 * slots counted from weekOne. They record each used slot, keyed by league ID, in per-week midweek
 * and weekend tables. League scheduling runs last and steps its matchdays past any slot recorded
 * for its own ID, so Reset and every other generator must run before it. Later knockout rounds,
 * continental games and playoffs are created with team IDs of -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the two occupancy tables for one season's scheduling pass. Instance and the two anchor
/// dates are static, so every caller shares them.
/// </summary>
public class FixtureGenerator
{
    /// <summary>
    /// Assigned by the first constructor call only; this class never replaces it afterwards.
    /// </summary>
    public static FixtureGenerator Instance;
    #region Sched
    /// <summary>
    /// Stays on 1 July of the game year, including after Reset. League scheduling measures its
    /// first matchday from this date.
    /// </summary>
    public static DateTime dayOne = new DateTime(DateManager.GetDate().Year, 7, 1);
    /// <summary>
    /// Starts as 1 July here, but Reset moves it to the first Tuesday on or after that day. Every
    /// week number in this class is whole weeks since weekOne, so week index 0 begins on that
    /// Tuesday.
    /// </summary>
    public static DateTime weekOne = new DateTime(DateManager.GetDate().Year, 7, 1);
    #endregion
    /// <summary>
    /// One list per week, indexed by (date - weekOne).Days / 7, for 49 weeks. Each list holds the
    /// league IDs whose Friday-to-Monday slot in that week is taken.
    /// </summary>
    private List<string>[] _weekends = new List<string>[49];
    /// <summary>
    /// Same indexing as _weekends, but for the Tuesday, Wednesday and Thursday of each week.
    /// </summary>
    private List<string>[] _midWeek = new List<string>[49];

    public FixtureGenerator()
    {
        // Only the first instance registers itself and creates the 98 lists. A later instance
        // returns here and leaves its own list slots null.
        if (Instance == null)
            Instance = this;
        else
            return;

        for (int i = 0; i < 49; i++)
        {
            // Lists are created once and reused; Reset clears them rather than replacing them.
            _midWeek[i] = new List<string>();
            _weekends[i] = new List<string>();
        }
    }

    /// <summary>
    /// Must run before any generator. It re-bases both anchor dates on the current game year and
    /// empties every occupancy list, so reservations from an earlier pass cannot block this one.
    /// </summary>
    public void Reset()
    {

        dayOne = new DateTime(DateManager.GetDate().Year, 7, 1);
        // Example: if 1 July falls on a Saturday, the loop below moves weekOne three days forward
        // to the following Tuesday. If 1 July is already a Tuesday, weekOne stays put.
        weekOne = new DateTime(DateManager.GetDate().Year, 7, 1);

        //Find week1
        while (weekOne.DayOfWeek != DayOfWeek.Tuesday)
            weekOne = weekOne.AddDays(1);

        // Relies on the constructor having created all 49 lists in both arrays.
        for (int i = 0; i < 49; i++)
        {
            _midWeek[i].Clear();
            _weekends[i].Clear();
        }
    }

    /// <summary>
    /// Jumps to the Tuesday that starts the 1-based week targetWeek, then walks forward to the
    /// first targetDay, 0 to 6 days later. Example: week 3, Saturday gives weekOne + 14 days (a
    /// Tuesday) + 4 days. The cup, continental, league-playoff and winners-cup code compute dates
    /// the same way inline.
    /// </summary>
    public static DateTime GetGameDateFromTargetDate(TargetDate date)
    {
        DateTime gameDate = weekOne.AddDays((date.targetWeek - 1) * 7);
        // The loop ends within six steps because weekdays cycle every seven days.
        while (gameDate.DayOfWeek != date.targetDay)
        {
            gameDate = gameDate.AddDays(1);
        }

        return gameDate;
    }

    /// <summary>
    /// Shuffles both pots in place, so the caller's lists are reordered, then pairs clubs by
    /// position. The number of fixtures is pot1.Count. pot2 must hold at least that many clubs or
    /// indexing throws, and any extra pot2 clubs get no game. Each fixture gets competition ID "F"
    /// and the round from the target date; _fixtureType is left at its default.
    /// </summary>
    private List<Fixture> GenerateFixturesForFriendlyPots(TargetDate date, List<Club> pot1, List<Club> pot2, out DateTime gameDate)
    {
        // Returned through out so the caller can reserve the round's date once all its pairings
        // are made.
        gameDate = GetGameDateFromTargetDate(date);
        List<Fixture> fixtures = new List<Fixture>();
     
        //Assume the pots both have equal club count
        Utils.Shuffle(pot1);
        Utils.Shuffle(pot2);
        for (int i=0;i< pot1.Count; i++)
        {
            Club home;
            Club away;
            // With int arguments Range returns 0 to 99. Values 51 to 99 (49 of the 100 outcomes)
            // make the pot1 club the home side; otherwise the pot2 club hosts.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                home = pot1[i];
                away = pot2[i];
            }
            else
            {
                home = pot2[i];
                away = pot1[i];
            }

            Fixture fixture = new Fixture();
            fixture._compID = "F";
            // Any pairing that includes a tier-1 club stays on the target day. Other pairings are
            // spread over four consecutive days by position: with a Saturday target, i = 0, 4, 8
            // play Saturday, i = 1 Sunday, i = 2 Monday and i = 3 Tuesday.
            if (home.GetTier() == 1 || away.GetTier() == 1)
            {
                fixture._matchDate = gameDate;
            }
            else
            {
                // i % 4 cycles 0 to 3, so no game is moved more than three days.
                var dayoffset = i % 4;
                fixture._matchDate = gameDate.AddDays(dayoffset);
            }
           
            // The "/" in this custom format is replaced by the current culture's date separator,
            // so the stored string follows the running culture.
            fixture._dateString = fixture._matchDate.ToString("M/d/yyyy");
            fixture._homeTeamID = home.ClubID;
            fixture._homeTeam = home;
            fixture._awayTeamID = away.ClubID;
            fixture._awayTeam = away;
            fixture._replay = -1;
            fixture._round = date.round;
            fixture._played = false;

            fixtures.Add(fixture);
        }

        return fixtures;
    }

    /// <summary>
    /// Schedules three Saturdays of friendlies, from weeks 1 to 3 of the "F" target dates. Each
    /// round makes four pot pairings from league tables plus clubs fetched by ClubID, and feeds
    /// each pairing to GenerateFixturesForFriendlyPots. After a round's four pairings, that
    /// Saturday is marked as a weekend slot for every ID in occupiedLeagueIDs, so league matchdays
    /// avoid it. The pots are fresh lists, so shuffling them leaves the tables returned by
    /// GetLeagueTable in their order.
    /// </summary>
    public List<Fixture> GenerateFriendlies()
    {
        List<Fixture> fixtures = new List<Fixture>();
        // GetTargetDates always returns an array for "F". The null check only matters if the ID
        // passed here changes.
        var dates = GetTargetDates("F");
        if (dates != null)
        {
            #region Get Pot Arrangements
            // Tables are fetched once here and reused by all three rounds below.
            List<Club> epl = CompetitionManager.GetLeague(Country.England, 1).GetLeagueTable();
            List<Club> champ = CompetitionManager.GetLeague(Country.England, 2).GetLeagueTable();
            List<Club> league1 = CompetitionManager.GetLeague(Country.England, 3).GetLeagueTable();
            List<Club> league2 = CompetitionManager.GetLeague(Country.England, 4).GetLeagueTable();
            List<Club> nl = CompetitionManager.GetLeague(Country.England, 5).GetLeagueTable();
            List<Club> npl = CompetitionManager.GetLeague(Country.England, 6).GetLeagueTable();
            List<Club> midn = CompetitionManager.GetLeague(Country.England, 7).GetLeagueTable();
            List<Club> lig1 = CompetitionManager.GetLeague(Country.France, 1).GetLeagueTable();
            List<Club> lig2 = CompetitionManager.GetLeague(Country.France, 2).GetLeagueTable();
            List<Club> natF = CompetitionManager.GetLeague(Country.France, 3).GetLeagueTable();
            List<Club> ita1 = CompetitionManager.GetLeague(Country.Italy, 1).GetLeagueTable();
            List<Club> ita2 = CompetitionManager.GetLeague(Country.Italy, 2).GetLeagueTable();
            List<Club> ita3 = CompetitionManager.GetLeague(Country.Italy, 3).GetLeagueTable();
            List<Club> bun = CompetitionManager.GetLeague(Country.Germany, 1).GetLeagueTable();
            List<Club> bund2 = CompetitionManager.GetLeague(Country.Germany, 2).GetLeagueTable();
            List<Club> liga3 = CompetitionManager.GetLeague(Country.Germany, 3).GetLeagueTable();
            List<Club> laliga = CompetitionManager.GetLeague(Country.Spain, 1).GetLeagueTable();
            List<Club> laliga2 = CompetitionManager.GetLeague(Country.Spain, 2).GetLeagueTable();
            List<Club> laliga3 = CompetitionManager.GetLeague(Country.Spain, 3).GetLeagueTable();
            List<Club> liga1 = CompetitionManager.GetLeague(Country.Portugal, 1).GetLeagueTable();
            List<Club> liga2 = CompetitionManager.GetLeague(Country.Portugal, 2).GetLeagueTable();
            List<Club> spl = CompetitionManager.GetLeague(Country.Scotland, 1).GetLeagueTable();
            List<Club> cham = CompetitionManager.GetLeague(Country.Scotland, 2).GetLeagueTable();
            List<Club> div1 = CompetitionManager.GetLeague(Country.Scotland, 3).GetLeagueTable();
            List<Club> sup = CompetitionManager.GetLeague(Country.Turkey, 1).GetLeagueTable();
            List<Club> erm = CompetitionManager.GetLeague(Country.Turkey, 2).GetLeagueTable();
            List<Club> premier = CompetitionManager.GetLeague(Country.Russia, 1).GetLeagueTable();
            List<Club> fnl = CompetitionManager.GetLeague(Country.Russia, 2).GetLeagueTable();
            List<Club> epred = CompetitionManager.GetLeague(Country.Netherlands, 1).GetLeagueTable();
            List<Club> njiera = CompetitionManager.GetLeague(Country.Netherlands, 2).GetLeagueTable();
            List<Club> argPrim = CompetitionManager.GetLeague(Country.Argentina, 1).GetLeagueTable();
            List<Club> argNational = CompetitionManager.GetLeague(Country.Argentina, 2).GetLeagueTable();
            List<Club> braser = CompetitionManager.GetLeague(Country.Brazil, 1).GetLeagueTable();
            List<Club> brases = CompetitionManager.GetLeague(Country.Brazil, 2).GetLeagueTable();
            List<Club> mexes = CompetitionManager.GetLeague(Country.Mexico, 1).GetLeagueTable();
            List<Club> MexPrim = CompetitionManager.GetLeague(Country.Mexico, 2).GetLeagueTable();
            List<Club> MLS = CompetitionManager.GetLeague(Country.US, 1).GetLeagueTable();
            List<Club> USL = CompetitionManager.GetLeague(Country.US, 2).GetLeagueTable();

            // Reused for every pairing; each pairing clears both pots before refilling, because
            // AddRange appends.
            List<Club> pot1 = new List<Club>();
            List<Club> pot2 = new List<Club>();
            #endregion

            DateTime date;
            // League IDs blocked on each friendly Saturday. A league whose _compID is not in this
            // array can still be given those weekends.
            string[] occupiedLeagueIDs = new string[] { "E_1", "E_2", "E_3", "E_4", "E_5", "E_6", "E_7", "F_1", "F_2", "F_3", "G_1", "G_2", "G_3", "I_1", "I_2", "I_3", "N_1", "N_2", "R_1", "R_2", "S_1", "S_2", "S_3", "T_1", "T_2", "P_1", "P_2", "SC1", "SC2", "SC3", "A_1", "A_2", "B_1", "B_2", "M_1", "M_2", "U_1", "U_2" };

            #region Round 1 Friendlies
            //Pot1
            pot1.AddRange(epl);
            pot1.AddRange(league1);
            pot1.AddRange(nl);
            pot1.AddRange(midn);
            pot1.AddRange(cham);

            //Pot2
            pot2.AddRange(champ);
            pot2.AddRange(league2);
            pot2.AddRange(npl);
            pot2.AddRange(spl);
            pot2.AddRange(div1);
            // Clubs outside the fetched tables join by ClubID. Pairing takes pot1.Count as the
            // game count, so these additions count toward the equal pot sizes the pairing relies
            // on.
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 2454));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 2519));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 768));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 10600));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 326));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 445));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 444));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 374));

            //Generate Fixtures
            List<Fixture> tmp = GenerateFixturesForFriendlyPots(dates[0], pot1, pot2, out date);
            // All four pairings of a round pass dates[0], so every out date returned in this round
            // is the same Saturday.
            fixtures.AddRange(tmp);

            // Emptied so the next pairing starts from empty pots.
            pot1.Clear();
            pot2.Clear();

            //Pot1
            pot1.AddRange(bun);
            pot1.AddRange(bund2);
            pot1.AddRange(natF);
            pot1.AddRange(epred);
            pot1.AddRange(liga1);
            pot1.AddRange(ita1);
            pot1.AddRange(ita2);
            pot1.AddRange(laliga2);
            // These ID-selected clubs go into pot1 for this pairing, unlike the round-1 English
            // group, where the extras go into pot2.
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 385));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 88));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 373));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 10291));

            //Pot2
            pot2.AddRange(lig1);
            pot2.AddRange(lig2);
            pot2.AddRange(liga3);
            pot2.AddRange(njiera);
            pot2.AddRange(liga2);
            pot2.AddRange(ita3);
            pot2.AddRange(laliga);
            pot2.AddRange(laliga3);

            //Generate Fixtures
            tmp = GenerateFixturesForFriendlyPots(dates[0], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Pot1
            pot1.AddRange(USL);
            pot1.AddRange(argPrim);
            pot1.AddRange(mexes);
            pot1.AddRange(braser);
            // This pairing draws on the American leagues; its extra clubs are fixed ClubIDs like
            // the others.
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 5379));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 606));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 263));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 495));


            pot2.AddRange(MexPrim);
            pot2.AddRange(brases);
            pot2.AddRange(argNational);
            pot2.AddRange(MLS);
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 338));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 785));

            //Generate Fixtures
            tmp = GenerateFixturesForFriendlyPots(dates[0], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Pot1
            pot1.AddRange(sup);
            pot1.AddRange(premier);

            // This pairing combines two leagues' full tables with hand-picked clubs on both sides.
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 230));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 309));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 362));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 134));

            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 75));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 346));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 460));

            pot2.AddRange(erm);
            pot2.AddRange(fnl);

            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 423));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 296));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 138));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 56));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 188));

            //Generate Fixtures
            tmp = GenerateFixturesForFriendlyPots(dates[0], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Mid Round Occupied Dates
            AddOccupiedDate(date, occupiedLeagueIDs);
            #endregion

            #region Round 2 Friendlies

            //Pot1
            pot1.AddRange(epl);
            // Round 2 repeats round 1's groupings with a fresh shuffle. Some hand-added clubs
            // differ: 785 moves to pot1 in the American group, and 263, 495 and 460 change places
            // in the last group.
            pot1.AddRange(league1);
            pot1.AddRange(nl);
            pot1.AddRange(midn);
            pot1.AddRange(cham);

            pot2.AddRange(champ);
            pot2.AddRange(league2);
            pot2.AddRange(npl);
            pot2.AddRange(spl);
            pot2.AddRange(div1);
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 2454));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 2519));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 768));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 10600));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 326));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 445));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 444));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 374));

            // Uses dates[1], the Saturday of week 2.
            tmp = GenerateFixturesForFriendlyPots(dates[1], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Pot 1
            pot1.AddRange(bun);
            pot1.AddRange(bund2);
            pot1.AddRange(natF);
            pot1.AddRange(epred);
            pot1.AddRange(liga1);
            pot1.AddRange(ita1);
            pot1.AddRange(ita2);
            pot1.AddRange(laliga2);
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 385));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 88));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 373));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 10291));

            //Pot2
            pot2.AddRange(lig1);
            pot2.AddRange(lig2);
            pot2.AddRange(liga3);
            pot2.AddRange(njiera);
            pot2.AddRange(liga2);
            pot2.AddRange(ita3);
            pot2.AddRange(laliga);
            pot2.AddRange(laliga3);

            // Same date as the other round-2 pairings, so the final out date is again the round's
            // Saturday.
            tmp = GenerateFixturesForFriendlyPots(dates[1], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Pot1
            pot1.AddRange(USL);
            pot1.AddRange(argPrim);
            pot1.AddRange(mexes);
            pot1.AddRange(braser);
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 5379));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 606));
            // In round 2, 785 joins pot1 here, while 263 and 495 move to the last group's pot1.
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 785));


            pot2.AddRange(MexPrim);
            pot2.AddRange(brases);
            pot2.AddRange(MLS);
            pot2.AddRange(argNational);
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 338));


            //Generate Fixtures
            tmp = GenerateFixturesForFriendlyPots(dates[1], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Pot1
            pot1.AddRange(sup);
            pot1.AddRange(premier);

            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 230));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 309));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 362));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 134));

            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 75));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 346));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 263));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 495));

            pot2.AddRange(erm);
            pot2.AddRange(fnl);

            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 423));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 296));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 138));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 56));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 188));
            // In round 2, 460 sits in pot2, where round 1 had it in pot1.
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 460));

            //Generate Fixtures
            tmp = GenerateFixturesForFriendlyPots(dates[1], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();


            //Mid Round Occupied Dates
            AddOccupiedDate(date, occupiedLeagueIDs);
            #endregion

            #region Round 3 Friendlies

            //Pot1
            pot1.AddRange(epl);
            // Round 3 regroups by level across countries instead of by region: top flights against
            // top flights first, then second and third tiers.
            pot1.AddRange(bun);
            pot1.AddRange(laliga);
            pot1.AddRange(liga1);
            pot1.AddRange(spl);
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 385));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 88));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 373));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 374));

            //Pot2
            pot2.AddRange(lig1);
            pot2.AddRange(ita1);
            pot2.AddRange(sup);
            pot2.AddRange(premier);
            pot2.AddRange(epred);

            // Uses dates[2], the Saturday of week 3.
            tmp = GenerateFixturesForFriendlyPots(dates[2], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Pot1
            pot1.AddRange(bund2);
            pot1.AddRange(laliga2);
            pot1.AddRange(njiera);
            pot1.AddRange(ita2);
            pot1.AddRange(laliga3);
            pot1.AddRange(liga3);

            //Pot2
            pot2.AddRange(lig2);
            pot2.AddRange(erm);
            pot2.AddRange(ita3);
            pot2.AddRange(fnl);
            pot2.AddRange(natF);
            pot2.AddRange(liga2);
            // Clubs fetched by ClubID fill out pot2 against pot1's six full tables.
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 362));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 134));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 230));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 309));

            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 263));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 495));

            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 75));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 346));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 409));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 303));

            tmp = GenerateFixturesForFriendlyPots(dates[2], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Pot1
            pot1.AddRange(USL);
            pot1.AddRange(argPrim);
            pot1.AddRange(mexes);
            pot1.AddRange(braser);
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 5379));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 606));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 785));

            pot2.AddRange(MexPrim);
            pot2.AddRange(brases);
            pot2.AddRange(argNational);
            pot2.AddRange(MLS);
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 338));

            tmp = GenerateFixturesForFriendlyPots(dates[2], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();



            //Pot1
            pot1.AddRange(npl);
            // The last round-3 pairing keeps the English and Scottish lower leagues together.
            pot1.AddRange(nl);
            pot1.AddRange(league1);
            pot1.AddRange(div1);
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 2454));
            pot1.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 2519));


            //Pot2
            pot2.AddRange(midn);
            pot2.AddRange(league2);
            pot2.AddRange(champ);
            pot2.AddRange(cham);
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 768));
            pot2.Add(DataManager.Instance.Clubs.Find(c => c.ClubID == 10600));


            //Generate Fixtures
            tmp = GenerateFixturesForFriendlyPots(dates[2], pot1, pot2, out date);
            fixtures.AddRange(tmp);

            pot1.Clear();
            pot2.Clear();

            //Mid Round Occupied Dates
            AddOccupiedDate(date, occupiedLeagueIDs);
            #endregion
        }
        // The list is empty only when no target dates were found.
        return fixtures;
    }

    /// <summary>
    /// Builds every round of one cup. Before any fixture is made, each round reserves its dates for
    /// its participating leagues. Round 1 draws real clubs from the _addParticipants rules,
    /// shuffles them and pairs neighbours. Every later round gets one blank fixture per match, with
    /// team IDs of -1. Two-leg rounds add a reversed second fixture per match. Cups only add to the
    /// occupancy tables and never check them.
    /// </summary>
    public List<Fixture> GenerateFixturesForCup(CupData cup)
    {
        // Holds the second-leg date of the latest TwoLeg round. It is read only when the current
        // round is TwoLeg, and that case assigns it first, so the DateTime.Now start value never
        // reaches a fixture.
        DateTime twoLegSecondDate = DateTime.Now;
        List<Fixture> cupFixtures = new List<Fixture>();

        // Rounds are numbered from 1 up to GetRoundCount, inclusive.
        for (int i = 1; i <= cup.GetRoundCount(); i++)
        {
            var round = cup.GetRound(i);

            // Same week-then-weekday walk as GetGameDateFromTargetDate, applied to the round's
            // first target date.
            var mainTargetDate = weekOne.AddDays((round._targetDates[0].targetWeek - 1) * 7);
            while (mainTargetDate.DayOfWeek != round._targetDates[0].targetDay)
            {
                mainTargetDate = mainTargetDate.AddDays(1);
            }
            #region Prepare for generation
            // Reservations use the round's _participatingLeagues as the league IDs to block.
            switch (round._roundType)
            {
                case CupData.RoundType.ReplayOnDraw:
                    // ReplayOnDraw also blocks the date three days later. No replay fixture is
                    // created here. Example: a Saturday at weekOne + 7k + 4 gives weekOne + 7(k +
                    // 1), the next week's Tuesday, so the midweek slot of the following week index
                    // is blocked. A Tuesday gives that week's Friday, a weekend slot.
                    AddOccupiedDate(mainTargetDate, round._participatingLeagues);
                    AddOccupiedDate(mainTargetDate.AddDays(3), round._participatingLeagues);
                    break;
                case CupData.RoundType.TwoLeg:
                    AddOccupiedDate(mainTargetDate, round._participatingLeagues);
                    // The second leg comes from _targetDates[1], so a TwoLeg round needs at least
                    // two target dates.
                    twoLegSecondDate = weekOne.AddDays((round._targetDates[1].targetWeek - 1) * 7);
                    while (twoLegSecondDate.DayOfWeek != round._targetDates[1].targetDay)
                    {
                        twoLegSecondDate = twoLegSecondDate.AddDays(1);
                    }
                    AddOccupiedDate(twoLegSecondDate, round._participatingLeagues);
                    break;
                case CupData.RoundType.OneLeg:
                    AddOccupiedDate(mainTargetDate, round._participatingLeagues);
                    break;
            }
            #endregion

            #region First Round
            List<Club> clubs = new List<Club>();
            List<Club> tmp = new List<Club>();

            // Real clubs are placed only when _roundIndex is 1; the choice rests on that field,
            // not on the loop counter i.
            if (round._roundIndex == 1)//First round
            {
                //Add extra clubs especially the ones that dont play in the league
                if (round._addParticipants.Length > 0)
                {
                    for (int z = 0; z < round._addParticipants.Length; z++)
                    {
                        // Each participant rule selects tier-_tier clubs of one _country and takes
                        // _count of them.
                        switch (round._addParticipants[z]._rankPref)
                        {
                            case CupData.RankPref.Bottom:

                                // Bottom sorts by _lastSeasonRank descending and takes the first
                                // _count, that is the worst-ranked clubs. GetRange throws
                                // ArgumentException if fewer than _count clubs match.
                                clubs.AddRange(DataManager.Instance.Clubs.FindAll(c => c.Country == round._addParticipants[z]._country && c.GetTier() == round._addParticipants[z]._tier).OrderByDescending(c => c._lastSeasonRank).ToList().GetRange(0, round._addParticipants[z]._count));

                                break;
                            case CupData.RankPref.Top:
                                // Top sorts ascending, so the best-ranked _count clubs are taken.
                                // The same ArgumentException applies when too few clubs match.
                                clubs.AddRange(DataManager.Instance.Clubs.FindAll(c => c.Country == round._addParticipants[z]._country && c.GetTier() == round._addParticipants[z]._tier).OrderBy(c => c._lastSeasonRank).ToList().GetRange(0, round._addParticipants[z]._count));

                                break;

                            case CupData.RankPref.Random:

                                // FindAll returns a new list, so this shuffle leaves
                                // DataManager.Instance.Clubs in its order.
                                tmp = DataManager.Instance.Clubs.FindAll(c => c.Country == round._addParticipants[z]._country && c.GetTier() == round._addParticipants[z]._tier);
                                Utils.Shuffle(tmp);
                                clubs.AddRange(tmp.GetRange(0, round._addParticipants[z]._count));

                                break;
                        }
                    }
                }


                // After the shuffle, match k pairs clubs[2k] at home with clubs[2k + 1]. At least
                // 2 × matchCount clubs are needed or indexing throws; clubs beyond that get no
                // fixture.
                Utils.Shuffle(clubs);

                Fixture fixture = new Fixture();
                Fixture secondFixture = new Fixture();
                for (int k = 0; k < round._targetDates[0].matchCount; k++)
                {
                    fixture = new Fixture();
                    fixture._fixtureType = FixtureType.DomCup;
                    fixture._compID = cup._compID;
                    fixture._matchDate = mainTargetDate;
                    fixture._dateString = fixture._matchDate.ToString("M/d/yyyy");
                    fixture._homeTeam = clubs[k * 2];
                    fixture._awayTeam = clubs[(k * 2) + 1];
                    fixture._homeTeamID = fixture._homeTeam.ClubID;
                    fixture._awayTeamID = fixture._awayTeam.ClubID;
                    fixture._replay = -1;
                    // Round 1 takes its round number from the target date, while later rounds use
                    // _roundIndex.
                    fixture._round = round._targetDates[0].round;
                    fixture._played = false;

                    cupFixtures.Add(fixture);

                    // The second leg swaps home and away and is set on twoLegSecondDate, with the
                    // same round number as the first leg.
                    if (round._roundType == CupData.RoundType.TwoLeg)
                    {
                        secondFixture = new Fixture();
                        secondFixture._fixtureType = FixtureType.DomCup;
                        secondFixture._compID = cup._compID;
                        secondFixture._matchDate = twoLegSecondDate;
                        secondFixture._dateString = secondFixture._matchDate.ToString("M/d/yyyy");
                        secondFixture._homeTeam = fixture._awayTeam;
                        secondFixture._awayTeam = fixture._homeTeam;
                        secondFixture._homeTeamID = secondFixture._homeTeam.ClubID;
                        secondFixture._awayTeamID = secondFixture._awayTeam.ClubID;
                        secondFixture._replay = -1;
                        secondFixture._round = fixture._round;
                        secondFixture._played = false;

                        cupFixtures.Add(secondFixture);
                    }
                }
            }
            #endregion

            #region Not First Round

            //No participants, needs blank fixtures for each round
            else
            {
                // Later rounds are placeholders: team IDs of -1 and no team references set, one
                // per match, or two for a TwoLeg round.
                Fixture fixture = new Fixture();
                Fixture secondFixture = new Fixture();

                for (int k = 0; k < round._targetDates[0].matchCount; k++)
                {
                    fixture = new Fixture();
                    fixture._fixtureType = FixtureType.DomCup;
                    fixture._compID = cup._compID;
                    fixture._matchDate = mainTargetDate;
                    fixture._dateString = fixture._matchDate.ToString("M/d/yyyy");
                    fixture._homeTeamID = -1;
                    fixture._awayTeamID = -1;
                    fixture._replay = -1;
                    // _roundIndex is cast to byte, unlike round 1, which uses the target date's
                    // round.
                    fixture._round = (byte)round._roundIndex;
                    fixture._played = false;

                    cupFixtures.Add(fixture);

                    if (round._roundType == CupData.RoundType.TwoLeg)
                    {
                        secondFixture = new Fixture();
                        secondFixture._fixtureType = FixtureType.DomCup;
                        secondFixture._compID = cup._compID;
                        secondFixture._matchDate = twoLegSecondDate;
                        secondFixture._dateString = secondFixture._matchDate.ToString("M/d/yyyy");
                        secondFixture._homeTeamID = -1;
                        secondFixture._awayTeamID = -1;
                        secondFixture._replay = -1;
                        secondFixture._round = fixture._round;
                        secondFixture._played = false;

                        cupFixtures.Add(secondFixture);
                    }
                }
            }

            #endregion
        }

        return cupFixtures;
    }

    /// <summary>
    /// The order matters. Reset clears occupancy, then friendlies, winners cups, both continental
    /// competitions and domestic cups reserve their slots. Leagues come last so their matchdays can
    /// step around those slots. The returned list is in generation order, not date order.
    /// </summary>
    public List<Fixture> GenerateFixtures(bool firstSeason)
    {
        Reset();

        List<Fixture> allFixtures = new List<Fixture>();

        allFixtures.AddRange(GenerateFriendlies());

        //WINNERS CUP
        allFixtures.AddRange(GenerateWinnersCups());

        //CHAMPIONS LEAGUE
        allFixtures.AddRange(GenerateChampionsLeagueFixtures());

        //EURO
        allFixtures.AddRange(GenerateEuropaFixtures());

        //CUPS
        allFixtures.AddRange(GenerateCupFixtures());

        //LEAGUES
        allFixtures.AddRange(GenerateLeagueFixtures());

        return allFixtures;
    }

    /// <summary>
    /// The week number, counted from weekOne, at or beyond which league date stepping wraps back.
    /// Tier 1 may use weeks up to 44, tiers 2 to 4 up to 43, and tier 5 or any other value up to
    /// 42.
    /// </summary>
    int GetLeagueDuration(int tier)
    {
        switch (tier)
        {
            case 1:
                return 45;//Top Flight
            case 2:
                return 44;
            case 3:
                return 44;
            case 4:
                return 44;
            case 5:
                return 43;
            default:
                return 43;
        }
    }

    /// <summary>
    /// Creates matchCount blank fixtures, with team IDs of -1, on each of the 17 "UEFA_1" dates.
    /// Each date is blocked for the top divisions listed below.
    /// </summary>
    private List<Fixture> GenerateChampionsLeagueFixtures()
    {
        List<Fixture> licFixtures = new List<Fixture>();
        var dates = GetTargetDates("UEFA_1");
        DateTime gameDate;
        // Only these top-division IDs are blocked, so lower leagues may still play on continental
        // dates.
        var occupied = new string[] { "E_1", "F_1", "G_1", "I_1", "N_1", "P_1", "R_1", "SC1", "S_1", "T_1" };

        var seeds = GenerateMatchSeeds(4, 2);

        for (int i = 0; i < dates.Length; i++)
        {
            // Week-then-weekday walk from weekOne, as in GetGameDateFromTargetDate.
            gameDate = weekOne.AddDays((dates[i].targetWeek - 1) * 7);
            while (gameDate.DayOfWeek != dates[i].targetDay)
            {
                gameDate = gameDate.AddDays(1);
            }
            for (int j = 0; j < dates[i].matchCount; j++)
            {
                Fixture fixture = new Fixture();
                fixture._compID = "UEFA_1";
                fixture._fixtureType = FixtureType.Champs;
                fixture._matchDate = gameDate;
                fixture._dateString = gameDate.ToString("M/d/yyyy");
                fixture._homeTeamID = -1;
                fixture._awayTeamID = -1;
                fixture._round = dates[i].round;
                fixture._played = false;
                fixture._replay = -1;

                licFixtures.Add(fixture);
                // Called once per fixture, but AddOccupiedDate skips IDs already present, so the
                // repeats change nothing. A date with matchCount 0 reserves no slot.
                AddOccupiedDate(gameDate, occupied);
            }
        }
        return licFixtures;
    }

    /// <summary>
    /// Same procedure as the Champions League method, over the 15 Thursday dates of "UEFA_2", with
    /// fixture type Euro.
    /// </summary>
    private List<Fixture> GenerateEuropaFixtures()
    {
        List<Fixture> euroFixtures = new List<Fixture>();
        var dates = GetTargetDates("UEFA_2");
        DateTime gameDate;
        var occupied = new string[] { "E_1", "F_1", "G_1", "I_1", "N_1", "P_1", "R_1", "SC1", "S_1", "T_1" };

        var seeds = GenerateMatchSeeds(4, 2);

        for (int i = 0; i < dates.Length; i++)
        {
            gameDate = weekOne.AddDays((dates[i].targetWeek - 1) * 7);
            while (gameDate.DayOfWeek != dates[i].targetDay)
            {
                gameDate = gameDate.AddDays(1);
            }

            for (int j = 0; j < dates[i].matchCount; j++)
            {
                Fixture fixture = new Fixture();
                fixture._compID = "UEFA_2";
                fixture._fixtureType = FixtureType.Euro;
                fixture._matchDate = gameDate;
                fixture._dateString = gameDate.ToString("M/d/yyyy");
                fixture._homeTeamID = -1;
                fixture._awayTeamID = -1;
                fixture._round = dates[i].round;
                fixture._played = false;
                fixture._replay = -1;

                euroFixtures.Add(fixture);
                // Thursday is in the midweek bucket, so these reservations block midweek slots
                // only.
                AddOccupiedDate(gameDate, occupied);
            }
        }
        return euroFixtures;
    }

    /// <summary>
    /// For each of eleven countries, pairs the club recorded as that country's domestic cup winner,
    /// at home, with last season's tier-1 league winner. If those are the same club, the runner-up
    /// is used instead. A tie is created only when both clubs are found. All ties fall on one
    /// Thursday and reserve no occupancy slot.
    /// </summary>
    private List<Fixture> GenerateWinnersCups()
    {
        List<Fixture> fixtures = new List<Fixture>();

        Club leagueWinner = null;
        Club globalWinner = null;
        // weekOne is a Tuesday, so +35 days is the Tuesday of week index 5. The loop then adds two
        // days, giving the Thursday 37 days after weekOne.
        DateTime gameDate = weekOne.AddDays(35);
        while (gameDate.DayOfWeek != DayOfWeek.Thursday)
        {
            gameDate = gameDate.AddDays(1);
        }

        // -1 means no winner is recorded for that cup key. leagueWinner then stays null and this
        // country's tie is skipped.
        int winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("A_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        // FirstOrDefault gives null when no tier-1 club of the country has _lastSeasonRank 1.
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Argentina && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Argentina && c.GetTier() == 1 && c._lastSeasonRank == 2);

        // Both must be non-null. The equality check above also runs when both are null, but no
        // fixture follows in that case.
        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            // Each country's tie has its own two-letter competition ID, used in place of a league
            // ID.
            tmp._compID = "AS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        //SA
        leagueWinner = null;
        // Both are reset because leagueWinner is assigned only when an ID was found. Without the
        // reset, the previous country's club would carry over into this check.
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("B_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Brazil && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Brazil && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "BS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        //UK
        leagueWinner = null;
        globalWinner = null;
        // Same steps for England, with cup key "E_1C" and competition ID "ES".
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("E_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.England && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.England && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "ES";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        leagueWinner = null;
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("F_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.France && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.France && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "FS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        leagueWinner = null;
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("G_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Germany && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Germany && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "GS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        leagueWinner = null;
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("I_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Italy && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Italy && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "IS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        //ND
        leagueWinner = null;
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("N_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Netherlands && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Netherlands && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "NS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        //PP
        leagueWinner = null;
        globalWinner = null;
        // Same steps for Portugal, with cup key "P_1C" and competition ID "PS".
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("P_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Portugal && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Portugal && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "PS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        //RP
        leagueWinner = null;
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("R_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Russia && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Russia && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "RS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        //SP
        leagueWinner = null;
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("S_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Spain && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Spain && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "SS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }
        //TP
        leagueWinner = null;
        globalWinner = null;
        winnerID = DataManager.Instance.CurrentUser.GetDomCupWinner("T_1C");
        if (winnerID != -1)
        {
            leagueWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == winnerID);
        }
        globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Turkey && c.GetTier() == 1 && c._lastSeasonRank == 1);

        //Make sure this team isnt the real league winner if so make second place the opponent
        if (leagueWinner == globalWinner)
            globalWinner = DataManager.Instance.Clubs.FirstOrDefault(c => c.Country == Country.Turkey && c.GetTier() == 1 && c._lastSeasonRank == 2);

        if (leagueWinner != null && globalWinner != null)
        {
            Fixture tmp = new Fixture();
            tmp._compID = "TS";
            tmp._fixtureType = FixtureType.WinnersCup;
            tmp._matchDate = gameDate;
            tmp._dateString = gameDate.ToString("M/d/yyyy");
            tmp._homeTeam = leagueWinner;
            tmp._awayTeam = globalWinner;
            tmp._homeTeamID = leagueWinner.ClubID;
            tmp._awayTeamID = globalWinner.ClubID;
            tmp._round = 1;
            tmp._played = false;
            tmp._replay = -1;

            fixtures.Add(tmp);
        }

        // At most eleven fixtures, one per country, all on the same Thursday.
        return fixtures;
    }

    /// <summary>
    /// CompetitionManager.ResetCups runs first, then each cup in CompetitionManager.Cups is
    /// scheduled in list order, and the fixtures are concatenated.
    /// </summary>
    private List<Fixture> GenerateCupFixtures()
    {
        CompetitionManager.ResetCups();

        List<Fixture> cupFixtures = new List<Fixture>();

        for (int i = 0; i < CompetitionManager.Cups.Count; i++)
        {
            cupFixtures.AddRange(GenerateFixturesForCup(CompetitionManager.Cups[i]));
        }

        return cupFixtures;
    }

    /// <summary>
    /// For each league, shuffles the team list, builds round-robin seeds and collects one date per
    /// matchday, stepping past slots reserved for the league's _compID. It then turns seed pairs
    /// into fixtures and appends any playoff placeholders. Dates are sorted, so seed k always uses
    /// the k-th earliest date.
    /// </summary>
    private List<Fixture> GenerateLeagueFixtures()
    {
        List<Fixture> fixtures = new List<Fixture>();

        for (int i = 0; i < CompetitionManager.Leagues.Count; i++)
        {
            var league = CompetitionManager.Leagues[i];
            var teamList = league.GetLeagueTable();
            // The shuffle runs on the list returned by GetLeagueTable, so a club's seed index is
            // random each season.
            Utils.Shuffle(teamList);

            int[][][] matchSeeds;
            // Scottish leagues meet four times, others twice. Example: 12 Scottish clubs give 11 ×
            // 4 = 44 matchdays, and 20 clubs elsewhere give 19 × 2 = 38.
            if (league._country == Country.Scotland)
                matchSeeds = GenerateMatchSeeds(teamList.Count, 4);
            else
                matchSeeds = GenerateMatchSeeds(teamList.Count);

            #region Prepare Dates
            // The first matchday is the first Saturday on or after dayOne + 32 days.
            DateTime gameDate = dayOne.AddDays(32);
            while (gameDate.DayOfWeek != DayOfWeek.Saturday)
                gameDate = gameDate.AddDays(1);

            // Three days after that Saturday, so sundayOne is always a Tuesday. Stepping wraps
            // back to it, or to three weeks after it, once the season limit is reached.
            DateTime sundayOne = gameDate.AddDays(3);

            List<DateTime> dates = new List<DateTime>();
            // weeksFwd counts wraps; containsMidWeek records that the fixed midweek dates below
            // were added.
            int weeksFwd = 0;
            bool containsMidWeek = false;

            // The first Saturday is used as it stands; only later dates pass through
            // IsDateOccupied.
            dates.Add(gameDate);
            while (dates.Count < matchSeeds.Length)
            {
                // Saturdays step a week at a time. Once a wrap lands on a Tuesday, dates step a
                // fortnight at a time.
                if (gameDate.DayOfWeek == DayOfWeek.Saturday)
                {
                    gameDate = gameDate.AddDays(7);
                    // Example for tier 1 (limit 45): a Saturday that steps into week 45 jumps to
                    // sundayOne + 21, a Tuesday. Later Tuesdays step 14 days, and crossing the
                    // limit again resets to sundayOne. Each wrap adds one to weeksFwd.
                    if ((gameDate.Subtract(weekOne).Days / 7) >= GetLeagueDuration(league._tier))
                    {
                        gameDate = sundayOne.AddDays(21);
                        weeksFwd += 1;
                    }
                }
                else
                {
                    gameDate = gameDate.AddDays(14);
                    if ((gameDate.Subtract(weekOne).Days / 7) >= GetLeagueDuration(league._tier))
                    {
                        gameDate = sundayOne;
                        weeksFwd += 1;
                    }
                }

                // Keeps stepping with the same rules while this league's ID is reserved in the
                // date's week bucket. Wraps made here also count toward weeksFwd.
                while (IsDateOccupied(gameDate, league._compID))
                {
                    if (gameDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        gameDate = gameDate.AddDays(7);
                        if ((gameDate.Subtract(weekOne).Days / 7) >= GetLeagueDuration(league._tier))
                        {
                            gameDate = sundayOne.AddDays(21);
                            weeksFwd += 1;

                        }
                    }
                    else
                    {
                        gameDate = gameDate.AddDays(14);
                        if ((gameDate.Subtract(weekOne).Days / 7) >= GetLeagueDuration(league._tier))
                        {
                            gameDate = sundayOne;
                            weeksFwd += 1;
                        }
                    }

                }

                // After a third wrap, up to ten fixed dates are appended: sundayOne + 7 (a
                // Tuesday) and nine weekOne offsets. The offsets are all Thursdays, in weeks 11,
                // 13, 15, 18, 23, 27, 32, 36 and 41 (for example 79 = 11 × 7 + 2). Each add is
                // checked against the needed count, and break leaves the outer while. These dates
                // skip the occupancy check. weeksFwd is not reset, so any later pass that still
                // needs dates appends the list again.
                if (weeksFwd > 2)
                {
                    if (dates.Count >= matchSeeds.Length)
                        break;

                    dates.Add(sundayOne.AddDays(7));
                    if (dates.Count >= matchSeeds.Length)
                        break;
                    dates.Add(weekOne.AddDays(79));
                    containsMidWeek = true;

                    if (dates.Count >= matchSeeds.Length)
                        break;
                    dates.Add(weekOne.AddDays(128));
                    if (dates.Count >= matchSeeds.Length)
                        break;
                    dates.Add(weekOne.AddDays(191));
                    if (dates.Count >= matchSeeds.Length)
                        break;
                    dates.Add(weekOne.AddDays(254));


                    if (dates.Count >= matchSeeds.Length)
                        break;

                    dates.Add(weekOne.AddDays(93));
                    if (dates.Count >= matchSeeds.Length)
                        break;
                    dates.Add(weekOne.AddDays(163));
                    if (dates.Count >= matchSeeds.Length)
                        break;
                    dates.Add(weekOne.AddDays(226));

                    if (dates.Count >= matchSeeds.Length)
                        break;

                    dates.Add(weekOne.AddDays(107));
                    if (dates.Count >= matchSeeds.Length)
                        break;
                    dates.Add(weekOne.AddDays(289));
                }

                // Added after each step. The while condition stops once dates has at least one
                // entry per matchday.
                dates.Add(gameDate);
            }

            // Sorted ascending, so the fixed midweek dates interleave with the stepped ones in
            // calendar order.
            dates.Sort((a, b) =>
            {
                return a.CompareTo(b);
            });
            #endregion

            #region Create Fixture
            // Seed k uses dates[k]; there are as many seeds as matchdays, and dates holds at least
            // that many.
            int seedIndex = 0;
            for (seedIndex = 0; seedIndex < matchSeeds.Length; seedIndex++)
            {
                for (int i1 = 0; i1 < matchSeeds[seedIndex].Length; i1++)
                {
                    // Skips pairs that use the padding index added for an odd team count. Example:
                    // 19 clubs are padded to 20, and any pair containing index 19 is that round's
                    // bye.
                    if (matchSeeds[seedIndex][i1][0] < teamList.Count && matchSeeds[seedIndex][i1][1] < teamList.Count)
                    {
                        Fixture fixture = new Fixture();
                        fixture._fixtureType = FixtureType.League;
                        fixture._compID = league._compID;

                        // On the final matchday every game is played on the same date, with no
                        // split across two days.
                        if (seedIndex == matchSeeds.Length - 1)
                            fixture._matchDate = dates[seedIndex];
                        else
                        {
                            bool assigned = false;

                            // A Tuesday keeps all its games on that day only when the fixed list
                            // was added and the date's week number is one of those listed below.
                            if (dates[seedIndex].DayOfWeek == DayOfWeek.Tuesday)
                            {
                                if (containsMidWeek)
                                {
                                    int weeksFromStart = (dates[seedIndex].Subtract(weekOne).Days / 7);
                                    switch (weeksFromStart)
                                    {

                                        case 11:
                                        case 13:
                                        case 15:
                                        case 18:
                                        case 23:
                                        case 27:
                                        case 32:
                                        case 36:
                                        case 41:
                                            fixture._matchDate = dates[seedIndex];
                                            assigned = true;
                                            break;
                                    }
                                }
                            }

                            // Any Thursday keeps all its games on that day once the fixed list has
                            // been added.
                            if (containsMidWeek && !assigned)
                            {
                                if (dates[seedIndex].DayOfWeek == DayOfWeek.Thursday)
                                {
                                    fixture._matchDate = dates[seedIndex];
                                    assigned = true;
                                }
                            }

                            if (!assigned)
                            {
                                // Otherwise odd pair indexes play on the date and even ones the
                                // next day. Example: on a Saturday, pairs 1, 3, 5… play Saturday
                                // and pairs 0, 2, 4… play Sunday. An unmatched Tuesday splits
                                // Tuesday and Wednesday in the same way.
                                if (i1 % 2 == 1)
                                {
                                    fixture._matchDate = dates[seedIndex];

                                }
                                else
                                {
                                    fixture._matchDate = dates[seedIndex].AddDays(1);
                                }
                            }
                        }
                        fixture._dateString = fixture._matchDate.ToString("M/d/yyyy");

                        // Seed values are indexes into the shuffled teamList; position 0 is home,
                        // position 1 is away.
                        fixture._homeTeam = teamList[matchSeeds[seedIndex][i1][0]];
                        fixture._homeTeamID = fixture._homeTeam.ClubID;
                        fixture._awayTeam = teamList[matchSeeds[seedIndex][i1][1]];
                        fixture._awayTeamID = fixture._awayTeam.ClubID;
                        // Round numbers are 1-based matchday numbers, in date order after the
                        // sort.
                        fixture._round = (byte)(seedIndex + 1);
                        fixture._replay = -1;
                        fixture._played = false;

                        fixtures.Add(fixture);

                    }
                }
            }
            #endregion

            #region Playoffs
            // A null array means the league has no playoffs. Each entry becomes one placeholder
            // with team IDs of -1 under _playoffID.
            TargetDate[] dts = league.GetPlayoffDates();
            if (dts != null)
            {
                for (int j = 0; j < dts.Length; j++)
                {
                    Fixture fixture = new Fixture();
                    fixture._fixtureType = FixtureType.Playoffs;
                    fixture._compID = league._playoffID;
                    // Week-then-weekday walk from weekOne, as for the other target dates.
                    gameDate = weekOne.AddDays((dts[j].targetWeek - 1) * 7);
                    while (gameDate.DayOfWeek != dts[j].targetDay)
                    {
                        gameDate = gameDate.AddDays(1);
                    }

                    fixture._matchDate = gameDate;
                    fixture._dateString = gameDate.ToString("M/d/yyyy");

                    fixture._homeTeamID = -1;
                    fixture._awayTeamID = -1;
                    fixture._replay = -1;
                    // The first four playoff dates are round 1 and every later one is round 2.
                    if (j < 4)
                        fixture._round = 1;
                    else
                        fixture._round = 2;

                    fixture._played = false;

                    fixtures.Add(fixture);

                }
            }
            #endregion
        }
        return fixtures;
    }

    //Generates seeds for a legaue
    //Example output: matchseeds[weekindx][matchindx][index] where index 0 = home index 1 = away
    private int[][][] GenerateMatchSeeds(int teams, int timesToPlayEachother = 2)
    {
        // Circle-method round robin. An odd count is padded by one, and pairs that include the
        // padding index serve as byes. Example: 5 teams become 6, giving 5 rounds of 3 pairs per
        // meeting cycle. The input needs at least one team; 0 gives a negative array length and
        // throws.
        if (teams % 2 == 1)
            teams += 1;

        // seeds is the number of rounds in one full cycle, where each team meets every other once.
        // matchesPerWeek is the number of pairs per round.
        int seeds = teams - 1;
        int matchesPerWeek = teams / 2;
        // Rows from index seeds upward are never filled from this array; the reordered Final array
        // supplies those rows.
        int[][][] row = new int[seeds * timesToPlayEachother][][];

        for (int r = 0; r < (seeds * timesToPlayEachother); r++)
        {
            row[r] = new int[matchesPerWeek][];

            for (int i = 0; i < matchesPerWeek; i++)
            {
                row[r][i] = new int[2];
            }
        }

        //Generate home and away based on challanges team index
        for (int j = 0; j < seeds; j++)
        {
            for (int i = 0; i < matchesPerWeek; i++)
            {
                // Team teams - 1 stays fixed while the others rotate. Example with 4 teams: round
                // 0 gives (0,3) and (1,2), round 1 gives (1,3) and (2,0), round 2 gives (2,3) and
                // (0,1).
                int home = (j + i) % (teams - 1);
                int away = (teams - 1 - i + j) % (teams - 1);

                // Pair 0 always puts the fixed last index against the rotating team, overriding
                // the formula.
                if (i == 0) away = teams - 1;

                row[j][i][0] = home;
                row[j][i][1] = away;
            }
        }

        //Reorder
        int[][][] Final = new int[seeds * timesToPlayEachother][][];
        // Fresh rows for every round. The first seeds rows are then replaced by references to the
        // rotated rows, and the rest receive the mirrored return fixtures.
        for (int r = 0; r < (seeds * timesToPlayEachother); r++)
        {
            Final[r] = new int[matchesPerWeek][];

            for (int i = 0; i < matchesPerWeek; i++)
            {
                Final[r][i] = new int[2];
            }
        }

        // Even slots take rotated rows 0, 1, 2…, and odd slots take rows from teams / 2 upward.
        // Together they use every row 0 to teams - 2 exactly once. Example with 4 teams: the order
        // becomes row0, row2, row1.
        int runningTotal_1 = 0;
        int runningTotal_2 = (teams / 2);
        for (int j = 0; j < seeds; j++)
        {
            if (j % 2 == 0)
            {
                Final[j] = row[runningTotal_1++];
            }
            else
            {
                Final[j] = row[runningTotal_2++];
            }
        }

        row = Final;

        int temp = 0;
        // Swaps home and away in pair 0 of odd rounds, so the fixed team alternates. With 4 teams
        // it is away, home, away.
        for (int j = 0; j < seeds; j++)
        {
            if (j % 2 == 1)
            {
                temp = row[j][0][0];
                row[j][0][0] = row[j][0][1];
                row[j][0][1] = temp;
            }
        }

        //Replicate for the remaining x seeds times the seeds to the actual full set fixture matrix, just spin around h and a
        for (int j = seeds; j < seeds * timesToPlayEachother; j++)
        {
            // Round j repeats round j - seeds with home and away swapped. With four meetings,
            // round 2 × seeds mirrors a mirror, so it has the original orientation again.
            for (int i = 0; i < matchesPerWeek; i++)
            {
                row[j][i][0] = row[j - seeds][i][1];//Move firt away to home
                row[j][i][1] = row[j - seeds][i][0];//Move second home to away
            }
        }


        // Length is seeds × timesToPlayEachother rounds, each of matchesPerWeek [home, away] index
        // pairs, padding index included.
        return row;
    }

    TargetDate[] GetTargetDates(string competitionID)
    {


        // Returns the fixed calendar for each competition ID; any other ID gives null. TargetDate
        // is a struct, so the new arrays start zeroed. SetData on result[i] writes into the array
        // element itself, because indexing an array yields a variable, not a copy.
        switch (competitionID)
        {
            case "F":

                #region League team count check
                //Add up all the teams in each league to find out how many clubs are in the game
                int tally = 0;
                // Sums the team counts of fifteen leagues plus 12 fixed extras; tally is always 0
                // here.
                int epl = CompetitionManager.GetLeague(Country.England, 1).GetTeamCount();
                int champ = CompetitionManager.GetLeague(Country.England, 2).GetTeamCount();
                int lg1 = CompetitionManager.GetLeague(Country.England, 3).GetTeamCount();
                int lg2 = CompetitionManager.GetLeague(Country.England, 4).GetTeamCount();
                int nl = CompetitionManager.GetLeague(Country.England, 5).GetTeamCount();

                int lig1 = CompetitionManager.GetLeague(Country.France, 1).GetTeamCount();
                int lig2 = CompetitionManager.GetLeague(Country.France, 2).GetTeamCount();

                int serieA = CompetitionManager.GetLeague(Country.Italy, 1).GetTeamCount();
                int serieB = CompetitionManager.GetLeague(Country.Italy, 2).GetTeamCount();
                int serieC = CompetitionManager.GetLeague(Country.Italy, 3).GetTeamCount();

                int bun1 = CompetitionManager.GetLeague(Country.Germany, 1).GetTeamCount();
                int bun2 = CompetitionManager.GetLeague(Country.Germany, 2).GetTeamCount();
                int bun3 = CompetitionManager.GetLeague(Country.Germany, 3).GetTeamCount();

                int esp1 = CompetitionManager.GetLeague(Country.Spain, 1).GetTeamCount();
                int esp2 = CompetitionManager.GetLeague(Country.Spain, 2).GetTeamCount();
                int esp3 = CompetitionManager.GetLeague(Country.Spain, 3).GetTeamCount();

                int total = tally +
                    epl +
                    champ +
                    lg1 +
                    lg2 +
                    nl +
                    lig1 +
                    lig2 +
                    serieA +
                    serieB +
                    serieC +
                    bun1 +
                    bun2 +
                    bun3 +
                    esp1 +
                    esp2 +
                    esp3 +
                    12;//hardcoded extras
                #endregion

                // Half the summed club count becomes each friendly date's matchCount. Example: a
                // total of 300 gives 150.
                int avgDate = total / 2;

                TargetDate[] result = new TargetDate[3];
                // Arguments are week, day, match count and round: the Saturdays of weeks 1, 2 and
                // 3 as rounds 1, 2 and 3.
                result[0].SetData(1, DayOfWeek.Saturday, avgDate, 1);
                result[1].SetData(2, DayOfWeek.Saturday, avgDate, 2);
                result[2].SetData(3, DayOfWeek.Saturday, avgDate, 3);

                return result;

            case "UEFA_1":
                // Week values are written as N + 1, so result[4] falls in week 11. Dates are
                // paired by round, rounds 1 to 7 end on a Saturday in week 47, and each date's
                // matchCount is the number of blank fixtures created on it (for example 8 * 2 =
                // 16).
                result = new TargetDate[17];

                //playoff round
                result[0].SetData(1 + 1, DayOfWeek.Tuesday, 2 * 2, 1);
                result[1].SetData(2 + 1, DayOfWeek.Tuesday, 2 * 2, 1);

                //qualifying rounds
                result[2].SetData(3 + 1, DayOfWeek.Tuesday, 3 * 2, 2);
                result[3].SetData(4 + 1, DayOfWeek.Tuesday, 3 * 2, 2);

                result[4].SetData(10 + 1, DayOfWeek.Tuesday, 8 * 2, 3);
                result[5].SetData(12 + 1, DayOfWeek.Tuesday, 8 * 2, 3);

                result[6].SetData(15 + 1, DayOfWeek.Tuesday, 8 * 2, 3);
                result[7].SetData(17 + 1, DayOfWeek.Tuesday, 8 * 2, 3);

                result[8].SetData(20 + 1, DayOfWeek.Tuesday, 8 * 2, 3);
                result[9].SetData(22 + 1, DayOfWeek.Tuesday, 8 * 2, 3);

                result[10].SetData(32 + 1, DayOfWeek.Tuesday, 8, 4);
                result[11].SetData(35 + 1, DayOfWeek.Tuesday, 8, 4);

                //knock out rounds
                result[12].SetData(39 + 1, DayOfWeek.Tuesday, 2 * 2, 5);
                result[13].SetData(40 + 1, DayOfWeek.Tuesday, 2 * 2, 5);

                result[14].SetData(42 + 1, DayOfWeek.Wednesday, 2, 6);
                result[15].SetData(43 + 1, DayOfWeek.Wednesday, 2, 6);

                result[16].SetData(46 + 1, DayOfWeek.Saturday, 1, 7);

                return result;

            case "UEFA_2":
                // Fifteen Thursday dates from week 11 to week 47, rounds 1 to 6, with matchCount
                // again the number of blank fixtures per date.
                result = new TargetDate[15];

                //games
                result[0].SetData(10 + 1, DayOfWeek.Thursday, 4 * 6, 1);
                result[1].SetData(12 + 1, DayOfWeek.Thursday, 4 * 6, 1);

                result[2].SetData(15 + 1, DayOfWeek.Thursday, 4 * 6, 1);
                result[3].SetData(17 + 1, DayOfWeek.Thursday, 4 * 6, 1);

                result[4].SetData(20 + 1, DayOfWeek.Thursday, 4 * 6, 1);
                result[5].SetData(22 + 1, DayOfWeek.Thursday, 4 * 6, 1);

                result[6].SetData(32 + 1, DayOfWeek.Thursday, 4 * 4, 2);
                result[7].SetData(33 + 1, DayOfWeek.Thursday, 4 * 4, 2);

                result[8].SetData(35 + 1, DayOfWeek.Thursday, 4 * 2, 3);
                result[9].SetData(36 + 1, DayOfWeek.Thursday, 4 * 2, 3);

                result[10].SetData(39 + 1, DayOfWeek.Thursday, 2 * 2, 4);
                result[11].SetData(40 + 1, DayOfWeek.Thursday, 2 * 2, 4);

                result[12].SetData(42 + 1, DayOfWeek.Thursday, 2 * 1, 5);
                result[13].SetData(43 + 1, DayOfWeek.Thursday, 2 * 1, 5);

                result[14].SetData(46 + 1, DayOfWeek.Thursday, 1, 6);

                return result;
        }
        // Reached for any ID other than the three cases above.
        return null;
    }

    /// <summary>
    /// Tuesday to Thursday go into the midweek list of the date's week and every other day into the
    /// weekend list. Each league ID is stored once per list. The week index must be 0 to 48: dates
    /// up to six days before weekOne truncate to 0, while a week or more before it, or 49 weeks or
    /// more after it, throws IndexOutOfRangeException.
    /// </summary>
    public void AddOccupiedDate(DateTime date, string[] leaguesAffected)
    {
        int weekIndex = date.Subtract(weekOne).Days / 7;

        if (date.DayOfWeek == DayOfWeek.Tuesday || date.DayOfWeek == DayOfWeek.Wednesday || date.DayOfWeek == DayOfWeek.Thursday)
        {
            for (int i = 0; i < leaguesAffected.Length; i++)
            {
                if (!_midWeek[weekIndex].Contains(leaguesAffected[i]))
                    _midWeek[weekIndex].Add(leaguesAffected[i]);
            }
        }
        else
        {
            for (int i = 0; i < leaguesAffected.Length; i++)
            {
                if (!_weekends[weekIndex].Contains(leaguesAffected[i]))
                    _weekends[weekIndex].Add(leaguesAffected[i]);
            }
        }
    }

    /// <summary>
    /// Uses the same week index and weekday buckets as AddOccupiedDate, with the same 0 to 48
    /// range. Returns true only when the league ID is in that bucket.
    /// </summary>
    private bool IsDateOccupied(DateTime date, string league)
    {
        int weekIndex = (int)date.Subtract(weekOne).Days / 7;

        if (date.DayOfWeek == DayOfWeek.Tuesday || date.DayOfWeek == DayOfWeek.Wednesday || date.DayOfWeek == DayOfWeek.Thursday)
        {
            if (_midWeek[weekIndex].Contains(league))
                return true;
        }
        else
        {
            if (_weekends[weekIndex].Contains(league))
                return true;
        }

        return false;
    }

    /// <summary>
    /// One scheduled slot: a 1-based week counted from weekOne, a weekday within that week, how
    /// many fixtures to create, and the round number they carry.
    /// </summary>
    public struct TargetDate
    {
        /// <summary>
        /// Week 1 starts on weekOne, so week n starts (n - 1) × 7 days after it.
        /// </summary>
        public int targetWeek;
        public DayOfWeek targetDay;
        public int matchCount;
        /// <summary>
        /// Stored as a byte and copied directly into Fixture._round.
        /// </summary>
        public byte round;

        /// <summary>
        /// round defaults to 0 when omitted.
        /// </summary>
        public TargetDate(int tgtWk, DayOfWeek tgtDay, int matches, byte rnd = 0)
        {
            targetWeek = tgtWk;
            targetDay = tgtDay;
            matchCount = matches;
            round = rnd;
        }

        /// <summary>
        /// Mutates in place, so it must be called on a variable or array element; on a returned
        /// copy the change would be lost.
        /// </summary>
        public void SetData(int tgtWk, DayOfWeek tgtDay, int matches, byte rnd)
        {
            targetWeek = tgtWk;
            targetDay = tgtDay;
            matchCount = matches;
            round = rnd;
        }
    }
}
