/*
 * Shows a club's match-day squad before kick-off: the manager avatar, badge, league position,
 * recent results, the starting eleven laid out on a pitch and the reserves in a list. SetTeam must
 * run before the display is built, because it stores the squad that InitialiseDisplay reads.
 * OnBeginMatch then moves on to a press conference if one should be shown, otherwise to the live
 * match panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SquadPreviewPanel : BasePanel
{
    public Avatar _manager;
    public PlayerPreview _playerPrefab;
    public SubPreview _subPrefab;
    public Text _managerNameText;
    public Text _leaguePositionText;
    public Text _matchHistoryText;
    public Text _teamNameText;
    public RectTransform _pitchDisplay;
    public Transform _subContainer;
    public ClubBadge _badge;
    public MatchDayPrePressConference preMatchPress;
    public ActiveMatch_Panel activeMatchPanel;
    public NewsBar newsBar;

    private MatchSquad _matchSquad;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // The news bar is started only when the panel manager brings the panel in, not on other
        // calls.
        if (calledByManager)
        {
            newsBar.Startup();
        }
    }

    public void SetTeam( Club club )
    {
        _manager.SetFromSeed(club._staffController.GetStaffMember( StaffType.Manager )._avatarID);
        _matchSquad = club._squadController.GetMatchDaySquad();
        _badge.SetBadge(club);
        _leaguePositionText.text = club.GetCurrentPositionString();
        _matchHistoryText.text = club.GetMatchHistory(6);

        InitialiseDisplay();
    }

    private void InitialiseDisplay()
    {
        _teamNameText.text = _matchSquad._manager.GetClub().ClubName;
        _managerNameText.text = _matchSquad._manager.Name;

        // The pitch is treated as a grid 21 units wide and 23 high, so these are the pixel sizes
        // of one unit.
        float height = _pitchDisplay.rect.height / 23f;
        float width = _pitchDisplay.rect.width / 21f;

        // Earlier previews are destroyed first so that calling SetTeam again does not stack a
        // second squad on top.
        foreach (PlayerPreview oldPlayer in _pitchDisplay.GetComponentsInChildren<PlayerPreview>(true))
            Destroy(oldPlayer.gameObject);
        foreach (SubPreview oldSub in _subContainer.GetComponentsInChildren<SubPreview>(true))
            Destroy(oldSub.gameObject);

        // Expects _activePlayers to hold at least 11 entries; the index i is also the formation
        // slot.
        for (int i = 0; i < 11; i++)
        {
            PlayerPreview player = Instantiate(_playerPrefab);
            player.SetPlayer(_matchSquad._activePlayers[i]);
            player.gameObject.transform.SetParent(_pitchDisplay.transform);

            PitchCoord posOrigin = FormationManager.GetPositionOrigin(_matchSquad.GetFormation(true), i);

            // Moves the grid origin to the pitch centre and flips y for UI space, e.g. origin (10,
            // 2) becomes (0, 9.5), near the top.
            Vector2 pitchCoord = new Vector2(posOrigin.x - 10, - (posOrigin.y-11.5f));

            // Horizontal spacing is squeezed to 85% so the wide positions sit in from the edges.
            pitchCoord.x = pitchCoord.x * width * 0.85f;
            pitchCoord.y = pitchCoord.y * height;

            player.gameObject.transform.localPosition = pitchCoord;
            player.transform.localScale = new Vector3(.75f, .75f, .75f);
        }

        for (int i = 0; i < _matchSquad._reserves.Count; i++)
        {
            SubPreview sub = Instantiate(_subPrefab);
            sub.SetPlayer(_matchSquad._reserves[i]);
            sub.gameObject.transform.SetParent(_subContainer);
            sub.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void OnBeginMatch()
    {
        if (preMatchPress != null && preMatchPress.ShowPressConference())
        {
            preMatchPress.BringIn();
        }
        else
        {
            if (activeMatchPanel != null)
            {
                activeMatchPanel.BringIn();
            }
        }
    }
}
