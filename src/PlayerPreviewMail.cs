using UnityEngine;
using UnityEngine.UI;

// Mail body with the text and a card of the player it is about.
public class PlayerPreviewMail : MailBodyOption
{
	[SerializeField]
	protected Avatar _avatar;
	[SerializeField]
	protected Text _playerName;
	[SerializeField]
	protected Text _playerPosition;
	[SerializeField]
	protected Text _playerRating;
	[SerializeField]
	protected Text _playerClub;

	public virtual void ShowMail(string body, Player player)
	{
		ShowBody(body);
		ShowPlayer(_avatar, _playerName, _playerRating, player);

		if (player == null)
		{
			_playerPosition.text = string.Empty;
			_playerClub.text = string.Empty;
			return;
		}

		_playerPosition.text = player.Position.ToString();
		_playerClub.text = player.GetClub() != null ? player.GetClub().ClubName : I2.Loc.ScriptLocalization.FreeAgent;
	}

	// A player's card: his face in his club's kit, name and rating; blank without a player
	protected static void ShowPlayer(Avatar avatar, Text name, Text rating, Player player)
	{
		if (player == null)
		{
			avatar.SetNullAvatar();
			name.text = string.Empty;
			rating.text = string.Empty;
			return;
		}

		avatar.SetFromSeed(player._avatarID);
		avatar.SetPlayerClothes(player.GetKitStyle(), player.GetKitColor(1), player.GetKitColor(2));
		name.text = player.PlayerName;
		rating.text = player.GetRoundedOverallRating().ToString();
	}
}
