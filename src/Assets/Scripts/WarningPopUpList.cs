/*
 * Queues warnings in arrival order and feeds them one at a time to the shared WarningsPopUp.
 * NewWarning appends an entry and shows it at once if the pop-up is idle. Otherwise the entry
 * waits until the pop-up's OnDismiss calls ShowNextWarning, which shows and removes the oldest
 * entry. State is static, set up lazily by Initialise and wiped by HardReset.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarningEntry
{
    public string titleText;
    public string messageText;
    public int avatarSeed;
    public bool isPlayer;
    public bool willOfferTierUpgrade;
    public Player player;
    public Staff staff;
}

public class WarningPopUpList
{
    private static List<WarningEntry> warnings;
    private static WarningsPopUp popUp;
    private static bool initialised;

    /// <summary>
    /// Clears all static state, discarding any queued warnings, so the next NewWarning initialises
    /// again.
    /// </summary>
    public static void HardReset()
    {
        warnings = null;
        popUp = null;
        initialised = false;
    }

    public static void Initialise()
    {
        if (initialised)
        {
            return;
        }

        warnings = new List<WarningEntry>();
        popUp = PanelManager.Instance.GetWarningPopUp();

        initialised = true;
    }

    public static void NewWarning(string title, string message, int avatar, bool isPlayer, bool offerTierUpgrade = false, Player player = null, Staff staff = null)
    {
        if (!initialised)
        {
            Initialise();
        }

        WarningEntry warning = new WarningEntry();
        warning.titleText = title;
        warning.messageText = message;
        warning.avatarSeed = avatar;
        warning.isPlayer = isPlayer;
        warning.willOfferTierUpgrade = offerTierUpgrade;
        warning.player = player;
        warning.staff = staff;

        warnings.Add(warning);

        // Fetched again when null so the IsActive check below has a pop-up to query.
        if (popUp == null)
        {
            popUp = PanelManager.Instance.GetWarningPopUp();
        }

        if (!popUp.IsActive())
        {
            ShowNextWarning();
        }
    }

    public static void ShowNextWarning()
    {
        // Returns before initialisation or once the queue is empty, leaving the pop-up closed.
        if (!initialised || warnings == null || warnings.Count == 0)
        {
            return;
        }

        WarningEntry warning = warnings[0];

        if (warning != null)
        {
            if (popUp == null)
            {
                popUp = PanelManager.Instance.GetWarningPopUp();
            }

            popUp.ShowWarning(warning.titleText, warning.messageText, warning.avatarSeed, warning.isPlayer, warning.willOfferTierUpgrade, warning.player, warning.staff);

            warnings.Remove(warning);
        }
    }
}
