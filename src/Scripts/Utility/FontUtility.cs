/*
 * Sets the font of the Text component on the same object from the current localization language
 * each time the object is enabled: "zh-CN" uses the Chinese font, "ko" the Korean font, and any
 * other code the standard font.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontUtility : MonoBehaviour {
    public Font standardFont;
    public Font chineseFont;
    public Font KoreanFont;
    /// <summary>
    /// Looked up lazily; it stays null without a Text component, so SetupFont then does nothing.
    /// </summary>
    Text textfield;

    void OnEnable() {
        SetupFont();
    }

    void GetTextField() {
        if (textfield == null) {
            textfield = GetComponent<Text>();
        }
    }

    public void SetupFont() {
        GetTextField();
        if (textfield == null)
            return;

        if (I2.Loc.LocalizationManager.CurrentLanguageCode.Equals("zh-CN") == true) {
            // An unassigned or already applied font leaves the Text unchanged.
            if (chineseFont != null && textfield.font != chineseFont) {
                textfield.font = chineseFont;
                return;
            }
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguageCode.Equals("ko") == true) {
            if (KoreanFont != null && textfield.font != KoreanFont) {
                textfield.font = KoreanFont;
                return;
            }
        }
        else {
            if (standardFont != null && textfield.font != standardFont) {
                textfield.font = standardFont;
            }
        }
    }

    public void RemoveUtil() {
        // Removes only this component at once; the font already set on the Text stays.
        DestroyImmediate(this);
    }
}
