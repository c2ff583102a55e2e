/*
 * Fills the end-of-match panel from today's fixture when the panel manager brings it in. It sets
 * the teams, the score, the venue, the attendance, the competition, the round and the date. Press,
 * fan and player tweets slide in one after another: the press tweet starts when the bring-in
 * finishes, and Update starts each later tweet once the one before can advance. A rating prompt
 * appears after two straight wins, and Continue loads the post-match scene that fits the screen
 * orientation.
 */
using System;
using I2.Loc;
using PaperPlaneTools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndMatchPanel : BasePanel
{
    public Image                 homeTeamBackground     = null;
    public Text                  homeTeamName           = null;
    public Text                  homeTeamScore          = null;
    public ClubBadge             homeBadge              = null;

    public Image                 awayTeamBackground     = null;
    public Text                  awayTeamName           = null;
    public Text                  awayTeamScore          = null;
    public ClubBadge             awayBadge              = null;

    public Text                  venueName              = null;
    public Text                  attanedance            = null;
    public Text                  competitionName        = null;
    public Text                  roundName              = null;
    public Text                  matchDate              = null;

    public SocialMedisTweets     pressTweet             = null;
    public SocialMedisTweets     fanTweet               = null;
    public SocialMedisTweets     playerTweet            = null;

    /// <summary>
    /// Tracks which tweet stage has begun: 0 means waiting on the press tweet, 1 means waiting on
    /// the fan tweet, and 2 means all tweets have started.
    /// </summary>
    int                          tweetsScaled           = 0;
    
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        // The fields are filled only on manager-driven bring-ins, and only when a fixture exists
        // today.
        if (calledByManager == true)
        {
            Fixture fixture = GameController.Instance.GetTodaysFixture();
            if (fixture != null)
            {
                homeTeamName.text = fixture._homeTeam.ClubName.ToUpper();
                awayTeamName.text = fixture._awayTeam.ClubName.ToUpper();

                // In a shootout, the penalty tally replaces the match score in brackets, for
                // example "(4)" and "(3)".
                if (fixture.WentToPenalties())
                {
                    homeTeamScore.text = Utils.StringFormat("({0})", fixture._homePenalties.ToString());
                    awayTeamScore.text = Utils.StringFormat("({0})", fixture._awayPenalties.ToString());
                }
                else
                {
                    homeTeamScore.text = fixture._homeScore.ToString();
                    awayTeamScore.text = fixture._awayScore.ToString();
                }

                homeBadge.SetBadge(fixture._homeTeam);
                awayBadge.SetBadge(fixture._awayTeam);

                if (CompetitionManager.GetRevenueType(fixture) == RevenueType.National)
                {
                    venueName.text = ScriptLocalization.NationalStadium;
                }
                else
                {
                    venueName.text = fixture._homeTeam.GetGroundName();
                }

                // The "n0" format adds group separators and drops decimals, so 12345 becomes
                // "12,345" under an English culture.
                attanedance.text = ScriptLocalization.Attendance + " " + fixture.GetAttendance(false).ToString("n0");
                competitionName.text = CompetitionManager.GetCompetitionName(fixture._compID);
                // A competition ID of length 4 gets a round name, while lengths 3 and 5 leave it
                // blank.
                if(fixture._compID.Length > 3 && fixture._compID.Length != 5)
                {
                    roundName.text = CompetitionManager.GetRoundName(fixture._compID, fixture._round);
                }
                else
                {
                    roundName.text = string.Empty;
                }
                matchDate.text = fixture._matchDate.ToLongDateString();

                SetupTweets(fixture);

                // Resetting the stage here restarts the tweet sequence each time the panel is
                // shown.
                tweetsScaled = 0;
                CheckForRating();
            }
        }
    }

    /// <summary>
    /// Shows the rating box only when the club's last two fixtures are both wins.
    /// </summary>
    public void CheckForRating()
    {
        Club myClub = GameController.Instance.GetMyClub();
        var fixtures = FixtureManager.GetLastXFixturesForClub(myClub.ClubID, 2);
        int wins = 0;
        // This counts wins from the first fixture and stops at the first result not won by the
        // club. With fewer than two fixtures, the count cannot reach 2.
        for (int i = 0; i < fixtures.Count; ++i)
        {
            if (fixtures[i].GetWinner() == myClub)
            {
                wins++;
            }
            else
            {
                break;
            }
        }
        if (wins == 2)
        {
            RateBox.Instance.Show();
        }
    }

    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();
        pressTweet.StartLerp();
    }

    public void SetupTweets(Fixture fixture)
    {
        Club myClub = GameController.Instance.GetMyClub();
        pressTweet.SetTweet(fixture, myClub);
        fanTweet.SetTweet(fixture, myClub);
        playerTweet.SetTweet(fixture, myClub);
    }

    public void Continue()
    {
        Dismiss();
        if (DataManager.IsLandscape())
        {
            // The scene is chosen by orientation: "Post Match" in landscape, "Post Match Port"
            // otherwise.
            SceneManager.LoadScene("Post Match");
        }
        else
        {
            SceneManager.LoadScene("Post Match Port");
        }
    }

    public override void Update()
    {
        base.Update();
        // Each branch fires once, because the increment moves the stage past its own check.
        if(tweetsScaled == 0 && pressTweet.CanAdvance())
        {
            tweetsScaled++;
            fanTweet.StartLerp();
        }
        else if(tweetsScaled == 1 && fanTweet.CanAdvance())
        {
            tweetsScaled++;
            playerTweet.StartLerp();
        }
    }
}
