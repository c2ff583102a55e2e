/*
 * Settings panel for preferred country, interface language and audio. InitialiseSettings reads the
 * stored values each time the manager brings the panel in and ticks the matching toggles. The
 * change handlers write country and language back at once, but the audio choice is saved to
 * PlayerPrefs only when the panel is dismissed. A language change is broadcast through the static
 * OnChangeLanguageAction so other panels can rebuild their localised text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : BasePanel
{
    public ToggleGroup PrefferedCountryGroup;
    /// <summary>
    /// Indexed in the same order as the cases in InitialiseSettings and OnChangePrefferedCountry,
    /// from 0 for England to 13 for the US.
    /// </summary>
    public Toggle[] PrefferedCountryToggles;

    public ToggleGroup LanguageGroup;
    /// <summary>
    /// Indexed in the same order as the language codes in InitialiseSettings and OnChangeLanguage,
    /// from 0 for en-GB to 11 for ko.
    /// </summary>
    public Toggle[] LanguageToggles;

    public Text audioText;
    public Toggle audioToggle;

    /// <summary>
    /// Country picked in this panel; it is also written into the current user's profile whenever a
    /// user exists.
    /// </summary>
    Country prefferedCountry;

    /// <summary>
    /// Static, so subscribers from any object are called after a language change.
    /// </summary>
    public static System.Action OnChangeLanguageAction;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            InitialiseSettings();
        }
    }

    /// <summary>
    /// Persists the audio toggle under playAudio as 1 or 0 only on dismiss; OnChangeAudio applies
    /// the setting to the sound manager immediately but does not save it.
    /// </summary>
    public override void Dismiss(bool calledByManager)
    {
        base.Dismiss(calledByManager);
        #region REBRAND COMPATIBLE
        if (audioToggle != null)
        {
            if (audioToggle.isOn)
            {
                PlayerPrefs.SetInt("playAudio", 1);
            }
            else
            {
                PlayerPrefs.SetInt("playAudio", 0);
            }
        }
        #endregion
    }

    /// <summary>
    /// Clearing the static event removes every subscriber, including those added by other panels,
    /// when this panel is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        OnChangeLanguageAction = null;
    }

    #region INITIALIZE_SETTINGS
    /// <summary>
    /// Without a current user, the country defaults to England. Each switch ticks one toggle by
    /// index, so a non-empty array must have at least 14 country or 12 language entries. A country
    /// or stored language code with no matching case leaves the toggles as they were.
    /// </summary>
    public void InitialiseSettings()
    {
        if (DataManager.Instance.CurrentUser != null)
        {
            prefferedCountry = DataManager.Instance.CurrentUser._prefCountry;
        }
        else
        {
            prefferedCountry = Country.England;
        }

        if (PrefferedCountryToggles != null && PrefferedCountryToggles.Length > 0)
        {
            switch (prefferedCountry)
            {
                case Country.England:
                    PrefferedCountryToggles[0].isOn = true;

                    break;
                case Country.France:
                    PrefferedCountryToggles[1].isOn = true;

                    break;
                case Country.Germany:
                    PrefferedCountryToggles[2].isOn = true;

                    break;
                case Country.Italy:
                    PrefferedCountryToggles[3].isOn = true;

                    break;
                case Country.Spain:
                    PrefferedCountryToggles[4].isOn = true;

                    break;
                case Country.Portugal:
                    PrefferedCountryToggles[5].isOn = true;

                    break;
                case Country.Netherlands:
                    PrefferedCountryToggles[6].isOn = true;

                    break;
                case Country.Turkey:
                    PrefferedCountryToggles[7].isOn = true;

                    break;
                case Country.Russia:
                    PrefferedCountryToggles[8].isOn = true;

                    break;
                case Country.Scotland:
                    PrefferedCountryToggles[9].isOn = true;

                    break;
                case Country.Brazil:
                    PrefferedCountryToggles[10].isOn = true;

                    break;
                case Country.Argentina:
                    PrefferedCountryToggles[11].isOn = true;

                    break;
                case Country.Mexico:
                    PrefferedCountryToggles[12].isOn = true;

                    break;
                case Country.US:
                    PrefferedCountryToggles[13].isOn = true;

                    break;
            }
        }

        if (LanguageToggles != null && LanguageToggles.Length > 0)
        {
            #region REBRAND COMPATIBLE
            DataManager.SetupLanguage();

            // When no code is stored, the empty default matches no case and no language toggle is
            // ticked.
            switch (PlayerPrefs.GetString("prefLanguage", ""))
            {
                case "en-GB":
                    LanguageToggles[0].isOn = true;

                    break;
                case "en-US":
                    LanguageToggles[1].isOn = true;
                    break;
                case "fr-FR":
                    LanguageToggles[2].isOn = true;

                    break;
                case "de-DE":
                    LanguageToggles[3].isOn = true;

                    break;
                case "it-IT":
                    LanguageToggles[4].isOn = true;

                    break;
                case "es":
                    LanguageToggles[5].isOn = true;

                    break;
                case "pt":
                    LanguageToggles[6].isOn = true;

                    break;
                case "nl":
                    LanguageToggles[7].isOn = true;

                    break;
                case "tr":
                    LanguageToggles[8].isOn = true;

                    break;
                case "ru":
                    LanguageToggles[9].isOn = true;

                    break;
                case "zh-CN":
                    LanguageToggles[10].isOn = true;

                    break;
                case "ko":
                    LanguageToggles[11].isOn = true;

                    break;
            }
            #endregion
        }

        #region REBRAND COMPATIBLE
        if (audioToggle != null && audioText != null)
        {
            // Audio defaults to on (1) when nothing has been saved.
            if (PlayerPrefs.GetInt("playAudio", 1) == 1)
            {
                audioToggle.isOn = true;
            }
            else
            {
                audioToggle.isOn = false;
            }

            UpdateAudioText();
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Labels the audio toggle with the localised Audio word followed by ON or OFF.
    /// </summary>
    private void UpdateAudioText()
    {
        #region REBRAND COMPATIBLE
        if (audioToggle != null && audioText != null)
        {
            if (audioToggle.isOn)
            {
                audioText.text = I2.Loc.ScriptLocalization.Audio + " " + I2.Loc.ScriptLocalization.ON;
            }
            else
            {
                audioText.text = I2.Loc.ScriptLocalization.Audio + " " + I2.Loc.ScriptLocalization.OFF;
            }
        }
        #endregion
    }

    /// <summary>
    /// Maps a toggle index to a country; an index outside 0 to 13 keeps the previous choice but
    /// still writes it to the user.
    /// </summary>
    public void OnChangePrefferedCountry(int country)
    {
        switch (country)
        {
            case 0:
                prefferedCountry = Country.England;
                break;
            case 1:
                prefferedCountry = Country.France;
                break;
            case 2:
                prefferedCountry = Country.Germany;
                break;
            case 3:
                prefferedCountry = Country.Italy;
                break;
            case 4:
                prefferedCountry = Country.Spain;
                break;
            case 5:
                prefferedCountry = Country.Portugal;
                break;
            case 6:
                prefferedCountry = Country.Netherlands;
                break;
            case 7:
                prefferedCountry = Country.Turkey;
                break;
            case 8:
                prefferedCountry = Country.Russia;
                break;
            case 9:
                prefferedCountry = Country.Scotland;
                break;
            case 10:
                prefferedCountry = Country.Brazil;
                break;
            case 11:
                prefferedCountry = Country.Argentina;
                break;
            case 12:
                prefferedCountry = Country.Mexico;
                break;
            case 13:
                prefferedCountry = Country.US;
                break;
        }

        if (DataManager.Instance.CurrentUser != null)
        {
            DataManager.Instance.CurrentUser._prefCountry = prefferedCountry;
        }
    }

    /// <summary>
    /// Sets the I2 localisation language from a toggle index, stores the resulting code under
    /// prefLanguage, makes every FontUtility found reapply its font, then notifies
    /// OnChangeLanguageAction subscribers. An unknown index leaves the language unchanged and saves
    /// that code again.
    /// </summary>
    public void OnChangeLanguage(int language)
    {
        #region REBRAND COMPATIBLE
        switch (language)
        {
            case 0:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "en-GB";
                break;
            case 1:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "en-US";
                break;
            case 2:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "fr-FR";
                break;
            case 3:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "de-DE";
                break;
            case 4:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "it-IT";
                break;
            case 5:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "es";
                break;
            case 6:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "pt";
                break;
            case 7:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "nl";
                break;
            case 8:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "tr";
                break;
            case 9:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "ru";
                break;
            case 10:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "zh-CN";
                break;
            case 11:
                I2.Loc.LocalizationManager.CurrentLanguageCode = "ko";
                break;
        }

        PlayerPrefs.SetString("prefLanguage", I2.Loc.LocalizationManager.CurrentLanguageCode);

        // FindObjectsOfType returns only active objects, so inactive FontUtility instances are not
        // refreshed here.
        FontUtility[] fontUtilities = FindObjectsOfType<FontUtility>();

        for (int i = 0; i < fontUtilities.Length; i++)
        {
            fontUtilities[i].SetupFont();
        }

        if (OnChangeLanguageAction != null)
        {
            OnChangeLanguageAction();
        }
        #endregion
    }

    /// <summary>
    /// Returns the country chosen in this panel, which is not stored in any profile when no user
    /// exists.
    /// </summary>
    public Country GetSetPrefferedCountry()
    {
        return prefferedCountry;
    }

    /// <summary>
    /// Turns sound effects and music on or off together to match the toggle, then updates its
    /// label.
    /// </summary>
    public void OnChangeAudio()
    {
        #region REBRAND COMPATIBLE
        if (audioToggle != null)
        {
            if (audioToggle.isOn)
            {
                Debug.Log("Audio On");
                SoundManager.Get().ToggleSFX(true);
                SoundManager.Get().ToggleMusic(true);
            }
            else
            {
                Debug.Log("Audio Off");
                SoundManager.Get().ToggleSFX(false);
                SoundManager.Get().ToggleMusic(false);
            }
        }
        #endregion

        UpdateAudioText();
    }
}
