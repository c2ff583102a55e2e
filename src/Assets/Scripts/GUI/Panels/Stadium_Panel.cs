/*
 * Runs the player's club facilities screen. It cycles the camera over six focus targets and brings
 * in the window that matches each one. It sorts the club's active construction jobs into one field
 * per type and pushes them to the windows and the stadium controller, which turns construction on
 * or off per type. The upgrade and expedite handlers only fill the shared pop-up and bring it in.
 * JobStarted and JobExpedited re-read the jobs and refresh the displays and the funds text. The
 * preview flag is shared by PreviewNextRank and SetActiveDisplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stadium_Panel : BasePanel
{
    /// <summary>
    /// FocusTarget values are mapped to these through a switch by name, not by a cast, so the order
    /// of the two enums need not match.
    /// </summary>
    public enum ActiveDisplay
    {
        Stadium,
        Facilities,
        TrainingGround,
        Youth,
        Fitness,
        Medical
    }

    /// <summary>
    /// Starts at FocusTarget's zero value; NextTarget and PreviousTarget step through it as an int
    /// in the range 0 to 5.
    /// </summary>
    private FocusTarget _activeTarget;
    public CameraController _camCont;

    // TEXT //
    public UnityEngine.UI.Text location;
    public UnityEngine.UI.Text capacitySmall;
    public UnityEngine.UI.Text developmentBudgetRemaining;

    [SerializeField]
    private float _switchLength = 0.3f;

    public FacilitiesUpgradePopUp facilitiesUpgradePopUp;
    /// <summary>
    /// There is one window for each ActiveDisplay value; SetActiveDisplay calls BringIn on the
    /// chosen one.
    /// </summary>
    public SeatingWindow _stadiumDisplay;
    public FacilitiesWindow _facilitiesDisplay;
    public TrainingWindow _trainingDisplay;
    public AcademyWindow _youthDisplay;
    public FitnessWindow _fitnessDisplay;
    public MedicalWindow _medicalDisplay;

    public CanvasGroup[] _actionAreas;
    
    public RectTransform _scrollView;

    #region private_data
    private bool _switching = false;
    private float _tweenDuration;

    [SerializeField]
    private StadiumController _stadController;

    [SerializeField]
    private StadiumDisplayController _stadDisplay;
    [SerializeField]
    private TrainingGroundDisplayController _tgDisplay;

    [SerializeField]
    private Image[] _stadiumTierDisplay;

    [SerializeField]
    private Sprite _activeSegment;

    [SerializeField]
    private Sprite _inactiveSegment;

    [SerializeField]
    private Text _stadiumTierText;
    [SerializeField]
    private Button[] _upgradeStadiumBtns;

    public ClubBadge badge;
    #endregion

    //button pressed from panel to select next target
    public void NextTarget()
    {
        // Wraps forward: from 5, target becomes 6, which resets to 0.
        int target = (int) _activeTarget + 1;

        if (target >= 6)
        {
            target = 0;
        }
        
        // The current stadium display is reset before the focus moves, so a preview does not carry
        // over to the next target.
        _stadController.ResetActiveDisplay(false);
        _activeTarget = (FocusTarget)target;
        _camCont.SetFocus(_activeTarget);

        // Stays Stadium if the target matches no case.
        ActiveDisplay newActive = ActiveDisplay.Stadium;
        switch (_activeTarget)
        {
            case FocusTarget.Stadium:           newActive = ActiveDisplay.Stadium;      break;
            case FocusTarget.Facilities:        newActive = ActiveDisplay.Facilities;   break;
            case FocusTarget.TrainingGround:    newActive = ActiveDisplay.TrainingGround; break;
            case FocusTarget.YouthGround:       newActive = ActiveDisplay.Youth;        break;
            case FocusTarget.MedicalCenter:     newActive = ActiveDisplay.Medical;      break;
            case FocusTarget.FitnessCenter:     newActive = ActiveDisplay.Fitness;      break;
        }

        SetActiveDisplay(newActive);
    }

    public void PreviousTarget()
    {
        // Wraps backward: from 0, target becomes -1, which resets to 5.
        int target = (int)_activeTarget - 1;

        if (target < 0)
        {
            target = 5;
        }
        
        _stadController.ResetActiveDisplay(false);
        _activeTarget = (FocusTarget)target;
        _camCont.SetFocus(_activeTarget);

        ActiveDisplay newActive = ActiveDisplay.Stadium;
        switch (_activeTarget)
        {
            case FocusTarget.Stadium:           newActive = ActiveDisplay.Stadium;      break;
            case FocusTarget.Facilities:        newActive = ActiveDisplay.Facilities;   break;
            case FocusTarget.TrainingGround:    newActive = ActiveDisplay.TrainingGround; break;
            case FocusTarget.YouthGround:       newActive = ActiveDisplay.Youth;        break;
            case FocusTarget.MedicalCenter:     newActive = ActiveDisplay.Medical;      break;
            case FocusTarget.FitnessCenter:     newActive = ActiveDisplay.Fitness;      break;
        }

        SetActiveDisplay(newActive);
    }

    public void SetActiveDisplay(ActiveDisplay newDisplay)
    {
        // Clearing the flag means the next PreviewNextRank call starts a preview rather than
        // ending one.
        _previewActive = false;
        switch (newDisplay )
        {
            case ActiveDisplay.Stadium:
                _stadiumDisplay.BringIn();
                break;
            case ActiveDisplay.Facilities:
                _facilitiesDisplay.BringIn();
                break;
            case ActiveDisplay.TrainingGround:
                _trainingDisplay.BringIn();
                break;
            case ActiveDisplay.Youth:
                _youthDisplay.BringIn();
                break;
            case ActiveDisplay.Fitness:
                _fitnessDisplay.BringIn();
                break;
            case ActiveDisplay.Medical:
                _medicalDisplay.BringIn();
                break;
        }
    }

    public bool IsPreviewActive()
    {
        return _previewActive;
    }

    //when setting up panel
	Club myClub = null;
    /// <summary>
    /// After the first successful SetupPanel, later OnEnable calls return at once and keep the
    /// existing texts and jobs.
    /// </summary>
    private bool initialised = false;

    /// <summary>
    /// One slot per construction type, null when that type has no active job; UpdateActiveBuilds
    /// rebuilds all of them.
    /// </summary>
    public ConstructionJob _activeFacilitiesJob = null;
    public ConstructionJob _activeStadiumJob = null;
    public ConstructionJob _activeSeatingJob = null;
    public ConstructionJob _activeTGJob = null;
    public ConstructionJob _activeAcademyJob = null;
    public ConstructionJob _activeFitnessJob = null;
    public ConstructionJob _activeMedicalJob = null;
    
    public void OnEnable()
    {
		SetupPanel();
	}

    public void SetupPanel()
    {
        if (initialised)
        {
            return;
        }
        // Job lookup, displays and texts below all depend on this club.
        myClub = GameController.Instance.GetMyClub();

        //initialise job data
        UpdateActiveBuilds();

        //update when active build changes only
        UpdateConstructionDisplays();

        // Stadium and seating share one window; a stadium job takes priority and the seating job
        // is shown only when no stadium job exists.
        _stadiumDisplay.UpdateStatus(myClub, _activeStadiumJob != null ? _activeStadiumJob : _activeSeatingJob);
        developmentBudgetRemaining.text = Utils.StringFormat(I2.Loc.ScriptLocalization.AvailableFundsAmount, Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget()));
        location.text = myClub.GetGroundName();

        if (badge != null)
        {
            badge.SetBadge(myClub);
        }

        UpdateDisplayData();


        //set capacity text
        if (capacitySmall != null)
        {
            // The "#,#" format groups thousands, so 12500 gives "12,500" with the current
            // culture's separator, and 0 gives an empty string.
            string cap = myClub.GetCapacity().ToString("#,#");
            capacitySmall.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CapacityWithAmount, cap);
        }

        // Set last, so a SetupPanel that throws partway runs again on the next enable.
        initialised = true;
    }

    //return to hub
    public void HomePressed()
    {
        // The target scene is stored in a static field before the scene named Loading is loaded.
        LoadingScene.s_nextScene = SceneID.Hub;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
    }

    public void PreviewNextRank()
    {
        // Acts as a toggle: the first press previews the next rank and the second resets the
        // stadium display.
        if (!_previewActive)
        {
            _stadController.PreviewNextRank(); 
            _previewActive = true;
        }
        else
        {
            _stadController.ResetActiveDisplay(false);
            _previewActive = false;
        }
    }

    /// <summary>
    /// Read by IsPreviewActive and cleared by SetActiveDisplay.
    /// </summary>
    private bool _previewActive;

    //called when setting up panel to update active builds and panel elements
    void UpdateActiveBuilds()
    {
        var activeJobs = ConstructionController.GetActiveJobsForClub(myClub.ClubID);
        // All slots are cleared first, so any type missing from the returned list ends up null.
        _activeFacilitiesJob = null;
        _activeStadiumJob = null;
        _activeSeatingJob = null;
        _activeTGJob = null;
        _activeAcademyJob = null;
        _activeFitnessJob = null;
        _activeMedicalJob = null;

        // If two jobs share a type, an error is logged and the later job in the list replaces the
        // earlier one.
        for (int i = 0; i < activeJobs.Count; i++)
        {
            switch (activeJobs[i]._jobType)
            {
                case ConstructionType.stadium:
                    if (_activeStadiumJob != null)
                    {
                        Debug.LogError(I2.Loc.ScriptLocalization.MultipleBuildingJobsOfSameTypeActive);
                    }
                    _activeStadiumJob = activeJobs[i];
                    break;
                case ConstructionType.seating:
                    if (_activeSeatingJob != null)
                    {
                        Debug.LogError(I2.Loc.ScriptLocalization.MultipleBuildingJobsOfSameTypeActive);
                    }
                    _activeSeatingJob = activeJobs[i];
                    break;
                case ConstructionType.facilities:
                    if (_activeFacilitiesJob != null)
                    {
                        Debug.LogError(I2.Loc.ScriptLocalization.MultipleBuildingJobsOfSameTypeActive);
                    }
                    _activeFacilitiesJob = activeJobs[i];
                    break;
                case ConstructionType.trainingGround:
                    if (_activeTGJob != null)
                    {
                        Debug.LogError(I2.Loc.ScriptLocalization.MultipleBuildingJobsOfSameTypeActive);
                    }
                    _activeTGJob = activeJobs[i];
                    break;
                case ConstructionType.academy:
                    if (_activeAcademyJob != null)
                    {
                        Debug.LogError(I2.Loc.ScriptLocalization.MultipleBuildingJobsOfSameTypeActive);
                    }
                    _activeAcademyJob = activeJobs[i];
                    break;
                case ConstructionType.fitness:
                    if (_activeFitnessJob != null)
                    {
                        Debug.LogError(I2.Loc.ScriptLocalization.MultipleBuildingJobsOfSameTypeActive);
                    }
                    _activeFitnessJob = activeJobs[i];
                    break;
                case ConstructionType.medical:
                    if (_activeMedicalJob != null)
                    {
                        Debug.LogError(I2.Loc.ScriptLocalization.MultipleBuildingJobsOfSameTypeActive);
                    }
                    _activeMedicalJob = activeJobs[i];
                    break;
            }
        }

        // Upgrade buttons are usable only when no stadium job is running and the tier is below 6;
        // at tier 6, or during a build, all are disabled. Null entries are skipped.
        if (_activeStadiumJob == null && myClub.GetStadiumTier() < 6)
        {
            for (int i = 0; i < _upgradeStadiumBtns.Length; i ++)
            {
                if (_upgradeStadiumBtns[i] != null)
                {
                    _upgradeStadiumBtns[i].interactable = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < _upgradeStadiumBtns.Length; i++)
            {
                if (_upgradeStadiumBtns[i] != null)
                {
                    _upgradeStadiumBtns[i].interactable = false;
                }
            }
        }
    }

    void UpdateDisplayData()
    {
        developmentBudgetRemaining.text = Utils.StringFormat(I2.Loc.ScriptLocalization.AvailableFundsAmount, Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget()));
    }

    public void JobStarted(ConstructionJob job)
    {
        // Jobs are re-read before construction is enabled for the new job's type, so the per-type
        // fields include the new job.
        UpdateActiveBuilds();
        _stadController.ResetActiveDisplay(false);
        _stadController.EnableConstruction(job._jobType);
        UpdateConstructionDisplays();
        UpdateDisplayData();
    }

    public void JobExpedited()
    {
        // UpdateConstructionDisplays re-reads the jobs, so an expedited job that has finished
        // drops out before the controller resets its displays.
        UpdateConstructionDisplays();
        _stadController.ResetDisplays();
        UpdateDisplayData();
    }

    public void UpdateConstructionDisplays()
    {
        // Re-reads the jobs itself, so callers do not need to call UpdateActiveBuilds first.
        UpdateActiveBuilds();
        {
            _facilitiesDisplay.UpdateStatus(myClub, _activeFacilitiesJob);
            _trainingDisplay.UpdateStatus(myClub, _activeTGJob);
            _youthDisplay.UpdateStatus(myClub, _activeAcademyJob);
            _fitnessDisplay.UpdateStatus(myClub, _activeFitnessJob);
            _medicalDisplay.UpdateStatus(myClub, _activeMedicalJob);

            // Stadium construction follows only the stadium job, while the seating window falls
            // back to the seating job, which also drives seating construction below.
            if (_activeStadiumJob != null)
            {
                _stadiumDisplay.UpdateStatus(myClub, _activeStadiumJob);
                _stadController.EnableConstruction(ConstructionType.stadium);
            }
            else
            {
                _stadiumDisplay.UpdateStatus(myClub, _activeSeatingJob);
                _stadController.DisableConstruction(ConstructionType.stadium);
            }
            
            // Each remaining type turns its construction on when it has a job and off when it has
            // none, so calling this again is harmless.
            if (_activeSeatingJob != null)
            {
                _stadController.EnableConstruction(ConstructionType.seating);
            }
            else
            {
                _stadController.DisableConstruction(ConstructionType.seating);
            }


            if (_activeFacilitiesJob != null)
            {
                _stadController.EnableConstruction(ConstructionType.facilities);
            }
            else
            {
                _stadController.DisableConstruction(ConstructionType.facilities);
            }


            if (_activeAcademyJob != null)
            {
                _stadController.EnableConstruction(ConstructionType.academy);
            }
            else
            {
                _stadController.DisableConstruction(ConstructionType.academy);
            }

            if (_activeTGJob != null)
            {
                _stadController.EnableConstruction(ConstructionType.trainingGround);
            }
            else
            {
                _stadController.DisableConstruction(ConstructionType.trainingGround);
            }

            if (_activeFitnessJob != null)
            {
                _stadController.EnableConstruction(ConstructionType.fitness);
            }
            else
            {
                _stadController.DisableConstruction(ConstructionType.fitness);
            }

            if (_activeMedicalJob != null)
            {
                _stadController.EnableConstruction(ConstructionType.medical);
            }
            else
            {
                _stadController.DisableConstruction(ConstructionType.medical);
            }
        }
    }
    
    #region upgrade_actions
    /// <summary>
    /// The first call sets _switching, zeroes _tweenDuration and locks input; later calls do
    /// nothing while _switching is still true.
    /// </summary>
    public void SwitchDisplay()
    {
        //do not allow reset action until complete
        if (!_switching)
        {
            _switching = true;
            _tweenDuration = 0f;
            UIManager.Instance.LockInput();
        }
    }
    
    public void StadiumPanelDismissed()
    {
        // Both tiers are made zero-based for the stadium controller, so stadium tier 3 and
        // potential seating tier 2 become 2 and 1.
        _stadController.SetStadiumLevel(myClub.GetStadiumTier() - 1, _stadiumDisplay.GetPotentialTier() - 1);
    }

    public void OnSeatingChange(int potentialTier)
    {
        // Made zero-based: potential tier 1 becomes seating level 0.
        _stadController.SetSeatingLevel(potentialTier - 1);
    }

    public void OnUpgradeStadium(int toTier)
    {
        // toTier is passed as given, and its cost comes from the club.
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.stadium, toTier, myClub.GetNewStadiumCost(toTier), false);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnUpgradeSeating(int targetLevel)
    {
        int remainingDuration;
        int cost;
        // Only the cost goes to the pop-up; the duration is read but not passed on.
        myClub.GetSeatingUpgradeDetails(targetLevel, out remainingDuration, out cost);
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.seating, targetLevel, cost, false);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnUpgradeTrainingGround()
    {
        // The target is one above the current level: training level 2 asks for an upgrade to 3.
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.trainingGround, myClub.TrainingLevel + 1, myClub.GetTrainingGroundUpgradeCost(), false);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnUpgradeAcademy()
    {
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.academy, myClub.YouthLevel + 1, myClub.GetAcademyUpgradeCost(), false);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnUpgradeFacilities()
    {
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.facilities, myClub.FacilitiesLevel + 1, myClub.GetFacilitiesUpgradeCost(), false);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnUpgradeFitness()
    {
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.fitness, myClub.FitnessLevel + 1, myClub.GetFitnessUpgradeCost(), false);
        facilitiesUpgradePopUp.BringIn();
    }
    public void OnUpgradeMedical()
    {
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.medical, myClub.MedicalLevel + 1, myClub.GetMedicalUpgradeCost(), false);
        facilitiesUpgradePopUp.BringIn();
    }

    #endregion

    #region expedite_actions
    /// <summary>
    /// Follows the same priority as the shared window: the stadium job first, otherwise the seating
    /// job.
    /// </summary>
    public void OnExpediteSeatingOrStadium()
    {
        if (_activeStadiumJob != null)
        {
            OnExpediteStadium();
            return;
        }
        else
        {
            OnExpediteSeating();
        }
    }

    public void OnExpediteStadium()
    {
        // The pop-up is given only the type; the details for the expedite come from the pop-up
        // itself.
        facilitiesUpgradePopUp.SetExpediteDetails(ConstructionType.stadium);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnExpediteFacilities()
    {
        facilitiesUpgradePopUp.SetExpediteDetails(ConstructionType.facilities);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnExpediteSeating()
    {
        facilitiesUpgradePopUp.SetExpediteDetails(ConstructionType.seating);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnExpediteTrainingGround()
    {
        facilitiesUpgradePopUp.SetExpediteDetails(ConstructionType.trainingGround);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnExpediteAcademy()
    {
        facilitiesUpgradePopUp.SetExpediteDetails(ConstructionType.academy);
        facilitiesUpgradePopUp.BringIn();
    }

    public void OnExpediteFitness()
    {
        facilitiesUpgradePopUp.SetExpediteDetails(ConstructionType.fitness);
        facilitiesUpgradePopUp.BringIn();
    }
    public void OnExpediteMedical()
    {
        facilitiesUpgradePopUp.SetExpediteDetails(ConstructionType.medical);
        facilitiesUpgradePopUp.BringIn();
    }

    #endregion
}
