/*
 * Slot that holds one PlayerSelectMarker: SetMarker reparents and centres the marker and links
 * both ways, while ClearMarker drops only this side's reference.
 */
using UnityEngine;

public class PlayerDropZone : MonoBehaviour
{
    public PlayerSelectMarker _currentPlayer;

    public PlayerSelectMarker GetMarker()
    {
        return _currentPlayer;
    }

    public void SetMarker(PlayerSelectMarker marker)
    {
        _currentPlayer = marker;
        marker.transform.SetParent(transform);
        marker.transform.localPosition = Vector3.zero;
        marker.SetDropZone(this);
    }

    public void ClearMarker()
    {
        if(_currentPlayer != null)
        {
            _currentPlayer = null;
        }
    }
}
