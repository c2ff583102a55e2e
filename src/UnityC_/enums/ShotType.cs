/// <summary>
/// Seven shot types, ShortShot 0 to Rebound 6, in order.
/// </summary>
public enum ShotType
{
    ShortShot = 0, LongShot, Cross, Corner, Freekick, Penalty, Rebound
}
