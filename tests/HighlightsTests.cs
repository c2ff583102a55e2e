using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HighlightsTests : IDisposable
{
	const string ClipName = "TST01";
	const int FrameCount = 12;
	const int GoalFrame = 5;
	const short BallStartX = 10;
	const sbyte BallStepX = 4;

	readonly string _clipFile;

	public HighlightsTests()
	{
		DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(folder.FullName, "src", "Assets")))
		{
			folder = folder.Parent;
		}
		_clipFile = Path.Combine(folder.FullName, "src", "Assets", "Resources", "SSC", "HDB", ClipName + ".bytes");
	}

	public void Dispose()
	{
		File.Delete(_clipFile);
	}

	// The clip: every player stands still, the ball runs BallStepX a frame along x; the goal is scored on a
	// frame that a 1.2-frame step passes over (progress 4.8 -> 6.0).
	static byte[] BuildClip()
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(stream);
		bw.Write(FrameCount);
		bw.Write(9);
		bw.Write(-1);
		for (int i = 0; i < 22; i++)
		{
			bw.Write((short)(i * 20 - 200));
			bw.Write((short)0);
			bw.Write((short)(i * 5));
			bw.Write((byte)0);
		}
		bw.Write(BallStartX);
		bw.Write((short)0);
		bw.Write((short)0);
		bw.Write((short)0);
		bw.Write((byte)0);
		bw.Write((ushort)0);
		for (int f = 1; f < FrameCount; f++)
		{
			for (int i = 0; i < 22; i++)
			{
				bw.Write((sbyte)0);
				bw.Write((sbyte)0);
				bw.Write((sbyte)0);
				bw.Write((byte)(f % 8));
			}
			bw.Write(BallStepX);
			bw.Write((sbyte)0);
			bw.Write((sbyte)0);
			bw.Write((short)0);
			bw.Write((byte)(f % 4));
			bw.Write((ushort)(f == GoalFrame ? SSCData.HighlightEvents.CROWD_CHEER | SSCData.HighlightEvents.GOAL_ANIM : 0));
		}
		return stream.ToArray();
	}

	[Fact]
	public void AGoalClipPlaysToItsLastFrameThroughTheBatch()
	{
		File.WriteAllBytes(_clipFile, BuildClip());
		SSCVisual visual = new SSCVisual();
		visual.SetCamera(new GameObject("Highlight Camera").AddComponent<Camera>());
		Color32[] kit = new Color32[5];
		visual.SetTeam(0, SSCData.EKit.SSCKIT_PLAIN, kit);
		visual.SetTeam(1, SSCData.EKit.SSCKIT_STRIPES, kit);
		visual.SetWeather(SSCData.EWeather.Rain);
		visual.Load();
		visual.SetFocusTeamEnd(SSCData.ETeam.HOME, SSCData.EEnd.NORTH);
		visual.LoadHighlight(new HighlightsDB.THDBEntry { sName = ClipName });
		visual.SetActive(true);

		int updates = 0;
		SSCData.HighlightEvents events = 0;
		while (!visual.Update(1.2f))
		{
			events |= (SSCData.HighlightEvents)visual.GetFrameEvents();
			updates++;
			Assert.True(updates < 100);
		}

		// progress 10.8 is the last step short of frame 11
		Assert.Equal(9, updates);
		Assert.Equal(SSCData.HighlightEvents.CROWD_CHEER | SSCData.HighlightEvents.GOAL_ANIM, events);
		Assert.Equal(BallStartX + (FrameCount - 1) * BallStepX, visual.rep.current.tBall.iPX);
		// the last frame drawn put the ball between frames 10 and 11 (progress 10.8); the sprite page is empty, so its quad is a point
		float ballX = (BallStartX + 10.8f * BallStepX) * 1.875f;
		Vector3[] verts = GameObject.Find("QuadBatch").GetComponent<MeshFilter>().mesh.vertices;
		Assert.Contains(verts, v => Math.Abs(v.x - ballX) < 0.01f && v.y == 0f);
		visual.Destroy();
	}
}
