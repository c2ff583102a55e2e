/*
 * Runs the contract talks between the user's club and the agent of a player or staff member, both
 * for renewals of people already at the club and for offers to people from elsewhere. One of the
 * Set methods picks who is being negotiated with. BringIn then sets the opening wage, term,
 * signing fee and the term range the agent accepts, and SetState drives a small state machine
 * whose lines Update types out letter by letter. The wage, term and signing-fee buttons edit
 * shared fields that every later check reads. OnAccept sends the current package to
 * ProcessContractOffer for renewals or to ProcessOffer for new signings; each grades the
 * whole-term package against the agent's scaled fee and then moves to the next stage, hires or
 * extends the contract, or hands a budget block to the board.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class StaffRenewContractPopUp : BasePanel
{
    /// <summary>
    /// Dialog stages. Each value chosen in SetState fixes the agent's line and which buttons show,
    /// and in finalOffer, ultimatum and ultimatumThreshold the next submission is accepted
    /// outright.
    /// </summary>
    private enum WageOfferState
    {
        agentIntro,
        otherBidsIntro,
        makeInitialOffer,
        consideringBids,
        improveWageOffer,
        improveSignOnFeeOffer,
        increaseTerm,
        decreaseTerm,
        finalOffer,
        ultimatum,
        ultimatumThreshold,
        feeAgreed,
    }

    /// <summary>
    /// Verdicts from WillStaffAcceptOffer and WillPlayerAcceptOffer, which ProcessOffer maps onto
    /// dialog stages, mail and hiring.
    /// </summary>
    private enum FreeAgentBidResponse
    {
        None,
        RejectOffer,
        RejectOfferForOtherBids,
        RejectOfferThreshold,
        ConsideringOffer,
        ImproveWageOffer,
        ImproveSignOnFeeOffer,
        TermTooShort,
        TermTooLong,
        FinalOffer,
        AcceptOffer,
        BoardBlockOffer,
        StaffPositionFilled
    }

    /// <summary>
    /// Seconds per typed letter, so about 67 letters appear each second; Update also uses it to
    /// time the end of the intro.
    /// </summary>
    private const float timeToNextLetter = 0.015f;

    public Text titleText;
    public Text availableWage;
    public Text memberName;
    public Text memberInterestText;
    public Text memberDetailsText1;
    public Text memberDetailsText2;

    public Text wageOffer;
    public Text signingFeeOffer;
    public Text termOffer;

    /// <summary>
    /// Each Set method fills one of these two and nulls the other, and branches below test staff
    /// first.
    /// </summary>
    Staff staff;
    Player player;
    /// <summary>
    /// Weekly wage being offered. It may sit off the 50 grid, so GetActualWageOffer rounds it
    /// whenever it is shown, checked or sent.
    /// </summary>
    int wage;
    /// <summary>
    /// Opening wage: the current wage for own-club members, otherwise the board's recommendation
    /// for staff or the club's wage estimate for players.
    /// </summary>
    int startingWage;
    int minWage;
    /// <summary>
    /// Ceiling for IncreaseWage, set in BringIn to four times the larger of the opening wage and
    /// the agent's minimum demand.
    /// </summary>
    int maxWage;
    /// <summary>
    /// One-off signing fee. ForceSigningOnFeeToMinimum keeps it at or above 5% of the whole-term
    /// wage after every edit.
    /// </summary>
    int signingOnFeeAmount;
    int term;
    /// <summary>
    /// Term the agent suggests. The intro stages quote this value even after the user has changed
    /// term.
    /// </summary>
    int startingTerm;
    int minTerm;
    int maxTerm;
    /// <summary>
    /// Term range the agent accepts, set by SetDesiredTerms. It differs from minTerm and maxTerm,
    /// which only bound the term buttons.
    /// </summary>
    int minDesiredTerm;
    int maxDesiredTerm;
    /// <summary>
    /// Set by SetStaffMember and SetPlayer from the market's last recorded bid; passed to the hire
    /// call and the transfer mail.
    /// </summary>
    int fee;
    /// <summary>
    /// Seconds since the current line started typing; StartTickerTape resets it.
    /// </summary>
    float timeOnScreen;
    string displayText;
    /// <summary>
    /// Stage last entered through SetState. The accept checks read it, so a closing stage must
    /// already be set before the next submission.
    /// </summary>
    WageOfferState currentState;
    /// <summary>
    /// Counts rounds that ended as a plain failed bid asking for more wage or signing fee; BringIn
    /// resets it.
    /// </summary>
    int rejections;

    public Avatar avatar;
    public Text avatarText;
    public Text avatarName;

    public GameObject decreaseWageBtn;
    public GameObject increaseWageBtn;

    public GameObject decreaseSigningFeeBtn;
    public GameObject increaseSigningFeeBtn;

    public GameObject decreaseTermBtn;
    public GameObject increaseTermBtn;

    public GameObject backBtn;
    public Text backBtnText;
    public GameObject acceptBtn;
    public Text acceptBtnText;

    public NotificationPopUp notification;
    public HomeScreen_Panel homeScreen;

    public Text annualWage;
    public Text agentsFee;
    public Text signingFee;
    public Text year1Cost;
    public Text totalContractCost;
    public Text contractExpiryText;

    public Text signingFeeFunds;

    //morale fields
    public GameObject[] moraleStates;
    public Text moraleText;

    /// <summary>
    /// Targets the holder of the given role at the user's club, so the talks run as a renewal. fee
    /// keeps whatever value it already had.
    /// </summary>
    public void SetStaffType(StaffType newStaffType)
    {
        Club myClub = GameController.Instance.GetMyClub();

        staff = myClub.GetStaffMember(newStaffType);
        player = null;
    }

    /// <summary>
    /// Targets a staff member on the market; fee becomes the last bid recorded for them.
    /// </summary>
    public void SetStaffMember(Staff newStaffMember, int compensationFee = 0)
    {
        fee = StaffTransferMarket.GetLastPlayerBidAmount(newStaffMember);

        staff = newStaffMember;
        player = null;
    }

    /// <summary>
    /// Player counterpart of SetStaffMember, reading the player market's last bid into fee.
    /// </summary>
    public void SetPlayer(Player newplayer, int transferFee = 0)
    {
        fee = TransferMarket.GetLastPlayerBidAmount(newplayer);

        staff = null;
        player = newplayer;
    }

    /// <summary>
    /// Rebuilds the whole negotiation each time the panel manager brings the panel in. A call with
    /// calledByManager false runs only the base behaviour and leaves earlier fields and the stage
    /// as they were.
    /// </summary>
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club club = GameController.Instance.GetMyClub();

            if (availableWage)
            {
                availableWage.text = Utils.StringFormat(ScriptLocalization.AvailableWages, Utils.GetFormattedCurrency(GameController.Instance.GetMyClub()._financeController.GetRemainingWageBudget()));
            }

            if (signingFeeFunds != null)
            {
                signingFeeFunds.text = Utils.StringFormat(ScriptLocalization.AvailableFundsAmount, Utils.GetFormattedCurrency(club._financeController.GetRemainingTransferBudget()));
            }

            // This must run before the first SetState, because the term checks in every later
            // stage read minDesiredTerm and maxDesiredTerm.
            SetDesiredTerms();

            if (staff != null)
            {            
                int minimumAgentWage = 0;
                int startingAgentsFee = 0;
                // For staff aged 21 or younger this involves a random roll, so the suggested term
                // can differ between openings for the same person.
                startingTerm = GetRandomAgentTerm(staff);
                avatar.SetFromSeed(Utils.GetAgentAvatar(staff));
                avatarName.text = Utils.GetAgentName(staff);

                if (memberName != null)
                {
                    memberName.text = staff.Name;
                }

                startingWage = 0;
                // Renewal path: the talks start from what the member earns now.
                if (staff.GetClub() == club && club != null)
                {
                    startingWage = staff.Wage;

                    // This board figure is shown only when the current wage is at or below the
                    // agent's minimum; otherwise the minimum itself is quoted as the
                    // recommendation.
                    float initialBoardOffer = Utils.RoundToSignificantFigure(FinanceController.GetBoardRecommendWageForStaff(staff));

                    staff.GetNewMinimumAndAgentDemands(club, out minimumAgentWage, out startingAgentsFee);

                    agentDemandsText = Utils.StringFormat(ScriptLocalization.ToAgreeNewDeal, Utils.GetFormattedCurrency(minimumAgentWage), startingTerm);
                    if (memberDetailsText1 != null && memberDetailsText2 != null)
                    {
                        memberDetailsText1.text = agentDemandsText;

                        // For example, a current wage of 2,000 against a minimum demand of 1,500
                        // quotes 1,500, while a current wage of 1,200 against the same demand
                        // quotes the board figure.
                        if (startingWage > minimumAgentWage)
                        {
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)Utils.RoundToSignificantFigure(minimumAgentWage)));
                        }
                        else
                        {                            
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)initialBoardOffer));                            
                        }
                    }

                    if (titleText != null)
                    {
                        titleText.text = ScriptLocalization.ContractExtensionOffer;
                    }
                }
                else
                {
                    // New-signing path: the talks open at the board's recommended wage rather than
                    // at anything the person earns now.
                    startingWage = (int)Utils.RoundToSignificantFigure(FinanceController.GetBoardRecommendWageForStaff(staff));

                    staff.GetNewMinimumAndAgentDemands(club, out minimumAgentWage, out startingAgentsFee);

                    agentDemandsText = Utils.StringFormat(ScriptLocalization.AgentWageDemand, Utils.GetFormattedCurrency(minimumAgentWage), startingTerm);

                    if (memberDetailsText1 != null && memberDetailsText2 != null)
                    {
                        memberDetailsText1.text = agentDemandsText;

                        if (startingWage > minimumAgentWage)
                        {
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)Utils.RoundToSignificantFigure(minimumAgentWage)));
                        }
                        else
                        {
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)Utils.RoundToSignificantFigure(startingWage)));
                        }
                    }

                    // Rival bids also change the opening stage to otherBidsIntro at the end of
                    // BringIn.
                    if (StaffTransferMarket.HasOfferBeenMadeForStaffMember(staff))
                    {
                        agentDemandsText += " ";
                        agentDemandsText += Utils.StringFormat(ScriptLocalization.RecivedOtherBids, staff.Name);
                    }

                    if (titleText != null)
                    {
                        titleText.text = ScriptLocalization.Contract_Offer;
                    }
                }

                if (wageOffer != null)
                {
                    wage = startingWage;
                    startingAgentsFee = (int)Utils.RoundToSignificantFigure(wage / 2);
                    // For example, an opening wage of 1,000 with a minimum demand of 1,500 gives a
                    // ceiling of 6,000 before rounding.
                    maxWage = Mathf.Max((wage * 4), (minimumAgentWage * 4));
                    maxWage = (int)Utils.RoundToSignificantFigure(maxWage);
                    UpdateWageText();
                }

                if (termOffer != null)
                {
                    minTerm = 1;
                    // A promoted assistant manager can only be offered one year, which matches
                    // maxDesiredTerm in SetDesiredTerms.
                    if (staff.Position == StaffType.AssistantManager && DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
                    {
                        maxTerm = 1;
                    }
                    else
                    {
                        maxTerm = 5;
                    }

                    // A suggested term outside 1..maxTerm is pulled inside it; for example, a
                    // suggested 2 becomes 1 for a promoted assistant manager.
                    term = Mathf.Clamp(startingTerm, minTerm, maxTerm);

                    UpdateTermText();
                }

                // The opening signing fee is 10% of the whole-term wage: 1,000 a week over 3 years
                // gives 1,000 × 52 × 3 × 0.1 = 15,600 before significant-figure rounding. It
                // depends on both wage and term, so it must come after both are final.
                signingOnFeeAmount = (int)Utils.RoundToSignificantFigure((wage * 52 * term) * 0.1f);

                // Lifts the fee to the 5% floor if rounding left it below, and refreshes the fee
                // label and the cost summary.
                ForceSigningOnFeeToMinimum();
            }
            else if (player != null)
            {
                int minimumAgentWage = 0;
                int startingAgentsFee = 0;
                startingTerm = GetRandomAgentTerm(player);
                avatar.SetFromSeed(Utils.GetAgentAvatar(player));
                avatarName.text = Utils.GetAgentName(player);

                if (memberName != null)
                {
                    memberName.text = player.PlayerName;
                }

                startingWage = 0;
                // A player out on loan from the club also counts as a renewal, matching the
                // routing in OnAccept.
                if (player.GetClub() == club || (club != null && club._squadController.IsLoanedOutFromThisClub(player)))
                {
                    startingWage = player.Wage;
                    player.GetNewMinimumAndAgentDemands(club, out minimumAgentWage, out startingAgentsFee);

                    agentDemandsText = Utils.StringFormat(ScriptLocalization.ToAgreeNewDeal, Utils.GetFormattedCurrency(minimumAgentWage), startingTerm);
                    if (memberDetailsText1 != null && memberDetailsText2 != null)
                    {
                        memberDetailsText1.text = agentDemandsText;

                        if (startingWage > minimumAgentWage)
                        {
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)Utils.RoundToSignificantFigure(minimumAgentWage)));
                        }
                        else
                        {                            
                            // For players the fallback recommendation is the club's wage estimate
                            // rather than a board figure.
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)Utils.RoundToSignificantFigure(player.GetWageEstimateForClub(club))));
                        }
                    }

                    if (titleText != null)
                    {
                        titleText.text = ScriptLocalization.ContractExtensionOffer;
                    }
                }
                else
                {
                    // The player's wage estimate for this club, rounded, is the opening figure for
                    // a new signing.
                    startingWage = (int)Utils.RoundToSignificantFigure(player.GetWageEstimateForClub(club));
                    player.GetNewMinimumAndAgentDemands(club, out minimumAgentWage, out startingAgentsFee);

                    agentDemandsText = Utils.StringFormat(ScriptLocalization.AgentWageDemand, Utils.GetFormattedCurrency(minimumAgentWage), startingTerm);
                    if (memberDetailsText1 != null && memberDetailsText2 != null)
                    {
                        memberDetailsText1.text = agentDemandsText;

                        if (startingWage > minimumAgentWage)
                        {
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)Utils.RoundToSignificantFigure(minimumAgentWage)));
                        }
                        else
                        {
                            memberDetailsText2.text = Utils.StringFormat(ScriptLocalization.BoardRecommendedOffer, Utils.GetFormattedCurrency((int)Utils.RoundToSignificantFigure(startingWage)));
                        }
                    }
                    
                    if (TransferMarket.HasOfferBeenMadeForPlayer(player))
                    {
                        agentDemandsText += " ";
                        agentDemandsText += Utils.StringFormat(ScriptLocalization.RecivedOtherBids, player.PlayerName);
                    }

                    if (titleText != null)
                    {                        
                        titleText.text = ScriptLocalization.Contract_Offer;
                    }
                }

                if (wageOffer != null)
                {
                    wage = startingWage;
                    startingAgentsFee = (int)((float)wage / 2);
                    maxWage = Mathf.Max((wage * 4), (minimumAgentWage * 4));
                    maxWage = (int)Utils.RoundToSignificantFigure(maxWage);
                    UpdateWageText();
                }

                if (termOffer != null)
                {
                    minTerm = 1;
                    // Players can always be offered up to five years here, with no cap for a
                    // promoted role.
                    maxTerm = 5;
                    term = Mathf.Clamp(startingTerm, minTerm, maxTerm);

                    UpdateTermText();
                }

                signingOnFeeAmount = (int)Utils.RoundToSignificantFigure((wage * 52 * term) * 0.1f);

                ForceSigningOnFeeToMinimum();
            }

            // Shows the agent's confidence before the first line is typed.
            UpdateAgentMorale();

            rejections = 0;

            // Any earlier bid from another club opens on the stage that states the demands and
            // mentions the rival bids at once. Otherwise the agent intro plays and moves on by
            // itself.
            if ((staff != null && StaffTransferMarket.HasOfferBeenMadeForStaffMember(staff)) ||
                (player != null && TransferMarket.HasOfferBeenMadeForPlayer(player)))
            {
                SetState(WageOfferState.otherBidsIntro);
            }
            else
            {
                SetState(WageOfferState.agentIntro);
            }
        }
    }

    /// <summary>
    /// Lights the one morale indicator that matches the agent's confidence band and hides the rest.
    /// With neither subject set, it shows the Okay band.
    /// </summary>
    private void UpdateAgentMorale()
    {
        Utils.MoraleState moraleState = Utils.MoraleState.Okay;

        if (staff != null)
        {
            moraleState = Utils.GetMoraleState(Utils.GetAgentConfidenceInYou(staff));
            float confid = Utils.GetAgentConfidenceInYou(staff);
        }
        else if (player != null)
        {
            moraleState = Utils.GetMoraleState(Utils.GetAgentConfidenceInYou(player));
            float confid = Utils.GetAgentConfidenceInYou(player);
        }

    // The enum value is used as an index, so the array must follow MoraleState's order. If the
    // array is too short, nothing changes.
    if (moraleStates != null && moraleStates.Length > (int)moraleState)
        {
            for (int i = 0; i < moraleStates.Length; ++i)
            {
                if ((int)moraleState == i)
                {
                    moraleStates[i].SetActive(true);
                }
                else
                {
                    moraleStates[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Enters a dialog stage: sets the agent's line, which buttons show and their captions, and for
    /// the closing stages rewrites the package itself. currentState is assigned only after the
    /// branch runs, so code inside a branch still sees the previous stage.
    /// </summary>
    private void SetState(WageOfferState newState)
    {
        if (newState == WageOfferState.agentIntro)
        {
            int confidence = 0;
            if (player != null)
            {
                confidence = Utils.GetAgentConfidenceInYou(player);
            }
            else if (staff != null)
            {
                confidence = Utils.GetAgentConfidenceInYou(staff);
            }

            // For example, confidence 61 gives the high text, 50 the medium text, and exactly 40
            // the low text.
            if (confidence > 60)
            {
                displayText = ScriptLocalization.StaffContractIntroConfHigh;
            }
            else if (confidence > 40)
            {
                displayText = ScriptLocalization.StaffContractIntroConfMed;
            }
            else
            {
                displayText = ScriptLocalization.StaffContractIntroConfLow;
            }

            // Every control is hidden because Update moves to makeInitialOffer on its own once the
            // line has been read.
            decreaseWageBtn.SetActive(false);
            increaseWageBtn.SetActive(false);

            decreaseTermBtn.SetActive(false);
            increaseTermBtn.SetActive(false);

            decreaseSigningFeeBtn.SetActive(false);
            increaseSigningFeeBtn.SetActive(false);

            backBtn.SetActive(false);

            acceptBtn.SetActive(false);
        }
        else if (newState == WageOfferState.otherBidsIntro)
        {
            // Unlike agentIntro, this stage does not advance by itself, and all controls are live
            // at once.
            Club club = GameController.Instance.GetMyClub();

            displayText = Utils.StringFormat(ScriptLocalization.AgentOtherBidsIntro);
            displayText += " ";

            int minAnnualWageBill = 0;
            int year;
            int agentWeeklyFee;
            int minAgentWeeklyFee;

            if (staff != null)
            {
                year = startingTerm;

                staff.GetNewMinimumAndAgentDemands(club, out minAnnualWageBill, out minAgentWeeklyFee);

                // This is 10% of the minimum wage over the whole suggested term, the same formula
                // as the opening signing fee: 1,000 a week over 2 years gives 10,400 before
                // rounding.
                agentWeeklyFee = (int)Utils.RoundToSignificantFigure(minAnnualWageBill * (year * 52) * 0.1f);

                displayText += Utils.StringFormat(ScriptLocalization.StaffContractIntro, Utils.GetFormattedCurrency(minAnnualWageBill), year, (Utils.GetFormattedCurrency(agentWeeklyFee)));

                displayText += " ";
                displayText += Utils.StringFormat(ScriptLocalization.RecivedOtherBids, staff.Name);
            }
            else if (player != null)
            {
                year = startingTerm;

                player.GetNewMinimumAndAgentDemands(club, out minAnnualWageBill, out minAgentWeeklyFee);

                agentWeeklyFee = (int)Utils.RoundToSignificantFigure(minAnnualWageBill * (year * 52) * 0.1f);

                displayText += Utils.StringFormat(ScriptLocalization.StaffContractIntro, Utils.GetFormattedCurrency(minAnnualWageBill), year, (Utils.GetFormattedCurrency(agentWeeklyFee)));

                displayText += " ";
                displayText += Utils.StringFormat(ScriptLocalization.RecivedOtherBids, player.PlayerName);
            }

            decreaseWageBtn.SetActive(true);
            increaseWageBtn.SetActive(true);

            decreaseTermBtn.SetActive(true);
            increaseTermBtn.SetActive(true);

            decreaseSigningFeeBtn.SetActive(true);
            increaseSigningFeeBtn.SetActive(true);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.No_Thanks;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.SubmitOffer;
        }
        else if (newState == WageOfferState.makeInitialOffer)
        {
            // Quotes the minimum weekly wage, the suggested term and 10% of the whole-term minimum
            // wage, then opens every control for the first submission.
            Club club = GameController.Instance.GetMyClub();

            int minAnnualWageBill = 0;
            int year;
            int agentWeeklyFee;
            int minAgentWeeklyFee;

            if (staff != null)
            {
                year = startingTerm;

                staff.GetNewMinimumAndAgentDemands(club, out minAnnualWageBill, out minAgentWeeklyFee);

                agentWeeklyFee = (int)Utils.RoundToSignificantFigure(minAnnualWageBill * (year * 52) * 0.1f);

                displayText = Utils.StringFormat(ScriptLocalization.StaffContractIntro, Utils.GetFormattedCurrency(minAnnualWageBill), year, Utils.GetFormattedCurrency(agentWeeklyFee));
            }
            else if (player != null)
            {
                year = startingTerm;

                player.GetNewMinimumAndAgentDemands(club, out minAnnualWageBill, out minAgentWeeklyFee);

                agentWeeklyFee = (int)Utils.RoundToSignificantFigure(minAnnualWageBill * (year * 52) * 0.1f);

                displayText = Utils.StringFormat(ScriptLocalization.StaffContractIntro, Utils.GetFormattedCurrency(minAnnualWageBill), year, Utils.GetFormattedCurrency(agentWeeklyFee));
            }

            decreaseWageBtn.SetActive(true);
            increaseWageBtn.SetActive(true);

            decreaseTermBtn.SetActive(true);
            increaseTermBtn.SetActive(true);

            decreaseSigningFeeBtn.SetActive(true);
            increaseSigningFeeBtn.SetActive(true);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.No_Thanks;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.SubmitOffer;
        }
        else if (newState == WageOfferState.consideringBids)
        {
            // Shown after an offer is lodged on the market. Only the accept button remains,
            // reading Okay, and OnAccept then returns to the home screen.
            displayText = Utils.StringFormat(ScriptLocalization.ThanksForOfferReview);

            decreaseWageBtn.SetActive(false);
            increaseWageBtn.SetActive(false);

            decreaseTermBtn.SetActive(false);
            increaseTermBtn.SetActive(false);

            decreaseSigningFeeBtn.SetActive(false);
            increaseSigningFeeBtn.SetActive(false);

            backBtn.SetActive(false);

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.ButtonOkay;
        }
        else if (newState == WageOfferState.improveWageOffer)
        {
            // improveWageOffer, improveSignOnFeeOffer, increaseTerm and decreaseTerm differ only
            // in the line shown; each leaves every control open for another submission.
            displayText = Utils.StringFormat(ScriptLocalization.ThanksOfferRejected);

            decreaseWageBtn.SetActive(true);
            increaseWageBtn.SetActive(true);

            decreaseTermBtn.SetActive(true);
            increaseTermBtn.SetActive(true);

            decreaseSigningFeeBtn.SetActive(true);
            increaseSigningFeeBtn.SetActive(true);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.No_Thanks;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.SubmitOffer;
        }
        else if (newState == WageOfferState.improveSignOnFeeOffer)
        {
            displayText = Utils.StringFormat(ScriptLocalization.ThanksSignOnFeeOfferRejected);

            decreaseWageBtn.SetActive(true);
            increaseWageBtn.SetActive(true);

            decreaseTermBtn.SetActive(true);
            increaseTermBtn.SetActive(true);

            decreaseSigningFeeBtn.SetActive(true);
            increaseSigningFeeBtn.SetActive(true);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.No_Thanks;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.SubmitOffer;
        }
        else if (newState == WageOfferState.increaseTerm)
        {
            // The term quoted back is the one just rejected.
            displayText = Utils.StringFormat(ScriptLocalization.StaffContractTermTooShort, term);

            decreaseWageBtn.SetActive(true);
            increaseWageBtn.SetActive(true);

            decreaseTermBtn.SetActive(true);
            increaseTermBtn.SetActive(true);

            decreaseSigningFeeBtn.SetActive(true);
            increaseSigningFeeBtn.SetActive(true);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.No_Thanks;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.SubmitOffer;
        }
        else if (newState == WageOfferState.decreaseTerm)
        {
            displayText = Utils.StringFormat(ScriptLocalization.StaffContractTermTooLong);

            decreaseWageBtn.SetActive(true);
            increaseWageBtn.SetActive(true);

            decreaseTermBtn.SetActive(true);
            increaseTermBtn.SetActive(true);

            decreaseSigningFeeBtn.SetActive(true);
            increaseSigningFeeBtn.SetActive(true);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.No_Thanks;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.SubmitOffer;
        }
        else if (newState == WageOfferState.finalOffer)
        {
            // The agent's counter-offer: the term is nudged one year toward the accepted range,
            // the wage is lifted to cover the scaled fee, and the controls are locked so the user
            // can only accept or pull out.
            Club club = GameController.Instance.GetMyClub();

            int minAnnualWageBill = 0;
            int agentFee = 0;

            if (staff != null)
            {
                staff.GetNewMinimumAndAgentDemands(club, out minAnnualWageBill, out agentFee);
            }
            else if (player != null)
            {
                player.GetNewMinimumAndAgentDemands(club, out minAnnualWageBill, out agentFee);
            }

            // This moves one step, not a full clamp: a 1-year offer against a minimum of 3 becomes
            // 2. It runs before the fee is scaled because the scale depends on term.
            if (term < minDesiredTerm)
            {
                term += 1;
                UpdateTermText();
            }

            if (term > maxDesiredTerm)
            {
                term -= 1;
                UpdateTermText();
            }

            // The scale factor is 0.75 plus 0.1 per year: 0.85 for 1 year, 1.05 for 3 years, 1.25
            // for 5 years. A fee of 1,000 over 3 years becomes 1,050.
            agentFee = (int)Utils.RoundToSignificantFigure(agentFee * (0.75f + (term * 0.1f)));
            agentFee = RoundWage(agentFee);

            // Mirrors the current wage around the agent's fee. A fee of 1,050 against a wage of
            // 1,000 gives 1,100; a wage of 1,200 would give 900, so 1,200 is kept by the check
            // below.
            int wageOffer = agentFee - wage + agentFee;

            if (wageOffer < wage)
            {
                wageOffer = wage;
            }

            wage = RoundWage(wageOffer);
            UpdateWageText();

            // What the agent wants over the whole term plus a 10% extra, compared next with the
            // wage over the term plus the current signing fee.
            int agentOfferedFeeAnnual = (agentFee) * (term * 52);
            int agentOfferdPaymentExtra = (int)Utils.RoundToSignificantFigure((agentOfferedFeeAnnual) * 0.1f);
            agentOfferedFeeAnnual += agentOfferdPaymentExtra;
            int actualPackageOffered = (wage * (term * 52)) + signingOnFeeAmount;

            if (actualPackageOffered < agentOfferedFeeAnnual)
            {
                // The shortfall spread over every week of the term becomes the weekly raise
                // needed.
                float minSigningOnEstimateIncrease = agentOfferedFeeAnnual - actualPackageOffered;
                minSigningOnEstimateIncrease = minSigningOnEstimateIncrease / (term * 52);

                if (minSigningOnEstimateIncrease > 0)
                {
                    // For example, a shortfall of 15,600 over 3 years is 100 a week, so a wage of
                    // 1,100 rises to about 1,200 after rounding.
                    int roundedWage = (int)Utils.RoundToSignificantFigure(wage + minSigningOnEstimateIncrease);
                    // If significant-figure rounding swallows the raise, one full interval is
                    // added so the counter-offer still goes up.
                    if (roundedWage == wage)
                    {
                        wage += (int)Utils.GetSignificantFigureInterval(wage + minSigningOnEstimateIncrease);
                    }
                    else
                    {
                        wage = roundedWage;
                    }                                                            
                }
            }

            UpdateWageText();

            // The signing fee itself is not recalculated here; it is only redisplayed with the new
            // wage and term.
            UpdateSigningFeeText();

            displayText = Utils.StringFormat(ScriptLocalization.AgentFinalOffer);

            decreaseWageBtn.SetActive(false);
            increaseWageBtn.SetActive(false);

            decreaseTermBtn.SetActive(false);
            increaseTermBtn.SetActive(false);

            decreaseSigningFeeBtn.SetActive(false);
            increaseSigningFeeBtn.SetActive(false);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.PullOut;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.Accept;            
        }
        else if (newState == WageOfferState.ultimatum || newState == WageOfferState.ultimatumThreshold)
        {
            // Both ultimatum stages put the agent's own terms on the table: the minimum wage on
            // the 50 grid, the term clamped into the accepted range, and a signing fee of 10% of
            // the whole-term wage.
            int minAnnualWageBill = 0;
            int agentFee = 0;


            if (staff != null)
            {
                staff.GetNewMinimumAndAgentDemands(GameController.Instance.GetMyClub(), out minAnnualWageBill, out agentFee);
            }
            else if (player != null)
            {
                player.GetNewMinimumAndAgentDemands(GameController.Instance.GetMyClub(), out minAnnualWageBill, out agentFee);
            }

            // The minimum demand is rounded to significant figures first and then to the 50 grid.
            minAnnualWageBill = (int)Utils.RoundToSignificantFigure(minAnnualWageBill);
            wage = RoundWage(minAnnualWageBill);
            UpdateWageText();

            // Unlike finalOffer, this clamps in one go: a term of 1 against a minimum of 3 becomes
            // 3.
            if (term < minDesiredTerm)
            {
                term = minDesiredTerm;
                UpdateTermText();
            }

            if (term > maxDesiredTerm)
            {
                term = maxDesiredTerm;
                UpdateTermText();
            }

            // Recomputed after wage and term are final so that the fee matches the forced package;
            // it can end up below what the user had offered.
            signingOnFeeAmount = (int)Utils.RoundToSignificantFigure((wage * 52 * term) * 0.1f);
            UpdateSigningFeeText();

            // The two stages share everything except the line shown.
            if (newState == WageOfferState.ultimatum)
            {
                displayText = Utils.StringFormat(ScriptLocalization.AgentUltimatum);
            }
            else
            {
                displayText = Utils.StringFormat(ScriptLocalization.AgentUltimatumThreshold);
            }

            decreaseWageBtn.SetActive(false);
            increaseWageBtn.SetActive(false);

            decreaseTermBtn.SetActive(false);
            increaseTermBtn.SetActive(false);

            decreaseSigningFeeBtn.SetActive(false);
            increaseSigningFeeBtn.SetActive(false);

            backBtn.SetActive(true);
            backBtnText.text = ScriptLocalization.PullOut;

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.Accept;
        }
        else if (newState == WageOfferState.feeAgreed)
        {
            // This stage is reached only once a deal is done, so the confidence boost and
            // refreshed morale reflect the finished deal.
            if (staff != null)
            {
                Utils.BoostAgentConfiedenceOnSuccessfulDeal(staff);
            }
            else if (player != null)
            {
                Utils.BoostAgentConfiedenceOnSuccessfulDeal(player);
            }
            UpdateAgentMorale();

            displayText = Utils.StringFormat(ScriptLocalization.GreatOfferAgreed);

            decreaseWageBtn.SetActive(false);
            increaseWageBtn.SetActive(false);

            decreaseTermBtn.SetActive(false);
            increaseTermBtn.SetActive(false);

            decreaseSigningFeeBtn.SetActive(false);
            increaseSigningFeeBtn.SetActive(false);

            backBtn.SetActive(false);

            acceptBtn.SetActive(true);
            acceptBtnText.text = ScriptLocalization.ButtonOkay;
        }

        currentState = newState;

        // Every stage change restarts the typed line from its first letter.
        StartTickerTape();
    }

    /// <summary>
    /// Restarts typing from zero and starts the avatar's speaking animation; UpdateDisplayedText
    /// stops the animation when the last letter appears.
    /// </summary>
    void StartTickerTape()
    {
        timeOnScreen = 0;
        UpdateDisplayedText();

        avatar.Speak(true);
    }

    /// <summary>
    /// Advances the typed text each frame. The only timed transition is out of agentIntro.
    /// </summary>
    public override void Update()
    {
        base.Update();

        timeOnScreen += Time.deltaTime;
        UpdateDisplayedText();

        switch (currentState)
        {
            case WageOfferState.agentIntro:
                // For example, a 200-letter intro takes 3 seconds to type, so the offer stage
                // opens after 5 seconds.
                if (timeOnScreen > (displayText.Length * timeToNextLetter) + 2)
                {
                    SetState(WageOfferState.makeInitialOffer);
                }
                break;
        }
    }

    /// <summary>
    /// Draws the typed part of displayText in the label's own colour and the rest in fully
    /// transparent black, so the hidden part still takes up its space in the label. On null or
    /// empty text it returns early and leaves the label unchanged.
    /// </summary>
    void UpdateDisplayedText()
    {
        if(displayText == null || displayText.Length == 0)
        {
            return;
        }

        // For example, after 0.3 seconds, 0.3 / 0.015 = 20 letters are visible.
        float lettersToShow = timeOnScreen / timeToNextLetter;

        int fullLength = displayText.Length;
        // Capping at the full length keeps Substring in range, and this is the point where the
        // avatar stops speaking.
        if (lettersToShow > fullLength)
        {
            lettersToShow = fullLength;
            avatar.Speak(false);
        }

        // The hidden count plus the visible count always equals the full length.
        int lettersMissing = fullLength - ((int)lettersToShow);

        // The visible count is truncated, so a partly typed letter stays hidden until its full
        // time has passed.
        avatarText.text = "<color=#" + Utils.ColorToHex(avatarText.color) + ">" + displayText.Substring(0, (int)lettersToShow) + "</color>";
        avatarText.text += "<color=#00000000>" + displayText.Substring((int)lettersToShow, lettersMissing) + "</color>";
    }

    void SetNewDisplayText(string newText)
    {
        displayText = newText;
    }

    /// <summary>
    /// Grades an offer to a staff member from outside the club. Budget and filled-role checks come
    /// first, then the forced accept of the closing stages, then the term range, and last the
    /// package as a share of what the agent wants. The package is built from the wage, term and
    /// signingOnFeeAmount fields, and the failed-bid branches also lower agent confidence.
    /// </summary>
    FreeAgentBidResponse WillStaffAcceptOffer(Staff staffMember, Club biddingClub, int wageOffer, int termOffer, int signingOnFee)
    {
        // The role counts as covered only if its holder has a real ID; a holder with StaffID -1
        // leaves it open.
        bool staffPositionCovered = false;
        Staff currentPositionHolder = biddingClub.GetStaffMember(staffMember.Position);
        if (currentPositionHolder != null && currentPositionHolder.StaffID != -1)
        {
            staffPositionCovered = true;
        }

        if (biddingClub != null)
        {
            //hard budget cap
            float boardGoodWillMargin = 1.25f;

            // Board cap: the whole new wage is added to the current bill and must stay within 125%
            // of the weekly wage budget. For example, a budget of 100,000 with a bill of 120,000
            // allows up to 5,000 more.
            float wageBudget = biddingClub._financeController.GetWeeklyWageBudget();
            wageBudget *= boardGoodWillMargin;
            if (biddingClub._financeController.GetTotalWageBill() + wageOffer > wageBudget)
            {
                return FreeAgentBidResponse.BoardBlockOffer;
            }
        }

        // This is checked after the budget, so a filled role that is also over budget reports the
        // budget block.
        if (staffPositionCovered)
        {            
            return FreeAgentBidResponse.StaffPositionFilled;
        }

        bool staffHasOtherOffers = StaffTransferMarket.HasOfferBeenMadeForStaffMember(staffMember);

        int minAnnualWageBill = 0;
        int minWeeklyAgentFee = 0;

        staffMember.GetNewMinimumAndAgentDemands(biddingClub, out minAnnualWageBill, out minWeeklyAgentFee);

        // The agent fee is scaled by term as in finalOffer and moved onto the 50 grid with a floor
        // of 50, so the wage ratio below never divides by zero.
        float agentOfferedWeeklyFee = (float)minWeeklyAgentFee;
        agentOfferedWeeklyFee = (int)Utils.RoundToSignificantFigure(agentOfferedWeeklyFee * (0.75f + (term * 0.1f)));
        agentOfferedWeeklyFee = RoundWage(agentOfferedWeeklyFee);

        // For example, a fee of 1,000 over 3 years scales to 1,050, so the wanted package is 1,050
        // × 156 = 163,800 plus about 16,380 extra. A wage of 1,000 plus a 15,600 signing fee
        // offers 171,600, roughly 95%, which falls in the FinalOffer band.
        int actualPackageOffered = (wage * (term * 52)) + signingOnFeeAmount;
        int packageWanted = (int)(agentOfferedWeeklyFee * (term * 52));
        int extraCost = (int)Utils.RoundToSignificantFigure(packageWanted * 0.1f);
        packageWanted += extraCost;

        // Each ratio shows how close one part of the offer is to its share of the demand, and the
        // weaker of the two is the part the agent asks to improve.
        float wageRatio = (float)wage / (float)agentOfferedWeeklyFee;
        float signingOnFeeRatio = (float)signingOnFeeAmount / (float)extraCost;

        // After a counter-offer or ultimatum the agent has named the terms, so any submission in
        // those stages is accepted here.
        if (currentState == WageOfferState.ultimatum || currentState == WageOfferState.finalOffer || currentState == WageOfferState.ultimatumThreshold)
        {
            return FreeAgentBidResponse.AcceptOffer;
        }
        else if (term < minDesiredTerm)
        {
            return FreeAgentBidResponse.TermTooShort;
        }
        else if (term > maxDesiredTerm)
        {
            return FreeAgentBidResponse.TermTooLong;
        }
        else if (actualPackageOffered < packageWanted * 0.75f)
        {
            // Below 75% the agent loses more confidence than in the 75–90% band, and the offer is
            // refused outright.
            Utils.DropAgentConfidenceOnAwfulBid(staffMember);
            UpdateAgentMorale();

            if (staffHasOtherOffers)
            {
                return FreeAgentBidResponse.RejectOfferForOtherBids;
            }
            else
            {
                return FreeAgentBidResponse.RejectOffer;
            }
        }
        else if (actualPackageOffered < packageWanted * 0.9f)
        {
            Utils.DropAgentConfidenceOnFailedBid(staffMember);
            UpdateAgentMorale();

            if (staffHasOtherOffers)
            {
                return FreeAgentBidResponse.RejectOfferForOtherBids;
            }
            else
            {
                // The confidence check comes after the drop just applied, so this failed bid can
                // itself push the agent past the threshold.
                if (Utils.HasAgentLostConfidenceInYou(staffMember))
                {
                    return FreeAgentBidResponse.RejectOfferThreshold;
                }
                rejections += 1;

                // For example, a wage at 95% of the fee with a signing fee at 60% of the extra
                // asks for a better signing fee.
                if (wageRatio < signingOnFeeRatio)
                {
                    return FreeAgentBidResponse.ImproveWageOffer;
                }
                else
                {
                    return FreeAgentBidResponse.ImproveSignOnFeeOffer;
                }
            }
        }
        else if (actualPackageOffered < packageWanted)
        {
            if (staffHasOtherOffers)
            {
                return FreeAgentBidResponse.RejectOfferForOtherBids;
            }
            else
            {
                // Between 90% and 100%, with no rival bids, the agent makes a counter-offer
                // instead of refusing.
                return FreeAgentBidResponse.FinalOffer;
            }
        }
        else
        {
            // With rival bids, even a full package is only taken under consideration.
            if (staffHasOtherOffers)
            {
                return FreeAgentBidResponse.ConsideringOffer;
            }
            else
            {
                return FreeAgentBidResponse.AcceptOffer;
            }
        }
    }

    /// <summary>
    /// Player counterpart of WillStaffAcceptOffer with the same bands. It has no filled-role check
    /// and takes its budget margin from the club rather than using a fixed 25%.
    /// </summary>
    FreeAgentBidResponse WillPlayerAcceptOffer(Player player, Club biddingClub, int wageOffer, int termOffer, int signingOnFee)
    {
        if (biddingClub != null)
        {
            //hard budget cap
            float boardGoodWillMargin = 1 + biddingClub.GetBudgetMargin();

            // The same board cap, with the margin from GetBudgetMargin: a margin of 0.2 allows
            // 120% of the weekly budget.
            float wageBudget = biddingClub._financeController.GetWeeklyWageBudget();
            wageBudget *= boardGoodWillMargin;
            if (biddingClub._financeController.GetTotalWageBill() + wageOffer > wageBudget)
            {
                return FreeAgentBidResponse.BoardBlockOffer;
            }
        }

        bool playerHasOtherOffers = TransferMarket.HasOfferBeenMadeForPlayer(player);

        int minAnnualWageBill = 0;
        int minWeeklyAgentFee = 0;

        player.GetNewMinimumAndAgentDemands(biddingClub, out minAnnualWageBill, out minWeeklyAgentFee);

        // The scaling and package sums match WillStaffAcceptOffer, so the worked figures there
        // apply here unchanged.
        float agentOfferedWeeklyFee = (float)minWeeklyAgentFee;
        agentOfferedWeeklyFee = (int)Utils.RoundToSignificantFigure(agentOfferedWeeklyFee * (0.75f + (term * 0.1f)));
        agentOfferedWeeklyFee = RoundWage(agentOfferedWeeklyFee);

        int actualPackageOffered = (wage * (term * 52)) + signingOnFeeAmount;
        int packageWanted = (int)(agentOfferedWeeklyFee * (term * 52));
        int extraCost = (int)Utils.RoundToSignificantFigure(packageWanted * 0.1f);
        packageWanted += extraCost;

        float wageRatio = (float)wage / (float)agentOfferedWeeklyFee;
        float signingOnFeeRatio = (float)signingOnFeeAmount / (float)extraCost;

        if (currentState == WageOfferState.ultimatum || currentState == WageOfferState.finalOffer || currentState == WageOfferState.ultimatumThreshold)
        {
            return FreeAgentBidResponse.AcceptOffer;
        }
        else if (term < minDesiredTerm)
        {
            return FreeAgentBidResponse.TermTooShort;
        }
        else if (term > maxDesiredTerm)
        {
            return FreeAgentBidResponse.TermTooLong;
        }
        else if (actualPackageOffered < packageWanted * 0.75f)
        {
            Utils.DropAgentConfidenceOnAwfulBid(player);
            UpdateAgentMorale();

            if (playerHasOtherOffers)
            {
                return FreeAgentBidResponse.RejectOfferForOtherBids;
            }
            else
            {
                return FreeAgentBidResponse.RejectOffer;
            }
        }
        else if (actualPackageOffered < packageWanted * 0.9f)
        {
            Utils.DropAgentConfidenceOnFailedBid(player);
            UpdateAgentMorale();

            if (playerHasOtherOffers)
            {
                return FreeAgentBidResponse.RejectOfferForOtherBids;
            }
            else
            {
                if (Utils.HasAgentLostConfidenceInYou(player))
                {
                    return FreeAgentBidResponse.RejectOfferThreshold;
                }
                rejections += 1;

                if (wageRatio < signingOnFeeRatio)
                {
                    return FreeAgentBidResponse.ImproveWageOffer;
                }
                else
                {
                    return FreeAgentBidResponse.ImproveSignOnFeeOffer;
                }
            }
        }
        else if (actualPackageOffered < packageWanted)
        {
            if (playerHasOtherOffers)
            {
                return FreeAgentBidResponse.RejectOfferForOtherBids;
            }
            else
            {
                return FreeAgentBidResponse.FinalOffer;
            }
        }
        else
        {
            if (playerHasOtherOffers)
            {
                return FreeAgentBidResponse.ConsideringOffer;
            }
            else
            {
                return FreeAgentBidResponse.AcceptOffer;
            }
        }
    }

    /// <summary>
    /// Picks the term a player's agent suggests from age and current club alone. Under 28, or
    /// signed to another club, gives 3 years; anyone else gets 2. No random roll is involved for
    /// players.
    /// </summary>
    public static int GetRandomAgentTerm(Player contractPlayer)
    {
        Club myClub = GameController.Instance.GetMyClub();

        if (contractPlayer.GetAge() < 28 ||
            (contractPlayer.GetClub() != null && contractPlayer.GetClub() != myClub))
        {
            return 3;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// Staff agents decide from age and the months left on the contract.
    /// </summary>
    public static int GetRandomAgentTerm(Staff contractStaff)
    {
        return GetRandomAgentTerm(contractStaff.GetAge(), contractStaff.GetRemainingContractMonths());
    }

    /// <summary>
    /// Anyone over 21 gets 2. Otherwise a roll of 0–99 decides: with 12 or fewer months left, rolls
    /// 0–40 (41 of 100) give 1 year, and with more months left, rolls 0–60 (61 of 100) give 1 year.
    /// </summary>
    public static int GetRandomAgentTerm(int age, int monthsRemaining)
    {
        if (age > 21)
        {
            return 2;
        }
        else
        {
            int roll = UnityEngine.Random.Range(0, 100);
            if (monthsRemaining <= 12)
            {
                if (roll <= 40)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (roll <= 60)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }
    }

    /// <summary>
    /// Sets the term range the agent accepts, starting from 1–5 years. For staff only the first
    /// matching rule applies because each one returns; for players both rules can apply, giving for
    /// example 2–3 years.
    /// </summary>
    void SetDesiredTerms()
    {
        Club myClub = GameController.Instance.GetMyClub();

        minDesiredTerm = 1;
        maxDesiredTerm = 5;

        if (staff != null)
        {            
            // Locks a promoted assistant manager to exactly one year, matching maxTerm in BringIn.
            if (staff.Position == StaffType.AssistantManager && DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
            {
                maxDesiredTerm = 1;
                return;
            }

            // Ratings are compared with the club's rating. With a club at 70: 78 or more caps the
            // term at 4; 75–77 makes a coach with Personality below 4 want at least 3 and anyone
            // else at most 3; 67–69 want at least 2; 70–74 and 66 or less keep 1–5.
            if (staff.Rating > myClub.GetClubRating() + 7)
            {
                //don't do more than 4
                maxDesiredTerm = 4;
                return;
            }            
            else if (staff.Rating > myClub.GetClubRating() + 4)
            {
                //high rating coac
                if (staff.Personality < 4)
                {
                    //relaxed
                    minDesiredTerm = 3;
                }
                else
                {
                    //go for as sort as proffesional believes
                    maxDesiredTerm = 3;
                }
                return;
            }            
            else if (staff.Rating > myClub.GetClubRating() - 4 && staff.Rating < myClub.GetClubRating())
            {
                //a little worse than the club, assume will want long term job
                minDesiredTerm = 2;
                return;
            }
        }
        else if (player != null)
        {
            int age = player.GetAge();

            minDesiredTerm = 1;
            maxDesiredTerm = 5;

            // Players over 31 rated above the club, and anyone at another club, want at least 2
            // years.
            if ((age > 31 && player.GetRoundedOverallRating() > myClub.GetClubRating()) ||
                (player.GetClub() != null && player.GetClub() != myClub))
            {
                minDesiredTerm = 2;
            }
            // Young high-potential players and over-21 players rated below the club accept at most
            // 3 years. A player aged exactly 21 is covered by neither test.
            if ((age < 21 && player.Potential > myClub.GetClubRating() + 4) ||
                (age > 21 && player.GetRoundedOverallRating() < myClub.GetClubRating()))
            {
                maxDesiredTerm = 3;
            }
        }
    }

    /// <summary>
    /// Renewal path for members already at the club, or a player out on loan from it. The budget
    /// check counts only the rise over the current wage; after it, the same bands as the grading
    /// methods lead straight to a stage, with no handling of rival bids.
    /// </summary>
    void ProcessContractOffer()
    {
        Club club = GameController.Instance.GetMyClub();
        // Rounded to the 50 grid; this figure is used by the budget check and the new contract.
        float offer = GetActualWageOffer();

        if (staff != null)
        {
            int minimumAgentWage = 0;
            int startingAgentsFee = 0;
            staff.GetNewMinimumAndAgentDemands(club, out minimumAgentWage, out startingAgentsFee);

            // The same term scaling as finalOffer: fee × (0.75 + 0.1 × term), then RoundWage.
            startingAgentsFee = (int)Utils.RoundToSignificantFigure(startingAgentsFee * (0.75f + (term * 0.1f)));
            startingAgentsFee = RoundWage(startingAgentsFee);

            int actualPackageOffered = (wage * (term * 52)) + signingOnFeeAmount;
            int packageWanted = (int)(startingAgentsFee * (term * 52));
            int extraCost = (int)Utils.RoundToSignificantFigure(packageWanted * 0.1f);
            packageWanted += extraCost;

            float wageRatio = (float)wage / (float)startingAgentsFee;
            float signingOnFeeRatio = (float)signingOnFeeAmount / (float)extraCost;

            // Logs the rounded offer, the agent's minimum, the scaled fee and both package totals,
            // for tracing a decision.
            Debug.Log("wageOffer for " + staff.Name + " = " + offer + ", agentDemands = " + minimumAgentWage + ", minWage = " + startingAgentsFee + ", toalPackageOffer = " + actualPackageOffered + ", toalPackageWanted = " + packageWanted);

            if (club != null)
            {
                float boardGoodWillMargin = 1 + club.GetBudgetMargin();

                float wageBudget = club._financeController.GetWeeklyWageBudget();
                wageBudget *= boardGoodWillMargin;
                // Only the increase counts: raising 2,000 to 2,500 adds 500 to the bill, and an
                // offer below the current wage lowers the total.
                if (club._financeController.GetTotalWageBill() + (offer - staff.Wage) > wageBudget)
                {
                    HandleBoardBlockOffer();
                    return;
                }
            }

            // Closing stages accept at once, with the panel's current wage, term and signing fee.
            if (currentState == WageOfferState.ultimatum || currentState == WageOfferState.finalOffer || currentState == WageOfferState.ultimatumThreshold)
            {
                AcceptContractOffer(staff, (int)offer, term, signingOnFeeAmount);
                SetState(WageOfferState.feeAgreed);
            }
            else if (term < minDesiredTerm)
            {
                SetState(WageOfferState.increaseTerm);
            }
            else if (term > maxDesiredTerm)
            {
                SetState(WageOfferState.decreaseTerm);
            }
            else if (actualPackageOffered < packageWanted * 0.75f)
            {
                // Below 75%, a renewal goes straight to the ultimatum with the agent's minimum
                // terms.
                Utils.DropAgentConfidenceOnAwfulBid(staff);
                UpdateAgentMorale();

                SetState(WageOfferState.ultimatum);
            }
            else if (actualPackageOffered < packageWanted * 0.9f)
            {
                Utils.DropAgentConfidenceOnFailedBid(staff);
                UpdateAgentMorale();

                // This is checked after the drop, so this bid can itself trigger the threshold
                // ultimatum.
                if (Utils.HasAgentLostConfidenceInYou(staff))
                {
                    SetState(WageOfferState.ultimatumThreshold);
                }
                else
                {
                    // The same choice as in the grading methods: whichever is weaker, wage against
                    // fee or signing fee against the 10% extra, is the part asked to improve.
                    if (wageRatio < signingOnFeeRatio)
                    {
                        SetState(WageOfferState.improveWageOffer);
                    }
                    else
                    {
                        SetState(WageOfferState.improveSignOnFeeOffer);
                    }
                    rejections += 1;
                }
            }
            else if (actualPackageOffered < packageWanted)
            {
                SetState(WageOfferState.finalOffer);
            }
            else
            {
                AcceptContractOffer(staff, (int)offer, term, signingOnFeeAmount);
                SetState(WageOfferState.feeAgreed);
            }
        }
        else if (player != null)
        {
            int minimumAgentWage = 0;
            int startingAgentsFee = 0;
            player.GetNewMinimumAndAgentDemands(club, out minimumAgentWage, out startingAgentsFee);

            startingAgentsFee = (int)Utils.RoundToSignificantFigure(startingAgentsFee * (0.75f + (term * 0.1f)));
            startingAgentsFee = RoundWage(startingAgentsFee);

            int actualPackageOffered = (wage * (term * 52)) + signingOnFeeAmount;
            int packageWanted = (int)(startingAgentsFee * (term * 52));
            int extraCost = (int)Utils.RoundToSignificantFigure(packageWanted * 0.1f);
            packageWanted += extraCost;

            float wageRatio = (float)wage / (float)startingAgentsFee;
            float signingOnFeeRatio = (float)signingOnFeeAmount / (float)extraCost;

            Debug.Log("wageOffer for " + player.PlayerName + " = " + offer + ", agentDemands = " + minimumAgentWage + ", minWage = " + startingAgentsFee + ", toalPackageOffer = " + actualPackageOffered + ", toalPackageWanted = " + packageWanted);

            if (club != null)
            {
                float boardGoodWillMargin = 1 + club.GetBudgetMargin();

                float wageBudget = club._financeController.GetWeeklyWageBudget();
                wageBudget *= boardGoodWillMargin;
                if (club._financeController.GetTotalWageBill() + (offer - player.Wage) > wageBudget)
                {
                    HandleBoardBlockOffer();
                    return;
                }
            }

            if (currentState == WageOfferState.ultimatum || currentState == WageOfferState.finalOffer || currentState == WageOfferState.ultimatumThreshold)
            {
                AcceptContractOffer(player, (int)offer, term, signingOnFeeAmount);
                SetState(WageOfferState.feeAgreed);
            }
            else if (term < minDesiredTerm)
            {
                SetState(WageOfferState.increaseTerm);
            }
            else if (term > maxDesiredTerm)
            {
                SetState(WageOfferState.decreaseTerm);
            }
            else if (actualPackageOffered < packageWanted * 0.75f)
            {
                Utils.DropAgentConfidenceOnAwfulBid(player);
                UpdateAgentMorale();

                SetState(WageOfferState.ultimatum);
            }
            else if (actualPackageOffered < packageWanted * 0.9f)
            {
                Utils.DropAgentConfidenceOnFailedBid(player);
                UpdateAgentMorale();

                if (Utils.HasAgentLostConfidenceInYou(player))
                {
                    SetState(WageOfferState.ultimatumThreshold);
                }
                else
                {
                    if (wageRatio < signingOnFeeRatio)
                    {
                        SetState(WageOfferState.improveWageOffer);
                    }
                    else
                    {
                        SetState(WageOfferState.improveSignOnFeeOffer);
                    }
                    rejections += 1;
                }
            }
            else if (actualPackageOffered < packageWanted)
            {
                SetState(WageOfferState.finalOffer);
            }
            else
            {
                AcceptContractOffer(player, (int)offer, term, signingOnFeeAmount);
                SetState(WageOfferState.feeAgreed);
            }
        }
    }

    /// <summary>
    /// Completes a player renewal. It queues the board's confirmation mail, writes the new wage,
    /// and extends the contract by term years with the given signing fee (-1 when none is passed).
    /// It then updates morale and, for a deal longer than one year with a player rated more than 4
    /// above the club, queues a newspaper headline.
    /// </summary>
    public static void AcceptContractOffer(Player player, int wageOffer, int term, int withAlternateSigningOnFee = -1)
    {
        string from = Utils.StringFormat(ScriptLocalization.The_Board);
        // The mail carries the term and wage so the message can quote them.
        MailManager.AddMail(Mail.MailType.ContractRenewalAccepted, from, 14, 1, -2, player, null, null, term, null, wageOffer);

        player.Wage = wageOffer;
        player.ExtendContract(term, withAlternateSigningOnFee);

        MoraleManager.UpdatePlayerMoraleAfterGettingNewContract(player);

        // The player must belong to a club here, because the club's rating is read.
        if (term > 1 && player.GetRoundedOverallRating() > player.GetClub().GetClubRating() + 4)
        {
            Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.MajorRenewalPlayer, player._pID, null, term);
        }
    }

    /// <summary>
    /// Staff counterpart of the player renewal above, using the staff mail, morale and headline
    /// calls.
    /// </summary>
    public static void AcceptContractOffer(Staff staffMember, int wageOffer, int term, int withAlternateSigningOnFee = -1)
    {
        string from = Utils.StringFormat(ScriptLocalization.The_Board);
        MailManager.AddMail(Mail.MailType.ContractRenewalAccepted, from, 7, 1, -2, null, staffMember, null, term, null, wageOffer);

        staffMember.Wage = wageOffer;
        staffMember.ExtendContract(term, withAlternateSigningOnFee);

        MoraleManager.UpdateStaffMoraleAfterGettingNewContract(staffMember);

        if (term > 1 && staffMember.Rating > staffMember.GetClub().GetClubRating() + 4)
        {
            Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.MajorRenewalStaff, staffMember.StaffID, null, term);
        }
    }

    /// <summary>
    /// New-signing path for people not at the club. It grades the offer and reports the first
    /// submission to the markets. It then turns the verdict into a stage: refusals become
    /// ultimatums, rival bids become a lodged market offer, and acceptance brings mail, hiring and
    /// clearing of the old bid.
    /// </summary>
    void ProcessOffer()
    {
        Club club = GameController.Instance.GetMyClub();

        FreeAgentBidResponse response = FreeAgentBidResponse.None;
        // Marks a move from another club, which picks the transfer mail instead of the contract
        // mail on acceptance.
        bool isTransfer = false;

        if (staff != null)
        {
            response = WillStaffAcceptOffer(staff, club, GetActualWageOffer(), term, signingOnFeeAmount);
            if (staff.GetClub() != null && staff.GetClub() != club)
            {
                isTransfer = true;
            }

            // Market bookkeeping happens only for the first submission, not for later rounds.
            if (currentState == WageOfferState.makeInitialOffer)
            {
                // A board-blocked offer is not recorded as a wage proposal.
                if(response != FreeAgentBidResponse.BoardBlockOffer)
                {
                    StaffTransferMarket.PlayerWagesProposed(staff, false);
                }

                switch(response)
                {                    
                    case FreeAgentBidResponse.None:
                    break;
                        case FreeAgentBidResponse.StaffPositionFilled:
                    break;
                    // default shares this section, so every verdict other than None and
                    // StaffPositionFilled, BoardBlockOffer included, reports that an offer was
                    // made.
                    default:
                    case FreeAgentBidResponse.RejectOffer:                    
                    case FreeAgentBidResponse.RejectOfferForOtherBids:
                    case FreeAgentBidResponse.RejectOfferThreshold:
                    case FreeAgentBidResponse.ConsideringOffer:
                    case FreeAgentBidResponse.ImproveWageOffer:
                    case FreeAgentBidResponse.ImproveSignOnFeeOffer:
                    case FreeAgentBidResponse.TermTooLong:
                    case FreeAgentBidResponse.TermTooShort:
                    case FreeAgentBidResponse.FinalOffer:
                    case FreeAgentBidResponse.AcceptOffer:
                        TransferMarket.PlayerOrStaffOfferMade();
                        break;
                }
            }
        }
        else if (player != null)
        {
            response = WillPlayerAcceptOffer(player, club, GetActualWageOffer(), term, signingOnFeeAmount);
            if (player.GetClub() != null && player.GetClub() != club)
            {
                isTransfer = true;
            }

            if (currentState == WageOfferState.makeInitialOffer)
            {
                if (response != FreeAgentBidResponse.BoardBlockOffer)
                {
                    TransferMarket.PlayerWagesProposed(player, false);
                }

                switch (response)
                {
                    case FreeAgentBidResponse.None:
                        break;
                    case FreeAgentBidResponse.StaffPositionFilled:
                        break;
                    default:
                    case FreeAgentBidResponse.RejectOffer:                    
                    case FreeAgentBidResponse.RejectOfferForOtherBids:
                    case FreeAgentBidResponse.RejectOfferThreshold:
                    case FreeAgentBidResponse.ConsideringOffer:
                    case FreeAgentBidResponse.ImproveWageOffer:
                    case FreeAgentBidResponse.ImproveSignOnFeeOffer:
                    case FreeAgentBidResponse.TermTooLong:
                    case FreeAgentBidResponse.TermTooShort:
                    case FreeAgentBidResponse.FinalOffer:
                    case FreeAgentBidResponse.AcceptOffer:
                        TransferMarket.PlayerOrStaffOfferMade();
                        break;
                }
            }
        }

        switch (response)
        {            
            // An outright refusal becomes an ultimatum that puts the agent's minimum terms on the
            // table.
            case FreeAgentBidResponse.RejectOffer:
                SetState(WageOfferState.ultimatum);
                break;
            case FreeAgentBidResponse.RejectOfferThreshold:
                SetState(WageOfferState.ultimatumThreshold);
                break;
            // A rival bid, or a full offer under consideration, is lodged as a market offer at the
            // rounded wage with no linked request, and the dialog waits on the consideringBids
            // stage.
            case FreeAgentBidResponse.RejectOfferForOtherBids:
            case FreeAgentBidResponse.ConsideringOffer:
                if (staff != null)
                {
                    StaffTransferOffer newOffer = new StaffTransferOffer();
                    newOffer._linkedRequest = null;
                    newOffer._linkedRequestID = -1;
                    newOffer._club = club;
                    newOffer._clubID = club.ClubID;
                    newOffer._wageAmount = GetActualWageOffer();
                    newOffer._feeAmount = 0;

                    StaffTransferMarket.MakeOffer(staff, newOffer);

                    SetState(WageOfferState.consideringBids);
                }
                else if (player != null)
                {
                    PlayerTransferOffer newOffer = new PlayerTransferOffer();
                    newOffer._linkedRequest = null;
                    newOffer._linkedRequestID = -1;
                    newOffer._club = club;
                    newOffer._clubID = club.ClubID;
                    newOffer._wageAmount = GetActualWageOffer();

                    TransferMarket.MakeOffer(player, newOffer);
                    SetState(WageOfferState.consideringBids);
                }
                break;
            case FreeAgentBidResponse.TermTooLong:
                SetState(WageOfferState.decreaseTerm);
                break;
            case FreeAgentBidResponse.TermTooShort:
                SetState(WageOfferState.increaseTerm);
                break;
            case FreeAgentBidResponse.ImproveWageOffer:
                SetState(WageOfferState.improveWageOffer);
                break;
            case FreeAgentBidResponse.ImproveSignOnFeeOffer:
                SetState(WageOfferState.improveSignOnFeeOffer);
                break;
            case FreeAgentBidResponse.FinalOffer:
                SetState(WageOfferState.finalOffer);
                break;
            // The mail choice follows isTransfer. The person is then hired at the rounded wage
            // with the market fee, their bid is cleared and pending interest mail is removed.
            case FreeAgentBidResponse.AcceptOffer:
                if (staff != null)
                {
                    string from;

                    if (isTransfer)
                    {
                        from = Utils.StringFormat(ScriptLocalization.The_Board);
                        MailManager.AddMail(Mail.MailType.StaffTransferComplete, from, 14, 1, -2, null, staff);
                    }
                    else
                    {
                        from = Utils.StringFormat(ScriptLocalization.The_Board);
                        MailManager.AddMail(Mail.MailType.NewContractOfferConfirmed, from, 14, 1, -2, null, staff);
                    }

                    AssignStaffToClub(club, staff, GetActualWageOffer(), fee, term);
                    StaffTransferMarket.ClearPlayerBid(staff);
                    MailManager.ClearMailForStaff(Mail.MailType.ContractOfferInterested, staff);
                }
                else if (player != null)
                {
                    if (isTransfer)
                    {
                        string from = Utils.StringFormat(ScriptLocalization.The_Board);
                        MailManager.AddMail(Mail.MailType.YourTransferCompleted, from, 14, 1, -2, player, null, club, fee);
                        notification.SetMessageText(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle, false)), ScriptLocalization.Offerreceived);
                    }
                    else
                    {
                        string from = Utils.StringFormat(ScriptLocalization.The_Board);
                        MailManager.AddMail(Mail.MailType.NewContractOfferConfirmed, from, 14, 1, -2, player);
                        notification.SetMessageText(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle, false)), ScriptLocalization.Offerreceived);
                    }

                    AssignPlayerToClub(club, player, GetActualWageOffer(), fee, term);
                    MailManager.ClearMailForPlayer(Mail.MailType.ContractOfferInterested, player);
                    TransferMarket.ClearPlayerBid(player);
                }
                SetState(WageOfferState.feeAgreed);
                break;
            // Any verdict not listed above, None included, is handled like a board block.
            default:
            case FreeAgentBidResponse.BoardBlockOffer:
                HandleBoardBlockOffer();
                break;
            // Only staff can get this verdict. The board warns that the role must be freed first,
            // and the stage does not change.
            case FreeAgentBidResponse.StaffPositionFilled:
                if (staff != null)
                {
                    PanelManager.Instance.ShowWarning(ScriptLocalization.The_Board,
                                                      Utils.StringFormat(ScriptLocalization.FireBeforeHire,
                                                                         StaffController.GetStaffRoleString(staff.Position)),
                                                      Avatar.GetSeedForBoard(GameController.Instance.GetMyClub()), false, false);
                }
                break;
        }
    }

    /// <summary>
    /// Sends the board's refusal mail and swaps this panel for the notification. Free agents and
    /// own-club members get the budget mail; people at other clubs get the blocked-transfer mail.
    /// </summary>
    private void HandleBoardBlockOffer()
    {
        if (staff != null)
        {            
            string from = Utils.StringFormat(ScriptLocalization.The_Board);

            // A null club means a free agent, which is treated like an own-club member when
            // choosing the mail.
            if (staff.GetClub() == null || staff.GetClub() == GameController.Instance.GetMyClub())
            {
                MailManager.AddMail(Mail.MailType.BoardBlocksContractBudget, from, 14, 0, -2, null, staff);
            }
            else
            {
                MailManager.AddMail(Mail.MailType.YourTransferBlocked, from, 14, 0, -2, null, staff);
            }
            notification.SetMessageText(ScriptLocalization.The_Board, ScriptLocalization.Offerreceived);
        }
        else if (player != null)
        {            
            string from = Utils.StringFormat(ScriptLocalization.The_Board);

            if (player.GetClub() == null || player.GetClub() == GameController.Instance.GetMyClub())
            {
                MailManager.AddMail(Mail.MailType.BoardBlocksContractBudget, from, 14, 0, -2, player);
            }
            else
            {                
                MailManager.AddMail(Mail.MailType.YourTransferBlocked, from, 14, 0, -2, player);
            }
            notification.SetMessageText(ScriptLocalization.The_Board, ScriptLocalization.Offerreceived);
        }

        // The panel is dismissed before the notification is brought in.
        Dismiss();
        notification.BringIn();
    }

    /// <summary>
    /// Hires with the panel's current signingOnFeeAmount rather than a passed value.
    /// </summary>
    void AssignPlayerToClub(Club club, Player player, int wage, int fee, int term)
    {
        club._squadController.Hire(player, wage, fee, term, signingOnFeeAmount);
    }

    void AssignStaffToClub(Club club, Staff staff, int wage, int fee, int term)
    {
        club._staffController.Hire(staff, wage, fee, term, signingOnFeeAmount);
    }

    /// <summary>
    /// Snaps a wage to the nearest multiple of 50 with a floor of 50: 1,234 becomes 1,250 and 10
    /// becomes 50. Mathf.Round sends halves to the even multiple, so 1,225 becomes 1,200.
    /// </summary>
    int RoundWage(float wage)
    {
        wage = Mathf.Round(wage / 50) * 50;
        wage = Mathf.Max(wage, 50);
        return (int)wage;
    }

    string agentDemandsText;
    int agentDemandsWage;

    /// <summary>
    /// Shows the rounded wage and refreshes the cost summary.
    /// </summary>
    void UpdateWageText()
    {        
        wageOffer.text = Utils.StringFormat("{0}", Utils.GetFormattedCurrency(GetActualWageOffer()));
        UpdateFinances();
    }

    /// <summary>
    /// Shows the term and, if the expiry label exists, the expiry it implies. For an own-club
    /// contract that is the current expiry plus term years; otherwise it is month 7, day 1 of the
    /// current game year plus term. The player branch is taken whenever staff is null.
    /// </summary>
    void UpdateTermText()
    {
        termOffer.text = Utils.StringFormat(ScriptLocalization.NumYears, term);
        if (contractExpiryText != null)
        {
            Club club = GameController.Instance.GetMyClub();

            if (staff != null)
            {                
                if (staff.GetClub() == club)
                {                   
                    DateTime currentExpiry = staff.GetContractExpiry();
                    currentExpiry = currentExpiry.AddYears(term);
                    contractExpiryText.text = ScriptLocalization.ContractWillExpire + " " + currentExpiry.ToShortDateString();
                }
                else
                {
                    DateTime currentExpiry = new DateTime(DateManager.GetDate().Year + term, 7, 1);
                    contractExpiryText.text = ScriptLocalization.ContractWillExpire + " " + (currentExpiry.ToShortDateString());
                }
            }

            else
            {
                if (player.GetClub() == club)
                {
                    DateTime currentExpiry = player.GetContractExpiry();
                    currentExpiry = currentExpiry.AddYears(term);
                    contractExpiryText.text = ScriptLocalization.ContractWillExpire + " " + currentExpiry.ToShortDateString();                    
                }
                else
                {
                    DateTime currentExpiry = new DateTime(DateManager.GetDate().Year + term, 7, 1);
                    contractExpiryText.text = ScriptLocalization.ContractWillExpire + " " + (currentExpiry.ToShortDateString());                    
                }
            }
        }
        UpdateFinances();
    }

    void UpdateSigningFeeText()
    {
        signingFeeOffer.text = Utils.GetFormattedCurrency(signingOnFeeAmount);
        UpdateFinances();
    }

    /// <summary>
    /// Recomputes the cost summary from the rounded wage, the term and the signing fee. For
    /// example, 1,000 a week over 3 years shows 52,000 a year and 156,000 in wages for the term;
    /// year-one and total cost each add the agent fee and signing fee once.
    /// </summary>
    void UpdateFinances()
    {
        Club club = GameController.Instance.GetMyClub();

        //real wage = weeklywag * 52
        int annualWageAmount = GetActualWageOffer() * 52;
		// checking contract period also
        int annualWageBill = annualWageAmount * term;

        int signingFeeAmount = signingOnFeeAmount;

        // The agent fee comes from the club's finance controller, based on the rounded wage and
        // term.
        int agentsAnnualFee = club._financeController.GetAgentFee(GetActualWageOffer(), term);

        annualWage.text = Utils.GetFormattedCurrency(annualWageAmount);
        agentsFee.text = Utils.GetFormattedCurrency(agentsAnnualFee);
        signingFee.text = Utils.GetFormattedCurrency(signingFeeAmount);

        year1Cost.text = Utils.GetFormattedCurrency(annualWageAmount + agentsAnnualFee + signingFeeAmount);
        totalContractCost.text = Utils.GetFormattedCurrency(annualWageBill + agentsAnnualFee + signingFeeAmount);
    }

    /// <summary>
    /// Steps the wage up by one significant-figure interval and caps it at maxWage.
    /// </summary>
    public void IncreaseWage()
    {
        // The interval comes from GetSignificantFigureInterval for the current wage, so steps grow
        // as the wage grows.
        int wageInterval = (int)Utils.GetSignificantFigureInterval(wage);
        wage += wageInterval;

        if (wage > maxWage)
        {
            wage = maxWage;            
        }

        UpdateWageText();
        // The signing-fee floor depends on wage, so a raise can lift the fee as well.
        ForceSigningOnFeeToMinimum();
    }

    /// <summary>
    /// Steps down by the interval GetSignificantFigureInterval gives with its second argument
    /// false, and stops at minWage.
    /// </summary>
    public void DecreaseWage()
    {
        int wageInterval = (int)Utils.GetSignificantFigureInterval(wage, false);
        wage -= wageInterval;

        if (wage < minWage)
        {            
            wage = minWage;
        }

        UpdateWageText();
        ForceSigningOnFeeToMinimum();
    }

    /// <summary>
    /// Every check, label and deal uses this rounded value rather than the raw wage field.
    /// </summary>
    int GetActualWageOffer()
    {
        return RoundWage(wage);
    }

    /// <summary>
    /// Raises the fee by one interval of its own size; the floor check then refreshes the labels.
    /// </summary>
    public void IncreaseSigningFee()
    {
        Club club = GameController.Instance.GetMyClub();

        int feeInterval = (int)Utils.GetSignificantFigureInterval(signingOnFeeAmount);
        signingOnFeeAmount += feeInterval;        

        ForceSigningOnFeeToMinimum();
    }

    /// <summary>
    /// A step that takes the fee under the 5% floor snaps back to the floor.
    /// </summary>
    public void DecreaseSigningFee()
    {
        int feeInterval = (int)Utils.GetSignificantFigureInterval(signingOnFeeAmount, false);
        signingOnFeeAmount -= feeInterval;

        ForceSigningOnFeeToMinimum();
    }

    /// <summary>
    /// Adds a year up to maxTerm. The signing-fee floor grows with term, so the fee may rise;
    /// shortening the term lowers the floor but never the fee.
    /// </summary>
    public void IncreaseTerm()
    {
        term += 1;
        if (term > maxTerm)
        {
            term = maxTerm;           
        }
        
        UpdateTermText();
        ForceSigningOnFeeToMinimum();
    }

    public void DecreaseTerm()
    {
        term -= 1;
        if (term < minTerm)
        {            
            term = minTerm;         
        }
        
        UpdateTermText();
        ForceSigningOnFeeToMinimum();
    }

    /// <summary>
    /// Handles the main button. On feeAgreed and consideringBids it reads Okay and returns to the
    /// home screen. Otherwise it submits the package: members of the club, and players on loan from
    /// it, go to ProcessContractOffer, and everyone else goes to ProcessOffer.
    /// </summary>
    public void OnAccept()
    {
        if (currentState == WageOfferState.feeAgreed || currentState == WageOfferState.consideringBids)
        {
            homeScreen.BringIn();
            Dismiss();
        }
        else
        {
            if (staff != null)
            {
                // A staff member counts as a renewal only when their club is non-null and is the
                // user's club.
                if (staff.GetClub() == GameController.Instance.GetMyClub() && staff.GetClub() != null)
                {
                    ProcessContractOffer();
                }
                else
                {
                    ProcessOffer();
                }
            }
            else if (player != null)
            {
                if (player.GetClub() == GameController.Instance.GetMyClub() || 
                    (GameController.Instance.GetMyClub() != null && 
                     GameController.Instance.GetMyClub()._squadController.IsLoanedOutFromThisClub(player)))
                {
                    ProcessContractOffer();
                }
                else
                {
                    ProcessOffer();
                }
            }
        }
    }

    /// <summary>
    /// Player pulls out of the bid
    /// </summary>
    public void OnDecline()
    {
        //if the agent was yet to reject the player, and the user pull out for any reason, drop the players confidence, they don't like being played with
        if (currentState == WageOfferState.finalOffer)
        {
            if (staff != null)
            {
                Utils.DropAgentConfidenceOnAwfulBid(staff);
            }
            else if(player != null)
            {
                Utils.DropAgentConfidenceOnAwfulBid(player);
            }
        }

        // In every stage this closes the panel without sending mail or changing a contract.
        Dismiss();
    }

    /// <summary>
    /// Floor for the signing fee: 5% of the whole-term wage, so 1,000 a week over 3 years gives
    /// 7,800 before rounding. It reads the raw wage field, not the 50-grid offer.
    /// </summary>
    int GetMinSIgningOnFee()
    {
        float minSigningOnFee = (int)Utils.RoundToSignificantFigure((wage * 52 * term) * 0.05f);
        return (int)minSigningOnFee;
    }

    /// <summary>
    /// Every wage, term and fee edit ends here, so this is also what redisplays the fee and the
    /// cost summary.
    /// </summary>
    void ForceSigningOnFeeToMinimum()
    {
        if(signingOnFeeAmount < GetMinSIgningOnFee())
        {
            signingOnFeeAmount = GetMinSIgningOnFee();
        }

        UpdateSigningFeeText();
    }
}
