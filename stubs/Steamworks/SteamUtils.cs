// Stand-in for Steamworks.NET's SteamUtils. A plain Steam client reports the language of its interface by the
// language's English name ("english", "french", ...); here that is the system's interface language.
using System.Globalization;

namespace Steamworks
{
    public static class SteamUtils
    {
        public static string GetSteamUILanguage()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (!culture.IsNeutralCulture)
            {
                culture = culture.Parent;   // "English (United Kingdom)" -> "English"
            }
            return culture.EnglishName.ToLowerInvariant();
        }
    }
}
