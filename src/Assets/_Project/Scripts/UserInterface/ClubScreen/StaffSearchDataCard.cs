/*
 * Shows a staff member's profile card and runs the approach flow for hiring them. SetStaff stores
 * the member, and BringIn, when called by the manager, fills each assigned widget from that
 * member, the user's club and its finances. OnMakeApproach runs a chain of checks, each ending in
 * a warning and return. It then opens the salary pop-up for unattached staff or bids whose fee was
 * accepted, and the compensation pop-up for staff at another club. Update re-runs the approach
 * once after a paid approach is flagged.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using static I2.Loc.ScriptLocalization;

public class StaffSearchDataCard : BasePanel
{
    [SerializeField]
    private Avatar _avatar;

    [SerializeField]
    private Text _roleText;

    [SerializeField]
    private Text _teamText;

    [SerializeField]
    private Text _nameText;

    [SerializeField]
    private Text _ratingText;

    [SerializeField]
    private Text _ageText;

    [SerializeField]
    private Text _nationalityText;

    [SerializeField]
    private Text _moraleText;

    [SerializeField]
    private Text _wageText;

    [SerializeField]
    private Text _contractExpiryText;

    [SerializeField]
    private ClubBadge _badge;

    [SerializeField]
    Text tierRating;

    [SerializeField]
    Text levelText;

    [SerializeField]
    Text status;

    [SerializeField]
    GameObject moraleUp;

    [SerializeField]
    GameObject moraleDown;

    [SerializeField]
    GameObject moraleLevel;

    [SerializeField]
    GameObject[] staffMoraleStates;

    public Text managementStyle;

    public Text playingStyle;

    public Text prefferedFormation;

    public Text possesionMentality;

    public Text defensiveStratergy;

    public Text extraInfo;

    public GameObject tacticleInfoPanel;

    public GameObject extraInfoPanel;

    public Text staffRatingText;

    public Text wageBudgetText;

    public Text availableFundsText;

    public Text playingSTyleText;

    public Text makeApproachBtnText;

    public Text agentName;

    public Avatar agentAvatar;

    /// <summary>
    /// Salary pop-up opened by GoToSalary; the compensation pop-up below is opened by
    /// GoToCompensation for staff who are at another club.
    /// </summary>
    public StaffRenewContractPopUp offerContractPopUp;

    public StaffAgreeCompensationPopUp agreeCompensationPopUp;

    public Avatar boardAvatar;

    /// <summary>
    /// The role switch in UpdateDisplayData activates one of these two badges and hides the other.
    /// </summary>
    public GameObject uEFABadge;
    public GameObject nonUEFABadge;

    /// <summary>
    /// Set by SetStaff before the panel is brought in; every display and approach step reads it.
    /// </summary>
    private Staff staffMember;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Only a BringIn driven by the manager refreshes the widgets, so SetStaff has to come
        // first for the new member to appear.
        if (calledByManager)
        {
            UpdateDisplayData();
        }
    }

    public void SetStaff(Staff newStaffMember)
    {
        staffMember = newStaffMember;
    }

    private void UpdateDisplayData()
    {
        // Everything inside this block reads the stored member; when none is set, none of these
        // widgets is touched.
        if (staffMember != null)
        {
            // Club is null for unattached staff, and the team text is then cleared.
            Club club = staffMember.GetClub();

            if (_avatar != null)
            {
                _avatar.SetFromSeed(staffMember._avatarID);
            }
            
            if (_roleText != null)
            {
                _roleText.text = Utils.GetRoleString(staffMember.Position);
            }

            if (_teamText != null)
            {
                if (club != null)
                {
                    _teamText.text = staffMember.GetClub().ClubName;
                }      
                else
                {
                    _teamText.text = "";
                }
            }

            if (_nameText != null)
            {
                _nameText.text = staffMember.Name;
            }

            if (_ageText != null)
            {
                // Joins the localized Aged label and the age number with a single space.
                _ageText.text = Aged + " " + staffMember.GetAge();
            }

            if (_nationalityText != null)
            {
                // The stored nationality is passed as a term to the localization manager, so the
                // displayed country follows the current language.
                _nationalityText.text = LocalizationManager.GetTranslation(staffMember.Nationality);
            }

            if (_badge != null)
            {
                _badge.SetBadge(staffMember.GetClub());
            }

            if(_ratingText != null)
            {
                _ratingText.text = staffMember.Rating.ToString();
            }

            if (_wageText != null)
            {
                _wageText.text = Utils.StringFormat("{0}", Utils.GetFormattedCurrency(staffMember.Wage));
            }

            // Unity object truthiness, false when the reference is unassigned or destroyed. The
            // funds come from the user's club, not the staff member's.
            if (availableFundsText)
            {
                availableFundsText.text = Utils.StringFormat(ScriptLocalization.FundsAvailableAmount, Utils.GetFormattedCurrency(GameController.Instance.GetMyClub()._financeController.GetRemainingTransferBudget(true)));
            }

            if (_contractExpiryText != null)
            {
                _contractExpiryText.text = staffMember.GetContractExpiryYearString();
            }

            if (_moraleText != null)
            {
                _moraleText.text = Utils.GetMoraleString(staffMember.Morale);
            }

            if (agentName != null)
            {
                agentName.text = Utils.GetAgentName(staffMember, false);
            }

            if (agentAvatar != null)
            {
                agentAvatar.SetFromSeed(Utils.GetAgentAvatar(staffMember, false));
            }


            // All three objects must be assigned. The sign of MoraleChange picks exactly one of
            // them: positive shows up, negative shows down, and zero shows level.
            if (moraleUp != null && moraleDown != null && moraleLevel != null)
            {
                if (staffMember.MoraleChange > 0f)
                {
                    moraleUp.SetActive(true);
                    moraleDown.SetActive(false);
                    moraleLevel.SetActive(false);
                }
                else if (staffMember.MoraleChange < 0f)
                {
                    moraleUp.SetActive(false);
                    moraleDown.SetActive(true);
                    moraleLevel.SetActive(false);
                }
                else
                {
                    moraleUp.SetActive(false);
                    moraleDown.SetActive(false);
                    moraleLevel.SetActive(true);
                }
            }

            // The morale state's int value indexes staffMoraleStates. The length check skips the
            // loop when the array has no slot for that state. Otherwise the matching object is
            // shown and every other one is hidden.
            Utils.MoraleState newMoraleState = Utils.GetMoraleState(staffMember.Morale);

            if (staffMoraleStates != null && staffMoraleStates.Length > (int)newMoraleState)
            {
                for (int i = 0; i < staffMoraleStates.Length; i++)
                {
                    if ((int)newMoraleState == i)
                    {
                        staffMoraleStates[i].SetActive(true);
                    }
                    else
                    {
                        staffMoraleStates[i].SetActive(false);
                    }
                }
            }

            if (levelText != null)
            {
                // Coaching-type roles get a coaching qualification and the UEFA badge.
                // Physiotherapists, sports scientists and commercial managers get the physio
                // qualification and the other badge. Roles not listed leave levelText and both
                // badges as they were.
                switch (staffMember.Position)
                {
                    case StaffType.Manager:                    
                    case StaffType.AssistantManager:
                    case StaffType.Coach:
                    case StaffType.AcademyManager:
                    case StaffType.Scout:
                    case StaffType.OverseasScout:
                    case StaffType.U23Manager:
                        {
                            levelText.text = Staff.GetCoachingQualification(staffMember.Rating);
                            if (uEFABadge != null && nonUEFABadge != null) { uEFABadge.SetActive(true); nonUEFABadge.SetActive(false); }
                            break;
                        }                       
                    case StaffType.Physiotherapist:
                    case StaffType.SportsScientist:
                        {
                            levelText.text = Staff.GetPhysioQualification(staffMember.Rating);
                            if (uEFABadge != null && nonUEFABadge != null) { uEFABadge.SetActive(false); nonUEFABadge.SetActive(true); }
                            break;
                        }
                    case StaffType.CommercialManager:
                        {
                            levelText.text = Staff.GetPhysioQualification(staffMember.Rating);
                            if (uEFABadge != null && nonUEFABadge != null) { uEFABadge.SetActive(false); nonUEFABadge.SetActive(true); }
                            break;
                        }
                }
            }
            

            // Uses the same role set as the coaching case above, and those roles show personality,
            // playstyle, formation, mentality and tactic. Every other role also activates both
            // panels but shows Unknown in those fields. The contract status line is filled in both
            // branches.
            if (staffMember.Position == StaffType.Manager || staffMember.Position == StaffType.AssistantManager || staffMember.Position == StaffType.Coach || staffMember.Position == StaffType.AcademyManager || staffMember.Position == StaffType.U23Manager || staffMember.Position == StaffType.Scout || staffMember.Position == StaffType.OverseasScout)
            {
                if (tacticleInfoPanel != null)
                {
                    tacticleInfoPanel.SetActive(true);
                }
                if (extraInfoPanel != null)
                {
                    extraInfoPanel.SetActive(true);
                }

                if (managementStyle != null)
                {
                    managementStyle.text = Utils.GetPersonalityString((int)staffMember.Personality);
                }
                if (playingStyle != null)
                {
                    playingStyle.text = Utils.GetPlayingStyleString((int)staffMember.PreferredPlaystyle);
                }

                if (prefferedFormation != null)
                {
                    prefferedFormation.text = Utils.GetFormationString(staffMember.PreferredFormation);
                }
                if (possesionMentality != null)
                {
                    possesionMentality.text = Utils.GetMentalityString(staffMember.Mentality);
                }
                if (defensiveStratergy != null)
                {
                    defensiveStratergy.text = Utils.GetTacticString(staffMember.Tactic);
                }
                if (extraInfo != null)
                {
                    extraInfo.text = staffMember.GetContractStatusString();
                }
            }
            else
            {
                if (tacticleInfoPanel != null)
                {
                    tacticleInfoPanel.SetActive(true);
                }
                if (extraInfoPanel != null)
                {
                    extraInfoPanel.SetActive(true);
                }

                if (managementStyle != null)
                {
                    managementStyle.text = Unknown;
                }
                if (playingStyle != null)
                {
                    playingStyle.text = Unknown;
                }
                if (prefferedFormation != null)
                {
                    prefferedFormation.text = Unknown;
                }
                if (possesionMentality != null)
                {
                    possesionMentality.text = Unknown;
                }
                if (defensiveStratergy != null)
                {
                    defensiveStratergy.text = Unknown;
                }
                if (extraInfo != null)
                {
                    extraInfo.text = staffMember.GetContractStatusString();
                }
            }

            if (status != null)
            {
                status.text = staffMember.GetContractStatusString();
            }

            // The user's club supplies the staff rating, wage budget and board avatar below.
            Club myClub = GameController.Instance.GetMyClub();
            if (staffRatingText != null)
            {             
                // Compares with the club's staff rating. For example, 70 against 65 shows the
                // higher-than-average text, and 65 against 65 shows the same-average text.
                if (staffMember.Rating > myClub.GetStaffRating())
                {
                    staffRatingText.text = StaffRatedHigherThanAverage;
                }
                else if (staffMember.Rating < myClub.GetStaffRating())
                {
                    staffRatingText.text = StaffRatedLowerThanAverage;
                }
                else
                {
                    staffRatingText.text = StaffRatedSameAverage;
                }
            }

            if (wageBudgetText) 
            {
                // The remaining wage budget, like the available funds, comes from the user's club
                // finance controller.
                wageBudgetText.text = Utils.StringFormat(ScriptLocalization.RemainingWageBudgetAmount, Utils.GetFormattedCurrency(myClub._financeController.GetRemainingWageBudget(true)));
            }
            
            if (boardAvatar != null)
            {
                boardAvatar.SetFromSeed(Avatar.GetSeedForBoard(myClub));
            }

            if (playingSTyleText)
            {                
                // Only assistant managers, coaches and academy managers show this line. The match
                // test compares the localized playstyle strings of this member and the club's
                // manager, not the raw values.
                if (staffMember.Position == StaffType.AssistantManager || staffMember.Position == StaffType.Coach || staffMember.Position == StaffType.AcademyManager)
                {
                    playingSTyleText.gameObject.SetActive(true);
                    Staff manager = myClub.GetStaffMember(StaffType.Manager);
                    if (Utils.GetPlayingStyleString((int)staffMember.PreferredPlaystyle).Equals(Utils.GetPlayingStyleString((int)manager.PreferredPlaystyle)))
                    {   
                        playingSTyleText.text = MatchesManagersPreferredPlayStyle;
                    }
                    else
                    {
                        playingSTyleText.text = DoesntMatchManagersPreferredPlayingStyle;
                    }
                }
                else
                {
                    playingSTyleText.gameObject.SetActive(false);
                }
            }
        }

        if (makeApproachBtnText != null)
        {
            // Shows Offer Contract when the member has no club or StaffTransferMarket reports an
            // accepted bid for them, and Make Approach otherwise.
            if (staffMember.GetClub() == null || StaffTransferMarket.HasHadBidAccepted(staffMember))
            {
                makeApproachBtnText.text = Offer_Contract;
            }
            else
            {
                makeApproachBtnText.text = Make_Approach;
            }
        }

    }

    /// <summary>
    /// Runs every frame. When the user has paid to approach this member and
    /// PlayerInfo_Panel.SetupPaidForBid is set, the flag is cleared before calling OnMakeApproach,
    /// so the approach runs once rather than on each frame.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (DataManager.Instance.CurrentUser.GetPaidToApproachPlayerStaff() == staffMember.StaffID && PlayerInfo_Panel.SetupPaidForBid)
        {
            PlayerInfo_Panel.SetupPaidForBid = false;
            OnMakeApproach();
        }

    }

    /// <summary>
    /// Checks run in a fixed order: budget, open offer for the role, filled role, manager
    /// objection, U23 finances, daily offer cap, then agent confidence. The first failure shows a
    /// warning and returns. Only after all of these pass are interest, persuadability and
    /// facilities used to pick a pop-up or a refusal.
    /// </summary>
    public void OnMakeApproach()
    {
        Club myClub = GameController.Instance.GetMyClub();

        // The role's current holder at the user's club; a StaffID of -1 is treated as an empty
        // slot further down.
        Staff currentMember = myClub.GetStaffMember(staffMember.Position);
        Staff manager = myClub.GetStaffMember(StaffType.Manager);

        bool skipBudgetCheck;

        // The budget check runs only for overseas scouts and U23 managers, because only they get
        // skipBudgetCheck set to false. For those roles, any positive count of days over the wage
        // or transfer budget brings the board's block.
        if (staffMember.Position == StaffType.OverseasScout || staffMember.Position == StaffType.U23Manager)
        {
            skipBudgetCheck = false;
        }
        else
        {
            skipBudgetCheck = true;
        }

        if (!skipBudgetCheck)
        {
            if (DataManager.Instance.CurrentUser.DaysOverBudget > 0 || DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
            {
               
                PanelManager.Instance.ShowWarning(The_Board, BoardBlocksOffers, Avatar.GetSeedForBoard(myClub), false, false);
                return;
            }
        }
       
        // A role can have only one open offer at a time, whichever member that offer targets.
        if (StaffTransferMarket.OpenOffersForStaffInThisRole(staffMember.Position))
        {     
            PanelManager.Instance.ShowWarning(Utils.StringFormat(The_Board), Utils.StringFormat(MadeOfferForThisRoleAlready, StaffController.GetStaffRoleString(staffMember.Position)), Avatar.GetSeedForBoard(GameController.Instance.GetMyClub()), false, false);
            return;
        }

        // The user must fire the current holder first; a StaffID of -1 counts as vacant.
        if(currentMember != null && currentMember.StaffID != -1)
        {  
           
            PanelManager.Instance.ShowWarning(Utils.StringFormat(The_Board), Utils.StringFormat(NeedToFire, StaffController.GetStaffRoleString(staffMember.Position)), Avatar.GetSeedForBoard(GameController.Instance.GetMyClub()), false, false);
            return;
        }

        // The manager objects when rated more than 10 above the candidate and the candidate is
        // rated 75 or less; physios and sports scientists are exempt. For example, with a manager
        // at 80, a candidate at 65 is blocked (80 > 75), a candidate at 70 is not (80 > 80 fails),
        // and a candidate at 76 is never blocked.
        if (staffMember.Position != StaffType.Physiotherapist && staffMember.Position != StaffType.SportsScientist && manager != null && manager.StaffID != -1 && manager.Rating > staffMember.Rating + 10 && staffMember.Rating <= 75)
        {          
            PanelManager.Instance.ShowWarning(manager.Name, Utils.StringFormat(ManagerNoHire), manager._avatarID, false, false);
            return;
        }

        // U23 managers are refused when the club's FinancialHealth is above 3.
        if (staffMember.Position == StaffType.U23Manager && (myClub._financeController.FinancialHealth > 3))
        {
            
            PanelManager.Instance.ShowWarning(Utils.StringFormat(The_Board), Utils.StringFormat(U23ManagerFinanceInsufficient), Avatar.GetSeedForBoard(GameController.Instance.GetMyClub()), false, false);
            return;
        }
        
        // The daily offer cap is shared through TransferMarket; once it is reached, no staff
        // approach goes further that day.
        if (TransferMarket.HasReachedMaxDailyOffers())
        {
            PanelManager.Instance.ShowWarning(Utils.StringFormat(The_Board), Utils.StringFormat(NoMoreOffersCanBeMadeToday), Avatar.GetSeedForBoard(GameController.Instance.GetMyClub()), false, false);
            return;
        }

        // An agent who has lost confidence still takes the approach when the user has paid to
        // approach this member.
        if (Utils.HasAgentLostConfidenceInYou(staffMember) && DataManager.Instance.CurrentUser.GetPaidToApproachPlayerStaff() != staffMember.StaffID)
        {
            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(AgentBusy), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, false);
            return;
        }

        // Having paid to approach this member counts as interest, whatever the member's attraction
        // to the club.
        bool staffMemberInterested = staffMember.IsStaffMemberAtractedToClub(myClub) || DataManager.Instance.CurrentUser.GetPaidToApproachPlayerStaff() == staffMember.StaffID;
        bool playerPersuadable = staffMember.CanPlayerBePersuadedToJoinClub(myClub);
        bool facilitiesGoodEnough = staffMember.AreFacilitiesGoodEnoughForStaff(myClub);

        //staff member is not at a club
        if (staffMember.GetClub() == null)
        {
            // A facilities shortfall produces a refusal only for physiotherapists and sports
            // scientists. For other roles with facilitiesGoodEnough false, neither branch runs and
            // the method ends without a pop-up.
            if (!facilitiesGoodEnough)
            {
                if(staffMember.Position == StaffType.Physiotherapist)
                {
                    PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningDueToMedicalLevel), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                    return;
                }
                else if(staffMember.Position == StaffType.SportsScientist)
                {
                    PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningDueToFitnessLevel), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                    return;
                }
                
            }
            else
            {
                // Unattached staff skip compensation and go straight to the salary offer when
                // interested. Staff who are persuadable but not interested get the same refusal
                // text as unpersuadable ones, but their warning is also passed the member.
                if (staffMemberInterested)
                {
                    GoToSalary();
                }
                else if(playerPersuadable)
                {
                    PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}",Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningClubOfYourSize), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true, staffMember);
                }
                else
                {
                    // say no interest in joinign club of your size
                    PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningClubOfYourSize), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                }
            }
           
        }
        //staff member is at another club
        else
        {
            StaffTransferState state;

            // The open bid's state decides the next step. feeAccepted re-runs the facilities and
            // interest checks and may open the salary pop-up, and wagesProposed shows the pending
            // warning. Any other state just returns.
            if (StaffTransferMarket.IsPlayerBidOpen(staffMember, out state))
            {
                //compensation fee accepted, now need to go through salary + contract length
                if (state == StaffTransferState.feeAccepted)
                {
                    if (!facilitiesGoodEnough)
                    {
                        if (staffMember.Position == StaffType.Physiotherapist)
                        {
                            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningDueToMedicalLevel), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                            return;
                        }
                        else if (staffMember.Position == StaffType.SportsScientist)
                        {
                            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningDueToFitnessLevel), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                            return;
                        }

                    }
                    else
                    {
                        if (staffMemberInterested)
                        {
                            GoToSalary();
                        }
                        else if (playerPersuadable)
                        {
                            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningClubOfYourSize), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true, staffMember);
                        }
                        else
                        {
                            // say no interest in joinign club of your size
                            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningClubOfYourSize), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                        }
                    }
                }
                //wages already proposed, waiting for a response
                else if (state == StaffTransferState.wagesProposed)
                {
                    ShowWaitingForResponseWarning();
                }

                return;
            }
            //no open bid from the player, so go to compensation
            else
            {
                // Three or more bids already made for this member end the approach with the
                // too-many-bids warning.
                if (StaffTransferMarket.GetNumPlayerBids(staffMember) >= 3)
                {
                    ShowTooManyBidsWarning();
                    return;
                }
                else
                {
                    if (!facilitiesGoodEnough)
                    {
                        if (staffMember.Position == StaffType.Physiotherapist)
                        {
                            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningDueToMedicalLevel), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                            return;
                        }
                        else if (staffMember.Position == StaffType.SportsScientist)
                        {
                            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningDueToFitnessLevel), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                            return;
                        }
                    }
                    else
                    {
                        // Here being persuadable is enough to go on to compensation, unlike the
                        // salary branches, where persuadable staff only get a refusal.
                        if(staffMemberInterested || playerPersuadable)
                        {
                            GoToCompensation();
                        }
                        else
                        {
                            // say no interest in joinign club of your size
                            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NoInterestInJoiningClubOfYourSize), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                        }
                                               
                    }
                }
               
            }
        }     
    }

    /// <summary>
    /// Reached only for staff at another club with no open bid, where a fee must be agreed before
    /// wages are discussed.
    /// </summary>
    private void GoToCompensation()
    {
        agreeCompensationPopUp.SetStaffMember(staffMember);
        agreeCompensationPopUp.BringIn();
    }

    private void GoToSalary()
    {
        // Configures the pop-up with this member before BringIn shows it.
        offerContractPopUp.SetStaffMember(staffMember, 0);
        offerContractPopUp.BringIn();
    }


    private void ShowWaitingForResponseWarning()
    {      
        PanelManager.Instance.ShowWarning(Utils.StringFormat(The_Board), Utils.StringFormat(OfferForStaffMemberPending), Avatar.GetSeedForBoard(GameController.Instance.GetMyClub()), false, false);
    }


    /// <summary>
    /// This warning comes from the agent rather than the board, with the agent's name and avatar as
    /// the sender.
    /// </summary>
    private void ShowTooManyBidsWarning()
    {
        PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), Utils.StringFormat(NotAcceptingOffersFromYouAtThisTime), Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, false);
    }
}
