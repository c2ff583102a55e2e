/*
 * Shows side-by-side match statistics for the home and away teams cached by the base SetEngine.
 * PanelBringIn subscribes to match updates when an engine is set and fills every label, including
 * the club names. Each later match update refreshes every figure except the names and moves the
 * ball slider if one is assigned. PanelDismiss removes the subscription, so bring-in and dismiss
 * are meant to alternate.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchDisplayPanel_Stats : MatchDisplayPanel
{
    public Text _homeTeamName;
    public Text _homeTeamShots;
    public Text _homeTeamOnShots;
    public Text _homeTeamOffShots;
    public Text _homeTeamPassAcc;
    public Text _homeTeamYellows;
    public Text _homeTeamReds;
    public Text _homeTeamPasses;
    public Text _homeTeamFouls;
    public Text _homeTeamPossession;
    public Text _homeCorners;

    public Text _awayTeamName;
    public Text _awayTeamShots;
    public Text _awayTeamOnShots;
    public Text _awayTeamOffShots;
    public Text _awayTeamPassAcc;
    public Text _awayTeamYellows;
    public Text _awayTeamReds;
    public Text _awayTeamPasses;
    public Text _awayTeamFouls;
    public Text _awayTeamPossession;
    public Text _awayCorners;

    public Slider _ballPosition;

    public override void PanelBringIn()
    {

        //Link to update
        if (engine != null)
        {
            engine.MatchUpdated_Event += UpdateStats;
        }

        //Panel just come into view, update values
        GameController.Instance.GetTodaysFixture();
        _homeTeamName.text = homeTeam._manager.GetClub().ClubName;
        // Total shots are derived as off-target plus on-target; the separate labels show each
        // part.
        _homeTeamShots.text = (homeTeam._stats._shotsOffTarget + homeTeam._stats._shotsOnTarget).ToString();
        _homeTeamOnShots.text = homeTeam._stats._shotsOnTarget.ToString();
        _homeTeamOffShots.text = homeTeam._stats._shotsOffTarget.ToString();
        // Pass accuracy comes from the stats object, with a percent sign added.
        _homeTeamPassAcc.text = homeTeam._stats.GetPassAccuracy().ToString() + "%";
        _homeTeamYellows.text = homeTeam._stats._yellowCards.ToString();
        _homeTeamReds.text = homeTeam._stats._redCards.ToString();
        // Total passes are failed plus successful.
        _homeTeamPasses.text = (homeTeam._stats._failedPasses + homeTeam._stats._successfulPasses).ToString();
        _homeTeamFouls.text = homeTeam._stats._foulsMade.ToString();
        // Possession is this team's value as a share of both teams' combined value, scaled by 100
        // and rounded with Mathf.Round. The away label uses the same denominator.
        _homeTeamPossession.text = Mathf.Round((homeTeam._stats._possession / (homeTeam._stats._possession + awayTeam._stats._possession)) * 100).ToString() + "%";
        _homeCorners.text = (homeTeam._stats._corners).ToString();
        _awayTeamName.text = awayTeam._manager.GetClub().ClubName;
        _awayTeamShots.text = (awayTeam._stats._shotsOffTarget + awayTeam._stats._shotsOnTarget).ToString();
        _awayTeamOnShots.text = awayTeam._stats._shotsOnTarget.ToString();
        _awayTeamOffShots.text = awayTeam._stats._shotsOffTarget.ToString();
        _awayTeamPassAcc.text = awayTeam._stats.GetPassAccuracy().ToString() + "%";
        _awayTeamYellows.text = awayTeam._stats._yellowCards.ToString();
        _awayTeamReds.text = awayTeam._stats._redCards.ToString();
        _awayTeamPasses.text = (awayTeam._stats._failedPasses + awayTeam._stats._successfulPasses).ToString();
        _awayTeamFouls.text = awayTeam._stats._foulsMade.ToString();
        _awayTeamPossession.text = Mathf.Round((awayTeam._stats._possession / (homeTeam._stats._possession + awayTeam._stats._possession)) * 100).ToString() + "%";
        _awayCorners.text = (awayTeam._stats._corners).ToString();
    }

    public override void PanelDismiss()
    {
        if (engine != null)
        {
            engine.MatchUpdated_Event -= UpdateStats;
        }
    }

    /// <summary>
    /// Mirrors the calculations in PanelBringIn but leaves the club names alone, since they do not
    /// change during a match.
    /// </summary>
    private void UpdateStats()
    {
        //Match updated, refresh values
        _homeTeamShots.text = (homeTeam._stats._shotsOffTarget + homeTeam._stats._shotsOnTarget).ToString();
        _homeTeamOnShots.text = homeTeam._stats._shotsOnTarget.ToString();
        _homeTeamOffShots.text = homeTeam._stats._shotsOffTarget.ToString();
        _homeTeamPassAcc.text = homeTeam._stats.GetPassAccuracy().ToString() + "%";
        _homeTeamYellows.text = homeTeam._stats._yellowCards.ToString();
        _homeTeamReds.text = homeTeam._stats._redCards.ToString();
        _homeTeamPasses.text = (homeTeam._stats._failedPasses + homeTeam._stats._successfulPasses).ToString();
        _homeTeamFouls.text = homeTeam._stats._foulsMade.ToString();
        _homeTeamPossession.text = Mathf.Round((homeTeam._stats._possession / (homeTeam._stats._possession + awayTeam._stats._possession)) * 100).ToString() + "%";
        _homeCorners.text = (homeTeam._stats._corners).ToString();
        _awayTeamShots.text = (awayTeam._stats._shotsOffTarget + awayTeam._stats._shotsOnTarget).ToString();
        _awayTeamOnShots.text = awayTeam._stats._shotsOnTarget.ToString();
        _awayTeamOffShots.text = awayTeam._stats._shotsOffTarget.ToString();
        _awayTeamPassAcc.text = awayTeam._stats.GetPassAccuracy().ToString() + "%";
        _awayTeamYellows.text = awayTeam._stats._yellowCards.ToString();
        _awayTeamReds.text = awayTeam._stats._redCards.ToString();
        _awayTeamPasses.text = (awayTeam._stats._failedPasses + awayTeam._stats._successfulPasses).ToString();
        _awayTeamFouls.text = awayTeam._stats._foulsMade.ToString();
        _awayTeamPossession.text = Mathf.Round((awayTeam._stats._possession / (homeTeam._stats._possession + awayTeam._stats._possession)) * 100).ToString() + "%";
        _awayCorners.text = (awayTeam._stats._corners).ToString();

        // The slider is optional here and is set only when both it and the engine exist. Ball y is
        // divided by 28, so y 7 gives 0.25.
        if(_ballPosition != null && engine !=null)
        {
            _ballPosition.value = engine.GetBallPos().y / 28.0f;
        }
    }

}
