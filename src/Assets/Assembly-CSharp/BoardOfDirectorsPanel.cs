/*
 * Fills the board-of-directors screen with figures for the player's club: identity, board mood and
 * morale, season targets, finances, reputation and confidence. Every value is read fresh from the
 * club returned by GameController and from DataManager's current user, so each showing reflects
 * live data. BringIn does the whole refresh in one pass and finishes by asking the
 * targets/expectations sub-panel to update itself. MeetTheBoard only queues the talk-to-board
 * intro as a ticker-tape message.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardOfDirectorsPanel : BasePanel
{
    public ClubBadge clubBadge;
    public Text clubName;
    public Text style;
    public Text moodText;
    public GameObject moodUpImg;
    public GameObject moodDownImg;
    public GameObject moodLevelImg;
    public Text playingStyle;
    public Avatar boardAvatar;

    public GameObject[] staffMoraleStates;
    public Image formImg;
    public Text seasonTargetText1;
    public Text seasonTargetText2;
    public Text nextSeasonTargetText;
    public GameObject FormImgUp;
    public GameObject FormImgDown;
    public GameObject FormImgLevel;

    public Text wageBudget;
    public Text currentWage;
    public Text transferBudget;
    public Text transferSpent;
    public Text profitLoss;
    public Text bankBalance;
    public Text revenue;
    public Text financialHealth;
    public Text transferFeeText;
    public Text confidenceYou;
    public Text confidenceManager;
    public Text confidenceFinance;
    public Text reputation;
    public TargetsExpectationsPanel targetsExpectations;

    /// <summary>
    /// Fields are only rewritten when calledByManager is true; otherwise just the base transition
    /// runs. If there is no club, every field keeps whatever it showed last time.
    /// </summary>
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
        {
            Club myClub = GameController.Instance.GetMyClub();
            if (myClub != null)
            {
                this.clubBadge.SetBadge(myClub);
                this.clubName.text = myClub.ClubName;

                this.style.text = myClub.GetBoardStyleString();

                this.moodText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.MoodWMorale, Utils.GetMoraleString(DataManager.Instance.CurrentUser.BoardMorale));
                // The board avatar is optional, so its absence is tolerated. It is seeded from the
                // club so the same club always gets the same face.
                if (this.boardAvatar != null)
                {
                    this.boardAvatar.SetFromSeed(Avatar.GetSeedForBoard(myClub));
                }

                // Exactly one of the three mood images is shown: a positive change shows the up
                // image, a negative change shows the down image, and zero shows the level image.
                if (DataManager.Instance.CurrentUser.BoardMoraleChange > 0)
                {
                    this.moodUpImg.gameObject.SetActive(true);
                    this.moodDownImg.gameObject.SetActive(false);
                    this.moodLevelImg.gameObject.SetActive(false);
                }
                else if (DataManager.Instance.CurrentUser.BoardMoraleChange < 0)
                {
                    this.moodUpImg.gameObject.SetActive(false);
                    this.moodDownImg.gameObject.SetActive(true);
                    this.moodLevelImg.gameObject.SetActive(false);
                }
                else
                {
                    this.moodUpImg.gameObject.SetActive(false);
                    this.moodDownImg.gameObject.SetActive(false);
                    this.moodLevelImg.gameObject.SetActive(true);
                }

                // The morale state's integer value is used as an index into staffMoraleStates.
                Utils.MoraleState moraleState = Utils.GetMoraleState(DataManager.Instance.CurrentUser.BoardMorale);

                // The loop only runs when the array is long enough to hold that index, so a short
                // array leaves every entry untouched instead of throwing. Otherwise only the
                // matching entry is active; for example, state 2 with five entries activates index
                // 2 and hides 0, 1, 3 and 4.
                if (this.staffMoraleStates != null && this.staffMoraleStates.Length > (int)moraleState)
                {
                    for (int i = 0; i < this.staffMoraleStates.Length; i++)
                    {

                        if ((int)moraleState == i)
                        {
                            this.staffMoraleStates[i].SetActive(true);
                        }
                        else
                        {
                            this.staffMoraleStates[i].SetActive(false);
                        }
                    }
                }
                this.playingStyle.text = Utils.GetPlayingStyleString((int)myClub.PlayingStyle);

                this.seasonTargetText1.text = myClub.GetExpectedFinishAsString();
                this.seasonTargetText2.text = myClub.GetCurrentPositionString();
                
                // This sign check is the opposite of the mood arrows: a negative rank difference
                // shows the up image and a positive one shows the down image. GetRankDifference is
                // evaluated again for the second test.
                if (myClub.GetRankDifference() < 0)
                {
                    this.FormImgUp.SetActive(true);
                    this.FormImgDown.SetActive(false);
                    this.FormImgLevel.SetActive(false);
                }
                else if (myClub.GetRankDifference() > 0)
                {
                    this.FormImgUp.SetActive(false);
                    this.FormImgDown.SetActive(true);
                    this.FormImgLevel.SetActive(false);
                }
                else
                {
                    this.FormImgUp.SetActive(false);
                    this.FormImgDown.SetActive(false);
                    this.FormImgLevel.SetActive(true);
                }

                this.wageBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetWeeklyWageBudget());
                this.currentWage.text = Utils.GetFormattedCurrency(myClub._financeController.GetTotalWageBill(true));
                this.transferBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true));
                // Money spent is derived as the full transfer budget minus what remains. For
                // example, a budget of 10,000,000 with 6,500,000 remaining shows 3,500,000.
                this.transferSpent.text = Utils.GetFormattedCurrency((myClub._financeController.TransferBudget - myClub._financeController.GetRemainingTransferBudget(true)));
                this.profitLoss.text = Utils.GetFormattedCurrency(myClub._financeController.GetAnnualNet());

                this.bankBalance.text = Utils.GetFormattedCurrency(myClub._financeController.Balance);
                this.revenue.text = Utils.GetFormattedCurrency(myClub._financeController.GetAnnualIncome());
                this.financialHealth.text = myClub._financeController.GetFinancialHealthString();


                // The reputation label is optional; the calculation is skipped when it is not
                // assigned.
                if (this.reputation != null)
                {
              
                    // Averages the manager, staff and club ratings, adds the facilities level as a
                    // flat bonus, and caps the total at 100 before truncating for display. For
                    // example, ratings 70, 60 and 80 average 70, and facilities 5 gives 75. With
                    // facilities 40 the total would be 110, so 100 is shown.
                    float rep = (myClub.GetStaffMember(StaffType.Manager).Rating + myClub.GetStaffRating() + myClub.GetClubRating()) / 3;
                    rep += myClub.FacilitiesLevel;
                    rep = Mathf.Min(rep, 100f);
                    this.reputation.text = ((int)rep).ToString();
                }

                // The modifier is a fraction. Scaling it by 100 and truncating turns, for example,
                // 0.35 into 35 for the percentage text.
                float percentage = FinanceController.GetFinancialHealthModifier(FinanceController.FinancialHealthMod.TransferReinvest, myClub);
                percentage *= 100f;

                this.transferFeeText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoardAllowPerOfTransferFee, (int)percentage);
                this.confidenceYou.text = ((int)DataManager.Instance.CurrentUser.BoardConfidenceInYou).ToString();
                this.confidenceManager.text = ((int)DataManager.Instance.CurrentUser.BoardConfidenceInManager).ToString();
                this.confidenceFinance.text = myClub._financeController.GetFinancialConfidence().ToString();

                // Unlike boardAvatar and reputation, targetsExpectations is used without a null
                // check, so it must be assigned for BringIn to complete.
                this.targetsExpectations.UpdatePanel();
            }
        }
    }

	/// <summary>
	/// Does nothing when there is no club. Otherwise it asks PanelManager for the talk-to-board
	/// intro ticker-tape entry, passing null as the third argument and the localized Okay label for
	/// the button.
	/// </summary>
	public void MeetTheBoard()
    {
        Club myClub = GameController.Instance.GetMyClub();

        if (myClub == null)
        {
            return;
        }

        PanelManager.Instance.ShowTickerTapeMessage(myClub, TickerTapeEntry.TickerTapePanelType.TalkToBoardIntro, null, I2.Loc.ScriptLocalization.ButtonOkay);
    }
}
