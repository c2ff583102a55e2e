/*
 * Manages the grid of face previews in avatar creation. It keeps existing tiles when the face
 * count for the current gender changes: tiles are created for new indices and surplus ones are
 * destroyed from the end, so tile i always stands for face i. Each pass also refreshes every tile
 * against the avatar preview and resizes the container. Skin colour and appearance updates are
 * forwarded to all tiles, and SetFace passes a selection up to the creation panel.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class FaceOptions_Panel : AvatarOptions_Panel
{
    public FacePreview _facePrefab;

    [SerializeField]
    private RectTransform _faceContainer;

    [SerializeField]
    private ToggleGroup _toggleGroup;

    private List<FacePreview> _faces = new List<FacePreview>();

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            int genderID = _creationPanel._avatarPreview._genderID;

            int count = AvatarManager.Instance.GetFaceCount(genderID);

            if (count > _faces.Count)
            {
                for (int i = 0; i < _faces.Count; i++)
                {
                    _faces[i].UpdateDisplay(_creationPanel._avatarPreview);
                }

                // New tiles start at the current tile count, so their indices continue from the
                // kept ones: with 3 tiles and 5 faces, tiles 3 and 4 are added.
                for (int i = _faces.Count; i < count; i++)
                {
                    FacePreview facePreview = GameObject.Instantiate(_facePrefab);
                    facePreview.Initialise(i, this, _toggleGroup);
                    facePreview.UpdateDisplay(_creationPanel._avatarPreview);
                    _faces.Add(facePreview);

                    facePreview.transform.SetParent(_faceContainer);
                    facePreview.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else
            {
                if (count < _faces.Count)
                {
                    // Removal runs backwards so that RemoveAt does not shift the indices still to
                    // be visited.
                    for (int i = _faces.Count - 1; i >= count; i--)
                    {
                        Destroy(_faces[i].gameObject);
                        _faces.RemoveAt(i);
                    }
                }

                for (int i = 0; i < count; i++)
                {
                    _faces[i].UpdateDisplay(_creationPanel._avatarPreview);
                }
            }

            int gridWidth = 2;
            var lg = _faceContainer.GetComponentInChildren<GridLayoutGroup>();
            if (lg != null)
            {
                gridWidth = lg.constraintCount;
                Debug.Log("gridWidth = " + gridWidth);
            }

            // Uses the list size, which now equals count. Integer division rounds odd counts up: 3
            // faces in 2 columns give (3+1)/2 = 2 columns, which is 302 wide.
            _faceContainer.sizeDelta = new Vector2((_faces.Count + 1) / gridWidth * 151, _faceContainer.sizeDelta.y);

            _faceContainer.anchoredPosition = Vector2.zero;
        }
    }

    public override void UpdateColor(Color skinColor, Color hairColor)
    {
        base.UpdateColor(skinColor, hairColor);

        for (int i = 0; i < _faces.Count; i++)
        {
            _faces[i].UpdateColour(skinColor);
        }
    }

    public override void UpdateAppearance(Avatar avatar)
    {
        base.UpdateAppearance(avatar);

        for (int i = 0; i < _faces.Count; i++)
        {
            _faces[i].UpdateDisplay(avatar);
        }
    }

    public void SetFace(int index)
    {
        _creationPanel.SetFace(index);
    }
}
