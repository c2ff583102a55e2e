/// <summary>
/// Holds one role constant, StaffRole.Secretary, equal to 1.
/// </summary>
public static class StaffManager
{
    public static class StaffRole
    {
        public const int Secretary = 1;
    }
}
