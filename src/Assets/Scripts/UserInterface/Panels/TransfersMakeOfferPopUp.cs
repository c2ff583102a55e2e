/*
 * Runs a dialogue in which the user bids for another club's player, with the selling club's
 * manager shown as a talking avatar. SetPlayer stores the player and an optional starting bid.
 * BringIn then derives a minimum, maximum and default bid from the player's valuation and the
 * remaining transfer budget, and opens either plain bidding or, for star players, a fixed-price
 * ultimatum. SetupState sets the dialogue text, button labels and button visibility for each
 * negotiation state and restarts the letter-by-letter reveal that Update advances each frame.
 * OnAccept hands the bid to ProcessOffer, which compares it with the selling club's minimum fee,
 * moves to the next state and records the bid and mails.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TransfersMakeOfferPopUp : BasePanel
{
    /// <summary>
    /// Seconds per revealed character: a 100-character line takes 1.5 seconds to appear fully.
    /// </summary>
    const float timeToNextLetter = 0.015f;
    public Text teamName;
    public Text playerName;
    public Text transferText;
    public Text offerText;
    public Text _availableFunds;
    public Avatar avatar;
    public Text avatarText;
    public Text avatarName;
    public Text avatarClubName;
    public GameObject decreaseOfferBtn;
    public GameObject increaseOfferBtn;
    public GameObject backBtn;
    public Text backBtnText;
    public GameObject acceptBtn;
    public Text acceptBtnText;
    public NotificationPopUp notification;

    Player player;
    /// <summary>
    /// Raw bid amount; the value shown and submitted is always this rounded through GetActualOffer.
    /// </summary>
    int offer;
    int offerIntervals;
    /// <summary>
    /// Lower and upper limits that DecreaseOffer and IncreaseOffer clamp to, set in BringIn.
    /// </summary>
    int minOffer;
    int maxOffer;
    /// <summary>
    /// Seconds since the current dialogue text started revealing; reset by StartTickerTape.
    /// </summary>
    float timeOnScreen;
    string displayText;
    /// <summary>
    /// Read by Update, OnBack, ProcessOffer and OnClickThrough to decide what input means; written
    /// only at the end of SetupState.
    /// </summary>
    TransferOfferState currentState;
    enum TransferOfferState
    {
        makeInitialOffer,
        improveOffer,
        finalOffer,
        ultimatum,
        ultimatumStarPlayer,
        feeAgreed,
        agentRejected,
        waitToDismiss
    }
    public PlayerInfo_Panel playerInfoPanel;

    /// <summary>
    /// A startValue of -1 tells BringIn to choose the opening bid itself; any other value is kept
    /// as given and is not clamped to the bid limits here.
    /// </summary>
    public void SetPlayer(Player newplayer, int startValue = -1)
    {
        player = newplayer;
        offer = startValue;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Setup runs only when the manager brings the panel in and a player has been set;
        // otherwise just the base behaviour runs.
        if (calledByManager)
        {
            if (player != null)
            {
                Club ownerClub = player.GetClub();

                // The avatar and name labels are filled only when both the owning club and its
                // manager exist; otherwise they keep whatever they showed before.
                if (ownerClub != null)
                {
                    Staff manager = ownerClub.GetStaffMember(StaffType.Manager);

                    if (manager != null)
                    {
                        avatar.SetFromSeed(manager._avatarID);
                        avatarName.text = manager.Name;
                        avatarClubName.text = ownerClub.ClubName;
                    }
                }

                int playerValuation = player.GetGenericPlayerValuation();

                // Rounding the valuation first makes both limits and the default bid start from a
                // round figure.
                playerValuation = RoundTransferFee(playerValuation);

                Club myClub = GameController.Instance.GetMyClub();

                // The floor is 20% of the valuation, e.g. 200,000 for a 1,000,000 valuation, and
                // is lowered to the budget if the budget is smaller.
                minOffer = (int)Utils.RoundToSignificantFigure(playerValuation * 0.2f);

                // Ensure the player isn't overpaying for when trying to reject the offer
                if (minOffer > GameController.Instance.GetMyClub()._financeController.GetRemainingTransferBudget(true))
                {
                    minOffer = GameController.Instance.GetMyClub()._financeController.GetRemainingTransferBudget(true);
                }

                // The ceiling is twice the valuation, capped at the remaining budget.
                maxOffer = (int)(playerValuation * 2f);
                if (maxOffer > GameController.Instance.GetMyClub()._financeController.GetRemainingTransferBudget(true))
                {
                    maxOffer = GameController.Instance.GetMyClub()._financeController.GetRemainingTransferBudget(true);
                }
                int sigMax = (int)Utils.RoundToSignificantFigure(maxOffer); 
                // If rounding the capped ceiling pushed it upward, e.g. a 1,480,000 cap rounding
                // to 1,500,000, one downward interval is taken off to bring it back below the cap;
                // it is then kept at zero or more.
                if (sigMax > maxOffer)
                {
                    maxOffer = sigMax - (int)Utils.GetSignificantFigureInterval(sigMax, false);
                    if (maxOffer < 0)
                        maxOffer = 0;
                }
                else
                {
                    maxOffer = sigMax;
                }      

                // With no starting bid given, the bid opens at the valuation, or at the ceiling if
                // that is lower.
                if (offer == -1)
                    offer = Mathf.Min(playerValuation, maxOffer);

                UpdateOfferText();

                if (teamName != null)
                {
                    if (ownerClub != null)
                        teamName.text = Utils.StringFormat("{0}", ownerClub.ClubName);
                    else
                        teamName.text = Utils.StringFormat("");
                }

                if (playerName != null)
                {
                    playerName.text = Utils.StringFormat("{0}", player.PlayerName);
                }

                if (transferText != null)
                {
                    // This line shows the unrounded generic valuation, while the limits above use
                    // the rounded one.
                    transferText.text = Utils.StringFormat(ScriptLocalization.PlayerValuation, ownerClub != null ? ownerClub.ClubName : "", Utils.GetFormattedCurrency(player.GetGenericPlayerValuation()));
                }
                if (_availableFunds != null)
                {
                    _availableFunds.text = Utils.GetFormattedCurrency(GameController.Instance.GetMyClub()._financeController.GetRemainingTransferBudget(true));
                }

                // Star players skip bargaining and go straight to a take-it-or-leave-it price.
                if (player.IsStarPlayer())
                    SetupState(TransferOfferState.ultimatumStarPlayer);
                else
                    SetupState(TransferOfferState.makeInitialOffer);
            }
        }
    }

    /// <summary>
    /// Each state sets its own text and buttons, and the fixed-price states also overwrite the bid,
    /// so the price the user sees is the price Accept submits.
    /// </summary>
    void SetupState(TransferOfferState newState)
    {
        switch (newState)
        {
            case TransferOfferState.makeInitialOffer:
                {
                    // Reserves and surplus players share one opening line, prospects have another,
                    // and every other squad status uses the default.
                    switch (player._squadStatus)
                    {
                        case SquadStatus.Reserves:
                        case SquadStatus.Surplus:
                            {
                                displayText = Utils.StringFormat(ScriptLocalization.MakeOfferReserves, player.PlayerName);
                            }
                            break;
                        case SquadStatus.Prospects:
                            {
                                displayText = Utils.StringFormat(ScriptLocalization.MakeOfferProspects, player.PlayerName);
                            }
                            break;
                        default:
                            displayText = Utils.StringFormat(ScriptLocalization.MakeOfferFirstString, player.PlayerName);
                            break;
                    }

                    backBtn.SetActive(true);
                    backBtnText.text = ScriptLocalization.Back;
                    acceptBtn.SetActive(true);
                    acceptBtnText.text = ScriptLocalization.SUBMIT_OFFER;
                    decreaseOfferBtn.SetActive(true);
                    increaseOfferBtn.SetActive(true);
                }
                break;
            case TransferOfferState.improveOffer:
                {
                    displayText = Utils.StringFormat(ScriptLocalization.ImproveOffer);
                    backBtn.SetActive(true);
                    backBtnText.text = ScriptLocalization.Back;
                    acceptBtn.SetActive(true);
                    acceptBtnText.text = ScriptLocalization.SUBMIT_OFFER;
                    decreaseOfferBtn.SetActive(true);
                    increaseOfferBtn.SetActive(true);
                }
                break;
            case TransferOfferState.finalOffer:
                {
                    //Set the offer to the lowest possible we could bid
                    offer = GetFinalOfferAmount(offer);
                    UpdateOfferText();

                    displayText = Utils.StringFormat(ScriptLocalization.FinalOffer, Utils.GetFormattedCurrency(GetActualOffer()));
                    backBtn.SetActive(true);
                    backBtnText.text = ScriptLocalization.PullOut;
                    acceptBtn.SetActive(true);
                    acceptBtnText.text = ScriptLocalization.Accept;
                    decreaseOfferBtn.SetActive(false);
                    increaseOfferBtn.SetActive(false);
                }
                break;
            case TransferOfferState.ultimatum:
                {
                    //Set the offer to the lowest that we will accept
                    offer = GetMinUltimatumFee();
                    UpdateOfferText();

                    displayText = Utils.StringFormat(ScriptLocalization.Ultimatum, Utils.GetFormattedCurrency(GetActualOffer()));
                    backBtn.SetActive(true);
                    backBtnText.text = ScriptLocalization.PullOut;
                    acceptBtn.SetActive(true);
                    acceptBtnText.text = ScriptLocalization.Accept;
                    decreaseOfferBtn.SetActive(false);
                    increaseOfferBtn.SetActive(false);
                }
                break;
            case TransferOfferState.ultimatumStarPlayer:
                {
                    //Set the offer to the lowest that we will accept
                    offer = GetMinUltimatumStarPlayerFee();
                    UpdateOfferText();

                    displayText = Utils.StringFormat(ScriptLocalization.UltimatumStarPlayer, player.PlayerName, Utils.GetFormattedCurrency(GetActualOffer()));
                    backBtn.SetActive(true);
                    backBtnText.text = ScriptLocalization.PullOut;
                    acceptBtn.SetActive(true);
                    acceptBtnText.text = ScriptLocalization.Accept;
                    decreaseOfferBtn.SetActive(false);
                    increaseOfferBtn.SetActive(false);
                }
                break;
            // No buttons are shown; the panel closes itself through Update or OnClickThrough. The
            // player info panel is refreshed so it reflects the agreed fee.
            case TransferOfferState.feeAgreed:
                {
                    displayText = Utils.StringFormat(ScriptLocalization.FeeAgreed);
                    backBtn.SetActive(false);
                    acceptBtn.SetActive(false);
                    decreaseOfferBtn.SetActive(false);
                    increaseOfferBtn.SetActive(false);

                    if (playerInfoPanel != null)
                    {
                        playerInfoPanel.RefreshPanelInfo();
                    }
                }
                break;
            // Only the back button stays, relabelled as an acknowledgement, so the user can only
            // close the panel.
            case TransferOfferState.agentRejected:
                {
                    displayText = Utils.StringFormat(ScriptLocalization.AgentRejected);
                    backBtn.SetActive(true);
                    backBtnText.text = ScriptLocalization.ButtonOkay;
                    acceptBtn.SetActive(false);
                    decreaseOfferBtn.SetActive(false);
                    increaseOfferBtn.SetActive(false);
                }
                break;
        }
        // The state is stored after the switch, which sets text and buttons without reading
        // currentState.
        currentState = newState;

        // Restarting the reveal here means every state change replays its line from the first
        // letter.
        StartTickerTape();
    }

    /// <summary>
    /// Returns twice the minimum fee minus the last bid, e.g. minimum 1,000,000 and last bid
    /// 900,000 give 1,100,000. It is reached from improveOffer when the rounded bid was between 75%
    /// and 100% of the minimum, so a bid closer to the minimum earns a lower final price.
    /// </summary>
    int GetFinalOfferAmount(int lastOffer)
    {
        return player.GetMinFeeThatTheClubWillAccept() - lastOffer + player.GetMinFeeThatTheClubWillAccept();
    }

    /// <summary>
    /// The avatar talks from here until UpdateDisplayedText reaches the end of the text.
    /// </summary>
    void StartTickerTape()
    {
        timeOnScreen = 0;
        UpdateDisplayedText();
        avatar.Speak(true);
    }

    public override void Update()
    {
        base.Update();

        timeOnScreen += Time.deltaTime;
        // The text is advanced every frame, whatever the state.
        UpdateDisplayedText();

        switch (currentState)
        {
            case TransferOfferState.feeAgreed:
                {
                    // The agreed state closes automatically 2 seconds after its text has fully
                    // appeared, e.g. 5 seconds for a 200-character line.
                    if (timeOnScreen > (displayText.Length * timeToNextLetter + 2))
                        Dismiss();
                }
                break;
        }
    }

    void UpdateDisplayedText()
    {
        // Null or empty text leaves the label as it was.
        if (displayText == null || displayText.Length == 0)
            return;

        // E.g. 0.03 seconds on screen at 0.015 seconds per letter shows 2 characters.
        float showLength = timeOnScreen / timeToNextLetter;

        int textLength = displayText.Length;
        // Once the whole line is out, the count is capped at the text length and the avatar stops
        // talking; this repeats each frame after that.
        if (showLength > textLength)
        {
            showLength = textLength;
            avatar.Speak(false);
        }
        int remainingLength = textLength - (int)showLength;

        // The revealed prefix uses the label's own colour and the rest is written in fully
        // transparent colour, so the whole line takes its final layout from the start and letters
        // appear in place without reflowing.
        avatarText.text = "<color=#" + Utils.ColorToHex(avatarText.color) + ">" + displayText.Substring(0, (int)showLength) + "</color><color=#00000000>" + displayText.Substring((int)showLength, remainingLength) + "</color>";
    }

    /// <summary>
    /// Shared rounding for every fee figure; it is public and static, so the same rounding can be
    /// used outside this panel.
    /// </summary>
    public static int RoundTransferFee(int transferFee)
    {
        return (int)Utils.RoundToSignificantFigure(transferFee);
    }

    int GetActualOffer()
    {
        // Only the stored bid is rounded here, so small raw steps may not change the displayed
        // figure.
        return RoundTransferFee(offer);
    }

    public void IncreaseOffer()
    {
        // The step size comes from Utils and depends on the current bid's magnitude, so larger
        // bids move in larger steps.
        offerIntervals = (int)Utils.GetSignificantFigureInterval(offer, true);

        //Increase by the interval
        offer += offerIntervals;

        // Clamped so repeated presses stop at the ceiling from BringIn.
        if (offer > maxOffer)
        {
            offer = maxOffer;
        }
        UpdateOfferText();
    }

    public void DecreaseOffer()
    {
        offerIntervals = (int)Utils.GetSignificantFigureInterval(offer, false);

        //Decrease by the interval
        offer -= offerIntervals;

        // Clamped so repeated presses stop at the floor.
        if (offer < minOffer)
        {
            offer = minOffer;
        }
        UpdateOfferText();
    }

    public void OnAccept()
    {
        ProcessOffer();
    }

    public void OnBack()
    {
        // Pulling out of the normal ultimatum stops any further bids for this player this window;
        // leaving from any other state only closes the panel.
        switch (currentState)
        {
            case TransferOfferState.ultimatum:
                {
                    TransferMarket.StopPlayerTransferBidsThisWindow(player);
                }
                break;
        }

        Dismiss();
    }

    void ProcessOffer()
    {
        Club myClub = GameController.Instance.GetMyClub();
        // The selling club's minimum fee drives every threshold below.
        float tempMinOffer = (float)player.GetMinFeeThatTheClubWillAccept();

        // The budget gets a 1% margin, e.g. a 1,000,000 budget allows bids up to 1,010,000.
        int remainingFunds = (int)(myClub._financeController.GetRemainingTransferBudget(true) * 1.01f);

        switch (currentState)
        {
            case TransferOfferState.makeInitialOffer:
                {
                    // This call is made on every opening submission, before any outcome is
                    // decided.
                    TransferMarket.PlayerOrStaffOfferMade();

                    // A bid over budget is blocked by the board: a mail is sent, the notification
                    // is set, the bid is recorded and the panel closes.
                    if (GetActualOffer() > remainingFunds)
                    {
                        //Personalise for Chairman
                        string chairmanName = Utils.StringFormat(ScriptLocalization.The_Board);
                        MailManager.AddMail(Mail.MailType.YourTransferBlocked, chairmanName, 3, 0, -2, player, null, null, GetActualOffer());

                        notification.SetMessageText(ScriptLocalization.The_Board, ScriptLocalization.Offerreceived);
                        TransferMarket.PlayerTransferBidMade(player, GetActualOffer(), false, true);
                        Dismiss();
                        return;
                    }

                    // Bands for a 1,000,000 minimum: below 750,000 moves to an ultimatum at
                    // 1,250,000 if affordable, else rejection; 750,000 to 999,999 asks for
                    // improvement; 1,000,000 or more is agreed. The opening bid is recorded with
                    // its last argument true, while later states pass false.
                    if ((float)GetActualOffer() < tempMinOffer * 0.75f)
                    {
                        //Up one level
                        if (GetMinUltimatumFee() <= remainingFunds)
                            SetupState(TransferOfferState.ultimatum);
                        else
                            SetupState(TransferOfferState.agentRejected);

                        TransferMarket.PlayerTransferBidMade(player, GetActualOffer(), false, true);
                        return;
                    }
                    else if ((float)GetActualOffer() < tempMinOffer)
                    {
                        SetupState(TransferOfferState.improveOffer);
                        TransferMarket.PlayerTransferBidMade(player, GetActualOffer(), false, true);
                        return;
                    }
                    else
                    {
                        //SEND OFFER CODE IF PLAYER WILL ACCEPT CONTRACT
                        SendAcceptableOffer(player, GetActualOffer(), true, notification);
                        SetupState(TransferOfferState.feeAgreed);

                        return;
                    }
                }
            // Same budget check and bands as the opening bid, except that the middle band now
            // leads to a final offer instead of another improvement round.
            case TransferOfferState.improveOffer:
                {
                    if (GetActualOffer() > remainingFunds)
                    {
                        //Personalise for Chairman
                        string chairmanName = Utils.StringFormat(ScriptLocalization.The_Board);
                        MailManager.AddMail(Mail.MailType.YourTransferBlocked, chairmanName, 3, 0, -2, player, null, null, GetActualOffer());

                        notification.SetMessageText(ScriptLocalization.The_Board, ScriptLocalization.Offerreceived);
                        TransferMarket.PlayerTransferBidMade(player, GetActualOffer(), false, false);
                        Dismiss();
                        return;
                    }

                    if ((float)GetActualOffer() < tempMinOffer * 0.75f)
                    {
                        TransferMarket.PlayerTransferBidMade(player, GetActualOffer(), false, false);
                        if (GetMinUltimatumFee() <= remainingFunds)
                            SetupState(TransferOfferState.ultimatum);
                        else
                            SetupState(TransferOfferState.agentRejected);
                    }
                    else if ((float)GetActualOffer() < tempMinOffer)
                    {
                        TransferMarket.PlayerTransferBidMade(player, GetActualOffer(), false, false);
                        // Affordability is checked against the final price derived from the raw
                        // bid, the same figure SetupState will show.
                        if (GetFinalOfferAmount(offer) <= remainingFunds)
                            SetupState(TransferOfferState.finalOffer);
                        else
                            SetupState(TransferOfferState.agentRejected);
                    }
                    else
                    {
                        //SEND OFFER CODE IF PLAYER WILL ACCEPT CONTRACT
                        SendAcceptableOffer(player, GetActualOffer(), false, notification);
                        SetupState(TransferOfferState.feeAgreed);
                    }
                }
                break;
            // In the fixed-price states the bid was set by SetupState, so Accept only needs the
            // budget check before the fee is agreed.
            case TransferOfferState.finalOffer:
            case TransferOfferState.ultimatum:
            case TransferOfferState.ultimatumStarPlayer:
                {
                    if (GetActualOffer() > remainingFunds)
                    {
                        //Personalise for Chairman
                        string chairmanName = Utils.StringFormat(ScriptLocalization.The_Board);
                        MailManager.AddMail(Mail.MailType.YourTransferBlocked, chairmanName, 3, 0, -2, player, null, null, GetActualOffer());

                        notification.SetMessageText(ScriptLocalization.The_Board, ScriptLocalization.Offerreceived);
                        TransferMarket.PlayerTransferBidMade(player, GetActualOffer(), false, false);
                        Dismiss();
                        return;
                    }

                    //SEND OFFER CODE IF PLAYER WILL ACCEPT CONTRACT
                    SendAcceptableOffer(player, GetActualOffer(), false);
                    SetupState(TransferOfferState.feeAgreed);
                }
                break;
        }
    }

    /// <summary>
    /// Called once the fee is acceptable; the outcome then depends on the player. If he is
    /// attracted to the club or can be persuaded, his agent sends an interested mail and the bid is
    /// recorded as successful. Otherwise the agent's rejection and the board's failure mail are
    /// both sent and the bid is recorded as unsuccessful. It is static so it can be called without
    /// an open panel, and the notification is optional.
    /// </summary>
    public static void SendAcceptableOffer(Player player, int actualOffer, bool firstBid = false, NotificationPopUp notification = null)
    {
        Club myClub = GameController.Instance.GetMyClub();
        bool willAttractedToClub = player.IsPlayerAttractedToClub(myClub);
        bool willPersuadedToJoinClub = player.CanPlayerBePersuadedToJoinClub(myClub);

        if (willAttractedToClub || willPersuadedToJoinClub)
        {
            string message = Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle));
            //Show notification message ACCEPTED TRANSFER TARGET in MAIN
            MailManager.AddMail(Mail.MailType.ContractOfferInterested, message, 3, 0, -1, player, null, null, actualOffer);

            TransferMarket.PlayerTransferBidMade(player, actualOffer, true, firstBid);
        }
        else
        {
            string message = Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle));
            //Show notification message REJECTED TRANSFER OFFER in MAIN
            MailManager.AddMail(Mail.MailType.NewContractOfferRejected, message, 7, 0, -2, player);

            //Personalise for Chairman
            message = Utils.StringFormat(ScriptLocalization.The_Board);
            MailManager.AddMail(Mail.MailType.YourTransferFailed, message, 7, 0, -2, player);

            TransferMarket.PlayerTransferBidMade(player, actualOffer, false, firstBid);
        }

        if (notification != null)
            notification.SetMessageText(ScriptLocalization.The_Board, ScriptLocalization.Offerreceived);
    }

    void UpdateOfferText()
    {
        // Always shows the rounded bid, the same figure that gets submitted.
        offerText.text = Utils.GetFormattedCurrency(GetActualOffer());
    }

    int GetMinUltimatumFee()
    {
        // Ultimatum price is 125% of the minimum fee, rounded, e.g. 1,000,000 becomes 1,250,000.
        return RoundTransferFee((int)(player.GetMinFeeThatTheClubWillAccept() * 1.25f));
    }
    int GetMinUltimatumStarPlayerFee()
    {
        // Star players are offered exactly the club's minimum fee, rounded, with no markup.
        return RoundTransferFee((int)((float)player.GetMinFeeThatTheClubWillAccept()));
    }

    public void OnClickThrough()
    {
        //Finish the text scrolling
        timeOnScreen = (displayText.Length + 1) * timeToNextLetter;

        switch (currentState)
        {
            // In the agreed state a click closes the panel at once instead of waiting for the
            // automatic close.
            case TransferOfferState.feeAgreed:
                {
                    Dismiss();
                }
                break;
        }
    }
}
