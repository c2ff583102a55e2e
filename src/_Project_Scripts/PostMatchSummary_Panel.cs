/*
 * Fills a post-match summary panel with both teams' names, score and match statistics, read from
 * the scene's MatchEngine when the panel manager brings the panel in. Team 0 of the engine is
 * shown as home and team 1 as away. ContinuePressed then leaves for the hub scene that matches the
 * screen orientation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PostMatchSummary_Panel : BasePanel
{
    public Text _homeTeamName, _homeTeamScore, _homeTeamOnShots, _homeTeamOffShots, _homeTeamPassAcc, _homeTeamYellows, _homeTeamReds,
                            _homeTeamPossession, _homeCorners;

    public Text  _awayTeamName, _awayTeamScore, _awayTeamOnShots, _awayTeamOffShots, _awayTeamPassAcc, _awayTeamYellows, _awayTeamReds,
                            _awayTeamPossession, _awayCorners;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Stats are filled only when the manager opens the panel; other BringIn calls just run the
        // base behaviour.
        if(calledByManager){
            Fixture fixture = GameController.Instance.GetTodaysFixture();

            MatchEngine engine = FindObjectOfType(typeof(MatchEngine)) as MatchEngine;
            MatchSquad h = engine.GetTeam(0);
            MatchSquad a = engine.GetTeam(1);

            _homeTeamName.text = h._manager.GetClub().ClubName;
            _homeTeamScore.text = engine.GetHomeScore().ToString();
            _homeTeamOnShots.text = $"{h._stats._shotsOnTarget}";
            _homeTeamOffShots.text = $"{h._stats._shotsOffTarget}";
            _homeTeamPassAcc.text = $"{h._stats.GetPassAccuracy()}%";
            _homeTeamYellows.text = $"{h._stats._yellowCards}";
            _homeTeamReds.text = $"{h._stats._redCards}";
            // Possession is shown as this team's share of the combined possession count, rounded
            // to a whole percent: 300 home and 200 away gives 300/500*100 = 60%.
            _homeTeamPossession.text = $"{Mathf.Round(((float)h._stats._possession/((float)h._stats._possession+(float)a._stats._possession))*100)}%";
            _homeCorners.text = $"{h._stats._corners}";

            _awayTeamName.text = a._manager.GetClub().ClubName;
            _awayTeamScore.text = engine.GetAwayScore().ToString();
            _awayTeamOnShots.text = $"{a._stats._shotsOnTarget}";
            _awayTeamOffShots.text = $"{a._stats._shotsOffTarget}";
            _awayTeamPassAcc.text = $"{a._stats.GetPassAccuracy()}%";
            _awayTeamYellows.text = $"{a._stats._yellowCards}";
            _awayTeamReds.text = $"{a._stats._redCards}";
            _awayTeamPossession.text = $"{Mathf.Round(((float)a._stats._possession/((float)h._stats._possession+(float)a._stats._possession))*100)}%";
            _awayCorners.text = $"{a._stats._corners}";
        }
    }

    /// <summary>
    /// Loads the landscape or portrait hub scene synchronously, chosen by DataManager.IsLandscape.
    /// </summary>
    public void ContinuePressed()
    {
        if(DataManager.IsLandscape()){
            SceneManager.LoadScene("Game Hub");
        }else{
            SceneManager.LoadScene("Game Hub Port");
        }
    }
}
