using UnityEngine;
using System.Collections.Generic;

public class CompetitionDisplayEditor : MonoBehaviour
{

	public ScrollList competitionList;
	public CompetitionEntry _entryPrefab;
	private CompetitionDisplay_Panel editorPanel;
	private List<CompetitionEntry> competitionDisplay = new List<CompetitionEntry>();

	private void OnEnable()
	{
		TextEntryPopUp.OnCompetitionNameChanged += ForceUpdateTableDisplay;
	}

	private void OnDisable()
	{
		TextEntryPopUp.OnCompetitionNameChanged -= ForceUpdateTableDisplay;
	}

	public void SetUpEditorPanel(CompetitionDisplay_Panel leagueEditorPanel)
	{
		editorPanel = leagueEditorPanel;
	}

	public void ForceUpdateTableDisplay()
	{
		UpdateTableDisplay(true);
	}

	public void UpdateTableDisplay(bool force = false)
	{
		//If we have a display, don't refresh it unless forced
		if (competitionDisplay != null && competitionDisplay.Count > 0 && force == false)
		{
			return;
		}

		ClearEntries();

		List<Country> regionList = new List<Country>();
		Country userRegion = Country.Max;

		//Ensure that the user's region is the first index, if they are in a club
		if (GameController.Instance.GetMyClub() != null)
		{
			userRegion = GameController.Instance.GetMyClub().Country;
			regionList.Add(userRegion);
		}
		//Get all countries
		foreach (Country countryID in System.Enum.GetValues(typeof(Country)))
		{
			//Add countries with league data, that aren't the Max category or a duplicate of the user's region.
			if (countryID != userRegion && countryID != Country.Max && CompetitionManager.GetLeagueCountForCountry(countryID) > 0)
			{
				regionList.Add(countryID);
			}
		}
		//Loop through every country
		for (int countryIndex = 0; countryIndex < regionList.Count; countryIndex++)
		{
			//Add the leagues for the country, sequentially by league
			int leagueCount = CompetitionManager.GetLeagueCountForCountry(regionList[countryIndex]);
			for (int i = 0; i < leagueCount; i++)
			{
				AddCompetition(CompetitionManager.GetLeagueID(regionList[countryIndex], i + 1), true, editorPanel);
			}


			//Add the cups for the country, sequentially by cup
			int cupCount = CompetitionManager.GetCupCountForCountry(regionList[countryIndex]);
			for (int i = 0; i < cupCount; i++)
			{
				AddCompetition(CompetitionManager.GetCupID(regionList[countryIndex], i + 1), false, editorPanel);
			}
		}

		//Add continental competitions
		AddCompetition("UEFA_1", false, editorPanel);
		AddCompetition("UEFA_2", false, editorPanel);
	}

	private void ClearEntries()
	{
		if (competitionDisplay == null)
		{
			return;
		}

		competitionList.ClearList(true);//Destroy items while clearing list

		//Destroy and remove all competition entries
		for (int i = competitionDisplay.Count - 1; i >= 0; i--)
		{
			Destroy(competitionDisplay[i].gameObject);
			competitionDisplay.RemoveAt(i);
		}
	}

	private void AddCompetition(string competitionID, bool isLeague, CompetitionDisplay_Panel editorPanel)
	{
		CompetitionEntry entry = Instantiate(_entryPrefab) as CompetitionEntry;

		if (entry != null)
		{
			entry.SetEntryInfo(competitionID, isLeague, editorPanel);
			competitionDisplay.Add(entry);
			competitionList.AddItem(entry.gameObject);
		}
	}
}
