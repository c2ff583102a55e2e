/*
 * Holds one club's league record: match results, goal totals, goal difference and points.
 */
using Newtonsoft.Json;

public class LeagueInfo
{
    public int played;
    public int won;
    public int drawn;
    public int lost;
    public int goalsFor;
    public int goalsAgainst;
    public int goalDiff;
    public int points;
}
