/// <summary>
/// Holds staff search criteria with defaults: age and rating 0 to 100, wage 0 to 1,000,000,
/// contract status "All", and sortOrder 0, which SortOrder names HighToLow.
/// </summary>
public class StaffFilter
{
	public string _name = string.Empty;

	public bool _interested = true;

	public int _minAge;

	public int _maxAge = 100;

	public int _minRating;

	public int _maxRating = 100;

	public int _minWage;

	public int _maxWage = 1000000;

	public StaffType _staffRole = StaffType.Max;

	public string contractStatus = "All";

	public PlayStyle _playStyle = PlayStyle.max;

	public int sortOrder;

	public static class SortOrder
	{
		public const int HighToLow = 0;
		public const int LowToHigh = 1;
	}
}
