/// <summary>
/// Four match events, Goal 0 to PenaltyGiven 3, in order.
/// </summary>
public enum MatchEvent
{
    Goal = 0, MissedShot, SavedShot, PenaltyGiven
}
