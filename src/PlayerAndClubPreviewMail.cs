using UnityEngine;
using UnityEngine.UI;

// Mail body for a loan enquiry: the text, the player and the club asking.
public class PlayerAndClubPreviewMail : PlayerPreviewMail
{
	[SerializeField]
	private ClubBadge _clubBadge;
	[SerializeField]
	private Text _clubName;

	public void ShowMail(string body, Player player, Club club)
	{
		ShowMail(body, player);

		_clubBadge.SetBadge(club);
		_clubName.text = club != null ? club.ClubName : string.Empty;
	}
}
