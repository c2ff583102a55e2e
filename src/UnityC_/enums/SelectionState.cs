/// <summary>
/// StartingEleven 0, Substitute 1, Unpicked 2; MatchChangesPanel swaps the first two.
/// </summary>
public enum SelectionState
{
    StartingEleven = 0, Substitute, Unpicked
}
