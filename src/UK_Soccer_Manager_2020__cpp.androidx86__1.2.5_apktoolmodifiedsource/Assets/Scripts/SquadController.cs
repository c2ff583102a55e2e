/*
 * Keeps one club's player roster: the registered players, the players it has loaned out, the last
 * match lineup and the match-day squad. Around a match, StoreMatchLineup runs before it and
 * PostMatchUpdate after it. AutoSelectSquad picks the lineup whenever one is needed and tops up a
 * thin squad with youth players through Hire. Transfer-window logic builds a first-string eleven
 * and a reserve eleven from the manager's formation, sets squad statuses, lists unwanted players
 * for sale and opens a PlayerSearchRequest when none is pending. Hire, Loan, RetrieveLoan and
 * ReleasePlayer move players by calling the other club's SquadController, so both clubs' lists and
 * wage bookkeeping change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;

/// <summary>
/// One instance belongs to each club and is bound to it by Initialise. Nearly every method reads
/// the parent club's staff, finances or rating, so Initialise has to run before them.
/// </summary>
public class SquadController
{
	/// <summary>
	/// Set by Initialise. Methods compare it with GameController's club to choose between the
	/// user's branch (mail, achievements, news) and the automatic branch.
	/// </summary>
	private Club _parentClub;

	/// <summary>
	/// The single pending transfer search of this club. SetActiveSearch fills it only when it is
	/// empty, TransferWindowUpdate creates one only when it is null, and ClearActiveSearch empties
	/// it.
	/// </summary>
	private PlayerSearchRequest _activeSearch;

	/// <summary>
	/// Match-day lineup: eleven active slots, with slot 0 for the keeper, plus the reserves.
	/// AutoSelectSquad fills it and sets _initialised, which GetActiveSquadRating checks.
	/// </summary>
	private MatchSquad _matchSquad = new MatchSquad();

	/// <summary>
	/// Fit players left over after AutoSelectSquad has picked the eleven and the bench.
	/// </summary>
	private List<Player> _backupPlayers = new List<Player>();

	/// <summary>
	/// Every player registered here, including players borrowed on loan. Players loaned out are
	/// moved from here to _loanedOut.
	/// </summary>
	private List<Player> _allPlayers = new List<Player>();

	/// <summary>
	/// Players owned by this club but playing elsewhere on loan. The part of their wage the
	/// borrower does not pay is booked through AddLoaneeWage and RemoveLoaneeWage.
	/// </summary>
	private List<Player> _loanedOut = new List<Player>();

	/// <summary>
	/// Snapshots taken by StoreMatchLineup. PostMatchUpdate and the star and worst player lookups
	/// read these lists, not the live match squad.
	/// </summary>
	private List<Player> _lastStartingEleven = new List<Player>();

	private List<Player> _lastStartingSubs = new List<Player>();

	/// <summary>
	/// Wage multipliers for tier changes. ResolveContracts applies the same factors as literals:
	/// 1.25, 1.6, 0.75 and 0.4.
	/// </summary>
	public const float WageAdjustmentOnPromotion = 1.25f;

	public const float WageAdjustmentOnPromotionToTier1 = 1.6f;

	public const float WageAdjustmentOnRelegation = 0.75f;

	public const float WageAdjustmentOnRelegationFromTier1 = 0.4f;

	/// <summary>
	/// Raise factors for automatic renewals in ExtendTopPlayerDeals. One is picked at random, so a
	/// wage of 10000 becomes 12000, 13500 or 15000.
	/// </summary>
	private float[] topPlayerWageIncreases = new float[3]
	{
		1.2f,
		1.35f,
		1.5f
	};

	/// <summary>
	/// Returns the stored list itself. StoreMatchLineup swaps in a new list each time, so a
	/// reference taken earlier keeps the previous eleven.
	/// </summary>
	public List<Player> GetLastStartingEleven()
	{
		return _lastStartingEleven;
	}

	/// <summary>
	/// Returns the live list. StoreMatchLineup refills this same list in place, so a reference
	/// taken earlier sees the new bench.
	/// </summary>
	public List<Player> GetLastStartingSubs()
	{
		return _lastStartingSubs;
	}

	/// <summary>
	/// Must run once the match squad is final and before the match is played. The eleven is copied
	/// with ToList, so later edits to the match squad leave the snapshot alone. Starters get a
	/// start time of zero, which later code reads as having played. Subs keep whatever start time
	/// ClearLastMatchStats leaves.
	/// </summary>
	public void StoreMatchLineup()
	{
		_lastStartingEleven = _matchSquad._activePlayers.ToList();
		_lastStartingSubs.Clear();
		_lastStartingSubs.AddRange(_matchSquad._reserves);
		for (int i = 0; i < _lastStartingEleven.Count; i++)
		{
			_lastStartingEleven[i].ClearLastMatchStats();
			_lastStartingEleven[i]._lastMatchStats._startTime = 0;
		}
		for (int j = 0; j < _lastStartingSubs.Count; j++)
		{
			_lastStartingSubs[j].ClearLastMatchStats();
		}
	}

	/// <summary>
	/// Applies a match's after-effects. It expects StoreMatchLineup to have run before this game,
	/// so that the snapshots and the per-player last-match stats belong to it. Friendly and U23
	/// matches skip availability, ban countdown, the star player award and season stats.
	/// </summary>
	public void PostMatchUpdate(bool friendlyMatch, bool u23Match, int matchDuration)
	{
		if (!friendlyMatch && !u23Match)
		{
			// Each squad member's availability stat is updated and any ban counts down by one
			// match, whether or not the player took part.
			for (int i = 0; i < _allPlayers.Count; i++)
			{
				_allPlayers[i].UpdateAvailabilityStat();
				if (_allPlayers[i].IsSuspended())
				{
					_allPlayers[i].DecrementSuspension();
				}
			}
		}
		if (!friendlyMatch && !u23Match)
		{
			Player bestPlayer = null;
			GetLastMatchStarPlayer(out bestPlayer);
			if (bestPlayer != null)
			{
				bestPlayer.IncrementStarPlayerStat();
			}
		}
		// U23 games affect only the user's club, and only the players the club lists for that
		// match. Each gains 10 sharpness. Keepers lose 10 to 19 fitness and others 90 to 109,
		// because integer Random.Range excludes its upper bound.
		if (u23Match)
		{
			if (_parentClub != GameController.Instance.GetMyClub())
			{
				return;
			}
			List<Player> allPlayersInU23Match = _parentClub.GetAllPlayersInU23Match();
			if (allPlayersInU23Match == null || allPlayersInU23Match.Count <= 0)
			{
				return;
			}
			for (int j = 0; j < allPlayersInU23Match.Count; j++)
			{
				allPlayersInU23Match[j].AdjustMatchSharpness(10);
				if (allPlayersInU23Match[j].GetRole() == PlayerRole.GoalKeeper)
				{
					allPlayersInU23Match[j].DecrementFitness(UnityEngine.Random.Range(10, 20));
				}
				else
				{
					allPlayersInU23Match[j].DecrementFitness(UnityEngine.Random.Range(90, 110));
				}
			}
		}
		else
		{
			// Sharpness grows with time on the pitch at one point per 600 time units, capped at
			// 10. A player on from 0 to 5400 gains 9. With no end time after the start, the match
			// duration is used instead, so a sub entering at 3000 in a 5400 match gains 4. Players
			// whose start time is negative lose 4.
			for (int k = 0; k < _allPlayers.Count; k++)
			{
				// Players without a stats record are left unchanged.
				if (_allPlayers[k]._lastMatchStats == null)
				{
					continue;
				}
				if (_allPlayers[k]._lastMatchStats._startTime >= 0)
				{
					if (_allPlayers[k]._lastMatchStats._endTime > _allPlayers[k]._lastMatchStats._startTime)
					{
						_allPlayers[k].AdjustMatchSharpness(Mathf.Clamp((_allPlayers[k]._lastMatchStats._endTime - _allPlayers[k]._lastMatchStats._startTime) / 600, 0, 10));
					}
					else
					{
						_allPlayers[k].AdjustMatchSharpness(Mathf.Clamp((matchDuration - _allPlayers[k]._lastMatchStats._startTime) / 600, 0, 10));
					}
				}
				else
				{
					_allPlayers[k].AdjustMatchSharpness(-4);
				}
			}
		}
		// In competitive games, season stats are added for starters who played. A ban follows only
		// when this match added a yellow card and the season total then equals 5, 10 or 15. Those
		// totals give bans of 1, 2 and 3 matches.
		for (int l = 0; l < _lastStartingEleven.Count; l++)
		{
			if (_lastStartingEleven[l] != null && _lastStartingEleven[l]._lastMatchStats._startTime >= 0 && !friendlyMatch && !u23Match)
			{
				_lastStartingEleven[l].UpdateSeasonStats();
				if (_lastStartingEleven[l]._lastMatchStats._yellowCards > 0)
				{
					if (_lastStartingEleven[l].GetSeasonStats()._yellowCards == 5)
					{
						_lastStartingEleven[l].SuspendPlayer(1, false, 5);
					}
					else if (_lastStartingEleven[l].GetSeasonStats()._yellowCards == 10)
					{
						_lastStartingEleven[l].SuspendPlayer(2, false, 10);
					}
					else if (_lastStartingEleven[l].GetSeasonStats()._yellowCards == 15)
					{
						_lastStartingEleven[l].SuspendPlayer(3, false, 15);
					}
				}
			}
		}
		// Same rule for the bench. Subs whose start time is negative are skipped.
		for (int m = 0; m < _lastStartingSubs.Count; m++)
		{
			if (_lastStartingSubs[m] != null && _lastStartingSubs[m]._lastMatchStats._startTime >= 0 && !friendlyMatch && !u23Match)
			{
				_lastStartingSubs[m].UpdateSeasonStats();
				if (_lastStartingSubs[m]._lastMatchStats._yellowCards > 0)
				{
					if (_lastStartingSubs[m].GetSeasonStats()._yellowCards == 5)
					{
						_lastStartingSubs[m].SuspendPlayer(1, false, 5);
					}
					else if (_lastStartingSubs[m].GetSeasonStats()._yellowCards == 10)
					{
						_lastStartingSubs[m].SuspendPlayer(2, false, 10);
					}
					else if (_lastStartingSubs[m].GetSeasonStats()._yellowCards == 15)
					{
						_lastStartingSubs[m].SuspendPlayer(3, false, 15);
					}
				}
			}
		}
	}

	/// <summary>
	/// Score taken from the first entry of _matchRating divided by 100, so 725 gives 7.25.
	/// </summary>
	private float GetPlayerMatchPoints(Player player)
	{
		return (float)player._matchRating[0] / 100f;
	}

	/// <summary>
	/// Tie-breaker score in which each goal counts twice and each assist once, so 2 goals and 1
	/// assist give 5.
	/// </summary>
	private int GetPlayerExtraMatchPoints(Player player)
	{
		return player._lastMatchStats._assists + player._lastMatchStats._goals * 2;
	}

	/// <summary>
	/// Picks the highest rated player of the last lineup, looking at starters first and then only
	/// at subs with a start time of zero or more. Equal ratings are settled by the extra points. A
	/// later player must beat, not equal, the current best, so on a full tie the earlier player
	/// wins. Returns the winning score, or -1 with a null player if nobody has stats.
	/// </summary>
	public float GetLastMatchStarPlayer(out Player bestPlayer)
	{
		bestPlayer = null;
		float num = -1f;
		int num2 = 0;
		List<Player> lastStartingEleven = GetLastStartingEleven();
		List<Player> list = GetLastStartingSubs().FindAll((Player p) => p._lastMatchStats._startTime >= 0);
		for (int i = 0; i < lastStartingEleven.Count; i++)
		{
			if (lastStartingEleven[i] != null && lastStartingEleven[i]._lastMatchStats != null)
			{
				float playerMatchPoints = GetPlayerMatchPoints(lastStartingEleven[i]);
				int playerExtraMatchPoints = GetPlayerExtraMatchPoints(lastStartingEleven[i]);
				if (playerMatchPoints > num || (playerMatchPoints == num && playerExtraMatchPoints > num2))
				{
					bestPlayer = lastStartingEleven[i];
					num = playerMatchPoints;
					num2 = playerExtraMatchPoints;
				}
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			if (list[j] != null && list[j]._lastMatchStats != null)
			{
				float playerMatchPoints2 = GetPlayerMatchPoints(list[j]);
				int num3 = GetPlayerExtraMatchPoints(list[j]);
				if (playerMatchPoints2 > num || (playerMatchPoints2 == num && num3 > num2))
				{
					bestPlayer = list[j];
					num = playerMatchPoints2;
					num2 = num3;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Lowest rated starter of the last match; subs are not considered. The -1 start value marks
	/// "not yet set", so the first starter with stats always takes it. Returns -1 and null when no
	/// starter has stats.
	/// </summary>
	public float GetLastMatchWorstPlayer(out Player worstPlayer)
	{
		worstPlayer = null;
		float num = -1f;
		List<Player> lastStartingEleven = GetLastStartingEleven();
		for (int i = 0; i < lastStartingEleven.Count; i++)
		{
			if (lastStartingEleven[i] != null && lastStartingEleven[i]._lastMatchStats != null)
			{
				float playerMatchPoints = GetPlayerMatchPoints(lastStartingEleven[i]);
				if (num < 0f || playerMatchPoints < num)
				{
					worstPlayer = lastStartingEleven[i];
					num = playerMatchPoints;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Mean match sharpness over the whole roster, truncated to an int. It expects at least one
	/// player.
	/// </summary>
	public int GetAverageSquadSharpness()
	{
		float num = 0f;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			num += (float)_allPlayers[i].GetMatchSharpness();
		}
		return (int)(num / (float)_allPlayers.Count);
	}

	/// <summary>
	/// Mean condition over the whole roster, truncated. It expects at least one player.
	/// </summary>
	public int GetAverageSquadCondition()
	{
		float num = 0f;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			num += (float)_allPlayers[i].Condition();
		}
		return (int)(num / (float)_allPlayers.Count);
	}

	/// <summary>
	/// Mean fitness over the whole roster, truncated. It expects at least one player.
	/// </summary>
	public int GetAverageSquadFitness()
	{
		float num = 0f;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			num += _allPlayers[i].Fitness;
		}
		return (int)(num / (float)_allPlayers.Count);
	}

	/// <summary>
	/// Sets the fitness of every uninjured player to the cap of 100; injured players are skipped.
	/// </summary>
	public void BoostSquadFitness()
	{
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (!_allPlayers[i].IsInjured())
			{
				_allPlayers[i].Fitness = 100f;
			}
		}
	}

	/// <summary>
	/// Adds 20 to every player's morale; any cap is applied inside AdjustMorale.
	/// </summary>
	public void BoostSquadMorale()
	{
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			_allPlayers[i].AdjustMorale(20f);
		}
	}

	/// <summary>
	/// Adds the amount to each uninjured player's fitness, capped at 100. For example, 85 plus 30
	/// gives 100.
	/// </summary>
	public void BoostSquadFitnessByAmount(float amount)
	{
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (!_allPlayers[i].IsInjured())
			{
				_allPlayers[i].Fitness = Mathf.Min(_allPlayers[i].Fitness + amount, 100f);
			}
		}
	}

	/// <summary>
	/// Mean morale over non-null players. It returns 0 for an empty roster instead of dividing by
	/// zero.
	/// </summary>
	public float GetSquadMorale()
	{
		float num = 0f;
		int num2 = 0;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i] != null)
			{
				num += _allPlayers[i].Morale;
				num2++;
			}
		}
		if (num2 > 0)
		{
			return num / (float)num2;
		}
		return 0f;
	}

	/// <summary>
	/// Mean fitness over non-null players, with 0 for an empty roster.
	/// </summary>
	public float GetSquadFitness()
	{
		float num = 0f;
		int num2 = 0;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i] != null)
			{
				num += _allPlayers[i].Fitness;
				num2++;
			}
		}
		if (num2 > 0)
		{
			return num / (float)num2;
		}
		return 0f;
	}

	public void MaxSquadMorale()
	{
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i] != null)
			{
				_allPlayers[i].Morale = 100f;
			}
		}
	}

	/// <summary>
	/// Adds the amount to each player's morale with a ceiling of 100 and no floor here.
	/// </summary>
	public void BoostSquadMoraleByAmount(float amount)
	{
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i] != null)
			{
				_allPlayers[i].Morale = Mathf.Min(_allPlayers[i].Morale + amount, 100f);
			}
		}
	}

	/// <summary>
	/// Shifts morale by the gap between the user's rating and this club's rating, then clamps it to
	/// 45..85. With a user rating of 70 and a club rating of 60, each player gains 10: 80 becomes
	/// 85 after the clamp, and 30 becomes 45.
	/// </summary>
	public void AdjustSquadMoraleForAnyClubMode()
	{
		float playerRating = DataManager.Instance.CurrentUser.GetRating();
		float num = playerRating - (float)_parentClub.GetClubRating();
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i] != null)
			{
				_allPlayers[i].Morale = Mathf.Clamp(_allPlayers[i].Morale + num, 45f, 85f);
			}
		}
	}

	/// <summary>
	/// Replaces the whole roster with random players from the pool whose ClubID is 159 and whose
	/// Overall lies within min..max. It then hires them for no fee, with wages scaled around the
	/// club's average wage.
	/// </summary>
	public void RandomizeRoster(int min, int max)
	{
		// The loop runs backwards because ReleasePlayer removes each player from _allPlayers.
		for (int num = _allPlayers.Count - 1; num >= 0; num--)
		{
			ReleasePlayer(_allPlayers[num], false);
		}
		List<Player> list = new List<Player>();
		List<Player> list2 = DataManager.Instance.Players.FindAll((Player p) => p.ClubID == 159 && p.Overall >= (float)min && p.Overall <= (float)max);
		int index = 0;
		float num2 = 0f;
		List<Player> list3 = list2.FindAll((Player p) => p.GetRole() == PlayerRole.GoalKeeper);
		// Integer Random.Range excludes the upper bound, so the draws give 1 keeper, 4 defenders,
		// 4 or 5 midfielders and 2 or 3 forwards. Each count is cut to the number available. Every
		// pick is removed from its pool, so nobody is drawn twice.
		int num3 = UnityEngine.Random.Range(1, 2);
		if (num3 > list3.Count)
		{
			num3 = list3.Count;
		}
		for (int i = 0; i < num3; i++)
		{
			index = UnityEngine.Random.Range(0, list3.Count);
			list.Add(list3[index]);
			num2 += list3[index].Overall;
			list3.RemoveAt(index);
		}
		list3 = list2.FindAll((Player p) => p.GetRole() == PlayerRole.Defender);
		index = 0;
		num3 = UnityEngine.Random.Range(4, 5);
		if (num3 > list3.Count)
		{
			num3 = list3.Count;
		}
		for (int j = 0; j < num3; j++)
		{
			index = UnityEngine.Random.Range(0, list3.Count);
			list.Add(list3[index]);
			num2 += list3[index].Overall;
			list3.RemoveAt(index);
		}
		list3 = list2.FindAll((Player p) => p.GetRole() == PlayerRole.Midfielder);
		index = 0;
		num3 = UnityEngine.Random.Range(4, 6);
		if (num3 > list3.Count)
		{
			num3 = list3.Count;
		}
		for (int k = 0; k < num3; k++)
		{
			index = UnityEngine.Random.Range(0, list3.Count);
			list.Add(list3[index]);
			num2 += list3[index].Overall;
			list3.RemoveAt(index);
		}
		list3 = list2.FindAll((Player p) => p.GetRole() == PlayerRole.Forward);
		index = 0;
		num3 = UnityEngine.Random.Range(2, 4);
		if (num3 > list3.Count)
		{
			num3 = list3.Count;
		}
		for (int l = 0; l < num3; l++)
		{
			index = UnityEngine.Random.Range(0, list3.Count);
			list.Add(list3[index]);
			num2 += list3[index].Overall;
			list3.RemoveAt(index);
		}
		// The wage threshold is the drawn players' mean Overall plus 3, so a mean of 70 gives 73.
		// The division is by the number drawn, so the pool must supply at least one player.
		num2 /= (float)list.Count;
		num2 += 3f;
		for (int m = 0; m < list.Count; m++)
		{
			// Players above the threshold get 1.24 to 1.28 times the average wage, times 1 plus
			// 0.10 to 0.11 per point above, clamped to 0.1..3. A 78 against a threshold of 73 gets
			// 1.5 to 1.55 of that base. Others get 0.98 to 1.02 times the average wage, times 1
			// plus 0.045 to 0.05 per point (negative below), clamped to 0.1..1.9. A 65 gets 0.60
			// to 0.64.
			if (list[m].Overall > num2)
			{
				Hire(list[m], (int)((float)_parentClub._financeController.GetAverageWage() * UnityEngine.Random.Range(1.24f, 1.28f) * Mathf.Clamp(1f + (list[m].Overall - num2) * UnityEngine.Random.Range(0.1f, 0.11f), 0.1f, 3f)), 0, -1, -1);
			}
			else
			{
				Hire(list[m], (int)((float)_parentClub._financeController.GetAverageWage() * UnityEngine.Random.Range(0.98f, 1.02f) * Mathf.Clamp(1f + (list[m].Overall - num2) * UnityEngine.Random.Range(0.045f, 0.05f), 0.1f, 1.9f)), 0, -1, -1);
			}
		}
	}

	public List<Player> GetInjuredPlayers()
	{
		return _allPlayers.FindAll((Player p) => p.IsInjured());
	}

	public int GetNumInjuredPlayers()
	{
		List<Player> injuredPlayers = GetInjuredPlayers();
		if (injuredPlayers == null)
		{
			return 0;
		}
		return injuredPlayers.Count;
	}

	/// <summary>
	/// Compares by reference against the last starting-eleven snapshot.
	/// </summary>
	public bool WasPlayerInLastStartingEleven(Player player)
	{
		for (int i = 0; i < _lastStartingEleven.Count; i++)
		{
			if (player == _lastStartingEleven[i])
			{
				return true;
			}
		}
		return false;
	}

	public bool WasPlayerOnLastSubsBench(Player player)
	{
		for (int i = 0; i < _lastStartingSubs.Count; i++)
		{
			if (player == _lastStartingSubs[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Binds this controller to its club and gathers every DataManager player whose ClubID matches,
	/// replacing any previous roster list. Each player is pointed back at the club and has his
	/// contract set up.
	/// </summary>
	public void Initialise(Club parentClub)
	{
		_parentClub = parentClub;
		_allPlayers = DataManager.Instance.Players.FindAll(delegate(Player p)
		{
			return p.ClubID == _parentClub.ClubID;
		});
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			_allPlayers[i].SetClub(_parentClub);
			_allPlayers[i].InitialiseContract();
		}
	}

	/// <summary>
	/// Runs on the club holding borrowed players. For each one, the owner is looked up by
	/// LastClubID and asked to add him to its _loanedOut and book the wage gap. If no club has that
	/// ID, the loan flag is cleared instead.
	/// </summary>
	public void ReregisterLoans()
	{
		Club club = null;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i].IsOnLoan())
			{
				club = DataManager.Instance.Clubs.FirstOrDefault((Club p) => p.ClubID == _allPlayers[i].LastClubID);
				if (club != null)
				{
					club._squadController.ReregisterLoan(_allPlayers[i]);
				}
				else
				{
					_allPlayers[i].RemoveFromLoan();
				}
			}
		}
	}

	public void VerifyWages()
	{
		int num = 0;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			num += _allPlayers[i].Wage;
		}
	}

	public int GetPlayerCount()
	{
		return _allPlayers.Count;
	}

	/// <summary>
	/// Counts players who are neither injured nor suspended. CheckForLoanPlayerRecalls compares
	/// this count with 19.
	/// </summary>
	public int GetAvailablePlayerCount()
	{
		int num = 0;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (!_allPlayers[i].IsInjured() && !_allPlayers[i].IsSuspended())
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Keeps an existing search; a new request is stored only when none is pending.
	/// </summary>
	public void SetActiveSearch(PlayerSearchRequest request)
	{
		if (_activeSearch == null)
		{
			_activeSearch = request;
		}
	}

	/// <summary>
	/// Mean age truncated to an int. The count is kept as a float so that the division is done in
	/// floating point.
	/// </summary>
	public int GetSquadAverageAge()
	{
		float num = 0f;
		float num2 = 0f;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			num += (float)_allPlayers[i].GetAge();
			num2 += 1f;
		}
		return (int)(num / num2);
	}

	/// <summary>
	/// Returns the first player with the highest rounded overall, or null for an empty roster. The
	/// -1 start means any rating of 0 or more beats it.
	/// </summary>
	public Player GetHighestRatedPlayer()
	{
		int num = -1;
		Player result = null;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i].GetRoundedOverallRating() > num)
			{
				num = _allPlayers[i].GetRoundedOverallRating();
				result = _allPlayers[i];
			}
		}
		return result;
	}

	/// <summary>
	/// Club rating is the mean Overall of the best 15 players, or of all players when there are
	/// fewer, truncated. A top-15 total of 1050 gives 70. As a side effect, a rating of 90 or more
	/// for the user's club unlocks an achievement. The roster is sorted on every call, and many
	/// loops here call this method once per player.
	/// </summary>
	public int GetClubRating()
	{
		float num = 0f;
		List<Player> list = _allPlayers.OrderByDescending((Player p) => p.Overall).ToList();
		int num2 = 15;
		if (list.Count < num2)
		{
			num2 = list.Count;
		}
		for (int i = 0; i < num2; i++)
		{
			num += list[i].Overall;
		}
		num /= (float)num2;
		if (GameController.Instance != null && _parentClub == GameController.Instance.GetMyClub() && num >= 90f)
		{
			AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Have90PlusRatedSquad);
		}
		return (int)num;
	}

	/// <summary>
	/// Builds a lineup first if none exists. The result is the mean of the defensive, midfield and
	/// attacking ratings times the staff modifier, rounded. Ratings of 70, 75 and 80 with a
	/// modifier of 1.04 give 78.
	/// </summary>
	public int GetActiveSquadRating()
	{
		if (!_matchSquad._initialised)
		{
			AutoSelectSquad();
		}
		return Mathf.RoundToInt((0f + _matchSquad.GetDefensiveRating(true, true) + _matchSquad.GetMidRating(true, true) + _matchSquad.GetOffenseRating(true, true)) / 3f * _matchSquad.GetStaffMod());
	}

	/// <summary>
	/// Passes 3 as the method and resets preferences, so the manager's formation, playstyle, tactic
	/// and mentality are applied again.
	/// </summary>
	public void AutoSelectSquad()
	{
		AutoSelectSquad(3, resetPrefs: true);
	}

	/// <summary>
	/// Sends mail from the manager, only for the user's club and only when a manager exists.
	/// </summary>
	private void SendYouthPlayerPromotedMail(Player youthPlayer)
	{
		if (youthPlayer != null && _parentClub == GameController.Instance.GetMyClub())
		{
			Staff staffMember = _parentClub.GetStaffMember(StaffType.Manager);
			if (staffMember != null)
			{
				MailManager.AddMail(Mail.MailType.YouthPlayerPromoted, staffMember.Name, 7, 0, -2, youthPlayer);
			}
		}
	}

	/// <summary>
	/// Builds the match squad from fit players. The keeper comes first, then outfield slots 1 to 10
	/// from the current formation, then up to seven subs; whoever is left goes to _backupPlayers.
	/// restPlayers feeds into the selection ratings and the keeper score. resetPrefs applies the
	/// manager's formation and style again.
	/// </summary>
	public void AutoSelectSquad(int method, bool resetPrefs, bool restPlayers = false)
	{
		// A fit player has an injury index below zero and no suspension.
		List<Player> list = _allPlayers.FindAll((Player p) => p._injuryIndex < 0 && !p.IsSuspended());
		// Eighteen fit players are needed. For the user's club, each non-null entry in
		// YouthManager's youth list is hired in order, on a one-year term at the estimated wage,
		// until the shortfall is met. Any remaining gap is filled with newly generated players.
		// The fit list is then rebuilt from _allPlayers, because Hire registered the new players
		// there.
		if (list.Count < 18)
		{
			int num = 18 - list.Count;
			if (_parentClub == GameController.Instance.GetMyClub())
			{
				for (int i = 0; i < YouthManager._youthPlayers.Length; i++)
				{
					if (num > 0 && YouthManager._youthPlayers[i] != null)
					{
						SendYouthPlayerPromotedMail(YouthManager._youthPlayers[i]);
						Hire(YouthManager._youthPlayers[i], YouthManager._youthPlayers[i].GetWageEstimateForClub(GameController.Instance.GetMyClub()), 0, 1);
						num--;
					}
				}
			}
			while (num > 0)
			{
				Player player = PromoteYouthPlayer(PlayerRole.None);
				num--;
				if (player != null && _parentClub == GameController.Instance.GetMyClub())
				{
					SendYouthPlayerPromotedMail(player);
				}
				list.Add(player);
			}
			list = _allPlayers.FindAll((Player p) => p._injuryIndex < 0 && !p.IsSuspended());
		}
		// Each fit player is linked to this match squad and has his match modifiers refreshed
		// before any rating is read.
		foreach (Player item in list)
		{
			item._squadRef = _matchSquad;
			item.UpdateMatchModifiers();
		}
		// The injury count stored on the match squad is at least 4, and it is forced to 6 when
		// fewer than 18 players are uninjured. For example, 2 injured out of 25 gives 4, 5 out of
		// 25 stays 5, and 10 out of 25 gives 6.
		_matchSquad._injuries = _allPlayers.FindAll((Player p) => p.IsInjured()).Count;
		if (_allPlayers.Count - _matchSquad._injuries < 18)
		{
			_matchSquad._injuries = 6;
		}
		if (_matchSquad._injuries < 4)
		{
			_matchSquad._injuries = 4;
		}
		// Keeper candidates are natural GKs. If none is fit, a keeper is generated and the whole
		// fit list, which now includes him, becomes the candidate pool.
		List<Player> list3 = list.FindAll((Player p) => p.Position == PlayingPosition.GK);
		if (list3.Count == 0)
		{
			Player player2 = PromoteYouthPlayer(PlayerRole.GoalKeeper);
			list.Add(player2);
			list3 = list;
			if (player2 != null && _parentClub == GameController.Instance.GetMyClub())
			{
				SendYouthPlayerPromotedMail(player2);
			}
		}
		float max = 0f;
		Player player3 = null;
		// When resting players, the keeper score is goalkeeping minus sharpness plus whole
		// fitness, so a fresh keeper who has played less can win. Otherwise goalkeeping alone
		// decides. First returns the earliest player with the winning score.
		if (restPlayers)
		{
			max = list3.Max((Player p) => p.GetGoalkeeping() - p.GetMatchSharpness() + (int)p.Fitness);
			player3 = list3.First((Player p) => p.GetGoalkeeping() - p.GetMatchSharpness() + (int)p.Fitness == max);
		}
		else
		{
			max = list3.Max((Player p) => p.GetGoalkeeping());
			player3 = list3.First((Player p) => p.GetGoalkeeping() == max);
		}
		// The keeper always takes slot 0, positioned from the 3-4-3 origin table. list4 records
		// every player already placed.
		player3._squadRef = _matchSquad;
		player3.SetActivePosition(0, FormationManager.GetPositionOrigin(FormationID._343));
		_matchSquad._activePlayers[0] = player3;
		list.Remove(player3);
		List<Player> list4 = new List<Player>();
		list4.Add(player3);
		_matchSquad._reserves.Clear();
		_matchSquad._manager = _parentClub._staffController.GetStaffMember(StaffType.Manager);
		_matchSquad._assManager = _parentClub._staffController.GetStaffMember(StaffType.AssistantManager);
		_matchSquad._coach = _parentClub._staffController.GetStaffMember(StaffType.Coach);
		// The manager's preferred formation is applied before slot positions are read from it.
		if (resetPrefs)
		{
			_matchSquad.SetFormation(_matchSquad._manager.PreferredFormation);
		}
		// Slots 1 to 10 are filled one at a time. The pool still holds outfielders who are already
		// placed, so the best candidate for a slot may already sit in an earlier slot. In that
		// case two options are compared, and the one with the larger summed selection rating is
		// taken.
		for (sbyte b = 1; b < 11; b = (sbyte)(b + 1))
		{
			PitchCoord posFormation = FormationManager.GetPositionOrigin(_matchSquad.GetFormation(), b);
			max = list.Max((Player p) => p.GetSelectionRating(posFormation, restPlayers));
			player3 = list.FirstOrDefault((Player p) => p.GetSelectionRating(posFormation, restPlayers) == max);
			if (player3 == null)
			{
				Debug.Log("No valid player");
			}
			// Example: A sits in an earlier slot where he rates 80, and he rates 85 here. The best
			// unplaced player for A's old slot rates 75, and the best unplaced player for this
			// slot rates 70. Keeping A gives 70+80=150 and moving A gives 85+75=160. So A moves
			// here and the 75 player takes A's old slot.
			if (list4.Contains(player3))
			{
				PitchCoord lastActivePosition = player3.GetLastActivePosition();
				float origMax = list.Where((Player p) => !list4.Contains(p)).Max((Player p) => p.GetSelectionRating(lastActivePosition, restPlayers));
				float newMax = list.Where((Player p) => !list4.Contains(p)).Max((Player p) => p.GetSelectionRating(posFormation, restPlayers));
				if (newMax + player3.GetSelectionRating(lastActivePosition, restPlayers) > origMax + max)
				{
					player3 = list.First((Player p) => !list4.Contains(p) && p.GetSelectionRating(posFormation, restPlayers) == newMax);
				}
				else
				{
					Player player4 = list.First((Player p) => p.GetSelectionRating(lastActivePosition, restPlayers) == origMax && !list4.Contains(p));
					_matchSquad._activePlayers[player3.GetLastActiveIndex()] = player4;
					list4.Add(player4);
					player4._squadRef = _matchSquad;
					player4.SetActivePosition(player3.GetLastActiveIndex(), lastActivePosition);
				}
			}
			// The chosen player takes this slot and records it as his last active position. Later
			// slots read that position when they contest him.
			_matchSquad._activePlayers[b] = player3;
			if (!list4.Contains(player3))
			{
				list4.Add(player3);
			}
			player3._squadRef = _matchSquad;
			player3.SetActivePosition(b, posFormation);
		}
		// Placed players are taken out of the pool before the bench is built.
		for (int j = 0; j < list4.Count; j++)
		{
			if (list4[j] == null)
			{
				Debug.LogError("Null Player");
			}
			if (list.Contains(list4[j]))
			{
				list.Remove(list4[j]);
			}
		}
		// The bench is filled in this order: the best keeper by goalkeeping from any role, two
		// defenders by defense, two midfielders by possession, and one forward by attacking plus
		// finishing. It is then topped up by highest Overall until it holds seven. Each pick is
		// skipped when nobody fits, so the bench can end up short.
		if (list.Count > 0)
		{
			max = list.Max((Player p) => p.GetGoalkeeping());
			player3 = list.First((Player p) => p.GetGoalkeeping() == max);
			_matchSquad._reserves.Add(player3);
			list4.Add(player3);
			list.Remove(player3);
			player3._squadRef = _matchSquad;
		}
		List<Player> list5 = list.FindAll((Player p) => p.GetRole() == PlayerRole.Defender);
		if (list5.Count > 0)
		{
			max = list5.Max((Player p) => p.GetDefense());
			player3 = list5.First((Player p) => p.GetDefense() == max);
			_matchSquad._reserves.Add(player3);
			list4.Add(player3);
			list.Remove(player3);
			player3._squadRef = _matchSquad;
		}
		list5 = list.FindAll((Player p) => p.GetRole() == PlayerRole.Defender);
		if (list5.Count > 0)
		{
			max = list5.Max((Player p) => p.GetDefense());
			player3 = list5.First((Player p) => p.GetDefense() == max);
			_matchSquad._reserves.Add(player3);
			list4.Add(player3);
			list.Remove(player3);
			player3._squadRef = _matchSquad;
		}
		list5 = list.FindAll((Player p) => p.GetRole() == PlayerRole.Midfielder);
		if (list5.Count > 0)
		{
			max = list5.Max((Player p) => p.GetPossession());
			player3 = list5.First((Player p) => p.GetPossession() == max);
			_matchSquad._reserves.Add(player3);
			list4.Add(player3);
			list.Remove(player3);
			player3._squadRef = _matchSquad;
		}
		list5 = list.FindAll((Player p) => p.GetRole() == PlayerRole.Midfielder);
		if (list5.Count > 0)
		{
			max = list5.Max((Player p) => p.GetPossession());
			player3 = list5.First((Player p) => p.GetPossession() == max);
			_matchSquad._reserves.Add(player3);
			list4.Add(player3);
			list.Remove(player3);
			player3._squadRef = _matchSquad;
		}
		list5 = list.FindAll((Player p) => p.GetRole() == PlayerRole.Forward);
		if (list5.Count > 0)
		{
			max = list5.Max((Player p) => p.GetAttacking() + p.GetFinishing());
			player3 = list5.First((Player p) => p.GetAttacking() + p.GetFinishing() == max);
			_matchSquad._reserves.Add(player3);
			list4.Add(player3);
			list.Remove(player3);
			player3._squadRef = _matchSquad;
		}
		for (int k = _matchSquad._reserves.Count; k < 7; k++)
		{
			if (list.Count <= 0)
			{
				break;
			}
			max = list.Max((Player p) => p.Overall);
			player3 = list.First((Player p) => p.Overall == max);
			_matchSquad._reserves.Add(player3);
			list4.Add(player3);
			list.Remove(player3);
			player3._squadRef = _matchSquad;
		}
		// The manager's playstyle codes 1 to 4 map to Possession, Direct, LongBall and Counter;
		// any other code leaves the current playstyle. Tactic and mentality are cast straight from
		// the manager's ints.
		if (resetPrefs)
		{
			switch (_matchSquad._manager.PreferredPlaystyle)
			{
			case 1:
				_matchSquad.SetPlaystyle(PlayStyle.Possession);
				break;
			case 2:
				_matchSquad.SetPlaystyle(PlayStyle.Direct);
				break;
			case 3:
				_matchSquad.SetPlaystyle(PlayStyle.LongBall);
				break;
			case 4:
				_matchSquad.SetPlaystyle(PlayStyle.Counter);
				break;
			}
			_matchSquad.SetDefensiveTactic((DefensiveTactic)_matchSquad._manager.Tactic);
			_matchSquad.SetMentality((Mentality)_matchSquad._manager.Mentality);
		}
		// Whatever remains becomes the backup list. The squad is then marked initialised, even
		// when the bench is short.
		_backupPlayers = list;
		if (_matchSquad._reserves.Count < 3)
		{
			Debug.LogError("Lack of subs");
		}
		_matchSquad._initialised = true;
	}

	/// <summary>
	/// Creates a new player from an empty slot, rated around the club and hired for no fee at his
	/// wage estimate. With role None, a roll of 0..99 picks the role: below 9 keeper (9%), below 44
	/// defender (35%), below 79 midfielder (35%), otherwise forward (21%). The rating is the club
	/// rating plus -5 to 7, so a club rated 70 gets a player rated 65 to 77.
	/// </summary>
	public Player PromoteYouthPlayer(PlayerRole role)
	{
		Player emptyPlayer = DataManager.Instance.GetEmptyPlayer(_parentClub);
		if (role == PlayerRole.None)
		{
			int num = UnityEngine.Random.Range(0, 100);
			if (num < 9)
			{
				role = PlayerRole.GoalKeeper;
			}
			else if (num < 44)
			{
				role = PlayerRole.Defender;
			}
			else if (num < 79)
			{
				role = PlayerRole.Midfielder;
			}
			else
			{
				role = PlayerRole.Forward;
			}
		}
		emptyPlayer.GenerateAsNewPlayer(GetClubRating() + UnityEngine.Random.Range(-5, 8), role, false, 17);
		Hire(emptyPlayer, emptyPlayer.GetWageEstimateForClub(_parentClub), 0);
		return emptyPlayer;
	}

	/// <summary>
	/// Three loan slots minus the borrowed players already here. The result goes negative beyond
	/// three, and CanLoan then fails.
	/// </summary>
	public int GetAvailableLoanCount()
	{
		return 3 - _allPlayers.Count((Player p) => p.IsOnLoan());
	}

	public bool CanLoan()
	{
		if (GetAvailableLoanCount() > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// For each borrowed player, the owning club (found by LastClubID) takes him back early when
	/// its own available count is under 19 and it lists him as loaned out.
	/// </summary>
	public void CheckForLoanPlayerRecalls()
	{
		List<Player> playersOnLoan = new List<Player>();
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i].IsOnLoan())
			{
				playersOnLoan.Add(_allPlayers[i]);
			}
		}
		if (playersOnLoan != null && playersOnLoan.Count > 0)
		{
			for (int j = 0; j < playersOnLoan.Count; j++)
			{
				Club club = DataManager.Instance.Clubs.Find((Club c) => c.ClubID == playersOnLoan[j].LastClubID);
				if (club != null && club._squadController.GetAvailablePlayerCount() < 19 && club._squadController.IsLoanedOutFromThisClub(playersOnLoan[j]))
				{
					club._squadController.RetrieveLoan(playersOnLoan[j], earlyRecall: true);
				}
			}
		}
	}

	/// <summary>
	/// Only for the user's club with players out on loan. Recalls happen when fewer than 18 players
	/// are fit and the club has an unplayed fixture dated tomorrow.
	/// </summary>
	public void CheckMySquadSizeAndRecallLoanPlayersIfLess18()
	{
		if (_parentClub != GameController.Instance.GetMyClub() || _loanedOut.Count == 0)
		{
			return;
		}
		List<Player> list = _allPlayers.FindAll((Player p) => p._injuryIndex < 0 && !p.IsSuspended());
		if (list.Count >= 18)
		{
			return;
		}
		bool flag = false;
		DateTime date = DateManager.GetDate();
		date = date.AddDays(1.0);
		List<Fixture> fixturesForDate = FixtureManager.GetFixturesForDate(date);
		if (fixturesForDate.Count > 0)
		{
			for (int i = 0; i < fixturesForDate.Count; i++)
			{
				if (!fixturesForDate[i]._played && fixturesForDate[i]._homeTeam != null && fixturesForDate[i]._awayTeam != null && (fixturesForDate[i]._homeTeam == _parentClub || fixturesForDate[i]._awayTeam == _parentClub))
				{
					flag = true;
				}
			}
		}
		if (!flag)
		{
			return;
		}
		// Each round recalls the loanee with the highest rounded rating (the first one found on
		// ties), until the shortfall is covered or no loanees remain. RetrieveLoan removes him
		// from _loanedOut, so the next round looks only at the rest. The ticker message reads the
		// loanee's current club before RetrieveLoan moves him back.
		for (int num = 18 - list.Count; _loanedOut.Count > 0 && num > 0; num--)
		{
			int num2 = -1;
			int num3 = -1;
			for (int j = 0; j < _loanedOut.Count; j++)
			{
				if (_loanedOut[j].GetRoundedOverallRating() > num3)
				{
					num2 = j;
					num3 = _loanedOut[j].GetRoundedOverallRating();
				}
			}
			if (num2 == -1 || _loanedOut[num2] == null)
			{
				break;
			}
			Staff staffMember = _parentClub.GetStaffMember(StaffType.Manager);
			if (staffMember != null)
			{
				PanelManager.Instance.ShowTickerTapeMessage(staffMember, TickerTapeEntry.TickerTapePanelType.RetrieveLoan, null, ScriptLocalization.ButtonOkay, 0, _loanedOut[num2]._pID, _loanedOut[num2].GetClub().ClubID);
			}
			RetrieveLoan(_loanedOut[num2], earlyRecall: true);
		}
	}

	/// <summary>
	/// Returns the live match squad that AutoSelectSquad fills.
	/// </summary>
	public MatchSquad GetMatchDaySquad()
	{
		return _matchSquad;
	}

	/// <summary>
	/// Returns the live roster list, so adding or removing through it changes this club's squad.
	/// </summary>
	public List<Player> GetPlayers()
	{
		return _allPlayers;
	}

	/// <summary>
	/// With a U23 manager, the first team is every player with status None, FirstString, Reserves
	/// or Surplus, best Overall first; statuses are rebuilt first if any player lacks one. If that
	/// falls short of the default target, prospects rated at least 85% of the club rating are
	/// added, best first. A club rating of 70 gives a cutoff of 59. Without a U23 manager, every
	/// player counts, sorted by Overall.
	/// </summary>
	public List<Player> GetFirstTeamSquad()
	{
		if (_parentClub.GetStaffMember(StaffType.U23Manager) != null)
		{
			if (GetPlayers().FindAll((Player p) => p._squadStatus == SquadStatus.None).Count > 0)
			{
				UpdateSquadStatuses();
			}
			int defaultTargetSquadSize = GetDefaultTargetSquadSize();
			List<Player> list = GetPlayers().FindAll((Player p) => p._squadStatus == SquadStatus.None || p._squadStatus == SquadStatus.FirstString || p._squadStatus == SquadStatus.Reserves || p._squadStatus == SquadStatus.Surplus).OrderByDescending((Player p) => p.Overall)
				.ToList();
			int num = defaultTargetSquadSize - list.Count;
			if (num > 0)
			{
				int eightFivePercent = (int)((float)GetClubRating() * 0.85f);
				List<Player> list2 = GetPlayers().FindAll((Player p) => p._squadStatus == SquadStatus.Prospects && p.GetRoundedOverallRating() >= eightFivePercent).OrderByDescending((Player p) => p.Overall)
					.ToList();
				if (list2.Count > 0)
				{
					for (int i = 0; i < num && i < list2.Count; i++)
					{
						list.Add(list2[i]);
					}
				}
			}
			return list;
		}
		return GetPlayers().OrderByDescending((Player p) => p.Overall).ToList();
	}

	/// <summary>
	/// The U23 squad is everyone not in the first team. It is null when the club has no U23
	/// manager.
	/// </summary>
	public List<Player> GetU23Squad()
	{
		if (_parentClub.GetStaffMember(StaffType.U23Manager) != null)
		{
			List<Player> firstTeamSquad = GetFirstTeamSquad();
			List<Player> list = new List<Player>();
			for (int i = 0; i < _allPlayers.Count; i++)
			{
				if (!firstTeamSquad.Contains(_allPlayers[i]))
				{
					list.Add(_allPlayers[i]);
				}
			}
			return list;
		}
		return null;
	}

	/// <summary>
	/// Recalls loaned-out players who are injured with more than 42 estimated days of recovery
	/// left.
	/// </summary>
	public void CheckLoanedPlayersForLongInjuries()
	{
		for (int i = 0; i < _loanedOut.Count; i++)
		{
			if (_loanedOut[i].IsInjured() && _loanedOut[i].GetEstimatedDaysLeftUntilRecovery() > 42)
			{
				RetrieveLoan(_loanedOut[i], earlyRecall: true);
			}
		}
	}

	public List<Player> GetLoanedPlayers()
	{
		return _loanedOut;
	}

	public List<Player> GetBackupPlayers()
	{
		return _backupPlayers;
	}

	/// <summary>
	/// The target shrinks as FinancialHealth grows, so a health of 6 gives 25. GetTargetSquadSize
	/// adds 16 for a U23 manager, giving 41.
	/// </summary>
	public int GetDefaultTargetSquadSize()
	{
		return 31 - _parentClub._financeController.FinancialHealth;
	}

	public int GetTargetSquadSize()
	{
		int num = GetDefaultTargetSquadSize();
		if (_parentClub.GetStaffMember(StaffType.U23Manager) != null)
		{
			num += 16;
		}
		return num;
	}

	public void ResetTransferStates()
	{
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			_allPlayers[i].ResetPlayerTransferState();
		}
	}

	/// <summary>
	/// Returns the U23 manager's formation positions still uncovered. It returns null when there is
	/// no U23 manager, when the squad is at target, or when two full elevens can be formed.
	/// Candidates are players under 24 who are neither first string nor reserves.
	/// </summary>
	public List<PlayingPosition> GetU23Requirements()
	{
		Staff staffMember = _parentClub.GetStaffMember(StaffType.U23Manager);
		if (staffMember == null || _allPlayers.Count >= GetTargetSquadSize())
		{
			return null;
		}
		List<PlayingPosition> list = new List<PlayingPosition>();
		List<Player> list2 = _allPlayers.FindAll((Player p) => p._squadStatus != SquadStatus.FirstString && p._squadStatus != SquadStatus.Reserves && p.GetAge() < 24);
		List<Player> list3 = new List<Player>();
		for (int i = 0; i < 11; i++)
		{
			PlayingPosition roleForPos = FormationManager.GetRoleForPos(staffMember.PreferredFormation, i);
			list.Add(roleForPos);
		}
		// Two passes, each trying to build one eleven from the remaining candidates; players used
		// in the first pass are gone for the second. Each slot first takes the best natural player
		// for its position. Empty slots are then filled by the best remaining player whose
		// effectiveness there is above 0.93. The first pass that still has a gap returns its
		// uncovered positions.
		for (int j = 0; j < 2; j++)
		{
			bool flag = true;
			Player[] array = new Player[11];
			for (int k = 0; k < list.Count; k++)
			{
				list3.Clear();
				list3 = list2.FindAll((Player p) => p.Position == list[k]);
				if (list3 == null || list3.Count == 0)
				{
					flag = false;
					continue;
				}
				float max = list3.Max((Player p) => p.Overall);
				Player player = list3.Find((Player p) => p.Overall == max);
				array[k] = player;
				list2.Remove(player);
			}
			if (!flag && list2.Count > 0)
			{
				flag = true;
				for (int num = list.Count - 1; num >= 0; num--)
				{
					if (array[num] == null && list2.Count > 0)
					{
						list3 = list2.FindAll((Player p) => p.GetPositionalEffectiveness(list[num]) > 0.93f);
						if (list3 != null && list3.Count > 0)
						{
							float max2 = list3.Max((Player p) => p.Overall);
							Player player2 = list3.Find((Player p) => p.Overall == max2);
							array[num] = player2;
							list2.Remove(player2);
						}
						else
						{
							flag = false;
						}
					}
				}
			}
			if (!flag)
			{
				List<PlayingPosition> list4 = new List<PlayingPosition>();
				for (int l = 0; l < list.Count; l++)
				{
					if (array[l] == null)
					{
						list4.Add(list[l]);
					}
				}
				return list4;
			}
		}
		return null;
	}

	/// <summary>
	/// Plans the club's transfer window. It picks a first-string eleven and a reserve eleven from
	/// the manager's formation and marks squad statuses. It then lists unwanted players for sale in
	/// five passes. Finally it opens a search for the position most short of players, or for an
	/// upgrade.
	/// </summary>
	public void TransferWindowUpdate()
	{
		int targetSquadSize = GetTargetSquadSize();
		List<Player> list = new List<Player>();
		List<Player> list2 = _allPlayers.ToList();
		Staff staffMember = _parentClub._staffController.GetStaffMember(StaffType.Manager);
		List<PlayingPosition> list3 = new List<PlayingPosition>();
		List<PlayingPosition> list4 = new List<PlayingPosition>();
		List<PlayingPosition> list5 = new List<PlayingPosition>();
		List<PlayingPosition> list6 = new List<PlayingPosition>();
		Dictionary<PlayingPosition, int> dictionary = new Dictionary<PlayingPosition, int>();
		Dictionary<PlayingPosition, int> dictionary2 = new Dictionary<PlayingPosition, int>();
		Player[] array = new Player[11];
		Player[] array2 = new Player[11];
		List<Player> list7 = new List<Player>();
		List<Player> list8 = new List<Player>();
		List<Player> list9 = new List<Player>();
		bool flag = GameController.Instance.GetMyClub() == _parentClub;
		// dictionary counts demand per position at two per formation slot, one starter and one
		// reserve, so a position used in two slots demands 4. list5 and list6 begin as the
		// first-string and reserve slot lists and end up holding only the slots left unfilled.
		for (int i = 0; i < 11; i++)
		{
			PlayingPosition roleForPos = FormationManager.GetRoleForPos(staffMember.PreferredFormation, i);
			list3.Add(roleForPos);
			list3.Add(roleForPos);
			list4.Add(roleForPos);
			list5.Add(roleForPos);
			list6.Add(roleForPos);
			if (dictionary.ContainsKey(roleForPos))
			{
				dictionary[roleForPos] += 2;
			}
			else
			{
				dictionary.Add(roleForPos, 2);
			}
		}
		DateTime date = DateManager.GetDate();
		// Early in any month other than August (day below 10), first-string candidates must rate
		// at least the club rating minus 3. At other times any natural player for the position
		// qualifies.
		for (int j = 0; j < list5.Count; j++)
		{
			list9.Clear();
			list9 = ((date.Day < 10 && date.Month != 8) ? list2.FindAll((Player p) => p.Position == list5[j] && p.Overall >= (float)(_parentClub.GetClubRating() - 3)) : list2.FindAll((Player p) => p.Position == list5[j]));
			if (list9 != null && list9.Count != 0)
			{
				float max = list9.Max((Player p) => p.Overall);
				Player player = list9.Find((Player p) => p.Overall == max);
				array[j] = player;
				list2.Remove(player);
			}
		}
		// This pass runs backwards so that resolved slots can be removed from list5. If no other
		// candidate exists, a filled slot is confirmed as FirstString and removed, while an empty
		// slot is counted as a shortage in dictionary2 and kept. Otherwise a challenger replaces
		// the incumbent only when his rating for the position beats the incumbent's Overall by
		// more than 2, and the incumbent returns to the pool. A 75 beats a 72 but not a 73.
		for (int num = list5.Count - 1; num >= 0; num--)
		{
			list9 = ((date.Day >= 10 || date.Month == 8) ? list2.FindAll((Player p) => p.Position == list5[num]) : list2.FindAll((Player p) => p.Position == list5[num] && p.Overall >= (float)(_parentClub.GetClubRating() - 3)));
			if (list9 == null || list9.Count == 0)
			{
				if (array[num] != null)
				{
					array[num].SetSquadStatus(SquadStatus.FirstString);
					list5.RemoveAt(num);
				}
				else if (dictionary2.ContainsKey(list5[num]))
				{
					dictionary2[list5[num]]++;
				}
				else
				{
					dictionary2.Add(list5[num], 1);
				}
				continue;
			}
			float max2 = list9.Max((Player p) => p.Overall);
			Player player2 = list9.Find((Player p) => p.Overall == max2);
			if (array[num] != null)
			{
				if (player2.GetRatingForPosition(list5[num]) > array[num].Overall + 2f)
				{
					list2.Add(array[num]);
					array[num] = player2;
					player2.SetSquadStatus(SquadStatus.FirstString);
					list2.Remove(array[num]);
				}
				else
				{
					array[num].SetSquadStatus(SquadStatus.FirstString);
				}
			}
			else
			{
				array[num] = player2;
				player2.SetSquadStatus(SquadStatus.FirstString);
				list2.Remove(array[num]);
			}
			list5.RemoveAt(num);
		}
		// For the reserve eleven, the first pass takes natural players and the second accepts
		// anyone whose effectiveness for the slot is above 0.93. The more-than-2 swap rule and
		// shortage counting are the same.
		list.AddRange(array.Where((Player p) => p != null));
		for (int k = 0; k < list6.Count; k++)
		{
			list9.Clear();
			list9 = list2.FindAll((Player p) => p.Position == list6[k]);
			if (list9 != null && list9.Count != 0)
			{
				float max3 = list9.Max((Player p) => p.Overall);
				Player player3 = list9.Find((Player p) => p.Overall == max3);
				array2[k] = player3;
				list2.Remove(player3);
			}
		}
		for (int num2 = list6.Count - 1; num2 >= 0; num2--)
		{
			list9 = list2.FindAll((Player p) => p.GetPositionalEffectiveness(list6[num2]) > 0.93f);
			if (list9 == null || list9.Count == 0)
			{
				if (array2[num2] != null)
				{
					array2[num2].SetSquadStatus(SquadStatus.Reserves);
					list6.RemoveAt(num2);
				}
				else if (dictionary2.ContainsKey(list6[num2]))
				{
					dictionary2[list6[num2]]++;
				}
				else
				{
					dictionary2.Add(list6[num2], 1);
				}
				continue;
			}
			float max4 = list9.Max((Player p) => p.Overall);
			Player player4 = list9.Find((Player p) => p.Overall == max4);
			if (array2[num2] != null)
			{
				if (player4.GetRatingForPosition(list6[num2]) > array2[num2].Overall + 2f)
				{
					list2.Add(array2[num2]);
					array2[num2] = player4;
					player4.SetSquadStatus(SquadStatus.Reserves);
					list2.Remove(array2[num2]);
				}
				else
				{
					array2[num2].SetSquadStatus(SquadStatus.Reserves);
				}
			}
			else
			{
				array2[num2] = player4;
				player4.SetSquadStatus(SquadStatus.Reserves);
				list2.Remove(array2[num2]);
			}
			list6.RemoveAt(num2);
		}
		list.AddRange(array2.Where((Player p) => p != null));
		// Everyone not placed becomes surplus when older than 22, otherwise a prospect.
		for (int l = 0; l < list2.Count; l++)
		{
			if (list2[l].GetAge() > 22)
			{
				list2[l].SetSquadStatus(SquadStatus.Surplus);
				list8.Add(list2[l]);
			}
			else
			{
				list2[l].SetSquadStatus(SquadStatus.Prospects);
				list7.Add(list2[l]);
			}
		}
		// For automatic clubs, first-string and reserve players are taken off the transfer list.
		if (!flag)
		{
			for (int m = 0; m < list.Count; m++)
			{
				if (list[m].IsTransferListed())
				{
					list[m].Unlist();
				}
			}
		}
		// Surplus players are sorted by Overall ascending and prospects by Potential ascending.
		// The sale loops walk from the end, so higher-rated surplus players and higher-potential
		// prospects are reached first.
		if (list8 != null && list8.Count > 1)
		{
			list8.Sort((Player p1, Player p2) => p1.Overall.CompareTo(p2.Overall));
		}
		if (list7 != null && list7.Count > 1)
		{
			list7.Sort((Player p1, Player p2) => p1.Potential.CompareTo(p2.Potential));
		}
		// num3 is the wage budget left, and it grows by each listed player's wage. num4 is the
		// wage needed to fill the open slots at the average wage. num5 is the projected squad
		// size, counting each open slot as a future signing, so 24 players and 3 open slots give
		// 27.
		int averageWage = _parentClub._financeController.GetAverageWage();
		int num3 = _parentClub._financeController.GetRemainingWageBudget();
		int num4 = (list5.Count + list6.Count) * averageWage;
		int num5 = _allPlayers.Count + list5.Count + list6.Count;
		// Pass 1 lists surplus players rated below the club rating minus 3, while the projected
		// squad stays at 19 or more. For the user's club, a player with 12 or more months of
		// contract also triggers a manager message and an immediate search for buyers. Each
		// listing frees his wage in num3 and lowers num5.
		for (int num6 = list8.Count - 1; num6 >= 0; num6--)
		{
			if (num5 < 19)
			{
				break;
			}
			if (!list8[num6].IsTransferLocked() && !list8[num6].IsOnLoan() && !list8[num6].IsRetiring() && list8[num6].Overall < (float)(_parentClub.GetClubRating() - 3))
			{
				if (!list8[num6].IsTransferListed())
				{
					list8[num6].TransferListPlayer(list8[num6].GetMinTransferFee());
					if (flag && list8[num6].GetRemainingContractMonths() >= 12)
					{
						PanelManager.Instance.ShowTickerTapeMessage(staffMember, TickerTapeEntry.TickerTapePanelType.ManagerPlayerNotInPlans, ScriptLocalization.ButtonOkay, ScriptLocalization.PlayerProfile, 0, list8[num6]._pID);
						TransferMarket.FindImmediateBuyersForPlayer(list8[num6], list8[num6].GetGenericPlayerValuation(), false);
					}
				}
				num3 += list8[num6].Wage;
				list8.RemoveAt(num6);
				num5--;
			}
		}
		// The lowest prospects by potential, at indices below num7, are not reached by pass 2.
		// num7 is 2 normally and 8 with a U23 manager; pass 5 lowers it by one.
		int num7 = 2;
		if (_parentClub._staffController.GetStaffMember(StaffType.U23Manager) != null)
		{
			num7 = 8;
		}
		// Pass 2 lists prospects while the projected squad exceeds the target minus one.
		if (num5 > targetSquadSize - 1)
		{
			for (int num8 = list7.Count - 1; num8 >= num7; num8--)
			{
				if (num5 <= targetSquadSize - 1)
				{
					break;
				}
				if (!list7[num8].IsTransferLocked() && !list7[num8].IsOnLoan() && !list7[num8].IsRetiring())
				{
					list7[num8].TransferListPlayer(list7[num8].GetMinTransferFee());
					num3 += list7[num8].Wage;
					list7.RemoveAt(num8);
					num5--;
				}
			}
		}
		// Pass 3 lists the remaining surplus players of any rating, under the same size rule.
		if (num5 > targetSquadSize - 1)
		{
			for (int num9 = list8.Count - 1; num9 >= 0; num9--)
			{
				if (num5 <= targetSquadSize - 1)
				{
					break;
				}
				if (!list8[num9].IsTransferLocked() && !list8[num9].IsOnLoan() && !list8[num9].IsRetiring())
				{
					if (!list8[num9].IsTransferListed())
					{
						list8[num9].TransferListPlayer(list8[num9].GetMinTransferFee());
						if (flag && list8[num9].GetRemainingContractMonths() >= 12)
						{
							PanelManager.Instance.ShowTickerTapeMessage(staffMember, TickerTapeEntry.TickerTapePanelType.ManagerPlayerNotInPlans, ScriptLocalization.ButtonOkay, ScriptLocalization.PlayerProfile, 0, list8[num9]._pID);
							TransferMarket.FindImmediateBuyersForPlayer(list8[num9], list8[num9].GetGenericPlayerValuation(), false);
						}
					}
					num3 += list8[num9].Wage;
					list8.RemoveAt(num9);
					num5--;
				}
			}
		}
		// Pass 4 applies when the freed wages still fall short of the wages needed. It lists more
		// surplus players until the wages cover the gap or the projected squad would drop below
		// 19.
		if (num3 < num4)
		{
			for (int num10 = list8.Count - 1; num10 >= 0; num10--)
			{
				if (num5 < 19 || num3 >= num4)
				{
					break;
				}
				if (!list8[num10].IsTransferLocked() && !list8[num10].IsOnLoan() && !list8[num10].IsRetiring())
				{
					if (!list8[num10].IsTransferListed())
					{
						list8[num10].TransferListPlayer(list8[num10].GetMinTransferFee());
						if (flag && list8[num10].GetRemainingContractMonths() >= 12)
						{
							PanelManager.Instance.ShowTickerTapeMessage(staffMember, TickerTapeEntry.TickerTapePanelType.ManagerPlayerNotInPlans, ScriptLocalization.ButtonOkay, ScriptLocalization.PlayerProfile, 0, list8[num10]._pID);
							TransferMarket.FindImmediateBuyersForPlayer(list8[num10], list8[num10].GetGenericPlayerValuation(), false);
						}
					}
					num3 += list8[num10].Wage;
					list8.RemoveAt(num10);
					num5--;
				}
			}
		}
		// Pass 5 lists prospects again, this time down to index num7 - 1.
		if (num5 > targetSquadSize - 1)
		{
			for (int num11 = list7.Count - 1; num11 >= num7 - 1; num11--)
			{
				if (num5 <= targetSquadSize - 1)
				{
					break;
				}
				if (!list7[num11].IsTransferLocked() && !list7[num11].IsOnLoan() && !list7[num11].IsRetiring())
				{
					list7[num11].TransferListPlayer(list7[num11].GetMinTransferFee());
					num3 += list7[num11].Wage;
					list7.RemoveAt(num11);
					num5--;
				}
			}
		}
		// Players still in the surplus and prospect lists were not chosen for sale in this run, so
		// any earlier listing they carry is removed.
		for (int num12 = 0; num12 < list8.Count; num12++)
		{
			if (list8[num12].IsTransferListed())
			{
				list8[num12].Unlist();
			}
		}
		for (int num13 = 0; num13 < list7.Count; num13++)
		{
			if (list7[num13].IsTransferListed())
			{
				list7[num13].Unlist();
			}
		}
		for (int num14 = 0; num14 < _allPlayers.Count; num14++)
		{
			_allPlayers[num14].UpdateValue();
		}
		// No new search is opened while the user's club has a manager request active, or while any
		// search is pending.
		if ((flag && TransferMarket.IsManagerReqActive()) || _activeSearch != null)
		{
			return;
		}
		// The shortage ratio per position is unfilled slots divided by demand. A position used
		// once and missing in both elevens scores 2/2 = 1; one used twice with one gap scores 1/4
		// = 0.25. The highest ratios come first.
		List<KeyValuePair<PlayingPosition, float>> list10 = new List<KeyValuePair<PlayingPosition, float>>();
		foreach (KeyValuePair<PlayingPosition, int> item in dictionary2)
		{
			list10.Add(new KeyValuePair<PlayingPosition, float>(item.Key, (float)item.Value / (float)dictionary[item.Key]));
		}
		list10.Sort((KeyValuePair<PlayingPosition, float> p1, KeyValuePair<PlayingPosition, float> p2) => p2.Value.CompareTo(p1.Value));
		if (list10.Count > 0)
		{
			int transferBudget = 0;
			if (list5.Count > 0)
			{
				transferBudget = _parentClub._financeController.GetRemainingTransferBudget();
			}
			else if (list6.Count > 0)
			{
				transferBudget = _parentClub._financeController.GetRemainingTransferBudget();
			}
			// The minimum rating is the club rating minus 10, raised by 7 for first-string
			// searches early in a month other than August; a club rated 70 asks for 60 or 67. Two
			// or more open first-string slots search the top two shortage positions, and exactly
			// one open slot searches the top position only. Reserve gaps follow the same pattern.
			int minRating = _parentClub.GetClubRating() - 10;
			if (list5.Count > 1 && list10.Count > 1)
			{
				if (date.Day < 10 && date.Month != 8)
				{
					minRating += 7;
				}
				_activeSearch = new PlayerSearchRequest(_parentClub, list10[0].Key, list10[1].Key, TransferPrio.FirstString, minRating, GetTargetTransferRating(premBooster: true), transferBudget);
			}
			else if (list5.Count == 1)
			{
				if (date.Day < 10 && date.Month != 8)
				{
					minRating += 7;
				}
				_activeSearch = new PlayerSearchRequest(_parentClub, list10[0].Key, list10[0].Key, TransferPrio.FirstString, minRating, GetTargetTransferRating(premBooster: true), transferBudget);
			}
			else if (list6.Count > 1 && list10.Count > 1)
			{
				_activeSearch = new PlayerSearchRequest(_parentClub, list10[0].Key, list10[1].Key, TransferPrio.Reserve, minRating, GetTargetTransferRating(premBooster: true), transferBudget);
			}
			else if (list6.Count == 1)
			{
				_activeSearch = new PlayerSearchRequest(_parentClub, list10[0].Key, list10[0].Key, TransferPrio.Reserve, minRating, GetTargetTransferRating(premBooster: true), transferBudget);
			}
			if (_activeSearch != null)
			{
				TransferMarket.AddSearchRequest(_activeSearch);
				return;
			}
		}
		else
		{
			// With no shortages, squads over 29 make no move. An automatic club short of wage
			// budget continues only in month 1, on day 1 or after day 24, and only if its transfer
			// budget exceeds 55 times the gap. That amount is then moved into wages: with an
			// average of 2000 and 1500 left, the gap is 500 and 27500 moves.
			if (_allPlayers.Count > 29)
			{
				return;
			}
			if (num3 < averageWage && !flag)
			{
				DateTime date2 = DateManager.GetDate();
				if (date2.Month != 1 || (date2.Day != 1 && date2.Day <= 24) || _parentClub._financeController.GetRemainingTransferBudget() <= (averageWage - num3) * 55)
				{
					return;
				}
				_parentClub._financeController.TransferToWageBudget((averageWage - num3) * 55, false);
				num3 += averageWage;
			}
			// When the projected squad is below target, the weakest filled starter and the weakest
			// filled reserve are found. num18 is twice the starter's gap to the club rating. The
			// starter is upgraded when the reserve's gap is smaller than num18 and the starter
			// rates below the target transfer rating. Otherwise the weakest reserve is upgraded if
			// he rates below it. At a club rated 75, a starter rated 70 gives num18 = 10; a
			// reserve rated 68 has a gap of 7, so the starter is chosen.
			if (num5 < targetSquadSize)
			{
				int index = -1;
				int index2 = -1;
				float num15 = 100f;
				float num16 = 100f;
				for (int num17 = 0; num17 < 11; num17++)
				{
					if (array[num17] != null && array[num17].Overall < num15)
					{
						num15 = array[num17].Overall;
						index = num17;
					}
					if (array2[num17] != null && array2[num17].Overall < num16)
					{
						num16 = array2[num17].Overall;
						index2 = num17;
					}
				}
				int remainingTransferBudget = _parentClub._financeController.GetRemainingTransferBudget();
				int clubRating = _parentClub.GetClubRating();
				int targetTransferRating = GetTargetTransferRating(premBooster: false);
				int num18 = (clubRating - Mathf.FloorToInt(num15)) * 2;
				if (clubRating - Mathf.FloorToInt(num16) < num18 && array[index].Overall < (float)targetTransferRating)
				{
					_activeSearch = new PlayerSearchRequest(_parentClub, list4[index], list4[index], TransferPrio.FirstStringUpgrade, Mathf.Max((int)array[index].Overall + 1, targetTransferRating - 8), targetTransferRating, remainingTransferBudget);
					TransferMarket.AddSearchRequest(_activeSearch);
				}
				else if (array2[index2].Overall < (float)targetTransferRating)
				{
					_activeSearch = new PlayerSearchRequest(_parentClub, list4[index2], list4[index2], TransferPrio.ReserveUpgrade, Mathf.Max((int)array2[index2].Overall + 1, targetTransferRating - 8), targetTransferRating, remainingTransferBudget);
					TransferMarket.AddSearchRequest(_activeSearch);
				}
			}
		}
	}

	/// <summary>
	/// Applies only to automatic clubs with 20 or more players. After statuses are refreshed,
	/// surplus players rated below the club rating minus 1 whose contracts end by next year are
	/// released with severance until the squad is under 20. If it still exceeds the target,
	/// reserves meeting the same contract rule, rated below the club rating minus 3 and with under
	/// 10 matches this season, are released until it drops below target.
	/// </summary>
	public void ForceReleaseSurplus()
	{
		UpdateSquadStatuses();
		if (_allPlayers.Count < 20 || GameController.Instance.GetMyClub() == _parentClub)
		{
			return;
		}
		int num = DateManager.GetDate().Year + 1;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (!_allPlayers[i].IsOnLoan() && _allPlayers[i]._squadStatus == SquadStatus.Surplus && _allPlayers[i].Overall < (float)(_parentClub.GetClubRating() - 1) && _allPlayers[i].GetContractExpiryYear() <= num && !_allPlayers[i].IsOnLoan())
			{
				ReleasePlayer(_allPlayers[i], severance: true);
				if (_allPlayers.Count < 20)
				{
					break;
				}
			}
		}
		int targetSquadSize = GetTargetSquadSize();
		if (_allPlayers.Count <= targetSquadSize)
		{
			return;
		}
		for (int j = 0; j < _allPlayers.Count; j++)
		{
			if (!_allPlayers[j].IsOnLoan() && _allPlayers[j]._squadStatus == SquadStatus.Reserves && _allPlayers[j].Overall < (float)(_parentClub.GetClubRating() - 3) && _allPlayers[j].GetContractExpiryYear() <= num && _allPlayers[j].GetSeasonStats()._matchesPlayed < 10 && !_allPlayers[j].IsOnLoan())
			{
				ReleasePlayer(_allPlayers[j], severance: true);
				if (_allPlayers.Count < targetSquadSize)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// The average of the club and manager ratings plus 4, but at least the club rating minus 3;
	/// premBooster adds 15 when the result is above 80. A club rated 70 with a manager rated 60
	/// gives 69. A club rated 84 with a manager rated 80 gives 86, or 101 with the booster.
	/// </summary>
	public int GetTargetTransferRating(bool premBooster)
	{
		int num = (_parentClub.GetClubRating() + _parentClub._staffController.GetStaffMember(StaffType.Manager).Rating) / 2 + 4;
		if (num < _parentClub.GetClubRating() - 3)
		{
			num = _parentClub.GetClubRating() - 3;
		}
		if (premBooster && num > 80)
		{
			num += 15;
		}
		return num;
	}

	public void ClearActiveSearch()
	{
		_activeSearch = null;
	}

	public bool IsActiveRequest(PlayerSearchRequest request)
	{
		if (_activeSearch == request)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Assigns FirstString, Reserves, Surplus or Prospects to each player from the manager's
	/// formation. It uses the same two-eleven method as TransferWindowUpdate, but without the
	/// early-month rating gate or shortage counting. Here the first-string second pass accepts any
	/// player whose effectiveness for the slot is above 0.93. It works on a copy, so placed players
	/// can be removed without touching _allPlayers.
	/// </summary>
	public void UpdateSquadStatuses()
	{
		int targetSquadSize = GetTargetSquadSize();
		List<Player> list = _allPlayers.ToList();
		Staff staffMember = _parentClub._staffController.GetStaffMember(StaffType.Manager);
		List<PlayingPosition> list2 = new List<PlayingPosition>();
		List<PlayingPosition> list3 = new List<PlayingPosition>();
		List<Player> list4 = new List<Player>();
		Player[] array = new Player[11];
		Player[] array2 = new Player[11];
		for (int i = 0; i < 11; i++)
		{
			PlayingPosition roleForPos = FormationManager.GetRoleForPos(staffMember.PreferredFormation, i);
			list2.Add(roleForPos);
			list3.Add(roleForPos);
		}
		for (int j = 0; j < list2.Count; j++)
		{
			list4.Clear();
			list4 = list.FindAll((Player p) => p.Position == list2[j]);
			if (list4.Count != 0)
			{
				float max = list4.Max((Player p) => p.Overall);
				Player player = list4.Find((Player p) => p.Overall == max);
				array[j] = player;
				list.Remove(player);
			}
		}
		// This pass runs backwards so that list2 can lose confirmed slots. A challenger takes the
		// slot only when his rating for the position exceeds the incumbent's Overall by more than
		// 2. The displaced incumbent goes back into the pool for the reserve eleven.
		for (int num = list2.Count - 1; num >= 0; num--)
		{
			list4 = list.FindAll((Player p) => p.GetPositionalEffectiveness(list2[num]) > 0.93f);
			if (list4.Count == 0)
			{
				if (array[num] != null)
				{
					array[num].SetSquadStatus(SquadStatus.FirstString);
					list2.RemoveAt(num);
				}
				continue;
			}
			float max2 = list4.Max((Player p) => p.Overall);
			Player player2 = list4.Find((Player p) => p.Overall == max2);
			if (array[num] != null)
			{
				if (player2.GetRatingForPosition(list2[num]) > array[num].Overall + 2f)
				{
					list.Add(array[num]);
					array[num] = player2;
					player2.SetSquadStatus(SquadStatus.FirstString);
					list.Remove(array[num]);
				}
				else
				{
					array[num].SetSquadStatus(SquadStatus.FirstString);
				}
			}
			else
			{
				array[num] = player2;
				player2.SetSquadStatus(SquadStatus.FirstString);
				list.Remove(array[num]);
			}
			list2.RemoveAt(num);
		}
		for (int k = 0; k < list3.Count; k++)
		{
			list4.Clear();
			list4 = list.FindAll((Player p) => p.Position == list3[k]);
			if (list4.Count != 0)
			{
				float max3 = list4.Max((Player p) => p.Overall);
				Player player3 = list4.Find((Player p) => p.Overall == max3);
				array2[k] = player3;
				list.Remove(player3);
			}
		}
		for (int num2 = list3.Count - 1; num2 >= 0; num2--)
		{
			list4 = list.FindAll((Player p) => p.GetPositionalEffectiveness(list3[num2]) > 0.93f);
			if (list4.Count == 0)
			{
				if (array2[num2] != null)
				{
					list.Remove(array2[num2]);
					array2[num2].SetSquadStatus(SquadStatus.Reserves);
					list3.RemoveAt(num2);
				}
				continue;
			}
			float max4 = list4.Max((Player p) => p.Overall);
			Player player4 = list4.Find((Player p) => p.Overall == max4);
			if (array2[num2] != null)
			{
				if (player4.GetRatingForPosition(list3[num2]) > array2[num2].Overall + 2f)
				{
					list.Add(array2[num2]);
					array2[num2] = player4;
					player4.SetSquadStatus(SquadStatus.Reserves);
				}
				else
				{
					array2[num2].SetSquadStatus(SquadStatus.Reserves);
				}
			}
			else
			{
				array2[num2] = player4;
				player4.SetSquadStatus(SquadStatus.Reserves);
			}
			list.Remove(array2[num2]);
			list3.RemoveAt(num2);
		}
		// Unplaced players become surplus when over 22, otherwise prospects.
		for (int l = 0; l < list.Count; l++)
		{
			if (list[l].GetAge() > 22)
			{
				list[l].SetSquadStatus(SquadStatus.Surplus);
			}
			else
			{
				list[l].SetSquadStatus(SquadStatus.Prospects);
			}
		}
	}

	/// <summary>
	/// Sends contract-end mail according to the days left. Borrowed players and retiring players
	/// are skipped. One day before the deadline, a player attracted to a new contract complains and
	/// loses morale. Thirty days before it, or with 14 days left when there is no deadline, he asks
	/// for a deal. Thirty-five days before it, the manager asks to keep any player who is not
	/// surplus and rates at least the check value minus 1.
	/// </summary>
	public void CheckForAndWarnAboutEndingContracts(Player player, Staff manager, float managerRatingCheck)
	{
		if ((player.IsOnLoan() && !IsLoanedOutFromThisClub(player)) || player.IsRetiring())
		{
			return;
		}
		if (player != null)
		{
			int daysToContractDeadline = player.GetDaysToContractDeadline();
			int remainingContractDays = player.GetRemainingContractDays();
			if (remainingContractDays == daysToContractDeadline - 1 && daysToContractDeadline > 0)
			{
				if (player.IsPlayerAttractedToNewContract())
				{
					string agentName = Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle);
					MailManager.AddMail(Mail.MailType.PlayerUnhappyNoDeal, agentName, 7, 0, -2, player);
					MoraleManager.UpdatePlayerMoraleAfterRefusedTransferOrContract(player);
				}
			}
			else if ((daysToContractDeadline > 0 && remainingContractDays == daysToContractDeadline + 30) || (daysToContractDeadline == 0 && remainingContractDays == 14))
			{
				if (player.IsPlayerAttractedToNewContract())
				{
					string agentName2 = Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle);
					MailManager.AddMail(Mail.MailType.PlayerWantsDeal, agentName2, 14, 0, -1, player);
				}
			}
			else if (remainingContractDays == daysToContractDeadline + 35)
			{
				if (player._squadStatus != SquadStatus.Surplus && player.GetRoundedOverallRating() >= managerRatingCheck - 1f)
				{
					string empty = string.Empty;
					empty = Utils.StringFormat("{0}", manager.Name);
					MailManager.AddMail(Mail.MailType.ManagerNewPlayerDealRequest, empty, 14, 0, -2, player);
				}
			}
			else if (remainingContractDays == daysToContractDeadline + 35 && player.GetRoundedOverallRating() < managerRatingCheck - 4f)
			{
				string empty2 = string.Empty;
				empty2 = Utils.StringFormat("{0}", manager.Name);
				MailManager.AddMail(Mail.MailType.ManagerNoPlayerDealRequest_EmailB, empty2, 14, 0, -2, player);
			}
		}
	}

	/// <summary>
	/// The check value is the mean of the user's manager rating and this club's rating. Ratings of
	/// 70 and 74 give 72, so players rated 71 or more trigger the manager's request. Both own and
	/// loaned-out players are checked.
	/// </summary>
	public void CheckForAndWarnAboutEndingContracts()
	{
		Staff myManager = GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager);
		float managerRatingCheck = ((float)myManager.Rating + (float)GetClubRating()) / 2f;
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			CheckForAndWarnAboutEndingContracts(_allPlayers[i], myManager, managerRatingCheck);
		}
		for (int j = 0; j < _loanedOut.Count; j++)
		{
			CheckForAndWarnAboutEndingContracts(_loanedOut[j], myManager, managerRatingCheck);
		}
	}

	public bool IsLoanedOutFromThisClub(Player player)
	{
		return _loanedOut.Contains(player);
	}

	/// <summary>
	/// Players aged 33 or older who are not on loan and not already retiring roll 0..99. Keepers
	/// retire when the roll is below (age-32)*8, others when it is below (age-32)*15. At 33 that is
	/// 8% and 15%, at 36 it is 32% and 60%, and outfielders of 39 or older always retire.
	/// </summary>
	public void DetermineRetirees()
	{
		for (int num = _allPlayers.Count - 1; num >= 0; num--)
		{
			if (_allPlayers[num] != null && !_allPlayers[num].IsOnLoan() && !_allPlayers[num].IsRetiring() && _allPlayers[num].GetAge() >= 33)
			{
				int num2 = UnityEngine.Random.Range(0, 100);
				if (_allPlayers[num].Position == PlayingPosition.GK)
				{
					if (num2 < (_allPlayers[num].GetAge() - 32) * 8)
					{
						_allPlayers[num].SetRetiring(true);
					}
				}
				else if (num2 < (_allPlayers[num].GetAge() - 32) * 15)
				{
					_allPlayers[num].SetRetiring(true);
				}
			}
		}
		// Only the user's club gets mail, one for each retiring player with 12 months or less of
		// contract left.
		if (!(GameController.Instance != null) || _parentClub == null || _parentClub != GameController.Instance.GetMyClub())
		{
			return;
		}
		for (int num3 = 0; num3 < _allPlayers.Count; num3++)
		{
			if (_allPlayers[num3] != null && _allPlayers[num3].IsRetiring() && _allPlayers[num3].GetRemainingContractMonths() <= 12)
			{
				MailManager.AddMail(Mail.MailType.PersonRetiring, Utils.GetAgentName(_allPlayers[num3]), 7, 0, -1, _allPlayers[num3]);
			}
		}
	}

	/// <summary>
	/// Renews expiring contracts for automatic clubs after refreshing statuses; the user's club
	/// returns at once. count starts at the squad size and drops for each player let go. Once it is
	/// under 19, every further expiring player is renewed for 2 years whenever his wage estimate
	/// beats his minimum wage. For example, 20 players with two let go leaves 18, so the next
	/// player is kept whatever his status.
	/// </summary>
	public void RenegotiateContracts()
	{
		UpdateSquadStatuses();
		int count = _allPlayers.Count;
		int num = 0;
		if (_parentClub == GameController.Instance.GetMyClub())
		{
			return;
		}
		for (int num2 = _allPlayers.Count - 1; num2 >= 0; num2--)
		{
			if (_allPlayers[num2] == null || _allPlayers[num2].IsOnLoan() || _allPlayers[num2].IsRetiring() || _allPlayers[num2].GetContractExpiryYear() > DateManager.GetDate().Year)
			{
				continue;
			}
			if (count < 19)
			{
				num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
				if (num > _allPlayers[num2].GetMinimumWage())
				{
					_allPlayers[num2].Wage = num;
					_allPlayers[num2].ExtendContract(2);
				}
				else
				{
					count--;
				}
				continue;
			}
			int num3 = 0;
			int num4 = 2;
			if (_parentClub._staffController.GetStaffMember(StaffType.U23Manager) != null)
			{
				num4 = 4;
			}
			// Otherwise status decides. First-string players under 22 need Potential above the
			// club rating minus 2 (3 years), and older ones need Overall above the club rating
			// minus 5 (2 years). Reserves need Overall above the club rating minus 3. Prospects
			// need Potential above the club rating minus 2. Surplus players need Overall above the
			// club rating (1 year). Every renewal also needs the wage estimate to exceed the
			// minimum wage.
			switch (_allPlayers[num2]._squadStatus)
			{
			case SquadStatus.FirstString:
				if (_allPlayers[num2].GetAge() < 22)
				{
					if (!((float)_allPlayers[num2].Potential > (float)_parentClub.GetClubRating() - 2f))
					{
						count--;
						break;
					}
					num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
					if (num > _allPlayers[num2].GetMinimumWage())
					{
						_allPlayers[num2].Wage = num;
						_allPlayers[num2].ExtendContract(3);
					}
					else
					{
						count--;
					}
				}
				else if (!(_allPlayers[num2].Overall > (float)_parentClub.GetClubRating() - 5f))
				{
					count--;
				}
				else
				{
					num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
					if (num > _allPlayers[num2].GetMinimumWage())
					{
						_allPlayers[num2].Wage = num;
						_allPlayers[num2].ExtendContract(2);
					}
					else
					{
						count--;
					}
				}
				break;
			case SquadStatus.Reserves:
				if (!((float)_allPlayers[num2].Overall > (float)_parentClub.GetClubRating() - 3f))
				{
					count--;
					break;
				}
				num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
				if (num > _allPlayers[num2].GetMinimumWage())
				{
					_allPlayers[num2].Wage = num;
					_allPlayers[num2].ExtendContract(2);
				}
				else
				{
					count--;
				}
				break;
			case SquadStatus.Prospects:
				if (num3 > num4)
				{
					break;
				}
				if (!((float)_allPlayers[num2].Potential > (float)_parentClub.GetClubRating() - 2f))
				{
					count--;
					break;
				}
				num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
				if (num > _allPlayers[num2].GetMinimumWage())
				{
					_allPlayers[num2].Wage = num;
					_allPlayers[num2].ExtendContract(2);
					num3++;
				}
				else
				{
					count--;
				}
				break;
			case SquadStatus.Surplus:
				if ((float)_allPlayers[num2].Overall > (float)_parentClub.GetClubRating())
				{
					num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
					if (num > _allPlayers[num2].GetMinimumWage())
					{
						_allPlayers[num2].Wage = num;
						_allPlayers[num2].ExtendContract(1);
					}
					else
					{
						count--;
					}
				}
				else
				{
					count--;
				}
				break;
			}
		}
		// Loaned-out players get the estimate written to ListedValue rather than Wage, because
		// RetrieveLoan restores Wage from ListedValue when the loan ends.
		for (int num5 = _loanedOut.Count - 1; num5 >= 0; num5--)
		{
			if (_loanedOut[num5] == null || _loanedOut[num5].IsRetiring() || _loanedOut[num5].GetContractExpiryYear() > DateManager.GetDate().Year)
			{
				continue;
			}
			if (count < 19)
			{
				num = _loanedOut[num5].GetWageEstimateForClub(_parentClub);
				if (num > _loanedOut[num5].GetMinimumWage())
				{
					_loanedOut[num5].ListedValue = num;
					_loanedOut[num5].ExtendContract(2);
				}
				else
				{
					count--;
				}
				continue;
			}
			if (_loanedOut[num5].GetAge() < 21)
			{
				if ((float)_loanedOut[num5].Potential > (float)_parentClub.GetClubRating() - 2f)
				{
					num = _loanedOut[num5].GetWageEstimateForClub(_parentClub);
					if (num > _loanedOut[num5].GetMinimumWage())
					{
						_loanedOut[num5].ListedValue = num;
						_loanedOut[num5].ExtendContract(2);
					}
					else
					{
						count--;
					}
				}
				else
				{
					count--;
				}
				return;
			}
			if ((float)_loanedOut[num5].Overall > (float)_parentClub.GetClubRating())
			{
				num = _loanedOut[num5].GetWageEstimateForClub(_parentClub);
				if (num > _loanedOut[num5].GetMinimumWage())
				{
					_loanedOut[num5].ListedValue = num;
					_loanedOut[num5].ExtendContract(1);
				}
				else
				{
					count--;
				}
				return;
			}
			count--;
			return;
		}
	}

	/// <summary>
	/// Collects up to three key players, keeping those with the highest rounded overall. For the
	/// user's club they must beat the manager's rating, beat the club rating by more than 2 and be
	/// under 32. For other clubs they must be first string, under 33 and beat the club rating by
	/// more than 2. Once three are held, the list is sorted in descending order and the last is
	/// replaced by a better newcomer, so the order is not kept after the final swap.
	/// </summary>
	public List<Player> GetTopPlayers()
	{
		List<Player> list = new List<Player>();
		Staff staffMember = _parentClub.GetStaffMember(StaffType.Manager);
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i] == null || _allPlayers[i].IsOnLoan())
			{
				continue;
			}
			bool flag = false;
			if (_parentClub == GameController.Instance.GetMyClub())
			{
				if ((float)_allPlayers[i].GetRoundedOverallRating() > (float)staffMember.Rating && _allPlayers[i].GetAge() < 32 && (float)_allPlayers[i].GetRoundedOverallRating() > (float)_parentClub.GetClubRating() + 2f)
				{
					flag = true;
				}
			}
			else if (_allPlayers[i]._squadStatus == SquadStatus.FirstString && _allPlayers[i].GetAge() < 33 && (float)_allPlayers[i].GetRoundedOverallRating() > (float)_parentClub.GetClubRating() + 2f)
			{
				flag = true;
			}
			if (!flag)
			{
				continue;
			}
			if (list.Count < 3)
			{
				list.Add(_allPlayers[i]);
				continue;
			}
			list.Sort((Player p1, Player p2) => p2.GetRoundedOverallRating().CompareTo(p1.GetRoundedOverallRating()));
			if (list[list.Count - 1] != null && _allPlayers[i].GetRoundedOverallRating() > list[list.Count - 1].GetRoundedOverallRating())
			{
				list.Remove(list[list.Count - 1]);
				list.Add(_allPlayers[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Players aged 27 to 30, rated above the club, with over 90 in the job and 2 to 24 months of
	/// contract left, send a mail when Random.Range(0,100) is above 50. That is 49 of the 100
	/// values.
	/// </summary>
	public void SeeIfAnyPlayersWantToSignForLife()
	{
		for (int num = 0; num < _allPlayers.Count; num++)
		{
			int age = _allPlayers[num].GetAge();
			int remainingContractMonths = _allPlayers[num].GetRemainingContractMonths();
			if (age >= 27 && age <= 30 && _allPlayers[num].GetRoundedOverallRating() > _parentClub.GetClubRating() && _allPlayers[num].GetTimeInJob() > 90 && remainingContractMonths <= 24 && remainingContractMonths > 1 && UnityEngine.Random.Range(0, 100) > 50)
			{
				MailManager.AddMail(Mail.MailType.PlayerWantsToEndCareerWithClub, Utils.GetAgentName(_allPlayers[num]), 7, 0, -1, _allPlayers[num]);
			}
		}
	}

	/// <summary>
	/// Handles top players whose contract ends next year. The user's club gets a manager mail
	/// instead. Other clubs raise the wage by a random factor from topPlayerWageIncreases and
	/// extend by 2 years, or by 1 from age 31, logging the deal as a move from the club to itself.
	/// </summary>
	public void ExtendTopPlayerDeals()
	{
		List<Player> topPlayers = GetTopPlayers();
		Staff staffMember = _parentClub.GetStaffMember(StaffType.Manager);
		for (int i = 0; i < topPlayers.Count; i++)
		{
			if (topPlayers[i].GetContractExpiryYear() == DateManager.GetDate().Year + 1)
			{
				if (_parentClub == GameController.Instance.GetMyClub())
				{
					MailManager.AddMail(Mail.MailType.ManagerKeyPlayerDealRequest, staffMember.Name, 14, 0, -1, topPlayers[i]);
					continue;
				}
				float f = topPlayerWageIncreases[UnityEngine.Random.Range(0, topPlayerWageIncreases.Length)];
				int num = (int)((float)(int)topPlayers[i].Wage * f);
				topPlayers[i].Wage = num;
				int term = 0;
				if (topPlayers[i].GetAge() < 31)
				{
					term = 2;
				}
				else
				{
					term = 1;
				}
				topPlayers[i].ExtendContract(term);
				TransferMarket.AddToGlobalTransferHistory(topPlayers[i], DateManager.GetDate(), _parentClub, _parentClub, topPlayers[i].Wage);
			}
		}
	}

	/// <summary>
	/// User's club only: the names of players whose contract ends this year or earlier are joined
	/// with commas, in reverse roster order, into one board mail.
	/// </summary>
	public void FinalPlayerContractsExpiringReminder()
	{
		Club myClub = GameController.Instance.GetMyClub();
		string text = string.Empty;
		for (int num = _allPlayers.Count - 1; num >= 0; num--)
		{
			if (_allPlayers[num] != null && _allPlayers[num].GetContractExpiryYear() <= DateManager.GetDate().Year && _parentClub == myClub)
			{
				if (text.Length == 0)
				{
					text += _allPlayers[num].PlayerName;
					continue;
				}
				text += ", ";
				text += _allPlayers[num].PlayerName;
			}
		}
		if (text.Length > 0)
		{
			MailManager.AddMail(Mail.MailType.BoardContractsExpiring, ScriptLocalization.The_Board, 7, 0, -1, null, null, null, 0, text);
		}
	}

	/// <summary>
	/// Releases every player whose contract has ended, without severance, at any club; names are
	/// collected only for the user's club. The loop runs backwards because ReleasePlayer removes
	/// from _allPlayers.
	/// </summary>
	public void ResolveRemainingContracts()
	{
		Club myClub = GameController.Instance.GetMyClub();
		string text = string.Empty;
		for (int num = _allPlayers.Count - 1; num >= 0; num--)
		{
			if (_allPlayers[num] != null && _allPlayers[num].GetContractExpiryYear() <= DateManager.GetDate().Year)
			{
				if (_parentClub == myClub)
				{
					if (text.Length == 0)
					{
						text += _allPlayers[num].PlayerName;
					}
					else
					{
						text += ", ";
						text += _allPlayers[num].PlayerName;
					}
				}
				ReleasePlayer(_allPlayers[num], severance: false);
			}
		}
		if (text.Length > 0)
		{
			MailManager.AddMail(Mail.MailType.ContractExpired, ScriptLocalization.The_Board, 7, 0, -1, null, null, null, 0, text);
		}
	}

	/// <summary>
	/// Season contract pass. Expired contracts at automatic clubs follow the same status rules as
	/// RenegotiateContracts, except that the young first-string cutoff is under 21 and retiring
	/// players are not renewed. A player whose contract is still expired is then released at
	/// automatic clubs, and at the user's club when he won't renew or rates at or above the club.
	/// </summary>
	public void ResolveContracts()
	{
		Club myClub = GameController.Instance.GetMyClub();
		UpdateSquadStatuses();
		int num = 0;
		string text = string.Empty;
		for (int num2 = _allPlayers.Count - 1; num2 >= 0; num2--)
		{
			if (_allPlayers[num2] == null)
			{
				continue;
			}
			if (_allPlayers[num2].GetContractExpiryYear() <= DateManager.GetDate().Year)
			{
				if (_parentClub != myClub && !_allPlayers[num2].IsRetiring())
				{
					int num3 = 0;
					switch (_allPlayers[num2]._squadStatus)
					{
					case SquadStatus.FirstString:
						if (_allPlayers[num2].GetAge() < 21)
						{
							if ((float)_allPlayers[num2].Potential > (float)_parentClub.GetClubRating() - 2f)
							{
								num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
								if (num > _allPlayers[num2].GetMinimumWage())
								{
									_allPlayers[num2].Wage = num;
									_allPlayers[num2].ExtendContract(3);
								}
							}
						}
						else if ((float)_allPlayers[num2].Overall > (float)_parentClub.GetClubRating() - 5f)
						{
							num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
							if (num > _allPlayers[num2].GetMinimumWage())
							{
								_allPlayers[num2].Wage = num;
								_allPlayers[num2].ExtendContract(2);
							}
						}
						break;
					case SquadStatus.Reserves:
						if ((float)_allPlayers[num2].Overall > (float)_parentClub.GetClubRating() - 3f)
						{
							num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
							if (num > _allPlayers[num2].GetMinimumWage())
							{
								_allPlayers[num2].Wage = num;
								_allPlayers[num2].ExtendContract(2);
							}
						}
						break;
					case SquadStatus.Prospects:
						if (num3 <= 2 && (float)_allPlayers[num2].Potential > (float)_parentClub.GetClubRating() - 2f)
						{
							num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
							if (num > _allPlayers[num2].GetMinimumWage())
							{
								_allPlayers[num2].Wage = num;
								_allPlayers[num2].ExtendContract(2);
								num3++;
							}
						}
						break;
					case SquadStatus.Surplus:
						if ((float)_allPlayers[num2].Overall > (float)_parentClub.GetClubRating())
						{
							num = _allPlayers[num2].GetWageEstimateForClub(_parentClub);
							if (num > _allPlayers[num2].GetMinimumWage())
							{
								_allPlayers[num2].Wage = num;
								_allPlayers[num2].ExtendContract(2);
							}
						}
						break;
					}
				}
				if (_allPlayers[num2].GetContractExpiryYear() <= DateManager.GetDate().Year && (_parentClub != myClub || _allPlayers[num2].GetWontRenewContract() || _allPlayers[num2].GetRoundedOverallRating() >= myClub.GetClubRating()))
				{
					ReleasePlayer(_allPlayers[num2], severance: false);
				}
				continue;
			}
			// Unexpired contracts are rescaled once the calendar year passes a fixed threshold and
			// the tier differs from LastTier. A higher tier number cuts the wage to 0.4 when
			// coming from tier 1, else 0.75. A lower tier number raises it by 1.6 into tier 1,
			// else 1.25, but only for players with over 60 in the job. The new wage is the larger
			// of that result and the rounded estimate: 20000 moving from tier 1 to tier 2 becomes
			// 8000, or 9500 if that is the estimate.
			if (!(DateManager.GetDate().Year > 2019) || _parentClub.LastTier == _parentClub.GetTier())
			{
				continue;
			}
			float num4 = _allPlayers[num2].Wage;
			if (_parentClub.GetTier() > _parentClub.LastTier)
			{
				if (_parentClub.LastTier == 1)
				{
					num4 *= 0.4f;
				}
				else
				{
					num4 *= 0.75f;
				}
			}
			else if (_allPlayers[num2].GetTimeInJob() > 60)
			{
				if (_parentClub.GetTier() == 1)
				{
					num4 *= 1.6f;
				}
				else
				{
					num4 *= 1.25f;
				}
			}
			num4 = Utils.RoundToSignificantFigure(num4);
			num = (int)Utils.RoundToSignificantFigure(_allPlayers[num2].GetWageEstimateForClub(_parentClub));
			if (num > (float)(int)num4)
			{
				_allPlayers[num2].Wage = num;
			}
			else
			{
				_allPlayers[num2].Wage = (int)num4;
			}
		}
		if (_parentClub == myClub && text.Length > 0)
		{
			MailManager.AddMail(Mail.MailType.ContractExpired, ScriptLocalization.The_Board, 7, 0, -1, null, null, null, 0, text);
		}
	}

	/// <summary>
	/// Moves a player into this club. If he belongs to a club, the fee is paid to it and that club
	/// releases him first. This must come before the wage is set here, because ReleasePlayer clears
	/// the wage and value. The default term is 1 year past age 32, 2 to 4 years under 22, otherwise
	/// 2 to 3 years, ending at the start of month 7 of the current year plus the term.
	/// </summary>
	public void Hire(Player hiree, int wage, int fee, int term = -1, int withAlternateSigningOnFee = -1)
	{
		Club club = hiree.GetClub();
		if (hiree.IsOnLoan())
		{
			Debug.LogError("ERROR: Loaned out player sold to another club!!!");
		}
		// A ClubID of -10 is treated like having no club for the signing-on fee. For the user's
		// club it also brings the youth-promotion headline.
		bool flag = hiree.ClubID == -10;
		if (club != null)
		{
			// When the selling club is the user's, sales are tracked. A first-string player sold
			// for at least 1.2 times his generic valuation queues a press question, and big fees
			// unlock sale achievements.
			if (club == GameController.Instance.GetMyClub())
			{
				DataManager.Instance.CurrentUser.playerSales += fee;
				if (hiree._squadStatus == SquadStatus.FirstString && fee >= (int)(hiree.GetGenericPlayerValuation() * 1.2f))
				{
					MatchDayPrePressConference.SetPendingPreMatchQuestion(MatchDayPrePressConference.PreConferenceType.SoldFirstStringPlayer, hiree._pID);
				}
				if (fee >= 10000000)
				{
					AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SellPlayerFor10Mil);
				}
				if (fee >= 20000000)
				{
					AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SellPlayerFor20Mil);
				}
				if (fee >= 40000000)
				{
					AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SellPlayerFor40Mil);
				}
			}
			_parentClub._financeController.PayTransferFee(hiree.GetClub(), fee);
			club._squadController.ReleasePlayer(hiree, severance: false, _parentClub, fee);
		}
		hiree.BlockTransfers();
		hiree.SetClub(_parentClub);
		hiree.Wage = wage;
		hiree.ResetSeasonStats();
		_allPlayers.Add(hiree);
		if (term == -1)
		{
			if (hiree.GetAge() > 32)
			{
				term = 1;
			}
			else if (hiree.GetAge() < 22)
			{
				term = UnityEngine.Random.Range(2, 5);
			}
			else
			{
				term = UnityEngine.Random.Range(2, 4);
			}
		}
		hiree.SetContract(DateManager.GetDate(), new DateTime(DateManager.GetDate().Year + term, 7, 1));
		// An explicit signing-on fee replaces the agent fee. The second signing-on call flags
		// whether he came from another club.
		if (withAlternateSigningOnFee > 0)
		{
			_parentClub._financeController.PaySigningOnFee(withAlternateSigningOnFee);
		}
		else
		{
			_parentClub._financeController.PayAgentFee(wage, term);
		}
		if (flag || club == null)
		{
			_parentClub._financeController.PaySigningOnFee(wage, term, false);
		}
		else
		{
			_parentClub._financeController.PaySigningOnFee(wage, term, true);
		}
		if (fee > 20000000)
		{
			Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.BigSigning, hiree._pID, null, fee);
		}
		// For the user's club this updates sign counters and achievements, statuses, morale, news
		// and ticker messages, history and the shortlist. A pending search at the new player's
		// position is removed from the market; a search whose backup position matches has its
		// backup reset to the primary position.
		if (GameController.Instance.GetMyClub() == _parentClub)
		{
			DataManager.Instance.CurrentUser.PlayersSigned++;
			if (DataManager.Instance.CurrentUser.PlayersSigned >= 50)
			{
				AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Sign50Players);
			}
			if (DataManager.Instance.CurrentUser.PlayersSigned >= 100)
			{
				AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Sign100Players);
			}
			if (fee >= 1000000)
			{
				AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SignPlayer1Mil);
			}
			if (fee >= 10000000)
			{
				AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SignPlayer10Mil);
			}
			if (fee >= 30000000)
			{
				AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SignPlayer30Mil);
			}
			if (fee >= 50000000)
			{
				AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.SignPlayer50Mil);
			}
			DataManager.Instance.CurrentUser.playerPurchases += fee;
			UpdateSquadStatuses();
			MoraleManager.UpdateMoraleAfterHiringPlayer(hiree);
			Staff staffMember = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);
			if (flag)
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.YouthPlayerPromoted, hiree._pID, null, -1);
			}
			else if ((float)hiree.GetRoundedOverallRating() > (float)_parentClub.GetClubRating() + 1f)
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewSigningFans1, hiree._pID);
			}
			else if ((float)hiree.GetRoundedOverallRating() < (float)_parentClub.GetClubRating() - 2f)
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewSigningFans3, hiree._pID);
			}
			if (TransferMarket.WasPlayerRecentManagerRequest(hiree._pID, out var _))
			{
				PanelManager.Instance.ShowTickerTapeMessage(staffMember, TickerTapeEntry.TickerTapePanelType.ManagerHappyPlayerSigned, null, ScriptLocalization.ButtonOkay, 1, hiree._pID);
			}
			else if (hiree.GetRoundedOverallRating() >= staffMember.Rating + 3)
			{
				PanelManager.Instance.ShowTickerTapeMessage(staffMember, TickerTapeEntry.TickerTapePanelType.ManagerLikesNewSigning, null, ScriptLocalization.ButtonOkay, 1, hiree._pID);
			}
			TransferMarket.AddToTransferHistory(hiree, DateManager.GetDate(), club, _parentClub, fee);
			if (TransferMarket.IsShortlisted(hiree))
			{
				TransferMarket.RemoveShortlistedPlayer(hiree);
			}
			if (_activeSearch != null)
			{
				if (_activeSearch._position == hiree.Position)
				{
					TransferMarket.RemoveSearchRequest(_activeSearch);
				}
				else if (_activeSearch._backupPosition == hiree.Position)
				{
					_activeSearch._backupPosition = _activeSearch._position;
				}
			}
			// The fanbase changes by 0.2% per rating point away from the club rating, only for
			// gaps over 4. An active rating of 80 at a club rated 70 gives 1.02. A 62 aged 22 or
			// over gives 0.984.
			if (hiree.GetActiveRating() > _parentClub.GetClubRating() + 4)
			{
				float num = (float)hiree.GetActiveRating() - _parentClub.GetClubRating();
				num *= 0.002f;
				num += 1f;
				_parentClub.AdjustFanbaseByPercentage(num);
			}
			else if (hiree.GetActiveRating() < _parentClub.GetClubRating() - 4 && hiree.GetAge() >= 22)
			{
				float num2 = (float)hiree.GetActiveRating() - _parentClub.GetClubRating();
				num2 *= 0.002f;
				num2 += 1f;
				_parentClub.AdjustFanbaseByPercentage(num2);
			}
			_parentClub.CheckBudgets();
		}
		else
		{
			// Other clubs put new signings straight into the first string with morale of 75 to 95.
			hiree.SetSquadStatus(SquadStatus.FirstString);
			hiree.Morale = UnityEngine.Random.Range(75f, 95f);
		}
		hiree.UpdateValue();
		TransferMarket.AddToGlobalTransferHistory(hiree, DateManager.GetDate(), club, _parentClub, fee);
		_parentClub.UpdateClubRating();
	}

	/// <summary>
	/// Borrowing side. The wage share is rounded to the nearest 50, so 1234 becomes 1250. The owner
	/// is told first, while GetClub still returns it, so it can move the player to its _loanedOut
	/// and book the wage gap. Only then is the club switched to this one.
	/// </summary>
	public void Loan(Player loanee, int wagePortion)
	{
		wagePortion = (int)(Mathf.Round((float)wagePortion / 50f) * 50f);
		if (loanee.GetClub() != null)
		{
			loanee.LoanOut();
			loanee.GetClub()._squadController.LoanOutPlayer(loanee, wagePortion);
		}
		else
		{
			Debug.LogError("Loaning player with no club");
			return;
		}
		Club club = loanee.GetClub();
		loanee.SetClub(_parentClub);
		loanee.Wage = wagePortion;
		loanee.ResetSeasonStats();
		_allPlayers.Add(loanee);
		if (_parentClub == GameController.Instance.GetMyClub())
		{
			TransferMarket.AddToTransferHistory(loanee, DateManager.GetDate(), club, _parentClub, -1);
			MailManager.AddMail(Mail.MailType.LoanOfferClubAccept, ScriptLocalization.The_Board, 14, 0, -1, loanee, null, club);
			if (TransferMarket.IsShortlisted(loanee))
			{
				TransferMarket.RemoveShortlistedPlayer(loanee);
			}
			if (_activeSearch != null)
			{
				if (_activeSearch._position == loanee.Position)
				{
					TransferMarket.RemoveSearchRequest(_activeSearch);
				}
				else if (_activeSearch._backupPosition == loanee.Position)
				{
					_activeSearch._backupPosition = _activeSearch._position;
				}
			}
			_parentClub.CheckBudgets();
		}
		TransferMarket.AddToGlobalTransferHistory(loanee, DateManager.GetDate(), club, _parentClub, -1);
		_parentClub.UpdateClubRating();
	}

	/// <summary>
	/// Owner side: books the part of the listed wage the borrower does not pay, never below zero. A
	/// listed wage of 5000 with 2000 paid gives 3000.
	/// </summary>
	private void LoanOutPlayer(Player loanee, int reducedWage)
	{
		_parentClub._financeController.AddLoaneeWage(Mathf.Max(loanee.GetListedValue() - reducedWage, 0));
		_loanedOut.Add(loanee);
		if (_allPlayers.Contains(loanee))
		{
			_allPlayers.Remove(loanee);
		}
		else
		{
			Debug.LogError("Trying to loan player from club he doesn't play at");
		}
	}

	/// <summary>
	/// Rebuilds the owner-side bookkeeping with the same formula, using the wage the borrower now
	/// pays. It does not touch _allPlayers.
	/// </summary>
	private void ReregisterLoan(Player loanee)
	{
		_parentClub._financeController.AddLoaneeWage(Mathf.Max(loanee.GetListedValue() - loanee.Wage, 0));
		_loanedOut.Add(loanee);
	}

	/// <summary>
	/// Ends every loan. The wage gap is removed, the borrower drops the player, his club and full
	/// wage (ListedValue) are restored, the loan flag is cleared and he returns to _allPlayers. The
	/// list is cleared after the loop rather than inside it.
	/// </summary>
	public void RetrieveLoans()
	{
		for (int i = 0; i < _loanedOut.Count; i++)
		{
			if (_loanedOut[i].GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
			{
				MailManager.AddMail(Mail.MailType.LoanExpired, ScriptLocalization.The_Board, 3, 0, -1, _loanedOut[i], null, _parentClub);
				TransferMarket.AddShortlistedPlayer(_loanedOut[i], StaffType.Scout);
			}
			_parentClub._financeController.RemoveLoaneeWage(_loanedOut[i].GetListedValue() - _loanedOut[i].Wage);
			_loanedOut[i].GetClub()._squadController.ReturnLoanee(_loanedOut[i]);
			_loanedOut[i].SetClub(_parentClub);
			_loanedOut[i].Wage = _loanedOut[i].GetListedValue();
			_loanedOut[i].RemoveFromLoan();
			_allPlayers.Add(_loanedOut[i]);
		}
		_loanedOut.Clear();
		_parentClub.UpdateClubRating();
	}

	/// <summary>
	/// Ends one loan with the same steps as RetrieveLoans. The mail depends on who the user is.
	/// When the user borrowed him, an early recall mails about injury or recall, a normal end mails
	/// about expiry, and he is shortlisted. When the user owns him, only the early recall of an
	/// injured player is mailed.
	/// </summary>
	public void RetrieveLoan(Player loanedPlayer, bool earlyRecall = false)
	{
		if (loanedPlayer.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
		{
			if (earlyRecall)
			{
				if (loanedPlayer.IsInjured())
				{
					MailManager.AddMail(Mail.MailType.InjuredLoanBackToAIClub, ScriptLocalization.The_Board, 7, 0, -1, loanedPlayer);
				}
				else
				{
					MailManager.AddMail(Mail.MailType.LoanPlayerClubRecall, ScriptLocalization.The_Board, 7, 0, -1, loanedPlayer, null, _parentClub);
				}
			}
			else
			{
				MailManager.AddMail(Mail.MailType.LoanExpired, ScriptLocalization.The_Board, 7, 0, -1, loanedPlayer, null, _parentClub);
			}
			TransferMarket.AddShortlistedPlayer(loanedPlayer, StaffType.Scout);
		}
		else if (_parentClub == GameController.Instance.GetMyClub() && earlyRecall && loanedPlayer.IsInjured())
		{
			MailManager.AddMail(Mail.MailType.InjuredLoanBackToOurClub, ScriptLocalization.The_Board, 7, 0, -1, loanedPlayer, null, loanedPlayer.GetClub());
		}
		_parentClub._financeController.RemoveLoaneeWage(loanedPlayer.GetListedValue() - loanedPlayer.Wage);
		loanedPlayer.GetClub()._squadController.ReturnLoanee(loanedPlayer);
		loanedPlayer.SetClub(_parentClub);
		loanedPlayer.Wage = loanedPlayer.GetListedValue();
		loanedPlayer.RemoveFromLoan();
		_allPlayers.Add(loanedPlayer);
		_loanedOut.Remove(loanedPlayer);
		_parentClub.UpdateClubRating();
	}

	/// <summary>
	/// Borrower side of a loan ending: drops the player and recomputes the club rating.
	/// </summary>
	private void ReturnLoanee(Player loanee)
	{
		if (_allPlayers.Contains(loanee))
		{
			_allPlayers.Remove(loanee);
		}
		else
		{
			Debug.LogError("Trying to retrieve loaned player from club who doesn't have him");
		}
		_parentClub.UpdateClubRating();
	}

	/// <summary>
	/// Severance is remaining weeks times half the wage times a morale factor of at least 0.25,
	/// then rounded by RoundSeverence. For 52 weeks, a wage of 1000 and morale of 80, that is 52 x
	/// 500 x 0.8 = 20800 before rounding.
	/// </summary>
	public int GetDefaultSeverence(Player player)
	{
		float f = Mathf.Max(player.Morale / 100f, 0.25f);
		return (int)Utils.RoundSeverence((float)player.GetRemainingContractWeeks() * (float)(player.Wage / 2) * f);
	}

	/// <summary>
	/// Removes a player from this club. For a sale, movingToClub keeps his club link so the buyer
	/// can overwrite it; otherwise the link is cleared. Offer, enquiry and suspension mail about
	/// him is deleted, his listing and value are cleared and his wage is set to 0. The later steps
	/// run even when he was not in this squad.
	/// </summary>
	public void ReleasePlayer(Player firee, bool severance, Club movingToClub = null, int feePaid = 0)
	{
		if (firee == null)
		{
			return;
		}
		for (int num = _allPlayers.Count - 1; num >= 0; num--)
		{
			if (_allPlayers[num] == firee)
			{
				if (severance)
				{
					_parentClub._financeController.PaySeverance(GetDefaultSeverence(firee));
				}
				MailManager.ClearMailForPlayer(Mail.MailType.LoanEnquiryPlayer, firee);
				MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferReceived1, firee);
				MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferReceived2, firee);
				MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferReceived3, firee);
				MailManager.ClearMailForPlayer(Mail.MailType.OfferWithNoFee, firee);
				MailManager.ClearMailForPlayer(Mail.MailType.PlayerSuspended, firee);
				MailManager.ClearMailForPlayer(Mail.MailType.PlayerSuspendedManyYellows, firee);
				MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferWithdrawn, firee);
				if (firee.IsTransferListed())
				{
					firee.Unlist();
				}
				firee.ClearValue();
				firee.Wage = 0;
				if (movingToClub == null)
				{
					_allPlayers[num].SetClub(null);
				}
				_allPlayers.RemoveAt(num);
				break;
			}
		}
		// A free release may end a career. A retiring player at the user's club retires. Otherwise
		// players aged 33 or more roll 0..99 against (age-32)*16 for keepers and (age-32)*30 for
		// others, so age 34 gives 32% and 60%.
		if (movingToClub == null)
		{
			if (_parentClub == GameController.Instance.GetMyClub() && firee.IsRetiring())
			{
				firee.Retire();
			}
			else if (firee.GetAge() >= 33)
			{
				int num2 = UnityEngine.Random.Range(0, 100);
				if (firee.Position == PlayingPosition.GK)
				{
					if (num2 < (firee.GetAge() - 32) * 16)
					{
						firee.Retire();
					}
				}
				else if (num2 < (firee.GetAge() - 32) * 30)
				{
					firee.Retire();
				}
			}
		}
		// Status and the retiring flag are reset whether he retired or moves on.
		firee.SetSquadStatus(SquadStatus.None);
		firee.SetRetiring(false);
		_parentClub.UpdateClubRating();
		// For the user's club: morale update, history, ticker cleanup, a sale headline for sold
		// players rated above the club rating plus 1, and a budget check.
		if (_parentClub == GameController.Instance.GetMyClub())
		{
			MoraleManager.UpdateMoraleAfterLosingPlayer(firee);
			TransferMarket.AddToTransferHistory(firee, DateManager.GetDate(), _parentClub, movingToClub, feePaid);
			TickerTapeList.RemoveEntriesFromPlayer(firee);
			if ((float)firee.GetRoundedOverallRating() > (float)_parentClub.GetClubRating() + 1f && movingToClub != null)
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.PlayerSold, firee._pID);
			}
			_parentClub.CheckBudgets();
		}
		firee.ClearTransferState();
	}

	public List<Player> GetFirstStringPlayers()
	{
		List<Player> list = new List<Player>();
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i]._squadStatus == SquadStatus.FirstString)
			{
				list.Add(_allPlayers[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns both reserves and surplus players; unlike GetProspectPlayers, on-loan players are
	/// not excluded.
	/// </summary>
	public List<Player> GetSurplusAndReservePlayers()
	{
		List<Player> list = new List<Player>();
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i]._squadStatus == SquadStatus.Surplus || _allPlayers[i]._squadStatus == SquadStatus.Reserves)
			{
				list.Add(_allPlayers[i]);
			}
		}
		return list;
	}

	public List<Player> GetProspectPlayers()
	{
		List<Player> list = new List<Player>();
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (_allPlayers[i]._squadStatus == SquadStatus.Prospects && !_allPlayers[i].IsOnLoan())
			{
				list.Add(_allPlayers[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Counts players per playstyle code 0 to 4 and returns the most common one. Ties go to the
	/// manager's preferred code, otherwise to the lower code. An empty squad returns the manager's
	/// code when it lies in 0..4, otherwise 5.
	/// </summary>
	public PlayStyle GetSquadsPrefferedPlayStyle()
	{
		int count = _allPlayers.Count;
		int num = 0;
		int num2 = 0;
		int num3 = 5;
		int preferredPlaystyle = _parentClub.GetStaffMember(StaffType.Manager).PreferredPlaystyle;
		for (int i = 0; i < 5; i++)
		{
			num = 0;
			for (int j = 0; j < count; j++)
			{
				if (_allPlayers[j].PreferredPlaystyle == i)
				{
					num++;
				}
			}
			if (num > num2 || (num == num2 && preferredPlaystyle == i))
			{
				num3 = i;
				num2 = num;
			}
		}
		return (PlayStyle)num3;
	}

	/// <summary>
	/// Style fit score: +0.2 when the assistant or the coach shares the manager's playstyle and
	/// -0.2 when not. The same applies to the first 11 entries of the roster list, not the match
	/// squad. Both staff matching plus 7 of 11 players matching gives 0.4 + 1.4 - 0.8 = 1.0.
	/// Without a manager the score is 0.
	/// </summary>
	public float GetStyleRating()
	{
		float num = 0f;
		Staff staffMember = _parentClub._staffController.GetStaffMember(StaffType.Manager);
		Staff staffMember2 = _parentClub._staffController.GetStaffMember(StaffType.AssistantManager);
		Staff staffMember3 = _parentClub._staffController.GetStaffMember(StaffType.Coach);
		if (staffMember != null)
		{
			if (staffMember2 != null)
			{
				num = ((staffMember2.PreferredPlaystyle != staffMember.PreferredPlaystyle) ? (num - 0.2f) : (num + 0.2f));
			}
			if (staffMember3 != null)
			{
				num = ((staffMember3.PreferredPlaystyle != staffMember.PreferredPlaystyle) ? (num - 0.2f) : (num + 0.2f));
			}
			List<Player> players = GetPlayers();
			for (int i = 0; i < 11 && i < players.Count; i++)
			{
				if (players[i] != null)
				{
					num = ((players[i].PreferredPlaystyle != staffMember.PreferredPlaystyle) ? (num - 0.2f) : (num + 0.2f));
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Each uninjured player's fitness is multiplied by 1.8 and capped at 100, so 50 becomes 90 and
	/// 60 becomes 100.
	/// </summary>
	public void SendPlayersToFitnessCamp()
	{
		for (int i = 0; i < _allPlayers.Count; i++)
		{
			if (!_allPlayers[i].IsInjured())
			{
				float f = Mathf.Min(_allPlayers[i].Fitness * 1.8f, 100f);
				_allPlayers[i].Fitness = f;
			}
		}
	}
}
