/// <summary>
/// Per-player counts for one match, held in small integer types; _startTime and _endTime start at
/// -1.
/// </summary>
public class PlayerMatchStats
{
    public ushort _shots;
    public ushort _assists;
    public ushort _successfulPasses;
    public ushort _failedPasses;
    public bool _tookPenalty;
    public byte _goals;
    public byte _yellowCards;
    public byte _redCards;
    public ushort _fouls;
    public short _startTime = -1;
    public short _endTime = -1;
}
