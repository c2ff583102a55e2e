/*
 * Builds and maintains the grid of hair previews on the avatar creation screen. When the panel is
 * brought in by its manager, it grows or shrinks the preview list to the hair count for the
 * current gender. It refreshes every preview and then sizes the scroll container to fit. Colour
 * and appearance changes are passed on to every preview. A picked hair index is forwarded to the
 * creation panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HairOptions_Panel : AvatarOptions_Panel
{
    public HairPreview _hairPrefab;
    /// <summary>
    /// Preview i always stands for hair index i, because new previews are created and old ones
    /// removed only at the end of the list.
    /// </summary>
    private List<HairPreview> _previews = new List<HairPreview>();
    [SerializeField]
    private RectTransform _previewContainer;
    [SerializeField]
    private ToggleGroup _toggleGroup;
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        // Opening the panel some other way keeps the existing previews untouched.
        if (calledByManager == true)
        {
            int gender = _creationPanel._avatarPreview._genderID;
            
            int count = AvatarManager.Instance.GetHairCount(gender);
            // Existing previews are refreshed first. New ones then take the next indices, so
            // indices stay contiguous from 0.
            if (count > _previews.Count)
            {
                for (int i = 0; i < _previews.Count; i++)
                {
                    _previews[i].UpdateDisplay(_creationPanel._avatarPreview);
                }

                for (int i = _previews.Count; i < count; i++)
                {
                    HairPreview preview = Instantiate(_hairPrefab);
                    preview.Initialise(i, this, _toggleGroup);
                    preview.UpdateDisplay(_creationPanel._avatarPreview);
                    _previews.Add(preview);
                    preview.transform.SetParent(_previewContainer);
                    // Scale is set after parenting, so the 0.7 applies relative to the container.
                    preview.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else if (count < _previews.Count)
            {
                // Removing from the end keeps the lower indices valid while the list shrinks, and
                // leaves exactly count previews.
                for (int i = _previews.Count - 1; i >= count; i--)
                {
                    Destroy(_previews[i].gameObject);
                    _previews.RemoveAt(i);
                }

                for (int i = 0; i < count; i++)
                {
                    _previews[i].UpdateDisplay(_creationPanel._avatarPreview);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    _previews[i].UpdateDisplay(_creationPanel._avatarPreview);
                }
            }

            // Previews per row. It falls back to 2 when the container has no GridLayoutGroup.
            int width = 2;
            GridLayoutGroup g = _previewContainer.GetComponentInChildren<GridLayoutGroup>();
            
            if (g != null)
            {
                width = g.constraintCount;
                Debug.Log("gridWidth = " + width);
            }

            // Width is (previews + 1) / rows-per-line in integer division, times 151, so an odd
            // count rounds up. For example, 5 previews at width 2 gives 6 / 2 = 3 columns, or 453.
            // The position is then reset to the start.
            _previewContainer.sizeDelta = new Vector2(((_previews.Count + 1) / width) * 151, _previewContainer.sizeDelta.y);
            _previewContainer.anchoredPosition = Vector2.zero;
        }
    }

    public override void UpdateColor(Color skinColor, Color hairColor)
    {
        base.UpdateColor(skinColor, hairColor);
        for (int i = 0; i < _previews.Count; i++)
        {
            _previews[i].UpdateColour(skinColor, hairColor);
        }
    }

    public override void UpdateAppearance(Avatar avatar)
    {
        base.UpdateAppearance(avatar);
        for (int i = 0; i < _previews.Count; i++)
        {
            _previews[i].UpdateDisplay(avatar);
        }
    }

    public void SetHair(int index)
    {
        _creationPanel.SetHair(index);
    }
}
