/*
 * Fills a compact league table with the badge, name, games played and points of the first clubs in
 * one league table. RefreshPanel uses the given country and tier when both are set, otherwise the
 * user's club's league, otherwise tier 1 of the preferred country.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LeagueSnapshotPanel : MonoBehaviour 
{
    [SerializeField]
    private ClubBadge[] teamBadges;
	[SerializeField]
	private Text[] teamNames;
	[SerializeField]
	private Text[] teamGamesPlayed;
	[SerializeField]
	private Text[] teamPoints;

	public void RefreshPanel(Country country = Country.Max, int tier = 0)
	{
		Club myClub = GameController.Instance.GetMyClub();
		Country selectedCountry = DataManager.Instance.CurrentUser._prefCountry;
		int selectedTier = 1;

		if(country != Country.Max && tier > 0)
		{
			selectedCountry = country;
			selectedTier = tier;
		}
		else 
			if(myClub != null)
		{
			selectedCountry = GameController.Instance.GetMyClub().GetCountry();
			selectedTier = GameController.Instance.GetMyClub().GetTier();
		}

		int leagueCount = CompetitionManager.GetLeagueCountForCountry(selectedCountry);

		// A country with no leagues leaves every row unchanged, and a tier beyond the country's
		// league count falls back to tier 1.
		if(leagueCount <= 0)
		{
			return;
		}

		if(selectedTier > leagueCount)
		{
			selectedTier = 1;
		}
			
		List<Club> clubs = CompetitionManager.GetLeague(selectedCountry, selectedTier).GetLeagueTable();

		// One row for each name text, filled from the league table in order, so the table must
		// hold at least as many clubs as there are rows.
		for(int i = 0; i < teamNames.Length; i++)
		{
			LeagueInfo li = clubs[i].GetLeagueInfo();
			
            if(teamBadges != null)
            {
                if (teamBadges[i] != null)
                {
                    teamBadges[i].SetBadge(clubs[i]);
                }
            }

			teamNames[i].text = clubs[i].ClubName;
            teamGamesPlayed[i].text = I2.Loc.ScriptLocalization.P + li.played.ToString();
			teamPoints[i].text = clubs[i].GetLeagueInfo().points.ToString () + I2.Loc.ScriptLocalization.Pts;
		}
	}
}
