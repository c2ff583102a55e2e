/*
 * Turns match engine events into a single line of localized commentary on a UI panel, coloured for
 * the club involved, and drives a commentator avatar that speaks while text is showing. Each event
 * handler draws a random template for its event and fills it with player, club or manager names.
 * It then hands the text to AddCommentary, which shows it at once through ShowCommentary or queues
 * it with a delay that Update counts down every frame. Game plan changes wait in two per-club
 * slots until nothing is queued and the panel is idle. Quiet-spell lines are built from squad
 * statistics at fixed match tick marks. PanelBringIn attaches the handlers and resets per-match
 * state, PanelDismiss detaches them, and after a skip is signalled every display path discards its
 * line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// All visible output goes through ShowCommentary, which sets the text, both colours and the
/// avatar's speaking state together, so those four never disagree about the current line.
/// </summary>
public class CommentaryManager : MatchDisplayPanel
{
    /// <summary>
    /// Label holding the current line; whether its text is empty is how Update,
    /// CanPostMiscCommentary and the game plan path decide the panel is idle, and it is read
    /// without a null check.
    /// </summary>
    public Text commentary;
    /// <summary>
    /// Backing image recoloured with each line: the club's second colour, or white for a neutral
    /// line.
    /// </summary>
    public Image background;
    /// <summary>
    /// Commentator avatar; ShowCommentary tells it to speak for any non-empty line and to stop when
    /// the panel is blanked.
    /// </summary>
    public Avatar commentator;
    /// <summary>
    /// Optional pitch view; when it is null SetupAdditionallCommentary skips the area-of-play lines
    /// and relies on possession and its fallback pool.
    /// </summary>
    public MatchDisplayPanel_Pitch pitchDisplay;


    /// <summary>
    /// Lines waiting for their delay, in the order they were added; Update removes each one once
    /// shown, and while the list holds anything game plan lines are held back.
    /// </summary>
    private List<UpcomingCommentary> upcomingCommentary = new List<UpcomingCommentary>();
    /// <summary>
    /// Value type, so an entry read from the list is a copy and Update has to write it back for a
    /// reduced delay to stick.
    /// </summary>
    private struct UpcomingCommentary
    {
        /// <summary>
        /// Seconds left before the line is due; zero or less means it is offered on the next Update
        /// pass.
        /// </summary>
        public float delay;
        /// <summary>
        /// Club whose colours the line uses; null gives the neutral grey-on-white style.
        /// </summary>
        public Club club;
        /// <summary>
        /// Already formatted, localized text; an empty string blanks the panel when shown.
        /// </summary>
        public string commentary;
    }

    /// <summary>
    /// Latest pending game plan line for one club, kept apart from the delay queue so it only
    /// appears in a quiet moment.
    /// </summary>
    private struct GamePlanCommentary
    {
        /// <summary>
        /// Club that owns this slot; once set it keeps the slot for the rest of the match, even
        /// after its text is shown, until PanelBringIn clears it.
        /// </summary>
        public Club club;
        /// <summary>
        /// Pending text, set back to empty once shown so the same line is not shown twice; a newer
        /// plan change for the same club overwrites text not yet shown.
        /// </summary>
        public string commentary;
    }

    /// <summary>
    /// Two slots, one per side; AddGamePlanCommentary fills the slot the club already owns or the
    /// first free one, and a line from a club that finds both slots owned by other clubs is
    /// dropped.
    /// </summary>
    private GamePlanCommentary[] gamePlanCommentary = { new GamePlanCommentary(), new GamePlanCommentary() };

    /// <summary>
    /// Lead-in delay, in seconds, for the line of a shot taken from a corner; ShotMade is its only
    /// user.
    /// </summary>
    private const float minMessageTime = 0.75f;
    /// <summary>
    /// Seconds since ShowCommentary last ran, blanking included; Update blanks text once it reaches
    /// one second, and the quiet-spell and game plan checks read it to keep lines from crowding.
    /// </summary>
    private float timeSinceLastCommentary;

    /// <summary>
    /// Delay, in seconds, for the line that reports a shot's result (a miss or a keeper save);
    /// ShotMade sets it for each shot and KeeperSave reads whatever value was set last.
    /// </summary>
    private float shotResultDelay;

    /// <summary>
    /// Match tick marks, in ascending order, at which a quiet-spell line may be added; each mark
    /// stays open for 50 ticks and is used at most once until KickOff or PanelBringIn resets the
    /// index. The skip loop in SetupAdditionallCommentary relies on the ascending order.
    /// </summary>
    private int[] quietCommentaryTimes = { 100, 250, 400, 500, 650 };

    //store last possible crossed from player for shot commentary
    private Player lastCrosser;
    /// <summary>
    /// Set by SkipMatch; while true AddCommentary drops every line and ShowCommentary reports
    /// success without touching the panel, so queued and pending lines drain silently. Only
    /// PanelBringIn clears it.
    /// </summary>
    private bool skipMatch;

    /// <summary>
    /// Attaches every engine event this panel reacts to and resets per-match state. Each += here
    /// has a matching -= in PanelDismiss; calling this twice without a dismiss in between attaches
    /// each handler twice, and every line would then be produced twice.
    /// </summary>
    public override void PanelBringIn()
    {
        // The quiet-commentary event feeds the statistic-based lines; every other event maps to
        // the handler that builds the line for it.
        engine.ShotMade_Event           += ShotMade;
        engine.GoalScored_Event         += GoalScored;
        engine.FoulEvent                += FoulEvent;
        engine.Kickoff_Event            += KickOff;
        engine.CornerTaken_Event        += CornerTaken;
        engine.GamePlan_Event           += GamePlanChanged;
        engine.KeeperSave_Event         += KeeperSave;
        engine.Cross_Event              += CrossMade;
        engine.EndOfHalf_Event          += EndOfHalf;
        engine.EndOfMatch_Event         += EndOfMatch;
        engine.QuietCommentaryEvent     += SetupAdditionallCommentary;
        engine.SkipMatch_Event          += SkipMatch;

        // Start from a blank, neutral panel with the avatar silent; this also zeroes
        // timeSinceLastCommentary.
        ShowCommentary(string.Empty, null);

        // Free both game plan slots so the clubs of this match can claim them in the order their
        // first plan changes arrive.
        for(int i=0; i<gamePlanCommentary.Length; i++)
        {
            gamePlanCommentary[i].club = null;
            gamePlanCommentary[i].commentary = string.Empty;
        }

        // Forget the crosser, the skip flag and the quiet-spell progress left from a previous
        // match.
        lastCrosser = null;
        skipMatch = false;
        nextQuietCommentaryIdx = 0;
    }

    /// <summary>
    /// Detaches exactly the twelve handlers PanelBringIn attached; any left attached would keep
    /// building lines for this panel after it is dismissed.
    /// </summary>
    public override void PanelDismiss()
    {
        engine.ShotMade_Event           -= ShotMade;
        engine.GoalScored_Event         -= GoalScored;
        engine.FoulEvent                -= FoulEvent;
        engine.Kickoff_Event            -= KickOff;
        engine.CornerTaken_Event        -= CornerTaken;
        engine.GamePlan_Event           -= GamePlanChanged;
        engine.KeeperSave_Event         -= KeeperSave;
        engine.Cross_Event              -= CrossMade;
        engine.EndOfHalf_Event          -= EndOfHalf;
        engine.EndOfMatch_Event         -= EndOfMatch;
        engine.QuietCommentaryEvent     -= SetupAdditionallCommentary;
        engine.SkipMatch_Event          -= SkipMatch;
    }

    /// <summary>
    /// Runs every frame in three steps: blank stale text, count down and release queued lines, then
    /// let a pending game plan line through if nothing else is waiting.
    /// </summary>
    void Update()
    {
        // ShowCommentary zeroes this on every call, so a line shown at time t is blanked on the
        // first frame at or after t + 1 s.
        timeSinceLastCommentary += Time.deltaTime;
        // Blanking goes through ShowCommentary, which zeroes the timer again, so an already empty
        // panel is not re-blanked every frame.
        if(commentary.text != string.Empty && commentary.text.Length > 0 && timeSinceLastCommentary >= 1.0f)
        {
            ShowCommentary(string.Empty, null);
        }

        //if there is any upcoming commentary to be shown
        if (upcomingCommentary != null)
        {
            //run through each item of commentary
            for (int i = upcomingCommentary.Count - 1; i >= 0; --i)
            {
                // Walking the list backward keeps RemoveAt from shifting entries not yet visited.
                // When several lines fall due in the same frame, each one overwrites the panel in
                // turn, so the entry nearest the front of the list, the earliest added, is the one
                // left visible.
                UpcomingCommentary temp = upcomingCommentary[i];

                //decrement the delay time
                if (temp.delay > 0.0f)
                {
                    // Only positive delays count down; an entry queued with zero delay skips this
                    // and is offered straight away.
                    temp.delay -= Time.deltaTime;
                }

                // Write the copy back; without this the list keeps the old delay and the line
                // would never fall due.
                upcomingCommentary[i] = temp;

                //if the delay is 0 or less than try to setup the
                //commentary for display. if the commentary can be
                //displayed remove it from the upcoming list
                if (temp.delay <= 0.0f)
                {
                    // ShowCommentary returns true on every path in this class, so a due line is
                    // shown and removed in the same frame.
                    if(ShowCommentary(temp.commentary, temp.club))
                    {
                        upcomingCommentary.RemoveAt(i);
                    }
                }
            }
        }

        //can we show a gameplan
        ShowGamePlanCommentaryIfPossible();
    }

    /// <summary>
    /// Reopens every quiet-spell mark from the first and blanks the panel in neutral colours at the
    /// start of play.
    /// </summary>
    private void KickOff()
    {
        nextQuietCommentaryIdx = 0;
        // Zero delay, so the blank goes straight to ShowCommentary, unless a skip is active, in
        // which case AddCommentary drops it.
        AddCommentary(string.Empty, null, 0.0f);
    }

    /// <summary>
    /// Blanks the panel at the break by calling ShowCommentary directly; lines already in the queue
    /// are left there and still appear when their delays run out.
    /// </summary>
    private void EndOfHalf(int half)
    {
        ShowCommentary(string.Empty, null);
    }

    /// <summary>
    /// Shows the localized full-time line at once in neutral colours, replacing whatever is on the
    /// panel.
    /// </summary>
    private void EndOfMatch()
    {
        AddCommentary(ScriptLocalization.C_Fulltime, null, 0.0f);
    }

    /// <summary>
    /// Blanks the panel first and only then sets the flag. In the other order AddCommentary would
    /// return early, and because ShowCommentary ignores every call during a skip, the last line
    /// would stay on screen.
    /// </summary>
    private void SkipMatch()
    {
        AddCommentary(string.Empty, null, 0.0f);
        skipMatch = true;
    }

    /// <summary>
    /// Records the taker as the last crosser, so a following corner shot can name them, and shows
    /// one of seven corner lines at once in the taker's club colours.
    /// </summary>
    private void CornerTaken( Player cornerTaker )
    {
        int commRand = 0;
        string commentaryText = string.Empty;

        //store the player that made the cross for upcomming shot commentary
        lastCrosser = cornerTaker;

        Debug.Log("Corner taken by " + cornerTaker.PlayerName);
        // Unity's integer Random.Range excludes its upper bound, so this draws 100..798 and
        // integer division maps it to 1..7. Values 1 to 6 each cover 100 draws and 7 covers 99, so
        // the pick is close to uniform; for example a draw of 436 gives 4.
        commRand = (Random.Range(100, 799) / 100);

        switch (commRand)
        {
            case 1:
                commentaryText = Utils.StringFormat(ScriptLocalization.CO_1, cornerTaker.PlayerName);
                break;
            case 2:
                commentaryText = Utils.StringFormat(ScriptLocalization.CO_2, cornerTaker.PlayerName);
                break;
            case 3:
                commentaryText = Utils.StringFormat(ScriptLocalization.CO_3, cornerTaker.PlayerName);
                break;
            case 4:
                commentaryText = Utils.StringFormat(ScriptLocalization.CO_4, cornerTaker.PlayerName);
                break;
            case 5:
                commentaryText = Utils.StringFormat(ScriptLocalization.CO_5, cornerTaker.PlayerName);
                break;
            case 6:
                commentaryText = Utils.StringFormat(ScriptLocalization.CO_6, cornerTaker.PlayerName);
                break;
            case 7:
            // Shares its branch with the default, so any value outside 1..6 still produces a line.
            default:
                commentaryText = Utils.StringFormat(ScriptLocalization.CO_7, cornerTaker.PlayerName);
                break;
        }

        // Zero delay: the corner line replaces whatever is on the panel straight away.
        AddCommentary(commentaryText, cornerTaker.GetClub(), 0.0f);
    }

    /// <summary>
    /// Chooses a save line, from the parry pool when parry is true and from the other pool
    /// otherwise, ten templates each; some templates take the keeper's name and some take no
    /// arguments.
    /// </summary>
    void KeeperSave( Player goalKeeper, bool parry)
    {
        // The chosen line is queued with shotResultDelay as ShotMade last set it, so it lands
        // after that shot's own line: 0.5 s for most shots, 1.0 s for a penalty and 1.5 s for a
        // corner. Before any ShotMade call on this instance the field is zero, and the line shows
        // at once.
        string commentaryText = string.Empty;

        if (parry)
        {
            // Ten-way draw: 100..1098 divided by 100 gives 1..10, with 10 covering 99 of the 999
            // values and each other value covering 100.
            switch ((Random.Range(100, 1099) / 100))
            {
                case 1:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_1);
                    break;
                case 2:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_2, goalKeeper.PlayerName);
                    break;
                case 3:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_3, goalKeeper.PlayerName);
                    break;
                case 4:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_4);
                    break;
                case 5:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_5);
                    break;
                case 6:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_6);
                    break;
                case 7:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_7);
                    break;
                case 8:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_8);
                    break;
                case 9:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_9);
                    break;
                case 10:
                default:
                    commentaryText = Utils.StringFormat(ScriptLocalization.SR_10);
                    break;
            }
        }
        else
        {
            // Same 1..10 draw as the parry pool; here templates 6 to 9 take no name and the others
            // name the keeper.
            switch ((Random.Range(100, 1099) / 100))
            {
                case 1:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_1, goalKeeper.PlayerName);
                    break;
                case 2:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_2, goalKeeper.PlayerName);
                    break;
                case 3:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_3, goalKeeper.PlayerName);
                    break;
                case 4:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_4, goalKeeper.PlayerName);
                    break;
                case 5:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_5, goalKeeper.PlayerName);
                    break;
                case 6:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_6);
                    break;
                case 7:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_7);
                    break;
                case 8:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_8);
                    break;
                case 9:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_9);
                    break;
                case 10:
                default:
                    commentaryText = Utils.StringFormat(ScriptLocalization.KS_10, goalKeeper.PlayerName);
                    break;
            }
        }

        //add the commentary at the correct time
        AddCommentary(commentaryText, goalKeeper.GetClub(), shotResultDelay);
    }

    /// <summary>
    /// Only records the crosser; no line is shown for the cross itself. The value stays until the
    /// next cross or corner replaces it, so a later cross or corner shot names whichever came most
    /// recently.
    /// </summary>
    private void CrossMade(Player crosser)
    {
        lastCrosser = crosser;
    }

    /// <summary>
    /// Queues the line for a shot and, for a shot off target, a follow-up miss line, and sets
    /// shotResultDelay, which the miss line and KeeperSave use as the gap before the result.
    /// GoalScored also calls this with onTarget true, so a goal's shot line is queued before the
    /// goal line.
    /// </summary>
    private void ShotMade(Player striker, bool onTarget, ShotType shotType)
    {
        string commentaryText = string.Empty;

        // The template pool depends on the shot type; a type with no case here leaves
        // commentaryText empty, and no shot line is queued.
        switch (shotType)
        {
            case ShotType.ShortShot:
                // 32-way draw: 100..3298 divided by 100 gives 1..32.
                switch ((Random.Range(100, 3299) / 100))
                {
                    case 1:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_1, striker.PlayerName);
                        break;
                    case 2:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_2, striker.PlayerName);
                        break;
                    case 3:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_3, striker.PlayerName);
                        break;
                    case 4:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_4, striker.PlayerName);
                        break;
                    case 5:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_5, striker.PlayerName);
                        break;
                    case 6:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_6, striker.PlayerName);
                        break;
                    case 7:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_7, striker.PlayerName);
                        break;
                    case 8:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_8, striker.PlayerName);
                        break;
                    case 9:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_9, striker.PlayerName);
                        break;
                    case 10:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_10, striker.PlayerName);
                        break;
                    case 11:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_11, striker.PlayerName);
                        break;
                    case 12:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_12, striker.PlayerName);
                        break;
                    case 13:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_13, striker.PlayerName);
                        break;
                    case 14:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_14, striker.PlayerName);
                        break;
                    case 15:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_15, striker.PlayerName);
                        break;
                    case 16:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_16, striker.PlayerName);
                        break;
                    case 17:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_17, striker.PlayerName);
                        break;
                    case 18:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_18, striker.PlayerName);
                        break;
                    case 19:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_19, striker.PlayerName);
                        break;
                    case 20:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_20, striker.PlayerName);
                        break;
                    case 21:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_21, striker.PlayerName);
                        break;
                    case 22:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_22, striker.PlayerName);
                        break;
                    case 23:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_23, striker.PlayerName);
                        break;
                    case 24:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_24, striker.PlayerName);
                        break;
                    case 25:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_25, striker.PlayerName);
                        break;
                    case 26:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_26, striker.PlayerName);
                        break;
                    case 27:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_27, striker.PlayerName);
                        break;
                    case 28:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_28, striker.PlayerName);
                        break;
                    case 29:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_29, striker.PlayerName);
                        break;
                    case 30:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_30, striker.PlayerName);
                        break;
                    case 31:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_31, striker.PlayerName);
                        break;
                    case 32:
                    default:
                        commentaryText = Utils.StringFormat(ScriptLocalization.SS_32, striker.PlayerName);
                        break;
                }
                break;
            case ShotType.LongShot:
                // 20-way draw: 100..2098 divided by 100 gives 1..20.
                switch ((Random.Range(100, 2099) / 100))
                {
                    case 1:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_1, striker.PlayerName);
                        break;
                    case 2:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_3, striker.PlayerName);
                        break;
                    case 3:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_3, striker.PlayerName);
                        break;
                    case 4:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_4, striker.PlayerName);
                        break;
                    case 5:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_5, striker.PlayerName);
                        break;
                    case 6:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_6, striker.PlayerName);
                        break;
                    case 7:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_7, striker.PlayerName);
                        break;
                    case 8:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_8, striker.PlayerName);
                        break;
                    case 9:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_9, striker.PlayerName);
                        break;
                    case 10:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_10, striker.PlayerName);
                        break;
                    case 11:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_11, striker.PlayerName);
                        break;
                    case 12:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_12, striker.PlayerName);
                        break;
                    case 13:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_13, striker.PlayerName);
                        break;
                    case 14:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_14, striker.PlayerName);
                        break;
                    case 15:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_15, striker.PlayerName);
                        break;
                    case 16:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_16, striker.PlayerName);
                        break;
                    case 17:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_17, striker.PlayerName);
                        break;
                    case 18:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_18, striker.PlayerName);
                        break;
                    case 19:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_19, striker.PlayerName);
                        break;
                    case 20:
                    default:
                        commentaryText = Utils.StringFormat(ScriptLocalization.LS_20, striker.PlayerName);
                        break;
                }
                break;
            // Crosses and corners share one pool of 31 templates, drawn as 1..31 from 100..3198.
            // Templates naming both players are used only when lastCrosser is set; otherwise the
            // case falls back to a single-name template from the same pool.
            case ShotType.Cross:
            case ShotType.Corner:
                switch ((Random.Range(100, 3199) / 100))
                {
                    case 1:
                        if (lastCrosser != null)
                        {
                            // Name order differs between the two-name templates: striker first in
                            // cases 1, 8, 18, 19 and 20, crosser first in cases 3, 12 and 29. Keep
                            // each call's order when editing.
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_1, striker.PlayerName, lastCrosser.PlayerName);
                        }
                        else
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_2, striker.PlayerName);
                        }
                        break;
                    case 2:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_2, striker.PlayerName);
                        break;
                    case 3:
                        if (lastCrosser != null)
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_3, lastCrosser.PlayerName, striker.PlayerName);
                        }
                        else
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_4, striker.PlayerName);
                        }
                        break;
                    case 4:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_4, striker.PlayerName);
                        break;
                    case 5:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_5, striker.PlayerName);
                        break;
                    case 6:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_6, striker.PlayerName);
                        break;
                    case 7:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_7, striker.PlayerName);
                        break;
                    case 8:
                        if (lastCrosser != null)
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_8, striker.PlayerName, lastCrosser.PlayerName);
                        }
                        else
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_9, striker.PlayerName);
                        }
                        break;
                    case 9:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_9, striker.PlayerName);
                        break;
                    case 10:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_10, striker.PlayerName);
                        break;
                    case 11:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_11, striker.PlayerName);
                        break;
                    case 12:
                        if (lastCrosser != null)
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_12, lastCrosser.PlayerName, striker.PlayerName);
                        }
                        else
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_13, striker.PlayerName);
                        }
                        break;
                    case 13:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_13, striker.PlayerName);
                        break;
                    case 14:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_14, striker.PlayerName);
                        break;
                    case 15:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_15, striker.PlayerName);
                        break;
                    case 16:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_16, striker.PlayerName);
                        break;
                    case 17:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_17, striker.PlayerName);
                        break;
                    case 18:
                        if (lastCrosser != null)
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_18, striker.PlayerName, lastCrosser.PlayerName);
                        }
                        else
                        {
                            // With no crosser, cases 18, 19 and 20 all fall back to the CR_21
                            // template, so together with case 21 it is chosen 4 times in 31 in
                            // that situation.
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_21, striker.PlayerName);
                        }
                        break;
                    case 19:
                        if (lastCrosser != null)
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_19, striker.PlayerName, lastCrosser.PlayerName);
                        }
                        else
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_21, striker.PlayerName);
                        }
                        break;
                    case 20:
                        if (lastCrosser != null)
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_20, striker.PlayerName, lastCrosser.PlayerName);
                        }
                        else
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_21, striker.PlayerName);
                        }
                        break;
                    case 21:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_21, striker.PlayerName);
                        break;
                    case 22:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_22, striker.PlayerName);
                        break;
                    case 23:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_23, striker.PlayerName);
                        break;
                    case 24:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_24, striker.PlayerName);
                        break;
                    case 25:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_25, striker.PlayerName);
                        break;
                    case 26:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_26, striker.PlayerName);
                        break;
                    case 27:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_27, striker.PlayerName);
                        break;
                    case 28:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_28, striker.PlayerName);
                        break;
                    case 29:
                        if (lastCrosser != null)
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_29, lastCrosser.PlayerName, striker.PlayerName);
                        }
                        else
                        {
                            commentaryText = Utils.StringFormat(ScriptLocalization.CR_30, striker.PlayerName);
                        }
                        break;
                    case 30:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_30, striker.PlayerName);
                        break;
                    case 31:
                    default:
                        commentaryText = Utils.StringFormat(ScriptLocalization.CR_31, striker.PlayerName);
                        break;
                }
                break;
            // Eleven-way draw, 1..11, with no default; every value the draw can produce has a
            // case, so the text is always set. Template 3 takes no name.
            case ShotType.Freekick:
                switch ((Random.Range(100, 1199) / 100))
                {
                    case 1:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_1, striker.PlayerName);
                        break;
                    case 2:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_2, striker.PlayerName);
                        break;
                    case 3:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_3);
                        break;
                    case 4:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_4, striker.PlayerName);
                        break;
                    case 5:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_5, striker.PlayerName);
                        break;
                    case 6:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_6, striker.PlayerName);
                        break;
                    case 7:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_7, striker.PlayerName);
                        break;
                    case 8:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_8, striker.PlayerName);
                        break;
                    case 9:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_9, striker.PlayerName);
                        break;
                    case 10:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_10, striker.PlayerName);
                        break;
                    case 11:
                        commentaryText = Utils.StringFormat(ScriptLocalization.FKS_11, striker.PlayerName);
                        break;
                }
                break;
            case ShotType.Penalty:
                // Three-way draw: 100..398 divided by 100 gives 1..3.
                switch ((Random.Range(100, 399) / 100))
                {
                    case 1:
                        commentaryText = Utils.StringFormat(ScriptLocalization.PE_1, striker.PlayerName);
                        break;
                    case 2:
                        commentaryText = Utils.StringFormat(ScriptLocalization.PE_2, striker.PlayerName);
                        break;
                    case 3:
                    default:
                        commentaryText = Utils.StringFormat(ScriptLocalization.PE_3, striker.PlayerName);
                        break;
                }
                break; 
            case ShotType.Rebound:
                // Six-way draw: 100..698 divided by 100 gives 1..6.
                switch ((Random.Range(100, 699) / 100))
                {
                    case 1:
                        commentaryText = Utils.StringFormat(ScriptLocalization.RS_1, striker.PlayerName);
                        break;
                    case 2:
                        commentaryText = Utils.StringFormat(ScriptLocalization.RS_2, striker.PlayerName);
                        break;
                    case 3:
                        commentaryText = Utils.StringFormat(ScriptLocalization.RS_3, striker.PlayerName);
                        break;
                    case 4:
                        commentaryText = Utils.StringFormat(ScriptLocalization.RS_4, striker.PlayerName);
                        break;
                    case 5:
                        commentaryText = Utils.StringFormat(ScriptLocalization.RS_5, striker.PlayerName);
                        break;
                    case 6:
                    default:
                        commentaryText = Utils.StringFormat(ScriptLocalization.RS_6, striker.PlayerName);
                        break;
                }
                break;
        }

        //a bit if hack. a goals commentary must be displayed before shotmadeonTarget commentary
        //so provide a delay value so we wait until it's finished to add the shot commentary
        float delay = 0.0f;
        //penalty shot needs to disolve so add an extra delay
        shotResultDelay = 0.0f;
        // Timing by shot type. A penalty line shows at once and its result follows 1.0 s later. A
        // corner line waits 0.75 s and its result comes at 1.5 s, a further 0.75 s on. Any other
        // shot shows at once and its result follows 0.5 s later. For example, an off-target long
        // shot puts its shot line up this frame and its miss line after 0.5 s, well before the
        // one-second blanking in Update.
        if ( shotType == ShotType.Penalty )
        {
            shotResultDelay = 1.0f;
        }
        else if ( shotType == ShotType.Corner )
        {
            delay = minMessageTime;
            shotResultDelay = 1.5f;
        }
        else
        {
            shotResultDelay = 0.5f;
        }

        // Skipped when the shot type had no pool, so no blank line is queued in the shot line's
        // place; the line uses the striker's club colours.
        if (commentaryText != string.Empty)
        {
            AddCommentary(commentaryText, striker.GetClub(), delay);
        }

        // Only off-target shots get a miss line from here; these templates take no names and use
        // the striker's club colours.
        if (!onTarget)
        {
            // 20-way draw, 1..20; every value has a case, so commentaryText is always replaced and
            // the shot line is never queued a second time.
            switch ((Random.Range(100, 2099) / 100))
            {
                case 1:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_1);
                    break;
                case 2:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_2);
                    break;
                case 3:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_3);
                    break;
                case 4:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_4);
                    break;
                case 5:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_5);
                    break;
                case 6:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_6);
                    break;
                case 7:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_7);
                    break;
                case 8:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_8);
                    break;
                case 9:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_9);
                    break;
                case 10:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_10);
                    break;
                case 11:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_11);
                    break;
                case 12:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_12);
                    break;
                case 13:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_13);
                    break;
                case 14:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_14);
                    break;
                case 15:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_15);
                    break;
                case 16:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_16);
                    break;
                case 17:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_17);
                    break;
                case 18:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_18);
                    break;
                case 19:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_19);
                    break;
                case 20:
                    commentaryText = Utils.StringFormat(ScriptLocalization.MS_20);
                    break;
            }

            if (commentaryText != string.Empty)
            {
                AddCommentary(commentaryText, striker.GetClub(), shotResultDelay);
            }
        }

    }

    /// <summary>
    /// Builds a goal line from 16 templates and calls ShotMade first, so the shot line is queued
    /// and shotResultDelay is set. It then queues the goal line to follow, in the scorer's club
    /// colours.
    /// </summary>
    private void GoalScored( Player scorer, ShotType shotType )
    {
        // 100..1698 divided by 100 gives 1..16; only templates 5, 8, 10 and 15 take the scorer's
        // name.
        int commRand = (Random.Range(100, 1699) / 100);
        string commentaryText = string.Empty;

        switch (commRand)
        {
            case 1:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_1);
                break;
            case 2:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_2);
                break;
            case 3:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_3);
                break;
            case 4:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_4);
                break;
            case 5:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_5, scorer.PlayerName);
                break;
            case 6:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_6);
                break;
            case 7:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_7);
                break;
            case 8:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_8, scorer.PlayerName);
                break;
            case 9:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_9);
                break;
            case 10:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_10, scorer.PlayerName);
                break;
            case 11:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_11);
                break;
            case 12:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_12);
                break;
            case 13:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_13);
                break;
            case 14:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_14);
                break;
            case 15:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_15, scorer.PlayerName);
                break;
            case 16:
            default:
                commentaryText = Utils.StringFormat(ScriptLocalization.GS_16);
                break;
        }

        float delay = 0.0f;
        // Goal line delay traced per type. A penalty goal shows the shot line at once and the goal
        // line after 1.0 s. A corner goal shows the shot line at 0.75 s and the goal line at 1.0
        // s. Any other goal shows the shot line at once and the goal line after 0.5 s.
        if ( shotType == ShotType.Penalty || shotType == ShotType.Corner )
        {
            delay = 1.0f;
        }
        else
        {
            delay = 0.5f;
        }

        //GoalScored doesnt always follow a shotmade event
        ShotMade(scorer, true, shotType);

        // Because ShotMade was called with onTarget true, no miss line is queued alongside the
        // goal line.
        AddCommentary(commentaryText, scorer.GetClub(), delay);
    }

    /// <summary>
    /// Reports a foul in one of three ways. A penalty foul gives a foul line followed by the
    /// penalty award. A card value of 1 gives a yellow-card line, and 2 or more a red-card line. A
    /// non-penalty foul with a card value of 0 or less produces nothing.
    /// </summary>
    private void FoulEvent( bool isPenalty, int card, Player challenger, Player victim )
    {
        int commRand = 0;
        string commentaryText = string.Empty;

        if (isPenalty)
        {
            // Five-way draw: 100..598 divided by 100 gives 1..5, with 5 covering 99 values.
            commRand = (Random.Range(100, 599) / 100);
            commentaryText = string.Empty;

            switch (commRand)
            {
                case 1:
                    // Templates differ in which name comes first: challenger first in 1, 4 and 5,
                    // victim first in 2 and 3. Keep each call's order when editing.
                    commentaryText = Utils.StringFormat(ScriptLocalization.PF_1, challenger.PlayerName, victim.PlayerName);
                    break;
                case 2:
                    commentaryText = Utils.StringFormat(ScriptLocalization.PF_2, victim.PlayerName, challenger.PlayerName);
                    break;
                case 3:
                    commentaryText = Utils.StringFormat(ScriptLocalization.PF_3, victim.PlayerName, challenger.PlayerName);
                    break;
                case 4:
                    commentaryText = Utils.StringFormat(ScriptLocalization.PF_4, challenger.PlayerName, victim.PlayerName);
                    break;
                case 5:
                default:
                    commentaryText = Utils.StringFormat(ScriptLocalization.PF_5, challenger.PlayerName, victim.PlayerName);
                    break;
            }
            // The foul line shows at once in the offending club's colours; the penalty award
            // follows 1.0 s later in the fouled player's club colours.
            AddCommentary(commentaryText, challenger.GetClub(), 0.0f);

            commentaryText = Utils.StringFormat(ScriptLocalization.PEN_1);
            AddCommentary(commentaryText, victim.GetClub(), 1.0f);
            // Returning here means a card passed together with a penalty foul gets no line of its
            // own.
            return;
        }

        // add YC if needed
        if (card == 1)
        {
            commRand = (Random.Range(100, 599) / 100);
            commentaryText = string.Empty;

            switch (commRand)
            {
                case 1:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKY_1, challenger.PlayerName);
                    break;
                case 2:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKY_2, challenger.PlayerName);
                    break;
                case 3:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKY_3, challenger.PlayerName);
                    break;
                case 4:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKY_4, challenger.PlayerName);
                    break;
                case 5:
                default:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKY_5, challenger.PlayerName);
                    break;
            }
            // Shown at once in the offender's club colours, replacing whatever is on the panel.
            AddCommentary(commentaryText, challenger.GetClub(), 0.0f);
            return;
        }

        // now add RC if needed
        if (card >= 2)
        {
            commRand = (Random.Range(100, 599) / 100);
            commentaryText = string.Empty;

            switch (commRand)
            {
                case 1:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKR_1, challenger.PlayerName);
                    break;
                case 2:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKR_2, challenger.PlayerName);
                    break;
                case 3:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKR_3, challenger.PlayerName);
                    break;
                case 4:
                    // Only the last two red-card templates name the victim, and in opposite
                    // orders: challenger first in template 4, victim first in template 5.
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKR_4, challenger.PlayerName, victim.PlayerName);
                    break;
                case 5:
                default:
                    commentaryText = Utils.StringFormat(ScriptLocalization.FKR_5, victim.PlayerName, challenger.PlayerName);
                    break;
            }
            AddCommentary(commentaryText, challenger.GetClub(), 0.0f);
        }
    }

    /// <summary>
    /// Builds a line for a club's new game plan and hands it to that club's slot instead of the
    /// delay queue, so it waits for an idle panel instead of cutting into event lines.
    /// </summary>
    private void GamePlanChanged( Club club, GamePlan gamePlan, bool areTied )
    {
        // Draws 0..499; each branch below takes a band of 100, so the five templates of a plan are
        // equally likely. For example, a draw of 250 falls in the third band.
        int commRand = Random.Range(0, 500);
        string commentaryText = string.Empty;

        // A plan with no case here leaves the text empty; AddGamePlanCommentary still stores it,
        // claiming a slot, but empty slot text is never shown.
        switch (gamePlan)
        {
            case GamePlan.VeryDefensive:
                if (commRand < 100)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.UD1, club.ClubName);
                }
                else if (commRand < 200)
                {
                    // Manager-name templates look up the club's Manager staff member and use its
                    // Name.
                    commentaryText = Utils.StringFormat(ScriptLocalization.UD2, club.GetStaffMember(StaffType.Manager).Name);
                }
                else if (commRand < 300)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.UD3, club.ClubName);
                }
                else if (commRand < 400)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.UD4, club.GetStaffMember(StaffType.Manager).Name);
                }
                else
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.UD5, club.GetStaffMember(StaffType.Manager).Name);
                }
                break;
            case GamePlan.Cautious:
                // Cautious has two pools: one when the sides are not level and another when
                // areTied is true.
                if (!areTied)
                {
                    if (commRand < 100)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CA1, club.ClubName);
                    }
                    else if (commRand < 200)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CA2, club.GetStaffMember(StaffType.Manager).Name);
                    }
                    else if (commRand < 300)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CA3, club.ClubName);
                    }
                    else if (commRand < 400)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CA4, club.GetStaffMember(StaffType.Manager).Name);
                    }
                    else
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CA5, club.GetStaffMember(StaffType.Manager).Name);
                    }
                }
                else
                {
                    if (commRand < 100)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CD1, club.ClubName);
                    }
                    else if (commRand < 200)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CD2, club.ClubName);
                    }
                    else if (commRand < 300)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CD3, club.GetStaffMember(StaffType.Manager).Name);
                    }
                    else if (commRand < 400)
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CD4, club.GetStaffMember(StaffType.Manager).Name);
                    }
                    else
                    {
                        commentaryText = Utils.StringFormat(ScriptLocalization.CD5, club.ClubName);
                    }
                }
                break;
            case GamePlan.Normal:
                if (commRand < 100)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.NO1, club.ClubName);
                }
                else if (commRand < 200)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.NO2, club.ClubName);
                }
                else if (commRand < 300)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.NO3, club.GetStaffMember(StaffType.Manager).Name);
                }
                else if (commRand < 400)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.NO4, club.GetStaffMember(StaffType.Manager).Name);
                }
                else
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.NO5, club.ClubName);
                }
                break;
            case GamePlan.Attacking:
                if (commRand < 100)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AT1, club.GetStaffMember(StaffType.Manager).Name);
                }
                else if (commRand < 200)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AT2, club.ClubName);
                }
                else if (commRand < 300)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AT3, club.GetStaffMember(StaffType.Manager).Name);
                }
                else if (commRand < 400)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AT4, club.GetStaffMember(StaffType.Manager).Name);
                }
                else
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AT5, club.ClubName);
                }
                break;
            case GamePlan.AllOutAttack:
                if (commRand < 100)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AOA1, club.ClubName);
                }
                else if (commRand < 200)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AOA2, club.GetStaffMember(StaffType.Manager).Name);
                }
                else if (commRand < 300)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AOA3, club.GetStaffMember(StaffType.Manager).Name);
                }
                else if (commRand < 400)
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AOA4, club.GetStaffMember(StaffType.Manager).Name);
                }
                else
                {
                    commentaryText = Utils.StringFormat(ScriptLocalization.AOA5, club.ClubName);
                }
                break;
        }

        // This path never goes through AddCommentary, so a skip does not stop the line being
        // stored; ShowCommentary's own skip check keeps it off the panel.
        AddGamePlanCommentary(club, commentaryText);
    }

    /// <summary>
    /// Puts the line in the club's own slot or the first free one, then tries to show it at once.
    /// For example, if home changes plan first it takes slot 0 and away later takes slot 1; a
    /// second home change overwrites slot 0's pending text. If both slots belong to other clubs,
    /// the loop finds nothing and the line is dropped.
    /// </summary>
    private void AddGamePlanCommentary(Club club, string commentaryText)
    {
        for(int i=0; i<gamePlanCommentary.Length; i++)
        {
            // Slots fill in order and are only freed by PanelBringIn, so a free slot never comes
            // before an owned one and the first match found is always the right slot.
            if(gamePlanCommentary[i].club == club || gamePlanCommentary[i].club == null)
            {
                gamePlanCommentary[i].club = club;
                gamePlanCommentary[i].commentary = commentaryText;
                break;
            }
        }

        // Immediate attempt; if it is blocked by queued lines or a busy panel, Update retries
        // every frame.
        ShowGamePlanCommentaryIfPossible();
    }

    /// <summary>
    /// Shows at most one pending game plan line per call, scanning the slots in order so slot 0
    /// goes first. The other slot waits until Update blanks the first line one second later, and is
    /// then shown in that same frame, because the blank panel opens the gate.
    /// </summary>
    private void ShowGamePlanCommentaryIfPossible()
    {
        //dont show game plan commentary if any other
        //commentary is already on the way
        if (upcomingCommentary.Count > 0)
        {
            return;
        }

        // Game plan lines need a blank panel or a line more than 1.5 s old.
        if (CanPostMiscCommentary())
        {
           for(int i=0; i<gamePlanCommentary.Length; i++)
            {
                if(gamePlanCommentary[i].commentary != string.Empty && gamePlanCommentary[i].commentary.Length > 0)
                {
                    if (ShowCommentary(gamePlanCommentary[i].commentary, gamePlanCommentary[i].club))
                    {
                        // Only the text is cleared; the club keeps ownership of the slot.
                        gamePlanCommentary[i].commentary = string.Empty;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point for every event line. During a skip it drops the line. With a positive delay it
    /// queues the line. With zero or negative delay it shows the line now, and if that is refused,
    /// queues it at zero delay so Update offers it again each frame.
    /// </summary>
    private void AddCommentary(string newCommentary, Club club, float delay)
    {
        if (skipMatch)
        {
            return;
        }

        // Positive delays always queue, even when the panel is idle, so Update alone handles the
        // timing.
        if (delay > 0.0f )
        {
            UpcomingCommentary comment = new UpcomingCommentary();
            comment.commentary = newCommentary;
            comment.delay = delay;
            comment.club = club;

            upcomingCommentary.Add(comment);
            return;
        }
        else
        {
            if( !ShowCommentary(newCommentary, club) )
            {
                // A refused line keeps its zero-or-less delay, so Update does not count it down
                // and offers it on its next pass.
                UpcomingCommentary comment = new UpcomingCommentary();
                comment.commentary = newCommentary;
                comment.delay = delay;
                comment.club = club;

                upcomingCommentary.Add(comment);
            }
        }
    }

    /// <summary>
    /// The single place that changes the panel. It sets the text, the avatar's speaking state and
    /// the colours, and zeroes timeSinceLastCommentary. An empty string blanks the panel and
    /// silences the avatar. Update and the game plan path only discard a line when this returns
    /// true.
    /// </summary>
    private bool ShowCommentary(string newCommentary, Club club )
    {
        // During a skip it reports success without touching the panel, so queued and pending lines
        // are discarded instead of piling up.
        if (skipMatch)
        {
            return true;
        }
        
        if (newCommentary != string.Empty)
        {
            commentator.Speak(true);
        }
        else
        {
            commentator.Speak(false);
        }

        commentary.text = newCommentary;
        // Zeroed even for a blank. A line shown at time t is therefore blanked at t + 1 s, which
        // restarts the timer, so a quiet-spell line, which needs a full second, can come no
        // earlier than about t + 2 s.
        timeSinceLastCommentary = 0.0f;

        // A null club means a neutral line: grey text with equal red, green and blue on a white
        // background.
        if (club == null)
        {
            commentary.color = new Color(0.4274509803921569f, 0.4274509803921569f, 0.4274509803921569f);
            background.color = Color.white;
        }
        else
        {
            // Club colours are stored as hex strings: Color1 for the text and Color2 for the
            // background.
            commentary.color = Utils.HexToColor(club.Color1);
            background.color = Utils.HexToColor(club.Color2);
        }

        return true;
    }

    /// <summary>
    /// True when the panel is blank or its line is more than 1.5 s old; only the game plan path
    /// asks.
    /// </summary>
    private bool CanPostMiscCommentary()
    {
        if (commentary.text == string.Empty || commentary.text.Length == 0 || timeSinceLastCommentary > 1.5f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Index of the next quiet-spell mark in quietCommentaryTimes. It only grows during play, so
    /// marks are used in order and each at most once until KickOff or PanelBringIn sets it back to
    /// zero.
    /// </summary>
    private int nextQuietCommentaryIdx;

    /// <summary>
    /// Adds one statistics-based line when the match reaches a quiet-spell mark and no line has
    /// been shown for a second. It gathers candidate lines together with the id of the club each
    /// belongs to, picks one at random and shows it at once in that club's colours. Both squads are
    /// read for their first active player's club, possession, goals, shots and play style.
    /// </summary>
    private void SetupAdditionallCommentary( MatchSquad homeSquad, MatchSquad awaySquad, int matchTicks )
    {   
        // Skip marks whose 50-tick window has already passed. With marks 100, 250, 400, 500 and
        // 650: at tick 260, mark 100 is skipped (260 > 150) and mark 250 becomes current. At tick
        // 320 both are skipped and mark 400 is not yet due, so nothing is added.
        while (nextQuietCommentaryIdx < quietCommentaryTimes.Length && matchTicks > (quietCommentaryTimes[nextQuietCommentaryIdx] + 50))
        {
            nextQuietCommentaryIdx++;
        }

        //cant add any more so leave
        if (nextQuietCommentaryIdx == quietCommentaryTimes.Length || matchTicks < quietCommentaryTimes[nextQuietCommentaryIdx] || timeSinceLastCommentary < 1.0f)
        {
            // Leave when every mark is used, the current mark is not reached yet, or a line was
            // shown less than a second ago. The index is not advanced on this path, so a later
            // call can still use the mark while its window is open.
            return;
        }

        // The two lists run in parallel: each Add to one is paired with an Add to the other, so
        // index i gives a line and the id of the club whose colours it uses, with -1 meaning
        // neutral.
        List<string> commentSel = new List<string>();
        List<int> commentClub = new List<int>();

        // Each squad's club is taken from its first active player, so both squads need at least
        // one active player when this runs.
        Club homeClub = homeSquad._activePlayers[0].GetClub(); 
        Club awayClub = awaySquad._activePlayers[0].GetClub();

        // Each side's share of the combined possession figure, scaled to a percentage.
        float homePossession = (homeSquad._stats._possession / (homeSquad._stats._possession + awaySquad._stats._possession)) * 100.0f;
        float awayPossession = (awaySquad._stats._possession / (homeSquad._stats._possession + awaySquad._stats._possession)) * 100.0f;

        // A side above 53 gets four possession templates naming it, home checked first; an exact
        // 53 or a near-even split adds none.
        if (homePossession > 53.0f)
        {
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_1, homeClub.ClubName));
            commentClub.Add(homeClub.ClubID);
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_2, homeClub.ClubName));
            commentClub.Add(homeClub.ClubID);
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_3, homeClub.ClubName));
            commentClub.Add(homeClub.ClubID);
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_4, homeClub.ClubName));
            commentClub.Add(homeClub.ClubID);
        }
        else if (awayPossession > 53.0f)
        {
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_1, awayClub.ClubName));
            commentClub.Add(awayClub.ClubID);
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_2, awayClub.ClubName));
            commentClub.Add(awayClub.ClubID);
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_3, awayClub.ClubName));
            commentClub.Add(awayClub.ClubID);
            commentSel.Add(Utils.StringFormat(ScriptLocalization.POS_4, awayClub.ClubName));
            commentClub.Add(awayClub.ClubID);
        }

        // Area-of-play lines come from the pitch view's out values. When draw exceeds
        // player1ThirdPercent by more than 2, the four templates name the home club. When
        // player1ThirdPercent exceeds draw by more than 2, they name the away club. Within 2
        // either way, none are added.
        if (pitchDisplay != null)
        {
            float player1ThirdPercent = 0.0f;
            float player2ThirdPercent = 0.0f;
            float draw = 0.0f;
            pitchDisplay.GetThirdsPosessions(out player1ThirdPercent, out player2ThirdPercent, out draw);

            if (draw > player1ThirdPercent + 2.0f)
            {
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_1, homeClub.ClubName));
                commentClub.Add(homeClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_2, homeClub.ClubName));
                commentClub.Add(homeClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_3, homeClub.ClubName));
                commentClub.Add(homeClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_4, homeClub.ClubName));
                commentClub.Add(homeClub.ClubID);
            }
            else if (player1ThirdPercent > draw + 2.0f)
            {
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_1, awayClub.ClubName));
                commentClub.Add(awayClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_2, awayClub.ClubName));
                commentClub.Add(awayClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_3, awayClub.ClubName));
                commentClub.Add(awayClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.AREAS_4, awayClub.ClubName));
                commentClub.Add(awayClub.ClubID);
            }
        }

        // Fallback pool, built only when neither possession nor area lines were added, so the two
        // groups are never mixed.
        if(commentSel.Count == 0)
        {
            //add play style statements
            switch (homeSquad.GetPlayStyle(true))
            {
                // Each recognised play style adds two templates for that side; a style with no
                // case adds nothing.
                case PlayStyle.Possession:
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_POS_1, homeClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_POS_2, homeClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    break;
                case PlayStyle.Direct:
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_DIR_1, homeClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_DIR_2, homeClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    break;
                case PlayStyle.LongBall:
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_LB_1, homeClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_LB_2, homeClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    break;
                case PlayStyle.Counter:
                    // The first counter template names both clubs, the countering side first.
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_CO_1, homeClub.ClubName, awayClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_CO_2, homeClub.ClubName));
                    commentClub.Add(homeClub.ClubID);
                    break;
            }

            switch (awaySquad.GetPlayStyle(true))
            {
                case PlayStyle.Possession:
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_POS_1, awayClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_POS_2, awayClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    break;
                case PlayStyle.Direct:
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_DIR_1, awayClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_DIR_2, awayClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    break;
                case PlayStyle.LongBall:
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_LB_1, awayClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_LB_2, awayClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    break;
                case PlayStyle.Counter:
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_CO_1, awayClub.ClubName, homeClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    commentSel.Add(Utils.StringFormat(ScriptLocalization.PS_CO_2, awayClub.ClubName));
                    commentClub.Add(awayClub.ClubID);
                    break;
            }

            // Score lines: the trailing club is named in its own colours, and the leader's line,
            // which takes no name, uses the leader's colours; a level score adds neither.
            if (homeSquad._stats._goals > awaySquad._stats._goals)
            {
                commentSel.Add(Utils.StringFormat(ScriptLocalization.SC_L_1, awayClub.ClubName));
                commentClub.Add(awayClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.SC_HW_1));
                commentClub.Add(homeClub.ClubID);
            }
            else if (awaySquad._stats._goals > homeSquad._stats._goals)
            {
                commentSel.Add(Utils.StringFormat(ScriptLocalization.SC_L_1, homeClub.ClubName));
                commentClub.Add(homeClub.ClubID);
                commentSel.Add(Utils.StringFormat(ScriptLocalization.SC_AW_1));
                commentClub.Add(awayClub.ClubID);
            }

            // A side with no shots on target yet gets a low-shots line naming it, in its own
            // colours.
            if (homeSquad._stats._shotsOnTarget == 0)
            {
                commentSel.Add(Utils.StringFormat(ScriptLocalization.SH_Low_1, homeClub.ClubName));
                commentClub.Add(homeClub.ClubID);
            }

            if (awaySquad._stats._shotsOnTarget == 0)
            {
                commentSel.Add(Utils.StringFormat(ScriptLocalization.SH_Low_1, awayClub.ClubName));
                commentClub.Add(awayClub.ClubID);
            }

            // Fewer than 8 shots in total, on or off target for both sides, adds a line with club
            // id -1, which maps to neutral colours below.
            if ((homeSquad._stats._shotsOnTarget + homeSquad._stats._shotsOffTarget + awaySquad._stats._shotsOnTarget + awaySquad._stats._shotsOffTarget) < 8)
            {
                commentSel.Add(Utils.StringFormat(ScriptLocalization.SH_Low_2));
                commentClub.Add(-1);
            }
        }

        // The pool can still be empty when every fallback check fails; then no line is added, but
        // the mark is still used up below.
        if (commentSel.Count > 0)
        {
            // Integer Random.Range excludes the upper bound, so this picks a valid index
            // uniformly; with 6 candidates it returns 0..5.
            int selected = Random.Range(0, commentSel.Count);
            // Map the stored id back to a Club for colours; an id matching neither club, such as
            // -1, gives the neutral style.
            if (commentClub[selected] == homeClub.ClubID)
            {
                // Zero delay, so the line is shown at once; the earlier one-second check means it
                // does not cut off a fresh line.
                AddCommentary(commentSel[selected], homeClub, 0.0f);
            }
            else if (commentClub[selected] == awayClub.ClubID)
            {
                AddCommentary(commentSel[selected], awayClub, 0.0f);
            }
            else
            {
                AddCommentary(commentSel[selected], null, 0.0f);
            }
        }

        // Advancing here, whether or not a line was added, means each mark gets only one attempt
        // past the early return, and the next call waits for the following mark.
        nextQuietCommentaryIdx += 1;
    }
}
