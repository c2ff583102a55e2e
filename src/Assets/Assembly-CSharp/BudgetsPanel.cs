/*
 * Displays the club's budgets and lets the player shift money between the weekly wage budget and
 * transfer funds. BringIn redraws every figure through UpdateFinanceData, hides both arrow sets,
 * and disables the raise-finances button from May to 8 June. Each move button shifts one step, 5%
 * of the initial weekly wage budget, when the limits allow. It then redraws, shows the arrow set
 * for that direction, and starts a two-second countdown that Update runs down before hiding the
 * arrows. OnMeetTheBoard opens the board intro ticker-tape message.
 */
using UnityEngine;
using UnityEngine.UI;

public class BudgetsPanel : BasePanel {
    public ClubBadge clubBadge;
    public Text clubName;
    public Text stadiumName;
    public Avatar boardAvatar;
    public Avatar finanaceAvatar;
    public GameObject financeSilhouetteAvatar;
    public GameObject[] staffMoraleStates;
    public Text moodText;
    public GameObject moodUpImg;
    public GameObject moodDownImg;
    public GameObject moodLevelImg;
    public Text financialHealth;
    public Text rating;
    public Text initialWageBudget;
    public Text wageBudgetCapStr;
    public Text weeklyWageBudget;
    public Text maxWageBudget;
    public Text annualWageBudget;
    public Text totalAvailableFundsBudget;
    public Text totalAnnualBudget;
    public Text playerWages;
    public Text staffWages;
    public Text totalWeeklyWages;
    public Text commitedAnnualBonusTitle;
    public Text commitedAnnualBonus;
    public Text projectedAnnualWage;
    public Text fundsSpent;
    public Text projectedAnnualSpend;
    public Text projectedSurplusDeficit;
    public Text transferFeeText;
    public GameObject[] showOnWageIncrease;
    public GameObject[] showOnFundsIncrease;
    public Button raiseFinancesBtn;
    /// <summary>
    /// Seconds left before the change arrows are hidden; 0 means no countdown is running.
    /// </summary>
    private float timeToRemoveArrows = 0f;
    /// <summary>
    /// Length of the arrow display in seconds, restarted after every move attempt.
    /// </summary>
    private const float timeToShowArrows = 2f;

    /// <summary>
    /// Only a manager-driven call refreshes the data and resets the arrows and button. Otherwise
    /// only the base transition runs.
    /// </summary>
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            UpdateFinanceData();

            // Clearing the timer along with hiding both arrow sets means a countdown left over
            // from an earlier visit cannot fire later.
            this.timeToRemoveArrows = 0f;

            if (showOnWageIncrease != null)
            {
                for (int i = 0; i < showOnWageIncrease.Length; i++)
                {
                    showOnWageIncrease[i].gameObject.SetActive(false);
                }
            }
            if (showOnFundsIncrease != null)
            {
                for (int i = 0; i < showOnFundsIncrease.Length; i++)
                {
                    showOnFundsIncrease[i].gameObject.SetActive(false);
                }
            }

