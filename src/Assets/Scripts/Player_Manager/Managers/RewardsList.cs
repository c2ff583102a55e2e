/*
 * Keeps a static queue of pending rewards and feeds them one at a time to either the rewards popup
 * or the badge/achievement popup. NewReward builds a Reward and puts it at the front or back of
 * the queue depending on its delay, and with delay -1 tries to show it at once. ShowNextReward
 * takes the first non-null entry and hands it to the matching popup if that popup is free. Only
 * then is the entry removed from the queue. Popup references are fetched from PanelManager lazily
 * and cached, and HardReset empties the queue and drops the rewards popup reference.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public static class RewardsList
{
    /// <summary>
    /// Index 0 is the next reward to be shown.
    /// </summary>
    private static List<Reward> rewards = new List<Reward>();
    private static RewardsPopUp popUp = null;
    private static BadgeAchievementRewardPopUp bapopUp = null;
    private static bool initialised = false;

    public static void HardReset()
    {
        if (rewards != null)
        {
            rewards.Clear();
        }

        popUp = null;
        initialised = false;
    }

    public static void Initialise()
    {
        if (initialised)
            return;

        popUp = PanelManager.Instance.GetRewardsPopUp();
        initialised = true;
    }

    /// <summary>
    /// Populates the reward system with new information
    /// </summary>
    public static void NewReward(Reward.RewardType rewardType, int arg1, string stringArg, int delay)
    {
        if (!initialised)
            Initialise();

		// Check for bounce back first
		if (rewardType == Reward.RewardType.Promotion)
		{
			if (DataManager.Instance.CurrentUser.RelegatedLastSeason)
			{
				AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.BounceBack);
			}
		}

		Reward newReward = new Reward();
        newReward.rewardtype = rewardType;
        newReward.extraRewardInfo = arg1;
        newReward.extraRewardInfoString = stringArg;

        // A delay of 0 or -1 puts the reward at the front and a positive delay puts it at the
        // back. For example, with the queue [A], NewReward(B, 0) gives [B, A] and then
        // NewReward(C, 5) gives [B, A, C]. The delay is not stored on the reward.
        if (delay <= 0)
        {
            rewards.Insert(0, newReward);
        }
        else
        {
            rewards.Add(newReward);
        }

        if (popUp == null)
            popUp = PanelManager.Instance.GetRewardsPopUp();
        
        // Only -1 triggers an immediate show, and only when the rewards popup is not already
        // active. A delay of 0 moves the reward to the front but waits for a later ShowNextReward
        // call.
        if (delay == -1 && popUp != null && !popUp.IsActive())
        {
            ShowNextReward();
        }
    }

    /// <summary>
    /// The default delay of 0 places the reward at the front of the queue without showing it
    /// immediately.
    /// </summary>
    public static void NewReward(Reward.RewardType rewardType, int delay = 0)
    {
        NewReward(rewardType, 0, null, delay);
    }

    public static void RemoveEntriesOfType(Reward.RewardType rewardType)
    {
        // Walks from the end so that each removal only shifts entries that have already been
        // checked.
        for (int i = rewards.Count - 1; i >= 0; --i)
        {
            if (rewards[i].rewardtype == rewardType)
            {
                rewards.Remove(rewards[i]);
            }
        }
    }

    public static void RemoveEntry(Reward reward)
    {
        rewards.Remove(reward);
    }

    /// <summary>
    /// Returns if there's a reward waiting to be shown
    /// </summary>
    public static bool IsPendingReward()
    {
        if (GetNextEntry() != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// PopUps the next reward if there's one available
    /// </summary>
    public static void ShowNextReward()
    {
        if (!initialised)
            Initialise();

        // While the calendar is active nothing is shown and the queue is left unchanged.
        if (CalendarDisplay._isActive)
        {
            return;
        }

        Reward reward = GetNextEntry();
        if (reward != null)
        {
            // Badge, Achievement and Trophy rewards go to the badge/achievement popup; every other
            // type goes to the rewards popup.
            switch (reward.rewardtype)
            {
                case Reward.RewardType.Badge:
                case Reward.RewardType.Achievement:
                case Reward.RewardType.Trophy:
                    {
                        if (bapopUp == null)
                            bapopUp = PanelManager.Instance.GetBadgeAchievementRewardsPopUp();

                        if (bapopUp != null && !BadgeAchievementRewardPopUp.IsShowingMsg())
                        {
                            bapopUp.ShowReward(reward);
                        }
                        else
                        {
                            // Returning before RemoveEntry keeps the reward queued for a later
                            // call while that popup is busy or missing.
                            return;
                        }
                    }
                    break;
                default:
                    {
                        if (popUp == null)
                            popUp = PanelManager.Instance.GetRewardsPopUp();

                        if (popUp != null && !RewardsPopUp.IsShowingMsg())
                        {
                            popUp.ShowReward(reward);
                        }
                        else
                        {
                            // As above, the reward stays queued until the rewards popup can take
                            // it.
                            return;
                        }
                    }
                    break;
            }

            // Removed only after a popup has accepted the reward, so a reward is not lost when no
            // popup is available.
            RemoveEntry(reward);
        }
    }

    /// <summary>
    /// Gets the first queued reward
    /// </summary>
    public static Reward GetNextEntry()
    {
        if (rewards == null || rewards.Count == 0)
        {
            return null;
        }

        // Null entries are skipped, so IsPendingReward ignores them even though they still count
        // toward rewards.Count.
        for (int i = 0; i < rewards.Count; ++i)
        {
            if (rewards[i] != null)
            {
                return rewards[i];
            }
        }

        return null;
    }

    public static void Save()
	{
	}

    public static void Load()
    {
    }
}
