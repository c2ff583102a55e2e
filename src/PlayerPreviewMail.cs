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

		if (player == null)
		{
			_avatar.SetNullAvatar();
			_playerName.text = string.Empty;
			_playerPosition.text = string.Empty;
			_playerRating.text = string.Empty;
			_playerClub.text = string.Empty;
			return;
		}

		_avatar.SetFromSeed(player._avatarID);
		_avatar.SetPlayerClothes(player.GetKitStyle(), player.GetKitColor(1), player.GetKitColor(2));
		_playerName.text = player.PlayerName;
		_playerPosition.text = player.Position.ToString();
		_playerRating.text = player.GetRoundedOverallRating().ToString();
		_playerClub.text = player.GetClub() != null ? player.GetClub().ClubName : I2.Loc.ScriptLocalization.FreeAgent;
	}
}
