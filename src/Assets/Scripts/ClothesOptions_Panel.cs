/*
 * Builds and refreshes the grid of clothing previews in the avatar creation screen. When the
 * manager brings it in, it reads the current gender, asks AvatarManager how many clothing items
 * exist for it, rebuilds or refreshes the preview tiles, and resizes the scrolling container to
 * fit. Colour and appearance changes from the base panel are passed on to each tile. A tile's
 * selection comes back through SetClothes to the creation panel.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class ClothesOptions_Panel : AvatarOptions_Panel
{
    public ClothesPreview _clothesPrefab;

    [SerializeField]
    private RectTransform _clothesContainer;

    [SerializeField]
    private ToggleGroup _toggleGroup;

    private List<ClothesPreview> _clothes = new List<ClothesPreview>();

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            int genderID = _creationPanel._avatarPreview._genderID;

            int count = AvatarManager.Instance.GetClothesCount(genderID);

            // Any change in count, such as after switching gender, discards every tile and
            // rebuilds from index 0, so tile i always stands for clothing item i.
            if (count != _clothes.Count)
            {
                for (int i = 0; i < _clothes.Count; i++)
                {
                    GameObject.Destroy(_clothes[i].gameObject);
                }
                _clothes.Clear();

                for (int i = 0; i < count; i++)
                {
                    ClothesPreview clothesPreview = GameObject.Instantiate(_clothesPrefab);
                    clothesPreview.Initialise(i, this, _toggleGroup);
                    clothesPreview.UpdateDisplay(_creationPanel._avatarPreview);
                    _clothes.Add(clothesPreview);

                    clothesPreview.transform.SetParent(_clothesContainer);
                    clothesPreview.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    _clothes[i].UpdateDisplay(_creationPanel._avatarPreview);
                }
            }

            int gridWidth = 2;
            var lg = _clothesContainer.GetComponentInChildren<GridLayoutGroup>();
            if (lg != null)
            {
                gridWidth = lg.constraintCount;
                Debug.Log("gridWidth = " + gridWidth);
            }
            // The width is the number of grid columns times 151 units. Integer division rounds an
            // odd count up: 5 items with gridWidth 2 give (5+1)/2 = 3 columns, which is 453 wide.
            _clothesContainer.sizeDelta = new Vector2((count + 1) / gridWidth * 151, _clothesContainer.sizeDelta.y);

            _clothesContainer.anchoredPosition = Vector2.zero;
        }
    }

    public override void UpdateColor(Color skinColor, Color hairColor)
    {
        base.UpdateColor(skinColor, hairColor);

        for (int i = 0; i < _clothes.Count; i++)
        {
            _clothes[i].UpdateColour(skinColor);
        }
    }

    public override void UpdateAppearance(Avatar avatar)
    {
        base.UpdateAppearance(avatar);

        for (int i = 0; i < _clothes.Count; i++)
        {
            _clothes[i].UpdateDisplay(avatar);
        }
    }

    public void SetClothes(int index)
    {
        _creationPanel.SetClothes(index);
    }
}
