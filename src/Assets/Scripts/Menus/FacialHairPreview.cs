/*
 * Shows one facial-hair option drawn over a head, as a selectable toggle. After Initialise,
 * UpdateDisplay sets both sprites for the avatar's gender, tints them and turns the toggle on only
 * for the avatar's current facial hair. Picking the toggle passes the index back to the owning
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class FacialHairPreview : MonoBehaviour
{
    [SerializeField]
    private Image _headImage;
    [SerializeField]
    private Image _facialHairImage;
    [SerializeField]
    private Toggle _toggle;
    private FacialHairOptions_Panel _parentPanel;
    private int _facialHairIndex;
    public void Initialise(int index, FacialHairOptions_Panel parentPanel, ToggleGroup tg)
    {
        _facialHairIndex = index;
        _toggle.group = tg;
        tg.RegisterToggle(_toggle);
        _parentPanel = parentPanel;
    }
    public void UpdateDisplay(Avatar avatar)
    {
        AvatarManager.Instance.SetHead(_headImage, avatar._genderID);
        AvatarManager.Instance.SetFacialHair(_facialHairImage, _facialHairIndex, avatar._genderID);
        UpdateColour(AvatarManager.GetSkinColor(avatar._skinColorID), AvatarManager.GetHairColor(avatar._hairColorID));
        if (_facialHairIndex == avatar._facialHairID)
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
    /// <summary>
    /// The head takes the skin colour and the facial hair takes the hair colour, so a colour change
    /// alone can update the preview without reloading sprites.
    /// </summary>
    public void UpdateColour(Color skinColour, Color hairColour)
    {
        _headImage.color = skinColour;
        _facialHairImage.color = hairColour;
    }
    public void TogglePressed()
    {
        // Reports only when the toggle ends up on.
        if (_toggle.isOn == true)
        {
            _parentPanel.SetFacialHair(_facialHairIndex);
        }
    }
}
