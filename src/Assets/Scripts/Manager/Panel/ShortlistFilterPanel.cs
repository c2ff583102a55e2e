/*
 * Filter controls for the transfer shortlist. FilterAwake builds the localised option lists and
 * subscribes to language changes, and FilterBringIn fills any empty dropdowns from those lists.
 * UpdateSearch_Pressed turns the dropdown selections into a PlayerFilter and passes it to the
 * shortlist panel's RefineList. A language change rebuilds the lists and empties the dropdowns, so
 * the next FilterBringIn refills them in the new language. FilternDestroy unsubscribes from the
 * static event.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class ShortlistFilterPanel : BasePanel
{
    public TransferMarketShortlist_Panel shortlistPanel;

    /// <summary>
    /// _playerPosition, _contractStatus and _playStyle are used without null checks and must be
    /// assigned; the other three dropdowns are optional.
    /// </summary>
    public Dropdown _playerPosition;
    public Dropdown _contractStatus;
    public Dropdown _interestedInClub;
    public Dropdown _playStyle;
    public Dropdown _sortOrder;
    public Dropdown _shortlistedBy;

    List<string> posOptions;
    List<string> contractOptions;
    List<string> interestedOptions;
    List<string> playStyleOptions;
    List<string> sortOptions;
    List<string> shortlistedByOptions;

    #region FILTER_METHODS
    public void FilterAwake()
    {
        SetupOptionsStrings();

        SettingsPanel.OnChangeLanguageAction += OnChangeLanguage;
    }

    public void FilternDestroy()
    {
        SettingsPanel.OnChangeLanguageAction -= OnChangeLanguage;
    }

    public void FilterBringIn()
    {
        SetupOptions();
    }

    /// <summary>
    /// The option order in each list must match the index cases in SetFilter; for example, index 3
    /// of posOptions is the centre backs entry and maps to PlayingPosition.CB.
    /// </summary>
    private void SetupOptionsStrings()
    {
        posOptions = new List<string>()
        {
            I2.Loc.ScriptLocalization.Any,
            I2.Loc.ScriptLocalization.GKGoalkeepers,
            I2.Loc.ScriptLocalization.FBFullBacks,
            I2.Loc.ScriptLocalization.CBCentreBacks,
            I2.Loc.ScriptLocalization.CDMDefensiveMids,
            I2.Loc.ScriptLocalization.CMCentreMids,
            I2.Loc.ScriptLocalization.CAMAttackingMids,
            I2.Loc.ScriptLocalization.WMWideMids,
            I2.Loc.ScriptLocalization.WFWideForwards,
            I2.Loc.ScriptLocalization.CFCentreForwards
        };

        contractOptions = new List<string>()
        {
            I2.Loc.ScriptLocalization.All,
            I2.Loc.ScriptLocalization.FreeAgents,
            I2.Loc.ScriptLocalization.Transferlisted,
            I2.Loc.ScriptLocalization.Loanable
        };

        interestedOptions = new List<string>()
        {
            I2.Loc.ScriptLocalization.BtnYes,
            I2.Loc.ScriptLocalization.BtnNo
        };

        playStyleOptions = new List<string>()
        {
            I2.Loc.ScriptLocalization.Any,
            I2.Loc.ScriptLocalization.Passing,
            I2.Loc.ScriptLocalization.Direct,
            I2.Loc.ScriptLocalization.Long_Ball,
            I2.Loc.ScriptLocalization.Counter_Attack
        };

        sortOptions = new List<string>()
        {
            I2.Loc.ScriptLocalization.HighToLow,
            I2.Loc.ScriptLocalization.LowToHigh
        };

        shortlistedByOptions = new List<string>()
        {
            I2.Loc.ScriptLocalization.All,
            I2.Loc.ScriptLocalization.You,
            I2.Loc.ScriptLocalization._1stteammanager,
            I2.Loc.ScriptLocalization.Head_Scout,
            I2.Loc.ScriptLocalization.OverseasScout
        };
    }

    /// <summary>
    /// Fills a dropdown only when it has no options, so a selection made earlier survives reopening
    /// the panel.
    /// </summary>
    private void SetupOptions()
    {
        if (_playerPosition.options.Count == 0)
        {
            _playerPosition.ClearOptions();
            _playerPosition.AddOptions(posOptions);
        }
        if (_contractStatus.options.Count == 0)
        {
            _contractStatus.ClearOptions();
            _contractStatus.AddOptions(contractOptions);
        }
        if (_interestedInClub != null && _interestedInClub.options.Count == 0)
        {
            _interestedInClub.ClearOptions();
            _interestedInClub.AddOptions(interestedOptions);
        }
        if (_sortOrder != null && _sortOrder.options.Count == 0)
        {
            _sortOrder.ClearOptions();
            _sortOrder.AddOptions(sortOptions);
        }
        if (_playStyle.options.Count == 0)
        {
            _playStyle.ClearOptions();
            _playStyle.AddOptions(playStyleOptions);
        }
        if (_shortlistedBy != null && _shortlistedBy.options.Count == 0)
        {
            _shortlistedBy.ClearOptions();
            _shortlistedBy.AddOptions(shortlistedByOptions);
        }
    }

    /// <summary>
    /// Rebuilds the strings in the new language and empties each dropdown rather than refilling it;
    /// the next SetupOptions call then sees zero options and adds the new strings.
    /// </summary>
    private void OnChangeLanguage()
    {
        SetupOptionsStrings();

        if (_playerPosition.options.Count > 0)
        {
            _playerPosition.ClearOptions();
        }
        if (_contractStatus.options.Count > 0)
        {
            _contractStatus.ClearOptions();
        }
        if (_interestedInClub != null && _interestedInClub.options.Count > 0)
        {
            _interestedInClub.ClearOptions();
        }
        if (_playStyle != null && _playStyle.options.Count > 0)
        {
            _playStyle.ClearOptions();
        }
        if (_sortOrder != null && _sortOrder.options.Count > 0)
        {
            _sortOrder.ClearOptions();
        }
        if (_shortlistedBy != null && _shortlistedBy.options.Count > 0)
        {
            _shortlistedBy.ClearOptions();
        }
    }

    /// <summary>
    /// Writes the dropdown choices into TransferMarket_Panel._filter, sets
    /// transferWindowNotShortlist to false and returns the filter. Age and rating bounds are reset
    /// to 0 to 100 so they do not narrow the results. Index 0 of position and of play style means
    /// any, stored as PlayingPosition.None and PlayStyle.max.
    /// </summary>
    private PlayerFilter SetFilter()
    {
        PlayerFilter filter = TransferMarket_Panel._filter;
        filter.transferWindowNotShortlist = false;

        switch (_playerPosition.value)
        {
            case 0:
                filter._playingPosition = PlayingPosition.None;
                break;
            case 1:
                filter._playingPosition = PlayingPosition.GK;
                break;
            case 2:
                filter._playingPosition = PlayingPosition.FB;
                break;
            case 3:
                filter._playingPosition = PlayingPosition.CB;
                break;
            case 4:
                filter._playingPosition = PlayingPosition.CDM;
                break;
            case 5:
                filter._playingPosition = PlayingPosition.CM;
                break;
            case 6:
                filter._playingPosition = PlayingPosition.CAM;
                break;
            case 7:
                filter._playingPosition = PlayingPosition.WM;
                break;
            case 8:
                filter._playingPosition = PlayingPosition.WF;
                break;
            case 9:
                filter._playingPosition = PlayingPosition.CF;
                break;
        }

        filter._minAge = 0;
        filter._maxAge = 100;

        switch (_contractStatus.value)
        {
            case 0:
                filter._status = PlayerFilterStatus.All;
                break;
            case 1:
                filter._status = PlayerFilterStatus.Free;
                break;
            case 2:
                filter._status = PlayerFilterStatus.Listed;
                break;
            case 3:
                filter._status = PlayerFilterStatus.Loanable;
                break;
        }

        filter._minRating = 0;
        filter._maxRating = 100;

        // Without the interested dropdown, the filter is set to false rather than left as it was.
        if (_interestedInClub != null)
        {
            switch (_interestedInClub.value)
            {
                case 0:
                    filter._interested = true;
                    break;
                case 1:
                    filter._interested = false;
                    break;
            }
        }
        else
        {
            filter._interested = false;
        }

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

        // Without the sort dropdown, sortOrder keeps whatever value _filter already had.
        if (_sortOrder != null)
        {
            switch (_sortOrder.value)
            {
                case 0:
                    filter.sortOrder = 0;
                    break;
                case 1:
                    filter.sortOrder = 1;
                    break;
            }
        }

        // Maps the dropdown index to a shortlistedBy code: 0 gives -1 for All, then 10, 0, 5 and 8
        // for the entries that follow in shortlistedByOptions order. Without the dropdown, the
        // existing value is kept.
        if (_shortlistedBy != null)
        {
            switch (_shortlistedBy.value)
            {
                case 0:
                    filter.shortlistedBy = -1;
                    break;
                case 1:
                    filter.shortlistedBy = 10;
                    break;
                case 2:
                    filter.shortlistedBy = 0;
                    break;
                case 3:
                    filter.shortlistedBy = 5;
                    break;
                case 4:
                    filter.shortlistedBy = 8;
                    break;
            }
        }

        return filter;
    }

    /// <summary>
    /// Applies the current dropdown selections to the shortlist.
    /// </summary>
    public void UpdateSearch_Pressed()
    {
        shortlistPanel.RefineList(SetFilter());
    }
    #endregion
}
