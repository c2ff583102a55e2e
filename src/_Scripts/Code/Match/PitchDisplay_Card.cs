/*
 * Shows a pitch banner naming a booked player, yellow or red with localised text, then hides
 * itself one second later via a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PitchDisplay_Card : MonoBehaviour
{
    public Text _playerName, _cardType;
    public Image _cardColor;

    public void ShowCardDisplay(Player player, int cardType)
    {
        gameObject.SetActive(true);
        _playerName.text = player.PlayerName;
        // Only a cardType of exactly 1 means yellow; 2, 0 or any other value falls through to red.
        if (cardType == 1)
        {
            _cardColor.color = Color.yellow;
            _cardType.text = I2.Loc.ScriptLocalization.YellowCard;
        }
        else
        {
            _cardColor.color = Color.red;
            _cardType.text = I2.Loc.ScriptLocalization.RedCard;
        }
        StartCoroutine(HideDelay());
    }

    IEnumerator HideDelay()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
