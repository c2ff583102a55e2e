/*
 * Shows one row of the career history scroll list. The list calls UpdateData with a club record,
 * and SetHistory turns that record into a club name and badge, a from/to date range, and a line of
 * played, won, drawn and lost counts with average league points per game.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;

public class CareerHistoryListItem : ManagedScrollItem
{
    public Text clubName;
    public Text fromToDate;
    public Text historyText;

    public ClubBadge badge;

    public RectTransform _rect;

    public override RectTransform GetRect()
    {
        return _rect;
    }

    public override void UpdateData<T>(T data)
    {
        if (data != null)
        {
            // The "as" cast yields null for any other type, and SetHistory then returns without
            // touching the row.
            SetHistory(data as CSDUser.ClubRecord);
        }
    }

    public override void Destroy()
    {
        Destroy(gameObject);
    }

    public void SetHistory(CSDUser.ClubRecord history)
    {
        if (history == null)
            return;

        // Finds the club by ID with a linear search over every club. For an unknown ID the name is
        // blanked and the badge is left as it was.
        Club club = DataManager.Instance.Clubs.Find(c => c.ClubID == history._clubID);
        if (club != null)
        {
            clubName.text = club.ClubName;
            if (badge != null)
            {
                badge.SetBadge(club);
            }
        }
        else
        {
            clubName.text = "";
        }

        // A null or empty end date marks the club the user is still at.
        if (history._endDate != null && history._endDate.Length > 0)
        {   //already left the club
            fromToDate.text = ScriptLocalization.From + " " + history._startDate + " > " + history._endDate;
        }
        else
        {   //still at the club so use today's date
            // Ends the range at the current game date, formatted as month/day/year without leading
            // zeros.
            fromToDate.text = ScriptLocalization.From + " " + history._startDate + " > " + DateManager.GetDate().ToString("M/d/yyyy");
        }

        float avgPointsPerGame = 0.0f;
        // Guards against dividing by zero. For example, 40 points in 20 league games gives "2.00".
        // The average uses league games only, while the P figure uses _played.
        if(history._leaguePlayed > 0)
        {
            avgPointsPerGame = (float)history._points / (float)history._leaguePlayed;
        }
        historyText.text = ScriptLocalization.P + " " + history._played + "   " + ScriptLocalization.W + " " + history._won + "   " + ScriptLocalization.D + " " + history._drawn + "   " + ScriptLocalization.L + " " + history._lost + "     " + Utils.StringFormat(ScriptLocalization.AveragePtsPerGame, avgPointsPerGame.ToString("F2"));
    }
}
