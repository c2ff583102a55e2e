/*
 * Shows a club's facilities, finances, staff, kits, expectations, contract terms and squad
 * figures, and also serves as a club editor and a job view. BringIn chooses the club: the club set
 * by SetupEditClub, else the player's club, or the club from ShowClubJobID unless this object is
 * the board overview. Most fields are filled only when the manager calls BringIn. Contract terms,
 * button sets, squad figures and editor subscriptions are refreshed on every call, using the club
 * chosen last. ApplyPressed uses that club to take a job or to start a resignation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ClubOverviewPanel : BasePanel
{
    public Text clubName;
    public Text stadium;
    public Text capacity;
    public Text stadiumLevel;
    public Text facilitiesLevel;
    public Text trainingGrndLevel;
    public Text youthLevel;
    public Text medicalLevel;
    public Text fitnessLevel;
    public Text stadiumLevelString;
    public Text facilitiesLevelString;
    public Text trainingGrndLevelString;
    public Text youthLevelString;
    public Text medicalLevelString;
    public Text fitnessLevelString;
    public Text country;
    public Text currentPosition;
    public Text playingStyle;
    public Text boardStyle;

    public Text financialHealth;
    public Text bankBalance;
    public Text profitLoss;
    public Text wageBudget;
    public Text wageBill;
    public Text availableFunds;

    public Text fanbase;

    public Avatar managerAvatar;
    public Text managerName;

    public Text staffRating;
    public Text squadRating;

    public Text jobTextTitle;
    public Text jobText;
    public Text Leaguename;

    public KitColorer[] Kits;

    public Text reputation;

    public Text targetText;
    public GameObject hitExpectationsImg;
    public GameObject belowExpectationsImg;

    public GameObject leagueTableBtn;
    public CompetitionDisplay_Panel leagueTable;

    public InterviewPanel interviewPanel;
    public ResignPopup resignPopUp;

    public ClubBadge _badge;
    public GameObject increaseFanbaseBtn;
    public Image countryBadge;

    public Text monthWage;
    public Text winBonus;
    public Text drawBonus;
    public Text hitTargetBonus;

    /// <summary>
    /// Chosen in a BringIn called by the manager. All later handlers read it, so they depend on
    /// such a BringIn having run first.
    /// </summary>
    private Club club;
    /// <summary>
    /// Cached on the first UpdateStaff call.
    /// </summary>
    private StaffOverview[] staffOverview;

    /// <summary>
    /// A value of -1 means no job club was requested, so BringIn falls back to the player's or the
    /// edited club.
    /// </summary>
    private int showClubJobID = -1;
    
    /// <summary>
    /// Set by ShowClubJobID. AnyClub zeroes the wage and the win and draw bonuses, and it skips the
    /// eligibility check in ApplyPressed.
    /// </summary>
    private InterviewPanel.InterviewType interviewType;
    public override void Awake()
    {
        // Returning home clears the edit club through OnLeaveEditor. The static subscription is
        // removed in OnDestroy, so the event never calls a destroyed panel.
        HomeScreen_Panel.OnReturnHome += OnLeaveEditor;

        base.Awake();
    }

    private void OnDestroy()
    {
        HomeScreen_Panel.OnReturnHome -= OnLeaveEditor;
    }
    
    /// <summary>
    /// Toggled in BringIn: the editor buttons show while a club is being edited, and the game
    /// buttons show otherwise.
    /// </summary>
    public GameObject[] gameBtns;
    public GameObject[] editorBtns;

    public Text squadSize;
    public Text numU23Players;
    public Text numPlayerContractsExpiring;
    public Text totalPlayerWages;
    public Text playerAvgWage;
    public Text highestEarner;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        
        if (calledByManager)
        {
            // The name check makes the board overview always show the player's or edited club,
            // even when a job club ID has been set.
            if (showClubJobID == -1 || gameObject.name.Equals("Board - Club Overview"))
            {
                if (clubEditor == null)
                {
                    club = GameController.Instance.GetMyClub();
                }
                else
                {
                    club = clubEditor;
                }
            }
            else
            {
                // Find returns null if no club has this ID, which the next check handles.
                club = DataManager.Instance.Clubs.Find(c => c.ClubID == showClubJobID);
            }

            if (club == null)
            {
                Debug.LogError("No valid club to display on overview panel");
                // Returning here skips the rest of BringIn, including the contract, squad and
                // editor steps after this block.
                return;
            }

            League league = club.GetCurrentLeague();

            if (increaseFanbaseBtn != null)
            {
                increaseFanbaseBtn.SetActive(club.CanIncreaseFanbase());
            }

            if (_badge != null)
            {
                _badge.SetBadge(club);
            }

            if (countryBadge != null)
            {
                AvatarManager.Instance.SetCountryBadge((int)club.Country, countryBadge);
            }

            if (clubName)
            {
                clubName.text = club.ClubName;
            }
            if (stadium)
            {
                stadium.text = club.GetGroundName();
            }
            if (capacity)
            {
                // The "#,#" format adds group separators, for example 45000 becomes "45,000" in an
                // English culture.
                capacity.text = club.GetCapacity(true).ToString("#,#");
            }
            if (stadiumLevel != null)
            {
                stadiumLevel.text = club.GetStadiumTier().ToString();
            }
            if (facilitiesLevel)
            {
                facilitiesLevel.text = club.FacilitiesLevel.ToString();
            }
            if (trainingGrndLevel)
            {
                trainingGrndLevel.text = club.TrainingLevel.ToString();
            }
            if (youthLevel)
            {
                youthLevel.text = club.YouthLevel.ToString();
            }
            if (medicalLevel)
            {
                medicalLevel.text = club.MedicalLevel.ToString();
            }
            if (fitnessLevel)
            {
                fitnessLevel.text = club.FitnessLevel.ToString();
            }

            if (stadiumLevelString != null)
            {
                stadiumLevelString.text = club.GetStadiumRatingString(false);
            }
            if (facilitiesLevelString != null)
            {
                facilitiesLevelString.text = club.GetStadiumFacilitiesRatingString(false);
            }
            if (trainingGrndLevelString != null)
            {
                trainingGrndLevelString.text = club.GetTrainingGroundRatingString(false);
            }
            if (youthLevelString != null)
            {
                youthLevelString.text = club.GetAcademyRatingString(false);
            }
            if (medicalLevelString)
            {
                medicalLevelString.text = club.GetMedicalFacilitiesRatingString(false);
            }
            if (fitnessLevelString)
            {
                fitnessLevelString.text = club.GetFitnessFacilitiesRatingString(false);
            }

            if (country)
            {
                country.text = CompetitionManager.GetCountryName(club.Country);
            }
            if (currentPosition)
            {
                currentPosition.text = club.GetCurrentPositionString();
            }
            if (Leaguename)
            {
                Leaguename.text = league.Name();
            }
            if (playingStyle)
            {
                playingStyle.text = Utils.GetPlayingStyleString((int)club.PlayingStyle);
            }            
            if (boardStyle)
            {
                boardStyle.text = club.GetBoardStyleString();
            }
            
            if (financialHealth)
            {
                financialHealth.text = club._financeController.GetFinancialHealthString();
            }
            if (bankBalance)
            {
                bankBalance.text = Utils.GetFormattedCurrency(club._financeController.Balance);
            }
            if (profitLoss)
            {
                profitLoss.text = Utils.GetFormattedCurrency(club._financeController.GetAnnualNet());
            }
            if (wageBudget)
            {
                wageBudget.text = Utils.GetFormattedCurrency(club._financeController.GetWeeklyWageBudget());
            }
            if (wageBill)
            {
                wageBill.text = Utils.GetFormattedCurrency(club._financeController.GetTotalWageBill(true));
            }
            if (availableFunds)
            {
                availableFunds.text = Utils.GetFormattedCurrency(club._financeController.GetRemainingTransferBudget(false));
            }

            if (fanbase)
            {
                fanbase.text = club.Fanbase.ToString();
            }

            if(managerAvatar)
            {
                managerAvatar.SetFromSeed(club._staffController.GetStaffMember(StaffType.Manager)._avatarID);
            }
            if (managerName)
            {
                managerName.text = club._staffController.GetStaffMember(StaffType.Manager).Name;
            }

            if(staffRating)
            {
                staffRating.text = club.GetStaffRating().ToString();
            }
            if (squadRating)
            {
                squadRating.text = club.GetClubRating().ToString();
            }

            // KitStyle is 1-based. KitStyle 2 shows Kits[1] with the club colours and hides every
            // other kit. A KitStyle outside 1 to Kits.Length hides them all.
            for (int i = 0; i < Kits.Length; i++)
            {
                if (i == club.KitStyle - 1)
                {
                    Kits[i].gameObject.SetActive(true);
                    Kits[i].SetColors(Utils.HexToColor(club.Color1, false), Utils.HexToColor(club.Color2, false));
                }
                else
                {
                    Kits[i].gameObject.SetActive(false);
                }
            }

            if(reputation != null)
            {
                //(managerRating + staffRating + clubRating) / 3 + stadiumFacilities (capped at 100)

                Staff manager = club.GetStaffMember(StaffType.Manager);
                float rep = 0.0f;
                // Worked example: manager 70, staff 60 and club 65 gives 195 / 3 = 65. Facilities
                // level 3 raises this to 68, and the cast truncates any fraction. Without a
                // manager the sum is still divided by 3, so the missing manager counts as zero.
                if (manager != null)
                {
                    rep = manager.Rating + club.GetStaffRating() + club.GetClubRating();
                    rep /= 3.0f;
                }
                else
                {
                    rep = club.GetStaffRating() + club.GetClubRating();
                    rep /= 3.0f;
                }
                rep += (float)club.FacilitiesLevel;
                rep = Mathf.Min(rep, 100.0f);
                reputation.text = ((int)rep).ToString();
            }

            if (jobText)
            {
                // The minimum rating shown is the club rating minus 6, for example 72 gives 66.
                jobText.text = Utils.StringFormat(ScriptLocalization.CandidatesRequiredMinRating, club.GetClubRating() - 6.0f);
            }

            if (targetText != null)
            {
                targetText.text = club.GetExpectedFinishAsString();
            }

            if (hitExpectationsImg != null && belowExpectationsImg != null)
            {
                // A current rank number equal to or lower than the expected rank counts as meeting
                // expectations. For example, 3rd against an expected 5th shows the hit image.
                if (club.GetCurrentRank() <= club.ExpectedRank)
                {
                    hitExpectationsImg.SetActive(true);
                    belowExpectationsImg.SetActive(false);
                }
                else
                {
                    hitExpectationsImg.SetActive(false);
                    belowExpectationsImg.SetActive(true);
                }
            }

            System.DateTime date = DateManager.GetDate();
            if (leagueTableBtn != null)
            {
                // The table button shows from October through April and is hidden from May through
                // September.
                if (date.Month > 9 || date.Month < 5)
                {
                    leagueTableBtn.SetActive(true);
                }
                else
                {
                    leagueTableBtn.SetActive(false);
                }
            }

            UpdateStaff(club);
        }

        // This sits outside the manager-only block, so it uses the club from the last
        // manager-called BringIn. For AnyClub the wage and the win and draw bonuses show 0, but
        // the target bonus is still calculated.
        if (monthWage != null)
        {
            if(interviewType == InterviewPanel.InterviewType.AnyClub)
            {
                monthWage.text = 0.ToString();
            }
            else
            {
                monthWage.text = club.GetMonthlyWageCalc().ToString();
            }
        }

        if (winBonus != null)
        {
            if (interviewType == InterviewPanel.InterviewType.AnyClub)
            {
                winBonus.text = 0.ToString();
            }
            else
            {
                winBonus.text = club.GetWinBonusCalc().ToString();
            }
        }

        if (drawBonus != null)
        {
            if (interviewType == InterviewPanel.InterviewType.AnyClub)
            {
                drawBonus.text = 0.ToString();
            }
            else
            {
                drawBonus.text = club.GetDrawBonusCalc().ToString();
            }
        }

        if (hitTargetBonus != null)
        {
            hitTargetBonus.text = club.GetHitTargetBonusCalc().ToString();
        }

        // Both arrays must be assigned. Edit mode shows only the editor buttons, and normal play
        // shows only the game buttons.
        if(gameBtns != null && editorBtns != null)
        {
            if(clubEditor != null)
            {
                for(int i = 0; i < gameBtns.Length; i++)
                {
                    gameBtns[i].SetActive(false);
                }
                for (int i = 0; i < editorBtns.Length; i++)
                {
                    editorBtns[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < gameBtns.Length; i++)
                {
                    gameBtns[i].SetActive(true);
                }
                for (int i = 0; i < editorBtns.Length; i++)
                {
                    editorBtns[i].SetActive(false);
                }
            }
        }

        // The squad figures below are recomputed on every BringIn.
        List<Player> players = club._squadController.GetPlayers();
        if (squadSize != null)
        {
            squadSize.text = players.Count.ToString();
        }
        if(numU23Players != null)
        {
            List<Player> u23Players = club._squadController.GetU23Squad();
            // A null under-23 list is shown as 0.
            if (u23Players == null)
            {
                numU23Players.text = "0";
            }
            else
            {
                numU23Players.text = u23Players.Count.ToString();
            }
        }
        if (numPlayerContractsExpiring != null)
        {
            int num = 0;
            for (int i = 0; i < players.Count; i++)
            {
                // Counts every contract with fewer than 12 months left.
                if (players[i].GetRemainingContractMonths() < 12)
                {
                    num++;
                }
            }
            numPlayerContractsExpiring.text = num.ToString();
        }
        if (totalPlayerWages != null)
        {
            totalPlayerWages.text = Utils.GetFormattedCurrency(club._financeController.GetTotalPlayerWageBill(false));
        }
        if (playerAvgWage != null)
        {
            playerAvgWage.text = Utils.GetFormattedCurrency(club._financeController.GetAveragePlayerWageBill());
        }
        if (highestEarner != null)
        {            
            // Starting at -1 lets a player on a zero wage still be picked. Ties keep the earlier
            // player, and an empty squad leaves the text unchanged.
            int highestWage = -1;
            Player highestEarnerPlayer = null;
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i].Wage > highestWage)
                {
                    highestWage = players[i].Wage;
                    highestEarnerPlayer = players[i];
                }
            }
            if (highestEarnerPlayer != null)
            {
                highestEarner.text = "(" + highestEarnerPlayer.PlayerName + ") " + Utils.GetFormattedCurrency(highestWage);
            }
        }

        //editor setup
        if(clubEditor != null)
        {
            // Each subscription made here in edit mode is removed in DismissCompleteEvent, which
            // removes them only while clubEditor is still set.
            TextEntryPopUp.OnTeamNameChanged += ClubNameChanged;
            TextEntryPopUp.OnGroundNameChanged += GroundNameChanged;
            KitEditor.OnKitChanged += KitChanged;
        }
    }

    /// <summary>
    /// A non-null value means edit mode. SetupEditClub sets it and OnLeaveEditor clears it.
    /// </summary>
    private Club clubEditor;

    public OrientationSelectPanel _orientationPanel;

    /// <summary>
    /// Takes effect at the next BringIn called by the manager.
    /// </summary>
    public void SetupEditClub(Club editClub)
    {
        clubEditor = editClub;
    }

    /// <summary>
    /// Like SetupEditClub, this is read only at the next manager-called BringIn, which then looks
    /// up the club by this ID.
    /// </summary>
    public void ShowClubJobID(int clubID, InterviewPanel.InterviewType fromInterviewType)
    {
        showClubJobID = clubID;
        interviewType = fromInterviewType;
    }

    public override void DismissCompleteEvent()
    {
        if (clubEditor != null)
        {
            TextEntryPopUp.OnTeamNameChanged -= ClubNameChanged;
            TextEntryPopUp.OnGroundNameChanged -= GroundNameChanged;
            KitEditor.OnKitChanged -= KitChanged;
        }

        base.DismissCompleteEvent();
    }

    public void OnLeaveEditor()
    {
        clubEditor = null;
    }

    /// <summary>
    /// Passes the club to every StaffOverview under the panel.
    /// </summary>
    public void UpdateStaff(Club club)
    {
        if(staffOverview == null)
        {
            // GetComponentsInChildren skips inactive objects by default, so only the children
            // active at the first call are cached.
            staffOverview = GetComponentsInChildren<StaffOverview>();
        }

        for (int i = 0; i < staffOverview.Length; i++)
        {
            staffOverview[i].UpdateDisplayData(club);
        }
    }

    public void ApplyPressed()
    {
        // With no current club the user is taking a job. Otherwise the resign popup asks the user
        // to leave the current club first.
        if(GameController.Instance.GetMyClub() == null)
        {
            //if we are from the interview panel and the any club was selected - then just set the club in GameController
            if(interviewType == InterviewPanel.InterviewType.AnyClub)
            {
                // The any-club path skips the eligibility check. In both paths, both transfer
                // histories are cleared after the club is set.
                GameController.Instance.SetClub(club, false, true);

                TransferMarket.ClearTransferHistory();
                TransferMarket.ClearGlobalTransferHistory();
            }
            else
            {   //otherwise do eligible check first
                if (DataManager.Instance.CurrentUser.CanApplyForJob(club))
                {
                    GameController.Instance.SetClub(club, false, false);

                    TransferMarket.ClearTransferHistory();
                    TransferMarket.ClearGlobalTransferHistory();
                }
                else if (interviewPanel != null)
                {   //show a warning that the club isn't in our range
                    interviewPanel.BringInBadgeWarning();
                }
            }
        }
        else if (resignPopUp != null)
        {   //the new club panel will bring this panel away
            resignPopUp.SetResignToJoinClub(club);
            resignPopUp.BringIn();
        }
    }

    public void OnViewLeagueTable()
    {
        if(leagueTable != null)
        {
            leagueTable.SetStartLeague(club, 0);
            leagueTable.BringIn();
        }
    }

    /// <summary>
    /// Renaming works only in edit mode, while the kit, staff and squad editors open for whichever
    /// club is shown.
    /// </summary>
    public void OnEditName()
    {
        if(clubEditor != null)
        {
            PanelManager.Instance.ShowTextEntryPopUp(clubEditor, true);
        }
    }

    public void OnEditGround()
    {
        if (clubEditor != null)
        {
            PanelManager.Instance.ShowTextEntryPopUp(clubEditor, false);
        }
    }

    public void OnEditKit()
    {
        PanelManager.Instance.ShowKitEditor(club);
    }

    public void OnEditStaff()
    {
        PanelManager.Instance.ShowStaffEditorPanel(club);
    }

    public void OnEditSquad()
    {
        SquadList_Panel squadEditor = PanelManager.Instance.GetSquadListEditorPanel();
        squadEditor.SetClub(club);
        squadEditor.BringIn();
    }

    #region Club Editor
    /// <summary>
    /// These handlers read club, which matches clubEditor when BringIn chose the club in edit mode.
    /// </summary>
    private void ClubNameChanged()
    {
        if (clubName)
        {
            clubName.text = club.ClubName;
        }
    }

    private void GroundNameChanged()
    {
        if (stadium)
        {
            stadium.text = club.GetGroundName();
        }
    }

    /// <summary>
    /// Repeats the badge and kit-selection steps from BringIn, so the display follows kit edits
    /// without reopening the panel.
    /// </summary>
    private void KitChanged()
    {
        if (_badge != null)
        {
            _badge.SetBadge(club);
        }

        for(int i = 0; i < Kits.Length; i++)
        {
            if (i == club.KitStyle - 1)
            {
                Kits[i].gameObject.SetActive(true);
                Kits[i].SetColors(Utils.HexToColor(club.Color1, false), Utils.HexToColor(club.Color2, false));
            }
            else
            {
                Kits[i].gameObject.SetActive(false);
            }
        }
    }

    #endregion
}
