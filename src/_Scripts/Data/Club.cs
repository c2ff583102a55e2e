/*
 * Scores a club's season for its board, decides whether the manager keeps the job, and runs the
 * club's monthly, yearly and season-start updates. GetSeasonReviewScore adds bonuses and penalties
 * for league position against expectation, promotion, titles, cup wins, finances, sub-targets and
 * facility upgrades. WillBeFiredOrReleased and EndOfSeasonReview both compare that score with
 * BoardStyle thresholds that also depend on remaining contract years. For the user's club,
 * EndOfSeasonReview queues a fixed sequence of ticker-tape messages ending in a contract outcome,
 * and it always copies two result flags onto the current user. The remaining methods hand work to
 * the staff and squad controllers, keep Fanbase within its bounds, and move a club up a tier in
 * Promote.
 */
using System;
using I2.Loc;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class Club
{
    /// <summary>
    /// Returns a signed score built by adding fixed amounts, or 0 when no league exists for the
    /// club's Country and Tier. WillBeFiredOrReleased and EndOfSeasonReview compare the result
    /// against thresholds of roughly 10 to 28, so any change to an amount here shifts every board
    /// decision. Example: expected bound 8, finished 4th, not promoted, no title or cups, finances
    /// unchanged, annual net between both limits, no sub-targets hit and no upgrades gives 14 +
    /// (int)(4 * 0.25) = 15.
    /// </summary>
    int GetSeasonReviewScore()
    {
        int score = 0;

        // Worst rank that still meets the board's expectation; a lower rank number is a better
        // finish, so rank <= bound counts as a hit.
        int expectedFinishLowerBound = GetExpectedFinishLowerBound();
        bool expectedTargetHit;

        // Checked once here and used by both the target penalty and the promotion bonus below.
        bool isPromoted = CheckForPromotion();

        ExpectedFinish expectedFinish = GetExpectedFinish();

        League league = CompetitionManager.GetLeague(Country, Tier);

        // Both flags stay false when the stored and current health are equal, so unchanged
        // finances give neither the bonus nor the penalty.
        bool finHealthImproved = false;
        bool finHealthWorsened = false;

        // Combined wage and transfer budget. A season loss larger than this total costs 5 points
        // further down.
        int annualTransferWage = _financeController.GetTotalWageBudget() + _financeController.TransferBudget;

        // The league is looked up before this guard, so a missing league still returns a neutral 0
        // instead of failing on league.GetPromotionCount.
        if (league == null)
        {
            return 0;
        }
            

        //hit your target
        if (GetCurrentRank() <= expectedFinishLowerBound)
        {
            expectedTargetHit = true;
        }            
        else
        {
            expectedTargetHit = false;
        }


        // The code treats a current health value above the stored FinancialHealth as worsened and
        // one below it as improved.
        if (_financeController.FinancialHealth < _financeController.GetCurrentFinancialHealth())
        {
            finHealthWorsened = true;
            finHealthImproved = false;
        }
        else if (_financeController.FinancialHealth > _financeController.GetCurrentFinancialHealth())
        {
            finHealthWorsened = false;
            finHealthImproved = true;
        }

        if (expectedTargetHit)
        {
            // Hitting the target gives 14 plus a quarter point for each place above the bound,
            // with the fraction dropped. Example: bound 10 and rank 2 gives 14 + (int)2.0 = 16,
            // and rank 9 gives 14 + (int)0.25 = 14.
            score = 14 + (int)((expectedFinishLowerBound - GetCurrentRank()) * 0.25f);
        }
        else if (DataManager.Instance.CurrentUser.playingAnyClubMode)
        {
            // A missed target is penalised only in any-club mode, and not when the club went up
            // anyway. Otherwise missing the target just earns no points.
            if (!isPromoted)
                score -= 12;
        }

        //win league
        if (GetCurrentRank() == 1)
        {
            // A league title stacks on the target bonus: 15 in the top tier and 8 in lower tiers.
            if (GetTier(false) == 1)
            {
                score += 15;
            }
            else
            {
                score += 8;
            }
        }

        //promoted
        if (isPromoted)
        {
            // Promotion is worth 10 when the target bonus was already earned and 18 when the rank
            // missed the bound. The larger amount partly makes up for the missing 14+.
            if (expectedTargetHit)
            {
                score += 10;
            }
            else
            {
                score += 18;
            }
        }

        //playoffs
        if (Tier > 1 && (expectedFinish == ExpectedFinish.Playoffs || expectedFinish == ExpectedFinish.UpperMid || expectedFinish == ExpectedFinish.MidTable || expectedFinish == ExpectedFinish.LowerMid || expectedFinish == ExpectedFinish.AvoidRelegation))
        {
            // Applies only below the top tier when the expectation was not automatic promotion. A
            // rank just outside the automatic promotion places but inside the playoff bound earns
            // 6. Example: 2 automatic places and a playoff bound of 6 means ranks 3 to 6 qualify.
            if (GetCurrentRank() > league.GetPromotionCount(true) && GetCurrentRank() <= GetExpectedFinishLowerBound(ExpectedFinish.Playoffs, Tier, Country))
            {
                score += 6;
            }
        }

        // Relegation costs 5 on top of any missed-target penalty, so a relegated any-club-mode
        // club loses at least 17.
        if (CheckForRelegation())
        {
            score -= 5;
        }

        // The domestic cup target is read from the current user's targets, not from this club.
        if (DataManager.Instance.CurrentUser.targets.HasHitDomesticCupTarget())
        {
            score += 5;
        }

        //International comps
        {
            // A win in the competition with ID "UEFA_1" adds 15. Each block stands alone, so wins
            // also stack with the domestic cup points.
            if (CompetitionManager.GetCompetitionWinner("UEFA_1") == this)
            {
                score += 15;
            }
        }

        {
            // A win in the competition with ID "UEFA_2" adds 12.
            if (CompetitionManager.GetCompetitionWinner("UEFA_2") == this)
            {
                score += 12;
            }
        }

        //domestic cups
        int cupCount = CompetitionManager.GetCupCountForCountry(Country);

        // Cup indexes start at 1. Cup 1 is worth 10, cup 2 is worth 6, and every later cup is
        // worth 3, with each win counted separately. Example: winning cups 1 and 3 adds 13.
        for (int j = 1; j <= cupCount; j++)
        {
            if (CompetitionManager.GetCompetitionWinner(CompetitionManager.GetCupID(Country, j)) == this)
            {
                if (j == 1)
                    score += 10;
                else if (j == 2)
                    score += 6;
                else
                    score += 3;
            }
        }

        //financial health
        if (finHealthImproved)
        {
            // Improved health adds 8, while worsened health takes away 10.
            score += 8;
        }
        else if (finHealthWorsened)
        {
            score -= 10;
        }

        // A net above the threshold adds 5, a loss bigger than the wage plus transfer budget takes
        // away 5, and anything in between adds nothing. Example: a wage budget of 5m and a
        // transfer budget of 2m means the net must fall below -7m for the penalty.
        if (_financeController.GetAnnualNet() > _financeController.GetThreshold())
        {
            score += 5;
        }
        else if (_financeController.GetAnnualNet() < annualTransferWage * -1)
        {
            score -= 5;
        }

        // Each sub-target slot that is not None and that HasHitTarget reports as hit adds 3. The
        // out strings are fetched only to satisfy the call and are then dropped. A null targets
        // object or null array skips the whole section.
        if (DataManager.Instance.CurrentUser.targets != null && DataManager.Instance.CurrentUser.targets.subTargets != null)
        {
            for (int k = 0; k < DataManager.Instance.CurrentUser.targets.subTargets.Length; k++)
            {
                if (DataManager.Instance.CurrentUser.targets.subTargets[k] != TargetsController.SubTargetType.None)
                {
                    Club myClub = GameController.Instance.GetMyClub();
                    string value;
                    string currency;
                    string labelColour;
                    if (DataManager.Instance.CurrentUser.targets.HasHitTarget(k, out value, out currency, out labelColour))
                    {
                        score += 3;
                    }
                }
            }        
        }

        // The upgrades score is added last. EndOfSeasonReview reads it again on its own to pick
        // the upgrade message.
        score += GetSeasonReviewUpgradesScore();

        return score;
    }

    /// <summary>
    /// Returns true when the board lets the manager go. Relegation from the country's lowest league
    /// always ends the job. Otherwise custom clubs always keep the manager, and other clubs compare
    /// the review score with a BoardStyle threshold that rises by 2 per style step. BoardStyle
    /// values outside 1 to 5 use the style 5 figures.
    /// </summary>
    bool WillBeFiredOrReleased()
    {
        //tier
        if (Tier == CompetitionManager.GetLeagueCountForCountry(Country) && CheckForRelegation())
        {
            // Tier equal to the league count means the lowest league, so relegating from it always
            // returns true, even for custom clubs, because this test comes first.
            return true;
        }

        if (IsCustomClub())
        {
            return false;
        }

        int remainingContractYears = DataManager.Instance.CurrentUser.GetRemainingContractYears();
        // Computed only after the early exits, so custom clubs never build a score here.
        int score = GetSeasonReviewScore();

        if (remainingContractYears > 0)
        {
            // Still under contract. In every style the first clause needs a higher score than the
            // second, so the result comes down to score >= 10, 12, 14, 16 or 18 for styles 1 to 5.
            // Example: style 3 with a score of 15 keeps the job.
            switch (BoardStyle)
            {
                case 1:
                    if ((score >= 18 && remainingContractYears < 2) || score >= 10)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                case 2:
                    if ((score >= 20 && remainingContractYears < 2) || score >= 12)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                case 3:
                    if ((score >= 22 && remainingContractYears < 2) || score >= 14)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                    
                case 4:
                    if ((score >= 24 && remainingContractYears < 2) || score >= 16)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                    
                case 5:
                // Style 5 and any unlisted BoardStyle share the strictest in-contract thresholds.
                default:
                    if ((score >= 26 && remainingContractYears < 2) || score >= 18)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                    
            }
        }
        else
        {
            // With no contract years left, the thresholds are 12, 14, 16, 18 and 20. Each is 2
            // above the in-contract figure for the same style, so an expiring manager needs a
            // better season to stay.
            switch (BoardStyle)
            {
                case 1:
                    if (score >= 12)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                case 2:
                    if (score >= 14)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                case 3:
                    if (score >= 16)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                case 4:
                    if (score >= 18)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                case 5:
                // Unlisted BoardStyle values again fall back to the style 5 threshold.
                default:
                    if (score >= 20)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
            }
        }
    }

    /// <summary>
    /// For the user's club, queues the end-of-season messages in this order: intro, one finance
    /// verdict, an optional overspend warning, a target verdict, an upgrade message or rating
    /// prompt, cup wins, a summary, then one contract outcome. The contract bands mirror
    /// WillBeFiredOrReleased, so both methods must change together. The two flags written at the
    /// end feed the current user's HitTargets and FinanceSuitableForJobOffers.
    /// </summary>
    void EndOfSeasonReview()
    {
        // The flags start false and are written to the user at the end whichever branch runs.
        bool hitExpectedTarget = false;
        bool finhealthWorsened = false;
        bool annualNet = false;
        bool isPromoted = false;

        if (this == GameController.Instance.GetMyClub())
        {
            DateTime date = DateManager.GetDate();

            // Two fixed days in the current year: the season end, used to count the days left that
            // each message receives, and the budget meeting, used to decide whether a review
            // happens.
            DateTime seasonEnds = new DateTime(date.Year, 6, 7);
            DateTime budgetMeeting = new DateTime(date.Year, 2, 1);

            int daysTillPreseasonEnds = (seasonEnds - date).Days;
            int daysSinceBudgetMeeting = (date - budgetMeeting).Days;

            int expectedFinishLowerBound = GetExpectedFinishLowerBound();

            // Uses the same comparison as GetSeasonReviewScore, but only the worsened case matters
            // here.
            if (_financeController.FinancialHealth < _financeController.GetCurrentFinancialHealth())
            {
                finhealthWorsened = true;
            }

            //hit your target
            if (GetCurrentRank() <= expectedFinishLowerBound)
            {
                hitExpectedTarget = true;
            }

            isPromoted = CheckForPromotion();

            // Promotion counts as hitting the target even when the rank missed the bound, and this
            // carries into the HitTargets flag.
            if (isPromoted && !hitExpectedTarget)
            {
                hitExpectedTarget = true;
            }

            // A German top-tier club that finishes 16th and for which CheckForRelegation returns
            // true is marked as having missed the target, whatever the earlier checks set.
            if (Country == Country.Germany && Tier == 1 && GetCurrentRank() == 16 && CheckForRelegation())
            {
                hitExpectedTarget = false;
            }

            bool reviewTime;

            //Fire chance
            if (DataManager.Instance.CurrentUser.GetTimeInCurrentJob() > daysSinceBudgetMeeting || 
                (Tier == CompetitionManager.GetLeagueCountForCountry(Country) && CheckForRelegation()))
            {
                reviewTime = true;
            }
            else
            {
                reviewTime = false;
            }

            // A review happens when the user has held the job longer than the days since the
            // budget meeting, or when the club goes down from the lowest league. Without a review,
            // only the new-season messages below are shown.
            if (reviewTime)
            {
                PanelManager.Instance.ShowTickerTapeMessage(this,
                    TickerTapeEntry.TickerTapePanelType.EndSeasonReviewIntro, null, ScriptLocalization.ButtonOkay,
                    daysTillPreseasonEnds);

                // Exactly one finance verdict is queued. Finance1 means the net is above the
                // threshold, Finance2 means positive but not above it, and Finance3 or Finance4
                // means zero or a loss, chosen by whether health worsened. Only the first two set
                // annualNet.
                if (_financeController.GetAnnualNet() > _financeController.GetThreshold())
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this,
                        TickerTapeEntry.TickerTapePanelType.EndSeasonReviewFinance1, null, ScriptLocalization.ButtonOkay,
                        daysTillPreseasonEnds);
                    annualNet = true;
                }
                else if (_financeController.GetAnnualNet() > 0)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this,
                        TickerTapeEntry.TickerTapePanelType.EndSeasonReviewFinance2, null, ScriptLocalization.ButtonOkay,
                        daysTillPreseasonEnds);
                    annualNet = true;
                }
                else
                {
                    if (!finhealthWorsened)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewFinance3, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                    else
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewFinance4, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                    annualNet = false;
                }

                // Spend is the part of the transfer budget used plus the net wage costs. Example:
                // a 10m budget with 4m left and 3m of wage costs gives 9m, and with a 5m wage
                // budget 5 + 10 - 9 = 6 is not negative, so Finance5 is skipped.
                int lastSeasonNetSpend = _financeController.TransferBudget - _financeController.GetRemainingTransferBudget(true);
                lastSeasonNetSpend += _financeController._netWageCosts;

                if (_financeController.GetTotalWageBudget() + _financeController.TransferBudget - lastSeasonNetSpend < 0)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this,
                        TickerTapeEntry.TickerTapePanelType.EndSeasonReviewFinance5, null, ScriptLocalization.ButtonOkay,
                        daysTillPreseasonEnds);
                }

                // The league title takes precedence over promotion, and promotion over the plain
                // target message.
                if (hitExpectedTarget)
                {
                    if (GetCurrentRank() == 1)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewLgeWon, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                    else if (isPromoted)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewPromotion, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                    else
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewTarget1, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                }
                else
                {
                    // Missing the bound by at most 4 places gets the milder Target2. Example:
                    // bound 6 and rank 10 gives Target2, while rank 11 gives Target3.
                    if (GetCurrentRank() <= expectedFinishLowerBound + 4)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewTarget2, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                    else
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewTarget3, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                }

                // Calls WillBeFiredOrReleased, which recomputes the score. A kept manager gets the
                // stadium message first. Otherwise an upgrade score above 9 selects Upgrades2, 1
                // to 9 selects Upgrades1, and 0 or less selects none. A manager who is let go
                // instead sees the rating box.
                if (!WillBeFiredOrReleased())
                {
                    if (DataManager.Instance.CurrentUser.upgradesThisSeason[(int)ConstructionType.stadium])
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonReviewUpgradedStad, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                    }
                    else
                    {
                        int upgradeScore = GetSeasonReviewUpgradesScore();
                        if (upgradeScore > 9)
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(this,
                                TickerTapeEntry.TickerTapePanelType.EndSeasonReviewUpgrades2, null, ScriptLocalization.ButtonOkay,
                                daysTillPreseasonEnds);
                        }
                        else if (upgradeScore > 0)
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(this,
                                TickerTapeEntry.TickerTapePanelType.EndSeasonReviewUpgrades1, null, ScriptLocalization.ButtonOkay,
                                daysTillPreseasonEnds);
                        }
                    }
                }
                else
                {
                    PaperPlaneTools.RateBox.Instance.Show();
                }

                // lastCupWin encodes which trophy was won: 0 for "UEFA_1", 1 for "UEFA_2", and j +
                // 1 for domestic cup j, so the first domestic cup is 2. Later wins overwrite it,
                // so it names the trophy only when exactly one was won, the only case in which it
                // is passed on.
                int cupWinsCount = 0;
                int lastCupWin = -1;
                if (CompetitionManager.GetCompetitionWinner("UEFA_1") == this)
                {
                    lastCupWin = 0;
                    cupWinsCount++;
                }

                if (CompetitionManager.GetCompetitionWinner("UEFA_2") == this)
                {
                    lastCupWin = 1;
                    cupWinsCount++;
                }

                int cupCount = CompetitionManager.GetCupCountForCountry(Country);
                for (int j = 1; j <= cupCount; j++)
                {
                    if (CompetitionManager.GetCompetitionWinner(CompetitionManager.GetCupID(Country, j)) == this)
                    {
                        lastCupWin = j + 1;
                        cupWinsCount++;
                    }
                }

                if (cupWinsCount == 1)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this,
                        TickerTapeEntry.TickerTapePanelType.EndSeasonReviewCupWin1, null, ScriptLocalization.ButtonOkay,
                        daysTillPreseasonEnds, lastCupWin);
                }
                else if (cupWinsCount > 1)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this,
                        TickerTapeEntry.TickerTapePanelType.EndSeasonReviewCupWin2, null, ScriptLocalization.ButtonOkay,
                        daysTillPreseasonEnds);
                }

                // Custom clubs skip the summary message.
                if (!IsCustomClub())
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this,
                        TickerTapeEntry.TickerTapePanelType.EndSeasonReviewSummary, null, ScriptLocalization.ButtonOkay,
                        daysTillPreseasonEnds);
                }


                // Going down from the lowest league ends the review with the expiry dismissal, and
                // no score is computed.
                if (Tier == CompetitionManager.GetLeagueCountForCountry(Country) && CheckForRelegation())
                {
                    PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.EndSeasonExpireDismiss, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds);
                }
                else
                {
                    // Score recomputed here for the contract choice.
                    int score = GetSeasonReviewScore();

                    // Promotion status is passed with the salary and offer messages as 1, -1 or 0.
                    // Promotion is checked before relegation.
                    int promotedOption;
                    if (isPromoted)
                    {
                        promotedOption = 1;
                    }
                    else if (CheckForRelegation())
                    {
                        promotedOption = -1;
                    }
                    else
                    {
                        promotedOption = 0;
                    }

                    // Custom clubs always get the salary choice, with 0 as the final argument.
                    if (IsCustomClub())
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(this,
                            TickerTapeEntry.TickerTapePanelType.ChooseAnyClubSalary, null, ScriptLocalization.ButtonOkay,
                            daysTillPreseasonEnds, score, promotedOption, 0);
                    }
                    else
                    {
                        int contractYears = DataManager.Instance.CurrentUser.GetRemainingContractYears();

                        // A manager under contract earning more than 6000 a month also gets the
                        // salary choice instead of the board bands below.
                        if (contractYears > 0 && DataManager.Instance.CurrentUser.GetMonthlyWage() > 6000)
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.ChooseAnyClubSalary, null, ScriptLocalization.ButtonOkay, daysTillPreseasonEnds, score, promotedOption, 0);
                        }
                        else if (contractYears > 0)
                        {
                            // Sent only with the dismissal message: 10000 per remaining contract
                            // year, capped at 30000. Example: 2 years gives 20000, and 4 years
                            // gives 30000.
                            int newWage = contractYears * 10000;
                            newWage = Mathf.Min(newWage, 30000);

                            // Bands for a manager under contract, shifted up by 2 per style step.
                            // Fewer than two years and the top figure (18 to 26) brings a two-year
                            // offer, the next figure (14 to 22) brings an accept-or-decline new
                            // deal, the next (10 to 18) brings no new deal, and anything below
                            // brings dismissal. The dismissal cut-offs equal the keep thresholds
                            // in WillBeFiredOrReleased. A BoardStyle outside 1 to 5 matches no
                            // case, so no contract message is queued.
                            switch (BoardStyle)
                            {                           
                                case 1:
                                    if (score >= 18 && contractYears < 2)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractNew2YearOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 14)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else if (score >= 10)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNoDeal, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, contractYears);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, newWage);
                                    }
                                    break;
                                case 2:
                                    if (score >= 20 && contractYears < 2)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractNew2YearOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 16)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else if (score >= 12)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNoDeal, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, contractYears);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, newWage);
                                    }
                                    break;
                                case 3:
                                    if (score >= 22 && contractYears < 2)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractNew2YearOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 18)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else if (score >= 14)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNoDeal, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, contractYears);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, newWage);
                                    }
                                    break;
                                    
                                case 4:
                                    if (score >= 24 && contractYears < 2)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractNew2YearOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 20)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else if (score >= 16)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNoDeal, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, contractYears);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, newWage);
                                    }
                                    break;

                                case 5:
                                    if (score >= 26 && contractYears < 2)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractNew2YearOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 22)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else if (score >= 18)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNoDeal, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, contractYears);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, newWage);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Bands for an expired contract. The top figure (20 to 28) brings an
                            // offer with 3 as the last argument, the next (16 to 24) an offer with
                            // 2, the next (12 to 20) an accept-or-decline deal, and anything below
                            // the expiry dismissal. Example: style 2 with a score of 19 falls
                            // between 18 and 22, so it gets the offer with 2. The lowest cut-offs
                            // match the expired-contract thresholds in WillBeFiredOrReleased.
                            switch (BoardStyle)
                            {
                                case 1:
                                    if (score >= 20)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 3);
                                    }
                                    else if (score >= 16)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 12)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonExpireDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds);
                                    }
                                    break;
                                case 2:
                                    if (score >= 22)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 3);
                                    }
                                    else if (score >= 18)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 14)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonExpireDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds);
                                    }
                                    break;
                                case 3:
                                    if (score >= 24)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 3);
                                    }
                                    else if (score >= 20)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 16)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonExpireDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds);
                                    }
                                    break;
                                case 4:
                                    if (score >= 26)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 3);
                                    }
                                    else if (score >= 22)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 18)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonExpireDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds);
                                    }
                                    break;

                                case 5:
                                    if (score >= 28)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 3);
                                    }
                                    else if (score >= 24)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds, score, promotedOption, 2);
                                    }
                                    else if (score >= 20)
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal, ScriptLocalization.Decline, ScriptLocalization.Accept,
                                            daysTillPreseasonEnds);
                                    }
                                    else
                                    {
                                        PanelManager.Instance.ShowTickerTapeMessage(this,
                                            TickerTapeEntry.TickerTapePanelType.EndSeasonExpireDismiss, null, ScriptLocalization.ButtonOkay,
                                            daysTillPreseasonEnds);
                                    }
                                    break;
                            }
                            
                        }
                    }
                }
            }

            

            // Runs for the user's club whether or not a review took place, with a day count one
            // beyond the review messages.
            ShowNewSeasonMessages(daysTillPreseasonEnds + 1);
        }

        // These lines sit outside the user-club branch, so every call writes both flags onto the
        // current user.
        DataManager.Instance.CurrentUser.HitTargets = hitExpectedTarget;
        DataManager.Instance.CurrentUser.FinanceSuitableForJobOffers = annualNet;
    }

    /// <summary>
    /// Month-driven upkeep. Staff reviews run with argument 3 in January when BoardStyle is above
    /// 1, with argument 2 in December when it is above 2, and with argument 1 in November only for
    /// style 5. Player contracts are renegotiated in February and surplus players are released in
    /// December. The club rating is refreshed every month after the switch.
    /// </summary>
    public void MonthlyUpdate()
    {

        switch (DateManager.GetDate().Month)
        {
            case 1:
                if (BoardStyle > 1)
                {
                    _staffController.StaffReview(3);
                }
                break;
            case 2:
                _squadController.RenegotiateContracts();
                break;
            case 11:
                if (BoardStyle == 5)
                {
                    _staffController.StaffReview(1);
                }
                break;
            case 12:
                if (BoardStyle > 2)
                {
                    _staffController.StaffReview(2);
                }
                _squadController.ForceReleaseSurplus();
                break;
        }

        UpdateClubRating();
    }

    public void EndOfYearUpdate()
    {
        // Players out on loan are brought back at the year boundary.
        _squadController.RetrieveLoans();
    }

    /// <summary>
    /// Order: staff contracts are renegotiated first, then player contracts are resolved, and only
    /// then are retirees chosen from the squad that remains.
    /// </summary>
    public void StartOfSeasonContractsUpdate()
    {
        _staffController.RenegotiateContracts();
        _squadController.ResolveContracts();
        _squadController.DetermineRetirees();
    }

    /// <summary>
    /// Computer-run clubs promote youth players by rating. Below 65 there is one 65% chance. At 65
    /// or above there is one guaranteed promotion and a 50% chance of a second, plus a further 50%
    /// chance at 78 or above. Random.Range(0, 100) returns 0 to 99, so "&lt; 65" covers 65 of the
    /// 100 values. For the user's club, a tier change after the year check sends a wage mail
    /// instead.
    /// </summary>
    public void StartOfSeasonUpdate()
    {
        if (this != GameController.Instance.GetMyClub())
        {
            if (GetClubRating() < 65)
            {
                if (UnityEngine.Random.Range(0, 100) < 65)
                    _squadController.PromoteYouthPlayer(PlayerRole.None);

            }
            else
            {
                _squadController.PromoteYouthPlayer(PlayerRole.None);

                if (UnityEngine.Random.Range(0, 100) < 50)
                    _squadController.PromoteYouthPlayer(PlayerRole.None);

                if (GetClubRating() >= 78 && UnityEngine.Random.Range(0, 100) < 50)
                    _squadController.PromoteYouthPlayer(PlayerRole.None);

            }        
        }
        else if (DateManager.GetDate().Year > 2019 && LastTier != GetTier(false))
        {
            // A higher tier number means relegation. The mailed figure is the percentage wage
            // fall: 60 when dropping from the top tier and 25 from any other tier.
            if (GetTier(false) > LastTier)  //relegated
            {
                float wageMultiplier;
                if (LastTier == 1)
                {
                    wageMultiplier = 0.4f;
                }
                else
                {
                    wageMultiplier = 0.75f;
                }

                wageMultiplier = 1f - wageMultiplier;
                wageMultiplier *= 100;

                MailManager.AddMail(Mail.MailType.RelegationWageFall, ScriptLocalization.The_Board, 7, StaffManager.StaffRole.Secretary, -1, null, null, null, (int)wageMultiplier);
            }
            else
            {
                // Promotion mail: 60 percent rise when reaching the top tier and 25 otherwise,
                // found by subtracting 1 from the multiplier and scaling by 100.
                float wageMultiplier;
                if (GetTier(false) == 1)
                {
                    wageMultiplier = 1.6f;
                }
                else
                {
                    wageMultiplier = 1.25f;
                }

                wageMultiplier--;
                wageMultiplier *= 100;

                MailManager.AddMail(Mail.MailType.PromotionWageRise, ScriptLocalization.The_Board, 7, StaffManager.StaffRole.Secretary, -1, null, null, null, (int)wageMultiplier);
            }
        }
    }

    /// <summary>
    /// A club whose Tier is beyond the number of leagues in its country plays in no real league.
    /// </summary>
    public bool IsDummy()
    {
        if (Tier > CompetitionManager.GetLeagueCountForCountry(Country))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The fixed cap here is separate from maxFanbase, which AdjustFanbase uses for clamping.
    /// </summary>
    public bool CanIncreaseFanbase()
    {
        if (Fanbase >= 4500000)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Adds a signed amount and clamps the result to between 50000 and maxFanbase. Example: 60000
    /// adjusted by -20000 gives 50000.
    /// </summary>
    public void AdjustFanbase(int amount)
    {
        Fanbase += amount;
        Fanbase = Mathf.Clamp(Fanbase, 50000, maxFanbase);
    }

    /// <summary>
    /// Despite the name, amount is a multiplier: 1.1 raises the fanbase by 10%. The result is
    /// truncated and then clamped like AdjustFanbase.
    /// </summary>
    public void AdjustFanbaseByPercentage(float amount)
    {
        Fanbase = (int)(Fanbase * amount);
        Fanbase = Mathf.Clamp(Fanbase, 50000, maxFanbase);
    }

    /// <summary>
    /// Moves the club to newTier, refusing only when it is already in tier 1. _lastSeasonRank is
    /// reset before that check, so a refused call still changes it. For the user's club, it updates
    /// the promotion count, achievements and reputation and applies a tier-based fanbase boost.
    /// Other clubs gain 5%. Every accepted promotion then clears the supplementary payment and sets
    /// ExpectedRank from the new league.
    /// </summary>
    public void Promote(sbyte newTier)
    {
        _lastSeasonRank = 50;   //default value (currently neccesary)

        if (Tier == 1)
        {
            Debug.LogError("cannot promote already in top tier");
            return;
        }

        Tier = newTier;

        if (GameController.Instance.GetMyClub() == this)
        {
            DataManager.Instance.CurrentUser._promotions++;

            // Back-to-back means the previous promotion happened in the year before this one. The
            // year is checked before it is overwritten.
            if (DataManager.Instance.CurrentUser.LastPromotionYear == DateManager.GetDate().Year - 1)
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.BackToBackPromotions);
            }

            DataManager.Instance.CurrentUser.LastPromotionYear = DateManager.GetDate().Year;

            // Counted across the user's whole career, so the achievement unlocks on the third
            // promotion and again on later checks.
            if (DataManager.Instance.CurrentUser._promotions >= 3)
            {
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Achieve3Promotions);
            }

            DataManager.Instance.CurrentUser.AdjustReputation(2, true);

            switch (Tier)
            {
                case 1:
                    // The new top-tier table is averaged to size the fanbase boost.
                    List<Club> lastPlc = CompetitionManager.GetLeague(GameController.Instance.GetMyClub().Country, 1).GetLeagueTable();
                    int averageFanbase = 0;

                    for (int j = 0; j < lastPlc.Count; j++)
                    {
                        averageFanbase += lastPlc[j].Fanbase;
                    }

                    averageFanbase /= lastPlc.Count;

                    if (Fanbase >= averageFanbase)
                    {
                        AdjustFanbase(Fanbase / 10);
                    }
                    else
                    {
                        // A club below the average gains 80%, but never past the average. The
                        // division runs first, so small remainders are lost. Example: 200000 with
                        // an average of 300000 gives an increase of 160000, capped to 100000.
                        int fanbaseIncrease = Fanbase / 10 * 8;

                        if (Fanbase + fanbaseIncrease > averageFanbase)
                        {
                            fanbaseIncrease = averageFanbase - Fanbase;
                        }

                        AdjustFanbase(fanbaseIncrease);
                    }
                    break;

                case 2:
                    // Reaching tier 2 gives 60%, tiers 3 to 5 give 40%, and other tiers match no
                    // case and get no boost.
                    AdjustFanbase(Fanbase / 10 * 6);
                    break;

                case 3:
                    AdjustFanbase(Fanbase / 10 * 4);
                    break;

                case 4:
                    AdjustFanbase(Fanbase / 10 * 4);
                    break;

                case 5:
                    AdjustFanbase(Fanbase / 10 * 4);
                    break;
            }
        }
        else
        {
            AdjustFanbase(Fanbase / 20);
        }

        League league = CompetitionManager.GetLeague(Country, Tier);

        _financeController.SetSupplementaryPayment(0);
        // ExpectedRank is the team count plus 1 minus the relegation places. Example: 20 teams
        // with 3 relegated gives 18. It uses the league found just above, for the new tier.
        ExpectedRank = (sbyte)(CompetitionManager.GetLeague(Country, Tier).GetTeamCount() + 1 - league.GetRelegationCount(true));
        AdjustStaffRatingsAfterPromotion();
    }
}
