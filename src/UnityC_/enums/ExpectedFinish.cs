/// <summary>
/// Nine season targets numbered from zero; UpperMid comes last, value eight, not beside MidTable.
/// </summary>
public enum ExpectedFinish
{
    Win = 0, TopFour, QualifyEuropa, MidTable, LowerMid, AvoidRelegation, Promotion, Playoffs, UpperMid
}
