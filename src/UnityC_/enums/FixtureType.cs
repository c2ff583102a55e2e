/// <summary>
/// Eight fixture kinds numbered from zero, followed by None with value eight.
/// </summary>
public enum FixtureType
{
    Friendly = 0, DomCup, League, Playoffs, Euro, Champs, WinnersCup, SuperCup, None
}
