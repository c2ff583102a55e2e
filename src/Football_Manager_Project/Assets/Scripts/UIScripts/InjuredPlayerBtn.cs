using UnityEngine;
using UnityEngine.UI;

// A player button in a staff data card's player list; pressing it opens the target panel for the player.
// ScoutedPlayerBtn and YouthPlayerBtn are the same button under the names their lists use.
public class InjuredPlayerBtn : MonoBehaviour
{
    [SerializeField] Text _nameText;
    [SerializeField] Text _positionText;

    private Player _player;
    private PhysioPopUp _targetPanel;

    public void SetTargetPanel(PhysioPopUp panel)
    {
        _targetPanel = panel;
    }

    public void SetPlayer(Player player)
    {
        _player = player;
        _nameText.text = player.PlayerName;
        _positionText.text = player.Position.ToString();
    }

    public void Pressed()
    {
        _targetPanel.ShowInjuredPlayer(_player);
    }
}
