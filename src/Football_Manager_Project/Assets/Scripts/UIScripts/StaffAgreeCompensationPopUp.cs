/*
 * Lets the user offer compensation to another club for one of its staff, and turns the offer into
 * mail plus a recorded bid. The target must be set through SetStaffType or SetStaffMember before
 * BringIn(true). BringIn then reads the staff member's compensation value and derives the
 * adjustable range. OnAccept runs ProcessOffer, which checks the amount against that value, the
 * staff rating and the transfer budget. It records the outcome with StaffTransferMarket, then
 * closes this popup and shows the notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffAgreeCompensationPopUp : BasePanel
{
    public Text memberName;
    public Text clubName;
    public Text agentText1;
    public Text compensationText;
    public GameObject decreaseBtn;
    public GameObject increaseBtn;

    public NotificationPopUp notification;

    // Private...
    private Staff staff;
    private int compensationAmount;
    private int minCompensationAmount;
    private int maxCompensationAmount;
    private int compensationIncrements;

    /// <summary>
    /// This is how many rating points a candidate may exceed the club's benchmark by before the
    /// offer is rejected.
    /// </summary>
    private const int ratingRange = 10;

    public void SetStaffType(StaffType newStaffType)
    {
        Club myClub = GameController.Instance.GetMyClub();
        staff = myClub.GetStaffMember(newStaffType);
    }

    public void SetStaffMember(Staff newStaffMember)
    {
        staff = newStaffMember;
    }

    public override void BringIn(bool calledByManager = false)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            if (staff != null)
            {
                // The adjust buttons are hidden, so the user sees only the asked value.
                if (decreaseBtn != null && increaseBtn != null)
                {
                    decreaseBtn.gameObject.SetActive(false);
                    increaseBtn.gameObject.SetActive(false);
                }
                if (agentText1 != null) agentText1.text = I2.Loc.ScriptLocalization.StaffUnderContractDiscussedCompensation;
                Club myClub = GameController.Instance.GetMyClub();

                if (memberName != null) memberName.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ForHeader, staff.Name);
                if (clubName != null && staff.GetClub() != null) clubName.text = staff.GetClub().ClubName;

                if (compensationText != null)
                {
                    compensationAmount = staff.GetCompensationValue(myClub);

                    // The range and step come from the asked value, truncated to whole numbers.
                    // For example, 10,000 gives a minimum of 5,000, a maximum of 20,000 and steps
                    // of 2,000, while an asked value of 7 gives a step of 1.
                    minCompensationAmount = (int)((float)compensationAmount * 0.5f);
                    maxCompensationAmount = (int)((float)compensationAmount * 2.0f);
                    compensationIncrements = (int)((float)compensationAmount * 0.2f);

                    UpdateCompensationText();
                }

            }
        }
    }

    private void UpdateCompensationText()
    {
        compensationText.text = Utils.GetFormattedCurrency(compensationAmount);
    }

    public void OnIncrease()
    {
        compensationAmount += compensationIncrements;

        // Increasing clamps at twice the asked value, so 10,000 reaches the 20,000 cap after five
        // presses.
        if(compensationAmount > maxCompensationAmount)
        {
            compensationAmount = maxCompensationAmount;
        }

        UpdateCompensationText();
    }

    public void OnDecrease()
    {
        compensationAmount -= compensationIncrements;

        // The floor applied here is zero.
        if(compensationAmount < 0)
        {
            compensationAmount = 0;
        }

        UpdateCompensationText();
    }

    public void OnAccept()
    {
        ProcessOffer();
    }

    private void ProcessOffer()
    {
        Club myClub = GameController.Instance.GetMyClub();
        // The asked value is fetched again here. Offers below it skip every branch, so no mail or
        // bid is recorded, yet the popup still closes and the notification appears.
        int compensationCost = staff.GetCompensationValue(myClub);

        Staff newStaff = myClub.GetStaffMember(staff.Position);
        bool hasCurrentStaffType = true;

        if (newStaff == null || newStaff.StaffID == -1)
        {
            hasCurrentStaffType = false;
        }

        // The offer is counted before the amount is checked, so offers below the asked value also
        // register.
        TransferMarket.PlayerOrStaffOfferMade();

        if (compensationAmount >= compensationCost)
        {
            //Determine the current club rating of the player
            int teamRating;
            // A manager candidate is compared with the club rating, and any other role with the
            // current manager's rating. With a benchmark of 60, a rating of 71 is rejected and 70
            // passes.
            if(staff.Position == StaffType.Manager)
            {
                teamRating = myClub.GetClubRating();
            }
            else
            {
                teamRating = myClub.GetStaffMember(StaffType.Manager).Rating;
            }

            //Check if rating is more than 10 points above the current manager
            if (staff.Rating > teamRating + ratingRange)
            {
                string posseesive = Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staff.PreferredPlaystyle, false));
                MailManager.AddMail(Mail.MailType.NewContractOfferRejected, posseesive, 7, 0, -2, null, staff);

                notification.SetMessageText(Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board), I2.Loc.ScriptLocalization.Offerreceived);

                StaffTransferMarket.PlayerBidMade(staff, compensationAmount, false);
            }
            //Check if club can afford offer + keep transfer budget above 95%
            else if ((compensationAmount > (myClub._financeController.GetRemainingTransferBudget(true)) && hasCurrentStaffType) || (!hasCurrentStaffType && ((myClub._financeController.GetRemainingTransferBudget(true) - compensationAmount) < (-(myClub._financeController.TransferBudget * 0.05f)))))
            {
                // Two cases block the offer. One is a club that employs someone in this role and
                // bids more than the remaining budget. The other is a club with no one in the role
                // whose spend would push the budget more than 5% of TransferBudget below zero.
                // With 1,000,000 TransferBudget and 100,000 remaining, the second case allows up
                // to 150,000 and blocks 150,001.
                string posseesive = Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board);
                MailManager.AddMail(Mail.MailType.StaffTransferBlocked, posseesive, 7, 0, -2, null, staff);

                notification.SetMessageText(I2.Loc.ScriptLocalization.The_Board, I2.Loc.ScriptLocalization.Offerreceived);
                StaffTransferMarket.PlayerBidMade(staff, compensationAmount, false);
            }
            else
            {
                string posseesive = Utils.StringFormat("{0}", staff.GetClub().ClubName);
                // On acceptance, mail arrives from the selling club and from the staff member's
                // agent, and the bid is recorded as successful.
                MailManager.AddMail(Mail.MailType.StaffOfferAccepted, posseesive, 7, 0, -2, null, staff);

                posseesive = Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staff.PreferredPlaystyle, false));
                MailManager.AddMail(Mail.MailType.ContractOfferInterested, posseesive, 7, 0, -2, null, staff);

                notification.SetMessageText(Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board), I2.Loc.ScriptLocalization.Offerreceived);
                StaffTransferMarket.PlayerBidMade(staff, compensationAmount, true);
            }
        }

        Dismiss();
        notification.BringIn();
    }

    //Round compensation to nearest 50.
    private float RoundCompensation(float compensation)
    {
        compensation = Mathf.Round(compensation / 50) * 50;

        return compensation;
    }
}
