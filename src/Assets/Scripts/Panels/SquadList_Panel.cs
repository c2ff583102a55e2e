using UnityEngine;
using UnityEngine.UI;

// "Team Main": a club's squad, one row per player, best first; the user's club unless another is set.
// The editor's own ("Team EDITOR") lists the edited club's, whose rows open the player's name and avatar for editing.
public class SquadList_Panel : BasePanel
{
    public ScrollList _scrollList;
    public PlayerStatsEntry _entryPrefab;
    public ClubBadge _clubBadge;
    public Text _clubName;

    private Club _club;

    private void OnEnable()
    {
        TextEntryPopUp.OnPlayerNameChanged += UpdateDisplay;
        CreateAvatar_Panel.OnPlayerAvatarChanged += UpdateDisplay;
    }

    private void OnDisable()
    {
        TextEntryPopUp.OnPlayerNameChanged -= UpdateDisplay;
        CreateAvatar_Panel.OnPlayerAvatarChanged -= UpdateDisplay;
    }

    public void SetClub(Club club)
    {
        _club = club;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            UpdateDisplay();
        }
    }

    private void UpdateDisplay()
    {
        Club club = _club ?? GameController.Instance.GetMyClub();

        _clubBadge.SetBadge(club);
        _clubName.text = club.ClubName;

        _scrollList.ClearList(true);
        foreach (Player player in club._squadController.GetFirstTeamSquad())
        {
            PlayerStatsEntry entry = Instantiate(_entryPrefab);
            entry.SetPlayer(player);
            if (name.Contains("EDITOR"))
            {
                entry.GetComponent<Button>().onClick.AddListener(() => OnEditPlayer(player));
            }
            _scrollList.AddItem(entry.gameObject);
        }
    }

    private void OnEditPlayer(Player player)
    {
        PanelManager.Instance.ShowAvatarEditorPopUp(player);
        PanelManager.Instance.ShowTextEntryPopUp(player);
    }
}
