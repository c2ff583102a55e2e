using UnityEngine;
using UnityEngine.UI;

// "Team Main": a club's squad, one row per player, best first; the user's club unless another is set.
public class SquadList_Panel : BasePanel
{
    public ScrollList _scrollList;
    public PlayerStatsEntry _entryPrefab;
    public ClubBadge _clubBadge;
    public Text _clubName;

    private Club _club;

    public void SetClub(Club club)
    {
        _club = club;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club club = _club ?? GameController.Instance.GetMyClub();

            _clubBadge.SetBadge(club);
            _clubName.text = club.ClubName;

            _scrollList.ClearList(true);
            foreach (Player player in club._squadController.GetFirstTeamSquad())
            {
                PlayerStatsEntry entry = Instantiate(_entryPrefab);
                entry.SetPlayer(player);
                _scrollList.AddItem(entry.gameObject);
            }
        }
    }
}
