/*
 * Drives the game one day at a time for the user's club and every other club. On a match day
 * Advance hands over to the match scene and quick-sims the day's other fixtures. Otherwise it
 * loops through days: EndDay finishes the current date, DateManager moves it on, and StartDay runs
 * the new date's transfer window, weekly, monthly and season work. The loop then waits for the
 * CalendarDisplay to report through ResumeAdvance that the day has been shown. The singleton
 * survives scene loads, so its coroutines keep running across the loading scene, and Create resets
 * its state on every load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game day by day: the user's club, the calendar advance in step with the CalendarDisplay,
/// the daily, weekly, monthly and season work of every club, the other clubs' matches and the transfer windows.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Contract length in years signed on taking a job, also passed to the new club message.
    /// </summary>
    private const int NewJobContractYears = 2;
    private const DayOfWeek WeeklyUpdateDay = DayOfWeek.Tuesday;    // fixture weeks start on Tuesday

    /// <summary>
    /// Set once by Create; the object carrying it is kept across scene loads.
    /// </summary>
    public static GameController Instance { get; private set; }

    public static event Action AdvanceFinished;
    public static event Action<int> ProcessingStageChanged;

    public bool _awaitingRating;

    private Club _myClub;
    /// <summary>
    /// True from Advance until the advance coroutine finishes; Advance ignores calls while it is
    /// set.
    /// </summary>
    private bool _advancing;
    /// <summary>
    /// Set by HaltAdvance, read by ShouldStop once the current day has been shown, and cleared by
    /// each Advance.
    /// </summary>
    private bool _haltRequested;
    /// <summary>
    /// Cleared before each day moves on and set by ResumeAdvance, so AdvanceDays waits for the
    /// calendar to show that very day.
    /// </summary>
    private bool _dayShown;

    /// <summary>
    /// Creates the controller for the loaded user, or sets it up again for a new load
    /// </summary>
    public static void Create()
    {
        if (Instance == null)
        {
            GameObject controller = new GameObject("GameController");
            DontDestroyOnLoad(controller);
            Instance = controller.AddComponent<GameController>();
        }

        // A reload cancels any advance or scene change still running from the previous load, and
        // clears _advancing so Advance isn't locked out.
        Instance.StopAllCoroutines();
        Instance._advancing = false;
        // Null when the user's club id matches no club, such as the -1 that SetClub stores on
        // leaving a job.
        Instance._myClub = DataManager.Instance.Clubs.Find(c => c.ClubID == DataManager.Instance.CurrentUser._club);

        // The game was left during the match: it counts as lost
        if (PlayerPrefs.GetInt("ForceLoss") == 1)
        {
            // Only an unplayed fixture with both teams set is simmed, as a forced loss; the flag
            // is cleared either way, so the loss is applied at most once.
            if (Instance.IsMatchDay())
            {
                PlayMatch(Instance.GetTodaysFixture(), true);
            }
            PlayerPrefs.SetInt("ForceLoss", 0);
        }
    }

    public Club GetMyClub()
    {
        return _myClub;
    }

    /// <summary>
    /// Takes the job at the club, or leaves the current one with null
    /// </summary>
    public void SetClub(Club club, bool newGame = false, bool anyClub = false)
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        // Read before _myClub is overwritten, so it is true when a club was held before this call.
        bool switchedFromAnotherClub = _myClub != null;
        // Arriving from the user creation scene always counts as a new game, whatever the caller
        // passed.
        newGame = newGame || SceneManager.GetActiveScene().name == "User Creation";

        _myClub = club;
        user._club = club != null ? club.ClubID : -1;
        user.ClearCurrentClubRecords();
        TransferMarket.ClearShortlistedPlayers();

        // On leaving, targets, ticker messages and mail are reset, and the coroutine goes to the
        // unemployment scene instead of the hub.
        if (club == null)
        {
            user.targets.OnLeaveJob();
            TickerTapeList.ClearAllMessages();
            MailManager.HardReset();
            JobsScreen_Panel.ShowNoClubMessage(user.GetFiredFromJob());
            StartCoroutine(GoToScene(SceneID.Unemployment));
            return;
        }

        if (newGame)
        {
            user.Initialise();
            user.U23OpponentClubID = -1;
        }

        user.playingAnyClubMode = anyClub;
        // In any-club mode the wage and both bonuses are zero; otherwise the club computes them.
        user.monthlyWage = anyClub ? 0 : club.GetMonthlyWageCalc();
        user.winBonus = anyClub ? 0 : club.GetWinBonusCalc();
        user.hitTargetBonus = anyClub ? 0 : club.GetHitTargetBonusCalc();
        user.ResetConfidenceForNewJob();
        user.SignContract(NewJobContractYears);
        user.ResetPaidToApproachPlayerStaff();
        club.SetSponsorsForNewManager();

        if (anyClub)
        {
            club.SetUpNewJobWithFunding();
            club._squadController.AdjustSquadMoraleForAnyClubMode();
            club._staffController.AdjustStaffMoraleForAnyClubMode();
        }

        if (user.HasManagedInAnotherCountry(club.Country))
        {
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.ManageClubInDifferentCountry);
        }

        club.SetupNewClubMessage(switchedFromAnotherClub, NewJobContractYears);
        StartCoroutine(GoToScene(SceneID.Hub));
    }

    /// <summary>
    /// To the hub with a club, or to the unemployment hub without, once the pop-ups telling the user about it are closed
    /// </summary>
    private IEnumerator GoToScene(SceneID scene)
    {
        // Waits at least one frame, then for as long as a pop-up is open, so the messages set up
        // by SetClub are seen before the scene changes.
        do
        {
            yield return null;
        }
        while (PanelManager.Instance != null && PanelManager.Instance.IsPopUpActive());

        // Loads only if the club state still matches the target scene: if a later SetClub switched
        // between having and not having a club, this earlier coroutine ends without loading.
        if ((_myClub == null) == (scene == SceneID.Unemployment))
        {
            LoadingScene.s_nextScene = scene;
            SceneManager.LoadScene("Loading");
        }
    }

    /// <summary>
    /// My club's fixture today, played or not
    /// </summary>
    public Fixture GetTodaysFixture()
    {
        if (_myClub == null)
        {
            return null;
        }
        // Takes the first of the date's fixtures with my club on either side, whether played or
        // not; IsMatchDay applies the remaining checks.
        return FixtureManager.GetFixturesForDate(DateManager.GetDate()).FirstOrDefault(f => f._homeTeam == _myClub || f._awayTeam == _myClub);
    }

    public bool IsMatchDay()
    {
        Fixture fixture = GetTodaysFixture();
        return fixture != null && !fixture._played && fixture._homeTeam != null && fixture._awayTeam != null;
    }

    public bool IsAdvancing()
    {
        return _advancing;
    }

    /// <summary>
    /// On a match day goes to the match, otherwise moves on a day at a time while the calendar shows them
    /// </summary>
    public void Advance()
    {
        // A second call while days are advancing or a match day is starting does nothing.
        if (_advancing)
        {
            return;
        }

        _advancing = true;
        _haltRequested = false;

        if (IsMatchDay())
        {
            // The coroutine below runs on this object, which is kept across scene loads, so it
            // keeps going while the loading and match scenes load.
            LoadingScene.s_nextScene = SceneID.MatchDay;
            SceneManager.LoadScene("Loading");
            StartCoroutine(PlayOtherMatchesToday());
        }
        else
        {
            StartCoroutine(AdvanceDays());
        }
    }

    /// <summary>
    /// Stop advancing at the end of the day being shown
    /// </summary>
    public void HaltAdvance()
    {
        _haltRequested = true;
    }

    /// <summary>
    /// The calendar has shown the new day
    /// </summary>
    public void ResumeAdvance()
    {
        if (_advancing)
        {
            _dayShown = true;
        }
    }

    private IEnumerator PlayOtherMatchesToday()
    {
        // One frame after the scene load was requested, the day's other fixtures are simmed; my
        // club's fixture is left for the match scene.
        yield return null;

        PlayMatches(DateManager.GetDate(), _myClub);
        // The advance ends here, because the date isn't moved on a match day.
        _advancing = false;

        // The match day opens on the team selection, once the scene's panels are in their groups
        while (PanelManager.Instance == null || !SceneManager.GetActiveScene().name.StartsWith("Match Day"))
        {
            yield return null;
        }
        // One more frame after the scene is found, so its panels have started; the true argument
        // finds the team selection panel even while it is inactive.
        yield return null;
        PanelManager.Instance.GetComponentInChildren<TeamSelection_Panel>(true).BringIn();
    }

    private IEnumerator AdvanceDays()
    {
        // Because this is a do-while, at least one day always passes; when the calendar isn't
        // active the loop ends after that single day.
        do
        {
            // The current date's matches and updates are finished before the date moves on, so
            // they are tied to the day they belong to.
            EndDay();

            _dayShown = false;
            DateManager.AdvanceDay();
            TickerTapeList.AdvanceDay();
            MailManager.AdvanceDay();

            // Runs the new date's work as a nested coroutine, which can itself span several frames
            // on 7 June while the season is set up.
            yield return StartDay();

            // Holds until ResumeAdvance reports the day as shown; without an active calendar there
            // is nothing to wait for.
            while (CalendarDisplay._isActive && !_dayShown)
            {
                yield return null;
            }
        }
        while (CalendarDisplay._isActive && !ShouldStop());

        _advancing = false;
        // Fired once per run of days; the match-day path doesn't fire it.
        AdvanceFinished?.Invoke();
    }

    private bool ShouldStop()
    {
        // Any one of these stops the loop after the day just shown: a halt request, a match day,
        // my club having no current league, or something waiting for the user, such as a ticker
        // entry, headline, reward, awards, phone call, or a mail whose _requiresAction is -1 or 0.
        return _haltRequested
            || IsMatchDay()
            || (_myClub != null && _myClub.GetCurrentLeague() == null)
            || TickerTapeList.GetAvailableEntries() > 0
            || Newspaper.IsPendingNewsPaperHeadline()
            || RewardsList.IsPendingReward()
            || SeasonAwardsPanel.AreAwardsPending()
            || PhoneCallPopUp.IsPendingPhoneCall()
            || MailManager.GetMail(false).FirstOrDefault(m => m._requiresAction == -1 || m._requiresAction == 0) != null;
    }

    /// <summary>
    /// The day's matches and the work done at the end of every day
    /// </summary>
    private void EndDay()
    {
        DateTime date = DateManager.GetDate();
        List<Club> clubs = DataManager.Instance.Clubs;
        List<Player> players = DataManager.Instance.Players;

        // A null club excludes none, so every unplayed fixture of the date with both teams set is
        // simmed.
        PlayMatches(date, null);

        for (int i = 0; i < clubs.Count; i++)
        {
            clubs[i].DailyUpdate(date.DayOfWeek);
        }

        StaffTransferMarket.ProcessSearches();
        StaffTransferMarket.ProcessOffers();
        StaffTransferMarket.DailyUpdate();
        TransferMarket.DailyUpdate();

        // Each day gets exactly one of the two market updates, depending on whether today falls
        // inside a window.
        if (IsTransferWindowOpen())
        {
            TransferMarket.TransferWindowUpdate();
        }
        else
        {
            TransferMarket.OutOfTransferWindowUpdate();
        }

        ConstructionController.UpdateConstruction();
        DataManager.Instance.CurrentUser.UpdateRetraining();
        Utils.UpdateAllAgentsConfidenceInYou();

        for (int i = 0; i < players.Count; i++)
        {
            players[i].UpdateRecovery();
        }

        for (int i = 0; i < clubs.Count; i++)
        {
            clubs[i]._squadController.CheckForLoanPlayerRecalls();
        }

        if (_myClub != null && date.AddDays(1).Month != date.Month && _myClub.GetCurrentLeague() != null)
        {
            // The manager of the month is judged on the month's results, so before it ends
            Staff managerOfTheMonth = _myClub.GetCurrentLeague().GetManagerOfTheMonth();
            // Only when the league's pick is my club's own manager.
            if (managerOfTheMonth != null && managerOfTheMonth == _myClub.GetStaffMember(StaffType.Manager))
            {
                MailManager.AddMail(Mail.MailType.ManagerOfTheMonth, ScriptLocalization.The_Board, 7, 0, -1, null, managerOfTheMonth, _myClub, 0, managerOfTheMonth.Name);
                RewardsList.NewReward(Reward.RewardType.ManagerOfTheMonth, 0);
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.ManagerOfTheMonth);
            }
        }
    }

    /// <summary>
    /// The work done when the new day begins
    /// </summary>
    private IEnumerator StartDay()
    {
        DateTime date = DateManager.GetDate();

        // A window's searches are set up on its first day before the updates read them
        TransferWindowEvents(date);

        // Weekly work runs on WeeklyUpdateDay only, before the monthly work of the same day.
        if (date.DayOfWeek == WeeklyUpdateDay)
        {
            WeeklyUpdate(date);
        }

        // Monthly work runs on the first of each month, after the window and weekly work of the
        // same day.
        if (date.Day == 1)
        {
            MonthlyUpdate(date);
        }

        if (date.Month == 6 && date.Day == 7)
        {
            // The season set-up may leave the club through SetClub(null), in which case the
            // _myClub checks below skip the club's daily work.
            yield return NewSeason();
        }

        // The academy's intake, on the day the academy manager reminds the user to view its players
        if (_myClub != null && date.Month == 5 && date.Day == 31)
        {
            YouthManager.NewIntake(_myClub);
        }

        // The club's daily checks and reminders run only for a user with a club; the daily message
        // also needs a current league.
        if (_myClub != null)
        {
            if (_myClub.GetCurrentLeague() != null)
            {
                _myClub.CheckDailyMessage();
            }

            _myClub._financeController.CheckSponsorshipRenewals();
            _myClub._financeController.UpdateStadiumAdvertoserEmails();
            _myClub._squadController.CheckForAndWarnAboutEndingContracts();
            if (_myClub.GetStaffMember(StaffType.Manager) != null)
            {
                _myClub._staffController.CheckForAndWarnAboutEndingContracts();
            }
            _myClub._squadController.CheckMySquadSizeAndRecallLoanPlayersIfLess18();
            TransferMarket.RecommendOverseasPlayer();
        }
    }

    private void WeeklyUpdate(DateTime date)
    {
        List<Club> clubs = DataManager.Instance.Clubs;

        // The season ends at the first weekly update after its last match
        bool seasonEnded = !FixtureManager.AnyRemainingSeasonFixtures()
            && FixtureManager.GetAllFixtures().Any(f => f._matchDate >= date.AddDays(-7) && f._matchDate < date);

        // The season ends when no season fixture remains and some fixture lies in the seven days
        // before today. For example, if the last match is on a Saturday, the Tuesday three days
        // later ends the season. The following Tuesday finds nothing in its window, so the
        // end-of-season work isn't repeated unless some other fixture falls in that week.
        if (seasonEnded)
        {
            PanelManager.Instance.ShowAwardsPanel(false);
            // Every club gets its final TV money before any club's final weekly and end-of-year
            // update runs; that week the normal weekly update is skipped.
            for (int i = 0; i < clubs.Count; i++)
            {
                clubs[i].AwardFinalTvMoney();
            }
            for (int i = 0; i < clubs.Count; i++)
            {
                clubs[i].FinalWeeklyUpdate();
                clubs[i].EndOfYearUpdate();
            }
            if (_myClub != null)
            {
                _myClub._squadController.FinalPlayerContractsExpiringReminder();
            }
        }
        else
        {
            for (int i = 0; i < clubs.Count; i++)
            {
                clubs[i].WeeklyUpdate();
            }
        }

        // The job list moves on only while the user has no club; a user with a club gets player
        // recommendations instead, the loan ones only during a window.
        if (_myClub == null)
        {
            JobManager.UpdateJobs();
        }
        else
        {
            TransferMarket.FindU23PlayerToRecommend(IsTransferWindowOpen());
            if (IsTransferWindowOpen())
            {
                _myClub.FindLoanTargetsForProspects();
                TransferMarket.FindLoaneeOffer();
                TransferMarket.FindYouthPlayerToRecommend();
            }
        }
    }

    private void MonthlyUpdate(DateTime date)
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        List<Club> clubs = DataManager.Instance.Clubs;
        List<Player> players = DataManager.Instance.Players;

        // Every club's monthly work runs before any player's growth.
        for (int i = 0; i < clubs.Count; i++)
        {
            clubs[i].MonthlyUpdate();
        }
        for (int i = 0; i < players.Count; i++)
        {
            players[i].ApplyGrowth();
        }

        if (_myClub != null)
        {
            _myClub.CheckForMonthlyMessages();
            _myClub._squadController.SeeIfAnyPlayersWantToSignForLife();
            // The monthly wage reward is given only when the user is paid.
            if (user.GetMonthlyWage() > 0)
            {
                RewardsList.NewReward(Reward.RewardType.MonthlyWage, 0);
            }
        }

        // The agent is hired until March of the year their contract ends
        if (date.Month == 3 && user.GetAgent() != -1 && user.GetAgentContractExpire() <= date.Year)
        {
            // MonthlyUpdate runs only on the 1st, so this is asked on 1 March, for an agent id
            // other than -1 whose contract ends this year or earlier.
            PanelManager.Instance.ShowTickerTapeMessage(user.GetAgent(), TickerTapeEntry.TickerTapePanelType.AgentRenewal, ScriptLocalization.BtnNo, ScriptLocalization.BtnYes);
        }
    }

    private void TransferWindowEvents(DateTime date)
    {
        // The windows are 1 July to 31 August and 1 to 31 January of the current year; an opening
        // is caught on its first day.
        bool summerOpens = date == GetSummerTransferWindowStartDate();
        bool winterOpens = date == GetWinterTransferWindowStartDate();

        if (summerOpens && _myClub != null)
        {
            // Contracts ended on 30 June
            _myClub._squadController.ResolveRemainingContracts();
        }

        if (summerOpens || winterOpens)
        {
            // On opening, the market is reset and then searched for the first time; the board mail
            // tells my club which window has opened.
            TransferMarket.Reset();
            // The clubs start their searches on the window's first day, before the user acts on it
            TransferMarket.TransferWindowUpdate();
            if (_myClub != null)
            {
                MailManager.AddMail(summerOpens ? Mail.MailType.TransferWindowOpenSummer : Mail.MailType.TransferWindowOpenWinter, ScriptLocalization.The_Board, 7, 0, -1);
                _myClub.TransferWindowOpenCheckSquad();
            }
        }
        else if (date.AddDays(-1) == GetSummerTransferWindowEndDate() || date.AddDays(-1) == GetWinterTransferWindowEndDate())
        {
            // A close is handled on the day after the last window day, 1 September or 1 February:
            // outstanding offers are processed with true, then searches and bids are wiped.
            TransferMarket.ProcessOffers(true);
            TransferMarket.WipeSearches();
            TransferMarket.ClearPlayerBids();
            if (_myClub != null)
            {
                MailManager.AddMail(Mail.MailType.TransferWindowClosed, ScriptLocalization.The_Board, 7, 0, -1);
            }
        }
        else if (_myClub != null && (date.AddDays(7) == GetSummerTransferWindowEndDate() || date.AddDays(7) == GetWinterTransferWindowEndDate()))
        {
            // A warning mail goes out seven days before the last window day, on 24 August or 24
            // January; the else-if order gives opening and close handling precedence.
            MailManager.AddMail(Mail.MailType.TransferWindowClosing, ScriptLocalization.The_Board, 7, 0, -1);
        }
    }

    /// <summary>
    /// The new season starts on 7 June: fixtures, budgets, contracts and squads for the season
    /// </summary>
    private IEnumerator NewSeason()
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        List<Club> clubs = DataManager.Instance.Clubs;
        List<Player> players = DataManager.Instance.Players;

        // Six stages, 0 to 5, are announced, each followed by a frame's yield so the processing
        // panel can redraw between the heavy steps.
        PanelManager.Instance.ShowProcessingPanel();
        ProcessingStageChanged?.Invoke(0);
        yield return null;
        FixtureManager.GenerateFixtures(false);
        CompetitionManager.ChampsLeague.Initialise();
        if (_myClub != null && _myClub.GetCurrentLeague() == null)
        {
            // Relegated out of the league system: the club is left, as the hub does for a club with no league
            SetClub(null);
        }

        ProcessingStageChanged?.Invoke(1);
        yield return null;
        for (int i = 0; i < clubs.Count; i++)
        {
            clubs[i]._financeController.CalculateBudgets();
        }
        // Sponsorship, the TV money mail, targets and agents' confidence are set only for a user
        // still in a league after the check above.
        if (_myClub != null && _myClub.GetCurrentLeague() != null)
        {
            _myClub._financeController.StartSeasonSponsorship();
            _myClub.SendTVMoneyEmail();
            user.targets.SetupSeasonTargets();
            Utils.ResetAllAgentsConfidenceInYou();
        }
        // The per-season counters of upgrades and investments restart at zero.
        Array.Clear(user.upgradesThisSeason, 0, user.upgradesThisSeason.Length);
        user.BillionaireInvestmentsThisSeason = 0;
        user.GlobalInvestmentsThisSeason = 0;
        user.MillionaireInvestmentsThisSeason = 0;

        ProcessingStageChanged?.Invoke(2);
        yield return null;
        // Contracts are updated for every club before the players with ClubID 159 get the
        // retirement check.
        for (int i = 0; i < clubs.Count; i++)
        {
            clubs[i].StartOfSeasonContractsUpdate();
        }
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].ClubID == 159)
            {
                players[i].FreeAgentRetirementCheck();
            }
        }

        ProcessingStageChanged?.Invoke(3);
        yield return null;
        // Clubs start the season and reset their stats before each player's own new season;
        // recycling runs last.
        for (int i = 0; i < clubs.Count; i++)
        {
            clubs[i].StartOfSeasonUpdate();
            clubs[i].ResetSeasonStats();
            clubs[i]._squadController.ExtendTopPlayerDeals();
        }
        for (int i = 0; i < players.Count; i++)
        {
            players[i].NewSeason();
        }
        DataManager.Instance.StaffAndPlayerRecycling();

        ProcessingStageChanged?.Invoke(4);
        yield return null;
        StaffTransferMarket.ClearPlayerBids();
        StaffTransferMarket.ClearSearchRequests();
        TransferMarket.ClearPlayerBids();
        // Counts calendar years since the start year, so the first unlock happens on 7 June of
        // startYear + 10 and the second on 7 June of startYear + 20; both checks run again every
        // later season.
        if (DateManager.GetDate().Year - DataManager.startYear >= 10)
        {
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Play10Seasons);
        }
        if (DateManager.GetDate().Year - DataManager.startYear >= 20)
        {
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Play20Seasons);
        }

        ProcessingStageChanged?.Invoke(5);
    }

    /// <summary>
    /// Plays the date's matches that are ready, all but the given club's
    /// </summary>
    private void PlayMatches(DateTime date, Club exceptClub)
    {
        List<Fixture> fixtures = FixtureManager.GetFixturesForDate(date);
        for (int i = 0; i < fixtures.Count; i++)
        {
            Fixture fixture = fixtures[i];
            // A fixture is ready when it is unplayed, has both teams set, and neither team is the
            // excluded club.
            if (!fixture._played && fixture._homeTeam != null && fixture._awayTeam != null && fixture._homeTeam != exceptClub && fixture._awayTeam != exceptClub)
            {
                // The new manager's wage is the one the user's board would offer (FinanceController.GetBoardRecommendWageForStaff)
                if (_myClub != null && fixture._homeTeam != _myClub)
                {
                    // A club other than mine is given a manager if its post is vacant, but only
                    // while the user has a club.
                    fixture._homeTeam._staffController.ForceHireManagerIfPositionVacant();
                }
                if (_myClub != null && fixture._awayTeam != _myClub)
                {
                    fixture._awayTeam._staffController.ForceHireManagerIfPositionVacant();
                }
                PlayMatch(fixture, false);
            }
        }
    }

    private static void PlayMatch(Fixture fixture, bool forceLoss)
    {
        // A throwaway GameObject carries the engine for one quick sim and is destroyed straight
        // after.
        MatchEngine engine = new GameObject().AddComponent<MatchEngine>();
        engine.QuickSimFixture(fixture, forceLoss);
        Destroy(engine.gameObject);
    }

    public static bool IsTransferWindowOpen()
    {
        DateTime date = DateManager.GetDate();
        // Both bounds are inclusive and use the current year: 1 July to 31 August, and 1 to 31
        // January.
        return (date >= GetSummerTransferWindowStartDate() && date <= GetSummerTransferWindowEndDate())
            || (date >= GetWinterTransferWindowStartDate() && date <= GetWinterTransferWindowEndDate());
    }

    public static DateTime GetSummerTransferWindowStartDate()
    {
        return new DateTime(DateManager.GetDate().Year, 7, 1);
    }

    public static DateTime GetSummerTransferWindowEndDate()
    {
        return new DateTime(DateManager.GetDate().Year, 8, 31);
    }

    public static DateTime GetWinterTransferWindowStartDate()
    {
        return new DateTime(DateManager.GetDate().Year, 1, 1);
    }

    public static DateTime GetWinterTransferWindowEndDate()
    {
        return new DateTime(DateManager.GetDate().Year, 1, 31);
    }
}
