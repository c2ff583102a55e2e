/// <summary>
/// Only member, Stubborn, is 5; the default value 0 names nothing.
/// </summary>
public enum PersonalityType
{
    Stubborn = 5
}
