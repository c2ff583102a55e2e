/*
 * Represents one day cell of a calendar strip. SetDate stores the date, writes a short day label
 * and shows a transfer marker in January, July and August. It also looks up the player's club
 * fixture on that day and shows the opponent's badge and name, or hides them when there is none.
 * The other methods place, move and resize the cell through its RectTransform. Each of them
 * fetches that RectTransform lazily, so they also work when called before Awake has run.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class CalendarEntry : MonoBehaviour
{
    /// <summary>
    /// Holds the date last passed to SetDate. Only SetDate writes it.
    /// </summary>
    public System.DateTime _date { get; private set; }

    private RectTransform _rect;
    public Text _dateText;

    public Image _transferActive;
    public ClubBadge _badge;
    public Text _opponentText;

    private void Awake()
    {
        if (_rect == null)
        {
            _rect = gameObject.GetComponent<RectTransform>();
        }
    }

    public Vector2 GetPosition()
    {
        if(_rect == null)
        {
            _rect = gameObject.GetComponent<RectTransform>();
        }
        return _rect.anchoredPosition;
    }

    public void SetDate(System.DateTime newDate)
    {
        _date = newDate;
        // The "ddd dd" format gives an abbreviated weekday followed by a two-digit day of the
        // month, so the 5th shows as "05". The weekday name follows the current culture.
        _dateText.text = newDate.ToString("ddd dd");
        // The marker is lit only for months 1, 7 and 8. Every other month turns it off, so a
        // reused cell does not keep a stale marker.
        _transferActive.enabled = newDate.Month == 7 || newDate.Month == 8 || newDate.Month == 1;

        Club myClub = GameController.Instance.GetMyClub();
        if(myClub != null)
        {
            List<Fixture> allFixtures = FixtureManager.GetAllFixturesForClub(myClub);
            // Only the date parts are compared, so the kickoff time does not matter. If the club
            // has two fixtures on the same day, only the first one in the list is used.
            Fixture fix = allFixtures.FirstOrDefault(f => f._matchDate.Date == newDate.Date);

            Club opponent = null;
            if(fix != null)
            {
                // Whichever side is not the player's club is treated as the opponent.
                if (fix._homeTeam == GameController.Instance.GetMyClub())
                {
                    opponent = fix._awayTeam;
                }
                else
                {
                    opponent = fix._homeTeam;
                }
            }

            if(opponent != null)
            {
                _badge.gameObject.SetActive(true);
                _badge.SetBadge(opponent);
                _opponentText.text = opponent.ClubName;
            }
            else
            {
                // With no fixture, the badge is hidden and the text is cleared, so a reused cell
                // does not keep the previous day's opponent.
                _badge.gameObject.SetActive(false);
                _opponentText.text = string.Empty;
            }
        }
        else
        {
            // The same reset runs when there is no player club.
            _badge.gameObject.SetActive(false);
            _opponentText.text = string.Empty;
        }
    }

    public void SetPosition(Vector2 newPosition)
    {
        if (_rect == null)
        {
            _rect = gameObject.GetComponent<RectTransform>();
        }
        _rect.anchoredPosition = newPosition;
    }

    public void Move(Vector2 moveAmount)
    {
        if (_rect == null)
        {
            _rect = gameObject.GetComponent<RectTransform>();
        }
        _rect.anchoredPosition = _rect.anchoredPosition + moveAmount;
    }

    public void SetSize(Vector2 newSize)
    {
        if (_rect == null)
        {
            _rect = gameObject.GetComponent<RectTransform>();
        }
        _rect.sizeDelta = newSize;
    }
}
