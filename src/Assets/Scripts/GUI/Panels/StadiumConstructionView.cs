/*
 * Shows the progress of one construction job on a panel. UpdateStatus stores the job it is given,
 * makes sure the display object is active, then writes the remaining time, the progress bar, the
 * percentage and whether the buttons can be pressed. Expedite_Pressed works on the job stored by
 * the last UpdateStatus call, so that call must come first.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ConstructionDisplay
{
    public GameObject gameObject;
    public Slider progressBar;
    public Text remainingDuration;
    public Text percentComplete;
    public Button expediteButton;
}

public class StadiumConstructionView : MonoBehaviour
{
	[SerializeField]
	private Button _upgradeButton;

	private ConstructionJob _activeJob = null;
	[SerializeField]
	private ConstructionDisplay _constructionDisplay;

	//called periodically to update progress made
	public void UpdateStatus(ConstructionJob activeJob = null)
	{
		_activeJob = activeJob;
		if (!_constructionDisplay.gameObject.activeSelf)
		{
			_constructionDisplay.gameObject.SetActive(true);
		}
		int remainingDuration = _activeJob.GetRemainingJobDuration();
		// Fraction of the job done, for example 10 of 40 days gives 0.25, which the bar takes
		// directly.
		float progress = (float)_activeJob._daysPassed / (float)_activeJob._jobLength;

        // Beyond four weeks the time is shown in weeks, rounded up by one: 30 days gives 30 / 7 +
        // 1 = 5 weeks, while 28 days still shows as days.
        if (remainingDuration > 28)
        {
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountWeeks, remainingDuration / 7 + 1);
        }
        else
        {
            _constructionDisplay.remainingDuration.text = Utils.StringFormat(I2.Loc.ScriptLocalization.RemainingDurationAmountDays, remainingDuration);
        }
        _constructionDisplay.progressBar.value = progress;
        // The "00" format rounds to whole percent with at least two digits, so 0.05 shows "05%".
        _constructionDisplay.percentComplete.text = ((progress * 100f).ToString("00")) + "%";
		
		//update buttons (may have been expedited from panel)
		_upgradeButton.interactable = !_activeJob._expedited;
		_constructionDisplay.expediteButton.interactable = !_activeJob._expedited;
	}

	public void Expedite_Pressed()
	{
        // The purchase is only attempted when the job is not already expedited; the refresh then
        // sets both buttons from the job's flag.
        if (!_activeJob._expedited && StoreManager.MakeCurrencyPurchase(StoreManager.GetPurchaseData(StoreManager.PurchaseID.StadiumExpedite)))
		{
			UpdateStatus(_activeJob);
		}
	}
}
