/// <summary>
/// Five priorities, FirstString 0 to U23Squad 4; default FirstString.
/// </summary>
public enum TransferPrio
{
    FirstString = 0, FirstStringUpgrade, Reserve, ReserveUpgrade, U23Squad
}
