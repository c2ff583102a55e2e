/*
 * Runs a long series of calendar-driven checks against the current in-game date and, when one
 * matches, shows ticker-tape messages through PanelManager, queues a newspaper headline, changes
 * training intensity or morale, injures a player, or force-sells one. The checks mostly read club
 * state: league rank, staff ratings, squad size, fitness, morale and finances. Repeat messages are
 * throttled by week numbers stored on DataManager.Instance.CurrentUser, where a stored zero means
 * the message has never been shown. Two early returns split the method into stages, so the later
 * checks only run outside the summer pre-season and while the club is still in its season.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public partial class Club
{
	/// <summary>
	/// Reads the date and week once and tests them against every rule. Most rules are separate ifs,
	/// so several messages can appear on the same day, but the transfer-window blocks form an
	/// else-if chain. Moving a check past one of the two returns changes the dates on which it can
	/// run.
	/// </summary>
	public void CheckDailyMessage()
	{
		// This league is used only for its relegation count in the December and January board
		// checks; the team count in those checks comes from GetCurrentLeague().
		League league = CompetitionManager.GetLeague(Country, Tier);
		DateTime date = DateManager.GetDate();
		// The week number is stored as a "last shown" stamp. A test like "stamp + 9 <= week" means
		// at least nine weeks have passed since the message was last shown.
		int week = DateManager.GetWeek();
		if (date.Month == 7 && date.Day == 25)
		{
			Staff staffMember = GetStaffMember(StaffType.Manager);
			// The expected finish is cast to int and passed as the message's numeric parameter.
			PanelManager.Instance.ShowTickerTapeMessage(staffMember, TickerTapeEntry.TickerTapePanelType.ManagerRequestsBonus, null, ScriptLocalization.ButtonOkay, 0, (int)GetExpectedFinish());
			PanelManager.Instance.ShowTickerTapeMessage(GetStaffMember(StaffType.CommercialManager), TickerTapeEntry.TickerTapePanelType.Setticketpriceing, ScriptLocalization.ButtonOkay, ScriptLocalization.TicketPrice, 0);
		}
		// Days 24 to 31 of August span eight days, so there can be two Tuesdays in that range. In
		// that case the advice is shown on both, provided no construction job exists and at least
		// one of the four levels is below 6.
		if (date.Month == 8 && date.DayOfWeek == DayOfWeek.Tuesday && date.Day > 23 && !ConstructionController.AnyJobExists(ClubID) && (YouthLevel < 6 || TrainingLevel < 6 || GetStadiumTier() < 6 || FacilitiesLevel < 6))
		{
			PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardUpgradeAdvice, ScriptLocalization.ButtonOkay, ScriptLocalization.SeeFacilities);
		}
		if (date.Month == 6 && date.Day == 15)
		{
			StaffDataCardTrainingIntensity.SetIntensityForPreSeason();
		}
		if (date.Month == 7 && date.Day == 31)
		{
			StaffDataCardTrainingIntensity.SetIntensityForNewSeason();
		}
		if (date.Month == 6 && date.Day == 14)
		{
			Staff staffMember2 = GetStaffMember(StaffType.Manager);
			// A StaffID of -1 is treated here the same as having no manager.
			if (staffMember2 != null && staffMember2.StaffID != -1)
			{
				_staffController.CheckManagerWantsStaff(staffMember2);
			}
		}
		if (date.Month == 12 && date.Day == 2)
		{
			// Higher rank numbers are worse. For example, with 20 teams and 3 relegation places
			// the limit is 20 - (3 + 2) = 15, so rank 16 or lower raises concern. Concern also
			// shows when the rank is more than three places below ExpectedRank, e.g. rank 12
			// against an expected rank of 8. Otherwise a rank at or below expectation, other than
			// first, gives "satisfied", and anything better gives "pleased".
			if (GetCurrentRank() > ExpectedRank + 3 || GetCurrentRank() > GetCurrentLeague().GetTeamCount() - (league.GetRelegationCount(true) + 2))
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardProgressConcernsDec, null, ScriptLocalization.ButtonOkay);
			}
			else if (GetCurrentRank() >= ExpectedRank && GetCurrentRank() > 1)
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardProgressSatisfiedDec, null, ScriptLocalization.ButtonOkay);
			}
			else
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardProgressPleasedDec, null, ScriptLocalization.ButtonOkay);
			}
		}
		// The range from the 8th to the 14th is exactly seven days, so this January review happens
		// on exactly one Monday.
		if (date.Month == 1 && date.DayOfWeek == DayOfWeek.Monday && date.Day > 7 && date.Day < 15)
		{
			if (GetCurrentRank() > ExpectedRank + 3 || GetCurrentRank() > GetCurrentLeague().GetTeamCount() - (league.GetRelegationCount(true) + 2))
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardProgressConcernsJan, null, ScriptLocalization.ButtonOkay);
			}
			else if (GetCurrentRank() >= ExpectedRank && GetCurrentRank() > 1)
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardProgressSatisfiedJan, null, ScriptLocalization.ButtonOkay);
			}
			else
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardProgressPleasedJan, null, ScriptLocalization.ButtonOkay);
			}
		}
		// The value 19 is a fixed rank that does not depend on league size. Like the Monday rule
		// above, it matches exactly one Sunday, the one falling on the 8th to the 14th.
		if (date.Month == 1 && date.DayOfWeek == DayOfWeek.Sunday && date.Day > 7 && date.Day < 15 && GetCurrentRank() > 19)
		{
			Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ManagerAdmitsWeInDogFight);
		}
		// Days 1 to 7 contain exactly one Sunday, so this headline can only be queued on the first
		// Sunday of February.
		if (date.Month == 2 && date.DayOfWeek == DayOfWeek.Sunday && date.Day <= 7 && GetCurrentRank() > 19)
		{
			Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ManagerAdmitsRelegationFears);
		}
		if (date.Month == 7 && date.Day == 31)
		{
			PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.Hints, ScriptLocalization.ButtonOkay, ScriptLocalization.ViewHints);
		}
		// Matches only the first Monday of July and the first Monday of January.
		if (date.DayOfWeek == DayOfWeek.Monday && ((date.Month == 7 && date.Day < 8) || (date.Month == 1 && date.Day < 8)))
		{
			MoraleManager.SeasonPlayerMoraleChecks();
		}
		// Days 12 to 18 contain exactly one Monday. The scout is criticised only when the
		// manager's rating exceeds the scout's by more than 4, e.g. 14 against 9.
		if ((date.Month == 8 || date.Month == 1) && date.DayOfWeek == DayOfWeek.Monday && date.Day > 11 && date.Day < 19)
		{
			Staff staffMember3 = GetStaffMember(StaffType.Manager);
			Staff staffMember4 = GetStaffMember(StaffType.Scout);
			if (staffMember3 != null && staffMember4 != null && staffMember3.Rating > staffMember4.Rating + 4)
			{
				PanelManager.Instance.ShowTickerTapeMessage(staffMember3, TickerTapeEntry.TickerTapePanelType.ScoutNotGoodEnough, null, ScriptLocalization.ButtonOkay, 0, staffMember4.StaffID);
			}
		}
		if (date.DayOfWeek == DayOfWeek.Monday && ((date.Month == 7 && date.Day > 18 && date.Day < 26) || (date.Month == 3 && date.Day > 11 && date.Day < 19)))
		{
			Staff staffMember5 = GetStaffMember(StaffType.Manager);
			Staff staffMember6 = GetStaffMember(StaffType.CommercialManager);
			if (staffMember5 != null && staffMember6 != null && staffMember5.Rating > staffMember6.Rating + 4)
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.CommercialManNotGoodEnough, null, ScriptLocalization.ButtonOkay, 0, staffMember6.StaffID);
			}
		}
		// On 2 January and 2 July. Loaned-out players count toward the total compared with the
		// target squad size. The message variant depends on whether a U23 manager exists.
		if (date.Day == 2 && (date.Month == 1 || date.Month == 7))
		{
			int playerCount = _squadController.GetPlayerCount() + _squadController.GetLoanedPlayers().Count;
			int targetSquadSize = _squadController.GetTargetSquadSize();
			if (playerCount > targetSquadSize)
			{
				if (GetStaffMember(StaffType.U23Manager) != null)
				{
					PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.TooManyPlayersU23ManagerHired, null, ScriptLocalization.ButtonOkay, 0, playerCount, targetSquadSize);
				}
				else
				{
					PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.TooManyPlayersNoU23Manager, null, ScriptLocalization.ButtonOkay, 0, playerCount, targetSquadSize);
				}
			}
		}
		// This is the head of an else-if chain. On the first Monday of August, the summer-window
		// countdown checks below are skipped for that day, even if the date lies inside the
		// window.
		if (date.Month == 8 && date.Day < 8 && date.DayOfWeek == DayOfWeek.Monday)
		{
			if (DataManager.Instance.CurrentUser.DaysOverBudget > 0)
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudget1, ScriptLocalization.ButtonOkay, ScriptLocalization.Finances);
				DataManager.Instance.CurrentUser.OverBudgetMessageShown = week;
			}
			if (DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudgetAvailableFunds, ScriptLocalization.ButtonOkay, ScriptLocalization.Finances);
			}
		}
		else if (date >= GameController.GetSummerTransferWindowStartDate() && date <= GameController.GetSummerTransferWindowEndDate())
		{
			// The countdown is the whole number of days left until the window's end date. Fourteen
			// days out, a wage overspend triggers a forced wage budget increase. Only if that call
			// returns true are the request month and the previously-changed flag recorded and the
			// message shown.
			if ((GameController.GetSummerTransferWindowEndDate() - date).Days == 14 && DataManager.Instance.CurrentUser.DaysOverBudget > 0)
			{
				if (_financeController.ForceWageBudgetIncreaseWhenOverBudget())
				{
					DataManager.Instance.CurrentUser.BudgetChangedRequested = DateManager.GetDate().Month;
					DataManager.Instance.CurrentUser.BudgetChangedPreviously = 1;
					PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudget2, null, ScriptLocalization.ButtonOkay);
				}
			}
			else if ((GameController.GetSummerTransferWindowEndDate() - date).Days == 7)
			{
				// Seven days out, the wage warning is repeated and its week stamp is refreshed.
				if (DataManager.Instance.CurrentUser.DaysOverBudget > 0)
				{
					PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudget1, ScriptLocalization.ButtonOkay, ScriptLocalization.Finances);
					DataManager.Instance.CurrentUser.OverBudgetMessageShown = week;
				}
				if (DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
				{
					// A transfer overspend still present seven days before the close cuts both
					// board confidence figures by 25.
					MoraleManager.AdjustBoardConfidenceInYouByPercentage(-25f);
					MoraleManager.UpdateBoardConfidenceInFinances(-25f);
					PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudgetAvailableFunds2, ScriptLocalization.ButtonOkay, ScriptLocalization.Finances);
				}
			}
			// This is a separate if, not part of the chain above, so it can also run on a day that
			// matched the 14-day or 7-day branch. Four days out, it tries a forced transfer budget
			// change.
			if ((GameController.GetSummerTransferWindowEndDate() - date).Days == 4 && DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0 && _financeController.ForceTransferBudgetIncreaseWhenOverBudget())
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudgetAvailableFundsReduceWageBudget, null, ScriptLocalization.ButtonOkay);
			}
			// This runs on each of the last days where 2 days or fewer remain, including the
			// closing day itself, while ShouldForceSell holds. Because of that, more than one
			// player can be sold across those days.
			if ((GameController.GetSummerTransferWindowEndDate() - date).Days <= 2 && DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0 && _financeController.ShouldForceSell())
			{
				ForceSellPlayer();
			}
		}
		else if (date >= GameController.GetWinterTransferWindowStartDate() && date <= GameController.GetWinterTransferWindowEndDate())
		{
			// The winter order differs from the summer order: the warning comes at 14 days and the
			// forced wage increase at 7.
			if ((GameController.GetWinterTransferWindowEndDate() - date).Days == 14 && DataManager.Instance.CurrentUser.DaysOverBudget > 0)
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudget1, ScriptLocalization.ButtonOkay, ScriptLocalization.Finances);
				DataManager.Instance.CurrentUser.OverBudgetMessageShown = week;
			}
			else if ((GameController.GetWinterTransferWindowEndDate() - date).Days == 7 && DataManager.Instance.CurrentUser.DaysOverBudget > 0)
			{
				if (_financeController.ForceWageBudgetIncreaseWhenOverBudget())
				{
					DataManager.Instance.CurrentUser.BudgetChangedRequested = DateManager.GetDate().Month;
					DataManager.Instance.CurrentUser.BudgetChangedPreviously = 1;
					PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.OverBudget2, null, ScriptLocalization.ButtonOkay);
				}
			}
			else if ((GameController.GetWinterTransferWindowEndDate() - date).Days <= 6 && DataManager.Instance.CurrentUser.DaysOverBudget > 0 && _financeController.ShouldForceSell())
			{
				ForceSellPlayer();
			}
			// This transfer-overspend sale is a separate if. In the last two days, both it and the
			// wage-overspend sale above can call ForceSellPlayer on the same day.
			if ((GameController.GetWinterTransferWindowEndDate() - date).Days <= 2 && DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0 && _financeController.ShouldForceSell())
			{
				ForceSellPlayer();
			}
		}
		// First cut-off. Nothing below runs in June or July, or once the club has no season
		// fixtures left and has not played in the last 7 days.
		if (date.Month == 6 || date.Month == 7 || (!FixtureManager.AnyRemainingSeasonFixturesForClub(ClubID) && !FixtureManager.MatchPlayedInLastXDaysForClub(7, ClubID)))
		{
			return;
		}
		// In November through April, this matches the last Friday of the month. For example, in a
		// 30-day month, Day > 23 selects the 24th to the 30th.
		if ((date.Month > 10 || date.Month < 5) && date.DayOfWeek == DayOfWeek.Friday && date.Day > DateTime.DaysInMonth(date.Year, date.Month) - 7)
		{
			List<Fixture> lastXFixturesForClub = FixtureManager.GetLastXFixturesForClub(ClubID, 1);
			if (lastXFixturesForClub != null && lastXFixturesForClub.Count > 0 && lastXFixturesForClub[0]._played && lastXFixturesForClub[0]._fixtureType != FixtureType.Friendly)
			{
				Staff staffMember7 = GetStaffMember(StaffType.Manager);
				if (staffMember7 != null)
				{
					// Picks the message variant. It is 0 after a competitive loss while ranked
					// worse than the expected lower bound, and 1 after a win or a null-winner
					// result while ranked within that bound. In any other case,
					// UnityEngine.Random.Range(0, 2) picks 0 or 1 at random.
					int name;
					if (lastXFixturesForClub[0].GetLoser() == this && GetCurrentRank() > GetExpectedFinishLowerBound())
					{
						name = 0;
					}
					else if ((lastXFixturesForClub[0].GetWinner() == this || lastXFixturesForClub[0].GetWinner() == null) && GetCurrentRank() <= GetExpectedFinishLowerBound())
					{
						name = 1;
					}
					else
					{
						name = UnityEngine.Random.Range(0, 2);
					}
					PanelManager.Instance.ShowTickerTapeMessage(staffMember7, TickerTapeEntry.TickerTapePanelType.TalkToManagerMonthly, null, ScriptLocalization.ButtonOkay, 0, name);
				}
			}
		}
		if (date.DayOfWeek == DayOfWeek.Thursday)
		{
			List<Fixture> lastXFixturesForClub2 = FixtureManager.GetLastXFixturesForClub(ClubID, 1);
			// The integer Range(0, 25) returns 0 to 24, so values below 10 give a 10 in 25 (40%)
			// chance after a competitive loss.
			if (lastXFixturesForClub2 != null && lastXFixturesForClub2.Count > 0 && lastXFixturesForClub2[0]._played && lastXFixturesForClub2[0]._fixtureType != FixtureType.Friendly && lastXFixturesForClub2[0].GetLoser() == this && UnityEngine.Random.Range(0, 25) < 10)
			{
				Staff staffMember8 = GetStaffMember(StaffType.Manager);
				if (staffMember8 != null)
				{
					int num = 0;
					float num2 = 0f;
					List<Player> players = _squadController.GetPlayers();
					// Sorts by rounded overall rating, highest first, so the loop below averages
					// the morale of the 12 best-rated uninjured players. If fewer than 12 are fit,
					// it averages all of them.
					players.Sort((Player p1, Player p2) => p2.GetRoundedOverallRating().CompareTo(p1.GetRoundedOverallRating()));
					for (int i = 0; i < players.Count; i++)
					{
						if (!players[i].IsInjured())
						{
							num2 += players[i].Morale;
							num++;
						}
						if (num == 12)
						{
							break;
						}
					}
					float num3 = num2 / (float)num;
					List<TickerTapeEntry.TickerTapePanelType> list = new List<TickerTapeEntry.TickerTapePanelType>();
					// The bands are: above 75 is very good, above 60 is good, 45 to 60 is okay,
					// and below 45 is poor. An average of exactly 60 therefore gives "okay".
					if (num3 > 75f)
					{
						list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingVeryGood);
					}
					else if (num3 > 60f)
					{
						list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingGood);
					}
					else if (num3 >= 45f)
					{
						list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingOkay);
					}
					else if (num3 < 45f)
					{
						list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingPoor);
					}
					if (_squadController.GetNumInjuredPlayers() > 4)
					{
						list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingInjuries);
					}
					// The three generic entries are always added, so the choice below is made from
					// four or five entries with equal odds. For example, a morale of 70 with 5
					// injured players gives five entries, each chosen one time in five.
					list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingGeneric1);
					list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingGeneric2);
					list.Add(TickerTapeEntry.TickerTapePanelType.ManagerTrainingGeneric3);
					if (list.Count > 0)
					{
						PanelManager.Instance.ShowTickerTapeMessage(staffMember8, list[UnityEngine.Random.Range(0, list.Count)], null, ScriptLocalization.ButtonOkay);
					}
				}
			}
		}
		// U23 fixtures are checked on Mondays from September to April. Results are checked on
		// Fridays only while an opponent ID other than -1 is stored.
		if ((date.Month > 8 || date.Month < 5) && date.DayOfWeek == DayOfWeek.Monday)
		{
			CheckForU23Game();
		}
		if (date.DayOfWeek == DayOfWeek.Friday && DataManager.Instance.CurrentUser.U23OpponentClubID != -1)
		{
			CheckForU23Result();
		}
		// Runs on the last day of May, as given by DaysInMonth.
		if (date.Month == 5 && date.Day == DateTime.DaysInMonth(date.Year, date.Month))
		{
			Staff staffMember9 = GetStaffMember(StaffType.AcademyManager);
			PanelManager.Instance.ShowTickerTapeMessage(staffMember9, TickerTapeEntry.TickerTapePanelType.AcademyManagerRemind, ScriptLocalization.ButtonOkay, ScriptLocalization.ViewPlayers);
		}
		// While the coin balance stays under 1000, the week stamp limits this reminder to once
		// every nine weeks.
		if (DataManager.Instance.CurrentUser.GetCoinBalance() < 1000 && (DataManager.Instance.CurrentUser.LowCoinsMessageShown == 0 || DataManager.Instance.CurrentUser.LowCoinsMessageShown + 9 <= week))
		{
			PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardBuyCoins, ScriptLocalization.ButtonOkay, ScriptLocalization.View_Coin_Deals);
			DataManager.Instance.CurrentUser.LowCoinsMessageShown = week;
		}
		// Shown when the managerial rating trails reputation by more than 7, e.g. 50 against 58,
		// and is also throttled to once per nine weeks.
		if (DataManager.Instance.CurrentUser.managerialRating + 7 < DataManager.Instance.CurrentUser.reputation && (DataManager.Instance.CurrentUser.UpgradeCoachingBadgeMsgShown == 0 || DataManager.Instance.CurrentUser.UpgradeCoachingBadgeMsgShown + 9 <= week))
		{
			PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.UpgradeCoachingBadge, ScriptLocalization.BtnNo, ScriptLocalization.ShowBadges);
			DataManager.Instance.CurrentUser.UpgradeCoachingBadgeMsgShown = week;
		}
		// Matches one Tuesday in each window: the 8th to the 14th of August and the 22nd to the
		// 28th of January. The balance threshold is ten times the fanbase in tier 1 and five times
		// the fanbase elsewhere; for example, a fanbase of 20000 gives 200000 in tier 1.
		if (date.DayOfWeek == DayOfWeek.Tuesday && ((date.Month == 8 && date.Day > 7 && date.Day < 15) || (date.Month == 1 && date.Day > 21 && date.Day < 29)))
		{
			int num4;
			if (Tier == 1)
			{
				num4 = Fanbase * 10;
			}
			else
			{
				num4 = Fanbase * 5;
			}
			// The balance must be under the threshold, together with any one of three cases. The
			// first is a negative wage budget when a budget change was already requested or an
			// increase is unaffordable. The second is a negative transfer budget with a remaining
			// wage budget below twice the average player wage. The third is a financial health
			// value above 3. The && operator binds tighter than ||, which gives this grouping.
			if (_financeController.Balance < num4 && ((_financeController.GetRemainingWageBudget(true) < 0 && (DataManager.Instance.CurrentUser.BudgetChangedRequested > 0 || !_financeController.CanAffordWageBudgetIncrease())) || (_financeController.GetRemainingTransferBudget(true) < 0 && _financeController.GetRemainingWageBudget(true) < _financeController.GetAveragePlayerWageBill() * 2 || _financeController.GetCurrentFinancialHealth() > 3)))
			{
				PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardInvestmentReq, null, ScriptLocalization.ButtonOkay);
			}
		}
		if (date.Month == 9 && date.DayOfWeek == DayOfWeek.Tuesday && date.Day > 11 && date.Day < 19 && CanAffordUpgrade())
		{
			PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.Boardurgesimprovements, ScriptLocalization.ButtonOkay, ScriptLocalization.SeeFacilities, 0, _financeController.GetRemainingTransferBudget(true));
		}
		// Float division turns this into a fill ratio; for example, demand of 21000 against a
		// capacity of 35000 gives 0.6, which is under 0.7. The request is made only when the
		// optimal price, cast to int, differs from the stored gate price.
		if (date.Month == 10 && date.DayOfWeek == DayOfWeek.Tuesday && date.Day > 24 && (float)GetTicketDemand() / (float)GetCapacity(false) < 0.7f && DataManager.Instance.CurrentUser.GatePrice > 80)
		{
			Staff staffMember10 = GetStaffMember(StaffType.CommercialManager);
			if (staffMember10 != null)
			{
				CSDUser.GatePriceEnum optimalTicketPrice = GetOptimalTicketPrice();
				if ((int)optimalTicketPrice != DataManager.Instance.CurrentUser.GatePrice)
				{
					PanelManager.Instance.ShowTickerTapeMessage(staffMember10, TickerTapeEntry.TickerTapePanelType.LowerPricesRequest, ScriptLocalization.NotNow, ScriptLocalization.BtnYes, 0, (int)optimalTicketPrice);
				}
			}
		}
		if (date.DayOfWeek == DayOfWeek.Thursday)
		{
			// Range(0, 75) returns 0 to 74, so the injury chance is 18/75 (24%) for very intense
			// training, 8/75 (about 10.7%) for balanced, and 3/75 (4%) for relaxed. Other
			// intensities never cause an injury here.
			int num5 = UnityEngine.Random.Range(0, 75);
			bool flag = false;
			switch ((StaffDataCardTrainingIntensity.TrainingIntensity)DataManager.Instance.CurrentUser.trainingIntensity)
			{
			case StaffDataCardTrainingIntensity.TrainingIntensity.VeryIntense:
				if (num5 < 18)
				{
					flag = true;
				}
				break;
			case StaffDataCardTrainingIntensity.TrainingIntensity.Balanced:
				if (num5 < 8)
				{
					flag = true;
				}
				break;
			case StaffDataCardTrainingIntensity.TrainingIntensity.Relaxed:
				if (num5 < 3)
				{
					flag = true;
				}
				break;
			}
			if (flag)
			{
				List<Player> list2 = _squadController.GetPlayers().FindAll((Player p) => !p.IsInjured());
				if (list2.Count > 0)
				{
					Player player = list2[UnityEngine.Random.Range(0, list2.Count)];
					player.InjurePlayer(InjuryData.GetRandomInjury(true));
					Staff staffMember11 = GetStaffMember(StaffType.Physiotherapist);
					if (staffMember11 != null)
					{
						PanelManager.Instance.ShowTickerTapeMessage(staffMember11, TickerTapeEntry.TickerTapePanelType.PlayerInjuredTraining, null, ScriptLocalization.ButtonOkay, 0, player._pID);
					}
					float squadFitness = _squadController.GetSquadFitness();
					StaffDataCardTrainingIntensity.TrainingIntensity trainingIntensity = (StaffDataCardTrainingIntensity.TrainingIntensity)DataManager.Instance.CurrentUser.trainingIntensity;
					if (squadFitness > 70f && trainingIntensity == StaffDataCardTrainingIntensity.TrainingIntensity.VeryIntense)
					{
						// The complainer is drawn again from the list built before the injury, so
						// it can be the player who was just injured.
						player = list2[UnityEngine.Random.Range(0, list2.Count)];
						PanelManager.Instance.ShowTickerTapeMessage(player, TickerTapeEntry.TickerTapePanelType.PlayerMoansAboutTrainingToHard, null, ScriptLocalization.ButtonOkay);
					}
				}
			}
		}
		// Runs from September to March, at most once every four weeks, and only when relaxed
		// training has left squad fitness under 70.
		if ((date.Month > 8 || date.Month < 4) && (DataManager.Instance.CurrentUser.PlayerMoansAboutTrainingMsgShown == 0 || DataManager.Instance.CurrentUser.PlayerMoansAboutTrainingMsgShown + 4 <= week))
		{
			float squadFitness2 = _squadController.GetSquadFitness();
			StaffDataCardTrainingIntensity.TrainingIntensity trainingIntensity2 = (StaffDataCardTrainingIntensity.TrainingIntensity)DataManager.Instance.CurrentUser.trainingIntensity;
			if (squadFitness2 < 70f && trainingIntensity2 == StaffDataCardTrainingIntensity.TrainingIntensity.Relaxed)
			{
				List<Player> firstStringPlayers = _squadController.GetFirstStringPlayers();
				int index = UnityEngine.Random.Range(0, firstStringPlayers.Count);
				PanelManager.Instance.ShowTickerTapeMessage(firstStringPlayers[index], TickerTapeEntry.TickerTapePanelType.PlayersMoansAboutTrainingToRelaxed, null, ScriptLocalization.ButtonOkay);
				DataManager.Instance.CurrentUser.PlayerMoansAboutTrainingMsgShown = week;
			}
		}
		// The stamp is updated only when the advice is actually shown. If no sports scientist is
		// employed, the check repeats every day.
		if (DataManager.Instance.CurrentUser.SportsScientistTrainingAdviceMsgShown == 0 || DataManager.Instance.CurrentUser.SportsScientistTrainingAdviceMsgShown + 4 <= week)
		{
			List<Player> list3 = _squadController.GetPlayers().FindAll((Player p) => p.IsInjured());
			StaffDataCardTrainingIntensity.TrainingIntensity trainingIntensity3 = (StaffDataCardTrainingIntensity.TrainingIntensity)DataManager.Instance.CurrentUser.trainingIntensity;
			if (list3.Count >= 5 && trainingIntensity3 == StaffDataCardTrainingIntensity.TrainingIntensity.VeryIntense)
			{
				Staff staffMember12 = GetStaffMember(StaffType.SportsScientist);
				if (staffMember12 != null)
				{
					PanelManager.Instance.ShowTickerTapeMessage(staffMember12, TickerTapeEntry.TickerTapePanelType.SportsScientistTrainingAdvice, null, ScriptLocalization.ButtonOkay);
					DataManager.Instance.CurrentUser.SportsScientistTrainingAdviceMsgShown = week;
				}
			}
		}
		// Second cut-off. June and July have already returned above, so in practice this stops the
		// fitness checks for 1 to 14 August.
		if ((date.Month != 8 || date.Day < 15) && (date.Month <= 8 && date.Month >= 6))
		{
			return;
		}
		Fixture nextFixtureForClub = FixtureManager.GetNextFixtureForClub(this);
		List<Player> firstStringPlayers2 = _squadController.GetFirstStringPlayers();
		Staff staffMember13 = GetStaffMember(StaffType.Manager);
		Staff staffMember14 = GetStaffMember(StaffType.SportsScientist);
		float num6 = 0f;
		int num7 = 0;
		List<Player> topPlayers = _squadController.GetTopPlayers();
		// Totals the fitness of uninjured first-string players. Exactly three days before the next
		// fixture, each fit player below 15 fitness produces a sports-scientist message: a boost
		// request for top players, or a plain notice for the others.
		for (int j = 0; j < firstStringPlayers2.Count; j++)
		{
			if (!firstStringPlayers2[j].IsInjured())
			{
				num6 += firstStringPlayers2[j].Fitness;
				num7++;
				if (staffMember14 != null && staffMember14.StaffID != -1 && firstStringPlayers2[j].Fitness < 15f && nextFixtureForClub != null && (nextFixtureForClub._matchDate - date).Days == 3)
				{
					if (topPlayers.Contains(firstStringPlayers2[j]))
					{
						PanelManager.Instance.ShowTickerTapeMessage(staffMember14, TickerTapeEntry.TickerTapePanelType.SportsScientistPlayerFitnessboostrequest, ScriptLocalization.BtnNo, ScriptLocalization.ButtonOkay, 0, (int)firstStringPlayers2[j]._pID);
					}
					else
					{
						PanelManager.Instance.ShowTickerTapeMessage(staffMember14, TickerTapeEntry.TickerTapePanelType.SportsScientistPlayerFitnessLow, null, ScriptLocalization.ButtonOkay, 0, (int)firstStringPlayers2[j]._pID);
					}
				}
			}
		}
		// The average fitness feeds both of the checks below.
		num6 /= (float)num7;
		if (DataManager.Instance.CurrentUser.TrainingCampMessageShown == 0 || DataManager.Instance.CurrentUser.TrainingCampMessageShown + 6 <= week)
		{
			// Two days before a match, an average under 55 prompts a fitness camp offer at the
			// store's base price. The return then skips the sports-scientist concern for that day.
			if (nextFixtureForClub != null && (nextFixtureForClub._matchDate - date).Days == 2 && num6 < 55f)
			{
				PanelManager.Instance.ShowTickerTapeMessage(staffMember13, TickerTapeEntry.TickerTapePanelType.ManagerRequestFitnessCamp, ScriptLocalization.BtnNo, ScriptLocalization.BtnYes, 0, StoreManager.GetBasePrice(StoreManager.PurchaseID.FitnessCamp));
				DataManager.Instance.CurrentUser.TrainingCampMessageShown = week;
				return;
			}
		}
		if (DataManager.Instance.CurrentUser.SportsScientistMsgShown == 0 || DataManager.Instance.CurrentUser.SportsScientistMsgShown + 3 <= week)
		{
			// Two days before a match, an average under 65 combined with a sports scientist rated
			// more than 4 below the club rating makes the manager raise concerns. This is limited
			// to once every three weeks.
			if (nextFixtureForClub != null && (nextFixtureForClub._matchDate - date).Days == 2 && num6 < 65f && staffMember14 != null && staffMember14.StaffID != -1 && staffMember14.Rating < GetClubRating() - 4)
			{
				PanelManager.Instance.ShowTickerTapeMessage(staffMember13, TickerTapeEntry.TickerTapePanelType.ManagerConcernsSportsS, null, ScriptLocalization.ButtonOkay);
				DataManager.Instance.CurrentUser.SportsScientistMsgShown = week;
			}
		}
	}
}
