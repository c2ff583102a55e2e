using Steamworks;

// The list of achievements, one AchievementEntry each, marked completed where the game records them (Steam's user stats).
public class AchievementPanel : BasePanel
{
    public ScrollList _achievementList;
    public AchievementEntry _entryPrefab;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            _achievementList.ClearList(true);

            for (int i = 0; i < (int)AchievementManager.Achievement.NumAchievements; i++)
            {
                AchievementEntry entry = Instantiate(_entryPrefab);
                entry.SetAchievement((AchievementManager.Achievement)i);
                SteamUserStats.GetAchievement(entry.GetAchievementID(), out bool completed);
                entry.SetCompleted(completed);
                _achievementList.AddItem(entry.gameObject);
            }
        }
    }
}
