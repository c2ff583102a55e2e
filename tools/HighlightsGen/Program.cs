using System;
using System.IO;
using System.Linq;
using UnityEngine;
using static SSCData.HighlightEvents;

// Remakes the highlights database that HighlightViewer searches (HDB.bytes, read by HighlightsDB.Load) and the clips
// its entries name (read by Replay.Load), in src/Assets/Resources/SSC/HDB. The real highlights are art that is not
// shipped: each clip is placeholder motion, both sides lined up along the edge of the box and the ball played from
// the penalty spot to the north goal (into the net, wide, into the keeper's hands) or lost in a foul, with the event
// flags the viewer plays its sounds and the net's animation on. Each outcome holds one entry for each search that
// HighlightViewer.ShowShotHighlight (a shot type scored, missed or saved) and ShowFoulHighlight (a penalty given) make.
public static class Program
{
	// A clip's frames: the ball at the striker's feet, in flight, at rest
	const int HoldFrames = 10;
	const int FlightFrames = 20;
	const int RestFrames = 10;

	// Replay players 0-10 attack the north goal, 11-21 defend it; the striker is the key player the viewer swaps in
	const int Striker = 9;
	const int Keeper = 11;
	const float LineSpacing = 3f;

	// Along the pitch, in yards: the north goal line (SSCVisual's Pitch_GetTop), the penalty spot and the edge of the box
	const float GoalLine = 58f;
	const float PenaltySpot = GoalLine - 12f;
	const float EdgeOfBox = GoalLine - 18f;

	// A replay position is drawn at 1.875 times its value (SSCVisual.ApplyCurrentFrame)
	static readonly float UnitsPerYard = SSCVisual.RENDERYARDS(1f) / 1.875f;

	// The clips: the outcome whose entries name them, where the ball ends (yards across and along), the events of the
	// kick and of the ball's arrival
	static readonly (string Name, HighlightsDB.Outcome Outcome, float EndX, float EndZ, SSCData.HighlightEvents Kick, SSCData.HighlightEvents Arrival)[] Clips =
	{
		("GOAL1", HighlightsDB.Outcome.Goal, 2f, GoalLine + 1.5f, SFX_BALL, SFX_NET | CROWD_CHEER | GOAL_ANIM),
		("MISS1", HighlightsDB.Outcome.Miss, 7f, GoalLine + 1.5f, SFX_BALL, CROWD_OOH),
		("SAVE1", HighlightsDB.Outcome.Save, 0f, GoalLine - 1f, SFX_BALL, CROWD_OOH),
		("PENA1", HighlightsDB.Outcome.PenAwarded, 1f, PenaltySpot + 2f, 0, CROWD_ANGRY)
	};

	// The entries of a shot's outcome (goal, miss, save): for each shot type, one that ShowShotHighlight's search finds
	static readonly (ShotType Shot, HighlightsDB.Action Action, HighlightsDB.BuildUp BuildUp, HighlightsDB.Quality Quality)[] ShotEntries =
	{
		(ShotType.ShortShot, HighlightsDB.Action.Shot, HighlightsDB.BuildUp.Open, HighlightsDB.Quality.Clean),
		(ShotType.LongShot, HighlightsDB.Action.ShotLong, HighlightsDB.BuildUp.Open, HighlightsDB.Quality.Clean),
		(ShotType.Cross, HighlightsDB.Action.Header, HighlightsDB.BuildUp.Cross, HighlightsDB.Quality.Clean),
		(ShotType.Corner, HighlightsDB.Action.Header, HighlightsDB.BuildUp.Corner, HighlightsDB.Quality.Clean),
		(ShotType.Freekick, HighlightsDB.Action.FreeKick, HighlightsDB.BuildUp.FreeKick, HighlightsDB.Quality.Clean),
		(ShotType.Penalty, HighlightsDB.Action.Penalty, HighlightsDB.BuildUp.Penalty, HighlightsDB.Quality.Clean),
		(ShotType.Rebound, HighlightsDB.Action.Shot, HighlightsDB.BuildUp.Open, HighlightsDB.Quality.Rebound)
	};

	// A penalty given (ShowFoulHighlight searches for any entry): a foul in open play
	static readonly (HighlightsDB.Action Action, HighlightsDB.BuildUp BuildUp, HighlightsDB.Quality Quality) FoulEntry =
		(HighlightsDB.Action.Shot, HighlightsDB.BuildUp.Open, HighlightsDB.Quality.Clean);

