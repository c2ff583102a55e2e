/// <summary>
/// Game-wide constants, such as the 52 weeks counted in a year.
/// </summary>
public static class Constants
{
    public const int WEEKS_IN_YEAR = 52;
}
