/*
 * Shows the localized name of the current processing step. While enabled, it listens to
 * GameController.ProcessingStageChanged, and stage 5 closes the panel.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ProcessingPanel : BasePanel
{
    public Text _currentStage;

    public void OnEnable()
    {
        GameController.ProcessingStageChanged += StageUpdated;
    }

    public void OnDisable()
    {
        GameController.ProcessingStageChanged -= StageUpdated;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Only a manager-driven entry resets the label to stage 0, so no text from a previous run
        // shows.
        if (calledByManager)
        {
            StageUpdated(0);
        }
    }

    public void StageUpdated(int stage)
    {
        // Stages 0–4 map to labels. Any other value except 5, such as -1 or 6, shows the generic
        // wait text.
        switch (stage)
        {
            case 0:
                _currentStage.text = ScriptLocalization.Preparing_Fixtures;
                break;
            case 1:
                _currentStage.text = ScriptLocalization.Initialising_Budgets;
                break;
            case 2:
                _currentStage.text = ScriptLocalization.Resolving_Contracts;
                break;
            case 3:
                _currentStage.text = ScriptLocalization.Updating_Rosters;
                break;
            case 4:
                _currentStage.text = ScriptLocalization.Cleaning_Up; 
                break;
            case 5:
                // The panel is dismissed without changing the label, so it keeps the last stage's
                // text.
                Dismiss();
                break;
            default:
                _currentStage.text = ScriptLocalization.Please_Wait_Processing;
                break;

        }

        

	}
}
