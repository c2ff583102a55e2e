/*
 * Shows shootout kicks as goal or miss icons, one row of image slots per side, each side filling
 * its own next slot in array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class PenaltyDisplay : MonoBehaviour
{
    public Image[] _homeResults, _awayResults;
    public Sprite _goalSprite, _missSprite;
    private int _homeIndex, _awayIndex;
    public void AddResult(bool home, bool goal)
    {
        if(home)
        {
            // Only the first five kicks per side are shown (slots 0 to 4); later ones are ignored,
            // and nothing here resets the counters.
            if (_homeIndex > 4)
            {
                return;
            }

            if (goal)
            {
                _homeResults[_homeIndex].sprite = _goalSprite;
            }
            else
            {
                _homeResults[_homeIndex].sprite = _missSprite;
            }
            _homeResults[_homeIndex].enabled = true;

            _homeIndex++;
        }
        else
        {
            if (_awayIndex > 4)
            {
                return;
            }

            if (goal)
            {
                _awayResults[_awayIndex].sprite = _goalSprite;
            }
            else
            {
                _awayResults[_awayIndex].sprite = _missSprite;
            }
            _awayResults[_awayIndex].enabled = true;

            _awayIndex++;
        }
        
    }
}
