/*
 * Queues ticker-tape messages, newspaper headlines and mail for a club, and works out the contract
 * terms the board offers the current user. Fixture, transfer-window and appointment checks read
 * the club's staff, squad and finance controllers and post messages through PanelManager, often
 * with a delay argument. SetupNewBoard rerolls BoardStyle, then uses it for the user's board
 * confidence and the investment outcome. The base wage and bonus figures feed the new-contract
 * figures whenever the user's current value is zero; otherwise that value is scaled by
 * GetNewContractScoreMultiplier and capped. Most methods read or change
 * DataManager.Instance.CurrentUser, so they assume a current user exists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Newtonsoft.Json;

public partial class Club 
{
    /// <summary>
    /// The finance controller is marked for Newtonsoft.Json serialization, so budgets and
    /// investments set below are stored with the club.
    /// </summary>
    [JsonProperty]
    public FinanceController _financeController = new FinanceController();

    public StaffController _staffController = new StaffController();

    public SquadController _squadController = new SquadController();

    /// <summary>
    /// Both ratings start at -1 rather than zero.
    /// </summary>
    private int _clubRating = -1;
    private int _staffRating = -1;

    private SeasonStats _seasonStats = new SeasonStats();

    LeagueInfo _leagueInfo = new LeagueInfo();
    /// <summary>
    /// Held as an sbyte, so the rank fits within -128..127.
    /// </summary>
    public sbyte _leagueRank = 1;

    /// <summary>
    /// Clears the rest-players flag on every call, then returns early if the club has no manager. A
    /// luxury-stay request goes out for playoff games in round 2 or away, for domestic-cup games
    /// played away in the last three rounds or in the final, and for Euro or Champs games played
    /// away or in the final. A separate selection message follows when the opponent looks much
    /// weaker.
    /// </summary>
    public void CheckForNextFixtureMessages()
    {
        DataManager.Instance.CurrentUser.restPlayersForNextMatch = false;

        Staff manager = _staffController.GetStaffMember(StaffType.Manager);

        if (manager == null)
            return;

        Fixture nextFixture = FixtureManager.GetNextFixtureForClub(this);
        Club opponent;
        bool home;
        if (nextFixture != null)
        {
            if (nextFixture._homeTeam == this)
            {
                opponent = nextFixture._awayTeam;
                home = true;
            }
            else
            {
                opponent = nextFixture._homeTeam;
                home = false;
            }

            if (nextFixture._fixtureType == FixtureType.Playoffs)
            {
                if (nextFixture._round == 2 || !home)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerRequestsLuxuryStay, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.ButtonOkay, 1);
                }
            }
            else if(nextFixture._fixtureType == FixtureType.DomCup)
            {
                bool away = !home;
                // With a six-round cup, rounds 4, 5 and 6 count as the last rounds, because 6 - 2
                // = 4.
                bool lastRounds = nextFixture._round >= CompetitionManager.GetRoundCount(nextFixture._compID)-2;
                bool finalRound = nextFixture._round == CompetitionManager.GetRoundCount(nextFixture._compID);

                if((away && lastRounds) || finalRound)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerRequestsLuxuryStay, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.ButtonOkay, 1);
                }
            }
            else if (nextFixture._fixtureType == FixtureType.Euro || nextFixture._fixtureType == FixtureType.Champs)
            {
                bool finalRound = nextFixture._round == CompetitionManager.GetRoundCount(nextFixture._compID);
                if (!home || finalRound)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerRequestsLuxuryStay, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.ButtonOkay, 1);
                }
            }

            if (manager != null)
            {
                // Weaker means a tier number more than one above this club's, or a rating at least
                // 21 lower. For example, tier 1 against tier 3 passes because 3 > 2, and a rating
                // of 70 against 49 passes because 49 < 50.
                if (opponent.Tier > this.Tier + 1 || opponent.GetClubRating() < this.GetClubRating() - 20)
                {
                    int daysTillMatch = (nextFixture._matchDate - DateManager.GetDate()).Days;
                    // Managers with personality 4 or 5 announce the selection outright. All others
                    // ask the user to choose between the strongest team and resting players. In
                    // both cases daysTillMatch - 1 is passed as the last argument.
                    if (manager.Personality == 4 || manager.Personality == 5)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerSelectionChoice, null, I2.Loc.ScriptLocalization.ButtonOkay, daysTillMatch - 1);
                        return;
                    }
                    else
                        PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerSelectionQ, I2.Loc.ScriptLocalization.ManagerSelectionStrongestTeam, I2.Loc.ScriptLocalization.ManagerSelectionRestPlayers, daysTillMatch - 1);
                }
            }
        }
    }

    /// <summary>
    /// Only acts for the user's own club. Prospects that already have a loan-enquiry mail are
    /// skipped, so repeat calls do not start a second search for the same player.
    /// </summary>
    public void FindLoanTargetsForProspects()
    {
        if (this != GameController.Instance.GetMyClub())
            return;

        List<Player> prospectPlayers = _squadController.GetProspectPlayers();

        if (prospectPlayers.Count > 0)
        {
            for (int i = 0; i < prospectPlayers.Count; i++)
            {
                if(!MailManager.DoesMailForPlayerExist(Mail.MailType.LoanEnquiryPlayer, prospectPlayers[i]))
                    TransferMarket.FindLoanTargetsForPlayer(prospectPlayers[i],3);
            }
        }
    }

    /// <summary>
    /// The termination requests are sent from the Manager staff member. Nothing runs unless the
    /// squad has at least 20 players.
    /// </summary>
    public void TransferWindowOpenCheckSquad()
    {
        Staff assistantManager = GetStaffMember(StaffType.Manager);

        List<Player> squad = _squadController.GetPlayers();
        List<Player> firstSquad = _squadController.GetFirstStringPlayers();

        int terminatedCount = 0;
        if (squad.Count >= 20)
        {
            for (int i = 0; i < squad.Count; i++)
            {
                // Only surplus players who are not on loan and have under 12 months left qualify.
                // terminatedCount stops further requests once the squad would fall below 20. With
                // 22 players, requests are allowed at counts 0, 1 and 2, so at most three go out.
                if (!squad[i].IsOnLoan() && squad[i]._squadStatus == SquadStatus.Surplus && squad[i].GetRemainingContractMonths() < 12 && squad.Count - terminatedCount >= 20)
                {
                    // Players not yet listed are put on the transfer list at their minimum fee
                    // before the request is shown. The request carries the default severance for
                    // that player.
                    if (!squad[i].IsTransferListed())
                        squad[i].TransferListPlayer(squad[i].GetMinTransferFee(true));

                    PanelManager.Instance.ShowTickerTapeMessage(assistantManager, TickerTapeEntry.TickerTapePanelType.ManagerPlayerTerminateRequest, I2.Loc.ScriptLocalization.Decline, I2.Loc.ScriptLocalization.PROCEED, 0, squad[i]._pID, _squadController.GetDefaultSeverence(squad[i]));
                    terminatedCount++;
                }
            }
        }
    }

    /// <summary>
    /// Builds the welcome sequence for a newly joined club, in this order: headline, staff
    /// introductions, board messages, board targets, philosophy, vacancies and, from June 6 onward,
    /// the season-start tasks. switchedFromAnotherClub picks between a leaving headline and an
    /// appointment headline.
    /// </summary>
    public void SetupNewClubMessage(bool switchedFromAnotherClub, int term)
    {
        Staff comMan = GetStaffMember(StaffType.CommercialManager);
        Staff manager = GetStaffMember(StaffType.Manager);
        Staff chiefScout = GetStaffMember(StaffType.Scout);

        if (switchedFromAnotherClub)
        {
            if (DataManager.Instance.CurrentUser._playerClubRecords != null && DataManager.Instance.CurrentUser._playerClubRecords.Count > 0)
            {
                // The most recent club record names the club being left. Joining also costs the
                // user one reputation point.
                if (DataManager.Instance.CurrentUser._playerClubRecords[DataManager.Instance.CurrentUser._playerClubRecords.Count - 1] != null)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.LeaveClubToJoinClub, DataManager.Instance.CurrentUser._playerClubRecords[DataManager.Instance.CurrentUser._playerClubRecords.Count - 1]._clubID, null, -1, 1);
                    DataManager.Instance.CurrentUser.AdjustReputation(-1f, true);
                }
            }
            
        }
        else
        {
            // A club rated more than 16 above the user gets the negative appointment headline. The
            // term argument is passed through with the headline.
            if(GetClubRating() > DataManager.Instance.CurrentUser.GetRating() + 16 )
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.YouAppointedNeg, term, null, -1, 0);
            else
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.YouAppointed, term, null, -1, 0);
        }

        PanelManager.Instance.ShowTickerTapeMessage(comMan, TickerTapeEntry.TickerTapePanelType.ComManagerIntroduction, I2.Loc.ScriptLocalization.ButtonOkay, I2.Loc.ScriptLocalization.CommercialProfile, 14);

        // A missing manager, or one with StaffID -1, counts as no manager, and the club itself
        // sends the notice. A manager rated more than 14 above the user questions the user's
        // ability instead of giving a plain introduction.
        if (manager == null || manager.StaffID == -1)
        {
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.NoManagerIntroduction, null, I2.Loc.ScriptLocalization.ButtonOkay, 3);
        }
        else if(manager.Rating > DataManager.Instance.CurrentUser.GetRating() + 14)
        {
            PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerQuestionsYourAbility, I2.Loc.ScriptLocalization.ButtonOkay, I2.Loc.ScriptLocalization.ManagerProfile, 3);
        }
        else
        {
            PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerIntroduction, I2.Loc.ScriptLocalization.ButtonOkay, I2.Loc.ScriptLocalization.ManagerProfile, 3);
        }

        // Uses the same margin of 14 as the manager check, but compares the club's rating with the
        // user's.
        if (GetClubRating() > DataManager.Instance.CurrentUser.GetRating() + 14)
        {
            Staff assistMan = GetStaffMember(StaffType.AssistantManager);
            PanelManager.Instance.ShowTickerTapeMessage(assistMan, TickerTapeEntry.TickerTapePanelType.AssistantManPlayerConcerns, null, I2.Loc.ScriptLocalization.ButtonOkay, 3);
        }

        if (IsCustomClub())
        {
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.CustomClubIntro, null, I2.Loc.ScriptLocalization.ButtonOkay);
        }
        else
        {
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardWelcome, null, I2.Loc.ScriptLocalization.ButtonOkay);
        }


        // March, April and May count as late in the season. Any other month shows the new-season
        // messages straight away with delay 0.
        if (DateManager.GetDate().Month > 2 && DateManager.GetDate().Month < 6)
        {
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardTargetsLateInSeason, null, I2.Loc.ScriptLocalization.ButtonOkay);
        }
        else
        {
            ShowNewSeasonMessages(0);
        }

        if (IsCustomClub())
        {
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardSetPhilosophyForCustom, null, I2.Loc.ScriptLocalization.ButtonOkay);
        }
        else
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardSetPhilosophy, null, I2.Loc.ScriptLocalization.ButtonOkay,0,PlayingStyle);

        PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardWelcome1, null, I2.Loc.ScriptLocalization.ButtonOkay);

        // Only a user with no previous club records gets the introduction advice.
        if (DataManager.Instance.CurrentUser._playerClubRecords == null || DataManager.Instance.CurrentUser._playerClubRecords.Count == 0)
        {
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardIntroductionadvice,null, I2.Loc.ScriptLocalization.ButtonOkay,4);
        }
   

        // Walks every StaffType below Count except NextGeneration and CommercialManager. Any post
        // that is empty, or has StaffID -1, gets a pool of applicants.
        for (int i = 0; i < ((int)StaffType.Count); i++)
        {
            if (i != (int)StaffType.NextGeneration && i != (int)StaffType.CommercialManager)
            {
                Staff staff = GetStaffMember((StaffType)i);
                if (staff == null || staff.StaffID == -1)
                    StaffTransferMarket.SetUpStaffApplicants((StaffType)i);
            }
        }

        // Matches only June 6 to June 30. A club joined then receives fixture and TV-money mail,
        // starts its sponsorship, gets season targets set and has agent confidence reset.
        if (DateManager.GetDate().Month == 6 && DateManager.GetDate().Day > 5)
        {
            FixtureManager.SendFixtureEmails();
           
            SendTVMoneyEmail();

            _financeController.StartSeasonSponsorship();
            DataManager.Instance.CurrentUser.targets.SetupSeasonTargets();
            Utils.ResetAllAgentsConfidenceInYou();
        }
    }

    /// <summary>
    /// All messages share the same delay. The agent offer comes from a random agent and appears
    /// only when the user has no agent, shown by -1.
    /// </summary>
    public void ShowNewSeasonMessages(int delay)
    {
        PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardTargetsIntro, null, I2.Loc.ScriptLocalization.ButtonOkay, delay);

        PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardTargetSet, null, I2.Loc.ScriptLocalization.ButtonOkay, delay);

        PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardBudgetsSet, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.BtnYes, delay);

        if (DataManager.Instance.CurrentUser.GetAgent() == -1)
        {
            PanelManager.Instance.ShowTickerTapeMessage(Utils.GetRandomAgent(), TickerTapeEntry.TickerTapePanelType.AgentOffer, I2.Loc.ScriptLocalization.NotNow, I2.Loc.ScriptLocalization.ViewAgents, delay);
        }
    }

    public bool IsCustomClub()
    {
        // True only when this club's ID equals the user's custom club ID.
        return ClubID == DataManager.Instance.CurrentUser.CustomClub;
    }

    /// <summary>
    /// BoardTakenOver stops this from running twice for the same user, and it is set once the
    /// outcome has been applied.
    /// </summary>
    public void SetupNewBoard()
    {
        if (DataManager.Instance.CurrentUser.BoardTakenOver)
            return;

        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewBoard, -1, null, -1, 1);

        // Range with int arguments excludes the upper bound, so r is 1..100 and each threshold is
        // a percentage.
        int r = UnityEngine.Random.Range(1, 101);
        switch (BoardStyle)
        {
            // Style 1 or 2 moves to 4 or 5 with 35% chance each, and to 1, 2 or 3 with 10% each.
            case 1:
            case 2:
                if (r <= 35)
                    BoardStyle = 4;
                else if (r <= 70)
                    BoardStyle = 5;
                else if (r <= 80)
                    BoardStyle = 1;
                else if (r <= 90)
                    BoardStyle = 2;
                else
                    BoardStyle = 3;
                break;
            case 3:
                    // Style 3 is rerolled evenly across 1..5.
                    BoardStyle = (sbyte)UnityEngine.Random.Range(1, 6);        
                break;
            case 4:
            case 5:
                // Style 4 or 5 moves to 1 or 2 with 35% chance each, and to 3, 4 or 5 with 10%
                // each. Any style outside 1..5 is left as it was.
                if (r <= 35)
                    BoardStyle = 1;
                else if (r <= 70)
                    BoardStyle = 2;
                else if (r <= 80)
                    BoardStyle = 3;
                else if (r <= 90)
                    BoardStyle = 4;
                else
                    BoardStyle = 5;
                break;
        }

        // The new board asks for a new director only if the contract has run out, time in the job
        // is at least 120, and confidence is at or below style × 8 + 25. For example, style 5
        // gives 65 and style 1 gives 33.
        if (DataManager.Instance.CurrentUser.GetRemainingContractYears() <= 0 && DataManager.Instance.CurrentUser.BoardConfidenceInYou <= BoardStyle * 8 + 25 && DataManager.Instance.CurrentUser.GetTimeInCurrentJob() >= 120)
        {
            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.NewBoardWantsNewDirector, null, I2.Loc.ScriptLocalization.ButtonOkay, 1);
        }
        else
        {
            MailManager.AddMail(Mail.MailType.NewBoardInstalledAtClub, I2.Loc.ScriptLocalization.The_Board, 14, 0, -1, null, null, null, 0, null, 0, 0, 0, 0);

            // Confidence resets to 70 for style 1, down to 50 for style 5.
            DataManager.Instance.CurrentUser.BoardConfidenceInYou = 75 - BoardStyle * 5;

            // r is 0..style×2+4. Values 0–4 bring investment, 5–6 bring no change and higher
            // values bring a cut. Style 1 never cuts (5 in 7 invest). Style 5 invests 5 times in
            // 15 and cuts 8 times in 15.
            r = UnityEngine.Random.Range(0, BoardStyle * 2 + 5);
            if (r < 5)
            {
                int trans = 0;
                // Financial tier 1 adds half the initial transfer budget, with the quarter taken
                // by integer division first. Tier 2 adds 3 to 5 quarters. Any other tier adds 2 to
                // 4 times the budget.
                switch (GetFinancialTier())
                {
                    case 1:
                        trans = _financeController.InitialTransferBudget / 4 * 2;
                        break;
                    case 2:
                        trans = _financeController.InitialTransferBudget / 4 * UnityEngine.Random.Range(3, 6);
                        break;
                    default:
                        trans = _financeController.InitialTransferBudget  * UnityEngine.Random.Range(2, 5);
                        break;
                }
                trans = (int) Utils.RoundToSignificantFigure(trans);

                // The float Range gives 18%–25% of the initial wage budget.
                int wage = (int)(_financeController.GetInitialWageBudget() * UnityEngine.Random.Range(0.18f, 0.25f));
                // The weekly figure is rounded and then multiplied by 52, so the wage / 52 passed
                // to the message is a whole weekly sum.
                wage = (int) Utils.RoundToSignificantFigure(wage/52) * 52;

                _financeController.NewBoardInvestment(trans, wage);
                PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.NewBoardInvestment, null, I2.Loc.ScriptLocalization.ButtonOkay, 3, trans + wage, wage / 52, trans);
            }
            else if (r < 7)
            {
                PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.NewBoardNoInvestment, null, I2.Loc.ScriptLocalization.ButtonOkay, 3);
            }
            else
            {
                int moneymoved = _financeController.NewBoardInvestmentReduction();
                PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.NewBoardReducedInvestment, null, I2.Loc.ScriptLocalization.ButtonOkay, 3, _financeController.GetTotalWageBudget() / 52, _financeController.GetRemainingTransferBudget(true), moneymoved);
            }
        }
        DataManager.Instance.CurrentUser.BoardTakenOver = true;
    }

    /// <summary>
    /// Starts from the wage budget adjusted for the expected finish, divides it by 52, and adds (9
    /// − tier) × 200. Before rounding, tier 1 with a budget of 40,000,000 gives 1600 + 769,230 ×
    /// 0.00025 ≈ 1792. The result is clamped to 100..4000.
    /// </summary>
    public int GetMonthlyWageCalc()
    {
        ExpectedFinish expectation = GetExpectedFinish();
        float expectationsModifier = FinanceController.GetExpectationsModifier(expectation);
        int weeklyWage = _financeController.GetWageBudget(expectationsModifier);
        int monthlyWage = weeklyWage / 52;

        int result = (int)Mathf.Clamp(Utils.RoundToIncrement((9 - GetTier(false)) * 200 + monthlyWage * 0.00025f, 100), 100, 4000);
        return result;
    }

    public int GetWinBonusCalc()
    {
        float expectation = GetExpectedFinishLowerBound();

        // The expectation is a float, so there is no integer halving. A lower bound of 3 gives 4 /
        // 2 × 25 + 50 = 100. The result is clamped to 100..500.
        return (int)Mathf.Clamp(Utils.RoundToIncrement((expectation + 1) / 2 * 25 + 50, 100), 100, 500);
    }

    public int GetDrawBonusCalc()
    {
        // A quarter of the win bonus with integer division, rounded to 50 and kept within 50..250.
        return (int)Mathf.Clamp(Utils.RoundToIncrement(((int)GetWinBonusCalc() / 4), 50), 50, 250);
    }

    public int GetHitTargetBonusCalc()
    {
        // Job difficulty is 1..100, so the integer division by 20 gives 0..5 and the bonus ranges
        // from 500 to 1500. For example, difficulty 65 gives 500 + 3 × 200 = 1100.
        return (int)Mathf.Clamp(Utils.RoundToIncrement(500 + ((int)GetJobDifficulty() / 20) * 200, 100), 100, 2000);
    }


    public float GetNewContractScoreMultiplier(int endSeasonReviewScore, int tierChange, bool finalOffer)
    {
        // The review score above 10 is capped at 20 and has no floor, so a score of 30 gives 1.20
        // and a score of 0 gives 0.90.
        float scoreChange = Utils.RoundToIncrement(Mathf.Min(endSeasonReviewScore - 10, 20), 5);
        scoreChange /= 100;
        float contractMultiplier = scoreChange + 1f;

        // Tier movement shifts the multiplier by 0.15 either way. An agent and a final offer add
        // 0.1 each. For example, a score of 30 with promotion, an agent and a final offer gives
        // 1.55.
        if (tierChange > 0)
            contractMultiplier += 0.15f;
        else if (tierChange < 0)
            contractMultiplier -= 0.15f;

        if (DataManager.Instance.CurrentUser.GetAgent() != -1)
            contractMultiplier += 0.1f;

        if (finalOffer)
            contractMultiplier += 0.1f;

        return contractMultiplier;
    }

    public int GetNewContractMonthlyWageCalc(int endSeasonReviewScore, int tierChange, bool finalOffer = false)
    {
        float monthlyWage = DataManager.Instance.CurrentUser.GetMonthlyWage();

        // A user with no current wage gets the base calculation instead, raised 10% for a final
        // offer and clamped to 100..1500.
        if (monthlyWage == 0)
        {
            monthlyWage = GetMonthlyWageCalc();
            if (finalOffer)
                monthlyWage *= 1.1f;

            monthlyWage = Mathf.Clamp(Utils.RoundToIncrement(monthlyWage, 100), 100, 1500);

            return (int)monthlyWage;
        }


        float maxWage;
        // A wage already at 5000 or more is capped at 5000, so a current 6000 is cut to 5000. Any
        // lower wage is capped at 4000 after scaling, so 3000 × 1.2 = 3600 passes unchanged.
        if (monthlyWage >= 5000)
            maxWage = 5000;
        else
            maxWage = 4000;

        monthlyWage *= GetNewContractScoreMultiplier(endSeasonReviewScore, tierChange, finalOffer);

      
        monthlyWage = Mathf.Min(monthlyWage, maxWage);

        return (int)Utils.RoundToIncrement(monthlyWage, 10);
    }

    public int GetNewContractWinBonusCalc(int endSeasonReviewScore, int tierChange, bool finalOffer = false)
    {
        float winBonus = DataManager.Instance.CurrentUser.GetWinBonus();

        // With no current bonus, the base win bonus is used, raised 10% for a final offer, with a
        // floor of 100.
        if (winBonus == 0)
        {
            winBonus = GetWinBonusCalc();
            if (finalOffer)
                winBonus *= 1.1f;

            winBonus = Mathf.Max(Utils.RoundToIncrement(winBonus, 100), 100);

            return (int)winBonus;
        }

        winBonus *= GetNewContractScoreMultiplier(endSeasonReviewScore, tierChange, finalOffer);
        // Every scaled win bonus is capped at 400, including one that was already above 400.
        winBonus = Mathf.Min(winBonus, 400);

        return (int)Utils.RoundToIncrement(winBonus, 10);
    }

    public int GetNewContractDrawBonusCalc(int endSeasonReviewScore, int tierChange, bool finalOffer = false)
    {
        // Integer division drops any remainder of the quarter.
        return GetNewContractWinBonusCalc(endSeasonReviewScore, tierChange, finalOffer) / 4;    
    }

    public int GetNewContractHitTargetBonusCalc(int endSeasonReviewScore, int tierChange, bool finalOffer = false)
    {
        float htb = DataManager.Instance.CurrentUser.GetHitTargetBonus();

        // With no current bonus, the base hit-target bonus is used, raised 10% for a final offer,
        // with a floor of 100.
        if (htb == 0)
        {
            htb = GetHitTargetBonusCalc();
            if (finalOffer)
                htb *= 1.1f;

            htb = Mathf.Max(Utils.RoundToIncrement(htb, 100), 100);

            return (int)htb;
        }

        float maxBonus;
        // A bonus of 2000 or more is capped at 2000 after scaling, and any lower bonus at 1500.
        if (htb >= 2000)
            maxBonus = 2000;
        else
            maxBonus = 1500;

        htb *= GetNewContractScoreMultiplier(endSeasonReviewScore, tierChange, finalOffer);
        htb = Mathf.Min(htb, maxBonus);

        return (int)Utils.RoundToIncrement(htb, 10);
    }

    /// <summary>
    /// Sums weighted gaps between the league's average squad rating and the club, its staff, its
    /// expected finish and its financial health. The sum is scaled by 1.25, centred on 50 and
    /// clamped to 1..100. For example, an average of 60 against a club rating of 55, with the other
    /// terms at zero, gives 25 × 1.25 + 50 = 81.25, which becomes 81.
    /// </summary>
    public int GetJobDifficulty()
    {
        float difficulty = 0;

        int tierAverage = GetCurrentLeague().GetAverageSquadRating();
        difficulty += (tierAverage - GetClubRating()) * 5;

        // The % binds before the subtraction. An expected-finish value of 0 adds 10, and a value
        // of 8 adds 0 because 8 % 6 = 2.
        difficulty += (2 - (int)GetExpectedFinish() % 6) * 5; 

        difficulty += (tierAverage - GetStaffRating()) * 2;

        // A financial health of 3 is neutral. Each step above it adds 5 before the 1.25 scaling.
        difficulty += (_financeController.FinancialHealth - 3) * 5;

        difficulty *= 1.25f;

        Debug.Log(this.ClubName + " difficulty: " + ((int)Mathf.Clamp(difficulty + 50, 1, 100)).ToString());

        return (int)Mathf.Clamp(difficulty + 50, 1, 100);
    }

    /// <summary>
    /// The result counts are sbytes, so each holds at most 127. Attendance figures are ints.
    /// </summary>
    public class SeasonStats
    {
        public sbyte played;
        public sbyte won;
        public sbyte drawn;
        public sbyte lost;
        public int highestAttendance;
        public int lowestAttendance;
    }
}