            if (this.raiseFinancesBtn != null)
            {
                System.DateTime currentDate = DateManager.GetDate();
                // The button is blocked from 1 May through 8 June inclusive: month 5 covers all of
                // May, and days below 9 in June cover 1 to 8 June. From 9 June it is available
                // again. Landscape layouts hide the button entirely, while other layouts keep it
                // visible but not interactable.
                if (currentDate.Month == 5 || (currentDate.Month == 6 && currentDate.Day < 9))
                {
                    if (DataManager.IsLandscape())
                        this.raiseFinancesBtn.gameObject.SetActive(false);
                    else
                        this.raiseFinancesBtn.interactable = false;
                }
                else
                {
                    if (DataManager.IsLandscape())
                        this.raiseFinancesBtn.gameObject.SetActive(true);
                    else
                        this.raiseFinancesBtn.interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// The countdown only runs while the timer is positive. When it crosses zero, both arrow sets
    /// are hidden and the timer is pinned at 0, so this block runs once per move.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (this.timeToRemoveArrows > 0f)
        {
            this.timeToRemoveArrows -= Time.deltaTime;
            if (this.timeToRemoveArrows <= 0f)
            {
                if (showOnWageIncrease != null)
                {
                    for (int i = 0; i < showOnWageIncrease.Length; i++)
                    {
                        showOnWageIncrease[i].gameObject.SetActive(false);
                    }
                }
                if (showOnFundsIncrease != null)
                {
                    for (int i = 0; i < showOnFundsIncrease.Length; i++)
                    {
                        showOnFundsIncrease[i].gameObject.SetActive(false);
                    }
                }
                this.timeToRemoveArrows = 0f;
            }
        }
    }

    /// <summary>
    /// Redraws every label from the current club's finance and staff controllers. It does nothing
    /// when there is no club, leaving the previous text in place.
    /// </summary>
    void UpdateFinanceData()
    {
        Club myClub = GameController.Instance.GetMyClub();

        if (myClub != null)
        {
            this.clubBadge.SetBadge(myClub);
            this.clubName.text = myClub.ClubName;
            this.stadiumName.text = myClub.GetGroundName();
            this.boardAvatar.SetFromSeed(Avatar.GetSeedForBoard(myClub));

            // With no commercial manager, the silhouette stands in for the finance avatar. Each of
            // the two visuals is optional and null-checked separately.
            Staff commercialManager = myClub.GetStaffMember(StaffType.CommercialManager);
            if (commercialManager != null)
            {
                if (this.finanaceAvatar != null)
                {
                    this.finanaceAvatar.gameObject.SetActive(true);
                    this.finanaceAvatar.SetFromSeed(commercialManager._avatarID);
                }
                if (this.financeSilhouetteAvatar != null)
                {
                    this.financeSilhouetteAvatar.SetActive(false);
                }
            }
            else
            {
                if (this.finanaceAvatar != null)
                {
                    this.finanaceAvatar.gameObject.SetActive(false);
                }
                if (this.financeSilhouetteAvatar != null)
                {
                    this.financeSilhouetteAvatar.SetActive(true);
                }
            }

            // Uses the same rule as the board panel: the morale state indexes staffMoraleStates
            // and only that entry stays active, provided the array is long enough.
            Utils.MoraleState moraleState = Utils.GetMoraleState(DataManager.Instance.CurrentUser.BoardMorale);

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


            // One of three mood images is shown according to the sign of the board morale change:
            // up, down, or level for zero.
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

            // Transfer money already committed, derived as the full budget minus what remains.
            int surplussBudget = myClub._financeController.TransferBudget - myClub._financeController.GetRemainingTransferBudget(true);

            // Projected spend for the year is funds spent plus projected annual wages plus the
            // end-of-season bonus. For example, 3,000,000 + 20,000,000 + 1,000,000 = 24,000,000.
            int projectedAnnualSpend = surplussBudget + myClub._financeController.GetProjectedAnnualWage() + myClub._financeController.GetEndOfSeasoRewardBonus();

            this.moodText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.MoodWMorale, Utils.GetMoraleString(DataManager.Instance.CurrentUser.BoardMorale));

            this.financialHealth.text = myClub._financeController.GetFinancialHealthString();
            this.rating.text = myClub._financeController.GetFinancialConfidence().ToString();

            this.initialWageBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetInitialWeeklyWageBudget());
            this.wageBudgetCapStr.text = myClub._financeController.GetWageCapMultiplierText();
            this.weeklyWageBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetWeeklyWageBudget());
            // The maximum weekly wage budget is the initial weekly budget times the cap
            // multiplier, truncated to int. For example, 100,000 × 1.5 = 150,000.
            this.maxWageBudget.text = Utils.GetFormattedCurrency((int)((float)myClub._financeController.GetInitialWeeklyWageBudget() * myClub._financeController.GetWageCapMultiplier()));
            this.annualWageBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetTotalWageBudget());
            this.totalAvailableFundsBudget.text = Utils.GetFormattedCurrency(myClub._financeController.TransferBudget);
            // The total annual budget combines the annual wage budget with the full transfer
            // budget, not the remaining one.
            this.totalAnnualBudget.text = Utils.GetFormattedCurrency(myClub._financeController.GetTotalWageBudget() + myClub._financeController.TransferBudget);
            this.playerWages.text = Utils.GetFormattedCurrency(myClub._financeController.GetTotalPlayerWageBill(true));
            this.staffWages.text = Utils.GetFormattedCurrency(myClub._staffController.GetTotalStaffWage());
            this.totalWeeklyWages.text = Utils.GetFormattedCurrency(myClub._financeController.GetTotalWageBill(true));

            // hittingTargetBonus is a fraction. Multiplying by 100 and truncating gives, for
            // example, 0.1 → 10 for the title text.
            this.commitedAnnualBonusTitle.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ComittededBonusPercentage, ((int)(DataManager.Instance.CurrentUser.hittingTargetBonus * 100f)).ToString());
            this.commitedAnnualBonus.text = Utils.GetFormattedCurrency(myClub._financeController.GetEndOfSeasoRewardBonus());

            this.projectedAnnualWage.text = Utils.GetFormattedCurrency(myClub._financeController.GetProjectedAnnualWage());

            this.fundsSpent.text = Utils.GetFormattedCurrency(surplussBudget);
            this.projectedAnnualSpend.text = Utils.GetFormattedCurrency(projectedAnnualSpend);

			// Surplus is the wage budget plus the transfer budget minus projected spend. For
			// example, 25,000,000 + 10,000,000 − 24,000,000 = 11,000,000, shown in black. A
			// negative result is shown in red, and zero counts as a surplus.
			int projectedSurplus = myClub._financeController.GetTotalWageBudget() + myClub._financeController.TransferBudget - projectedAnnualSpend;

            this.projectedSurplusDeficit.text = Utils.GetFormattedCurrency(projectedSurplus);
            if (projectedSurplus >= 0)
            {
                this.projectedSurplusDeficit.color = Color.black;
            }
            else
            {
                this.projectedSurplusDeficit.color = Color.red;
            }

            float percentage = FinanceController.GetFinancialHealthModifier(FinanceController.FinancialHealthMod.TransferReinvest, myClub);
            percentage *= 100f;
            this.transferFeeText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoardAllowPerOfTransferFee, (int)percentage);
        }
    }

    /// <summary>
    /// Moves one step of money from transfer funds into the wage budget. The weekly step is 5% of
    /// the initial weekly wage budget, and the amount taken from transfer funds is that step times
    /// 52. For example, an initial weekly budget of 100,000 gives a 5,000 weekly step and a 260,000
    /// annual transfer.
    /// </summary>
    public void OnMoveToWageBudget()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            float percentage = myClub._financeController.GetInitialWeeklyWageBudget() * 0.05f;

            float annualTotal = percentage * 52f;

			float maxWageBudget = myClub._financeController.GetInitialWeeklyWageBudget() * myClub._financeController.GetWageCapMultiplier();
            float availableFunds = myClub._financeController.GetRemainingTransferBudget(true);

			// The move happens only if the raised weekly budget stays within the cap and the
			// remaining transfer budget covers the whole annual amount. For example, 148,000 +
			// 5,000 against a cap of 150,000 is refused. Even when refused, the panel still
			// redraws, shows the wage arrows and restarts the timer.
			if (myClub._financeController.GetWeeklyWageBudget() + percentage <= maxWageBudget && availableFunds - annualTotal >= 0)
            {
                // The cast drops any fraction of the annual amount before it is transferred.
                myClub._financeController.TransferToWageBudget((int)annualTotal, false);
            }

            UpdateFinanceData();

            // Only the arrows for the latest direction are shown: wage arrows on and fund arrows
            // off.
            if (showOnWageIncrease != null)
            {
                for (int i = 0; i < showOnWageIncrease.Length; i++)
                {
                    showOnWageIncrease[i].gameObject.SetActive(true);
                }
            }
            if (showOnFundsIncrease != null)
            {
                for (int i = 0; i < showOnFundsIncrease.Length; i++)
                {
                    showOnFundsIncrease[i].gameObject.SetActive(false);
                }
            }

			// Budgets are checked after every attempt, whether or not money moved. The timer is
			// set last so Update hides the arrows two seconds later.
			myClub.CheckBudgets (false);
            this.timeToRemoveArrows = timeToShowArrows;
        }
    }

    /// <summary>
    /// Moves one step back from the wage budget into transfer funds, using the same 5% weekly step
    /// and ×52 annual amount as OnMoveToWageBudget.
    /// </summary>
    public void OnMoveToAvailableFunds()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            float percentage = myClub._financeController.GetInitialWeeklyWageBudget() * 0.05f;

            float annualTotal = percentage * 52f;

            // The move is allowed only if the lowered weekly budget still covers the current total
            // wage bill. For example, a budget of 120,000 minus a 5,000 step gives 115,000, which
            // is below a bill of 116,000, so the move is refused. No cap or remaining-funds check
            // applies in this direction.
            if (myClub._financeController.GetWeeklyWageBudget() - percentage >= myClub._financeController.GetTotalWageBill(true))
            {
                myClub._financeController.WageToTransferBudget((int)annualTotal);
            }

            UpdateFinanceData();

            if (showOnWageIncrease != null)
            {
                for (int i = 0; i < showOnWageIncrease.Length; i++)
                {
                    showOnWageIncrease[i].gameObject.SetActive(false);
                }
            }
            // Fund arrows are shown and wage arrows hidden, the reverse of OnMoveToWageBudget.
            if (showOnFundsIncrease != null)
            {
                for (int i = 0; i < showOnFundsIncrease.Length; i++)
                {
                    showOnFundsIncrease[i].gameObject.SetActive(true);
                }
            }

			myClub.CheckBudgets (false);
            this.timeToRemoveArrows = timeToShowArrows;
        }
    }

    /// <summary>
    /// Does nothing without a club. Otherwise it shows the talk-to-board intro ticker-tape entry,
    /// just as the board panel's MeetTheBoard does.
    /// </summary>
    public void OnMeetTheBoard()
    {
        Club myClub = GameController.Instance.GetMyClub();

        if (myClub == null)
        {
            return;
        }

        PanelManager.Instance.ShowTickerTapeMessage(myClub, TickerTapeEntry.TickerTapePanelType.TalkToBoardIntro, null, I2.Loc.ScriptLocalization.ButtonOkay);
    }
}
