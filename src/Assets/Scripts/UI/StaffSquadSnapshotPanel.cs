/*
 * Shows the user's club staff rating and squad rating as whole numbers in two text fields, or the
 * localized not-applicable text in both when the user has no club. Nothing updates the fields on
 * its own; a caller must invoke RefreshPanel.
 */
using UnityEngine;

using I2.Loc;

using UnityEngine.UI;

public class StaffSquadSnapshotPanel : MonoBehaviour
{
    [SerializeField] Text staffRating;
    [SerializeField] Text squadRating;

    public void RefreshPanel()
    {
        if (GameController.Instance.GetMyClub() != null)
        {
            staffRating.text = GetStaffRating().ToString();
            squadRating.text = GetSquadRating().ToString();
        }
        else
        {
            staffRating.text = ScriptLocalization.NotApplicable;
            squadRating.text = ScriptLocalization.NotApplicable;
        }
    }

    private int GetStaffRating()
    {
        int staffRating = 0;

        var myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {            
            staffRating = myClub.GetStaffRating();
        }

        return staffRating;
    }

    /// <summary>
    /// Unlike GetStaffRating this has no null check, so it relies on RefreshPanel calling it only
    /// after confirming a club exists.
    /// </summary>
    private int GetSquadRating()
    {
        return GameController.Instance.GetMyClub().GetClubRating();
    }
}
