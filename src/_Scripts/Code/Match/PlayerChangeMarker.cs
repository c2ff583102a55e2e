/*
 * Draggable marker for one player on the in-match changes screen run by MatchChangesPanel.
 * SetPlayer fills the card and hides it for players who have already left the match. While
 * dragging, OnDrag runs each frame, telling the panel once via PlayerGrabbed and following the
 * pointer; PlayerDropped then raycasts under the pointer and asks the panel to swap with another
 * marker over a drop zone, or returns the marker to where it was. _onFor and _offFor link this
 * marker to another one and are only stored and returned here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerChangeMarker : MonoBehaviour
{

    private Player _player;
    public Text _playerNameText, _playerRatingText, _matchRating, _posName;
    public Slider _fitnessSlider;
    private PlayerChangeDropZone _currentDropZone;
    private SelectionState _state;
    private MatchChangesPanel _selectionPanel;
    public Image _movementImage, _matchRatingBG;
    public Sprite[] _movementIcons;
    public Image _bookingIcon, _injuryIcon;

    private PlayerChangeMarker _onFor, _offFor;

    public GameObject _visuals;

    public Avatar _avatar;

    public Image positionBackground;

    Transform prevParent;

    private bool dragging;

    public void SetOnFor(PlayerChangeMarker onFor)
    {
        _onFor = onFor;
    }

    public void SetOffFor(PlayerChangeMarker offFor)
    {
        _offFor = offFor;
    }

    public PlayerChangeMarker GetOnFor()
    {
        return _onFor;
    }

    public PlayerChangeMarker GetOffFor()
    {
        return _offFor;
    }


    /// <summary>
    /// The state is stored even with no player. Goalkeepers keep style 2 in gray and white; others
    /// take the player's own kit style when starting, style 1 as a substitute and style 0 when
    /// unpicked, all in the player's kit colours.
    /// </summary>
    public void SetSelectionState(SelectionState newState)
    {
        _state = newState;

        if (_player == null)
        {
            return;
        }

        if (_player.Position == PlayingPosition.GK)
        {
            _avatar.SetPlayerClothes(2, Color.gray, Color.white);
            return;
        }

        switch (_state)
        {
            case SelectionState.StartingEleven:
                _avatar.SetPlayerClothes(_player.GetKitStyle(), _player.GetKitColor(1), _player.GetKitColor(2));
                break;
            case SelectionState.Substitute:
                _avatar.SetPlayerClothes(1, _player.GetKitColor(1), _player.GetKitColor(2));
                break;
            case SelectionState.Unpicked:
                _avatar.SetPlayerClothes(0, _player.GetKitColor(1), _player.GetKitColor(2));
                break;

        }
    }

    public SelectionState GetSelectionState()
    {
        return _state;
    }

    /// <summary>
    /// Move 1 shows the first icon, 2 the second, and any other value hides the image.
    /// </summary>
    public void SetMovementState(int move)
    {
        if(move == 1)
        {
            _movementImage.sprite = _movementIcons[0];
            _movementImage.enabled = true;
        }
        else if(move == 2)
        {
            _movementImage.sprite = _movementIcons[1];
            _movementImage.enabled = true;
        }
        else
        {
            _movementImage.enabled = false;
        }
    }
    public void SetDropZone(PlayerChangeDropZone dropZone)
    {
        _currentDropZone = dropZone;
    }

    /// <summary>
    /// Clears both sides of the link: the zone forgets the marker and the marker forgets the zone;
    /// does nothing when not in a zone.
    /// </summary>
    public void ClearZone()
    {
        if (_currentDropZone != null)
        {
            _currentDropZone.ClearMarker();
            _currentDropZone = null;
        }
    }

    public PlayerChangeDropZone GetDropZone()
    {
        return _currentDropZone;
    }
    public void SetPlayer(Player player, MatchChangesPanel selectionPanel)
    {
        // A player whose last match stats hold an end time of zero or more has left the match and
        // is treated as null, which hides the visuals and returns before the selection panel is
        // stored.
        if(player != null)
        {
            if (player._lastMatchStats._endTime >= 0)
            {
                player = null;
            }
        }
        _player = player;
        if(_player == null)
        {
            _visuals.SetActive(false);
            return;
        }
        
        _avatar.SetFromSeed(_player._avatarID);

        if (_player.Position == PlayingPosition.GK)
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

        if (!_visuals.activeSelf)
        {
            _visuals.SetActive(true);
        }

        _bookingIcon.enabled = _player._lastMatchStats._yellowCards == 1;
        _injuryIcon.enabled = _player.IsInjured();
        _playerNameText.text = player.PlayerName;
        // Same red-to-green scale as the fitness bar: a rating of 640 shows 6.4 and gives red 0.97
        // and green about 0.49.
        _matchRating.text = (player._matchRating[0]/100f).ToString("N1");
        float percent = (player._matchRating[0] / 1000f);
        _matchRatingBG.color = new Color(Mathf.Min((2.25f - (percent * 2)), 1f), Mathf.Min(((percent - 0.3f) / 0.7f), 1f), 0);
        _posName.text = player.Position.ToString();
        _playerRatingText.text = player.GetRoundedOverallRating().ToString();

        // Fitness 50 gives slider 0.5, red min(1.25, 1) = 1 and green 0.2 / 0.7 ≈ 0.29, an orange
        // bar.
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
        if (_player == null)
        {
            return;
        }
        // SetPlayer already hides players who have left, so this catches a substitute whose end
        // time was set afterwards.
        if(_player._lastMatchStats._endTime >= 0 && _state == SelectionState.Substitute)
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
        if(!dragging)
        {
            return;
        }

        UnityEngine.EventSystems.PointerEventData ped = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);

        ped.position = Input.mousePosition;

        List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();

        // Collects every UI object under the pointer; this marker is skipped if it is among them.
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(ped, results);

        bool markerSwitched = false;
        if (results.Count > 0)
        {
            for(int i = 0; i < results.Count; i++)
            {
                if(results[i].gameObject == gameObject)
                {
                    continue;
                }
                // Over a drop zone, the hits are searched for another marker and the panel decides
                // whether to swap; its answer decides whether the marker is sent back below. Any
                // other hit recentres the marker on its current parent.
                if(results[i].gameObject.tag == "PlayerDropZone" || results[i].gameObject.tag == "SubsDropZone" || results[i].gameObject.tag == "UnpickedDropZone")
                {
                    for(int j = 0; j < results.Count; j++)
                    {
                        if (results[j].gameObject == gameObject)
                        {
                            continue;
                        }
                        if (results[j].gameObject.tag == "PlayerMarker")
                        {
                            if(results[j].gameObject != gameObject)
                            {
                                markerSwitched = _selectionPanel.SwitchMarkers(this, results[j].gameObject.GetComponent<PlayerChangeMarker>());
                                break;
                            }
                        }
                    }
                }
                else
                {
                    transform.localPosition = Vector3.zero;
                }
            }
        }
       
        dragging = false;
        // Without a swap the marker goes back under the parent recorded on the first drag frame
        // and is centred there.
        if(!markerSwitched)
        {
            gameObject.transform.parent = prevParent;
            gameObject.transform.localPosition = Vector3.zero;
            prevParent = null;
        }
    }


}
