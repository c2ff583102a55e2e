/*
 * Lets the avatar creator pick a gender with two toggles, and tints both face previews with the
 * skin colour only while the panel is active.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class GenderOptions_Panel : AvatarOptions_Panel
{
    public Image _maleFace;
    public Image _femaleFace;
    public Toggle _maleToggle;
    public Toggle _femaleToggle;

    public void SetGender()
    {
        // Only the male toggle is read, so any other state, including both toggles off, sends
        // gender 1.
        if (_maleToggle.isOn == true)
        {
            _creationPanel.SetGender(0);
        }
        else
        {
            _creationPanel.SetGender(1);
        }
    }

    public override void UpdateColor(Color skinColor, Color hairColor)
    {
        if (m_bActive == true)
        {
            _maleFace.color = skinColor;
            _femaleFace.color = skinColor;
        }
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn((calledByManager));
    }

}
