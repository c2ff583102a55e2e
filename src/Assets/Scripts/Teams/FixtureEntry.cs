/*
 * Renders one row of a managed scroll list, either as a fixture or as a round divider. UpdateData
 * casts the item to Fixture and passes it to SetFixture. A fixture whose _gameID is -500 is drawn
 * as a divider carrying its round name. Any other fixture switches the row back to fixture mode
 * and fills in team names, badges, competition, date, round and score. Because rows are reused,
 * each branch toggles the fixture and divider holders so that only one of them shows.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class FixtureEntry : ManagedScrollItem
{
    public Text _homeTeam;
    public Text _awayTeam;
    public Text _date;
    public Text _homeScore;
    public Text _awayScore;

    public Text _competitionName;
    public Text _roundName;

    public Text _dividerText;

    /// <summary>
    /// Set only for real fixtures, not dividers. Read by the badge setup and OutputFixtureLog.
    /// </summary>
    private Fixture _fixture;
    public RectTransform _rect;


    public ClubBadge _homeBadge;
    public ClubBadge _awayBadge;

    public CompetitionBadge _compBadge;

    public GameObject _fixtureHolder;
    public GameObject _dividerHolder;

    public override RectTransform GetRect()
    {
        return _rect;
    }

    /// <summary>
    /// An item that is not a Fixture becomes null after the cast, and SetFixture then returns
    /// without changing the row.
    /// </summary>
    public override void UpdateData<T>(T data)
    {
        if (data != null)
        {
            SetFixture(data as Fixture);
        }
    }

    public override void Destroy()
    {
        Destroy(gameObject);
    }

    public void SetFixture(Fixture fixture)
    {
        if (fixture == null) return;

        // A _gameID of -500 marks a divider row. It returns early, so _fixture keeps whatever
        // value it held before.
        if(fixture._gameID == -500)
        {
            SetAsDivider(CompetitionManager.GetRoundName(fixture._compID, fixture._round));
            return;
        }

        if (_fixtureHolder != null)
        {
            if(_fixtureHolder.activeSelf == false)
            {
                _fixtureHolder.SetActive(true);
            }
        }
        if(_dividerHolder != null)
        {
            if(_dividerHolder.activeSelf == true)
            {
                _dividerHolder.SetActive(false);
            }
        }


        _fixture = fixture;
        // A missing team shows ??? as its name, and its badge is hidden further down.
        if (_homeTeam != null)
        {
            if (fixture._homeTeam != null)
            {
                _homeTeam.text = fixture._homeTeam.ClubName;
            }
            else
            {
                _homeTeam.text = "???";
            }
        }

        if (_awayTeam != null)
        {
            if(fixture._awayTeam != null)
            {
                _awayTeam.text = fixture._awayTeam.ClubName;
            }
            else
            {
                _awayTeam.text = "???";
            }
        }

        if (_homeBadge != null)
        {
            if(fixture._homeTeam != null)
            {
                _homeBadge.gameObject.SetActive(true);
                _homeBadge.SetBadge(_fixture._homeTeam);
            }
            else
            {
                _homeBadge.gameObject.SetActive(false);
            }
        }

        if (_awayBadge != null)
        {
            if (fixture._awayTeam != null)
            {
                _awayBadge.gameObject.SetActive(true);
                _awayBadge.SetBadge(_fixture._awayTeam);
            }
            else
            {
                _awayBadge.gameObject.SetActive(false);
            }
        }

        if (_compBadge != null)
        {
            _compBadge.SetCompetition(_fixture._compID);
        }

        if (_date != null)
        {
            _date.text = fixture._dateString;
        }

        if (_competitionName != null)
        {
            _competitionName.text = CompetitionManager.GetShortCompetitionName(fixture._compID);
        }

        // The round name is shown only for competition IDs longer than 3 characters and not
        // exactly 5. For example, an ID of length 4 or 6 shows it, while length 3 or 5 leaves it
        // empty.
        if(_roundName != null)
        {
            if (fixture._compID.Length > 3 && fixture._compID.Length != 5)//Won't fit onto the UI if it's too long
            {
                _roundName.text = CompetitionManager.GetRoundName(fixture._compID, fixture._round).ToString();
            }
            else
            {
                _roundName.text = string.Empty;
            }
        }
        
        if (fixture._played)
        {
           // After penalties, both score fields show the shootout totals in brackets, such as (4)
           // and (3), instead of the match score.
           if(fixture.WentToPenalties())
            {
                if (_homeScore != null)
                {
                    _homeScore.text = Utils.StringFormat("({0})", fixture._homePenalties.ToString());
                }

                if (_awayScore != null)
                {
                    _awayScore.text = Utils.StringFormat("({0})", fixture._awayPenalties.ToString());
                }
            }
           else
            {
                if (_homeScore != null)
                {
                    _homeScore.text = fixture._homeScore.ToString();
                }

                if (_awayScore != null)
                {
                    _awayScore.text = fixture._awayScore.ToString();
                }
            }

        }
        else
        {
            // An unplayed fixture clears both scores so that a reused row keeps no old result.
            if (_homeScore != null)
            {
                _homeScore.text = string.Empty;
            }

            if (_awayScore != null)
            {
                _awayScore.text = string.Empty;
            }
        }
    }

    public void SetAsDivider(string roundName)
    {
        // Without a divider holder, the call leaves the row as it was.
        if (_dividerHolder != null)
        {
            if (_fixtureHolder.activeSelf == true)
            {
                _fixtureHolder.SetActive(false);
            }
            if (_dividerHolder.activeSelf == false)
            {
                _dividerHolder.SetActive(true);
            }

            _dividerText.text = roundName;
        }
    }

    //For development purposes
    public void OutputFixtureLog()
    {
        _fixture.LogFixtureStats();
    }
}
