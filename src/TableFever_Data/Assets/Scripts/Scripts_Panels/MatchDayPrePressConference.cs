/*
 * Runs a pre-match press conference. ShowPressConference picks one question type for today's
 * fixture, and BringIn then starts a timed state machine that Update advances every frame. The
 * question is chosen in priority order: first a playoff or GetMatchCount-of-one match, then a
 * question queued through SetPendingPreMatchQuestion, then calendar rules keyed to the month and
 * the fixture's position in it, and last a random pick among low-morale and low-confidence topics
 * that each have a four-week cooldown. The state machine types the intro, the question and a
 * closing line letter by letter, waits for one of three answer buttons, and then brings in the
 * active match panel. The answer handlers apply morale and confidence changes through
 * MoraleManager for the chosen type, so ShowPressConference must set conferenceType before the
 * panel is brought in.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All flow state lives in instance fields between frames. The nested enums at the end define both
/// the display steps and the question catalogue.
/// </summary>
public class MatchDayPrePressConference : BasePanel
{  
    /// <summary>
    /// Seconds of silence before the intro starts typing. OnClickThrough jumps timeInState straight
    /// to this value.
    /// </summary>
    private const float startDelay = .5f;
    /// <summary>
    /// Seconds per revealed character, so a 50-character line takes 0.8 s to type, about 62 letters
    /// per second.
    /// </summary>
    private const float timeToNextLetter = .016f;
    /// <summary>
    /// Seconds between the fully typed intro and the start of the question.
    /// </summary>
    private const float speechPauseDuration = .5f;
    /// <summary>
    /// Seconds the finished closing line stays up before the flow ends and the match panel is
    /// shown.
    /// </summary>
    private const float endDelay = .5f;
    /// <summary>
    /// Scales the ranges passed to UnityEngine.Random.Range. Range(1, 100) yields 1..99, so every
    /// "&lt;= 50" coin flip in this class picks its first branch in 50 of 99 cases.
    /// </summary>
    private const int multiplierForBetterRand = 100;

    /// <summary>
    /// Its talking animation is switched on while text types and off during pauses and while
    /// waiting for an answer.
    /// </summary>
    public Avatar managerAvatar;
    /// <summary>
    /// A single label is reused for the intro, the question and the closing text. Its own color is
    /// read every frame to paint the revealed part.
    /// </summary>
    public Text introText;
    /// <summary>
    /// Answer button labels are filled only on entering WaitForResponse and cleared at StartDelay.
    /// </summary>
    public Text positiveBtnText;
    public Text negativeBtnText;
    public Text neutralBrnText;
    /// <summary>
    /// Brought in once EndDelay expires. If it is unassigned, the flow simply stops at End.
    /// </summary>
    public ActiveMatch_Panel activeMatchPanel;
    /// <summary>
    /// These stay non-interactable until the question has fully typed, so no answer can be given
    /// mid-sentence.
    /// </summary>
    public Button[] responseBtns;
    /// <summary>
    /// ShowBtns toggles this opposite to the answer buttons.
    /// </summary>
    public GameObject skipThroughBtn;

    /// <summary>
    /// Current display step. UpdateDisplayedText branches on it every frame, and only SetState
    /// changes it.
    /// </summary>
    private ConferenceState state;
    /// <summary>
    /// Seconds spent in the current state. SetState resets it to zero, and OnClickThrough pushes it
    /// forward to skip ahead.
    /// </summary>
    private float timeInState;
    /// <summary>
    /// ShowPressConference sets this, and every text getter and answer handler reads it. BringIn
    /// does not reset it.
    /// </summary>
    private PreConferenceType conferenceType;
    /// <summary>
    /// Text being typed in the current state. Its length decides when typing ends.
    /// </summary>
    private string showText;
    /// <summary>
    /// The player's club, loaded in both ShowPressConference and BringIn. The intro text and the
    /// MoraleManager calls use it.
    /// </summary>
    private Club myClub;

    /// <summary>
    /// Queues a specific question for the next conference that does not qualify as a big game. The
    /// type is stored as an int on the current user. Only the SoldFirstStringPlayer question reads
    /// param back, as a player id.
    /// </summary>
    public static void SetPendingPreMatchQuestion(PreConferenceType question, int param=-1)
    {
        DataManager.Instance.CurrentUser.PendingPreMatchQuestion = (int)question;
        DataManager.Instance.CurrentUser.PendingPreMatchParam = param;
    }

    /// <summary>
    /// Only a manager-driven BringIn restarts the sequence. Any other call shows the panel and
    /// leaves the state machine where it is.
    /// </summary>
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            // myClub is reloaded here too, so the intro's club name reflects the club at the
            // moment the panel appears.
            myClub = GameController.Instance.GetMyClub();
            // StartDelay clears all labels and disables the answers before anything types.
            SetState(ConferenceState.StartDelay);
        }
    }

    /// <summary>
    /// Finds the zero-based position of today's fixture among the club's fixtures this month,
    /// ordered by date. It returns true with that index when a fixture's date equals today exactly;
    /// DateTime equality compares the time of day too. Otherwise fixtureNumber stays -1 and the
    /// result is false. Example: fixtures on the 3rd, 10th and 17th with today the 10th give
    /// fixtureNumber 1 and totalFixtures 3.
    /// </summary>
    public static bool GetFixtureNumberForMonth(Club club, out int fixtureNumber, out int totalFixtures)
    {
        DateTime currentDate = DateManager.GetDate();

        List<Fixture> fixtures = FixtureManager.GetFixturesForClubForMonth(club, currentDate.Month);
        totalFixtures = fixtures.Count;

        // -1 is the not-found value, and it matches none of the month rules in
        // ShowPressConference.
        fixtureNumber = -1;

        if (fixtures.Count > 0)
        {
            // Sorting by date makes the index follow the order of play, whatever order the
            // fixtures were returned in.
            fixtures.Sort((p1, p2) => p1._matchDate.CompareTo(p2._matchDate));

            for (int i = 0; i < fixtures.Count; i++)
            {
                if (fixtures[i]._matchDate.Equals(currentDate))
                {
                    fixtureNumber = i;
                    // Returns at the first match, so if two fixtures share today's date the
                    // earlier one in sorted order wins.
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Chooses today's question type and returns whether there is one. A chosen cooldown topic also
    /// gets the current week stamped into its "asked" field on the current user.
    /// </summary>
    public bool ShowPressConference()
    {
        // Reset first so a type left over from a previous match cannot carry over.
        conferenceType = PreConferenceType.None;

        Fixture fix = GameController.Instance.GetTodaysFixture();
        myClub = GameController.Instance.GetMyClub();

        // FIRST: league fixture of the season or playoff games will activate big game pre conference 
        if (CompetitionManager.GetMatchCount(fix._compID, fix._round) == 1 || fix._fixtureType == FixtureType.Playoffs)
        {
            // Picks one of two big-game wordings. Taking this branch skips the pending slot
            // entirely, so a queued question survives for a later match.
            if (UnityEngine.Random.Range(1, multiplierForBetterRand) <= 50)
                conferenceType = PreConferenceType.BigGame;
            else
                conferenceType = PreConferenceType.BigGame1;
        }

        else if (DataManager.Instance.CurrentUser.PendingPreMatchQuestion == (int)PreConferenceType.None)
        {
            // Only the position is used here. A day missing from this month's list leaves
            // fixtureNumber at -1, and then no month rule fires.
            GetFixtureNumberForMonth(myClub, out int fixtureNumber, out _);

            // fixtureNumber is zero-based, so "fixtureNumber == 1" means the month's second
            // fixture and "== 3" its fourth.
            DateTime today = DateManager.GetDate();

            //// month 1
            if (today.Month == 1 && fixtureNumber == 1 && myClub._financeController.GetRemainingTransferBudget(true) < 1000)
                conferenceType = PreConferenceType.FinancialIssues;

            //// month 2
            else if (today.Month == 2 && fixtureNumber == 1)
                conferenceType = PreConferenceType.General4;
            else if (today.Month == 2 && fixtureNumber == 3 && myClub.GetCurrentRank() > myClub.ExpectedRank)
                conferenceType = PreConferenceType.BehindExpectations;

            //// month 3
            else if (today.Month == 3 && fixtureNumber == 1)
                conferenceType = PreConferenceType.General1;

            //// month 9
            else if (today.Month == 9 && fixtureNumber == 1 && TransferMarket.GetNumPlayersBoughtByUsThisWindow() < 3)
                conferenceType = PreConferenceType.NoMajorAdditions;
            else if (today.Month == 9 && fixtureNumber == 1)
                conferenceType = PreConferenceType.General5;

            //// month 11
            else if (today.Month == 11 && fixtureNumber == 1)
            {
                // If neither rating test below holds, conferenceType stays None and the random
                // pick still runs.
                var manager = myClub.GetStaffMember(StaffType.Manager);

                // Compares the manager's Rating with GetClubRating. The lower-than case also
                // requires the current rank number to exceed ExpectedRank, while the higher-than
                // case does not.
                if (manager.Rating < myClub.GetClubRating() && myClub.GetCurrentRank() > myClub.ExpectedRank)
                    conferenceType = PreConferenceType.ManagerLowerThanSquad;
                else if (manager.Rating > myClub.GetClubRating())
                    conferenceType = PreConferenceType.ManagerHigherThanSquad;
            }

            //// month 12
            else if (today.Month == 12 && fixtureNumber == 1)
                conferenceType = PreConferenceType.ThoughtsOnManager;
            else if (today.Month == 12 && fixtureNumber == 3)
                conferenceType = PreConferenceType.General6;
        }
        else
        {
            // Consumes the queued question. The slot is reset to None straight away so the
            // question is asked once, while PendingPreMatchParam is left as it is.
            conferenceType = (PreConferenceType)DataManager.Instance.CurrentUser.PendingPreMatchQuestion;
            DataManager.Instance.CurrentUser.PendingPreMatchQuestion = (int)PreConferenceType.None;
        }

        if (conferenceType == PreConferenceType.None)
        {
            // Week number used by the cooldowns. A topic last asked in week w is eligible again
            // from week w + 4, and a stored 0 means never asked.
            int week = DateManager.GetWeek();

            var options = new List<int>();

            var players = myClub._squadController.GetPlayers();
            float averageMorale = 0;

            // Sums Morale over the squad so the mean can be compared with fixed thresholds.
            for (int i = 0; i < players.Count; ++i)
                averageMorale += players[i].Morale;

            // With an empty squad this float division gives NaN, every morale comparison is false,
            // and neither morale topic is offered.
            averageMorale /= players.Count;

            // Each check pairs a threshold with its own cooldown field. The morale thresholds
            // nest, so a mean of 30 makes both LowPlayerMorale1 (below 50) and LowPlayerMorale2
            // (below 35) eligible.
            if (averageMorale < 50 && (DataManager.Instance.CurrentUser.PreMatchLowPlayerMorale1Asked == 0 || DataManager.Instance.CurrentUser.PreMatchLowPlayerMorale1Asked + 4 <= week))
                options.Add((int)PreConferenceType.LowPlayerMorale1);

            if (averageMorale < 35 && (DataManager.Instance.CurrentUser.PreMatchLowPlayerMorale2Asked == 0 || DataManager.Instance.CurrentUser.PreMatchLowPlayerMorale2Asked + 4 <= week))
                options.Add((int)PreConferenceType.LowPlayerMorale2);

            // Board confidence in the manager below 40 offers BoardConfInManager2, and below 25 it
            // also offers BoardConfInManager1.
            if (DataManager.Instance.CurrentUser.BoardConfidenceInManager < 40 && (DataManager.Instance.CurrentUser.PreMatchBoardConfInManager2Asked == 0 || DataManager.Instance.CurrentUser.PreMatchBoardConfInManager2Asked + 4 <= week))
                options.Add((int)PreConferenceType.BoardConfInManager2);

            if (DataManager.Instance.CurrentUser.BoardConfidenceInManager < 25 && (DataManager.Instance.CurrentUser.PreMatchBoardConfInManager1Asked == 0 || DataManager.Instance.CurrentUser.PreMatchBoardConfInManager1Asked + 4 <= week))
                options.Add((int)PreConferenceType.BoardConfInManager1);

            // Fans' confidence in you and the board's confidence in you each use a single
            // threshold, 30 and 28.
            if (DataManager.Instance.CurrentUser.FansConfidenceInYou < 30 && (DataManager.Instance.CurrentUser.PreMatchFansConfInYouAsked == 0 || DataManager.Instance.CurrentUser.PreMatchFansConfInYouAsked + 4 <= week))
                options.Add((int)PreConferenceType.FansConfInYou);

            if (DataManager.Instance.CurrentUser.BoardConfidenceInYou < 28 && (DataManager.Instance.CurrentUser.PreMatchBoardConfAsked == 0 || DataManager.Instance.CurrentUser.PreMatchBoardConfAsked + 4 <= week))
                options.Add((int)PreConferenceType.BoardConf);

            // Fan confidence in the manager nests like the board checks: below 40 one topic, below
            // 25 both.
            if (DataManager.Instance.CurrentUser.FansConfidenceInManager < 40 && (DataManager.Instance.CurrentUser.PreMatchFansConfInManager1Asked == 0 || DataManager.Instance.CurrentUser.PreMatchFansConfInManager1Asked + 4 <= week))
                options.Add((int)PreConferenceType.FansConfInManager1);

            if (DataManager.Instance.CurrentUser.FansConfidenceInManager < 25 && (DataManager.Instance.CurrentUser.PreMatchFansConfInManager2Asked == 0 || DataManager.Instance.CurrentUser.PreMatchFansConfInManager2Asked + 4 <= week))
                options.Add((int)PreConferenceType.FansConfInManager2);

            int rnd;
            // With fewer than ten options the draw is 0..999, which the division turns into 0..9.
            // Each eligible topic therefore has a 10% chance, and the remaining share means no
            // conference. Example: three options give a pick for rnd 0, 1 or 2, 30% overall, while
            // rnd 5 picks nothing.
            if (options.Count < 10)
                rnd = UnityEngine.Random.Range(0, 1000);
            else
                rnd = UnityEngine.Random.Range(0, options.Count * multiplierForBetterRand);

            rnd /= multiplierForBetterRand;

            // An index past the list leaves conferenceType at None, so the method returns false.
            if (rnd < options.Count)
                conferenceType = (PreConferenceType)options[rnd];
        }

        // Stamps the current week on the chosen topic, whether it came from the random pick or the
        // pending slot, which restarts its four-week cooldown. In this method ManagerMorale is
        // only reached through the pending slot, and it has no cooldown check above.
        if (conferenceType == PreConferenceType.LowPlayerMorale1)
            DataManager.Instance.CurrentUser.PreMatchLowPlayerMorale1Asked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.LowPlayerMorale2)
            DataManager.Instance.CurrentUser.PreMatchLowPlayerMorale2Asked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.BoardConfInManager2)
            DataManager.Instance.CurrentUser.PreMatchBoardConfInManager2Asked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.BoardConfInManager1)
            DataManager.Instance.CurrentUser.PreMatchBoardConfInManager1Asked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.FansConfInYou)
            DataManager.Instance.CurrentUser.PreMatchFansConfInYouAsked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.BoardConf)
            DataManager.Instance.CurrentUser.PreMatchBoardConfAsked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.FansConfInManager1)
            DataManager.Instance.CurrentUser.PreMatchFansConfInManager1Asked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.FansConfInManager2)
            DataManager.Instance.CurrentUser.PreMatchFansConfInManager2Asked = DateManager.GetWeek();
        else if (conferenceType == PreConferenceType.ManagerMorale)
            DataManager.Instance.CurrentUser.PreMatchManagerMoraleQuestioned = DateManager.GetWeek();

        // True tells the caller there is a question to ask. False means no conference for this
        // match.
        return conferenceType != PreConferenceType.None;
    }

    /// <summary>
    /// Two intro wordings, split 50 to 49 over 99 draws. The second is formatted with the user's
    /// first and last name and the club name, so myClub must be set.
    /// </summary>
    private string GetIntroText()
    {
        int rnd = UnityEngine.Random.Range(1, multiplierForBetterRand);
        if (rnd <= 50)
            return Utils.StringFormat(ScriptLocalization.Get("PressConfIntro1"));
        else
            return Utils.StringFormat(ScriptLocalization.Get("PressConfIntro2"), DataManager.Instance.CurrentUser._firstName, DataManager.Instance.CurrentUser._lastName, myClub.ClubName);
    }

    public override void Update()
    {
        // The timer advances before the state logic, so thresholds are compared against a time
        // that includes this frame.
        timeInState += Time.deltaTime;

        UpdateDisplayedText();
    }

    /// <summary>
    /// Per-frame step of the state machine. Delay states wait for their timer, and typing states
    /// reveal showText one letter per timeToNextLetter and move on once it is fully shown.
    /// WaitForResponse and End have no case and just idle.
    /// </summary>
    private void UpdateDisplayedText()
    {
        switch (state)
        {
            case ConferenceState.StartDelay:
                // The strict ">" means a skip that sets timeInState exactly to startDelay still
                // needs one more frame of deltaTime.
                if (timeInState > startDelay)
                    SetState(ConferenceState.Intro);
                break;
            case ConferenceState.Intro:
                {
                    // Letters due so far, for example 0.4 s / 0.016 s = 25 letters. The count is
                    // clamped to the text length so Substring stays in range.
                    float count = timeInState / timeToNextLetter;
                    int length = showText.Length;
                    if (count > length)
                        count = length;

                    // Once all letters are shown the state moves on. This transition leaves
                    // showText unchanged, so the line drawn below is complete. An empty showText
                    // moves on in its first frame.
                    if (length - (int)count == 0)
                        SetState(ConferenceState.IntroPause);

                    // The revealed part is drawn in the label's own color and the rest inside a
                    // fully transparent color tag. The hidden letters still take up their space,
                    // so line wrapping does not shift as letters appear.
                    introText.text = "<color=#" + Utils.ColorToHex(introText.color) + ">" + showText.Substring(0, (int)count)
                        + "</color><color=#00000000>" + showText.Substring((int)count, showText.Length - (int)count) + "</color>";
                }
                break;
            case ConferenceState.IntroPause:
                if (timeInState > speechPauseDuration)
                    SetState(ConferenceState.Question);
                break;
            case ConferenceState.Question:
                {
                    // Same typing as the intro. Reaching the end enables the answers through
                    // WaitForResponse. An empty question, which SetState makes from a null text,
                    // finishes typing at once.
                    float count = timeInState / timeToNextLetter;
                    int length = showText.Length;
                    if (count > length)
                        count = length;

                    if (length - (int)count == 0)
                        SetState(ConferenceState.WaitForResponse);

                    introText.text = "<color=#" + Utils.ColorToHex(introText.color) + ">" + showText.Substring(0, (int)count)
                        + "</color><color=#00000000>" + showText.Substring((int)count, showText.Length - (int)count) + "</color>";
                }
                break;
            case ConferenceState.Finish:
                {
                    // Types the closing line. The answer buttons stay disabled because
                    // ShowBtns(false) ran on entering Finish.
                    float count = timeInState / timeToNextLetter;
                    int length = showText.Length;
                    if (count > length)
                        count = length;

                    if (length - (int)count == 0)
                        SetState(ConferenceState.EndDelay);

                    introText.text = "<color=#" + Utils.ColorToHex(introText.color) + ">" + showText.Substring(0, (int)count)
                        + "</color><color=#00000000>" + showText.Substring((int)count, showText.Length - (int)count) + "</color>";
                }
                break;
            case ConferenceState.EndDelay:
                // After the closing line has stood for endDelay, the flow ends and the match panel
                // is brought in. End has no case here, so later Updates only advance the timer.
                if (timeInState > endDelay)
                {
                    SetState(ConferenceState.End);

                    if (activeMatchPanel != null)
                        activeMatchPanel.BringIn();
                }
                break;
        }
    }

    /// <summary>
    /// Runs the entry actions of newState, then records the new state with a zeroed timer. Because
    /// state is assigned after the switch, the entry code still sees the old state, and every
    /// transition, including into End, restarts timeInState.
    /// </summary>
    private void SetState(ConferenceState newState)
    {
        switch (newState)
        {
            case ConferenceState.StartDelay:
                // Resets everything a previous conference left behind: a silent avatar, empty
                // labels and disabled answers.
                managerAvatar.Speak(false);

                positiveBtnText.text = "";
                negativeBtnText.text = "";
                neutralBrnText.text = "";

                introText.text = "";

                ShowBtns(false);

                break;
            case ConferenceState.Intro:
                // The intro wording is drawn anew on each entry into this state.
                showText = GetIntroText();
                StartAnim();

                break;
            case ConferenceState.IntroPause:
                StopAnim();

                break;
            case ConferenceState.Question:
                // The label is cleared so the question starts typing on an empty field instead of
                // behind the intro.
                StartAnim();

                // The ?? string.Empty fallback keeps Length and Substring usable when no question
                // text exists.
                showText = GetQuestionText() ?? string.Empty;
                introText.text = "";

                break;
            case ConferenceState.WaitForResponse:
                // Button texts are fetched only now, once the question has finished typing.
                positiveBtnText.text = GetPositiveBtnText();
                negativeBtnText.text = GetNegativeBtnText();
                neutralBrnText.text = GetNeutralBtnText();
                ShowBtns(true);
                StopAnim();

                break;
            case ConferenceState.Finish:
                // Disabling the buttons first prevents a second answer during the closing line.
                ShowBtns(false);

                introText.text = "";

                showText = GetFinishText();

                StartAnim();
                break;
            case ConferenceState.EndDelay:
                // End needs no entry action; only the state and the timer change.
                StopAnim();

                break;
        }

        state = newState;
        timeInState = 0;
    }

    private void StartAnim()
    {
        managerAvatar.Speak(true);
    }

    private void StopAnim()
    {
        managerAvatar.Speak(false);
    }

    /// <summary>
    /// Toggles the answer buttons and the skip button in opposite directions, so skipping is
    /// offered exactly while answering is not.
    /// </summary>
    private void ShowBtns(bool show)
    {
        // A null or empty array is tolerated, and then only the skip button's visibility changes.
        if ((responseBtns != null) && (responseBtns.Length > 0))
            for (int i = 0; i < responseBtns.Length; ++i)
                responseBtns[i].interactable = show;

        if (skipThroughBtn != null)
            skipThroughBtn.gameObject.SetActive(!show);
    }

    /// <summary>
    /// Returns the localized question for conferenceType, with the manager's name inserted for
    /// manager-related types. It returns null for None or an unlisted type, and for
    /// SoldFirstStringPlayer when no player matches the id in PendingPreMatchParam.
    /// </summary>
    private string GetQuestionText()
    {
        switch (conferenceType)
        {
            case PreConferenceType.ThoughtsOnManager:
                var m = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfThoughtsOnManagerQtn"), m.Name);
            case PreConferenceType.General1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral1Qtn"));
            case PreConferenceType.General2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral2Qtn"));
            case PreConferenceType.General3:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral3Qtn"));
            case PreConferenceType.General4:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral4Qtn"));
            case PreConferenceType.General5:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral5Qtn"));
            case PreConferenceType.General6:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral6Qtn"));
            case PreConferenceType.ManagerLowerThanSquad:
                var m2 = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerLowerThanSquadQtn"), m2.Name);
            case PreConferenceType.ManagerHigherThanSquad:
                var m3 = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerHigherThanSquadQtn"), m3.Name);
            case PreConferenceType.FinancialIssues:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFinancialIssuesQtn"));
            case PreConferenceType.LowPlayerMorale1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfLowPlayerMorale1Qtn"));
            case PreConferenceType.LowPlayerMorale2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfLowPlayerMorale2Qtn"));
            case PreConferenceType.Points1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints1Qtn"));
            case PreConferenceType.Points2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints2Qtn"));
            case PreConferenceType.Points3:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints3Qtn"));
            case PreConferenceType.BoardConfInManager1:
                var m4 = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfInManager1Qtn"), m4.Name);
            case PreConferenceType.BoardConfInManager2:
                var m5 = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfInManager2Qtn"), m5.Name);
            case PreConferenceType.FansConfInYou:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInYouQtn"));
            case PreConferenceType.BoardConf:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfQtn"));
            case PreConferenceType.BehindExpectations:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBehindExpectationsQtn"));
            case PreConferenceType.ManagerMorale:
                var m6 = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerMoraleQtn"), m6.Name);
            case PreConferenceType.FansConfInManager1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInManager1Qtn"));
            case PreConferenceType.FansConfInManager2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInManager2Qtn"));
            case PreConferenceType.ManagerNoConfidence1:
                var m7 = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerNoConfidence1Qtn"), m7.Name);
            case PreConferenceType.ManagerNoConfidence2:
                var m8 = myClub.GetStaffMember(StaffType.Manager);
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerNoConfidence2Qtn"), m8.Name);
            case PreConferenceType.BigGame:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBigGameQtn"));
            case PreConferenceType.BigGame1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBigGame1Qtn"));
            case PreConferenceType.SoldFirstStringPlayer:
                {
                    // A linear search over all players for the id queued through
                    // SetPendingPreMatchQuestion's param.
                    var p = DataManager.Instance.Players.Where(q => q._pID == DataManager.Instance.CurrentUser.PendingPreMatchParam).FirstOrDefault();
                    if (p != null)
                        return Utils.StringFormat(ScriptLocalization.Get("PressConfSoldFirstStringPlayerQtn"), p.PlayerName);
                }
                break;
            case PreConferenceType.NoMajorAdditions:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfNoMajorAdditionsQtn"));
            case PreConferenceType.ManagerChange:
                return Utils.StringFormat(ScriptLocalization.Get("PressManagerChangeQtn"));
            default:
                return null;
        }

        return null;
    }

    /// <summary>
    /// Localized text for the positive answer button. Each case uses the question's key with a Pos
    /// suffix, and None or an unlisted type returns null.
    /// </summary>
    private string GetPositiveBtnText()
    {
        switch (conferenceType)
        {
            case PreConferenceType.ThoughtsOnManager:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfThoughtsOnManagerPos"));
            case PreConferenceType.General1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral1Pos"));
            case PreConferenceType.General2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral2Pos"));
            case PreConferenceType.General3:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral3Pos"));
            case PreConferenceType.General4:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral4Pos"));
            case PreConferenceType.General5:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral5Pos"));
            case PreConferenceType.General6:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral6Pos"));
            case PreConferenceType.ManagerLowerThanSquad:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerLowerThanSquadPos"));
            case PreConferenceType.ManagerHigherThanSquad:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerHigherThanSquadPos"));
            case PreConferenceType.FinancialIssues:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFinancialIssuesPos"));
            case PreConferenceType.LowPlayerMorale1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfLowPlayerMorale1Pos"));
            case PreConferenceType.LowPlayerMorale2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfLowPlayerMorale2Pos"));
            case PreConferenceType.Points1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints1Pos"));
            case PreConferenceType.Points2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints2Pos"));
            case PreConferenceType.Points3:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints3Pos"));
            case PreConferenceType.BoardConfInManager1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfInManager1Pos"));
            case PreConferenceType.BoardConfInManager2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfInManager2Pos"));
            case PreConferenceType.FansConfInYou:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInYouPos"));
            case PreConferenceType.BoardConf:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfPos"));
            case PreConferenceType.BehindExpectations:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBehindExpectationsPos"));
            case PreConferenceType.ManagerMorale:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerMoralePos"));
            case PreConferenceType.FansConfInManager1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInManager1Pos"));
            case PreConferenceType.FansConfInManager2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInManager2Pos"));
            case PreConferenceType.ManagerNoConfidence1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerNoConfidence1Pos"));
            case PreConferenceType.ManagerNoConfidence2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerNoConfidence2Pos"));
            case PreConferenceType.BigGame:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBigGamePos"));
            case PreConferenceType.BigGame1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBigGame1Pos"));
            case PreConferenceType.SoldFirstStringPlayer:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfSoldFirstStringPlayerPos"));
            case PreConferenceType.NoMajorAdditions:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfNoMajorAdditionsPos"));
            case PreConferenceType.ManagerChange:
                return Utils.StringFormat(ScriptLocalization.Get("PressManagerChangePos"));
            default:
                return null;
        }
    }

    /// <summary>
    /// Negative-answer counterpart of GetPositiveBtnText, using the keys with a Neg suffix.
    /// </summary>
    private string GetNegativeBtnText()
    {
        switch (conferenceType)
        {
            case PreConferenceType.ThoughtsOnManager:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfThoughtsOnManagerNeg"));
            case PreConferenceType.General1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral1Neg"));
            case PreConferenceType.General2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral2Neg"));
            case PreConferenceType.General3:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral3Neg"));
            case PreConferenceType.General4:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral4Neg"));
            case PreConferenceType.General5:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral5Neg"));
            case PreConferenceType.General6:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfGeneral6Neg"));
            case PreConferenceType.ManagerLowerThanSquad:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerLowerThanSquadNeg"));
            case PreConferenceType.ManagerHigherThanSquad:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerHigherThanSquadNeg"));
            case PreConferenceType.FinancialIssues:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFinancialIssuesNeg"));
            case PreConferenceType.LowPlayerMorale1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfLowPlayerMorale1Neg"));
            case PreConferenceType.LowPlayerMorale2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfLowPlayerMorale2Neg"));
            case PreConferenceType.Points1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints1Neg"));
            case PreConferenceType.Points2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints2Neg"));
            case PreConferenceType.Points3:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfPoints3Neg"));
            case PreConferenceType.BoardConfInManager1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfInManager1Neg"));
            case PreConferenceType.BoardConfInManager2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfInManager2Neg"));
            case PreConferenceType.FansConfInYou:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInYouNeg"));
            case PreConferenceType.BoardConf:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBoardConfNeg"));
            case PreConferenceType.BehindExpectations:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBehindExpectationsNeg"));
            case PreConferenceType.ManagerMorale:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerMoraleNeg"));
            case PreConferenceType.FansConfInManager1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInManager1Neg"));
            case PreConferenceType.FansConfInManager2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfFansConfInManager2Neg"));
            case PreConferenceType.ManagerNoConfidence1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerNoConfidence1Neg"));
            case PreConferenceType.ManagerNoConfidence2:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfManagerNoConfidence2Neg"));
            case PreConferenceType.BigGame:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBigGameNeg"));
            case PreConferenceType.BigGame1:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfBigGame1Neg"));
            case PreConferenceType.SoldFirstStringPlayer:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfSoldFirstStringPlayerNeg"));
            case PreConferenceType.NoMajorAdditions:
                return Utils.StringFormat(ScriptLocalization.Get("PressConfNoMajorAdditionsNeg"));
            case PreConferenceType.ManagerChange:
                return Utils.StringFormat(ScriptLocalization.Get("PressManagerChangeNeg"));
            default:
                return null;
        }
    }

    private string GetNeutralBtnText()
    {
        // The neutral answer uses one key for every type and is not passed through
        // Utils.StringFormat.
        return ScriptLocalization.Get("PressConfNeutral");
    }

    /// <summary>
    /// Picks one of two closing lines on the same 50-in-99 flip. Only the first inserts the user's
    /// first name.
    /// </summary>
    private string GetFinishText()
    {
        int rnd = UnityEngine.Random.Range(1, multiplierForBetterRand);
        var club = GameController.Instance.GetMyClub();

        if (rnd <= 50)
            return Utils.StringFormat(ScriptLocalization.Get("PressConfOutro1"), DataManager.Instance.CurrentUser._firstName);
        else
            return Utils.StringFormat(ScriptLocalization.Get("PressConfOutro2"));
    }

    /// <summary>
    /// Shared end of all three answer handlers; it starts typing the closing line.
    /// </summary>
    private void ShowFinish()
    {
        SetState(ConferenceState.Finish);
    }

    /// <summary>
    /// Skip handler. It moves timeInState to the end of the current delay or typing, so the next
    /// Update finishes that step. WaitForResponse, EndDelay and End are not affected.
    /// </summary>
    public void OnClickThrough()
    {
        switch (state)
        {
            case ConferenceState.StartDelay:
                timeInState = startDelay;

                break;
            case ConferenceState.Intro:
            case ConferenceState.Question:
            case ConferenceState.Finish:
                // One letter beyond the text length makes count exceed the length despite float
                // rounding. For example, 40 letters give 41 × 0.016 = 0.656 s, and the full line
                // shows on the next frame.
                timeInState = (showText.Length + 1) * timeToNextLetter;
                break;
            case ConferenceState.IntroPause:
                timeInState = speechPauseDuration;

                break;
        }
    }

    /// <summary>
    /// Applies the positive answer's effects for conferenceType, then starts the closing line. The
    /// amounts are percentages passed to MoraleManager, mostly +2 or +5, on the manager, all staff,
    /// all players, or the board's or fans' confidence in you. Types with no case here only get the
    /// closing line.
    /// </summary>
    public void OnPositiveResponse()
    {
        switch (conferenceType)
        {
            case PreConferenceType.ThoughtsOnManager:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                break;
            case PreConferenceType.General2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.General3:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.General4:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.General5:
                MoraleManager.AdjustAllStaffMoraleByPercentage(myClub, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.General6:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.ManagerLowerThanSquad:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                break;
            case PreConferenceType.ManagerHigherThanSquad:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.FinancialIssues:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(2);
                break;
            case PreConferenceType.LowPlayerMorale1:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.LowPlayerMorale2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.Points1:
            case PreConferenceType.Points3:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.Points2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.BoardConfInManager1:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 5);
                break;
            case PreConferenceType.BoardConfInManager2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 5);
                break;
            case PreConferenceType.FansConfInYou:
                MoraleManager.AdjustFansConfidenceInYouByPercentage(5);
                break;
            case PreConferenceType.BoardConf:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(5);
                break;
            case PreConferenceType.BehindExpectations:
                MoraleManager.AdjustAllStaffMoraleByPercentage(myClub, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.ManagerMorale:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                break;
            case PreConferenceType.FansConfInManager1:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(-2);
                break;
            case PreConferenceType.FansConfInManager2:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(-5);
                break;
            case PreConferenceType.ManagerNoConfidence1:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                break;
            case PreConferenceType.ManagerNoConfidence2:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(2);
                break;
            // Both big-game wordings give the largest combined boost, +5 to all staff and all
            // players.
            case PreConferenceType.BigGame:
            case PreConferenceType.BigGame1:
                MoraleManager.AdjustAllStaffMoraleByPercentage(myClub, 5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 5);
                break;
            case PreConferenceType.SoldFirstStringPlayer:
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 5);
                break;
            case PreConferenceType.NoMajorAdditions:
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 5);
                break;
            case PreConferenceType.ManagerChange:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
        }

        ShowFinish();
    }

    /// <summary>
    /// Applies the negative answer's effects, mostly -2 or -5 on the same targets as the positive
    /// case, then starts the closing line. Types with no case change nothing.
    /// </summary>
    public void OnNegativeResponse()
    {
        switch (conferenceType)
        {
            case PreConferenceType.ThoughtsOnManager:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                break;
            case PreConferenceType.General2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -2);
                break;
            case PreConferenceType.General3:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            case PreConferenceType.General4:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            case PreConferenceType.General5:
                MoraleManager.AdjustAllStaffMoraleByPercentage(myClub, -5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            case PreConferenceType.General6:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -2);
                break;
            case PreConferenceType.ManagerLowerThanSquad:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                break;
            case PreConferenceType.ManagerHigherThanSquad:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.FinancialIssues:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(-5);
                break;
            case PreConferenceType.LowPlayerMorale1:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            case PreConferenceType.LowPlayerMorale2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -2);
                break;
            case PreConferenceType.Points1:
            case PreConferenceType.Points3:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            case PreConferenceType.Points2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            case PreConferenceType.BoardConfInManager1:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -2);
                break;
            case PreConferenceType.BoardConfInManager2:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                break;
            case PreConferenceType.FansConfInYou:
                MoraleManager.AdjustFansConfidenceInYouByPercentage(-5);
                break;
            case PreConferenceType.BoardConf:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(-5);
                break;
            case PreConferenceType.BehindExpectations:
                MoraleManager.AdjustAllStaffMoraleByPercentage(myClub, -5);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            case PreConferenceType.ManagerMorale:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                break;
            case PreConferenceType.FansConfInManager1:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(2);
                break;
            case PreConferenceType.FansConfInManager2:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(5);
                break;
            case PreConferenceType.ManagerNoConfidence1:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                break;
            case PreConferenceType.ManagerNoConfidence2:
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(-5);
                break;
            // Both big-game answers raise morale; the negative one just raises it by less, +2
            // instead of +5.
            case PreConferenceType.BigGame:
            case PreConferenceType.BigGame1:
                MoraleManager.AdjustAllStaffMoraleByPercentage(myClub, 2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, 2);
                break;
            case PreConferenceType.SoldFirstStringPlayer:
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                break;
            // The broadest negative answer here: players' morale and both the board's and the
            // fans' confidence in you each drop by 5.
            case PreConferenceType.NoMajorAdditions:
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -5);
                MoraleManager.AdjustBoardConfidenceInYouByPercentage(-5);
                MoraleManager.AdjustFansConfidenceInYouByPercentage(-5);
                break;
            case PreConferenceType.ManagerChange:
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -2);
                MoraleManager.AdjustAllPlayersMoraleByPrecentage(myClub, -2);
                break;
        }

        ShowFinish();
    }

    public void OnNeutralResponse()
    {
        // The neutral answer changes no value and goes straight to the closing line.
        ShowFinish();
    }

    /// <summary>
    /// Display steps in the order the flow walks them. End is terminal and has no per-frame case.
    /// </summary>
    public enum ConferenceState
    {
        StartDelay = 0,
        Intro = 1,
        IntroPause = 2,
        Question = 3,
        WaitForResponse = 4,
        Finish = 5,
        EndDelay = 6,
        End = 7,
    }

    /// <summary>
    /// Question catalogue. Values are stored as ints in CurrentUser.PendingPreMatchQuestion and
    /// cast back, so renumbering changes what an already stored value means. None (0) marks both an
    /// empty slot and "no conference".
    /// </summary>
    public enum PreConferenceType
    {
        None = 0,
        ThoughtsOnManager = 1,
        General1 = 2,
        General2 = 3,
        General3 = 4,
        General4 = 5,
        General5 = 6,
        General6 = 7,
        ManagerLowerThanSquad = 8,
        ManagerHigherThanSquad = 9,
        FinancialIssues = 10,
        LowPlayerMorale1 = 11,
        LowPlayerMorale2 = 12,
        Points1 = 13,
        Points2 = 14,
        Points3 = 15,
        BoardConfInManager1 = 16,
        BoardConfInManager2 = 17,
        FansConfInYou = 18,
        BoardConf = 19,
        BehindExpectations = 20,
        ManagerMorale = 21,
        FansConfInManager1 = 22,
        FansConfInManager2 = 23,
        ManagerNoConfidence1 = 24,
        ManagerNoConfidence2 = 25,
        BigGame = 26,
        BigGame1 = 27,
        SoldFirstStringPlayer = 28,
        NoMajorAdditions = 29,
        ManagerChange = 30,
    }
}
