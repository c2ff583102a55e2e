/*
 * Serializable reward record plus a lookup of coin amounts per reward type. Rewards are stored
 * with Newtonsoft as a type, an integer extra and a string extra. GetRewardAmount returns fixed
 * amounts for most money rewards. It asks the current user for the win, draw, season-target and
 * monthly-wage amounts.
 */
using UnityEngine;
using Newtonsoft.Json;

public class Reward
{
	public enum RewardType
	{
		None,
		// Money
		Daily,
		MatchWin,
		ManagerOfTheMonth,
		HitSeasonTarget,
		Promotion,
		WinLeague,
		WinMinorCup,
		WinMajorCup,
		WinChampionsLeague,
		ReturnBonus,
		MatchDraw,
		MonthlyWage,
		// Badges
		Badge,
		Achievement,
		Trophy
	};

    [JsonProperty]
    public RewardType rewardtype;

    [JsonProperty]
    public int extraRewardInfo;

    [JsonProperty]
    public string extraRewardInfoString;

    public static int GetRewardAmount(RewardType rewardType)
    {
        // None, Badge, Achievement and Trophy reach the default branch and yield 0.
        switch (rewardType)
        {
            case RewardType.Daily:
                return 400;
            case RewardType.MatchWin:
                // These user-dependent cases require DataManager.Instance.CurrentUser to be set.
                return DataManager.Instance.CurrentUser.GetWinBonus();
            case RewardType.ManagerOfTheMonth:
                return 250;
            case RewardType.HitSeasonTarget:
                return DataManager.Instance.CurrentUser.GetHitTargetBonus();
            case RewardType.Promotion:
                return 750;
            case RewardType.WinLeague:
                return 1000;
            case RewardType.WinMinorCup:
                return 750;
            case RewardType.WinMajorCup:
                return 1000;
            case RewardType.WinChampionsLeague:
                return 2000;
            case RewardType.ReturnBonus:
                return 1000;
            case RewardType.MatchDraw:
                return DataManager.Instance.CurrentUser.GetDrawBonus();
            case RewardType.MonthlyWage:
                return DataManager.Instance.CurrentUser.GetMonthlyWage();
            default:
                break;
        }

        return 0;
    }
}
