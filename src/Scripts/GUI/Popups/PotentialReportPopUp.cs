/*
 * Confirmation popup for buying a potential report. SetPlayer stores the player and an optional
 * parent panel, and BringIn shows the base store price. OnAccept attempts the purchase, then
 * refreshes the parent and closes, or opens the buy-coins panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotentialReportPopUp : BasePanel
{
    public Avatar avatar;

    public Text coinCost;

    Player player;
    PlayerInfo_Panel _parent;

    public void SetPlayer(Player reportPlayer, PlayerInfo_Panel parent = null)
    {
        player = reportPlayer;
        _parent = parent;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            if (coinCost != null)
            {
                coinCost.text = Utils.StringFormat("{0}", new System.Object[] { StoreManager.GetBasePrice(StoreManager.PurchaseID.PotentialReport) .ToString()});
            }
        }
    }

    public void OnAccept()
    {
        if (StoreManager.PurchasePotentialReport(player))
        {
            if(_parent != null)
            {
                _parent.ShowPotential();
            }
            Dismiss();
        }
        else
        {
            // When the purchase fails, the popup stays open behind the buy-coins panel.
            PanelManager.Instance.ShowBuyCoinsPanel(true);
        }
    }
}
