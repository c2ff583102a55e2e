/// <summary>
/// Six facility targets numbered from zero; Count follows them and equals six.
/// </summary>
public enum FocusTarget
{
    Stadium = 0, Facilities, YouthGround, TrainingGround, FitnessCenter, MedicalCenter, Count
}
