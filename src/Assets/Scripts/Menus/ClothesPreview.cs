/*
 * Shows one clothing option as a thumbnail of a head wearing those clothes. An options panel calls
 * Initialise once to give it its index, owning panel and toggle group. After that it calls
 * UpdateDisplay whenever the avatar changes, which lays out and redraws the images for the
 * avatar's gender and skin colour. The toggle is turned on only when this preview's index matches
 * the avatar's current clothes. Turning the toggle on sends the index back through TogglePressed
 * to the owning panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClothesPreview : MonoBehaviour
{
    [SerializeField]
    private Image _headImage;
    [SerializeField]
    private Image _clothesImage;
    [SerializeField]
    private Toggle _toggle;
    private ClothesOptions_Panel _parentPanel;
    /// <summary>
    /// Clothing option this preview stands for. It is compared with the avatar's _clothesID and
    /// passed to the panel when the preview is picked.
    /// </summary>
    private int _clothesIndex;
    public void Initialise(int index, ClothesOptions_Panel parentPanel, ToggleGroup tg)
    {
        _clothesIndex = index;
        _toggle.group = tg;
        // The toggle gets both its group field set and an explicit registration, so the group
        // holds exactly one selected preview.
        tg.RegisterToggle(_toggle);
        _parentPanel = parentPanel;
    }
    public void UpdateDisplay(Avatar avatar)
    {
        // Gender 0 and every other value use different head widths and clothes anchors. Zeroing
        // both offsets makes the clothes rect fill exactly the anchor box set just above.
        if (avatar._genderID == 0)
        {
            _headImage.rectTransform.sizeDelta = new Vector2(101.544f, 135.7f);
            _clothesImage.rectTransform.anchorMin = new Vector2(-0.2363f, -0.3195f);
            _clothesImage.rectTransform.anchorMax = new Vector2(1.2363f, 0.3086f);
            _clothesImage.rectTransform.offsetMin = Vector2.zero;
            _clothesImage.rectTransform.offsetMax = Vector2.zero;
        }
        else
        {
            _headImage.rectTransform.sizeDelta = new Vector2(85.78735f, 135.7f);
            _clothesImage.rectTransform.anchorMin = new Vector2(-0.2363f, -0.15448f);
            _clothesImage.rectTransform.anchorMax = new Vector2(1.2363f, 0.38f);
            _clothesImage.rectTransform.offsetMin = Vector2.zero;
            _clothesImage.rectTransform.offsetMax = Vector2.zero;
        }

        AvatarManager.Instance.SetHead(_headImage, avatar._genderID);
        AvatarManager.Instance.SetClothes(_clothesImage, _clothesIndex, avatar._genderID);
        UpdateColour(AvatarManager.GetSkinColor(avatar._skinColorID));
        // Picking the matching toggle keeps the selection in step with the avatar when the avatar
        // changes from elsewhere.
        if (_clothesIndex == avatar._clothesID)
        {
            _toggle.isOn = true;
        }
        else
        {
            if (_toggle.isOn == true)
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
        // Only a toggle that ends up on reports back, so the preview being switched off by its
        // group changes nothing.
        if (_toggle.isOn == true)
        {
            _parentPanel.SetClothes(_clothesIndex);
        }
    }
}
