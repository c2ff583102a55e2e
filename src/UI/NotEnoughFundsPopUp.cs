/*
 * Popup shown when the player lacks funds. It offers a board budget increase or store coin
 * purchases, and every choice closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class NotEnoughFundsPopUp : BasePanel {

    public Avatar avatar;
    public Button boardRequestButton;

    public override void BringIn( bool calledByManager ) {
        base.BringIn( calledByManager );
        // The portrait and button state are refreshed only when the panel manager brings the panel
        // in. The board button is enabled only when a club exists and its finance controller
        // allows budget increases.
        if( calledByManager ) {
            Club club = GameController.Instance.GetMyClub();
            avatar.SetFromSeed( Avatar.GetSeedForBoard( club ) );
            if( club != null && club._financeController.CanIncreaseBudgets() ) {
                boardRequestButton.interactable = true;
            }
            else {
                boardRequestButton.interactable = false;
            }
        }
    }

    public void OnRequestFundsFromBoard() {
        Club club = GameController.Instance.GetMyClub();
        // The same check is run again before the request, and the popup closes whether or not the
        // request is made.
        if( club != null && club._financeController.CanIncreaseBudgets() )
        {
            club._financeController.RequestAllBudgetsIncrease();
        }
        this.Dismiss();
    }

    public void OnLocalInvestment() {
        StoreManager.Instance.InitiatePurchase( "CoinPack3", null );
        this.Dismiss();
    }

    public void OnGlobalInvestment() {
        StoreManager.Instance.InitiatePurchase( "CoinPack5", null );
        this.Dismiss();
    }

    public void OnCancel() {
        this.Dismiss();
    }

}
