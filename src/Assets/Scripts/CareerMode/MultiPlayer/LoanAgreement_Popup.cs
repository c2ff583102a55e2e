/*
 * Shows a loan offer for another club's player and works out the weekly wage the player demands.
 * SetPlayer must run first: it stores the player, derives the wage demand from the player's wage
 * estimate for the user's club, and fills the texts and badge. OnAgreeClick then reads the stored
 * player and demand and passes them to the user club's squad controller, unless the board's budget
 * checks block it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoanAgreement_Popup : BasePanel 
{
	private Player _player;
	private int _wageDemand;
	private int _wagePercent;


	[SerializeField]
	private Text _body;

	[SerializeField]
	private Text _wageRequestedText;

	[SerializeField]
	private Text _availableWagesText;

	[SerializeField]
	private Text _clubNameText;

	[SerializeField]
	private Text _playerNameText;

	[SerializeField]
	private ClubBadge _badge;

	public void SetPlayer(Player player)
	{
		_player = player;

		// When the player has no club, nothing is filled or computed, and _wageDemand keeps
		// whatever value it held before.
		if(_player.GetClub() != null)
		{
			_clubNameText.text = _player.GetClub().ClubName;
			_playerNameText.text = _player.PlayerName;
			// One bracket is a twentieth of the player's current wage, so each bracket stands for
			// 5 percent of it.
			float oneWageBracket = _player.Wage / 20;
			// The demand starts at 1.5 times the wage the player would expect from the user's
			// club, snapped to the bracket: with a wage of 20000 the bracket is 1000, and an
			// estimate of 8000 gives 12000.
			float wage = Utils.RoundToIncrement(_player.GetWageEstimateForClub(GameController.Instance.GetMyClub()) * 1.5f, oneWageBracket);

			// The demand never goes below four brackets (20 percent of the current wage), and is
			// then raised one bracket at a time until it reaches the player's minimum wage.
			if(wage < oneWageBracket * 4)
			{
				wage = oneWageBracket * 4;
			}

			while(wage < _player.GetMinimumWage())
			{
				wage += oneWageBracket;
			}

			// Brackets times five gives the demand as a percentage of the current wage: 12000 over
			// 1000 is 12 brackets, or 60 percent.
			_wagePercent = (int)(wage / oneWageBracket) * 5;
			
            if(_wagePercent > 150)
            {
                _wagePercent = 150;
                wage = oneWageBracket * 40;
            }

            // The final figure is rounded to a step that grows with its size, so 12000 falls in
            // the 500 band and stays 12000.
            if (wage > 100000)
            {
                wage = Utils.RoundToIncrement(wage, 5000);
            }
            else
            if (wage > 10000)
            {
                wage = Utils.RoundToIncrement(wage, 500);
            }
            else
            if (wage > 1000)
            {
                wage = Utils.RoundToIncrement(wage, 100);
            }
            else
            {
                wage = Utils.RoundToIncrement(wage, 50);
            }

			_wageDemand = (int)wage;

			_body.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ClubLoanText, player.PlayerName, Utils.GetFormattedCurrency(_wageDemand));
			_wageRequestedText.text = Utils.GetFormattedCurrency(_wageDemand);
			_availableWagesText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingWageBudgetAmount, Utils.GetFormattedCurrency (GameController.Instance.GetMyClub()._financeController.GetRemainingWageBudget(true)));

            if (_badge != null)
            {
                _badge.SetBadge(player.GetClub());
            }
        }
	}

	public void OnAgreeClick()
	{
		Club myClub = GameController.Instance.GetMyClub();

		// The board blocks the deal while the user is over either the wage budget or the transfer
		// budget. Only otherwise is the loan made at the stored demand.
		if(DataManager.Instance.CurrentUser.DaysOverBudget > 0 || DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
		{
			PanelManager.Instance.ShowWarning(I2.Loc.ScriptLocalization.The_Board, I2.Loc.ScriptLocalization.BoardBlocksOffers, Avatar.GetSeedForBoard(myClub));
		}
		else if(DataManager.Instance.CurrentUser.DaysOverBudget > 0)
		{
			PanelManager.Instance.ShowWarning(I2.Loc.ScriptLocalization.The_Board, I2.Loc.ScriptLocalization.CannotProceedNotEnoughBudget, Avatar.GetSeedForBoard(myClub));
		}
		else
		{
			GameController.Instance.GetMyClub()._squadController.Loan(_player, _wageDemand);	
		}
		
		// The popup closes after a warning as well as after a loan.
		Dismiss();
	}

	public void OnDismissClick()
	{
		Dismiss();
	}
}
