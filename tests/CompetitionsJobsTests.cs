using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The competitions, the rewards and coins, and the settings and help, as the player meets them in the host's scenes
// on the shipped world: the hub's panels and pop-ups pressed, the competitions' results reported as the loop reports
// a played match.
public class CompetitionsJobsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so each test runs on its own TestGame, and
	/// Dispose ends it after the test.
	/// </summary>
	readonly TestGame _game = new TestGame("CompetitionsJobsTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	static CSDUser User
	{
		get { return DataManager.Instance.CurrentUser; }
	}

	// The scene's panel of type T
	static T Panel<T>() where T : BasePanel
	{
		// true includes inactive children, so panels not yet brought in are found.
		return PanelManager.Instance.GetComponentInChildren<T>(true);
	}

	// The user saves from the options screen
	static void Save()
	{
		Panel<OptionsPanel>().OnSaveGame();
		// Frames are run so the save completes before the next step.
		Engine.RunFrames(60);
	}

	// The user presses OK on each message that comes up (the back button where there is one, as it then reads OK and
	// the other goes somewhere), until one whose text holds `term` shows
	static void ReadTickersUntil(string term)
	{
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		// This is bounded at 20 presses, so a chain of messages that never shows `term` fails at
		// the asserts below rather than looping. The text is checked before each press, so the
		// matching message is left up.
		for (int i = 0; i < 20 && ticker.IsActive() && !TestGame.TickerText().Contains(term); i++)
		{
			if (ticker.button1.activeSelf)
				ticker.OnDecline();
			else
				ticker.OnAccept(0);
			Engine.RunFrames(30);
		}
		Assert.True(ticker.IsActive());
		Assert.Contains(term, TestGame.TickerText());
	}

	// A message nothing in the game raises, shown as the game shows its others, once the user has read those
	static void ShowTicker(Club club, TickerTapeEntry.TickerTapePanelType type, string back, string advance)
	{
		TestGame.ClosePopUps();
		TickerTapeList.ClearAllMessages();
		PanelManager.Instance.ShowTickerTapeMessage(club, type, back, advance);
		Engine.RunFrames(30);
	}

	// The loop's part in the competitions `which` picks: each fixture whose clubs are known, in date order, given
	// the score `score` picks and reported as a played match, until none is left to play
	static void ReportResults(Func<Fixture, bool> which, Func<Fixture, (byte Home, byte Away)> score)
	{
		List<Fixture> fixtures = FixtureManager.GetAllFixtures().FindAll(f => which(f));
		// This is evaluated again after each report, because a result can draw clubs into
		// later-round fixtures. Fixtures still missing a club are passed over until their draw
		// fills them.
		Func<Fixture> nextToPlay = () => fixtures.Where(f => !f._played && f._homeTeam != null && f._awayTeam != null).OrderBy(f => f._matchDate).FirstOrDefault();
		for (Fixture next = nextToPlay(); next != null; next = nextToPlay())
		{
			// The date moves to the match day first, so each result is reported on the day it was
			// played, as in the loop.
			DateManager.SetDate(next._matchDate);
			(next._homeScore, next._awayScore) = score(next);
			next._played = true;
			CompetitionManager.ReportMatchResult(next);
		}
		// Every fixture picked must end played. A round whose clubs never got drawn fails here,
		// and the message names the competition and round.
		Assert.All(fixtures, f => Assert.True(f._played, f._compID + " round " + f._round));
	}

	// `club` wins its matches; the others go the home side's way, but a second leg is drawn, so the first leg decides
	static (byte, byte) ClubWins(Fixture fixture, Club club, byte goals)
	{
		if (fixture._homeTeam == club)
			return (goals, 0);
		if (fixture._awayTeam == club)
			return (0, goals);
		// A fixture with _replay >= 0 is taken as a second leg and drawn 0-0, so a first-leg 1-0
		// home win settles the tie 1-0 on aggregate.
		return fixture._replay >= 0 ? ((byte)0, (byte)0) : ((byte)1, (byte)0);
	}

	// The rewards waiting to come up
	static List<Reward.RewardType> TakeRewards()
	{
		List<Reward.RewardType> rewards = new List<Reward.RewardType>();
		// Each reward is removed as it is taken, so afterwards no reward is waiting to come up.
		for (Reward reward = RewardsList.GetNextEntry(); reward != null; reward = RewardsList.GetNextEntry())
		{
			rewards.Add(reward.rewardtype);
			RewardsList.RemoveEntry(reward);
		}
		return rewards;
	}

	[Fact]
	public void TheLastLeagueResultCrownsTheUsersClubAndDrawsThePlayoffsOfTheNextFour()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.England && c.GetTier(false) == 2);
		League league = myClub.GetCurrentLeague();
		Fixture lastMatch = FixtureManager.GetAllFixturesForCompetition(league._compID).Where(f => f._homeTeam == myClub || f._awayTeam == myClub).OrderBy(f => f._matchDate).Last();

		// the user's club wins by three, and of the others the lower ClubID wins; the user's last match comes last
		ReportResults(f => f._compID == league._compID && f != lastMatch, f => f._homeTeam == myClub || f._awayTeam == myClub ? ClubWins(f, myClub, 3)
			: f._homeTeam.ClubID < f._awayTeam.ClubID ? ((byte)1, (byte)0) : ((byte)0, (byte)1));
		// Before the league's last result, the playoff fixtures exist but none has its clubs
		// drawn.
		Assert.False(league.AllPlayed());
		Assert.Empty(FixtureManager.GetAllFixturesForCompetition(league._playoffID).Where(f => f._homeTeam != null));
		DateManager.SetDate(lastMatch._matchDate);
		TestGame.PlayMatch(lastMatch);

		List<Club> table = league.GetLeagueTable();
		Assert.True(league.AllPlayed());
		// The user's club won every match, and among the others the lower ClubID always won, so
		// the table is strict. The user's club is first, then the rest in ClubID order.
		Assert.Equal(new[] { myClub }.Concat(table.Where(c => c != myClub).OrderBy(c => c.ClubID)), table);
		Assert.Equal(Enumerable.Range(1, table.Count), table.Select(c => (int)c.GetCurrentRank()));
		Assert.Equal((int)Newspaper.NewsPaperHeadline.TeamwinsLeague, User.PendingNewsPaperHeadline);
		List<Reward.RewardType> rewards = TakeRewards();
		Assert.Contains(Reward.RewardType.WinLeague, rewards);
		Assert.Contains(Reward.RewardType.Promotion, rewards);

		// the semi-finals, over two legs: sixth against third, fifth against fourth; the final between their winners
		List<Fixture> playoffs = FixtureManager.GetAllFixturesForCompetition(league._playoffID).OrderBy(f => f._matchDate).ToList();
		// Playoff fixtures are in date order. The first four are the semi-final legs: sixth at
		// home to third and fifth at home to fourth, then the return legs reversed. table is
		// 0-based, so table[2] is third.
		Assert.Equal(new[] { table[5], table[4], table[2], table[3] }, playoffs.Take(4).Select(f => f._homeTeam));
		Assert.Equal(new[] { table[2], table[3], table[5], table[4] }, playoffs.Take(4).Select(f => f._awayTeam));
		// Second legs go 2-0 to the home side and first legs 1-0, so the club placed higher goes
		// through on aggregate. For example, sixth beats third 1-0 away from third's ground, then
		// third wins 2-0 at home, so third goes through 2-1. That is why the final pairs table[2]
		// with table[3].
		ReportResults(f => f._compID == league._playoffID && f._round == 1, f => f._replay >= 0 ? ((byte)2, (byte)0) : ((byte)1, (byte)0));
		Assert.Equal(table[2], playoffs[4]._homeTeam);
		Assert.Equal(table[3], playoffs[4]._awayTeam);
	}

	[Fact]
	public void TheUserWhoWinsEveryMatchOfTheMonthIsItsManagerOfTheMonth()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.England && c.GetTier(false) == 2);
		League league = myClub.GetCurrentLeague();
		DateTime monthEnd = new DateTime(2019, 8, 31);
		// the user's club wins its August matches, the others draw theirs
		ReportResults(f => f._compID == league._compID && f._matchDate <= monthEnd, f => f._homeTeam == myClub || f._awayTeam == myClub ? ClubWins(f, myClub, 1) : ((byte)0, (byte)0));
		DateManager.SetDate(monthEnd);
		// Mail is cleared so the mail found afterwards was raised by this month's end.
		MailManager.HardReset();

		// the month's last day ends
		GameController.Instance.Advance();
		// RunUntil gives up after 60 frames and returns false, so an advance that never ends fails
		// here.
		Assert.True(Engine.RunUntil(() => !GameController.Instance.IsAdvancing(), 60));

		Assert.True(MailManager.DoesMailExist(Mail.MailType.ManagerOfTheMonth));
		// its reward comes up first in the hub
		Assert.True(PanelManager.Instance.GetRewardsPopUp().IsActive());
		Assert.Equal("RewardManagerOfTheMonth", PanelManager.Instance.GetRewardsPopUp().titleText.text);
	}

	[Fact]
	public void TheUsersCupRunIsDrawnByMailAndEndsWithTheCupItsPrizeMoneyAndItsReward()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.England && c.GetTier(false) == 1);
		CupData cup = CompetitionManager.Cups.First(c => c._country == Country.England && c._tier == 1);
		List<Fixture> fixtures = FixtureManager.GetAllFixturesForCompetition(cup._compID);
		int rounds = fixtures.Max(f => f._round);
		// Income is taken before the run, so the assertion measures only this cup's prize money.
		int income = myClub._financeController._twCompetitionIncome;
		MailManager.HardReset();

		ReportResults(f => f._compID == cup._compID, f => ClubWins(f, myClub, 1));

		Assert.Same(myClub, cup.GetCupWinner());
		// a mail for each round the club is drawn into once in the cup (the first round is drawn with the fixtures), the
		// last for the final
		int firstRound = fixtures.Where(f => f._homeTeam == myClub || f._awayTeam == myClub).Min(f => f._round);
		List<Mail> draws = MailManager.GetMail(false).FindAll(m => m._mailType == Mail.MailType.CupDraw || m._mailType == Mail.MailType.CupDrawFinal);
		// The club gets a mail for each round from the one it entered (but never before round 2)
		// through the final. For example, with 6 rounds and an entry in round 3, that is rounds 3
		// to 6, so 4 mails. With an entry in round 1, round 1 is drawn with the fixtures, leaving
		// rounds 2 to 6, so 5 mails.
		Assert.Equal(rounds - Math.Max(firstRound, 2) + 1, draws.Count);
		Assert.Equal(Mail.MailType.CupDrawFinal, draws.Last()._mailType);
		// the winner's prize money, 1.8 million for the final alone
		Assert.True(myClub._financeController._twCompetitionIncome - income > 1800000);
		Assert.Contains(User.trophiesWon, t => t.competitionID == cup._compID && t.year == DateManager.GetDate().Year);
		Assert.Equal(Reward.RewardType.WinMajorCup, RewardsList.GetNextEntry().rewardtype);
	}

	[Fact]
	public void TheUserLiftsTheChampionsLeagueThroughItsQualifiersGroupsAndKnockoutsWhileTheEuropaLeagueIsPlayedBeside()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.England && c.GetTier(false) == 1 && c._lastSeasonRank == 1);

		// Both European competitions go through one date-ordered pass, so clubs knocked out of the
		// qualifiers reach the Europa League before its draws need them.
		ReportResults(f => f._compID == "UEFA_1" || f._compID == "UEFA_2", f => ClubWins(f, myClub, 3));

		// eight groups of four clubs each, the user's among them, then the user through to the knockouts
		CupEntry[][] groups = Enumerable.Range(0, 8).Select(CompetitionManager.GetChampionsLeagueGroup).ToArray();
		Assert.All(groups, g => Assert.Equal(4, g.Count(e => e != null)));
		// 8 groups of 4 with 32 distinct clubs means no club sits in two groups.
		Assert.Equal(32, groups.SelectMany(g => g).Select(e => e._club).Distinct().Count());
		Assert.Contains(myClub, groups.SelectMany(g => g).Select(e => e._club));
		Assert.True(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.ChampLeagueKnockOutQual));
		Assert.Equal(myClub.ClubID, User.champsWinner);
		Assert.Contains(User.trophiesWon, t => t.competitionID == "UEFA_1");
		List<Reward.RewardType> rewards = TakeRewards();
		Assert.Contains(Reward.RewardType.WinChampionsLeague, rewards);
		// the Europa League took the clubs knocked out of the qualifiers, and has its winner
		Fixture europaFinal = FixtureManager.GetAllFixturesForCompetition("UEFA_2").OrderBy(f => f._matchDate).Last();
		Assert.Equal(europaFinal.GetWinner().ClubID, User.uefaWinner);
		// Every Europa League group slot is filled.
		Assert.All(Enumerable.Range(0, 8).Select(CompetitionManager.GetEuropaLeagueGroup), g => Assert.DoesNotContain(null, g));
	}

	[Fact]
	public void AFriendlyPickedFromTheBoardsOfferIsSetForThePreSeasonSaturdayUnlessTheCoinsRunShort()
	{
		Club myClub = TestGame.StartCareer(c => c.GetTier(false) > 1);
		FriendlyTeamSelect offer = Panel<FriendlyTeamSelect>();
		// the world's biggest clubs have under 2.5 million fans: two grow, into the bands whose friendlies cost coins
		List<Club> biggest = DataManager.Instance.Clubs.Where(c => c != myClub).OrderByDescending(c => c.Fanbase).Take(2).ToList();
		// 4 million and 3 million put these two clubs into the two fee bands that cost coins.
		biggest[0].Fanbase = 4000000;
		biggest[1].Fanbase = 3000000;
		// nothing in the game raises the board's offer of a friendly
		ShowTicker(myClub, TickerTapeEntry.TickerTapePanelType.FriendlyGameSelect, null, I2.Loc.ScriptLocalization.ButtonOkay);
		PanelManager.Instance.GetTickerTapePopUp().OnAccept(0);
		Engine.RunFrames(30);

		Assert.True(offer.IsActive());
		// a club of each fee band: the biggest clubs cost 5000 coins, the big ones 3000, the rest nothing
		Assert.Equal(new[] { "5000", "3000", "0" }, offer.teams.Select(t => t.cost.text));
		// With no coins, the 5000-coin club can't be afforded.
		Assert.Equal(0, User.GetCoinBalance());
		int friendlies = FixtureManager.GetAllFixturesForCompetition("F").Count;

		offer.teams[0].OnSelectTeam();
		Engine.RunFrames(30);
		PurchaseCoinsPopUp coins = PanelManager.Instance.GetPurchaseCoinsPanel();
		Assert.True(coins.IsActive());
		Assert.Equal("NOTENOUGHCOINS", coins.titleText.text);
		// A refused pick adds no friendly.
		Assert.Equal(friendlies, FixtureManager.GetAllFixturesForCompetition("F").Count);
		coins.Dismiss();
		Engine.RunFrames(30);

		offer.teams[2].OnSelectTeam();
		Engine.RunFrames(30);
		Fixture friendly = FixtureManager.GetAllFixturesForCompetition("F").Last();
		Assert.Equal(friendlies + 1, FixtureManager.GetAllFixturesForCompetition("F").Count);
		Assert.Same(myClub, friendly._homeTeam);
		Assert.Equal(offer.teams[2].teamName.text, friendly._awayTeam.ClubName);
		Assert.Equal(DayOfWeek.Saturday, friendly._matchDate.DayOfWeek);
		// in the pre-season, before the club's first league match
		Assert.InRange(friendly._matchDate, DateManager.GetDate(), FixtureManager.GetAllFixturesForCompetition(myClub.GetCurrentLeague()._compID).Min(f => f._matchDate));
		Assert.False(offer.IsActive());
	}

	[Fact]
	public void AtTheSeasonsEndTheTopClubsGoUpTheBottomOnesDropOutAndClubsFromBelowTakeTheirPlaces()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.Brazil && c.GetTier(false) == 2);
		League league = myClub.GetCurrentLeague();
		ReportResults(f => f._compID == league._compID, f => f._homeTeam == myClub || f._awayTeam == myClub ? ClubWins(f, myClub, 1)
			: f._homeTeam.ClubID < f._awayTeam.ClubID ? ((byte)1, (byte)0) : ((byte)0, (byte)1));
		List<Club> table = league.GetLeagueTable();
		List<Club> belowTheLeague = DataManager.Instance.Clubs.FindAll(c => c.Country == Country.Brazil && c.GetTier(false) == 3);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			league.HandlePromotionRelegation();
			// a club already at the top can't go higher
			myClub.Promote(1);
		}
		finally
		{
			// Restored in finally, so a throwing call can't leave later output written into the
			// log.
			Console.SetOut(console);
		}

		// With 20 clubs, for example, places 1 to 4 go up to tier 1, 5 to 18 stay, and 19 and 20
		// drop to tier 3.
		Assert.All(table.Take(4), c => Assert.Equal(1, c.GetTier(false)));
		Assert.All(table.Skip(4).Take(table.Count - 6), c => Assert.Equal(2, c.GetTier(false)));
		Assert.All(table.Skip(table.Count - 2), c => Assert.Equal(3, c.GetTier(false)));
		Assert.Equal(2, belowTheLeague.Count(c => c.GetTier(false) == 2));
		// The refused Promote(1) on a club already in tier 1 doesn't count, so only the season's
		// own promotion is recorded.
		Assert.Equal(1, User._promotions);
		Assert.Contains("cannot promote already in top tier", log.ToString());
	}

	[Fact]
	public void TheSeasonAwardsGoThroughTheUsersCountryThenEachOtherCountryWithLeagues()
	{
		TestGame.StartCareer(c => c.Country == Country.Scotland && c.GetTier(false) == 1);
		SeasonAwardsPanel awards = Panel<SeasonAwardsPanel>();
		List<Competition> competitions = CompetitionManager.Leagues.Cast<Competition>().Concat(CompetitionManager.Cups).ToList();
		// the country whose competitions the page's rows name (some share their names with other countries')
		Func<Country> pageCountry = () =>
		{
			List<string> titles = awards.competitions.Where(row => row.gameObject.activeSelf).Select(row => TestGame.TextOf(row, "_titleText")).ToList();
			// Shared names make a single title ambiguous, so the country matching the most of the
			// page's titles is taken.
			return competitions.Where(c => titles.Contains(CompetitionManager.GetCompetitionName(c._compID))).GroupBy(c => c._country).OrderByDescending(g => g.Count()).First().Key;
		};

		// as the loop's weekly update does once the season's last match is played; the hub shows what is pending
		PanelManager.Instance.ShowAwardsPanel(false);
		TickerTapeList.ShowNextMessage();
		Engine.RunFrames(30);
		Assert.True(awards.IsActive());
		Assert.Equal(CompetitionManager.GetCompetitionName("UEFA_1"), TestGame.TextOf(awards.competitions[0], "_titleText"));
		// The first page is the European one, not a country's, so it is passed before pages are
		// recorded.
		awards.OnNext();
		Engine.RunFrames(30);
		List<Country> pages = new List<Country>();
		// The 30-page bound stops a panel that never closes from hanging the test. It then fails
		// on the page list instead.
		for (int i = 0; i < 30 && awards.IsActive(); i++)
		{
			pages.Add(pageCountry());
			awards.OnNext();
			Engine.RunFrames(30);
		}

		List<Country> others = Enumerable.Range(0, (int)Country.Max).Select(i => (Country)i)
			.Where(c => c != Country.Scotland && CompetitionManager.GetLeagueCountForCountry(c) > 0).ToList();
		Assert.Equal(13, others.Count);
		// The expected order is Scotland, then the other league countries in enum order, with
		// England taking three pages. That makes 1 + 12 + 3 = 16 pages.
		Assert.Equal(new[] { Country.Scotland }.Concat(others.SelectMany(c => c == Country.England ? new[] { c, c, c } : new[] { c })), pages);
		Assert.False(awards.IsActive());
		Assert.False(SeasonAwardsPanel.inAwards);
	}

	[Fact]
	public void ACupWonGoesIntoTheTrophyCabinetWithItsYearAndItsTrophyIsClaimed()
	{
		Club myClub = TestGame.StartCareer(c => c.Country == Country.England && c.GetTier(false) == 1);
		CupData cup = CompetitionManager.Cups.First(c => c._country == Country.England && c._tier == 1);
		ReportResults(f => f._compID == cup._compID, f => ClubWins(f, myClub, 1));
		int year = DateManager.GetDate().Year;

		// the rewards come up in the hub: the cup's coins, then its trophy
		TickerTapeList.ShowNextMessage();
		Engine.RunFrames(30);
		PanelManager.Instance.GetRewardsPopUp().OnClaimReward();
		Engine.RunFrames(30);
		BadgeAchievementRewardPopUp trophy = PanelManager.Instance.GetBadgeAchievementRewardsPopUp();
		Assert.True(trophy.IsActive());
		Assert.Equal(CompetitionManager.GetCompetitionName(cup._compID), trophy.trophyName.text);
		trophy.OnClaimReward();
		Engine.RunFrames(30);
		Assert.False(trophy.IsActive());

		TrophyCabinetPanel cabinet = Panel<TrophyCabinetPanel>();
		cabinet.BringIn();
		Engine.RunFrames(30);
		TrophyCabinetEntry[] shelves = cabinet.trophiesContainer.GetComponentsInChildren<TrophyCabinetEntry>();
		// England's leagues and cups, and the European cups
		Assert.Equal(CompetitionManager.GetLeagueCountForCountry(Country.England) + CompetitionManager.GetCupCountForCountry(Country.England) + 2, shelves.Length);
		// Only the cup just won shows a year. Every other shelf is empty.
		Assert.Equal(new[] { year.ToString() }, shelves.Select(s => TestGame.TextOf(s, "_yearsText")).Where(t => t != string.Empty));
		Assert.Equal(year.ToString(), TestGame.TextOf(shelves.Single(s => TestGame.TextOf(s, "_nameText") == CompetitionManager.GetCompetitionName(cup._compID)), "_yearsText"));

		// The next country in the cabinet is France, where the user has won nothing.
		cabinet.CountryChanged(1);
		Engine.RunFrames(1);
		shelves = cabinet.trophiesContainer.GetComponentsInChildren<TrophyCabinetEntry>();
		Assert.Equal(CompetitionManager.GetLeagueCountForCountry(Country.France) + CompetitionManager.GetCupCountForCountry(Country.France) + 2, shelves.Length);
		Assert.All(shelves, s => Assert.Empty(TestGame.TextOf(s, "_yearsText")));
	}

	[Fact]
	public void AnotherCountrysLeagueIsBrowsedForItsResultsAndItsTopScorers()
	{
		TestGame.StartCareer(c => c.Country == Country.England && c.GetTier(false) == 1);
		League league = CompetitionManager.GetLeague(Country.Spain, 2);
		List<Fixture> fixtures = FixtureManager.GetAllFixturesForCompetition(league._compID);
		DateTime day = fixtures.Min(f => f._matchDate);
		DateManager.SetDate(day);
		fixtures.FindAll(f => f._matchDate == day).ForEach(TestGame.PlayMatch);

		FixturesResultsDisplay_Panel results = Panel<FixturesResultsDisplay_Panel>();
		results.BringIn();
		Engine.RunFrames(30);
		results._fixturesResults.SetCountry(Country.Spain);
		results._fixturesResults.SetTier(2);
		FixtureResultEntry[] rows = results.GetComponentsInChildren<FixtureResultEntry>();
		// Rows follow the day's fixtures in the order they were stored.
		Assert.Equal(fixtures.FindAll(f => f._matchDate == day).Select(f => f._homeTeam.ClubName + " " + f._homeScore + " - " + f._awayScore), rows.Select(r => r._homeTeam.text + " " + r._score.text));

		PlayerStatsPanel stats = Panel<PlayerStatsPanel>();
		stats.BringIn();
		Engine.RunFrames(30);
		stats._countryDropdown.value = stats._countryDropdown.options.FindIndex(o => o.text == CompetitionManager.GetCountryName(Country.Spain));
		stats.CountryChanged(true);
		// Index 1 is the second tier, the league fetched above.
		stats._tierSelect.value = 1;
		stats._statSelect.value = (int)PlayerStatsPanel.StatType.Goals;
		stats.NeedsUpdate();
		Engine.RunFrames(1);

		PlayerStatsEntry[] scorers = stats._playerList.GetComponentsInChildren<PlayerStatsEntry>(true);
		List<Player> players = league.GetLeaguePlayers();
		Assert.Equal(20, scorers.Length);
		Assert.Equal(players.Max(p => p.GetSeasonStats()._goals).ToString(), scorers[0]._goals.text);
		// Scorers are listed by goals, highest first.
		Assert.Equal(scorers.Select(r => int.Parse(r._goals.text)).OrderByDescending(g => g), scorers.Select(r => int.Parse(r._goals.text)));
		Assert.All(scorers, r => Assert.Contains(r._club.text, league.GetLeagueTable().Select(c => c.ClubName)));
		Assert.Equal(league.Name(), stats.currentCompetitionText.text);

		scorers[0].OnSelectPlayer();
		Engine.RunFrames(30);
		PlayerInfo_Panel card = (PlayerInfo_Panel)PanelManager.Instance.GetPanelByName("Player Info");
		Assert.True(card.IsActive());
		Assert.Equal(scorers[0]._playerName.text, card._player.PlayerName);
	}

	static void LastPlayedYesterday()
	{
		// The date is written in the culture the game reads back, and set a day back so the
		// relaunch counts as a new day.
		PlayerPrefs.SetString("LastLogOn", DateTime.Now.AddDays(-1).ToString(DataManager.DateCulture));
	}

	[Fact]
	public void TheDailyBonusIsPaidOnceADayFirstWithTheBoardsMessageThenAsARewardToClaim()
	{
		TestGame.StartCareer(c => true);
		int coins = User.GetCoinBalance();

		// the next day the board pays the first bonus, with a message whose text is the game's term
		LastPlayedYesterday();
		TestGame.Relaunch();
		// The first bonus, 400 coins, is paid on launch before its message is read.
		Assert.Equal(coins + 400, User.GetCoinBalance());
		ReadTickersUntil("DailyBonus");
		TestGame.ClosePopUps();
		Save();

		// again the same day: nothing
		TestGame.Relaunch();
		Assert.Equal(coins + 400, User.GetCoinBalance());
		Assert.False(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.DailyBonus));
		Assert.False(PanelManager.Instance.GetRewardsPopUp().IsActive());

		// the day after, a reward to claim
		LastPlayedYesterday();
		TestGame.Relaunch();
		RewardsPopUp reward = PanelManager.Instance.GetRewardsPopUp();
		Assert.True(reward.IsActive());
		Assert.Equal("RewardDaily", reward.titleText.text);
		// The second bonus waits unpaid until claimed, then adds another 400, giving 800 in all.
		Assert.Equal(coins + 400, User.GetCoinBalance());
		reward.OnClaimReward();
		Engine.RunFrames(30);
		Assert.Equal(coins + 800, User.GetCoinBalance());
		Assert.False(reward.IsActive());
	}

	[Fact]
	public void RewardsWaitWhileTheCalendarRunsAndComeUpOneAtATime()
	{
		TestGame.StartCareer(c => true);
		int coins = User.GetCoinBalance();
		RewardsPopUp popUp = PanelManager.Instance.GetRewardsPopUp();
		// While the calendar runs, new rewards don't pop up.
		CalendarDisplay._isActive = true;
		RewardsList.NewReward(Reward.RewardType.ManagerOfTheMonth, -1);
		RewardsList.NewReward(Reward.RewardType.Promotion, -1);
		Assert.False(popUp.IsActive());
		CalendarDisplay._isActive = false;

		TickerTapeList.ShowNextMessage();
		Engine.RunFrames(30);
		// The reward added last, Promotion, comes up first.
		Assert.Equal("RewardPromotion", popUp.titleText.text);
		TickerTapeList.ShowNextMessage();
		Engine.RunFrames(30);
		// Showing the next message again keeps the same reward up until it is claimed.
		Assert.Equal("RewardPromotion", popUp.titleText.text);
		popUp.OnClaimReward();
		Engine.RunFrames(30);
		Assert.Equal("RewardManagerOfTheMonth", popUp.titleText.text);
		popUp.OnClaimReward();
		Engine.RunFrames(30);

		Assert.False(popUp.IsActive());
		// The two rewards together pay 1000 coins.
		Assert.Equal(coins + 750 + 250, User.GetCoinBalance());
	}

	// The user's achievements panel: its entries as the game left them
	static AchievementEntry[] Achievements()
	{
		AchievementPanel panel = Panel<AchievementPanel>();
		panel.BringIn();
		Engine.RunFrames(30);
		return panel._achievementList.GetComponentsInChildren<AchievementEntry>(true);
	}

	[Fact]
	public void AnAchievementUnlockedInPlayIsCompletedItsRewardClaimedOnceAndItStaysKnownAfterARelaunch()
	{
		TestGame.StartCareer(c => true);
		IEnumerable<AchievementManager.Achievement> all = Enumerable.Range(0, (int)AchievementManager.Achievement.NumAchievements).Select(i => (AchievementManager.Achievement)i);
		AchievementManager.Achievement achievement = all.First(a => AchievementManager.Instance.GetAchievementRewardType(a) == AchievementManager.AchievementRewardType.Coins);
		AchievementManager.Achievement locked = all.First(a => AchievementManager.Instance.GetAchievementRewardType(a) == AchievementManager.AchievementRewardType.Tactical);
		int reward = (int)AchievementManager.Instance.GetAchievementRewardAmount(achievement);
		int coins = User.GetCoinBalance();

		// the game unlocks it in play
		AchievementManager.Instance.UnlockAchievement(achievement);
		AchievementEntry[] entries = Achievements();
		Assert.Equal((int)AchievementManager.Achievement.NumAchievements, entries.Length);
		AchievementEntry entry = entries[(int)achievement];

		// one not unlocked can't be claimed
		Assert.False(entries[(int)locked].rewardButton.interactable);
		// Pressing claim on a locked achievement gives nothing.
		entries[(int)locked].OnRewardClaimed();
		Assert.False(User.achievementAwardGiven[(int)locked]);

		Assert.True(entry.AchievementCompleted());
		Assert.True(entry.rewardButton.interactable);
		entry.OnRewardClaimed();
		// The second press pays nothing more.
		entry.OnRewardClaimed();
		Assert.Equal(coins + reward, User.GetCoinBalance());
		Assert.False(entry.rewardButton.interactable);

		// the badge pop-up names it
		TickerTapeList.ShowNextMessage();
		Engine.RunFrames(30);
		BadgeAchievementRewardPopUp badge = PanelManager.Instance.GetBadgeAchievementRewardsPopUp();
		Assert.True(badge.IsActive());
		Assert.Equal(AchievementManager.Instance.GetAchievementWonString(achievement), badge.title.text);
		badge.OnClaimReward();
		Engine.RunFrames(30);
		// Claiming from the badge pop-up pays nothing more, because the reward was already paid
		// from the entry.
		Assert.Equal(coins + reward, User.GetCoinBalance());

		// saved and started again: the unlock is known, its reward paid
		Save();
		TestGame.Relaunch();
		entry = Achievements()[(int)achievement];
		Assert.True(entry.AchievementCompleted());
		Assert.False(entry.rewardButton.interactable);
		entry.OnRewardClaimed();
		Assert.Equal(coins + reward, User.GetCoinBalance());
	}

	[Fact]
	public void TheBoardsAdviceToBuyCoinsOpensTheCoinPacksAndARestoreGivesNothingUnpaid()
	{
		Club myClub = TestGame.StartCareer(c => true);
		PurchaseCoinsPopUp coins = PanelManager.Instance.GetPurchaseCoinsPanel();
		PanelManager.Instance.ShowBuyCoinsPanel();
		Engine.RunFrames(30);
		Assert.Equal("PURCHASECOINS", coins.titleText.text);
		coins.Dismiss();
		Engine.RunFrames(30);

		// nothing in the game raises the board's advice
		ShowTicker(myClub, TickerTapeEntry.TickerTapePanelType.BoardBuyCoins, null, I2.Loc.ScriptLocalization.ButtonOkay);
		TickerTapePopUp ticker = PanelManager.Instance.GetTickerTapePopUp();
		ticker.OnAccept(0);
		Engine.RunFrames(30);
		Assert.True(coins.IsActive());
		Assert.Equal("NOTENOUGHCOINS", coins.titleText.text);
		// the advice doesn't come back when the pop-up closes
		Assert.False(ticker.IsActive());
		Assert.False(TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.BoardBuyCoins));

		coins.RestorePurchases();
		Engine.RunFrames(30);
		// A restore with no purchases adds no coins.
		Assert.Equal(0, User.GetCoinBalance());
	}

	[Fact]
	public void TheLanguageCountryAndAudioChosenInTheSettingsTakeEffectAndAreKept()
	{
		TestGame.StartCareer(c => true);
		PlayerStatsPanel stats = Panel<PlayerStatsPanel>();
		stats.BringIn();
		Engine.RunFrames(30);
		Assert.NotEmpty(stats._statSelect.options);
		SettingsPanel settings = Panel<SettingsPanel>();
		settings.BringIn();
		Engine.RunFrames(30);
		Assert.True(settings.audioToggle.isOn);

		// By the assertions below, language index 10 is zh-CN and country index 9 is Scotland.
		settings.OnChangeLanguage(10);
		settings.OnChangePrefferedCountry(9);
		settings.audioToggle.isOn = false;
		settings.OnChangeAudio();
		settings.Dismiss();
		Engine.RunFrames(30);

		Assert.Equal("zh-CN", I2.Loc.LocalizationManager.CurrentLanguageCode);
		Assert.Equal("zh-CN", PlayerPrefs.GetString("prefLanguage"));
		// the screens that keep texts drop them, to take them again in the new language
		Assert.Empty(stats._statSelect.options);
		Assert.Equal(Country.Scotland, User._prefCountry);
		Assert.False(SoundManager.Get().m_bSFXEnabled);
		// With SFX off, no sound effect is played and null is returned.
		Assert.Null(SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.buttonclick, false));
		Assert.Equal("Audio OFF", settings.audioText.text);

		// the next launch starts in the language chosen, with the audio off
		Save();
		// a new process starts without a language
		I2.Loc.LocalizationManager.CurrentLanguageCode = string.Empty;
		// The language comes back from the saved preference, not from the process.
		TestGame.Relaunch();
		Assert.Equal("zh-CN", I2.Loc.LocalizationManager.CurrentLanguageCode);
		Assert.False(SoundManager.Get().m_bSFXEnabled);
		Assert.Equal(Country.Scotland, User._prefCountry);
	}

	[Fact]
	public void TheHintsOfferedOnThe31stOfJulyRateTheClub()
	{
		Club myClub = TestGame.StartCareer(c => true);
		DateManager.SetDate(new DateTime(2019, 7, 30));
		TickerTapeList.ClearAllMessages();
		MailManager.GetMail(false).ForEach(m => m._requiresAction = -2);
		PanelManager.Instance.homeScreen.AdvancePressed();
		Assert.True(Engine.RunUntil(() => !CalendarDisplay._isActive, TestGame.MaxFrames));
		// A single advance moves the date from 30 to 31 July.
		Assert.Equal(new DateTime(2019, 7, 31), DateManager.GetDate());

		ReadTickersUntil("Hints");
		PanelManager.Instance.GetTickerTapePopUp().OnAccept(0);
		Engine.RunFrames(30);
		HintsAndTipsPanel hints = PanelManager.Instance.GetHintsAndTipsPanel();
		Assert.True(hints.IsActive());
		string[] kinds = Enum.GetNames(typeof(HintsAndTipsPanel.HintType)).Take((int)HintsAndTipsPanel.HintType.Max).ToArray();
		// Each hint kind up to Max gets a rating key ending in Poor, Okay or Good.
		Assert.All(kinds.Zip(hints.ratingText), pair => Assert.Matches("^Tips" + pair.First + "(Poor|Okay|Good)$", pair.Second.text));

		// the manager's morale, low then high
		myClub.GetStaffMember(StaffType.Manager).Morale = 40;
		// The panel is closed and brought in again so the ratings are read afresh after the morale
		// change.
		hints.Dismiss();
		Engine.RunFrames(30);
		hints.BringIn();
		Engine.RunFrames(30);
		Assert.Equal("TipsManagerMoralePoor", hints.ratingText[(int)HintsAndTipsPanel.HintType.ManagerMorale].text);
		myClub.GetStaffMember(StaffType.Manager).Morale = 80;
		hints.Dismiss();
		Engine.RunFrames(30);
		hints.BringIn();
		Engine.RunFrames(30);
		Assert.Equal("TipsManagerMoraleGood", hints.ratingText[(int)HintsAndTipsPanel.HintType.ManagerMorale].text);
	}

	[Fact]
	public void HelpOpensTheStudiosPagesAndTheRatingPromptIsPutOffOrTurnedOff()
	{
		Club myClub = TestGame.StartCareer(c => true);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			HelpPanel help = Panel<HelpPanel>();
			help.BringIn();
			Engine.RunFrames(30);
			help.OnFaceBook();
			help.OnTwitter();
			help.OnForum();
			help.OnEMail();
			Panel<OptionsPanel>().OnSendEmail();
			// nothing in the game raises the community message
			ShowTicker(myClub, TickerTapeEntry.TickerTapePanelType.CommunityJoin, I2.Loc.ScriptLocalization.ButtonOkay, null);
			// Index 2 is taken as the button that opens the community page.
			PanelManager.Instance.GetTickerTapePopUp().OnAccept(2);
			Engine.RunFrames(30);
		}
		finally
		{
			Console.SetOut(console);
		}
		// Only the lines logged for opened links are compared, in the order they were opened.
		string[] opened = log.ToString().Split(Environment.NewLine).Where(l => l.StartsWith("OpenURL: ")).ToArray();
		Assert.Equal(new[]
		{
			"OpenURL: https://www.facebook.com/examplegamepage/",
			"OpenURL: https://twitter.com/examplegamepage",
			"OpenURL: https://www.gamestudio.example/forum",
			"OpenURL: mailto:info@gamestudio.example?subject=Director 2020 Feedback&body=",
			"OpenURL: mailto:support@studio.example?subject=Director 2018 Feedback&body=",
			"OpenURL: https://community.example/forum"
		}, opened);

		// nothing raises the rating prompt either: later puts it off six months, never turns it off
		DateTime today = DateManager.GetDate();
		ShowTicker(myClub, TickerTapeEntry.TickerTapePanelType.RateApp, I2.Loc.ScriptLocalization.ButtonOkay, null);
		PanelManager.Instance.GetTickerTapePopUp().OnAccept(1);
		// Later stores the date six months on, at midnight, as a string.
		Assert.Equal(today.Date.AddMonths(6).ToString(), PlayerPrefs.GetString("RateAppReminder"));
		Assert.Equal(0, PlayerPrefs.GetInt("RatedApp", 0));
		ShowTicker(myClub, TickerTapeEntry.TickerTapePanelType.RateApp, I2.Loc.ScriptLocalization.ButtonOkay, null);
		// The other button sets RatedApp to 1, which turns the prompt off.
		PanelManager.Instance.GetTickerTapePopUp().OnAccept(2);
		Assert.Equal(1, PlayerPrefs.GetInt("RatedApp", 0));
	}

	[Fact]
	public void TheBackKeyQuitsFromTheHomeScreenButNotWhileAPopUpIsUp()
	{
		Club myClub = TestGame.StartCareer(c => true);
		ShowTicker(myClub, TickerTapeEntry.TickerTapePanelType.Hints, I2.Loc.ScriptLocalization.ButtonOkay, I2.Loc.ScriptLocalization.ViewHints);
		Assert.True(PanelManager.Instance.IsPopUpActive());

		// Escape is the back key. While a pop-up is up, it doesn't request a quit.
		Engine.ReleaseKey(KeyCode.Escape);
		Engine.RunFrames(30);
		Assert.False(Engine.QuitRequested);

		TestGame.ClosePopUps();
		// With the pop-ups closed, back on the home screen quits.
		Engine.ReleaseKey(KeyCode.Escape);
		Engine.RunFrames(30);
		Assert.True(Engine.QuitRequested);
	}
}
