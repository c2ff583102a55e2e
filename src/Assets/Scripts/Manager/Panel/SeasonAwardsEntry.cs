/*
 * Fills one awards row in one of two ways: a competition with its badge and winning club, or a
 * player award given as plain text with the badge hidden.
 */
using UnityEngine;
using UnityEngine.UI;

// One line of the end-of-season awards: a competition and its winner, or a named award for a player.
public class SeasonAwardsEntry : MonoBehaviour
{
    [SerializeField]
    private CompetitionBadge _badge;
    [SerializeField]
    private Text _titleText;
    [SerializeField]
    private Text _winnerText;
    [SerializeField]
    private Text _clubText;

    public void SetCompetition(string compID)
    {
        League league = CompetitionManager.GetLeagueByID(compID);
        // A league's winner is the top club of its table, and other competitions ask
        // CompetitionManager; a null winner leaves the name blank.
        Club winner = league != null ? league.GetLeagueTable()[0] : CompetitionManager.GetCompetitionWinner(compID);

        _badge.gameObject.SetActive(true);
        _badge.SetCompetition(compID);
        _titleText.text = CompetitionManager.GetCompetitionName(compID);
        _winnerText.text = winner != null ? winner.ClubName : string.Empty;
        _clubText.text = string.Empty;
    }

    public void SetCompetition(string title, string playerName, string clubName)
    {
        _badge.gameObject.SetActive(false);
        _titleText.text = title;
        _winnerText.text = playerName;
        _clubText.text = clubName;
    }
}
