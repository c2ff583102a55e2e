using System.IO;
using UnityEngine;

// A highlight clip: the first frame in full, then for each later frame the change from the one before.
// Resource layout (little-endian): int32 frame count, int32 key player id, int32 secondary player id (-1 = none),
// first frame: 22 players then the ball (int16 x, y, z; the ball adds int16 direction 0..4095; byte animation frame),
// uint16 event flags (SSCData.HighlightEvents);
// each later frame: 22 players then the ball (sbyte dx, dy, dz; the ball adds int16 direction; byte animation frame),
// uint16 event flags.
public class Replay
{
    public const int iPlayerCount = 22;

    public int iFrameCount;

    public int iKeyPlayerID;

    public int iSecondaryPlayerID;

    public TReplayFrame current;

    private TReplayFrameDelta[] _deltas;

    private int _currentFrame;

    private static TReplayFrameDelta s_noDelta = new TReplayFrameDelta();

    private Replay()
    {
        current.tPlayers = new TPlayer[iPlayerCount];
    }

    public static Replay Load(string path)
    {
        BinaryReader br = new BinaryReader(new MemoryStream(Resources.Load<TextAsset>(path).bytes));
        Replay replay = new Replay();
        replay.iFrameCount = br.ReadInt32();
        replay.iKeyPlayerID = br.ReadInt32();
        replay.iSecondaryPlayerID = br.ReadInt32();
        for (int i = 0; i < iPlayerCount; i++)
        {
            replay.current.tPlayers[i].iPX = br.ReadInt16();
            replay.current.tPlayers[i].iPY = br.ReadInt16();
            replay.current.tPlayers[i].iPZ = br.ReadInt16();
            replay.current.tPlayers[i].iAnimFrame = br.ReadByte();
        }
        replay.current.tBall.iPX = br.ReadInt16();
        replay.current.tBall.iPY = br.ReadInt16();
        replay.current.tBall.iPZ = br.ReadInt16();
        replay.current.tBall.iDir = br.ReadInt16();
        replay.current.tBall.iAnimFrame = br.ReadByte();
        replay.current.iFlags = br.ReadUInt16();
        replay._deltas = new TReplayFrameDelta[replay.iFrameCount - 1];
        for (int f = 0; f < replay._deltas.Length; f++)
        {
            TReplayFrameDelta delta = new TReplayFrameDelta();
            for (int i = 0; i < iPlayerCount; i++)
            {
                delta.tPlayers[i].iPX = br.ReadSByte();
                delta.tPlayers[i].iPY = br.ReadSByte();
                delta.tPlayers[i].iPZ = br.ReadSByte();
                delta.tPlayers[i].iAnimFrame = br.ReadByte();
            }
            delta.tBall.iPX = br.ReadSByte();
            delta.tBall.iPY = br.ReadSByte();
            delta.tBall.iPZ = br.ReadSByte();
            delta.tBall.iDir = br.ReadInt16();
            delta.tBall.iAnimFrame = br.ReadByte();
            delta.iFlags = br.ReadUInt16();
            replay._deltas[f] = delta;
        }
        return replay;
    }

    // The change from frame floor(progress) to the next one (none past the last frame).
    public TReplayFrameDelta GetNextDelta(float progress)
    {
        int frame = (int)Mathf.Floor(progress);
        if (frame < 0 || frame >= _deltas.Length)
        {
            return s_noDelta;
        }
        return _deltas[frame];
    }

    // Steps current on to frame floor(progress), gathering the event flags of every frame it passes.
    public void ProgressTo(float progress)
    {
        int frame = (int)Mathf.Floor(progress);
        if (frame > iFrameCount - 1)
        {
            frame = iFrameCount - 1;
        }
        while (_currentFrame < frame)
        {
            TReplayFrameDelta delta = _deltas[_currentFrame];
            for (int i = 0; i < iPlayerCount; i++)
            {
                current.tPlayers[i].iPX += delta.tPlayers[i].iPX;
                current.tPlayers[i].iPY += delta.tPlayers[i].iPY;
                current.tPlayers[i].iPZ += delta.tPlayers[i].iPZ;
                current.tPlayers[i].iAnimFrame = delta.tPlayers[i].iAnimFrame;
            }
            current.tBall.iPX += delta.tBall.iPX;
            current.tBall.iPY += delta.tBall.iPY;
            current.tBall.iPZ += delta.tBall.iPZ;
            current.tBall.iDir = delta.tBall.iDir;
            current.tBall.iAnimFrame = delta.tBall.iAnimFrame;
            current.iFlags |= delta.iFlags;
            _currentFrame++;
        }
    }

    public struct TPlayer
    {
        public short iPX;

        public short iPY;

        public short iPZ;

        public byte iAnimFrame;
    }

    public struct TBall
    {
        public short iPX;

        public short iPY;

        public short iPZ;

        public short iDir;

        public byte iAnimFrame;
    }

    public struct TReplayFrame
    {
        public TPlayer[] tPlayers;

        public TBall tBall;

        public ushort iFlags;
    }

    public struct TPlayerDelta
    {
        public sbyte iPX;

        public sbyte iPY;

        public sbyte iPZ;

        public byte iAnimFrame;
    }

    public struct TBallDelta
    {
        public sbyte iPX;

        public sbyte iPY;

        public sbyte iPZ;

        public short iDir;

        public byte iAnimFrame;
    }

    public class TReplayFrameDelta
    {
        public TPlayerDelta[] tPlayers = new TPlayerDelta[iPlayerCount];

        public TBallDelta tBall;

        public ushort iFlags;
    }
}
