/*
 * Enables the billionaire investment button each time the panel is brought in, unless the player's
 * club is too rich.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class InvestmentPanel : BasePanel
{
    public Button BillionaireInvestmentBtn = default;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager && BillionaireInvestmentBtn != null)
        {
            // Disable the Billionaire's Investment if the club has too much money.
            Club club = GameController.Instance.GetMyClub();

            // The button is disabled only for a balance strictly above 500,000,000; with no club
            // it stays enabled.
            if (club != null && club._financeController.Balance > 500000000)
            {
                BillionaireInvestmentBtn.interactable = false;
            }
            else
            {
                BillionaireInvestmentBtn.interactable = true;
            }
        }
    }
}
