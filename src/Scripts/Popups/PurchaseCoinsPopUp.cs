/*
 * Coin-purchase panel whose title either says coins are lacking or simply offers coins.
 * ShowPurchaseCoins stores the reason flag before bringing the panel in. The title and the hiding
 * of the free-coins button happen only on the calledByManager path. Dismiss clears the flag, so
 * the next opening defaults to the purchase title.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseCoinsPopUp : BasePanel
{
    public Text titleText;
    public GameObject freeCoinsBtn;

    private bool notEnoughCoins;

    public void ShowPurchaseCoins(bool notEnoughCoinsError)
    {
        notEnoughCoins = notEnoughCoinsError;
        BringIn();
    }

    public override void BringIn(bool calledByManager = false)
    {
        base.BringIn(calledByManager);

        if(calledByManager)
        {
            if(freeCoinsBtn != null)
                freeCoinsBtn.SetActive(false);

            if(titleText != null)
            {
                if(notEnoughCoins)
                {
                    titleText.text = I2.Loc.ScriptLocalization.NOTENOUGHCOINS;
                }
                else
                {
                    titleText.text = I2.Loc.ScriptLocalization.PURCHASECOINS;
                }
            }
        }
    }

    public override void Dismiss(bool calledByManager = false)
    {
        base.Dismiss(calledByManager);
        notEnoughCoins = false;
    }

    public void RestorePurchases()
    {
        StoreManager.Instance.RestorePurchases();
    }
}
