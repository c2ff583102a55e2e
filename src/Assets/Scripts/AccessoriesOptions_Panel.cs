/*
 * Fills a scrolling grid with one selectable preview per accessory that the avatar manager
 * reports, and keeps those previews in step with the avatar being edited. When the creation panel
 * brings this panel in, it builds or redraws the previews and resizes the container. Colour and
 * appearance changes reach the previews through the overrides, and a chosen preview's index goes
 * back through SetAccessory to the creation panel's avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccessoriesOptions_Panel : AvatarOptions_Panel
{
    public AccessoryPreview _accessoryPrefab;

    [SerializeField]
    private RectTransform _previewContainer;

    [SerializeField]
    private ToggleGroup _toggleGroup;

    private System.Collections.Generic.List<AccessoryPreview> _previews = new System.Collections.Generic.List<AccessoryPreview>();

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            int genderID = _creationPanel._avatarPreview._genderID;

            int count = AvatarManager.Instance.GetAccessoryCount();

            // When the count differs, count new previews are created and appended with indices 0
            // to count-1; otherwise the existing previews are only redrawn against the current
            // avatar.
            if (count != _previews.Count)
            {
                for (int i = 0; i < count; i++)
                {
                    AccessoryPreview accessoryPreview = GameObject.Instantiate(_accessoryPrefab);
                    accessoryPreview.Initialise(i, this, _toggleGroup);
                    accessoryPreview.UpdateDisplay(_creationPanel._avatarPreview);
                    _previews.Add(accessoryPreview);

                    accessoryPreview.transform.SetParent(_previewContainer);
                    accessoryPreview.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    _previews[i].UpdateDisplay(_creationPanel._avatarPreview);
                }
            }

            int gridWidth = 2;
            var lg = _previewContainer.GetComponentInChildren<GridLayoutGroup>();
            if (lg != null)
            {
                gridWidth = lg.constraintCount;
                Debug.Log("gridWidth = " + gridWidth);
            }
            // Integer division sets the column count: with 5 accessories and a grid width of 2,
            // (5+1)/2 = 3 columns, so the width is 3 * 151 = 453.
            _previewContainer.sizeDelta = new Vector2((count + 1) / gridWidth * 151, _previewContainer.sizeDelta.y);

            // Resets the scroll position to the start of the grid each time the panel opens.
            _previewContainer.anchoredPosition = Vector2.zero;
        }
    }

    public override void UpdateColor(Color skinColor, Color hairColor)
    {
        base.UpdateColor(skinColor, hairColor);

        for (int i = 0; i < _previews.Count; i++)
        {
            // Accessory previews receive only the skin colour; the hair colour is not passed on.
            _previews[i].UpdateColour(skinColor);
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

    public void SetAccessory(int index)
    {
        _creationPanel.SetAccessory(index);
    }
}
