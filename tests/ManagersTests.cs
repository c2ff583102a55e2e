using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The managers at work in the shipped world, started as a new game through DataManager
public class ManagersTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "CSD-ManagersTests");

	DataManager _dataManager;

	public ManagersTests()
	{
		if (Directory.Exists(_folder))
		{
			Directory.Delete(_folder, true);
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _folder);
		Engine.Reset();
		UnityEngine.Random.InitState(7);

		// The Startup scene's lasting managers, as a new manager's club and its results call on them
		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		new GameObject("SponsorshipManager").AddComponent<SponsorshipManager>().sponsors = Enumerable.Range(1, 32).Select(i => new Sponsor { name = "Sponsor " + i }).ToArray();
		new GameObject("PanelManager").AddComponent<PanelManager>();
		_dataManager = new GameObject("DataManager").AddComponent<DataManager>();
		// what an earlier test left in the game's static managers goes, as when the player restarts
		DataManager.Restart(false);
		Assert.True(Engine.RunUntil(() => _dataManager.DataLoaded, 600));
		// the days go by with the calendar up: the tickers and headlines raised wait for it to close
		CalendarDisplay._isActive = true;
	}

	public void Dispose()
	{
		// the world stays in the game's static managers: wipe it for the next test
		DataManager.Restart(false);
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Directory.Delete(_folder, true);
	}

	Club TakeJob(Func<Club, bool> which)
	{
		Club club = _dataManager.Clubs.First(c => c.GetCurrentLeague() != null && which(c));
		GameController.Create();
		GameController.Instance.SetClub(club, true);
		// the Loading scene saves on the way to the hub
		_dataManager.SaveGame();
		return club;
	}

	[Fact]
	public void ACupRoundReportedThroughCompetitionManagerDrawsItsWinnersIntoTheNextRound()
	{
		CupData cup = CompetitionManager.Cups.First(c => c._country == Country.England && c._tier == 1);
		List<Fixture> firstRound = FixtureManager.GetAllFixturesForCompetition(cup._compID).FindAll(f => f._round == 1);
		Assert.Equal(cup.GetRound(1)._matchCount, firstRound.Count);

		foreach (Fixture fixture in firstRound)
		{
			fixture._homeScore = 2;
			fixture._awayScore = 1;
			fixture._played = true;
			CompetitionManager.ReportMatchResult(fixture);
		}

		List<Club> secondRound = FixtureManager.GetAllFixturesForCompetition(cup._compID).FindAll(f => f._round == 2)
			.SelectMany(f => new[] { f._homeTeam, f._awayTeam }).ToList();
		Assert.DoesNotContain(null, secondRound);
		Assert.All(firstRound, f => Assert.Contains(f._homeTeam, secondRound));
		Assert.All(firstRound, f => Assert.DoesNotContain(f._awayTeam, secondRound));
		Assert.Equal(secondRound.Count, secondRound.Distinct().Count());
	}

	[Fact]
	public void AnOfferForOneOfMyPlayersArrivesAsMailAndIsReadBackAfterASaveAndLoad()
	{
		Club myClub = TakeJob(c => true);
		Player player = myClub._squadController.GetPlayers().First(p => p._squadStatus == SquadStatus.Surplus || p._squadStatus == SquadStatus.Prospects);
		Club buyer = _dataManager.Clubs.First(c => c != myClub && c.GetCurrentLeague() != null);
		// a club doesn't bid for a player who joined in the last three months
		DateManager.SetDate(DateManager.GetDate().AddDays(100));

		TransferMarket.MakeOffer(player, new PlayerTransferOffer { _club = buyer, _clubID = buyer.ClubID, _wageAmount = 1250 });
		Mail offer = MailManager.GetMail(true).Single(m => m._mailType == Mail.MailType.TransferOfferReceived1);
		offer.SetRead();
		_dataManager.SaveGame();
		// what DataManager's load does with the mail
		MailManager.HardReset();
		Assert.Empty(MailManager.GetMail(false));
		MailManager.loadComplete = false;
		MailManager.Load(true);
		MailManager.ClearNullPlayerEmails();

		Assert.True(MailManager.loadComplete);
		Mail loaded = MailManager.GetMail(false).Single(m => m._mailType == Mail.MailType.TransferOfferReceived1);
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
		TakeJob(c => true);
		MailManager.HardReset();
		MailManager.AddMail(Mail.MailType.TVMoney, "The Board", 2);
		MailManager.AddMail(Mail.MailType.Fixtures, "The Board", 2, 3, -1);
		List<string> inbox = new List<string>();

		for (int day = 0; day < 7; day++)
		{
			inbox.Add(string.Join(",", MailManager.GetMail(true).Select(m => m._mailType)));
			DateManager.SetDate(DateManager.GetDate().AddDays(1));
			MailManager.AdvanceDay();
		}

		Assert.Equal(new[] { "TVMoney", "TVMoney", "TVMoney", "Fixtures", "Fixtures", "Fixtures", "" }, inbox);
		Assert.False(MailManager.DoesMailExist(Mail.MailType.Fixtures));
	}

	[Fact]
	public void ResultsMoveTheBoardFansAndManagerTheWayTheyWent()
	{
		Club myClub = TakeJob(c => c.Country == Country.England);
		CSDUser user = _dataManager.CurrentUser;
		Staff manager = myClub.GetStaffMember(StaffType.Manager);
		MatchEngine engine = new GameObject("MatchEngine").AddComponent<MatchEngine>();
		HashSet<int> results = new HashSet<int>();

		foreach (Fixture fixture in FixtureManager.GetAllFixturesForCompetition(myClub.GetCurrentLeague()._compID)
			.FindAll(f => f._homeTeam == myClub || f._awayTeam == myClub))
		{
			float board = user.BoardConfidenceInYou;
			float fans = user.FansConfidenceInManager;
			float morale = manager.Morale;
			DateManager.SetDate(fixture._matchDate);
			engine.QuickSimFixture(fixture);

			int result = fixture.GetWinner() == null ? 0 : (fixture.GetWinner() == myClub ? 1 : -1);
			Assert.Equal(result, Math.Sign(user.BoardConfidenceInYou - board));
			Assert.Equal(result, Math.Sign(user.FansConfidenceInManager - fans));
			if (morale > 2f && morale < 98f)
			{
				Assert.Equal(result, Math.Sign(manager.Morale - morale));
			}
			results.Add(result);
			if (results.Count == 3)
			{
				break;
			}
		}
		Assert.Contains(1, results);
		Assert.Contains(-1, results);
	}

	[Fact]
	public void AnUnemployedManagerIsOfferedVacanciesHeMayApplyForWithNewOnesReplacingTheOldest()
	{
		_dataManager.CurrentUser._club = -1;
		GameController.Create();
		int updates = 0;
		Action counter = () => updates++;
		JobManager.JobsUpdated += counter;

		_dataManager.CurrentUser.SetAgent(-1);
		Job[] jobs = JobManager.GetJobs();
		List<Club> offered = jobs.Select(j => j._club).ToList();

		Assert.Equal(1, updates);
		Assert.NotEmpty(jobs);
		Assert.DoesNotContain(null, jobs);
		Assert.Equal(offered.Count, offered.Distinct().Count());
		Assert.All(jobs, j => Assert.True(_dataManager.CurrentUser.CanApplyForJob(j._club) && j._clubID == j._club.ClubID));

		int newest = JobManager.GetLastJobIndex();
		JobManager.UpdateJobs();
		int next = (newest + 1) % jobs.Length;
		JobManager.JobsUpdated -= counter;

		Assert.Equal(2, updates);
		Assert.Equal(next, JobManager.GetLastJobIndex());
		Assert.DoesNotContain(JobManager.GetJobs()[next]._club, offered);
		Assert.Equal(offered.Where((c, i) => i != next), JobManager.GetJobs().Where((j, i) => i != next).Select(j => j._club));
	}

	[Fact]
	public void APlayerInjuredInAMatchHealsOverTheDaysAndThePhysioSaysSo()
	{
		Club myClub = TakeJob(c => c.Country == Country.England);
		MatchEngine engine = new GameObject("MatchEngine").AddComponent<MatchEngine>();
		Player injured = null;
		foreach (Fixture fixture in FixtureManager.GetAllFixturesForCompetition(myClub.GetCurrentLeague()._compID)
			.FindAll(f => f._homeTeam == myClub || f._awayTeam == myClub))
		{
			DateManager.SetDate(fixture._matchDate);
			engine.QuickSimFixture(fixture);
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
		while (injured.IsInjured() && days < 1000)
		{
			injured.UpdateRecovery();
			days++;
		}

		Assert.False(injured.IsInjured());
		Assert.Equal(60f, injured.Fitness);
		Assert.True(days >= estimate);
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.PhysioPlayerReturn));
	}
}
