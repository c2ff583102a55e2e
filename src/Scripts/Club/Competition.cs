/// <summary>
/// Base of the leagues, cups and European competitions that CompetitionManager dispatches to
/// </summary>
public abstract class Competition
{
	public string _compID;
	public Country _country;
	public int _tier;
	protected string _displayName;
	protected string _displayNameShort;

	public virtual void ReportMatchResult( Fixture fixture )
	{
	}

	public virtual void CheckForCompetitionMessages( int result, Fixture fixture, int ourRank, Club opponent, int opponentRank )
	{
	}

	// Friendlies are settled in normal time
	public virtual bool GoToExtraTime( Fixture fixture )
	{
		return false;
	}

	// 0 = home gate, 1 = domestic cup, 2 = neutral venue
	public virtual int GetRevenueType( Fixture fixture )
	{
		return 0;
	}

	public string Name( )
	{
		return _displayName;
	}

	public string ShortName( )
	{
		return _displayNameShort;
	}
}
