/*
 * Shows one fixture from the point of view of the player's club: the opponent's badge and name
 * with a home or away tag, the competition, the score or penalty score, and a day/month date. The
 * club is read from GameController before the null check. Which side counts as the opponent
 * depends on whether the club is the home team or the away team.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class FixtureEntryShort : MonoBehaviour
{
    public CompetitionBadge compBadge;
    public Text compName;
    public ClubBadge oppBadge;
    public Text oppName;
    public Text homeAway;
    public Text homeScore;
    public Text awayScore;
    public Text date;
    public void SetFixture(Fixture fixture)
    {
        Club myClub = GameController.Instance.GetMyClub();

        if(fixture == null)
        {
            return;
        }

        if (compBadge != null)
        {
            compBadge.SetCompetition(fixture._compID);
        }

        if(compName != null)
        {
            compName.text = CompetitionManager.GetShortCompetitionName(fixture._compID);
        }

        // If the player's club is on neither side, the opponent fields and the home/away tag are
        // left unchanged.
        if(fixture._homeTeam == myClub)
        {
            if (fixture._awayTeam != null)
            {
                oppBadge.gameObject.SetActive(true);
                oppBadge.SetBadge(fixture._awayTeam);
                oppName.text = fixture._awayTeam.ClubName;
                homeAway.text = ScriptLocalization.HomeShort;
            }
            else
            {
                // With no opponent known, the home/away text is not updated.
                oppBadge.gameObject.SetActive(false);
                oppName.text = "???";
            }
        }
        else if(fixture._awayTeam == myClub)
        {
            if(fixture._homeTeam != null)
            {
                oppBadge.gameObject.SetActive(true);
                oppBadge.SetBadge(fixture._homeTeam);
                oppName.text = fixture._homeTeam.ClubName;
                homeAway.text = ScriptLocalization.AwayShort;
            }
            else
            {
                oppBadge.gameObject.SetActive(false);
                oppName.text = "???";
            }
        }

        if (fixture._played)
        {
            // A match that went to penalties shows the shootout counts in brackets. Otherwise the
            // full-time score is shown.
            if (fixture.WentToPenalties())
            {
                if (homeScore != null)
                {
                    homeScore.text = Utils.StringFormat("({0})", fixture._homePenalties.ToString());
                }

                if (awayScore != null)
                {
                    awayScore.text = Utils.StringFormat("({0})", fixture._awayPenalties.ToString());
                }
            }
            else
            {
                if (homeScore != null)
                {
                    homeScore.text = fixture._homeScore.ToString();
                }

                if (awayScore != null)
                {
                    awayScore.text = fixture._awayScore.ToString();
                }
            }
        }
        else
        {
            if (homeScore != null)
            {
                homeScore.text = string.Empty;
            }

            if (awayScore != null)
            {
                awayScore.text = string.Empty;
            }
        }

        if(date != null)
        {
            // The format dd/M gives a two-digit day and an unpadded month, so 5 March becomes
            // 05/3.
            date.text = fixture._matchDate.ToString("dd/M");
        }

    }


}
