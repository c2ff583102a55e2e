/*
 * Offers a paid training course for one staff member. The member's position picks the title, body
 * text, next qualification and one of three badges, and the store price is shown as the cost.
 * SetStaffType must be called before BringIn, which reads the stored member without a null check.
 * PurchasePressed buys through the store; on success it raises morale and refreshes the optional
 * data card, on failure it opens the coin shop, and in both cases it closes the pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

public class StaffTrainingPopUp : BasePanel
{
    public Text titleText;
    public Text courseName;
    public Text bodyText;
    public Text cost;
    public Image CoachingBadge;
    public Image PhysioBadge;
    public Image commercialBadge;

    private Staff          _staffMember;
    private StaffDataCard  _staffDataCard;

    /// <summary>
    /// The data card is optional; when given, it is refreshed after a successful purchase so it
    /// shows the new state.
    /// </summary>
    public void SetStaffType(Staff staff, StaffDataCard staffDataCard = null)
    {
        _staffMember = staff;
        _staffDataCard = staffDataCard;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
        {
            // All texts, badges and the cost are set only when courseName is assigned.
            if (courseName != null)
            {
                Club   myClub = GameController.Instance.GetMyClub();
                // Eight coaching-type roles share the coaching badge, while physiotherapists and
                // commercial managers get their own; a position with no case keeps the previous
                // texts and badges, though the cost below is still updated.
                switch (_staffMember.Position)
                {
                    case StaffType.Manager:
                    case StaffType.AssistantManager:
                    case StaffType.Coach:
                    case StaffType.AcademyManager:
                    case StaffType.Scout:
                    case StaffType.SportsScientist:
                    case StaffType.OverseasScout:
                    case StaffType.U23Manager:
                        titleText.text = ScriptLocalization.INCREASE_COACHING_LEVEL;
                        
                        bodyText.text = Utils.StringFormat(ScriptLocalization.EnrolStaff);
                        courseName.text = Staff.GetNextQualification(_staffMember);
                        CoachingBadge.gameObject.SetActive(true);
                        PhysioBadge.gameObject.SetActive(false);
                        commercialBadge.gameObject.SetActive(false);
                        break;
                    case StaffType.Physiotherapist:
                        titleText.text = ScriptLocalization.INCREASE_PHYSIO_LEVEL;
                        
                        bodyText.text = Utils.StringFormat(ScriptLocalization.EnrolPhysio);
                        courseName.text = Staff.GetNextQualification(_staffMember);
                        CoachingBadge.gameObject.SetActive(false);
                        PhysioBadge.gameObject.SetActive(true);
                        commercialBadge.gameObject.SetActive(false);
                        break;

                    case StaffType.CommercialManager:
                        titleText.text = ScriptLocalization.INCREASE_COMMERCIAL_LEVEL;

                        bodyText.text = Utils.StringFormat(ScriptLocalization.EnrolCommercialManager);
                        courseName.text = Staff.GetNextQualification(_staffMember);
                        CoachingBadge.gameObject.SetActive(false);
                        PhysioBadge.gameObject.SetActive(false);
                        commercialBadge.gameObject.SetActive(true);
                        break;
                }

                cost.text = StoreManager.GetStaffTrainingPrice(_staffMember).ToString();
            }
        }
    }

    public void PurchasePressed()
    {
        if (StoreManager.PurchaseStaffTraining(_staffMember))
        {
            PanelManager.Instance.ShowTickerTapeMessage(_staffMember, TickerTapeEntry.TickerTapePanelType.StaffTrainingConfirm, null, ScriptLocalization.ButtonOkay);
            // Morale rises by 25, capped at 100, so 90 becomes 100 and 40 becomes 65.
            _staffMember.Morale = Mathf.Min(100.0f, _staffMember.Morale + 25.0f);

            // The completion message follows the confirmation message, after morale has already
            // been raised.
            PanelManager.Instance.ShowTickerTapeMessage(_staffMember, TickerTapeEntry.TickerTapePanelType.StaffTrainingComplete, null, ScriptLocalization.ButtonOkay, 60);
            if (_staffDataCard != null)
            {
                _staffDataCard.UpdateDisplayData();
            }
        }
        else
        {
            PanelManager.Instance.ShowBuyCoinsPanel(true);
        }

        // Dismisses in both outcomes, so after a failed purchase only the coin panel remains.
        Dismiss();
    }
}
