/*
 * Runs a contract-termination pop-up for either one staff member or one squad player of the user's
 * club. A caller first picks the target with SetStaffType or SetPlayer, each of which clears the
 * other, and then BringIn fills the texts and a compensation figure based on the club's default
 * severance. OnAccept checks the board's conditions. It either sends a refusal mail, or fires or
 * releases the person and sends an agreement mail. In every case it then shows a board
 * notification and brings in the home screen.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

public class StaffTerminateContractPopUp : BasePanel 
{
    public Avatar        avatar;
    public Text          agentName;
    public Text          memberName;
    public Text          memberWages;    
    public Text          talkText;

    public Text          compensationText;
    public GameObject    decreaseBtn;
    public GameObject    increaseBtn;
    public NotificationPopUp notification;
    public HomeScreen_Panel  homeScreen;

    /// <summary>
    /// The two setters keep at most one of these non-null; BringIn and OnAccept test staff first,
    /// then player, and skip all target-specific work when both are null.
    /// </summary>
    private Staff   staff;
    private Player  player;

    /// <summary>
    /// Shown compensation, held between 0 and maxCompensationAmount by OnIncrease and OnDecrease;
    /// OnAccept works from the default severance read again from the controllers instead.
    /// </summary>
    private int     compensationAmount;
    private int     maxCompensationAmount;
    private int     compensationIncrements;

    public void SetStaffType (StaffType  newStaffType)
    {
        Club    playerClub = GameController.Instance.GetMyClub();

        staff = playerClub.GetStaffMember(newStaffType);
        player = null;
    }

    public void SetPlayer(Player newplayer)
    {
        staff = null;
        player = newplayer;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club    playerClub = GameController.Instance.GetMyClub();

            if (staff != null)
            {
                if (memberName != null) 
                { 
                    memberName.text = Utils.StringFormat(staff.Name);
                }
                if (memberWages != null)
                {
                    memberWages.text = Utils.StringFormat(ScriptLocalization.WageHeader, Utils.GetFormattedCurrency(staff.Wage));
                }
                if (talkText != null)
                {
                    talkText.text = Utils.StringFormat(ScriptLocalization.TerminateClientContract, staff.GetRemainingContractMonths());
                }

                if (compensationText != null)
                {
                    // The start value is the default severance, the cap is twice that, and each
                    // step is 20% truncated to int; a severance of 10,007 gives a cap of 20,014
                    // and steps of 2,001, while any severance below 5 gives a step of 0.
                    compensationAmount = playerClub._staffController.GetDefaultSeverence(staff);
                    maxCompensationAmount = compensationAmount * 2;
                    compensationIncrements = (int)(compensationAmount * 0.2f);                

                    UpdateCompensationText();
                }

                // Both adjust buttons are hidden on every open, so OnIncrease and OnDecrease are
                // reachable only if something else shows them again.
                if (decreaseBtn != null)
                {
                    decreaseBtn.SetActive(false);
                }

                if (increaseBtn != null)
                {
                    increaseBtn.gameObject.SetActive(false);
                }

                // The agent avatar and name are both derived from the staff member through Utils.
                if (avatar != null) { avatar.SetFromSeed(Utils.GetAgentAvatar(staff)); }
                if (agentName != null) 
                { 
                    agentName.text = Utils.GetAgentName(staff);
                }
            }
            else if (player != null)
            {
                // Same steps as the staff branch, but values come from the player and the
                // severance from the squad controller.
                if (memberName != null) 
                { 
                    memberName.text = Utils.StringFormat(player.PlayerName);
                }
                if (memberWages != null)
                {
                    memberWages.text = Utils.StringFormat(ScriptLocalization.WageHeader, Utils.GetFormattedCurrency(player.Wage));
                }

                if (talkText != null)
                {
                    talkText.text = Utils.StringFormat(ScriptLocalization.TerminateClientContract, player.GetRemainingContractMonths());
                }

                if (compensationText != null)
                {
                    compensationAmount = playerClub._squadController.GetDefaultSeverence(player);
                    maxCompensationAmount = compensationAmount * 2;
                    compensationIncrements = (int)(compensationAmount * 0.2f);

                    UpdateCompensationText();
                }

                if (decreaseBtn != null)
                {
                    decreaseBtn.SetActive(false);
                }

                if (increaseBtn != null)
                {
                    increaseBtn.gameObject.SetActive(false);
                }

                if (avatar != null) { avatar.SetFromSeed(Utils.GetAgentAvatar(player)); }
                if (agentName != null) 
                { 
                    agentName.text = Utils.GetAgentName(player); 
                }
            }
        }
    }

    private void UpdateCompensationText()
    {
        compensationText.text = Utils.StringFormat("{0}", Utils.GetFormattedCurrency(compensationAmount));
    }

    /// <summary>
    /// Adds one step and clamps at the cap; with cap 20,014 and step 2,001, a value of 19,000
    /// becomes 20,014.
    /// </summary>
    public void OnIncrease()
    {
        compensationAmount += compensationIncrements;

        if (compensationAmount > maxCompensationAmount)
        {
            compensationAmount = maxCompensationAmount;
        }

        UpdateCompensationText();
    }

    /// <summary>
    /// Removes one step and floors at zero, so the value can go below the starting severance; 1,500
    /// minus a 2,001 step gives 0.
    /// </summary>
    public void OnDecrease()
    {
        compensationAmount -= compensationIncrements;

        if (compensationAmount < 0)
        {
            compensationAmount = 0;
        }

        UpdateCompensationText();
    }

    public void OnAccept()
    {
        Club    myClub = GameController.Instance.GetMyClub();
        if (staff != null)
        {
            Staff   manager = myClub.GetStaffMember(StaffType.Manager);

            // Non-managers with a positive default severance larger than the remaining transfer
            // budget get the budget refusal; for a manager this check is skipped.
            if (staff.Position != StaffType.Manager && myClub._staffController.GetDefaultSeverence(staff) > 0 && myClub._financeController.GetRemainingTransferBudget(true) < myClub._staffController.GetDefaultSeverence(staff))
            {
                string senderTwo = ScriptLocalization.The_Board;
                MailManager.AddMail(Mail.MailType.TerminateContractBoardRefusal3, senderTwo, 3, 0, -1, null, staff);
            }
            else if (manager != null && staff.Rating >= manager.Rating+2)
            {
                // Reached when the staff member's rating is at least two above the manager's, e.g.
                // 70 against a manager rated 68, but not 69.
                string senderTwo = ScriptLocalization.The_Board;
                MailManager.AddMail(Mail.MailType.TerminateContractBoardRefusal1, senderTwo, 3, 0, -1, null, staff);
            }
            else
            {
                myClub._staffController.Fire(staff, true, false);

                // Overseas scout and U23 manager roles get no new applicant pool after a firing;
                // every other role is restocked in the staff market.
                if (staff.Position != StaffType.OverseasScout && staff.Position != StaffType.U23Manager)
                {
                    StaffTransferMarket.SetUpStaffApplicants(staff.Position);
                }

                // The achievement needs both a fired manager and ten straight losses, as tested by
                // AreWeOnALosingStreak.
                if (staff.Position == StaffType.Manager && AreWeOnALosingStreak(myClub))
                {
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.FireManagerAfterLosingStreak);
                }

                string senderOne = ScriptLocalization.The_Board;
                MailManager.AddMail(Mail.MailType.TerminateContractAgreed, senderOne, 2, 0, -2, null, staff);
            }
        }
        else if (player != null)
        {
            // A squad below 19 players, a FirstString player or a loaned player is refused first,
            // so such a player gets this mail even when the budget would also fall short.
            if (myClub._squadController.GetPlayerCount() < 19 || player._squadStatus == SquadStatus.FirstString || player.IsOnLoan())
            {

                string senderTwo = ScriptLocalization.The_Board;
                MailManager.AddMail(Mail.MailType.TerminateContractBoardRefusal1, senderTwo, 3, 0, -1, player);
            }
            else if (myClub._squadController.GetDefaultSeverence(player) > 0 && myClub._financeController.GetRemainingTransferBudget(true) < myClub._squadController.GetDefaultSeverence(player))
            {
                string senderTwo = ScriptLocalization.The_Board;
                MailManager.AddMail(Mail.MailType.TerminateContractBoardRefusal3, senderTwo, 3, 0, -1, player);
            }
            else
            {
                myClub._squadController.ReleasePlayer(player, true);

                string senderOne = ScriptLocalization.The_Board;
                MailManager.AddMail(Mail.MailType.TerminateContractAgreed, senderOne, 2, 0, -2, player);
            }            
        }
        // Runs after every branch, refusals included, so the user always sees the board's
        // received-request message.
        notification.SetMessageText(ScriptLocalization.The_Board, ScriptLocalization.ReceivedRequest);

        homeScreen.BringIn();
        notification.BringIn();
    }

    /// <summary>
    /// Returns true only when the club has played at least ten games and every one of the ten
    /// fixtures returned names this club as loser; any fixture with another loser ends the loop
    /// with false.
    /// </summary>
    private bool AreWeOnALosingStreak(Club myClub)
    {
        if (myClub.GetGamesPlayed() < 10)
        {
            return false;
        }

        // The null and count checks also give false when fewer than ten fixtures come back, even
        // though ten games were played.
        var lastXGamesDone = FixtureManager.GetLastXFixturesForClub(myClub.ClubID, 10);
        if (lastXGamesDone == null || lastXGamesDone.Count < 10)
        {
            return false;
        }

        var lostTheTenGamesInARow = true;
        for (int i = 0; i < lastXGamesDone.Count; i++)
        {
            var fixt = lastXGamesDone[i];
            if (fixt.GetLoser() != myClub)
            {
                lostTheTenGamesInARow = false;
                break;
            }
        }

        return lostTheTenGamesInARow;
    }
}
