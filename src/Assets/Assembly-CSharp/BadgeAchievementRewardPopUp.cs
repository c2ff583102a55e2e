/*
 * Shows a pop-up for one reward and fills it according to the reward's type. ShowReward stores the
 * reward, raises a static flag and brings the panel in. The content is built only in BringIn when
 * calledByManager is true: it disables the nav buttons and shows either the achievement, badge or
 * trophy group. OnClaimReward undoes this by dismissing the panel, re-enabling the nav buttons,
 * clearing the flag and asking the ticker tape for its next message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class BadgeAchievementRewardPopUp : BasePanel {

    public GameObject achievementAward;
    public Image achievementIcon;
    public Text title;
    public GameObject coinAward;
    public GameObject tacticalAward;
    public GameObject badgeAward;
    public GameObject trophyAward;
    public Text coinAwardAmount;
    public Text tacticalAwardAmount;
    public Text badgeName;
    public Text trophyName;
    public Image trophyImage;

    /// <summary>
    /// Set by ShowReward and read in BringIn, so ShowReward has to run before the manager brings
    /// the panel in.
    /// </summary>
    private Reward showReward;
    /// <summary>
    /// Static, so it is shared by every instance and can be read through IsShowingMsg; true from
    /// ShowReward until OnClaimReward or OnDestroy clears it.
    /// </summary>
    public static bool showingReward = false;

    public void ShowReward( Reward reward)
    {
        showReward = reward;
        BadgeAchievementRewardPopUp.showingReward = true;

        BringIn();
    }

    public void OnDestroy()
    {
        BadgeAchievementRewardPopUp.showingReward = false;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        // Calls that do not come from the manager only run the base behaviour and leave the
        // content unchanged.
        if (calledByManager)
        {
            PanelManager.Instance.EnableNavButtons(false);
            switch (showReward.rewardtype)
            {
                case Reward.RewardType.Achievement:
                    {
                        // For achievement rewards, extraRewardInfo holds the achievement as an
                        // integer; the same cast feeds the amount, the title and the reward type.
                        float rewardAmount = AchievementManager.Instance.GetAchievementRewardAmount((AchievementManager.Achievement)showReward.extraRewardInfo);

                        achievementAward.SetActive(true);
                        badgeAward.SetActive(false);
                        trophyAward.SetActive(false);

                        title.text = AchievementManager.Instance.GetAchievementWonString((AchievementManager.Achievement)showReward.extraRewardInfo);

                        // A reward type other than Coins or Tactical leaves coinAward and
                        // tacticalAward in whatever state they already had.
                        switch (AchievementManager.Instance.GetAchievementRewardType((AchievementManager.Achievement)showReward.extraRewardInfo))
                        {
                            case AchievementManager.AchievementRewardType.Coins:
                                coinAward.SetActive(true);
                                tacticalAward.SetActive(false);
                                // The cast truncates, so an amount of 150.7 is shown as "150",
                                // while the tactical text keeps the full float.
                                coinAwardAmount.text = ((int)rewardAmount).ToString();
                                break;

                            case AchievementManager.AchievementRewardType.Tactical:
                                coinAward.SetActive(false);
                                tacticalAward.SetActive(true);
                                tacticalAwardAmount.text = "Tactical +" + rewardAmount.ToString();
                                break;
                        }

                        break;
                    }

                case Reward.RewardType.Badge:
                    {
                        achievementAward.SetActive(false);
                        badgeAward.SetActive(true);
                        trophyAward.SetActive(false);

                        // Cleared so that a title from an earlier reward does not stay on screen.
                        title.text = string.Empty;

                        badgeName.text = Staff.GetCoachingStringForLevel(showReward.extraRewardInfo);

                        break;
                    }

                case Reward.RewardType.Trophy:
                    {
                        achievementAward.SetActive(false);
                        badgeAward.SetActive(false);
                        trophyAward.SetActive(true);

                        Competition comp;
                        bool playoff;
                        // Trophy rewards name their competition by string ID. Leagues are searched
                        // by both the competition ID and the playoff ID, and playoff is true only
                        // when the match came through the playoff ID.
                        comp = CompetitionManager.Leagues.FirstOrDefault(c => c._compID == showReward.extraRewardInfoString || c._playoffID == showReward.extraRewardInfoString);
                        if(comp != null)
                        {
                            playoff = comp._compID != showReward.extraRewardInfoString;
                        }
                        else
                        {
                            // An ID that matches no league falls back to the general lookup and is
                            // always treated as non-playoff.
                            comp = CompetitionManager.GetCompetition(showReward.extraRewardInfoString);
                            playoff = false;
                            if (comp == null)
                            {
                                // Returning here skips setting the trophy name and image.
                                Debug.LogError("Competition not found");
                                return;
                            }
                        }
                        trophyName.text = CompetitionManager.GetCompetitionName(showReward.extraRewardInfoString);
                        Competition competition = CompetitionManager.GetCompetition(showReward.extraRewardInfoString);

                        // These two IDs set the trophy with fixed arguments, tier 1 and tier 2,
                        // instead of the competition's own country and tier.
                        if (showReward.extraRewardInfoString == "UEFA_1")
                        {
                            AvatarManager.Instance.SetTrophy(Country.Max, false, 1, trophyImage, null);
                        }
                        else if (showReward.extraRewardInfoString == "UEFA_2")
                        {
                            AvatarManager.Instance.SetTrophy(Country.Max, false, 2, trophyImage, null);
                        }
                        else
                        {
                            AvatarManager.Instance.SetTrophy(comp._country, playoff, comp._tier, trophyImage, null);
                        }
                        break;
                    }
            }
        }
	}

    public static bool IsShowingMsg()
    {
        return BadgeAchievementRewardPopUp.showingReward;
    }

    public void OnClaimReward()
    {
        Dismiss();
        // Turns back on the nav buttons that BringIn disabled.
        PanelManager.Instance.EnableNavButtons(true);
        BadgeAchievementRewardPopUp.showingReward = false;
        // The flag is cleared before the next ticker tape message is requested.
        TickerTapeList.ShowNextMessage();
    }
}
