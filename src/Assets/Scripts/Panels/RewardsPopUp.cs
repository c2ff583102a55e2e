/*
 * Displays one reward with a localized title and a coin amount, and pays it out when the user
 * claims it. ShowReward stores the reward and sets a static flag before BringIn, so the title and
 * amount lookups inside BringIn read that stored reward. IsShowingMsg combines this flag with the
 * badge popup's own flag, which lets the queue hold back further rewards while either popup is
 * open. Claiming adds the coins, dismisses the popup, re-enables navigation, clears the flag and
 * advances the ticker tape.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class RewardsPopUp : BasePanel 
{
    public Text titleText; 
	public Text rewardAmountText;
	private Reward showReward;

    /// <summary>
    /// Static so IsShowingMsg can be called without an instance. It is also cleared in OnDestroy,
    /// so the flag does not stay set if the popup is destroyed before a claim.
    /// </summary>
    static bool showingReward = false;

    public void ShowReward(Reward reward)
    {
        showReward = reward;
        showingReward = true;
        BringIn();
    }

    public void OnDestroy()
    {
        showingReward = false;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            // Navigation stays disabled while the reward is on screen; OnClaimReward turns it back
            // on.
            PanelManager.Instance.EnableNavButtons(false);

            if (titleText != null)
            {
                titleText.text = GetRewardTitle();
            }

            if (rewardAmountText != null)
            {
                rewardAmountText.text = GetRewardAmount().ToString();
            }
        }
    }

    /// <summary>
    /// Minor and major cup wins share one title. Any type not listed here, such as Badge, gets an
    /// empty title.
    /// </summary>
    private string GetRewardTitle()
    {
        switch (showReward.rewardtype)
        {
            case Reward.RewardType.Daily:
                return ScriptLocalization.RewardDaily;
            case Reward.RewardType.MatchWin:
                return ScriptLocalization.RewardWinBonus;
            case Reward.RewardType.ManagerOfTheMonth:
                return ScriptLocalization.RewardManagerOfTheMonth;
            case Reward.RewardType.HitSeasonTarget:
                return ScriptLocalization.RewardHitSeasonTarget;
            case Reward.RewardType.Promotion:
                return ScriptLocalization.RewardPromotion;
            case Reward.RewardType.WinLeague:
                return ScriptLocalization.RewardWinLeague;
            case Reward.RewardType.WinMinorCup:
                return ScriptLocalization.RewardCupWin;
            case Reward.RewardType.WinMajorCup:
                return ScriptLocalization.RewardCupWin;
            case Reward.RewardType.WinChampionsLeague:
                return ScriptLocalization.RewardChampionsLeagueWin;
            case Reward.RewardType.ReturnBonus:
                return ScriptLocalization.RewardReturnBonus;
            case Reward.RewardType.MatchDraw:
                return ScriptLocalization.RewardDrawBonus;
            case Reward.RewardType.MonthlyWage:
                return ScriptLocalization.MonthlySalary;
            default:
                break;
        }

        return "";
    }

    private int GetRewardAmount()
    {
        return Reward.GetRewardAmount(showReward.rewardtype);
    }

    public void OnClaimReward()
    {
        // The amount is looked up again from the reward type, so it matches the number shown in
        // rewardAmountText.
        DataManager.Instance.CurrentUser.AddCoins(GetRewardAmount(), true);

        Dismiss();
        PanelManager.Instance.EnableNavButtons(true);
        showingReward = false;
        TickerTapeList.ShowNextMessage();
    }

    public static bool IsShowingMsg()
    {
        // True while either this popup or the badge/achievement popup reports a reward on screen.
        return showingReward | BadgeAchievementRewardPopUp.IsShowingMsg();
    }
}
