/// <summary>
/// None 0, then four squad groups, FirstString 1 to Surplus 4.
/// </summary>
public enum SquadStatus
{
    None = 0, FirstString, Reserves, Prospects, Surplus
}
