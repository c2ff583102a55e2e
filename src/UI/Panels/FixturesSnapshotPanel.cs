/*
 * Fills fixed rows with the soonest unplayed fixtures of one league and blanks the rows beyond the
 * fixtures found. homeTeams sets the row count, and the other two arrays are read at the same
 * indices.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// The next fixtures of a league; by default the user's league, else the preferred country's top league.
public class FixturesSnapshotPanel : MonoBehaviour
{
    [SerializeField] private Text[] homeTeams;
    [SerializeField] private Text[] awayTeams;
    [SerializeField] private Text[] matchDates;

    /// <summary>
    /// The defaults, Country.Max and 0, ask for no league; both arguments must be set for an
    /// explicit choice to win.
    /// </summary>
    public void RefreshPanel(Country country = Country.Max, int tier = 0)
    {
        Club myClub = GameController.Instance.GetMyClub();
        Country selectedCountry = DataManager.Instance.CurrentUser._prefCountry;
        int selectedTier = 1;

        if (country != Country.Max && tier > 0)
        {
            selectedCountry = country;
            selectedTier = tier;
        }
        else if (myClub != null)
        {
            selectedCountry = myClub.GetCountry();
            selectedTier = myClub.GetTier(false);
        }

        int leagueCount = CompetitionManager.GetLeagueCountForCountry(selectedCountry);

        // A country without leagues returns early, leaving the rows from the last refresh.
        if (leagueCount <= 0)
        {
            return;
        }

        // Example: tier 4 in a country with 3 leagues falls back to tier 1.
        if (selectedTier > leagueCount)
        {
            selectedTier = 1;
        }

        string leagueID = CompetitionManager.GetLeagueID(selectedCountry, selectedTier);
        List<Fixture> fixtures = FixtureManager.GetAllFixtures().FindAll(f => f._compID == leagueID && !f._played);
        // Ascending by date, so row 0 is the next match.
        fixtures.Sort((f1, f2) => f1._matchDate.CompareTo(f2._matchDate));

        for (int i = 0; i < homeTeams.Length; i++)
        {
            if (i < fixtures.Count)
            {
                homeTeams[i].text = fixtures[i]._homeTeam.ClubName;
                awayTeams[i].text = fixtures[i]._awayTeam.ClubName;
                matchDates[i].text = fixtures[i]._dateString;
            }
            else
            {
                homeTeams[i].text = string.Empty;
                awayTeams[i].text = string.Empty;
                matchDates[i].text = string.Empty;
            }
        }
    }
}
