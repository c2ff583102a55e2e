/*
 * Fills a player detail screen from one Player and controls which transfer, loan, contract,
 * shortlist and training actions the user can take on that player. SetPlayer is the entry point.
 * It stores the player in _player, writes the labels, sliders and colours, then calls
 * UpdateButtons, UpdateYouthSeniorBoxes and RefreshPanelInfo; these helpers read _player, so
 * SetPlayer must run before them. Each click handler checks the user's club, the budget-overrun
 * counters and TransferMarket state in a fixed order, shows a warning and returns at the first
 * failed check, and otherwise opens a popup or changes game state. Update polls a static flag so
 * that a paid approach can re-run OnClickMakeApproach once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Overrides BringIn, Dismiss and Update from BasePanel to keep button states and the retraining
/// event subscription in step with the player on show.
/// </summary>
public class PlayerInfo_Panel : BasePanel {

    /// <summary>
    /// ClubID value the panel treats as the user's youth team. Such players show the user's club
    /// name, the Youth_Wage label, an end-of-season contract and no valuation. They also get the
    /// youth buttons and boxes, and OnClickRenewContract hires them directly.
    /// </summary>
    private const int YouthTeamClubID = -10;

    [SerializeField]
    private Avatar _avatar;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _overallRating;
    [SerializeField]
    private Text _role;
    [SerializeField]
    private Text _position;
    [SerializeField]
    private Text _age;
    [SerializeField]
    private Text _club;
    [SerializeField]
    private Text _nationality;
    [SerializeField]
    private Text injuredText;
    [SerializeField]
    private Text _wage;
    [SerializeField]
    private Text _contractExpiry;
    [SerializeField]
    private Text _value;
    [SerializeField]
    private Text _preferredStyle;
    [SerializeField]
    private Text _status;
    [SerializeField]
    private Text _loanStatus;
    [SerializeField]
    private Text _goalkeeping;
    [SerializeField]
    private Text _defending;
    [SerializeField]
    private Text _midfielding;
    [SerializeField]
    private Text _attacking;
    [SerializeField]
    private Text _finishing;
    [SerializeField]
    private Text morale;
    [SerializeField]
    private GameObject moraleUp;
    [SerializeField]
    private GameObject moraleDown;
    [SerializeField]
    private GameObject moraleLevel;
    /// <summary>
    /// One object per Utils.MoraleState, indexed by the enum's integer value; SetPlayer activates
    /// only the entry that matches the player's current morale.
    /// </summary>
    [SerializeField]
    private GameObject[] playerMoraleStates;
    [SerializeField]
    private ClubBadge _badge;
    [SerializeField]
    private Slider _fitnessSlider;
    [SerializeField]
    private Slider _matchFitSlider;
    [SerializeField]
    private Image _injuryIcon;
    /// <summary>
    /// Set to an empty string on every SetPlayer call and not written anywhere else in this class.
    /// </summary>
    [SerializeField]
    private Text debugMoraleValue;
    [SerializeField]
    private Text _availableWageText;
    [SerializeField]
    private Text _availableFundsText;
    [SerializeField]
    private Text transferListBtnText;
    [SerializeField]
    private Button transferButton;
    [SerializeField]
    private Button renewContractButton;
    [SerializeField]
    private Button loanButton;
    [SerializeField]
    private Text loanButtonText;
    [SerializeField]
    private Button makeApprochButton;
    [SerializeField]
    private Text makeApproachBtnText;
    [SerializeField]
    private Text shortlistBtnText;
    /// <summary>
    /// Senior action buttons: hidden for youth-team players, and shown but not interactable for
    /// players on loan (see UpdateButtons).
    /// </summary>
    [SerializeField]
    private Button[] _actionButtons;
    /// <summary>
    /// Parallel to _recentForm and to the player's _matchRating array. Slots past either array's
    /// length are skipped, so the inspector may hold fewer slots than there are ratings.
    /// </summary>
    [SerializeField]
    private Image[] _recentFormBG;
    [SerializeField]
    private Text[] _recentForm;
    [SerializeField]
    private Image _averageFormBG;
    [SerializeField]
    private Text _averageForm;

    /// <summary>
    /// The youth counterpart of _actionButtons: shown and interactable only while the player's
    /// ClubID is the youth value.
    /// </summary>
    [SerializeField]
    private Button[] _youthPlayerButtons;
    /// <summary>
    /// Toggled as a pair with _seniorPlayerBoxes by UpdateYouthSeniorBoxes; whichever set matches
    /// the player is activated and the other is deactivated.
    /// </summary>
    [SerializeField]
    private GameObject[] _youthPlayerBoxes;
    [SerializeField]
    private GameObject[] _seniorPlayerBoxes;

    [SerializeField]
    private PlayerRetraining_Popup _retrainingPopup;
    /// <summary>
    /// Retraining button label. SetTrainingString reaches the Button on this label's parent
    /// transform to lock or unlock it.
    /// </summary>
    [SerializeField]
    private Text _retrainingString;


    public StaffRenewContractPopUp renewContractPopUp;
    public StaffTerminateContractPopUp terminateContractPopUp;
    public TransfersMakeOfferPopUp transfersMakeOfferPopUp;
    public TransferListPlayerPopUp transferListPlayerPopUp;
    public LoanAgreement_Popup _loanAgreementPopup;

    public GameObject potentialReportBtn;
    public Text _potentialReportBtnText;

    public PotentialReportPopUp potentialReportPopUp;

    public SpecialistTrainingPopUp trainingPopUp;
    public Text trainingReportBtnText;

    /// <summary>
    /// Report panels tried in order by the end of SetPlayer, after _statsDisplay, to decide which
    /// one to bring in.
    /// </summary>
    public BasePanel _youthReport;
    public PotentialReport _potentialReport;
    public PlayerStatsDisplay _statsDisplay;
    public ScoutReport _scoutReport;

    public Text managersThoughts;
    public Text mentality;
    public Image positionBackground;

    public GameObject suspension;
    public Text suspensionInfo;

    public Text agentName;
    public Avatar agentAvatar;
    public GameObject youthReportBox;
    public Text starPlayer;

    /// <summary>
    /// Static, so it is shared by every instance of this panel. Update consumes and clears it once
    /// the current user's paid-approach player ID equals the shown player's ID.
    /// </summary>
    public static bool SetupPaidForBid;
    public Player _player;

    /// <summary>
    /// The player is stored in _player before anything else, and a null player throws straight
    /// away. Every later helper in this class reads _player rather than the parameter.
    /// </summary>
    public void SetPlayer ( Player p ) {
        _player = p;

        if ( p == null ) {
            throw new Exception ( "Null player passed through to player info panel" );
        }

        if ( _avatar != null ) {
            _avatar.SetFromSeed ( p._avatarID );
            _avatar.SetPlayerClothes ( 1, p.GetKitColor ( 1 ), p.GetKitColor ( 2 ) );
        }

        if ( _name != null ) {
            _name.text = p.PlayerName;
        }

        if ( _overallRating != null ) {
            _overallRating.text = p.GetRoundedOverallRating ().ToString ();
        }

        if ( _role != null ) {
            _role.text = p.GetRoleString ();
        }

        if ( _position != null ) {
            _position.text = Player.GetExactRoleString ( p.Position );
        }

        if ( _age != null ) {
            _age.text = ScriptLocalization.Aged + " " + p.GetAge ().ToString ();
        }

        // Youth players have no club object, so their ClubID decides between the user's club name
        // and the free agent label; a player with a real club always shows that club's name.
        if ( p.GetClub () == null ) {
            if ( p.ClubID == YouthTeamClubID ) {
                _club.text = GameController.Instance.GetMyClub ().ClubName;
            } else {
                _club.text = ScriptLocalization.FreeAgent; // "Free Agent";
            }
        } else {
            _club.text = p.GetClub ().ClubName;
        }

        _nationality.text = LocalizationManager.GetTranslation ( p.Nationality );

        if ( _badge != null ) {
            _badge.SetBadge ( p.GetClub () );
        }

        // Ratings are stored multiplied by 100, so a stored 750 is shown as "7.5".
        for ( int i = 0; i < p._matchRating.Length; i++ ) {
            float val = p._matchRating[i] / 100f;

            if ( i < _recentForm.Length && _recentForm[i] != null ) {
                _recentForm[i].text = val.ToString ();
            }
            // The value is divided by 10 again to give a 0 to 1 scale for the colour, so the same
            // rating drives both the text and its background.
            if ( i < _recentFormBG.Length ) {
                val /= 10;
                if ( _recentFormBG[i] != null ) {
                    // Red falls and green rises with the rating. For 7.5 (val 0.75): red =
                    // min(2.25 - 1.5, 1) = 0.75 and green = (0.75 - 0.3) / 0.7 ≈ 0.64. At 10.0
                    // this gives red 0.25 and green 1. At 3.0 or lower, red is 1 and green is 0 or
                    // below.
                    _recentFormBG[i].color = new Color ( Mathf.Min ( 2.25f - val * 2f, 1f ), Mathf.Min ( (val - 0.3f) / 0.7f, 1f ), 0f );
                }
            }
        }

        if ( _averageForm != null ) {
            _averageForm.text = p.GetAverageMatchRatingString ();

            if ( _averageFormBG != null ) {
                _averageFormBG.color = p.GetAverageMatchRatingColor ();
            }
        }

        // Refreshes the retraining label for the newly stored _player; the same method is also
        // subscribed as the retrain event handler at the end of SetPlayer.
        SetTrainingString ();

        if ( morale != null ) {
            morale.text = Utils.GetMoraleString ( p.Morale );
        }

        // The arrows follow the sign of MoraleChange: positive shows up, negative shows down, and
        // zero shows the level marker. The block is skipped unless all three objects are assigned.
        if ( moraleUp != null && moraleDown != null && moraleLevel != null ) {
            if ( p.MoraleChange > 0 ) {
                moraleUp.SetActive ( true );
                moraleDown.SetActive ( false );
                moraleLevel.SetActive ( false );
            } else if ( p.MoraleChange < 0 ) {
                moraleUp.SetActive ( false );
                moraleDown.SetActive ( true );
                moraleLevel.SetActive ( false );
            } else {
                moraleUp.SetActive ( false );
                moraleDown.SetActive ( false );
                moraleLevel.SetActive ( true );
            }
        }

        // The length check stops the array being indexed past its end. If fewer state objects are
        // wired than the enum value needs, none of them are changed.
        Utils.MoraleState moraleState = Utils.GetMoraleState ( _player.Morale );
        if ( playerMoraleStates != null && playerMoraleStates.Length > (int)moraleState ) {
            for ( int i = 0; i < playerMoraleStates.Length; i++ ) {
                if ( (int)moraleState == i ) {
                    playerMoraleStates[i].SetActive ( true );
                } else {
                    playerMoraleStates[i].SetActive ( false );
                }
            }
        }

        // The youth wage label replaces the currency amount for youth-team players.
        if ( p.ClubID == YouthTeamClubID ) {
            _wage.text = ScriptLocalization.Youth_Wage;
        } else {
            _wage.text = Utils.GetFormattedCurrency ( p.Wage );
        }

        UpdateButtons ();
        UpdateYouthSeniorBoxes ();

        // A loan takes priority over the youth and contract branches below: both contract expiry
        // and value read not applicable.
        if ( p.IsOnLoan () ) {
            _contractExpiry.text = ScriptLocalization.NotApplicable;
            _value.text = ScriptLocalization.NotApplicable;
        } else {
            if ( _contractExpiry != null ) {
                // For non-youth players a null ContractEnd is shown as expired. Youth players
                // always show end of season.
                if ( p.ClubID != YouthTeamClubID ) {
                    if ( p.ContractEnd != null ) {
                        _contractExpiry.text = p.ContractEnd;
                    } else {
                        _contractExpiry.text = ScriptLocalization.Expired;
                    }
                } else {
                    _contractExpiry.text = ScriptLocalization.End_of_Season;
                }
            }

            if ( _value != null ) {
                if ( p.ClubID != YouthTeamClubID ) {
                    // The value shown is GetGenericPlayerValuation formatted as currency, the same
                    // figure OnClickMakeApproach compares with the transfer budget.
                    _value.text = Utils.StringFormat ( "{0}", Utils.GetFormattedCurrency ( p.GetGenericPlayerValuation () ) );
                } else {
                    _value.text = ScriptLocalization.NotApplicable;
                }
            }
        }

        _preferredStyle.text = Utils.GetPlayingStyleString ( (int)p.PreferredPlaystyle );
        _status.text = p.GetContractStatusString();

        if ( _loanStatus != null ) {
            if ( p.IsOnLoan() ) {
                // The lending club is found by LastClubID in DataManager's full club list. If no
                // club matches, the loan label is hidden instead of keeping its old text.
                Club c = DataManager.Instance.Clubs.Find( delegate ( Club cur ) {
                    return cur.ClubID == p.LastClubID;
                } );
                if ( c != null ) {
                    _loanStatus.gameObject.SetActive ( true );
                    _loanStatus.text = Utils.StringFormat ( ScriptLocalization.OnLoanFrom, c.ClubName );
                } else {
                    _loanStatus.gameObject.SetActive ( false );
                }
            } else {
                _loanStatus.gameObject.SetActive ( false );
            }
        }

        // Attributes are floored, not rounded, so 67.9 shows as "67".
        _goalkeeping.text = Mathf.Floor ( p.Goalkeeping ).ToString ();
        _defending.text = Mathf.Floor ( p.Defending ).ToString ();
        _midfielding.text = Mathf.Floor ( p.Midfielding ).ToString ();
        _attacking.text = Mathf.Floor ( p.Attacking ).ToString ();
        _finishing.text = Mathf.Floor ( p.Finishing ).ToString ();

        if ( _statsDisplay != null ) {
            _statsDisplay.SetPlayer ( p );
        }

        if ( _scoutReport != null ) {
            _scoutReport.SetPlayer ( p );
        }

        // Fitness 0 to 100 becomes a slider value of 0 to 1 and feeds the same colour ramp as the
        // form backgrounds. For fitness 80 (0.8): red = min(2.25 - 1.6, 1) = 0.65 and green = 0.5
        // / 0.7 ≈ 0.71.
        if ( _fitnessSlider != null ) {
            _fitnessSlider.value = _player.Fitness / 100f;
            _fitnessSlider.fillRect.GetComponent<Image> ().color = new Color ( Mathf.Min ( 2.25f - _fitnessSlider.value * 2f, 1f ), Mathf.Min ( (_fitnessSlider.value - 0.3f) / 0.7f, 1f ), 0f );
        }

        if ( _matchFitSlider != null ) {
            // Match sharpness uses the same 0 to 100 input and the same colour ramp as fitness.
            _matchFitSlider.value = _player.GetMatchSharpness () / 100f;
            _matchFitSlider.fillRect.GetComponent<Image> ().color = new Color ( Mathf.Min ( 2.25f - _matchFitSlider.value * 2f, 1f ), Mathf.Min ( (_matchFitSlider.value - 0.3f) / 0.7f, 1f ), 0f );
        }

        if ( _injuryIcon != null ) {
            _injuryIcon.enabled = _player.IsInjured ();
        }

        if ( injuredText != null ) {
            if ( _player.IsInjured () ) {
                injuredText.gameObject.SetActive ( true );
                // The recovery estimate is lower-cased before it is placed into the localised
                // InjuredExpectedReturn pattern.
                injuredText.text = Utils.StringFormat ( ScriptLocalization.InjuredExpectedReturn, _player.GetEstimatedDaysLeftUntilRecoveryString ().ToLower () );
            } else {
                injuredText.gameObject.SetActive ( false );
            }
        }

        if ( debugMoraleValue != null ) {
            debugMoraleValue.text = "";
        }

        // Writes the transfer list, approach and shortlist button labels and the contract status.
        // Click handlers call the same method again after they change list state.
        RefreshPanelInfo ();

        if ( potentialReportBtn != null ) {
            // The button appears for players under 23 or whenever potential is already visible.
            // Its label depends only on whether potential can be seen, not on age.
            if ( _player.GetAge() < 23 || _player.CanSeePotential() ) {
                potentialReportBtn.SetActive ( true );

                if (_player.CanSeePotential())
                {
                    _potentialReportBtnText.text = ScriptLocalization.ViewPotential;
                }
                else
                {
                    _potentialReportBtnText.text = ScriptLocalization.Get_Potential_Report;
                }
            }
            else
            {
                potentialReportBtn.SetActive(false);
            }
        }

        if ( _potentialReport != null ) {
            _potentialReport.SetPlayer ( p );
        }


        // The combined training/report label is written only for the user's own players. Its age
        // limit of 23 matches the branch that OnSpecialistTrainingOrPotentialReport takes.
        if ( trainingReportBtnText != null && _player.GetClub() == GameController.Instance.GetMyClub() ) {
             if (_player.GetAge() < 23) {
                if (p.CanSeePotential()) {
                    trainingReportBtnText.text = ScriptLocalization.ViewPotential;
                } else {
                    trainingReportBtnText.text = ScriptLocalization.PotentialReport;
                }
             } else {
                trainingReportBtnText.text = ScriptLocalization.SpecialistTraining;
             }
        }

        // When _statsDisplay is assigned, it alone is considered. Non-youth players get it brought
        // in, and youth players get no report brought in here. Otherwise the first match among
        // potential report (only if visible), scout report and youth report wins.
        if ( _statsDisplay != null ) {
            if ( p.ClubID != YouthTeamClubID ) {
                _statsDisplay.BringIn ();
            } 
        } else  if ( p.CanSeePotential() && _potentialReport != null) {
            _potentialReport.SetPlayer(p);
            _potentialReport.BringIn();
        }
        else if (_scoutReport != null ) {
            _scoutReport.BringIn ();
        } else if ( _youthReport != null ) {
            _youthReport.BringIn ();
        }


        // Any squad status other than the four listed clears the text.
        if ( managersThoughts != null ) {
            switch ( p._squadStatus ) {
                case SquadStatus.FirstString:
                    managersThoughts.text = ScriptLocalization.ManagersThoughtsFirstString;
                    break;
                case SquadStatus.Reserves:
                    managersThoughts.text = ScriptLocalization.ManagersThoughtsReserves;
                    break;
                case SquadStatus.Prospects:
                    managersThoughts.text = ScriptLocalization.ManagersThoughtsProspects;
                    break;
                case SquadStatus.Surplus:
                    managersThoughts.text = ScriptLocalization.ManagersThoughtsSurplus;
                    break;
                default:
                    managersThoughts.text = "";
                    break;
            }
        }

        if ( mentality != null ) {
            // The thresholds are strict. Above 75 is aggressive; above 60 up to 75 is determined;
            // above 55 up to 60 is calm; 55 or less is laid back. So 75 reads determined and 60
            // reads calm.
            if ( p.Aggression > 75 ) {
                mentality.text = ScriptLocalization.Aggressive;
            } else if ( p.Aggression > 60 ) {
                mentality.text = ScriptLocalization.Determind;
            } else if ( p.Aggression > 55 ) {
                mentality.text = ScriptLocalization.Calm;
            } else {
                mentality.text = ScriptLocalization.LaidBack;
            }
        }

        if ( positionBackground != null ) {
            positionBackground.color = Utils.GetRoleColour ( p.Position );
        }

        if ( suspension != null ) {
            // The suspension object's active state always follows IsSuspended. The info text is
            // written only when the player is suspended and is otherwise left as it was, hidden.
            bool suspended = _player.IsSuspended ();
            suspension.SetActive ( suspended );

            if ( suspended && suspensionInfo != null ) {
                suspensionInfo.text = Utils.StringFormat ( ScriptLocalization.Suspension, _player.GetBanDuration () );
            }
        }

        if ( agentName != null ) {
            agentName.text = Utils.GetAgentName ( _player );
        }

        if ( agentAvatar != null ) {
            agentAvatar.SetFromSeed ( Utils.GetAgentAvatar ( _player ) );
        }

        if (starPlayer != null)
        {
            // Shows the _starPlayer value from the player's current season stats as plain text.
            starPlayer.text = _player.GetSeasonStats()._starPlayer.ToString();
        }

        // Makes a retrain event from PlayerRetraining_Popup refresh this panel's training label.
        // Dismiss removes the handler again.
        PlayerRetraining_Popup.retrainTriggered += SetTrainingString;
    }

    /// <summary>
    /// Removes the handler that SetPlayer added, so retrain events no longer reach this panel once
    /// it is dismissed.
    /// </summary>
    public override void Dismiss()
    {
        base.Dismiss();
        PlayerRetraining_Popup.retrainTriggered -= SetTrainingString;
    }

    /// <summary>
    /// Returns early without a player or a GameController. Only the user's own players get a
    /// retraining label; players at other clubs get an empty string.
    /// </summary>
    private void SetTrainingString()
    {
        if(_player == null || GameController.Instance == null) return;

        if(_player.GetClub() == GameController.Instance.GetMyClub())
        {
            // A timer for this player ID means retraining is in progress. Its countdown holds the
            // days that remain.
            PlayerRetrainingTimer countDownInfo = DataManager.Instance.CurrentUser.GetPlayerRetrainingTimer(_player._pID);
            if(countDownInfo != null)
            {
                // The finish date is the DateManager date plus the countdown in days; a countdown
                // of 14 gives the date fourteen days ahead.
                DateTime finishDate = DateManager.GetDate().AddDays(countDownInfo.countdown);
                if(_retrainingString != null)
                {
                    _retrainingString.text = Utils.StringFormat(ScriptLocalization.TrainingInProgress, Player.GetExactRoleString(countDownInfo.newPos), finishDate.ToShortDateString());
                    // The button on the label's parent is made non-interactable while retraining
                    // runs, so a second retrain cannot start. It is made interactable again in the
                    // branch below once no timer exists.
                    Button b = _retrainingString.transform.parent.GetComponent<Button>();
                    if(b != null) b.interactable = false;
                }
            }
            else if(_retrainingString != null)
            {
                _retrainingString.text = ScriptLocalization.TrainingButton;
                Button b = _retrainingString.transform.parent.GetComponent<Button>();
                if(b != null) b.interactable = true;
            }
        }
        else if(_retrainingString != null)
        {
            _retrainingString.text = string.Empty;
        }
    }

    /// <summary>
    /// Decided only by the month of DateManager.GetDate: January, July and August return true and
    /// every other month returns false.
    /// </summary>
    bool IsTransferWindowOpen () {
        DateTime date = DateManager.GetDate ();

        if ( date.Month == 1 || date.Month == 7 || date.Month == 8) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Runs every frame. It acts only when the paid-approach player ID matches this panel's player
    /// and SetupPaidForBid is set.
    /// </summary>
    public override void Update ( ) {
        base.Update ();

        if (DataManager.Instance.CurrentUser.GetPaidToApproachPlayerStaff() == _player._pID)
        {
            if (SetupPaidForBid)
            {
                // The flag is cleared before the call so the approach runs once, not on every
                // frame while the IDs still match.
                SetupPaidForBid = false;
                OnClickMakeApproach();
            }
        }
    }

    /// <summary>
    /// Does nothing while potential is hidden. Unlike OnPotentialReport, it never falls back to
    /// potentialReportPopUp.
    /// </summary>
    public void ShowPotential () {

        if (_player.CanSeePotential())
        {
            _potentialReport.SetPlayer(_player);
            _potentialReport.BringIn();

            if (youthReportBox != null && youthReportBox.gameObject.activeSelf)
            {
                youthReportBox.SetActive(false);
            }
        }
    }

    public void RefreshPanelInfo () {
        UpdateTransferListBtnText ();

        _status.text = _player.GetContractStatusString();

        if ( makeApproachBtnText != null ) {
            // A player with no club, or one whose bid TransferMarket reports as accepted, gets the
            // Offer_Contract label; everyone else gets Make_Approach.
            if (_player.GetClub() == null || TransferMarket.HasHadBidAccepted(_player))
            {
                makeApproachBtnText.text = ScriptLocalization.Offer_Contract;
            }
            else
            {
                makeApproachBtnText.text = ScriptLocalization.Make_Approach;
            }
        }

        if ( shortlistBtnText != null ) {
            // The shortlist label is written only for players outside the user's club; for the
            // user's own players it keeps its previous text.
            if ( _player.GetClub () != GameController.Instance.GetMyClub () ) {
                if ( TransferMarket.IsShortlisted ( _player ) ) {
                    shortlistBtnText.text = ScriptLocalization.RemoveFromShortlist;
                } else {
                    shortlistBtnText.text = ScriptLocalization.Shortlist_Player;
                }
            }
        }

    }

    public void GetPotentialPositions_Pressed ( ) {
        if ( _retrainingPopup != null ) {
            // Refuses retraining when any one condition holds: remaining contract days below the
            // contract deadline days, the player won't renew, morale under 40, or an injury.
            // Morale of exactly 40 is allowed.
            if ( _player.GetRemainingContractDays() < _player.GetDaysToContractDeadline() || 
                _player.GetWontRenewContract() || _player.Morale < 40 || _player.IsInjured() ) {
                PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", _player.PlayerName ), ScriptLocalization.NotInterestedInSpecialistTraining, _player._avatarID, true );
            } else {
                _retrainingPopup.GetPotentialPositions ( _player );
                _retrainingPopup.BringIn ();
            }
        }
    }

    /// <summary>
    /// Returns at once without a label.
    /// </summary>
    private void UpdateTransferListBtnText () {

        if  ( transferListBtnText == null ) {
            return;
        }

        if ( IsTransferWindowOpen () ) {
            // Inside the window, only players at the user's club (which must exist) switch between
            // the two labels; for other players the text is left unchanged. Outside the window it
            // is always Transfer_List.
            if ( _player.GetClub () == GameController.Instance.GetMyClub () && GameController.Instance.GetMyClub () != null ) {
                if ( _player.IsTransferListed () ) {
                    transferListBtnText.text = ScriptLocalization.RemoveFromTransferList;
                } else {
                    transferListBtnText.text = ScriptLocalization.Transfer_List;
                }
            }
        } else {
            transferListBtnText.text = ScriptLocalization.Transfer_List;
        }
    }

    /// <summary>
    /// The wage and funds lines are refreshed only when the manager brings the panel in. Both
    /// remaining budgets are read with the true argument.
    /// </summary>
    public override void BringIn ( bool calledByManager = false ) {
        base.BringIn ( calledByManager );

        if ( calledByManager ) {
            if ( _availableWageText ) {
                _availableWageText.text = Utils.StringFormat ( ScriptLocalization.WagesAvailableAmount, Utils.GetFormattedCurrency ( GameController.Instance.GetMyClub ()._financeController.GetRemainingWageBudget ( true ) ) );
            }
            if ( _availableFundsText ) {
                _availableFundsText.text = Utils.StringFormat ( ScriptLocalization.FundsAvailableAmount, Utils.GetFormattedCurrency ( GameController.Instance.GetMyClub ()._financeController.GetRemainingTransferBudget ( true ) ) );
            }
        }

        // Button and box states are recomputed on every BringIn, because the month, loans and
        // contracts may have changed since SetPlayer ran.
        UpdateButtons ();
        UpdateYouthSeniorBoxes ();
    }

    public void OnClickRenewContract () {

        // The agent checks below apply only when the player is at the user's club or is loaned out
        // from it. Other players skip them and reach the popup or the youth hire.
        bool IsUserClubInterested = false;
        Club myClub = GameController.Instance.GetMyClub ();
        if ( myClub != null ) {
            if ( _player.GetClub () == myClub || myClub._squadController.IsLoanedOutFromThisClub(_player) ) {
                IsUserClubInterested = true;
            }
        }

        // The budget-overrun block comes first and applies to every player, youth promotion
        // included.
        if (DataManager.Instance.CurrentUser.DaysOverBudget > 0 || DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
        {
            PanelManager.Instance.ShowWarning(ScriptLocalization.The_Board, ScriptLocalization.BoardBlocksOffers, Avatar.GetSeedForBoard(myClub));
            return;
        }
        // Checks run in order: not attracted to a new contract, then won't renew or too few days
        // left, then too many months left. The first one that fails shows the agent's warning and
        // returns.
        if ( IsUserClubInterested && !_player.IsPlayerAttractedToNewContract ()) {
            PanelManager.Instance.ShowWarning ( Utils.StringFormat( "{0}", Utils.GetAgentName ( (PlayStyle)(int)_player.PreferredPlaystyle ) ), ScriptLocalization.ThanksForInterestClientNotInterested, Utils.GetAgentAvatar ( (PlayStyle)(int)_player.PreferredPlaystyle ));
            return;
        }
        if (IsUserClubInterested && (_player.GetWontRenewContract () || _player.GetRemainingContractDays () < _player.GetDaysToContractDeadline ()))
        {
            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)_player.PreferredPlaystyle)), ScriptLocalization.ThanksForInterestClientLeaveEndOfDeal, Utils.GetAgentAvatar((PlayStyle)(int)_player.PreferredPlaystyle));
            return;
        }
        // More than 18 months remaining is refused; exactly 18 passes on to the next step.
        if ( IsUserClubInterested && _player.GetRemainingContractMonths () > 18 ) {
            PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", Utils.GetAgentName ( (PlayStyle)(int)_player.PreferredPlaystyle ) ), ScriptLocalization.ThanksForInterestFewYearsLeft, Utils.GetAgentAvatar ( (PlayStyle)(int)_player.PreferredPlaystyle ) );
            return;
        }

        // The youth path hires at the wage estimate for the user's club, unlocks the achievement,
        // notifies targets and refreshes buttons and boxes. It then returns to the home screen
        // without opening the renew popup.
        if ( _player.ClubID == YouthTeamClubID ) {
            //User Club's youth players need to be hired before we do anything else
            GameController.Instance.GetMyClub ()._squadController.Hire ( _player, _player.GetWageEstimateForClub(GameController.Instance.GetMyClub()), 0, 1 );

            PanelManager.Instance.ShowTickerTapeMessage ( _player, TickerTapeEntry.TickerTapePanelType.ThanksForOfferOneYearProContract, null, ScriptLocalization.ButtonOkay );

            AchievementManager.Instance.UnlockAchievement ( AchievementManager.Achievement.PromoteYouthPlayer );
            DataManager.Instance.CurrentUser.targets.OnHireYouthPlayer ();

            UpdateButtons ();
            UpdateYouthSeniorBoxes ();
            PanelManager.Instance.GoToHomeScreenPanel ();
            return;
        }

        if ( renewContractPopUp != null ) {
            // Passes 0 as the second argument to the renew popup.
            renewContractPopUp.SetPlayer ( _player, 0 );
            renewContractPopUp.BringIn ();
        }
    }

    public void OnClickTerminateContract () {
        if ( terminateContractPopUp != null ) {
            terminateContractPopUp.SetPlayer ( _player );
            terminateContractPopUp.BringIn ();
        }
    }

    public void OnClickMakeOffer () {
        if ( transfersMakeOfferPopUp != null ) {
            transfersMakeOfferPopUp.SetPlayer ( _player, -1 );
            transfersMakeOfferPopUp.BringIn ();
        }
    }

    /// <summary>
    /// Toggles listing. A listed player is reset straight away and the board sends a
    /// TransferListRemoval mail; an unlisted player goes to the listing popup instead.
    /// </summary>
    public void OnClickTransferListPlayer () {
        if ( _player.IsTransferListed () ) {
            _player.ResetPlayerTransferState();

            string senderName = Utils.StringFormat ( ScriptLocalization.The_Board );
            MailManager.AddMail ( Mail.MailType.TransferListRemoval, senderName, 14, 0, -1, _player, null, null, 0 );
        } else {
            if ( transferListPlayerPopUp != null ) {
                transferListPlayerPopUp.SetPlayer ( _player, -1 );
                transferListPlayerPopUp.BringIn ();
            }
        }
        // Refreshes labels in both branches. When the popup was opened, its outcome is not known
        // yet at this point.
        RefreshPanelInfo ();
    }

    public void OnClickLoanOutPlayer () {
        Club club = GameController.Instance.GetMyClub ();
        // Without a user club, neither a recall nor a loan search can happen.
        if ( club == null ) {
            return;
        }

        // A player on loan from the user's club is recalled. A player loaned from another club
        // matches neither branch, and nothing happens.
        if ( _player.IsOnLoan() && club._squadController.IsLoanedOutFromThisClub ( _player ) ) {
            club._squadController.RetrieveLoan ( _player );
            UpdateButtons ();
            PanelManager.Instance.ShowWarning ( Utils.StringFormat ( ScriptLocalization.The_Board ), Utils.StringFormat ( ScriptLocalization.E_LoanRecalled ), Avatar.GetSeedForBoard ( GameController.Instance.GetMyClub () ) );
        } else if ( !_player.IsOnLoan() ) {
            // If a LoanEnquiryPlayer mail already exists for this player, only the repeat message
            // is shown and FindLoanTargetsForPlayer is not called again.
            if ( !MailManager.DoesMailForPlayerExist ( Mail.MailType.LoanEnquiryPlayer, _player ) ) {
                PanelManager.Instance.ShowWarning ( Utils.StringFormat ( ScriptLocalization.The_Board ), Utils.StringFormat ( ScriptLocalization.E_LoanAccepted ), Avatar.GetSeedForBoard ( GameController.Instance.GetMyClub () ) );
                TransferMarket.FindLoanTargetsForPlayer ( _player, 1 );
            } else {
                PanelManager.Instance.ShowWarning ( Utils.StringFormat ( ScriptLocalization.The_Board ), Utils.StringFormat ( ScriptLocalization.E_LoanAcceptedRepeat ), Avatar.GetSeedForBoard ( GameController.Instance.GetMyClub () ) );
            }
        }
    }

    public void OnClickLoanPlayer () {
        Club club = GameController.Instance.GetMyClub ();

        if (DataManager.Instance.CurrentUser.DaysOverBudget > 0 || DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0) {
            PanelManager.Instance.ShowWarning(ScriptLocalization.The_Board, ScriptLocalization.BoardBlocksOffers, Avatar.GetSeedForBoard(club));
            return;
        }

        // Blocks the loan when owned plus loaned-in players reach the target size; for example 25
        // owned plus 2 loaned against a target of 27 is refused.
        if ( club != null && (club._squadController.GetPlayerCount() + club._squadController.GetLoanedPlayers().Count >= club._squadController.GetTargetSquadSize ())) {
            PanelManager.Instance.ShowWarning ( Utils.StringFormat( ScriptLocalization.The_Board), Utils.StringFormat(ScriptLocalization.BoardBlocksApprochSquadTooBig), Avatar.GetSeedForBoard ( club ) );
            return;
        }
        // A loan request for a player who is already on loan gets the agent's not-accepting-offers
        // warning.
        if ( _player.IsOnLoan () ) {
            ShowTooManyBidsWarningPlayer ();
        } else {
            if ( club._squadController.CanLoan () ) {
                _loanAgreementPopup.SetPlayer ( _player );
                _loanAgreementPopup.BringIn ();
            } else {
                // When CanLoan fails, the warning uses the avatar of the user club's manager.
                PanelManager.Instance.ShowWarning ( ScriptLocalization.UnableToLoan, ScriptLocalization.MaxThreeLoanPlayers, club.GetStaffMember ( StaffType.Manager )._avatarID, false );
            }
        }
    }

    private void ShowWaitingForResponseWarning () {
        PanelManager.Instance.ShowWarning ( Utils.StringFormat ( ScriptLocalization.The_Board ), Utils.StringFormat ( ScriptLocalization.OfferForPlayerPending ), Avatar.GetSeedForBoard ( GameController.Instance.GetMyClub () ) );
    }

    /// <summary>
    /// Uses the player's club's commercial manager as the sender; if that club has none, no warning
    /// is shown at all.
    /// </summary>
    private void ShowTooManyBidsWarningClub () {
        Staff shortList = _player.GetClub ().GetStaffMember ( StaffType.CommercialManager );
        if ( shortList != null ) {
            PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", _player.GetClub ().ClubName ), Utils.StringFormat ( ScriptLocalization.NotAcceptingOffersForPlayerNow ), shortList._avatarID );
        }
    }

    private void ShowTooManyBidsWarningPlayer () {
        PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", Utils.GetAgentName ( (PlayStyle)(int)_player.PreferredPlaystyle ) ), Utils.StringFormat ( ScriptLocalization.NotAcceptingOffersForPlayerNow ), Utils.GetAgentAvatar ( (PlayStyle)(int)_player.PreferredPlaystyle ) );
    }

    public void OnClickMakeApproach () {
        Club club = GameController.Instance.GetMyClub ();
        // A paid approach for this exact player counts as willing, even when the player is not
        // attracted to the club.
        bool willPlayerJoinClub = _player.IsPlayerAttractedToClub ( club )|| (DataManager.Instance.CurrentUser.GetPaidToApproachPlayerStaff () == _player._pID);
        bool isClubInPlayerWillingToJoinBracket = _player.CanPlayerBePersuadedToJoinClub ( club );

        // Checks run in this order: budget overrun, squad size, daily offer limit, player sold by
        // the user this season, recent move or loan, agent confidence. Each failure shows its
        // warning and ends the method.
        if (DataManager.Instance.CurrentUser.DaysOverBudget > 0 || DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
        {
            PanelManager.Instance.ShowWarning(ScriptLocalization.The_Board, ScriptLocalization.BoardBlocksOffers, Avatar.GetSeedForBoard(club));
            return;
        }
        if (club != null && (club._squadController.GetPlayerCount() + club._squadController.GetLoanedPlayers().Count >= club._squadController.GetTargetSquadSize ())) {
            PanelManager.Instance.ShowWarning ( Utils.StringFormat( ScriptLocalization.The_Board), Utils.StringFormat(ScriptLocalization.BoardBlocksApprochSquadTooBig), Avatar.GetSeedForBoard ( club ) );
            return;
        }
        if(TransferMarket.HasReachedMaxDailyOffers())
        {
            PanelManager.Instance.ShowWarning(Utils.StringFormat(ScriptLocalization.The_Board), Utils.StringFormat(ScriptLocalization.NoMoreOffersToday), Avatar.GetSeedForBoard(club));
            return;
        }
        if(!CanSignPlayer(_player))
        {
            PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)_player.PreferredPlaystyle) ), Utils.StringFormat(ScriptLocalization.ThanksWontBeRejoiningClub), Utils.GetAgentAvatar((PlayStyle)(int)_player.PreferredPlaystyle) );
            return;
        }
        if ( TransferMarket.HasPlayerJoinedAClubRecently ( _player ) || _player.IsOnLoan () ) {
            ShowTooManyBidsWarningPlayer ();
            return;
        }

        // A paid approach for this player bypasses the lost-confidence check.
        if ( Utils.HasAgentLostConfidenceInYou ( _player ) && DataManager.Instance.CurrentUser.GetPaidToApproachPlayerStaff () != _player._pID ) {
            PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", Utils.GetAgentName ( (PlayStyle)(int)_player.PreferredPlaystyle ) ), Utils.StringFormat ( ScriptLocalization.AgentBusy ), Utils.GetAgentAvatar ( (PlayStyle)(int)_player.PreferredPlaystyle ) );
            return;
        }

        // Free agents skip the bid checks. Willing players go to the contract flow unless they
        // already have 3 or more bids. Unwilling players get the size warning, which also receives
        // the player when the club is in the player's willing bracket.
        if ( _player.GetClub () == null ) {
            if ( willPlayerJoinClub ) {
                if ( TransferMarket.GetNumPlayerBids ( _player ) >= 3 ) {
                    ShowTooManyBidsWarningPlayer ();
                    return;
                } else {
                    OnClickRenewContract ();
                    return;
                }
            } else if (isClubInPlayerWillingToJoinBracket) {
                PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", Utils.GetAgentName ( (PlayStyle)(int)_player.PreferredPlaystyle ) ), Utils.StringFormat ( ScriptLocalization.NoInterestInJoiningClubOfYourSize ), Utils.GetAgentAvatar ( (PlayStyle)(int)_player.PreferredPlaystyle ),  false, true, _player );
                return;
            }
            else
            {
                PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)_player.PreferredPlaystyle)), Utils.StringFormat(ScriptLocalization.NoInterestInJoiningClubOfYourSize), Utils.GetAgentAvatar((PlayStyle)(int)_player.PreferredPlaystyle), false, true);
                return;
            }
        }

        PlayerBidState bidState;
        // With an open bid, an accepted fee repeats the free agent logic and proposed wages show
        // the pending message. Any other bid state falls through with no message.
        if ( TransferMarket.IsPlayerBidOpen ( _player, out bidState ) ) {
            if ( bidState == PlayerBidState.feeAccepted ) {
                if ( willPlayerJoinClub ) {
                    if ( TransferMarket.GetNumPlayerBids ( _player ) >= 3 ) {
                        ShowTooManyBidsWarningPlayer ();
                        return;
                    } else {
                        OnClickRenewContract ();
                        return;
                    }
                } else if (isClubInPlayerWillingToJoinBracket) {
                    PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", Utils.GetAgentName ( (PlayStyle)(int)_player.PreferredPlaystyle ) ), Utils.StringFormat ( ScriptLocalization.NoInterestInJoiningClubOfYourSize ), Utils.GetAgentAvatar ( (PlayStyle)(int)_player.PreferredPlaystyle ), false, true, _player );
                    return;
                }
                else
                {
                    PanelManager.Instance.ShowWarning(Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)_player.PreferredPlaystyle)), Utils.StringFormat(ScriptLocalization.NoInterestInJoiningClubOfYourSize), Utils.GetAgentAvatar((PlayStyle)(int)_player.PreferredPlaystyle), false, true);
                    return;
                }
            } else if ( bidState == PlayerBidState.wagesProposed ) {
                ShowWaitingForResponseWarning ();
                return;
            }
        } else {
            // With no open bid, 3 or more existing bids stop the approach with a warning sent from
            // the player's club.
            if ( TransferMarket.GetNumPlayerBids ( _player ) >= 3 ) {
                ShowTooManyBidsWarningClub ();
                return;
            } else {
                // The ceiling is three times the remaining transfer budget; with 2,000,000
                // remaining, any valuation above 6,000,000 is refused for lack of funds.
                float maxTransferBudget = club._financeController.GetRemainingTransferBudget (true) * 3;
                if ( _player.GetGenericPlayerValuation () > maxTransferBudget ) {
                    string senderName = Utils.StringFormat ( ScriptLocalization.The_Board );
                    PanelManager.Instance.ShowWarning ( senderName, Utils.StringFormat ( ScriptLocalization.ClubDoesNotHaveFunds ), Avatar.GetSeedForBoard ( club ) );
                } else if ( willPlayerJoinClub || isClubInPlayerWillingToJoinBracket) {
                    OnClickMakeOffer ();
                } else {
                    PanelManager.Instance.ShowWarning ( Utils.StringFormat ( "{0}", Utils.GetAgentName ( (PlayStyle)(int)_player.PreferredPlaystyle ) ), Utils.StringFormat ( ScriptLocalization.NoInterestInJoiningClubOfYourSize ), Utils.GetAgentAvatar ( (PlayStyle)(int)_player.PreferredPlaystyle ), true );
                }
            }
        }
    }

    /// <summary>
    /// Returns false for any player TransferMarket records as sold by the user this season.
    /// </summary>
    bool CanSignPlayer(Player transferPlayer)
    {
        return (!TransferMarket.HasPlayerBeenSoldByUsThisSeason (transferPlayer));
    }

    /// <summary>
    /// Returns early without a player. Visibility is set first by youth status; interactability
    /// then layers the loan and youth rules on top, and each specific button is adjusted
    /// afterwards.
    /// </summary>
    private void UpdateButtons () {

        if ( _player == null ) {
            return;
        }

        if ( _player.ClubID == YouthTeamClubID ) {
            if ( _youthPlayerButtons != null && _youthPlayerButtons.Length > 0 ) {
                for ( int i = 0; i < _youthPlayerButtons.Length; i++ ) {
                    _youthPlayerButtons[i].gameObject.SetActive ( true );
                    _youthPlayerButtons[i].interactable = true;
                }
            }

            for ( int i = 0; i < _actionButtons.Length; i++ ) {
                _actionButtons[i].gameObject.SetActive ( false );
            }
        } else {
            if ( _youthPlayerButtons != null && _youthPlayerButtons.Length > 0 ) {
                for ( int i = 0; i < _youthPlayerButtons.Length; i++ ) {
                    _youthPlayerButtons[i].gameObject.SetActive ( false );
                    _youthPlayerButtons[i].interactable = false;
                }
            }

            for ( int i = 0; i < _actionButtons.Length; i++ ) {
                _actionButtons[i].gameObject.SetActive ( true );
            }
        }

        // Action buttons stay visible for loaned players but cannot be used; for youth players
        // they are hidden as well.
        if ( _player.IsOnLoan () || _player.ClubID == YouthTeamClubID ) {
            for ( int i = 0; i < _actionButtons.Length; i++ ) {
                _actionButtons[i].interactable = false;
            }
        } else {
            for ( int i = 0; i < _actionButtons.Length; i++ ) {
                _actionButtons[i].interactable = true;
            }
        }

        if ( renewContractButton != null ) {
            Club club = GameController.Instance.GetMyClub ();

            if ( _player.ClubID != YouthTeamClubID ) {
                // Renewal is allowed only for non-youth players who are not retiring and are
                // either at the user's club and not on loan, or on loan from the user's club.
                if ( !_player.IsRetiring () ) {
                    if ( _player.GetClub () == club && !_player.IsOnLoan () ) {
                        renewContractButton.interactable = true;
                    } else if ( _player.IsOnLoan () && club._squadController.IsLoanedOutFromThisClub ( _player ) ) {
                        renewContractButton.interactable = true;
                    } else {
                        renewContractButton.interactable = false;
                    }
                } else {
                    renewContractButton.interactable = false;
                }
            } else {
                renewContractButton.interactable = false;
            }
        }

        if ( transferButton != null ) {
            // Transfer needs all four conditions: not youth, window open, not on loan and not
            // transfer locked.
            if ( _player.ClubID != YouthTeamClubID && IsTransferWindowOpen () && !_player.IsOnLoan () && !_player.IsTransferLocked () ) {
                transferButton.interactable = true;
            } else {
                transferButton.interactable = false;
            }
        }

        UpdateLoanButton();

        if ( makeApprochButton != null ) {
            if ( _player.ClubID != YouthTeamClubID )
            {
                // Approaches are allowed in the window, or at any time for a free agent, but never
                // for loaned or youth players.
                if (IsTransferWindowOpen() || _player.GetClub() == null)
                {
                    if (!_player.IsOnLoan())
                    {
                        makeApprochButton.interactable = true;
                    }
                    else
                    {
                        makeApprochButton.interactable = false;
                    }
                }
                else
                {
                    makeApprochButton.interactable = false;
                }
            } else {
                makeApprochButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// Sets the label and interactable state of the loan button, and for some players its
    /// visibility, from _player and the user's club.
    /// </summary>
    public void UpdateLoanButton()
    {
        if (loanButton != null)
        {
            Club club = GameController.Instance.GetMyClub();
            // A player on loan from the user's club turns the button into an always-enabled
            // recall.
            if (_player.IsOnLoan() && club._squadController.IsLoanedOutFromThisClub(_player))
            {
                loanButton.interactable = true;

                if (loanButtonText != null)
                {
                    loanButtonText.text = ScriptLocalization.Recall_Player;
                }
            }
            else
            {
                // Otherwise the button works only inside the window for players who are neither on
                // loan nor injured, and it reads Loan_Player.
                if (!IsTransferWindowOpen() || _player.IsOnLoan() || _player.IsInjured())
                {
                    loanButton.interactable = false;
                }
                else
                {
                    loanButton.interactable = true;
                }
                if (loanButtonText != null)
                {
                    loanButtonText.text = ScriptLocalization.Loan_Player;
                }
            }

            // Visibility is decided only for players who are not on loan and not at the user's
            // club: the button shows only if the user's club can loan them. In other cases the
            // active state is left as it was.
            if (!_player.IsOnLoan() && _player.GetClub() != club)
            {
                loanButton.gameObject.SetActive(_player.IsPlayerLoanableByClub(club, true));
            }
        }
    }

    /// <summary>
    /// Toggles shortlist membership, passing StaffType.Max when adding, then refreshes the labels
    /// so the shortlist button text flips.
    /// </summary>
    public void OnShortlist () {
        if ( TransferMarket.IsShortlisted ( _player ) ) {
            TransferMarket.RemoveShortlistedPlayer ( _player );
        } else {
            TransferMarket.AddShortlistedPlayer ( _player, StaffType.Max );
        }
        RefreshPanelInfo ();
    }

    /// <summary>
    /// Visible potential opens the report in place and hides youthReportBox if it is active.
    /// Otherwise the popup is opened with this panel passed to it.
    /// </summary>
    public void OnPotentialReport () {
        if ( _player.CanSeePotential () ) {
            if ( _potentialReport != null ) {
                _potentialReport.SetPlayer ( _player );
                _potentialReport.BringIn ();

                if ( youthReportBox != null && youthReportBox.gameObject.activeSelf ) {
                    youthReportBox.SetActive ( false );
                }
            }
        } else {
            if ( potentialReportPopUp != null ) {
                potentialReportPopUp.SetPlayer ( _player, this );
                potentialReportPopUp.BringIn ();
            }
        }
    }

    public void OnSpecialistTraining () {
        if ( trainingPopUp != null ) {
            trainingPopUp.SetPlayer ( _player );
            trainingPopUp.BringIn ();
        }
    }

    /// <summary>
    /// Uses the same age limit of 23 as the label set in SetPlayer, so the button's action matches
    /// its text.
    /// </summary>
    public void OnSpecialistTrainingOrPotentialReport() {
        if ( _player.GetAge() < 23 ) {
            OnPotentialReport();
        } else {
            OnSpecialistTraining();
        }
    }

    /// <summary>
    /// Reads _player without a check, so SetPlayer must already have assigned a player. The youth
    /// ClubID activates the youth boxes and hides the senior ones; any other ClubID does the
    /// reverse.
    /// </summary>
    void UpdateYouthSeniorBoxes () {
        if ( _player.ClubID == YouthTeamClubID) {
            if ( _youthPlayerBoxes != null && _youthPlayerBoxes.Length > 0 ) {
                for ( int i = 0; i < _youthPlayerBoxes.Length; i++ ) {
                    _youthPlayerBoxes[i].SetActive ( true );
                }
            }

            if ( _seniorPlayerBoxes != null && _seniorPlayerBoxes.Length > 0 ) {
                for ( int i = 0; i < _seniorPlayerBoxes.Length; i++ ) {
                    _seniorPlayerBoxes[i].SetActive ( false );
                }
            }
        } else {
            if ( _youthPlayerBoxes != null && _youthPlayerBoxes.Length > 0 ) {
                for ( int i = 0; i < _youthPlayerBoxes.Length; i++ ) {
                    _youthPlayerBoxes[i].SetActive ( false );
                }
            }

            if ( _seniorPlayerBoxes != null && _seniorPlayerBoxes.Length > 0 ) {
                for ( int i = 0; i < _seniorPlayerBoxes.Length; i++ ) {
                    _seniorPlayerBoxes[i].SetActive ( true );
                }
            }
        }
    }
}
