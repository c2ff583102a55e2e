/*
 * Drives the scout overview screen, where each SearchDisplay slot shows one of three states:
 * hidden, available, or holding an active scout search. Setup reads the slot limit, the
 * active-search count and the per-position search table from TransferMarket. It rebuilds every
 * slot when the panel is brought in by the manager and again whenever TransferMarket raises
 * OnScoutSearchCreated. A pressed slot opens either the shortlist or the new-search panel,
 * depending on the state that Setup gave it.
 */
using UnityEngine;

public class ScoutPanel : BasePanel 
{
    public SearchDisplay[] _searchDisplays;
    public BasePanel _shortlistPanel;
    public BasePanel _searchPanel;

    public override void Awake()
    {
        base.Awake();

        // Unsubscribed in OnDestroy so the static event stops calling a destroyed panel.
        TransferMarket.OnScoutSearchCreated += OnSearchCreated;
    }

    void OnDestroy()
    {
        TransferMarket.OnScoutSearchCreated -= OnSearchCreated;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Setup();
        }
    }

    public void Setup()
    {
        // Example: max 3, two active searches, five displays gives slots 0–1 active, slot 2
        // available, slots 3–4 hidden.
        int toSetMax = TransferMarket.GetMaxScoutSearches();
        int posIndex = 0;
        for (int i = 0; i < _searchDisplays.Length; i++)
        {
            if (i >= toSetMax)
            {
                // Hidden search
                _searchDisplays[i].SetSearch(2);
                continue;
            }
            if (i >= TransferMarket.GetActiveScoutSearchCount())
            {
                // Available search
                _searchDisplays[i].SetSearch(1);
                continue;
            }

            // posIndex carries over between slots, so positions 0–8 are scanned in order and each
            // active search fills exactly one slot.
            while (posIndex < 9)
            {
                if (TransferMarket.DoesScoutSearchAlreadyExist((PlayingPosition)posIndex))
                {
                    // Active search
                    _searchDisplays[i].SetSearch(0, TransferMarket.s_scoutSearches[(PlayingPosition)posIndex]);
                    posIndex++;
                    break;
                }

                posIndex++;
            }
        }
    }

    public void SearchPressed(int index)
    {
        // State 0 (active) opens the shortlist, state 1 (available) falls through to the search
        // panel, and any other state does nothing.
        switch (_searchDisplays[index].GetState())
        {
            case 0:
                _shortlistPanel.BringIn();
                return;
            case 1:
                break;
            default:
                return;
        }

        _searchPanel.BringIn();
    }

    void OnSearchCreated()
    {
        Setup();
    }
}
