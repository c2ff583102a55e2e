using UnityEngine;
using UnityEngine.UI;

// Mail body for a manager's signing request: the requested player beside the best of the squad in his position.
public class PlayerComparisonMail : PlayerPreviewMail
{
	[SerializeField]
	private Avatar _squadAvatar;
	[SerializeField]
	private Text _squadPlayerName;
	[SerializeField]
	private Text _squadPlayerRating;

	public override void ShowMail(string body, Player player)
	{
		base.ShowMail(body, player);

		Player best = null;
		Club myClub = GameController.Instance.GetMyClub();
		if (player != null && myClub != null)
		{
			foreach (Player squadPlayer in myClub._squadController.GetPlayers())
			{
				if (squadPlayer.Position == player.Position && (best == null || squadPlayer.Overall > best.Overall))
				{
					best = squadPlayer;
				}
			}
		}

		if (best == null)
		{
			_squadAvatar.SetNullAvatar();
			_squadPlayerName.text = string.Empty;
			_squadPlayerRating.text = string.Empty;
			return;
		}

		_squadAvatar.SetFromSeed(best._avatarID);
		_squadAvatar.SetPlayerClothes(best.GetKitStyle(), best.GetKitColor(1), best.GetKitColor(2));
		_squadPlayerName.text = best.PlayerName;
		_squadPlayerRating.text = best.GetRoundedOverallRating().ToString();
	}
}
