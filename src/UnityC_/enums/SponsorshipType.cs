/// <summary>
/// Six sponsorship slots, Kit 0 to NamingRights 5; max, at 6, equals their count.
/// </summary>
public enum SponsorshipType
{
    Kit = 0, ShirtS, Partner1, Partner2, Partner3, NamingRights, max
}
