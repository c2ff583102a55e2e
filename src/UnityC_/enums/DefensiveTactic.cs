/// <summary>
/// Three defensive styles from zero: dropping off, balanced and high pressing.
/// </summary>
public enum DefensiveTactic
{
    DropOff = 0, Balanced, HighPressing
}
