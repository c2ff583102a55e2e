/*
 * Sets the two layered images of a club badge. It asks AvatarManager for a background and a
 * foreground sprite by badge index, tints each image, then assigns the sprites. Custom clubs take
 * their index from the current user's stored badge and other clubs from their ClubID. A null club
 * uses a fixed index with white and gray tints, and the second overload takes the index and both
 * colours directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClubBadge : MonoBehaviour {

    [SerializeField]
    private Image _badgeBackground;
    [SerializeField]
    private Image _badgeForeground;

    public void SetBadge(Club club)
    {

        Sprite background, foreground;

        //There is a club
        if(club != null)
        {
            //Team is custom
            if(club.IsCustomClub())
            {
                AvatarManager.Instance.GetClubBadge(DataManager.Instance.CurrentUser._clubBadge, out background, out foreground);
            }
            else
            {
                AvatarManager.Instance.GetClubBadge(club.ClubID, out background, out foreground);
            }

            // Color1 tints the background and Color2 the foreground, each converted from a hex
            // string by Utils.HexToColor.
            _badgeBackground.color = Utils.HexToColor(club.Color1);
            _badgeForeground.color = Utils.HexToColor(club.Color2);
        }
        //No Club is Selected
        else
        {
            AvatarManager.Instance.GetClubBadge(159, out background, out foreground);
            _badgeBackground.color = Color.white;
            _badgeForeground.color = Color.gray;
        }

        _badgeBackground.sprite = background;
        _badgeForeground.sprite = foreground;
    }

    public void SetBadge(int index, Color color1, Color color2)
    {
        Sprite background, foreground;
        AvatarManager.Instance.GetClubBadge(index, out background, out foreground); ;
        _badgeBackground.color = color1;
        _badgeForeground.color = color2;
        _badgeBackground.sprite = background;
        _badgeForeground.sprite = foreground;
    }
}
