/*
 * Drives the home screen. On start it settles the daily login bonus, then fills in the next
 * fixture, league position, match history, mail count and the snapshot sub-panels from the game's
 * managers. While enabled it listens for date changes and for the end of an advance, refreshing
 * the panel or closing the calendar each time. The advance button and the advance icon test the
 * same conditions in the same order: an actionable mail, then match day, then the calendar.
 * OnReturnHome is a static hook that fires each time the panel is brought in and is cleared when
 * the panel is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeScreen_Panel : BasePanel {

	#region Inspector Variables

	[SerializeField] private Text _nmRound = default;
	[SerializeField] private Text _nmHomeTeam = default;
	[SerializeField] private Text _nmAwayTeam = default;
	[SerializeField] private Text _nmCompetition = default;
	[SerializeField] private Text _nmNextMatchDate = default;
	[SerializeField] private ClubBadge _nmHomeBadge = default;
	[SerializeField] private ClubBadge _nmAwayBadge = default;
	[SerializeField] private Text _mailCount = default;
	[SerializeField] private Text _currentPosition = default;
	[SerializeField] private Text _matchHistory = default;
	[SerializeField] private FinancialSnapshotPanel financePanel = default;
	[SerializeField] private BoardSnapshotPanel BoardPanel = default;
	[SerializeField] private LeagueSnapshotPanel leagePanel = default;
	[SerializeField] private FixturesSnapshotPanel fixturePanel = default;
	[SerializeField] private FansSnapshotPanel fansPanel = default;
	[SerializeField] private StaffSquadSnapshotPanel squadStaffPanel = default;
	[SerializeField] private Animator calendarAnim = default;
	[SerializeField] private MailBox_Panel _mailPanel = default;
	[SerializeField] private CalendarDisplay _calendarDisplay = default;
	[SerializeField] private Image _advancementImage = default;
	[SerializeField] private SquadList_Panel squadListPanel = default;
	public Button[] navButtons = default;
	public Sprite[] _advancementIcons = default; //Advance off, advance on, advance mail icons

	// Callback to invoke when HomeScreen is brought in
	public static Action OnReturnHome;

    /// <summary>
    /// Its Startup is called at the end of every RefreshPanel.
    /// </summary>
    public NewsBar newsBar;

    #endregion
    public Newspaper newsPaper;
	#region Unity Methods

	/// <summary>
	/// The bonus check runs before the first refresh so the screen already shows its result; with
	/// no club yet, the job screen is opened on top.
	/// </summary>
	private void Start () {

        CheckForDailyCoinBonus();
		RefreshPanel ();

		// Open job screen on pop-up manager
		if (GameController.Instance.GetMyClub () == null) {

			PanelManager.Instance.ShowJobScreenPanel ();
		}

	}

	#endregion

	#region BasePanel methods

	public override void BringIn (bool calledByManager) {

		// Perform any manager callbacks
		if (OnReturnHome != null) {
			OnReturnHome ();
		}

		base.BringIn (calledByManager);

		// Only bring-ins driven by the manager re-enable navigation and refresh; other bring-ins
		// keep whatever content was last drawn.
		if (calledByManager) {
			EnableNavButtons (true);
			RefreshPanel ();
		}
	}

    public override void Dismiss(bool calledByManager) {
        base.Dismiss(calledByManager);
    }

    #endregion

    #region OnEnable/OnDisable

    /// <summary>
    /// Paired with OnDisable so a disabled panel gets no advance or date events and the static
    /// events drop their reference to it.
    /// </summary>
    void OnEnable () {
		GameController.AdvanceFinished += AdvanceStopped;
		DateManager.DateChanged += AdvanceDay;
	}

	void OnDisable () {
		GameController.AdvanceFinished -= AdvanceStopped;
		DateManager.DateChanged -= AdvanceDay;
	}

	#endregion

	#region OnDestroy

	private void OnDestroy () {
		// The static field outlives this instance, so it is cleared here to stop subscribers from
		// firing after the screen is gone.
		OnReturnHome = null;
	}

	#endregion

	#region Update

	public override void Update () {
		#region manager check
		// While a pop-up is open the Back key is left for the pop-up and this panel does nothing.
		if (PanelManager.Instance.IsPopUpActive ())
			return;
		#endregion
		// Close on press of Back
		if (Input.GetKeyUp (KeyCode.Escape) && !IsTransitioning ()) {

			Debug.Log ("Quit App");
			
			// Back quits only when no pop-up is open and the panel is not mid-transition.
			Application.Quit();

		}

	}

	#endregion

	#region Helpers

	public void MailUpdated () {
		// Shows the size of GetMail(true) and re-picks the advance icon, since the mail that
		// changed may affect it.
		_mailCount.text = _mailCount.text = MailManager.GetMail (true).Count.ToString ();
		SetAdvancementIcon ();
	}

	private void SetAdvancementIcon () {

		// A mail whose _requiresAction is -1 or 0 outranks match day; this is the same test
		// AdvancePressed uses, so the icon predicts what pressing advance will do.
		if (MailManager.GetMail (false).FirstOrDefault (m => m._requiresAction == -1 || m._requiresAction == 0) != null) {
			_advancementImage.sprite = _advancementIcons [2];
		}
		else {
			if (GameController.Instance.IsMatchDay ()) {
				_advancementImage.sprite = _advancementIcons [1];
			} 
			else {
				_advancementImage.sprite = _advancementIcons [0];
			}
		}
	}

	public void RefreshPanel () {
		
		// With no GameController instance the whole refresh is skipped and every field keeps its
		// old text.
		if (GameController.Instance != null) {
			// Check the next fixture
			Fixture nextFixture = FixtureManager.GetNextFixtureForClub (GameController.Instance.GetMyClub ());

			if (nextFixture != null) {
			
				// Update the round, the competition and the date
				if (nextFixture._compID.Length != 3 && nextFixture._compID.Length != 5) {
					// The round name is written only when the competition ID is neither 3 nor 5
					// characters long; otherwise the previous round text is left as it was.
					_nmRound.text = CompetitionManager.GetRoundName (nextFixture._compID, nextFixture._round);
				}
				_nmHomeTeam.text = nextFixture._homeTeam.ClubName;
				_nmAwayTeam.text = nextFixture._awayTeam.ClubName;
				_nmHomeBadge.SetBadge (nextFixture._homeTeam);
				_nmAwayBadge.SetBadge (nextFixture._awayTeam);
				_nmCompetition.text = CompetitionManager.GetCompetitionName (nextFixture._compID);
				// "D" is the long date pattern of the current culture.
				_nmNextMatchDate.text = nextFixture._matchDate.ToString ("D");
			}
		
			// Update the Current position
			if (GameController.Instance.GetMyClub () != null && GameController.Instance.GetMyClub ().GetCurrentLeague () != null) {
			
				// Position and history need both a club and a current league; if either is
				// missing, both texts are blanked.
				_currentPosition.text = Utils.StringFormat (I2.Loc.ScriptLocalization.CurrentlyPosInLeague, GameController.Instance.GetMyClub ().GetCurrentPositionString (), GameController.Instance.GetMyClub ().GetCurrentLeague ().Name ());

				// Update Match History Text
				_matchHistory.text = GameController.Instance.GetMyClub ().GetMatchHistory (9);

			} else {
				_currentPosition.text = string.Empty;
				_matchHistory.text = string.Empty;
			}
		
			// Update the mail box
			List<Mail> mail = MailManager.GetMail (true);
			// A null mail list is shown as a count of zero.
			if (mail != null) {
				_mailCount.text = mail.Count.ToString();
			} else {
				_mailCount.text = "0";
			}
			SetAdvancementIcon ();
		
			/********UPDATE THE PANELS*******/
			financePanel.RefreshPanel ();
			leagePanel.RefreshPanel (Country.Max, 0);
			fixturePanel.RefreshPanel (Country.Max, 0);
			fansPanel.RefreshPanel ();
			BoardPanel.RefreshPanel ();
			squadStaffPanel.RefreshPanel ();

            // A ticker message is shown only when the transfer market does not need an advance now
            // and the calendar is not active.
            if (!TransferMarket.NeedToAdvanceNow() && !CalendarDisplay._isActive) {
				TickerTapeList.ShowNextMessage();
			}

            newsBar.Startup();
        }
	}

	public void AdvancePressed () {

		// Check for the squad needing the manager to sort it out
		if (GameController.Instance.GetMyClub () != null && GameController.Instance.GetMyClub ().GetCurrentLeague () == null) {
			// A club with no current league is cleared and the press ends here, before any mail or
			// calendar handling.
			GameController.Instance.SetClub(null);
			return;
		}

		// Check for any mail needing a reply, otherise show the calendar
		Mail unreadMail = MailManager.GetMail (false).FirstOrDefault (m => m._requiresAction == -1 || m._requiresAction == 0);
		// Priority: an actionable mail opens in the mailbox first; otherwise match day advances at
		// once; otherwise the calendar opens.
		if (unreadMail != null) {
			_mailPanel.SetMailOnLoad (unreadMail);
			_mailPanel.BringIn ();
		} else if (GameController.Instance.IsMatchDay ()) {
			GameController.Instance.Advance ();
		} else {
			_calendarDisplay.BringIn ();
		}
	}

	public void AdvanceStopped () {
		// Runs when GameController reports that advancing has finished: closes the calendar and
		// re-picks the icon.
		_calendarDisplay.Finish ();
		SetAdvancementIcon ();
	}

	public void AdvanceDay () {
		// The animator is optional; the refresh happens either way.
		if (calendarAnim != null) {
			calendarAnim.SetTrigger ("NewDay");
		}
		RefreshPanel ();
	}

	public void EnableNavButtons (bool enable) {
		// A null or empty array is a no-op.
		if (navButtons != null && navButtons.Length > 0) {
			for (int i = 0; i < navButtons.Length; ++i) {
				navButtons [i].interactable = enable;
			}
		}
	}

	private void CheckForDailyCoinBonus () {
		DateTime lastLogOn = new DateTime ();
		Club myClub = GameController.Instance.GetMyClub ();

		// The stored date is parsed with the same DataManager.DateCulture used when writing it; if
		// the key is missing or unparseable, the else branch treats today as the first day played.
		if (PlayerPrefs.HasKey ("LastLogOn") && System.DateTime.TryParse (PlayerPrefs.GetString ("LastLogOn"), DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out lastLogOn)) {

			// Check if we have just started a new day
			if (System.DateTime.Now.Year > lastLogOn.Year || (System.DateTime.Now.Year == lastLogOn.Year && System.DateTime.Now.DayOfYear > lastLogOn.DayOfYear)) {
		
				// Update the consecutive day counter
				if ((System.DateTime.Now.Date - lastLogOn.Date).Days == 1) {
					// Dates are compared without time, so 23:50 yesterday to 00:10 today counts as
					// one day and extends the streak, while a gap of two or more days resets it to
					// 1.
					DataManager.Instance.CurrentUser.ConsecutiveDaysPlayed++;

					// The test is >=, so the unlock is requested again on every new day once the
					// streak reaches 100.
					if (DataManager.Instance.CurrentUser.ConsecutiveDaysPlayed >= 100) {
						AchievementManager.Instance.UnlockAchievement (AchievementManager.Achievement.Play100ConsecutiveDays);
					}
				} else {
					DataManager.Instance.CurrentUser.ConsecutiveDaysPlayed = 1;
				}

				// Get the daily coin bonus
            
				int coinsBonus = Reward.GetRewardAmount (Reward.RewardType.Daily);
				// The first bonus ever is shown as a ticker message and the coins are added
				// directly; on later days it goes through RewardsList.NewReward.
				if (!DataManager.Instance.CurrentUser.DailyBonusStarted) {
					PanelManager.Instance.ShowTickerTapeMessage (myClub, TickerTapeEntry.TickerTapePanelType.DailyBonus, null, I2.Loc.ScriptLocalization.ButtonOkay, 0, coinsBonus);
					DataManager.Instance.CurrentUser.DailyBonusStarted = true;
					DataManager.Instance.CurrentUser.AddCoins (coinsBonus);
				} else {
					RewardsList.NewReward (Reward.RewardType.Daily);
				}

            
				// Save down the last log on time
				PlayerPrefs.SetString ("LastLogOn", System.DateTime.Now.ToString (DataManager.DateCulture));
			}

		} else {
			// Save down the last log on time
			PlayerPrefs.SetString ("LastLogOn", System.DateTime.Now.ToString (DataManager.DateCulture));

			// Set the number of consecutive days played to one, because this must be the first day of playing
			DataManager.Instance.CurrentUser.ConsecutiveDaysPlayed = 1;
		}
	}

	/// <summary>
	/// Button event to display the squad list panel
	/// </summary>
	public void ShowSquadList () {
		// Does nothing when there is no club.
		Club squadClub = GameController.Instance.GetMyClub ();
		if (squadClub != null) {
			squadListPanel.SetClub (squadClub);
			squadListPanel.BringIn ();
		}
	}

	public void GoToStadium()
	{
		// The static target scene is set before the Loading scene is loaded, and both orientation
		// branches load the same scene.
		LoadingScene.s_nextScene = SceneID.Stadium;
		if (DataManager.IsLandscape())
        {
			SceneManager.LoadScene ("Loading");
		}
        else
        {
			SceneManager.LoadScene ("Loading");

		}
	}
	#endregion
}
