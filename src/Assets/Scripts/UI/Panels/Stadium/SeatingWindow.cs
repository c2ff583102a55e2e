/*
 * Drives a seating upgrade window where the player picks a target seating tier, sees the cost,
 * duration and resulting capacity, and confirms it through the parent stadium panel. Setup runs on
 * enable and whenever the panel manager brings the panel in. It refreshes the parent panel, takes
 * the active stadium job or else the seating job, resets the selection and calls UpdateStatus.
 * With no job, UpdateStatus shows the regular controls; with a job, it swaps to a construction
 * progress view. The increase and decrease handlers move the selected tier between the current
 * tier and 5, keeping the buttons, bar, texts and parent panel in step.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SeatingWindow : BasePanel
{
    [SerializeField] private SegmentedProgressBar _progressBar;
    [SerializeField] private Text _costText = null;
    [SerializeField] private Text _durationText = null;
    [SerializeField] private Text _currentCapacityText = null;
    [SerializeField] private Text _newCapacityText = null;
    [SerializeField] private Button _upgradeButton = null;
    [SerializeField] private Button _increaseButton = null;
    [SerializeField] private Button _decreaseButton = null;
    [SerializeField] private Button _devStadiumBtn = null;
    [SerializeField] private Text _ticketDemandTxt = null;
    private int _currentTier;
    /// <summary>
    /// The tier the player has selected. UpdateStatus raises it to at least the current tier, and
    /// the handlers cap it at 5.
    /// </summary>
    private int _potentialTier;
    private Club _club;
    [SerializeField] private Stadium_Panel _parentPanel;
    private ConstructionJob _activeJob;

    [SerializeField] private ConstructionDisplay _constructionDisplay;
    [SerializeField] private GameObject _regularDisplay;

    public void OnEnable()
    {
        SetupPanel();
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
            SetupPanel();
    }

    private void SetupPanel()
    {
        _parentPanel.SetupPanel();

        // A stadium job takes precedence, so the seating job is only shown when no stadium job
        // exists.
        _activeJob = _parentPanel._activeStadiumJob;
        if (_activeJob == null)
            _activeJob = _parentPanel._activeSeatingJob;

        // Resetting to 0 lets UpdateStatus lift it to the club's current tier, which discards any
        // earlier selection.
        _potentialTier = 0;
    
        UpdateStatus(GameController.Instance.GetMyClub(), _activeJob);
    }

    public int GetPotentialTier()
    {
        return _potentialTier;
    }

    public void UpdateStatus(Club club, ConstructionJob activeJob = null)
    {
        _club = club;

        _currentTier = club.GetSeatingTier();
        if (_potentialTier < _currentTier)
            _potentialTier = _currentTier;

        // Callers that pass no job always get the regular view, even if the parent panel holds a
        // job.
        _activeJob = activeJob;
        if (activeJob == null)
        {

            if (!_regularDisplay.activeSelf)
                _regularDisplay.SetActive(true);

            if (_constructionDisplay.gameObject.activeSelf)
                _constructionDisplay.gameObject.SetActive(false);

            _progressBar.SetProgress(_currentTier, _potentialTier);
            _currentCapacityText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CurrentCapacityAmount, _club.GetCapacity(false).ToString("#,#"));
            _ticketDemandTxt.text = Utils.StringFormat(ScriptLocalization.MATCHDAY_TICKET_DEMAND___0_, _club.GetTicketDemand().ToString("#,#"));
            UpdateText();

            // Decrease and upgrade only make sense once a tier above the current one is selected.
            if (_potentialTier > _currentTier)
            {
                _decreaseButton.interactable = true;
                _upgradeButton.interactable = true;
            }
            else
            {
                _decreaseButton.interactable = false;
                _upgradeButton.interactable = false;
            }


            // Tier 5 is the highest tier that can be selected.
            if (_potentialTier < 5)
                _increaseButton.interactable = true;
            else
                _increaseButton.interactable = false;

            // Stadium development is disabled once the stadium has reached its maximum tier.
            if (_club.GetStadiumTier() == _club.GetMaxStadiumTier())
                _devStadiumBtn.interactable = false;
            else
                _devStadiumBtn.interactable = true;
            
        }
        else
        {
            DisplayConstructionView();
        }
    }

    private void UpdateText()
    {
        if (_potentialTier > _currentTier)
        {
            _costText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeCostAmount, Utils.GetFormattedCurrency(_club.GetSeatingUpgradeCost(_potentialTier)));
            // The job duration is divided by 7 to fill a weeks label.
            _durationText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ConstructionDurationAmountWeeks, ConstructionController.GetDefaultJobDuration(ConstructionType.seating, _potentialTier, false, _club.GetStadiumTier(), _potentialTier-_currentTier) / 7);
            // Capacity combines the existing stadium tier with the selected seating tier.
            _newCapacityText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.NewCapacityAmount, Club.GetCapacity(_club.GetStadiumTier(), _potentialTier).ToString("#,#"));
        }
        else
        {
            _costText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeCostAmount, I2.Loc.ScriptLocalization.NotApplicable);
            _durationText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ConstructionDurationAmountWeeks, I2.Loc.ScriptLocalization.NotApplicable);
            _newCapacityText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.NewCapacityAmount, I2.Loc.ScriptLocalization.NotApplicable);
        }
    }

    public void IncreasePressed()
    {
        if (_potentialTier < 5)
        {
            _potentialTier++;
            _upgradeButton.interactable = true;
            _progressBar.SetProgress(_currentTier, _potentialTier);
            // The parent panel is told of each change so its own display follows the selection.
            _parentPanel.OnSeatingChange(_potentialTier);
            UpdateText();
            if (!_decreaseButton.interactable)
                _decreaseButton.interactable = true;
        }

        // This is checked after the increment, so stepping from 4 to 5 disables the button at
        // once.
        if (_potentialTier >= 5)
            _increaseButton.interactable = false;
            
    }

    public void DecreasePressed()
    {
        if (_potentialTier > _currentTier)
        {
            _potentialTier--;
            _progressBar.SetProgress(_currentTier, _potentialTier);
            UpdateText();
            _parentPanel.OnSeatingChange(_potentialTier);

            if (!_increaseButton.interactable)
                _increaseButton.interactable = true;
        }

        // Stepping back down to the current tier leaves nothing to upgrade, so decrease and
        // upgrade are disabled.
        if (_potentialTier <= _currentTier)
        {
            _decreaseButton.interactable = false;
            _upgradeButton.interactable = false;
        }
    }

    private void DisplayConstructionView()
    {
        if (_regularDisplay.activeSelf)
            _regularDisplay.SetActive(false);

        if (!_constructionDisplay.gameObject.activeSelf)
            _constructionDisplay.gameObject.SetActive(true);

        int remainingDuration = _activeJob.GetRemainingJobDuration();
        // The float cast makes this a fractional division, so 10 of 40 days gives 0.25 instead of
        // 0.
        float percent = (float)_activeJob._daysPassed / _activeJob._jobLength;

        // Above 28 days the remainder is shown in weeks as days/7+1. For example, 30 days gives
        // 4+1 = 5 weeks, while 28 days or fewer is shown as a day count.
        if (remainingDuration > 28)
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountWeeks, remainingDuration / 7 + 1);
        else
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountDays, remainingDuration);

        _constructionDisplay.progressBar.value = percent;
        // The fraction becomes a two-digit percentage, so 0.25 shows "25%" and 0.05 shows "05%".
        _constructionDisplay.percentComplete.text = (percent * 100f).ToString("00") + "%";
        // An expedited job cannot be expedited again.
        _constructionDisplay.expediteButton.interactable = !_activeJob._expedited;
    }

    public void UpgradePressed()
    {
        // The parent performs the upgrade; this button is only interactable while the selected
        // tier is above the current one.
        _parentPanel.OnUpgradeSeating(_potentialTier);
    }
}
