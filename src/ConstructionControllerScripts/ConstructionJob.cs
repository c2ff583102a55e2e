using System;
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class ConstructionJob
{
	[JsonProperty]
    public int _clubID { get; private set; }
	[JsonProperty]
    public ConstructionType _jobType { get; private set; }            // stadium, seating, training, youth
	[JsonProperty]
    public short _jobLength { get; private set; }               // duration of job
	[JsonProperty]
    public short _daysPassed { get; private set; }              // days elapsed so far
	[JsonProperty]
    public bool _expedited { get; private set; }                // increases progress by 100% if instantted
	[JsonProperty]
    public sbyte _newLevel { get; private set; }                // new level of feature on completion

    public byte[] Serialize()
    {
        List<byte> data = new List<byte>();

        byte[] temp = BitConverter.GetBytes(_clubID);
        data.AddRange(temp);

        data.Add((byte)_jobType);

        temp = BitConverter.GetBytes(_jobLength);
        data.AddRange(temp);
        

        temp = BitConverter.GetBytes(_daysPassed);
        data.AddRange(temp);

        temp = BitConverter.GetBytes(_expedited);
        data.AddRange(temp);

        data.Add((byte)_newLevel);

        return data.ToArray();
    }

    public int Deserialize(byte[] data, int index)
    {
        _clubID = BitConverter.ToInt32(data, index);
        index += 4;

        _jobType = (ConstructionType)data[index];
        index += 1;

        _jobLength = BitConverter.ToInt16(data, index);
        index += 2;

        _daysPassed = BitConverter.ToInt16(data, index);
        index += 2;

        _expedited = BitConverter.ToBoolean(data, index);
        index += 1;

        _newLevel = (sbyte)data[index];
        index += 1;


        return index;
    }

    public void Expedite()
    {
        _expedited = true;
    }

    public ConstructionJob()
    {
        // JSON deserialiser needs a no param constructor but we want to force other properties to be set in normal use
    }

    public ConstructionJob(int clubID, ConstructionType type, short duration, sbyte newLevel, bool expedited)
    {
        _clubID = clubID;
        _jobType = type;
        _jobLength = duration;
        _daysPassed = 0;
        _newLevel = newLevel;
        _expedited = expedited;
    }

    public bool Advance()
    {
        if (_expedited)
        {
            // advance 100% of job (estimate somewhere between 3-4 days on average)
            if (_jobType == ConstructionType.stadium)
                _daysPassed += 4;
            else
                _daysPassed += 3;
        }
        else
        {
            _daysPassed++;
        }

        // check for completion
        if (_daysPassed >= _jobLength)
            return true;
        else
            return false;
    }

    public int GetRemainingJobDuration()
    {
        if (_expedited)
        {
            // advance 100% of job (estimate somewhere between 3-4 days on average)
            if (_jobType == ConstructionType.stadium)
                return (_jobLength - _daysPassed) / 4;
            else
                return (_jobLength - _daysPassed) / 3;
        }
        else
            return (_jobLength - _daysPassed);
    }
}
