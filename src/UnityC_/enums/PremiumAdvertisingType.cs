/// <summary>
/// Two advertising types; max, at 2, equals their count.
/// </summary>
public enum PremiumAdvertisingType
{
    ScoreboardPartner = 0, DigitalPartner, max
}
