/*
 * Draggable player marker for the pre-match team selection screen run by TeamSelection_Panel.
 * SetPlayer fills the card, SetSelectionState picks the kit for starters, substitutes and unpicked
 * players, and the marker remembers the PlayerDropZone it sits in. OnDrag runs each drag frame,
 * telling the panel once via PlayerGrabbed and following the pointer. PlayerDropped raycasts under
 * the pointer and asks the panel to swap markers or to move this one to the active, subs or
 * unpicked area, or else returns it to its previous parent. SetInteractable(false) blocks both
 * dragging and dropping.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectMarker : MonoBehaviour
{

    private Player _player;
    public Text _playerNameText, _playerRatingText, _posName;
    public Slider _fitnessSlider;
    private PlayerDropZone _currentDropZone;
    private SelectionState _state;
    private TeamSelection_Panel _selectionPanel;
    public Avatar _avatar;
    public Image positionBackground;

    private bool interactable = true;

    Transform prevParent;

    private bool dragging;

    public void SetInteractable(bool newValue)
    {
        interactable = newValue;
    }


    public void SetSelectionState(SelectionState newState)
    {
        _state = newState;

        if (_player == null)
        {
            return;
        }

        // The kit comes from today's fixture side. Goalkeepers keep style 2 in gray and white;
        // starters wear the kit's style plus one, substitutes style 1 and unpicked players style
        // 0, all in the kit colours.
        MatchKit kit;
        if (_player.GetClub() == GameController.Instance.GetTodaysFixture()._homeTeam)
        {
            kit = TeamSelection_Panel.GetHomeKit();
        }
        else
        {
            kit = TeamSelection_Panel.GetAwayKit();
        }

        if (_player.Position == PlayingPosition.GK)
        {
            _avatar.SetPlayerClothes(2, Color.gray, Color.white);
            return;
        }
        switch (_state)
        {
            case SelectionState.StartingEleven:
                _avatar.SetPlayerClothes(kit.kitStyle + 1, kit.color1, kit.color2);
                break;
            case SelectionState.Substitute:
                _avatar.SetPlayerClothes(1, kit.color1, kit.color2);
                break;
            case SelectionState.Unpicked:
                _avatar.SetPlayerClothes(0, kit.color1, kit.color2);
                break;
        }
    }

    public SelectionState GetSelectionState()
    {
        return _state;
    }
    public void SetDropZone(PlayerDropZone dropZone)
    {
        _currentDropZone = dropZone;
    }

    /// <summary>
    /// Clears both sides of the link; does nothing when the marker is not in a zone.
    /// </summary>
    public void ClearZone()
    {
        if (_currentDropZone != null)
        {
            _currentDropZone.ClearMarker();
            _currentDropZone = null;
        }
    }

    public PlayerDropZone GetDropZone()
    {
        return _currentDropZone;
    }
    public void SetPlayer(Player player, TeamSelection_Panel selectionPanel)
    {
        // No null check: a null player throws here.
        _player = player;
        _avatar.SetFromSeed(_player._avatarID);

        if(_player.Position == PlayingPosition.GK)
        {
            _avatar.SetPlayerClothes(2, Color.gray, Color.white);
        }
        else
        {
            MatchKit kit;
            if (player.GetClub() == GameController.Instance.GetTodaysFixture()._homeTeam)
            {
                kit = TeamSelection_Panel.GetHomeKit();
            }
            else
            {
                kit = TeamSelection_Panel.GetAwayKit();
            }

            _avatar.SetPlayerClothes(kit.kitStyle + 1, kit.color1, kit.color2);
        }
        _playerNameText.text = player.PlayerName;
        _posName.text = player.Position.ToString();
        _playerRatingText.text = player.GetRoundedOverallRating().ToString();
        // Fitness 80 gives slider 0.8, red min(2.25 - 1.6, 1) = 0.65 and green min(0.5 / 0.7, 1) ≈
        // 0.71, so higher fitness turns the bar green.
        _fitnessSlider.value = _player.Fitness / 100f;
        _fitnessSlider.fillRect.GetComponent<Image>().color = new Color(Mathf.Min((2.25f - (_fitnessSlider.value * 2)), 1f), Mathf.Min(((_fitnessSlider.value - 0.3f) / 0.7f), 1f), 0);
        _selectionPanel = selectionPanel;


        // positionBackground is optional; without it no role colour is set.
        if (positionBackground != null)
        {
            positionBackground.color = Utils.GetRoleColour(player.Position);
        }
    }

    public Player GetPlayer()
    {
        return _player;
    }

    public void OnDrag()
    {
        if (!interactable)
        {
            return;
        }
        // Only the first drag frame records the parent to restore and calls PlayerGrabbed; the
        // marker then follows the pointer at a fixed world z of -1.
        if (!dragging)
        {
            dragging = true;

            prevParent = gameObject.transform.parent;
            _selectionPanel.PlayerGrabbed(this);
        }

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = -1;
        transform.position = mousePos;
    }


    public void PlayerDropped()
    {
        // This runs whenever the marker is interactable, whether or not a drag was started;
        // dragging is only reset at the end.
        if (!interactable)
        {
            return;
        }

        UnityEngine.EventSystems.PointerEventData ped = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);

        ped.position = Input.mousePosition;

        List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();

        UnityEngine.EventSystems.EventSystem.current.RaycastAll(ped, results);

        bool markerSwitched = false;
        if (results.Count > 0)
        {
            for (int i = 0; i < results.Count; i++)
            {
                if (results[i].gameObject == gameObject)
                {
                    continue;
                }
                // A drop-zone hit first looks through all hits for another marker; if one is found
                // the panel swaps the two and the inner search ends.
                if (results[i].gameObject.tag == "PlayerDropZone" || results[i].gameObject.tag == "SubsDropZone" || results[i].gameObject.tag == "UnpickedDropZone")
                {
                    for (int j = 0; j < results.Count; j++)
                    {
                        if (results[j].gameObject == gameObject)
                        {
                            continue;
                        }
                        if (results[j].gameObject.tag == "PlayerMarker")
                        {
                            if (results[j].gameObject != gameObject)
                            {
                                _selectionPanel.SwitchMarkers(this, results[j].gameObject.GetComponent<PlayerSelectMarker>());
                                markerSwitched = true;
                                break;
                            }
                        }
                    }
                    // With no marker to swap, the zone's tag picks the move: active and subs zones
                    // pass their PlayerDropZone, and the unpicked zone needs none. The flag is set
                    // even when the zone component is missing, so the marker is then not sent
                    // back.
                    if (!markerSwitched)
                    {
                        switch (results[i].gameObject.tag)
                        {
                            case "PlayerDropZone":
                                PlayerDropZone dropZone = results[i].gameObject.GetComponent<PlayerDropZone>();
                                if (dropZone != null)
                                {
                                    _selectionPanel.MoveToActive(this, dropZone);
                                }
                                markerSwitched = true;
                                break;
                            case "SubsDropZone":
                                PlayerDropZone subsDropZone = results[i].gameObject.GetComponent<PlayerDropZone>();
                                if (subsDropZone != null)
                                {
                                    _selectionPanel.MoveToSubs(this, subsDropZone);
                                }
                                markerSwitched = true;
                                break;
                            case "UnpickedDropZone":
                                _selectionPanel.MoveToUnpicked(this);
                                markerSwitched = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Any other hit recentres the marker on its current parent.
                    transform.localPosition = Vector3.zero;
                }
            }
        }

        dragging = false;
        // Without a move the marker returns under the parent recorded on the first drag frame; if
        // no drag recorded one, it stays where it is.
        if (!markerSwitched && prevParent != null)
        {
            gameObject.transform.parent = prevParent;
            gameObject.transform.localPosition = Vector3.zero;
            prevParent = null;
        }
    }


}
