/*
 * Fills text fields with a player's season statistics from GetSeasonStats, including the derived
 * passes-made total and a pass success percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;


public class PlayerStatsDisplay : BasePanel
{
    public Text _played;
    public Text _subbed;
    public Text _yellows;
    public Text _reds;
    public Text _fouls;
    public Text _passesMade;
    public Text _passesCompleted;
    public Text _passSuccess;
    public Text _goals;
    public Text _assists;

    public void SetPlayer(Player p)
    {
        PlayerSeasonStats stats = p.GetSeasonStats();

        _played.text = stats._matchesPlayed.ToString();
        _subbed.text = stats._subbedOn.ToString();
        _yellows.text = stats._yellowCards.ToString();
        _reds.text = stats._redCards.ToString();
        _fouls.text = stats._fouls.ToString();
        _passesMade.text = (stats._successfulPasses + stats._failedPasses).ToString();
        _passesCompleted.text = stats._successfulPasses.ToString();

        // Rounded to a whole percent, e.g. 7 successful and 3 failed passes gives 70%; with no
        // passes attempted the localised not-applicable text is shown instead of dividing by zero.
        if (stats._successfulPasses > 0 || stats._failedPasses > 0)
        {
            _passSuccess.text = Mathf.Round(((float)stats._successfulPasses / (float)(stats._successfulPasses + stats._failedPasses)) * 100).ToString() + "%";
        }
        else
        {
            _passSuccess.text = ScriptLocalization.NotApplicable;
        }

        _goals.text = stats._goals.ToString();
        _assists.text = stats._assists.ToString();
    }
}
