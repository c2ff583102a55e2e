/// <summary>
/// Four record kinds numbered from zero: user, player, manager and head coach.
/// </summary>
public enum DataType
{
    User = 0, Player, Manager, HeadCoach
}
