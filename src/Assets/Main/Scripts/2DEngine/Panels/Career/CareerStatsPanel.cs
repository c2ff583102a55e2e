/*
 * Fills the career history scroll list. The current club record comes first, then the past records
 * in the reverse of their stored order. Any record with a negative club ID is skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class CareerStatsPanel : MonoBehaviour
{
    public ManagedScrollList careerHistory;

    public void PopulateHistory()
    {
        List<CSDUser.ClubRecord> history = new List<CSDUser.ClubRecord>();

        // A negative club ID marks an empty record.
        if(DataManager.Instance.CurrentUser._currentClubRecords._clubID >= 0)
        {
            history.Add(DataManager.Instance.CurrentUser._currentClubRecords);
        }

        if (DataManager.Instance.CurrentUser._playerClubRecords != null)
        {
            // Walks the list backwards, so the last stored record is listed right after the
            // current one.
            for (int i = DataManager.Instance.CurrentUser._playerClubRecords.Count - 1; i >= 0; i--)
            {
                if (DataManager.Instance.CurrentUser._playerClubRecords[i]._clubID >= 0)
                {
                    history.Add(DataManager.Instance.CurrentUser._playerClubRecords[i]);
                }
            }
        }

        careerHistory.SetListData(history);
    }
}
