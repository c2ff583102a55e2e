/*
 * Groups UI panels so that ShowPanel and HidePanel keep a single active index per group, and gives
 * the rest of the game one place to open the shared popups and screens. PanelGroup tracks which of
 * its panels is shown. It plays the optional in and out sounds, shows or hides a shared
 * background, and keeps a bounded history of dismissed panels for back navigation. PanelManager
 * publishes itself through the static Instance in Awake. In Start it tells every panel its group
 * and position, which PanelGroup later reads back through GetGroupIndex. Most remaining methods
 * follow one pattern: use the Inspector reference if set, otherwise search the children (inactive
 * ones included) and cache the result, log an error and stop if nothing is found, then configure
 * the panel and call BringIn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so each entry of PanelManager.m_panelGroups can be filled in the Inspector with an
/// ID, a panel list, an optional background and transition sounds.
/// </summary>
[System.Serializable]
public class PanelGroup
{
    /// <summary>
    /// GetPanelGroup matches this exactly and case-sensitively, while IsPopUpGroup treats any ID
    /// containing POPUP in any letter case as a popup group; that test drives IsPopUpActive.
    /// </summary>
    public string m_groupID = null;

    /// <summary>
    /// Position in m_panels of the shown panel, or -1 when none is shown. Start resets it to -1,
    /// and ShowPanel, HidePanel and TogglePanel compare it with each panel's GetGroupIndex, so
    /// these only behave once Start has registered the panels.
    /// </summary>
    [HideInInspector]
    public int m_activePanelIndex = -1;

    /// <summary>
    /// Order matters: a panel's position here becomes its group index in Start, and NextPanel steps
    /// through panels in this order.
    /// </summary>
    public BasePanel [] m_panels;

    /// <summary>
    /// Optional; ShowPanel shows it and HidePanel hides it, so it is visible exactly while some
    /// panel of the group is active through these methods.
    /// </summary>
    public PanelBackground m_background;

    /// <summary>
    /// When true, ShowPanel plays m_inSound and HidePanel plays m_outSound, each skipped if that
    /// same effect is already playing so quick switches do not stack it.
    /// </summary>
    public bool m_playTransitionSound = false;
    public MelriLio_Enums.SFX m_inSound;
    public MelriLio_Enums.SFX m_outSound;

    // Check if a panel is active.
    public bool IsPanelActive()
    {
        // A result of false means either nothing was ever shown or the active panel was hidden,
        // both of which leave the index at -1.
        return m_activePanelIndex >= 0;
    }

    // Return to the previous panel.
    public void PreviousPanel()
    {
        // Pops the newest history entry. ShowPanel is called with storePrevious false so the panel
        // being left is not pushed back, which would otherwise make repeated Back presses bounce
        // between two panels. With an empty history nothing happens. If the stored panel is
        // already active, ShowPanel returns early but the entry is still removed.
        if (m_panelHistory.Count > 0)
        {
            ShowPanel(m_panelHistory[m_panelHistory.Count - 1], false);
            // Safe to index the end again because ShowPanel with storePrevious false never appends
            // to the history.
            m_panelHistory.RemoveAt(m_panelHistory.Count - 1);
        }
    }

    // Move to the next panel.
    public void NextPanel()
    {
        // Wraps around: with three panels and index 2 the next is 0; with nothing active the index
        // is -1, so panel 0 is shown. The panel being left is recorded in history.
        int panelIndex = m_activePanelIndex + 1;

        if(panelIndex >= m_panels.Length)
        {
            panelIndex = 0;
        }

        ShowPanel(m_panels[panelIndex], true);
    }

    // Shows / Hides the given Panel.
    public void TogglePanel(BasePanel panel)
    {
        // Ignores panels registered to another group, because their group index refers to a
        // different m_panels array.
        if (panel.GetParentGroup() != this)
        {
            return;
        }

        Debugger.Print("Toggling Panel " + panel.gameObject.name);

        // Decided by index rather than by reference, so it depends on SetParentGroup having run in
        // Start. Hiding stores the panel in history; showing stores whichever panel it replaces.
        if (panel.GetGroupIndex() == m_activePanelIndex)   
        {
            // If its active disable it.
            HidePanel(panel, true);
        }
        else
        {
            ShowPanel(panel, true);
        }
    }

    /// <summary>
    /// Makes panel the active one. It hides the current panel first, recording it in history when
    /// storePrevious is true. It then plays the in sound, brings the panel in, shows the background
    /// and stores the new index. Asking for the panel that is already active does nothing,
    /// including no sound.
    /// </summary>
    public void ShowPanel(BasePanel panel, bool storePrevious)
    {
        Debugger.Print(m_activePanelIndex);

        if (m_activePanelIndex >= 0)
        {
            if (m_activePanelIndex != panel.GetGroupIndex())
            {
                HidePanel(m_panels[m_activePanelIndex], storePrevious);
            }
            else
            {
                // Returning here avoids replaying the in sound and calling BringIn on a panel that
                // is already in.
                return;
            }
        }

        if (m_playTransitionSound && !SoundManager.Get().IsSoundEffectPlaying(m_inSound))
        {
            SoundManager.Get().PlaySoundEffect(m_inSound, false);
        }

        // The background is shown after HidePanel of the outgoing panel has hidden it, so a switch
        // between panels ends with the background visible.
        panel.BringIn(true);
        if (m_background != null)
        {
            m_background.Show();
        }

        // Written last, after HidePanel has reset the index to -1 for the outgoing panel.
        m_activePanelIndex = panel.GetGroupIndex();
    }

    /// <summary>
    /// Does nothing unless panel is the active one, so hiding an inactive panel leaves the sounds,
    /// history, background and index untouched.
    /// </summary>
    public void HidePanel(BasePanel panel, bool storePrevious)
    {
        if (m_activePanelIndex == panel.GetGroupIndex())
        {
            if (m_playTransitionSound && !SoundManager.Get().IsSoundEffectPlaying(m_outSound))
            {
                SoundManager.Get().PlaySoundEffect(m_outSound, false);
            }

            panel.Dismiss(true);

            // Only panels that were actually active get recorded, so the history never holds a
            // panel that was not on screen when left.
            if (storePrevious)
            {
                AddToPreviousPanels(panel);
            }

            if (m_background != null)
            {
                m_background.Hide();
            }

            // Leaves the group with no active panel; the next ShowPanel therefore skips the hide
            // step.
            m_activePanelIndex = -1;
        }
    }

    /// <summary>
    /// Used as a stack with the newest entry at the end. Adding an 11th entry drops the oldest at
    /// index 0, so at most ten are kept. The same panel may appear several times.
    /// </summary>
    public void AddToPreviousPanels(BasePanel panel)
    {
        m_panelHistory.Add(panel);

        if (m_panelHistory.Count > 10)
        {
            m_panelHistory.RemoveAt(0);
        }
    }

    /// <summary>
    /// Private without SerializeField, so Unity does not serialize it; it starts empty every run
    /// and is only changed by PreviousPanel and AddToPreviousPanels.
    /// </summary>
    List<BasePanel> m_panelHistory = new List<BasePanel>();
}

// Panel Manager is in charge of showing and hiding different panels.
public class PanelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the PanelManager that woke last. Awake runs before any Start, so other
    /// scripts can use it from their own Start.
    /// </summary>
    public static PanelManager Instance = null;

    public PanelGroup [] m_panelGroups;

    /// <summary>
    /// Each of these may be set in the Inspector. When one is empty, most lookups below search the
    /// children, including inactive ones, and store the first match here so later calls skip the
    /// search.
    /// </summary>
    public WarningsPopUp warningPopUp;
    public TickerTapePopUp tickerTapePopUp;
    public RewardsPopUp rewardsPopUp;
    public BadgeAchievementRewardPopUp badgeAchievementEewardsPopUp; 
    public AdvancingPopUp advancingPopUp;
    public HomeScreen_Panel homeScreen;
    public PurchaseCoinsPopUp buyCoinsPanel;
    public HintsAndTipsPanel hintsAndTipsPanel;
    public SquadList_Panel squadListPanel;
    public SquadList_Panel squadListPanelEditor;
    public TextEntryPopUp textEntryPopUp;
    public CreateAvatar_Panel avatarEditorPopUp;
    public SimpleQuestionPopUp simpleQuestionPopUp;
    public ForceTacticsPopUp forceTacticsPopUp;
    public NotificationPopUp notification;
    public LoginPanel loginPanel;
    public ProcessingPanel processingPanel;
    public AchievementPanel achievementPanel;
    public MailDisplay_Panel mailDisplayPanel;
    public PhoneCallPopUp phoneCallPopUp;
    public JobsScreen_Panel jobScreenPanel;
    public SeasonAwardsPanel awardsPanel;
    public ClubOverviewPanel clubOverviewPanel;
    public KitEditor kitEditor;
    public Staff_Panel staffEditorPanel;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Must finish before any group is driven through ShowPanel, HidePanel or TogglePanel, since
    /// those compare indices assigned here.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < m_panelGroups.Length; i++)
        {
            m_panelGroups[i].m_activePanelIndex = -1;

            for (int j = 0; j < m_panelGroups[i].m_panels.Length; j++)
            {
                // Gives each panel its owning group and its position j, which TogglePanel and
                // ShowPanel later read back through GetParentGroup and GetGroupIndex.
                m_panelGroups[i].m_panels[j].SetParentGroup(m_panelGroups[i], j);
            }

            if(m_panelGroups[i].m_background != null && m_panelGroups[i].m_activePanelIndex >= 0)
            {
                m_panelGroups[i].m_background.Show();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Unlike most other Show methods it does not search the children when the field is empty; it
    /// simply does nothing.
    /// </summary>
    public void ShowProcessingPanel()
    {
        if(processingPanel != null)
        {
            processingPanel.BringIn();
        }
    }

    /// <summary>
    /// Returns null if no AchievementPanel exists below this object; because null is not cached,
    /// the search is repeated on the next call.
    /// </summary>
    public AchievementPanel GetAchievementPanel()
    {
        if(achievementPanel == null)
        {
            achievementPanel = GetComponentInChildren<AchievementPanel>(true);
        }

        return achievementPanel;
    }
    /// <summary>
    /// Same lazy lookup as GetAchievementPanel: null when nothing is found, and the search is
    /// retried on later calls.
    /// </summary>
    public MailDisplay_Panel GetMailDisplayPanel()
    {
        if (mailDisplayPanel == null)
        {
            mailDisplayPanel = GetComponentInChildren<MailDisplay_Panel>(true);
        }

        return mailDisplayPanel;
    }

    /// <summary>
    /// Case-insensitive substring test, so IDs such as 'MainPopUps' and 'popup_warn' both count.
    /// groupID must not be null, since ToUpper is called on it.
    /// </summary>
    public bool IsPopUpGroup(string groupID)
    {
        if (groupID.ToUpper().Contains("POPUP"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Scans every group and stops at the first popup group that has an active panel; a group that
    /// is not a popup group is never counted even if a panel is showing.
    /// </summary>
    public bool IsPopUpActive()
    {
        for (int i = 0; i < m_panelGroups.Length; i++)
        {
            if (IsPopUpGroup(m_panelGroups[i].m_groupID) && m_panelGroups[i].m_activePanelIndex != -1)
            {
               return true;
            }
        }

        return false;
    }

    // Brings the user back to the last panel viewed on the groups.
    public void MoveToLastPanel(string groupID)
    {
        // Unknown group IDs are ignored, since GetPanelGroup returns null for them.
        PanelGroup panel = GetPanelGroup(groupID);

        if (panel != null)
        {
            panel.PreviousPanel();
        }
    }

    // Brings the user to the next panel.
    public void MoveToNextPanel(string groupID)
    {
        // Unknown group IDs are ignored; otherwise the group wraps from its last panel back to its
        // first.
        PanelGroup panel = GetPanelGroup(groupID);

        if (panel != null)
        {
            panel.NextPanel();
        }
    }

    // Returns the panel group given an id.
    public PanelGroup GetPanelGroup(string id)
    {
        // Exact, case-sensitive comparison; if two groups share an ID the earlier one in
        // m_panelGroups wins. Returns null when none matches.
        for (int i = 0; i < m_panelGroups.Length; i++)
        {
            if (m_panelGroups[i].m_groupID == id)
            {
                return m_panelGroups[i];
            }
        }

        return null;
    }

    // Gets the panel group containing the panel.
    public PanelGroup GetGroupContainingPanel(BasePanel panel)
    {
        // Compares by reference and returns the first group that lists the panel, or null. It
        // reads only the serialized arrays, so unlike GetParentGroup it does not depend on Start
        // having run.
        for (int i = 0; i < m_panelGroups.Length; i++)
        {
            for (int j = 0; j < m_panelGroups[i].m_panels.Length; j++)
            {
                if (m_panelGroups[i].m_panels[j] == panel)
                {
                    return m_panelGroups[i];
                }
            }
        }

        return null;
    }

    #region WarningsPopUp

    // This command will show the warning message given parameters.
    public void ShowWarning(string title, string message, int avatar, bool isPlayer = false, bool offerTierUpgrade = false)
    {
        // The three overloads only queue a warning through WarningPopUpList.NewWarning. The Player
        // and Staff overloads fill one of the last two arguments and pass null for the other, and
        // this one passes null for both.
        WarningPopUpList.NewWarning(title, message, avatar, isPlayer, offerTierUpgrade, null, null);
    }

    public void ShowWarning(string title, string message, int avatar, bool isPlayer, bool offerTierUpgrade, Player player)
    {
        WarningPopUpList.NewWarning(title, message, avatar, isPlayer, offerTierUpgrade, player, null);
    }

    public void ShowWarning(string title, string message, int avatar, bool isPlayer, bool offerTierUpgrade, Staff staff)
    {
        WarningPopUpList.NewWarning(title, message, avatar, isPlayer, offerTierUpgrade, null, staff);
    }

    /// <summary>
    /// Returns null when no WarningsPopUp is found; the failed search is retried on the next call.
    /// </summary>
    public WarningsPopUp GetWarningPopUp()
    {
        if (warningPopUp == null)
        {
            warningPopUp = GetComponentInChildren<WarningsPopUp>(true);

            return warningPopUp;
        }

        return warningPopUp;
    }

    #endregion

    #region Newspaper

    public Newspaper[] GetNewsPapers()
    {
        // Not cached: every call searches all children, including inactive ones, and returns a new
        // array, which is empty when none exist.
        return GetComponentsInChildren<Newspaper>(true);
    }

    #endregion

    #region Phone call

    // Will start a phone call tutorial of the given type.
    public void StartPhoneCall(PhoneCallPopUp.PhoneCallType callType)
    {
        // All three StartPhoneCall overloads share this lazy lookup. If no PhoneCallPopUp exists,
        // the call is dropped without any log.
        if (phoneCallPopUp == null)
        {
            phoneCallPopUp = GetComponentInChildren<PhoneCallPopUp>(true);
        }

        if(phoneCallPopUp != null)
        {
            phoneCallPopUp.StartPhoneCall(callType);
        }

    }

    // Will start a phone call tutorial of the given type.
    public void StartPhoneCall(PhoneCallPopUp.PhoneCallType callType, Staff staffCaller, Player playerArg)
    {
        if (phoneCallPopUp == null)
        {
            phoneCallPopUp = GetComponentInChildren<PhoneCallPopUp>(true);
        }

        if (phoneCallPopUp != null)
        {
            phoneCallPopUp.StartPhoneCall(callType, staffCaller, playerArg);
        }

    }

    // Will start a phone call tutorial of the given type.
    public void StartPhoneCall(PhoneCallPopUp.PhoneCallType callType, int callerArg, int arg1, int arg2, int arg3, int arg4)
    {
        if (phoneCallPopUp == null)
        {
            phoneCallPopUp = GetComponentInChildren<PhoneCallPopUp>(true);
        }

        if (phoneCallPopUp != null)
        {
            phoneCallPopUp.StartPhoneCall(callType, callerArg, arg1, arg2, arg3, arg4);
        }

    }
    #endregion

    #region TickerTapePopUp

    // This command will show the ticker tape message window.
    // The panelType will decide what graphic should be shown.
    public void ShowTickerTapeMessage(Staff staff, TickerTapeEntry.TickerTapePanelType panelType, string backBtnText, string advanceBtnText, int delay = 0,
        int param1 = -1, int param2 = -1, int param3 = -1, bool showInstQuit = false, bool clearMessages = false)
    {
        // Only the Staff overload can clear queued messages. Clearing runs before the new message
        // is added, so the new message survives it. Delay and the three params are passed to
        // TickerTapeList.NewMessage unchanged.
        if (clearMessages) TickerTapeList.ClearAllMessages();
        TickerTapeList.NewMessage(staff, panelType, backBtnText, advanceBtnText, delay, param1, param2, param3, showInstQuit);
    }
    public void ShowTickerTapeMessage(Player player, TickerTapeEntry.TickerTapePanelType panelType, string backBtnText, string advanceBtnText, int delay = 0,
        int param1 = -1, int param2 = -1, int param3 = -1, bool showInstQuit = false)
    {
        TickerTapeList.NewMessage(player, panelType, backBtnText, advanceBtnText, delay, param1, param2, param3, showInstQuit);
    }
    public void ShowTickerTapeMessage(Club club, TickerTapeEntry.TickerTapePanelType panelType, string backBtnText, string advanceBtnText, int delay = 0,
        int param1 = -1, int param2 = -1, int param3 = -1, bool showInstQuit = false)
    {
        TickerTapeList.NewMessage(club, panelType, backBtnText, advanceBtnText, delay, param1, param2, param3, showInstQuit);
    }
    public void ShowTickerTapeMessage(int agent, TickerTapeEntry.TickerTapePanelType panelType, string backBtnText, string advanceBtnText, int delay = 0,
        int param1 = -1, int param2 = -1, int param3 = -1, bool showInstQuit = false)
    {
        TickerTapeList.NewMessage(agent, panelType, backBtnText, advanceBtnText, delay, param1, param2, param3, showInstQuit);
    }

    /// <summary>
    /// Returns null when no TickerTapePopUp is found; the search runs again on the next call.
    /// </summary>
    public TickerTapePopUp GetTickerTapePopUp()
    {
        if (tickerTapePopUp == null)
        {
            tickerTapePopUp = GetComponentInChildren<TickerTapePopUp>(true);
        }

        return tickerTapePopUp;
    }

    #endregion

    #region RewardsPopUp

    /// <summary>
    /// Same lazy lookup as the other getters; a failed search yields null and is retried next time.
    /// </summary>
    public RewardsPopUp GetRewardsPopUp()
    {
        if (rewardsPopUp == null)
        {
            rewardsPopUp = GetComponentInChildren<RewardsPopUp>(true);
        }

        return rewardsPopUp;
    }

    public BadgeAchievementRewardPopUp GetBadgeAchievementRewardsPopUp()
    {
        if(badgeAchievementEewardsPopUp == null)
        {
            badgeAchievementEewardsPopUp = GetComponentInChildren<BadgeAchievementRewardPopUp>(true);
        }

        return badgeAchievementEewardsPopUp;
    }
    #endregion

    #region Advancing

    /// <summary>
    /// The cached popup is used directly; children are searched only when the field is empty. If
    /// none exists, an error is logged and BringIn is not called. Most Show methods below repeat
    /// this pattern.
    /// </summary>
    public void ShowAdvancingPopUp()
    {
        if (advancingPopUp == null)
        {
            advancingPopUp = GetComponentInChildren<AdvancingPopUp>(true);

            if(advancingPopUp == null)
            {
                Debug.LogError("Advancing popup does not exist");
                return;
            }
        }

        advancingPopUp.BringIn();
    }
    public void ShowFixtures()
    {
        // Not cached: the children are searched on every call, so the panel must be found again
        // each time.
        FixturesResultsDisplay_Panel fstResPanel = GetComponentInChildren<FixturesResultsDisplay_Panel>(true);

     
        if (fstResPanel == null)
        {
            Debug.LogError("Fixtures does not exist");
            return;
        }
        fstResPanel.BringIn();
    }
    /// <summary>
    /// Shares the lookup with ShowAdvancingPopUp, so calling this first also caches the popup for
    /// later shows.
    /// </summary>
    public void HideAdvancingPopUp()
    {
        if (advancingPopUp == null)
        {
            advancingPopUp = GetComponentInChildren<AdvancingPopUp>(true);

            if (advancingPopUp == null)
            {
                Debug.LogError("Advancing popup does not exist");
                return;
            }
        }

        advancingPopUp.Dismiss();
    }
    #endregion

    #region TextEntry

    /// <summary>
    /// Each TextEntry overload configures the one shared popup for what is being edited before
    /// BringIn, so the popup opens already set up. The Staff overload also goes through SetPlayer.
    /// </summary>
    public void ShowTextEntryPopUp(Player editPlayer)
    {
        if (textEntryPopUp == null)
        {
            textEntryPopUp = GetComponentInChildren<TextEntryPopUp>(true);

            if (textEntryPopUp == null)
            {
                Debug.LogError("TextEntry popup does not exist");
                return;
            }
        }

        textEntryPopUp.SetPlayer(editPlayer);
        textEntryPopUp.BringIn();
    }

    public void ShowTextEntryPopUp(Staff editStaff)
    {
        if (textEntryPopUp == null)
        {
            textEntryPopUp = GetComponentInChildren<TextEntryPopUp>(true);

            if (textEntryPopUp == null)
            {
                Debug.LogError("TextEntry popup does not exist");
                return;
            }
        }

        textEntryPopUp.SetPlayer(editStaff);
        textEntryPopUp.BringIn();
    }

    public void ShowTextEntryPopUp(Club editClub, bool mainName)
    {
        if (textEntryPopUp == null)
        {
            textEntryPopUp = GetComponentInChildren<TextEntryPopUp>(true);

            if (textEntryPopUp == null)
            {
                Debug.LogError("TextEntry popup does not exist");
                return;
            }
        }

        textEntryPopUp.SetClub(editClub, mainName);
        textEntryPopUp.BringIn();
    }

    public void ShowTextEntryPopUp(string competitionID)
    {
        if (textEntryPopUp == null)
        {
            textEntryPopUp = GetComponentInChildren<TextEntryPopUp>(true);

            if (textEntryPopUp == null)
            {
                Debug.LogError("TextEntry popup does not exist");
                return;
            }
        }

        textEntryPopUp.SetCompetition(competitionID);
        textEntryPopUp.BringIn();
    }

    public void ShowTextEntryPopUp(bool surname)
    {
        if (textEntryPopUp == null)
        {
            textEntryPopUp = GetComponentInChildren<TextEntryPopUp>(true);

            if (textEntryPopUp == null)
            {
                Debug.LogError("TextEntry popup does not exist");
                return;
            }
        }

        textEntryPopUp.SetUserName(surname);
        textEntryPopUp.BringIn();
    }
    #endregion

    #region AvatarEditor
    /// <summary>
    /// Each avatar overload selects the subject before BringIn: a player, a staff member, or the
    /// user when no argument is given.
    /// </summary>
    public void ShowAvatarEditorPopUp(Player player)
    {
        if (avatarEditorPopUp == null)
        {
            avatarEditorPopUp = GetComponentInChildren<CreateAvatar_Panel>(true);

            if (avatarEditorPopUp == null)
            {
                Debug.LogError("Avatar editor popup does not exist");
                return;
            }
        }

        avatarEditorPopUp.EditPlayer(player);
        avatarEditorPopUp.BringIn();
    }
    public void ShowAvatarEditorPopUp(Staff staff)
    {
        if (avatarEditorPopUp == null)
        {
            avatarEditorPopUp = GetComponentInChildren<CreateAvatar_Panel>(true);

            if (avatarEditorPopUp == null)
            {
                Debug.LogError("Avatar editor popup does not exist");
                return;
            }
        }

        avatarEditorPopUp.EditStaff(staff);
        avatarEditorPopUp.BringIn();
    }

    public void ShowAvatarEditorPopUp()
    {
        if (avatarEditorPopUp == null)
        {
            avatarEditorPopUp = GetComponentInChildren<CreateAvatar_Panel>(true);

            if (avatarEditorPopUp == null)
            {
                Debug.LogError("Avatar editor popup does not exist");
                return;
            }
        }

        avatarEditorPopUp.EditUser();
        avatarEditorPopUp.BringIn();
    }
    #endregion

    #region SimpleQuestion

    /// <summary>
    /// The question is set before BringIn so the popup opens with the requested question already in
    /// place.
    /// </summary>
    public void ShowSimpleQuestionPopUp(SimpleQuestionPopUp.SimpleQuestions question)
    {
        if (simpleQuestionPopUp == null)
        {
            simpleQuestionPopUp = GetComponentInChildren<SimpleQuestionPopUp>(true);

            if (simpleQuestionPopUp == null)
            {
                Debug.LogError("Simple Question popup does not exist");
                return;
            }
        }

        simpleQuestionPopUp.SetQuestion(question);
        simpleQuestionPopUp.BringIn();
    }
    #endregion


    #region ForceTactics

    /// <summary>
    /// Unlike GetHintsAndTipsPanel this logs an error when nothing is found; callers receive null
    /// in both cases.
    /// </summary>
    public ForceTacticsPopUp GetForceTacticsPopUp()
    {
        if (forceTacticsPopUp == null)
        {
            forceTacticsPopUp = GetComponentInChildren<ForceTacticsPopUp>(true);

            if (forceTacticsPopUp == null)
            {
                Debug.LogError("Force Tactics popup does not exist");
                return null;
            }
        }

        return forceTacticsPopUp;
    }
    #endregion

    #region Jobs

    /// <summary>
    /// Same lookup-then-BringIn pattern; it takes no setup step before bringing the panel in.
    /// </summary>
    public void ShowJobScreenPanel()
    {
        if(jobScreenPanel == null)
        {
            jobScreenPanel = GetComponentInChildren<JobsScreen_Panel>(true);

            if(jobScreenPanel == null)
            {
                Debug.LogError("Job screen panel does not exist");
                return;
            }
        }

        jobScreenPanel.BringIn();
    }
    #endregion

    #region Awards

    /// <summary>
    /// With immediate true the awards start on the found panel. Otherwise only the static
    /// SeasonAwardsPanel.SetAwardsPending is called. Even in that case the panel must exist, or the
    /// method logs and returns before marking anything.
    /// </summary>
    public void ShowAwardsPanel(bool immediate)
    {
        if (awardsPanel == null)
        {
            awardsPanel = GetComponentInChildren<SeasonAwardsPanel>(true);

            if (awardsPanel == null)
            {
                Debug.LogError("Awards panel does not exist");
                return;
            }
        }

        if (immediate)
        {
            awardsPanel.StartAwards();
        }
        else
        {
            SeasonAwardsPanel.SetAwardsPending();
        }
    }

    #endregion

    #region ClubOverview

    /// <summary>
    /// Several ClubOverviewPanel components may exist; only one whose GameObject name contains
    /// 'Board' (case-sensitive) is taken and cached. A null editClub is passed straight through to
    /// SetupEditClub.
    /// </summary>
    public void ShowClubOverviewPanel(Club editClub = null)
    {
        if (clubOverviewPanel == null)
        {
            ClubOverviewPanel[] panels = GetComponentsInChildren<ClubOverviewPanel>(true);

            if (panels != null && panels.Length > 0)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    if (panels[i].gameObject.name.Contains("Board"))
                    {
                        clubOverviewPanel = panels[i];
                        break;
                    }
                }
            }

            if (clubOverviewPanel == null)
            {
                Debug.LogError("Club Overview panel does not exist");
                return;
            }
        }

        if(clubOverviewPanel != null)
        {
            clubOverviewPanel.SetupEditClub(editClub);
            clubOverviewPanel.BringIn();
        }
    }

    #endregion

    #region KitEditor

    /// <summary>
    /// The club is handed to the editor before BringIn, so the editor opens on that club.
    /// </summary>
    public void ShowKitEditor(Club club)
    {
        if(kitEditor == null)
        {
            kitEditor = GetComponentInChildren<KitEditor>(true);

            if(kitEditor == null)
            {
                Debug.LogError("Kit editor popup does not exist");
                return;
            }
        }

        kitEditor.SetEditClub(club);
        kitEditor.BringIn();
    }
    #endregion


    #region StaffEditor

    public void ShowStaffEditorPanel(Club club)
    {
        // Searched on every call rather than only when the field is empty, picking the first
        // Staff_Panel whose name contains 'EDITOR' (case-sensitive). If none matches, a reference
        // from the Inspector or an earlier call is still used.
        Staff_Panel[] staffPanels = GetComponentsInChildren<Staff_Panel>(true);

        if (staffPanels != null && staffPanels.Length > 0)
        {
            for (int i = 0; i < staffPanels.Length; i++)
            {
                if (staffPanels[i].gameObject.name.Contains("EDITOR"))
                {
                    staffEditorPanel = staffPanels[i];
                    break;
                }
            }
        }

        if (staffEditorPanel == null)
        {
            Debug.LogError("Staff editor panel does not exist");
            return;
        }

        if (staffEditorPanel != null)
        {
            staffEditorPanel.SetUpStaffEditor(club);
            staffEditorPanel.BringIn();
        }
    }
    #endregion


    #region Notification Pop Up
    // Does the Save Notification to the user.
    public void DoNotifiedSave()
    {
        // Returns quietly when the static Instance is unset. The same guard and lookup are
        // repeated in the four notification methods below, which share one cached
        // NotificationPopUp.
        if(Instance == null)
        {
            return;
        }

        // On mobile for some reason the instance might be null.
        if (notification == null)
        {
            notification = GetComponentInChildren<NotificationPopUp>(true);

            if (notification == null)
            {
                Debug.LogError("Notification Pop Up does not exist");
                return;
            }
        }

        notification.DoNotificationSave();
    }

    public void ShowProcessingMessage()
    {
        if (Instance == null)
        {
            return;
        }

        // On mobile for some reason the instance might be null.
        if (notification == null)
        {
            notification = GetComponentInChildren<NotificationPopUp>(true);

            if (notification == null)
            {
                Debug.LogError("Notification Pop Up does not exist");
                return;
            }
        }

        notification.ShowProcessingMessage();
    }

    public void ShowImportingMessage()
    {
        if (Instance == null)
        {
            return;
        }

        // On mobile for some reason the instance might be null.
        if (notification == null)
        {
            notification = GetComponentInChildren<NotificationPopUp>(true);

            if (notification == null)
            {
                Debug.LogError("Notification Pop Up does not exist");
                return;
            }
        }

        notification.ShowImportingMessage();
    }

    public void ShowExportingMessage()
    {
        if (Instance == null)
        {
            return;
        }

        // On mobile for some reason the instance might be null.
        if (notification == null)
        {
            notification = GetComponentInChildren<NotificationPopUp>(true);

            if (notification == null)
            {
                Debug.LogError("Notification Pop Up does not exist");
                return;
            }
        }

        notification.ShowExportingMessage();
    }

    public void DismissProcessingMessage()
    {
        if (Instance == null)
        {
            return;
        }

        // On mobile for some reason the instance might be null.
        if (notification == null)
        {
            notification = GetComponentInChildren<NotificationPopUp>(true);

            if (notification == null)
            {
                Debug.LogError("Notification Pop Up does not exist");
                return;
            }
        }

        notification.DismissProcessingMessage();
    }
    #endregion

    #region Home Screen

    /// <summary>
    /// Standard lookup-then-BringIn; the home screen found here is also the one EnableNavButtons
    /// uses, through the shared field.
    /// </summary>
    public void GoToHomeScreenPanel()
    {
        if (homeScreen == null)
        {
            homeScreen = GetComponentInChildren<HomeScreen_Panel>(true);

            if (homeScreen == null)
            {
                Debug.LogError("Home Screen Panel does not exist");
                return;
            }
        }

        homeScreen.BringIn();
    }

    #endregion

    #region Login Screen

    /// <summary>
    /// Standard lookup-then-BringIn for the login panel; a missing panel is logged and nothing is
    /// shown.
    /// </summary>
    public void GoToLoginPanel()
    {
        if (loginPanel == null)
        {
            loginPanel = GetComponentInChildren<LoginPanel>(true);

            if (loginPanel == null)
            {
                Debug.LogError("Login Panel does not exist");
                return;
            }
        }

        loginPanel.BringIn();
    }

    #endregion

    #region Nav Buttons

    public void EnableNavButtons(bool enable)
    {
        // Silently does nothing when no HomeScreen_Panel exists, unlike GoToHomeScreenPanel, which
        // logs an error.
        if (homeScreen == null)
        {
            homeScreen = GetComponentInChildren<HomeScreen_Panel>(true);
        }

        if (homeScreen != null)
        {
            homeScreen.EnableNavButtons(enable);
        }
    }

    #endregion

    #region Buy Coins

    /// <summary>
    /// The popup is opened through ShowPurchaseCoins rather than BringIn, with notEnoughCoinsError
    /// passed along unchanged.
    /// </summary>
    public void ShowBuyCoinsPanel(bool notEnoughCoinsError = false)
    {
        if(buyCoinsPanel == null)
        {
            buyCoinsPanel = GetComponentInChildren<PurchaseCoinsPopUp>(true);

            if(buyCoinsPanel == null)
            {
                Debug.LogError("Purchase Coins Panel does not exist");
                return;
            }
        }

        buyCoinsPanel.ShowPurchaseCoins(notEnoughCoinsError);
    }

    /// <summary>
    /// Shares the cached field with ShowBuyCoinsPanel; logs and returns null when no popup exists.
    /// </summary>
    public PurchaseCoinsPopUp GetPurchaseCoinsPanel()
    {
        if (buyCoinsPanel == null)
        {
            buyCoinsPanel = GetComponentInChildren<PurchaseCoinsPopUp>(true);

            if (buyCoinsPanel == null)
            {
                Debug.LogError("Purchase Coins Panel does not exist");
                return null;
            }
        }

        return buyCoinsPanel;
    }

    #endregion

    #region Hints/Tips

    /// <summary>
    /// Does not log on failure; returns null and searches again on the next call.
    /// </summary>
    public HintsAndTipsPanel GetHintsAndTipsPanel()
    {
        if (hintsAndTipsPanel == null)
        {
            hintsAndTipsPanel = GetComponentInChildren<HintsAndTipsPanel>(true);
        }

        return hintsAndTipsPanel;
    }
    #endregion

    #region Squad List

    // Get the squad list panel.
    public SquadList_Panel GetSquadListPanel()
    {
        // Found through GetPanelByName with the substring 'Team Main', so the first registered
        // panel whose name contains it is used. That panel must carry a SquadList_Panel, or null
        // is returned and the lookup repeats on the next call.
        if (squadListPanel == null)
        {
            BasePanel team = GetPanelByName("Team Main");

            if (team != null)
            {
                squadListPanel = team.GetComponent<SquadList_Panel>();
            }
        }

        return squadListPanel;
    }

    public SquadList_Panel GetSquadListEditorPanel()
    {
        if(squadListPanelEditor == null)
        {
            // Takes the panel at a fixed position in the 'MainNav' group instead of searching by
            // name, so reordering that group's m_panels changes what this returns.
            BasePanel teamEditor = GetPanelGroup("MainNav").m_panels[36];

            if(teamEditor != null)
            {
                squadListPanelEditor = teamEditor.GetComponent<SquadList_Panel>();
            }
        }

        return squadListPanelEditor;
    }
    #endregion

    // Returns a panel with the given name.
    public BasePanel GetPanelByName(string panelName)
    {
        // Case-sensitive substring match on GameObject names, scanning groups and then panels in
        // order. The first hit wins, so 'Team Main' would also match a panel named 'Team Main
        // Editor' if it came first. Returns null when nothing matches.
        for (int i = 0; i < m_panelGroups.Length; i++)
        {
            for (int j = 0; j < m_panelGroups[i].m_panels.Length; j++)
            {
                if (m_panelGroups[i].m_panels[j].name.Contains(panelName))
                {
                    return m_panelGroups[i].m_panels[j];
                }
            }
        }

        return null;
    }
}
