using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// -Manages all fixtures for all clubs
/// -Provides general and club specific functions to search for fixtures
/// </summary>
public static class FixtureManager {

    private static List<Fixture> AllFixtures = new List<Fixture>();
    private static bool Initialised = false;
    private static int FixtureCount = 0;

    /// <summary>
    /// Clears all fixtures
    /// </summary>
    public static void HardReset() {

        if (AllFixtures != null) AllFixtures.Clear();
        Initialised = false;
        FixtureCount = 0;
    }

    /// <summary>
    /// Saves all fixtures to given path as binary file
    /// </summary>
    public static void SaveFixtureListBinary(string filePath, Action<bool> callback) {
        
        List<byte> serializedFixtures = new List<byte>();

        for (int i = 0; i < AllFixtures.Count; i++) {
            serializedFixtures.AddRange(AllFixtures[i].Serialize());
        }

        using (Stream stream = new FileStream(filePath, FileMode.Create)) {
            stream.Write(serializedFixtures.ToArray(), 0, serializedFixtures.Count);
        }        
    }

    /// <summary>
    /// Loads fixtures from a serialized data array
    /// </summary>
    public static void LoadFixtures(byte[] fixtureData) {

        int arrayPos = 0;
        AllFixtures.Clear();
        while (arrayPos < fixtureData.Length) {
            Fixture newFixture = new Fixture();
            arrayPos = newFixture.Deserialize(fixtureData, arrayPos);
            AllFixtures.Add(newFixture);
        }

        //Initialise every fixture
        DateTime currentDate = DateManager.GetDate();
        for (int i = 0; i < AllFixtures.Count; i++) {
            AllFixtures[i].Initialise();
        }
        //Sort fixtures by date, quicker this way than it is to do FindAll(GetDate()) all the time.
        AllFixtures.Sort(delegate (Fixture p1, Fixture p2) { return p1._matchDate.CompareTo(p2._matchDate); });

        Initialised = true;
    }

    /// <summary>
    /// Loads all fixtures from a file save
    /// </summary>
    public static void LoadFixtures( string path) {
        byte[] fixtureData = File.ReadAllBytes(path);
        LoadFixtures(fixtureData);
    }

    /// <summary>
    /// used for resetting to save file during single match testing
    /// </summary>
    public static void SetFixtures(List<Fixture> fixtures) {

        AllFixtures = fixtures;
        //Initialise every fixture
        DateTime currentDate = DateManager.GetDate();
        for (int i = 0; i < AllFixtures.Count; i++) {

            AllFixtures[i].Initialise();
            if (!AllFixtures[i]._played) {
                if (AllFixtures[i]._matchDate.Subtract(currentDate).Days < 0) {
                    throw new System.Exception("Loaded fixture is unplayed when match data is passed " + AllFixtures[i]._compID + " Round " + AllFixtures[i]._round);
                }
            }
        }

        //Sort fixtures by date, quicker this way than it is to do FindAll(GetDate()) all the time.
        AllFixtures.Sort(delegate (Fixture p1, Fixture p2) { return p1._matchDate.CompareTo(p2._matchDate); });

        Initialised = true;
    }

    public static void GenerateFixtures(bool firstSeason) {

        FixtureCount = 0;

        if (!firstSeason) {
            //Generate season end promotion / relgation fixtures
            CompetitionManager.HandlePromotionRelegation();
        }

        AllFixtures.Clear();
        if(FixtureGenerator.Instance == null) new FixtureGenerator();
        AddFixtures(FixtureGenerator.Instance.GenerateFixtures(firstSeason));

        if (!firstSeason) {
            //Send fixture emails
            SendFixtureEmails();
        }
    }

