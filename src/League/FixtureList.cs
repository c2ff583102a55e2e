/*
 * Builds the fixture list shown in a ManagedScrollList. Setting a competition ID or a date change
 * only raises a flag, and LateUpdate rebuilds the list at most once per frame. The rebuild first
 * picks a date range, then filters by competition type and optionally by the player's club. It
 * then sorts the fixtures and, for cup-style competitions, inserts round-divider entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FixtureList : MonoBehaviour
{
    //Inspector variables
    [SerializeField] string _competitionID = string.Empty;

    /// <summary>
    /// _fromCurrentDate takes precedence over _todayOnly. When neither is set, every fixture is
    /// considered.
    /// </summary>
    public bool _fromCurrentDate;
    public bool _todayOnly;
    public bool _myTeamOnly;
    public bool _useDividers = true;

    public int _maxCount = -1;

    /// <summary>
    /// NeedsUpdate sets this and LateUpdate clears it, so several changes in one frame cause only
    /// one rebuild.
    /// </summary>
    private bool _awaitingUpdate;


    public ManagedScrollList _fixtureDisplay;

    private void OnEnable()
    {
        DateManager.DateChanged += NeedsUpdate;
    }

    private void OnDisable()
    {
        DateManager.DateChanged -= NeedsUpdate;
    }

    public void SetCompetitionID(string ID)
    {
        _competitionID = ID;
        NeedsUpdate();
    }

    public void NeedsUpdate()
    {
        _awaitingUpdate = true;
    }

    private void LateUpdate()
    {
        if (_awaitingUpdate)
        {
            // The club filter always comes from _myTeamOnly here, not from the caller.
            OnChangeLeague(_competitionID, _myTeamOnly);
            _awaitingUpdate = false;
        }
    }

    public void OnChangeLeague(string leagueID, bool yourClubOnly = false)
    {
        // The list is cleared before the early return, so a club-only view with no club shows
        // empty.
        _fixtureDisplay.ClearList(true);
        if (yourClubOnly && GameController.Instance.GetMyClub() == null)
        {
            return;
        }

        List<Fixture> fixList = new List<Fixture>();

        if(_fromCurrentDate)
        {
            fixList = FixtureManager.GetFixturesFromDate(DateManager.GetDate());
        }
        else if (_todayOnly)
        {
            fixList = FixtureManager.GetFixturesForDate(DateManager.GetDate());
        }
        else
        {
            fixList = FixtureManager.GetAllFixtures();
        }

        FixtureType compType = CompetitionManager.GetCompetitionType(leagueID);

        // An empty leagueID skips competition filtering, and only the optional club filter
        // applies.
        if (leagueID.Length > 0)
        {
            switch (compType)
            {
                case FixtureType.League:                    
                    League league = CompetitionManager.GetLeagueByID(leagueID);
                    if (yourClubOnly)
                    {
                        Club myClub = GameController.Instance.GetMyClub();
                        // League views also include fixtures from the league's playoff
                        // competition, looked up through _playoffID.
                        fixList = fixList.FindAll(c => (c._compID == leagueID || c._compID == league._playoffID)
                        && (c._homeTeam == myClub || c._awayTeam == myClub));
                    }
                    else
                    {
                        fixList = fixList.FindAll(c => (c._compID == leagueID || c._compID == league._playoffID));
                    }

                    break;
                case FixtureType.DomCup:
                case FixtureType.Euro:
                case FixtureType.Champs:
                    if (yourClubOnly)
                    {
                        Club myClub = GameController.Instance.GetMyClub();
                        fixList = fixList.FindAll(c => (c._compID == leagueID) && (c._homeTeam == myClub || c._awayTeam == myClub));
                    }
                    else
                    {
                        fixList = fixList.FindAll(c => c._compID == leagueID);
                    }
                    break;
                case FixtureType.Friendly:
                    if (yourClubOnly)
                    {
                        Club myClub = GameController.Instance.GetMyClub();
                        fixList = fixList.FindAll(c => (c._compID == leagueID) && (c._homeTeam == myClub || c._awayTeam == myClub));
                    }
                    else
                    {
                        // Without the club filter, friendlies are limited to those where either
                        // side shares the player's club's country. If there is no club, every
                        // friendly in this competition is kept.
                        Club myClub = GameController.Instance.GetMyClub();
                        if (myClub != null)
                        {
                            fixList = fixList.FindAll(c => c._compID == leagueID &&
                            (c._homeTeam.Country == myClub.Country || c._awayTeam.Country == myClub.Country));
                        }
                        else
                        {
                            fixList = fixList.FindAll(c => c._compID == leagueID);
                        }
                    }
                    break;
                case FixtureType.Playoffs:
                    if (yourClubOnly)
                    {
                        Club myClub = GameController.Instance.GetMyClub();
                        fixList = fixList.FindAll(c => (c._compID == leagueID) && (c._homeTeam == myClub || c._awayTeam == myClub));
                    }
                    else
                    {
                        fixList = fixList.FindAll(c => (c._compID == leagueID));
                    }
                    break;
            }
        }
        else
        {
            Club myClub = GameController.Instance.GetMyClub();
            if (yourClubOnly)
            {
                fixList = fixList.FindAll(c => c._homeTeam == myClub || c._awayTeam == myClub);
            }
        }

        //Sort
        if(leagueID.Length == 1)
        {
            fixList = fixList.OrderBy(p => p._homeTeam.Country).ThenBy(p => p._homeTeam.GetTier(false)).ToList();
        }
        else
        {
            fixList.Sort((p1, p2) => p1._matchDate.CompareTo(p2._matchDate));
        }

        if(_useDividers)
        {
            switch(compType)
            {
                case FixtureType.DomCup:
                case FixtureType.Euro:
                case FixtureType.Champs:


                    // Starting at 0 means fixtures whose round is 0 get no divider.
                    byte latestRound = 0;

                    // Each time the round changes in the sorted list, a divider is inserted before
                    // that fixture and i skips past it so the fixture is not checked again. For
                    // example, rounds 1,1,2 become D1,f,f,D2,f.
                    for(int i = 0; i < fixList.Count; i++)
                    {
                        if(fixList[i]._round != latestRound)
                        {
                            latestRound = fixList[i]._round;
                            Fixture dividerFix = new Fixture();
                            dividerFix._compID = fixList[i]._compID;
                            dividerFix._gameID = -500; //_gameID value is exploited to indicate this is only a end-round divider
                            dividerFix._round = latestRound;

                            fixList.Insert(i, dividerFix);
                            i++;
                        }
                    }

                    break;
            }
        }
        _fixtureDisplay.SetListData(fixList);
    }

    /// <summary>
    /// Shows all fixtures of the league for the given country and tier, including its playoff
    /// fixtures, sorted by date. It returns without clearing the list when the country has no
    /// leagues.
    /// </summary>
    public void OnChangeCup(Country country, int tier)
    {
        if (CompetitionManager.GetLeagueCountForCountry(country) <= 0)
        {
            return;
        }

        League league = CompetitionManager.GetLeague(country, tier);

        _fixtureDisplay.ClearList(true);

        List<Fixture> fixList = FixtureManager.GetAllFixtures().FindAll(c => c._compID == league._compID  || c._compID == league._playoffID);

        // When nothing matches, the list stays cleared and SetListData is not called.
        if (fixList.Count > 0)
        {
            fixList.Sort((p1, p2) => p1._matchDate.CompareTo(p2._matchDate));
            _fixtureDisplay.SetListData(fixList);
        }
    }
}
