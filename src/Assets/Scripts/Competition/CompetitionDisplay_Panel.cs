using UnityEngine.UI;

// The league table screen, opened from a club's overview or the editor's competition list
// on the league of the given club. The editor's own ("... EDITOR") opens the clubs for editing.
public class CompetitionDisplay_Panel : BasePanel
{
    public Text _leagueName;
    public LeagueTable_Display _leagueTable;

    private Club _startClub;

    // Every caller passes 0 as startIndex.
    public void SetStartLeague(Club club, int startIndex)
    {
        _startClub = club;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager && _startClub != null)
        {
            _leagueName.text = CompetitionManager.GetCompetitionName(CompetitionManager.GetLeagueID(_startClub.Country, _startClub.GetTier(false)));
            _leagueTable.SetEditClubs(name.Contains("EDITOR"));
            _leagueTable.SetCountry(_startClub.Country);
            _leagueTable.SetTier(_startClub.GetTier(false));
        }
    }
}
