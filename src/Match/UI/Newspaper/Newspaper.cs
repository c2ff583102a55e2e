/*
 * Renders a newspaper front page for one queued news event and then clears it. The event is stored
 * on the current user as a headline code, two integer parameters, a string parameter and a day
 * countdown. SetPendingNewspaper writes them, AdvanceDay counts the days down, and
 * IsPendingNewsPaperHeadline reports when the page is due. ShowHeadline then brings in one of the
 * panels PanelManager returns, chosen at random. That panel's BringIn resolves the parameters into
 * a player, staff member, club, competition or fixture, fills the headline, sub-heading, quote and
 * picture, and resets the code to zero. Dismissing the page may queue a follow-up event before the
 * ticker tape resumes.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Each instance is a separate newspaper panel. All panels share the static panel cache, the
/// showing flag and the single pending event stored on the user. The cached lookups and the rolled
/// variant below belong to the instance on screen.
/// </summary>
public class Newspaper : BasePanel
{
    /// <summary>
    /// Stored on the current user as its int value, so these numbers decide how a stored code maps
    /// back to a headline, and None (0) means nothing is pending. The last two members have no
    /// explicit value, so by C# rules they take 56 and 57, counting on from InterimManager.
    /// </summary>
    public enum NewsPaperHeadline
    {
        None = 0,
        YouAppointed = 1,
        NewSigningFans1 = 2,
        NewSigningFans3 = 3,
        TicketPricesChange = 4,
        Managersacked1 = 5,
        Managersacked3 = 6,
        ExceptionalResult = 7,
        ManagerSackingRumour = 8,
        FansUnrest = 9,
        ManagerAdmitsWeInDogFight = 10,
        ManagerAdmitsRelegationFears = 11,
        PoorResult1 = 12,
        FansBooManager = 13,
        NewManagerAppointment1 = 14,
        NewManagerAppointment3 = 15,
        TeamWinsCups = 16,
        TeamLosesInSemiFinalOfAnyCup = 17,
        TeamwinsLeague = 18,
        TeamPromoted = 19,
        TeamLosesCupGameToLowRankedTeam = 20,
        PlayerSold = 21,
        Managerleaves = 22,
        ManagerBemonasInjuries = 23,
        Squadnotgoodenough = 24,
        ManagerofMonth = 25,
        YouthPlayerPromoted = 26,
        GoodCupResult = 27,
        CupFinalLoss = 28,
        ContractTwoYearDeal = 29,
        ContractNoDealFinalYear = 30,
        ContractExpired = 31,
        ContactDismissed = 32,
        LeaveClubToJoinClub = 33,
        AvoidRelegation = 34,
        NewAcademyFacilitiesOpen = 35,
        NewTrainingGroundOpen = 36,
        FansUnhappyWithTicketAvailability = 37,
        BoringFootball = 38,
        PoorStyleNotPassing = 39,
        PoorStyleNotLongBallDirect = 40,
        TopTierManagerSacked = 41,
        ManagerResigns = 42,
        BigSigning = 43,
        MajorRenewalStaff = 44,
        MajorRenewalPlayer = 45,
        ContractNewDealYou = 46,
        WinlessRun = 47,
        UnbeatenRun = 48,
        WinStreak = 49,
        MajorSponorshipDeal = 50,
        YouJobReject = 51,
        YouAppointedNeg = 52,
        FansWantYouSacked = 53,
        NewBoard = 54,
        InterimManager = 55,
        NewsHeadlineScoreWin,
        NewsHeadlineScoreLose
    }

    public enum NewsPaperTier
    {
        U19 = 7
    }

    public enum NewsPaperType
    {
        SackingOrLeaving = 1,
        Personal = 14
    }

    /// <summary>
    /// Cache of the newspaper panels, shared by every instance. ShowHeadline fills it from
    /// PanelManager when it is empty and refills it when any entry has been destroyed.
    /// </summary>
    static Newspaper[] headlines = null;
    /// <summary>
    /// Portrait on the front page. SetAvatar picks whose face it shows from the headline code.
    /// </summary>
    public Avatar avatar;
    /// <summary>
    /// Targets for the built texts: headline gets the main line, subText1 the sub-heading, subText2
    /// the quote, and date the title-and-date line.
    /// </summary>
    public Text headline;
    public Text date;
    public Text subText1;
    public Text subText2;
    public Text coinText;
    /// <summary>
    /// Mini league table, refreshed on every showing by ShowMiniLeague.
    /// </summary>
    public LeagueSnapshotPanel leagePanel;
    /// <summary>
    /// Optional extra interview portrait. ShowRandomInterview does nothing when it is unassigned,
    /// and interviewName is checked separately, so either can be left empty.
    /// </summary>
    public Avatar interviewManager;
    public Text interviewName;

    /// <summary>
    /// Copy of the pending code taken in BringIn. It outlives the reset of the stored code, so
    /// OnDismissHeadline and the Instagram share still know which story is on screen.
    /// </summary>
    NewsPaperHeadline currentHeadline;
    /// <summary>
    /// Per-showing cache for the entity named by PendingNewsIntPaperParam1. BringIn nulls all four
    /// caches before building, so a reused panel never shows the previous story's player, staff,
    /// club or cup.
    /// </summary>
    private Player playerFromParam;
    private Staff staffFromParam;
    /// <summary>
    /// Cached display name of the competition taken from the string parameter.
    /// </summary>
    private string competitionFromParam;
    private Club clubFromParam;

    /// <summary>
    /// Roll in 0..299 made once per showing. The sub-heading, quote and avatar code each split it
    /// into bands below 100, below 200 and the rest. Because all three read the same roll, the
    /// texts and picture for the score stories come from one matching variant.
    /// </summary>
    int headlineRnd;


    /// <summary>
    /// Resolves Param1 as a player ID on the first call and caches the result for the rest of the
    /// showing. A failed lookup leaves the cache null, so each later call searches the player list
    /// again. The staff and club lookups read the same Param1, so for any one headline only the
    /// kind that matches how the story was queued gives a hit.
    /// </summary>
    private Player GetPlayerFromIntParam()
    {
        if (playerFromParam == null)
        {
            playerFromParam = DataManager.Instance.Players.Find(x => x._pID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
        }
        return playerFromParam;
    }

    /// <summary>
    /// Same caching as the player lookup, matching Param1 against StaffID.
    /// </summary>
    private Staff GetStaffFromIntParam()
    {
        if (staffFromParam == null)
        {
            staffFromParam = DataManager.Instance.Staff.Find(x => x.StaffID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
        }
        return staffFromParam;
    }

    /// <summary>
    /// Same caching, matching Param1 against ClubID. TopTierManagerSacked reads its club from
    /// Param2 with a direct search instead.
    /// </summary>
    private Club GetClubFromIntParam()
    {
        if(clubFromParam == null)
        {
            clubFromParam = DataManager.Instance.Clubs.Find(x => x.ClubID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
        }
        return clubFromParam;
    }

    /// <summary>
    /// Converts the stored string parameter to a display name through CompetitionManager. The cache
    /// test is IsNullOrEmpty, so an empty name is fetched again on every call. Callers that call
    /// ToUpper on the result rely on it being non-null.
    /// </summary>
    private string GetCompetitionFromStringParam()
    {
        if (string.IsNullOrEmpty(competitionFromParam))
        {
            competitionFromParam = CompetitionManager.GetCompetitionName(DataManager.Instance.CurrentUser.PendingNewsStringPaperParam1);
        }
        return competitionFromParam;
    }

    /// <summary>
    /// Meant to be called once per game day. While a headline is pending it lowers the countdown by
    /// one, stopping at zero; with nothing pending the countdown is left alone. Example: a delay of
    /// 2 becomes 1 after one call and 0 after two, and IsPendingNewsPaperHeadline then turns true.
    /// </summary>
    public static void AdvanceDay()
    {
        if (DataManager.Instance.CurrentUser.PendingNewsPaperHeadline != 0)
        {
            if (DataManager.Instance.CurrentUser.PendingNewsDayIdx > 0)
            {
                DataManager.Instance.CurrentUser.PendingNewsDayIdx--;
            }
        }
    }

    /// <summary>
    /// Queues a story by overwriting all five pending fields. Only one story is held at a time, so
    /// any story still waiting is replaced. Unused parameters default to -1 and null. The delay is
    /// the number of AdvanceDay calls before the story is due; 0 or less makes it due at once. What
    /// the parameters hold depends on the headline: intparam1 may be a player, staff, club or
    /// fixture ID, a count or a sponsorship type.
    /// </summary>
    public static void SetPendingNewspaper(NewsPaperHeadline pendingHeadline, int intparam1 = -1, string stringParam = null, int intparam2 = -1, int delay = 1)
    {
        // The enum is stored as its int, so passing None clears the queue.
        DataManager.Instance.CurrentUser.PendingNewsPaperHeadline = (int)pendingHeadline;
        DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1 = intparam1;
        DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2 = intparam2;
        DataManager.Instance.CurrentUser.PendingNewsStringPaperParam1 = stringParam;
        DataManager.Instance.CurrentUser.PendingNewsDayIdx = delay;
    }

    /// <summary>
    /// True only when a code other than None is stored and the countdown has reached zero or below.
    /// BringIn resets the code to zero, so this turns false again after one showing.
    /// </summary>
    public static bool IsPendingNewsPaperHeadline()
    {
        return DataManager.Instance.CurrentUser.PendingNewsPaperHeadline != 0 && DataManager.Instance.CurrentUser.PendingNewsDayIdx <= 0;
    }

    /// <summary>
    /// Picks one newspaper panel at random and brings it in. The choice of panel is independent of
    /// the story, because every panel reads the same pending fields.
    /// </summary>
    public static void ShowHeadline()
    {
        // Lazy first fill of the shared panel cache.
        if (headlines == null || headlines.Length == 0)
        {
            headlines = PanelManager.Instance.GetNewsPapers();
        }
        // A destroyed Unity object compares equal to null, so one dead entry triggers a full
        // refetch from PanelManager. The break ends the scan because the array has just been
        // replaced.
        for (int i = 0; i < headlines.Length; i++)
        {
            if (headlines[i] == null)
            {
                headlines = PanelManager.Instance.GetNewsPapers();
                break;
            }
        }
        // With no panels nothing is shown, and the story stays queued because only BringIn clears
        // it.
        if (headlines.Length != 0)
        {
            // Draws from 0 to Length*100-1 and takes the remainder, which gives each index the
            // same chance. Example: with 3 panels the draw is 0..299, and each of indexes 0, 1 and
            // 2 receives 100 of the 300 values.
            int rndIndex = Random.Range(0, headlines.Length * 100) % headlines.Length;
            // The chosen entry can still be null if the refetched array holds a destroyed panel.
            // In that case nothing is shown and the story stays pending.
            if (headlines[rndIndex] != null)
            {
                headlines[rndIndex].BringIn();
            }
        }
    }

    /// <summary>
    /// Set true when the manager brings a panel in. Cleared when its dismissal completes or when
    /// the panel is disabled or destroyed.
    /// </summary>
    public static bool showingHeadline;
    /// <summary>
    /// Only a call made by the manager builds the story; other calls just run the base behaviour.
    /// The caches are cleared before currentHeadline is read, and headlineRnd is rolled before the
    /// sub-heading, quote and avatar are built, because those branch on it.
    /// </summary>
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
        {
            // Navigation stays off until DismissCompleteEvent turns it back on.
            PanelManager.Instance.EnableNavButtons(false);
            showingHeadline = true;
            playerFromParam = null;
            staffFromParam = null;
            competitionFromParam = null;
            clubFromParam = null;
            // The stored int is cast back to the enum. An int that matches no member reaches the
            // default branches, which yields null texts and leaves the avatar unchanged.
            currentHeadline = (NewsPaperHeadline)DataManager.Instance.CurrentUser.PendingNewsPaperHeadline;
            // Showing this story is itself what marks relegation fears as admitted on the user.
            if (currentHeadline == NewsPaperHeadline.ManagerAdmitsRelegationFears)
            {
                DataManager.Instance.CurrentUser.RelegationFearsAdmitted = true;
            }
            // Under .NET custom date formatting, the '/' in the pattern becomes the current
            // culture's date separator, so the separator follows the culture.
            date.text = Utils.StringFormat(ScriptLocalization.NewspaperTitlePageAndDate, DateManager.GetDate().ToString("M/d/yyyy"));
            // Unity's integer Random.Range excludes its upper bound, so the roll is 0..299 and
            // each of the three 100-wide bands is equally likely.
            headlineRnd = Random.Range(0, 300);
            // Each builder returns null when the current club or a needed entity cannot be found,
            // and that field then receives null.
            headline.text = GetHeadlineText();
            subText1.text = GetSubHeadingText();
            subText2.text = GetQuoteText();
            // SetAvatar comes after the text builders, so it reuses the entities they cached and
            // the same headlineRnd.
            SetAvatar();
            ShowMiniLeague();
            // Enabled on every showing, so the buttons and label are restored if an earlier
            // showing switched them to the shared state.
            EnableShareButtons();
            ShowRandomInterview();
           
            // The code is cleared last so IsPendingNewsPaperHeadline stops firing. The parameters
            // and countdown stay on the user until the next SetPendingNewspaper overwrites them.
            DataManager.Instance.CurrentUser.PendingNewsPaperHeadline = 0;
        }
    }

    /// <summary>
    /// Fills the optional interview slot with a manager drawn from near the top of the rating list.
    /// </summary>
    private void ShowRandomInterview()
    {
        if (interviewManager != null)
        {
            // Every staff member whose position is Manager, highest Rating first.
            List<Staff> managers = DataManager.Instance.Staff.FindAll(x => x.Position == StaffType.Manager).OrderByDescending(p => p.Rating).ToList();
            if (managers != null && managers.Count > 0)
            {
                // Random.Range(0, 25) gives 0..24, which is clamped to the last index. Example:
                // with 10 managers, rolls 9 through 24 all land on index 9, so the lowest rated of
                // them is picked 16 times in 25. With 25 or more managers, each of the top 25 is
                // equally likely.
                int maxIntervie = Mathf.Min(Random.Range(0, 25), managers.Count - 1);
                if (managers[maxIntervie] != null)
                {
                    interviewManager.SetFromSeed(managers[maxIntervie]._avatarID);
                    if (interviewName != null)
                    {
                        interviewName.text = managers[maxIntervie].Name;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Debug helper that forces a headline and fills every cache with the first club, player and
    /// staff member in the data lists plus a fixed cup name. It then runs the three text builders,
    /// discards their results and logs the code. Each list must hold at least one entry, and
    /// headlineRnd keeps whatever value it already had. Without a current club every builder
    /// returns null early, yet the message is still logged.
    /// </summary>
    public void TestStrings(NewsPaperHeadline headline)
    {
        currentHeadline = headline;
        clubFromParam = DataManager.Instance.Clubs[0];
        playerFromParam = DataManager.Instance.Players[0];
        staffFromParam = DataManager.Instance.Staff[0];
        competitionFromParam = "The Cup";
        GetHeadlineText();
        GetSubHeadingText();
        GetQuoteText();
        Debug.Log(headline.ToString() + " works");
    }

    /// <summary>
    /// Refreshes the mini table with Country.Max and 0. What those values select is decided inside
    /// LeagueSnapshotPanel.
    /// </summary>
    private void ShowMiniLeague()
    {
        leagePanel.RefreshPanel(Country.Max, 0);
    }

    /// <summary>
    /// Builds the main headline for currentHeadline. It returns null when there is no current club,
    /// when a needed player, staff member, club or fixture cannot be resolved, and for None or any
    /// code without a case. Codes up to TopTierManagerSacked upper-case the names they insert. From
    /// ManagerResigns onward, names are passed as stored.
    /// </summary>
    private string GetHeadlineText()
    {
        Club myclub = GameController.Instance.GetMyClub();
        if (myclub == null)
        {
            return null;
        }
        switch (currentHeadline)
        {
            case NewsPaperHeadline.YouAppointed:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineYouAppointed);
            case NewsPaperHeadline.NewSigningFans1:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewSigningFans1);
            case NewsPaperHeadline.NewSigningFans3:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewSigningFans3);
            case NewsPaperHeadline.TicketPricesChange:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineTicketPricesChange);
            case NewsPaperHeadline.Managersacked1:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagersacked1);
            case NewsPaperHeadline.Managersacked3:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagersacked3, myclub.ClubName.ToUpper());
            case NewsPaperHeadline.ExceptionalResult:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineExceptionalResult, myclub.ClubName.ToUpper());
            case NewsPaperHeadline.ManagerSackingRumour:
                // Uses the manager now at the current club rather than any parameter. Without a
                // manager it breaks out to the final null.
                Staff manager = myclub.GetStaffMember(StaffType.Manager);
                if (manager != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagerSackingRumour, manager.Name.ToUpper());
                }
                break;
            case NewsPaperHeadline.FansUnrest:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineFansUnrest);
            case NewsPaperHeadline.ManagerAdmitsWeInDogFight:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagerAdmitsWeInDogFight);
            case NewsPaperHeadline.ManagerAdmitsRelegationFears:
                Staff manager2 = myclub.GetStaffMember(StaffType.Manager);
                if (manager2 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagerAdmitsRelegationFears, manager2.Name.ToUpper());
                }
                break;
            case NewsPaperHeadline.PoorResult1:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlinePoorResult1);
            case NewsPaperHeadline.FansBooManager:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineFansBooManager);
            case NewsPaperHeadline.NewManagerAppointment1:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewManagerAppointment1);
            case NewsPaperHeadline.NewManagerAppointment3:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewManagerAppointment3);
            // Param1 names the winning club, which may be any club, and the string parameter names
            // the cup. Both are upper-cased, so the cup name must resolve.
            case NewsPaperHeadline.TeamWinsCups:
                Club teamwins = GetClubFromIntParam();
                if (teamwins != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineTeamWinsCups, teamwins.ClubName.ToUpper(), GetCompetitionFromStringParam().ToUpper());
                }
                break;
            case NewsPaperHeadline.TeamLosesInSemiFinalOfAnyCup:
                // Cup-loss headlines name the current club; Param1 is not read for them here.
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineTeamLosesInSemiFinalOfAnyCup, myclub.ClubName.ToUpper());
            case NewsPaperHeadline.TeamwinsLeague:
                Club leaugeWins = GetClubFromIntParam();
                if (leaugeWins != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineTeamwinsLeague, leaugeWins.ClubName.ToUpper());
                }
                break;
            case NewsPaperHeadline.TeamPromoted:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineTeamPromoted, myclub.ClubName.ToUpper());
            case NewsPaperHeadline.TeamLosesCupGameToLowRankedTeam:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineTeamLosesCupGameToLowRankedTeam, myclub.ClubName.ToUpper(), GetCompetitionFromStringParam().ToUpper());
            case NewsPaperHeadline.PlayerSold:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlinePlayerSold);
            case NewsPaperHeadline.Managerleaves:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagerleaves);
            case NewsPaperHeadline.ManagerBemonasInjuries:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagerBemonasInjuries);
            case NewsPaperHeadline.Squadnotgoodenough:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineSquadnotgoodenough);
            case NewsPaperHeadline.ManagerofMonth:
                // Manager of the Month names the current club's own manager, not a parameter.
                Staff managerOfMonth = myclub.GetStaffMember(StaffType.Manager);
                if (managerOfMonth != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagerofMonth, managerOfMonth.Name.ToUpper());
                }
                break;
            case NewsPaperHeadline.YouthPlayerPromoted:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineYouthPlayerPromoted);
            case NewsPaperHeadline.CupFinalLoss:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineCupFinalLoss, myclub.ClubName.ToUpper());
            case NewsPaperHeadline.GoodCupResult:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineGoodCupResult, myclub.ClubName.ToUpper());
            case NewsPaperHeadline.ContractTwoYearDeal:
                // Contract headlines insert the user's stored last name, upper-cased. Where
                // another club is needed, they read it from Param1.
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineContractTwoYearDeal, DataManager.Instance.CurrentUser._lastName.ToUpper(), myclub.ClubName.ToUpper());
            case NewsPaperHeadline.ContractNoDealFinalYear:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineContractNoDealFinalYear, DataManager.Instance.CurrentUser._lastName.ToUpper());
            case NewsPaperHeadline.ContractExpired:
                Club clubContractExpired = GetClubFromIntParam();
                if (clubContractExpired != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineContractExpired, clubContractExpired.ClubName.ToUpper(), DataManager.Instance.CurrentUser._lastName.ToUpper());
                }
                break;
            case NewsPaperHeadline.ContactDismissed:
                Club clubContractDismissed = GetClubFromIntParam();
                if (clubContractDismissed != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineContactDismissed, clubContractDismissed.ClubName.ToUpper(), DataManager.Instance.CurrentUser._lastName.ToUpper());
                }
                break;
            case NewsPaperHeadline.LeaveClubToJoinClub:
                // Param1 is the club being joined; it is inserted before the current club.
                Club newClub = GetClubFromIntParam();
                if (newClub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineLeaveClubToJoinClub,
                        DataManager.Instance.CurrentUser._lastName.ToUpper(), newClub.ClubName.ToUpper(), myclub.ClubName.ToUpper());
                }
                break;
            case NewsPaperHeadline.AvoidRelegation:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineAvoidRelegation, myclub.ClubName.ToUpper());
            case NewsPaperHeadline.NewAcademyFacilitiesOpen:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewAcademyFacilitiesOpen);
            case NewsPaperHeadline.NewTrainingGroundOpen:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewTrainingGroundOpen);
            case NewsPaperHeadline.FansUnhappyWithTicketAvailability:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineFansUnhappyWithTicketAvailability);
            case NewsPaperHeadline.BoringFootball:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineBoringFootball);
            // Both poor-style codes share one headline; they differ only in the sub-heading and
            // quote.
            case NewsPaperHeadline.PoorStyleNotPassing:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlinePoorStyle);
            case NewsPaperHeadline.PoorStyleNotLongBallDirect:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlinePoorStyle);
            case NewsPaperHeadline.TopTierManagerSacked:
                // Here Param1 is the sacked manager's staff ID and Param2 the club's ID. The club
                // is found by a direct search, because the club cache reads Param1. Both must
                // resolve.
                Staff managerSacked = GetStaffFromIntParam();
                Club clubResigned = DataManager.Instance.Clubs.Find(x => x.ClubID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (clubResigned != null && managerSacked != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineOtherManagerSacked, clubResigned.ClubName.ToUpper(), managerSacked.Name.ToUpper());
                }
                break;
            case NewsPaperHeadline.ManagerResigns:

                Staff managerResigns = GetStaffFromIntParam();
                if (managerResigns != null && myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineManagerResigns, managerResigns.Name, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.BigSigning:
                // Param1 is the player and Param2 the fee, formatted as currency. The club shown
                // is the one the player belongs to now, and a player without a club yields null.
                Player bigSigning = GetPlayerFromIntParam();
                if (bigSigning != null && bigSigning.GetClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewSigningBig,
                        bigSigning.PlayerName, bigSigning.GetClub().ClubName, Utils.GetFormattedCurrency(DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2)); //transfer fee
                }
                break;
            case NewsPaperHeadline.MajorRenewalStaff:
                Staff renewalStaff = GetStaffFromIntParam();
                if (renewalStaff != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineMajorRenewal, renewalStaff.Name);
                }
                break;
            case NewsPaperHeadline.MajorRenewalPlayer:
                Player renewalSigning = GetPlayerFromIntParam();
                if (renewalSigning != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineMajorRenewal, renewalSigning.PlayerName);
                }
                break;
            case NewsPaperHeadline.ContractNewDealYou:
                // From this code on, the user appears by GetFormalName instead of the last name
                // used by the earlier contract headlines.
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewDealYou, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
            case NewsPaperHeadline.WinlessRun:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineWinlessRun, myclub.ClubName);
            case NewsPaperHeadline.UnbeatenRun:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineunbeatenrun, myclub.ClubName);
            case NewsPaperHeadline.WinStreak:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineWinstreak, myclub.ClubName);
            case NewsPaperHeadline.MajorSponorshipDeal:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineMajorSponorshipDeal);
            case NewsPaperHeadline.YouJobReject:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineYouJobReject, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
            case NewsPaperHeadline.YouAppointedNeg:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineYouAppointedNeg, DataManager.Instance.CurrentUser.GetFormalName());
            case NewsPaperHeadline.FansWantYouSacked:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineFansWantYouSacked);
            case NewsPaperHeadline.NewBoard:
                return Utils.StringFormat(ScriptLocalization.NewsHeadlineNewBoard, myclub.ClubName);
            case NewsPaperHeadline.InterimManager:
                // Filled from the NewsQuoteInterimManager entry with the Param1 staff member's
                // name and the current club.
                Staff interimManager = GetStaffFromIntParam();
                if (interimManager != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteInterimManager, interimManager.Name, myclub.ClubName);
                }
                break;
            // Both score codes share this headline. Param1 is a fixture ID, and the text takes the
            // home name, home goals, away name and away goals in that order. Example: a 2-1 home
            // win inserts "2" and "1" after the respective names.
            case NewsPaperHeadline.NewsHeadlineScoreWin:
            case NewsPaperHeadline.NewsHeadlineScoreLose:
                Fixture fixture = FixtureManager.GetFixture(DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
                if (fixture != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsHeadlineScore, fixture._homeTeam.ClubName,
                        fixture._homeScore.ToString(), fixture._awayTeam.ClubName, fixture._awayScore.ToString());
                }
                break;
            // None and any code without a case fall through to the final null.
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Builds the sub-heading with the same null rules as GetHeadlineText. Names here are mostly
    /// passed as stored. Several codes pull in extra data: league names, salary totals, sponsorship
    /// terms and, for the score codes, a variant chosen by headlineRnd.
    /// </summary>
    private string GetSubHeadingText()
    {
        Club myclub = GameController.Instance.GetMyClub();
        if (myclub == null)
        {
            return null;
        }
        switch (currentHeadline)
        {
            case NewsPaperHeadline.YouAppointed:
                // A normal club's text also receives Param1 as its third value. A custom club uses
                // a text without it.
                if (!myclub.IsCustomClub())
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextYouAppointednew, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName, DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
                }
                else
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextYouAppointedCreatedClub, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
                }
            case NewsPaperHeadline.NewSigningFans1:
            // A signing and a big signing share this sub-heading. It names the club the Param1
            // player belongs to now, then the player.
            case NewsPaperHeadline.BigSigning:
                Player playerWho = GetPlayerFromIntParam();
                if (playerWho != null && playerWho.GetClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextNewSigningFans1, playerWho.GetClub().ClubName, playerWho.PlayerName); 
                }
                break;
            case NewsPaperHeadline.NewSigningFans3:
                // This variant names the current club instead of the player's own club, then the
                // Param1 player.
                Player playerWhopaid = GetPlayerFromIntParam();
                if (playerWhopaid != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextNewSigningFans3,myclub.ClubName, playerWhopaid.PlayerName);
                }
                break;
            case NewsPaperHeadline.TicketPricesChange:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextTicketPricesChange);
            case NewsPaperHeadline.Managersacked1:
                // Sacking sub-headings name the Param1 staff member, not whoever is the club's
                // manager now.
                Staff boss = GetStaffFromIntParam();
                if (boss != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagersacked1, boss.Name);
                }
                break;
            case NewsPaperHeadline.Managersacked3:
                Staff bossCaretaker = GetStaffFromIntParam();
                if (bossCaretaker != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagersacked3, bossCaretaker.Name);
                }
                break;
            case NewsPaperHeadline.ExceptionalResult:
                // Param1 here is the opposing club, and the current club is named first.
                Club otherClubExceptional = GetClubFromIntParam();
                if (otherClubExceptional != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextExceptionalResult, myclub.ClubName, otherClubExceptional.ClubName);
                }
                break;
            case NewsPaperHeadline.ManagerSackingRumour:
                Staff manager = myclub.GetStaffMember(StaffType.Manager);
                if (manager != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagerSackingRumour, manager.Name, myclub.ClubName); 
                }
                break;
            case NewsPaperHeadline.FansUnrest:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextFansUnrest, myclub.ClubName); 
            case NewsPaperHeadline.ManagerAdmitsWeInDogFight:
                Staff manager2 = myclub.GetStaffMember(StaffType.Manager);
                if (manager2 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagerAdmitsWeInDogFight, manager2.Name);
                }
                break;
            case NewsPaperHeadline.ManagerAdmitsRelegationFears:
                Staff manager3 = myclub.GetStaffMember(StaffType.Manager);
                if (manager3 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagerAdmitsRelegationFears, myclub.ClubName, manager3.Name);
                }
                break;
            case NewsPaperHeadline.PoorResult1:
                Staff manager4 = myclub.GetStaffMember(StaffType.Manager);
                if (manager4 != null)
                {
                    // Both the current club's manager and the opposing club from Param1 must
                    // resolve.
                    Club otherClub = GetClubFromIntParam();
                    if (otherClub != null)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextPoorResult1, manager4.Name, otherClub.ClubName);
                    }
                }
                break;
            case NewsPaperHeadline.FansBooManager:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextFansBooManager);
            case NewsPaperHeadline.NewManagerAppointment1:
                Staff manager5 = myclub.GetStaffMember(StaffType.Manager);
                if (manager5 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextNewManagerAppointment1, manager5.Name, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.NewManagerAppointment3:
                Staff manager6 = myclub.GetStaffMember(StaffType.Manager);
                if (manager6 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextNewManagerAppointment3, myclub.ClubName, manager6.Name);
                }
                break;
            case NewsPaperHeadline.TeamWinsCups:
                Club teamwins = GetClubFromIntParam();
                if (teamwins != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextTeamWinsCups, teamwins.ClubName, GetCompetitionFromStringParam());
                }
                break;
            case NewsPaperHeadline.TeamLosesInSemiFinalOfAnyCup:
                // Semi-final and low-ranked cup losses name the current club and the cup from the
                // string parameter.
                return Utils.StringFormat(ScriptLocalization.NewsSubTextTeamLosesInSemiFinalOfAnyCup, myclub.ClubName, GetCompetitionFromStringParam());
            case NewsPaperHeadline.TeamwinsLeague:
                Club leaugeWins = GetClubFromIntParam();
                if (leaugeWins != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextTeamwinsLeague, leaugeWins.ClubName, GetCompetitionFromStringParam());
                }
                break;
            case NewsPaperHeadline.TeamPromoted:
                // The league name comes from the club's current league at the moment of showing.
                return Utils.StringFormat(ScriptLocalization.NewsSubTextTeamPromoted, myclub.ClubName, myclub.GetCurrentLeague().Name());
            case NewsPaperHeadline.TeamLosesCupGameToLowRankedTeam:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextTeamLosesCupGameToLowRankedTeam, myclub.ClubName, GetCompetitionFromStringParam());
            case NewsPaperHeadline.PlayerSold:
                // The Param1 player must already belong to a club. The text names the current
                // club, the player, and then the club GetClub returns for him.
                Player playerSold = GetPlayerFromIntParam();
                if (playerSold != null && playerSold.GetClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextPlayerSold, myclub.ClubName, playerSold.PlayerName, playerSold.GetClub().ClubName);
                }
                break;
            case NewsPaperHeadline.Managerleaves:
                // Param1 is the departing manager, whose name follows the club's.
                Staff managerLeaves = GetStaffFromIntParam();
                if (managerLeaves != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagerleaves, myclub.ClubName, managerLeaves.Name);
                }
                break;
            case NewsPaperHeadline.ManagerBemonasInjuries:
                Staff manager7 = myclub.GetStaffMember(StaffType.Manager);
                if (manager7 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagerBemonasInjuries, manager7.Name, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.Squadnotgoodenough:
                Staff manager8 = myclub.GetStaffMember(StaffType.Manager);
                if (manager8 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextSquadnotgoodenough, manager8.Name, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.ManagerofMonth:
                if (myclub != null)
                {
                    Staff manager9 = myclub.GetStaffMember(StaffType.Manager);
                    if (manager9 != null)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextManagerofMonth, myclub.ClubName, manager9.Name);
                    }
                }
                break;
            case NewsPaperHeadline.YouthPlayerPromoted:
                // The Param1 player must belong to some club, though only the name is printed.
                Player youthPromoted = GetPlayerFromIntParam();

                if (youthPromoted != null && youthPromoted.GetClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextYouthPlayerPromoted,
                        youthPromoted.PlayerName);
                }
                break;
            case NewsPaperHeadline.CupFinalLoss:
                // Param1 is the other finalist and the string parameter the cup.
                Club cupFinalMyClubWon = GetClubFromIntParam();
                if (cupFinalMyClubWon != null && myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextCupFinalLoss, myclub.ClubName, cupFinalMyClubWon.ClubName, GetCompetitionFromStringParam());
                }
                break;
            case NewsPaperHeadline.GoodCupResult:
                Club cupFinal = GetClubFromIntParam();
                if (cupFinal != null && myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteGoodCupResult, myclub.ClubName, cupFinal.ClubName);
                }
                break;
            case NewsPaperHeadline.ContractTwoYearDeal:
                if (myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextContractTwoYearDeal, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.ContractNoDealFinalYear:
                if (myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextContractNoDealFinalYear, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.ContractExpired:
                Club contractExpired = GetClubFromIntParam();
                if (contractExpired != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextContractExpired, contractExpired.ClubName, DataManager.Instance.CurrentUser.GetFormalName());
                }
                break;
            case NewsPaperHeadline.ContactDismissed:
                Club contractDismissed = GetClubFromIntParam();
                if (contractDismissed != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextContactDismissed, contractDismissed.ClubName, DataManager.Instance.CurrentUser.GetFormalName());
                }
                break;
            case NewsPaperHeadline.LeaveClubToJoinClub:
                Club newClub = GetClubFromIntParam();
                if (newClub != null && myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextLeaveClubToJoinClub, newClub.ClubName, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.AvoidRelegation:
                // Avoid-relegation text also names the club's current league.
                return Utils.StringFormat(ScriptLocalization.NewsSubTextAvoidRelegation, myclub.ClubName, myclub.GetCurrentLeague().Name());
            case NewsPaperHeadline.NewAcademyFacilitiesOpen:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextNewAcademyFacilitiesOpen, myclub.ClubName);
            case NewsPaperHeadline.NewTrainingGroundOpen:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextNewTrainingGroundOpen, myclub.ClubName);
            case NewsPaperHeadline.FansUnhappyWithTicketAvailability:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextFansUnhappyWithTicketAvailability, myclub.ClubName);
            case NewsPaperHeadline.BoringFootball:
                if (myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextBoringFootball, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.PoorStyleNotPassing:
                return Utils.StringFormat(ScriptLocalization.NewsSubTextPoorStyleNotpassing);
            case NewsPaperHeadline.PoorStyleNotLongBallDirect:
                if (myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextPoorStyleNotDirectLong, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.TopTierManagerSacked:

                Staff managerSackedObjective = GetStaffFromIntParam();
                // As in the headline, Param1 is the sacked staff member and Param2 the club.
                Club clubResigned = DataManager.Instance.Clubs.Find(x => x.ClubID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (clubResigned != null)
                {
                    // The replacement's name comes from the staff transfer market's rumour for the
                    // Param2 club. With no rumour, or no Param1 staff member, the result is null.
                    Staff newManager = StaffTransferMarket.FindRumouredManagerForRole(clubResigned);
                    if (managerSackedObjective != null && newManager != null)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextOtherManagerSacked, clubResigned.ClubName.ToUpper(), newManager.Name.ToUpper(), managerSackedObjective.Name.ToUpper());
                    }
                }
                break;
            case NewsPaperHeadline.ManagerResigns:
                Staff managerResigns = GetStaffFromIntParam();
                if (managerResigns != null && myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextManagerResigns, myclub.ClubName.ToUpper(), managerResigns.Name.ToUpper());
                }
                break;
            case NewsPaperHeadline.MajorRenewalStaff:
                Staff majorRenewal = GetStaffFromIntParam();
                if (majorRenewal != null && majorRenewal.GetClub() != null)
                {
                    // Param2 is both the number shown in the text and the multiplier: Param2 ×
                    // Wage × 52, then rounded by Utils.RoundToSignificantFigure. Example: Param2 3
                    // and Wage 10,000 give 3 × 520,000 = 1,560,000 before rounding. The product is
                    // int arithmetic, so in C#'s default unchecked context a total past
                    // int.MaxValue wraps.
                    int salaryStaff = DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2 * (majorRenewal.Wage * 52);
                    salaryStaff = (int)Utils.RoundToSignificantFigure(salaryStaff);
                    return Utils.StringFormat(ScriptLocalization.NewsSubMajorRenewal, majorRenewal.Name.ToUpper(), DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2, Utils.GetFormattedCurrency(salaryStaff));
                }
                break;
            case NewsPaperHeadline.MajorRenewalPlayer:
                Player majorRenewalPlayer = GetPlayerFromIntParam();
                if (majorRenewalPlayer != null && majorRenewalPlayer.GetClub() != null)
                {
                    // Same calculation and text for a player's renewal.
                    int salary = DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2 * (majorRenewalPlayer.Wage * 52);
                    salary = (int)Utils.RoundToSignificantFigure(salary);
                    return Utils.StringFormat(ScriptLocalization.NewsSubMajorRenewal, majorRenewalPlayer.PlayerName.ToUpper(), DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2, Utils.GetFormattedCurrency(salary));
                }
                break;
            case NewsPaperHeadline.ContractNewDealYou:
                // Param1 is inserted as the second value, after the club name.
                return Utils.StringFormat(ScriptLocalization.NewsSubNewDealYou, myclub.ClubName, DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1, DataManager.Instance.CurrentUser.GetFormalName());
            case NewsPaperHeadline.WinlessRun:
                // For the winless and unbeaten runs, Param1 is the count shown in the text.
                // WinStreak passes only the club name.
                return Utils.StringFormat(ScriptLocalization.NewsSubWinlessRun, myclub.ClubName, DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
            case NewsPaperHeadline.UnbeatenRun:
                return Utils.StringFormat(ScriptLocalization.NewsSubunbeatonrun, myclub.ClubName, DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
            case NewsPaperHeadline.WinStreak:
                return Utils.StringFormat(ScriptLocalization.NewsSubWinstreak, myclub.ClubName);
            case NewsPaperHeadline.MajorSponorshipDeal:
                // Param1 holds the sponsorship type as its int value. The sponsor, expiry and
                // revenue for that type are read from the club's finance controller.
                SponsorshipType type = (SponsorshipType)DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1;
                int sponsorId = myclub._financeController.GetSponsor(type);
                System.DateTime finishtype = myclub._financeController.GetSponsorExpiry(type);
                // Only calendar years are compared, so months are ignored. An expiry three
                // calendar years ahead gives 3 in any month, and one ending this calendar year
                // gives 0.
                int yearsSponsorship = finishtype.Year - DateManager.GetDate().Year;
                int revPerSeason = myclub._financeController.GetSponsorshipRevenue(type, true);
                // Naming rights show the per-season revenue; other types show the total over
                // yearsSponsorship. Example: 500,000 per season over 3 years shows 1,500,000, and
                // with 0 years the shown total is 0.
                if (type == SponsorshipType.NamingRights)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubMajorSponorshipDeal, myclub.ClubName, SponsorshipManager.GetSponsorShipTypeString(type), SponsorshipManager.GetSponsorName(sponsorId), yearsSponsorship, Utils.GetFormattedCurrency(revPerSeason));
                }
                else
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubMajorSponorshipDeal, myclub.ClubName, SponsorshipManager.GetSponsorShipTypeString(type), SponsorshipManager.GetSponsorName(sponsorId), yearsSponsorship, Utils.GetFormattedCurrency(revPerSeason * yearsSponsorship));
                }
            case NewsPaperHeadline.YouJobReject:
                // Param1 is a second club, named after the user and the current club.
                Club chosenClub = GetClubFromIntParam();
                if (chosenClub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubYouJobReject, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName, chosenClub.ClubName);
                }
                break;
            case NewsPaperHeadline.YouAppointedNeg:
                // Reuses the normal appointment sub-heading, including Param1 as its third value.
                return Utils.StringFormat(ScriptLocalization.NewsSubTextYouAppointednew, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName, DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
            case NewsPaperHeadline.FansWantYouSacked:
                return Utils.StringFormat(ScriptLocalization.NewsSubFansWantYouSacked, myclub.ClubName, DataManager.Instance.CurrentUser.GetFormalName());
            case NewsPaperHeadline.NewBoard:
                return Utils.StringFormat(ScriptLocalization.NewsSubNewBoard, myclub.ClubName);
            case NewsPaperHeadline.InterimManager:
                Staff interimManager = GetStaffFromIntParam();
                // The Param1 interim manager must belong to a club, but the current club's name is
                // the one printed.
                if (interimManager != null && interimManager.GetClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsSubTextInterimManager, myclub.ClubName, interimManager.Name);
                }
                break;
            case NewsPaperHeadline.NewsHeadlineScoreWin:
                // Param1 is the fixture and Param2 the featured player; both must resolve.
                Fixture fixture = FixtureManager.GetFixture(DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
                Player playerInvolved = DataManager.Instance.Players.Find(x => x._pID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (fixture != null && playerInvolved != null)
                {
                    Club winner;
                    Club loser;
                    // Home wins on more goals, or on level goals with more penalties. Every other
                    // outcome, including level goals with level penalties, counts the away side as
                    // winner. Example: 1-1 with penalties 4-3 makes home the winner, while 1-1
                    // with penalties 0-0 makes away the winner.
                    if (fixture._homeScore > fixture._awayScore || (fixture._homeScore == fixture._awayScore && fixture._homePenalties > fixture._awayPenalties))
                    {
                        winner = fixture._homeTeam;
                        loser = fixture._awayTeam;
                    }
                    else
                    {
                        winner = fixture._awayTeam;
                        loser = fixture._homeTeam;
                    }
                    // Bands of headlineRnd: 0-99 names the player and the winner, 100-199 adds the
                    // loser, and 200-299 leads with the winning club.
                    if (headlineRnd < 100)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextWin1, playerInvolved.PlayerName, winner.ClubName);
                    }
                    else if (headlineRnd < 200)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextWin2, playerInvolved.PlayerName, winner.ClubName, loser.ClubName);
                    }
                    else
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextWin3, winner.ClubName, playerInvolved.PlayerName);
                    }
                }
                break;
            case NewsPaperHeadline.NewsHeadlineScoreLose:
                // Same lookups and winner rule as the win case; here the texts centre on the
                // losing side.
                Fixture fixtureLose = FixtureManager.GetFixture(DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
                Player playerInvolvedLose = DataManager.Instance.Players.Find(x => x._pID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (fixtureLose != null && playerInvolvedLose != null)
                {
                    Club winner;
                    Club loser;
                    if (fixtureLose._homeScore > fixtureLose._awayScore || (fixtureLose._homeScore == fixtureLose._awayScore && fixtureLose._homePenalties > fixtureLose._awayPenalties))
                    {
                        winner = fixtureLose._homeTeam;
                        loser = fixtureLose._awayTeam;
                    }
                    else
                    {
                        winner = fixtureLose._awayTeam;
                        loser = fixtureLose._homeTeam;
                    }
                    // Bands: 0-99 and 200-299 name the loser then the winner with two different
                    // texts, and 100-199 names the player and the winner.
                    if (headlineRnd < 100)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextLose1, loser.ClubName, winner.ClubName);
                    }
                    else if (headlineRnd < 200)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextLose2, playerInvolvedLose.PlayerName, winner.ClubName);
                    }
                    else
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsSubTextLose3, loser.ClubName, winner.ClubName);
                    }
                }
                break;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Builds the quote line. Most cases quote the current club's manager and return null when
    /// there is none. Others quote the user by formal name, the commercial manager, or the manager
    /// of a club named by a parameter.
    /// </summary>
    private string GetQuoteText()
    {

        Club myclub = GameController.Instance.GetMyClub();
        if (myclub == null)
        {
            return null;
        }
        switch (currentHeadline)
        {
            case NewsPaperHeadline.YouAppointed:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteYouAppointed, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
            case NewsPaperHeadline.NewSigningFans1:
            case NewsPaperHeadline.BigSigning:
                Player who = GetPlayerFromIntParam();
                if (who != null && who.GetClub() != null)
                {//Same Player as H/Line
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteNewSigningFans1, who.GetClub().ClubName, who.PlayerName); 
                }
                break;
            case NewsPaperHeadline.NewSigningFans3:
                Player who2 = GetPlayerFromIntParam();
                if (who2 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteNewSigningFans3, myclub.ClubName, who2.PlayerName);
                }
                break;
            case NewsPaperHeadline.TicketPricesChange:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteTicketPricesChange, myclub.ClubName);
            case NewsPaperHeadline.Managersacked1:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteManagersacked1, myclub.ClubName);
            case NewsPaperHeadline.Managersacked3:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteManagersacked3, myclub.ClubName);
            case NewsPaperHeadline.ExceptionalResult:
                // Exceptional-result quotes come from the current club's manager.
                Staff managerExceptional = myclub.GetStaffMember(StaffType.Manager);
                if (managerExceptional != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteExceptionalResult, managerExceptional.Name);
                }
                break;
            case NewsPaperHeadline.ManagerSackingRumour:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteManagerSackingRumour, myclub.ClubName);
            case NewsPaperHeadline.FansUnrest:
                Staff manager = myclub.GetStaffMember(StaffType.Manager);
                if (manager != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteFansUnrest, manager.Name);
                }
                break;
            case NewsPaperHeadline.ManagerAdmitsWeInDogFight:
                Staff manager2 = myclub.GetStaffMember(StaffType.Manager);
                if (manager2 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteManagerAdmitsWeInDogFight, manager2.Name);
                }
                break;
            case NewsPaperHeadline.ManagerAdmitsRelegationFears:
                Staff manager3 = myclub.GetStaffMember(StaffType.Manager);
                if (manager3 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteManagerAdmitsRelegationFears, manager3.Name);
                }
                break;
            case NewsPaperHeadline.PoorResult1:
                Staff manager4 = myclub.GetStaffMember(StaffType.Manager);
                if (manager4 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuotePoorResult1, manager4.Name);
                }
                break;
            case NewsPaperHeadline.FansBooManager:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteFansBooManager, myclub.ClubName);
            case NewsPaperHeadline.NewManagerAppointment1:
            // Interim appointments share the new-manager quote and use the manager now at the
            // current club, not the Param1 staff member.
            case NewsPaperHeadline.InterimManager:
                Staff manager5 = myclub.GetStaffMember(StaffType.Manager);
                if (manager5 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteNewManagerAppointment1, myclub.ClubName, manager5.Name);
                }
                break;
            case NewsPaperHeadline.NewManagerAppointment3:
                Staff manager6 = myclub.GetStaffMember(StaffType.Manager);
                if (manager6 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteNewManagerAppointment3, myclub.ClubName, manager6.Name);
                }
                break;
            case NewsPaperHeadline.TeamWinsCups:
                // The quote comes from the manager of the winning club in Param1, which need not
                // be the current club.
                Club teamwins = GetClubFromIntParam();
                if (teamwins != null)
                {
                    Staff manager7 = teamwins.GetStaffMember(StaffType.Manager);
                    if (manager7 != null)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsQuoteTeamWinsCups, manager7.Name);
                    }
                }
                break;
            case NewsPaperHeadline.TeamLosesInSemiFinalOfAnyCup:
                Staff manager8 = myclub.GetStaffMember(StaffType.Manager);
                if (manager8 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteTeamLosesInSemiFinalOfAnyCup, manager8.Name);
                }
                break;
            case NewsPaperHeadline.TeamwinsLeague:
                Club leauge = GetClubFromIntParam();
                if (leauge != null)
                {
                    Staff ManagerWon = leauge.GetStaffMember(StaffType.Manager);
                    if (ManagerWon != null)
                    {
                        return Utils.StringFormat(ScriptLocalization.NewsQuoteTeamwinsLeague, ManagerWon.Name);
                    }
                }
                break;
            case NewsPaperHeadline.TeamPromoted:
                Staff manager10 = myclub.GetStaffMember(StaffType.Manager);
                if (manager10 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteTeamPromoted, manager10.Name);
                }
                break;
            case NewsPaperHeadline.TeamLosesCupGameToLowRankedTeam:
                Staff manager11 = myclub.GetStaffMember(StaffType.Manager);
                if (manager11 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteTeamLosesCupGameToLowRankedTeam, manager11.Name);
                }
                break;
            case NewsPaperHeadline.PlayerSold:
                Player playerSold = GetPlayerFromIntParam();
                if (playerSold != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuotePlayerSold, playerSold.PlayerName);
                }
                break;
            case NewsPaperHeadline.Managerleaves:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteManagerleaves, myclub.ClubName);
            case NewsPaperHeadline.ManagerBemonasInjuries:
                Staff manager12 = myclub.GetStaffMember(StaffType.Manager);
                if (manager12 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteManagerBemonasInjuries, manager12.Name);
                }
                break;
            case NewsPaperHeadline.Squadnotgoodenough:
                Staff manager13 = myclub.GetStaffMember(StaffType.Manager);
                if (manager13 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteSquadnotgoodenough, manager13.Name);
                }
                break;
            case NewsPaperHeadline.ManagerofMonth:
                Staff manager14 = myclub.GetStaffMember(StaffType.Manager);
                if (manager14 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteManagerofMonth, manager14.Name);
                }
                break;
            case NewsPaperHeadline.YouthPlayerPromoted:
                Player youthPromoted = GetPlayerFromIntParam();
                Staff manager15 = myclub.GetStaffMember(StaffType.Manager);
                if (youthPromoted != null && manager15 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteYouthPlayerPromoted, youthPromoted.PlayerName, manager15.Name);
                }
                break;
            case NewsPaperHeadline.CupFinalLoss:
                // Cup final losses reuse the semi-final quote text with the current manager's
                // name.
                Staff manager16 = myclub.GetStaffMember(StaffType.Manager);
                if (manager16 != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteTeamLosesInSemiFinalOfAnyCup, manager16.Name);
                }
                break;
            case NewsPaperHeadline.GoodCupResult:
                Staff managerGood = myclub.GetStaffMember(StaffType.Manager);
                // The opposing club from Param1 must resolve, although only the manager's name
                // goes into the quote.
                Club otherClub = GetClubFromIntParam();
                if (managerGood != null && otherClub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteExceptionalResult, managerGood.Name);
                }
                break;
            case NewsPaperHeadline.ContractTwoYearDeal:
                // Contract quotes use the user's formal name. The final-year no-deal quote names
                // only the club.
                return Utils.StringFormat(ScriptLocalization.NewsQuoteContractTwoYearDeal, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
            case NewsPaperHeadline.ContractNoDealFinalYear:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteContractNoDealFinalYear, myclub.ClubName);
            case NewsPaperHeadline.ContractExpired:
                Club contractExpired = GetClubFromIntParam();
                if (contractExpired != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteContractExpired, DataManager.Instance.CurrentUser.GetFormalName(), contractExpired.ClubName);
                }
                break;
            case NewsPaperHeadline.ContactDismissed:
                // A dismissal uses the same quote text as an expired contract, with the Param1
                // club.
                Club contractDismissed = GetClubFromIntParam();
                if (contractDismissed != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteContractExpired, DataManager.Instance.CurrentUser.GetFormalName(), contractDismissed.ClubName);
                }
                break;
            case NewsPaperHeadline.LeaveClubToJoinClub:
                // Param1 is the club being joined, and only its name is quoted.
                Club newClub = GetClubFromIntParam();
                if (newClub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteLeaveClubToJoinClub, newClub.ClubName);
                }
                break;
            case NewsPaperHeadline.AvoidRelegation:
                Staff avoidRelegationManager = myclub.GetStaffMember(StaffType.Manager);
                if (avoidRelegationManager != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteAvoidRelegation, avoidRelegationManager.Name);
                }
                break;
            case NewsPaperHeadline.NewAcademyFacilitiesOpen:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteNewAcademyFacilitiesOpen, myclub.ClubName);
            case NewsPaperHeadline.NewTrainingGroundOpen:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteNewTrainingGroundOpen, myclub.ClubName);
            case NewsPaperHeadline.FansUnhappyWithTicketAvailability:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteFansUnhappyWithTicketAvailability, myclub.ClubName);
            case NewsPaperHeadline.BoringFootball:
                if (myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteBoringFootball, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.PoorStyleNotPassing:
                if (myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuotePoorStyleNotpassing, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.PoorStyleNotLongBallDirect:
                if (myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuotePoorStyleNotDirectLong, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.TopTierManagerSacked:
                // Only the Param2 club is needed; the quote reuses the Managersacked1 text.
                Club clubResigned = DataManager.Instance.Clubs.Find(x => x.ClubID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (clubResigned != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteManagersacked1, clubResigned.ClubName);
                }
                break;
            case NewsPaperHeadline.ManagerResigns:
                Staff managerResigns = GetStaffFromIntParam();
                if (managerResigns != null && myclub != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteManagerResigns, managerResigns.Name, myclub.ClubName);
                }
                break;
            case NewsPaperHeadline.MajorRenewalStaff:
                Staff majorRenewal = GetStaffFromIntParam();
                // Renewal quotes name the club the renewed person belongs to now, then the person.
                if (majorRenewal != null && majorRenewal.GetClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteMajorRenewal, majorRenewal.GetClub().ClubName, majorRenewal.Name);
                }
                break;
            case NewsPaperHeadline.MajorRenewalPlayer:
                Player majorRenewalPlayer = GetPlayerFromIntParam();
                if (majorRenewalPlayer != null && majorRenewalPlayer.GetClub() != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteMajorRenewal, majorRenewalPlayer.GetClub().ClubName, majorRenewalPlayer.PlayerName);
                }
                break;
            case NewsPaperHeadline.ContractNewDealYou:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteNewDealYou, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
            case NewsPaperHeadline.WinlessRun:
                Staff managerWinless = myclub.GetStaffMember(StaffType.Manager);
                if (managerWinless != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteWinlessRun, managerWinless.Name);
                }
                break;
            case NewsPaperHeadline.UnbeatenRun:
                Staff managerUnbeaten = myclub.GetStaffMember(StaffType.Manager);
                if (managerUnbeaten != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteunbeatenrun, managerUnbeaten.Name);
                }
                break;
            case NewsPaperHeadline.WinStreak:
                Staff managerWin = myclub.GetStaffMember(StaffType.Manager);
                if (managerWin != null)
                {
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteWinstreak, managerWin.Name);
                }
                break;
            case NewsPaperHeadline.MajorSponorshipDeal:
                // The quote comes from the club's commercial manager and names the sponsor for the
                // Param1 type.
                Staff manager17 = myclub.GetStaffMember(StaffType.CommercialManager);
                if (manager17 != null)
                {
                    SponsorshipType type = (SponsorshipType)DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1;
                    int sponsorId = myclub._financeController.GetSponsor(type);
                    return Utils.StringFormat(ScriptLocalization.NewsQuoteMajorSponorshipDeal, SponsorshipManager.GetSponsorName(sponsorId), manager17.Name);
                }
                break;
            case NewsPaperHeadline.YouJobReject:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteYouJobReject, DataManager.Instance.CurrentUser.GetFormalName());
            case NewsPaperHeadline.YouAppointedNeg:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteYouAppointedNeg, myclub.ClubName);
            case NewsPaperHeadline.FansWantYouSacked:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteFansWantYouSacked, DataManager.Instance.CurrentUser.GetFormalName(), myclub.ClubName);
            case NewsPaperHeadline.NewBoard:
                return Utils.StringFormat(ScriptLocalization.NewsQuoteNewBoard, myclub.ClubName);
            case NewsPaperHeadline.NewsHeadlineScoreWin:
                // Same fixture, player and winner rule as the sub-heading.
                Fixture fixture = FixtureManager.GetFixture(DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
                Player playerInvolved = DataManager.Instance.Players.Find(x => x._pID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (fixture != null && playerInvolved != null)
                {
                    Club winner;
                    Club loser;
                    if (fixture._homeScore > fixture._awayScore || (fixture._homeScore == fixture._awayScore && fixture._homePenalties > fixture._awayPenalties))
                    {
                        winner = fixture._homeTeam;
                        loser = fixture._awayTeam;
                    }
                    else
                    {
                        winner = fixture._awayTeam;
                        loser = fixture._homeTeam;
                    }
                    // Win quotes come from the winning club's manager. Without one, no quote is
                    // produced even though the fixture and player were found.
                    Staff winnerManager = winner.GetStaffMember(StaffType.Manager);
                    if (winnerManager != null)
                    {
                        // Same three bands of headlineRnd as the sub-heading, so quote and
                        // sub-heading come from one variant.
                        if (headlineRnd < 100)
                        {
                            return Utils.StringFormat(ScriptLocalization.NewsQuoteWin1, playerInvolved.PlayerName, winnerManager.Name);
                        }
                        else if (headlineRnd < 200)
                        {
                            return Utils.StringFormat(ScriptLocalization.NewsQuoteWin2, playerInvolved.PlayerName, winnerManager.Name);
                        }
                        else
                        {
                            return Utils.StringFormat(ScriptLocalization.NewsQuoteWin3, winnerManager.Name);
                        }
                    }
                }
                break;
            case NewsPaperHeadline.NewsHeadlineScoreLose:
                // Same lookups and winner rule as the win quote.
                Fixture fixture2 = FixtureManager.GetFixture(DataManager.Instance.CurrentUser.PendingNewsIntPaperParam1);
                Player playerInvolvedLose = DataManager.Instance.Players.Find(x => x._pID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (fixture2 != null && playerInvolvedLose != null)
                {
                    Club winner;
                    Club loser;
                    if (fixture2._homeScore > fixture2._awayScore || (fixture2._homeScore == fixture2._awayScore && fixture2._homePenalties > fixture2._awayPenalties))
                    {
                        winner = fixture2._homeTeam;
                        loser = fixture2._awayTeam;
                    }
                    else
                    {
                        winner = fixture2._awayTeam;
                        loser = fixture2._homeTeam;
                    }
                    // Loss quotes come from the losing club's manager and need one to exist.
                    Staff loserManager = loser.GetStaffMember(StaffType.Manager);
                    if (loserManager != null)
                    {
                        if (headlineRnd < 100)
                        {
                            return Utils.StringFormat(ScriptLocalization.NewsQuoteLose1, loserManager.Name);
                        }
                        else if (headlineRnd < 200)
                        {
                            return Utils.StringFormat(ScriptLocalization.NewsQuoteLose2, playerInvolvedLose.PlayerName, loser.ClubName);
                        }
                        else
                        {
                            return Utils.StringFormat(ScriptLocalization.NewsQuoteLose3, loserManager.Name);
                        }
                    }
                }
                break;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Chooses the face on the front page by headline: the user, the board, a staff member or
    /// player from Param1, the club's manager or commercial manager, or the manager of the Param1
    /// club. When the needed person cannot be found, or the code has no case here (GoodCupResult
    /// among them), the avatar is not touched and keeps whatever it showed before.
    /// </summary>
    private void SetAvatar()
    {
        Club myclub = GameController.Instance.GetMyClub();
        if (myclub == null)
        {
            return;
        }
        switch (currentHeadline)
        {
            case NewsPaperHeadline.YouAppointed:
            case NewsPaperHeadline.ContractTwoYearDeal:
            case NewsPaperHeadline.ContractNoDealFinalYear:
            case NewsPaperHeadline.ContractExpired:
            case NewsPaperHeadline.ContactDismissed:
            case NewsPaperHeadline.LeaveClubToJoinClub:
            case NewsPaperHeadline.ContractNewDealYou:
            case NewsPaperHeadline.YouJobReject:
            case NewsPaperHeadline.YouAppointedNeg:
            case NewsPaperHeadline.FansWantYouSacked:
                // Stories about the user's own contract or job show the user's avatar seed.
                avatar.SetFromSeed(DataManager.Instance.CurrentUser._avatar);
                break;
            case NewsPaperHeadline.TicketPricesChange:
            case NewsPaperHeadline.NewAcademyFacilitiesOpen:
            case NewsPaperHeadline.NewTrainingGroundOpen:
            case NewsPaperHeadline.FansUnhappyWithTicketAvailability:
            case NewsPaperHeadline.NewBoard:
                // Board stories use a seed derived from the club by Avatar.GetSeedForBoard.
                avatar.SetFromSeed(Avatar.GetSeedForBoard(myclub));
                break;
            case NewsPaperHeadline.Managersacked1:
            case NewsPaperHeadline.Managersacked3:
            case NewsPaperHeadline.Managerleaves:
            case NewsPaperHeadline.TopTierManagerSacked:
            case NewsPaperHeadline.ManagerResigns:
            case NewsPaperHeadline.MajorRenewalStaff:
                // Staff departures, sackings and staff renewals show the Param1 staff member.
                Staff bossWhoLeaves = GetStaffFromIntParam();
                if (bossWhoLeaves != null)
                {
                    avatar.SetFromSeed(bossWhoLeaves._avatarID);
                }
                break;
            case NewsPaperHeadline.NewSigningFans1:
            case NewsPaperHeadline.NewSigningFans3:
            case NewsPaperHeadline.PlayerSold:
            case NewsPaperHeadline.YouthPlayerPromoted:
            case NewsPaperHeadline.BigSigning:
            case NewsPaperHeadline.MajorRenewalPlayer:
                Player player = GetPlayerFromIntParam();
                if (player != null)
                {
                    avatar.SetFromSeed(player._avatarID);
                    // Player portraits also take kit colours 1 and 2 from the player.
                    avatar.SetPlayerClothes(1, player.GetKitColor(1), player.GetKitColor(2));
                }
                break;
            case NewsPaperHeadline.ExceptionalResult:
            case NewsPaperHeadline.ManagerSackingRumour:
            case NewsPaperHeadline.FansUnrest:
            case NewsPaperHeadline.ManagerAdmitsWeInDogFight:
            case NewsPaperHeadline.ManagerAdmitsRelegationFears:
            case NewsPaperHeadline.PoorResult1:
            case NewsPaperHeadline.FansBooManager:
            case NewsPaperHeadline.NewManagerAppointment1:
            case NewsPaperHeadline.NewManagerAppointment3:
            case NewsPaperHeadline.TeamLosesInSemiFinalOfAnyCup:
            case NewsPaperHeadline.TeamPromoted:
            case NewsPaperHeadline.TeamLosesCupGameToLowRankedTeam:
            case NewsPaperHeadline.ManagerBemonasInjuries:
            case NewsPaperHeadline.Squadnotgoodenough:
            case NewsPaperHeadline.ManagerofMonth:
            case NewsPaperHeadline.CupFinalLoss:
            case NewsPaperHeadline.AvoidRelegation:
            case NewsPaperHeadline.BoringFootball:
            case NewsPaperHeadline.PoorStyleNotPassing:
            case NewsPaperHeadline.PoorStyleNotLongBallDirect:
            case NewsPaperHeadline.WinlessRun:
            case NewsPaperHeadline.UnbeatenRun:
            case NewsPaperHeadline.WinStreak:
            case NewsPaperHeadline.InterimManager:
                // The remaining club stories, InterimManager included, show the current club's
                // manager.
                Staff manager = myclub.GetStaffMember(StaffType.Manager);
                if (manager != null)
                {
                    avatar.SetFromSeed(manager._avatarID);
                }
                break;
            case NewsPaperHeadline.MajorSponorshipDeal:
                // Sponsorship stories show the commercial manager, matching the quote.
                Staff manager1 = myclub.GetStaffMember(StaffType.CommercialManager);
                if (manager1 != null)
                {
                    avatar.SetFromSeed(manager1._avatarID);
                }
                break;
            case NewsPaperHeadline.TeamWinsCups:
            case NewsPaperHeadline.TeamwinsLeague:
                // Title stories show the manager of the winning club in Param1, matching the
                // quote.
                Club whoWonTeam = GetClubFromIntParam();
                if (whoWonTeam != null)
                {
                    Staff managerWhowon = whoWonTeam.GetStaffMember(StaffType.Manager);
                    if (managerWhowon != null)
                    {
                        avatar.SetFromSeed(managerWhowon._avatarID);
                    }
                }
                break;
            case NewsPaperHeadline.NewsHeadlineScoreWin:
                // Param2 is the featured player in a score story.
                Player playerWon = DataManager.Instance.Players.Find(x => x._pID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                if (playerWon != null)
                {
                    avatar.SetFromSeed(playerWon._avatarID);
                    avatar.SetPlayerClothes(1, playerWon.GetKitColor(1), playerWon.GetKitColor(2));
                }
                break;
            case NewsPaperHeadline.NewsHeadlineScoreLose:
                // Uses the same bands as the sub-heading. Rolls 0-99 and 200-299 show the current
                // club's manager, and 100-199 shows the featured player from Param2.
                if (headlineRnd < 100)
                {
                    Staff manager23 = myclub.GetStaffMember(StaffType.Manager);
                    if (manager23 != null)
                    {
                        avatar.SetFromSeed(manager23._avatarID);
                    }
                }
                else if (headlineRnd < 200)
                {
                    Player playerLost = DataManager.Instance.Players.Find(x => x._pID == DataManager.Instance.CurrentUser.PendingNewsIntPaperParam2);
                    if (playerLost != null)
                    {
                        avatar.SetFromSeed(playerLost._avatarID);
                        avatar.SetPlayerClothes(1, playerLost.GetKitColor(1), playerLost.GetKitColor(2));
                    }
                }
                else
                {
                    Staff manager4 = myclub.GetStaffMember(StaffType.Manager);
                    if (manager4 != null)
                    {
                        avatar.SetFromSeed(manager4._avatarID);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shares a screenshot through SocialManager; the result passed to the callback is ignored.
    /// </summary>
    public void OnTweet()
    {
        SocialManager.Instance.ShareTwitterScreenshotNative((bool result) =>
        {


        });
    }

    /// <summary>
    /// Same screenshot share through the Facebook call; the result is ignored.
    /// </summary>
    public void OnPostToFB()
    {
        SocialManager.Instance.FacebookShareScreenshotNative((bool result) =>
        {


        });
    }

    public void OnPostToInstagram()
    {
        // Rebuilds the headline text from currentHeadline and the cached entities to send with the
        // screenshot; the result is ignored.
        SocialManager.Instance.ShareInstagramScreenshot(GetHeadlineText(), (bool result) =>
        {

        });
    }

    public GameObject fbShareButton;
    public GameObject twShareButton;
    public Text shareText;
    /// <summary>
    /// Hides both share buttons and sets the label to a fixed text.
    /// </summary>
    private void DisableShareButtons()
    {
        fbShareButton.SetActive(false);
        twShareButton.SetActive(false);
        shareText.text = "Shared!";
    }

    /// <summary>
    /// Shows both share buttons with the localized invitation text.
    /// </summary>
    private void EnableShareButtons()
    {
        fbShareButton.SetActive(true);
        twShareButton.SetActive(true);
        shareText.text = ScriptLocalization.SHARE_HEADLINE_WITH_FRIENDS;
    }

    /// <summary>
    /// Runs the headline's follow-up effects before starting the dismissal, so any story they queue
    /// is stored before the ticker resumes.
    /// </summary>
    public void OnDismiss()
    {
        OnDismissHeadline();
        Dismiss();
    }

    /// <summary>
    /// Runs when the dismissal finishes: navigation comes back, the showing flag is cleared, and
    /// then the ticker tape moves on to its next message.
    /// </summary>
    public override void DismissCompleteEvent()
    {
        PanelManager.Instance.EnableNavButtons(true);
        base.DismissCompleteEvent();

        showingHeadline = false;
        TickerTapeList.ShowNextMessage();
    }

    /// <summary>
    /// Clears the static flag if the panel is switched off without a completed dismissal.
    /// </summary>
    private void OnDisable()
    {
        showingHeadline = false;
    }

    /// <summary>
    /// Same reset on destruction, since the static flag would otherwise outlast the panel.
    /// </summary>
    private void OnDestroy()
    {
        showingHeadline = false;
    }

    /// <summary>
    /// Follow-up effects keyed on the story just shown; only two codes have any.
    /// </summary>
    public void OnDismissHeadline()
    {
        Club myclub = GameController.Instance.GetMyClub();
        if (myclub == null)
            return;
        switch (currentHeadline)
        {
            case NewsPaperHeadline.NewManagerAppointment1:
                Staff manager = myclub.GetStaffMember(StaffType.Manager);
                // Queues Squadnotgoodenough two days out, with no parameters, when the manager's
                // rating beats the club rating by more than 3. Example: club 70 and manager 74
                // queues it (74 > 73), while manager 73 does not. SetPendingNewspaper replaces any
                // story already waiting.
                if (manager != null && manager.Rating > (myclub.GetClubRating() + 3))//check if overambitioned?
                {
                    SetPendingNewspaper(NewsPaperHeadline.Squadnotgoodenough, delay: 2);
                }
                break;
            case NewsPaperHeadline.FansWantYouSacked:
                // Lowers the user's board confidence by 1 each time this story is dismissed.
                DataManager.Instance.CurrentUser.AdjustBoardConfidenceInYou(-1f);
                break;
        }
    }
}
