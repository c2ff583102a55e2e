/*
 * Fills two UI texts with the name and role of the player's club staff member of the configured
 * type, refreshing each time the object is enabled or when a caller supplies a club.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffOverview : MonoBehaviour
{
    public StaffType staffType;

    public Text staffName;

    public Text staffPosition;

    void OnEnable()
    {
        UpdateDisplayData();
    }

    private void UpdateDisplayData()
    {
        Club myClub = GameController.Instance.GetMyClub();

        if (myClub != null)
        {
            Staff staff = myClub.GetStaffMember(staffType);

            if (staff != null)
            {
                staffName.text = staff.Name;
                staffPosition.text = StaffController.GetStaffRoleString(staffType);
            }
        }
    }

    /// <summary>
    /// Does the same fill as the private overload but uses the given club instead of asking
    /// GameController; a null club or a missing staff member leaves both texts unchanged.
    /// </summary>
    public void UpdateDisplayData(Club myClub)
    {
        if (myClub != null)
        {
            Staff staff = myClub.GetStaffMember(staffType);

            if (staff != null)
            {
                staffName.text = staff.Name;
                staffPosition.text = StaffController.GetStaffRoleString(staffType);
            }
        }
    }
}
