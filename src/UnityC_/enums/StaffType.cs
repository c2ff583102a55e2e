/// <summary>
/// Ten staff types, 0 to 9; Max, NumTypes and Count equal 10; NextGeneration equals U23Manager.
/// </summary>
public enum StaffType
{
    Manager = 0, AssistantManager, Coach, Physiotherapist, AcademyManager, Scout, CommercialManager, SportsScientist, OverseasScout, U23Manager,
    Max, NumTypes = Max, Count = Max, NextGeneration = U23Manager
}
