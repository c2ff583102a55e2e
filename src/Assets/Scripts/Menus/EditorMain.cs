/*
 * Editor main panel. When the panel manager brings it in, it links the competition display to the
 * competition editor and redraws the table, passing in and then clearing the static flag that
 * marks changed competition names.
 */
using UnityEngine;

public class EditorMain : BasePanel
{
    public static bool competitionNamesChanged;
    public CompetitionDisplay_Panel CompetitionEditor;

    public CompetitionDisplayEditor competitionDisplay;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
        {
            UpdateLeagueDisplay();
        }

    }

    private void UpdateLeagueDisplay()
    {
        competitionDisplay.SetUpEditorPanel(CompetitionEditor);

        competitionDisplay.UpdateTableDisplay(competitionNamesChanged);
        competitionNamesChanged = false;
    }

    public void OnEditTeams()
    {
        if(CompetitionEditor != null)
        {
            CompetitionEditor.BringIn();
        }
    }

}
