/// <summary>
/// Named revenue type codes; only National is defined, with value 2.
/// </summary>
public static class RevenueType
{
    public const int National = 2;
}
