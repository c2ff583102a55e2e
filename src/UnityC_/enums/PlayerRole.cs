/// <summary>
/// Four roles numbered 0 to 3, then None at 4.
/// </summary>
public enum PlayerRole
{
    GoalKeeper = 0, Defender, Midfielder, Forward, None
}
