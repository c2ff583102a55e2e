/*
 * Builds and submits a new scout search from three dropdowns. Option lists are filled from
 * localized strings. They are rebuilt on a language change and put back into empty dropdowns when
 * the panel is next brought in by the manager. SearchClicked rejects a position that already has a
 * search. It derives a rating band from the club, scout and manager ratings and registers a
 * transfer or loan PlayerSearchRequest with TransferMarket. It then shows a ticker message saying
 * whether a search slot was free.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoutSearch_Panel : BasePanel
{
	[SerializeField]
	private Dropdown _ageDD;
	[SerializeField]
	private Dropdown _posDD;
	[SerializeField]
	private Dropdown _typeDD;
	[SerializeField]
	private Text _maxSearchText;

	List<string> posOptions;
	List<string> typeOptions;
	List<string> contractOptions;

	public override void Awake()
	{
		SetupOptionsStrings();

		base.Awake();

		SettingsPanel.OnChangeLanguageAction += OnChangeLanguage;
	}

	void OnDestroy()
	{
		SettingsPanel.OnChangeLanguageAction -= OnChangeLanguage;
	}

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);

		if (calledByManager)
		{
			SetupOptions();
		}
	}

	void SetupOptionsStrings()
	{
		// Nine entries, one per searchable position; the selected index is cast straight to
		// PlayingPosition.
		posOptions = new List<string>
		{
			I2.Loc.ScriptLocalization.GKGoalkeepers,
			I2.Loc.ScriptLocalization.CBCentreBacks,
			I2.Loc.ScriptLocalization.FBFullBacks,
            I2.Loc.ScriptLocalization.CDMDefensiveMids,
			I2.Loc.ScriptLocalization.CMCentreMids,
			I2.Loc.ScriptLocalization.WMWideMids,
			I2.Loc.ScriptLocalization.CAMAttackingMids,
			I2.Loc.ScriptLocalization.WFWideForwards,
            I2.Loc.ScriptLocalization.CFCentreForwards
		};

		typeOptions = new List<string>
		{
            I2.Loc.ScriptLocalization.Any,
			I2.Loc.ScriptLocalization.EstablishedPlayers,
			I2.Loc.ScriptLocalization.EstablishedPlayersOlder,
			I2.Loc.ScriptLocalization.PotentialPlayers
		};

		contractOptions = new List<string>
		{
			I2.Loc.ScriptLocalization.Transfer,
			I2.Loc.ScriptLocalization.Loan
		};
	}

	/// <summary>
	/// Cleared dropdowns count as empty, so the next SetupOptions refills them with the freshly
	/// localized strings.
	/// </summary>
	void OnChangeLanguage()
	{
		SetupOptionsStrings();

		if (_ageDD != null && _ageDD.options.Count > 0)
		{
			_ageDD.ClearOptions();
		}

		if (_posDD != null && _posDD.options.Count > 0)
		{
			_posDD.ClearOptions();
		}

		if (_typeDD != null && _typeDD.options.Count > 0)
		{
			_typeDD.ClearOptions();
		}
	}

	void SetupOptions()
	{
		// Only empty dropdowns are filled, so the player's previous selections persist between
		// openings.
		if (_ageDD.options.Count == 0)
		{
			_ageDD.ClearOptions();
			_ageDD.AddOptions(typeOptions);
		}

		if (_posDD.options.Count == 0)
		{
			_posDD.ClearOptions();
			_posDD.AddOptions(posOptions);
		}

		if (_typeDD.options.Count == 0)
		{
			_typeDD.ClearOptions();
			_typeDD.AddOptions(contractOptions);
		}
	}

	public void SearchClicked()
	{
		Club myClub = GameController.Instance.GetMyClub();

		// The warning uses the scout's avatar, so the club must have a scout.
		if (TransferMarket.DoesScoutSearchAlreadyExist((PlayingPosition)_posDD.value))
		{
			PanelManager.Instance.ShowWarning(I2.Loc.ScriptLocalization.SearchAlreadyActive, I2.Loc.ScriptLocalization.AlreadySearchingForPlayersChangeCriteria,
				GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Scout)._avatarID);
			return;
		}

		// Read before AddScoutSearch, so it reflects whether a slot was free before this search
		// took one.
		bool haveSearch = (TransferMarket.GetRemainingScoutSearches() > 0);

		// Example: club 70, scout 60, manager 65 averages 65; +6 gives 71; the clamp to [67, 75]
		// keeps 71.
		float averageSquadRating = (myClub.GetClubRating() + myClub._staffController.GetStaffMember(StaffType.Scout).Rating + myClub._staffController.GetStaffMember(StaffType.Manager).Rating) / 3f;

		int averageIndex = (int)averageSquadRating + 6;

		averageIndex = (int)Mathf.Clamp((float)averageIndex, (float)(myClub.GetClubRating() - 3), (float)(myClub.GetClubRating() + 5));
		// Example: club 85, scout 80, manager 90 averages 85; +6 is 91, clamped to 90, then raised
		// to 105 by this step.
		if (averageIndex > 80)
		{
			averageIndex += 15;
		}

		// Permanent transfer
		if (_typeDD.value == 0)
		{
			// The age dropdown index is passed as a PlayingPosition; SearchDisplay reads that
			// field back to pick its age label. With index 71 this passes 64 and 73, plus double
			// the remaining transfer budget.
			TransferMarket.AddScoutSearch(new PlayerSearchRequest(GameController.Instance.GetMyClub(), (PlayingPosition)_posDD.value, (PlayingPosition)_ageDD.value, TransferPrio.FirstString, Mathf.Min((averageIndex - 7), 80), averageIndex + 2,
				(myClub._financeController.GetRemainingTransferBudget(true) * 2)));
		}
		// Loan
		else
		{
			// The loan limit is the smaller of the remaining wage budget and 2.5 times the average
			// player wage.
			var wageBud = Mathf.Min(myClub._financeController.GetRemainingWageBudget(true),
				(int)(myClub._financeController.GetAveragePlayerWageBill() * 2.5f));

			TransferMarket.AddScoutSearch(new PlayerSearchRequest(GameController.Instance.GetMyClub(), (PlayingPosition)_posDD.value, (PlayingPosition)_ageDD.value, TransferPrio.Reserve, Mathf.Min((averageIndex - 5), 80), averageIndex + 4,
				wageBud));
		}
		Dismiss();

		if (haveSearch)
		{
            // Both ticker messages carry the position index and the base price of the scout
            // speed-up purchase.
            PanelManager.Instance.ShowTickerTapeMessage(myClub.GetStaffMember(StaffType.Scout), TickerTapeEntry.TickerTapePanelType.ScoutSearchStart, I2.Loc.ScriptLocalization.NormalSearch, I2.Loc.ScriptLocalization.QuickSearch, 0, _posDD.value, StoreManager.GetBasePrice(StoreManager.PurchaseID.SpeedUpScout));
		}
		else
		{
            PanelManager.Instance.ShowTickerTapeMessage(myClub.GetStaffMember(StaffType.Scout), TickerTapeEntry.TickerTapePanelType.ScoutSearchTooBusy, I2.Loc.ScriptLocalization.CancelSearch, I2.Loc.ScriptLocalization.QuickSearch, 0, _posDD.value, StoreManager.GetBasePrice(StoreManager.PurchaseID.SpeedUpScout));
		}
	}
}
