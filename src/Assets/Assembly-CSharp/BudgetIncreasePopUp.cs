/*
 * Lets the player ask the board for more budget. Each button handler gets the player's club and
 * asks its finance controller for either a wage-only or an all-budgets increase, then dismisses
 * the panel. If there is no club, nothing happens and the panel stays open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BudgetIncreasePopUp : BasePanel {

    public Avatar boardAvatar;
    public Text increaseBudgetText;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
    }

    public void OnRequestWageBudgetIncrease()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            myClub._financeController.RequestWageBudgetIncrease();
            Dismiss();
        }
    }

    public void OnRequestAllBudgetIncrease()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            myClub._financeController.RequestAllBudgetsIncrease();
            Dismiss();
        }
    }

}
