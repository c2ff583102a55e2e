/// <summary>
/// Seven building kinds numbered from zero, with max following as their count, seven.
/// </summary>
public enum ConstructionType
{
    stadium = 0, seating, facilities, trainingGround, academy,
    fitness, medical, max
}
