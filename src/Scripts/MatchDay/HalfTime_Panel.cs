/*
 * Half-time panel holding home and away player displays; BringIn only calls the base.
 */
using I2.Loc;
using UnityEngine.UI;

public class HalfTime_Panel : BasePanel
{
    public HTPlayerDisplay[] _homePlayers = null;
    public HTPlayerDisplay[] _awayPlayers = null;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
    }
}
