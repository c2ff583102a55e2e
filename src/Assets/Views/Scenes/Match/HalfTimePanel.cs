/*
 * Half-time screen for today's fixture. When a manager brings it in, it fills in the teams, score,
 * badges, venue, attendance, competition, round and date from the fixture and the live match
 * engine, and prepares three staff messages. The messages then appear one after another: the
 * manager's starts once the bring-in finishes, and Update starts each later one when the previous
 * one reports it can advance, with tweetsScaled holding the stage. Continue leaves for the
 * post-match scene that matches the screen orientation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HalfTimePanel : BasePanel
{
    public Image homeTeamBackground;
    public Text homeTeamName;
    public Text homeTeamScore;
    public ClubBadge homeBadge;

    public Image awayTeamBackground;
    public Text awayTeamName;
    public Text awayTeamScore;
    public ClubBadge awayBadge;

    public Text venueName;
    public Text attanedance;
    public Text competitionName;
    public Text roundName;

    public Text matchDate;

    public HalfTimeMsg managerMsg;
    public HalfTimeMsg assistantManagerMsg;
    public HalfTimeMsg sportsScientistMsg;

    public GameObject teamTalkPanel;

    public MatchDisplayPanel_Stats matchStats;

    /// <summary>
    /// Stage of the message sequence: 0 means waiting on the manager's message, 1 on the
    /// assistant's, and 2 means all have started.
    /// </summary>
    int tweetsScaled = 0;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // The fixture fields are only refreshed when a manager brings the panel in. The match
        // stats panel is brought in either way.
        if (calledByManager)
        {
            Fixture fixtureData = GameController.Instance.GetTodaysFixture();
            if (fixtureData != null)
            {
                homeTeamName.text = fixtureData._homeTeam.ClubName.ToUpper();
                awayTeamName.text = fixtureData._awayTeam.ClubName.ToUpper();

                // The score comes from the engine's live team stats, with true for home and false
                // for away, rather than from the fixture.
                homeTeamScore.text = matchStats.GetEngine().GetTeamStats(true)._goals.ToString();
                awayTeamScore.text = matchStats.GetEngine().GetTeamStats(false)._goals.ToString();

                homeBadge.SetBadge(fixtureData._homeTeam);
                awayBadge.SetBadge(fixtureData._awayTeam);

                // Revenue type 2 shows the national stadium instead of the home ground.
                if (CompetitionManager.GetRevenueType(fixtureData) == 2)
                    venueName.text = I2.Loc.ScriptLocalization.NationalStadium;
                else
                    venueName.text = fixtureData._homeTeam.GetGroundName();

                attanedance.text = I2.Loc.ScriptLocalization.Attendance + " " + fixtureData.GetAttendance(false).ToString("n0");
                competitionName.text = CompetitionManager.GetCompetitionName(fixtureData._compID);
                // Competition IDs of length 3 or less, or of exactly 5, get no round name.
                if (fixtureData._compID.Length > 3 && fixtureData._compID.Length != 5)
                    roundName.text = CompetitionManager.GetRoundName(fixtureData._compID, fixtureData._round);
                else
                    roundName.text = string.Empty;

                matchDate.text = fixtureData._matchDate.ToLongDateString();

                SetupMessages(fixtureData);

                // Resetting the stage lets the staggered message sequence replay each time the
                // panel is filled.
                tweetsScaled = 0;
            }
        }
        matchStats.PanelBringIn();
    }

    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();

        managerMsg.StartLerp();
    }

    public void SetupMessages(Fixture fixture)
    {
        // The team talk is hidden with no messages set when there is no fixture or when the match
        // time divided by 60 is over 70.
        if (fixture == null || matchStats.GetEngine().GetMatchTime() / 60 > 70)
        {
            if (teamTalkPanel != null)
                teamTalkPanel.SetActive(false);
            return;
        }
        else
        {
            if (teamTalkPanel != null)
                teamTalkPanel.SetActive(true);
            Club club = GameController.Instance.GetMyClub();

            managerMsg.SetMessage(fixture, matchStats.GetEngine(), club);
            assistantManagerMsg.SetMessage(fixture, matchStats.GetEngine(), club);
            sportsScientistMsg.SetMessage(fixture, matchStats.GetEngine(), club);

        }
    }

    public void Continue()
    {
        // The panel is dismissed before the scene loads.
        Dismiss();
        if (DataManager.IsLandscape())
            SceneManager.LoadScene("Post Match");
        else
            SceneManager.LoadScene("Post Match Port");
    }

    public override void Update()
    {
        base.Update();

        // Each step is gated on the previous message's CanAdvance, so the assistant and sports
        // scientist messages start in order, at most one per frame.
        if (tweetsScaled == 0 && managerMsg.CanAdvance())
        {
            tweetsScaled++;
            assistantManagerMsg.StartLerp();
        }
        else if (tweetsScaled == 1 && assistantManagerMsg.CanAdvance())
        {
            tweetsScaled++;
            sportsScientistMsg.StartLerp();
        }

    }

    public void OnResume()
    {
        GoToLastPanel();
    }

}
