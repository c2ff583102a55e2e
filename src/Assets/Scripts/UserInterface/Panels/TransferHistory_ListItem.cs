/*
 * UpdateData shows the row only when the data is a TransferHistory, because the as cast yields
 * null for any other type and SetTransfer then leaves the row as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// One transfer of the club's transfer activity: the player, the clubs he left and joined, the fee and the day.
public class TransferHistory_ListItem : ManagedScrollItem
{
    [SerializeField] Text _playerName;
    [SerializeField] Text _playerRole;
    [SerializeField] Text _fromClub;
    [SerializeField] Text _toClub;
    [SerializeField] Text _fee;
    [SerializeField] Text _date;
    public RectTransform _rect;

    public override RectTransform GetRect()
    {
        return _rect;
    }

    public override void UpdateData<T>(T data)
    {
        if (data != null)
        {
            SetTransfer(data as TransferHistory);
        }
    }

    public override void Destroy()
    {
        // Removes the whole row object, which ManagedScrollList relies on when it clears with
        // destroyItems.
        Destroy(gameObject);
    }

    public void SetTransfer(TransferHistory transfer)
    {
        if (transfer == null)
        {
            return;
        }

        _playerName.text = transfer.playerName;
        _playerRole.text = transfer.playerRole;
        // A null club on either side stands for a free agent.
        _fromClub.text = transfer.from == null ? ScriptLocalization.FreeAgent : transfer.from.ClubName;
        _toClub.text = transfer.to == null ? ScriptLocalization.FreeAgent : transfer.to.ClubName;
        _fee.text = Utils.GetFormattedCurrency(transfer.fee);
        _date.text = transfer.timeStamp.ToString("M/d/yyyy");
    }
}
