/// <summary>
/// A vacancy at one club; the club passed in must not be null.
/// </summary>
public class Job
{
	public Club _club;
	public int _clubID;

	public Job(Club club)
	{
		_club = club;
		_clubID = club.ClubID;
	}
}
