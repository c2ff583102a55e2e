using System.Linq;

/// <summary>
/// The user's academy: the youth players, who carry the youth team's club id (-10) until they are promoted or signed
/// </summary>
public static class YouthManager
{
    private const int YouthTeamClubID = -10;

    public static Player[] _youthPlayers = new Player[0];

    public static void HardReset()
    {
        _youthPlayers = new Player[0];
    }

    /// <summary>
    /// The season's intake: one youth per level of the club's academy, rated on the club and its academy
    /// </summary>
    public static void NewIntake(Club club)
    {
        for (int i = 0; i < club.YouthLevel; i++)
        {
            Player player = DataManager.Instance.GetEmptyPlayer(club);
            player.GenerateAsNewPlayer(club.GetClubRating() + (club.YouthLevel - 3) * 2 + UnityEngine.Random.Range(-5, 8), (PlayerRole)UnityEngine.Random.Range(0, 4), true);
            player.SetAsUserYouth();
        }
        Load();
    }

    public static void Load()
    {
        _youthPlayers = DataManager.Instance.Players.Where(p => p.ClubID == YouthTeamClubID).ToArray();
    }

    public static void RemoveYouth(Player player)
    {
        for (int i = 0; i < _youthPlayers.Length; i++)
        {
            if (_youthPlayers[i] == player)
            {
                _youthPlayers[i] = null;
            }
        }
    }
}
