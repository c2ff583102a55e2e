/// <summary>
/// Declares no members; only zero and casts give MoraleEvent values.
/// </summary>
public enum MoraleEvent
{
}
