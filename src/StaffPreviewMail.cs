using UnityEngine;
using UnityEngine.UI;

// Mail body with the text and a card of the staff member it is about.
public class StaffPreviewMail : MailBodyOption
{
	[SerializeField]
	private Avatar _avatar;
	[SerializeField]
	private Text _staffName;
	[SerializeField]
	private Text _staffRole;
	[SerializeField]
	private Text _staffRating;

	public void ShowMail(string body, Staff staff)
	{
		ShowBody(body);

		if (staff == null)
		{
			_avatar.SetNullAvatar();
			_staffName.text = string.Empty;
			_staffRole.text = string.Empty;
			_staffRating.text = string.Empty;
			return;
		}

		_avatar.SetFromSeed(staff._avatarID);
		_staffName.text = staff.Name;
		_staffRole.text = Utils.GetRoleString(staff.Position);
		_staffRating.text = staff.Rating.ToString();
	}
}
