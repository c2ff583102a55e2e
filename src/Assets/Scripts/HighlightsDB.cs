/*
 * Loads a binary table of highlight entries, grouped by outcome, from a Unity resource and filters
 * it. Load reads one block per Outcome value in enum order; each block is an Int32 count followed
 * by records of five characters and three bytes. Search takes the block for one outcome and keeps
 * entries whose action, build-up and quality each share a bit with the requested masks.
 * MatchAllQuality can then narrow such a list in place to entries that hold every requested
 * quality bit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class HighlightsDB
{
    public class HightLightOutcome
    {
        //number of highlights
        public int entryCount;

        //list of highlights
        public THDBEntry[] entries;
    }

    public HightLightOutcome[] outcomes;

    /// <summary>
    /// Consumes one block from the current stream position, so blocks must be read in the same
    /// order they were written.
    /// </summary>
    public static HightLightOutcome ReadOutcomeData(BinaryReader br)
    {
        HightLightOutcome entry = new HightLightOutcome();

        entry.entryCount = br.ReadInt32();
        entry.entries = new THDBEntry[entry.entryCount];

        for (int loop = 0; loop < entry.entryCount; loop++)
        {
            // ReadChar decodes with the reader's encoding (UTF-8 by default), so a name character
            // may take more than one byte.
            entry.entries[loop].sName = br.ReadChar().ToString();
            entry.entries[loop].sName += br.ReadChar().ToString();
            entry.entries[loop].sName += br.ReadChar().ToString();
            entry.entries[loop].sName += br.ReadChar().ToString();
            entry.entries[loop].sName += br.ReadChar().ToString();

            // iAction and iBuildUp are stored as bit indices into Action and BuildUp, while
            // iQuality is stored as a Quality mask already.
            entry.entries[loop].iAction = br.ReadByte();
            entry.entries[loop].iBuildUp = br.ReadByte();
            entry.entries[loop].iQuality = br.ReadByte();
        }

        return entry;
    }

    public struct THDBEntry
    {
        public string sName;
        public byte iAction;
        public byte iBuildUp;
        public byte iQuality;
    };

    [FlagsAttribute]
    public enum Action
    {
        Shot = 1 << 0,
        ShotLong = 1 << 1,
        Header = 1 << 2,
        Penalty = 1 << 3,
        FreeKick = 1 << 4,
        Any = 255
    }

    [FlagsAttribute]
    public enum BuildUp
    {
        Open = 1 << 0,
        Cross = 1 << 1,
        Through = 1 << 2,
        LongBall = 1 << 3,
        Corner = 1 << 4,
        FreeKick = 1 << 5,
        Penalty = 1 << 6,
        Tackle = 1 << 7,//unused
        Any = 255
    }

    /// <summary>
    /// Values from Goal to PenAwarded index outcomes, and Count sizes that array.
    /// </summary>
    public enum Outcome
    {
        Invalid = -1,
        Goal,
        Miss,
        Save,
        PenAwarded,
        Count
    }

    [FlagsAttribute]
    public enum Quality
    {
        Clean = 1 << 0,
        OffGK = 1 << 1,
        Rebound = 1 << 2,
        Scrappy = 1 << 3,
        Any = 255
    }

    /// <summary>
    /// Private, so instances come only from Load.
    /// </summary>
    private HighlightsDB()
    {
        outcomes = new HightLightOutcome[(int)Outcome.Count];
    }

    public static HighlightsDB Load()
    {
        HighlightsDB ndb;
        BinaryReader br = new BinaryReader(new MemoryStream(Resources.Load<TextAsset>("SSC/HDB/HDB").bytes));

        ndb = new HighlightsDB();

        for (int loop = 0; loop < (int)Outcome.Count; loop++)
        {
            ndb.outcomes[loop] = ReadOutcomeData(br);
        }

        return ndb;
    }

    //filter
    public List<THDBEntry> Search(Outcome o, Action a, BuildUp bu, Quality q)
    {
        int loop;
        List<THDBEntry> matches = new List<THDBEntry>();
        // o must be Goal through PenAwarded; Invalid or Count lies outside outcomes.
        HightLightOutcome outcome = outcomes[(int)o];

        //for each highlight
        for (loop = 0; loop < outcome.entryCount; loop++)
        {
            // Example: iAction 2 becomes mask 4 (Header), which passes for Shot | Header (5). An
            // index of 8 or more becomes 0 in the byte cast and never passes.
            byte tmp = (byte)(1 << (int)outcome.entries[loop].iAction);

            //filter action
            if (((byte)(int)a & (byte)tmp) == 0)
                continue;

            //filter against build up
            tmp = (byte)(1 << (int)outcome.entries[loop].iBuildUp);

            if (((byte)(int)bu & (byte)tmp) == 0)
                continue;

            //filter against quality bitmask
            tmp = outcome.entries[loop].iQuality;
            // Quality is compared as stored; Any (255) passes every entry with a nonzero quality.
            if (((byte)(int)q & tmp) == 0)
                continue;

            matches.Add(outcome.entries[loop]);
        }

        return matches;
    }

    /// <summary>
    /// Example: q = Rebound | Scrappy (12) removes an entry whose quality is 4, because 12 &amp; 4
    /// = 4, which is not 12.
    /// </summary>
    public void MatchAllQuality(List<THDBEntry> list, Quality q)
    {
        for (int loop = 0; loop < list.Count; loop++)
        {
            if ((byte)q != (((byte)q) & (byte)list[loop].iQuality))
            {
                list.RemoveAt(loop);
                // Steps back so the element shifted into the freed slot is checked next.
                loop--;
            }
        }
    }
}
