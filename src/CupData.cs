/*
 * Runs a knockout cup as an ordered list of rounds, counting how many ties each round still has to
 * settle and filling in the next round once it is settled. Each played fixture goes through
 * ReportMatchResult. That lowers the round's remaining count, pays prize money through
 * GiveResultAward, or adds a replay fixture for a drawn ReplayOnDraw match. When the count reaches
 * zero, RoundComplete gathers the winners, adds clubs drawn from league tiers, shuffles them and
 * assigns them to the next round's fixtures already held by FixtureManager; after the final it
 * calls CupFinalDecided. Round indexes are expected to run from 1 to the round count, because the
 * final is found by comparing an index with that count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CupData : Competition
{
	/// <summary>
	/// Describes a batch of clubs that joins a round alongside the previous round's winners: clubs
	/// of this country and tier qualify, _count of them are taken, and _rankPref decides which
	/// ones.
	/// </summary>
	public struct Participants
	{
		public int _tier;
		public Country _country;
		public int _count;
		public RankPref _rankPref;

		public Participants(int tier, Country country, int count, RankPref rankPref)
		{
			_tier = tier;
			_country = country;
			_count = count;
			_rankPref = rankPref;
		}
	}

	/// <summary>
	/// Top takes the lowest _lastSeasonRank values first, Bottom the highest first, and Random
	/// takes them in shuffled order.
	/// </summary>
	public enum RankPref { Top, Bottom, Random }

	/// <summary>
	/// In TwoLeg rounds each tie is two fixtures, and the second leg's _replay holds the first
	/// leg's _gameID. In ReplayOnDraw rounds a drawn match spawns a replay whose _replay points
	/// back the same way. Original fixtures carry a negative _replay.
	/// </summary>
	public enum RoundType { OneLeg, TwoLeg, ReplayOnDraw }

	/// <summary>
	/// _matchCount is the number of ties, so a TwoLeg round has twice that many fixtures.
	/// _matchesRemaining counts down as ties are decided and is set back to _matchCount when the
	/// round is drawn.
	/// </summary>
	public class Round
	{
		public int _roundIndex;
		public string _roundName;
		public RoundType _roundType;
		public string[] _participatingLeagues;
		public int _matchCount;
		public int _matchesRemaining;
		public Participants[] _addParticipants;
		public FixtureGenerator.TargetDate[] _targetDates;
	}

	/// <summary>
	/// Lookups go by _roundIndex, but the final is taken as the last element, so rounds must be
	/// added in ascending index order.
	/// </summary>
	private List<Round> _rounds = new List<Round>();

	public CupData(string ID,string displayName,string displayNameShort,Country country,int tier)
	{
		_compID = ID;
		_displayName = displayName;
		_displayNameShort = displayNameShort;
		_country = country;
		_tier = tier;
	}

	public int GetRoundCount()
	{
		return _rounds.Count;
	}

	/// <summary>
	/// Sets every round back to its full tie count, then recounts from FixtureManager for any round
	/// whose first target week has arrived. TwoLeg rounds count only unplayed second legs, because
	/// a tie finishes on its second leg; for example, 8 ties with 3 second legs played gives 5.
	/// Every round needs at least one target date.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i < _rounds.Count; i++)
		{
			_rounds[i]._matchesRemaining = _rounds[i]._matchCount;

			//if already started, count number to be played
			if(DateManager.GetFixtureWeek() >= _rounds[i]._targetDates[0].targetWeek)
			{
				switch(_rounds[i]._roundType)
				{
					case RoundType.OneLeg:
					_rounds[i]._matchesRemaining = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == _rounds[i]._roundIndex && f._played == false).ToList().Count;
					break;

					case RoundType.ReplayOnDraw:
					_rounds[i]._matchesRemaining = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == _rounds[i]._roundIndex && f._played == false).ToList().Count;
					break;

					case RoundType.TwoLeg:
					_rounds[i]._matchesRemaining = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == _rounds[i]._roundIndex && f._played == false && f._replay >= 0).ToList().Count;
					break;
				}
			}
		}
	}

	/// <summary>
	/// targetDates must be non-empty, because the tie count is read from its first entry. Each date
	/// gets stamped with this round's index, stored as a byte.
	/// </summary>
	public void AddRound(int roundIndex, string roundName, RoundType roundType, string[] participatingLeagues, FixtureGenerator.TargetDate[] targetDates, Participants[] addedParticipants = null)
	{
		Round newRound = new Round();

		newRound._roundName = roundName;
		newRound._roundIndex = roundIndex;
		newRound._roundType = roundType;
		newRound._participatingLeagues = participatingLeagues;
		newRound._addParticipants = addedParticipants;
		newRound._matchCount = targetDates[0].matchCount;

		for(int i = 0; i < targetDates.Length; i++)
		{
			targetDates[i].round = (byte)roundIndex;
		}

		newRound._targetDates = targetDates;
		newRound._matchesRemaining = newRound._matchCount;

		//if already started, count number to be played
		if(DateManager.GetFixtureWeek() >= targetDates[0].targetWeek || (DateManager.GetDate().Month == 6 && DateManager.GetDate().Day < 8))
		{
			switch(roundType)
			{
				case RoundType.OneLeg:
				newRound._matchesRemaining = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == roundIndex && f._played == false).Count;
				break;

				case RoundType.ReplayOnDraw:
				newRound._matchesRemaining = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == roundIndex && f._played == false).Count;
				break;

				case RoundType.TwoLeg:
				// Recounts only when fewer unplayed fixtures remain than there are ties. For
				// example, with 4 ties, all 4 first legs and 2 second legs played, 2 fixtures are
				// unplayed; 2 < 4, so the count becomes the 2 unplayed second legs.
				if(FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == roundIndex && f._played == false).Count < newRound._matchesRemaining)
				{
					newRound._matchesRemaining = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == roundIndex && f._played == false && f._replay >= 0).Count;
				}
				break;
			}
		}

		_rounds.Add(newRound);
	}

	/// <summary>
	/// Returns null when no round has this index.
	/// </summary>
	public Round GetRound(int roundIndex)
	{
		return _rounds.FirstOrDefault(r => r._roundIndex == roundIndex);
	}

	public string GetRoundName(int roundIndex)
	{
		for(int i = 0; i < _rounds.Count; i++)
		{
			if(_rounds[i]._roundIndex == roundIndex)
			{
				return _rounds[i]._roundName;
			}
		}

		// A missing round is logged and an empty name returned, not an exception.
		Debug.LogError("Round of tournament wanted but does not exist: " + _displayName + roundIndex);
		return string.Empty;
	}

	public override void ReportMatchResult(Fixture fixture)
	{
		// The fixture's round must be registered, because thisRound is used without a null check.
		Round thisRound = _rounds.FirstOrDefault(r => r._roundIndex == fixture._round);

		if(thisRound._roundType == RoundType.TwoLeg)
		{
			// Only second legs settle a TwoLeg tie; a first leg changes neither the count nor the
			// prize money.
			if(fixture._replay >= 0)
			{
				thisRound._matchesRemaining--;

				Fixture firstLeg = FixtureManager.GetAllFixtures().Find(fi => fi._gameID == fixture._replay);

				// The second leg's home team was the away side in the first leg, so its total adds
				// the first leg's away score. For example, a first leg of 2-1 and a second leg of
				// 1-1 give 1+1=2 against 1+2=3, so the second leg's away team wins.
				int homeTotal = fixture._homeScore + firstLeg._awayScore;
				int awayTotal = fixture._awayScore + firstLeg._homeScore;

				if(homeTotal == awayTotal)
				{
					homeTotal = fixture._homeScore + firstLeg._awayScore;
					awayTotal = fixture._awayScore + firstLeg._homeScore;
				}

				// When the totals are level neither branch runs, so no award is paid for the tie,
				// although the count has already been lowered.
				if(homeTotal > awayTotal)
				{
					GiveResultAward(fixture,fixture._homeTeam,fixture._awayTeam);
				}	
				else if(awayTotal > homeTotal)
				{
					GiveResultAward(fixture,fixture._awayTeam,fixture._homeTeam);
				}
			}
		}
		else//winner wins - if draw, create a replay
		{
			// A negative _replay marks an original match, not a replay.
			if(fixture._replay < 0)
			{
				if(thisRound._roundType == RoundType.ReplayOnDraw)
				{
					// A level score adds a replay and leaves the count untouched, so the round
					// cannot complete until the replay is reported.
					if(fixture._homeScore == fixture._awayScore)
					{
						// The replay swaps home and away, falls three days later in the same round
						// and competition, and points back to the original through _replay.
						// GoToExtraTime uses that link to let the replay go to extra time.
						Fixture replay = new Fixture();

						replay._fixtureType = FixtureType.DomCup;
						replay._replay = fixture._gameID;
						replay._homeTeam = fixture._awayTeam;
						replay._awayTeam = fixture._homeTeam;
						replay._matchDate = fixture._matchDate.AddDays(3);
						replay._round = fixture._round;
						replay._homeTeamID = replay._homeTeam.ClubID;
						replay._awayTeamID = replay._awayTeam.ClubID;
						replay._played = false;
						replay._compID = fixture._compID;
						replay._dateString = replay._matchDate.ToString("M/d/yyyy");

						FixtureManager.AddFixture(replay);
					}
					else
					{
						thisRound._matchesRemaining--;
						GiveResultAward(fixture,fixture.GetWinner(),fixture.GetLoser());
					}
				}
				else
				{
					thisRound._matchesRemaining--;
					GiveResultAward(fixture,fixture.GetWinner(),fixture.GetLoser());
				}
			}
			else
			{
				// Replays always settle their tie here, awarding GetWinner and GetLoser of the
				// replay itself.
				thisRound._matchesRemaining--;
				GiveResultAward(fixture,fixture.GetWinner(),fixture.GetLoser());
			}
		}

		// The round completes only when the count hits exactly zero. That draws the next round, or
		// decides the cup if this was the final.
		if(thisRound._matchesRemaining == 0)
		{
			RoundComplete(thisRound);
		}
	}

	/// <summary>
	/// Pays prize money only for DomCup fixtures, and pays nothing if either club is null.
	/// </summary>
	public void GiveResultAward(Fixture fixture,Club winner,Club loser)
	{
		//only dom cup granting money
		if(fixture._fixtureType == FixtureType.DomCup)
		{
			if(winner == null || loser == null)
			{
				return;
			}

			// The payout depends on how far the fixture's round is from the last round, so indexes
			// must match the round count. For example, in a tier 1 cup of 8 rounds, round 8 pays
			// 1800000 to the winner and 900000 to the loser, round 5 pays the winner 180000, and
			// round 1 falls through to 18000.
			int lastRound = GetRoundCount();

			if(_tier == 1)
			{
				if(fixture._round == lastRound)
				{
					winner._financeController.GrantAwardMoney(1800000);
					loser._financeController.GrantAwardMoney(900000 );
				}
				else if(fixture._round == lastRound-1)
				{
					winner._financeController.GrantAwardMoney(900000 );
					loser._financeController.GrantAwardMoney(450000 );
				}
				else if(fixture._round == lastRound-2)
				{
					winner._financeController.GrantAwardMoney(360000);
				}
				else if(fixture._round == lastRound-3)
				{
					winner._financeController.GrantAwardMoney(180000);
				}
				else if(fixture._round == lastRound-4)
				{
					winner._financeController.GrantAwardMoney(90000);
				}
				else if(fixture._round == lastRound-5)
				{
					winner._financeController.GrantAwardMoney(67500);
				}
				else if(fixture._round == lastRound-6)
				{
					winner._financeController.GrantAwardMoney(27000);
				}
				else
				{
					winner._financeController.GrantAwardMoney(18000);
				}
			}
			else if(_tier == 2)
			{
				if(fixture._round == lastRound)
				{
					winner._financeController.GrantAwardMoney(100000 );
					loser._financeController.GrantAwardMoney(50000 );
				}
				else if(fixture._round == lastRound-1)
				{
					winner._financeController.GrantAwardMoney(25000);
				}
				else if(fixture._round == lastRound-2)
				{
					winner._financeController.GrantAwardMoney(15000);
				}
				else if(fixture._round == lastRound-3)
				{
					winner._financeController.GrantAwardMoney(10000);
				}
				else if(fixture._round == lastRound-4)
				{
					winner._financeController.GrantAwardMoney(7000);
				}
				else
				{
					winner._financeController.GrantAwardMoney(5000);
				}
			}
			else if(_tier == 3)
			{
				if(fixture._round == lastRound)
				{
					winner._financeController.GrantAwardMoney(50000);
					loser._financeController.GrantAwardMoney(25000);
				}
				else if(fixture._round == lastRound-1)
				{
					winner._financeController.GrantAwardMoney(16000);
				}
				else if(fixture._round == lastRound-2)
				{
					winner._financeController.GrantAwardMoney(8000);
				}
				else if(fixture._round == lastRound-3)
				{
					winner._financeController.GrantAwardMoney(7000);
				}
				else if(fixture._round == lastRound-4)
				{
					winner._financeController.GrantAwardMoney(6000);
				}
				else
				{
					winner._financeController.GrantAwardMoney(5000);
				}
			}
			else
			{
				if(fixture._round == lastRound)
				{
					winner._financeController.GrantAwardMoney(25000 );
					loser._financeController.GrantAwardMoney(12500);
				}
				else if(fixture._round == lastRound-1)
				{
					winner._financeController.GrantAwardMoney(10000);
				}
				else if(fixture._round == lastRound-2)
				{
					winner._financeController.GrantAwardMoney(5000);
				}
				else if(fixture._round == lastRound-3)
				{
					winner._financeController.GrantAwardMoney(3000);
				}
				else
				{
					winner._financeController.GrantAwardMoney(1000);
				}
			}
		}
	}

	/// <summary>
	/// Takes the first fixture of the last round in _rounds as the final. It throws if the final is
	/// missing or unplayed, or if it has no winner.
	/// </summary>
	private void CupFinalDecided()
	{
		Fixture final = FixtureManager.GetAllFixturesForCompetition(_compID).FirstOrDefault(f => f._round == _rounds[_rounds.Count - 1]._roundIndex);

		if(final == null || final._played == false)
		{
			throw new System.Exception("Cup finished but unable to find final: " + _compID);
		}

		Club winner = final.GetWinner();

		if(winner == null)
		{
			throw new System.Exception("Cup has no winner: " + _compID);
		}

		// User rewards apply only when a user club exists and it won the final.
		Club player = GameController.Instance.GetMyClub();

		if(player != null)
		{
			bool championIsUser = false;

			if(winner == player)
			{
				championIsUser = true;
			}

			if(championIsUser)
			{
				DataManager.Instance.CurrentUser.IncreaseCupWins(_compID, DateManager.GetDate().Year);

				// Tier 1 gives a larger fanbase and reputation boost and the major-cup reward.
				// Both branches unlock the double if the league was also won, and the treble if
				// the European cup was won as well.
				if(_tier == 1)
				{
					player.AdjustFanbase(100000);
					DataManager.Instance.CurrentUser.AdjustReputation(1.0f);

					RewardsList.NewReward(Reward.RewardType.WinMajorCup, 0);

					if(player.HasWonLeague())
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinLeagueAndCupDouble);

						if(player.HasWonEuropeanCup())
						{
							AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.DoTheTreble);
						}
					}
				}
				else
				{
					player.AdjustFanbase(30000);
					DataManager.Instance.CurrentUser.AdjustReputation(0.5f);

					RewardsList.NewReward(Reward.RewardType.WinMinorCup, 0);

					if(player.HasWonLeague())
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinLeagueAndCupDouble);

						if(player.HasWonEuropeanCup())
						{
							AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.DoTheTreble);
						}
					}
				}

				//play rate if won the CUP!
				PaperPlaneTools.RateBox.Instance.Show();

				// The choice goes by the user club's country. England has achievements for tiers 1
				// to 4; every other listed country has one only for tier 1.
				switch(player.Country)
				{
					case Country.England:
					switch(_tier)
					{
						case 1: AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinEC1); break;
						case 2: AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinEC2); break;
						case 3: AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinEC3); break;
						case 4: AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinEC4); break;
					}
					break;

					case Country.France:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinFC1);
					}
					break;

					case Country.Germany:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinGC1);
					}
					break;

					case Country.Italy:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinIC1);
					}
					break;

					case Country.Spain:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinSC1);
					}
					break;

					case Country.Argentina:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinAC1);
					}
					break;

					case Country.Brazil:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinBC1);
					}
					break;

					case Country.Mexico:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinMC1);
					}
					break;

					case Country.Netherlands:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinNC1);
					}
					break;

					case Country.Portugal:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinPC1);
					}
					break;

					case Country.Russia:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinRC1);
					}
					break;

					case Country.Scotland:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinScoC1);
					}
					break;

					case Country.Turkey:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinTC1);
					}
					break;

					case Country.US:
					if(_tier == 1)
					{
						AchievementManager.Instance.UnlockAchievement( AchievementManager.Achievement.WinUSC1);
					}
					break;
				}
			}
		}
		// Another club's win makes the news only when the user club did not play in the final, the
		// cup belongs to the user's preferred country, and its tier is 1 or 2.
		if(winner != player && final.GetLoser() != player && _country == DataManager.Instance.CurrentUser._prefCountry && _tier < 3)
		{
			Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamWinsCups, winner.ClubID, final._compID);
		}
	}

	public override void CheckForCompetitionMessages(int result, Fixture fixture, int ourRank, Club opponent, int opponentRank)
	{
		Club player = GameController.Instance.GetMyClub();

		// For result -1, a winner is worked out first, from the linked fixture's aggregate when
		// _replay is set and as the user club otherwise. The messages below run only when that
		// winner is the user club.
		if(result == -1)
		{
			Club winner = null;

			Fixture fixtureSecondLeg = null;

			if(fixture._replay >= 0)
			{
				fixtureSecondLeg = FixtureManager.GetAllFixturesForCompetition(fixture._compID).Find(f => f._gameID == fixture._replay);
			}

			if(fixtureSecondLeg != null)
			{
				int homeGoals = fixture._homeScore+fixtureSecondLeg._awayScore;
				int awayGoals = fixture._awayScore+fixtureSecondLeg._homeScore;

				if(homeGoals > awayGoals)
				{
					winner = fixture._awayTeam;
				}
				else if(awayGoals > homeGoals)
				{
					winner = fixture._homeTeam;
				}
				else if(fixture.WentToPenalties())
				{
					winner = player;
				}
				//if same result - look at away goals rule
				else
				{
					homeGoals = fixtureSecondLeg._awayScore;
					awayGoals = fixture._awayScore;

					if(homeGoals > awayGoals)
					{
						winner = fixture._awayTeam;
					}
					else if(awayGoals > homeGoals)
					{
						winner = fixture._homeTeam;
					}
				}
			}
			else
			{
				winner = player;	//we didnt lose - win and draw wont call here
			}

			if(winner == GameController.Instance.GetMyClub())
			{
				// Rank thresholds compare numbers directly; for example, ourRank 3 against
				// opponentRank 15 satisfies 3 < 8 and shows the board message.
				if(ourRank < opponentRank-7)
				{
					PanelManager.Instance.ShowTickerTapeMessage(player, TickerTapeEntry.TickerTapePanelType.BoardDisapointedCupExit,null,I2.Loc.ScriptLocalization.ButtonOkay);
				}

				// A round with one match is treated as the final and a round with two as the
				// semi-final; the low-rank headline is used only when neither applies.
				if(CompetitionManager.GetMatchCount(fixture._compID,fixture._round) == 1)
				{
					Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.CupFinalLoss, opponent.ClubID, fixture._compID);
				}
				else if(CompetitionManager.GetMatchCount(fixture._compID,fixture._round) == 2)
				{
					Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamLosesInSemiFinalOfAnyCup, -1, fixture._compID);
				}
				else if(ourRank < opponentRank - 10)
				{
					Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamLosesCupGameToLowRankedTeam, -1, fixture._compID);
				}
			}
		}
		else if(result == 1)
		{
			// For example, ourRank 20 against opponentRank 5 gives 20 > 12, so the board message
			// is shown.
			if(ourRank > opponentRank + 7)
			{
				PanelManager.Instance.ShowTickerTapeMessage(player, TickerTapeEntry.TickerTapePanelType.BoardDelightedCupWin,null,I2.Loc.ScriptLocalization.ButtonOkay);
			}

			if(CompetitionManager.GetMatchCount(fixture._compID,fixture._round) == 1)
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamWinsCups, player.ClubID, fixture._compID);
			}
		}
		else if(result == 0)
		{
			// Compares tiers including the current season (true); the headline is queued when the
			// opponent's tier number is smaller than the user club's.
			if(opponent.GetTier(true) < player.GetTier(true))
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.GoodCupResult, opponent.ClubID, fixture._compID);
			}
		}
	}

	/// <summary>
	/// Returns null until the final has been played. With no rounds registered, testing any fixture
	/// would index _rounds at -1 and throw.
	/// </summary>
	public Club GetCupWinner()
	{
		Fixture final = FixtureManager.GetAllFixturesForCompetition(_compID).FirstOrDefault(f => f._round == _rounds[_rounds.Count - 1]._roundIndex);

		if(final != null && final._played)
		{
			return final.GetWinner();
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// With a null round, only round 1 is filled, and only from its added participants, since no
	/// winners exist yet. skipChecks leaves out the draw mails.
	/// </summary>
	private void RoundComplete(Round round = null,bool skipChecks = false)
	{
		Round nextRound;
		List<Fixture> fixtures = new List<Fixture>();
		List<Club> participants = new List<Club>();

		if(round == null)
		{
			nextRound = _rounds.FirstOrDefault(r => r._roundIndex == 1);
		}
		else
		{
			// An index equal to the round count marks the final, so the cup is decided there and
			// nothing more is drawn.
			if(round._roundIndex == _rounds.Count)//final
			{
				CupFinalDecided();
				return;
			}

			nextRound = _rounds.FirstOrDefault(r => r._roundIndex == round._roundIndex + 1);

			if(nextRound == null)
			{
				throw new System.Exception("Round of tournament wanted but does not exist: " + _displayName + (round._roundIndex + 1));
			}

			participants = new List<Club>();

			if(round._roundType == RoundType.TwoLeg)
			{
				// Played fixtures of a finished TwoLeg round should be half first legs and half
				// second legs; for example, 8 played fixtures need exactly 4 with _replay set.
				fixtures = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == round._roundIndex && f._played == true).ToList();

				List<Fixture> secondLegs = fixtures.FindAll(f => f._replay >= 0).ToList();

				if(secondLegs.Count != fixtures.Count/2)
				{
					throw new System.Exception("Leg count does not match up in " + _displayName + " round " + round._roundIndex);
				}

				Fixture firstLeg = null;

				int homeAgg = 0;
				int awayAgg = 0;

				for(int i = 0; i < secondLegs.Count; i++)
				{
					firstLeg = fixtures.FirstOrDefault(f => f._gameID == secondLegs[i]._replay);

					if(firstLeg != null)
					{
						// Aggregate from the first leg's side. For example, a first leg of 2-1 and
						// a second leg of 1-1 give home 2+1=3 against away 1+1=2, so the first
						// leg's home team advances. A level aggregate throws.
						homeAgg = firstLeg._homeScore+secondLegs[i]._awayScore;
						awayAgg = firstLeg._awayScore+secondLegs[i]._homeScore;

						if(homeAgg > awayAgg)
						{
							participants.Add(firstLeg._homeTeam);
						}	
						else if(awayAgg > homeAgg)
						{
							participants.Add(firstLeg._awayTeam);
						}
						else
						{
							throw new System.Exception("Winner not decided in a leg of " + _displayName + " round " + round._roundIndex);
						}
					}	
					else
					{
						throw new System.Exception("Corresponding first leg doesn't exist in " + _displayName + " round " + round._roundIndex);
					}
				}
			}
            else if(round._roundType == RoundType.ReplayOnDraw)
            {				
				//drawn matches are skipped, the winner comes from the replay
				fixtures = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == round._roundIndex && f._played == true && f._homeScore != f._awayScore).ToList();

				// A replay that still ended level is filtered out as well, which leaves too few
				// participants for the count check below.
				foreach(Fixture f in fixtures)
				{
					Club winner = f.GetWinner();

					if(winner != null)
					{
						participants.Add(winner);
					}
					else
					{
						throw new System.Exception("A match did not have a winner where a winner was required in " + _displayName + " round " + round._roundIndex);
					}
				}
            }
            else
			{
				fixtures = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == round._roundIndex && f._played == true).ToList();

				foreach(Fixture f in fixtures)
				{
					Club winner = f.GetWinner();

					if(winner != null)
					{
						participants.Add(winner);
					}
					else
					{
						throw new System.Exception("A match did not have a winner where a winner was required in " + _displayName + " round " + round._roundIndex);
					}
				}
			}
		}

		// The next round's fixtures must already exist in FixtureManager; this code only assigns
		// clubs to them.
		fixtures = FixtureManager.GetAllFixturesForCompetition(_compID).FindAll(f => f._round == nextRound._roundIndex).ToList();

		if(nextRound._addParticipants != null)
		{
			List<Club> addedParticipants = new List<Club>();

			for(int i = 0; i < nextRound._addParticipants.Length; i++)
			{
				addedParticipants.Clear();
				// Candidates are clubs of the batch's country and current league tier that are not
				// already in; because participants grows after each batch, later batches cannot
				// pick clubs taken earlier.
				addedParticipants.AddRange(DataManager.Instance.Clubs.FindAll(c => c.Country == nextRound._addParticipants[i]._country && c.GetTier(false) == nextRound._addParticipants[i]._tier && !participants.Contains(c)));

				if(addedParticipants.Count < nextRound._addParticipants[i]._count)
				{
					throw new System.Exception("Not enough clubs to fill out tournament: " + _displayName + " round " + nextRound._roundIndex + " from " + nextRound._addParticipants[i]._country + " tier " + nextRound._addParticipants[i]._tier);
				}
				else
				{
					//sort the potential candidates according to priority
					switch(nextRound._addParticipants[i]._rankPref)
					{
						//bottom teams - make a new list that is simply the bottom teams in league sorted by last shown rank
						case RankPref.Bottom:						
						addedParticipants = addedParticipants.OrderByDescending(c => c._lastSeasonRank).ToList();
						break;

						//top teams - same as bottom, but ascending order
						case RankPref.Top:						
						addedParticipants = addedParticipants.OrderBy(c => c._lastSeasonRank).ToList();
						break;

						//shuffle, then just grab as many as needed
						case RankPref.Random:						
						Utils.Shuffle<Club>(addedParticipants);
						break;
					}

					// Takes the first _count after ordering; for example, _count 2 with Top and
					// ranks 5, 1, 3 takes the clubs ranked 1 and 3.
					participants.AddRange(addedParticipants.GetRange(0,nextRound._addParticipants[i]._count));
				}
			}
		}

		// The shuffle is the random draw; pairs are then formed purely by position in the list.
		Utils.Shuffle<Club>(participants);

		if(nextRound._roundType == RoundType.TwoLeg)
		{
			// A TwoLeg round needs one club per fixture, because each tie has two fixtures and two
			// clubs.
			if(participants.Count != fixtures.Count)
			{
				throw new System.Exception("Incorrect number of participants for " + _displayName + " round " + nextRound._roundIndex);
			}

			// Sorting by date puts the first legs in the first _matchCount slots and the second
			// legs after them. For example, with 4 ties, fixture 0 is club 0 against club 4, and
			// fixture 4 is the reverse, with _replay set to fixture 0's _gameID.
			fixtures = fixtures.OrderBy(f => f._matchDate).ToList();

			for(int i = 0; i < nextRound._matchCount; i++)
			{
				fixtures[i]._replay = -1;
				fixtures[i]._homeTeam = participants[i];
				fixtures[i]._awayTeam = participants[i+nextRound._matchCount];
				fixtures[i]._homeTeamID = fixtures[i]._homeTeam.ClubID;
				fixtures[i]._awayTeamID = fixtures[i]._awayTeam.ClubID;

				fixtures[i+nextRound._matchCount]._replay = fixtures[i]._gameID;
				fixtures[i+nextRound._matchCount]._homeTeam = fixtures[i]._awayTeam;
				fixtures[i+nextRound._matchCount]._awayTeam = fixtures[i]._homeTeam;
				fixtures[i+nextRound._matchCount]._homeTeamID = fixtures[i+nextRound._matchCount]._homeTeam.ClubID;
				fixtures[i+nextRound._matchCount]._awayTeamID = fixtures[i+nextRound._matchCount]._awayTeam.ClubID;
			}
		}
		else
		{
			// A single-match round needs two clubs per fixture, paired as 0 against 1, 2 against
			// 3, and so on.
			if(participants.Count != fixtures.Count*2)
			{
				throw new System.Exception("Incorrect number of participants for " + _displayName + " round " + nextRound._roundIndex + " " + participants.Count + " found");
			}

			for(int i = 0; i < fixtures.Count; i++)
			{
				fixtures[i]._homeTeam = participants[i*2];
				fixtures[i]._homeTeamID = fixtures[i]._homeTeam.ClubID;
				fixtures[i]._awayTeam = participants[i*2+1];
				fixtures[i]._awayTeamID = fixtures[i]._awayTeam.ClubID;
			}
		}

		nextRound._matchesRemaining = nextRound._matchCount;

		if(skipChecks)
		{
			return;
		}
        
		// In a TwoLeg round, the user club appears in both legs, so two mails are queued.
		for(int i = 0; i < fixtures.Count; i++)
		{
			CheckForClubCupDrawMessages(fixtures[i]);
		}
	}

	/// <summary>
	/// Queues a board mail naming the opponent when the user club plays in this fixture, using the
	/// final's mail type when the round equals the round count. Returns true only when a mail was
	/// added.
	/// </summary>
	public bool CheckForClubCupDrawMessages(Fixture newFixture)
	{
		Club player = GameController.Instance.GetMyClub();

		if(player == null)
		{
			return false;
		}

		if(newFixture._homeTeam == player)
		{
			if(newFixture._round == GetRoundCount())
			{
				MailManager.AddMail(Mail.MailType.CupDrawFinal, I2.Loc.ScriptLocalization.The_Board, 7, 1, -2, null, null, newFixture._awayTeam, newFixture._round, newFixture._compID, newFixture._gameID, 0, 0, 0);
			}
			else
			{
				MailManager.AddMail(Mail.MailType.CupDraw, I2.Loc.ScriptLocalization.The_Board, 7, 1, -2, null, null, newFixture._awayTeam, newFixture._round, newFixture._compID, newFixture._gameID, 0, 0, 0);
			}

			return true;
		}
		else if(newFixture._awayTeam == player)
		{
			if(newFixture._round == GetRoundCount())
			{
				MailManager.AddMail(Mail.MailType.CupDrawFinal, I2.Loc.ScriptLocalization.The_Board, 7, 1, -2, null, null, newFixture._homeTeam, newFixture._round, newFixture._compID, newFixture._gameID, 0, 0, 0);
			}
			else
			{
				MailManager.AddMail(Mail.MailType.CupDraw, I2.Loc.ScriptLocalization.The_Board, 7, 1, -2, null, null, newFixture._homeTeam, newFixture._round, newFixture._compID, newFixture._gameID, 0, 0, 0);
			}

			return true;
		}

		return false;
	}

	public override bool GoToExtraTime(Fixture fixture)
	{
		// The fixture's round must be registered, because round is used without a null check.
		Round round = _rounds.FirstOrDefault(r => r._roundIndex == fixture._round);

		if(round._roundType == RoundType.ReplayOnDraw)
		{
			// Only the replay goes to extra time; a drawn original returns false, so
			// ReportMatchResult can create the replay.
			if(fixture._replay >= 0 && fixture._homeScore == fixture._awayScore)
			{
				return true;
			}
		}
		else if(round._roundType == RoundType.TwoLeg)
		{
			// First legs never go to extra time; only second legs are checked against the
			// aggregate.
			if(fixture._replay < 0)
			{
				return false;
			}

			Fixture challenge = FixtureManager.GetAllFixturesForCompetition(fixture._compID).Find(f => f._gameID == fixture._replay);

			// Compares aggregates from the second leg's side; for example, a first leg of 1-0 and
			// a second leg of 1-0 give 1+0 against 0+1, so extra time is played.
			int homeA = fixture._homeScore + challenge._awayScore;

			if(homeA == (fixture._awayScore + challenge._homeScore))
			{
				return true;
			}
		}
		else
		{			
			// OneLeg matches go to extra time on any level score.
			if(fixture._homeScore == fixture._awayScore)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Any tier returns 2 for the final. Other rounds return 1 for tiers below 3 and 0 otherwise.
	/// </summary>
	public override int GetRevenueType(Fixture fixture)
	{
		if(_tier < 3)
		{
			if(fixture._round == _rounds.Count)
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			if(fixture._round == _rounds.Count)
			{
				return 2;
			}
			else
			{
				return 0;
			}
		}
	}
}
