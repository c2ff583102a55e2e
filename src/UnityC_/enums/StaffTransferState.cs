/// <summary>
/// Same values as PlayerBidState: none 0, feeAccepted 1, wagesProposed 2.
/// </summary>
public enum StaffTransferState
{
    none = 0, feeAccepted, wagesProposed
}
