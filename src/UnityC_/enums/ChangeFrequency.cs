/// <summary>
/// Three change intervals numbered from zero: daily, after each game, and monthly.
/// </summary>
public enum ChangeFrequency
{
    Daily = 0, AfterGame, Monthly 
}
