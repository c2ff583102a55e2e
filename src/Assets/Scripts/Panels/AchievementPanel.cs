using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

// The list of achievements, one AchievementEntry each, marked completed from the platform's achievement data.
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
                _entries.Add(entry);
                _achievementList.AddItem(entry.gameObject);
            }

            AchievementManager.GetAchievementDetails(ShowCompleted);
        }
    }

    private void ShowCompleted(IAchievement[] achievements)
    {
        for (int i = 0; i < achievements.Length; i++)
        {
            if (achievements[i].completed)
            {
                AchievementEntry entry = _entries.Find(e => e.GetAchievementID() == achievements[i].id);
                if (entry != null)
                {
                    entry.SetCompleted(true);
                }
            }
        }
    }
}
