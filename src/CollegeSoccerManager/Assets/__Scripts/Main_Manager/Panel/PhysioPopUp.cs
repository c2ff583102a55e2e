/*
 * Shows one injured player's portrait, name, injury, recovery estimate and rehab price, and lets
 * the user buy rehab. ShowInjuredPlayer stores the player that both BringIn and PurchasePressed
 * read. A successful purchase may add a physio ticker message and then dismisses the popup, while
 * a failed one opens the coin store.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhysioPopUp : BasePanel
{
	public Avatar avatar;
	public Text playerName;
	public Text injury;
	public Text returnDate;
	public Text returnToTrainingIn;
	public Text costText;
	
	private Player injuredPlayer;

	public override void BringIn( bool calledByManager = false ) {

		base.BringIn( calledByManager );

		// The fields are filled only when calledByManager is true, and ShowInjuredPlayer's own
		// call passes false.
		if(calledByManager) {
			if(injuredPlayer == null) {
				return;
			}

			if(avatar != null) {
				avatar.SetFromSeed( injuredPlayer._avatarID );
			}

			if(playerName != null) {
				playerName.text = injuredPlayer.PlayerName;
			}

			// A negative index leaves the injury text unchanged.
			if(injury != null && injuredPlayer._injuryIndex >= 0) {
				injury.text = InjuryData.GetInjuryName( injuredPlayer._injuryIndex );
			}

			if(returnDate != null) {
				returnDate.text = Utils.StringFormat( "{0}", injuredPlayer.GetEstimatedDaysLeftUntilRecoveryString() );
			}

			if(returnToTrainingIn != null) {
					returnToTrainingIn.text = Utils.StringFormat( I2.Loc.ScriptLocalization.NumDays, injuredPlayer.GetEstimatedDaysLeftUntilRecovery());
			}

			if(costText != null) {
				costText.text = StoreManager.GetPlayerRehabPrice( injuredPlayer ).ToString();
			}
		}
	}

	public void ShowInjuredPlayer(Player player) {
		injuredPlayer = player;

		BringIn();
	}

	public void PurchasePressed() {
		if(StoreManager.PurchasePlayerRehab( injuredPlayer )) {
			Staff physio = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Physiotherapist);

			// The message needs a physio and more than two days left: three days shows it, two
			// does not.
			if(physio != null && injuredPlayer.GetEstimatedDaysLeftUntilRecovery() > 2) {
				PanelManager.Instance.ShowTickerTapeMessage( physio, TickerTapeEntry.TickerTapePanelType.PlayerReturnsRehab, null, I2.Loc.ScriptLocalization.ButtonOkay, Staff.WarningTypes.None, injuredPlayer._pID );
			}

			Dismiss();
		}
		else {
			PanelManager.Instance.ShowBuyCoinsPanel();
		}
	}
}
