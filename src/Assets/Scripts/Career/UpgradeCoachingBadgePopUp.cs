/*
 * Lets the user pick a coaching badge upgrade. When the manager brings the panel in, it hides the
 * badge buttons below the user's current coaching level, then swaps some badge buttons for their
 * discount versions based on that level. Choosing an upgrade raises the user's level and refreshes
 * the profile panel. With a club, it then announces the badge and lifts morale; with no club, it
 * rebuilds the job vacancies. The panel closes in either case.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeCoachingBadgePopUp : BasePanel
{
    /// <summary>
    /// Badge buttons indexed from zero; button i stands for level i + 1 when deciding visibility.
    /// </summary>
    public Button[] coahcingButtons;
    public Button[] discountButtons;
    public MyProfilePanel profilePanel;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            int currentLevel = DataManager.Instance.CurrentUser.GetCoachingLevel();

            // Button i stays visible when i + 1 >= level, so at level 3 buttons 0 and 1 are hidden
            // and buttons 2 onward are shown.
            for (int i = 0; i < coahcingButtons.Length; i++)
            {
                if (i + 1 >= currentLevel)
                {
                    coahcingButtons[i].gameObject.SetActive(true);
                }
                else
                {
                    coahcingButtons[i].gameObject.SetActive(false);
                }
            }

            HandleDiscountBadges(currentLevel);
        }
    }

    public void HandleDiscountBadges(int coachingLevel)
    {
        for (int i = 0; i < discountButtons.Length; i++)
        {
            if (discountButtons[i] != null)
            {
                discountButtons[i].gameObject.SetActive(false);
            }
        }

        // Each case hides a coaching button and shows the discount button at the same index. Level
        // 4 swaps indexes 3 and 4, and any level outside 2 to 5 leaves every discount button
        // hidden from the loop above.
        switch (coachingLevel)
        {
            case 2:
                if (coahcingButtons[2] != null && discountButtons[2] != null)
                {
                    coahcingButtons[2].gameObject.SetActive(false);
                    discountButtons[2].gameObject.SetActive(true);
                }
                break;

            case 3:
                if (coahcingButtons[3] != null && discountButtons[3] != null)
                {
                    coahcingButtons[3].gameObject.SetActive(false);
                    discountButtons[3].gameObject.SetActive(true);
                }
                break;

            case 4:
                if (coahcingButtons[3] != null && discountButtons[3] != null)
                {
                    coahcingButtons[3].gameObject.SetActive(false);
                    discountButtons[3].gameObject.SetActive(true);
                }
                if (coahcingButtons[4] != null && discountButtons[4] != null)
                {
                    coahcingButtons[4].gameObject.SetActive(false);
                    discountButtons[4].gameObject.SetActive(true);
                }
                break;

            case 5:
                if (coahcingButtons[4] != null && discountButtons[4] != null)
                {
                    coahcingButtons[4].gameObject.SetActive(false);
                    discountButtons[4].gameObject.SetActive(true);
                }
                break;
        }
    }

    public void OnDoUpgrade(int level)
    {
        DataManager.Instance.CurrentUser.UpgradeToLevel(level);

        if (profilePanel != null)
        {
            profilePanel.UpdateText();
        }

        // With a club, the upgrade is announced through a ticker message and morale is raised.
        // Without one, the job list is cleared and regenerated instead.
        Club currentClub = GameController.Instance.GetMyClub();

        if (currentClub != null)
        {
            PanelManager.Instance.ShowTickerTapeMessage(currentClub, TickerTapeEntry.TickerTapePanelType.UpgradeCoachingBadge1, ScriptLocalization.Decline, ScriptLocalization.Accept, 1, -1, -1, -1, false);

            MoraleManager.IncreaseMoraleAfterBadgeUpgrade();
        }
        else
        {
            JobManager.ClearJobs();
            JobManager.GenerateVacancies();
        }

        Dismiss();
    }

    public void RestorePurchases()
    {
        StoreManager.Instance.RestorePurchases();
    }
}
