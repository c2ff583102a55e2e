/*
 * Shows one face option as a head thumbnail for the face picker. Face indices run across two age
 * blocks. For gender 0 a block holds 16 faces and for other genders it holds 8, so UpdateDisplay
 * splits the index into a face number and a block flag before drawing it. It then rebuilds the
 * same combined index from the avatar's _faceID and _ageID to decide whether this toggle is on.
 * Initialise must run first to set the index, owning panel and toggle group. TogglePressed returns
 * the combined index to the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class FacePreview : MonoBehaviour
{
    [SerializeField]
    private Image _headImage;
    [SerializeField]
    private Image _faceImage;
    [SerializeField]
    private Toggle _toggle;
    private FaceOptions_Panel _parentPanel;
    /// <summary>
    /// Combined index that folds the age block into the face number, as described in UpdateDisplay.
    /// </summary>
    private int _faceIndex;
    public void Initialise(int index, FaceOptions_Panel parentPanel, ToggleGroup tg)
    {
        _faceIndex = index;
        _toggle.group = tg;
        tg.RegisterToggle(_toggle);
        _parentPanel = parentPanel;
    }
    public void UpdateDisplay(Avatar avatar)
    {

        AvatarManager.Instance.SetHead(_headImage, avatar._genderID);
        // The head size and face anchor depend on gender. Zeroing offsetMin ties the face rect's
        // lower-left corner exactly to its new anchor.
        if (avatar._genderID == 0)
        {
            _headImage.rectTransform.sizeDelta = new Vector2(145.91837f, 195f);
            _faceImage.rectTransform.anchorMin = new Vector2(0f, 0.2143524f);
            _faceImage.rectTransform.offsetMin = Vector2.zero;
        }
        else
        {
            _headImage.rectTransform.sizeDelta = new Vector2(123.27586f, 195f);
            _faceImage.rectTransform.anchorMin = new Vector2(0f, 0.3390805f);
            _faceImage.rectTransform.offsetMin = Vector2.zero;
        }

        if (avatar._genderID == 0)
        {
            // Indices above 16 are taken as the second block: index 20 draws face 4 with block
            // flag 1. Indices up to 16 are passed unchanged with flag 0.
            if (_faceIndex > 16)
            {
                AvatarManager.Instance.SetFace(_faceImage, _faceIndex - 16, avatar._genderID, 1);
            }
            else
            {
                AvatarManager.Instance.SetFace(_faceImage, _faceIndex, avatar._genderID, 0);
            }
            // Rebuilds the combined index from the avatar. For example, _faceID 3 with _ageID 1
            // gives 3 + 16 = 19, so only the preview with index 19 is turned on.
            int val = avatar._faceID + avatar._ageID * 16;
            if (_faceIndex == val)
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
        else
        {
            // Same split with blocks of 8: index 11 draws face 3 with flag 1.
            if (_faceIndex > 8)
            {
                AvatarManager.Instance.SetFace(_faceImage, _faceIndex - 8, avatar._genderID, 1);
            }
            else
            {
                AvatarManager.Instance.SetFace(_faceImage, _faceIndex, avatar._genderID, 0);
            }
            // The modulo folds any face ID into 0–7 before adding the age block. For example,
            // _faceID 11 with _ageID 1 gives 3 + 8 = 11.
            int val = avatar._faceID % 8 + avatar._ageID * 8;
            if (_faceIndex == val)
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
        // Skin colour is applied last, after SetHead has set the head sprite.
        UpdateColour(AvatarManager.GetSkinColor(avatar._skinColorID));
    }
    public void UpdateColour(Color skinColour)
    {
        _headImage.color = skinColour;
    }
    public void TogglePressed()
    {
        if (_toggle.isOn == true)
        {
            _parentPanel.SetFace(_faceIndex);
        }
    }
}
