/*
 * Drives the game's static managers (competitions, fixtures, mail, jobs, injuries) straight from
 * test code rather than through the panels, on a world loaded through the Startup scene or a
 * career started with TestGame. Each test sets the date by hand, calls the manager step under
 * test, such as reporting a result, advancing a day, saving and loading, or updating jobs, and
 * then checks the resulting state. The constructor seeds Unity's random generator, so cup draws,
 * simulated matches and injuries come out the same on every run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The managers at work in the shipped world, started as the game starts, in the host's scenes
public class ManagersTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own TestGame and ends it
	/// in Dispose.
	/// </summary>
	readonly TestGame _game = new TestGame("ManagersTests");

	public ManagersTests()
	{
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		_game.Dispose();
	}

	// The first launch, up to the world loaded
	static void LoadWorld()
	{
		Engine.LoadScene("Startup");
		// RunUntil gives false if the frame limit passes before the data is loaded, and the test
		// fails there.
		Assert.True(Engine.RunUntil(() => DataManager.Instance.DataLoaded, TestGame.MaxFrames));
	}

	[Fact]
	public void ACupRoundReportedThroughCompetitionManagerDrawsItsWinnersIntoTheNextRound()
	{
		LoadWorld();
		CupData cup = CompetitionManager.Cups.First(c => c._country == Country.England && c._tier == 1);
		List<Fixture> firstRound = FixtureManager.GetAllFixturesForCompetition(cup._compID).FindAll(f => f._round == 1);
		// The first round's fixtures already exist once the world has loaded, one for each match
		// the round declares.
		Assert.Equal(cup.GetRound(1)._matchCount, firstRound.Count);

		foreach (Fixture fixture in firstRound)
		{
			// Every tie is a 2-1 home win, so each home team should go through and each away team
			// go out.
			fixture._homeScore = 2;
			fixture._awayScore = 1;
			fixture._played = true;
			CompetitionManager.ReportMatchResult(fixture);
		}

		// Round two's fixtures are flattened to their clubs; a slot the draw left empty would show
		// up as null.
		List<Club> secondRound = FixtureManager.GetAllFixturesForCompetition(cup._compID).FindAll(f => f._round == 2)
			.SelectMany(f => new[] { f._homeTeam, f._awayTeam }).ToList();
		Assert.DoesNotContain(null, secondRound);
		Assert.All(firstRound, f => Assert.Contains(f._homeTeam, secondRound));
		Assert.All(firstRound, f => Assert.DoesNotContain(f._awayTeam, secondRound));
		// No club may be drawn twice into round two.
		Assert.Equal(secondRound.Count, secondRound.Distinct().Count());
	}

	[Fact]
	public void AnOfferForOneOfMyPlayersArrivesAsMailAndIsReadBackAfterASaveAndLoad()
	{
		Club myClub = TestGame.StartCareer(c => true);
		Player player = myClub._squadController.GetPlayers().First(p => p._squadStatus == SquadStatus.Surplus || p._squadStatus == SquadStatus.Prospects);
		Club buyer = DataManager.Instance.Clubs.First(c => c != myClub && c.GetCurrentLeague() != null);
		// a club doesn't bid for a player who joined in the last three months
		DateManager.SetDate(DateManager.GetDate().AddDays(100));

		// The wage of 1250 is what the loaded mail must carry back in _value2.
		TransferMarket.MakeOffer(player, new PlayerTransferOffer { _club = buyer, _clubID = buyer.ClubID, _wageAmount = 1250 });
		Mail offer = MailManager.GetMail(true).Single(m => m._mailType == Mail.MailType.TransferOfferReceived1);
		offer.SetRead();
		DataManager.Instance.SaveGame();
		// what DataManager's load does with the mail
		MailManager.HardReset();
		// After HardReset the list is empty, so any mail found later can only have come from the
		// save.
		Assert.Empty(MailManager.GetMail(false));
		// Clearing the flag lets the final check show that Load itself set it.
		MailManager.loadComplete = false;
		MailManager.Load(true);
		MailManager.ClearNullPlayerEmails();

		Assert.True(MailManager.loadComplete);
		Mail loaded = MailManager.GetMail(false).Single(m => m._mailType == Mail.MailType.TransferOfferReceived1);
		// The mail is a new object rebuilt from the save, while its player and club resolve to the
		// live instances.
		Assert.NotSame(offer, loaded);
		Assert.Same(player, loaded.GetPlayer());
		Assert.Same(buyer, loaded.GetClub());
		Assert.Equal(1250, loaded._value2);
		Assert.Equal(offer._value1, loaded._value1);
		// the offer still waits for an answer, and has been read
		Assert.Equal(0, loaded._requiresAction);
		Assert.False(loaded.IsUnread());
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TransferOfferReceived1, player));
	}

	[Fact]
	public void MailCountsFromTheDayItArrivesAndGoesOnceItExpires()
	{
		TestGame.StartCareer(c => true);
		// The inbox is emptied so that only the two mails added here are counted.
		MailManager.HardReset();
		MailManager.AddMail(Mail.MailType.TVMoney, "The Board", 2);
		MailManager.AddMail(Mail.MailType.Fixtures, "The Board", 2, 3, -1);
		List<string> inbox = new List<string>();

		// Each pass records the inbox before moving the date and calling AdvanceDay, so entry 0 is
		// the day the mails were added.
		for (int day = 0; day < 7; day++)
		{
			inbox.Add(string.Join(",", MailManager.GetMail(true).Select(m => m._mailType)));
			DateManager.SetDate(DateManager.GetDate().AddDays(1));
			MailManager.AdvanceDay();
		}

		// TVMoney shows on days 0 to 2 and is gone on day 3, while Fixtures, added with 3 and -1,
		// first shows on day 3 and stays for three days.
		Assert.Equal(new[] { "TVMoney", "TVMoney", "TVMoney", "Fixtures", "Fixtures", "Fixtures", "" }, inbox);
		// The expired Fixtures mail is removed entirely, not only left out of the list.
		Assert.False(MailManager.DoesMailExist(Mail.MailType.Fixtures));
	}

	[Fact]
	public void ResultsMoveTheBoardFansAndManagerTheWayTheyWent()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.England);
		CSDUser user = DataManager.Instance.CurrentUser;
		Staff manager = myClub.GetStaffMember(StaffType.Manager);
		// A bare MatchEngine on a new GameObject is enough for QuickSimFixture, with no Match Day
		// scene loaded.
		MatchEngine engine = new GameObject("MatchEngine").AddComponent<MatchEngine>();
		HashSet<int> results = new HashSet<int>();

		foreach (Fixture fixture in FixtureManager.GetAllFixturesForCompetition(myClub.GetCurrentLeague()._compID)
			.FindAll(f => f._homeTeam == myClub || f._awayTeam == myClub))
		{
			float board = user.BoardConfidenceInYou;
			float fans = user.FansConfidenceInManager;
			float morale = manager.Morale;
			DateManager.SetDate(fixture._matchDate);
			// The squad size is taken before the match so that a youth promotion during it can be
			// spotted.
			int squadSize = myClub._squadController.GetPlayers().Count;
			engine.QuickSimFixture(fixture);

			// +1 for a win by the user's club, 0 for a draw, -1 for a loss.
			int result = fixture.GetWinner() == null ? 0 : (fixture.GetWinner() == myClub ? 1 : -1);
			// A draw must leave confidence unchanged, a win raise it and a loss lower it.
			Assert.Equal(result, Math.Sign(user.BoardConfidenceInYou - board));
			Assert.Equal(result, Math.Sign(user.FansConfidenceInManager - fans));
			// unless a youth promoted to fill a side short of fit players moved it too
			if (morale > 2f && morale < 98f && squadSize == myClub._squadController.GetPlayers().Count)
			{
				Assert.Equal(result, Math.Sign(manager.Morale - morale));
			}
			results.Add(result);
			// results only holds -1, 0 and 1, so a count of three means a win, a draw and a loss
			// have all been seen.
			if (results.Count == 3)
			{
				break;
			}
		}
		// A win and a loss must occur among the league matches; a draw is not required.
		Assert.Contains(1, results);
		Assert.Contains(-1, results);
	}

	[Fact]
	public void AnUnemployedManagerIsOfferedVacanciesHeMayApplyForWithNewOnesReplacingTheOldest()
	{
		LoadWorld();
		// A club of -1 makes the user unemployed before GameController.Create builds the game.
		DataManager.Instance.CurrentUser._club = -1;
		GameController.Create();
		int updates = 0;
		Action counter = () => updates++;
		JobManager.JobsUpdated += counter;

		DataManager.Instance.CurrentUser.SetAgent(-1);
		Job[] jobs = JobManager.GetJobs();
		List<Club> offered = jobs.Select(j => j._club).ToList();

		// Setting the agent fires exactly one JobsUpdated.
		Assert.Equal(1, updates);
		Assert.NotEmpty(jobs);
		Assert.DoesNotContain(null, jobs);
		Assert.Equal(offered.Count, offered.Distinct().Count());
		Assert.All(jobs, j => Assert.True(DataManager.Instance.CurrentUser.CanApplyForJob(j._club) && j._clubID == j._club.ClubID));

		int newest = JobManager.GetLastJobIndex();
		JobManager.UpdateJobs();
		// The jobs array works as a ring: UpdateJobs replaces the slot after the newest one,
		// wrapping around; with 5 jobs and newest 4, slot 0 is replaced.
		int next = (newest + 1) % jobs.Length;
		JobManager.JobsUpdated -= counter;

		Assert.Equal(2, updates);
		Assert.Equal(next, JobManager.GetLastJobIndex());
		Assert.DoesNotContain(JobManager.GetJobs()[next]._club, offered);
		// Only the replaced slot holds a new club; every other slot keeps its club in the same
		// order.
		Assert.Equal(offered.Where((c, i) => i != next), JobManager.GetJobs().Where((j, i) => i != next).Select(j => j._club));
	}

	[Fact]
	public void APlayerInjuredInAMatchHealsOverTheDaysAndThePhysioSaysSo()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.England);
		MatchEngine engine = new GameObject("MatchEngine").AddComponent<MatchEngine>();
		Player injured = null;
		foreach (Fixture fixture in FixtureManager.GetAllFixturesForCompetition(myClub.GetCurrentLeague()._compID)
			.FindAll(f => f._homeTeam == myClub || f._awayTeam == myClub))
		{
			DateManager.SetDate(fixture._matchDate);
			engine.QuickSimFixture(fixture);
			// The loop stops at the first match after which any player of the user's club is
			// injured.
			injured = myClub._squadController.GetPlayers().FirstOrDefault(p => p.IsInjured());
			if (injured != null)
			{
				break;
			}
		}
		Assert.NotNull(injured);
		Assert.NotEmpty(InjuryData.GetInjuryName(injured._injuryIndex));
		int estimate = injured.GetEstimatedDaysLeftUntilRecovery();
		Assert.True(estimate > 0);

		int days = 0;
		// Each UpdateRecovery counts as one day; 1000 is only a guard against a recovery that
		// never ends.
		while (injured.IsInjured() && days < 1000)
		{
			injured.UpdateRecovery();
			days++;
		}

		Assert.False(injured.IsInjured());
		// A healed player comes back at a fitness of 60.
		Assert.Equal(60f, injured.Fitness);
		Assert.True(days >= estimate);
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.PhysioPlayerReturn));
	}
}
