/*
 * Shows one player's live card during a match: avatar in the right kit, name, overall rating,
 * position, injury and booking icons, match rating and fitness. SetPlayer does the setup only when
 * the player changes and then calls UpdateDisplay, which can be called again on its own to refresh
 * the changing values.
 */
using UnityEngine;
using UnityEngine.UI;
public class MatchPlayerDisplay : MonoBehaviour
{
    public Slider _fitnessSlider;
    public Text _nameText, _ratingText, _positionText, _matchRating;
    private Player _player;
    public Image _injuryIcon, _bookingIcon, _matchRatingBG;
    public Avatar _avatar;
    public void SetPlayer(Player player)
    {
        // Passing the same player again skips the avatar rebuild; passing null stores it but
        // leaves the card as is until UpdateDisplay hides it.
        if(player == _player)
        {
            return;
        }
        _player = player;
        if (player == null)
        {
            return;
        }
        _avatar.SetFromSeed(_player._avatarID);

        // Goalkeepers always wear style 2 in gray and white; others take the home or away kit by
        // comparing their club with today's home team, with the kit style shifted by one.
        if (_player.Position == PlayingPosition.GK)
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

        _nameText.text = _player.PlayerName;
        _ratingText.text = _player.GetRoundedOverallRating().ToString();
        _positionText.text = _player.Position.ToString();
        _injuryIcon.enabled = false;
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {

        // A null player or one with a red card hides the whole card and skips the rest.
        if(_player == null || _player._lastMatchStats._redCards > 0)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        else
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }

        if (_player.IsInjured())
        {
            _injuryIcon.enabled = true;
        }
        else
        {
            _injuryIcon.enabled = false;
        }
        if (_player._lastMatchStats._yellowCards == 1)
        {
            if(!_bookingIcon.enabled)
            {
                _bookingIcon.enabled = true;
            }
        }
        else
        {
            if(_bookingIcon.enabled)
            {
                _bookingIcon.enabled = false;
            }
        }

        // The rating is held times 100, so 720 shows as 7.2. The background runs from red to
        // green: 720 gives percent 0.72, red min(2.25 - 1.44, 1) = 0.81 and green (0.72 - 0.3) /
        // 0.7 = 0.6; red stays full up to 0.625.
        _matchRating.text = (_player._matchRating[0]/100f).ToString("N1");
        float percent = (_player._matchRating[0] / 1000f);
        _matchRatingBG.color = new Color(Mathf.Min((2.25f - (percent * 2)), 1f), Mathf.Min(((percent - 0.3f) / 0.7f), 1f), 0);

        _fitnessSlider.value = _player.Fitness / 100f;
        _fitnessSlider.fillRect.GetComponent<Image>().color = new Color(Mathf.Min((2.25f - (_fitnessSlider.value * 2)), 1f), Mathf.Min(((_fitnessSlider.value - 0.3f) / 0.7f), 1f), 0);


    }
}
