/*
 * Store panel that refreshes its balance when its manager brings it in, with six purchase handlers
 * that each pass a fixed coin amount to one shared purchase method.
 */
using UnityEngine;

public class CoinStorePanel : BasePanel
{
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Balance refresh runs only when the manager calls this, after the base entrance.
        if (calledByManager)
        {
            UpdateBalance();
        }
    }

    public void UpdateBalance()
    {
    }

    public void OnPurchase1()
    {
        OnPurchaseCoins(1000);
    }

    public void OnPurchase2()
    {
        OnPurchaseCoins(2000);
    }

    public void OnPurchase3()
    {
        OnPurchaseCoins(3000);
    }

    public void OnPurchase4()
    {
        OnPurchaseCoins(4000);
    }

    public void OnPurchase5()
    {
        OnPurchaseCoins(5000);
    }

    /// <summary>
    /// The sixth tier passes 10000, not the next thousand step.
    /// </summary>
    public void OnPurchase6()
    {
        OnPurchaseCoins(10000);
    }

    public void OnPurchaseCoins(int amount)
    {
        
    }
}