    public static void SendFixtureEmails() {


        //Handle the manager club Emails
        Club managerClub = GameController.Instance.GetMyClub();
        if (managerClub != null && managerClub.GetCurrentLeague() != null ) {
            //Friendly fixtures email
            List<Fixture> friendlyFixtures = GetAllFixturesForClub(managerClub).FindAll(f => f._compID.Equals("F"));
            if (friendlyFixtures != null && friendlyFixtures.Count >= 3) {
                MailManager.AddMail(Mail.MailType.Friendlies, I2.Loc.ScriptLocalization.The_Board, 4, 0, -1, null, null, null, friendlyFixtures[0]._gameID, null, friendlyFixtures[1]._gameID, friendlyFixtures[2]._gameID, 0, 0);
            }

            //Season fixtures email
            Fixture fixture = GetNextFixtureForClubInCompetition(managerClub, managerClub.GetCurrentLeague()._compID);
            if (fixture != null) MailManager.AddMail(Mail.MailType.Fixtures, I2.Loc.ScriptLocalization.The_Board, 4, 0, -1, null, null, null, fixture._gameID, null, 0, 0, 0, 0);
        }        
    }

    /// <summary>
    /// Adds fixtures to the fixture manager
    /// </summary>
    public static void AddFixtures(List<Fixture> newFixtures) {

        for (int i = 0; i < newFixtures.Count; i++) {
            newFixtures[i]._gameID = FixtureCount;
            FixtureCount += 1;
        }
        AllFixtures.AddRange(newFixtures);
    }

    /// <summary>
    /// Adds a fixture to the fixture manager
    /// </summary>
    public static void AddFixture(Fixture newFixture) {  
        
        if(FixtureCount == 0) FixtureCount = AllFixtures.Count;
        newFixture._gameID = FixtureCount;
        FixtureCount += 1;
        AllFixtures.Add(newFixture);
    }

    /// <summary>
    /// Returns the next fixture for the given club from todays date
    /// </summary>
    public static Fixture GetNextFixtureForClub(Club club) {
        if (club == null) return null;
        DateTime currentDate = DateManager.GetDate();
        var result = AllFixtures.FindAll(f => ((f._homeTeam == club || f._awayTeam == club) && f._matchDate.Date >= currentDate.Date && !f._played)).OrderBy(f => f._matchDate).ToList();

        if (result != null && result.Count > 0) {
            return result[0];
        } else {
            return null;
        }
    }

    /// <summary>
    /// Returns the next unplayed fixture for the given club in the given competition
    /// </summary>
    public static Fixture GetNextFixtureForClubInCompetition(Club club, string competitionID) {
        if (club == null) return null;
        return AllFixtures.FirstOrDefault(f => ((f._homeTeam == club || f._awayTeam == club) && !f._played && f._compID.Equals(competitionID)));
    }

    public static Fixture GetNextFixtureForClub(int clubID) {
        return AllFixtures.FirstOrDefault(f => ((f._homeTeamID == clubID || f._awayTeamID == clubID) && !f._played));
    }

    /// <summary>
    /// returns all fixtures for the given club
    /// </summary>
    public static List<Fixture> GetAllFixturesForClub(Club club) {

        if (club == null) return null;
        return AllFixtures.FindAll(f => (f._homeTeam == club || f._awayTeam == club));
    }

    public static List<Fixture> GetAllFixturesForClub(int clubID) {

        return AllFixtures.FindAll(f => (f._homeTeamID == clubID || f._awayTeamID == clubID));
    }

    public static List<Fixture> GetAllFixturesForClubInCompetition(int clubID, string compID) {

        return AllFixtures.FindAll(f => ((f._homeTeamID == clubID || f._awayTeamID == clubID) && f._compID == compID));
    }

    /// <summary>
    /// Returns all fixtures for the given club after the given date
    /// </summary>
    public static List<Fixture> GetFixturesForClubFromDate(Club club, DateTime date, bool played) {
        if (club == null) return null;
        return AllFixtures.FindAll(f => ((f._homeTeam == club || f._awayTeam == club) && f._matchDate.Date >= date.Date && f._played == played));
    }

    /// <summary>
    /// Returns all fixtures for the given club for the specified month (1-12)
    /// </summary>
    public static List<Fixture> GetFixturesForClubForMonth(Club club, int month) {
        if (club == null) return null;
        return AllFixtures.FindAll(f => ((f._homeTeam == club || f._awayTeam == club) && f._matchDate.Date.Month == month ));
    }

    /// <summary>
    /// Returns all fixtures for the given club after the given date
    /// </summary>
    public static List<Fixture> GetFixturesForClubFromDate(int clubID, DateTime date, bool played) {

        return AllFixtures.FindAll(f => ((f._homeTeamID == clubID || f._awayTeamID == clubID) && f._matchDate >= date && f._played == played));
    }

