using UnityEngine;
using UnityEngine.UI;

// Mail body with the text and the sponsor's logo and name.
public class SponsorPreviewBody : MailBodyOption
{
	[SerializeField]
	private Image _sponsorLogo;
	[SerializeField]
	private Text _sponsorName;

	public void ShowMail(string body, int sponsorId)
	{
		ShowBody(body);

		bool known = sponsorId >= 0;
		_sponsorLogo.enabled = known;
		_sponsorLogo.sprite = known ? SponsorshipManager.GetSponsorImage(sponsorId) : null;
		_sponsorName.text = known ? SponsorshipManager.GetSponsorName(sponsorId) : string.Empty;
	}
}
