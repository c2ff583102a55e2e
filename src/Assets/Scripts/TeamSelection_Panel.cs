/*
 * Drives the pre-match team selection screen. A manager-called BringIn picks kits for both sides,
 * prepares game plans and auto-selects both squads, then builds markers: draggable ones for your
 * starting eleven, up to seven substitutes and the rest of the squad, and read-only ones for the
 * opponent's eleven. Drag callbacks move markers between drop zones and the backup container, and
 * UpdateStartingEleven then rebuilds the marker arrays from the zones. ApplyChanges copies those
 * arrays and the dropdown choices into the MatchSquad, and UpdateSquadRatingDisplay calls it
 * before redrawing ratings. Autopick reruns selection and reuses the existing markers in order, so
 * CreateYourMarkers must run first.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TeamSelection_Panel : BasePanel
{

	// Temporary kit vars to hold the kits
	// for this match until passed onto the match engine
	private static MatchKit s_homeKit = new MatchKit();
	private static MatchKit s_awayKit = new MatchKit();

	/// <summary>
	/// The kits are static, so they stay readable through these getters after the panel closes.
	/// Each manager-called BringIn overwrites the fields of the same two objects rather than
	/// creating new ones.
	/// </summary>
	public static MatchKit GetHomeKit()
	{
		return s_homeKit;
	}

	public static MatchKit GetAwayKit()
	{
		return s_awayKit;
	}

	public PlayerSelectMarker _playerPrefab;
	public RectTransform _pitchDisplay;
	public RectTransform _oppPitchDisplay;
	public RectTransform _selectionContainer;
	List<Player> _backup; //all players not selected
	/// <summary>
	/// Every marker built for your club by CreateYourMarkers, in the order starters, substitutes,
	/// backup players. Autopick rebinds them by index in that same order, so the list must hold at
	/// least as many markers as the new selection has players.
	/// </summary>
	public List<PlayerSelectMarker> _allMarkers = new List<PlayerSelectMarker>();
	/// <summary>
	/// Indexed by formation slot 0-10, parallel to _activeElevenContainers. UpdateStartingEleven
	/// refreshes it from the zones after every move.
	/// </summary>
	public PlayerSelectMarker[] _startingEleven = new PlayerSelectMarker[11];
	public PlayerSelectMarker[] _oppStartingEleven = new PlayerSelectMarker[11]; //opponents starting 11
	/// <summary>
	/// Parallel to _subContainers. An entry is null when its zone is empty, and ApplyChanges skips
	/// nulls when it rebuilds the reserves.
	/// </summary>
	public PlayerSelectMarker[] _substitutes = new PlayerSelectMarker[7];
	public List<PlayerSelectMarker> _unselected = new List<PlayerSelectMarker>();//unselected players
	public PlayerDropZone[] _activeElevenContainers = new PlayerDropZone[11];
	public PlayerDropZone[] _subContainers = new PlayerDropZone[7];
	public PlayerDropZone[] _oppActiveElevenContainers = new PlayerDropZone[11];
	MatchSquad _matchSquad;
	MatchSquad _oppMatchSquad;
	public Text _formationText;
	public RectTransform _backupContainer;
	public PlayerSelectMarker _selectedPlayer;

	public PlayerInfoView _playerInfoPanel;

	public ActiveMatch_Panel _matchPanel;
	public int _selectionMethod; //autopick or manual

	public Dropdown _formationDropdown;
	public Dropdown _mentalityDropdown;
	public Dropdown _tacticDropdown;
	public Slider _defenseRating;
	public Slider _midfieldRating;
	public Slider _attackRating;
	public Text _defenseRatingNum;
	public Text _midfieldRatingNum;
	public Text _attackRatingNum;

	//markings on the panel  for the opponents stats
	public Slider _oppDefenseRating;   //opposition strength displayed with sliders
	public Slider _oppMidfieldRating;
	public Slider _oppAttackRating;
	public Text _oppDefenseRatingNum;
	public Text _oppMidfieldRatingNum;
	public Text _oppAttackRatingNum;

	public Text _activeSquadOverall;
	public Text _activeFitness;
	int _availablePlayers;

	public Text _activeOppSquadOverall;
	public Text _activeOppFitness;
	public SquadPreviewPanel _homePreviewPanel;
	public SquadPreviewPanel _awayPreviewPanel;

	public TodaysFixturesPanel todaysFixturesPanel;

	/// <summary>
	/// Set at the end of a manager-called BringIn. Until then, RepositionActiveEleven and
	/// UpdateSquadRatingDisplay return at once, because they read _matchSquad and the rating
	/// widgets that BringIn fills.
	/// </summary>
	bool initialised = false;

	public Avatar _managerAvatar;
	public Avatar _scoutAvatar;
	public Text _managerSpeech;
	public Text _scoutSpeech;

	public Text yourTeamName;
	public Text oppTeamName;
	public ClubBadge yourTeamBadge;
	public ClubBadge oppTeamBadge;


	List<string> inPosMentalityOpts;
	List<string> outPosMentalityOpts;

	/// <summary>
	/// Option texts are localized once here. Elsewhere the dropdown index is cast straight to
	/// Mentality and DefensiveTactic, so the order of each list decides which value each option
	/// selects.
	/// </summary>
	public override void Awake()
    {
		inPosMentalityOpts = new List<string> { ScriptLocalization.Cautious, ScriptLocalization.Balanced, ScriptLocalization.Attacking };
		outPosMentalityOpts = new List<string> { ScriptLocalization.Low_Pressing, ScriptLocalization.Balanced, ScriptLocalization.High_Pressing };
		base.Awake();
    }


	public GameObject RestPlayersButton;
	public Text restPlayersBtnText;

	/// <summary>
	/// The label shows the current restPlayers choice. It is left untouched when no text component
	/// is assigned.
	/// </summary>
	void UpdateRestPlayersBtn()
	{
		if (restPlayersBtnText != null)
		{
			if (restPlayers)
				restPlayersBtnText.text = ScriptLocalization.RetingPlayers;
			else
				restPlayersBtnText.text = ScriptLocalization.FullStrength;
		}
	}

	/// <summary>
	/// Every change of the rest choice reruns Autopick, so the displayed selection matches the new
	/// setting at once.
	/// </summary>
	public void ToggleRestPlayers()
	{
		restPlayers = !restPlayers;
		UpdateRestPlayersBtn();
		Autopick();
	}

	public void RestPlayers()
	{
		restPlayers = true;
		UpdateRestPlayersBtn();
		Autopick();
	}

	bool restPlayers = false;
	public GameObject changesBtnGroup;
	public BasePanel teamSelectPopUp;

	/// <summary>
	/// Sums the absolute RGB channel differences. For example, (1,0,0) against (0.8,0.1,0.1) gives
	/// 0.2 + 0.1 + 0.1 = 0.4, which is below 0.5 and so counts as a clash; black against white
	/// gives 3.
	/// </summary>
	public static bool ColorClash(Color hC, Color ac)
	{
		return Mathf.Abs(hC.r - ac.r) + Mathf.Abs(hC.g - ac.g) + Mathf.Abs(hC.b - ac.b) < 0.5f; // Define "clash" as color similarity
	}

    public override void BringIn(bool calledByManager)
    {
		base.BringIn(calledByManager);

		// Only a call from the panel manager rebuilds the screen; other calls keep whatever state
		// is already shown.
		if (calledByManager)
		{
			changesBtnGroup.gameObject.SetActive(false);

			SetupOptions();

			Club myClub = GameController.Instance.GetMyClub();

			_matchSquad = myClub._squadController.GetMatchDaySquad();

			// The opponent is whichever fixture team is not your club, so this works whether you
			// play home or away.
			Club oppClub = GameController.Instance.GetTodaysFixture()._homeTeam == myClub ?
				GameController.Instance.GetTodaysFixture()._awayTeam : GameController.Instance.GetTodaysFixture()._homeTeam;

			bool isHome = GameController.Instance.GetTodaysFixture()._homeTeam == myClub;

			if (isHome)
			{ // If the player's club is home
				s_homeKit.kitStyle = myClub.KitStyle; // Always use the player's default home kit for home games
				s_homeKit.color1 = Utils.HexToColor(myClub.Color1, false); // Primary color from the Club preset
				s_homeKit.color2 = Utils.HexToColor(myClub.Color2, false); // Secondary color from the Club preset

				// Use a desaturated secondary kit if the colors clash
				bool colorClash = ColorClash(Utils.HexToColor(myClub.Color1, false), Utils.HexToColor(oppClub.Color1, false));

				s_awayKit.kitStyle = oppClub.KitStyle;

				if (colorClash)
				{
					// If the kit styles are the same then skip ahead two styles (wrap around at max)
					if (myClub.KitStyle == oppClub.KitStyle)
					{
						// Only the primary colours are compared, and the away side changes style
						// only when its style equals the home one. For example, style 6 becomes 6
						// + 2 = 8 and wraps to 0, and style 7 becomes 1.
						s_awayKit.kitStyle += 2;
						if (s_awayKit.kitStyle > 7)
							s_awayKit.kitStyle -= 8;
					}

					s_awayKit.color1 = Utils.HexToColor(oppClub.Color1, true); // Primary color from the Club preset, desaturated
					s_awayKit.color2 = Utils.HexToColor(oppClub.Color2, true); // Secondary color from the Club preset, desaturated
				}
				else
				{
					s_awayKit.color1 = Utils.HexToColor(oppClub.Color1, false); // Use their normal kit if there is no clash
					s_awayKit.color2 = Utils.HexToColor(oppClub.Color2, false);
				}
			}
			else
			{ // If the player's club is away
				// This mirrors the home branch with the roles swapped: the opponent keeps its
				// normal home colours, and your club, as the away side, is the one desaturated on
				// a clash.
				s_homeKit.kitStyle = oppClub.KitStyle; // Always use the opponent's default home kit when they are home
				s_homeKit.color1 = Utils.HexToColor(oppClub.Color1, false);
				s_homeKit.color2 = Utils.HexToColor(oppClub.Color2, false);

				// Use a desaturated secondary kit if the colors clash
				bool colorClash = ColorClash(Utils.HexToColor(oppClub.Color1, false), Utils.HexToColor(myClub.Color1, false));

				s_awayKit.kitStyle = myClub.KitStyle;

				if (colorClash)
				{
					// If the kit styles are the same then skip ahead two styles (wrap around at max)
					if (oppClub.KitStyle == myClub.KitStyle)
					{
						s_awayKit.kitStyle += 2;
						if (s_awayKit.kitStyle > 7)
							s_awayKit.kitStyle -= 8;
					}
					s_awayKit.color1 = Utils.HexToColor(myClub.Color1, true); // Primary color from the Club preset, desaturated
					s_awayKit.color2 = Utils.HexToColor(myClub.Color2, true); // Secondary color from the Club preset, desaturated
				}
				else
				{
					s_awayKit.color1 = Utils.HexToColor(myClub.Color1, false); // Use their normal kit if there is no clash
					s_awayKit.color2 = Utils.HexToColor(myClub.Color2, false);
				}
			}

			MatchSquad oppSquad = oppClub._squadController.GetMatchDaySquad();

			// Formations are reset and game plans prepared before AutoSelectSquad runs, so
			// selection uses the formation each plan chose. _backup is read only after selection,
			// so it holds the players left out of the matchday squad.
			_matchSquad.ResetFormation();
			oppSquad.ResetFormation();
			_matchSquad.PrepareGamePlan(myClub.GetClubRating(), oppClub.GetClubRating(), isHome);

			Debug.Log("Formation set to " + _matchSquad.GetFormation(true) + " with game plan and " + _matchSquad.GetFormation(false) + " without");
			oppSquad.PrepareGamePlan(oppClub.GetClubRating(), myClub.GetClubRating(), !isHome);
			Debug.Log("Formation set to " + _matchSquad.GetFormation(true) + " with game plan and " + _matchSquad.GetFormation(false) + " without");
			GameController.Instance.GetTodaysFixture()._homeTeam._squadController.AutoSelectSquad();
			GameController.Instance.GetTodaysFixture()._awayTeam._squadController.AutoSelectSquad();
			_backup = myClub._squadController.GetBackupPlayers();
			// Dropdown indices mirror the squad enums, so each value is the enum cast to int.
			_formationDropdown.value = (int)_matchSquad.GetFormation(true);
			_mentalityDropdown.value = (int)_matchSquad.GetMentality(true);
			_tacticDropdown.value = (int)_matchSquad.GetDefensiveTactic(true);
			_managerAvatar.SetFromSeed(myClub._staffController.GetStaffMember(StaffType.Manager)._avatarID);
			_scoutAvatar.SetFromSeed(myClub._staffController.GetStaffMember(StaffType.Scout)._avatarID);
			
			// Needs _matchSquad and _backup set above. It also destroys any markers left from an
			// earlier opening.
			CreateYourMarkers();

			string managerSpeech = ScriptLocalization.ManagersThoughtsStarting;

			// Builds one sentence for the injured players. With one player, a single-name template
			// is used. With more, all names but the last are joined by ", ", and the last name is
			// passed to the template separately.
			List<Player> injured = myClub._squadController.GetPlayers().FindAll(p => p.IsInjured());
			if (injured.Count > 0)
			{
				managerSpeech += " ";
				if (injured.Count == 1)
				{
					managerSpeech += Utils.StringFormat(ScriptLocalization.ManagersThoughtsOnePlayerOut, injured[0].PlayerName);
				}
				else
				{
					string outStr = "";
					// For A, B and C, the loop runs i = 0 and 1. It appends "A, " and then "B",
					// and C is passed on its own.
					for (int i = 0; i <injured.Count - 1; i++)
					{
						if (i < injured.Count - 2)
							outStr += injured[i].PlayerName + ", ";
						else
							outStr += injured[i].PlayerName;
					}
					managerSpeech += Utils.StringFormat(ScriptLocalization.ManagersThoughtsManyPlayersOut, outStr, injured[injured.Count-1].PlayerName);
				}
			}

			List<Player> suspend = myClub._squadController.GetPlayers().FindAll(p => p.IsSuspended());

			if (suspend.Count > 0)
			{
				managerSpeech += " ";
				if (suspend.Count == 1)
				{
					managerSpeech += Utils.StringFormat(ScriptLocalization.ManagersThoughtsOnePlayerSuspended, suspend[0].PlayerName);
				}
				else
				{
					string suspendStr = "";
					// This loop covers every index but only appends names before the last. For A,
					// B and C it gives "A, " then "B"; i = 2 adds nothing, and C is passed
					// separately.
					for (int i = 0; i < suspend.Count; i++)
					{
						if (i < suspend.Count - 2)
							suspendStr += suspend[i].PlayerName + ", ";
						else if (i < suspend.Count - 1)
							suspendStr += suspend[i].PlayerName;
					}
					managerSpeech += Utils.StringFormat(ScriptLocalization.ManagersThoughtsManyPlayersSuspended, suspendStr, suspend [suspend.Count-1].PlayerName);
				}
			}


			managerSpeech += " ";
			managerSpeech += Utils.StringFormat(ScriptLocalization.ManagersThoughtsStartingFormation, Utils.GetFormationString(_matchSquad.GetFormation(true)));
			_managerSpeech.text = managerSpeech;
			if (yourTeamName != null)
				yourTeamName.text = myClub.ClubName;
			if (oppTeamName != null)
				oppTeamName.text = oppClub.ClubName;
			if (yourTeamBadge != null)
				yourTeamBadge.SetBadge(myClub);
			if (oppTeamBadge != null)
				oppTeamBadge.SetBadge(oppClub);
			// The opponent squad is read again here, after both clubs were auto-selected, so the
			// markers and ratings show the eleven that was actually picked.
			_oppMatchSquad = oppClub._squadController.GetMatchDaySquad();
			CreateOppMarkers();
			// Ratings on a 0-100 scale are divided by 100 to fit the 0-1 sliders, and the number
			// labels multiply back and truncate. For example, 73 becomes 0.73, which becomes "73".
			_oppDefenseRating.value = _oppMatchSquad.GetDefensiveRating(false, true) / 100.0f;
			_oppMidfieldRating.value = _oppMatchSquad.GetMidRating(false, true) / 100.0f;
			_oppAttackRating.value = _oppMatchSquad.GetOffenseRating(false, true) / 100.0f;
			_oppDefenseRatingNum.text = ((int)(_oppDefenseRating.value * 100)).ToString();
			_oppMidfieldRatingNum.text = ((int)(_oppMidfieldRating.value * 100)).ToString();
			_oppAttackRatingNum.text = ((int)(_oppAttackRating.value * 100)).ToString();
			
			
			if (_activeOppSquadOverall != null)
			{
				// Averages the rounded overall rating of the filled active slots, using integer
				// division. For example, 800 over 11 players shows 72.
				int _availablePlayers = 0;
				int avOppSquadOverall = 0;
				
				for (int q = 0; q < _oppMatchSquad._activePlayers.Length; q++)
				{
					if (_oppMatchSquad._activePlayers[q] != null)
					{
						_availablePlayers++;
						avOppSquadOverall += _oppMatchSquad._activePlayers[q].GetRoundedOverallRating();
					}
				}
				avOppSquadOverall /= _availablePlayers; //average of squad stat, not team
				_activeOppSquadOverall.text = avOppSquadOverall.ToString();
				Debug.Log("opponenets defense = " + _oppMatchSquad.GetDefensiveRating(false, true) + ", opponenets midfield = " + _oppMatchSquad.GetMidRating(false, true) + ", opponenets attack = " + _oppMatchSquad.GetOffenseRating(false, true));
			}
				
			if (_activeOppFitness != null)
			{
				_activeOppFitness.text = _oppMatchSquad.GetFitnessRating().ToString();
			}
			// Summarises the opponent's last 6 matches for the scout's speech. An empty result is
			// replaced by the localized Unknown text.
			string cTeamStats = oppClub.GetMatchHistory(6);
			if (string.IsNullOrEmpty(cTeamStats))
				cTeamStats = ScriptLocalization.Unknown;
			_scoutSpeech.text = Utils.StringFormat(ScriptLocalization.ManagerSpeechText, new object[4] {
				oppClub.ClubName, Utils.GetFormationString(oppSquad.GetFormation(false)),
				Utils.GetPlayingStyleString(oppSquad.GetPlayStyle(false)), cTeamStats
			});
			// Set before UpdateSquadRatingDisplay, because that method returns immediately while
			// initialised is false.
			initialised = true;
			UpdateSquadRatingDisplay();
		}
	}
		
	  
    /// <summary>
    /// Runs on every opening once the transition ends. It loads the user's stored rest choice and
    /// autopicks, which replaces the selection that BringIn built.
    /// </summary>
    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();
		restPlayers = DataManager.Instance.CurrentUser.restPlayersForNextMatch;
		UpdateRestPlayersBtn();
		Autopick();
	}
    

	/// <summary>
	/// Fills each dropdown only while it has no options, so repeated openings don't append
	/// duplicate entries.
	/// </summary>
	void SetupOptions()
	{
		if (_mentalityDropdown.options.Count == 0)
		{
			_mentalityDropdown.ClearOptions();
			_mentalityDropdown.AddOptions(inPosMentalityOpts);
		}

		if (_tacticDropdown.options.Count == 0)
		{
			_tacticDropdown.ClearOptions();
			_tacticDropdown.AddOptions(outPosMentalityOpts);
		}
	}


	/// <summary>
	/// Places the opponent's markers from its manager's PreferredFormation, not from its squad's
	/// current formation. The markers are made non-interactable, so they can't be dragged.
	/// </summary>
	void CreateOppMarkers()
	{
		// The pitch is treated as a grid 21 cells wide and 23 cells tall.
		float cellHeight = _oppPitchDisplay.rect.height / 23f;
		float cellWidth = _oppPitchDisplay.rect.width / 21f;
		Staff oppManger = _oppMatchSquad._manager;
		for (int i = 0; i < 11; i++)
		{
			PlayerSelectMarker marker = Instantiate(_playerPrefab);
			marker.SetPlayer(_oppMatchSquad._activePlayers[i], this);
			marker.SetInteractable(false);
			_oppStartingEleven[i] = marker;
			PitchCoord c = FormationManager.GetPositionOrigin(oppManger.PreferredFormation, i);

			// Maps a grid coordinate to a local position. The x value 10 maps to 0 horizontally,
			// and y runs from +11.5 cells at c.y = 0 to -11.5 cells at c.y = 23, so a larger y is
			// lower on screen. The horizontal spacing is then squeezed to 85%.
			Vector2 pos = new Vector2(c.x - 10f, (-c.y + 11.5f));
			pos.x *= cellWidth * 0.85f;
			pos.y *= cellHeight;
			_oppActiveElevenContainers[i].transform.localPosition = pos;
			_oppActiveElevenContainers[i].SetMarker(_oppStartingEleven[i]);
			marker.SetSelectionState(SelectionState.StartingEleven);
			marker.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		}
	}

	/// <summary>
	/// Rebuilds every marker for your club. Old markers are destroyed first, so repeated openings
	/// don't leave stale ones. Markers are added to _allMarkers in the order starters, substitutes,
	/// backup, which is the order Autopick relies on.
	/// </summary>
	void CreateYourMarkers()
	{
		foreach (PlayerSelectMarker oldMarker in _allMarkers)
			if (oldMarker != null)
				Destroy(oldMarker.gameObject);
		_allMarkers.Clear();
		_unselected.Clear();
		float cellHeight = _pitchDisplay.rect.height / 23f;
		float cellWidth = _pitchDisplay.rect.width / 21f;
		for (int i = 0; i < 11; i++)
		{
			PlayerSelectMarker marker = Instantiate(_playerPrefab);
			marker.SetPlayer(_matchSquad._activePlayers[i], this);
			_startingEleven[i] = marker;
			_allMarkers.Add(marker);
			PitchCoord c = FormationManager.GetPositionOrigin(_matchSquad.GetFormation(true), i);
			Vector2 pos = new Vector2(c.x - 10f, (-c.y + 11.5f));
			pos.x *= cellWidth * 0.85f;
			pos.y *= cellHeight;
			_activeElevenContainers[i].transform.localPosition = pos;
			_activeElevenContainers[i].SetMarker(_startingEleven[i]);
			marker.SetSelectionState(SelectionState.StartingEleven);
			marker.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		}
		// At most seven reserves get markers; any further reserves are left without one.
		for (int i = 0; i < _matchSquad._reserves.Count && i < 7; i++)
		{   
			
			PlayerSelectMarker marker = Instantiate(_playerPrefab);
			marker.SetPlayer(_matchSquad._reserves[i], this);
			_substitutes[i] = marker;
			_allMarkers.Add(marker);
			marker.SetSelectionState(SelectionState.Substitute);
			_subContainers[i].SetMarker(marker);
			marker.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			

		}
		// Backup markers get no drop zone. They are parented under _backupContainer and tracked in
		// _unselected instead.
		for (int i = 0; i < _backup.Count; i++)
		{
			PlayerSelectMarker marker = Instantiate(_playerPrefab);
			marker.SetPlayer(_backup[i], this);
			_unselected.Add(marker);
			_allMarkers.Add(marker);
			marker.SetSelectionState(SelectionState.Unpicked);
			marker.transform.SetParent(_backupContainer);
			marker.transform.localPosition = Vector3.zero;
			marker.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		}
		
		
	}

	/// <summary>
	/// Moves only the eleven drop zones to the slots of the current formation; no markers are
	/// created or rebound. The squad's formation is first synced to the dropdown if the two differ.
	/// </summary>
	void RepositionActiveEleven()
	{
		if (!initialised)
			return;
		float cellHeight = _pitchDisplay.rect.height / 23f;
		float cellWidth = _pitchDisplay.rect.width / 21f;
		if(_matchSquad.GetFormation(true) != ( FormationID ) _formationDropdown.value)
			_matchSquad.SetFormationAndUpdateGamePlan((FormationID)_formationDropdown.value, true);
		if (_matchSquad != null)
		{
			for (int i = 0; i < 11; i++)
			{
				PitchCoord c = FormationManager.GetPositionOrigin(_matchSquad.GetFormation(true), i);

				Vector2 pos = new Vector2(c.x - 10f, (-c.y + 11.5f));
				pos.x *= cellWidth * 0.85f;
				pos.y *= cellHeight;
				_activeElevenContainers[i].transform.localPosition = pos;
			}
			UpdateSquadRatingDisplay();
		}
	}

	/// <summary>
	/// Calls ApplyChanges first, so the ratings are computed from the squad as currently laid out
	/// on screen.
	/// </summary>
	void UpdateSquadRatingDisplay()
	{
		if (!initialised)
			return;
		ApplyChanges();
		_matchSquad.SetDefensiveTactic((DefensiveTactic)_tacticDropdown.value);
		_matchSquad.SetMentality((Mentality)_mentalityDropdown.value);
		_defenseRating.value = _matchSquad.GetDefensiveRating(false,true) / 100.0f;
		_midfieldRating.value = _matchSquad.GetMidRating(false,true) / 100.0f;
		_attackRating.value = _matchSquad.GetOffenseRating(false,true) / 100.0f;
		_defenseRatingNum.text = ((int)(_defenseRating.value * 100)).ToString();
		_midfieldRatingNum.text = ((int)(_midfieldRating.value * 100)).ToString();
		_attackRatingNum.text = ((int)(_attackRating.value * 100)).ToString();
		// This is the same integer average as for the opponent, but it is guarded against zero
		// filled slots, which shows 0.
		int _availablePlayers = 0;
		int avSquadOverall = 0;
			for (int i = 0; i < _matchSquad._activePlayers.Length; i++)
			{
				if (_matchSquad._activePlayers[i] != null)
				{
					_availablePlayers++;
					avSquadOverall += _matchSquad._activePlayers[i].GetRoundedOverallRating();
				}
			}
		if (_availablePlayers > 0)
			avSquadOverall /= _availablePlayers;
		_activeSquadOverall.text = avSquadOverall.ToString();
		Debug.Log ("our defense = " + _matchSquad.GetDefensiveRating(false,true) + ", our midfield = " + _matchSquad.GetMidRating(false,true) + ", our attack = " + _matchSquad.GetOffenseRating(false,true));

		if (_activeFitness != null)
		{
			_activeFitness.text = _matchSquad.GetFitnessRating().ToString();
		}
	}

	/// <summary>
	/// Steps the formation ID by one, modulo 16, so 15 wraps to 0. The dropdown and label are then
	/// synced before the zones are moved.
	/// </summary>
	public void NextFormation()
	{
	   
		_matchSquad.SetFormationAndUpdateGamePlan((FormationID)(((int)_matchSquad.GetFormation(true) + 1) % 16), true);
		_formationDropdown.value = (int)_matchSquad.GetFormation(true);
		_formationText.text = _matchSquad.GetFormation(true).ToString();
		RepositionActiveEleven();
	}

	public void PreviousFormation()
	{


		// Steps the formation ID by 7, modulo 16. For example, 3 becomes 10 and 12 becomes 3.
		_matchSquad.SetFormationAndUpdateGamePlan((FormationID)(((int)_matchSquad.GetFormation(true) + 7) % 16), true);
		_formationDropdown.value = (int)_matchSquad.GetFormation(true);
		_formationText.text = _matchSquad.GetFormation(true).ToString();
		RepositionActiveEleven();
	}

	/// <summary>
	/// Reselects your squad, passing on the rest choice, then rebinds the existing markers in order
	/// without creating new ones. The starters come first, then up to seven reserves, then the
	/// backup players.
	/// </summary>
	public void Autopick()
	{ // clear the current team
		int marker = 0;
		GameController.Instance.GetMyClub()._squadController.AutoSelectSquad(3, false, restPlayers);
		_matchSquad = GameController.Instance.GetMyClub()._squadController.GetMatchDaySquad();
		_backup = GameController.Instance.GetMyClub()._squadController.GetBackupPlayers();

		try
		{   // Clear Subs
			// All seven substitute zones are cleared first, so zones beyond the new reserve count
			// stay empty.
			for (int i = 0; i < 7; i++)
            {
				_subContainers[i].ClearMarker();
            }
		}
		catch (System.Exception e)
		{
			// Each stage rethrows with its own label, so a failure shows which group of markers
			// could not be rebound.
			throw new System.Exception("Sub Clearing Failed " + e.Message);
		}

		// clear all the markers from unpicked (Backup)
		_unselected.Clear();
		// Now add one by one
		
		try
		{  // Starting 11
			for (int i = 0; i < 11; i++)
			{
				// The marker index carries on across the three loops, so starters use markers 0-10
				// and reserves start at 11.
				_allMarkers[marker].SetPlayer(_matchSquad._activePlayers[i], this);
				_startingEleven[i] = _allMarkers[marker];
				_activeElevenContainers[i].SetMarker(_startingEleven[i]);
				_allMarkers[marker].SetSelectionState(SelectionState.StartingEleven);
				marker += 1;
			}
		}
		catch (System.Exception e)
		{
			throw new System.Exception("Starting eleven setting Failed " + e.Message);
		}
		try
		{  // reserves
			for (int i = 0; i < _matchSquad._reserves.Count && i < 7; i++)
			{
				_allMarkers[marker].SetPlayer(_matchSquad._reserves[i], this);
				_substitutes[i] = _allMarkers[marker];
				_allMarkers[marker].SetSelectionState(SelectionState.Substitute);
				_subContainers[i].SetMarker(_allMarkers[marker]);
				marker += 1;

			}
		}
		catch (System.Exception e)
		{
			throw new System.Exception("Reserve setting Failed " + e.Message);
		}
		try
		{ // backup players
			for (int i = 0; i < _backup.Count; i++)
			{
				_allMarkers[marker].SetPlayer(_backup[i], this);
				_unselected.Add(_allMarkers[marker]);
				_allMarkers[marker].SetSelectionState(SelectionState.Unpicked);
				_allMarkers[marker].transform.SetParent(_backupContainer);
				_allMarkers[marker].transform.localPosition = Vector3.zero;
			   marker += 1;
			 
			}

		}
		catch (System.Exception e)
		{
			// Reports the marker index reached and the size of _allMarkers, which shows when the
			// selection needs more markers than exist.
			throw new System.Exception("Backup setting Failed, Index is "+ marker + " marker count is " +_allMarkers.Count + " " + e.Message);
		}

		UpdateSquadRatingDisplay();
	}

	public void ActionButton1_Pressed()
	{
		Autopick();
	}

	public void MakeChanges()
	{
		changesBtnGroup.gameObject.SetActive(true);
		teamSelectPopUp.Dismiss();
	}

	/// <summary>
	/// Writes the screen into the squad and then checks it. If any of the eleven slots is empty, or
	/// there are fewer than three reserves, it returns without leaving the screen.
	/// </summary>
	public void Confirm()
	{
		ApplyChanges();
		for (int i = 0; i < 11; i++)
			if (_matchSquad._activePlayers[i] == null)
				return;
		if (_matchSquad._reserves.Count < 3)
			return;
		_homePreviewPanel.SetTeam(GameController.Instance.GetTodaysFixture()._homeTeam);
		_awayPreviewPanel.SetTeam(GameController.Instance.GetTodaysFixture()._awayTeam);
		// A fixture whose competition ID equals "F" goes straight to the match panel; any other
		// fixture goes to today's fixtures panel.
		if (GameController.Instance.GetTodaysFixture()._compID.Equals("F"))
		{
			_matchPanel.BringIn();
		}
		else
		{
			todaysFixturesPanel.BringIn();
		}
	}

	/// <summary>
	/// Shows the pressed marker's player in the info panel.
	/// </summary>
	public void PlayerPressed(PlayerSelectMarker player)
	{
		_playerInfoPanel.SetPlayer(player.GetPlayer());
	}

	/// <summary>
	/// Remembers the grabbed marker as _selectedPlayer and reparents it under _selectionContainer,
	/// which takes it out of its zone or the backup container.
	/// </summary>
	public void PlayerGrabbed(PlayerSelectMarker player)
	{
		_selectedPlayer = player;
		_selectedPlayer.transform.SetParent(_selectionContainer);
	}

	public void PlayerReleased()
	{
	}

	/// <summary>
	/// Reads both arrays back from the drop zones, so they match wherever the markers were moved,
	/// then refreshes the ratings.
	/// </summary>
	void UpdateStartingEleven()
	{
		for (int i = 0; i < 11; i++)
		{
			_startingEleven[i] = _activeElevenContainers[i].GetMarker();
		}
		for (int i = 0; i < 7; i++)
		{
			_substitutes[i] = _subContainers[i].GetMarker();
		}
		UpdateSquadRatingDisplay();
	}

	/// <summary>
	/// Copies the marker arrays into _matchSquad: an empty slot becomes a null active player, and
	/// the reserves are rebuilt from the non-null substitutes in zone order. It then applies the
	/// formation, mentality and tactic from the dropdowns.
	/// </summary>
	void ApplyChanges()
	{

		for (int i = 0; i < 11; i++)
		{
			if (_startingEleven[i] == null)
			{
				_matchSquad._activePlayers[i] = null;
			}
			else
				_matchSquad._activePlayers[i] = _startingEleven[i].GetPlayer();
		}
		_matchSquad._reserves.Clear();
		
		for (int i = 0; i < _substitutes.Length; i++)
		{
			if (_substitutes[i] != null)
			{
				_matchSquad._reserves.Add(_substitutes[i].GetPlayer());
			}
		}
		if (_matchSquad.GetFormation(true) != (FormationID)_formationDropdown.value)
			_matchSquad.SetFormationAndUpdateGamePlan((FormationID)_formationDropdown.value, true);
		_matchSquad.SetMentality((Mentality)_mentalityDropdown.value);
		_matchSquad.SetDefensiveTactic((DefensiveTactic)_tacticDropdown.value);
		_matchSquad.UpdateActivePlayers();        //to update starting 11 by formation
		Debug.Log(_matchSquad._reserves.Count);
	}

	/// <summary>
	/// Swaps two markers between their places. Each branch saves a marker's zone before ClearZone
	/// detaches it, then puts each marker into the other's place. The selection states are swapped
	/// at the end, and the arrays are rebuilt from the zones.
	/// </summary>
	public void SwitchMarkers(PlayerSelectMarker marker1, PlayerSelectMarker marker2)
	{

		switch (marker1.GetSelectionState())
		{
			case SelectionState.StartingEleven:
				PlayerDropZone zone1 = marker1.GetDropZone();
				marker1.ClearZone();
				switch (marker2.GetSelectionState())
				{
					case SelectionState.StartingEleven:
						PlayerDropZone zone2 = marker2.GetDropZone();
						marker2.ClearZone();
						zone1.SetMarker(marker2);
						zone2.SetMarker(marker1);
						break;
					case SelectionState.Substitute:
						PlayerDropZone zone3 = marker2.GetDropZone();
						marker2.ClearZone();
						zone1.SetMarker(marker2);
						zone3.SetMarker(marker1);
						break;
					// A backup marker has no zone. It takes the vacated zone, and the displaced
					// marker joins _unselected at the end and goes under _backupContainer.
					case SelectionState.Unpicked:
						_unselected.Remove(marker2);
						zone1.SetMarker(marker2);
						_unselected.Add(marker1);
						marker1.transform.SetParent(_backupContainer);
						marker1.transform.localPosition = Vector3.zero;
						break;
				}
				break;

			case SelectionState.Substitute:
				PlayerDropZone zone4 = marker1.GetDropZone();
				marker1.ClearZone();
				switch (marker2.GetSelectionState())
				{
					case SelectionState.StartingEleven:
						PlayerDropZone zone5 = marker2.GetDropZone();
						marker2.ClearZone();
						zone4.SetMarker(marker2);
						zone5.SetMarker(marker1);

						break;
					case SelectionState.Substitute:
						PlayerDropZone zone6 = marker2.GetDropZone();
						marker2.ClearZone();
						zone4.SetMarker(marker2);
						zone6.SetMarker(marker1);
						break;
					case SelectionState.Unpicked:
						_unselected.Remove(marker2);
						zone4.SetMarker(marker2);
						_unselected.Add(marker1);
						marker1.transform.SetParent(_backupContainer);
						marker1.transform.localPosition = Vector3.zero;
						break;
				}
				break;
			case SelectionState.Unpicked:
				_unselected.Remove(marker1);
				switch (marker2.GetSelectionState())
				{
					case SelectionState.StartingEleven:
						PlayerDropZone zone7 = marker2.GetDropZone();
						marker2.ClearZone();
						zone7.SetMarker(marker1);
						_unselected.Add(marker2);
						marker2.transform.SetParent(_backupContainer);
						marker2.transform.localPosition = Vector3.zero;
						break;
					case SelectionState.Substitute:
						PlayerDropZone zone8 = marker2.GetDropZone();
						marker2.ClearZone();
						zone8.SetMarker(marker1);
						_unselected.Add(marker2);
						marker2.transform.SetParent(_backupContainer);
						marker2.transform.localPosition = Vector3.zero;
						break;
					case SelectionState.Unpicked:
						// doesn't happen, but ensure we remove from the list and add again, so it goes to the end
						_unselected.Remove(marker1);
						_unselected.Add(marker1);
						_unselected.Add(marker2);
						marker1.transform.SetParent(_backupContainer);
						marker2.transform.SetParent(_backupContainer);
						marker1.transform.localPosition = Vector3.zero;
						marker2.transform.localPosition = Vector3.zero;
						break;
				}
				break;
		}
		// The states are exchanged only after the zones change. When both markers are Unpicked,
		// both keep that state.
		SelectionState oldState = marker1.GetSelectionState();
		marker1.SetSelectionState(marker2.GetSelectionState());
		marker2.SetSelectionState(oldState);
		UpdateStartingEleven();
	}

	/// <summary>
	/// Detaches the marker from any zone and puts it in the given substitute zone. A marker coming
	/// from the backup list is also removed from _unselected.
	/// </summary>
	public void MoveToSubs(PlayerSelectMarker marker, PlayerDropZone dropZone)
	{
		marker.ClearZone();
		switch (marker.GetSelectionState())
		{
			case SelectionState.StartingEleven:
				dropZone.SetMarker(marker);
				break;
			case SelectionState.Substitute:
				dropZone.SetMarker(marker);
				break;
			case SelectionState.Unpicked:
				_unselected.Remove(marker);
				dropZone.SetMarker(marker);
				break;
		}
		marker.SetSelectionState(SelectionState.Substitute);
		UpdateStartingEleven();
	}

	/// <summary>
	/// Sends the marker to the backup container. Re-adding an already unpicked marker moves it to
	/// the end of _unselected, so the list never holds it twice.
	/// </summary>
	public void MoveToUnpicked(PlayerSelectMarker marker)
	{
		marker.ClearZone();
		switch (marker.GetSelectionState())
		{
			case SelectionState.StartingEleven:
				_unselected.Add(marker);
				marker.transform.SetParent(_backupContainer);
				break;
			case SelectionState.Substitute:
				_unselected.Add(marker);
				marker.transform.SetParent(_backupContainer);
				break;
			case SelectionState.Unpicked:
				_unselected.Remove(marker);
				_unselected.Add(marker);
				marker.transform.SetParent(_backupContainer);

				break;
		}
		marker.SetSelectionState(SelectionState.Unpicked);
		UpdateStartingEleven();
	}

	/// <summary>
	/// Works like MoveToSubs, but the marker is put in a starting-eleven zone and marked
	/// StartingEleven.
	/// </summary>
	public void MoveToActive(PlayerSelectMarker marker, PlayerDropZone dropZone)
	{
		marker.ClearZone();
		switch (marker.GetSelectionState() )
		{ 
			case SelectionState.StartingEleven:
				dropZone.SetMarker(marker);
				break;
			case SelectionState.Substitute:
				dropZone.SetMarker(marker);
				break;
			case SelectionState.Unpicked:
				_unselected.Remove(marker);
				dropZone.SetMarker (marker);
				break;
		}
		marker.SetSelectionState(SelectionState.StartingEleven);
		UpdateStartingEleven();
	}

	/// <summary>
	/// Only logs the drop; the index argument is not used.
	/// </summary>
	public void MouseReleaseOverDropZone(int index)
	{
			Debugger.Print("Drop zone");
	}
}
