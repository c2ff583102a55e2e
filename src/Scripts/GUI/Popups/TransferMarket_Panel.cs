/*
 * Lists the players TransferMarket.GetAvailablePlayers returns for the static filter, sorted by
 * overall rating, and shows the remaining transfer budget. Changing the search string reruns
 * RefineSearch, which rebuilds the whole list. The results stay between openings until the home
 * screen's OnReturnHome event clears them.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

// The player transfer market: the players the shared filter finds, best first.
public class TransferMarket_Panel : BasePanel
{
    [SerializeField] Text _transferFunds;

    public ManagedScrollList _targetDisplayList;

    private List<Player> _validTargets = new List<Player>();

    /// <summary>
    /// Static, so one filter is shared by all users of the panel; each Awake replaces it with a
    /// fresh one.
    /// </summary>
    public static PlayerFilter _filter = new PlayerFilter();

    public override void Awake()
    {
        base.Awake();
        _filter = new PlayerFilter();

        HomeScreen_Panel.OnReturnHome += ClearOnReturnHome;
    }

    private void OnDestroy()
    {
        HomeScreen_Panel.OnReturnHome -= ClearOnReturnHome;
    }

    public void SetPlayerSearchString(string text)
    {
        _filter._name = text;
        RefineSearch();
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            _transferFunds.text = Utils.StringFormat(ScriptLocalization.TransferFundsAmount, Utils.GetFormattedCurrency(GameController.Instance.GetMyClub()._financeController.GetRemainingTransferBudget(true)));

            // Only an empty result list triggers a search, so reopening the panel keeps the last
            // results.
            if (_validTargets.Count == 0)
            {
                RefineSearch();
            }
        }
    }

    public void RefineSearch()
    {
        _targetDisplayList.ClearList(true);

        _validTargets = TransferMarket.GetAvailablePlayers(_filter);

        // Any sort order other than HighestOverall gives the lowest overall first.
        if (_filter.sortOrder == PlayerSortOrder.HighestOverall)
        {
            _validTargets.Sort((Player p1, Player p2) => p2.Overall.CompareTo(p1.Overall));
        }
        else
        {
            _validTargets.Sort((Player p1, Player p2) => p1.Overall.CompareTo(p2.Overall));
        }

        _targetDisplayList.SetListData(_validTargets);
    }

    private void ClearOnReturnHome()
    {
        _validTargets.Clear();
        // With the results emptied, the next manager-driven BringIn searches again.
        _targetDisplayList.ClearList(true);
    }
}
