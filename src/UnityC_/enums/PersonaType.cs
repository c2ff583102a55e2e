/// <summary>
/// Only member, Coach, is 3; the default value 0 names nothing.
/// </summary>
public enum PersonaType
{
    Coach = 3
}
