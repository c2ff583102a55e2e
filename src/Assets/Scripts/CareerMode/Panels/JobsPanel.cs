/// <summary>
/// Receives the club picked when a JobButton's toggle switches on.
/// </summary>
public interface JobsPanel
{
	void SelectClub(Club club);
}
