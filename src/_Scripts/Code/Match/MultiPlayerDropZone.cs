/*
 * Keeps the list of PlayerSelectMarker objects placed in one zone; adding a marker already present
 * or removing one that is absent does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiPlayerDropZone : MonoBehaviour
{
    private List<PlayerSelectMarker> _containerMarkers = new List<PlayerSelectMarker>();

    public void AddMarker(PlayerSelectMarker marker)
    {
        if(!_containerMarkers.Contains(marker))
        {
            _containerMarkers.Add(marker);
        }
    }

    /// <summary>
    /// Returns the live list, so changes made by the caller change the zone.
    /// </summary>
    public List<PlayerSelectMarker> GetMarkers()
    {
        return _containerMarkers;
    }

    public void RemoveMarker(PlayerSelectMarker marker)
    {
        if(_containerMarkers.Contains(marker))
        {
            _containerMarkers.Remove(marker);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
