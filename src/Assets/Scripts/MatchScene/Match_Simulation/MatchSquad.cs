/*
 * Holds one side's lineup, staff and tactics during a simulated match, and works out
 * game-plan-adjusted tactics and squad strength ratings. PrepareGamePlan and UpdateGamePlan set a
 * GamePlan from rating gap, venue, score and clock. The GetFormation, GetPlayStyle,
 * GetDefensiveTactic and GetMentality getters then rewrite the stored base tactic through it
 * unless asked not to, or until CancelGamePlan suppresses it. The rating methods build
 * position-weighted averages over outfield slots from FormationManager origins. GetStaffMod caches
 * a clamped multiplier from staff, squad and user data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MatchSquad
{
	/// <summary>
	/// Slots line up with FormationManager position indices; the rating methods skip slot 0 and
	/// treat null slots as empty positions.
	/// </summary>
	public Player[] _activePlayers = new Player[11];
	public List<Player> _reserves = new List<Player>();
	public MatchStats _stats = new MatchStats();
	public Staff _manager;
	public Staff _assManager;
	public Staff _coach;
	private FormationID _formation;
	private PlayStyle _playStyle;
	private DefensiveTactic _defenseTactic;
	private Mentality _mentality;
	public bool _initialised;
	/// <summary>
	/// Lazy cache for GetStaffMod; zero means not yet computed.
	/// </summary>
	private float _staffMod;
	private float _attackRating;
	private float _possessionRating;
	private float _defenseRating;
	/// <summary>
	/// Adjusts the tactic getters; Normal leaves every base value unchanged.
	/// </summary>
	private GamePlan gamePlan;
	private GamePlan previousGamePlan;
	/// <summary>
	/// While true, the getters return base values and UpdateGamePlan does nothing until it is
	/// called again with matchTime 0.
	/// </summary>
	private bool ignoreGamePlan;
	/// <summary>
	/// Set by a pre-match formation change; it makes UpdateGamePlan keep the current plan up to
	/// minute 68.
	/// </summary>
	private bool planAlteredPreMatch;
	public int _injuries;

	public GamePlan GetGamePlan()
	{
		return gamePlan;
	}

	/// <summary>
	/// Passing false, or a cancelled plan, gives the manager's base formation. Otherwise the nested
	/// checks choose a remapping table per plan. Normal and any unlisted plan or formation return
	/// the base formation unchanged. For example, 442 becomes 541 under VeryDefensive and 424 under
	/// AllOutAttack.
	/// </summary>
	public FormationID GetFormation(bool withGamePlan = true)
	{
		if (!withGamePlan || ignoreGamePlan)
		{
			return _formation;
		}
		GamePlan gamePlan = this.gamePlan;
		if (gamePlan != GamePlan.VeryDefensive)
		{
			if (gamePlan != GamePlan.Cautious)
			{
				if (gamePlan != GamePlan.Normal)
				{
					if (gamePlan != GamePlan.Attacking)
					{
						if (gamePlan == GamePlan.AllOutAttack)
						{
							// Most shapes push to a front three or four, but 4321 goes only to 433
							// and 541 only to 343.
							switch (_formation)
							{
							case FormationID._352:
								return FormationID._334;
							case FormationID._343:
								return FormationID._334;
							case FormationID._3412:
								return FormationID._334;
							case FormationID._3421:
								return FormationID._334;
							case FormationID._334:
								return FormationID._334;
							case FormationID._451:
								return FormationID._424;
							case FormationID._442:
								return FormationID._424;
							case FormationID._442D:
								return FormationID._424;
							case FormationID._424:
								return FormationID._424;
							case FormationID._433:
								return FormationID._424;
							case FormationID._4231:
								return FormationID._424;
							case FormationID._4321:
								return FormationID._433;
							case FormationID._4411:
								return FormationID._424;
							case FormationID._4141:
								return FormationID._424;
							case FormationID._532:
								return FormationID._334;
							case FormationID._541:
								return FormationID._343;
							default:
								return _formation;
							}
						}
						return _formation;
					}
					// Attacking mostly keeps the shape or moves a midfielder forward, such as 4231
					// to 433 and 4141 to 442D.
					switch (_formation)
					{
					case FormationID._352:
						return FormationID._352;
					case FormationID._343:
						return FormationID._343;
					case FormationID._3412:
						return FormationID._343;
					case FormationID._3421:
						return FormationID._3412;
					case FormationID._334:
						return FormationID._334;
					case FormationID._451:
						return FormationID._4411;
					case FormationID._442:
						return FormationID._442;
					case FormationID._442D:
						return FormationID._442D;
					case FormationID._424:
						return FormationID._424;
					case FormationID._433:
						return FormationID._433;
					case FormationID._4231:
						return FormationID._433;
					case FormationID._4321:
						return FormationID._4231;
					case FormationID._4411:
						return FormationID._442;
					case FormationID._4141:
						return FormationID._442D;
					case FormationID._532:
						return FormationID._532;
					case FormationID._541:
						return FormationID._541;
					default:
						return _formation;
					}
				}
				else
				{
					return _formation;
				}
			}
			else
			{
				// Cautious swaps attacking shapes for deeper variants, for example 433 to 4321 and
				// 424 to 442.
				switch (_formation)
				{
				case FormationID._352:
					return FormationID._352;
				case FormationID._343:
					return FormationID._343;
				case FormationID._3412:
					return FormationID._3421;
				case FormationID._3421:
					return FormationID._3421;
				case FormationID._334:
					return FormationID._343;
				case FormationID._451:
					return FormationID._451;
				case FormationID._442:
					return FormationID._442;
				case FormationID._442D:
					return FormationID._4321;
				case FormationID._424:
					return FormationID._442;
				case FormationID._433:
					return FormationID._4321;
				case FormationID._4231:
					return FormationID._4141;
				case FormationID._4321:
					return FormationID._4321;
				case FormationID._4411:
					return FormationID._4411;
				case FormationID._4141:
					return FormationID._4141;
				case FormationID._532:
					return FormationID._532;
				case FormationID._541:
					return FormationID._541;
				default:
					return _formation;
				}
			}
		}
		else
		{
			// VeryDefensive drops back-three shapes to 532 or 541 and back-four shapes to 451,
			// apart from 424, which becomes 4411.
			switch (_formation)
			{
			case FormationID._352:
				return FormationID._532;
			case FormationID._343:
				return FormationID._541;
			case FormationID._3412:
				return FormationID._541;
			case FormationID._3421:
				return FormationID._541;
			case FormationID._334:
				return FormationID._532;
			case FormationID._451:
				return FormationID._541;
			case FormationID._442:
				return FormationID._541;
			case FormationID._442D:
				return FormationID._451;
			case FormationID._424:
				return FormationID._4411;
			case FormationID._433:
				return FormationID._451;
			case FormationID._4231:
				return FormationID._451;
			case FormationID._4321:
				return FormationID._451;
			case FormationID._4411:
				return FormationID._451;
			case FormationID._4141:
				return FormationID._451;
			case FormationID._532:
				return FormationID._541;
			case FormationID._541:
				return FormationID._541;
			default:
				return _formation;
			}
		}
	}

	public string GetDebugFormationText()
	{
		// Assumes _manager is set and has a club.
		return _manager.GetClub().ClubName + " default formation = " + _formation.ToString() + ", gamePlan = " + gamePlan.ToString() + ", actual formation = " + GetFormation().ToString();
	}

	public void ResetFormation()
	{
		// Leaves the formation unchanged when there is no manager.
		if (_manager != null)
		{
			SetFormation(_manager.PreferredFormation);
		}
	}

	public void SetFormation(FormationID formation)
	{
		_formation = formation;
	}

	/// <summary>
	/// Resets the plan to Normal so GetFormation returns exactly the chosen shape. A pre-match
	/// change also freezes the plan until minute 68 via planAlteredPreMatch.
	/// </summary>
	public void SetFormationAndUpdateGamePlan(FormationID formation, bool preMatch)
	{
		if (_manager.GetClub() == GameController.Instance.GetMyClub())
		{
			Debug.Log("Changing my formation");
		}
		_formation = formation;
		gamePlan = GamePlan.Normal;
		if (preMatch)
		{
			planAlteredPreMatch = true;
		}
	}

	/// <summary>
	/// The unsigned casts test numeric enum ranges: (uint)(x - 1) &lt;= 3 matches values 1 to 4,
	/// and (uint)(x - 2) &lt;= 2 matches values 2 to 4. A value below the lower bound wraps to a
	/// large number and fails the test.
	/// </summary>
	public PlayStyle GetPlayStyle(bool withGamePlan = true)
	{
		if (!withGamePlan || ignoreGamePlan)
		{
			return _playStyle;
		}
		switch (gamePlan)
		{
		case GamePlan.VeryDefensive:
		{
			PlayStyle playStyle5 = _playStyle;
			if ((uint)(playStyle5 - 1) <= 3u)
			{
				return PlayStyle.Counter;
			}
			return _playStyle;
		}
		case GamePlan.Cautious:
		{
			PlayStyle playStyle3 = _playStyle;
			// Possession survives Cautious; the remaining values 2 to 4 become Counter.
			if (playStyle3 == PlayStyle.Possession)
			{
				return PlayStyle.Possession;
			}
			if ((uint)(playStyle3 - 2) <= 2u)
			{
				return PlayStyle.Counter;
			}
			return _playStyle;
		}
		case GamePlan.Normal:
			return _playStyle;
		case GamePlan.Attacking:
		{
			PlayStyle playStyle = _playStyle;
			if (playStyle == PlayStyle.Possession)
			{
				return PlayStyle.Possession;
			}
			if (playStyle == PlayStyle.Direct)
			{
				return PlayStyle.Direct;
			}
			if (playStyle == PlayStyle.LongBall)
			{
				return PlayStyle.LongBall;
			}
			// Under Attacking only Counter changes, to Direct.
			if (playStyle == PlayStyle.Counter)
			{
				return PlayStyle.Direct;
			}
			return _playStyle;
		}
		case GamePlan.AllOutAttack:
		{
			PlayStyle playStyle4 = _playStyle;
			if (playStyle4 == PlayStyle.Possession)
			{
				return PlayStyle.Direct;
			}
			if ((uint)(playStyle4 - 2) <= 2u)
			{
				return PlayStyle.LongBall;
			}
			return _playStyle;
		}
		default:
			return _playStyle;
		}
	}

	public void SetPlaystyle(PlayStyle playStyle)
	{
		_playStyle = playStyle;
	}

	public DefensiveTactic GetDefensiveTactic(bool withGamePlan = true)
	{
		if (!withGamePlan || ignoreGamePlan)
		{
			return _defenseTactic;
		}
		// Same pattern as the play style: VeryDefensive and AllOutAttack force values 0 to 2 to
		// DropOff or HighPressing. Cautious and Attacking move values 1 and 2 one step, to
		// Balanced or to HighPressing, and treat DropOff separately.
		switch (gamePlan)
		{
		case GamePlan.VeryDefensive:
		{
			DefensiveTactic defensiveTactic5 = _defenseTactic;
			if ((uint)defensiveTactic5 <= 2u)
			{
				return DefensiveTactic.DropOff;
			}
			return _defenseTactic;
		}
		case GamePlan.Cautious:
		{
			DefensiveTactic defensiveTactic3 = _defenseTactic;
			if (defensiveTactic3 == DefensiveTactic.DropOff)
			{
				return DefensiveTactic.DropOff;
			}
			if ((uint)(defensiveTactic3 - 1) <= 1u)
			{
				return DefensiveTactic.Balanced;
			}
			return _defenseTactic;
		}
		case GamePlan.Normal:
			return _defenseTactic;
		case GamePlan.Attacking:
		{
			DefensiveTactic defensiveTactic = _defenseTactic;
			if (defensiveTactic == DefensiveTactic.DropOff)
			{
				return DefensiveTactic.Balanced;
			}
			if ((uint)(defensiveTactic - 1) <= 1u)
			{
				return DefensiveTactic.HighPressing;
			}
			return _defenseTactic;
		}
		case GamePlan.AllOutAttack:
		{
			DefensiveTactic defensiveTactic4 = _defenseTactic;
			if ((uint)defensiveTactic4 <= 2u)
			{
				return DefensiveTactic.HighPressing;
			}
			return _defenseTactic;
		}
		default:
			return _defenseTactic;
		}
	}

	public void SetDefensiveTactic(DefensiveTactic defensiveTactic)
	{
		_defenseTactic = defensiveTactic;
	}

	public Mentality GetMentality(bool withGamePlan = true)
	{
		if (!withGamePlan || ignoreGamePlan)
		{
			return _mentality;
		}
		// Mirrors GetDefensiveTactic: values 0 to 2 become Cautious or Attacking at the extremes,
		// and the milder plans shift values 1 and 2 to Balanced or Attacking.
		switch (gamePlan)
		{
		case GamePlan.VeryDefensive:
		{
			Mentality mentality5 = _mentality;
			if ((uint)mentality5 <= 2u)
			{
				return Mentality.Cautious;
			}
			return _mentality;
		}
		case GamePlan.Cautious:
		{
			Mentality mentality3 = _mentality;
			if (mentality3 == Mentality.Cautious)
			{
				return Mentality.Cautious;
			}
			if ((uint)(mentality3 - 1) <= 1u)
			{
				return Mentality.Balanced;
			}
			return _mentality;
		}
		case GamePlan.Normal:
			return _mentality;
		case GamePlan.Attacking:
		{
			Mentality mentality = _mentality;
			if (mentality == Mentality.Cautious)
			{
				return Mentality.Balanced;
			}
			if ((uint)(mentality - 1) <= 1u)
			{
				return Mentality.Attacking;
			}
			return _mentality;
		}
		case GamePlan.AllOutAttack:
		{
			Mentality mentality4 = _mentality;
			if ((uint)mentality4 <= 2u)
			{
				return Mentality.Attacking;
			}
			return _mentality;
		}
		default:
			return _mentality;
		}
	}

	public void SetMentality(Mentality mentality)
	{
		_mentality = mentality;
	}

	public void CancelGamePlan()
	{
		ignoreGamePlan = true;
	}

	/// <summary>
	/// Each 10 rating points of advantage add 1 to the score, and venue adds or subtracts 0.5. For
	/// example, 75 against 60 at home gives 1.5 + 0.5 = 2.0, which is Attacking. The same match
	/// away gives 1.0, which is Normal.
	/// </summary>
	public void PrepareGamePlan(int ourRating, int oppRating, bool atHome)
	{
		float num = (float)(ourRating - oppRating) / 10f;
		if (atHome)
		{
			num += 0.5f;
		}
		else
		{
			num -= 0.5f;
		}
		if (num < -2f)
		{
			gamePlan = GamePlan.VeryDefensive;
		}
		else if (num < -1f)
		{
			gamePlan = GamePlan.Cautious;
		}
		else if (num <= 1f)
		{
			gamePlan = GamePlan.Normal;
		}
		else if (num <= 2f)
		{
			gamePlan = GamePlan.Attacking;
		}
		else
		{
			gamePlan = GamePlan.AllOutAttack;
		}
	}

	/// <summary>
	/// The previous plan is recorded before any early return. A call at matchTime 0 re-enables the
	/// plan after CancelGamePlan.
	/// </summary>
	public void UpdateGamePlan(int ourRating, int oppRating, bool atHome, int ourGoals, int oppGoals, int matchTime, int minutesRemaining)
	{
		previousGamePlan = gamePlan;
		if (matchTime == 0)
		{
			ignoreGamePlan = false;
		}
		else if (ignoreGamePlan)
		{
			return;
		}
		// Minutes 1 to 30 keep the current plan. A pre-match formation change keeps it through
		// minute 68, including at matchTime 0.
		if ((matchTime > 0 && matchTime <= 30) || (planAlteredPreMatch && matchTime <= 68))
		{
			return;
		}
		if (matchTime <= 68)
		{
			float num = (float)(ourRating - oppRating) / 10f;
			num += ((!atHome) ? (-0.5f) : 0.5f);
			// Trailing raises the score and leading lowers it, so a losing side plays more
			// attacking.
			num += (float)(oppGoals - ourGoals);
			float num2;
			if (matchTime == 0)
			{
				num2 = 1f;
			}
			else
			{
				// The scale rises as minutesRemaining falls; for example, 40 minutes remaining
				// gives 0.6 + 60/120 = 1.1.
				num2 = 0.6f + (100f - (float)minutesRemaining) / 120f;
			}
			// Example: equal ratings, playing away and trailing by one give 0.5 × 1.1 = 0.55,
			// which is Normal. Trailing by two gives 1.5 × 1.1 = 1.65, which is Attacking.
			float num3 = num * num2;
			if (num3 < -2f)
			{
				gamePlan = GamePlan.VeryDefensive;
			}
			else if (num3 < -1f)
			{
				gamePlan = GamePlan.Cautious;
			}
			else if (num3 <= 1f)
			{
				gamePlan = GamePlan.Normal;
			}
			else if (num3 <= 2f)
			{
				gamePlan = GamePlan.Attacking;
			}
			else
			{
				gamePlan = GamePlan.AllOutAttack;
			}
		}
		else if (atHome)
		{
			if (ourGoals > oppGoals + 1)
			{
				gamePlan = GamePlan.VeryDefensive;
			}
			else if (ourGoals > oppGoals)
			{
				gamePlan = GamePlan.Cautious;
			}
			else if (ourGoals == oppGoals)
			{
				gamePlan = GamePlan.Attacking;
			}
			else
			{
				gamePlan = GamePlan.AllOutAttack;
			}
		}
		else if (ourGoals > oppGoals)
		{
			gamePlan = GamePlan.VeryDefensive;
		}
		else if (ourGoals == oppGoals)
		{
			gamePlan = GamePlan.Cautious;
		}
		else if (ourGoals == oppGoals - 1)
		{
			gamePlan = GamePlan.Attacking;
		}
		else
		{
			gamePlan = GamePlan.AllOutAttack;
		}
	}

	public void UpdateActivePlayers()
	{
		// Uses the base _formation, not the plan-adjusted one, for each slot's origin; empty slots
		// are skipped.
		for (sbyte b = 0; b < _activePlayers.Length; b = (sbyte)(b + 1))
		{
			if (_activePlayers[(int)b] != null)
			{
				_activePlayers[(int)b].SetActivePosition(b, FormationManager.GetPositionOrigin(_formation, b));
			}
		}
	}

	/// <summary>
	/// Caches unadjusted ratings; the attack figure comes from GetOffenseRating, which blends in
	/// finishing.
	/// </summary>
	public void UpdateRatings()
	{
		_attackRating = GetOffenseRating(withMods: false, useMentality: false);
		_possessionRating = GetMidRating(withMods: false, useMentality: false);
		_defenseRating = GetDefensiveRating(withMods: false, useDefTactic: false);
	}

	/// <summary>
	/// Computed once and cached unclamped; only the returned value is clamped to 0.94–1.04. The
	/// staff score minus the squad's average Overall, plus any bonus and style rating, minus the
	/// coin penalty, is scaled by 0.005 around 1. Example for a non-user club: ratings 70, 60 and
	/// 60 give (420 + 72 + 72) / 8 = 70.5. With average Overall 68 and style 1.0 the result is
	/// (70.5 - 68 + 1.0) × 0.005 + 1 = 1.0175.
	/// </summary>
	public float GetStaffMod()
	{
		if (_staffMod == 0f)
		{
			float num = 0f;
			float num2 = 0f;
			float styleRating = 0f;
			// Expects all eleven slots to be filled, since there is no null check here.
			for (int i = 0; i < 11; i++)
			{
				num2 += _activePlayers[i].Overall;
			}
			num2 /= 11f;
			// Without all three staff, the staff score and style both stay 0. An average Overall
			// of 68 then gives 1 - 0.34 = 0.66, which clamps to 0.94.
			if (_manager != null && _assManager != null && _coach != null)
			{
				styleRating = GetStyleRating();
				if (_manager.GetClub() == GameController.Instance.GetMyClub())
				{
					if (DataManager.Instance.CurrentUser.ForceManagerToMatchYourPlayStyle == 0)
					{
						num = (_manager.Rating * 9f + _assManager.Rating * 6f + _coach.Rating * 5f + DataManager.Instance.CurrentUser.GetRating() * 3f) / 23f;
					}
					else
					{
						// Identical to the branch above except that the manager's rating is cut by
						// 5%.
						num = (_manager.Rating * 0.95f * 9f + _assManager.Rating * 6f + _coach.Rating * 5f + DataManager.Instance.CurrentUser.GetRating() * 3f) / 23f;
					}
				}
				else
				{
					num = (_manager.Rating * 6f + _assManager.Rating * 1.2f + _coach.Rating * 1.2f) / 8f;
				}
			}
			float num3 = 0f;
			// A bonus that applies only to the user's club under these user conditions: it starts
			// at 16, falls by 0.5 per played match and never goes below 0.
			if (!DataManager.Instance.CurrentUser.playingAnyClubMode && DataManager.Instance.CurrentUser.GetRating() < 55f && DateManager.GetDate().Year == 2019)
			{
				Club club = _manager.GetClub();
				if (club != null && GameController.Instance.GetMyClub() == club)
				{
					num3 = 16f - (float)DataManager.Instance.CurrentUser._allTimeRecords._played * 0.5f;
					num3 = Mathf.Max(num3, 0f);
				}
			}
			int num4 = 0;
			// The coin penalty reads the current user's balance and applies to every squad, not
			// just the user's club.
			if (DataManager.Instance.CurrentUser.GetCoinBalance() > 1000000)
			{
				num4 = 15;
			}
			else if (DataManager.Instance.CurrentUser.GetCoinBalance() > 600000)
			{
				num4 = 10;
			}
			else if (DataManager.Instance.CurrentUser.GetCoinBalance() > 300000)
			{
				num4 = 5;
			}
			_staffMod = num + num3 - num2;
			_staffMod -= num4;
			_staffMod += styleRating;
			_staffMod *= 0.005f;
			_staffMod += 1f;
		}
		return Mathf.Clamp(_staffMod, 0.94f, 1.04f);
	}

	/// <summary>
	/// Each of the two staff adds 0.3 for matching the manager's preferred style and loses 0.3
	/// otherwise. Each filled player slot adds 0.25 or loses 0.2. Example: both staff match, 8
	/// players match and 3 do not, giving 0.6 + 2.0 - 0.6 = 2.0. Requires all three staff to be
	/// non-null.
	/// </summary>
	public float GetStyleRating()
	{
		float num = 0f;
		if (_assManager.PreferredPlaystyle == _manager.PreferredPlaystyle)
		{
			num += 0.3f;
		}
		else
		{
			num -= 0.3f;
		}
		if (_coach.PreferredPlaystyle == _manager.PreferredPlaystyle)
		{
			num += 0.3f;
		}
		else
		{
			num -= 0.3f;
		}
		for (int i = 0; i < 11; i++)
		{
			if (_activePlayers[i] != null)
			{
				if (_activePlayers[i].PreferredPlaystyle == _manager.PreferredPlaystyle)
				{
					num += 0.25f;
				}
				else
				{
					num -= 0.2f;
				}
			}
		}
		return num;
	}

	public int GetFitnessRating()
	{
		float num = 0f;
		for (int i = 0; i < _activePlayers.Length; i++)
		{
			if (_activePlayers[i] != null)
			{
				num += (float)_activePlayers[i].Fitness;
			}
		}
		// Divides by the full 11 slots, so empty slots count as zero fitness.
		return (int)(num / (float)_activePlayers.Length);
	}

	/// <summary>
	/// Weighted average of outfield defense, weighting each player by the y of their slot origin.
	/// With useDefTactic, the origin comes from the stored base tactic, not the plan-adjusted one.
	/// The average is then scaled by (total weight + 20) over a fixed constant, so more total
	/// weight raises the result.
	/// </summary>
	public float GetDefensiveRating(bool withMods, bool useDefTactic)
	{
		if (!_initialised)
		{
			return 0f;
		}
		float num = 0f;
		float num2 = 0f;
		for (int i = 1; i < 11; i++)
		{
			if (_activePlayers[i] != null)
			{
				float weight;
				if (useDefTactic)
				{
					weight = _activePlayers[i].GetDefensiveWeighting((float)FormationManager.GetPositionOrigin(_formation, i, _defenseTactic).y);
				}
				else
				{
					weight = _activePlayers[i].GetDefensiveWeighting((float)FormationManager.GetPositionOrigin(_formation, i).y);
				}
				num2 += _activePlayers[i].GetDefense(withMods) * weight;
				num += weight;
			}
			else if (useDefTactic)
			{
				// An empty slot adds only a weight to the denominator, which lowers the average.
				// At y ≤ 7 the weight is 2 - (1 - 1) = 2. Higher y raises the power until it caps
				// at 2.85, leaving a weight of 0.15.
				num += 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max((float)FormationManager.GetPositionOrigin(_formation, i, _defenseTactic).y - 7f, 0f))) - 1f);
			}
			else
			{
				num += 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max((float)FormationManager.GetPositionOrigin(_formation, i).y - 7f, 0f))) - 1f);
			}
		}
		return num2 / num * ((num + 20f) / 30.0603f);
	}

	/// <summary>
	/// Same structure as GetDefensiveRating using possession values. The origin is taken from the
	/// stored base mentality when useMentality is set.
	/// </summary>
	public float GetMidRating(bool withMods, bool useMentality)
	{
		if (!_initialised)
		{
			return 0f;
		}
		float num = 0f;
		float num2 = 0f;
		for (int i = 1; i < 11; i++)
		{
			if (_activePlayers[i] != null)
			{
				float possessionWeighting;
				if (useMentality)
				{
					possessionWeighting = _activePlayers[i].GetPossessionWeighting((float)FormationManager.GetPositionOrigin(_formation, i, _mentality).y);
				}
				else
				{
					possessionWeighting = _activePlayers[i].GetPossessionWeighting((float)FormationManager.GetPositionOrigin(_formation, i).y);
				}
				num2 += _activePlayers[i].GetPossession(withMods) * possessionWeighting;
				num += possessionWeighting;
			}
			else if (useMentality)
			{
				// Empty-slot weight peaks at 3 for y = 14 and shrinks with distance from 14 to a
				// floor of 3 - 2.8 = 0.2.
				num += 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f - (float)FormationManager.GetPositionOrigin(_formation, i, _mentality).y), 0f))) - 1f);
			}
			else
			{
				num += 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f - (float)FormationManager.GetPositionOrigin(_formation, i).y), 0f))) - 1f);
			}
		}
		return num2 / num * ((num + 20f) / 31.70238f);
	}

	/// <summary>
	/// Same weighted-average structure for attacking value; GetOffenseRating differs only in
	/// averaging attacking with finishing.
	/// </summary>
	public float GetAttackRating(bool withMods, bool useMentality)
	{
		if (!_initialised)
		{
			return 0f;
		}
		float num = 0f;
		float num2 = 0f;
		for (int i = 1; i < 11; i++)
		{
			if (_activePlayers[i] != null)
			{
				float attackWeighting;
				if (useMentality)
				{
					attackWeighting = _activePlayers[i].GetAttackWeighting((float)FormationManager.GetPositionOrigin(_formation, i, _mentality).y);
				}
				else
				{
					attackWeighting = _activePlayers[i].GetAttackWeighting((float)FormationManager.GetPositionOrigin(_formation, i).y);
				}
				num2 += _activePlayers[i].GetAttacking(withMods) * attackWeighting;
				num += attackWeighting;
			}
			else if (useMentality)
			{
				// 28 - (y + 7) is 21 - y, so the empty-slot weight is 2 at y ≥ 21. It falls toward
				// 2 - 1.75 = 0.25 for slots deeper on the pitch.
				num += 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f - ((float)FormationManager.GetPositionOrigin(_formation, i, _mentality).y + 7f), 0f))) - 1f);
			}
			else
			{
				num += 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f - ((float)FormationManager.GetPositionOrigin(_formation, i).y + 7f), 0f))) - 1f);
			}
		}
		return num2 / num * ((num + 20f) / 27.453041f);
	}

	public float GetOffenseRating(bool withMods, bool useMentality)
	{
		if (!_initialised)
		{
			return 0f;
		}
		float num = 0f;
		float num2 = 0f;
		for (int i = 1; i < 11; i++)
		{
			if (_activePlayers[i] != null)
			{
				float attackWeighting;
				if (useMentality)
				{
					attackWeighting = _activePlayers[i].GetAttackWeighting((float)FormationManager.GetPositionOrigin(_formation, i, _mentality).y);
				}
				else
				{
					attackWeighting = _activePlayers[i].GetAttackWeighting((float)FormationManager.GetPositionOrigin(_formation, i).y);
				}
				// Attacking and finishing count equally in each player's contribution.
				num2 += (_activePlayers[i].GetAttacking(withMods) + _activePlayers[i].GetFinishing(withMods)) / 2f * attackWeighting;
				num += attackWeighting;
			}
			else if (useMentality)
			{
				num += 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f - ((float)FormationManager.GetPositionOrigin(_formation, i, _mentality).y + 7f), 0f))) - 1f);
			}
			else
			{
				num += 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f - ((float)FormationManager.GetPositionOrigin(_formation, i).y + 7f), 0f))) - 1f);
			}
		}
		return num2 / num * ((num + 20f) / 27.453041f);
	}

	/// <summary>
	/// Checks only for a reserve with a matching position, whatever that reserve's last-match end
	/// time.
	/// </summary>
	public bool IsSubAvailable(PlayingPosition pos)
	{
		if (_reserves.FirstOrDefault((Player p) => p.Position == pos) != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the eligible reserve with the highest location rating. A rating must be above 0 to
	/// count, ties keep the earliest reserve, and the result is null when none qualifies.
	/// </summary>
	public Player GetBestSub(PitchCoord pos)
	{
		float num = 0f;
		float num2 = 0f;
		Player result = null;
		if (_reserves == null)
		{
			Debug.LogError("Null Reserves");
			return null;
		}
		for (int i = 0; i < _reserves.Count; i++)
		{
			if (_reserves[i] == null)
			{
				Debug.Log("Null entry in reserves");
			}
			else
			{
				if (_reserves[i]._lastMatchStats == null)
				{
					Debug.LogError("Reserve has null last match stats");
					// Replaces missing stats so the end-time check below can read them.
					_reserves[i]._lastMatchStats = new PlayerMatchStats();
				}
				// Reserves with a non-negative end time are not eligible.
				if (_reserves[i]._lastMatchStats._endTime >= 0)
				{
					continue;
				}
				num2 = _reserves[i].GetRatingForLocation(pos, true);
				if (num2 > num)
				{
					num = num2;
					result = _reserves[i];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Does nothing unless sub is in _reserves. The outgoing player goes to the end of the reserves
	/// list, even if that slot was null.
	/// </summary>
	public void SubstitutePlayer(int index, Player sub)
	{
		if (_reserves.Contains(sub))
		{
			_reserves.Add(_activePlayers[index]);
			_activePlayers[index] = sub;
			_reserves.Remove(sub);
		}
	}
}
