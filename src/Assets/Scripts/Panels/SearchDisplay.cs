/*
 * One slot on the scout panel, switching between three child objects for the active, available and
 * hidden states. For an active search it fills role, age, type and duration labels from a
 * PlayerSearchRequest. It remembers that search's position so CancelSearch can cancel it through
 * TransferMarket and return the slot to the available state.
 */
using UnityEngine.UI;
using UnityEngine;

public class SearchDisplay : MonoBehaviour
{
    [SerializeField]
    private GameObject _activeSearchObject;
    [SerializeField]
    private GameObject _availableSearchObject;
    [SerializeField]
    private GameObject _unavailableSearchObject;
    [SerializeField]
    private Text _roleText;
    [SerializeField]
    private Text _ageText;
    [SerializeField]
    private Text _typeText;
    [SerializeField]
    private Text _durationText;
    [SerializeField]
    private Text _foundText;

    private PlayingPosition _searchPos = PlayingPosition.None;
    // 0 = active, 1 = available, 2 = hidden
    private int _state = 2;

    public int GetState()
    {
        return _state;
    }

    /// <summary>
    /// The state is stored before the switch, so an unrecognized value is still reported by
    /// GetState but changes no visuals.
    /// </summary>
    public void SetSearch(int state, PlayerSearchRequest search = null)
    {
        _state = state;

        switch (state)
        {
            default:
                return;
            case 0:
                {
                    // Active search
                    _activeSearchObject.SetActive(true);
                    _availableSearchObject.SetActive(false);
                    _unavailableSearchObject.SetActive(false);

                    // With a null search the active object is shown, but the labels and _searchPos
                    // keep their previous values.
                    if (search != null)
                    {
                        _roleText.text = search._position.ToString();
                        // The backup position field holds the age choice from the search panel, so
                        // it is mapped to an age label here.
                        switch (search._backupPosition)
                        {
                            case PlayingPosition.CB:
                                _ageText.text = I2.Loc.ScriptLocalization.EstablishedPlayers;
                                break;
                            case PlayingPosition.FB:
                                _ageText.text = I2.Loc.ScriptLocalization.EstablishedPlayersOlder;
                                break;
                            case PlayingPosition.CDM:
                                _ageText.text = I2.Loc.ScriptLocalization.UnderTwentyOne;
                                break;
                            default:
                                _ageText.text = I2.Loc.ScriptLocalization.Any;
                                break;
                        }

                        // Only FirstString requests are labelled Transfer; every other priority
                        // shows as Loan.
                        if (search._requestPriority == TransferPrio.FirstString)
                        {
                            _typeText.text = I2.Loc.ScriptLocalization.Transfer;
                        }
                        else
                        {
                            _typeText.text = I2.Loc.ScriptLocalization.Loan;
                        }

                        _durationText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.NumDays, search._searchDuration);
                        _searchPos = search._position;
                    }
                }
                break;
            case 1:
                {
                    // Available search
                    _activeSearchObject.SetActive(false);
                    _availableSearchObject.SetActive(true);
                    _unavailableSearchObject.SetActive(false);

                    _searchPos = PlayingPosition.None;
                }
                return;
            case 2:
                {
                    // Hidden search
                    _activeSearchObject.SetActive(false);
                    _availableSearchObject.SetActive(false);
                    _unavailableSearchObject.SetActive(true);

                    _searchPos = PlayingPosition.None;
                }
                break;
        }
    }

    public void CancelSearch()
    {
        // Slots that are not active hold None, so cancelling them does nothing.
        if(_searchPos != PlayingPosition.None)
        {
            TransferMarket.CancelScoutSearch(_searchPos);

            SetSearch(1);
        }
    }
}
