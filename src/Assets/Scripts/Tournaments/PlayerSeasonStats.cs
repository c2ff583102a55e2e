/*
 * Holds a player's season totals. Newtonsoft.Json writes only members marked JsonProperty, and
 * here that is all twelve fields. Serialize separately packs the same fields into a fixed 21-byte
 * array in declaration order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class PlayerSeasonStats
{
    [JsonProperty]
    public byte _matchesPlayed;
    [JsonProperty]
    public ushort _assists;
    [JsonProperty]
    public ushort _successfulPasses;
    [JsonProperty]
    public ushort _failedPasses;
    [JsonProperty]
    public ushort _shots;
    [JsonProperty]
    public ushort _goals;
    [JsonProperty]
    public ushort _yellowCards;
    [JsonProperty]
    public ushort _redCards;
    [JsonProperty]
    public byte _matchesAvailableForSelection;
    [JsonProperty]
    public short _subbedOn;
    [JsonProperty]
    public ushort _fouls;
    [JsonProperty]
    public byte _starPlayer;

    /// <summary>
    /// Layout: byte _matchesPlayed, seven two-byte ushorts (assists through red cards), byte
    /// _matchesAvailableForSelection, two-byte short _subbedOn, two-byte ushort _fouls, byte
    /// _starPlayer: 1+14+1+2+2+1 = 21 bytes.
    /// </summary>
    public byte[] Serialize()
    {
        List<byte> data = new List<byte> ();

        data.Add(_matchesPlayed);

        // BitConverter writes in the machine's byte order, so a reader must split the bytes with
        // the same order and field widths.
        byte[] bytes = System.BitConverter.GetBytes(_assists);
        data.AddRange(bytes);

        bytes = System.BitConverter.GetBytes(_successfulPasses);
        data.AddRange(bytes);

        bytes = System.BitConverter.GetBytes(_failedPasses);
        data.AddRange(bytes);

        bytes = System.BitConverter.GetBytes(_shots);
        data.AddRange(bytes);

        bytes = System.BitConverter.GetBytes(_goals);
        data.AddRange(bytes);

        bytes = System.BitConverter.GetBytes(_yellowCards);
        data.AddRange(bytes);

        bytes = System.BitConverter.GetBytes(_redCards);
        data.AddRange(bytes);

        data.Add(_matchesAvailableForSelection);

        bytes = System.BitConverter.GetBytes(_subbedOn);
        data.AddRange(bytes);

        bytes = System.BitConverter.GetBytes(_fouls);
        data.AddRange(bytes);

        data.Add(_starPlayer);

        return data.ToArray();
    }
}
