/*
 * Drives one achievement row in the UI. SetAchievement loads the reward type, amount and texts
 * from AchievementManager, and it has to run first because it sets the fields the other methods
 * read. SetCompleted then either enables the claim button or shows the finished look.
 * OnRewardClaimed grants the reward once and records it in the current user's
 * achievementAwardGiven array, indexed by the achievement's int value.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementEntry : MonoBehaviour
{
	public Image icon;
	public Text howToObtain;
	public Text standardRewardText;
	public Text coinRewardText;
	public Image coin;
	public Button rewardButton;
	public Sprite achievementSprite;

	private Image btnImage;

	private AchievementManager.Achievement achievement;
	private AchievementManager.AchievementRewardType rewardType;
	private float rewardAmount;
	private bool completed;
	private bool rewardClaimed;

	public void SetAchievement(AchievementManager.Achievement achievementType)
	{
		// btnImage is only looked up here, so if SetCompleted runs before SetAchievement, the
		// green tint is skipped.
		btnImage = GetComponent<Image>();

		if (btnImage != null)
		{
			// Resets to white, clearing any green tint left by an earlier SetCompleted on this
			// row.
			btnImage.color = new Color(1, 1, 1);
		}

		achievement = achievementType;
		rewardType = AchievementManager.Instance.GetAchievementRewardType(achievementType);
		rewardAmount = AchievementManager.Instance.GetAchievementRewardAmount(achievementType);
		completed = false;
		rewardClaimed = false;
		// Stays disabled until SetCompleted(true) finds a reward type other than None that is
		// still unclaimed.
		rewardButton.interactable = false;

		icon.sprite = achievementSprite;
		howToObtain.text = AchievementManager.Instance.GetAchievementObtainString(achievementType);

		switch (rewardType)
		{
			case AchievementManager.AchievementRewardType.Coins:
				coin.gameObject.SetActive(true);
				standardRewardText.text = string.Empty;
				// The cast truncates, so an amount of 12.7 shows as "12".
				coinRewardText.text = ((int)rewardAmount).ToString();
				break;
			case AchievementManager.AchievementRewardType.Tactical:
				coin.gameObject.SetActive(false);
				standardRewardText.text = "Tactical +" + rewardAmount.ToString();
				coinRewardText.text = string.Empty;
				break;
			default:
				coin.gameObject.SetActive(false);
				standardRewardText.text = string.Empty;
				coinRewardText.text = string.Empty;
				break;
		}
	}

	public void OnRewardClaimed()
	{
		// The user's flag makes a second claim do nothing, even from another entry for the same
		// achievement.
		if (completed && !DataManager.Instance.CurrentUser.achievementAwardGiven[(int) achievement])
		{
			// Any reward type other than Coins or Tactical falls through without a grant, but the
			// flag below is still set.
			switch (rewardType)
			{
				case AchievementManager.AchievementRewardType.Coins:
					DataManager.Instance.CurrentUser.AddCoins((int) rewardAmount);
					RewardsList.NewReward(Reward.RewardType.Achievement, (int) achievement);
					break;
				case AchievementManager.AchievementRewardType.Tactical:
					DataManager.Instance.CurrentUser.AdjustManagerialRating((int) rewardAmount);
					RewardsList.NewReward(Reward.RewardType.Achievement, (int) achievement);
					break;
			}
			DataManager.Instance.CurrentUser.achievementAwardGiven[(int) achievement] = true;
			rewardClaimed = true;
			rewardButton.interactable = false;
			// Because the flag is now set, this call takes the else branch and switches the row to
			// its completed look.
			SetCompleted(completed);
		}
	}

	public string GetAchievementID()
	{
		return AchievementManager.Instance.GetAchievementID(achievement);
	}

	public void SetCompleted(bool isCompleted)
	{
		completed = isCompleted;
		if (completed)
		{
			if (rewardType != AchievementManager.AchievementRewardType.None &&
			    !DataManager.Instance.CurrentUser.achievementAwardGiven[(int) achievement])
			{
				rewardButton.interactable = true;
				howToObtain.text = AchievementManager.Instance.GetAchievementWonString(achievement);
			}
			else
			{
				coin.gameObject.SetActive(false);
				standardRewardText.text = I2.Loc.ScriptLocalization.AchievementCompleted;
				coinRewardText.text = string.Empty;
				if (btnImage != null)
				{
					btnImage.color = new Color(0, 1, 0);
				}
			}
		}
	}

	/// <summary>
	/// Reads the user's stored flag, unlike RewardJustClaimed, which is only true if this instance
	/// claimed the reward since its last SetAchievement.
	/// </summary>
	public bool RewardAlreadyClaimed()
	{
		return DataManager.Instance.CurrentUser.achievementAwardGiven[(int) achievement];
	}

	public bool RewardJustClaimed()
	{
		return rewardClaimed;
	}

	public bool AchievementCompleted()
	{
		return completed;
	}
}
