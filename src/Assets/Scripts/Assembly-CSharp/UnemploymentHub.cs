/*
 * Drives a job-hunting hub: a user profile card, a mail count, a league snapshot, an advance
 * button and a list of job buttons. Start, and BringIn when called by the manager, refresh the
 * profile, clear the list and rebuild it. The rebuild uses JobManager's jobs plus up to eight
 * random clubs from the user's preferred country. Handlers subscribed in OnEnable update the mail
 * count, job buttons, advance icon and calendar as days pass. Choosing a job button fills the club
 * detail texts and opens the club preview. SeeMore_Pressed starts an interview for that club.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class UnemploymentHub : BasePanel, JobsPanel
{
    [SerializeField] Text _mailCount;

    [SerializeField] LeagueSnapshotPanel leaguePanel;
    [SerializeField] CalendarDisplay _calendarDisplay;
    [SerializeField] Image _advancementImage;
    /// <summary>
    /// SetAdvancementIcon indexes this as 0 for a normal day, 1 for match day and 2 for pending
    /// mail, so it needs at least three sprites.
    /// </summary>
    public Sprite[] _advancementIcons;
    public NewsBar newsBar;

    [SerializeField] Animator calendarAnim;
    [SerializeField] MailBox_Panel _mailPanel;

    public Text managerNameText;
    public Text expectationsText;
    public Text currentRankText;
    public Text playingStyleText;
    public Text boardStyleText;
    public Text financialHealthText;
    public Text wageBudgetText;
    public Text wageBillText;
    public Text availableFunds;
    public Text squadRating;
    public Text staffRating;
    public Text clubText;
    public Text leagueText;

    public GameObject jobBtnPrefab;
    public RectTransform jobsParent;
    public float jobGap;
    public ClubOverviewPanel jobTargetPanel;
    public InterviewPanel interviewPanel;

    public ScrollList jobList;
    public ToggleGroup _toggleGroup;
    public BasePanel _clubPreview;

    Club _selectedClub;

    /// <summary>
    /// Slots line up with JobManager.GetJobs() as it stood at the last PopulateJobsList, and stay
    /// null where a job was null. The random extra club buttons are not stored here, so JobsUpdated
    /// never retargets them.
    /// </summary>
    public JobButton[] _jobButtons;

    /// <summary>
    /// Set by PopulateJobsList and never reset. Until it is set, JobsUpdated builds the list
    /// instead of retargeting buttons.
    /// </summary>
    bool jobsInitialised = false;

    [SerializeField] Text _nameText;
    [SerializeField] Avatar _avatar;
    [SerializeField] Text _nationalityText;
    [SerializeField] Text _repText;
    [SerializeField] Slider _repSlider;
    [SerializeField] Text _coachingLevelText;
	public LeagueTable_Display _leagueTable;

    public void Start()
    {
        RefreshPanel();

        // Clearing first stops repeated calls from stacking duplicate buttons, and it also blanks
        // the selected club's details.
        ClearPreviousJobs();
        PopulateJobsList();

        // Start passes Country.Max and tier 0, whereas BringIn passes the league table's current
        // country and tier.
        leaguePanel.RefreshPanel(Country.Max, 0);
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if(calledByManager == true)
        {
            RefreshPanel();
            ClearPreviousJobs();
            PopulateJobsList();
            leaguePanel.RefreshPanel(_leagueTable.GetCountry(), _leagueTable.GetTier());
		}
    }

    /// <summary>
    /// The slider reads the rating on a 0 to 100 scale, so a rating of 75 sets it to 0.75.
    /// </summary>
    public void RefreshPanel()
    {
        SetAdvancementIcon();
        newsBar.Startup();

        var user = DataManager.Instance.CurrentUser;
        _nameText.text = Utils.StringFormat("{0} {1}", user._firstName , user._lastName);
        _avatar.SetFromSeed(user._avatar);
        _nationalityText.text = user._nationality;
        _coachingLevelText.text = DataManager.Instance.CurrentUser.GetCoachingLevelString();
        _repText.text = user.GetRating().ToString();
        _repSlider.value = user.GetRating() / 100.0f;
    }

    /// <summary>
    /// Each subscription is removed in OnDisable, so a disabled hub stops reacting and the static
    /// events release this object.
    /// </summary>
    void OnEnable()
    {
        MailManager.MailBoxUpdated += MailUpdated;
        JobManager.JobsUpdated += JobsUpdated;

        GameController.AdvanceFinished += AdvanceStopped;
        DateManager.DateChanged += AdvanceDay;
    }

    void OnDisable()
    {
        JobManager.JobsUpdated -= JobsUpdated;
        MailManager.MailBoxUpdated -= MailUpdated;
        GameController.AdvanceFinished -= AdvanceStopped;
        DateManager.DateChanged -= AdvanceDay;
    }

    public void MailUpdated()
    {
        // Counts the mail returned by GetMail(true), then rechecks the icon because new mail may
        // need action.
        _mailCount.text = _mailCount.text = MailManager.GetMail(true).Count.ToString();
        SetAdvancementIcon();
    }

    /// <summary>
    /// Once initialised, it rotates the existing buttons through the current jobs, starting at
    /// JobManager.GetLastJobIndex(). With 3 buttons and a last index of 4, buttons 0, 1 and 2 show
    /// jobs 1, 2 and 0 (4%3, 5%3, 6%3). The modulo uses the button count, so any slot whose index
    /// is negative, past the job array or points to a null job is skipped.
    /// </summary>
    public void JobsUpdated()
    {
        if(jobsInitialised == false)
        {
            PopulateJobsList();
            return;
        }
        Job[] jbs = JobManager.GetJobs();
        if (jbs != null && jbs.Length > 0)
        {
            var index = JobManager.GetLastJobIndex();
            for (int i = 0; i < _jobButtons.Length; i++)
            {
                var currIndex = index % _jobButtons.Length;
                if (currIndex < jbs.Length && currIndex >= 0 && jbs[currIndex] != null && _jobButtons[i] != null)
                {
                    _jobButtons[i].SetTeam(jbs[currIndex]._club);
                }
                index++;
            }
        }
    }

    void SetAdvancementIcon()
    {
        // Pending means any mail from GetMail(false) whose _requiresAction is -1 or 0, and pending
        // mail outranks match day.
        var pendingMail = MailManager.GetMail(false).FirstOrDefault<Mail>(m => m._requiresAction == -1 || m._requiresAction == 0);

        if (pendingMail != null)
        {
            _advancementImage.sprite = _advancementIcons[2];
        }
        else
        {
            if (GameController.Instance.IsMatchDay())
            {
                _advancementImage.sprite = _advancementIcons[1];
            }
            else
            {
                _advancementImage.sprite = _advancementIcons[0];
            }
        }
    }

    /// <summary>
    /// Follows the same priority as SetAdvancementIcon, so the button does what its icon shows. It
    /// opens the first pending mail if there is one, advances directly on match day, and otherwise
    /// opens the calendar.
    /// </summary>
    public void AdvancePressed()
    {
        var pendingMail = MailManager.GetMail(false).FirstOrDefault<Mail>(m => m._requiresAction == -1 || m._requiresAction == 0);

        if (pendingMail != null)
        {
            _mailPanel.SetMailOnLoad(pendingMail);
            _mailPanel.BringIn();
        }
        else
        {
            if (GameController.Instance.IsMatchDay())
            {
                GameController.Instance.Advance();
            }
            else
            {
                _calendarDisplay.BringIn();
            }
        }
    }

    /// <summary>
    /// Raised by GameController.AdvanceFinished. It finishes the calendar display and re-evaluates
    /// the icon for the new state.
    /// </summary>
    public void AdvanceStopped()
    {
        _calendarDisplay.Finish();
        SetAdvancementIcon();
    }

    /// <summary>
    /// Raised on each date change. The animator is optional and checked for null, while the profile
    /// refresh always runs.
    /// </summary>
    public void AdvanceDay()
    {
        if(calendarAnim != null)
            calendarAnim.SetTrigger("NewDay");
        RefreshPanel();
    }

    /// <summary>
    /// A null club blanks every detail text and leaves the preview panel as it is. A club fills all
    /// details and brings in the preview only when it is not already active.
    /// </summary>
    public void SelectClub(Club club)
    {
        _selectedClub = club;
        if(club == null)
        {
            managerNameText.text = string.Empty;
            expectationsText.text = string.Empty;
            currentRankText.text = string.Empty;
            playingStyleText.text = string.Empty;
            boardStyleText.text = string.Empty;
            financialHealthText.text = string.Empty;
            wageBudgetText.text = string.Empty;
            wageBillText.text = string.Empty;
            availableFunds.text = string.Empty;
            squadRating.text = string.Empty;
            staffRating.text = string.Empty;
            clubText.text = string.Empty;
            leagueText.text = string.Empty;
        }
        else
        {
            managerNameText.text = club.GetStaffMember(StaffType.Manager).Name;
            expectationsText.text = club.GetExpectedFinishAsString();
            currentRankText.text = club.GetCurrentPositionString();
            playingStyleText.text = Utils.GetPlayingStyleString((int)club.PlayingStyle);
            boardStyleText.text = club.GetBoardStyleString();
            financialHealthText.text = club._financeController.GetFinancialHealthString();
            wageBudgetText.text = Utils.GetFormattedCurrency(club._financeController.GetWeeklyWageBudget());
            wageBillText.text = Utils.GetFormattedCurrency(club._financeController.GetTotalWageBill(true));
            availableFunds.text = Utils.GetFormattedCurrency(club._financeController.GetRemainingTransferBudget(false));
            squadRating.text = club.GetClubRating().ToString();
            staffRating.text = club.GetStaffRating().ToString();
            clubText.text = club.ClubName;
            leagueText.text = club.GetCurrentLeague().Name();
            if(_clubPreview.IsActive() == false)
            {
                _clubPreview.BringIn();
            }
        }
    }

    private void ClearPreviousJobs()
    {
        SelectClub(null);
        jobList.ClearList(true);
    }

    /// <summary>
    /// Each non-null job gets a button parented under jobsParent. The button joins _toggleGroup so
    /// only one is toggled at a time, and it is added to jobList.
    /// </summary>
    private void PopulateJobsList()
    {  
        var jbs = JobManager.GetJobs();
        _jobButtons = new JobButton[jbs.Length];
        for (int j = 0; j < jbs.Length; j++)
        {
            if (jbs[j] != null)
            {
                GameObject jobButton = GameObject.Instantiate(jobBtnPrefab) as GameObject;
                var jobEntry = jobButton.GetComponent<JobButton>();
                jobEntry.SetParentPanel(this);
                jobEntry.SetTeam(jbs[j]._club);
                jobButton.transform.parent = jobsParent;
                jobEntry.GetToggle().group = _toggleGroup;
                jobList.AddItem(jobButton);
                _jobButtons[j] = jobEntry;
            }
        }
        jobsInitialised = true;

        var user = DataManager.Instance.CurrentUser;
        // The extra candidates are clubs the user cannot apply for that have a current league and
        // are in the user's preferred country.
        var premierClubs = DataManager.Instance.Clubs.FindAll(c => user.CanApplyForJob(c) == false && c.GetCurrentLeague() != null && c.Country == user._prefCountry);
        if (premierClubs.Count > 0)
        {
            // Picks up to 8 distinct clubs at random by removing each pick from the candidates and
            // stopping once none remain, so 5 candidates give 5 buttons.
            for (int i = 0; i < 8; i++)
            {
                var club = premierClubs[UnityEngine.Random.Range(0, premierClubs.Count)];
                premierClubs.Remove(club);
                GameObject jobButton = GameObject.Instantiate(jobBtnPrefab) as GameObject;
                var jobEntry = jobButton.GetComponent<JobButton>();
                jobEntry.SetParentPanel(this);
                jobEntry.SetTeam(club);
                jobButton.transform.parent = jobsParent;
                jobEntry.GetToggle().group = _toggleGroup;
                jobList.AddItem(jobButton);
                if (premierClubs.Count == 0)
                    break;
            }
        }
        // jobsInitialised is now true, so this call only retargets the job buttons to start from
        // the last job index.
        JobsUpdated();
    }

    /// <summary>
    /// Does nothing until a club is selected, then starts a standard interview for it with a final
    /// argument of 0.
    /// </summary>
    public void SeeMore_Pressed()
    {
        if(_selectedClub != null)
        {
            interviewPanel.StartInterview(_selectedClub, InterviewPanel.InterviewType.Standard, 0);
        }
    }
}
