/*
 * Fills one row of a managed scroll list with a player's name, rating, age, role, club and
 * valuation, fed by the list through UpdateData. The player is kept so that Pressed can hand it to
 * the "Player Info" panel.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// One player of the transfer market and the shortlist: pressing it opens the player's card.
public class TransferMarket_ListItem : ManagedScrollItem
{
    [SerializeField] Text _targetName;
    [SerializeField] Text _targetRating;
    [SerializeField] Text _targetAge;
    [SerializeField] Text _targetRole;
    [SerializeField] Text _targetClub;
    [SerializeField] Text _value;
    public RectTransform _rect;

    private Player _player;

    public override RectTransform GetRect()
    {
        return _rect;
    }

    /// <summary>
    /// Data that is not a Player becomes null through the cast, and SetPlayer then returns with the
    /// row unchanged.
    /// </summary>
    public override void UpdateData<T>(T data)
    {
        if (data != null)
        {
            SetPlayer(data as Player);
        }
    }

    public override void Destroy()
    {
        Destroy(gameObject);
    }

    public void SetPlayer(Player p)
    {
        if (p == null)
        {
            return;
        }

        _player = p;

        _targetName.text = p.PlayerName;
        _targetRating.text = p.GetRoundedOverallRating().ToString();
        _targetAge.text = p.GetAge().ToString();
        _targetRole.text = p.GetRoleString();
        // A player with no club shows the localized free-agent text instead of a club name.
        _targetClub.text = p.GetClub() == null ? ScriptLocalization.FreeAgent : p.GetClub().ClubName;
        _value.text = Utils.GetFormattedCurrency(p.GetGenericPlayerValuation());
    }

    public void Pressed()
    {
        PlayerInfo_Panel playerDataCard = PanelManager.Instance.GetPanelByName("Player Info") as PlayerInfo_Panel;
        // Nothing opens before SetPlayer has stored a player, or when the panel found by that name
        // is not a PlayerInfo_Panel.
        if (playerDataCard != null && _player != null)
        {
            playerDataCard.SetPlayer(_player);
            playerDataCard.BringIn();
        }
    }
}
