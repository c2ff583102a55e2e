/*
 * Shows the user's club balance and remaining transfer and wage budgets as formatted currency.
 * When GetMyClub returns null, all three read the localised not-applicable text, so no figures
 * from an earlier refresh stay on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class FinancialSnapshotPanel : MonoBehaviour
{
    [SerializeField] private Text balance;
    [SerializeField] private Text transferBudget;
    [SerializeField] private Text wageBudget;

    public void RefreshPanel()
    {
        Club myClub = GameController.Instance.GetMyClub();

        if (myClub != null)
        {
            balance.text = Utils.GetFormattedCurrency(myClub._financeController.Balance);
            transferBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(false));
            wageBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetRemainingWageBudget(true));
        }
        else
        {
            balance.text = ScriptLocalization.NotApplicable;
            transferBudget.text = ScriptLocalization.NotApplicable;
            wageBudget.text = ScriptLocalization.NotApplicable;
        }
    }
}
