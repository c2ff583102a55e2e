/*
 * Lets the user narrow the staff transfer market with six dropdowns and writes the choices into
 * the static filter held by StaffTransferMarket_Panel. FilterAwake builds the localized option
 * lists and subscribes to language changes, and FilterBringIn fills any dropdown that is empty. A
 * language change rebuilds the strings and empties the dropdowns, so the next FilterBringIn
 * refills them in the new language. UpdateSearch_Pressed maps each selected index to a filter
 * value and then asks the market panel to search again.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaffTransferFilter_Panel : BasePanel
{
    [SerializeField] Dropdown _staffPosition;
    [SerializeField] Dropdown _contractStatus;
    [SerializeField] Dropdown _staffRating;
    [SerializeField] Dropdown _interestedInClub;
    [SerializeField] Dropdown _playStyle;
    [SerializeField] Dropdown _sortValues;

    /// <summary>
    /// Each list's order must match the index cases in UpdateSearch_Pressed, because only the
    /// dropdown index reaches the filter.
    /// </summary>
    private List<string>    positionOptions;
    private List<string>    contractOptions;
    private List<string>    ratingsOptions;
    private List<string>    interestedOptions;
    private List<string>    playStyleOptions;
    private List<string>    sortOptions;

    /// <summary>
    /// Must run before FilterBringIn, since SetupOptions adds these lists;
    /// StaffTransferMarket_Panel.Awake calls it.
    /// </summary>
    public void FilterAwake()
    {
        SetupOptionsStrings();
        SettingsPanel.OnChangeLanguageAction += OnChangeLanguage;
    }

    private void OnDestroy()
    {
        SettingsPanel.OnChangeLanguageAction -= OnChangeLanguage;
    }

    public void FilterBringIn()
    {
        SetupOptions();
    }

    private void SetupOptionsStrings()
    {
        // Index 0 is Manager and index 9 is U23 manager; this order is what the _staffPosition
        // switch relies on.
        positionOptions = new List<string> { ScriptLocalization.Manager, ScriptLocalization.Assistant_Manager, ScriptLocalization.Head_Coach, ScriptLocalization.Physiotherapist, ScriptLocalization.Academy_Manager, ScriptLocalization.Head_Scout, ScriptLocalization.Commercial_Manager, ScriptLocalization.SportsScientist, ScriptLocalization.OverseasScout, ScriptLocalization.U23Manager};
        contractOptions = new List<string> { ScriptLocalization.All, ScriptLocalization.Undercontract, ScriptLocalization.FreeAgent};
        // The rating labels are literal text; UpdateSearch_Pressed turns each index into a numeric
        // min and max.
        ratingsOptions = new List<string> { ScriptLocalization.Any, "0 - 55", "56 - 65", "66 - 75", "76 - 85", "85 +" };
        interestedOptions = new List<string> { ScriptLocalization.BtnYes, ScriptLocalization.BtnNo };
        playStyleOptions = new List<string> { ScriptLocalization.Any, ScriptLocalization.Passing, ScriptLocalization.Direct, ScriptLocalization.Long_Ball, ScriptLocalization.Counter_Attack };
        sortOptions = new List<string> { ScriptLocalization.HighToLow, ScriptLocalization.LowToHigh };
    }

    /// <summary>
    /// Only empty dropdowns are filled, so selections already made survive reopening the panel.
    /// </summary>
    private void SetupOptions()
    {
        if (_staffPosition.options.Count == 0)
        {
            _staffPosition.ClearOptions();
            _staffPosition.AddOptions(positionOptions);
        }

        if (_contractStatus.options.Count == 0)
        {
            _contractStatus.ClearOptions();
            _contractStatus.AddOptions(contractOptions);
        }

        if (_staffRating.options.Count == 0)
        {
            _staffRating.ClearOptions();
            _staffRating.AddOptions(ratingsOptions);
        }

        if (_interestedInClub.options.Count == 0)
        {
            _interestedInClub.ClearOptions();
            _interestedInClub.AddOptions(interestedOptions);
        }

        if (_sortValues.options.Count == 0)
        {
            _sortValues.ClearOptions();
            _sortValues.AddOptions(sortOptions);
        }

        if (_playStyle.options.Count == 0)
        {
            _playStyle.ClearOptions();
            _playStyle.AddOptions(playStyleOptions);
        }
    }

    /// <summary>
    /// Clears the dropdowns instead of refilling them; they stay empty until the next
    /// FilterBringIn, which the market panel calls on each BringIn.
    /// </summary>
    private void OnChangeLanguage()
    {
        SetupOptionsStrings();
        if (_staffPosition.options.Count > 0)
        {
            _staffPosition.ClearOptions();
        }
        if (_contractStatus.options.Count > 0)
        {
            _contractStatus.ClearOptions();
        }
        if (_staffRating.options.Count > 0)
        {
            _staffRating.ClearOptions();
        }
        if (_interestedInClub.options.Count > 0)
        {
            _interestedInClub.ClearOptions();
        }
        if (_sortValues.options.Count > 0)
        {
            _sortValues.ClearOptions();
        }
        if (_playStyle.options.Count > 0)
        {
            _playStyle.ClearOptions();
        }
    }

    public void UpdateSearch_Pressed()
    {
        // Writes straight into the shared static instance, so these choices apply to every later
        // RefineSearch until the market panel's Awake replaces it.
        StaffFilter filter = StaffTransferMarket_Panel._filter;

        // Indices follow positionOptions, e.g. 3 is Physiotherapist and 6 is CommercialManager; an
        // index with no case leaves the earlier role in the filter.
        switch (_staffPosition.value)
        {
            case 0:
                filter._staffRole = StaffType.Manager;
                break;
            case 1:
                filter._staffRole = StaffType.AssistantManager;
                break;
            case 2:
                filter._staffRole = StaffType.Coach;
                break;
            case 3:
                filter._staffRole = StaffType.Physiotherapist;
                break;
            case 4:
                filter._staffRole = StaffType.AcademyManager;
                break;
            case 5:
                filter._staffRole = StaffType.Scout;
                break;
            case 6:
                filter._staffRole = StaffType.CommercialManager;
                break;
            case 7:
                filter._staffRole = StaffType.SportsScientist;
                break;
            case 8:
                filter._staffRole = StaffType.OverseasScout;
                break;
            case 9:
                filter._staffRole = StaffType.U23Manager;
                break;
        }

        // The filter receives fixed English strings, whatever language the dropdown shows.
        switch (_contractStatus.value)
        {
            case 0:
                filter.contractStatus = "All";
                break;
            case 1:
                filter.contractStatus = "Under Contract";
                break;
            case 2:
                filter.contractStatus = "Free Agent";
                break;
        }

        // Each index sets a min and max pair; e.g. the "56 - 65" entry at index 2 gives 56 and 65,
        // while "Any" at index 0 gives 0 to 100.
        switch (_staffRating.value)
        {
            case 0:
                filter._minRating = 0;
                filter._maxRating = 100;
                break;
            case 1:
                filter._minRating = 0;
                filter._maxRating = 55;
                break;
            case 2:
                filter._minRating = 56;
                filter._maxRating = 65;
                break;
            case 3:
                filter._minRating = 66;
                filter._maxRating = 75;
                break;
            case 4:
                filter._minRating = 76;
                filter._maxRating = 85;
                break;
            // The top band starts at 85, which is also the max of index 4, so both of these bands
            // include 85 at their edge.
            case 5:
                filter._minRating = 85;
                filter._maxRating = 100;
                break;
        }

        switch (_interestedInClub.value)
        {
            case 0:
                filter._interested = true;
                break;
            case 1:
                filter._interested = false;
                break;
        }

        // "Any" is stored as PlayStyle.max, and the "Passing" label maps to PlayStyle.Possession.
        switch (_playStyle.value)
        {
            case 0:
                filter._playStyle = PlayStyle.max;
                break;
            case 1:
                filter._playStyle = PlayStyle.Possession;
                break;
            case 2:
                filter._playStyle = PlayStyle.Direct;
                break;
            case 3:
                filter._playStyle = PlayStyle.LongBall;
                break;
            case 4:
                filter._playStyle = PlayStyle.Counter;
                break;
        }

        switch (_sortValues.value)
        {
            case 0:
                filter.sortOrder = StaffFilter.SortOrder.HighToLow;
                break;
            case 1:
                filter.sortOrder = StaffFilter.SortOrder.LowToHigh;
                break;
        }

        // Searches the scene for the market panel by type on each press, then calls RefineSearch,
        // which reads the filter just written.
        StaffTransferMarket_Panel staffTransferMarketPanel = FindObjectOfType(typeof(StaffTransferMarket_Panel)) as StaffTransferMarket_Panel;       
        staffTransferMarketPanel.RefineSearch();
    }
}
