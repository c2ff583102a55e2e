/*
 * Shows the medical upgrade screen for the player's club. If a medical job is running, a
 * construction view shows its remaining time and percent done. Otherwise the regular view shows
 * the next upgrade's cost and duration, or why the upgrade is blocked. BringIn feeds UpdateStatus
 * with the club from GameController and the parent Stadium_Panel's medical job. The preview and
 * upgrade buttons forward to that parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedicalWindow : BasePanel
{
    [SerializeField] private SegmentedProgressBar _progressBar;
    [SerializeField] private Text _costText = null;
    [SerializeField] private Text _durationText = null;
    [SerializeField] private Button _upgradeButton = null;
    /// <summary>
    /// This holds the job passed to the last UpdateStatus call, and it is read by
    /// DisplayConstructionView.
    /// </summary>
    private ConstructionJob _activeJob;
    [SerializeField] private Stadium_Panel _parentPanel;
    [SerializeField] private ConstructionDisplay _constructionDisplay;
    [SerializeField] private GameObject _regularDisplay;

    [SerializeField] private Button _previewButton = null;
    [SerializeField] private Text _previewText = null;


    /// <summary>
    /// The label is re-read from the parent after the change, instead of being flipped locally.
    /// </summary>
    public void PreviewPressed()
    {
        _parentPanel.PreviewNextRank();
        UpdatePreviewButtonText();
    }

    public void UpdatePreviewButtonText()
    {
        if (_parentPanel.IsPreviewActive())
            _previewText.text = I2.Loc.ScriptLocalization.HIDEPREVIEW;
        else
            _previewText.text = I2.Loc.ScriptLocalization.PREVIEW_UPGRADE;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Other callers get only the base BringIn, with no refresh.
        if (calledByManager)
        {
            UpdateStatus(GameController.Instance.GetMyClub(), _parentPanel._activeMedicalJob);
            UpdatePreviewButtonText();
        }
    }

    public void UpdateStatus(Club club, ConstructionJob activeJob = null)
    {
        _activeJob = activeJob;
        // A non-null job always wins and shows the construction view, whatever the club's levels
        // are.
        if (activeJob == null)
        {
            if (!_regularDisplay.activeSelf)
                _regularDisplay.SetActive(true);

            if (_constructionDisplay.gameObject.activeSelf)
                _constructionDisplay.gameObject.SetActive(false);

            // The medical level is capped by the stadium tier. With level 3 and tier 4 the upgrade
            // is open; with level 4 and tier 4 it is closed.
            if (club.MedicalLevel < club.GetStadiumTier())
            {
                _progressBar.SetProgress(club.MedicalLevel, club.MedicalLevel + 1);
                _costText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeCostAmount, Utils.GetFormattedCurrency(club.GetMedicalUpgradeCost()));
                // The next level's default job duration, in days, is divided by 7 for a weeks
                // figure.
                _durationText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ConstructionDurationAmountWeeks, ConstructionController.GetDefaultJobDuration(ConstructionType.medical, club.MedicalLevel + 1, false, 1, 1) / 7);

                _upgradeButton.interactable = true;
                _previewButton.interactable = true;
            }
            else
            {
                // A second value of 0 leaves no next segment to show.
                _progressBar.SetProgress(club.MedicalLevel, 0);
                _durationText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ConstructionDurationAmountWeeks, I2.Loc.ScriptLocalization.NotApplicable);
                // Fully upgraded only when the level equals the max tier. Otherwise the text asks
                // for stadium tier plus one.
                if (club.MedicalLevel == club.GetMaxStadiumTier())
                    _costText.text = I2.Loc.ScriptLocalization.FullyUpgraded;
                else
                    _costText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RequiresStadiumLevel, (club.GetStadiumTier()+1).ToString());
                _upgradeButton.interactable = false;
                _previewButton.interactable = false;
            }
        }
        else
        {
            DisplayConstructionView();
        }
    }

    private void DisplayConstructionView()
    {
        if (_regularDisplay.activeSelf)
            _regularDisplay.SetActive(false);

        if (!_constructionDisplay.gameObject.activeSelf)
            _constructionDisplay.gameObject.SetActive(true);

        int remainingDuration = _activeJob.GetRemainingJobDuration();
        // The cast to float keeps the fraction from being cut to 0 by integer division.
        float percent = (float)_activeJob._daysPassed / _activeJob._jobLength;

        // Over 28 days, weeks are shown as remaining / 7 + 1, so 42 days shows 7 weeks. Otherwise
        // days are shown.
        if (remainingDuration > 28)
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountWeeks, remainingDuration / 7 + 1);
        else
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountDays, remainingDuration);

        _constructionDisplay.progressBar.value = percent;
        // This rounds to a whole percent with two digits minimum, so 0.5 shows 50%.
        _constructionDisplay.percentComplete.text = (percent * 100f).ToString("00") + "%";
        _constructionDisplay.expediteButton.interactable = !_activeJob._expedited;
    }

    public void UpgradePressed()
    {
        _parentPanel.OnUpgradeMedical();
    }
}
