/// <summary>
/// Four filter values, All 0 to Loanable 3; default All.
/// </summary>
public enum PlayerFilterStatus
{
    All = 0, Free, Listed, Loanable
}
