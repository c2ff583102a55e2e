/*
 * Fills a potential report panel for one player: each skill rating is multiplied by the ratio of
 * potential to overall and then floored, a localized verdict is picked from the potential tier,
 * and the loan button is enabled or disabled. All of this happens in SetPlayer, which reads the
 * player and the user's club from GameController and writes straight into the serialized UI
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotentialReport : BasePanel
{
    [SerializeField]
    Text _overall = null;

    [SerializeField]
    Text _goalkeeping = null;
    [SerializeField]
    Text _defending = null;
    [SerializeField]
    Text _midfielding = null;
    [SerializeField]
    Text _attacking = null;
    [SerializeField]
    Text _finishing = null;

    [SerializeField]
    Button _loanButton = null;

    [SerializeField]
    Text _thoughts = null;

    public void SetPlayer(Player p)
    {
        // The same ratio multiplies every skill below, and each result is floored before it is
        // shown.
        float potentialModifier = p.Potential / p.Overall;

        _goalkeeping.text = Mathf.Floor(p.Goalkeeping * potentialModifier).ToString();
        _defending.text = Mathf.Floor(p.Defending * potentialModifier).ToString();
        _midfielding.text = Mathf.Floor(p.Midfielding * potentialModifier).ToString();
        _attacking.text = Mathf.Floor(p.Attacking * potentialModifier).ToString();
        _finishing.text = Mathf.Floor(p.Finishing * potentialModifier).ToString();

        // Give the popup a label based on tier
        if (p.Potential > 79)
            _thoughts.text = I2.Loc.ScriptLocalization.PotentialReportHighestLevel;
        else if (p.Potential > 71)
            _thoughts.text = I2.Loc.ScriptLocalization.PotentialReportTopLeagues;
        else if (p.Potential > 63)
            _thoughts.text = I2.Loc.ScriptLocalization.PotentialReportSecondTier;
        else if (p.Potential > 56)
            _thoughts.text = I2.Loc.ScriptLocalization.PotentialReportThirdTier;
        else if (p.Potential > 49)
            _thoughts.text = I2.Loc.ScriptLocalization.PotentialReportFourthTier;
        else
            _thoughts.text = I2.Loc.ScriptLocalization.PotentialReportNonLeague;

        Club playerClub = GameController.Instance.GetMyClub();

        if (_loanButton != null)
        {
            // The button is enabled only when the player is at a club other than the user's and
            // both clubs exist, so free agents and the user's own players always get a disabled
            // button.
            if (p.GetClub() != playerClub && p.GetClub() != null && playerClub != null)
            {
                _loanButton.interactable = p.IsPlayerLoanableByClub(GameController.Instance.GetMyClub(), true);
            }
            else
            {
                _loanButton.interactable = false;
            }
        }
    }
}
