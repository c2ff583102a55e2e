/*
 * Shows a player's name and avatar for today's fixture: goalkeepers in gray and white style 2,
 * others in the home or away kit chosen by comparing the player's club with today's home team,
 * with the kit style shifted by one as on the other match markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPreview : MonoBehaviour
{
    public Text _playerName;
    public Avatar _avatar;
    public void SetPlayer(Player player)
    {
        _playerName.text = player.PlayerName;

        _avatar.SetFromSeed(player._avatarID);
        if (player.Position == PlayingPosition.GK)
        {
            _avatar.SetPlayerClothes(2, Color.gray, Color.white);
        }
        else
        {
            MatchKit kit;
            if (player.GetClub() == GameController.Instance.GetTodaysFixture()._homeTeam)
            {
                kit = TeamSelection_Panel.GetHomeKit();
            }
            else
            {
                kit = TeamSelection_Panel.GetAwayKit();
            }

            _avatar.SetPlayerClothes(kit.kitStyle + 1, kit.color1, kit.color2);
        }
    }
}
