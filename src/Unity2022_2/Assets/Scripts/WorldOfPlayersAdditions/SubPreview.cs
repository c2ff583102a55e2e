/*
 * Shows a reserve player's name in a bench entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubPreview : MonoBehaviour
{
    public Text _playerName;

    public void SetPlayer( Player player )
    {
        _playerName.text = player.PlayerName;
    }
}
