/// <summary>
/// Named player sort orders as integers; highest overall is 0.
/// </summary>
public static class PlayerSortOrder
{
    public const int HighestOverall = 0;
}
