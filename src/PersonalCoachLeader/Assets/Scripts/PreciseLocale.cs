/*
 * PreciseLocaleText writes the language id, language, region, currency code and currency symbol
 * into the Text on its own object at Start. PreciseLocale returns each of these as a fixed US
 * English string.
 */
using UnityEngine;

public class PreciseLocaleText : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // GetComponent requires a UnityEngine.UI.Text on the same GameObject, and each value goes
        // on its own line after a label.
        GetComponent<UnityEngine.UI.Text>().text = 
                                                "LANGUAGE ID: " + PreciseLocale.GetLanguageID() + "" +
                                                " \nLANGUAGE: " + PreciseLocale.GetLanguage() +
                                                " \n REGION: " + PreciseLocale.GetRegion() +
                                                " \n CURRENCY CODE: " + PreciseLocale.GetCurrencyCode() +
                                                " \n CURRENCY SYMBOL: " + PreciseLocale.GetCurrencySymbol() +
                                                "";
    }
}


public class PreciseLocale
{  

    public static string GetRegion()
    {
        return "US";
    }

    public static string GetLanguageID()
    {
        return "en_US";
    }

    public static string GetLanguage()
    {
        return "en";
    }

    public static string GetCurrencyCode()
    {
        return "USD";
    }

    public static string GetCurrencySymbol()
    {
        return "$";
    }
}
