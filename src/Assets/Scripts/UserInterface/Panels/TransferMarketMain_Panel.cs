/*
 * Shows the player's transfer history and fee totals, and turns transfer actions on or off by
 * in-game date. Awake subscribes to the home-screen return event so that the history list is
 * cleared there, and OnDestroy removes that handler. When the panel manager brings this panel in,
 * it raises OnReturnToTransferMarketHome. It then rebuilds the list and totals from
 * TransferMarket.GetTransferHistory and applies the date lock.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TransferMarketMain_Panel : BasePanel
{
    public ManagedScrollList transferHistory;
    public Text feesPaid;
    public Text feesRecieved;

    public Button[] _transferActivityButtons;
    public GameObject _unavailableDisplay;

    /// <summary>
    /// Raised on each manager-driven BringIn, before the list is rebuilt, and only when a listener
    /// is attached.
    /// </summary>
    public static System.Action OnReturnToTransferMarketHome;

    #region Unity Calls
    public override void Awake()
    {
        base.Awake();
        HomeScreen_Panel.OnReturnHome += ClearOnReturnHome;
    }

    void OnDestroy()
    {
        HomeScreen_Panel.OnReturnHome -= ClearOnReturnHome;
    }
    #endregion

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            //If the manager has called this function, then update it
            if (OnReturnToTransferMarketHome != null)
                OnReturnToTransferMarketHome();

            PopulateTransfers();

            // Transfers are locked from the 7th of month 6 to the end of that month. On day 10 of
            // month 6 every button is disabled and the unavailable display shows, while day 6 of
            // month 6 or any day of month 7 turns them back on.
            if (DateManager.GetDate().Month == 6 && DateManager.GetDate().Day >= 7)
            {
                for (int i = 0; i < _transferActivityButtons.Length; i++)
                {
                    _transferActivityButtons[i].interactable = false;
                }

                _unavailableDisplay .SetActive (true);
            }
            else
            {
                for (int i = 0; i < _transferActivityButtons.Length; i++)
                {
                    _transferActivityButtons[i].interactable = true;
                }

                _unavailableDisplay.SetActive (false);
            }
        }
    }

    private void PopulateTransfers()
    {
        Club myClub = GameController.Instance.GetMyClub();
        List<TransferHistory> transferActivity = TransferMarket.GetTransferHistory();

        int moneyIn = 0;
        int moneyOut = 0;
        
        if (transferActivity != null)
        {
            for (int i = 0; i < transferActivity.Count; i++)
            {
                // A transfer out of the user's club adds its fee to moneyOut whatever the fee is.
                // A fee into the club is added to moneyIn only when the club is not also the
                // sender and the fee is positive.
                if (transferActivity[i].from != null && transferActivity[i].from.ClubID == myClub.ClubID)
                    moneyOut += transferActivity[i].fee;
                else if (transferActivity[i].to != null && transferActivity[i].to.ClubID == myClub.ClubID && transferActivity[i].fee > 0)
                    moneyIn += transferActivity[i].fee;
            }

            transferHistory.SetListData<TransferHistory>(transferActivity);
        }

        // moneyIn is shown in feesPaid and moneyOut in feesRecieved, and with no history both show
        // a formatted zero.
        feesPaid.text = Utils.GetFormattedCurrency(moneyIn);
        feesRecieved.text = Utils.GetFormattedCurrency(moneyOut);
    }

    public override void DismissCompleteEvent()
    {
        base.DismissCompleteEvent();
    }

    void ClearOnReturnHome()
    {
        transferHistory.ClearList(true);
    }
}
