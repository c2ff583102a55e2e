/*
 * Shows one player row with avatar, rating, position, condition bars and an advice icon. The row
 * can belong to a ManagerAdvice_Panel or to a SportsScientistPanel. SetPlayer fills every widget
 * and records the player and the final advice; a null player turns the row into an empty "???"
 * slot for the given position. OnPressed reports the stored player to whichever parent was
 * registered, and the manager panel wins if both are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAdvice_Display : MonoBehaviour
{
    public enum ManagerAdvice { Buy, Upgrade, OneToWatch, Sell, Release, Star, None };

    [SerializeField]
    private Avatar _avatar;
    [SerializeField]
    private Text _playerName;
    [SerializeField]
    private Text _playerRating;
    [SerializeField]
    private Text _playerPos;
    [SerializeField]
    private Image _adviceIcon;
    [SerializeField]
    private Image _injuryIcon;
    [SerializeField]
    public Image positionBackground;
    [SerializeField]
    private GameObject transferListed;
    public Slider fitness;
    public Slider sharpness;

    /// <summary>
    /// SetPlayer indexes this array as Upgrade 0, Sell 1, OneToWatch 2, Release 3, Star 4; Buy and
    /// None have no sprite.
    /// </summary>
    public Sprite[] _icons;


    /// <summary>
    /// Set from the prio argument; an empty slot gets 2, above the 0 default.
    /// </summary>
    public float _upgradePriority { get; private set; }
    public bool _sell { get; private set; }
    public bool _release { get; private set; }
    public bool _oneToWatch { get; private set; }
    public Player _player { get; private set; }
    public ManagerAdvice _advice { get; private set; }

    private RectTransform rect;
    private ManagerAdvice_Panel managerParent;
    private SportsScientistPanel ssParent;

	/// <summary>
	/// The RectTransform is cached on first use. sizeDelta equals the drawn size only when the
	/// anchors coincide.
	/// </summary>
	public float GetWidth () {
        if (rect == null)
            rect = gameObject.GetComponent<RectTransform>();

        return rect.sizeDelta.x;
    }

    public float GetHeight () {
        if (rect == null)
            rect = gameObject.GetComponent<RectTransform>();

        return rect.sizeDelta.y;
    }

    public void SetParent (ManagerAdvice_Panel parent) {
        managerParent = parent;
    }

    public void SetParent (SportsScientistPanel parent) {
        ssParent = parent;
    }

    public void SetPlayer (Player player) {
        SetPlayer(player, player._squadStatus);
    }

    /// <summary>
    /// Any positive prio forces Upgrade, whatever advice was passed in.
    /// </summary>
    public void SetPlayer(Player player, SquadStatus status, float prio = 0, PlayingPosition activePos = PlayingPosition.None, ManagerAdvice advice = ManagerAdvice.None) {

        // Set advice always to upgrade if priority is higher than 0
        if (prio > 0)
            advice = ManagerAdvice.Upgrade;

        if (player != null)
        {
            _avatar.SetFromSeed(player._avatarID);
            _avatar.SetPlayerClothes(1, player.GetKitColor(1), player.GetKitColor(2));
            _playerName.text = player.PlayerName;
            _playerName.color = Color.black;
            // The rating is floored, so 72.8 shows as "72".
            _playerRating.text = Mathf.Floor(player.Overall).ToString();
            _playerPos.text = player.Position.ToString();
            _upgradePriority = prio;

            // Yellow marks a player outside the slot's position; with the default activePos of
            // None every real position shows yellow.
            if (player.Position != activePos)
                _playerPos.color = Color.yellow;
            else
                _playerPos.color = Color.white;

            // Advice as a star if player is significantly better than his club's rating
            if (advice == ManagerAdvice.None && player.Overall > player.GetClub().GetClubRating() + 4)
                advice = ManagerAdvice.Star;

            // If assigned a fitness bar - update it and color it.
            if (fitness != null)
            {
                fitness.value = player.Fitness / 100f;

                // A red-to-green ramp. At value 1 red is 0.25 and green 1. At 0.5 red is 1 and
                // green about 0.29. At 0.3 or below green is 0 or less, so the bar is fully red.
                fitness.fillRect.GetComponent<Image >().color = new Color( Mathf.Min(2.25f - (fitness.value) * 2.0f, 1.0f), Mathf.Min(((fitness.value) - 0.3f) / 0.7f, 1.0f), 0f);
            }

            // If assigned a sharpness bar - update it and color it.
            if (sharpness != null)
            {
                sharpness.value = player.GetMatchSharpness() / 100f;
                sharpness.fillRect.GetComponent<Image>().color = new Color(Mathf.Min(2.25f - (sharpness.value) * 2.0f, 1.0f), Mathf.Min(((sharpness.value) - 0.3f) / 0.7f, 1.0f), 0f);
            }

            if (positionBackground != null)
                positionBackground.color = Utils.GetRoleColour(player.Position);
            
            if (transferListed != null)
                transferListed.SetActive(player.IsTransferListed());
        }
        else
        {
            _avatar.SetNullAvatar();
            _playerName.text = "???";
            _playerName.color = Color.red;
            _playerRating.text = string.Empty;
            _playerPos.text = activePos.ToString();
            _playerPos.color = Color.white;
            _upgradePriority = 2f;
            advice = ManagerAdvice.None;
            if (transferListed != null)
                transferListed.SetActive(false);
        }
        _player = player;

        _advice = advice;

        if (_adviceIcon != null)
        {
            // The sprite is cleared first, so advice with no case here (Buy, None) leaves it null
            // and the icon is disabled below.
            _adviceIcon.sprite = null;


            switch(advice)
            {
                case ManagerAdvice.Sell:
                    _adviceIcon.sprite = _icons[1];
                    _adviceIcon.color = Color.white;
                    break;
                case ManagerAdvice.Upgrade:
                    _adviceIcon.sprite = _icons[0];
                    // The same ramp on 1 - prio: prio 0 gives green, prio 0.7 gives full red, so a
                    // more urgent upgrade shows redder.
                    _adviceIcon.color = new Color(Mathf.Min(2.25f - (1f - prio)* 2.0f, 1.0f), Mathf.Min(((1f - prio) - 0.3f) / 0.7f, 1.0f), 0f);
                    break;
                case ManagerAdvice.Release:
                    _adviceIcon.sprite = _icons[3];
                    _adviceIcon.color = Color.white;
                    break;
                case ManagerAdvice.OneToWatch:
                    _adviceIcon.sprite = _icons[2];
                    _adviceIcon.color = Color.white;
                    break;
                case ManagerAdvice.Star:
                    _adviceIcon.sprite = _icons[4];
                    _adviceIcon.color = Color.white;
                    break;
            }
            
            if (_adviceIcon.sprite == null)
            {
                _adviceIcon.enabled = false;
            }
            else
            {
                _adviceIcon.enabled = true;
            }
        }


        if (_injuryIcon != null)
        {
            if (player != null)
                _injuryIcon.enabled = player.IsInjured();
            else
                _injuryIcon.enabled = false;
        }
    }

    public void OnPressed()
    {
        // Pressing an empty slot does nothing.
        if (_player != null)
        {
            if (managerParent != null) {
                managerParent.PlayerPressed(_player);
            } else if(ssParent != null) {
                ssParent.PlayerPressed(_player);
            }
        }
    }
}
