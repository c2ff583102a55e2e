/*
 * Fills one row of a scrollable staff transfer list from a Staff object and opens a detail card
 * when the row is pressed. The scroll container passes data through UpdateData, which forwards it
 * to SetStaff. SetStaff keeps the staff in _staff, which Pressed later hands to the detail card,
 * so Pressed does nothing until a non-null Staff has been set.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;


public class StaffTransferMarket_ListItem : ManagedScrollItem
{
    [SerializeField] Avatar _avatar;
    [SerializeField] Text _targetName;
    [SerializeField] Text _targetRating;
    [SerializeField] Text _targetAge;
    [SerializeField] Text _targetRole;
    [SerializeField] ClubBadge _badge;
    [SerializeField] Text _targetClub;    
    [SerializeField] Text _prefstyle;
    [SerializeField] Text _prefform;
    [SerializeField] Text wage;
    [SerializeField] Text _contractExp;
    [SerializeField] Text _contractStatus;
    [SerializeField] Image attractedToYourClubImg;
    
    private StaffSearchDataCard goToStaffDataCard;
    public RectTransform _rect;

    private Staff _staff;

    public override RectTransform GetRect()
    {
        return _rect;
    }

    /// <summary>
    /// Data that isn't a Staff becomes null after the as-cast, so SetStaff returns without changing
    /// the row.
    /// </summary>
    public override void UpdateData<T>(T data)
    {
        if (data != null)
        {
            SetStaff(data as Staff);
        }
    }

    public override void Destroy()
    {
        Destroy(this.gameObject);
    }

    public void SetStaffDataCard (Staff s, StaffSearchDataCard targetDataCard)
    {
        goToStaffDataCard = targetDataCard;
    }

    public void SetStaff(Staff s)
    {
        // A null staff leaves the previous row contents and _staff unchanged.
        if (s == null)
        {
            return;
        }

        _staff = s;

        _avatar.SetFromSeed(_staff._avatarID);
        _targetName.text = s.Name;
        _targetAge.text = s.GetAge().ToString();
        _targetRating.text = s.Rating.ToString();
        _targetRole.text = Utils.GetRoleString(s.Position);
        _contractStatus.text = s.GetContractStatusString();

        // The badge, contract expiry and attraction image references are checked for null, so rows
        // without them skip those fields.
        if (_badge != null)
        {
            _badge.SetBadge(s.GetClub());
        }

        // Only these management, coaching and scouting roles show a preferred style and formation.
        // Every other role gets empty text, so a reused row doesn't keep an earlier staff member's
        // values.
        if (_staff.Position == StaffType.Manager || _staff.Position == StaffType.AssistantManager ||
            _staff.Position == StaffType.Coach || _staff.Position == StaffType.AcademyManager || _staff.Position == StaffType.U23Manager ||
            _staff.Position == StaffType.Scout || _staff.Position == StaffType.OverseasScout)        
        {
            _prefstyle.text = Utils.GetPlayingStyleString((int)s.PreferredPlaystyle);
            _prefform.text = Utils.GetFormationString(s.PreferredFormation);
        }
        else
        {
            _prefstyle.text = "";
            _prefform.text = "";
        }

        if (_contractExp != null)
        {
            _contractExp.text = s.GetContractExpiryYearString();
        }

        // A staff member with no club is shown with the localized free-agent text.
        if (s.GetClub() == null)
        {
            _targetClub.text = ScriptLocalization.FreeAgent;
        }
        else
        {
            _targetClub.text = s.GetClub().ClubName;
        }

        wage.text = Utils.GetFormattedCurrency(s.Wage);

        if (attractedToYourClubImg != null)
        {
            // The image is shown or hidden on every call, so a reused row is reset.
            if (s.IsStaffMemberAtractedToClub(GameController.Instance.GetMyClub()))
            {
                attractedToYourClubImg.gameObject.SetActive(true);
            }
            else
            {
                attractedToYourClubImg.gameObject.SetActive(false);
            }
        }
    }

    public void Pressed()
    {
        // The detail card is taken from the "MainNav" panel group by a fixed index. If that panel
        // isn't a StaffSearchDataCard, the as-cast gives null and the press is ignored.
        StaffSearchDataCard staffDataCard = PanelManager.Instance.GetPanelGroup("MainNav").m_panels[38] as StaffSearchDataCard;
        if (staffDataCard != null && _staff != null)
        {
            staffDataCard.SetStaff(_staff);
            staffDataCard.BringIn();
        }
    }
}
