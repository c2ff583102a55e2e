using UnityEngine;
using UnityEngine.UI;

// One row of FixturesResultsDisplay: the two clubs, and the score once the match is played.
public class FixtureResultEntry : MonoBehaviour
{
    public Text _homeTeam;
    public Text _awayTeam;
    public Text _score;

    public void SetResult(Fixture fixture)
    {
        SetFixture(fixture._homeTeam, fixture._awayTeam);
        _score.text = fixture._homeScore + " - " + fixture._awayScore;
    }

    public void SetFixture(Club home, Club away)
    {
        _homeTeam.text = home.ClubName;
        _awayTeam.text = away.ClubName;
        _score.text = string.Empty;
    }
}
