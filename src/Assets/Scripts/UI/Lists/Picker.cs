/*
 * Scroll list that stores a selected index and a highlight image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Picker : ManagedScrollList
{
    [SerializeField]
    int _selectedIndex = 0;

    [SerializeField]
    Image _selectionHighlight;

    public void OnSelect()
    {
    }
}
