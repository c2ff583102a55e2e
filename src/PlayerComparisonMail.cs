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

		ShowPlayer(_squadAvatar, _squadPlayerName, _squadPlayerRating, best);
	}
}
