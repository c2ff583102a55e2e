using System.Collections.Generic;
using Steamworks;

// The list of achievements, one AchievementEntry each, marked completed where the game records them (Steam's user stats).
public class AchievementPanel : BasePanel
{
    public ScrollList _achievementList;
    public AchievementEntry _entryPrefab;

    private List<AchievementEntry> _entries = new List<AchievementEntry>();

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            _achievementList.ClearList(true);
            _entries.Clear();

            for (int i = 0; i < (int)AchievementManager.Achievement.NumAchievements; i++)
            {
                AchievementEntry entry = Instantiate(_entryPrefab);
                entry.SetAchievement((AchievementManager.Achievement)i);
                SteamUserStats.GetAchievement(entry.GetAchievementID(), out bool completed);
                entry.SetCompleted(completed);
                _entries.Add(entry);
                _achievementList.AddItem(entry.gameObject);
            }
        }
    }
}
