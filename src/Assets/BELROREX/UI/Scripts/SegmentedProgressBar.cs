/*
 * Colours a row of UI images as a progress bar. Awake paints the serialized counts, and
 * SetProgress repaints later, rejecting counts above the segment number without changing anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class SegmentedProgressBar : MonoBehaviour {
    [SerializeField]
    private Image[] _segments;

    [SerializeField]
    private int _activeCount = 0;

    [SerializeField]
    private int _potentialCount = 0;

    private void Awake()
    {
        SetProgress(_activeCount, _potentialCount);
    }

    public void SetProgress(int active, int potential = 0)
    {
        if(active > _segments.Length || potential > _segments.Length)
        {
            Debug.LogError("Segmented Progress bar value out of range");
            return;
        }

        _activeCount = active;
        _potentialCount = potential;

        for(int i = 0; i < _segments.Length; i++)
        {
            // Active takes precedence: with five segments, active 2 and potential 4 give active at
            // 0–1, potential at 2–3, inactive at 4.
            if (i < _activeCount)
                _segments[i].color = _activeColor;
            else if(i < _potentialCount)
                _segments[i].color = _potentialColor;
            else
                _segments[i].color = _inactiveColor;
        }
    }

    public Color _activeColor = Color.green;

    public Color _potentialColor = Color.yellow;

    public Color _inactiveColor = Color.grey;
}
