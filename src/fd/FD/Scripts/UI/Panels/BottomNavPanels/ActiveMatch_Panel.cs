/*
 * Runs the live match screen. The first manager-driven BringIn builds a MatchEngine for today's
 * fixture, fills the header texts and subscribes this panel's handlers to the engine's events. The
 * first BringInCompleteEvent then starts the match. While the match runs, the engine's callbacks
 * pause it for highlights, add playback delays, play sounds and create timeline entries. Each
 * entry goes into _eventsQueue and is only activated by the second MatchUpdated after it was
 * added. MatchEnded unsubscribes everything, reveals whatever is still queued and turns the skip
 * button into a continue button. Shared flags (_matchActive, _isSkipping, _halfTime, _shootout,
 * _initialised) decide which handlers pause, show highlights or play sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using static MelriLio_Enums;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;

public class ActiveMatch_Panel : BasePanel
{
    #region Sound

    /// <summary>
    /// Each value picks one AudioSource in PlaySound. EndHalfGood and EndHalfBad map to different
    /// sources.
    /// </summary>
    public enum MatchSound : int
    {
        KickOff = 0,
        Shot = 1,
        Goal = 2,
        Save = 3,
        Miss = 4,
        MissLong = 5,
        YellowCard = 6,
        RedCard = 7,
        EndHalfGood = 8,
        EndHalfBad = 9,
        PenaltyAwarded = 10,
        Substitution = 11,
    }

    #endregion
    #region UI Members
    [SerializeField] private CompetitionBadge _compBadge = default;
    [SerializeField] private Text _homeTeamName = default;
    [SerializeField] private Text _awayTeamName = default;
    [SerializeField] private Text _homeScoreText = default;
    [SerializeField] private Text _awayScoreText = default;
    [SerializeField] private ClubBadge _homeTeamBadge = default;
    [SerializeField] private ClubBadge _awayTeamBadge = default;
    [SerializeField] private Text _compText = default;
    [SerializeField] private Text _stadAddText = default;
    [SerializeField] private Text _matchTimeDisplay = default;
    [SerializeField] private Text _actionButton1Text = default;
    [SerializeField] private Text _actionButton2Text = default;
    [SerializeField] private Dropdown _speedDropdown = default;
    [SerializeField] private HighlightViewer hlViewer = default;
    #endregion
    #region Public Members
    public Button _gameOverviewBtn = default;
    public Button _gameSpeedBtn = default;
    public MatchdayEvent_Entry _homeEntryPrefab = default;
    public MatchdayEvent_Entry _awayEntryPrefab = default;
    public SubEvent_Entry _homeSubPrefab = default;
    public SubEvent_Entry _awaySubPrefab = default;
    public PenaltyDisplay _shootoutDisplay = default;
    public RectTransform _homeEventsContainer = default;
    public RectTransform _awayEventsContainer = default;
    public RectTransform _homeGoalsContainer = default;
    public RectTransform _awayGoalsContainer = default;
	/// <summary>
	/// UpdateGoalDisplay reads index 0, and FoulEvent reads indices 4, 5 and 1 for card values 1, 2
	/// and 3, so the array needs at least six sprites.
	/// </summary>
	public Sprite[] _eventIcons;
    #endregion
    #region Private Coach Queue
    /// <summary>
    /// Null until the first manager-driven BringIn creates it on a new GameObject. Most handlers
    /// and buttons assume it exists.
    /// </summary>
    private MatchEngine _matchEngine = default;
    /// <summary>
    /// Timeline entries created by the event handlers, waiting to be activated by MatchUpdated or
    /// MatchEnded.
    /// </summary>
    private List<GameObject> _eventsQueue = new List<GameObject>();
    /// <summary>
    /// True from StartMatch in BringInCompleteEvent until MatchEnded. Gates shot and penalty
    /// highlights, the changes panel and what Skip_Pressed does.
    /// </summary>
    private bool _matchActive = default;
    #endregion
    #region Subordinate Panels
    public BasePanel _topInfoPanel = default;
    public HalfTimePanel _halfTimePanel = default;
    public MatchDisplayPanel[] _displayPanels = default;
    public MatchDisplayPanel_Stats _htStats = default;
    public EndMatchPanel endMatchPanel = default;
    public Text _speedText = default;
    public MatchChangesPanel _changesPanel = default;
    #endregion
    #region Private Sound Members
    [SerializeField] private AudioSource _ambientSound = default;
    [SerializeField] private AudioSource _kickoffSound = default;
    [SerializeField] private AudioSource _shotSound = default;
    [SerializeField] private AudioSource _goalSound = default;
    [SerializeField] private AudioSource _saveSound = default;
    [SerializeField] private AudioSource _missSound = default;
    [SerializeField] private AudioSource _missLongSound = default;
    [SerializeField] private AudioSource _yellowSound = default;
    [SerializeField] private AudioSource _redSound = default;
    [SerializeField] private AudioSource _goodEndHalfSound = default;
    [SerializeField] private AudioSource _badEndHalfSound = default;
    [SerializeField] private AudioSource _penaltyAwardedSound = default;
    [SerializeField] private AudioSource _subSound = default;
    /// <summary>
    /// Set by Skip_Pressed and cleared in MatchEnded. While true, highlights, half-time handling
    /// and every PlaySound call are suppressed.
    /// </summary>
    private bool _isSkipping = default;
    /// <summary>
    /// Set once a shootout starts. It makes penalty shots and goals feed _shootoutDisplay.
    /// </summary>
    private bool _shootout = default;
    /// <summary>
    /// Set when the half-time panel opens, so MakeChanges_Pressed does not pause again. Cleared on
    /// the next BringInCompleteEvent.
    /// </summary>
    private bool _halfTime = default;
    /// <summary>
    /// Keeps one-time setup in BringIn and BringInCompleteEvent from running twice.
    /// </summary>
    private bool _initialised = default;
    /// <summary>
    /// Size of the queue at the previous MatchUpdated: the entries that will be activated on the
    /// next update.
    /// </summary>
    private int _lastQueueLength = default;
    /// <summary>
    /// Pool rotated by UpdateCrowdSounds, which never picks the same entry twice in a row.
    /// </summary>
    private SFX[] crowdSounds = { SFX.Crowdclaps, SFX.Crowdchants, SFX.CrowdDrums, SFX.CrowdLa };
    /// <summary>
    /// Index into crowdSounds of the clip started last, or -1 before the first one.
    /// </summary>
    private int lastCrowdSoundTriggered = -1;
    /// <summary>
    /// Match minute of the last crowd sound change, or -1 before the first one.
    /// </summary>
    private int lastCrowdSoundTriggerTime = -1;

    #endregion

    public MatchEngine GetEngine()
    {
        return _matchEngine;
    }

    #region Panel Management - Init
    /// <summary>
    /// Only calls made by the manager do anything beyond the base behaviour. The first one sets up
    /// the fixture, engine and display panels. Later ones only tell the display panels that changes
    /// were made. The match itself is started later, in BringInCompleteEvent.
    /// </summary>
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            if (!_initialised)
            {
                Fixture todaysFixture = GameController.Instance.GetTodaysFixture();

                _compBadge.SetCompetition(todaysFixture._compID);

                _homeTeamName.text = todaysFixture._homeTeam.ClubName;
                _awayTeamName.text = todaysFixture._awayTeam.ClubName;

                _matchEngine = new GameObject().AddComponent<MatchEngine>();
                // PrepFixture runs before any handler is subscribed, so events raised during
                // preparation do not reach this panel.
                _matchEngine.PrepFixture(todaysFixture);

                if (_homeTeamBadge != null)
                    _homeTeamBadge.SetBadge(todaysFixture._homeTeam);

                if (_awayTeamBadge != null)
                    _awayTeamBadge.SetBadge(todaysFixture._awayTeam);

                _matchEngine.MatchUpdated_Event += MatchUpdated;
                _matchEngine.MatchEnded_Event += MatchEnded;
                _matchEngine.ShotMade_Event += ShotMade;
                _matchEngine.Kickoff_Event += KickOff;
                _matchEngine.EndOfHalf_Event += EndOfHalf;
                _matchEngine.GoalScored_Event += GoalScored;
                _matchEngine.FoulEvent += FoulEvent;
                _matchEngine.SubstitutionEvent += SubMade;
                _matchEngine.CornerGiven_Event += CornerGiven;
                _matchEngine.PenaltyShootout_Event += PenaltyShootout;

                _compText.text = CompetitionManager.GetCompetitionName(todaysFixture._compID);

                // The round name is appended only for competition IDs longer than three
                // characters, except those exactly five long. A 4-character ID gets the suffix; a
                // 3- or 5-character ID does not.
                if (todaysFixture._compID.Length > 3 && todaysFixture._compID.Length != 5)
                    _compText.text += " - " + CompetitionManager.GetRoundName(todaysFixture._compID, todaysFixture._round);

                string grndName = string.Empty;

                // National revenue fixtures show the localized national stadium text instead of
                // the home club's ground.
                if (CompetitionManager.GetRevenueType(todaysFixture) == RevenueType.National)
                    grndName = ScriptLocalization.NationalStadium;
                else
                    grndName = todaysFixture._homeTeam.GetGroundName();

                // The localized pattern is filled with the ground name first and the attendance
                // second.
                _stadAddText.text = Utils.StringFormat(ScriptLocalization.StadiumAttendanceShort, new string[] { grndName, todaysFixture.GetAttendance(false).ToString() });

                #region Test bottom panels init

                // Each display panel gets the engine before it is brought in, so it can read match
                // data as it appears.
                for (int pnls = 0; pnls < _displayPanels.Length; pnls++)
                {
                    _displayPanels[pnls].SetEngine(_matchEngine);
                    _displayPanels[pnls].PanelBringIn();
                }

                #endregion

                // A static event, so the handler must be removed again; Dismiss does this.
                MatchEngine.onFormationChange += OnFormationChanged;
            }
            else
            {
                for (int pnls = 0; pnls < _displayPanels.Length; pnls++)
                {
                    _displayPanels[pnls].ChangesMade();
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribes the static formation handler and dismisses every display panel.
    /// </summary>
    public override void Dismiss()
    {
        MatchEngine.onFormationChange -= OnFormationChanged;

        for (int pnls = 0; pnls < _displayPanels.Length; pnls++)
        {
            _displayPanels[pnls].PanelDismiss();
        }
    }
    #endregion

    /// <summary>
    /// Engine-wide formation changes refresh all display panels the same way a later BringIn does.
    /// </summary>
    public void OnFormationChanged()
    {
        for (int pnls = 0; pnls < _displayPanels.Length; pnls++)
        {
            _displayPanels[pnls].ChangesMade();
        }    
    }

    #region Update/Events
    public override void Update()
    {
        // Escape acts like the make-changes button, but is ignored while the panel is
        // mid-transition.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!IsTransitioning())
            {
                MakeChanges_Pressed();
            }
        }
    }

    /// <summary>
    /// Waits one second so the result appears after the shot's sounds. MatchUpdated is then forced
    /// so the clock and queued entries refresh during shootout kicks.
    /// </summary>
    IEnumerator UpdateShootoutResult(bool home, bool goal)
    {
        yield return new WaitForSeconds(1f);
        _shootoutDisplay.AddResult(home, goal);
        MatchUpdated();
    }

    /// <summary>
    /// Unless the match is skipping or over, the engine is paused and a highlight is requested. Its
    /// callback resumes the engine. Whether a highlight was shown (hlShown) decides which fallback
    /// sounds play.
    /// </summary>
    private void ShotMade(Player striker, bool onTarget, ShotType shotType)
    {
        bool isHome = _matchEngine.GetTeam(0) == striker._squadRef;
        bool hlShown = default;

        if (!_isSkipping && _matchActive)
        {
            _matchEngine.Pause();
            if (onTarget)
            {
                if (isHome)
                {
                    // Home and away differ only in the team side passed. On-target shots are shown
                    // as saves, off-target ones as misses.
                    hlShown = hlViewer.ShowShotHighlight(() => { _matchEngine.Resume(); }, SSCData.ETeam.HOME, MatchEvent.SavedShot, shotType, striker, null);
                }
                else
                {
                    hlShown = hlViewer.ShowShotHighlight(() => { _matchEngine.Resume(); }, SSCData.ETeam.AWAY, MatchEvent.SavedShot, shotType, striker, null);
                }
            }
            else
            {
                if (isHome)
                {
                    hlShown = hlViewer.ShowShotHighlight(() => { _matchEngine.Resume(); }, SSCData.ETeam.HOME, MatchEvent.MissedShot, shotType, striker, null);
                }
                else
                {
                    hlShown = hlViewer.ShowShotHighlight(() => { _matchEngine.Resume(); }, SSCData.ETeam.AWAY, MatchEvent.MissedShot, shotType, striker, null);
                }
            }
        }

        // Every shot lengthens the engine's delay. Shootout penalties add a further 1.5.
        _matchEngine.AddDelay(1f);

        if (shotType == ShotType.Penalty)
        {
            PlaySound(MatchSound.PenaltyAwarded);
            if (_shootout)
            {
                _matchEngine.AddDelay(1.5f);

                if (!hlShown)
                {
                    // The delay passed to PlaySound counts samples at 44100 Hz, so 44100 delays
                    // the save or miss sound by one second after the penalty sound.
                    if (onTarget)
                        PlaySound(MatchSound.Save, 44100);
                    else
                        PlaySound(MatchSound.Miss, 44100);
                }
                
                // Shots are always recorded as not scored in the shootout. Scored shootout
                // penalties reach the display through GoalScored instead.
                StartCoroutine(UpdateShootoutResult(_matchEngine.GetTeam(0) == striker._squadRef, false));
            }
        }
        else if (!hlShown)
            PlaySound(MatchSound.Shot);

        // Without a highlight, the outcome sound follows half a second (22050 samples) after the
        // shot sound. For example, an on-target long shot plays Shot, then Save 0.5 s later.
        if (!hlShown)
        {
            if (onTarget)
            {
                PlaySound(MatchSound.Save, 22050);
            }
            else
            {
                if (shotType == ShotType.LongShot)
                    PlaySound(MatchSound.MissLong, 22050);
                else
                    PlaySound(MatchSound.Miss, 22050);
            }
        }
    }

    /// <summary>
    /// Kick-off only lengthens the engine delay and plays the whistle sound.
    /// </summary>
    private void KickOff()
    {
        _matchEngine.AddDelay(1f);
        PlaySound(MatchSound.KickOff);
    }

    /// <summary>
    /// Skipped entirely while skipping. Otherwise it pauses the engine, refreshes the clock and
    /// queue, and shows the half-time stats and panel. The engine resumes when this panel's
    /// BringInCompleteEvent runs again.
    /// </summary>
    private void EndOfHalf(int half)
    {
        if (_isSkipping)
        {
            return;
        }

        PlaySound(MatchSound.EndHalfGood);

        _matchEngine.Pause();

        // Forcing an update here activates queued entries and refreshes the clock before the
        // half-time panel covers the screen.
        MatchUpdated();

        _htStats.SetEngine(_matchEngine);
        _htStats.PanelBringIn();

        _halfTimePanel.BringIn();
        _halfTime = true;
    }
    #endregion

    #region UI - Match Speed Management
    /// <summary>
    /// Flips only the first display panel's visibility.
    /// </summary>
    public void ToggleStatsPanel()
    {
        _displayPanels[0].gameObject.SetActive(!_displayPanels[0].gameObject.activeSelf);
    }

    /// <summary>
    /// Cycles speed 0→1→2→3→0. For example, at speed 3 the next value is 4, which wraps to 0 and
    /// shows the slow label.
    /// </summary>
    public void SpeedToggle_Pressed()
    {
        int nextSpeed = _matchEngine.GetSpeed();

        nextSpeed++;

        if (nextSpeed > 3)
        {
            nextSpeed = 0;
        }

        _matchEngine.SetSpeed(nextSpeed);

        switch (nextSpeed)
        {
            case 0:
                _speedText.text = ScriptLocalization.GameSpeedSlow;
                break;

            case 1:
                _speedText.text = ScriptLocalization.GameSpeedNormal;
                break;

            case 2:
                _speedText.text = ScriptLocalization.GameSpeedFast;
                break;

            case 3:
                _speedText.text = ScriptLocalization.GameSpeedUltra;
                break;
        }
    }

    #endregion

    #region Panel Management - BringIn/Dismiss Completes
    /// <summary>
    /// The first completion initialises the highlight viewer, starts the match and wires the speed
    /// dropdown. It relies on BringIn(true) having created _matchEngine. Later completions, such as
    /// returning from half time or the changes panel, clear the half-time flag and resume the
    /// engine.
    /// </summary>
    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();
        if (!_initialised)
        {
            hlViewer.Initialise(_matchEngine);
            _matchEngine.StartMatch();
            _matchActive = true;
            // The dropdown index goes straight to SetSpeed, so its options must be ordered like
            // the 0–3 speeds used by SpeedToggle_Pressed.
            _speedDropdown.onValueChanged.AddListener((int value) =>
            {
                _matchEngine.SetSpeed(value);
            });
            _initialised = true;
        }
        else
        {
            if (_halfTime)
            {
                _halfTime = false;
            }

            _matchEngine.Resume();
        }
    }
    #endregion

    #region Event Methods

    /// <summary>
    /// Entries are revealed one update late. Suppose two entries were queued before the last update
    /// (_lastQueueLength = 2) and one was added since. Both old entries are activated and removed,
    /// _lastQueueLength becomes 1, and the new entry waits for the next update.
    /// </summary>
    void MatchUpdated()
    {
        _matchTimeDisplay.text = _matchEngine.GetMatchTimeString(false);

        if (_lastQueueLength > 0)
        {
            for (int ev = 0; ev < _lastQueueLength && ev < _eventsQueue.Count; ev++)
            {
                _eventsQueue[ev].SetActive(true);
            }

            _eventsQueue.RemoveRange(0, _lastQueueLength);
        }

        _lastQueueLength = _eventsQueue.Count;

        // Crowd ambience is checked on every update, but it only changes every ten match minutes.
        UpdateCrowdSounds(_matchEngine.GetMatchTime());
    }

    /// <summary>
    /// Home or away is decided by the incoming player's squad. The entry is queued rather than
    /// shown at once.
    /// </summary>
    private void SubMade(Player on, Player off)
    {
        _matchEngine.AddDelay(2f);

        bool isHome = _matchEngine.GetTeam(0) == on._squadRef;
        PlaySound(MatchSound.Substitution);

        if (isHome)
        {
            SubEvent_Entry newEntry = Instantiate(_homeSubPrefab);
            newEntry.transform.SetParent(_homeEventsContainer);
            newEntry.transform.localScale = Vector3.one;
            // Home entries read name, space, time. The away entry at 421 puts the time directly
            // before the name.
            newEntry.SetEvent(on.PlayerName + " " + _matchEngine.GetMatchTimeString(true), off.PlayerName);
            _eventsQueue.Add(newEntry.gameObject);
        }
        else
        {
            SubEvent_Entry newEntry = Instantiate(_awaySubPrefab);
            newEntry.transform.SetParent(_awayEventsContainer);
            newEntry.transform.localScale = Vector3.one;
            newEntry.SetEvent(_matchEngine.GetMatchTimeString(true) + on.PlayerName, off.PlayerName);
            _eventsQueue.Add(newEntry.gameObject);
        }
    }

    /// <summary>
    /// Holds the scoreboard back one second so it changes after the goal sound rather than before
    /// it.
    /// </summary>
    private IEnumerator DelayedScoreUpdate()
    {
        yield return new WaitForSeconds(1f);
        _homeScoreText.text = _matchEngine.GetHomeScore().ToString();
        _awayScoreText.text = _matchEngine.GetAwayScore().ToString();
    }

    /// <summary>
    /// Unlike ShotMade, this does not check _matchActive. While not skipping, the engine is paused
    /// and the goal is displayed from the highlight callback. Otherwise it is displayed
    /// immediately, with hlShown false.
    /// </summary>
    private void GoalScored(Player scorer, ShotType shotType)
    {
        bool isHome = _matchEngine.GetTeam(0) == scorer._squadRef;
        bool hlShown = default;

        if (!_isSkipping)
        {
            _matchEngine.Pause();

            if (isHome)
                hlShown = hlViewer.ShowShotHighlight(() => { _matchEngine.Resume(); UpdateGoalDisplay(scorer, shotType, true); }, SSCData.ETeam.HOME, MatchEvent.Goal, shotType, scorer, null);
            else
                hlShown = hlViewer.ShowShotHighlight(() => { _matchEngine.Resume(); UpdateGoalDisplay(scorer, shotType, true); }, SSCData.ETeam.AWAY, MatchEvent.Goal, shotType, scorer, null);
        }

        _matchEngine.AddDelay(2.5f);

        if (!hlShown)
            UpdateGoalDisplay(scorer, shotType, false);
    }

    /// <summary>
    /// The hlShown argument decides timing. Without a highlight, the score updates after one second
    /// and the goal sound follows the shot sound by half a second. After a highlight, the score
    /// updates at once and only the penalty sound plays. Goal entries go to the goals container
    /// when one is assigned, or else to the events container.
    /// </summary>
    private void UpdateGoalDisplay(Player scorer, ShotType shotType, bool hlShown)
    {
        bool isHome = _matchEngine.GetTeam(0) == scorer._squadRef;

        if (!hlShown)
            StartCoroutine(DelayedScoreUpdate());
        else
        {
            _homeScoreText.text = _matchEngine.GetHomeScore().ToString();
            _awayScoreText.text = _matchEngine.GetAwayScore().ToString();
        }

        MatchdayEvent_Entry newEntry;

        if (isHome)
        {
            newEntry = Instantiate(_homeEntryPrefab);

            if (_homeGoalsContainer != null)
                newEntry.transform.SetParent(_homeGoalsContainer);
            else
                newEntry.transform.SetParent(_homeEventsContainer);

            newEntry.transform.localScale = Vector3.one;
        }
        else
        {
            newEntry = Instantiate(_awayEntryPrefab);

            if (_awayGoalsContainer != null)
                newEntry.transform.SetParent(_awayGoalsContainer);
            else
                newEntry.transform.SetParent(_awayEventsContainer);

            newEntry.transform.localScale = Vector3.one;
        }

        string eventText = string.Empty;

        switch (shotType)
        {
            case ShotType.Freekick:
                if (!hlShown)
                {
                    PlaySound(MatchSound.Goal, 22050);
                    PlaySound(MatchSound.Shot);
                }
                eventText = ScriptLocalization.FreeKickShort + " ";
                break;

            // The penalty sound plays even after a highlight. In a shootout, the goal is also
            // recorded on the shootout display one second later.
            case ShotType.Penalty:
                PlaySound(MatchSound.PenaltyAwarded);
                if (_shootout)
                {
                    _matchEngine.AddDelay(1f);
                    if (!hlShown)
                        PlaySound(MatchSound.Goal, 44100);
                    StartCoroutine(UpdateShootoutResult(isHome, true));
                }
                else
                {
                    if (!hlShown)
                        PlaySound(MatchSound.Goal, 22050);
                }

                eventText = ScriptLocalization.PenaltyShort + " ";

                break;

            case ShotType.LongShot:
                if (!hlShown)
                {
                    PlaySound(MatchSound.Goal, 22050);
                    PlaySound(MatchSound.Shot);
                }
                eventText = ScriptLocalization.LongShotShort + " ";
                break;

            case ShotType.ShortShot:
                if (!hlShown)
                {
                    PlaySound(MatchSound.Goal, 22050);
                    PlaySound(MatchSound.Shot);
                }
                eventText = ScriptLocalization.ShortShotShort + " ";
                break;

            case ShotType.Cross:
                if (!hlShown)
                {
                    PlaySound(MatchSound.Goal, 22050);
                    PlaySound(MatchSound.Shot);
                }
                eventText = ScriptLocalization.CrossShort + " ";
                break;

            case ShotType.Rebound:
                if (!hlShown)
                {
                    PlaySound(MatchSound.Goal, 22050);
                    PlaySound(MatchSound.Shot);
                }
                eventText = ScriptLocalization.ReboundShort + " ";
                break;

            case ShotType.Corner:
                if (!hlShown)
                {
                    PlaySound(MatchSound.Goal, 22050);
                    PlaySound(MatchSound.Shot);
                }
                eventText = ScriptLocalization.CornerShort + " ";
                break;
        }

        newEntry.SetEvent(scorer.PlayerName + " " + _matchEngine.GetMatchTimeString(true), _eventIcons[0]); //0=goal
        _eventsQueue.Add(newEntry.gameObject);
    }

    private void CornerGiven(int team)
    {
        _matchEngine.AddDelay(0.75f);
    }

    /// <summary>
    /// A penalty highlight is keyed to the victim's side, while a card entry is keyed to the
    /// fouler's side. Card values 1, 2 and 3 pick event icons 4, 5 and 1. Values 2 and 3 both play
    /// the red-card sound.
    /// </summary>
    private void FoulEvent(bool isPenalty, int card, Player fouler, Player victim)
    {
        if (isPenalty)
        {
            bool isHome = _matchEngine.GetTeam(0) == victim._squadRef;

            // Like ShotMade, the engine is paused only when a highlight can run, and the highlight
            // callback resumes it.
            if (!_isSkipping && _matchActive)
            {
                _matchEngine.Pause();
                if (isHome)
                {
                    hlViewer.ShowFoulHighlight(() => { _matchEngine.Resume(); }, SSCData.ETeam.HOME, MatchEvent.PenaltyGiven, fouler, victim);
                }
                else
                {
                    hlViewer.ShowFoulHighlight(() => { _matchEngine.Resume(); }, SSCData.ETeam.AWAY, MatchEvent.PenaltyGiven, fouler, victim);
                }
            }

            _matchEngine.AddDelay(1f);
        }

        // Every card adds delay and queues an entry for the fouler's team.
        if (card > 0)
        {
            _matchEngine.AddDelay(1f);

            MatchdayEvent_Entry newEntry;

            if (_matchEngine.GetTeam(0) == fouler._squadRef)
            {
                newEntry = Instantiate(_homeEntryPrefab);
                newEntry.transform.SetParent(_homeEventsContainer);
                newEntry.transform.localScale = Vector3.one;
            }
            else
            {
                newEntry = Instantiate(_awayEntryPrefab);
                newEntry.transform.SetParent(_awayEventsContainer);
                newEntry.transform.localScale = Vector3.one;
            }

            if (card == 1)
            {
                newEntry.SetEvent(fouler.PlayerName + " " + _matchEngine.GetMatchTimeString(true), _eventIcons[4]);
                PlaySound(MatchSound.YellowCard);
            }
            else if (card == 2)
            {
                newEntry.SetEvent(fouler.PlayerName + " " + _matchEngine.GetMatchTimeString(true), _eventIcons[5]);
                PlaySound(MatchSound.RedCard);
            }
            else if (card == 3)
            {
                newEntry.SetEvent(fouler.PlayerName + " " + _matchEngine.GetMatchTimeString(true), _eventIcons[1]);
                PlaySound(MatchSound.RedCard);
            }

            _eventsQueue.Add(newEntry.gameObject);
        }
    }

    /// <summary>
    /// Marks shootout mode, so penalty shots and goals feed the display, shows that display and
    /// lengthens the engine delay.
    /// </summary>
    private void PenaltyShootout()
    {
        _shootout = true;
        _shootoutDisplay.gameObject.SetActive(true);
        _matchEngine.AddDelay(2f);
    }
    #endregion

    #region Event Methods - Sound

    /// <summary>
    /// During the match, this fast-forwards with sounds and highlights suppressed. Once the match
    /// has ended, the same button dismisses this panel and opens the end-of-match panel.
    /// </summary>
    public void Skip_Pressed()
    {
        if (_matchActive)
        {
            _isSkipping = true;
            _matchEngine.SkipToEnd();
        }
        else
        {
            Dismiss();
            endMatchPanel.BringIn();
        }
    }

    public void MakeChanges_Pressed()
    {
        if (_matchActive)
        {
            // At half time the engine is already paused by EndOfHalf, so it is not paused again.
            if (!_halfTime)
                _matchEngine.Pause();

            _changesPanel.BringIn();
        }
    }

    /// <summary>
    /// Removes exactly the handlers subscribed in BringIn.
    /// </summary>
    private void ClearListeners()
    {
        _matchEngine.MatchUpdated_Event -= MatchUpdated;
        _matchEngine.MatchEnded_Event -= MatchEnded;
        _matchEngine.ShotMade_Event -= ShotMade;
        _matchEngine.Kickoff_Event -= KickOff;
        _matchEngine.EndOfHalf_Event -= EndOfHalf;
        _matchEngine.GoalScored_Event -= GoalScored;
        _matchEngine.FoulEvent -= FoulEvent;
        _matchEngine.SubstitutionEvent -= SubMade;
        _matchEngine.CornerGiven_Event -= CornerGiven;
        _matchEngine.PenaltyShootout_Event -= PenaltyShootout;
    }

    /// <summary>
    /// Runs once the engine finishes, whether played out or skipped. Clearing _isSkipping before
    /// PlaySound lets the final whistle play. All queued entries are revealed and the queue counter
    /// is reset. _matchActive is cleared last, which switches Skip_Pressed to its continue
    /// behaviour.
    /// </summary>
    private void MatchEnded()
    {
        ClearListeners();
        _isSkipping = false;
        PlaySound(MatchSound.EndHalfGood);
        _matchTimeDisplay.text = _matchEngine.GetMatchTimeString(false);

        for (int ev = 0; ev < _eventsQueue.Count; ev++)
        {
            _eventsQueue[ev].SetActive(true);
        }
        _gameOverviewBtn.interactable = false;
        _gameSpeedBtn.interactable = false;
        _eventsQueue.Clear();
        _lastQueueLength = 0;

        _actionButton2Text.text = ScriptLocalization.Continue;

        _displayPanels[0].PanelBringIn();
        _matchActive = false;
    }

    /// <summary>
    /// Input is locked for the one-second wait so nothing can be pressed during the hand-off. The
    /// end panel is brought in before this panel is dismissed.
    /// </summary>
    private IEnumerator DelayedEndPanel()
    {
        UIManager.Instance.LockInput();

        yield return new WaitForSeconds(1f);
        endMatchPanel.BringIn();
        Dismiss();

        UIManager.Instance.UnlockInput();
    }
    #endregion

    #region Sound Members
    /// <summary>
    /// Does nothing when SFX are disabled or while skipping. The delay is in samples at 44100 Hz:
    /// 22050 is half a second and 44100 is one second.
    /// </summary>
    private void PlaySound(MatchSound sound, ulong delay = 0)
    {
        if (SoundManager.Get().m_bSFXEnabled == false)
        {
            return;
        }

        if (!_isSkipping)

            switch (sound)
            {
                case MatchSound.KickOff:
                    _kickoffSound.Play(delay);
                    break;

                case MatchSound.Shot:
                    _shotSound.Play(delay);
                    break;

                case MatchSound.Goal:
                    _goalSound.Play(delay);
                    break;

                case MatchSound.Save:
                    _saveSound.Play(delay);
                    break;

                case MatchSound.Miss:
                    _missSound.Play(delay);
                    break;

                case MatchSound.MissLong:
                    _missLongSound.Play(delay);
                    break;

                case MatchSound.YellowCard:
                    _yellowSound.Play(delay);
                    break;

                case MatchSound.RedCard:
                    _redSound.Play(delay);
                    break;

                case MatchSound.EndHalfGood:
                    _goodEndHalfSound.Play(delay);
                    break;

                case MatchSound.EndHalfBad:
                    _badEndHalfSound.Play(delay);
                    break;

                case MatchSound.PenaltyAwarded:
                    _penaltyAwardedSound.Play(delay);
                    break;

                case MatchSound.Substitution:
                    _subSound.Play(delay);
                    break;
            }
    }
    #endregion

    /// <summary>
    /// The time is divided by 60 to get match minutes. The crowd sound changes on the first call
    /// and then whenever ten or more minutes have passed since the last change.
    /// </summary>
    private void UpdateCrowdSounds(int matchTime)
    {
        int matchMinutes = (matchTime / 60);

        if (lastCrowdSoundTriggerTime == -1 || (matchMinutes - lastCrowdSoundTriggerTime) >= 10)
        {
            int nextSound;
            if (lastCrowdSoundTriggered == -1)
            {
                nextSound = UnityEngine.Random.Range(0, crowdSounds.Length);
            }
            else
            {
                // The previous clip is stopped before the next one starts, so only one crowd loop
                // plays at a time.
                if (SoundManager.Get().IsSoundEffectPlaying(crowdSounds[lastCrowdSoundTriggered]))
                {
                    SoundManager.Get().StopSoundEffect(crowdSounds[lastCrowdSoundTriggered]);
                }

                // This picks from one fewer slot and shifts picks at or above the last index up by
                // one, so the last clip is never repeated. For example, with last = 1: picks 0, 1,
                // 2 become 0, 2, 3.
                nextSound = UnityEngine.Random.Range(0, (crowdSounds.Length - 1));
                if (nextSound >= lastCrowdSoundTriggered)
                {
                    ++nextSound;
                }
            }
            if (nextSound != -1)
            {
                // The second argument is passed as true to the sound manager for the crowd clip.
                SoundManager.Get().PlaySoundEffect(crowdSounds[nextSound], true);
                Debug.Log("Playing crowd sound " + crowdSounds[nextSound]);
            }

            lastCrowdSoundTriggered = nextSound;
            lastCrowdSoundTriggerTime = matchMinutes;
        }
    }
}
