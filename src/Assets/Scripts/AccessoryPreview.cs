/*
 * One selectable tile in the accessory list: it draws a head and one accessory sprite, tints the
 * head with the avatar's skin colour, and reports its index to the owning panel when its toggle
 * turns on. Initialise must run before UpdateDisplay or TogglePressed, because both use the stored
 * index and parent panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccessoryPreview : MonoBehaviour
{
    [SerializeField]
    private Image _headImage;

    [SerializeField]
    private Image _accessoryImage;

    [SerializeField]
    private Toggle _toggle;

    private AccessoriesOptions_Panel _parentPanel;
    private int _accessoryIndex;

    /// <summary>
    /// Joins the shared toggle group so only one tile in the list is on at a time.
    /// </summary>
    public void Initialise(int index, AccessoriesOptions_Panel parentPanel, ToggleGroup tg)
    {
        _accessoryIndex = index;
        _toggle.group = tg;
        tg.RegisterToggle(_toggle);
        _parentPanel = parentPanel;
    }

    public void UpdateDisplay(Avatar avatar)
    {
        if (avatar._genderID == 0)
        {
            _headImage.rectTransform.sizeDelta = new Vector2(145.91837f, 195.0f);
        }
        else
        {
            _headImage.rectTransform.sizeDelta = new Vector2(123.27586f, 195.0f);
        }

        AvatarManager.Instance.SetHead(_headImage, avatar._genderID);
        AvatarManager.Instance.SetAccessory(_accessoryImage, _accessoryIndex);

        UpdateColour(AvatarManager.GetSkinColor(avatar._skinColorID));

        // The toggle mirrors the avatar's current accessory; the off branch only writes when the
        // toggle is actually on.
        if (_accessoryIndex == avatar._accessoryID)
        {
            _toggle.isOn = true;
        }
        else
        {
            if (_toggle.isOn)
            {
                _toggle.isOn = false;
            }
        }
    }

    public void UpdateColour(Color skinColour)
    {
        _headImage.color = skinColour;
    }

    public void TogglePressed()
    {
        if (_toggle.isOn)
        {
            _parentPanel.SetAccessory(_accessoryIndex);
        }
    }
}
