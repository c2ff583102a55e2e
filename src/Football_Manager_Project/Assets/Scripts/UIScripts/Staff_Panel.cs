/*
 * Shows a club's staff summary: staff rating, badge, total wages, expiring contracts and the
 * user's own rating and contract expiry. The club is the user's own unless SetUpStaffEditor ran
 * before BringIn, which also turns on editor mode. Dismiss clears both, so editor mode must be set
 * again for each opening. Clicking a staff slot opens the avatar editor in editor mode and the
 * staff data card otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Staff_Panel : BasePanel {

    public Text staffRatingText;
    public Text staffRatingInfoText;
    public MyStaffDataCard myStaffDataCards;

    /// <summary>
    /// While true, clicks open the shared myStaffDataCards card. When false, they open the per-role
    /// panel in myClubStaffDataCards.
    /// </summary>
    private bool useNewPanels = true; //change this to use the new UI panels

    /// <summary>
    /// This array is indexed by the clicked staffMember value, the same number that is cast to
    /// StaffType.
    /// </summary>
    public BasePanel[] myClubStaffDataCards = new BasePanel[10];

    public ClubBadge _badge;
    public Text totalStaffWages;
    public Text[] expiringContractsStaff;
    public Text[] expiringContractsDates;
    public Text yourRating;
    public Text yourContractExpire;
    public GameObject yourProfile;

    private Club setupForClub;
    private bool editorMode;

    public override void BringIn(bool calledByManager = false)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            // A club set by SetUpStaffEditor is kept. Otherwise the panel falls back to the user's
            // club in view mode.
            if (setupForClub == null)
            {
                setupForClub = GameController.Instance.GetMyClub();
                editorMode = false;
            }

            if (setupForClub != null)
            {
                staffRatingText.text = setupForClub.GetStaffRating().ToString();

                if (_badge != null)
                {
                    _badge.SetBadge(setupForClub);
                }

                if (totalStaffWages != null)
                {
                    totalStaffWages.text = Utils.GetFormattedCurrency(setupForClub._staffController.GetTotalStaffWage());
                }

                if (expiringContractsStaff != null && expiringContractsStaff.Length > 0)
                {
                    int newEntitle = 0;
                    // The loop walks StaffType values 0 to 9 and fills slots in order with staff
                    // who have under 12 months left and an ID other than -1. It stops once every
                    // slot is used. With three slots and two such staff, slots 0 and 1 are filled.
                    for (int i = 0; i < 10; i++)
                    {
                        Staff staff = setupForClub._staffController.GetStaffMember((StaffType)i);

                        if (staff != null && staff.GetRemainingContractMonths() < 12 && staff.StaffID != -1)
                        {
                            expiringContractsStaff[newEntitle].text = staff.Name;

                            if (expiringContractsDates != null && expiringContractsDates.Length > newEntitle)
                            {
                                expiringContractsDates[newEntitle].text = staff.GetContractExpiryMonthYearString();
                            }

                            newEntitle++;

                            if (newEntitle >= expiringContractsStaff.Length)
                            {
                                break;
                            }
                        }
                    }

                    // The remaining slots are blanked, such as slot 2 in that case, so names from
                    // an earlier showing don't linger.
                    for (int j = newEntitle; j < expiringContractsStaff.Length; j++)
                    {
                        expiringContractsStaff[j].text = "";

                        if (expiringContractsDates != null && expiringContractsDates.Length > j)
                        {
                            expiringContractsDates[j].text = "";
                        }
                    }
                }
            }

            // The profile is shown or hidden only in editor mode, depending on whether the edited
            // club is the user's. Outside editor mode its state is left unchanged.
            if (editorMode && yourProfile != null)
            {
                if (setupForClub == GameController.Instance.GetMyClub())
                {
                    yourProfile.gameObject.SetActive(true);
                }
                else
                {
                    yourProfile.gameObject.SetActive(false);
                }
            }

            // These fields always show the current user's values, whichever club is displayed.
            if (yourRating != null) yourRating.text = DataManager.Instance.CurrentUser.GetRating().ToString();
            if (yourContractExpire != null) yourContractExpire.text = DataManager.Instance.CurrentUser.contractExpiry.ToString();
        }
    }

    public override void Dismiss()
    {
        base.Dismiss();

        setupForClub = null;
        editorMode = false;
    }

    public void SetUpStaffEditor(Club club)
    {
        setupForClub = club;
        editorMode = true;
    }

    public void OnClickStaffMember(int staffMember)
    {
        if (editorMode)
        {
            // A value of -1 stands for the user's own avatar. Other values are cast to StaffType.
            if (staffMember == -1)
            {                
                PanelManager.Instance.ShowAvatarEditorPopUp();
            }
            else
            {
                Staff staff = setupForClub.GetStaffMember((StaffType)staffMember);

                if (staff != null && staff.StaffID != -1)
                {
                    PanelManager.Instance.ShowAvatarEditorPopUp(staff);
                }
            }
        }
        else
        {
            if (setupForClub != null)
            {
                Staff staff = setupForClub.GetStaffMember((StaffType)staffMember);

                if (staff != null && staff.StaffID != -1)
                {
                    if (useNewPanels)
                    {
                        if (myStaffDataCards != null)
                        {
                            myStaffDataCards.SetStaff(staff);
                            myStaffDataCards.BringIn();
                        }
                    }
                    else
                    {
                        if (myClubStaffDataCards[staffMember] != null)
                        {
                            myClubStaffDataCards[staffMember].BringIn();
                        }
                    }
                }
            }
        }
    }

    public void OnEditStaffName(int staffMember)
    {
        if(staffMember != -1)
        {
            // This relies on setupForClub, which Dismiss clears, so it works only while the panel
            // is open after BringIn.
            Staff staff = setupForClub.GetStaffMember((StaffType)staffMember);

            if (staff != null && staff.StaffID != -1)
            {
                PanelManager.Instance.ShowTextEntryPopUp(staff);
            }
        }
    }

    public void OnEditUserName(bool surname)
    {
        PanelManager.Instance.ShowTextEntryPopUp(surname);
    }

    public Club GetSetupForClub()
    {
        return setupForClub;
    }

}
