/*
 * Builds and maintains a grid of facial hair previews for the avatar editor, one per style that
 * the avatar manager reports, or none when the edited avatar has gender 1. Each time the creation
 * panel brings it in, the previews are created, trimmed or redrawn to match that count, and the
 * container is resized. Colour and appearance changes are forwarded to every preview, and a chosen
 * index goes back through SetFacialHair to the creation panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FacialHairOptions_Panel : AvatarOptions_Panel
{
    public FacialHairPreview _facialHairPrefab;

    [SerializeField]
    private RectTransform _previewContainer;

    [SerializeField]
    private ToggleGroup _toggleGroup;

    private List<FacialHairPreview> _previews = new List<FacialHairPreview>();

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            int genderID = _creationPanel._avatarPreview._genderID;

            int count = AvatarManager.Instance.GetFacialHairCount();

            if (genderID == 1)
            {
                count = 0; // No facial hair for females
            }

            // When more previews are needed, count new previews with indices 0 to count-1 are
            // created and appended.
            if (count > _previews.Count)
            {
                for (int i = 0; i < count; i++)
                {
                    FacialHairPreview accessoryPreview = GameObject.Instantiate(_facialHairPrefab);
                    accessoryPreview.Initialise(i, this, _toggleGroup);
                    accessoryPreview.UpdateDisplay(_creationPanel._avatarPreview);
                    _previews.Add(accessoryPreview);

                    accessoryPreview.transform.SetParent(_previewContainer);
                    accessoryPreview.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else
            {
                if (count < _previews.Count)
                {
                    // Surplus previews are destroyed from the end backwards, so RemoveAt never
                    // shifts an index still to be visited; switching to gender 1 removes them all.
                    for (int i = _previews.Count - 1; i >= count; i--)
                    {
                        Destroy(_previews[i].gameObject);
                        _previews.RemoveAt(i);
                    }
                }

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

            // With a count of 0 and a width of 2, (0+1)/2 = 0, so the container collapses to zero
            // width.
            _previewContainer.sizeDelta = new Vector2((count + 1) / gridWidth * 151, _previewContainer.sizeDelta.y);

            _previewContainer.anchoredPosition = Vector2.zero;
        }
    }

    public override void UpdateColor(Color skinColor, Color hairColor)
    {
        base.UpdateColor(skinColor, hairColor);

        for (int i = 0; i < _previews.Count; i++)
        {
            // Facial hair previews use both the skin colour and the hair colour.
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

    public void SetFacialHair(int index)
    {
        _creationPanel.SetFacialHair(index);
    }
}
