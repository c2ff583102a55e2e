/*
 * Holds the chosen country and tier and rebuilds the scroll list whenever either changes, with one
 * text row per club in the order GetLeagueTable returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// The full table of one league, chosen by country and tier, one row per club.
public class LeagueTable_Display : MonoBehaviour
{
    public ScrollList _tableList;
    public Text _rowPrefab;

    /// <summary>
    /// Country.Max means not chosen yet; Start then takes the user's preferred country, unless
    /// SetCountry ran first.
    /// </summary>
    private Country country = Country.Max;
    private int tier = 1;
    /// <summary>
    /// Read only while rows are built, so SetEditClubs has to come before the SetCountry or SetTier
    /// call that builds them.
    /// </summary>
    private bool editClubs;

    private void Start()
    {
        if (country == Country.Max)
        {
            SetCountry(DataManager.Instance.CurrentUser._prefCountry);
        }
    }

    public void SetCountry(Country newCountry)
    {
        country = newCountry;
        // An out-of-range tier resets to 1: tier 3 after switching to a country with 2 leagues
        // becomes 1.
        if (tier > CompetitionManager.GetLeagueCountForCountry(country))
        {
            tier = 1;
        }
        UpdateDisplay();
    }

    public void SetTier(int newTier)
    {
        tier = newTier;
        if (tier > CompetitionManager.GetLeagueCountForCountry(country))
        {
            tier = 1;
        }
        UpdateDisplay();
    }

    // The data editor's table: pressing a club's row opens its overview for editing
    public void SetEditClubs(bool edit)
    {
        editClubs = edit;
    }

    public Country GetCountry()
    {
        return country;
    }

    public int GetTier()
    {
        return tier;
    }

    void UpdateDisplay()
    {
        // Cleared before the league check, so a country without leagues shows an empty table.
        _tableList.ClearList(true);

        if (CompetitionManager.GetLeagueCountForCountry(country) <= 0)
        {
            return;
        }

        List<Club> clubs = CompetitionManager.GetLeague(country, tier).GetLeagueTable();

        for (int i = 0; i < clubs.Count; i++)
        {
            LeagueInfo li = clubs[i].GetLeagueInfo();
            Text row = Instantiate(_rowPrefab);
            row.text = Utils.StringFormat("{0}. {1}   {2}   {3}   {4}", i + 1, clubs[i].ClubName, li.played, li.goalDiff, li.points);
            if (editClubs)
            {
                // Each row's listener gets its own copy; capturing i would read its final value at
                // click time.
                Club club = clubs[i];
                row.GetComponent<Button>().onClick.AddListener(() => PanelManager.Instance.ShowClubOverviewPanel(club));
            }
            _tableList.AddItem(row.gameObject);
        }
    }
}
