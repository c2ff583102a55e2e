/// <summary>
/// Three mentalities: Cautious 0, Balanced 1, Attacking 2; default Cautious.
/// </summary>
public enum Mentality
{
    Cautious = 0, Balanced, Attacking
}
