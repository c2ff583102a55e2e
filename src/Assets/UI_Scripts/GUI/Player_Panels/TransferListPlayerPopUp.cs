/*
 * SetPlayer must be called before the manager brings the panel in. A start value of -1 means no
 * price was given, so BringIn starts from the player's generic valuation. IncreasePrice raises the
 * price by an interval from Utils. OnConfirm checks the transfer lock before listing the player.
 */
using I2.Loc;
using UnityEngine.UI;

// Puts one of the user's players on the transfer list at an asking price the user sets; the board answers by mail.
public class TransferListPlayerPopUp : BasePanel
{
    public Text playerName;
    public Text askingPriceText;

    private Player _player;
    private int _askingPrice;

    public void SetPlayer(Player player, int startValue = -1)
    {
        _player = player;
        _askingPrice = startValue;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            // Only -1 is treated as no start value; any other value, even 0, is kept.
            if (_askingPrice == -1)
            {
                _askingPrice = _player.GetGenericPlayerValuation();
            }

            playerName.text = _player.PlayerName;
            UpdatePriceText();
        }
    }

    public void IncreasePrice()
    {
        _askingPrice += (int)Utils.GetSignificantFigureInterval(_askingPrice, true);
        UpdatePriceText();
    }

    public void OnConfirm()
    {
        string senderName = Utils.StringFormat(ScriptLocalization.The_Board);

        if (_player.IsTransferLocked())
        {
            // A locked player is not listed, and the board's mail says so instead; both mails
            // carry an expiry of 14 and no delay.
            MailManager.AddMail(Mail.MailType.TransferListBlocked, senderName, 14, 0, -1, _player, null, null, 0);
        }
        else
        {
            _player.TransferListPlayer(_askingPrice);
            MailManager.AddMail(Mail.MailType.TransferListAccepted, senderName, 14, 0, -1, _player, null, null, 0);
        }

        Dismiss();
    }

    private void UpdatePriceText()
    {
        askingPriceText.text = Utils.GetFormattedCurrency(_askingPrice);
    }
}
