/*
 * Shows a resignation popup whose text and buttons depend on how long the user has been at the
 * current club, and on confirmation either clears the user's club or moves them to a target club.
 * A caller may set that target first with SetResignToJoinClub. BringIn then chooses the "can" or
 * "can't" layout from the days elapsed since the club start date. ResignPressed and OnDismiss
 * clear the target again, so the next showing starts without one unless a new target is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using I2.Loc;

public class ResignPopup : BasePanel
{
    public Text canResignText;
    public Text cantResignText;

    public GameObject[] CanResignBtns;
    public GameObject[] CantResignBtns;
    public Avatar avatar;

    public InterviewPanel interviewPanel;

    /// <summary>
    /// Null means a plain resignation and a club means resigning to join it. OnDismiss clears it,
    /// and so does ResignPressed except when it returns early after the badge warning.
    /// </summary>
    private Club resignToJoinClub;

    public void SetResignToJoinClub(Club targetClub = null)
    {
        resignToJoinClub = targetClub;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            var otherClub = GameController.Instance.GetMyClub();
            avatar.SetFromSeed(Avatar.GetSeedForBoard(otherClub));

            // Compare start date to see if time has passed for resignation
            System.DateTime startDate;
            // If there are no club records, or the start date does not parse with
            // DataManager.DateCulture, neither layout method runs, so the texts and buttons keep
            // whatever state they had before.
            if (DataManager.Instance.CurrentUser._currentClubRecords != null 
                && DateTime.TryParse(DataManager.Instance.CurrentUser._currentClubRecords._startDate, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out startDate))
            {
                TimeSpan timePassed = DateManager.GetDate() - startDate;
                // TimeSpan.Days counts whole days only. For example, 89 days and 23 hours gives
                // Days = 89 and still blocks resignation, while exactly 90 days allows it.
                if (timePassed.Days < 90)
                {
                    CantResign();
                }
                else
                {
                    CanResign();
                }
            }
        }
    }

    private void CanResign()
    {
        if (canResignText != null)
        {
            canResignText.gameObject.SetActive(true);
        }

        if (cantResignText != null)
        {
            cantResignText.gameObject.SetActive(false);
        }

        for (int i = 0; i < CanResignBtns.Length; i++)
        {
            CanResignBtns[i].SetActive(true);
        }

        for (int i = 0; i < CantResignBtns.Length; i++)
        {
            CantResignBtns[i].SetActive(false);
        }
    }

    private void CantResign()
    {
        canResignText.gameObject.SetActive(false);
        cantResignText.gameObject.SetActive(true);

        for (int i = 0; i < CanResignBtns.Length; i++)
        {
            CanResignBtns[i].SetActive(false);
        }

        for (int i = 0; i < CantResignBtns.Length; i++)
        {
            CantResignBtns[i].SetActive(true);
        }
    }

    public void ResignPressed()
    {
        // With no target club, firing is recorded as false and the club is set to null before the
        // popup closes. The popup is not dismissed in the other branch.
        if (resignToJoinClub == null)
        {
            DataManager.Instance.CurrentUser.SetFiredFromJob(false);
            GameController.Instance.SetClub(null, false, false);
            Dismiss();
        }
        else
        {
            // If the user cannot apply and interviewPanel is null, neither branch runs. Execution
            // then falls through and only clears the target below.
            if (DataManager.Instance.CurrentUser.CanApplyForJob(resignToJoinClub))
            {
                GameController.Instance.SetClub(resignToJoinClub, false, false);
            }
            else if (interviewPanel != null)
            {
                interviewPanel.BringInBadgeWarning();
                // Returning here skips clearing the target, so the same club is still set if the
                // user presses resign again later.
                return;
            }
        }

        SetResignToJoinClub();
    }

    public void OnDismiss()
    {
        SetResignToJoinClub();
        Dismiss();
    }
}
