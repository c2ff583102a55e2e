/*
 * Lists the user's shortlisted players beside the club's remaining transfer and wage budgets, and
 * re-lists them when a filter is applied. Shortlisted IDs from TransferMarket are turned into
 * Player objects from DataManager. RefineList narrows these by filter status, runs
 * TransferMarket.FilterPlayers and sorts them by Overall. This panel's Awake, OnDestroy and
 * BringIn also drive the filter panel's own hooks, and the list is cleared whenever the home
 * screen is returned to.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TransferMarketShortlist_Panel : BasePanel
{
    public ManagedScrollList shortlist;

    public Text transferFunds;
    public Text wageBudgetAvailable;

    public ShortlistFilterPanel filterPanel;

    #region Unity Calls
    public override void Awake()
    {
        base.Awake();
        HomeScreen_Panel.OnReturnHome += ClearOnReturnHome;

        filterPanel.FilterAwake();
    }

    void OnDestroy()
    {
        HomeScreen_Panel.OnReturnHome -= ClearOnReturnHome;

        filterPanel.FilternDestroy();
    }
    #endregion

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            //If the manager has called this function, then update it
            PopulateTransfers();
        }

        // Runs on every BringIn, while the list and budgets are refreshed only when the manager
        // calls.
        filterPanel.FilterBringIn();
    }

    private void PopulateTransfers()
    {
        Club myClub = GameController.Instance.GetMyClub();
        List<Player> shortlistedPlayers = GetShortlistedPlayers();

        transferFunds.text = Utils.StringFormat(ScriptLocalization.TransferFundsAmount, Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
        wageBudgetAvailable.text = Utils.StringFormat(ScriptLocalization.WageBudgetAvailableAmount, Utils.GetFormattedCurrency(myClub._financeController.GetRemainingWageBudget(true)));

        shortlist.SetListData<Player>(shortlistedPlayers);
    }

    public override void DismissCompleteEvent()
    {
        base.DismissCompleteEvent();
    }

    void ClearOnReturnHome()
    {
        shortlist.ClearList(true);
    }

    public void RefineList(PlayerFilter filter)
    {
        // Clears the current rows before the filtered set replaces them.
        shortlist.ClearList(true);

        List<Player> availablePlayers = GetAvailablePlayers(filter);

        availablePlayers = TransferMarket.FilterPlayers(availablePlayers, filter);

        // Any sort order other than HighestOverall is sorted ascending. For Overall values 70, 85
        // and 60, HighestOverall gives 85, 70, 60 and any other order gives 60, 70, 85.
        if (filter.sortOrder == PlayerSortOrder.HighestOverall)
        {
            // High to low
            availablePlayers.Sort(delegate(Player p1, Player p2)
            {
                return p2.Overall.CompareTo(p1.Overall);
            });
        }
        else
        {
            // Low to High
            availablePlayers.Sort(delegate(Player p1, Player p2)
            {
                return p1.Overall.CompareTo(p2.Overall);
            });
        }

        shortlist.SetListData<Player>(availablePlayers);
    }

    List<Player> GetAvailablePlayers(PlayerFilter filter)
    {
        if (filter == null)
            return GetShortlistedPlayers();

        List<Player> listToUse = null;

        switch (filter._status)
        {
            case PlayerFilterStatus.All:
                {
                    listToUse = GetShortlistedPlayers();
                }
                break;

            // Free keeps the shortlisted players whose ClubID is 159.
            case PlayerFilterStatus.Free:
                {
                    listToUse = GetShortlistedPlayers().FindAll(p => p.ClubID == 159);
                }
                break;

            // Listed and Loanable select the same players: those with a ClubID that is positive
            // and not 159.
            case PlayerFilterStatus.Listed:
            case PlayerFilterStatus.Loanable:
                {
                    listToUse = GetShortlistedPlayers().FindAll(p => p.ClubID != 159 && p.ClubID > 0);
                }
                break;               
        }
        
        return TransferMarket.FilterPlayers(listToUse, filter);
    }

    List<Player> GetShortlistedPlayers()
    {
        List<int> playerIDs = TransferMarket.GetShortlistedPlayerIDs();
        List<Player> returnPlayers = new List<Player>();

        // Each ID is matched by a linear search over all players. The result follows the shortlist
        // ID order, IDs with no matching player are dropped, and a repeated ID adds the same
        // player twice.
        for (int i = 0; i < playerIDs.Count; i++)
        {
            Player comparePlayer = DataManager.Instance.Players.Find(p => p._pID == playerIDs[i]);
            
            if (comparePlayer != null)
            {
                returnPlayers.Add(comparePlayer);
            }
        }

        return returnPlayers;
    }
}
