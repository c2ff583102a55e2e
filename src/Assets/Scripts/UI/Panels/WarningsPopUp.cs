/*
 * Shows one warning at a time, with an avatar, an optional tier-upgrade button and an optional
 * bribe button, and turns off the nav buttons while open. ShowWarning halts game advance, fills
 * the panel and stores the player or staff it concerns. Dismissing hands control back to
 * WarningPopUpList to show the next queued warning. The bypass action instead opens an agent-bribe
 * ticker message for the stored player or staff.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningsPopUp : BasePanel
{
    public Text titleText;
    public Text bodyText;
    public GameObject upgradeTierBtn;
    public Avatar warningAvatar;
    public GameObject bribeButton;

    /// <summary>
    /// Overwritten on every ShowWarning call, including with null, so a warning never keeps the
    /// previous one's player or staff.
    /// </summary>
    public Player paramPlayer;
    public Staff paramStaff;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            PanelManager.Instance.EnableNavButtons(false);
        }
    }

    public void ShowWarning(string title, string message, int avatar, bool isPlayer = false, bool offerTierUpgrade = false, Player player = null, Staff staff = null)
    {
        GameController.Instance.HaltAdvance();

        if (titleText != null)
        {
            titleText.text = title;
        }

        if (bodyText != null)
        {
            bodyText.text = message;
        }

        if (warningAvatar != null)
        {
            warningAvatar.SetFromSeed(avatar);

            // Player avatars wear the user's club colours, applied only when a club exists.
            if (isPlayer)
            {
                Club club = GameController.Instance.GetMyClub();
                if (club != null)
                {
                    warningAvatar.SetPlayerClothes(1, Utils.HexToColor(club.Color1), Utils.HexToColor(club.Color2));
                }
            }
        }

        if (upgradeTierBtn != null)
        {
            upgradeTierBtn.SetActive(offerTierUpgrade);
        }

        paramPlayer = player;
        paramStaff = staff;

        if (bribeButton != null)
        {
            // The bribe button appears only when a player or staff member is stored, which
            // OnWarningBypass needs.
            if (paramPlayer != null || paramStaff != null)
            {
                bribeButton.SetActive(true);
            }
            else
            {
                bribeButton.SetActive(false);
            }
        }

        this.BringIn();
    }

    public void OnDismiss()
    {
        Dismiss();

        WarningPopUpList.ShowNextWarning();
    }

    public override void DismissCompleteEvent()
    {
        // Turns the nav buttons back on, which BringIn disabled, once the dismiss finishes.
        PanelManager.Instance.EnableNavButtons(true);

        base.DismissCompleteEvent();
    }

    public void OnWarningBypass()
    {
        Dismiss();

        // A stored player takes priority over staff. The ticker gets the preferred playstyle minus
        // one and the person's ID.
        if (paramPlayer != null)
        {
            PanelManager.Instance.ShowTickerTapeMessage(paramPlayer.PreferredPlaystyle - 1, TickerTapeEntry.TickerTapePanelType.AgentBribe, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.BtnYes, -1, (int)paramPlayer._pID, -1, -1, false);
        }
        else if (paramStaff != null)
        {
            PanelManager.Instance.ShowTickerTapeMessage(paramStaff.PreferredPlaystyle - 1, TickerTapeEntry.TickerTapePanelType.AgentBribe, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.BtnYes, -1, (int)paramStaff.StaffID, -1, -1, false);
        }
    }
}
