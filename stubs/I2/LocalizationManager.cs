// Stand-in for the I2 Localization runtime (I2.Loc.LocalizationManager). A term's text comes from the game's
// language source; the game ships none, so a term reads as itself. The game's own generated class
// I2.Loc.ScriptLocalization (in src/) reads its terms through GetTranslation.
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // the language the texts are shown in, as DataManager.SetupLanguage and SettingsPanel set it
        public static string CurrentLanguageCode { get; set; } = string.Empty;

        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return Term ?? string.Empty;
        }
    }
}
