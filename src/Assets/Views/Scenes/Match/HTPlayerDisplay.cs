/*
 * Fills one player's row of UI at half time from a Player and the stats of that player's last
 * match: avatar and kit, booking, red card, injury, substitution, assist and goal icons, name,
 * position, ratings and fitness. SetPlayer is the only entry point and can be called again with
 * another player, so every icon is set on each call. A null player hides the row instead.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class HTPlayerDisplay : MonoBehaviour
{
    public Player _player;

    public Text _playerName;
    public Text _position;
    public Text _playerRating;
    public Text _matchRating;

    public Avatar _playerAvatar;
    public GameObject _visuals;

    public Image _bookingIcon;
    public Image _redcardIcon;
    public Image _injuryIcon;
    public Image _subIcon;
    public Image _assistIcon;
    public Image[] _goalIcons;

    public Image _matchRatingBG;
    public Image _positionBG;
    public Image starPlayerIcon;

    public Slider _fitnessSlider;

    /// <summary>
    /// A null player hides the visuals and returns early, so the icons and texts keep whatever the
    /// previous player set until a non-null player is shown.
    /// </summary>
    public void SetPlayer(Player player, bool starPlayer = false)
    {

        _player = player;

        if (_player == null)
        {
            _visuals.SetActive(false);
            return;
        }

        _playerAvatar.SetFromSeed(_player._avatarID);
        // Goalkeepers always get kit style 2 in grey and white instead of the club kit.
        if(player.Position == PlayingPosition.GK)
        {
            _playerAvatar.SetPlayerClothes(2, Color.gray, Color.white);
        }
        else
        {
            _playerAvatar.SetPlayerClothes(player.GetKitStyle(), player.GetKitColor(1), player.GetKitColor(2));
        }

        if (!_visuals.activeSelf)
            _visuals.SetActive(true);


        _bookingIcon.enabled = _player._lastMatchStats._yellowCards == 1;
        _redcardIcon.enabled = _player._lastMatchStats._redCards == 1;
        _injuryIcon.enabled = _player.IsInjured();

        _subIcon.enabled = false;
        if (_player._lastMatchStats._startTime > 0)
        {
            _subIcon.enabled = true;
            _subIcon.color = Color.green;
        }

        // This check runs after the start-time one, so a player who both came on and went off ends
        // up with a red icon.
        if (_player._lastMatchStats._endTime >= 0)
        {
            _subIcon.enabled = true;
            _subIcon.color = Color.red;
        }

        _assistIcon.enabled = _player._lastMatchStats._assists > 0;

        // The first N icons light up, where N is the goal count, and the rest are turned off.
        // Goals beyond the array length have no icon.
        for (int i = 0; i < _goalIcons.Length; i++)
        {
            if(i < _player._lastMatchStats._goals)
            {
                _goalIcons[i].enabled = true;
            }
            else
            {
                _goalIcons[i].enabled = false;
            }
        }

        _playerName.text = player.PlayerName;
        _position.text = player.Position.ToString();
        _playerRating.text = player.GetRoundedOverallRating().ToString();

        // The stored rating is scaled by 100 for the text, so 680 shows as "6.8". The colour
        // divides by 1000 instead: 0.68 gives red min(2.25 - 1.36, 1) = 0.89 and green (0.68 -
        // 0.3) / 0.7 = 0.54.
        _matchRating.text = ((player._matchRating[0] / 100f)).ToString("N1");
        float matchRating = player._matchRating[0] / 1000f;
        _positionBG.color = Utils.GetRoleColour(player.GetRole());
        _matchRatingBG.color = new Color(Mathf.Min(2.25f - matchRating * 2.0f, 1.0f), Mathf.Min((matchRating - 0.3f) / 0.7f, 1.0f), 0);

        _fitnessSlider.value = _player.Fitness / 100f;
        // This uses the same red-to-green formula as the match rating, applied to fitness scaled
        // to 0..1. At 50 fitness it gives red 1 and green 0.29.
        _fitnessSlider.fillRect.GetComponent<Image>().color = new Color(Mathf.Min(2.25f - (_fitnessSlider.value * 2.0f), 1.0f), Mathf.Min((_fitnessSlider.value - 0.3f) / 0.7f, 1.0f), 0);

        // This icon is optional, so its absence is allowed.
        if (starPlayerIcon != null)
            starPlayerIcon.enabled = starPlayer;

    }
}
