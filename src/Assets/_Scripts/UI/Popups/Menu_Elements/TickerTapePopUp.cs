/*
 * Shows queued ticker-tape messages in a popup. Each message has a speaker avatar and title, text
 * that types out letter by letter, an optional back button and a set of action buttons chosen by
 * the entry's panel type. ShowMessage fills the popup from a TickerTapeEntry and brings it in.
 * Update then advances the typing every frame through UpdateDisplayedText. OnAccept and OnDecline
 * act on the current entry held in thisEntry: they change game state, queue follow-up entries
 * through PanelManager.ShowTickerTapeMessage, open another panel or load the stadium scene.
 * Afterwards the popup either reuses itself for the next queued entry from the same speaker, or
 * dismisses itself and asks TickerTapeList for the next message.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup is a BasePanel, so showing and hiding go through BringIn, Dismiss and the base class's
/// dismiss-complete callback. The overrides below hook the navigation-button lock and the typing
/// into that cycle.
/// </summary>
public class TickerTapePopUp : BasePanel
{
    /// <summary>
    /// Seconds per revealed character. At 0.015 about 66 characters appear per second, so a
    /// 300-character message takes 4.5 seconds to finish typing.
    /// </summary>
    const float timeToNextLetter = 0.015f;

    /// <summary>
    /// Two title lines under the avatar. ShowMessage sets both from whichever actor the entry
    /// carries: a name or board heading on top, a role or group line below.
    /// </summary>
    public Text titleTextTop;
    public Text titleTextBottom;

    public Text messageText;
    /// <summary>
    /// button1 is the back button. It is hidden when the entry has no back text, and while it is
    /// hidden Update skips the base panel's per-frame handling.
    /// </summary>
    public GameObject button1;
    public GameObject instQuitBtn;

    public Text button1Text;

    /// <summary>
    /// Parallel arrays: actionBtnsText[i] is the label of actionBtns[i]. SetUpActionBtns loops over
    /// actionBtns.Length, so actionBtnsText must be at least as long. The order in which labels are
    /// given there matches the acceptBtnNumber cases that OnAccept switches on.
    /// </summary>
    public GameObject[] actionBtns;
    public Text[] actionBtnsText;

    public Avatar avatar;

    /// <summary>
    /// Card panels returned by OnSelectStaffCard, OnSelectPlayerCard and OnSelectYouthPlayerCard.
    /// The search and info cards are for people at other clubs; the my-club cards are for the
    /// user's own staff and players.
    /// </summary>
    public StaffSearchDataCard staffDataCard;
    public BasePanel[] myClubStaffDataCards = new BasePanel[10];
    public PlayerInfo_Panel playerDataCard;
    public PlayerInfo_Panel youthPlayerDataCard;
    public MyStaffDataCard myStaffDataCards;
    public PlayerInfo_Panel myPlayerDataCards;

    /// <summary>
    /// friendlyTeamSelect opens when a FriendlyGameSelect entry is accepted. jobScreenPanel is put
    /// into agent mode for job searches when the user has no club.
    /// </summary>
    public FriendlyTeamSelect friendlyTeamSelect;
    public JobsScreen_Panel jobScreenPanel;

    /// <summary>
    /// Seconds since the current message started typing. StartTickerTape resets it, Update adds
    /// each frame's time, and OnClickThrough jumps it just past the end.
    /// </summary>
    private float timeOnScreen;
    /// <summary>
    /// Full text of the current message. A null value makes ShowMessage return false and makes
    /// UpdateDisplayedText leave the text component unchanged.
    /// </summary>
    private string displayText;

    /// <summary>
    /// The entry currently on screen. OnAccept, OnDecline, DoPraisePerformance and
    /// DoDemandImprovement read its panel type, speaker, agent and param1 to param3.
    /// CanSamePanelBeUsed compares it with the next queued entry.
    /// </summary>
    private TickerTapeEntry thisEntry;

    /// <summary>
    /// True from a successful ShowMessage or ShowMessageFromSameAvatar until DismissThisPanel.
    /// IsShowingMsg exposes it to other code.
    /// </summary>
    private bool showingMsg;

    /// <summary>
    /// The navigation buttons are disabled and typing starts only when calledByManager is true.
    /// DismissCompleteEvent turns the navigation buttons back on once the popup has finished
    /// leaving.
    /// </summary>
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager == true)
        {
            PanelManager.Instance.EnableNavButtons(false);
            StartTickerTape();
        }
    }

    /// <summary>
    /// Prepares the popup for one entry and brings it in. It returns false, without bringing the
    /// popup in, when the entry has no message text. Game advance is halted and thisEntry replaced
    /// before that check, so a false result still leaves both changed.
    /// </summary>
    public bool ShowMessage(TickerTapeEntry entry)
    {
        GameController.Instance.HaltAdvance();

        thisEntry = entry;

        displayText = TickerTapeEntry.GetMessage(entry);
        if (displayText == null)
        {
            return false;
        }

        //set up avatar based on the type of actor involved in ticker tape message
        if (entry.GetMsgStaff() != null)
        {
            // The first actor found wins, in the order staff, player, club board, agent. If the
            // entry has none of them, the avatar and titles keep whatever the previous message
            // left there.
            avatar.SetFromSeed(entry.GetMsgStaff()._avatarID);

            titleTextTop.text = entry.GetMsgStaff().Name;
            titleTextBottom.text = Utils.GetRoleString(entry.GetMsgStaff().Position);

            // A player retiring through injury is announced in a staff voice. If that player is
            // found and the user has a club, the avatar is dressed in the club's two colours and
            // the lower title shows the player's role instead of the staff role.
            if (entry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerRetiresDueToInjury)
            {
                // param1 carries the player ID for this panel type. Find returns null when no
                // player matches, which skips the kit and title change.
                Player p = DataManager.Instance.Players.Find(x => x._pID == entry.param1);
                if (p != null)
                {
                    if (GameController.Instance.GetMyClub() != null)
                    {
                        avatar.SetPlayerClothes(1, Utils.HexToColor(GameController.Instance.GetMyClub().Color1), Utils.HexToColor(GameController.Instance.GetMyClub().Color2));
                        titleTextBottom.text = p.GetRoleString();
                    }
                }
            }
        }
        else if (entry.GetMsgPlayer() != null)
        {
            avatar.SetFromSeed(entry.GetMsgPlayer()._avatarID);
            // Players are drawn wearing their own kit colours 1 and 2.
            avatar.SetPlayerClothes(1, entry.GetMsgPlayer().GetKitColor(1), entry.GetMsgPlayer().GetKitColor(2));

            titleTextTop.text = entry.GetMsgPlayer().PlayerName;
            titleTextBottom.text = entry.GetMsgPlayer().GetRoleString();
        }
        else if (entry.GetMsgClub() != null)
        {
            // Board messages use an avatar seed derived from the club, with the fixed localized
            // chairman and board-of-directors titles.
            avatar.SetFromSeed(Avatar.GetSeedForBoard(entry.GetMsgClub()));
            titleTextTop.text = ScriptLocalization.Chairman;
            titleTextBottom.text = ScriptLocalization.Board_of_Directors;
        }
        else if (entry.agent != -1)
        {
            // agent is -1 when the entry has no agent. Any other value is an agent index, used for
            // both the avatar seed and the displayed name.
            avatar.SetFromSeed(Utils.GetAgentAvatar(entry.agent));
            titleTextTop.text = Utils.GetAgentName(entry.agent);
            titleTextBottom.text = ScriptLocalization.Agent;
        }

        // Null and empty back text both hide the back button. That also stops Update from calling
        // base.Update for this message.
        if (entry.backBtnText == null || entry.backBtnText == string.Empty)
        {
            button1.SetActive(false);
        }
        else
        {
            button1.SetActive(true); //turn on back button
            button1Text.text = entry.backBtnText;
        }

        // instQuitBtn may be left unassigned in the scene, so it is only toggled when present.
        if(instQuitBtn != null)
        {
            instQuitBtn.SetActive(entry.showInstQuit);
        }

        //set up Action btns
        SetUpActionBtns(entry);

        // showingMsg is raised only on the success path. The early return for missing text leaves
        // it as it was.
        showingMsg = true;

        // Typing and the navigation-button lock happen in the BringIn(bool) override only when its
        // calledByManager argument is true.
        BringIn();

        return true;
    }

    /// <summary>
    /// Reuses the popup already on screen for the next entry from the same speaker. It skips avatar
    /// and title setup, restarts typing directly because the panel is already visible, and removes
    /// the entry from TickerTapeList itself. It returns false, with nothing changed on screen, when
    /// the entry has no message text.
    /// </summary>
    private bool ShowMessageFromSameAvatar(TickerTapeEntry entry)
    {
        GameController.Instance.HaltAdvance();

        thisEntry = entry;

        displayText = TickerTapeEntry.GetMessage(entry);
        if (displayText == null)
        {
            return false;
        }

        if (entry.backBtnText == null || entry.backBtnText == string.Empty)
        {
            button1.SetActive(false);
        }
        else
        {
            button1.SetActive(true); //turn on back button
            button1Text.text = entry.backBtnText;
        }

        if (instQuitBtn != null)
        {
            instQuitBtn.SetActive(entry.showInstQuit);
        }

        //set up Action btns
        SetUpActionBtns(entry);

        showingMsg = true;

        // StartTickerTape resets timeOnScreen to zero, so the new text types out from its first
        // letter in the same popup.
        StartTickerTape();

        // Removal happens only on the success path. On a false return, the callers at the end of
        // OnAccept and OnDecline remove the entry themselves.
        TickerTapeList.RemoveEntry(entry);

        return true;
    }

    /// <summary>
    /// Labels and shows the action buttons for the entry's panel type. Every case walks the whole
    /// actionBtns array. A non-null label activates the button and sets its text, a null label
    /// hides it, and a slot whose button or text is unassigned is skipped. The label order in each
    /// case is the acceptBtnNumber order used by OnAccept for the same panel type.
    /// </summary>
    private void SetUpActionBtns(TickerTapeEntry entry)
    {
        switch (entry.panelType)
        {
            // Philosophy choice: button i is labelled with playing style i + 1, and any index for
            // which GetPlayingStyleString returns null is hidden. OnAccept adds one to the button
            // number to reach the same style, so button 0 selects style 1.
            case TickerTapeEntry.TickerTapePanelType.BoardSetPhilosophy:
            case TickerTapeEntry.TickerTapePanelType.BoardSetPhilosophyForCustom:
                int i;
                for (i = 0; i < actionBtns.Length; i++)
                {
                    string buttonName = null;
                    buttonName = Utils.GetPlayingStyleString(i + 1);

                    if (actionBtns[i] != null && actionBtnsText[i] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[i].SetActive(true);
                            actionBtnsText[i].text = buttonName;
                        }
                        else
                        {
                            actionBtns[i].SetActive(false);
                        }
                    }
                }
                break;
            // Bonus options in the order OnAccept expects: 0 no bonus, 1 five percent, 2 ten
            // percent. Any further buttons are hidden.
            case TickerTapeEntry.TickerTapePanelType.ManagerRequestsBonus:
                int j;
                for (j = 0; j < actionBtns.Length; j++)
                {
                    string buttonName = null;
                    switch (j)
                    {
                        case 0:
                            buttonName = ScriptLocalization.Nothing;
                            break;
                        case 1:
                            buttonName = "5%";
                            break;
                        case 2:
                            buttonName = "10%";
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[j] != null && actionBtnsText[j] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[j].SetActive(true);
                            actionBtnsText[j].text = buttonName;
                        }
                        else
                        {
                            actionBtns[j].SetActive(false);
                        }
                    }
                }
                break;
            // Rate now, remind later and never ask again match OnAccept's RateApp cases 0, 1 and
            // 2.
            case TickerTapeEntry.TickerTapePanelType.RateApp:
                int l;
                for (l = 0; l < actionBtns.Length; l++)
                {
                    string buttonName = null;
                    switch (l)
                    {
                        case 0:
                            buttonName = ScriptLocalization.RateButton;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.RateRemind;
                            break;
                        case 2:
                            buttonName = ScriptLocalization.RateDontAskAgain;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[l] != null && actionBtnsText[l] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[l].SetActive(true);
                            actionBtnsText[l].text = buttonName;
                        }
                        else
                        {
                            actionBtns[l].SetActive(false);
                        }
                    }
                }
                break;
            // Two choices. OnAccept sends 0 to the increase-funds conversation and 1 to the
            // new-contract reply.
            case TickerTapeEntry.TickerTapePanelType.TalkToBoardIntro:
                int p;
                for (p = 0; p < actionBtns.Length; p++)
                {
                    string buttonName = null;
                    switch (p)
                    {
                        case 0:
                            buttonName = ScriptLocalization.IncreaseFunds;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.NewContract;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[p] != null && actionBtnsText[p] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[p].SetActive(true);
                            actionBtnsText[p].text = buttonName;
                        }
                        else
                        {
                            actionBtns[p].SetActive(false);
                        }
                    }
                }
                break;
            // Button 0 asks for every budget to rise; button 1 opens the available-funds question.
            case TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFunds:
                int q;
                for (q = 0; q < actionBtns.Length; q++)
                {
                    string buttonName = null;
                    switch (q)
                    {
                        case 0:
                            buttonName = ScriptLocalization.WageAndAvailableFunds;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.Available_Funds;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[q] != null && actionBtnsText[q] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[q].SetActive(true);
                            actionBtnsText[q].text = buttonName;
                        }
                        else
                        {
                            actionBtns[q].SetActive(false);
                        }
                    }
                }
                break;
            // Button 0 is squad development and button 1 is stadium capacity. OnAccept checks for
            // an earlier request of the same kind before raising a new one.
            case TickerTapeEntry.TickerTapePanelType.TalkToBoardAvailableFundsQ1:
                int r;
                for (r = 0; r < actionBtns.Length; r++)
                {
                    string buttonName = null;
                    switch (r)
                    {
                        case 0:
                            buttonName = ScriptLocalization.SquadDevelopment;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.IncreaseCapcity;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[r] != null && actionBtnsText[r] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[r].SetActive(true);
                            actionBtnsText[r].text = buttonName;
                        }
                        else
                        {
                            actionBtns[r].SetActive(false);
                        }
                    }
                }
                break;
            // Buttons 2 and 3 appear only when preSeason is true; otherwise they are hidden.
            case TickerTapeEntry.TickerTapePanelType.TalkToManagerIntro:
                bool preSeason;
                // preSeason is false from 1 June to 15 August and true on every other date.
                // Example: 10 July has month 7, inside the first range, so preSeason is false and
                // two buttons show. 20 August fails both ranges, so preSeason is true and four
                // buttons show.
                DateTime date = DateManager.GetDate();
                if ((date.Month > 5 && date.Month < 8) || (date.Month == 8 && date.Day < 16))
                {
                    preSeason = false;
                }
                else
                {
                    preSeason = true;
                }

                int s;
                for (s = 0; s < actionBtns.Length; s++)
                {
                    string buttonName = null;
                    switch (s)
                    {
                        case 0:
                            buttonName = ScriptLocalization.Suggest_Tactics;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.TM_ForcePlaystyle;
                            break;
                        case 2:
                            if (preSeason)
                            {
                                buttonName = ScriptLocalization.TM_Performance;
                            }
                            else
                            {
                                buttonName = null;
                            }
                            break;
                        case 3:
                            if (preSeason)
                            {
                                buttonName = ScriptLocalization.TM_PoorDiscipline;
                            }
                            else
                            {
                                buttonName = null;
                            }
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[s] != null && actionBtnsText[s] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[s].SetActive(true);
                            actionBtnsText[s].text = buttonName;
                        }
                        else
                        {
                            actionBtns[s].SetActive(false);
                        }
                    }
                }

                break;
            case TickerTapeEntry.TickerTapePanelType.TalkToManagerMonthly:
                int u;
                // param1 changes only the wording of button 0. Buttons 1 to 3 are the same in both
                // branches, and OnAccept tells the two cases apart by param1 in the same way.
                if (entry.param1 == 0)  //was player improving - option to ask question
                {
                    for (u = 0; u < actionBtns.Length; u++)
                    {
                        string buttonName = null;
                        switch (u)
                        {
                            case 0:
                                buttonName = ScriptLocalization.TM_DemandImprovements;
                                break;
                            case 1:
                                buttonName = ScriptLocalization.TM_PoorDiscipline;
                                break;
                            case 2:
                                buttonName = ScriptLocalization.Suggest_Tactics;
                                break;
                            case 3:
                                buttonName = ScriptLocalization.Nothing;
                                break;
                            default:
                                buttonName = null;
                                break;
                        }

                        if (actionBtns[u] != null && actionBtnsText[u] != null)
                        {
                            if (buttonName != null)
                            {
                                actionBtns[u].SetActive(true);
                                actionBtnsText[u].text = buttonName;
                            }
                            else
                            {
                                actionBtns[u].SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    int w;
                    for (w = 0; w < actionBtns.Length; w++)
                    {
                        string buttonName = null;
                        switch (w)
                        {
                            case 0:
                                buttonName = ScriptLocalization.TM_PraisePerformance;
                                break;
                            case 1:
                                buttonName = ScriptLocalization.TM_PoorDiscipline;
                                break;
                            case 2:
                                buttonName = ScriptLocalization.Suggest_Tactics;
                                break;
                            case 3:
                                buttonName = ScriptLocalization.Nothing;
                                break;
                            default:
                                buttonName = null;
                                break;
                        }

                        if (actionBtns[w] != null && actionBtnsText[w] != null)
                        {
                            if (buttonName != null)
                            {
                                actionBtns[w].SetActive(true);
                                actionBtnsText[w].text = buttonName;
                            }
                            else
                            {
                                actionBtns[w].SetActive(false);
                            }
                        }
                    }
                }
                break;
            // Button 0 praises and button 1 demands improvements. OnAccept passes them to
            // DoPraisePerformance or DoDemandImprovement.
            case TickerTapeEntry.TickerTapePanelType.TalkToManagerPerformance:
                int x;
                for (x = 0; x < actionBtns.Length; x++)
                {
                    string buttonName = null;
                    switch (x)
                    {
                        case 0:
                            buttonName = ScriptLocalization.TM_PraisePerformance;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.TM_DemandImprovements;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[x] != null && actionBtnsText[x] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[x].SetActive(true);
                            actionBtnsText[x].text = buttonName;
                        }
                        else
                        {
                            actionBtns[x].SetActive(false);
                        }
                    }
                }
                break;
            // Button 0 is not now, 1 a one-year renewal at the current wage, 2 a two-year renewal
            // at a raised wage. OnAccept applies the training rating increase for all three.
            case TickerTapeEntry.TickerTapePanelType.StaffTrainingComplete:
                int y;
                for (y = 0; y < actionBtns.Length; y++)
                {
                    string buttonName = null;
                    switch (y)
                    {
                        case 0:
                            buttonName = ScriptLocalization.NotNow;
                            break;
                        case 1:
                            buttonName = ScriptLocalization._1Year;
                            break;
                        case 2:
                            buttonName = ScriptLocalization._2Year;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[y] != null && actionBtnsText[y] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[y].SetActive(true);
                            actionBtnsText[y].text = buttonName;
                        }
                        else
                        {
                            actionBtns[y].SetActive(false);
                        }
                    }
                }
                break;
            // Objections to the board's targets: button 0 says the budget is too small, button 1
            // says the targets are unrealistic.
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappy:
                int z;
                for (z = 0; z < actionBtns.Length; z++)
                {
                    string buttonName = null;
                    switch (z)
                    {
                        case 0:
                            buttonName = ScriptLocalization.NotEnoughBudget;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.TargetsUnrealistic;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[z] != null && actionBtnsText[z] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[z].SetActive(true);
                            actionBtnsText[z].text = buttonName;
                        }
                        else
                        {
                            actionBtns[z].SetActive(false);
                        }
                    }
                }
                break;
            // Button 0 agrees to the new target, 1 keeps the old one, 2 resigns. Pressing 2 in
            // OnAccept leads to a resignation confirmation.
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyTargets2:
                int aa;
                for (aa = 0; aa < actionBtns.Length; aa++)
                {
                    string buttonName = null;
                    switch (aa)
                    {
                        case 0:
                            buttonName = ScriptLocalization.AgreeToNewTarget;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.AgreeToOldTarget;
                            break;
                        case 2:
                            buttonName = ScriptLocalization.Resign;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[aa] != null && actionBtnsText[aa] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[aa].SetActive(true);
                            actionBtnsText[aa].text = buttonName;
                        }
                        else
                        {
                            actionBtns[aa].SetActive(false);
                        }
                    }
                }
                break;
            // Button 0 is for higher rated jobs and button 1 for lower rated ones. OnAccept passes
            // 1 or 0 respectively as param1 to the follow-up country question.
            case TickerTapeEntry.TickerTapePanelType.AgentJobSearchIntro:
                int ab;
                for (ab = 0; ab < actionBtns.Length; ab++)
                {
                    string buttonName = null;
                    switch (ab)
                    {
                        case 0:
                            buttonName = ScriptLocalization.HigherRatedJobs;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.LowerRatedJobs;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[ab] != null && actionBtnsText[ab] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[ab].SetActive(true);
                            actionBtnsText[ab].text = buttonName;
                        }
                        else
                        {
                            actionBtns[ab].SetActive(false);
                        }
                    }
                }
                break;
            // Button 0 is the preferred country and button 1 any country. OnAccept turns the index
            // into the second flag of the agent-mode job search.
            case TickerTapeEntry.TickerTapePanelType.AgentCountryRequest:
                int ac;
                for (ac = 0; ac < actionBtns.Length; ac++)
                {
                    string buttonName = null;
                    switch (ac)
                    {
                        case 0:
                            buttonName = ScriptLocalization.Preferredcountry;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.Anycountry;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[ac] != null && actionBtnsText[ac] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[ac].SetActive(true);
                            actionBtnsText[ac].text = buttonName;
                        }
                        else
                        {
                            actionBtns[ac].SetActive(false);
                        }
                    }
                }
                break;
            // Button 0 makes the assistant permanent manager; button 1 makes him interim manager.
            case TickerTapeEntry.TickerTapePanelType.PromoteAssistantManagerToManagerAllSeason:
                int cc;
                for (cc = 0; cc < actionBtns.Length; cc++)
                {
                    string buttonName = null;
                    switch (cc)
                    {
                        case 0:
                            buttonName = ScriptLocalization.PermanentManager;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.InterimManager;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[cc] != null && actionBtnsText[cc] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[cc].SetActive(true);
                            actionBtnsText[cc].text = buttonName;
                        }
                        else
                        {
                            actionBtns[cc].SetActive(false);
                        }
                    }
                }
                break;
            // The option set depends on whether the club has a manager. With none, or one whose
            // StaffID is -1, the assistant may also be offered the manager role, giving three
            // buttons; otherwise there are two. OnAccept repeats the same test, so index 1 means
            // the manager offer in the first case and the improved contract in the second. Both
            // checks must change together.
            case TickerTapeEntry.TickerTapePanelType.AssistantResigns:
                Club myClub = GameController.Instance.GetMyClub();
                // If the user has no club, no button is touched. The buttons then keep their
                // states from the previous message.
                if (myClub != null)
                {
                    Staff manager = (Staff)myClub.GetStaffMember(StaffType.Manager);
                    if (manager == null || manager.StaffID == -1)
                    {
                        int ad;
                        for (ad = 0; ad < actionBtns.Length; ad++)
                        {
                            string buttonName = null;
                            switch (ad)
                            {
                                case 0:
                                    buttonName = ScriptLocalization.Acceptresignation;
                                    break;
                                case 1:
                                    buttonName = ScriptLocalization.OfferManager;
                                    break;
                                case 2:
                                    buttonName = ScriptLocalization.OfferImprovedContract;
                                    break;
                                default:
                                    buttonName = null;
                                    break;
                            }

                            if (actionBtns[ad] != null && actionBtnsText[ad] != null)
                            {
                                if (buttonName != null)
                                {
                                    actionBtns[ad].SetActive(true);
                                    actionBtnsText[ad].text = buttonName;
                                }
                                else
                                {
                                    actionBtns[ad].SetActive(false);
                                }
                            }
                        }
                    }
                    else
                    {
                        int ae;
                        for (ae = 0; ae < actionBtns.Length; ae++)
                        {
                            string buttonName = null;
                            switch (ae)
                            {
                                case 0:
                                    buttonName = ScriptLocalization.Acceptresignation;
                                    break;
                                case 1:
                                    buttonName = ScriptLocalization.OfferImprovedContract;
                                    break;
                                default:
                                    buttonName = null;
                                    break;
                            }

                            if (actionBtns[ae] != null && actionBtnsText[ae] != null)
                            {
                                if (buttonName != null)
                                {
                                    actionBtns[ae].SetActive(true);
                                    actionBtnsText[ae].text = buttonName;
                                }
                                else
                                {
                                    actionBtns[ae].SetActive(false);
                                }
                            }
                        }
                    }
                }

                break;
            // Each label matches an external page that OnAccept opens for the same index.
            case TickerTapeEntry.TickerTapePanelType.CommunityJoin:
                int af;
                for (af = 0; af < actionBtns.Length; af++)
                {
                    string buttonName = null;
                    switch (af)
                    {
                        case 0:
                            buttonName = ScriptLocalization.Facebook;
                            break;
                        case 1:
                            buttonName = ScriptLocalization.Twitter;
                            break;
                        case 2:
                            buttonName = ScriptLocalization.Forums;
                            break;
                        default:
                            buttonName = null;
                            break;
                    }

                    if (actionBtns[af] != null && actionBtnsText[af] != null)
                    {
                        if (buttonName != null)
                        {
                            actionBtns[af].SetActive(true);
                            actionBtnsText[af].text = buttonName;
                        }
                        else
                        {
                            actionBtns[af].SetActive(false);
                        }
                    }
                }
                break;
            // Any other panel type gets a single advance button labelled with the entry's
            // advanceBtnText. Unlike the cases above, unassigned slots are not checked here.
            default:
                for (int ag = 0; ag < actionBtns.Length; ag++)
                {
                    if (ag == 0)
                    {
                        actionBtns[ag].SetActive(true);
                        actionBtnsText[ag].text = entry.advanceBtnText;
                    }
                    else
                    {
                        actionBtns[ag].SetActive(false);
                    }
                }
                break;
        }
       
    }

    /// <summary>
    /// Restarts typing from the first letter and starts the avatar talking. UpdateDisplayedText
    /// stops the talking once every letter is visible.
    /// </summary>
    private void StartTickerTape()
    {
        timeOnScreen = 0;
        // Drawing at once with timeOnScreen 0 renders the whole new message transparent, so the
        // previous message's text is replaced before the next frame.
        UpdateDisplayedText();

        avatar.Speak(true);
    }

    /// <summary>
    /// Runs every frame. The base panel's per-frame handling runs only while the back button is
    /// active, but the typing always advances.
    /// </summary>
    public override void Update()
    {
        if (button1.activeSelf == true)
        {
            base.Update();         
        }
        timeOnScreen += Time.deltaTime;

        UpdateDisplayedText();
    }

    /// <summary>
    /// Reveals the first timeOnScreen / timeToNextLetter characters. Example: after 0.3 seconds,
    /// 0.3 / 0.015 = 20, so 20 characters are visible. The remaining characters stay in the string
    /// wrapped in a fully transparent colour, so they keep their place in the layout and lines do
    /// not reflow as letters appear.
    /// </summary>
    private void UpdateDisplayedText()
    {
        float lettersToShow = timeOnScreen / timeToNextLetter;

        if(displayText != null)
        {
            int textLength = displayText.Length;

            // Clamping keeps both Substring calls inside the string once typing has finished. From
            // then on, Speak(false) is called every frame.
            if (lettersToShow > textLength)
            {
                lettersToShow = textLength;
                avatar.Speak(false);
            }

            int remainingLetters = textLength - (int)lettersToShow;

            // The visible part uses the Text component's own colour converted to hex, so the
            // inspector colour still applies under rich text. The hidden part uses colour
            // 00000000, which has zero alpha.
            messageText.text = "<color=#" + Utils.ColorToHex(messageText.color) + ">" + displayText.Substring(0, (int)lettersToShow) +
                "</color><color=#00000000>" + displayText.Substring((int)lettersToShow, remainingLetters) + "</color>";
        }
    }

    /// <summary>
    /// Skips to the end of the typing by setting the time one letter past the last character, so
    /// the next UpdateDisplayedText clamps and shows everything. For 200 characters that is 201 ×
    /// 0.015 = 3.015 seconds. displayText must be set before this is called.
    /// </summary>
    public void OnClickThrough()
    {
        timeOnScreen = (displayText.Length + 1) * timeToNextLetter; //set to end of text
    }

    /// <summary>
    /// True when the next queued entry has the same speaker as the current one: the same staff ID,
    /// player ID, club ID or agent index. Each comparison counts only when both entries have that
    /// kind of actor. A null entry on either side gives false.
    /// </summary>
    public bool CanSamePanelBeUsed(TickerTapeEntry nextEntry)
    {
        if (nextEntry != null && thisEntry != null)
        {
            if ((nextEntry.GetMsgStaff() != null && thisEntry.GetMsgStaff() != null && nextEntry.GetMsgStaff().StaffID == thisEntry.GetMsgStaff().StaffID) ||
            (nextEntry.GetMsgPlayer() != null && thisEntry.GetMsgPlayer() != null && nextEntry.GetMsgPlayer()._pID == thisEntry.GetMsgPlayer()._pID) ||
            (nextEntry.GetMsgClub() != null && thisEntry.GetMsgClub() != null && nextEntry.GetMsgClub().ClubID == thisEntry.GetMsgClub().ClubID) ||
            (nextEntry.agent != -1 && thisEntry.agent != -1 && nextEntry.agent == thisEntry.agent))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Handles the decline choice for the current entry. Some panel types change state, some queue
    /// a follow-up entry, and others do nothing. Afterwards the popup moves on to the next queued
    /// entry, reusing itself when that entry has the same speaker.
    /// </summary>
    public void OnDecline()
    {
        BasePanel panelToShow = null;

        switch (thisEntry.panelType)
        {
            case TickerTapeEntry.TickerTapePanelType.ManagerStaffNotWanted:
            case TickerTapeEntry.TickerTapePanelType.ManagerStaffNotWanted2:
                // param1 holds the ID of the staff member the manager wants removed. The manager
                // escalates only when that person exists and the speaker's Personality is 4 or
                // more; otherwise he accepts the refusal.
                Staff staffToLeave = TickerTapeEntry.GetStaff(thisEntry.param1);
                if (staffToLeave != null && thisEntry.GetMsgStaff().Personality >= 4)
                {
                    // Only an assistant manager or coach leads to a termination demand. The staff
                    // ID passed after -1 becomes the new entry's param1, which the
                    // ManagerDemandsStaffTermination cases in OnAccept and OnDecline read back.
                    if (staffToLeave.Position == StaffType.AssistantManager || staffToLeave.Position == StaffType.Coach)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerDemandsStaffTermination,
                            ScriptLocalization.Refuse, ScriptLocalization.Accept, -1, (int)staffToLeave.StaffID);
                    }
                    else
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerStaffTerminationRejected, null, ScriptLocalization.ButtonOkay);
                    }
                }
                else
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerStaffTerminationRejected, null, ScriptLocalization.ButtonOkay);
                }
                break;
            // All six behaviour types reject the fine in the same way. param2 is handed to
            // MoraleManager unchanged, and a missing player skips the call.
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour2:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour3:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour6:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour4:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour5:
                Player p = TickerTapeEntry.GetPlayer(thisEntry.param1);
                if (p == null)
                {
                    break;
                }
                MoraleManager.OnRejectPlayerFine(p, thisEntry.param2); 

                break;
            case TickerTapeEntry.TickerTapePanelType.ScoutSearchTooBusy:
                // param1 holds the playing position of the search as its integer value; the
                // decline cancels that search.
                TransferMarket.CancelScoutSearch((PlayingPosition)thisEntry.param1);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyle:
                // Without a real manager (null or StaffID -1), no reply is queued.
                if (thisEntry.GetMsgStaff() == null || thisEntry.GetMsgStaff().StaffID == -1)
                {
                    break;
                }
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyleNo, null, ScriptLocalization.ButtonOkay);
                break;
            case TickerTapeEntry.TickerTapePanelType.CoachAdoptPlaystyle:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.CoachAdoptPlaystyleNo, null, ScriptLocalization.ButtonOkay);
                break;
            // Declining either end-of-season renewal makes the user leave the club as fired.
            case TickerTapeEntry.TickerTapePanelType.EndSeasonExpireNewDeal2Year:

                LeaveClub(true);

                break;
            case TickerTapeEntry.TickerTapePanelType.EndSeasonExpireNewDeal1Year:
                LeaveClub(true);
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerUnhappy:
                MoraleManager.AdjustPlayersMorale(thisEntry.GetMsgPlayer(), -10);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerWantsImprovedDeal:
                if (thisEntry.GetMsgStaff() == null || thisEntry.GetMsgStaff().GetClub() == null)
                {
                    break;
                }
                // Random.Range with integer bounds returns 0 to 99, so values 0 to 49 give an even
                // chance. On that half the manager leaves, board and fan confidence both drop by
                // 40 percent, and a resignation headline is queued. On the other half only his
                // morale falls by 50.
                if (UnityEngine.Random.Range(0, 100) < 50)
                {
                    thisEntry.GetMsgStaff().GetClub()._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);
                    MoraleManager.AdjustBoardConfidenceInYouByPercentage(-40);
                    MoraleManager.AdjustFansConfidenceInYouByPercentage(-40);
                    //newspaper
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ManagerResigns, thisEntry.GetMsgStaff().StaffID);
                }
                else
                {
                    MoraleManager.AdjustSTaffMorale(thisEntry.GetMsgStaff(), -50);
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardBudgetsSet:
                // Turning down the board's budgets leads to the objection question. Its action
                // buttons come from the BoardTargetNotHappy case of SetUpActionBtns.
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappy,
                            null, ScriptLocalization.TargetsUnrealistic);
                break;
            // Backing out of any of these board replies leads to a resignation confirmation, with
            // the originating panel type passed in as param1.
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget1:
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget2:
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget3:
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget4:
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyTargets1:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsResign,
                            ScriptLocalization.Back, ScriptLocalization.Resign, -1, (int)thisEntry.panelType);
                break;
            // Declining the resignation returns to the budgets-set entry, so the user can go round
            // the conversation again.
            case TickerTapeEntry.TickerTapePanelType.BoardTargetsResign:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardBudgetsSet,
                            ScriptLocalization.BtnNo, ScriptLocalization.BtnYes);
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentOffer:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.agent, TickerTapeEntry.TickerTapePanelType.AgentNo, null, ScriptLocalization.ButtonOkay);
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentRenewal:
                DataManager.Instance.CurrentUser.SetAgent(-1); //no agent
                break;
            case TickerTapeEntry.TickerTapePanelType.MakeAssistantManagerPromotionPermenant:
                GameController.Instance.GetMyClub()._staffController.RestoreManagerToAssistantManager();
                break;
            // param3 equal to 1 is the only case in which declining dismisses this staff member;
            // any other value leaves him in post.
            case TickerTapeEntry.TickerTapePanelType.AssistantManPromoteOfferYes:
                if (thisEntry.param3 != 1)  //param3 set to the value to say they decided to qualify before accpeting offer to keep job
                {
                    break;
                }
                //decided to leave instead
                Club myClub = GameController.Instance.GetMyClub();
                if (myClub == null)
                {
                    break;
                }
                myClub._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerDemandsStaffTermination:
                Staff staffMember = TickerTapeEntry.GetStaff(thisEntry.param1);
                if (staffMember == null || staffMember.GetClub() == null)
                {
                    break;
                }
                // A target rated more than 4 below the speaker makes the manager threaten to quit.
                // Example: with a manager rated 70, a staff member rated 65 gives 65 < 66, a
                // threat. One rated 66 is not below 66, so the manager's morale drops by 30
                // percent and a furious reply is queued instead.
                if (staffMember.Rating < thisEntry.GetMsgStaff().Rating - 4)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerThreatensQuitStaffTermination,
                                                                               ScriptLocalization.Refuse, ScriptLocalization.AGREE, -1, 
                                                                               (int)staffMember.StaffID);
                }
                else
                {
                    MoraleManager.AdjustStaffMoraleByPercentage(staffMember.GetClub(), StaffType.Manager, -30);
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerFuriousWithNoStaffTermination,
                                                                               null, ScriptLocalization.ButtonOkay, -1, 
                                                                               (int)staffMember.StaffID);
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerThreatensQuitStaffTermination:
                // Pending entries from this manager are dropped first, so his resignation message
                // is not followed by older messages in his name.
                TickerTapeList.RemoveEntriesFromStaff(thisEntry.GetMsgStaff());
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerResignsStaffTermination
                                                                           , null, ScriptLocalization.ButtonOkay);
                break;
            // Declining an offer passes param1 to param3 unchanged to the next offer. With an
            // agent, the agent improves it; without one, the club makes its best offer.
            case TickerTapeEntry.TickerTapePanelType.ContractOfferWithAgent:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferAgentImprove,
                                                                               null, ScriptLocalization.Okay, -1, thisEntry.param1, thisEntry.param2, thisEntry.param3);
                break;
            case TickerTapeEntry.TickerTapePanelType.ContractOfferWithoutAgent:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferBest,
                                                                               ScriptLocalization.Decline, ScriptLocalization.Accept, -1, thisEntry.param1, thisEntry.param2, thisEntry.param3);
                break;
            case TickerTapeEntry.TickerTapePanelType.ContractOfferBest:
            case TickerTapeEntry.TickerTapePanelType.ContractOfferAgentImprove:
                // After a final offer is declined, the reply depends on whether the user still has
                // contract years. With 0 remaining the reply is ContractOfferDeclineNoContract,
                // which ends the job when accepted.
                if (DataManager.Instance.CurrentUser.GetRemainingContractYears() == 0)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferDeclineNoContract
                                                                                , null, ScriptLocalization.Okay);
                }
                else
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferDeclineUnderContract
                                                                                , null, ScriptLocalization.Okay);
                }
                break;
        }

        if(panelToShow != null)
        {
            DismissThisPanel();
            panelToShow.BringIn();
        }
        else
        {
            bool displayingSameAvatar = false;  //set if next ticker tape panel to be showen has the same avatar to allow for quicker transition
            // Move on to the next queued entry. If it comes from the same speaker, the popup stays
            // up and retypes; otherwise it is dismissed and TickerTapeList shows the next message.
            TickerTapeEntry nextTickerTapePanel = TickerTapeList.GetNextEntry();

            if (CanSamePanelBeUsed(nextTickerTapePanel))
            {
                displayingSameAvatar = true;
            }  

            if (displayingSameAvatar == false)
            {
                DismissThisPanel(); //just dismiss the tickertape pop up
                TickerTapeList.ShowNextMessage(); //show next pop up
            }
            else
            {
                if(displayingSameAvatar == true)
                {
                    if (ShowMessageFromSameAvatar(nextTickerTapePanel) == false) //use this same ticker tape pop up
                    {
                        //didnt show pop up, should get it out the list anyway
                        TickerTapeList.RemoveEntry(nextTickerTapePanel);
                        DismissThisPanel();
                        TickerTapeList.ShowNextMessage(); //show next pop up
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the BasePanel dismissal and clears showingMsg at once. DismissCompleteEvent runs
    /// later, when the dismissal has finished.
    /// </summary>
    public void DismissThisPanel()
    {
        Dismiss();
        showingMsg = false;
    }

    /// <summary>
    /// Called after the panel has finished its dismiss action
    /// </summary>
    public override void DismissCompleteEvent()
    {
        // Undoes the EnableNavButtons(false) call made in BringIn.
        PanelManager.Instance.EnableNavButtons(true);
        base.DismissCompleteEvent();
    }

    /// <summary>
    /// Handles the accept or action button for the current entry. acceptBtnNumber is the index of
    /// the action button pressed; it only matters for the types that SetUpActionBtns gives several
    /// buttons. After the switch, a scene load returns at once, a coins-panel result opens the
    /// buy-coins panel, any other panel replaces the popup, and with no panel the popup continues
    /// with the queue.
    /// </summary>
    public void OnAccept(int acceptBtnNumber)
    {
        // Set by a case when accepting should open another panel. It stays null when the popup
        // should just continue with the queue.
        BasePanel panelToShow = null;

        // Set through GoToStadium. Once true, the method returns without touching the popup.
        bool leavingScene = false;

        switch (thisEntry.panelType)
        {
            case TickerTapeEntry.TickerTapePanelType.ManagementChangesNeeded:
                panelToShow = PanelManager.Instance.GetPanelByName("Staff Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerTrainingGroundPoor:
                // Facility complaints and upgrade requests send the user to the stadium scene
                // through GoToStadium.
                panelToShow = GoToStadium(out leavingScene);
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerDoesntLikeTrainingGround:
                panelToShow = GoToStadium(out leavingScene);
                break;
            case TickerTapeEntry.TickerTapePanelType.AcademyFacilitiesPoor:
            case TickerTapeEntry.TickerTapePanelType.ManagerYouthFacToPoor:
                panelToShow = GoToStadium(out leavingScene);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerSquadBelow:
                panelToShow = PanelManager.Instance.GetPanelByName("Team Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerSquadNotStrongEnough:
                panelToShow = PanelManager.Instance.GetPanelByName("Team Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.SquadMoraleHigh:
            case TickerTapeEntry.TickerTapePanelType.SquadMoraleLow:
                panelToShow = PanelManager.Instance.GetPanelByName("Team Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.ScoutSearchResults:
                panelToShow = PanelManager.Instance.GetPanelByName("Transfers Targets");
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagersSquadReport:
                panelToShow = PanelManager.Instance.GetPanelByName("Manager Recommendations");
                break;
            case TickerTapeEntry.TickerTapePanelType.ScoutRequestInfo:
                panelToShow = PanelManager.Instance.GetPanelByName("Transfers Player Search");
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagersMoodNotHelping:
            case TickerTapeEntry.TickerTapePanelType.PlayerDislikesManager:
            case TickerTapeEntry.TickerTapePanelType.ManagerIntroduction:
                // For these types the manager's card opens. With no club or no manager nothing
                // opens, and the queue continues.
                Club introClub = GameController.Instance.GetMyClub();
                if (introClub == null)
                {
                    break;
                }
                Staff introManager = introClub.GetStaffMember(StaffType.Manager);
                if (introManager == null)
                {
                    break;
                }
                panelToShow = OnSelectStaffCard(introManager);
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerDislikesCoach:
                // OnSelectStaffCard returns null for a missing staff member, so the popup then
                // just continues with the queue.
                panelToShow = OnSelectStaffCard(GameController.Instance.GetMyClub().GetStaffMember(StaffType.Coach));
                break;
            case TickerTapeEntry.TickerTapePanelType.ComManagerIntroduction:
                panelToShow = OnSelectStaffCard(GameController.Instance.GetMyClub().GetStaffMember(StaffType.CommercialManager));
                break;
            case TickerTapeEntry.TickerTapePanelType.ScoutIntroduction:
                panelToShow = OnSelectStaffCard(GameController.Instance.GetMyClub().GetStaffMember(StaffType.Scout));
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerMoanInjuries:
            case TickerTapeEntry.TickerTapePanelType.SquadRehab:
            case TickerTapeEntry.TickerTapePanelType.PhysioPlayerReturn:
                panelToShow = OnSelectStaffCard(GameController.Instance.GetMyClub().GetStaffMember(StaffType.Physiotherapist));
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerDontSellPlayer:
                // param1 holds the player ID. OnSelectPlayerCard picks the youth, other-club or
                // own-club card.
                Player playerToShow = TickerTapeEntry.GetPlayer(thisEntry.param1);
                panelToShow = OnSelectPlayerCard(playerToShow);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerDontSellPlayerRes:
                Player playerThatCisResists = TickerTapeEntry.GetPlayer(thisEntry.param1);
                panelToShow = OnSelectPlayerCard(playerThatCisResists);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerMoraleLow:
                // The away trip is paid for first. If the purchase fails, the coins panel is
                // chosen and nothing else happens.
                if(PurchaseProduct(StoreManager.PurchaseID.ManagerAwayTrip) == false)
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                    break;
                }
                Club managersClub = GameController.Instance.GetMyClub();
                if(managersClub == null)
                {
                    break;
                }
                Staff manager = managersClub.GetStaffMember(StaffType.Manager);
                if(manager == null)
                {
                    break;
                }
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerAwayTrip
                                                        , null , ScriptLocalization.ButtonOkay, 2);
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardSetPhilosophy:
            case TickerTapeEntry.TickerTapePanelType.BoardSetPhilosophyForCustom:
                // Button indices start at 0 and playing styles at 1, matching the labels from
                // GetPlayingStyleString(i + 1). Example: the third button gives 2, which becomes
                // style 3.
                acceptBtnNumber++;

                DataManager.Instance.CurrentUser.PreferredPlaystyle = ((sbyte)acceptBtnNumber);
                // Choosing a new philosophy clears any earlier forcing of the manager or coach to
                // the user's style.
                DataManager.Instance.CurrentUser.ForceManagerToMatchYourPlayStyle = 0;
                DataManager.Instance.CurrentUser.ForceCoachToMatchYourPlayStyle = 0;

                Club club = GameController.Instance.GetMyClub();

                // A custom club takes the chosen style directly. Any other club keeps its own
                // PlayingStyle, and the board only replies whether the choice matches it.
                if (club.IsCustomClub())
                {
                    //can match user as no restriction on playing style
                    club.PlayingStyle = ((sbyte)acceptBtnNumber);
                }
                else
                {
                    if (acceptBtnNumber == club.PlayingStyle)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(club, TickerTapeEntry.TickerTapePanelType.BoardPhilosopyResponse1, null, ScriptLocalization.ButtonOkay);
                    }
                    else
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(club, TickerTapeEntry.TickerTapePanelType.BoardPhilosopyResponse2, null, ScriptLocalization.ButtonOkay);
                    }
                }

                // If the manager's own preference differs, a follow-up is queued: a manager with
                // Personality 5 refuses outright, and any other manager is asked to adopt the
                // style. No real manager, or matching styles, ends the case.
                Staff manager2 = club.GetStaffMember(StaffType.Manager);
                if(manager2 == null || manager2.StaffID == -1 || DataManager.Instance.CurrentUser.PreferredPlaystyle == manager2.PreferredPlaystyle)
                {
                    break;
                }
                if(manager2.Personality != 5)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager2, TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyle, ScriptLocalization.BtnNo, ScriptLocalization.BtnYes, 3);
                }
                else
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager2, TickerTapeEntry.TickerTapePanelType.ManagerWontAdoptPlaystyle, null, ScriptLocalization.ButtonOkay, 3);
                }

                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerRequestFitnessCamp:
                // After a paid fitness camp, the manager thanks the user if there is one, and the
                // coach, if present, reports squad recovery.
                if(PurchaseProduct(StoreManager.PurchaseID.FitnessCamp) == false)
                {
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                    break;
                }
                Club myClub2 = GameController.Instance.GetMyClub();
                if(myClub2 == null)
                {
                    break;
                }
                Staff staff = myClub2.GetStaffMember(StaffType.Manager);
                if (staff != null)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(staff, TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, ScriptLocalization.ButtonOkay);
                }
                Staff coach = myClub2.GetStaffMember(StaffType.Coach);
                if(coach == null)
                {
                    break;
                }
                PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.SquadRecovery, null, ScriptLocalization.ButtonOkay, 2);

                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerRequestPlayerRehab:
                Player player = TickerTapeEntry.GetPlayer(thisEntry.param1);
                if(player == null)
                {
                    break;
                }
                // PurchasePlayerRehab returns false when the purchase fails, which leads to the
                // coins panel.
                if(StoreManager.PurchasePlayerRehab(player))
                {
                    Staff manager3 = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);
                    if (manager3 != null)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(manager3, TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, ScriptLocalization.ButtonOkay);
                    }
                    Staff physios = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Physiotherapist);
                    // The physio's return notice is queued only when more than 2 days of recovery
                    // remain. With 2 or fewer days, or no physio, the case ends after the thanks.
                    if(physios == null || player.GetEstimatedDaysLeftUntilRecovery() <= 2)
                    {
                        break;
                    }
                    PanelManager.Instance.ShowTickerTapeMessage(physios, TickerTapeEntry.TickerTapePanelType.PlayerReturnsRehab, null, ScriptLocalization.ButtonOkay, 2, thisEntry.param1);
                }
                else
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerPlayerTerminateRequest:
                Club myClub3 = GameController.Instance.GetMyClub();
                Player player2Terminate = TickerTapeEntry.GetPlayer(thisEntry.param1);
                if (myClub3 == null || player2Terminate == null)
                {
                    break;
                }
                // Termination needs the severance to fit within the remaining transfer budget.
                // Example: a severance of 400,000 with 250,000 left gives a board refusal mail;
                // with 500,000 left, the player is released and an agreement mail is sent. A
                // severance of 0 is always released.
                if (myClub3._squadController.GetDefaultSeverence(player2Terminate) > 0 && myClub3._financeController.GetRemainingTransferBudget(true) < myClub3._squadController.GetDefaultSeverence(player2Terminate))
                {
                    string from = ScriptLocalization.The_Board;
                    MailManager.AddMail(Mail.MailType.TerminateContractBoardRefusal3, from, 3, 0, -1, player2Terminate);
                }
                else
                {
                    myClub3._squadController.ReleasePlayer(player2Terminate, true, null, 0);

                    //send mail
                    string from2 = ScriptLocalization.The_Board;
                    MailManager.AddMail(Mail.MailType.TerminateContractAgreed, from2, 2, 0, -2, player2Terminate);
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerPlayerNotInPlans: 
                Player player2NotInPlans = TickerTapeEntry.GetPlayer(thisEntry.param1);
                // The card replaces panelToShow only when one was found, so a missing player just
                // continues the queue.
                BasePanel panelToShow2 = OnSelectPlayerCard(player2NotInPlans);
                if(panelToShow2 != null)
                {
                    panelToShow = panelToShow2;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerRequestMoraleCamp:
                if (PurchaseProduct(StoreManager.PurchaseID.MoraleCamp) == false)
                {
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                    break;
                }
                // Both follow-ups come from the same speaker, so CanSamePanelBeUsed lets the popup
                // stay open between them when they are next in the queue.
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, ScriptLocalization.ButtonOkay);
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.SquadMoraleCamp, null, ScriptLocalization.ButtonOkay, 2);
                break;

            case TickerTapeEntry.TickerTapePanelType.ManagerRequestsBonus:
                // Button 0 sets no bonus and a morale change of −0.15; button 1 sets a 0.05 bonus
                // with +0.02; button 2 sets a 0.1 bonus with +0.06. Any other index leaves the
                // bonus unchanged and still reports a morale change of 0.
                float moraleToAdjust = 0;
                Staff managerHittingTarget = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);
                switch (acceptBtnNumber)
                {
                    case 0: //nothing
                        DataManager.Instance.CurrentUser.hittingTargetBonus = 0;
                        moraleToAdjust = -0.15f;
                        PanelManager.Instance.ShowTickerTapeMessage(managerHittingTarget, TickerTapeEntry.TickerTapePanelType.ManagerNotHappyNoBonus, null, ScriptLocalization.ButtonOkay, 0);
                        break;
                    case 1:    //5%
                        DataManager.Instance.CurrentUser.hittingTargetBonus = 0.05f;
                        moraleToAdjust = 0.02f;
                        PanelManager.Instance.ShowTickerTapeMessage(managerHittingTarget, TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, ScriptLocalization.ButtonOkay);
                        break;
                    case 2:    //10%
                        DataManager.Instance.CurrentUser.hittingTargetBonus = 0.1f;
                        moraleToAdjust = 0.06f;
                        PanelManager.Instance.ShowTickerTapeMessage(managerHittingTarget, TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, ScriptLocalization.ButtonOkay);
                        break;
                }
                MoraleManager.UpdateMoraleAfterBonusRequest(moraleToAdjust);
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardWageIncreaseOffer:
                string from4 = Utils.StringFormat(ScriptLocalization.The_Board);

                int playerWage, updatedTransferBudget;
                // The out values are the wage figure and the transfer budget the club would have
                // if the wage request were accepted. floatBealance is how much the transfer budget
                // would shrink.
                GameController.Instance.GetMyClub()._financeController.GetNewBudgetsIfWageIncreaseRequestAccepted(out playerWage, out updatedTransferBudget);

                int floatBealance = GameController.Instance.GetMyClub()._financeController.TransferBudget - updatedTransferBudget;

                // playerWage is divided by 52 with integer division before it goes into the mail;
                // for example, 520,000 becomes 10,000.
                MailManager.AddMail(Mail.MailType.WageBudgetIncreaseRequest, from4, 7, 0, 0, null, null, GameController.Instance.GetMyClub(), (int)(playerWage/52), null, floatBealance);                
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerTransferRequest:
                // A player already on the transfer list is left as he is; otherwise he is listed
                // at his generic valuation.
                if (thisEntry.GetMsgPlayer().IsTransferListed())
                {
                    break;
                }
                thisEntry.GetMsgPlayer().TransferListPlayer(thisEntry.GetMsgPlayer().GetGenericPlayerValuation());
                break;
            case TickerTapeEntry.TickerTapePanelType.StaffWantsTraining:
                // On a successful training purchase, the confirmation is queued and morale rises
                // by 25, capped at 100 (90 becomes 100, not 115). A later completion entry is then
                // queued, with 60 passed through.
                if (StoreManager.PurchaseStaffTraining(thisEntry.GetMsgStaff()) == false)
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                    break;
                }
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.StaffTrainingConfirm
                                                                           , null , ScriptLocalization.ButtonOkay);
                thisEntry.GetMsgStaff().Morale = Mathf.Min(100, thisEntry.GetMsgStaff().Morale + 25);
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.StaffTrainingComplete
                                                                        , null, ScriptLocalization.ButtonOkay, 60);
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardBudgetsSet:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsAgreed
                                                           , null, ScriptLocalization.Okay, -1);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerTargetsToHard:
                panelToShow = PanelManager.Instance.GetPanelByName("The Board - Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport:
            case TickerTapeEntry.TickerTapePanelType.ManagerAwayTrip:
            case TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyleYes:
            case TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyleNo: 
            case TickerTapeEntry.TickerTapePanelType.ManagerWontAdoptPlaystyle:
            case TickerTapeEntry.TickerTapePanelType.CoachAdoptPlaystyleYes:
            case TickerTapeEntry.TickerTapePanelType.CoachAdoptPlaystyleNo:
            case TickerTapeEntry.TickerTapePanelType.CoachWontAdoptPlaystyle:
            case TickerTapeEntry.TickerTapePanelType.CoachAgreesWithPlaystyle:
            case TickerTapeEntry.TickerTapePanelType.ManagerForceTacticsAgree: 
            case TickerTapeEntry.TickerTapePanelType.ManagerForceTacticsDisagree:
            case TickerTapeEntry.TickerTapePanelType.SquadRecovery:
            case TickerTapeEntry.TickerTapePanelType.SquadMoraleCamp:
            case TickerTapeEntry.TickerTapePanelType.PlayerReturnsRehab:
            case TickerTapeEntry.TickerTapePanelType.ManagerLikesNewSigning:
            case TickerTapeEntry.TickerTapePanelType.AgentNo:
            case TickerTapeEntry.TickerTapePanelType.AgentYes:
            case TickerTapeEntry.TickerTapePanelType.BoardTargetsAgreed:
            case TickerTapeEntry.TickerTapePanelType.FirstWin:
            case TickerTapeEntry.TickerTapePanelType.ManagerNotHappyNoBonus:
            case TickerTapeEntry.TickerTapePanelType.StaffSquadLuxuryBreak:
            case TickerTapeEntry.TickerTapePanelType.ScoutSearchNoResults:
            case TickerTapeEntry.TickerTapePanelType.ContractOfferAcceptance:
            case TickerTapeEntry.TickerTapePanelType.ContractOfferDeclineUnderContract:
            case TickerTapeEntry.TickerTapePanelType.StaffTrainingConfirm:
            case TickerTapeEntry.TickerTapePanelType.OverBudget2:
            case TickerTapeEntry.TickerTapePanelType.PlayerVeryUnhappy:
            case TickerTapeEntry.TickerTapePanelType.BillionaireInvestment:
            case TickerTapeEntry.TickerTapePanelType.GlobalLocalInvestment:
            case TickerTapeEntry.TickerTapePanelType.SupportersCelebInvestment:
            case TickerTapeEntry.TickerTapePanelType.AgentNoJobs:
            case TickerTapeEntry.TickerTapePanelType.AgentConfirm:
            case TickerTapeEntry.TickerTapePanelType.ManagerStaffTerminationRejected:
            case TickerTapeEntry.TickerTapePanelType.NewBoardInvestment:
            case TickerTapeEntry.TickerTapePanelType.NewBoardNoInvestment:
            case TickerTapeEntry.TickerTapePanelType.NewBoardReducedInvestment:
            case TickerTapeEntry.TickerTapePanelType.PlayerUrgesClubToAcceptOffer:
            case TickerTapeEntry.TickerTapePanelType.ManagerHappyPlayerSigned:
            case TickerTapeEntry.TickerTapePanelType.PhysioSendPlayerRehab:
            case TickerTapeEntry.TickerTapePanelType.PlayerTrainedNewPos:
            case TickerTapeEntry.TickerTapePanelType.BoardPhilosopyResponse1:
            case TickerTapeEntry.TickerTapePanelType.BoardPhilosopyResponse2:
            case TickerTapeEntry.TickerTapePanelType.ChampLeagueKnockOutQual:
            case TickerTapeEntry.TickerTapePanelType.ChampLeagueKnockoutFail:
            case TickerTapeEntry.TickerTapePanelType.ChampLeagueKnockoutFailUEFAQual:
            case TickerTapeEntry.TickerTapePanelType.BoardDisapointedCupExit:
            case TickerTapeEntry.TickerTapePanelType.BoardDelightedCupWin:
            case TickerTapeEntry.TickerTapePanelType.BoardConcernedWithForm:
            case TickerTapeEntry.TickerTapePanelType.BoardPleasedWithForm:
            case TickerTapeEntry.TickerTapePanelType.BoardProgressConcernsDec:
            case TickerTapeEntry.TickerTapePanelType.BoardProgressConcernsJan:
            case TickerTapeEntry.TickerTapePanelType.BoardProgressSatisfiedDec:
            case TickerTapeEntry.TickerTapePanelType.BoardProgressSatisfiedJan:
            case TickerTapeEntry.TickerTapePanelType.BoardProgressPleasedDec:
            case TickerTapeEntry.TickerTapePanelType.BoardProgressPleasedJan:
            case TickerTapeEntry.TickerTapePanelType.PlayerInjured1:
            case TickerTapeEntry.TickerTapePanelType.ScoutSearchExternal:
            case TickerTapeEntry.TickerTapePanelType.SpecialistTrainingCommence:
            case TickerTapeEntry.TickerTapePanelType.CoachTrainingInfo:
            case TickerTapeEntry.TickerTapePanelType.PlayerInjuredTraining:
            case TickerTapeEntry.TickerTapePanelType.PlayersMoansAboutTrainingToRelaxed:
            case TickerTapeEntry.TickerTapePanelType.PlayerMoansAboutTrainingToHard:
            case TickerTapeEntry.TickerTapePanelType.SportsScientistTrainingAdvice:
            case TickerTapeEntry.TickerTapePanelType.ThanksForOfferOneYearProContract:
            case TickerTapeEntry.TickerTapePanelType.ManagerImpressedWithRecruitment:
                //if clicking accept, just leave
                break;
            case TickerTapeEntry.TickerTapePanelType.OverBudget1:
            case TickerTapeEntry.TickerTapePanelType.OverBudgetAvailableFunds:
                panelToShow = PanelManager.Instance.GetPanelByName("Finances");
                break;
            case TickerTapeEntry.TickerTapePanelType.ContractDismissCompensation:
                // Compensation from a dismissal: param1 is paid in coins only when positive, and a
                // dismissal headline is queued if the club is still set. Jobs are then refreshed
                // and the user leaves the club as fired.
                Club dismissedClub = GameController.Instance.GetMyClub();
                if (dismissedClub != null)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContactDismissed, dismissedClub.ClubID);
                    if (thisEntry.param1 > 0)
                    {
                        DataManager.Instance.CurrentUser.AddCoins(thisEntry.param1, true);
                    }
                }
                JobManager.UpdateJobs();
                LeaveClub(true);
                break;
            case TickerTapeEntry.TickerTapePanelType.Setticketpriceing:
                panelToShow = PanelManager.Instance.GetPanelByName("Commercial Overview");
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardUpgradeAdvice:
                panelToShow = GoToStadium(out leavingScene);
                break;
            case TickerTapeEntry.TickerTapePanelType.UpgradeCoachingBadge:
                panelToShow = PanelManager.Instance.GetPanelByName("You IAP Pop Up - Upgrade Badge");
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerUpgradeRequest:
                panelToShow = GoToStadium(out leavingScene);
                break;
            case TickerTapeEntry.TickerTapePanelType.ScoutPotentialReport:
                panelToShow = PanelManager.Instance.GetPanelByName("Team Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerMoansAboutPlayer:
                panelToShow = PanelManager.Instance.GetPanelByName("Team Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.Boardurgesimprovements:
                panelToShow = GoToStadium(out leavingScene);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerContractUp:
                panelToShow = OnSelectStaffCard(GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager));
                break;
            case TickerTapeEntry.TickerTapePanelType.ScoutSearchStart:
            case TickerTapeEntry.TickerTapePanelType.ScoutSearchTooBusy:
                // param1 holds the searched position. A paid search is sped up and the scout
                // reports the external search, whereas declining ScoutSearchTooBusy cancels the
                // search.
                if (StoreManager.PurchaseExpeditedScoutSearch((PlayingPosition)thisEntry.param1) == false)
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                    break;
                }
                TransferMarket.OptimizeScoutSearch((PlayingPosition)thisEntry.param1);
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ScoutSearchExternal, null, ScriptLocalization.ButtonOkay);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyle:
                // The value 1 records that the manager is to follow the user's style. Choosing a
                // new board philosophy resets it to 0.
                DataManager.Instance.CurrentUser.ForceManagerToMatchYourPlayStyle = 1;
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyleYes, null, ScriptLocalization.ButtonOkay);
                break;
            case TickerTapeEntry.TickerTapePanelType.CoachAdoptPlaystyle:
                DataManager.Instance.CurrentUser.ForceCoachToMatchYourPlayStyle = 1;
                MoraleManager.AdjustMoraleAfterForcingPlayStyle(thisEntry.GetMsgStaff());
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.CoachAdoptPlaystyleYes, null, ScriptLocalization.ButtonOkay);
                break;
            case TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal:
                DataManager.Instance.CurrentUser.ExtendContract(1, false);
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractNewDealYou, 1);
                break;
            case TickerTapeEntry.TickerTapePanelType.EndSeasonContractNewDeal2Year:
                DataManager.Instance.CurrentUser.ExtendContract(2, true);

                // Salary rises differ by deal and agent. This two-year renewal multiplies salary
                // by 1.3 with an agent or 1.15 without. The expiry two-year deal below uses 1.25
                // or 1.1. The expiry one-year deal raises it by 1.15 only with an agent.
                if(DataManager.Instance.CurrentUser.GetAgent() != -1)
                {
                    DataManager.Instance.CurrentUser.IncreaseSalaryWithNewContract(1.3f);
                }
                else
                {
                    DataManager.Instance.CurrentUser.IncreaseSalaryWithNewContract(1.15f);
                }

                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractTwoYearDeal);
                break;
            case TickerTapeEntry.TickerTapePanelType.EndSeasonContractNoDeal:
                // The final-year headline is queued only when param1 is 1.
                if(thisEntry.param1 == 1)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractNoDealFinalYear);
                }

                break;
            case TickerTapeEntry.TickerTapePanelType.EndSeasonContractDismiss:
                // A positive param1 is compensation. It is carried into a
                // ContractDismissCompensation entry, which pays it on accept and then leaves the
                // club. With no compensation, the user leaves at once.
                if (thisEntry.param1 > 0)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractDismissCompensation,
                                                               null, ScriptLocalization.ButtonOkay, -1, thisEntry.param1);
                }
                else
                {
                    Club myClub4 = GameController.Instance.GetMyClub();
                    if (myClub4 != null)
                    {
                        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContactDismissed, myClub4.ClubID);
                    }
                    JobManager.UpdateJobs();
                    LeaveClub(true);
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.EndSeasonExpireNewDeal2Year:
                DataManager.Instance.CurrentUser.ExtendContract(2, true);
                if (DataManager.Instance.CurrentUser.GetAgent() != -1)
                {
                    DataManager.Instance.CurrentUser.IncreaseSalaryWithNewContract(1.25f);
                }
                else
                {
                    DataManager.Instance.CurrentUser.IncreaseSalaryWithNewContract(1.1f);
                }
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractTwoYearDeal);
                break;
            case TickerTapeEntry.TickerTapePanelType.EndSeasonExpireNewDeal1Year:
                DataManager.Instance.CurrentUser.ExtendContract(1, true);
                if (DataManager.Instance.CurrentUser.GetAgent() != -1)
                {
                    DataManager.Instance.CurrentUser.IncreaseSalaryWithNewContract(1.15f);
                }
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractNewDealYou, 1);
                break;
            case TickerTapeEntry.TickerTapePanelType.ContractOfferDeclineNoContract:
            case TickerTapeEntry.TickerTapePanelType.EndSeasonExpireDismiss:
                // Both types end the job in the same way: a contract-expired headline for the
                // current club, then leaving as fired.
                Club myClub5 = GameController.Instance.GetMyClub();
                if(myClub5 != null)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractExpired, myClub5.ClubID);
                }
                LeaveClub(true);
                break;
            case TickerTapeEntry.TickerTapePanelType.UpgradeCoachingBadge1:
                DataManager.Instance.CurrentUser.ExtendContract(1, true);
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ContractNewDealYou, 1);
                break;
            case TickerTapeEntry.TickerTapePanelType.StaffTrainingComplete:
                //Staff member has had training
                thisEntry.GetMsgStaff().IncreaseStaffRatingAfterTraining();
                switch (acceptBtnNumber)
                {
                    case 0: //not now
                        break;
                    case 1: //1 year
                        StaffRenewContractPopUp.AcceptContractOffer(thisEntry.GetMsgStaff(), thisEntry.GetMsgStaff().Wage, 1, -1);
                        break;
                    case 2: //2 year
                        // The two-year wage is 20 percent more, rounded to the nearest 50.
                        // Example: 1,030 × 1.2 = 1,236, and 1,236 / 50 = 24.72 rounds to 25,
                        // giving 1,250. The one-year option keeps the current wage.
                        int wage = (int)(Mathf.Round((thisEntry.GetMsgStaff().Wage * 1.2f) / 50) * 50);
                        StaffRenewContractPopUp.AcceptContractOffer(thisEntry.GetMsgStaff(), wage, 2, -1);
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.AcademyManagerRecommend:
                Player p2 = TickerTapeEntry.GetPlayer(thisEntry.param1);
                if (p2 == null)
                {
                    break;
                }
                panelToShow = OnSelectYouthPlayerCard(p2);
                break;
            case TickerTapeEntry.TickerTapePanelType.AcademyManagerRemind:
                Club c = GameController.Instance.GetMyClub();
                // Opens the academy manager's card; OnSelectStaffCard returns null when there is
                // no academy manager.
                Staff accManagerToCheck = c.GetStaffMember(StaffType.AcademyManager);
                panelToShow = OnSelectStaffCard(accManagerToCheck);
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardBuyCoins:
                panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                break;
            case TickerTapeEntry.TickerTapePanelType.Hints:
                panelToShow = PanelManager.Instance.GetHintsAndTipsPanel();
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardInvestmentReq:
                panelToShow = PanelManager.Instance.GetPanelByName("Board - IAP Pop Up - Raise Finance");
                break;
            case TickerTapeEntry.TickerTapePanelType.FanBoostRequest:
                // A fan boost is only a coin purchase; on success nothing else is queued or
                // opened.
                if(PurchaseProduct(StoreManager.PurchaseID.FanbaseIncrease) == false)
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                    break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.LowerPricesRequest:
                // param1 is written straight to the user's GatePrice.
                DataManager.Instance.CurrentUser.GatePrice = thisEntry.param1;
                break;
            case TickerTapeEntry.TickerTapePanelType.UpgradeFacReq:
                panelToShow = GoToStadium(out leavingScene);
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerUnhappy:
                if (thisEntry.GetMsgPlayer().IsTransferListed())
                {
                    break;
                }
                thisEntry.GetMsgPlayer().TransferListPlayer(thisEntry.GetMsgPlayer().GetGenericPlayerValuation());
                break;
            case TickerTapeEntry.TickerTapePanelType.RateApp:
                switch (acceptBtnNumber)
                {
                    case 0: //rate
                        OptionsPanel.RateOurApp();
                        break;
                    case 1: //remember later
                        // Remind later stores, under the RateAppReminder key in PlayerPrefs, the
                        // date six months after DateManager.GetDate with the time of day dropped,
                        // as a string.
                        DateTime date = DateManager.GetDate();
                        DateTime dateToPrompt = new DateTime(date.Year, date.Month, date.Day);
                        dateToPrompt = dateToPrompt.AddMonths(6);
                        PlayerPrefs.SetString("RateAppReminder", dateToPrompt.ToString());
                        break;
                    case 2: //Don't ask again
                        // Never ask again is stored as the RatedApp flag in PlayerPrefs.
                        PlayerPrefs.SetInt("RatedApp", 1);
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour2:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour3:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour4:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour5:
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour6:
                Player p3 = TickerTapeEntry.GetPlayer(thisEntry.param1);
                if (p3 == null)
                {
                    break;
                }
                MoraleManager.OnAcceptPlayerFine(p3, thisEntry.param2); //fine player on accept
                // Board-voiced behaviour entries have no staff speaker. The club's manager is
                // attached to the entry before the thanks message is queued in its name.
                if (thisEntry.GetMsgStaff() == null && thisEntry.GetMsgClub() != null)
                {
                    thisEntry.SetMsgStaff(thisEntry.GetMsgClub().GetStaffMember(StaffType.Manager));
                }
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, ScriptLocalization.ButtonOkay);

                Club myClub6 = GameController.Instance.GetMyClub();
                if (myClub6 != null)
                {
                    // The club fines one Wage for behaviours 1, 2 and 5 and twice that for 3, 4
                    // and 6. Example: a Wage of 8,000 gives 8,000 or 16,000.
                    if (thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1 ||
                        thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour2 ||
                        thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour5)
                    {
                        myClub6._financeController.FinePlayer(p3.Wage);
                    }
                    else if (thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour3 ||
                            thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour4 ||
                            thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour6)
                    {
                        myClub6._financeController.FinePlayer(2 * p3.Wage);
                    }
                }

                if (thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1 ||
                    thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour3 ||
                    thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour5)
                {
                    // Range(0, 100) gives 0 to 99 and only 51 to 99 pass, so behaviours 1, 3 and 5
                    // trigger the player's reaction 49 times in 100.
                    if (UnityEngine.Random.Range(0, 100) > 50)
                    {
                        //player is fined again - dislikes you and becomes unhappy
                        PanelManager.Instance.ShowTickerTapeMessage(p3, TickerTapeEntry.TickerTapePanelType.PlayerFineReaction, null, ScriptLocalization.ButtonOkay);
                    }
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.PlayerBehaviour7:
                Player p4 = TickerTapeEntry.GetPlayer(thisEntry.param1);
                if (p4 == null)
                {
                    break;
                }
                MoraleManager.OnPlayerManagerBustUp(p4, thisEntry.param2);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerRequestsSupport:
                MoraleManager.UpdateBoardConfidenceInManager(5);
                break;
            case TickerTapeEntry.TickerTapePanelType.TalkToBoardIntro:
                switch (acceptBtnNumber)
                {
                    case 0:
                        //raise funds
                        Club myClub7 = GameController.Instance.GetMyClub();
                        if (myClub7 == null)
                        {
                            break;
                        }
                        PanelManager.Instance.ShowTickerTapeMessage(myClub7, TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFunds, null, ScriptLocalization.ButtonOkay, -1, -1, -1, -1, true);
                        break;
                    case 1:
                        //new contract
                        Club myClub8 = GameController.Instance.GetMyClub();
                        if (myClub8 == null)
                        {
                            break;
                        }
                        PanelManager.Instance.ShowTickerTapeMessage(myClub8, TickerTapeEntry.TickerTapePanelType.TalkToBoardNewContract, null, ScriptLocalization.ButtonOkay);
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFunds:
                switch (acceptBtnNumber)
                {
                    case 0:
                        //all budgets
                        Club myClub9 = GameController.Instance.GetMyClub();
                        if (myClub9 == null)
                        {
                            break;
                        }
                        // An existing AllBudgetsIncreaseRequest mail means the board has already
                        // been asked. In that case only the already-asked reply is queued and no
                        // second request is raised.
                        if (MailManager.DoesMailExist(Mail.MailType.AllBudgetsIncreaseRequest))
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(myClub9, TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFundsAlreadyAsked, null, ScriptLocalization.ButtonOkay);
                        }
                        else
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(myClub9, TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFundsReply, null, ScriptLocalization.ButtonOkay);
                            myClub9._financeController.RequestAllBudgetsIncrease();
                        }
                        break;
                    case 1:
                        //available funds
                        Club myClub10 = GameController.Instance.GetMyClub();
                        if (myClub10 == null)
                        {
                            break;
                        }
                        PanelManager.Instance.ShowTickerTapeMessage(myClub10, TickerTapeEntry.TickerTapePanelType.TalkToBoardAvailableFundsQ1, null, ScriptLocalization.ButtonOkay, -1, -1, -1, -1, true);
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.TalkToBoardAvailableFundsQ1:
                switch (acceptBtnNumber)
                {
                    case 0:
                        //Squad development
                        Club myClub11 = GameController.Instance.GetMyClub();
                        if (myClub11 == null)
                        {
                            break;
                        }

                        if (MailManager.DoesMailExist(Mail.MailType.AllBudgetsIncreaseRequest))
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(myClub11, TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFundsAlreadyAsked, null, ScriptLocalization.ButtonOkay);
                        }
                        else
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(myClub11, TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFundsReply, null, ScriptLocalization.ButtonOkay);
                            myClub11._financeController.RequestAllBudgetsIncrease();
                        }

                        break;
                    case 1:
                        //increase capacity

                        Club myClub12 = GameController.Instance.GetMyClub();
                        if (myClub12 == null)
                        {
                            break;
                        }

                        // Capacity requests are tracked by their own mail type, separate from the
                        // all-budgets request, so the two can be pending at once.
                        if (MailManager.DoesMailExist(Mail.MailType.FundsIncreaseCapacity))
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(myClub12, TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFundsAlreadyAsked, null, ScriptLocalization.ButtonOkay);
                        }
                        else
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(myClub12, TickerTapeEntry.TickerTapePanelType.TalkToBoardIncreaseFundsReply, null, ScriptLocalization.ButtonOkay);
                            myClub12._financeController.RequestBudgetIncreaseForSeating();
                        }
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.TalkToManagerIntro:
                switch (acceptBtnNumber)
                {
                    case 0:
                        //Suggest tactics
                        ForceTacticsPopUp fPUp = PanelManager.Instance.GetForceTacticsPopUp();
                        fPUp.SetStaff(thisEntry.GetMsgStaff());
                        panelToShow = fPUp;
                        break;
                    case 1:
                        //force play style
                        if (thisEntry.GetMsgStaff() == null || thisEntry.GetMsgStaff().StaffID == -1)
                        {
                            break;
                        }
                        // Forcing a style leads to a question only when the user's preference
                        // differs from the speaker's. A speaker with Personality 5 refuses, and
                        // matching styles get a reply saying they already match.
                        if (DataManager.Instance.CurrentUser.PreferredPlaystyle != thisEntry.GetMsgStaff().PreferredPlaystyle)
                        {
                            if (thisEntry.GetMsgStaff().Personality != 5)
                            {
                                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyle
                                                                            , ScriptLocalization.BtnNo, ScriptLocalization.BtnYes);
                            }
                            else
                            {
                                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerWontAdoptPlaystyle
                                                                            , null, ScriptLocalization.ButtonOkay);
                            }
                        }
                        else
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerMatchPlaystyle
                                                                            , null, ScriptLocalization.ButtonOkay);
                        }
                        break;
                    case 2:
                        //demand improvements
                        PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerPerformance
                                                                   , null, ScriptLocalization.ButtonOkay);
                        break;
                    case 3:
                        //discipline
                        PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerDiscipline
                                                                   , null, ScriptLocalization.ButtonOkay);
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.TalkToManagerMonthly:
                if(thisEntry.param1 == 0) //player was improving
                {
                    // Only button 0 differs by param1: it demands improvements when param1 is 0
                    // and praises otherwise, mirroring the labels from SetUpActionBtns.
                    switch (acceptBtnNumber)
                    {
                        case 0:
                            DoDemandImprovement();
                            break;
                        case 1:
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerDiscipline
                                                                   , null, ScriptLocalization.ButtonOkay);
                            break;
                        case 2:
                            ForceTacticsPopUp fPUp = PanelManager.Instance.GetForceTacticsPopUp();
                            fPUp.SetStaff(thisEntry.GetMsgStaff());
                            panelToShow = fPUp;
                            break;
                        case 3:
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerNothing
                                                                               , null, ScriptLocalization.ButtonOkay);
                            break;
                    }
                }
                else
                {
                    switch (acceptBtnNumber)
                    {
                        case 0:
                            DoPraisePerformance();
                            break;
                        case 1:
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerDiscipline
                                                                   , null, ScriptLocalization.ButtonOkay);
                            break;
                        case 2:
                            ForceTacticsPopUp fPUp = PanelManager.Instance.GetForceTacticsPopUp();
                            fPUp.SetStaff(thisEntry.GetMsgStaff());
                            panelToShow = fPUp;
                            break;
                        case 3:
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.ManagerNothing
                                                                               , null, ScriptLocalization.ButtonOkay);
                            break;
                    }
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.TalkToManagerPerformance:
                // Both helpers read the user's club, so without one nothing happens.
                if (GameController.Instance.GetMyClub() == null)
                {
                    break;
                }
                switch (acceptBtnNumber)
                {
                    case 0:
                        DoPraisePerformance();

                        break;
                    case 1:
                        DoDemandImprovement();
                        break;
                }

                break;
            case TickerTapeEntry.TickerTapePanelType.BoardSacksYou:
                LeaveClub(true);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerWantsImprovedDeal:
                // param1 holds the wage the manager asked for, which becomes his Wage.
                thisEntry.GetMsgStaff().Wage = thisEntry.param1; //Accepted Offer
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappy:
                switch (acceptBtnNumber)
                {
                    case 0:
                        Club myClub7 = GameController.Instance.GetMyClub();
                        if (myClub7 == null)
                        {
                            break;
                        }

                        if (myClub7._financeController.FinancialHealth >= 4) //board will accept new target as the club is very healthy - otw ask this question
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget1,
                                                                    ScriptLocalization.Resign, ScriptLocalization.AgreeToTargets);
                            break;
                        }

                        // Below that financial health, the club's position by total wage budget
                        // decides the reply.
                        League myLeague = myClub7.GetCurrentLeague();
                        if (myLeague == null)
                        {
                            break;
                        }

                        int currentIndex = 0;
                        List<Club> leagueTable = myLeague.GetLeagueTable();

                        // The league is reordered by total wage budget, highest first.
                        // currentIndex becomes the club's 1-based place in that order, or stays 0
                        // if the club is not in the table.
                        leagueTable = leagueTable.OrderByDescending(tableClub => tableClub._financeController.GetTotalWageBudget()).ToList();
                        for (int j = 0; j < leagueTable.Count; j++)
                        {
                            if (leagueTable[j] == myClub7)
                            {
                                currentIndex = j + 1;
                                break;
                            }
                        }

                        bool firstSeason = false;
                        DateTime dateOfStart;
                        // The user's start date at the current club is parsed with
                        // DataManager.DateCulture. Fewer than 90 days since then sets firstSeason;
                        // a string that fails to parse leaves it false.
                        if (DateTime.TryParse(DataManager.Instance.CurrentUser._currentClubRecords._startDate, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out dateOfStart))
                        {
                            var difference = DateManager.GetDate() - dateOfStart;
                            if (difference.Days < 90)
                            {
                                firstSeason = true; //allow slip for first 3 months as club has not been given budget
                            }
                        }

                        // Example: ExpectedRank 6 and currentIndex 11 gives 11 > 10, so Budget2 is
                        // shown; BoardStyle 3 or 5 also gives Budget2 at any position. With
                        // currentIndex 10 and another board style, neither of the first two
                        // conditions holds, so Budget4 is shown.
                        if (currentIndex > myClub7.ExpectedRank + 4 || myClub7.BoardStyle == 3 || myClub7.BoardStyle == 5)
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget2,
                                                                    ScriptLocalization.Resign, ScriptLocalization.AgreeToTargets);
                        }
                        else if (currentIndex > myClub7.ExpectedRank + 4 && (firstSeason || (DataManager.Instance.CurrentUser.HitTargets == false)
                            || ((myClub7._financeController.FinancialHealth == 2 || myClub7._financeController.FinancialHealth == 3)
                            && (myClub7.BoardStyle == 3))))
                        {
                            //board wont accept it, checks previous season(s) budge spend and league positions
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget3,
                                                                    ScriptLocalization.Resign, ScriptLocalization.AgreeToTargets);
                        }
                        else
                        {
                            //board will accept new target as the club is very healthy - otw ask this question
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget4,
                                                                    ScriptLocalization.Resign, ScriptLocalization.AgreeToTargets);
                        }

                        break;
                    case 1:
                        Club myClub8 = GameController.Instance.GetMyClub();
                        // Boards with BoardStyle 3 or more, and clubs expected to avoid
                        // relegation, refuse new targets with Targets1. Other boards offer the
                        // three choices of Targets2.
                        if (myClub8.BoardStyle >= 3 || myClub8.GetExpectedFinish() == ExpectedFinish.AvoidRelegation)
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyTargets1,
                                                                    ScriptLocalization.Resign, ScriptLocalization.AgreeToTargets);
                        }
                        else
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyTargets2,
                                                                    null, ScriptLocalization.AgreeToTargets);
                        }

                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget1:
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget2:
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget3:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsAgreed
                                                          , null, ScriptLocalization.Okay);
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyBudget4:
                Club myClub13 = GameController.Instance.GetMyClub();
                if (myClub13 != null)
                {
                    // Budget4 is the only reply in which the board raises every budget before the
                    // targets are agreed.
                    myClub13._financeController.GiveAllBudgetBoost();
                }
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsAgreed
                                                          , null, ScriptLocalization.Okay);
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyTargets1:
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsAgreed
                                                          , null, ScriptLocalization.Okay);
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardTargetNotHappyTargets2:
                switch (acceptBtnNumber)
                {
                    case 0:
                        //new target
                        Club myClub7 = GameController.Instance.GetMyClub();
                        if (myClub7 != null)
                        {
                            // Agreeing to the new target applies the budget decrease before the
                            // agreement is announced.
                            myClub7._financeController.AcceptAllBudgetDecreaseRequest();
                        }
                        PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsAgreed
                                                          , null, ScriptLocalization.Okay);
                        break;
                    case 1:
                        PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsAgreed
                                                          , null, ScriptLocalization.Okay);
                        break;
                    case 2:
                        // Resign leads to the confirmation, with this panel type as param1, the
                        // same as backing out of the budget replies in OnDecline.
                        PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.BoardTargetsResign
                                                         , ScriptLocalization.Back, ScriptLocalization.Resign, -1, (int)thisEntry.panelType);
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.BoardTargetsResign:
                // Resigning leaves the club with fired false, unlike the dismissals in this class,
                // which pass true.
                LeaveClub(false);
                break;

            case TickerTapeEntry.TickerTapePanelType.AgentOffer:
                panelToShow = PanelManager.Instance.GetPanelByName("Hire Agent Pop Up");
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentRenewal:
                // HireAgent returns whether the hire went through; on failure the coins panel is
                // chosen.
                if (StoreManager.HireAgent(thisEntry.agent) == true)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.agent, TickerTapeEntry.TickerTapePanelType.AgentYes, null, ScriptLocalization.ButtonOkay);
                    break;
                }
                else
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.U23Loanplayers:
                Player loanPlayer = TickerTapeEntry.GetPlayer(thisEntry.param1);
                // No new loan search runs when the player is missing or a loan enquiry mail for
                // him already exists.
                if (loanPlayer == null || MailManager.DoesMailForPlayerExist(Mail.MailType.LoanEnquiryPlayer, loanPlayer))
                {
                    break;
                }
                TransferMarket.FindLoanTargetsForPlayer(loanPlayer, 1);
                break;
            case TickerTapeEntry.TickerTapePanelType.FriendlyGameSelect:
                panelToShow = friendlyTeamSelect;
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerQuitThreatInterference:
                DataManager.Instance.CurrentUser.ManagerQuitThreatInterferenceIssued = true; //ensures that the manager doesnt mention the same thing again
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerQuitsInterference:
            case TickerTapeEntry.TickerTapePanelType.ManagerQuitsNoInvestmentAndBehindTarget:
                Club club2 = GameController.Instance.GetMyClub();
                if (club2 == null)
                {
                    break;
                }
                club2._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerRequestsLuxuryStay:
                if (PurchaseProduct(StoreManager.PurchaseID.LuxuryStay) == false)
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                    break;
                }
                Club luxuryClub = GameController.Instance.GetMyClub();
                if (luxuryClub == null)
                {
                    break;
                }
                Staff luxuryManager = luxuryClub.GetStaffMember(StaffType.Manager);
                if (luxuryManager == null)
                {
                    break;
                }
                PanelManager.Instance.ShowTickerTapeMessage(luxuryManager, TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, ScriptLocalization.ButtonOkay);
                break;
            case TickerTapeEntry.TickerTapePanelType.SportsScientistPlayerFitnessboostrequest:
                Player fitnessPlayer = TickerTapeEntry.GetPlayer(thisEntry.param1);
                // Success, or a missing player, ends the case; only a failed purchase opens the
                // coins panel.
                if (fitnessPlayer == null || StoreManager.PurchasePlayerFitnessProgram(fitnessPlayer))
                {
                    break;
                }
                //didnt have enough coins
                panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                break;
            case TickerTapeEntry.TickerTapePanelType.NewBoardWantsNewDirector:
                // The user is paid 15,000 coins and then leaves the club as fired.
                DataManager.Instance.CurrentUser.AddCoins(15000, true);
                LeaveClub(true);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerResignsUnhappy:
                Club club3 = GameController.Instance.GetMyClub();
                if (club3 == null)
                {
                    break;
                }
                Staff managerToQuit = club3.GetStaffMember(StaffType.Manager);
                if (managerToQuit == null)
                {
                    break;
                }
                club3._staffController.Fire(managerToQuit, false, false, false);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerSelectionChoice:
            case TickerTapeEntry.TickerTapePanelType.ManagerSelectionQ:
                DataManager.Instance.CurrentUser.restPlayersForNextMatch = true;
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentBribe:
                if (PurchaseProduct(StoreManager.PurchaseID.AgentBribe) == true)
                {
                    // After a paid bribe, param1 is recorded as the person the user may approach
                    // and the static SetupPaidForBid flag is raised on PlayerInfo_Panel. The
                    // entry's agent then gains confidence.
                    DataManager.Instance.CurrentUser.SetPaidToApproachPlayerStaff(thisEntry.param1);
                    PlayerInfo_Panel.SetupPaidForBid = true;
                    Utils.BoostAgentConfidenceOnBribe(thisEntry.agent);
                    break;
                }
                else
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.PromoteAssistantManagerToManager:
                Staff assistantManager = GameController.Instance.GetMyClub().GetStaffMember(StaffType.AssistantManager);
                panelToShow = OnSelectStaffCard(assistantManager);
                break;
            case TickerTapeEntry.TickerTapePanelType.MakeAssistantManagerPromotionPermenant:
                GameController.Instance.GetMyClub()._staffController.AskToMakeAssistantManagerPromotionPermanent(false);                
                break;
            case TickerTapeEntry.TickerTapePanelType.PromoteAssistantManagerToManagerAllSeason:
                Club promoteclub = GameController.Instance.GetMyClub();
                switch (acceptBtnNumber)
                {
                    case 0:
                        promoteclub._staffController.AskToMakeAssistantManagerPromotionPermanent(false);
                        break;
                    case 1:
                        // The interim promotion happens at once and the Staff Main panel opens.
                        // The headline uses the manager read back after the promotion, so it names
                        // the promoted person.
                        promoteclub._staffController.PromoteAssistantManagerToManager();

                        //Show staff member to see new role
                        panelToShow = PanelManager.Instance.GetPanelByName("Staff Main");
                        Staff newManager = promoteclub.GetStaffMember(StaffType.Manager);
                        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.InterimManager, newManager.StaffID);

                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.AssistantManPromoteOfferYes:
                Club promoteOfferclub = GameController.Instance.GetMyClub();
                // The promotion step is skipped when the user has already promoted the assistant;
                // it is made permanent either way.
                if (DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager == false)
                {
                    promoteOfferclub._staffController.PromoteAssistantManagerToManager();
                }
                promoteOfferclub._staffController.MakeAssistantManagerPromotionPermanent();
                panelToShow = PanelManager.Instance.GetPanelByName("Staff Main");
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentAdviceClubToGoodWithAgent:
            case TickerTapeEntry.TickerTapePanelType.AgentAdviceSackingWithAgent:
            case TickerTapeEntry.TickerTapePanelType.AgentAdviceResignWithAgent:
                // With an agent, the current agent opens the job search conversation.
                PanelManager.Instance.ShowTickerTapeMessage(DataManager.Instance.CurrentUser.GetAgent(), TickerTapeEntry.TickerTapePanelType.AgentJobSearchIntro, null, ScriptLocalization.ButtonOkay);
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentAdviceClubToGoodNoAgent:
            case TickerTapeEntry.TickerTapePanelType.AgentAdviceSackingWithoutAgent:
            case TickerTapeEntry.TickerTapePanelType.AgentAdviceResignWithoutAgent:
                // Without an agent, the agent from this entry is hired first. GetAgent is read
                // afterwards, so the job search is voiced by the agent just hired.
                if (StoreManager.HireAgent(thisEntry.agent) == true)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(DataManager.Instance.CurrentUser.GetAgent(), TickerTapeEntry.TickerTapePanelType.AgentJobSearchIntro, null, ScriptLocalization.ButtonOkay);
                    break;
                }
                else
                {
                    //didnt have enough coins
                    panelToShow = PanelManager.Instance.GetPurchaseCoinsPanel();
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentJobSearchIntro:
                switch (acceptBtnNumber)
                {
                    case 0:
                        // Higher rated jobs pass 1 as param1 to the country question and lower
                        // rated jobs pass 0. AgentCountryRequest reads this back as
                        // thisEntry.param1.
                        PanelManager.Instance.ShowTickerTapeMessage(DataManager.Instance.CurrentUser.GetAgent(), TickerTapeEntry.TickerTapePanelType.AgentCountryRequest, null, ScriptLocalization.ButtonOkay, -1, 1);
                        break;
                    case 1:
                        PanelManager.Instance.ShowTickerTapeMessage(DataManager.Instance.CurrentUser.GetAgent(), TickerTapeEntry.TickerTapePanelType.AgentCountryRequest, null, ScriptLocalization.ButtonOkay, -1, 0);
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.AgentCountryRequest:
                switch (acceptBtnNumber)
                {
                    case 0:
                        // With a club, the search becomes a mail carrying param1, followed by a
                        // confirmation. Button 0 passes one extra trailing 1 to AddMail that
                        // button 1 omits. Without a club, the jobs screen is put into agent mode
                        // instead.
                        if (GameController.Instance.GetMyClub() != null)
                        {
                            //use jobs search screen in tickertape popup format
                            MailManager.AddMail(Mail.MailType.AgentJobFind, Utils.GetAgentName(DataManager.Instance.CurrentUser.GetAgent()), 14, 1, -1, null, null, null, thisEntry.param1, null, 1);
                            PanelManager.Instance.ShowTickerTapeMessage(DataManager.Instance.CurrentUser.GetAgent(), TickerTapeEntry.TickerTapePanelType.AgentConfirm, null, ScriptLocalization.ButtonOkay, -1, 0);
                            break;
                        }

                        if (jobScreenPanel != null)
                        {
                            // The first flag is param1 == 1, the higher-rated choice. The second
                            // flag is true for the preferred-country button and false for any
                            // country.
                            jobScreenPanel.OnAgentMode(thisEntry.param1 == 1, true);
                        }
                        break;
                    case 1:
                        if (GameController.Instance.GetMyClub() != null)
                        {
                            //use jobs search screen in tickertape popup format
                            MailManager.AddMail(Mail.MailType.AgentJobFind, Utils.GetAgentName(DataManager.Instance.CurrentUser.GetAgent()), 14, 1, -1, null, null, null, thisEntry.param1);
                            PanelManager.Instance.ShowTickerTapeMessage(DataManager.Instance.CurrentUser.GetAgent(), TickerTapeEntry.TickerTapePanelType.AgentConfirm, null, ScriptLocalization.ButtonOkay, -1, 0);
                            break;
                        }

                        if (jobScreenPanel != null)
                        {
                            jobScreenPanel.OnAgentMode(thisEntry.param1 == 1, false);
                        }
                        break;
                }

                break;
            case TickerTapeEntry.TickerTapePanelType.AssistantResigns:
                Club acceptResigClub = GameController.Instance.GetMyClub();
                if (acceptResigClub == null)
                {
                    break;
                }
                Staff resigningManager = acceptResigClub.GetStaffMember(StaffType.Manager);
                // This is the same test as in SetUpActionBtns, so the button numbers here line up
                // with the labels that were shown.
                if (resigningManager == null || resigningManager.StaffID == -1)
                {
                    switch (acceptBtnNumber)
                    {
                        case 0:
                            //Fire Assistant
                            acceptResigClub._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);
                            break;
                        case 1:
                            //offer Assistant the Manager role w/ an improved contract
                            acceptResigClub._staffController.AskToMakeAssistantManagerPromotionPermanent(true);
                            break;
                        case 2:
                            //offer the Assistant an improved contract
                            thisEntry.GetMsgStaff().ExtendContract(1);
                            // An improved contract means one more year and the wage times 1.5,
                            // rounded by RoundToSignificantFigure.
                            thisEntry.GetMsgStaff().Wage = (int)Utils.RoundToSignificantFigure(thisEntry.GetMsgStaff().Wage * 1.5f);

                            break;
                    }
                }
                else
                {
                    switch (acceptBtnNumber)
                    {
                        case 0:
                            //Fire Assistant
                            acceptResigClub._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);
                            break;
                        case 1:
                            //offer the Assistant an improved contract
                            thisEntry.GetMsgStaff().ExtendContract(1);
                            thisEntry.GetMsgStaff().Wage = (int)Utils.RoundToSignificantFigure(thisEntry.GetMsgStaff().Wage * 1.5f);
                            break;
                    }
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.CoachResigns:
                Club resignClub = GameController.Instance.GetMyClub();
                if (resignClub == null)
                {
                    break;
                }
                resignClub._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);  //fire coach
                break;
            case TickerTapeEntry.TickerTapePanelType.AssistantManPromoteNo:
                // param1 equal to 1 is the only case in which the assistant leaves after the
                // promotion is turned down.
                if (thisEntry.param1 != 1)
                {
                    break;
                }
                //decided to leave instead
                Club myClub = GameController.Instance.GetMyClub();
                if (myClub == null)
                {
                    break;
                }
                myClub._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerStaffNotWanted:
            case TickerTapeEntry.TickerTapePanelType.ManagerStaffNotWanted2:
            case TickerTapeEntry.TickerTapePanelType.ManagerDemandsStaffTermination:
            case TickerTapeEntry.TickerTapePanelType.ManagerThreatensQuitStaffTermination:
                // Accepting any of these removes the staff member whose ID is in param1; the true
                // first flag passed to Fire differs from the other Fire calls in this class. A new
                // applicant list is then built for the vacated position, except for overseas
                // scouts and U23 managers.
                Staff staffToLeave = TickerTapeEntry.GetStaff(thisEntry.param1);
                if (staffToLeave == null || staffToLeave.GetClub() == null)
                {
                    break;
                }
                staffToLeave.GetClub()._staffController.Fire(staffToLeave, true, false, false);
                if (staffToLeave.Position == StaffType.OverseasScout || staffToLeave.Position == StaffType.U23Manager)
                {
                    break;
                }
                StaffTransferMarket.SetUpStaffApplicants(staffToLeave.Position);
                break;
            case TickerTapeEntry.TickerTapePanelType.ManagerResignsStaffTermination:
                Club staffTerminationClub = GameController.Instance.GetMyClub();
                if (staffTerminationClub == null)
                {
                    break;
                }
                staffTerminationClub._staffController.Fire(thisEntry.GetMsgStaff(), false, false, false);
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ManagerResigns, thisEntry.GetMsgStaff().StaffID);
                break;
            case TickerTapeEntry.TickerTapePanelType.CommunityJoin:
                switch (acceptBtnNumber)
                {
                    case 0:
                        // Each button opens its community page through Application.OpenURL, in the
                        // same order as the labels set in SetUpActionBtns.
                        Application.OpenURL("https://social.example/club");
                        break;
                    case 1:
                        Application.OpenURL("https://microblog.example/club");
                        break;
                    case 2:
                        Application.OpenURL("https://community.example/forum");
                        break;
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.ContractNew2YearOffer:
            case TickerTapeEntry.TickerTapePanelType.ContractExpireNewDealOffer:
                // The offer terms in param1 to param3 pass unchanged into the next entry; whether
                // the user has an agent decides which offer follows.
                if (DataManager.Instance.CurrentUser.GetAgent() != -1)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferWithAgent,
                                                                ScriptLocalization.Decline, ScriptLocalization.Accept, -1, thisEntry.param1, thisEntry.param2, thisEntry.param3);
                }
                else
                {
                    PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferWithoutAgent,
                                                                ScriptLocalization.Decline, ScriptLocalization.Accept, -1, thisEntry.param1, thisEntry.param2, thisEntry.param3);
                }
                break;
            case TickerTapeEntry.TickerTapePanelType.ContractOfferWithAgent:
            case TickerTapeEntry.TickerTapePanelType.ContractOfferWithoutAgent:
            case TickerTapeEntry.TickerTapePanelType.ContractOfferBest:
                Club offerClub = GameController.Instance.GetMyClub();
                if (offerClub == null)
                {
                    break;
                }
                // The user's contract is extended with param3 as the first argument, and wage, win
                // bonus and target bonus are calculated from param1 and param2. AgentImprove below
                // makes the same calls with the last flag true.
                DataManager.Instance.CurrentUser.ExtendContract(thisEntry.param3,
                    offerClub.GetNewContractMonthlyWageCalc(thisEntry.param1, thisEntry.param2, false),
                    offerClub.GetNewContractWinBonusCalc(thisEntry.param1, thisEntry.param2, false),
                    offerClub.GetNewContractHitTargetBonusCalc(thisEntry.param1, thisEntry.param2, false));
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferAcceptance, null, ScriptLocalization.Okay);
                break;
            case TickerTapeEntry.TickerTapePanelType.ContractOfferAgentImprove:
                Club improveClub = GameController.Instance.GetMyClub();
                if (improveClub == null)
                {
                    break;
                }
                DataManager.Instance.CurrentUser.ExtendContract(thisEntry.param3,
                    improveClub.GetNewContractMonthlyWageCalc(thisEntry.param1, thisEntry.param2, true),
                    improveClub.GetNewContractWinBonusCalc(thisEntry.param1, thisEntry.param2, true),
                    improveClub.GetNewContractHitTargetBonusCalc(thisEntry.param1, thisEntry.param2, true));
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgClub(), TickerTapeEntry.TickerTapePanelType.ContractOfferAcceptance, null, ScriptLocalization.Okay);
                break;
            case TickerTapeEntry.TickerTapePanelType.ChooseAnyClubSalary:
                Club salaryClub = GameController.Instance.GetMyClub();
                if (salaryClub != null)
                {
                    // These are the same contract terms as an accepted offer, but no acceptance
                    // message is queued, and nothing changes when the user has no club.
                    DataManager.Instance.CurrentUser.ExtendContract(thisEntry.param3,
                        salaryClub.GetNewContractMonthlyWageCalc(thisEntry.param1, thisEntry.param2, false),
                        salaryClub.GetNewContractWinBonusCalc(thisEntry.param1, thisEntry.param2, false),
                        salaryClub.GetNewContractHitTargetBonusCalc(thisEntry.param1, thisEntry.param2, false));
                }
                break;
        }

        // A scene load was started by GoToStadium, so the popup is left as it is.
        if (leavingScene == true) //used for scene loads
        {
            return;
        }

        if (panelToShow != null)
        {
            // The popup is not dismissed here, so the entry that asked for coins stays on screen
            // behind the buy-coins panel.
            if (panelToShow == PanelManager.Instance.GetPurchaseCoinsPanel()) //if not have enough coins
            {
                if (thisEntry.panelType == TickerTapeEntry.TickerTapePanelType.BoardBuyCoins) //prevent infinite purchase loop - on entering page (and not have enough coins they are abckloged in buy coin ticker
                {
                    DismissThisPanel();
                }

                PanelManager.Instance.ShowBuyCoinsPanel(true);

                return;
            }

            // Any other chosen panel replaces the popup.
            DismissThisPanel();
            panelToShow.BringIn();
        }
        else
        {
            bool displayingSameAvatar = false;  //set if next ticker tape panel to be showen has the same avatar to allow for quicker transition
            // This is the same continuation as at the end of OnDecline.
            TickerTapeEntry nextTickerTapePanel = TickerTapeList.GetNextEntry();

            if (CanSamePanelBeUsed(nextTickerTapePanel))
            {
                displayingSameAvatar = true;
            }

            if (displayingSameAvatar == false)
            {
                DismissThisPanel(); //just dismiss the tickertape pop up
                TickerTapeList.ShowNextMessage(); //show next pop up
            }
            else
            {
                if (displayingSameAvatar == true)
                {
                    if(ShowMessageFromSameAvatar(nextTickerTapePanel) == false)
                    {
                        //didnt show pop up, should get it out the list anyway
                        TickerTapeList.RemoveEntry(nextTickerTapePanel);
                        DismissThisPanel();
                        TickerTapeList.ShowNextMessage(); //show next pop up
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the user's job: it records whether this was a firing, clears the current club through
    /// GameController and dismisses the popup. Callers still fall through to the queue handling at
    /// the end of OnAccept or OnDecline.
    /// </summary>
    private void LeaveClub(bool fired)
    {
        DataManager.Instance.CurrentUser.SetFiredFromJob(fired);

        GameController.Instance.SetClub(null);

        DismissThisPanel();
    }

    /// <summary>
    /// Chooses the card for a player. ClubID -10 goes to OnSelectYouthPlayerCard, a player at
    /// another club to playerDataCard, and one at the user's club to myPlayerDataCards. Returns
    /// null for a null player or when playerDataCard is not assigned.
    /// </summary>
    private BasePanel OnSelectPlayerCard(Player player)
    {
        if (player != null && player.ClubID == -10)
        {
            return OnSelectYouthPlayerCard(player);
        }
        if (player != null && playerDataCard != null)
        {
            Club userClub = GameController.Instance.GetMyClub();
            if (player.GetClub() != userClub)
            {
                playerDataCard.SetPlayer(player);
                return playerDataCard;
            }
            else
            {
                myPlayerDataCards.SetPlayer(player);
                return myPlayerDataCards;
            }
        }
        return null;
    }

    /// <summary>
    /// Youth players are shown on myPlayerDataCards. Returns null when the player or that card is
    /// missing.
    /// </summary>
    private BasePanel OnSelectYouthPlayerCard(Player player)
    {
        if (player != null && myPlayerDataCards != null)
        {
            myPlayerDataCards.SetPlayer(player);
            return myPlayerDataCards;
        }
        return null;
    }

    /// <summary>
    /// Staff at another club go to the search card, but only while the user has a club. With no
    /// user club, or for the user's own staff, the my-staff card is used. Returns null for a null
    /// staff member or a missing card.
    /// </summary>
    public BasePanel OnSelectStaffCard(Staff staff)
    {
        if (staff != null)
        {
            Club userClub = GameController.Instance.GetMyClub();
            if (staff.GetClub() != userClub && userClub != null)
            {
                if (staffDataCard != null)
                {
                    staffDataCard.SetStaff(staff);
                    return staffDataCard;
                }
            }
            else if (myStaffDataCards != null)
            {
                myStaffDataCards.SetStaff(staff);
                return myStaffDataCards;
            }
        }
        return null;
    }

    public bool IsShowingMsg()
    {
        return showingMsg;
    }

    /// <summary>
    /// Looks up the purchase data for the product and spends the user's currency on it. True means
    /// the purchase went through; every OnAccept caller falls back to the coins panel on false.
    /// </summary>
    public bool PurchaseProduct(StoreManager.PurchaseID purchase)
    {
        return StoreManager.MakeCurrencyPurchase(StoreManager.GetPurchaseData(purchase));
    }

    /// <summary>
    /// Praises the manager. A rank at or better than the lower bound of the expected finish gets
    /// the Above reply and +5 percent morale; a worse rank gets the Below reply and +10 percent.
    /// The morale change applies only while ManagerPerfomancePraised is false, and that flag is
    /// then set.
    /// </summary>
    public void DoPraisePerformance()
    {
        Club myClub = GameController.Instance.GetMyClub();
        // Smaller rank numbers are better places. Example: with a lower bound of 8, rank 5 gives 5
        // <= 8 and the Above reply; rank 12 gives the Below reply.
        if (myClub.GetCurrentRank() <= myClub.GetExpectedFinishLowerBound())
        {
            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerPraisePerformanceAbove
                                                       , null, ScriptLocalization.ButtonOkay);
            if(DataManager.Instance.CurrentUser.ManagerPerfomancePraised == false)
            {
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 5);
                DataManager.Instance.CurrentUser.ManagerPerfomancePraised = true;
            }
        }
        else
        {
            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerPraisePerformanceBelow
                                                       , null, ScriptLocalization.ButtonOkay);
            if (DataManager.Instance.CurrentUser.ManagerPerfomancePraised == false)
            {
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 10);
                DataManager.Instance.CurrentUser.ManagerPerfomancePraised = true;
            }
        }
    }

    /// <summary>
    /// Demanding improvements at or above the expected finish lowers the manager's morale by 5
    /// percent. Below it, the club's wage-budget position chooses between the WageLower reply (−10
    /// percent) and WageHigher (+10 percent). Each morale change applies only while
    /// ManagerImprovementDemanded is false, and that flag is then set.
    /// </summary>
    public void DoDemandImprovement()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub.GetCurrentRank() <= myClub.GetExpectedFinishLowerBound())
        {
            PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerPraiseDemandImprovementsAbove
                                                       , null, ScriptLocalization.ButtonOkay);
            if (DataManager.Instance.CurrentUser.ManagerImprovementDemanded == false)
            {
                MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -5);
                DataManager.Instance.CurrentUser.ManagerImprovementDemanded = true;
            }
        }
        else
        {
            // posRat ends as the club's 1-based position in the league table ordered by initial
            // wage budget, highest first, as set by the second sort. It stays 0 if the club is not
            // found.
            List<Club> tableRating = myClub.GetCurrentLeague().GetLeagueTable();

            tableRating.Sort(delegate (Club x, Club y)
            {
                return y.GetClubRating().CompareTo(x.GetClubRating());
            });
            int posRat = 0;

            tableRating.Sort(delegate (Club x, Club y)
            {
                return y._financeController.GetInitialWageBudget().CompareTo(x._financeController.GetInitialWageBudget());
            });

            for (int j = 0; j < tableRating.Count; j++)
            {
                if (tableRating[j] == myClub)
                {
                    posRat = j + 1;
                    break;
                }
            }

            // Example: ExpectedRank 5 and posRat 9 gives 5 < 9, so the WageLower reply is shown.
            // posRat 3 fails the test and gives WageHigher.
            if (myClub.ExpectedRank < posRat)
            {
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerPraiseDemandImprovementsBelowWageLower
                                               , null, ScriptLocalization.ButtonOkay);

                if (DataManager.Instance.CurrentUser.ManagerImprovementDemanded == false)
                {
                    MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, -10);
                    DataManager.Instance.CurrentUser.ManagerImprovementDemanded = true;
                }
            }
            else
            {
                PanelManager.Instance.ShowTickerTapeMessage(thisEntry.GetMsgStaff(), TickerTapeEntry.TickerTapePanelType.TalkToManagerPraiseDemandImprovementsBelowWageHigher
                                                       , null, ScriptLocalization.ButtonOkay);

                if (DataManager.Instance.CurrentUser.ManagerImprovementDemanded == false)
                {
                    MoraleManager.AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, 10);
                    DataManager.Instance.CurrentUser.ManagerImprovementDemanded = true;
                }
            }
        }
    }

    /// <summary>
    /// Starts loading the stadium through the Loading scene and returns null. leavingScene is set
    /// to true, so OnAccept returns before dismissing the popup or continuing the queue.
    /// </summary>
    public BasePanel GoToStadium(out bool leavingScene)
    {
        leavingScene = true;

        // s_nextScene is set before the load, so it is in place when the Loading scene starts.
        LoadingScene.s_nextScene = SceneID.Stadium;

        if (DataManager.IsLandscape() == true)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }

        return null;
    }
}
