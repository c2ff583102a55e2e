/*
 * Shows one hair style option as a head-and-hair preview tied to a toggle. Initialise must run
 * first to set the style index, toggle group and owning panel. UpdateDisplay then redraws the
 * preview for the current avatar and syncs the toggle. A press that turns the toggle on reports
 * the index back to the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class HairPreview : MonoBehaviour
{
    [SerializeField]
    private Image _headImage;
    [SerializeField]
    private Image _HairImage;
    [SerializeField]
    private Toggle _toggle;
    private HairOptions_Panel _parentPanel;
    private int _hairIndex;
    public void Initialise(int index, HairOptions_Panel parentPanel, ToggleGroup tg)
    {
        _hairIndex = index;
        _toggle.group = tg;
        tg.RegisterToggle(_toggle);
        _parentPanel = parentPanel;
    }
    public void UpdateDisplay(Avatar avatar)
    {
        if (avatar._genderID == 0)
        {
            _headImage.rectTransform.sizeDelta = new Vector2(134.69388f, 180f);
        }
        else
        {
            _headImage.rectTransform.sizeDelta = new Vector2(113.7931f, 180f);
        }

        AvatarManager.Instance.SetHead(_headImage, avatar._genderID);
        AvatarManager.Instance.SetHair(_HairImage, _hairIndex, avatar._genderID);
        UpdateColour(AvatarManager.GetSkinColor(avatar._skinColorID), AvatarManager.GetHairColor(avatar._hairColorID));
        int val = avatar._hairStyleID;
        // For gender 1 the stored style ID is reduced modulo 32 before the comparison, so ID 37
        // matches preview index 5.
        if (avatar._genderID == 1)
        {
            val %= 32;
        }
        if (_hairIndex == val)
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
    public void UpdateColour(Color skinColour, Color hairColour)
    {
        _headImage.color = skinColour;
        _HairImage.color = hairColour;
    }
    public void TogglePressed()
    {
        if (_toggle.isOn == true)
        {
            _parentPanel.SetHair(_hairIndex);
        }
    }
}
