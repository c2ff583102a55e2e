using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldDataTests : IDisposable
{
	readonly TestGame _game = new TestGame("WorldDataTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	// The start as a new game: DataManager logs in without Firebase, copies the shipped world from StreamingAssets,
	// loads it and sets up the competitions and fixtures
	[Fact]
	public void ShippedWorldLoadsThroughDataManagerWithEveryLeagueFull()
	{
		DataManager dataManager = new GameObject("DataManager").AddComponent<DataManager>();

		// Loading completes over later engine updates, so the test pumps the engine until
		// DataLoaded rather than checking right after AddComponent.
		Assert.True(Engine.RunUntil(() => dataManager.DataLoaded, 600));
		Assert.Empty(Engine.Exceptions);
		// The shipped world must have been copied into this test game's own folder.
		Assert.True(File.Exists(Path.Combine(_game.Folder, "ClubsBinary.csd")));
		Assert.NotEmpty(dataManager.Players.FindAll(p => p.ClubID == 159));
		Assert.NotEmpty(dataManager.Staff.FindAll(s => s.ClubID == 159));
		// League.PopulateLeague throws when a league doesn't get its team count
		Assert.Equal(38, CompetitionManager.Leagues.Count);
		Assert.Equal(728, CompetitionManager.Leagues.Sum(l => l.GetTeamCount()));
		// the cups draw their clubs by last season's rank
		Assert.All(CompetitionManager.Leagues, l => Assert.Equal(l.GetTeamCount(), l.GetLeagueTable().Select(c => c._lastSeasonRank).Distinct().Count()));
		Assert.All(dataManager.Clubs, c => Assert.True(c.GetClubRating() > 0 && c._staffController.GetStaffMember(StaffType.Manager).StaffID >= 0));
		// First-round UEFA_1 fixtures must already name both clubs, with IDs above zero.
		Assert.All(FixtureManager.GetAllFixturesForCompetition("UEFA_1").FindAll(f => f._round == 1), f => Assert.True(f._homeTeamID > 0 && f._awayTeamID > 0));
	}
}
