/// <summary>
/// One value, Male, at 0; a default GenderType is Male.
/// </summary>
public enum GenderType
{
    Male = 0
}
