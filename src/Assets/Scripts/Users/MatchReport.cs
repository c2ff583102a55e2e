/// <summary>
/// Holds match result types, a draw being 0 and a win 1.
/// </summary>
public class MatchReport
{
	public enum ResultType
	{
		DRAW = 0,
		WIN = 1
	}
}