    /// <summary>
    /// Returns a fixture from its id
    /// </summary>
    public static Fixture GetFixture(int fixtureID) {

        return AllFixtures.FirstOrDefault(f => (f._gameID == fixtureID));
    }

    /// <summary>
    /// Gets the last X played fixtures for a given club
    /// </summary>
    public static List<Fixture> GetLastXFixturesForClub(int clubID, int count) {

        List<Fixture> fixtures = AllFixtures.FindAll(f => ((f._homeTeamID == clubID || f._awayTeamID == clubID) && f._played)).OrderByDescending(f => f._matchDate).ToList();
        if (fixtures.Count > count) return fixtures.GetRange(0, count);
        else return fixtures;
    }

    /// <summary>
    /// Gets the last X played fixtures for a given club
    /// </summary>
    public static List<Fixture> GetLastXFixturesForClubAndCompetition(int clubID, string CompetitionID, int count) {

        List<Fixture> fixtures = AllFixtures.FindAll(f => ((f._homeTeamID == clubID || f._awayTeamID == clubID) && f._played && f._compID.Equals(CompetitionID))).OrderByDescending(f => f._matchDate).ToList();
        if (fixtures.Count > count) return fixtures.GetRange(0, count);
        else return fixtures;
    }

    public static List<Fixture> GetFixturesFromDate(DateTime date) {

        return AllFixtures.FindAll(f => f._matchDate >= date);
    }

    /// <summary>
    /// Returns true if there are fixtures remaining in the season
    /// </summary>
    public static bool AnyRemainingSeasonFixtures() {

        //Only search if we are not in the off season already
        DateTime date = DateManager.GetDate();
        if (date.Month == 5 || date.Month == 6) {
            List<Fixture> fixtures = GetFixturesFromDate(DateManager.GetDate());
            if(fixtures == null || fixtures.Count == 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true if there are fixtures remaining in the season
    /// </summary>
    public static bool AnyRemainingSeasonFixturesInCompetition(string compID) {

        return (AllFixtures.FindAll(f => f._compID == compID && !f._played)).Count != 0;
    }

    /// <summary>
    /// Returns true if the given club has fixtures remaining in the season
    /// </summary>
    public static bool AnyRemainingSeasonFixturesForClub(int clubID) {

        //Only search if we are not in the off season already
        DateTime date = DateManager.GetDate();
        if (date.Month == 5 || date.Month == 6) {
            List<Fixture> fixtures = GetFixturesForClubFromDate(clubID, DateManager.GetDate(), false);
            if (fixtures == null || fixtures.Count == 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true if a match was played in the last X days (including todays matches)
    /// </summary>
    public static bool MatchPlayedInLastXDaysForClub(int days, int clubID) {

        DateTime startDate = DateManager.GetDate().Subtract(new TimeSpan(days, 0, 0, 0));
        DateTime endDate = DateManager.GetDate();

        List<Fixture> fixtures = AllFixtures.FindAll(f => ((f._matchDate >= startDate && f._matchDate <= endDate) && (f._homeTeamID == clubID || f._awayTeamID == clubID)));
        if (fixtures != null && fixtures.Count > 0) return true;

        return false;
    }

    /// <summary>
    /// Returns all fixtures (played or unplayed) on the given date for all competitions
    /// </summary>
    public static List<Fixture> GetFixturesForDate(DateTime date) {

        return AllFixtures.FindAll(f => (f._matchDate.Year == date.Year && f._matchDate.DayOfYear == date.DayOfYear));
    }

    public static List<Fixture> GetAllFixtures() {
        return AllFixtures;
    }

    public static List<Fixture> GetAllFixturesForCompetition(string compID) {
        return AllFixtures.FindAll(f => f._compID == compID);
    }

    /// <summary>
    /// Returns all fixtures (played or unplayed) on the given date for a given competition
    /// </summary>
    public static List<Fixture> GetFixturesForCompetitionForDate(string compID, DateTime date) {

        return AllFixtures.FindAll(f => (f._compID == compID && f._matchDate.Year == date.Year && f._matchDate.DayOfYear == date.DayOfYear));
    }
}
