/*
 * Holds one player change marker per zone, snapping a set marker to the zone's centre and linking
 * it back.
 */
using UnityEngine;

public class PlayerChangeDropZone : MonoBehaviour
{
    public PlayerChangeMarker _currentPlayer;

    public PlayerChangeMarker GetMarker()
    {
        return _currentPlayer;
    }

    public void SetMarker(PlayerChangeMarker marker)
    {
        _currentPlayer = marker;
        marker.transform.SetParent(transform);
        marker.transform.localPosition = Vector3.zero;
        marker.SetDropZone(this);
    }

    /// <summary>
    /// Drops only the reference; the marker's transform stays parented here.
    /// </summary>
    public void ClearMarker()
    {
        if(_currentPlayer != null)
        {
            _currentPlayer = null;
        }
    }
}
