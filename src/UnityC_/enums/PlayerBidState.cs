/// <summary>
/// Bid progress: none 0, feeAccepted 1, wagesProposed 2; default none.
/// </summary>
public enum PlayerBidState
{
    none = 0, feeAccepted, wagesProposed
}
