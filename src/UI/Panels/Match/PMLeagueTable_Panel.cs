/*
 * Cycles a league table through leagues on a timer, starting from the user's club.
 * PMLeagueTableBringIn records the club's country and tier as both the start and the current
 * position. Update then adds frame time and, every viewLeagueDuration seconds, calls
 * GetNextLeague, which moves the position and calls SetUpLeagueTable to push it to the name text,
 * badge and table. The timer only runs between PMLeagueTableBringIn and the next disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class PMLeagueTable_Panel : MonoBehaviour
{

    [SerializeField]
    private Text _leagueName;
    [SerializeField]
    private LeagueTable_Display _leagueTable;
    [SerializeField]
    private PMPressConference_Panel _pressConference;
    [SerializeField]
    private CompetitionBadge _badge;

    private Country currentCountry;
    private int currentTier;

    private Country startCountry;
    private int startTier;

    private bool seenAllOurLeaguesOnce;

    public float viewLeagueDuration = 8;
    private float timeOnLeague;

    private bool tableSetUp;

    private void OnDisable()
    {
        // Stops Update from advancing leagues while hidden; PMLeagueTableBringIn must run again to
        // restart.
        tableSetUp = false;
    }
    public void PMLeagueTableBringIn()
    {
        Club myClub = GameController.Instance.GetMyClub();
        startCountry = currentCountry = myClub.Country;
        startTier = currentTier = myClub.GetTier(false);
        seenAllOurLeaguesOnce = false;
        timeOnLeague = 0;
        tableSetUp = true;
        SetUpLeagueTable();
    }

    private void SetUpLeagueTable()
    {
        string leagueName = CompetitionManager.GetCompetitionName(CompetitionManager.GetLeagueID(currentCountry, currentTier));
        _leagueName.text = leagueName;
        _badge.SetCompetition(CompetitionManager.GetLeagueID(currentCountry, currentTier));
        _leagueTable.SetCountry(currentCountry);
        _leagueTable.SetTier(currentTier);
    }
    private void Update()
    {
        if(tableSetUp)
        {
            timeOnLeague += Time.deltaTime;
            if(timeOnLeague >= viewLeagueDuration)
            {
                GetNextLeague();
                timeOnLeague = 0;
            }
        }
    }

    private void GetNextLeague()
    {
        currentTier++;

        // The home country is toured first, wrapping past its last tier to tier 1 and leaving once
        // the start tier comes round again, so that tier is not shown twice. Example with three
        // leagues and start tier 2: 2, 3, 1, then the next country's tier 1. The flag then stays
        // set, so the home country is later treated like any other.
        if(!seenAllOurLeaguesOnce && currentCountry == startCountry)
        {
            if(currentTier > CompetitionManager.GetLeagueCountForCountry(currentCountry))
            {
                currentTier = 1;
            }
            if(currentTier == startTier)
            {
                seenAllOurLeaguesOnce = true;
                currentTier = 1;
                SetNextCountry();
            }
        }
        else if(currentTier > CompetitionManager.GetLeagueCountForCountry(currentCountry))
        {
            currentTier = 1;
            SetNextCountry();
        }

        SetUpLeagueTable();

    }

    private void SetNextCountry()
    {
        // Steps to the next enum value, wrapping Country.Max back to Argentina, and keeps stepping
        // past countries with no leagues.
        currentCountry = currentCountry + 1;
        if(currentCountry == Country.Max)
        {
            currentCountry = Country.Argentina;
        }
        while(CompetitionManager.GetLeagueCountForCountry(currentCountry) == 0)
        {
            currentCountry = currentCountry + 1;
            if (currentCountry == Country.Max)
            {
                currentCountry = Country.Argentina;
            }
        }
    }
}
