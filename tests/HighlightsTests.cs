using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The match's highlights in the host's Match Day scene, from a career started at the start: the scene's highlight
// viewer plays the shipped clips (src/Assets/Resources/SSC/HDB, made by tools/HighlightsGen)
public class HighlightsTests : IDisposable
{
	readonly TestGame _game = new TestGame("HighlightsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	[Fact]
	public void AGoalPausesTheMatchForItsHighlightWhichPlaysToItsLastFrameThenTheMatchGoesOnWithTheNewScore()
	{
		// A fixed seed makes the same goals, and so the same clip, come every run.
		UnityEngine.Random.InitState(3);
		Club club = TestGame.StartCareer(c => c.Country == Country.Scotland && c.GetTier(false) == 1);
		// The earliest league fixture is the club's first league match.
		TestGame.AdvanceTo(FixtureManager.GetAllFixturesForClub(club).Where(f => f._fixtureType == FixtureType.League).Min(f => f._matchDate));
		TestGame.PressAdvanceOnMatchDay();
		// Only exceptions thrown from kick-off on are asserted at the end.
		int thrownBefore = Engine.Exceptions.Count;
		ActiveMatch_Panel match = TestGame.KickOff();
		MatchEngine engine = match.GetEngine();
		HighlightViewer viewer = GameObject.Find("Highlight Viewer").GetComponent<HighlightViewer>();
		Text home = TestGame.Field<Text>(match, "_homeScoreText");
		Text away = TestGame.Field<Text>(match, "_awayScoreText");
		// what the user sees once the panel has taken the engine's goal
		Replay clip = null;
		string scoreShown = null;
		bool shownPaused = false;
		engine.GoalScored_Event += (scorer, shotType) =>
		{
			shownPaused = engine.IsPaused() && viewer.hlCam.gameObject.activeSelf;
			// Reads a private field by name, so renaming tSSCVisual breaks this test.
			clip = ((SSCVisual)typeof(HighlightViewer).GetField("tSSCVisual", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(viewer)).rep;
			scoreShown = home.text + "-" + away.text;
		};

		// The first goal may not come before half-time, and the half-time panel stops the match
		// until resumed; each wait is capped at 20000 frames.
		Assert.True(Engine.RunUntil(() => clip != null || TestGame.Showing<HalfTimePanel>("Match Day", "Main"), 20000));
		if (clip == null)
		{
			TestGame.Panel<HalfTimePanel>().OnResume();
			Assert.True(Engine.RunUntil(() => clip != null, 20000));
		}
		Assert.True(shownPaused);
		// Checked against the clip's length: a 61-frame clip takes ceil(60 / 1.2) = 50 frames.
		int frames = 0;
		for (; engine.IsPaused(); frames++)
		{
			// The score shown stays at its pre-goal value for the whole highlight.
			Assert.Equal(scoreShown, home.text + "-" + away.text);
			Engine.RunFrames(1);
		}

		// the viewer steps 1.2 clip frames a frame, from the frame after the goal to the clip's last frame
		Assert.Equal((int)Math.Ceiling((clip.iFrameCount - 1) / 1.2f), frames);
		Assert.False(viewer.hlCam.gameObject.activeSelf);
		Assert.Equal(engine.GetHomeScore() + "-" + engine.GetAwayScore(), home.text + "-" + away.text);
		// The score changed once the highlight ended.
		Assert.NotEqual(scoreShown, home.text + "-" + away.text);
		Assert.Empty(Engine.Exceptions.Skip(thrownBefore));
	}
}
