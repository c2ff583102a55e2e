/*
 * Shows the youth academy's upgrade state inside a parent stadium panel, switching between a
 * regular upgrade view and a construction progress view. When the manager brings it in, BringIn
 * takes the player's club and the parent panel's active academy job and passes both to
 * UpdateStatus. UpdateStatus fills the regular view when there is no job and otherwise hands off
 * to DisplayConstructionView. Upgrade and preview presses are forwarded to the parent panel, which
 * owns the preview state and starts the job.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcademyWindow : BasePanel {

    [SerializeField]
    private SegmentedProgressBar _progressBar;

    [SerializeField]
    private Text _costText, _durationText;

    [SerializeField]
    private Button _upgradeButton;

    [SerializeField]
    private Stadium_Panel _parentPanel;

    /// <summary>
    /// Set on every UpdateStatus call and read by DisplayConstructionView, so that method is only
    /// valid after UpdateStatus received a non-null job.
    /// </summary>
    private ConstructionJob _activeJob;

    [SerializeField]
    private ConstructionDisplay _constructionDisplay;

    [SerializeField]
    private GameObject _regularDisplay;

    [SerializeField]
    private Button _previewButton;
    [SerializeField]
    private Text _previewText;

    public void PreviewPressed()
    {
        _parentPanel.PreviewNextRank();
        // The preview flag lives on the parent panel, so the label is re-read after toggling
        // rather than flipped locally.
        UpdatePreviewButtonText();
    }

    public void UpdatePreviewButtonText()
    {
        if (_parentPanel.IsPreviewActive())
        {
            _previewText.text = I2.Loc.ScriptLocalization.HIDEPREVIEW;
        }
        else
        {
            _previewText.text = I2.Loc.ScriptLocalization.PREVIEW_UPGRADE;
        }
    }
    

    public override void BringIn (bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Only a manager-driven show refreshes the contents; other calls just run the base
        // behaviour.
        if(calledByManager == true)
        {
            UpdateStatus(GameController.Instance.GetMyClub(), _parentPanel._activeAcademyJob);
            UpdatePreviewButtonText();
        }
    }

    public void UpdateStatus(Club club, ConstructionJob activeJob = null)
    {
        _activeJob = activeJob;

        if (activeJob == null)
        {
            if(_regularDisplay.activeSelf == false)
            {
                _regularDisplay.SetActive(true);
            }

            if(_constructionDisplay.gameObject.activeSelf == true)
            {
                _constructionDisplay.gameObject.SetActive(false);
            }

            // An upgrade is offered only below level 6 and only while the academy is strictly
            // below the training ground. For example, youth 3 with training 3 falls to the else
            // branch and shows the training-ground message.
            if (club.YouthLevel < 6 && club.YouthLevel < club.TrainingLevel)
            {
                _progressBar.SetProgress(club.YouthLevel, club.YouthLevel + 1);
                _costText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeCostAmount, Utils.GetFormattedCurrency(club.GetAcademyUpgradeCost()));
                // The default job duration is divided by 7 with integer division, so 45 days shows
                // as 6 weeks.
                _durationText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ConstructionDurationAmountWeeks, ConstructionController.GetDefaultJobDuration(ConstructionType.academy, club.YouthLevel + 1, false, 1, 1) / 7);
                _upgradeButton.interactable = true;
                _previewButton.interactable = true;
            }
            else
            {
                // Passing 0 as the second value means no next segment is shown.
                _progressBar.SetProgress(club.YouthLevel, 0);

                // If the youth level is above the training level but below 6, neither message
                // applies and the cost text keeps whatever it held before.
                if (club.YouthLevel == 6)
                    _costText.text = I2.Loc.ScriptLocalization.FullyUpgraded;
                else if (club.TrainingLevel == club.YouthLevel)
                    _costText.text = I2.Loc.ScriptLocalization.MustUpgradeTrainingGroundFirst;

                _durationText.text = "";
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
        if (_regularDisplay.activeSelf == true)
        {
            _regularDisplay.SetActive(false);
        }

        if (_constructionDisplay.gameObject.activeSelf == false)
        {
            _constructionDisplay.gameObject.SetActive(true);
        }

        int remainingDuration = _activeJob.GetRemainingJobDuration();
        // Both values are cast to float so the fraction runs from 0 to 1 during the job; integer
        // division would stay 0 until the job finished.
        float percent = (float)_activeJob._daysPassed / (float)_activeJob._jobLength;

        // More than 28 days shows weeks as remaining / 7 + 1, so 30 days shows 5 weeks and 35 days
        // shows 6; 28 days or fewer shows the exact day count.
        if (remainingDuration > 28)
        {
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountWeeks, remainingDuration / 7 + 1);
        }
        else
        {
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountDays, remainingDuration);
        }

        _constructionDisplay.progressBar.value = percent;
        // The "00" format rounds to at least two digits, so 0.456 shows "46%" and 0.05 shows
        // "05%".
        _constructionDisplay.percentComplete.text = (percent * 100.0f).ToString("00") + "%";

        // A job can be expedited only once, so the button is disabled after its flag is set.
        _constructionDisplay.expediteButton.interactable = !_activeJob._expedited;
    }

    public void UpgradePressed()
    {
        _parentPanel.OnUpgradeAcademy();
    }
}
