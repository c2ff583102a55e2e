/*
 * Lists staff available in the transfer market, filtered by a static StaffFilter that the filter
 * panel writes and sorted by rating. Awake resets the filter, hooks a return-home event that
 * clears the results, and initializes the filter panel. BringIn shows the remaining wage budget
 * and searches only when no results are held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class StaffTransferMarket_Panel : BasePanel
{
	[SerializeField] Text _wageRemaining;

    public      ManagedScrollList           _targetDisplayList;
    public      StaffTransferMarket_ListItem    _entryPrefab;

    private     List<Staff>                 _validTargets = new List<Staff>();
    public      StaffSearchDataCard         goToStaffDataCard;

    public      StaffTransferFilter_Panel   filterPanel;
    
    /// <summary>
    /// Static so the filter panel can write into it directly; Awake replaces it with a fresh
    /// instance.
    /// </summary>
    public static StaffFilter               _filter = new StaffFilter();

    public override void Awake()
    {
        base.Awake();
        _filter = new StaffFilter();

        HomeScreen_Panel.OnReturnHome += this.ClearOnReturnHome;

        filterPanel.FilterAwake();
    }

    private void OnDestroy()
    {
        HomeScreen_Panel.OnReturnHome -= this.ClearOnReturnHome;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
        {
            _wageRemaining.text = Utils.StringFormat(ScriptLocalization.WageBudgetRemainingAmount, Utils.GetFormattedCurrency(GameController.Instance.GetMyClub()._financeController.GetRemainingWageBudget(true)));

            // Results are kept between openings, so only an empty list triggers a new search, as
            // after ClearOnReturnHome runs.
            if (_validTargets == null || _validTargets.Count == 0)
            {
                RefineSearch();
            }

            StaffNumbersDebugCheck();
        }

        // Runs on every BringIn, whether or not the manager called it, so empty dropdowns are
        // always filled.
        filterPanel.FilterBringIn();
    }

    public void RefineSearch()
    {
        _validTargets.Clear();
        _targetDisplayList.ClearList(true);

        // The old list is cleared and then replaced by the list GetAvailableStaff returns, and the
        // new list is sorted in place.
        _validTargets = StaffTransferMarket.GetAvailableStaff(_filter);

        if (_filter.sortOrder == StaffFilter.SortOrder.HighToLow)
        {
            // Comparing s2 to s1 puts the highest rating first; List.Sort is unstable, so staff
            // with equal ratings have no fixed order.
            _validTargets.Sort((Staff s1, Staff s2) => s2.Rating.CompareTo(s1.Rating));
        }
        else
        {
            _validTargets.Sort((Staff s1, Staff s2) => s1.Rating.CompareTo(s2.Rating));            
        }

        Debug.Log("Valid targets found: " + _validTargets.Count);
        _targetDisplayList.SetListData(_validTargets);        
    }

    public override void DismissCompleteEvent()
    {
        base.DismissCompleteEvent();
    }

    private void ClearOnReturnHome()
    {
        _validTargets.Clear();
        _targetDisplayList.ClearList(true);
    }

    public static void StaffNumbersDebugCheck()
    {
        
    }
}
