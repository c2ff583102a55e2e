/// <summary>
/// Pairs a club with a new LeagueInfo of its own, made with each entry.
/// </summary>
public class CupEntry
{
    public Club _club;
    public LeagueInfo _info = new LeagueInfo();

    public CupEntry(Club club)
    {
        _club = club;
    }
}
