/*
 * Builds a trophy cabinet for one country at a time. It makes one entry per league and cup of that
 * country, plus two European cup entries for countries that qualify, and labels each with the
 * years the current user won it. SetupCountryToggles fills a country list whose indexes pair with
 * countryToggles. It then selects the user's club country, or the preferred country when there is
 * no club, and calls CountryChanged, which destroys the previous entries and runs SetupCabinet.
 * SetupCabinet creates the entries, widens the container to fit them in a row and parents them in
 * build order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrophyCabinetPanel : BasePanel
{
    #region Variables
    /// <summary>
    /// The container for trophies
    /// </summary>
    public RectTransform trophiesContainer;
    /// <summary>
    /// The trophy prefab
    /// </summary>
	public TrophyCabinetEntry trophyPrefab;
    /// <summary>
    ///  The list of trophies
    /// </summary>
    List<TrophyCabinetEntry> trophies = new List<TrophyCabinetEntry>();
	/// <summary>
	/// The toggle at index i stands for countryReference[i], so the inspector order must match the
	/// order the countries are added in SetupCountryToggles.
	/// </summary>
	public UnityEngine.UI.Toggle[] countryToggles;
	// Cached selected country
	Country selectedCountry = Country.Max;
	#endregion
    #region UnityCalls

    public override void Awake()
	{
		base.Awake();
	}
	#endregion

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);

		if(calledByManager)
		{
			//If the manager has called this function, then update it
			SetupCountryToggles();
		}
	}

	void ClearTrophies()
	{
		for(int i = 0; i < trophies.Count; i++)
		{
            // Destroy removes each entry's object at the end of the frame, so the list is cleared
            // straight away to keep the next build from counting or reparenting them.
            Destroy(trophies[i].gameObject);
        }

		trophies.Clear();
	}

	#region TrophyCabinetFunctions
	/// <summary>
	/// Checks whether the competition belongs to the selected country
	/// </summary>
	bool IsCompetitionApplicableToSelectedCountry(string competitionID)
	{
		// Country.Max, the starting value, means no country is selected, and in that case every
		// competition is accepted.
		if(selectedCountry == Country.Max)
			return true;

		// League and cup positions run from 1 up to the count, inclusive.
		for(int i = 1; i <= CompetitionManager.GetLeagueCountForCountry(selectedCountry); i++)
		{
			if(CompetitionManager.GetLeague(selectedCountry, i)._compID == competitionID)
				return true;
		}

		for(int i = 1; i <= CompetitionManager.GetCupCountForCountry(selectedCountry); i++)
		{
			if(CompetitionManager.GetCupID(selectedCountry, i) == competitionID)
				return true;
		}

		return false;
	}

	string GetYearsWonString(string compID)
	{
		string returnString = string.Empty;

		int yearsWon = 0;
		if(DataManager.Instance.CurrentUser.trophiesWon != null && DataManager.Instance.CurrentUser.trophiesWon.Count > 0)
		{
			for(int i = 0; i < DataManager.Instance.CurrentUser.trophiesWon.Count; i++)
			{
				if(DataManager.Instance.CurrentUser.trophiesWon[i] != null && DataManager.Instance.CurrentUser.trophiesWon[i].competitionID == compID)
				{
                    // The first year is written without a separator, so wins in 2019 and then 2021
                    // give "2019, 2021". No wins gives an empty string, and null records are
                    // skipped.
                    if (yearsWon == 0)
                    {
                        returnString += DataManager.Instance.CurrentUser.trophiesWon[i].year.ToString();
                    }
                    else
                    {
                        returnString += ", " + DataManager.Instance.CurrentUser.trophiesWon[i].year.ToString();
                    }
                    yearsWon++;
				}
			}
		}

		return returnString;
	}

	/// <summary>
	/// European cups will always show an empty trophy in countries with European competition access
	/// </summary>
	bool ShowEuropeanCups()
	{
        // Returns true for the ten countries listed here, so Brazil, Argentina, Mexico and the US,
        // which also have toggles, get no European entries.
        switch (selectedCountry)
        {

            case Country.England:
            case Country.France:
            case Country.Germany:
            case Country.Italy:
            case Country.Netherlands:
            case Country.Portugal:
            case Country.Russia:
            case Country.Scotland:
            case Country.Spain:
            case Country.Turkey:
                {
                    return true;
                }
            default:
                {

                    return false;
                }
        }
	}

	void SetupCabinet()
	{
		// When no country is selected nothing is built, but the sizing below still runs.
		if(selectedCountry != Country.Max)
		{
			for(int i = 1; i <= CompetitionManager.GetLeagueCountForCountry(selectedCountry); i++)
			{
				League thisLeague = CompetitionManager.GetLeague(selectedCountry, i);
                TrophyCabinetEntry trophyCabinetEntry = null;

                trophyCabinetEntry = Instantiate(trophyPrefab);
				trophyCabinetEntry.SetupTrophy(thisLeague._compID, GetYearsWonString(thisLeague._compID));

				trophies.Add(trophyCabinetEntry);
			}

			for(int i = 1; i <= CompetitionManager.GetCupCountForCountry(selectedCountry); i++)
			{
				string thisCupID = CompetitionManager.GetCupID(selectedCountry, i);
                TrophyCabinetEntry trophyCabinetEntry = null;

                trophyCabinetEntry = Instantiate(trophyPrefab);
				trophyCabinetEntry.SetupTrophy(thisCupID, GetYearsWonString(thisCupID));

				trophies.Add(trophyCabinetEntry);
			}

			if(ShowEuropeanCups())
			{
                string thisCupID;
                TrophyCabinetEntry trophyCabinetEntry = null;

                thisCupID = "UEFA_1";
				trophyCabinetEntry = Instantiate(trophyPrefab);
				trophyCabinetEntry.SetupTrophy(thisCupID, GetYearsWonString(thisCupID));

				trophies.Add(trophyCabinetEntry);

				thisCupID = "UEFA_2";
				trophyCabinetEntry = Instantiate(trophyPrefab);
				trophyCabinetEntry.SetupTrophy(thisCupID, GetYearsWonString(thisCupID));

				trophies.Add(trophyCabinetEntry);
			}
        }

        GridLayoutGroup trophGroup = trophiesContainer.gameObject.GetComponent<GridLayoutGroup>();
        // Width is the prefab width times the entry count, plus horizontal padding, plus spacing
        // between neighbours. For example, width 200, 4 entries, padding 10 and 10 and spacing 20
        // give 800 + 20 + 60 = 880.
        trophiesContainer.sizeDelta = new Vector2(trophyPrefab.GetWidth() * trophies.Count + trophGroup.padding.left + trophGroup.padding.right + trophGroup.spacing.x * (trophies.Count - 1), trophiesContainer.sizeDelta.y);
        for (int i = 0; i < trophies.Count; i++)
        {
            trophies[i].transform.SetParent(trophiesContainer);
            trophies[i].transform.SetSiblingIndex(i);
            // SetParent keeps world position by default, which can change local scale, so the
            // scale is reset to 1.
            trophies[i].transform.localScale = new Vector3(1, 1);
        }
        // After resizing, sets the horizontal offsets from the anchors to zero and keeps the
        // vertical ones.
        trophiesContainer.offsetMin = new Vector2(0, trophiesContainer.offsetMin.y);
        trophiesContainer.offsetMax = new Vector2(0, trophiesContainer.offsetMax.y);
    }

	public void SetupCountryToggles()
	{
		// The list is rebuilt in toggle order on every call, so it never gains duplicates.
		countryReference.Clear();
		countryReference.Add(Country.England);
		countryReference.Add(Country.France);
		countryReference.Add(Country.Germany);
		countryReference.Add(Country.Italy);
		countryReference.Add(Country.Spain);
		countryReference.Add(Country.Portugal);
		countryReference.Add(Country.Netherlands);
		countryReference.Add(Country.Turkey);
		countryReference.Add(Country.Russia);
		countryReference.Add(Country.Scotland);
		countryReference.Add(Country.Brazil);
		countryReference.Add(Country.Argentina);
		countryReference.Add(Country.Mexico);
		countryReference.Add(Country.US);
        Club myClub = GameController.Instance.GetMyClub();
		if(myClub != null)
			selectedCountry = myClub.Country;
		else
			selectedCountry = DataManager.Instance.CurrentUser._prefCountry;

		// countryReference is indexed by toggle index, so the toggle count must not exceed the 14
		// countries added above. If no toggle matches, the previous trophies stay on screen.
		for(int i = 0; i < countryToggles.Length; i++)
		{
			if(countryReference[i] == selectedCountry)
			{
				countryToggles[i].isOn = true;
				// Called directly so that the cabinet is built for the chosen country.
				CountryChanged(i);
				break;
			}
		}
	}

    private List<Country> countryReference = new List<Country>();
    public void CountryChanged(int country)
	{
		// country is a toggle index, not a Country value.
		selectedCountry = countryReference[country];

		// Old entries are removed first so that entries from the previous country don't pile up.
		ClearTrophies();
		SetupCabinet();
    }
	#endregion
}
