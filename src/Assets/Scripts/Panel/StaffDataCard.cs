/*
 * Fills a staff card's UI from one staff member of a club, and sends the card's buttons to pop-ups
 * and ticker-tape messages about that member. GetClub chooses the club from a serialized club ID,
 * an editor Staff_Panel parent, or the player's club. Each handler then looks the member up again
 * by _staffType through GetClub rather than keeping a reference. OnEnable takes the staff type
 * from a MyStaffDataCard on the same object if there is one, redraws, and subscribes to avatar and
 * staff-name change events so the card redraws when they fire; OnDisable removes those
 * subscriptions. UpdateDisplayData checks every UI reference for null and skips it, so one script
 * can serve card layouts that leave fields unassigned.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
using UnityEngine.EventSystems;


public class StaffDataCard : MonoBehaviour {

    [SerializeField] Avatar		_avatar;
    [SerializeField] GameObject silhouetteAvatar;

    [SerializeField] StaffType	_staffType;
    /// <summary>
    /// Above zero, GetClub uses the club with this ID from DataManager; zero or below makes it use
    /// the editor panel's club or the player's club.
    /// </summary>
    [SerializeField] int		_clubID;

    [SerializeField] Text		_staffRoleText;
    [SerializeField] Text		_clubNameText;
    [SerializeField] Text		_nameText;
    [SerializeField] Text		_ratingText;
    [SerializeField] Text		_ageText;
    [SerializeField] Text		_nationalityText;
    [SerializeField] Text		_moraleText;
    [SerializeField] Text		_wageText;
    [SerializeField] Text		_contractExpiryText;

    [SerializeField] ClubBadge	_badge;

    [SerializeField] Text levelText;
    [SerializeField] Text status;
    [SerializeField]GameObject moraleUp;
    [SerializeField]GameObject moraleDown;
    [SerializeField]GameObject moraleLevel;

    /// <summary>
    /// One object per morale state, indexed by the integer value of Utils.MoraleState;
    /// UpdateDisplayData activates only the one matching the member's morale.
    /// </summary>
    [SerializeField]GameObject[] staffMoraleStates;

    [SerializeField] Button traingBtn;
    [SerializeField] Text traingBtnText;

    [SerializeField] Text debugMoraleValue;

    [SerializeField] Text joinedClubText;

    public Text			agentName;
    public Avatar		agentAvatar;

    public StaffTrainingPopUp trainingPopUp;
    public StaffRenewContractPopUp renewContractPopUp;
    public StaffTerminateContractPopUp terminateContractPopUp;
    public ForceTacticsPopUp forceTacticsPopUp;

    /// <summary>
    /// UpdateDisplayData shows uEFABadge for the coaching roles and nonUEFABadge for the
    /// physio-style roles, and only when both are assigned.
    /// </summary>
    public GameObject uEFABadge;
    public GameObject nonUEFABadge;

    MyStaffDataCard parentDataCard;

    void OnEnable(){

        // The component lookup runs once, and the cached result is reused on later enables.
        if(parentDataCard == null)
        {
            parentDataCard = GetComponent<MyStaffDataCard>();
        }

        // This overrides the serialized _staffType before UpdateDisplayData below reads it, so the
        // card follows whatever its MyStaffDataCard reports.
        if (parentDataCard != null)
        {
            _staffType = parentDataCard.GetStaffType();
        }

        UpdateDisplayData();

        // All three events lead to the same full redraw. Adding them here and removing them in
        // OnDisable means a disabled card is not redrawn and an enabled card holds one
        // subscription per event.
        CreateAvatar_Panel.OnStaffAvatarChanged += AvatarChanged;
        CreateAvatar_Panel.OnUserAvatarChanged += AvatarChanged;
        TextEntryPopUp.OnStaffNameChanged += AvatarChanged;
    }

    void OnDisable(){
        CreateAvatar_Panel.OnStaffAvatarChanged -= AvatarChanged;
        CreateAvatar_Panel.OnUserAvatarChanged -= AvatarChanged;
        TextEntryPopUp.OnStaffNameChanged -= AvatarChanged;
    }

    private Club GetClub()
    {
        Club club;
        // Priority order: an explicit club ID first, then an editor Staff_Panel ancestor, then the
        // player's club.
        if(_clubID > 0)
        {
            // Find returns null when no club has this ID, and UpdateDisplayData then leaves the
            // card unchanged.
            club = DataManager.Instance.Clubs.Find(c => c.ClubID == _clubID);
        }
        else
        {
            Staff_Panel dontLook = GetComponentInParent<Staff_Panel>();
            // Only a Staff_Panel whose object name contains "EDITOR" switches to its setup club;
            // any other ancestor panel falls through to the player's club.
            if(dontLook != null && dontLook.name.Contains("EDITOR"))
            {
                club = dontLook.GetSetupForClub();
            } else
            {
                club = GameController.Instance.GetMyClub();
            }
        }
        
        return club;
    }

    public void UpdateDisplayData(){

        Club myClub = GetClub();

        // With no club, nothing is written, not even the blank card, so the texts keep whatever
        // they showed before.
        if(myClub != null)
        {
            if (_clubNameText != null)
            {
                _clubNameText.text = myClub.ClubName;
            }

            Staff staffMember = myClub.GetStaffMember( _staffType );
            
            // A club with no member of this type gets the blank card instead of these fields.
            if( staffMember != null ){

                if (_avatar != null)
                {
                    // A StaffID of -1 marks a member with no real avatar: the avatar is hidden and
                    // the silhouette below is shown in its place.
                    if(staffMember.StaffID == -1)
                    {
                        _avatar.gameObject.SetActive(false);
                    }
                    else
                    {
                        _avatar.gameObject.SetActive(true);
                        _avatar.SetFromSeed(staffMember._avatarID);
                    }

                }

                if (silhouetteAvatar != null)
                {
                    if (staffMember.StaffID == -1)
                    {
                        silhouetteAvatar.SetActive(true);
                    }
                    else
                    {
                        silhouetteAvatar.SetActive(false);
                    }
                }

                if (_staffRoleText != null)
                {
                    // The interim label needs all three conditions: the member is a Manager,
                    // belongs to the player's own club, and the current user has promoted the
                    // assistant manager. A manager at any other club gets the normal role string.
                    if (staffMember.Position == StaffType.Manager && staffMember.GetClub() != null && staffMember.GetClub() == GameController.Instance.GetMyClub() && DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
                        _staffRoleText.text = I2.Loc.ScriptLocalization.InterimManager;
                    else
                        _staffRoleText.text = Utils.GetRoleString(staffMember.Position);
                }

                if(_nameText != null){
                    _nameText.text			= staffMember.Name;
                }
                if (_ageText != null){
                    _ageText.text			= I2.Loc.ScriptLocalization.Aged + " " + staffMember.GetAge().ToString();
                }

                if (_nationalityText != null){
                    _nationalityText.text = I2.Loc.LocalizationManager.GetTranslation(staffMember.Nationality);
                }

                if (_ratingText != null){
                    _ratingText.text		= staffMember.Rating.ToString();
                }                
                if (_wageText != null){
                    _wageText.text			= Utils.StringFormat("{0}",Utils.GetFormattedCurrency( staffMember.Wage));
                }                

                if (_badge != null){
                    _badge.SetBadge(staffMember.GetClub());
                }

                 if (_contractExpiryText != null){
                    _contractExpiryText.text			= staffMember.GetContractExpiryYearString();
                }

                if (_moraleText != null){
                    _moraleText.text = Utils.GetMoraleString(staffMember.Morale);
                }

                if(agentName != null){
                    agentName.text = Utils.GetAgentName(staffMember, false);
                }

                if(agentAvatar != null){
                    agentAvatar.SetFromSeed(Utils.GetAgentAvatar(staffMember, false));
                }

                // Example: if the member's morale maps to state 2 and the array holds four
                // objects, index 2 is activated and indexes 0, 1 and 3 are deactivated.
                Utils.MoraleState moraleState = Utils.GetMoraleState(staffMember.Morale);
                // The length check skips the whole block when the array has no slot for the
                // current state, so nothing is toggled, not even the other slots.
                if(staffMoraleStates != null && staffMoraleStates.Length > (int) moraleState){
                    for(int i=0; i < staffMoraleStates.Length; i++){
                        if(staffMoraleStates[i] != null){
                            if((int) moraleState == i)
                            {
                                staffMoraleStates[i].SetActive(true);
                            }
                            else
                            {
                                staffMoraleStates[i].SetActive(false);
                            }
                        }
                    }
                }

                if (levelText != null)
                {
                    // Coaching roles show a coaching qualification and physio-style roles a physio
                    // qualification, both derived from Rating. Any staff type not listed leaves
                    // levelText as it was.
                    switch(_staffType)
                    {
                       
                        case StaffType.Manager:
                        case StaffType.AssistantManager:
                        case StaffType.Coach:
                        case StaffType.AcademyManager:
                        case StaffType.Scout:
                        case StaffType.OverseasScout:
                        case StaffType.U23Manager:
                            levelText.text = Staff.GetCoachingQualification(staffMember.Rating);
                            if(uEFABadge != null && nonUEFABadge != null) {
                                uEFABadge.SetActive(true);
                                nonUEFABadge.SetActive(false);
                            }
                            break;
                        case StaffType.Physiotherapist:
                        case StaffType.SportsScientist:
                        case StaffType.CommercialManager:
                            levelText.text = Staff.GetPhysioQualification(staffMember.Rating);
                            if(uEFABadge != null && nonUEFABadge != null) {
                                uEFABadge.SetActive(false);
                                nonUEFABadge.SetActive(true);
                            }
                            break;

                    }
                }

                if(status != null){
                    status.text = staffMember.GetContractStatusString();
                }

                if(debugMoraleValue != null){
                    // The debug morale text is always cleared here, so that field never shows a
                    // value.
                    debugMoraleValue.text = "";
                }

                if(traingBtn != null){
                    // Training is blocked above a rating of 90 or while this member's training is
                    // already in progress. For example, a rating of 91 disables the button, while
                    // 90 leaves it usable if no training is running.
                    if(staffMember.Rating > 90 || TickerTapeList.IsStaffTrainingInProgress(staffMember)){
                        traingBtn.interactable = false;
                        if(traingBtnText != null)
                        {
                            traingBtnText.text = I2.Loc.ScriptLocalization.Training_NA;
                        }
                    }else{
                        traingBtn.interactable = true;
                        if(traingBtnText != null)
                        {
                            traingBtnText.text = I2.Loc.ScriptLocalization.Train_Staff;
                        }
                    }
                }

                // The sign of MoraleChange picks the object shown: positive shows up, negative
                // shows down, and exactly zero shows the level marker. All three objects must be
                // assigned for any of them to change.
                if(moraleUp != null && moraleDown != null && moraleLevel != null){
                    if(staffMember.MoraleChange > 0.0f){
                        moraleUp.SetActive(true);
                        moraleDown.SetActive(false);
                        moraleLevel.SetActive(false);
                    }else if(staffMember.MoraleChange < 0.0f){
                        moraleUp.SetActive(false);
                        moraleDown.SetActive(true);
                        moraleLevel.SetActive(false);
                    } else {
                        moraleUp.SetActive(false);
                        moraleDown.SetActive(false);
                        moraleLevel.SetActive(true);
                    }
                }

                if(joinedClubText != null){
                    joinedClubText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.JoinedTheClubOn, staffMember.GetContractStartDateString());
                }

                
            } else {
                SetBlankCard();
            }

            
        }
    }

    /// <summary>
    /// Resets only the avatar, silhouette, name, age and rating fields. Other texts such as wage or
    /// role keep their earlier values.
    /// </summary>
    private void SetBlankCard()
    {
        if (_avatar != null)
        {
            _avatar.gameObject.SetActive(false);
        }

        if (silhouetteAvatar != null)
        {
            silhouetteAvatar.SetActive(true);
        }
          
        if (_nameText != null)
        {
            _nameText.text = I2.Loc.ScriptLocalization.NotApplicable;
        }
        if (_ageText != null)
        {
            _ageText.text = string.Empty;            
        }
        if (_ratingText != null)
        {
            _ratingText.text = "-";
        }
    }

    public StaffType GetStaffType(){
        return _staffType;
    }

    public void OnClickTraining(){
        
        if(trainingPopUp){
            // The member is fetched again when clicked, so the pop-up gets whoever holds the role
            // now, which may be null if the role is empty.
            Club myClub = GetClub();
            if(myClub != null){
                Staff staffMember = myClub.GetStaffMember( _staffType );
                trainingPopUp.SetStaffType(staffMember, this);
                trainingPopUp.BringIn();
            }
        }
    }

    public void OnClickRenewContract()
    {
        Club myClub = GetClub();
        if (myClub != null)
        {
            Staff staffMember = myClub.GetStaffMember(_staffType);

            bool requiresHQ;
            // Only OverseasScout and U23Manager members get requiresHQ set to false, and only for
            // them does the board budget check below run.
            if (staffMember.Position == StaffType.OverseasScout || staffMember.Position == StaffType.U23Manager)
            {
                requiresHQ = false;
            }
            else
            {
                requiresHQ = true;
            }
            
            if (!requiresHQ)
            {
                // Any day over either the wage budget or the transfer budget makes the board block
                // the renewal, and the method stops before the agent checks.
                if (DataManager.Instance.CurrentUser.DaysOverBudget > 0 || DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
                {
                    Club myClub1 = GameController.Instance.GetMyClub();
                    PanelManager.Instance.ShowWarning(I2.Loc.ScriptLocalization.The_Board, I2.Loc.ScriptLocalization.BoardBlocksOffers, Avatar.GetSeedForBoard(myClub1));
                    return;
                }
            }

            // The agent refusals run in order: not attracted to a new contract, then too little
            // time left before the contract deadline, then more than 18 months left. The first
            // check that fails shows its message and returns, so the pop-up opens only when all
            // three pass.
            if (!staffMember.IsStaffMemberAtractedToNewContract())
            {
                PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), I2.Loc.ScriptLocalization.ThankYouClientNotInterestedNewChallenge, Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false), false, true);
                return;
            }


            if (staffMember.GetRemainingContractDays() < staffMember.GetDaysToContractDeadline())
            {
                PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), I2.Loc.ScriptLocalization.ThankYouClientNotInterestedWillLeave, Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false));
                return;
            }

            // Example: 19 remaining months is refused, while 18 passes on to the renewal pop-up.
            if (staffMember.GetRemainingContractMonths() > 18)
            {
                PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)staffMember.PreferredPlaystyle, false)), I2.Loc.ScriptLocalization.ThankYouClientNotInterestedYearsLeft, Utils.GetAgentAvatar((PlayStyle)staffMember.PreferredPlaystyle, false));
                return;
            }

            // The pop-up gets only the staff type and finds the member itself.
            if (renewContractPopUp)
            {
                renewContractPopUp.SetStaffType(_staffType);
                renewContractPopUp.BringIn();
            }
        }
    }

    public void OnClickTerminateContract()
    {
        if (terminateContractPopUp != null)
        {
            terminateContractPopUp.SetStaffType(_staffType);
            terminateContractPopUp.BringIn();
        }
    }

    public void OnSetPlayingStyle()
    {
        // Compares the member's preferred playstyle with the user's. A match gives an agreement
        // message; a mismatch gives a Yes/No adoption prompt, unless Personality equals 5, which
        // gives the won't-adopt message with only an OK button.
        Staff coach = GetClub().GetStaffMember(_staffType);
        
        if(coach.PreferredPlaystyle != DataManager.Instance.CurrentUser.PreferredPlaystyle)
        {
            if (coach.Personality != 5)
                PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.CoachAdoptPlaystyle, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.BtnYes);
            else
                PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.CoachWontAdoptPlaystyle, null, I2.Loc.ScriptLocalization.ButtonOkay);
        }
        else
        {
            PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.CoachAgreesWithPlaystyle, null, I2.Loc.ScriptLocalization.ButtonOkay);
        }
    }

    public void OnSuggestTactics()
    {
        Staff coach = GetClub().GetStaffMember(_staffType);
        // The pop-up gets this card as well as the member.
        forceTacticsPopUp.SetStaff(coach, this);
        forceTacticsPopUp.BringIn();
    }

    public void OnMeetManager()
    {
        Staff coach = GetClub().GetStaffMember(_staffType);
        // clearMessages is set to true for this message, which no other ticker-tape call in this
        // class does.
        PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.TalkToManagerIntro, null, I2.Loc.ScriptLocalization.ButtonOkay, clearMessages:true);
    }

    /// <summary>
    /// Matches the parameterless signature of the three events subscribed in OnEnable and sends
    /// each of them to the full redraw.
    /// </summary>
    void AvatarChanged()
    {
        UpdateDisplayData();
    }
}
