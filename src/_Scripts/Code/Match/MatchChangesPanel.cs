/*
 * Keeps every change as a plan until Confirm. _plannedSubs and _plannedSwitches count the changes,
 * and each planned substitute and the player it replaces are linked through the markers' on-for
 * and off-for fields. Markers are reused across showings, with indices 0 to 10 for the pitch and
 * 11 up for the bench. Confirm applies the substitutions first, then copies the pitch order back
 * into the squad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The in-match changes screen: the user's eleven on the pitch and the bench as PlayerChangeMarkers.
// Dropping one pitch marker on another swaps their positions; dropping a substitute on a pitch marker
// (or the reverse) plans a substitution, within the engine's substitution limit, and dropping the pair
// back undoes it. Confirm applies the changes to the running match and returns to it.
public class MatchChangesPanel : BasePanel
{
    public ActiveMatch_Panel _matchPanel;
    public PlayerChangeMarker _markerPrefab;
    public RectTransform _pitchDisplay;
    public RectTransform _selectionContainer;
    public PlayerChangeDropZone[] _activeElevenContainers;
    public PlayerChangeDropZone[] _subContainers;
    public Text _subsRemainingText;

    MatchSquad _matchSquad;
    /// <summary>
    /// Grows only; each showing reuses the earlier showings' markers by index.
    /// </summary>
    List<PlayerChangeMarker> _markers = new List<PlayerChangeMarker>();
    int _plannedSubs;
    /// <summary>
    /// Rises with every pitch swap, even one that undoes an earlier swap.
    /// </summary>
    int _plannedSwitches;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            _matchSquad = GameController.Instance.GetMyClub()._squadController.GetMatchDaySquad();
            _plannedSubs = 0;
            _plannedSwitches = 0;

            // The pitch is a 21 by 23 grid of cells. Subtracting 10 and 11.5 centres it, y is
            // flipped so grid row 0 sits at the top, and x is narrowed to 85%. Example: grid (10,
            // 0) maps to x 0 and y 11.5 cells.
            float cellHeight = _pitchDisplay.rect.height / 23f;
            float cellWidth = _pitchDisplay.rect.width / 21f;
            for (int i = 0; i < 11; i++)
            {
                PitchCoord c = FormationManager.GetPositionOrigin(_matchSquad.GetFormation(true), i);
                Vector2 pos = new Vector2(c.x - 10f, (-c.y + 11.5f));
                pos.x *= cellWidth * 0.85f;
                pos.y *= cellHeight;
                _activeElevenContainers[i].transform.localPosition = pos;
                SetMarker(i, _activeElevenContainers[i], _matchSquad._activePlayers[i], SelectionState.StartingEleven);
            }
            for (int i = 0; i < _subContainers.Length; i++)
            {
                // Bench slots beyond the reserves get a marker with no player, which SwitchMarkers
                // refuses as its second marker.
                SetMarker(11 + i, _subContainers[i], i < _matchSquad._reserves.Count ? _matchSquad._reserves[i] : null, SelectionState.Substitute);
            }

            UpdateSubsRemaining();
        }
    }

    void SetMarker(int index, PlayerChangeDropZone zone, Player player, SelectionState state)
    {
        if (index >= _markers.Count)
        {
            _markers.Add(Instantiate(_markerPrefab));
        }

        PlayerChangeMarker marker = _markers[index];
        marker.SetPlayer(player, this);
        marker.SetSelectionState(state);
        // Clears any plan left from an earlier showing; movement state 0 marks an unpaired marker.
        marker.SetOnFor(null);
        marker.SetOffFor(null);
        marker.SetMovementState(0);
        zone.SetMarker(marker);
    }

    void UpdateSubsRemaining()
    {
        // Example: a limit of 5 with 2 subs made and 1 planned shows 2.
        _subsRemainingText.text = (_matchPanel.GetEngine().GetSubCount() - _matchSquad._stats._subsMade - _plannedSubs).ToString();
    }

    public void PlayerGrabbed(PlayerChangeMarker marker)
    {
        marker.transform.SetParent(_selectionContainer);
    }

    public bool SwitchMarkers(PlayerChangeMarker marker1, PlayerChangeMarker marker2)
    {
        // A missing second marker, or one with no player such as an empty bench slot, is refused.
        if (marker2 == null || marker2.GetPlayer() == null)
        {
            return false;
        }

        if (marker1.GetSelectionState() == marker2.GetSelectionState())
        {
            if (marker1.GetSelectionState() != SelectionState.StartingEleven)
            {
                return false;
            }

            SwapZones(marker1, marker2);
            _plannedSwitches++;
            return true;
        }

        PlayerChangeMarker benchMarker = marker1.GetSelectionState() == SelectionState.Substitute ? marker1 : marker2;
        PlayerChangeMarker pitchMarker = benchMarker == marker1 ? marker2 : marker1;

        // After a planned substitution, the player going off sits on the bench with OffFor set and
        // the incoming player is on the pitch with OnFor set, so this branch can only undo a pair
        // or refuse.
        if (benchMarker.GetOffFor() != null || pitchMarker.GetOnFor() != null)
        {
            // Only the planned pair itself may be switched back
            if (benchMarker.GetOffFor() != pitchMarker)
            {
                return false;
            }

            // Swapping back restores both zones and states before the links and movement states
            // are cleared.
            SwapZones(benchMarker, pitchMarker);
            benchMarker.SetOffFor(null);
            pitchMarker.SetOnFor(null);
            benchMarker.SetMovementState(0);
            pitchMarker.SetMovementState(0);
            _plannedSubs--;
        }
        else
        {
            // Example: with a limit of 3, 1 sub made and 2 planned, 1 + 2 >= 3 refuses a fourth.
            if (_matchSquad._stats._subsMade + _plannedSubs >= _matchPanel.GetEngine().GetSubCount())
            {
                return false;
            }

            SwapZones(benchMarker, pitchMarker);
            benchMarker.SetOnFor(pitchMarker);
            pitchMarker.SetOffFor(benchMarker);
            // Movement 1 marks the player coming on, 2 the one going off.
            benchMarker.SetMovementState(1);
            pitchMarker.SetMovementState(2);
            _plannedSubs++;
        }

        UpdateSubsRemaining();
        return true;
    }

    void SwapZones(PlayerChangeMarker marker1, PlayerChangeMarker marker2)
    {
        PlayerChangeDropZone zone1 = marker1.GetDropZone();
        PlayerChangeDropZone zone2 = marker2.GetDropZone();
        marker1.ClearZone();
        marker2.ClearZone();
        zone1.SetMarker(marker2);
        zone2.SetMarker(marker1);

        SelectionState state1 = marker1.GetSelectionState();
        marker1.SetSelectionState(marker2.GetSelectionState());
        marker2.SetSelectionState(state1);
    }

    public void Confirm()
    {
        MatchEngine engine = _matchPanel.GetEngine();

        // First pass: a pitch marker with OnFor set is an incoming player, and the one it replaces
        // is found in _activePlayers, which still holds the unchanged eleven.
        for (int i = 0; i < 11; i++)
        {
            PlayerChangeMarker marker = _activeElevenContainers[i].GetMarker();
            if (marker.GetOnFor() != null)
            {
                Player off = marker.GetOnFor().GetPlayer();
                _matchSquad.SubstitutePlayer(System.Array.IndexOf(_matchSquad._activePlayers, off), marker.GetPlayer());
                engine.ManualSubstitution(marker.GetPlayer(), off);
            }
        }

        // Second pass copies the pitch order from the zones, carrying position swaps into the
        // squad.
        for (int i = 0; i < 11; i++)
        {
            _matchSquad._activePlayers[i] = _activeElevenContainers[i].GetMarker().GetPlayer();
        }
        _matchSquad.UpdateActivePlayers();
        // Each change the user makes to the running match counts against the manager's patience
        engine.AddMeddling(_plannedSubs + _plannedSwitches);

        // The planned counts stay as they are; the next manager-driven BringIn resets them.
        GoToLastPanel();
    }
}
