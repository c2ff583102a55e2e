/*
 * Fills text fields with a player's name, the five values from the rating getters (all called with
 * false), fitness and morale; the midfield field shows GetPossession. There is no null check, so a
 * null player throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoView : BasePanel
{
    public Text _nameText, _gkRatingText, _defRatingText, _midRatingText, _attRatingText, _finRatingText, _fitnessText, _moraleText;

    public void SetPlayer(Player player)
    {
        _nameText.text = player.PlayerName;
        _gkRatingText.text = player.GetGoalkeeping(false).ToString();
        _defRatingText.text = player.GetDefense(false).ToString();
        _midRatingText.text = player.GetPossession(false).ToString();
        _attRatingText.text = player.GetAttacking(false).ToString();
        _finRatingText.text = player.GetFinishing(false).ToString();
        _fitnessText.text = player.Fitness.ToString();
        _moraleText.text = player.Morale.ToString();
    }
}
