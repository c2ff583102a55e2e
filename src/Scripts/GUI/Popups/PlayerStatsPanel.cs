/*
 * Shows a league statistics leaderboard: the user picks a country, a league tier and a stat, and
 * the panel lists up to 20 players from that tier's clubs, sorted by that stat. SetupOptions fills
 * the country and stat dropdowns, and CountryChanged rebuilds the tier dropdown for the chosen
 * country. Selection changes set a dirty flag that LateUpdate turns into a single PopulateList
 * call. The first manager-driven BringIn defaults the selection to the user's club; returning home
 * or pressing back clears the initialised flag so the next opening does this again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PlayerStatsPanel : BasePanel
{
	public PlayerStatsEntry _entryPrefab;
	public ScrollList _playerList;

	/// <summary>
	/// Dirty flag set by NeedsUpdate and consumed once per frame in LateUpdate.
	/// </summary>
	private bool _needsUpdate;

	public Dropdown _countryDropdown;
	public Dropdown _tierSelect;
	public Dropdown _statSelect;

	public Text currentCompetitionText;
	public CompetitionBadge currentBadge;
	public Sprite[] _countryIcons;
	public Image _countryImage;

	List<string> countryOptions = null;
	List<string> statOptions = null;

	/// <summary>
	/// Set once the first manager-driven BringIn has chosen defaults and built the list; while it
	/// is true, later openings keep the user's previous selection.
	/// </summary>
	private bool listInitialised;

	void SetupOptions()
	{
		// Country options are built only while the dropdown is empty. activeCountries keeps league
		// order with no duplicates, so dropdown index i always refers to activeCountries[i].
		if(_countryDropdown.options.Count == 0)
		{
			countryOptions = new List<string>();

			for (int i = 0; i < CompetitionManager.Leagues.Count; ++i)
			{
				if (!activeCountries.Contains(CompetitionManager.Leagues[i]._country))
				{
					activeCountries.Add(CompetitionManager.Leagues[i]._country);
				}
			}


			for (int i = 0; i < activeCountries.Count; ++i)
			{
				countryOptions.Add(CompetitionManager.GetCountryName(activeCountries[i]));
			}


			_countryDropdown.ClearOptions();
			_countryDropdown.AddOptions(countryOptions);
		}

		if(_statSelect.options.Count == 0)
		{
			// Entry order must match StatType, because PopulateList casts the dropdown index
			// straight to that enum.
			statOptions = new List<string>(){
			ScriptLocalization.Played,
			ScriptLocalization.Assists,
			ScriptLocalization.SHOTS,
			ScriptLocalization.Goals,
			ScriptLocalization.GoalsPerGame,
			ScriptLocalization.StarPlayer
			};

			_statSelect.ClearOptions();
			_statSelect.AddOptions(statOptions);
		}
	}

    /// <summary>
    /// SetupOptions normally finds both dropdowns already filled here; clearing them afterwards
    /// makes the next SetupOptions call rebuild them in the new language.
    /// </summary>
    void OnChangeLanguage()
    {
        SetupOptions();
        if(_countryDropdown.options.Count > 0) _countryDropdown.ClearOptions();
		if(_statSelect.options.Count > 0) _statSelect.ClearOptions();
    }

    public override void Awake()
    {
        base.Awake();
        // These static events hold a reference to this panel, so OnDestroy removes both handlers.
        HomeScreen_Panel.OnReturnHome += ClearOnReturnHome;
        // Language change clean up
        SettingsPanel.OnChangeLanguageAction += OnChangeLanguage;
    }

    private void OnDestroy()
    {
        HomeScreen_Panel.OnReturnHome -= ClearOnReturnHome;
        SettingsPanel.OnChangeLanguageAction -= OnChangeLanguage;
    }

    private void ClearOnReturnHome()
    {
        listInitialised = false;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager == true)
        {
            SetupOptions();
            if (!listInitialised)
            {
                Club club = GameController.Instance.GetMyClub();

                if (club == null)
                {
                    _countryDropdown.value = 0;
                    _tierSelect.value = 0;
                }
                else
                {
                    // If the club's country has no entry, the dropdown keeps its current value.
                    for(int i = 0; i < activeCountries.Count; ++i)
                    {
                        if (club.GetCountry() == activeCountries[i])
                        {
                            _countryDropdown.value = i;
                            break;
                        }
                    }
                }

                // Rebuilds the tier options without forcing tier 1, then selects the club's tier
                // minus 1, since dropdown indices start at 0 and tiers at 1. PopulateList runs at
                // once, and the flag CountryChanged set causes one more rebuild in LateUpdate.
                CountryChanged(false);
                if (club != null && club.GetCountry() == _country)
                    _tierSelect.value = (int)club.GetTier(false) - 1;
                PopulateList();

                listInitialised = true;
            }
        }
    }

    private PlayerStatsPanel.StatType _sortType = PlayerStatsPanel.StatType.Goals;
    private Country _country = Country.England;
    private int _tier = 1;
    private List<Country> activeCountries = new List<Country>();

    public void CountryChanged(bool resetTier)
    {
		if(_countryImage != null)
		{
			// The dropdown value indexes activeCountries, so SetupOptions must have filled that
			// list first.
			AvatarManager.Instance.SetCountryBadge((int)activeCountries[_countryDropdown.value], _countryImage);
		}

        _tierSelect.ClearOptions();
        _country = activeCountries[_countryDropdown.value];
        int leagueCount = CompetitionManager.GetLeagueCountForCountry(_country);
		List<string> options = new List<string>();
        // Options are league IDs for tiers 1 to leagueCount, so option i is tier i + 1.
        for (int i = 0; i < leagueCount; ++i)
        {
            options.Add(CompetitionManager.GetLeagueID(_country, i + 1));
        }
        _tierSelect.AddOptions(options);

        if (resetTier)
            _tierSelect.value = 0;

        NeedsUpdate();
    }

    public void NeedsUpdate()
    {
        _needsUpdate = true;
    }

    private void LateUpdate()
    {
        // Deferring to LateUpdate collapses several dropdown changes in one frame into a single
        // rebuild.
        if (_needsUpdate)
        {
            PopulateList();
            _needsUpdate = false;
        }
    }   

    private void PopulateList()
    {
		_tier = _tierSelect.value + 1;
		// The tier is the dropdown index plus 1; the stat is the dropdown index cast to StatType.
		_sortType = (StatType)_statSelect.value;
        List<Club> clubs = DataManager.Instance.Clubs.FindAll(c => c.Country == _country && c.GetTier(false) == _tier); //This assumes that both top and bottom tier are at the same level and would need changing at some point.
        List<Player> players = new List<Player>();

		for ( int i = 0; i < clubs.Count; ++i )
		{
			players.AddRange(clubs[i]._squadController.GetPlayers());
		}

        // Each comparer compares p2 with p1, which sorts descending, e.g. goals 5, 3, 1.
        switch (_sortType)
        {
            case PlayerStatsPanel.StatType.Played:
                {
                    players.Sort((p1, p2) =>
                    {
                        return p2.GetSeasonStats()._matchesPlayed.CompareTo(p1.GetSeasonStats()._matchesPlayed);
                    });
                }
                break;
            case PlayerStatsPanel.StatType.Shots:
                {
                    players.Sort((p1, p2) =>
                    {
                        return p2.GetSeasonStats()._shots.CompareTo(p1.GetSeasonStats()._shots);
                    });
                }
                break;
            case PlayerStatsPanel.StatType.Goals:
                {
                    players.Sort((p1, p2) =>
                    {
                        return p2.GetSeasonStats()._goals.CompareTo(p1.GetSeasonStats()._goals);
                    });
                }
                break;
            case PlayerStatsPanel.StatType.GoalsPerGame:
                {
                    players.Sort((p1, p2) =>
                    {
                        return ((float)p2.GetSeasonStats()._goals / (float)p2.GetSeasonStats()._matchesPlayed).CompareTo(((float)p1.GetSeasonStats()._goals / (float)p1.GetSeasonStats()._matchesPlayed));
                    });
                }
                break;
            case PlayerStatsPanel.StatType.Assists:
                {
                    players.Sort((p1, p2) =>
                    {
                        return p2.GetSeasonStats()._assists.CompareTo(p1.GetSeasonStats()._assists);
                    });
                }
                break;
            case PlayerStatsPanel.StatType.PassingAccuracy:
                {
                    players.Sort((p1, p2) =>
                    {
                        return ((float)p2.GetSeasonStats()._successfulPasses / (float)p2.GetSeasonStats()._failedPasses).
                            CompareTo((float)p1.GetSeasonStats()._successfulPasses / (float)p1.GetSeasonStats()._failedPasses);
                    });
                }
                break;
            case PlayerStatsPanel.StatType.Fouls:
                {
                    players.Sort((p1, p2) =>
                    {
                        return p2.GetSeasonStats()._fouls.CompareTo(p1.GetSeasonStats()._fouls);
                    });
                }
                break;
            case PlayerStatsPanel.StatType.StarPlayer:
                {
                    players.Sort((p1, p2) =>
                    {
                        return p2.GetSeasonStats()._starPlayer.CompareTo(p1.GetSeasonStats()._starPlayer);
                    });
                }
                break;
        }

		// Shows at most 20 entries; existing list items are reused by index, and a new entry is
		// instantiated only when the list has fewer items than needed.
		for ( int i = 0; i < 20 && i < players.Count; ++i )
		{
			if(i >= _playerList.Count())
			{
				PlayerStatsEntry entry = Instantiate( _entryPrefab );
				entry.SetPlayer( players[i] );
				_playerList.AddItem( entry.gameObject );
			}
			else
			{
				PlayerStatsEntry entry = _playerList.GetItem(i).GetComponent<PlayerStatsEntry>();
				entry.SetPlayer( players[i] );
			}
		}

		// The league for the current country and tier supplies the badge and title.
		League lg = CompetitionManager.GetLeague(_country, _tier);

		if(currentBadge != null)
		{
			currentBadge.SetCompetition(lg._compID);
		}

		if(currentCompetitionText != null)
		{
			currentCompetitionText.text = lg.Name();
		}
    }

	public void OnBack()
	{
		GoToLastPanel();
		// Clearing the flag makes the next manager-driven opening reset the selection to the
		// user's club.
		ClearOnReturnHome();
	}

	/// <summary>
	/// The first six members follow the stat dropdown's order; PassingAccuracy and Fouls come after
	/// them and have no dropdown entry.
	/// </summary>
	public enum StatType
	{
		Played,
		Assists,
		Shots,
		Goals,
		GoalsPerGame,
		StarPlayer,
		PassingAccuracy,
		Fouls
	}
}
