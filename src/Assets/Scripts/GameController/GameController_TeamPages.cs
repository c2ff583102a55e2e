/*
 * Shows one league's fixtures or results for a chosen country and tier, and reuses row objects
 * across refreshes. SetCountry and SetTier store the choice, reset the tier to 1 when it exceeds
 * that country's league count, and redraw through UpdateDisplay. UpdateDisplay searches forward
 * from the current game date for a day on which the league has fixtures and passes them to
 * ShowFixtures. ShowFixtures lays the rows out one gap apart and hides any rows left over from a
 * longer earlier list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FixturesResultsDisplay : MonoBehaviour
{
    //references for fixtures/Results panel
    public GameObject ResultsPrefab;
    public GameObject FixturesPrefab;

    //Results & Fixtures
    public RectTransform fixturesResultsParent;
    public RectTransform fixturesResultsPosition;
    public float fixturesResultsGap;
    public ScrollList fixturesResultsList;
    /// <summary>
    /// Pool of row objects. InitFixtureResultObjects creates it on first use, and ShowFixtures
    /// grows it as needed.
    /// </summary>
    List<FixtureResultEntry> fixtureResultObjects;
    private Country country = Country.England;
    private int tier = 1;

    private void OnEnable()
    {
    }

    public void SetCountry(Country newCountry)
    {
        country = newCountry;
        // For example, tier 3 for a country with 2 leagues falls back to tier 1.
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

    void UpdateDisplay()
    {
        fixturesResultsList.ClearList(false);

        // A country with no leagues leaves the list cleared and empty.
        if (CompetitionManager.GetLeagueCountForCountry(country) <= 0)
        {
            return;
        }

        string selectedLeagueID = CompetitionManager.GetLeagueID(country, tier);

        List<Fixture> leagueFixtures;

        System.DateTime displayDate = DateManager.GetDate();

        bool gotDate = false;

        int daysLooked = 0;

        // Checks today and the next two days. After the third empty day daysLooked reaches 3 and
        // the loop stops with nothing shown.
        while (!gotDate)
        {
            leagueFixtures = FixtureManager.GetFixturesForCompetitionForDate(selectedLeagueID, displayDate);
            if (leagueFixtures.Count > 0)
            {
                ShowFixtures(leagueFixtures);
                gotDate = true;
            }
            else
            {
                displayDate = displayDate.AddDays(1);
                daysLooked++;
                if (daysLooked >= 3)
                {
                    gotDate = true;
                }
            }
        }
    }

    void ShowFixtures(List<Fixture> fixtures)
    {
        if (fixtureResultObjects == null)
        {
            InitFixtureResultObjects();
        }

        for (int i = 0; i < fixtures.Count; i++)
        {
            //get game object and component references
            GameObject displayedResult;
            FixtureResultEntry resultEntry;

            if (i < fixtureResultObjects.Count)
            {
                //Result object exists, get component and object references
                resultEntry = fixtureResultObjects[i];
                displayedResult = resultEntry.gameObject;
                displayedResult.SetActive(true);
            }
            else
            {
                //Result object does not yet exist
                displayedResult = Instantiate(FixturesPrefab);
                resultEntry = displayedResult.GetComponent<FixtureResultEntry>();
                fixtureResultObjects.Add(resultEntry);
            }



            // A played match shows its result, and an unplayed one shows only the two teams.
            if (fixtures[i]._played)
            {
                resultEntry.SetResult(fixtures[i]);
            }
            else
            {
                resultEntry.SetFixture(fixtures[i]._homeTeam, fixtures[i]._awayTeam);
            }


            //position result
            displayedResult.transform.SetParent(fixturesResultsParent);
            RectTransform resultRectTrans = displayedResult.GetComponent<RectTransform>();
            resultRectTrans.offsetMin = new Vector2(fixturesResultsPosition.offsetMin.x, fixturesResultsPosition.offsetMin.y);
            resultRectTrans.offsetMax = new Vector2(fixturesResultsPosition.offsetMax.x, fixturesResultsPosition.offsetMax.y);

            // Each row sits one gap below the previous one. For example, with a gap of 40, row 2
            // is placed 80 units under the template position.
            resultRectTrans.anchoredPosition = new Vector2(fixturesResultsPosition.anchoredPosition.x,
                fixturesResultsPosition.anchoredPosition.y - (fixturesResultsGap * i));

            fixturesResultsList.AddItem(displayedResult);

        }
        // Rows beyond the current fixture count stay in the pool but are hidden, so a later
        // refresh can reuse them.
        for (int i = fixtures.Count; i < fixtureResultObjects.Count; i++)
        {
            fixtureResultObjects[i].gameObject.SetActive(false);
        }

    }

    void InitFixtureResultObjects()
    {
        fixtureResultObjects = new List<FixtureResultEntry>();
    }
}
