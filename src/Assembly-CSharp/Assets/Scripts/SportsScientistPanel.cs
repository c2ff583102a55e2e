/*
 * Fills the panel with the club's sports scientist and one row per squad player, ordered by
 * fitness. BringIn rebuilds the rows only when the panel manager calls it, destroying the previous
 * rows first. PlayerPressed opens the info panel for a chosen player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The sports scientist's view of the squad: every player with his fitness and sharpness, least fit first.
public class SportsScientistPanel : BasePanel
{
    public Avatar _scientistAvatar;
    public Text _scientistName;
    public PlayerAdvice_Display _playerPrefab;
    public RectTransform _playerContainer;
    public PlayerInfo_Panel _playerInfoPanel;

    private List<PlayerAdvice_Display> _displays = new List<PlayerAdvice_Display>();

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club myClub = GameController.Instance.GetMyClub();

            Staff scientist = myClub.GetStaffMember(StaffType.SportsScientist);
            // Without a sports scientist on the staff, the avatar and name keep whatever they
            // showed before.
            if (scientist != null)
            {
                _scientistAvatar.SetFromSeed(scientist._avatarID);
                _scientistName.text = scientist.Name;
            }

            // Old rows are destroyed before new ones are made, so reopening the panel doesn't
            // stack duplicates.
            for (int i = 0; i < _displays.Count; i++)
            {
                Destroy(_displays[i].gameObject);
            }
            _displays.Clear();

            // Sorting a copy leaves the squad's own list order untouched.
            List<Player> players = new List<Player>(myClub._squadController.GetPlayers());
            players.Sort((Player p1, Player p2) => p1.Fitness.CompareTo(p2.Fitness));

            foreach (Player player in players)
            {
                PlayerAdvice_Display display = Instantiate(_playerPrefab);
                display.SetParent(this);
                display.SetPlayer(player);
                display.transform.SetParent(_playerContainer);
                _displays.Add(display);
            }
        }
    }

    public void PlayerPressed(Player player)
    {
        _playerInfoPanel.SetPlayer(player);
        _playerInfoPanel.BringIn();
    }
}
