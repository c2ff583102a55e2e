/*
 * Fills the end-of-match summary panel from today's fixture and then moves on to the post-match
 * scene. BringIn writes the team names, the score (or the shoot-out tally), badges, venue,
 * attendance, competition, round and date, then fills the player slots from each club's last
 * starting eleven plus the substitutes who came on. If `_awayPlayers` has slots, both squads show
 * at once. Otherwise the `_homePlayers` slots show the user's club first, and the first Continue
 * refills them with the opponent. The `page` field tracks that step, and the next Continue loads
 * the post-match scene.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndGameStats_Panel : BasePanel
{
    public Image homeTeamBackground = null;
    public Text homeTeamName = null;
    public Text homeTeamScore = null;
    public ClubBadge homeBadge = null;

    public Image awayTeamBackground = null;
    public Text awayTeamName = null;
    public Text awayTeamScore = null;
    public ClubBadge awayBadge = null;

    public Text venueName = null;
    public Text attendance = null;
    public Text competitionName = null;
    public Text roundName = null;
    public Text matchDate = null;

    public HTPlayerDisplay[] _homePlayers = null;
    public HTPlayerDisplay[] _awayPlayers = null;

    /// <summary>
    /// Only matters when `_awayPlayers` is empty. It starts at 1 while the user's squad is shown;
    /// Continue sets it to 2 after swapping in the opponent, so the following Continue leaves the
    /// panel.
    /// </summary>
    int page = 1;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        // Only a manager-driven BringIn fills the panel; other calls just run the base behaviour
        // and keep whatever is already shown.
        if (calledByManager == true)
        {
            Fixture fixture = GameController.Instance.GetTodaysFixture();
            if (fixture != null)
            {
                homeTeamName.text = fixture._homeTeam.ClubName.ToUpper();
                awayTeamName.text = fixture._awayTeam.ClubName.ToUpper();

                // After a shoot-out the score labels show only the penalty counts in brackets,
                // e.g. "(4)" and "(3)", not the goals from open play.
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

                // Matches whose revenue type is National are shown at the national stadium instead
                // of the home club's ground.
                if (CompetitionManager.GetRevenueType(fixture) == RevenueType.National)
                {
                    venueName.text = ScriptLocalization.NationalStadium;
                }
                else
                {
                    venueName.text = fixture._homeTeam.GetGroundName();
                }
                // The "n0" format adds digit grouping and no decimals in the current culture, so
                // 12345 shows as "12,345" in English.
                attendance.text = ScriptLocalization.Attendance + " " + fixture.GetAttendance(false).ToString("n0");
                competitionName.text = CompetitionManager.GetCompetitionName(fixture._compID);
                // A round name is shown only for competition IDs longer than three characters
                // whose length is not exactly five; any other ID leaves the label empty.
                if (fixture._compID.Length > 3 && fixture._compID.Length != 5)
                {
                    roundName.text = CompetitionManager.GetRoundName(fixture._compID, fixture._round);
                }
                else
                {
                    roundName.text = string.Empty;
                }
                matchDate.text = fixture._matchDate.ToLongDateString();

                // A non-empty `_awayPlayers` array selects the two-column layout; an empty one
                // selects the single-column layout handled in the else branch and in Continue.
                if (_awayPlayers.Length > 0)
                {
                    Player homeStar, awayStar;
                    fixture._homeTeam._squadController.GetLastMatchStarPlayer(out homeStar);
                    fixture._awayTeam._squadController.GetLastMatchStarPlayer(out awayStar);
                    var homeMatchPlayers = new System.Collections.Generic.List<Player>();
                    homeMatchPlayers.AddRange(fixture._homeTeam._squadController.GetLastStartingEleven());
                    // Substitutes are kept only if their last-match start time is zero or more, so
                    // unused bench players are left out and appear after the starting eleven.
                    homeMatchPlayers.AddRange(fixture._homeTeam._squadController.GetLastStartingSubs().FindAll(p => p._lastMatchStats._startTime >= 0));
                    // Slots beyond the number of match players are cleared with a null player;
                    // players beyond the number of slots are not shown.
                    for (int i = 0; i < _homePlayers.Length; ++i)
                    {
                        if (i < homeMatchPlayers.Count)
                        {
                            // The star marker is a reference comparison against the player
                            // returned by GetLastMatchStarPlayer, so at most one slot per side is
                            // marked.
                            _homePlayers[i].SetPlayer(homeMatchPlayers[i], homeStar == homeMatchPlayers[i]);
                        }
                        else
                        {
                            _homePlayers[i].SetPlayer(null);
                        }
                    }

                    // The same list is reused for the away side, so it must be cleared first or
                    // the home players would fill the away slots.
                    homeMatchPlayers.Clear();
                    homeMatchPlayers.AddRange(fixture._awayTeam._squadController.GetLastStartingEleven());
                    homeMatchPlayers.AddRange(fixture._awayTeam._squadController.GetLastStartingSubs().FindAll(p => p._lastMatchStats._startTime >= 0));
                    for (int i = 0; i < _awayPlayers.Length; ++i)
                    {
                        if (i < homeMatchPlayers.Count)
                        {
                            _awayPlayers[i].SetPlayer(homeMatchPlayers[i], awayStar == homeMatchPlayers[i]);
                        }
                        else
                        {
                            _awayPlayers[i].SetPlayer(null);
                        }
                    }
                }
                else
                {
                    // Single-column layout: the user's club is shown first whether it played at
                    // home or away; the opponent follows on the second page.
                    Player homeStar;
                    GameController.Instance.GetMyClub()._squadController.GetLastMatchStarPlayer(out homeStar);
                    var homeMatchPlayers = new System.Collections.Generic.List<Player>();
                    homeMatchPlayers.AddRange(GameController.Instance.GetMyClub()._squadController.GetLastStartingEleven());
                    homeMatchPlayers.AddRange(GameController.Instance.GetMyClub()._squadController.GetLastStartingSubs().FindAll(p => p._lastMatchStats._startTime >= 0));
                    for (int i = 0; i < _homePlayers.Length; ++i)
                    {
                        if (i < homeMatchPlayers.Count)
                        {
                            _homePlayers[i].SetPlayer(homeMatchPlayers[i], homeStar == homeMatchPlayers[i]);
                        }
                        else
                        {
                            _homePlayers[i].SetPlayer(null);
                        }
                    }
                }
            }
        }
    }

    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();
    }

    public void Continue()
    {
        // The first Continue in the single-column layout swaps the slots to the opponent instead
        // of leaving the panel.
        if (page == 1 && _awayPlayers.Length == 0)
        {
            var homeMatchPlayers = new System.Collections.Generic.List<Player>();
            Club otherTeam = null;
            Fixture fixture = GameController.Instance.GetTodaysFixture();
            // The opponent is whichever side of today's fixture is not the user's club, found by
            // comparing the home team with GetMyClub.
            if (fixture._homeTeam == GameController.Instance.GetMyClub())
            {
                otherTeam = fixture._awayTeam;
            }
            else
            {
                otherTeam = fixture._homeTeam;
            }
            homeMatchPlayers.AddRange(otherTeam._squadController.GetLastStartingEleven());
            homeMatchPlayers.AddRange(otherTeam._squadController.GetLastStartingSubs().FindAll(p => p._lastMatchStats._startTime >= 0));
            Player awayStar;
            otherTeam._squadController.GetLastMatchStarPlayer(out awayStar);
            for (int i = 0; i < _homePlayers.Length; ++i)
            {
                if (i < homeMatchPlayers.Count)
                {
                    _homePlayers[i].SetPlayer(homeMatchPlayers[i], homeMatchPlayers[i] == awayStar);
                }
                else
                {
                    _homePlayers[i].SetPlayer(null);
                }
            }
            page = 2;
        }
        else
        {
            // Every later Continue, and any Continue in the two-column layout, dismisses the
            // panel. It then loads the landscape or portrait post-match scene to match the device
            // orientation.
            Dismiss();
            if (DataManager.IsLandscape())
            {
                SceneManager.LoadScene("Post Match");
            }
            else
            {
                SceneManager.LoadScene("Post Match Port");
            }
        }
    }
}