	public static int Main(string[] args)
	{
		// Resources sits beside StreamingAssets in src/Assets
		string folder = Path.Combine(Path.GetDirectoryName(Application.streamingAssetsPath), "Resources", "SSC", "HDB");
		Directory.CreateDirectory(folder);
		foreach (var clip in Clips)
		{
			File.WriteAllBytes(Path.Combine(folder, clip.Name + ".bytes"), Clip(clip.EndX, clip.EndZ, clip.Kick, clip.Arrival));
		}
		File.WriteAllBytes(Path.Combine(folder, "HDB.bytes"), Database());

		// Read back as the game reads them
		HighlightsDB db = HighlightsDB.Load();
		Console.WriteLine("Entries " + string.Join(", ", db.outcomes.Select((o, i) => (HighlightsDB.Outcome)i + " " + o.entryCount))
			+ "; clips " + string.Join(", ", Clips.Select(c => c.Name + " " + Replay.Load("SSC/HDB/" + c.Name).iFrameCount + " frames"))
			+ " written to " + folder);
		return 0;
	}

	// For each outcome in order: the entry count, then each entry's clip name (5 characters), action and build-up
	// (the number of their flag's bit, as HighlightsDB.Search shifts them) and quality (a mask of flags)
	static byte[] Database()
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(stream);
		for (HighlightsDB.Outcome outcome = 0; outcome < HighlightsDB.Outcome.Count; outcome++)
		{
			string clip = Clips.First(c => c.Outcome == outcome).Name;
			var entries = outcome == HighlightsDB.Outcome.PenAwarded ? new[] { FoulEntry } : ShotEntries.Select(e => (e.Action, e.BuildUp, e.Quality)).ToArray();
			bw.Write(entries.Length);
			foreach (var entry in entries)
			{
				bw.Write(clip.ToCharArray());
				bw.Write(BitNumber((int)entry.Action));
				bw.Write(BitNumber((int)entry.BuildUp));
				bw.Write((byte)entry.Quality);
			}
		}
		return stream.ToArray();
	}

	static byte BitNumber(int flag)
	{
		byte bit = 0;
		while (1 << bit != flag)
		{
			bit++;
		}
		return bit;
	}

	// A clip as Replay.Load reads it: the frame count, the key and secondary players, the first frame in full, then each
	// later frame as the change from the one before. The players stand (animation frame 0); the ball runs in a straight line.
	static byte[] Clip(float endX, float endZ, SSCData.HighlightEvents kick, SSCData.HighlightEvents arrival)
	{
		int frames = HoldFrames + FlightFrames + RestFrames;
		MemoryStream stream = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(stream);
		bw.Write(frames);
		bw.Write(Striker);
		bw.Write(-1);
		for (int i = 0; i < Replay.iPlayerCount; i++)
		{
			Vector2 spot = PlayerSpot(i);
			bw.Write(Units(spot.x));
			bw.Write((short)0);
			bw.Write(Units(spot.y));
			bw.Write((byte)0);
		}
		short[] ballX = new short[frames];
		short[] ballZ = new short[frames];
		for (int f = 0; f < frames; f++)
		{
			float flight = Mathf.Clamp((f - HoldFrames) / (float)FlightFrames, 0f, 1f);
			ballX[f] = Units(endX * flight);
			ballZ[f] = Units(PenaltySpot + (endZ - PenaltySpot) * flight);
		}
		bw.Write(ballX[0]);
		bw.Write((short)0);
		bw.Write(ballZ[0]);
		bw.Write((short)0);
		bw.Write((byte)0);
		bw.Write((ushort)0);
		for (int f = 1; f < frames; f++)
		{
			for (int i = 0; i < Replay.iPlayerCount; i++)
			{
				bw.Write((sbyte)0);
				bw.Write((sbyte)0);
				bw.Write((sbyte)0);
				bw.Write((byte)0);
			}
			bw.Write((sbyte)(ballX[f] - ballX[f - 1]));
			bw.Write((sbyte)0);
			bw.Write((sbyte)(ballZ[f] - ballZ[f - 1]));
			bw.Write((short)0);
			bw.Write((byte)0);
			bw.Write((ushort)(f == HoldFrames ? kick : f == HoldFrames + FlightFrames ? arrival : 0));
		}
		return stream.ToArray();
	}

	// The striker behind the ball on the penalty spot, the keeper on his line, the rest of both sides alternating in one
	// line along the edge of the box (yards across, along)
	static Vector2 PlayerSpot(int player)
	{
		if (player == Striker)
		{
			return new Vector2(0f, PenaltySpot - 1f);
		}
		if (player == Keeper)
		{
			return new Vector2(0f, GoalLine - 0.5f);
		}
		float across = player < Keeper ? player - 5f : player - Keeper - 5.5f;
		return new Vector2(across * LineSpacing, EdgeOfBox - 1f);
	}

	static short Units(float yards)
	{
		return (short)Mathf.RoundToInt(yards * UnitsPerYard);
	}
}
