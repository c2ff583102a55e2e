/*
 * Lists clubs whose jobs the user can look at and shows the details of the selected one, in one of
 * two modes. In career mode the list comes from current vacancies, or from an agent search over
 * all clubs when OnAgentMode set it up, and may be padded with clubs the user cannot apply for. In
 * any-club mode it comes from the league chosen in the country and competition dropdowns. The mode
 * flags are set before BringIn, which clears and rebuilds the list each time the manager brings
 * the panel in. SelectClub fills the detail texts and stores the club that SeeMore_Pressed hands
 * to the interview panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class JobsScreen_Panel : BasePanel, JobsPanel
{
	private enum GameMode
	{
		Career = 0,
		AnyClub = 1,
	}

	/// <summary>
	/// Cap on how many clubs an agent search adds to the list.
	/// </summary>
	private const int MaxAgentJobs = 30;
	/// <summary>
	/// An agent search limited to the preferred country is padded with clubs from other countries
	/// until it holds this many.
	/// </summary>
	private const int MinListedJobs = 12;
	/// <summary>
	/// Number of clubs the user cannot apply for that are mixed into the career list when fakeJobs
	/// is on.
	/// </summary>
	private const int FakeJobCount = 12;

	public BasePanel topNav;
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
	public ClubBadge clubBadge;
	public Avatar _managerAvatar;
	public GameObject jobBtnPrefab;
	public RectTransform jobsParent;
	public float jobGap;
	public InterviewPanel interviewPanel;
	public ClubOverviewPanel jobTargetPanel;
	public ScrollList jobList;
	public bool fakeJobs;
	public ToggleGroup _toggleGroup;
	public Image[] _stars;
	public Dropdown countryDropdown;
	public Dropdown competitionDropdown;
	public Image countryImage;
	public CompetitionBadge currentBadge;
	public Text currentCompetitionText;
	public Text monthWage;
	public Text winBonus;
	public Text drawBonus;
	public Text hitTargetBonus;
	public Button backButton;
	public GameObject unemployed;

	private GameMode gameMode;
	private Club _selectedClub;
	/// <summary>
	/// Set by OnAgentMode. Dismiss clears useAgentSearch, so the next plain career opening lists
	/// vacancies again.
	/// </summary>
	private bool useAgentSearch;
	private bool agentSearchHigherRated;
	private bool agentSearchPrefferedCountry;

	/// <summary>
	/// Parallel lists: dropdown option i names countryReference[i], and SetupOptionsStrings puts
	/// the user's preferred country at index 0.
	/// </summary>
	private List<Country> countryReference = new List<Country>();
	private List<string> countryOptions = new List<string>();

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);

		if(calledByManager)
		{
			// Escape may only go back when the user has a club to return to.
			m_allowBackOnEsc = GameController.Instance != null && GameController.Instance.GetMyClub() != null;

			// In any-club mode the country dropdown is rebuilt and set to the preferred country.
			// CountryChanged then refills the competitions and builds a list, which is cleared and
			// rebuilt once more below.
			if(gameMode == GameMode.AnyClub)
			{
				SetupOptionsStrings();
				SetupCountryOptions();
				countryDropdown.value = GetCountryIndex(DataManager.Instance.CurrentUser._prefCountry);
				competitionDropdown.value = 0;
				CountryChanged();
			}

			ClearPreviousJobs();
			PopulateJobsList();

			if(backButton != null && GameController.Instance != null)
			{
				backButton.gameObject.SetActive(GameController.Instance.GetMyClub() != null);
			}

			if(unemployed != null)
			{
				unemployed.SetActive(GameController.Instance.GetMyClub() == null);
			}

			// Navigation buttons are disabled while the user has no club.
			if(GameController.Instance != null && GameController.Instance.GetMyClub() == null)
			{
				PanelManager.Instance.EnableNavButtons(false);
			}
		}

		CheckForAndShowAgentMessage();
	}

	private void CheckForAndShowAgentMessage()
	{
		if(GameController.Instance != null)
		{
			GameController.Instance.GetMyClub();
		}
	}

	/// <summary>
	/// Picks an agent advice message from the last entry of the user's club records and shows it on
	/// the ticker tape with No and Yes buttons. A sacking by a club rated more than 15 above the
	/// user gives the "club too good" message, any other sacking gives the sacking message, and a
	/// call without firedFromJob gives the resign one. When the user has no agent (-1), a random
	/// agent delivers the message.
	/// </summary>
	public static void ShowNoClubMessage(bool firedFromJob)
	{
		var clubRecords = DataManager.Instance.CurrentUser._playerClubRecords;

		// Returns without a message when there are no records or the latest record is null.
		if(clubRecords == null || clubRecords.Count <= 0 || clubRecords[clubRecords.Count - 1] == null)
		{
			return;
		}

		int lastClubID = clubRecords[clubRecords.Count - 1]._clubID;
		int agentID = DataManager.Instance.CurrentUser.GetAgent();
		int tickerValue = 0;
		Club lastClub = DataManager.Instance.Clubs.Find(c => c.ClubID == lastClubID);
		TickerTapeEntry.TickerTapePanelType messageType;

		// Example: a last club rated 80 against a user rating of 60 exceeds 60 + 15, so it counts
		// as too good; a club rated 75 does not. If the last club is not found, the resign
		// messages are used even when firedFromJob is true.
		if(firedFromJob && lastClub != null)
		{
			if(agentID != -1)
			{
				messageType = lastClub.GetClubRating() > DataManager.Instance.CurrentUser.GetRating() + 15f
					? TickerTapeEntry.TickerTapePanelType.AgentAdviceClubToGoodWithAgent
					: TickerTapeEntry.TickerTapePanelType.AgentAdviceSackingWithAgent;
			}
			else
			{
				agentID = Utils.GetRandomAgent();
				messageType = lastClub.GetClubRating() > DataManager.Instance.CurrentUser.GetRating() + 15f
					? TickerTapeEntry.TickerTapePanelType.AgentAdviceClubToGoodNoAgent
					: TickerTapeEntry.TickerTapePanelType.AgentAdviceSackingWithoutAgent;
			}
		}
		else if(agentID != -1)
		{
			messageType = TickerTapeEntry.TickerTapePanelType.AgentAdviceResignWithAgent;
		}
		else
		{
			agentID = Utils.GetRandomAgent();
			messageType = TickerTapeEntry.TickerTapePanelType.AgentAdviceResignWithoutAgent;
		}

		PanelManager.Instance.ShowTickerTapeMessage(agentID, messageType, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.BtnYes, tickerValue, -1, -1, -1, false);
	}

	public override void BringInCompleteEvent()
	{
		base.BringInCompleteEvent();

		// The competition label and badge are refreshed when the bring-in completes, in any-club
		// mode only.
		if(gameMode == GameMode.AnyClub)
		{
			UpdateDisplay();
		}
	}

	public override void Dismiss()
	{
		base.Dismiss();
		useAgentSearch = false;
	}

	private void Start()
	{
		// Panels marked to start active also build their list on Start.
		if(m_startActive)
		{
			ClearPreviousJobs();
			PopulateJobsList();
		}
	}

	/// <summary>
	/// A null club clears every detail text and sets the wage and bonus fields to "0";
	/// ClearPreviousJobs does this before each rebuild. Otherwise the texts are filled from the
	/// club's staff, finance and league data.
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

			if(financialHealthText != null)
			{
				financialHealthText.text = string.Empty;
			}
			if(wageBudgetText != null)
			{
				wageBudgetText.text = string.Empty;
			}
			if(wageBillText != null)
			{
				wageBillText.text = string.Empty;
			}
			if(availableFunds != null)
			{
				availableFunds.text = string.Empty;
			}

			squadRating.text = string.Empty;
			staffRating.text = string.Empty;
			clubText.text = string.Empty;

			if(clubBadge != null)
			{
				clubBadge.SetBadge((Club)null);
			}

			leagueText.text = string.Empty;

			if(monthWage != null)
			{
				monthWage.text = "0";
			}
			if(winBonus != null)
			{
				winBonus.text = "0";
			}
			if(drawBonus != null)
			{
				drawBonus.text = "0";
			}
			if(hitTargetBonus != null)
			{
				hitTargetBonus.text = "0";
			}
			return;
		}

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

		if(clubBadge != null)
		{
			clubBadge.SetBadge(club);
		}

		if(_managerAvatar != null)
		{
			_managerAvatar.SetFromSeed(club._staffController.GetStaffMember(StaffType.Manager)._avatarID);
		}

		leagueText.text = club.GetCurrentLeague().Name();

		int difficulty = club.GetJobDifficulty();

		// Star i is lit when difficulty exceeds i * 20: a difficulty of 45 passes 0, 20 and 40, so
		// it lights three stars and greys the last two.
		for(int i = 0; i < 5; i++)
		{
			if(_stars.Length > i && _stars[i] != null)
			{
				_stars[i].color = difficulty > i * 20 ? Color.yellow : Color.grey;
			}
		}

		// The monthly wage and the win and draw bonuses are shown only in career mode, while the
		// hit-target bonus is shown in both modes.
		bool isCareer = gameMode == GameMode.Career;

		if(monthWage != null)
		{
			monthWage.text = isCareer ? club.GetMonthlyWageCalc().ToString() : "0";
		}
		if(winBonus != null)
		{
			winBonus.text = isCareer ? club.GetWinBonusCalc().ToString() : "0";
		}
		if(drawBonus != null)
		{
			drawBonus.text = isCareer ? club.GetDrawBonusCalc().ToString() : "0";
		}
		if(hitTargetBonus != null)
		{
			hitTargetBonus.text = club.GetHitTargetBonusCalc().ToString();
		}
	}

	private void ClearPreviousJobs()
	{
		SelectClub(null);

		if(jobList != null)
		{
			jobList.ClearList(true);
		}
	}

	private void AddJobButton(Club club)
	{
		// Each button is parented under jobsParent, given this panel and its club, and joined to
		// the shared toggle group before the scroll list takes it.
		GameObject buttonObject = Instantiate(jobBtnPrefab);
		JobButton jobButton = buttonObject.GetComponent<JobButton>();
		jobButton.SetParentPanel(this);
		jobButton.SetTeam(club);
		buttonObject.transform.parent = jobsParent;
		jobButton.GetToggle().group = _toggleGroup;
		jobList.AddItem(buttonObject);
	}

	private void PopulateJobsList()
	{
		if(gameMode == GameMode.Career)
		{
			if(useAgentSearch)
			{
				// -1 stands for having no club, so no club is excluded as the user's own.
				int myClubID = GameController.Instance.GetMyClub() != null ? GameController.Instance.GetMyClub().ClubID : -1;
				Job[] jobs = JobManager.GetJobs();
				List<int> currentClubVacancies = new List<int>();

				for(int i = 0; i < jobs.Length; i++)
				{
					currentClubVacancies.Add(jobs[i]._clubID);
				}

				// A candidate must be in a league, not be the user's club, accept the user's
				// application, be rated less than 6 above the best rating the user may apply for,
				// and not already be a listed vacancy. With a limit of 70, a club rated 75 passes
				// and one rated 76 does not.
				System.Predicate<Club> isCandidate = c => c.GetCurrentLeague() != null
					&& c.ClubID != myClubID
					&& DataManager.Instance.CurrentUser.CanApplyForJob(c)
					&& c.GetClubRating() - DataManager.Instance.CurrentUser.MaxRatedJobYouCanApplyFor() < 6f
					&& !currentClubVacancies.Contains(c.ClubID);

				List<Club> candidates;

				// Preferred-country clubs come first, best rated first. If there are fewer than
				// MinListedJobs, the best-rated candidates from the full pool are appended until
				// the list reaches that count, so 9 home clubs get 3 more.
				if(agentSearchPrefferedCountry)
				{
					candidates = DataManager.Instance.Clubs
						.FindAll(c => c.Country == DataManager.Instance.CurrentUser._prefCountry && isCandidate(c))
						.OrderByDescending(c => c.GetClubRating())
						.ToList();

					if(candidates.Count < MinListedJobs)
					{
						List<Club> otherCandidates = DataManager.Instance.Clubs
							.FindAll(isCandidate)
							.OrderByDescending(c => c.GetClubRating())
							.ToList();

						for(int i = 0; i < otherCandidates.Count; i++)
						{
							if(!candidates.Contains(otherCandidates[i]))
							{
								candidates.Add(otherCandidates[i]);

								if(candidates.Count >= MinListedJobs)
								{
									break;
								}
							}
						}
					}
				}
				else
				{
					candidates = DataManager.Instance.Clubs
						.FindAll(isCandidate)
						.OrderByDescending(c => c.GetClubRating())
						.ToList();
				}

				// A higher-rated search takes clubs from the front of the list. Otherwise clubs
				// are taken from the end backwards, which for an unpadded list means lowest rated
				// first.
				if(agentSearchHigherRated)
				{
					for(int i = 0; i < candidates.Count && i < MaxAgentJobs; i++)
					{
						if(candidates[i].GetCurrentLeague() != null)
						{
							AddJobButton(candidates[i]);
						}
					}
				}
				else
				{
					for(int added = 0, i = candidates.Count - 1; i >= 0 && added <= MaxAgentJobs; i--)
					{
						if(candidates[i].GetCurrentLeague() != null)
						{
							AddJobButton(candidates[i]);
							added++;
						}
					}
				}
			}
			else
			{
				// Without an agent search, every current vacancy whose club is in a league is
				// listed.
				Job[] jobs = JobManager.GetJobs();

				for(int i = 0; i < jobs.Length; i++)
				{
					if(jobs[i] != null && jobs[i]._club.GetCurrentLeague() != null)
					{
						AddJobButton(jobs[i]._club);
					}
				}
			}

			// Clubs in the preferred country that the user cannot apply for are drawn at random
			// without repeats, up to FakeJobCount, and appended after the real jobs. This is
			// skipped during an agent search.
			if(fakeJobs && !useAgentSearch)
			{
				CSDUser me = DataManager.Instance.CurrentUser;
				Club myClub = GameController.Instance.GetMyClub();
				List<Club> unavailableClubs = DataManager.Instance.Clubs.FindAll(c => c != myClub && !me.CanApplyForJob(c) && c.GetCurrentLeague() != null && c.Country == me._prefCountry);

				for(int i = 0; i < FakeJobCount && unavailableClubs.Count > 0; i++)
				{
					Club club = unavailableClubs[Random.Range(0, unavailableClubs.Count)];
					unavailableClubs.Remove(club);
					AddJobButton(club);
				}
			}
		}
		else if(gameMode == GameMode.AnyClub)
		{
			// Dropdown indices start at 0 and league tiers at 1, hence the + 1. The league's clubs
			// are then listed in name order.
			List<Club> leagueClubs = CompetitionManager.GetLeague(GetCountryForIndex(countryDropdown.value), competitionDropdown.value + 1).GetLeagueTable();
			leagueClubs.Sort((a, b) => string.Compare(a.ClubName, b.ClubName));

			for(int i = 0; i < leagueClubs.Count; i++)
			{
				if(leagueClubs[i] != null && leagueClubs[i].GetCurrentLeague() != null)
				{
					AddJobButton(leagueClubs[i]);
				}
			}
		}
	}

	public void SeeMore_Pressed()
	{
		// Does nothing until a club is selected. The interview type follows the current mode.
		if(_selectedClub == null)
		{
			return;
		}

		if(gameMode == GameMode.AnyClub)
		{
			interviewPanel.StartInterview(_selectedClub, InterviewPanel.InterviewType.AnyClub, 0);
		}
		else
		{
			interviewPanel.StartInterview(_selectedClub, InterviewPanel.InterviewType.Standard, 0);
		}
	}

	public void OnCarrerMode()
	{
		gameMode = GameMode.Career;
		topNav.BringIn();
		BringIn();
	}

	public void OnChooseAnyClub()
	{
		gameMode = GameMode.AnyClub;
		topNav.BringIn();
		BringIn();
	}

	public void OnAgentMode(bool higherRated, bool prefferedCountry)
	{
		gameMode = GameMode.Career;
		useAgentSearch = true;
		agentSearchHigherRated = higherRated;
		agentSearchPrefferedCountry = prefferedCountry;

		// When the panel is hidden it is brought in. Otherwise the list is rebuilt at once with
		// the new search settings.
		if(!gameObject.activeSelf)
		{
			BringIn();
			return;
		}

		ClearPreviousJobs();
		PopulateJobsList();
	}

	/// <summary>
	/// Lists the preferred country first, then every other country with at least one league,
	/// skipping Country.Max.
	/// </summary>
	private void SetupOptionsStrings()
	{
		countryOptions.Clear();
		countryReference.Clear();

		Country preferred = DataManager.Instance.CurrentUser._prefCountry;
		countryOptions.Add(Utils.GetCountryString(preferred));
		countryReference.Add(preferred);

		foreach(Country country in System.Enum.GetValues(typeof(Country)))
		{
			if(country != preferred && country != Country.Max && CompetitionManager.GetLeagueCountForCountry(country) > 0)
			{
				countryOptions.Add(Utils.GetCountryString(country));
				countryReference.Add(country);
			}
		}
	}

	private void SetupCountryOptions()
	{
		countryDropdown.ClearOptions();
		countryDropdown.AddOptions(countryOptions);
	}

	/// <summary>
	/// Falls back to index 0, the preferred country, when the country is not listed.
	/// </summary>
	private int GetCountryIndex(Country country)
	{
		for(int i = 0; i < countryReference.Count; i++)
		{
			if(country == countryReference[i])
			{
				return i;
			}
		}
		return 0;
	}

	private Country GetCountryForIndex(int idx)
	{
		return countryReference[idx];
	}

	/// <summary>
	/// Competition options are the competition IDs for tiers 1 to leagueCount in order, so an
	/// option's index plus one is its tier. Choosing the first option then refreshes the display
	/// and the job list.
	/// </summary>
	public void CountryChanged()
	{
		List<string> competitionOptions = new List<string>();
		Country country = GetCountryForIndex(countryDropdown.value);
		int leagueCount = CompetitionManager.GetLeagueCountForCountry(country);

		if(countryImage != null)
		{
			AvatarManager.Instance.SetCountryBadge((int)country, countryImage);
		}

		competitionDropdown.ClearOptions();

		for(int i = 0; i < leagueCount; i++)
		{
			competitionOptions.Add(CompetitionManager.GetLeague(country, i + 1)._compID);
		}

		competitionDropdown.AddOptions(competitionOptions);
		competitionDropdown.value = 0;
		CompetitionChanged();
	}

	public void CompetitionChanged()
	{
		UpdateDisplay();
		ClearPreviousJobs();
		PopulateJobsList();
	}

	private void UpdateDisplay()
	{
		// The selected option's text is a competition ID, which is turned into a display name and
		// a badge.
		string compID = competitionDropdown.options[competitionDropdown.value].text;
		currentCompetitionText.text = CompetitionManager.GetCompetitionName(compID);
		currentBadge.SetCompetition(compID);
	}
}
