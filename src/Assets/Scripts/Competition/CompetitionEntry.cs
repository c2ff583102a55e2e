/*
 * Fills one row of a competition list. SetEntryInfo stores the competition ID and the editor
 * panel, shows the name and badge, and shows the teams button only for leagues. OnEditName and
 * OnGoToLeague later reuse the stored ID and panel, so SetEntryInfo has to run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompetitionEntry : MonoBehaviour
{
    public Text competitionName;
    public CompetitionBadge compBadge;
    public Button goToTeamsBtn;
    /// <summary>
    /// Set by SetEntryInfo and read by the edit-name and go-to-league buttons.
    /// </summary>
    private string competitionID;

    private CompetitionDisplay_Panel leagueEditorPanel;

    public void SetEntryInfo(string compID, bool isLeague, CompetitionDisplay_Panel editorPanel)
    {
        competitionID = compID;
        leagueEditorPanel = editorPanel;
        if(competitionName != null)
        {
            competitionName.text = CompetitionManager.GetCompetitionName(competitionID);
        }
        if(compBadge != null)
        {
            compBadge.SetCompetition(competitionID);
        }

        if(goToTeamsBtn != null)
        {
            if (isLeague)
            {
                goToTeamsBtn.gameObject.SetActive(true);
            }
            else
            {
                goToTeamsBtn.gameObject.SetActive(false);
            }
        }
    }

    public void Pressed()
    {

    }

    public void OnEditName()
    {
        PanelManager.Instance.ShowTextEntryPopUp(competitionID);
    }

    public void OnGoToLeague()
    {
        League displayLeague = CompetitionManager.GetLeagueByID(competitionID);
        if(displayLeague != null)
        {
            List<Club> clubTable = displayLeague.GetLeagueTable();
            // Takes the first club of the league table and position 0 as the editor's starting
            // entry before opening it.
            leagueEditorPanel.SetStartLeague(clubTable[0], 0);
            leagueEditorPanel.BringIn();
        }

    }
    
}
