/*
 * When the panel manager brings this panel in, it shows the user's club's current capacity and the
 * next upgrade's new capacity and cost. A seating upgrade reported by the club is tried first. If
 * there is none and the stadium tier is below its maximum, the panel shows seating level 1 of the
 * next tier, priced from the store.
 */
using UnityEngine.UI;
using UnityEngine;

public class StadiumDisplay : BasePanel
{
	public Text _costText;
	public Text _durationText;
	public Text _currentCapacityText;
	public Text _newCapacityText;

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);
		if(calledByManager == true)
		{
			var myClub = GameController.Instance.GetMyClub();
			// The "#,#" format adds group separators, so 12500 shows as 12,500, but zero formats
			// as an empty string.
			string amount = myClub.GetCapacity(true).ToString("#,#");
			_currentCapacityText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CurrentCapacityAmount) + ": " + amount;

			var stadium = myClub.GetSeatingTier();

			int newCapacity, cost;
			if(myClub.CanUpgradeSeating(out newCapacity, out cost) == true)
			{
				amount = newCapacity.ToString("#,#");
				_newCapacityText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.NewCapacityAmount) + ": " + amount;
				_costText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeCostAmount) + ": " + Utils.GetFormattedPriceCurrency(cost);
			}
			else
			{
				// If neither upgrade applies, the new-capacity and cost texts keep their previous
				// contents.
				if(myClub.GetStadiumTier() < myClub.GetMaxStadiumTier())
				{
					var capacity = Club.GetCapacity(myClub.GetStadiumTier() + 1, 1);
					amount = capacity.ToString("#,#");
					_newCapacityText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.NewCapacityAmount) + ": " + amount;
					var price = StoreManager.GetBasePrice(StoreManager.PurchaseID.StadiumUpgrade);
					_costText.text = price.ToString("#,#");
				}
			}
		}
	}

	public void UpgradePressed()
	{
		
	}
}
