/// <summary>
/// None is 0; max, at 5, equals the count of the values before it.
/// </summary>
public enum PlayStyle
{
    None = 0, Possession, Direct, LongBall, Counter, max
}
