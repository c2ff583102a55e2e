/*
 * Fills the four texts from the user's club's finance controller each time the manager brings the
 * panel in. Profit or loss is the controller's annual net, and the balance is its current figure.
 */
using UnityEngine.UI;

// The profit and loss for the season, opened from the end-of-year finance mail.
public class FinancialBreakdown_Panel : BasePanel
{
	public Text income;
	public Text outgoings;
	public Text profitLoss;
	public Text balance;

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);

		if (calledByManager)
		{
			FinanceController finances = GameController.Instance.GetMyClub()._financeController;

			income.text = Utils.GetFormattedCurrency(finances.GetAnnualIncome());
			outgoings.text = Utils.GetFormattedCurrency(finances.GetAnnualOutgoings());
			profitLoss.text = Utils.GetFormattedCurrency(finances.GetAnnualNet());
			balance.text = Utils.GetFormattedCurrency(finances.Balance);
		}
	}
}
