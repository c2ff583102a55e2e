/*
 * Sets a badge's sprite and colours from a competition ID string. The ID's length picks the
 * branch. A length of 1 uses sprite 0 with fixed colours. Lengths 3 and 5 use sprite 0, coloured
 * by the first character. Length 4 reads the first digit that follows a run of non-digits. Length
 * 6 matches two exact IDs. Any other length, and any unlisted character, leaves the images as an
 * earlier call set them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class CompetitionBadge : MonoBehaviour
{

	[SerializeField]
	private Image _badgeBackground;
	[SerializeField]
	private Image _badgeForeground;

	public void SetCompetition(string compID)
	{
		// The ID must be non-null. Lengths such as 0, 2 or 7 match no case and change nothing.
		switch (compID.Length)
		{
			case 1:
				// The background has to be re-enabled explicitly, because the length-4 digits 2–4
				// and the length-6 branch turn it off on this same component.
				_badgeBackground.enabled = true;
				_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(0);
				_badgeBackground.color = new Color(1f, 1f, 1f);
				_badgeForeground.color = new Color(1f, 0f, 0f);
				return;
			case 3:
			case 5:
				_badgeBackground.enabled = true;
				_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(0);
				// The first character picks the colour pair. A letter not listed here gets sprite
				// 0 but keeps whatever colours were set before.
				switch (compID[0])
				{
					case 'E':
						_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
					case 'F':
						_badgeBackground.color = new Color(0.2666667f, 0.3921569f, 0.509804f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
					case 'G':
						_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
					case 'I':
						_badgeBackground.color = new Color(0.3294118f, 0.6431373f, 0.3568628f);
						_badgeForeground.color = new Color(0.854902f, 0.3372549f, 0.3137255f);
						break;
					case 'S':
						// For 'S', the second character decides. Any second character besides 'C'
						// or '_' leaves the colours unchanged.
						switch (compID[1])
						{
							case 'C':
								_badgeBackground.color = new Color(0.003921569f, 0f, 0.6039216f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case '_':
								_badgeBackground.color = new Color(1f, 1f, 0.282353f);
								_badgeForeground.color = new Color(0.8f, 0.172549f, 0.1686275f);
								break;
						}
						break;
					case 'P':
						_badgeBackground.color = new Color(0.7411765f, 0f, 0.1490196f);
						_badgeForeground.color = new Color(0.1294118f, 0.6039216f, 0.2627451f);
						break;
					case 'N':
						_badgeBackground.color = new Color(0.9960784f, 0.3960784f, 0.1686275f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
					case 'T':
						_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
					case 'R':
						_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
						_badgeForeground.color = new Color(0.1921569f, 0.1803922f, 0.9294118f);
						break;
					case 'B':
						_badgeBackground.color = new Color(0f, 0.5607843f, 0.2352941f);
						_badgeForeground.color = new Color(0.9333333f, 0.7843137f, 0.2980392f);
						break;
					case 'A':
						_badgeBackground.color = new Color(0.4823529f, 0.6588235f, 0.8196079f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
					case 'M':
						_badgeBackground.color = new Color(0.1333333f, 0.6156863f, 0.2705882f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
					case 'U':
						_badgeBackground.color = new Color(0f, 0f, 0.3529412f);
						_badgeForeground.color = new Color(1f, 1f, 1f);
						break;
				}
				break;
			case 4:
				// Splitting on runs of non-digits gives, for "XYZ1", the pieces "" and "1", so the
				// case is '1'. The ID must start with a non-digit and contain a digit, or indexing
				// [1] or [0] fails. Digits other than 1–4 change nothing.
				switch (Regex.Split(compID, "\\D+")[1][0])
				{
					case '1':
						_badgeBackground.enabled = true;
						_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(1);
						// This repeats the letter table of the length 3/5 branch, so a colour
						// change must be made in both places.
						switch (compID[0])
						{
							case 'E':
								_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case 'F':
								_badgeBackground.color = new Color(0.2666667f, 0.3921569f, 0.509804f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case 'G':
								_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case 'I':
								_badgeBackground.color = new Color(0.3294118f, 0.6431373f, 0.3568628f);
								_badgeForeground.color = new Color(0.854902f, 0.3372549f, 0.3137255f);
								break;
							case 'S':
								switch (compID[1])
								{
									case 'C':
										_badgeBackground.color = new Color(0.003921569f, 0f, 0.6039216f);
										_badgeForeground.color = new Color(1f, 1f, 1f);
										break;
									case '_':
										_badgeBackground.color = new Color(1f, 1f, 0.282353f);
										_badgeForeground.color = new Color(0.8f, 0.172549f, 0.1686275f);
										break;
								}
								break;
							case 'P':
								_badgeBackground.color = new Color(0.7411765f, 0f, 0.1490196f);
								_badgeForeground.color = new Color(0.1294118f, 0.6039216f, 0.2627451f);
								break;
							case 'N':
								_badgeBackground.color = new Color(0.9960784f, 0.3960784f, 0.1686275f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case 'T':
								_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case 'R':
								_badgeBackground.color = new Color(0.9019608f, 0f, 0.1921569f);
								_badgeForeground.color = new Color(0.1921569f, 0.1803922f, 0.9294118f);
								break;
							case 'B':
								_badgeBackground.color = new Color(0f, 0.5607843f, 0.2352941f);
								_badgeForeground.color = new Color(0.9333333f, 0.7843137f, 0.2980392f);
								break;
							case 'A':
								_badgeBackground.color = new Color(0.4823529f, 0.6588235f, 0.8196079f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case 'M':
								_badgeBackground.color = new Color(0.1333333f, 0.6156863f, 0.2705882f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
							case 'U':
								_badgeBackground.color = new Color(0f, 0f, 0.3529412f);
								_badgeForeground.color = new Color(1f, 1f, 1f);
								break;
						}
						break;
					case '2':
						// Sprites 2–4 are drawn alone in white, with no background.
						_badgeBackground.enabled = false;
						_badgeForeground.color = new Color(1f, 1f, 1f);
						_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(2);
						break;
					case '3':
						_badgeBackground.enabled = false;
						_badgeForeground.color = new Color(1f, 1f, 1f);
						_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(3);
						break;
					case '4':
						_badgeBackground.enabled = false;
						_badgeForeground.color = new Color(1f, 1f, 1f);
						_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(4);
						break;
				}
				break;
			case 6:
				// The background is hidden before the comparison, so a six-character ID that
				// matches neither string ends with the background off and the sprite unchanged.
				_badgeBackground.enabled = false;
				if (compID == "UEFA_1")
				{
					_badgeBackground.enabled = false;
					_badgeForeground.color = new Color(1f, 1f, 1f);
					_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(5);
				}
				else if (compID == "UEFA_2")
				{
					_badgeBackground.enabled = false;
					_badgeForeground.color = new Color(1f, 1f, 1f);
					_badgeForeground.sprite = AvatarManager.Instance.GetCompetitionBadge(6);
				}
				break;
		}
	}
}
