/// <summary>
/// Two values: BringIn 0, the default, and Dismiss 1.
/// </summary>
public enum TransitionPlacement
{
    BringIn = 0, Dismiss
}
