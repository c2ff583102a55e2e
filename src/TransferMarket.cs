/*
 * Keeps the whole transfer market as static state and moves it forward one game day at a time. The
 * state covers transfer-listed players, per-position search requests from clubs, the user's scout
 * searches, pending offers per player, the user's own bid records, a shortlist and two transfer
 * histories. TransferWindowUpdate and OutOfTransferWindowUpdate step a counter s_searchDay through
 * a five-day cycle. On working days, club requests become offers through MakeOffer or direct
 * loans, and on day five ProcessOffers settles pending offers by hiring a winner and then clears
 * the offer table. Save writes everything into one JSON file through TransferSaveData, and Load
 * copies it back and relinks clubs and players from the stored IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using I2.Loc;
using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;


//Stores and manages player transfers - bids, contracts, searches

public static class TransferMarket
{
	/// <summary>
	/// Serialisable snapshot of the static fields. Save fills each member from its static and Load
	/// copies each one back, so any new persistent state needs a member here and a line in both
	/// methods.
	/// </summary>
	public class TransferSaveData
	{
		public Dictionary<PlayingPosition, List<PlayerSearchRequest>> _searchRequests;
		/// <summary>
		/// Mirrors s_activeOffers; Load rebuilds offeree, _club and _linkedRequest on each entry
		/// from the stored key and IDs.
		/// </summary>
		public Dictionary<int, PlayerOfferList> _activeOffers; //List of offers for each player
		public Dictionary<int, PlayerBidDetails> _openPlayerBids;
		public int IDIter;
		public int searchDay;
		public Dictionary<PlayingPosition, PlayerSearchRequest> _scoutSearches;

		/// <summary>
		/// Carries _prevManagerRequests, the manager and U23 recommendation history, not the
		/// per-position club searches held in _searchRequests.
		/// </summary>
		public List<SearchRequest> searchRequests = new List<SearchRequest>();
		public List<TransferHistory> transferHistory = new List<TransferHistory>();
		public List<TransferHistory> globalTransferHistory = new List<TransferHistory>();
		/// <summary>
		/// Load assigns this and the two history lists with no null fallback, so a save that lacks
		/// them leaves the statics null.
		/// </summary>
		public Dictionary<int, ShortlistInfo>  playerShortlist = new Dictionary<int, ShortlistInfo>();
	}

	/// <summary>
	/// One candidate bid gathered by FindImmediateBuyersForPlayer; the list is sorted on fullOffer
	/// and only the top three become mails.
	/// </summary>
	public class ImmediateOffer
	{
		public ImmediateOffer(Club fromClub, int amount, int wage)
		{
			club = fromClub;
			fullOffer = amount;
			wageOffer = wage;
		}

		public Club club;
		public int fullOffer;
		public int wageOffer;
	}
	
	/// <summary>
	/// Once offersMadeToday reaches this, HasReachedMaxDailyOffers is true and NeedToAdvanceNow
	/// starts checking whether the day can auto-advance.
	/// </summary>
	private const int maxDailyOffers = 4;

	/// <summary>
	/// Load rebuilds this from each player's IsTransferListed flag rather than from the save file,
	/// and ListPlayer refuses duplicates.
	/// </summary>
	public static List<Player> s_transferList = new List<Player>();
	/// <summary>
	/// GetNextRequestID returns the current value and then increments it, so the first ID handed
	/// out after HardReset or WipeSearches is 0.
	/// </summary>
	public static int s_IDIter = 0; //For generating individual player IDs
	/// <summary>
	/// Both update methods increment this before acting on it, so the logic sees values 1 to 5, and
	/// day 5 sets it back to 0.
	/// </summary>
	private static int s_searchDay = 0;

	/// <summary>
	/// A request can move to another key through SwapToBackupSearch. Each request is also its
	/// club's active search (IsActiveRequest, SetActiveSearch), so adding and removing must keep
	/// both sides in step.
	/// </summary>
	public static Dictionary<PlayingPosition, List<PlayerSearchRequest>> s_searchRequests = new Dictionary<PlayingPosition, List<PlayerSearchRequest>>(); //The total pool of actions in progress
	/// <summary>
	/// Keyed by player _pID; MakeOffer creates the entry on the first offer and appends to it after
	/// that. ClearActiveOffers empties it after each ProcessOffers, apart from entries for players
	/// still at our club.
	/// </summary>
	private static Dictionary<int, PlayerOfferList> s_activeOffers = new Dictionary<int, PlayerOfferList>(); //List of offers for each player
	/// <summary>
	/// Records for the user's own bids, keyed by _pID. State none means no live bid, but the record
	/// and its numBids count can stay in place.
	/// </summary>
	private static Dictionary<int, PlayerBidDetails> openPlayerBids = new Dictionary<int, PlayerBidDetails>();
	/// <summary>
	/// At most one scout search per position; AddScoutSearch refuses a second one for the same key.
	/// </summary>
	public static Dictionary<PlayingPosition, PlayerSearchRequest> s_scoutSearches = new Dictionary<PlayingPosition, PlayerSearchRequest>();

	private static int offersMadeToday = 0;
	/// <summary>
	/// Every manager and U23 recommendation is appended here and never removed outside the reset
	/// methods. It is used to avoid repeating a recommendation and to look up recent priorities.
	/// </summary>
	private static List<SearchRequest> _prevManagerRequests = new List<SearchRequest>();

	/// <summary>
	/// A playerID of -1 marks "no request", and IsManagerReqActive tests playerID &gt;= 0.
	/// </summary>
	private static SearchRequest _currentManagerRequest = new SearchRequest();
	/// <summary>
	/// Set to 5 by SetManagerRequest. TransferWindowUpdate counts it down only on the days it runs
	/// its search step, and reaching 0 clears the request with a morale change.
	/// </summary>
	private static int _manReqDeadline = 0; //Will drop manager request if doesn't find in a week

	/// <summary>
	/// Transfers involving our club, added through AddToTransferHistory; the this-season and
	/// this-window checks read it by date.
	/// </summary>
	private static List<TransferHistory>	transferHistory = new List<TransferHistory>();
	/// <summary>
	/// UpdateGlobalTransferHistory prunes entries older than seven days, so this only covers recent
	/// moves.
	/// </summary>
	private static List<TransferHistory> 	globalTransferHistory = new List<TransferHistory>();
	/// <summary>
	/// Keyed by player _pID; AddShortlistedPlayer keeps the first entry, so a later add does not
	/// change who listed the player or when.
	/// </summary>
	private static Dictionary<int, ShortlistInfo>  playerShortlist = new Dictionary<int, ShortlistInfo>();

	/// <summary>
	/// Raised only after AddScoutSearch has stored a new search, not when a duplicate is refused.
	/// </summary>
	public static System.Action OnScoutSearchCreated;

	/// <summary>
	/// Set at the end of Load(); none of the reset methods clears it.
	/// </summary>
	public static bool loadComplete = false;

	/// <summary>
	/// Light reset: only the cycle counter and the manager request history are dropped. Searches,
	/// offers, bids, shortlist and histories remain, and HardReset is the full wipe.
	/// </summary>
	public static void Reset()
	{
		s_searchDay = 0;

		_prevManagerRequests.Clear();

	}

	/// <summary>
	/// Returns every collection and counter to empty or zero, but leaves loadComplete and
	/// OnScoutSearchCreated as they are. The null checks cover fields Load may have set to null
	/// from save data.
	/// </summary>
	public static void HardReset()
	{
		if (s_transferList != null)
		{
			s_transferList.Clear();
		}

		s_IDIter = 0;
		s_searchDay = 0;
		if(s_searchRequests != null)
		{
			s_searchRequests.Clear();
		}

		if(s_activeOffers != null)
		{
			s_activeOffers.Clear();
		}
		if(openPlayerBids != null)
		{
			openPlayerBids.Clear();
		}
		if(s_scoutSearches != null)
		{
			s_scoutSearches.Clear();
		}
		offersMadeToday = 0;
		if(_prevManagerRequests != null)
		{
			_prevManagerRequests.Clear();
		}
		if(_currentManagerRequest != null)
		{
			// The object is kept and only marked with -1, which IsManagerReqActive reads as
			// inactive.
			_currentManagerRequest.playerID = -1;
		}
		_manReqDeadline = 0;

		if(transferHistory != null)
		{
			transferHistory.Clear();
		}

		if(globalTransferHistory != null)
		{
			globalTransferHistory.Clear();
		}

		if(playerShortlist != null)
		{
			playerShortlist.Clear();
		}
	}

	/// <summary>
	/// Sets each search's elapsed counter to the full duration. UpdateScoutSearches increments
	/// before comparing with &gt; GetSearchDuration(), so every search resolves on its next step.
	/// Example: duration 5, counter set to 5, next step makes 6 &gt; 5.
	/// </summary>
	public static void ExpediteScoutSearches()
	{
		foreach(KeyValuePair<PlayingPosition,PlayerSearchRequest> kp in s_scoutSearches)
		{
			if(kp.Value != null)
			{
				kp.Value._searchDuration = GetSearchDuration();
			}
		}
	}

	/// <summary>
	/// Looks only at history entries tagged U23Squad, so FindU23PlayerToRecommend can skip players
	/// it has already suggested.
	/// </summary>
	public static bool WasU23ManagerRequest(int playerID)
	{
		for(int i = 0; i < _prevManagerRequests.Count; i++)
		{
			if (_prevManagerRequests[i] != null && _prevManagerRequests[i].priority == TransferPrio.U23Squad && _prevManagerRequests[i].playerID == playerID)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True when the player is the current request, or matches one of the two newest non-U23
	/// history entries. The scan runs newest first, and numFound counts non-matching non-U23
	/// entries, giving up at the second. Example: history A(FirstString), B(U23), C(Reserve),
	/// asking for A: C misses (count 1), B is skipped, A matches, so the result is true with
	/// FirstString. On false, priority is left at FirstString.
	/// </summary>
	public static bool WasPlayerRecentManagerRequest(int playerID, out TransferPrio priority)
	{
		priority = TransferPrio.FirstString;

		if (_currentManagerRequest.playerID == playerID)
		{
			priority = _currentManagerRequest.priority;
			return true;
		}

		int numFound = 0;

		for (int i = _prevManagerRequests.Count-1; i >= 0; i--)
		{
			if (_prevManagerRequests[i].priority != TransferPrio.U23Squad)
			{
				if (_prevManagerRequests[i].playerID == playerID)
				{
					priority = _prevManagerRequests[i].priority;
					return true;
				}
				else
				{
					numFound++;
					if (numFound == 2)
					{
						return false;
					}
				}
			}
		}

		return false;
		
	}

	//Is there an exisiting transfer search being made on behalf of a manager

	public static bool IsManagerReqActive()
	{
		// A null request is replaced so later code can read playerID without a null check; a fresh
		// request counts as inactive here.
		if (_currentManagerRequest == null)
		{
			_currentManagerRequest = new SearchRequest();
			return false;
		}

		return (_currentManagerRequest.playerID >= 0);
	}

	/// <summary>
	/// The new object is both the current request and the newest history entry, so the two share
	/// one instance. Only the four priorities in the switch send a mail. The target is shortlisted
	/// under Manager, which UpdateShortListedPlayers expires after fourteen days.
	/// </summary>
	public static void SetManagerRequest(Player target, TransferPrio status)
	{
		_currentManagerRequest = new SearchRequest();
		_currentManagerRequest.playerID = target._pID;
		_currentManagerRequest.priority = status;

		_prevManagerRequests.Add(_currentManagerRequest);

		// Five countdown steps; TransferWindowUpdate takes one step only on its working days (2
		// and 4), so this spans about two and a half cycles.
		_manReqDeadline = 5;
		
		switch(status)
		{
			case TransferPrio.FirstString:
				MailManager.AddMail(Mail.MailType.ManagerSigningReq1stString, GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager).Name, 5, 0, -1, target);
				break;
			case TransferPrio.FirstStringUpgrade:
				MailManager.AddMail(Mail.MailType.ManagerSigningReq1stStringUpgrade, GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager).Name, 5, 0, -1, target);
				break;
			case TransferPrio.Reserve:
				MailManager.AddMail(Mail.MailType.ManagerSigningReqReserve, GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager).Name, 5, 0, -1, target);
				break;
			case TransferPrio.ReserveUpgrade:
				MailManager.AddMail(Mail.MailType.ManagerSigningReqReserveUpgrade, GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager).Name, 5, 0, -1, target);
				break;
		}

		_currentManagerRequest.playerID = target._pID;
		_currentManagerRequest.priority = status;
		AddShortlistedPlayer(target, StaffType.Manager);
	}

	//Clears a manager request because the player has been signed/the target player signed for someone else/Manager has lost interest
	public static void ClearManagerRequest(bool adjustMorale)
	{
		// With no user club the request stays active and the deadline is untouched.
		if(GameController.Instance.GetMyClub() == null)
		{
			return;
		}

		if (adjustMorale)
		{
			//Small morale boost if we get a 1st team player, penalty if we don't
			if(GameController.Instance.GetMyClub()._squadController.GetPlayers().FirstOrDefault((Player p) => { return p._pID == _currentManagerRequest.playerID; }) != null)
			{
				GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager).AdjustMorale(0.25f);
			}
			else
			{
				GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager).AdjustMorale(-0.25f);
			}
		}

		_currentManagerRequest.playerID = -1;
		_manReqDeadline = 0;
	}

	/// <summary>
	/// Returns the number of search steps a scout search waits, from the gap between club and scout
	/// ratings. The cast applies to the difference, and the integer halving truncates toward zero.
	/// Example: club 70, scout 60 gives 5 + 10/2 = 10; scout 75 gives 5 + (-5/2) = 3; scout 80
	/// gives 0, raised to 1.
	/// </summary>
	public static int GetSearchDuration()
	{
		Club club = GameController.Instance.GetMyClub();
		Staff scout = club.GetStaffMember(StaffType.Scout);

		int duration = 5 + (int)(club.GetClubRating() - scout.Rating) / 2;
		if (duration < 1)
		{
			duration = 1;
		}

		return duration;
	}

	public static void ClearScoutSearches()
	{
		s_scoutSearches.Clear();
	}

	public static void CancelScoutSearch(PlayingPosition position)
	{
		if (s_scoutSearches.ContainsKey(position))
		{
			s_scoutSearches.Remove(position);
		}
	}

	/// <summary>
	/// Adds duration minus one to the elapsed counter, so the search resolves within about one more
	/// step. Example: duration 6, elapsed 2 becomes 7, then 8 &gt; 6 on the next step.
	/// </summary>
	public static void OptimizeScoutSearch(PlayingPosition position)
	{
		if (s_scoutSearches.ContainsKey(position))
		{
			Debug.Log("Search optimized");
			s_scoutSearches[position]._searchDuration += GetSearchDuration() - 1;
		}
	}

	public static bool DoesScoutSearchAlreadyExist(PlayingPosition position)
	{
		if (s_scoutSearches.ContainsKey(position))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// A second search for the same position shows a warning from the scout and keeps the existing
	/// search unchanged.
	/// </summary>
	public static void AddScoutSearch(PlayerSearchRequest request)
	{
		if (DoesScoutSearchAlreadyExist(request._position))
		{
			PanelManager.Instance.ShowWarning(I2.Loc.ScriptLocalization.SearchAlreadyActive, I2.Loc.ScriptLocalization.AlreadySearchingForPlayersChangeCriteria, GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Scout)._avatarID);
			return;
		}

		s_scoutSearches.Add(request._position, request);

		if (OnScoutSearchCreated != null)
		{
			OnScoutSearchCreated();
		}
	}

	public static int GetActiveScoutSearchCount()
	{
		return s_scoutSearches.Count;
	}
	
	/// <summary>
	/// Integer division of the scout rating by 30: rating 65 allows 2 searches, below 30 allows
	/// none, and no club or no scout also gives 0.
	/// </summary>
	public static int GetMaxScoutSearches()
	{
		if(GameController.Instance.GetMyClub() == null)
		{
			return 0;
		}
		Staff scout = GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Scout);
		if (scout != null)
		{
			return scout.Rating / 30;
		}
		return 0;
	}

	/// <summary>
	/// Can go negative if the scout's rating falls after searches have been started.
	/// </summary>
	public static int GetRemainingScoutSearches()
	{
		return GetMaxScoutSearches() - GetActiveScoutSearchCount();
	}

	//Bids

	public static void PlayerTransferBidMade(Player player, int fee, bool accepted, bool newBid)
	{
		if(!openPlayerBids.ContainsKey((int)player._pID))
		{
			openPlayerBids.Add((int)player._pID, new PlayerBidDetails());
			openPlayerBids[(int)player._pID].numBids = 1;
		}
		else if(newBid)
		{
			openPlayerBids[(int)player._pID].numBids++;
		}
		if(accepted)
		{
			openPlayerBids[(int)player._pID].state = PlayerBidState.feeAccepted;
		}
		else
		{
			openPlayerBids[(int)player._pID].state = PlayerBidState.none;
		}
		openPlayerBids[(int)player._pID].timeStamp = DateManager.GetDate();
		openPlayerBids[(int)player._pID].fee = fee;
	}

	/// <summary>
	/// Only acts on an existing record; it sets numBids to 3 so GetNumPlayerBids reports 3 from
	/// then on.
	/// </summary>
	public static void StopPlayerTransferBidsThisWindow(Player player)
	{
		if(openPlayerBids.ContainsKey((int)player._pID))
		{
			openPlayerBids[(int)player._pID].numBids = 3;
		}
	}

	public static void ResetDailyOffers()
	{
		offersMadeToday = 0;
	}

	public static void PlayerOrStaffOfferMade()
	{
		offersMadeToday++;
	}

	//return true if we have reached limit of MESSAGES TO SEND AND no important messages in inbox and not currently in a game window
	public static bool NeedToAdvanceNow()
	{
		//We've got 4 messages already or more, so if we're not in a game window we will auto-advance
		if(offersMadeToday >= maxDailyOffers)
		{
			bool canAdvance = true;
			//check for important messages - bids or incoming loans
			if(MailManager.GetMail(false).FirstOrDefault(m => m._requiresAction == -1 || m._requiresAction == 0) != null)
			{
				canAdvance = false;
			}
			else
			{
				//Don't auto-advance day if we have a game to play tomorrow, or if there are any of our games that should have been played today
				DateTime date = DateManager.GetDate();
				if(date.Month > 7 || date.Month < 6)
				{
					List<Fixture> todaysFixtures = FixtureManager.GetFixturesForDate(date);
					if(todaysFixtures.Count > 0)
					{
						for(int i = 0; i < todaysFixtures.Count; i++)
						{
							if(!todaysFixtures[i]._played && todaysFixtures[i]._homeTeam != null && todaysFixtures[i]._awayTeam != null)
							{
								if(todaysFixtures[i]._homeTeam == GameController.Instance.GetMyClub() || todaysFixtures[i]._awayTeam == GameController.Instance.GetMyClub())
								{
									canAdvance = false;
									break;
								}
							}
						}
					}
				}
			}
			return canAdvance;
		}

		return false;
	}

	public static bool HasReachedMaxDailyOffers()
	{
		return (offersMadeToday >= maxDailyOffers);
	}

	/// <summary>
	/// Handles a wage proposal for the user's bid. A new record starts at numBids 0, so a wage-only
	/// approach counts as the first bid. From state none it counts a bid, zeroes the fee and moves
	/// to wagesProposed, unless the proposal was rejected outright. From feeAccepted it only
	/// changes the state, keeping fee and count; in state wagesProposed nothing changes.
	/// </summary>
	public static void PlayerWagesProposed(Player player, bool rejectedOutright)
	{
		if(!openPlayerBids.ContainsKey((int)player._pID))
		{
			openPlayerBids.Add((int)player._pID, new PlayerBidDetails());
			openPlayerBids[(int)player._pID].state = PlayerBidState.none;
			openPlayerBids[(int)player._pID].numBids = 0;
		}
		if(openPlayerBids[(int)player._pID].state == PlayerBidState.none)
		{
			openPlayerBids[(int)player._pID].timeStamp = DateManager.GetDate();
			openPlayerBids[(int)player._pID].fee = 0;
			openPlayerBids[(int)player._pID].numBids++;
			if(rejectedOutright)
			{
				openPlayerBids[(int)player._pID].state = PlayerBidState.none;
			}
			else
			{
				openPlayerBids[(int)player._pID].state = PlayerBidState.wagesProposed;
			}
		}
		else if(openPlayerBids[(int)player._pID].state == PlayerBidState.feeAccepted)
		{
			openPlayerBids[(int)player._pID].state = PlayerBidState.wagesProposed;
		}
	}

	/// <summary>
	/// Acts only on wagesProposed. It steps back to feeAccepted so wages can be proposed again, or
	/// to none when the player no longer has a club.
	/// </summary>
	public static void PlayerWagesRejected(Player player)
	{
		if(openPlayerBids.ContainsKey((int)player._pID) && openPlayerBids[(int)player._pID].state == PlayerBidState.wagesProposed)
		{
			if (player.GetClub() == null)
			{	//player has been removed from club or retired
				openPlayerBids[(int)player._pID].state = PlayerBidState.none;
			}
			else
			{
				openPlayerBids[(int)player._pID].state = PlayerBidState.feeAccepted;
			}
		}
	}
	
	public static int GetNumPlayerBids(Player player)
	{
		if(openPlayerBids.ContainsKey((int)player._pID))
		{
			return openPlayerBids[(int)player._pID].numBids;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// An accepted fee stays "accepted" while wages are being negotiated, so both states count.
	/// </summary>
	public static bool HasHadBidAccepted(Player player)
	{
		if(openPlayerBids.ContainsKey((int)player._pID))
		{
			if(openPlayerBids[(int)player._pID].state == PlayerBidState.feeAccepted || openPlayerBids[(int)player._pID].state == PlayerBidState.wagesProposed)
			{
				return true;
			}
		}
		return false;
	}
	
	public static int GetLastPlayerBidAmount(Player player)
	{
		if(openPlayerBids.ContainsKey((int)player._pID))
		{
			return openPlayerBids[(int)player._pID].fee;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Sets the state to none but keeps the record and its numBids. For players outside our club
	/// there is a 59% chance (Range gives 0 to 99, so 41 values pass &gt; 40) of a manager reaction
	/// when the player was a recent manager request. FirstString priorities give the annoyed
	/// message, other priorities the disappointed one. InformMyClubIfNeeded also calls this when
	/// the user is outbid.
	/// </summary>
	public static void ClearPlayerBid(Player player)
	{
		if(openPlayerBids.ContainsKey((int)player._pID))
		{
			openPlayerBids[(int)player._pID].state = PlayerBidState.none;

			//Player turned down transfer, annoy manager in certain situations
			if (player.GetClub() != GameController.Instance.GetMyClub() && UnityEngine.Random.Range(0, 100) > 40)
			{
				TransferPrio priority;
				if (WasPlayerRecentManagerRequest(player._pID, out priority))
				{
					Staff manager = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);

					if (priority == TransferPrio.FirstString || priority == TransferPrio.FirstStringUpgrade)
					{
						PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerUnhappyNoSigning, null, ScriptLocalization.ButtonOkay, 1, (int)player._pID); //annoyed
					}
					else
					{
						PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerDisapointedNoSigning, null, ScriptLocalization.ButtonOkay, 1, (int)player._pID); //disappointed
					}
				}
			}
		}
	}
	
	public static bool IsPlayerBidOpen(Player player, out PlayerBidState bidState)
	{
		bidState = PlayerBidState.none;

		if(openPlayerBids.ContainsKey((int)player._pID) && openPlayerBids[(int)player._pID].state != PlayerBidState.none)
		{
			bidState = openPlayerBids[(int)player._pID].state;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Records in state none are dropped outright. Live bids are dropped only once the player is
	/// found with a club. The keys are copied first because removing from a Dictionary while
	/// enumerating it throws.
	/// </summary>
	public static void ClearPlayerBids()
	{
		List<int> bidIDs = new List<int>(openPlayerBids.Keys);
		foreach (int key in bidIDs)
		{
			if (openPlayerBids[key].state != PlayerBidState.none)
			{
				//Open bids are only wiped once the player has joined a club
				Player foundPlayer = DataManager.Instance.Players.Find(p => { return (int)p._pID == key; });
				if(foundPlayer != null && foundPlayer.GetClub() != null)
				{
					//Just remove from dictionary, don't pop up message
					openPlayerBids.Remove(key);
				}
			}
			else
			{
				openPlayerBids.Remove(key);
			}

		}
	}

	/// <summary>
	/// Ages live bids. A bid older than three whole days with no pending offer in s_activeOffers is
	/// settled: if the player joined our club the record is dropped silently. If the player joined
	/// another club, the board mails a failure, interest mails for the player are cleared, the
	/// record goes, and the manager may react as in ClearPlayerBid. A player with no club keeps the
	/// record.
	/// </summary>
	public static void UpdatePlayerBids()
	{
		Club ourClub = GameController.Instance.GetMyClub();
		List<int> bidIDs = new List<int>(openPlayerBids.Keys);
		foreach (int key in bidIDs)
		{
			if(openPlayerBids[key].state != PlayerBidState.none)
			{
				if((DateManager.GetDate() - openPlayerBids[key].timeStamp).Days > 3)
				{
					Player foundPlayer = DataManager.Instance.Players.Find(p => { return (int)p._pID == key; });
					if(!HasOfferBeenMadeForPlayer(foundPlayer))
					{
						if(foundPlayer.GetClub() == ourClub)
						{
							openPlayerBids.Remove(key);
						}
						else if(foundPlayer.GetClub() != null)
						{
							string handleAddress = Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board);
							MailManager.AddMail(Mail.MailType.YourTransferFailed, handleAddress, 7, 0, -2, foundPlayer, null, null, 0);
							MailManager.ClearMailForPlayer(Mail.MailType.ContractOfferInterested, foundPlayer);
							openPlayerBids.Remove(key);

							//Player joined another club, annoy manager in certain situations
							if (UnityEngine.Random.Range(0, 100) > 40)
							{
								TransferPrio priority;
								if (WasPlayerRecentManagerRequest(key, out priority))
								{
									Staff manager = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);

									if (priority == TransferPrio.FirstString || priority == TransferPrio.FirstStringUpgrade)
									{
										PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerUnhappyNoSigning, null, ScriptLocalization.ButtonOkay, 0, key); //annoyed
									}
									else
									{
										PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerDisapointedNoSigning, null, ScriptLocalization.ButtonOkay, 0, key); //disappointed
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Every check below has to pass. Our own players are excluded only when a user club exists.
	/// The name test is a case-sensitive substring match. Rating and age bounds are inclusive and
	/// skipped at their 0 and 100 defaults. PlayingPosition.None and PlayStyle.max mean "any".
	/// </summary>
	public static List<Player> FilterPlayers(List<Player> availablePlayers, PlayerFilter filter)
	{
		if(availablePlayers == null)
		{
			return null;
		}
		
		return availablePlayers.FindAll(p =>
		{
			//Skip our own players
			if (p.GetClub() == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
			{
				return false;
			}
			//Name check
			if(!string.IsNullOrEmpty(filter._name))
			{
				if(!p.PlayerName.Contains(filter._name))
				{
					return false;
				}
			}
			//Only show players who would consider joining us
			if(filter._interested)
			{
				// With _interested set, Free and Listed need attraction to our club and Loanable
				// needs loanability to our club. Any other status accepts a player who meets
				// either condition.
				switch(filter._status)
				{
					case PlayerFilterStatus.Free:
					case PlayerFilterStatus.Listed:
						if(!p.IsPlayerAttractedToClub(GameController.Instance.GetMyClub()))
						{
							return false;
						}
						break;
					case PlayerFilterStatus.Loanable:
						if(!p.IsPlayerLoanableByClub(GameController.Instance.GetMyClub()))
						{
							return false;
						}
						break;
					default:
						if(!p.IsPlayerAttractedToClub(GameController.Instance.GetMyClub()))
						{
							if(!p.IsPlayerLoanableByClub(GameController.Instance.GetMyClub()))
							{
								return false;
							}
						}
						break;
				}
			}
			else if(filter._status == PlayerFilterStatus.Loanable)
			{
				if(!p.IsPlayerLoanable())
				{
					return false;
				}
			}
			//Shortlist check
			if(!filter.transferWindowNotShortlist)
			{
				if(filter.shortlistedBy != -1)
				{
					// Unlisted players report StaffType.Max from GetShortlistedBy, so any specific
					// shortlistedBy value excludes them.
					if(filter.shortlistedBy != (int)GetShortlistedBy(p))
					{
						return false;
					}
				}
			}
			//Overall Rating check
			if(filter._minRating > 0 || filter._maxRating < 100)
			{
				float playerRating = p.GetRoundedOverallRating();
				if(playerRating < filter._minRating || playerRating > filter._maxRating)
				{
					return false;
				}
			}
			//Age check
			if(filter._minAge > 0 || filter._maxAge < 100)
			{
				int playerAge = p.GetAge();
				if(playerAge < filter._minAge || playerAge > filter._maxAge)
				{
					return false;
				}
			}
			//Position check
			if(filter._playingPosition != PlayingPosition.None)
			{
				if(p.Position != filter._playingPosition)
				{
					return false;
				}
			}
			//Playing style check
			if(filter._playStyle != PlayStyle.max)
			{
				if(p.PreferredPlaystyle != (int)filter._playStyle)
				{
					return false;
				}
			}
			
			return true;
		} );
	}
	
	/// <summary>
	/// A null filter returns the ClubID 159 players plus the transfer list without filtering.
	/// Otherwise the status picks the pool: All takes both, Free only the first, Listed and
	/// Loanable the transfer list. A status outside the switch leaves the pool null, and
	/// FilterPlayers then returns null. FindAll returns a new list, so callers never get
	/// s_transferList itself.
	/// </summary>
	public static List<Player> GetAvailablePlayers(PlayerFilter filter)
	{
		if(filter == null)
		{
			List<Player> players = DataManager.Instance.Players.FindAll(p => { return p.ClubID == 159; });
			players.AddRange(s_transferList);
			return players;
		}
		List<Player> player_list = null;
		
		switch(filter._status)
		{
			case PlayerFilterStatus.All:
				player_list = DataManager.Instance.Players.FindAll(p => { return p.ClubID == 159; });
				player_list.AddRange(s_transferList);
				break;
			case PlayerFilterStatus.Free:
				player_list = DataManager.Instance.Players.FindAll(p => { return p.ClubID == 159; });
				break;
			case PlayerFilterStatus.Listed:
			case PlayerFilterStatus.Loanable:
				player_list = s_transferList;
				break;
		}

		return FilterPlayers(player_list, filter);
	}
	
	public static void ListPlayer(Player player)
	{
		if (s_transferList.Contains(player))
		{
			Debug.LogError("Player already listed");
			return;
		}

		s_transferList.Add(player);
	}

	public static int GetNextRequestID()
	{
		return s_IDIter++;
	}

	/// <summary>
	/// Files the request under its current _position, creating that list on first use. The request
	/// is expected to be its club's active search, and an error is logged when it is not.
	/// </summary>
	public static void AddSearchRequest(PlayerSearchRequest request)
	{
		if(request == null || request._requestee == null )
		{
			Debug.Log("Null request");
		}
		if(!request._requestee._squadController.IsActiveRequest(request))
		{
			Debug.LogError("Additional club search created");
		}

		if (!s_searchRequests.ContainsKey(request._position))
		{
			s_searchRequests.Add(request._position, new List<PlayerSearchRequest>());
		}

		s_searchRequests[request._position].Add(request);

	}

	/// <summary>
	/// Takes the request out of its position list and clears the owning club's active search when
	/// it matches. A null request does nothing, which covers offers with no _linkedRequest.
	/// </summary>
	public static void RemoveSearchRequest(PlayerSearchRequest request)
	{
		if (request != null)
		{
			if (s_searchRequests[request._position].Contains(request))
			{
				s_searchRequests[request._position].Remove(request);
			}
			if (request._requestee._squadController.IsActiveRequest(request))
			{
				request._requestee._squadController.ClearActiveSearch();
			}
			else
			{
				Debug.LogError("Request for club detected that is not current active request: " + request._requestee.ClubName);
			}
		}
	}

	/// <summary>
	/// Moves the request to its backup position without resetting _searchDuration, so it keeps
	/// counting toward the removal at 20. If the backup position comes later in
	/// TransferWindowUpdate's position loop, the moved request is processed again in that same
	/// pass.
	/// </summary>
	public static void SwapToBackupSearch(PlayerSearchRequest request)
	{
		if (request._backupPosition == request._position)
		{
			return;
		}

		if (s_searchRequests[request._position].Contains(request))
		{
			s_searchRequests[request._position].Remove(request);
		}
		request._position = request._backupPosition;

		AddSearchRequest(request);
	}

	//Use for debugging transfer dialogue
	private static void MakeDebugPlayerBid()
	{
		Club ourClub = GameController.Instance.GetMyClub();
		Club debugClub = DataManager.Instance.Clubs.Find(c => { return c.ClubID == 2; });

		List<Player> players = ourClub._squadController.GetPlayers();

		Player target = null;

		for(int i = 0; i < players.Count; i++)
		{
			if (players[i] != null && players[i]._squadStatus == SquadStatus.FirstString)
			{
				target = players[i];
				break;
			}
		}

		target = players[UnityEngine.Random.Range(0, players.Count)];

		if (target != null)
		{
			PlayerTransferOffer offer = new PlayerTransferOffer();
			offer._linkedRequestID = -1;
			offer._linkedRequest = null;
			offer._clubID = debugClub.ClubID;
			offer._club = debugClub;
			offer._wageAmount = target.GetWageEstimateForClub(offer._club);

			MakeOffer(target, offer);
		}
	}

	/// <summary>
	/// Advances the user's scout searches one step. Searches are cleared when there is no user
	/// club. For each position cast from 0 to 8 (None skipped) that has a search, the step
	/// increments its counter. When the counter passes GetSearchDuration, or the request ID is -1,
	/// it looks for candidates. FirstString searches look for transfers and every other priority
	/// looks for loans. Found players are shortlisted and the search is removed; with none found,
	/// the search is dropped two steps after its duration.
	/// </summary>
	public static void UpdateScoutSearches(List<Player> freeAgents)
	{
		Club ourClub = GameController.Instance.GetMyClub();
		if (ourClub == null && s_scoutSearches != null && s_scoutSearches.Count > 0)
		{
			ClearScoutSearches();
			return;
		}

		int enumLength = 9;
		List<Player> availableResults = new List<Player>();
		List<Player> searchResults = new List<Player>();
		for (int i = 0; i < enumLength; i++)
		{
			PlayingPosition key = (PlayingPosition)i;
			if (key == PlayingPosition.None)
				continue;	

			if (s_scoutSearches.ContainsKey(key))
			{
				// Without an overseas scout, both candidate pools are limited to players at clubs
				// in our country, or clubless players with our nationality.
				Staff overseasScout = ourClub.GetStaffMember(StaffType.OverseasScout);

				List<Player> validTransferListedPlayers = s_transferList.FindAll(p => { return p.Position == key; });
				List<Player> validNonTransferListedPlayers;
				List<Player> loanResults = null;

				//No scout - assume nationality search
				if (overseasScout == null)
				{
					string ourClubNationality = Utils.GetNationality(ourClub.Country);
					validTransferListedPlayers = validTransferListedPlayers.FindAll(p => { 
						return p.GetClub() != null && p.GetClub().Country == ourClub.Country || (p.GetClub() == null && ourClubNationality.Equals(p.Nationality)); 
						});
					validNonTransferListedPlayers = DataManager.Instance.Players.FindAll(p => { 
						return p.Position == key && p.IsPoachable() && p.ClubID != 159 && p.ClubID > 0 && (p.GetClub() != null && p.GetClub().Country == ourClub.Country || (p.GetClub() == null && ourClubNationality.Equals(p.Nationality))); 
					});
				}
				else
				{
					validNonTransferListedPlayers = DataManager.Instance.Players.FindAll(p => { 
						return p.Position == key && p.IsPoachable() && p.ClubID != 159 && p.ClubID > 0; 
						});
				}

				
				searchResults = new List<Player>();
				availableResults = new List<Player>();
				int bestRating = 0;


				//Expand scope according to time elapsed waiting 
				if (s_scoutSearches != null && s_scoutSearches.ContainsKey(key))
				{
					// The counter rises on every step, whether or not this step produces results.
					s_scoutSearches[key]._searchDuration++;

					if (s_scoutSearches[key]._requestID == -1 || s_scoutSearches[key]._searchDuration > GetSearchDuration())
					{
						if (s_scoutSearches[key]._requestPriority == TransferPrio.FirstString)
						{
							//Give the player our preferred 1st choice, but failing that we check the 2nd choice and add it to the pool
							if (bestRating < s_scoutSearches[key]._targetRating - 1)
							{
								// availableResults is still empty here, so this condition passes,
								// and the floor below becomes _minRating whenever that is above
								// zero.
								if (availableResults.Count == 0 || s_scoutSearches[key]._maxPrice > availableResults[0].GetBaseValueToClub(s_scoutSearches[key]._requestee) * 1.1f)
								{
									if (bestRating < s_scoutSearches[key]._minRating)
									{
										bestRating = s_scoutSearches[key]._minRating;
									}

									// Candidates rate strictly between the floor and
									// _targetRating, cost less than _maxPrice, have no current or
									// last link to the requesting club, and belong to a club with
									// more than 18 players.
									searchResults = validNonTransferListedPlayers.FindAll(p =>
									{
										return p.Overall > bestRating && p.Overall < s_scoutSearches[key]._targetRating && p.GetListedValue() < s_scoutSearches[key]._maxPrice
												&& p.ClubID != s_scoutSearches[key]._requestee.ClubID && p.LastClubID != s_scoutSearches[key]._requestee.ClubID
												&& p.GetClub()._squadController.GetPlayerCount() > 18;
									});

									//Use special rules for CB / FB / DM
									//Default attraction rules are below 
									switch (s_scoutSearches[key]._backupPosition)
									{
										case PlayingPosition.CB:
											searchResults = searchResults.FindAll(p => { return p.GetListedValue() < p.GetBaseValueToClub(s_scoutSearches[key]._requestee) && p.IsPlayerAttractedToClub(ourClub) && p.GetAge() > 20 && p.IsPlayerAttractedToClub(ourClub) && p.GetAge() < 28; });
											break;
										case PlayingPosition.FB:
											searchResults = searchResults.FindAll(p => { return p.GetListedValue() < p.GetBaseValueToClub(s_scoutSearches[key]._requestee) && p.IsPlayerAttractedToClub(ourClub) && p.GetAge() > 28; });
											break;
										case PlayingPosition.CDM:
											searchResults = searchResults.FindAll(p => { return p.GetListedValue() < p.GetBaseValueToClub(s_scoutSearches[key]._requestee) && p.IsPlayerAttractedToClub(ourClub) && p.GetAge() < 21; });
											break;
										default:
											searchResults = searchResults.FindAll(p => { return p.GetListedValue() < p.GetBaseValueToClub(s_scoutSearches[key]._requestee) && p.IsPlayerAttractedToClub(ourClub); });
											break;

									}
									if (searchResults.Count > 0)
									{
										availableResults.Clear();
										for (int n = 0; n < searchResults.Count; n++)
										{
											availableResults.Add(searchResults[n]);
										}
									}
								}
							}
							if (availableResults.Count > 0)
							{
								// Result count is 5 plus scout rating minus club rating, kept
								// within 3 and the number found. Example: scout 62 at a club rated
								// 65 gives 2, raised to 3; scout 70 gives 10, lowered to the
								// number found. With no scout the loop bound alone limits it to 5.
								int numResults = 5;
								if (ourClub != null)
								{
									Staff scout = ourClub.GetStaffMember(StaffType.Scout);
									if (scout != null)
									{
										numResults += scout.Rating - ourClub.GetClubRating();
										numResults = Mathf.Max(numResults, 3);
										numResults = Mathf.Min(numResults, availableResults.Count);
									}
								}
								PanelManager.Instance.ShowTickerTapeMessage(GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Scout), TickerTapeEntry.TickerTapePanelType.ScoutSearchResults, ScriptLocalization.ButtonOkay, ScriptLocalization.PlayerShortlists, 0, i); //results are in
								// Shuffling first means the players shortlisted are a random
								// subset of the matches.
								Utils.Shuffle(availableResults);
								//Add to shortlist
								for (int r = 0; r < availableResults.Count && r < numResults; r++)
								{
									AddShortlistedPlayer(availableResults[r], StaffType.Scout);
								}
								s_scoutSearches.Remove(key);
							}
							else if (s_scoutSearches[key]._searchDuration > GetSearchDuration() + 2)
							{
								PanelManager.Instance.ShowTickerTapeMessage(GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Scout), TickerTapeEntry.TickerTapePanelType.ScoutSearchNoResults, null, ScriptLocalization.ButtonOkay, 0, i);
								s_scoutSearches.Remove(key);
							}
						}
						else //Loan search 
						{
							// The loan pool takes loanable players from both pools, so the
							// nationality limit applied to the transfer list still holds here.
							if (loanResults == null)
							{
								//Want to make sure our nationality checks on transfer listed still apply

								loanResults = validNonTransferListedPlayers.FindAll(p => { return p.IsPlayerLoanable(); });
								loanResults.AddRange(validTransferListedPlayers.FindAll(p => { return p.IsPlayerLoanable(); }));
							}

							// Loan wage ceiling is five times _maxPrice; a player qualifies only
							// with a current wage below it.
							int maxWage = s_scoutSearches[key]._maxPrice * 5;
							searchResults = loanResults.FindAll(p =>
							{
								return p.Overall > s_scoutSearches[key]._minRating && p.Overall < s_scoutSearches[key]._targetRating
										&& p.ClubID != s_scoutSearches[key]._requestee.ClubID && p.LastClubID != s_scoutSearches[key]._requestee.ClubID
										&& p.GetClub()._squadController.GetPlayerCount() > 18;
							});

							// Age filters for loans are keyed on _backupPosition and differ from
							// the transfer branch: CB over 20, FB under 21, others unfiltered.
							switch (s_scoutSearches[key]._backupPosition)
							{
								case PlayingPosition.CB:
									searchResults = searchResults.FindAll(p => { return p.GetAge() > 20; });
									break;
								case PlayingPosition.FB:
									searchResults = searchResults.FindAll(p => { return p.GetAge() < 21; });
									break;
							}

							// Players who already have a pending offer are skipped.
							availableResults = searchResults.FindAll(p => { return !s_activeOffers.ContainsKey((int)p._pID) && p.Wage < maxWage && p.IsPlayerLoanableByClub(ourClub, true); });
							if (availableResults.Count > 0)
							{
								int numResults = 5;
								if (ourClub != null)
								{
									Staff scout = ourClub.GetStaffMember(StaffType.Scout);
									if (scout != null)
									{
										numResults += scout.Rating - ourClub.GetClubRating();
										numResults = Mathf.Max(numResults, 3);
										numResults = Mathf.Min(numResults, availableResults.Count);
									}
								}
								PanelManager.Instance.ShowTickerTapeMessage(GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Scout), TickerTapeEntry.TickerTapePanelType.ScoutSearchResults, ScriptLocalization.ButtonOkay, ScriptLocalization.PlayerShortlists, 0, i); //results are in
								Utils.Shuffle(availableResults);
								//Add to shortlist
								for (int r = 0; r < availableResults.Count && r < numResults; r++)
								{
									AddShortlistedPlayer(availableResults[r], StaffType.Scout);
								}
								s_scoutSearches.Remove(key);
							}
							else if (s_scoutSearches[key]._searchDuration > GetSearchDuration() + 2)
							{
								PanelManager.Instance.ShowTickerTapeMessage(GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Scout), TickerTapeEntry.TickerTapePanelType.ScoutSearchNoResults, null, ScriptLocalization.ButtonOkay, 0, i);
								s_scoutSearches.Remove(key);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Has the overseas scout recommend one foreign player every recommendationRate days. The rate
	/// is 25 plus club rating minus scout rating, at least 10. Example: club 70, scout 75 gives 20,
	/// so it fires on day indexes 20, 40 and so on, and never on day 0.
	/// </summary>
	public static void RecommendOverseasPlayer()
	{
		Club ourClub = GameController.Instance.GetMyClub();
		if(ourClub == null)
		{
			return;
		}

		Staff overseasScout = ourClub.GetStaffMember(StaffType.OverseasScout);
		if(overseasScout == null)
		{
			return;
		}

		//Every X days, max by club rating, min by scout rating
		int recommendationRate = 25 + (ourClub.GetClubRating() - overseasScout.Rating);
		if (recommendationRate < 10)
		{
			recommendationRate = 10;
		}

		if (DateManager.GetDayIndex() > 0 && DateManager.GetDayIndex() % recommendationRate == 0)
		{
			//TARGET RATING ONLY EFFECTED BY SCOUT QUALITY AND MANAGER, NOT THE CLUB BOARD
			//Use manager rating but cap at club rating + 5, less club rating - 3

			int targetRating = (ourClub.GetClubRating() + overseasScout.Rating + ourClub._staffController.GetStaffMember(StaffType.Manager).Rating) / 3 + 6;
			targetRating = Mathf.Clamp(targetRating, ourClub.GetClubRating() - 3, ourClub.GetClubRating() + 5);

			if (targetRating > 80)
			{
				targetRating += 15;
			}
			int minRating = Mathf.Min(targetRating - 7, 80);
			int remainingBudget = ourClub._financeController.GetRemainingTransferBudget(true);
			List<Player> searchResults = DataManager.Instance.Players.FindAll(p =>
																			  {
				// Foreign means a club in another country, or no club and a nationality that
				// differs from ours.
				return p.IsPoachable() && p.ClubID != 159 && p.ClubID > 0 && ((p.GetClub() != null && p.GetClub().Country != ourClub.Country) || (p.GetClub() == null && Utils.GetNationality(ourClub.Country) != p.Nationality));
																			  });
			
			if (searchResults != null && searchResults.Count > 0)
			{

				List<Player> availableResults = searchResults.FindAll(p =>
				{
					return p.Overall > minRating && p.Overall < targetRating && p.GetListedValue() < remainingBudget
							&& p.ClubID != ourClub.ClubID && p.LastClubID != ourClub.ClubID
							&& p.GetClub()._squadController.GetPlayerCount() > 18;
				});

				// Shortlisted players are left out, so a recommendation is never repeated while
				// its shortlist entry exists. The OverseasScout tag added below is never expired
				// by UpdateShortListedPlayers.
				availableResults = availableResults.FindAll(p => { return p.GetListedValue() < p.GetBaseValueToClub(ourClub) && p.IsPlayerAttractedToClub(ourClub) && !IsShortlisted(p); });


				if (availableResults != null && availableResults.Count > 0)
				{
					Utils.Shuffle(availableResults);
					Player foundPlayer = availableResults[UnityEngine.Random.Range(0, availableResults.Count)];
					MailManager.AddMail(Mail.MailType.ScoutPlayerRecommend, overseasScout.Name, 7, 0, -1, foundPlayer);

					AddShortlistedPlayer(foundPlayer, StaffType.OverseasScout);
				}
			}
		}
	}

	/// <summary>
	/// Outside the window, day 1 and day 5 do nothing apart from the reset on day 5. Scout searches
	/// therefore advance three steps in every five calls.
	/// </summary>
	public static void OutOfTransferWindowUpdate()
	{

		s_searchDay++;

		if (s_searchDay == 1)
		{
			//Do nothing day 1
			return;
		}

		if (s_searchDay == 5)
		{
			s_searchDay = 0;
			return;
		}

		//Update Scout Searches

		UpdateScoutSearches(DataManager.Instance.Players.FindAll(p => { return p.ClubID == 159; }));
	}


	/// <summary>
	/// Runs the in-window cycle. Day 1 lets every club run its own squad transfer update, day 3 is
	/// idle, and day 5 settles offers and restarts the cycle. On days 2 and 4 the manager deadline
	/// counts down, scout searches advance and club search requests are matched.
	/// </summary>
	public static void TransferWindowUpdate()
	{

		s_searchDay++;

		if (s_searchDay == 1)
		{
			for(int i = 0; i < DataManager.Instance.Clubs.Count; i++)
			{
				DataManager.Instance.Clubs[i]._squadController.TransferWindowUpdate();
			}
			return;
		}

		if (s_searchDay == 3)
		{
			return;
		}

		//Give each club a one day window to make offers,
		if (s_searchDay == 5)
		{
			ProcessOffers();
			s_searchDay = 0;
			return;
		}
		
		if (IsManagerReqActive() && _manReqDeadline > 0)
		{
			_manReqDeadline--;
			if (_manReqDeadline == 0)
			{
				ClearManagerRequest(true);
			}
		}

		// This pool feeds both the scout searches and the free-agent pass below.
		List<Player> freeAgents = DataManager.Instance.Players.FindAll(p => { return p.ClubID == 159; });

		UpdateScoutSearches(freeAgents);

		//Find random result for each request
		int enumLength = 9;
		for (int posIndex = 0; posIndex < enumLength; posIndex++)
		{
			PlayingPosition key = (PlayingPosition)posIndex;
			if (key == PlayingPosition.None || !s_searchRequests.ContainsKey(key))
				continue;

			if (s_searchRequests[key] == null)
			{
				continue;
			}

			List<Player> validFreeAgents = freeAgents.FindAll(p => { return p.Position == key; });
			List<Player> validTransferListedPlayers = s_transferList.FindAll(p => { return p.Position == key; });
			List<Player> validAllPlayers = DataManager.Instance.Players.FindAll(p => { return p.Position == key && p.IsPoachable() && p.GetClub() != null; });

			List<Player> loanResults = null;

			// Sorted best first, so the free-agent loop can stop at the first player who drops out
			// of the band.
			validFreeAgents.Sort((p1, p2) => p2.Overall.CompareTo(p1.Overall));

			List<Player> searchResults = new List<Player>();
			List<Player> availableResults = new List<Player>();
			int bestRating = 0;
			{
				// Walks backwards because RemoveSearchRequest and SwapToBackupSearch can delete
				// the current entry from this list.
				for (int i = s_searchRequests[key].Count - 1; i >= 0; i--)
				{
					// Day 2 reactivates every request. A request that made an offer is switched
					// off, so it sits out until ProcessOffers has settled that offer.
					if(s_searchDay == 2)
					{
						s_searchRequests[key][i]._active = true;
					}

					if (!s_searchRequests[key][i]._active)
					{
						continue;
					}
					
					s_searchRequests[key][i]._searchDuration++;
					searchResults.Clear();
					bestRating = 0;
					
					//First get results from free agents
					
					for (int results = 0; results < validFreeAgents.Count; results++)
					{
						if (validFreeAgents[results].Overall < s_searchRequests[key][i]._targetRating)
						{
							if (validFreeAgents[results].Overall < bestRating - 1 || validFreeAgents[results].Overall < s_searchRequests[key][i]._minRating)
							{
								break;
							}
							else
							{
								searchResults.Add(validFreeAgents[results]);
								if ((int)validFreeAgents[results].Overall > bestRating)
								{
									bestRating = (int)validFreeAgents[results].Overall;
								}
							}
						}
					}
					
					if (s_searchRequests[key][i]._maxPrice > 0)
					{
						// The search widens only when no free agent fits, or when the budget is
						// greater than the top free agent's value to this club. A request with no
						// _maxPrice relies on free agents alone.
						if (searchResults.Count == 0 || s_searchRequests[key][i]._maxPrice > searchResults[0].GetBaseValueToClub(s_searchRequests[key][i]._requestee))
						{
							availableResults.Clear();
							//Give the player our preferred 1st choice, but failing that we check the 2nd choice and add it to the pool
							if (bestRating < s_searchRequests[key][i]._targetRating - 1)
							{
								// Transfer-listed players must be rated at least one above the
								// free-agent best and at least _minRating, cost no more than
								// _maxPrice, and have no tie to the requesting club.
								availableResults = validTransferListedPlayers.FindAll(p =>
								{
									return p.Overall >= Mathf.Max(bestRating + 1, s_searchRequests[key][i]._minRating) && p.Overall < s_searchRequests[key][i]._targetRating && p.GetListedValue() <= s_searchRequests[key][i]._maxPrice
											&& p.ClubID != s_searchRequests[key][i]._requestee.ClubID && p.LastClubID != s_searchRequests[key][i]._requestee.ClubID;
								});
								availableResults.Sort((p1, p2) => p2.Overall.CompareTo(p1.Overall));
								if (availableResults.Count > 0)
								{
									searchResults.Clear();
									// bestRating follows each player taken, so the band slides
									// down in steps of at most two. Example: 70, 69, 66 keeps 70
									// and 69, then 66 falls below 67 and stops. Any hit replaces
									// the free-agent results.
									for (int j = 0; j < availableResults.Count; j++)
									{
										if (availableResults[j].Overall < bestRating - 2)
										{
											break;
										}
										else
										{
											searchResults.Add(availableResults[j]);
											bestRating = (int)availableResults[j].Overall;
										}
									}
								}

								if (bestRating < s_searchRequests[key][i]._targetRating - 1)
								{
									// Poaching from other clubs needs the budget to beat 110% of
									// the current top pick's value, or no pick at all.
									if (searchResults.Count == 0 || s_searchRequests[key][i]._maxPrice > searchResults[0].GetBaseValueToClub(s_searchRequests[key][i]._requestee) * 1.1f)
									{
										if (bestRating < s_searchRequests[key][i]._minRating)
										{
											bestRating = s_searchRequests[key][i]._minRating;
										}

										// Poach targets need more than 90 days at their club, a
										// squad above 18 and a listed value below their value to
										// the requesting club. Any hit replaces the earlier
										// results.
										availableResults = validAllPlayers.FindAll(p =>
										{
											return p.Overall > bestRating && p.Overall < s_searchRequests[key][i]._targetRating && p.GetListedValue() < s_searchRequests[key][i]._maxPrice
													&& p.ClubID != s_searchRequests[key][i]._requestee.ClubID && p.LastClubID != s_searchRequests[key][i]._requestee.ClubID
													&& p.GetClub()._squadController.GetPlayerCount() > 18
													&& p.GetTimeInJob() > 90;
										});

										availableResults = availableResults.FindAll(p => { return p.GetListedValue() < p.GetBaseValueToClub(s_searchRequests[key][i]._requestee); });
										//These should be sorted already

										if (availableResults.Count > 0)
										{
											searchResults.Clear();
											searchResults.AddRange(availableResults);
										}
									}
								}
							}
						}

						//If we've found someone to bid for or there are none left in the local pool, selection is left to RNG
						if (searchResults.Count > 0)
						{
							// For the user's club a match becomes a manager recommendation instead
							// of a bid. Players already recommended are removed first; if none
							// remain, the request stays open and retries.
							if (s_searchRequests[key][i]._requestee == GameController.Instance.GetMyClub())
							{
								//Remove past managerdemands from reward for managers 
								for (int roll = searchResults.Count - 1; roll >= 0; roll--)
								{

									for (int checkPrev = 0; checkPrev < _prevManagerRequests.Count; checkPrev++)
									{
										if (_prevManagerRequests[checkPrev].playerID == searchResults[roll]._pID)
										{
											searchResults.RemoveAt(roll);
											break;
										}
									}
								}

								if (searchResults.Count > 0)
								{
									SetManagerRequest(searchResults[UnityEngine.Random.Range(0, searchResults.Count)], s_searchRequests[key][i]._requestPriority);
									RemoveSearchRequest(s_searchRequests[key][i]);
								}
							}
							else
							{
								// A CPU club bids for one random match at its estimated wage; the
								// request is then switched off until the next reactivation.
								Player target = searchResults[UnityEngine.Random.Range(0, searchResults.Count)];

								PlayerTransferOffer offer = new PlayerTransferOffer();
								if (target.Overall < s_searchRequests[key][i]._requestee.GetClubRating() - 25)
								{
									Debug.LogError("Club bidding for low player");
								}
								offer._linkedRequest = s_searchRequests[key][i];
								offer._linkedRequestID = s_searchRequests[key][i]._requestID;
								offer._club = s_searchRequests[key][i]._requestee;
								offer._clubID = offer._club.ClubID;
								offer._wageAmount = target.GetWageEstimateForClub(offer._club);

								MakeOffer(target, offer);

								if (offer._linkedRequest != null)
								{
									offer._linkedRequest._active = false;
								}
							}
						}
						else if (s_searchRequests[key][i]._searchDuration > 5 && s_searchRequests[key][i]._searchDuration < 10)
						{
							//Only CPU clubs that are able to loan look for loanees
							if (GameController.Instance.GetMyClub() != s_searchRequests[key][i]._requestee && s_searchRequests[key][i]._requestee._squadController.CanLoan())
							{
								if (loanResults == null)
								{
									loanResults = validAllPlayers.FindAll(p => { return p.IsPlayerLoanable(); });
									loanResults.AddRange(validTransferListedPlayers.FindAll(p => { return p.IsPlayerLoanable(); }));
								}

								searchResults = loanResults.FindAll(p =>
								{
									return p.Overall > s_searchRequests[key][i]._minRating && p.Overall < s_searchRequests[key][i]._targetRating
											&& p.ClubID != s_searchRequests[key][i]._requestee.ClubID && p.LastClubID != s_searchRequests[key][i]._requestee.ClubID
											&& p.GetClub()._squadController.GetPlayerCount() > 18 && !p.IsOnLoan();
								});
							
								// Loan candidates with a pending offer are skipped, and the rest
								// are tried best rated first; the first one that passes the wage
								// checks is taken.
								availableResults = searchResults.FindAll(p => { return !s_activeOffers.ContainsKey((int)p._pID); }).OrderByDescending(p => p.Overall).ToList();

								float wageLimit = 0;
								float wageLimitFull = 0;

								if(availableResults.Count > 0)
								{
									for(int k = 0; k < availableResults.Count; k++)
									{
										// The step is a twentieth of the current wage; the loan
										// wage starts at 130% of the player's wage estimate for
										// the requesting club, rounded to that step.
										wageLimit = availableResults[k].Wage / 20;
										wageLimitFull = availableResults[k].GetWageEstimateForClub(s_searchRequests[key][i]._requestee) * 1.3f;
										wageLimitFull = Utils.RoundToIncrement(wageLimitFull, wageLimit);
										
										// Rejected below the player's minimum wage or below four
										// steps, that is a fifth of the current wage. Example:
										// wage 10000 gives a step of 500 and a floor of 2000.
										if(wageLimitFull < availableResults[k].GetMinimumWage() || wageLimitFull < wageLimit * 4)
										{
											continue;
										}

										//Round to nearest 50/100 etc.
										if ((int)(wageLimitFull / wageLimit) > 40)
										{
											wageLimitFull = wageLimit * 40;
										}
										if (wageLimitFull > 100000)
										{
											wageLimitFull = Utils.RoundToIncrement(wageLimitFull, 5000);
										}
										else if (wageLimitFull > 10000)
										{
											wageLimitFull = Utils.RoundToIncrement(wageLimitFull, 500);
										}
										else if (wageLimitFull > 1000)
										{
											wageLimitFull = Utils.RoundToIncrement(wageLimitFull, 100);
										}
										else
										{
											wageLimitFull = Utils.RoundToIncrement(wageLimitFull, 50);
										}
										
										if (wageLimitFull > availableResults[k].Wage)
										{
											wageLimitFull = availableResults[k].Wage;
										}
										
										// Takes the player out of the pool that later requests at
										// this position search in the same pass.
										if (availableResults[k].IsTransferListed())
										{
											validTransferListedPlayers.Remove(availableResults[k]);
										}
										else
										{
											validAllPlayers.Remove(availableResults[k]);
										}

										// Our own player produces a loan enquiry mail instead of a
										// loan; percAgree is the offered wage as a share of the
										// current wage. The request stays open.
										if (availableResults[k].GetClub() == GameController.Instance.GetMyClub())
										{
											Staff reqStaff = s_searchRequests[key][i]._requestee.GetStaffMember(StaffType.Manager);
											float percAgree = 100;
											if(wageLimitFull < availableResults[k].Wage)
											{
												percAgree = (wageLimitFull / availableResults[k].Wage) * 100;
											}
											MailManager.AddMail(Mail.MailType.LoanEnquiryPlayer, reqStaff.Name, 7, 0, 0, availableResults[k], null, s_searchRequests[key][i]._requestee, (int)percAgree, null, (int)wageLimitFull);
											break;
										}
										
										s_searchRequests[key][i]._requestee._squadController.Loan(availableResults[k], (int)wageLimitFull);
										RemoveSearchRequest(s_searchRequests[key][i]);
										break;
									}
								}
							}
							
						}
						else if(s_searchRequests[key][i]._searchDuration == 10)
						{
							SwapToBackupSearch(s_searchRequests[key][i]);
						}
						else if (s_searchRequests[key][i]._searchDuration == 20)
						{
							RemoveSearchRequest(s_searchRequests[key][i]);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Looks for immediate buyers among clubs with requests at the player's position, excluding our
	/// club. A board sale accepts clubs within 2 rating points of the player and otherwise within
	/// 6. Each offer is the player's value to that club times a random 0.4 to 8.0, cut to 80 to 90%
	/// of valuation if that is exceeded. It is then discounted for a board sale, a short contract
	/// or a short time at the club. A board sale hires the highest affordable bidder at once.
	/// Otherwise up to three of the highest offers at or above 20% of valuation are mailed.
	/// </summary>
	public static bool FindImmediateBuyersForPlayer(Player player, int valuation, bool sellByBoard = false)
	{

		int bestOffer = 0;
		int wageOffer = 0;
		Club lowestBuyer = null;

		int diffRating;

		List<ImmediateOffer> immediateOffers = new List<ImmediateOffer>();

		Club ourClub = GameController.Instance.GetMyClub();

		if(s_searchRequests == null || s_searchRequests.Count(k => k.Value != null && k.Value.Count > 0) == 0 || !s_searchRequests.ContainsKey(player.Position) || s_searchRequests[player.Position] == null || s_searchRequests[player.Position].Count == 0)
		{
			return false;
		}


		if (sellByBoard)
		{
			diffRating = 2;
		}
		else
		{
			diffRating = 6;
		}

		for (int i = 0; i < s_searchRequests[player.Position].Count; i++)
		{
			if (s_searchRequests[player.Position][i] != null && s_searchRequests[player.Position][i]._requestee != null)
			{
				if (s_searchRequests[player.Position][i]._requestee != ourClub && Mathf.Abs(s_searchRequests[player.Position][i]._requestee.GetClubRating() - player.GetRoundedOverallRating()) <= diffRating)
				{
					// Example: valuation 1,000,000, value to the club 500,000, multiplier 3 gives
					// 1,500,000, cut to about 850,000. After 400 days at the club that becomes
					// about 637,500 before rounding.
					int offer = (int)Utils.RoundToSignificantFigure(player.GetBaseValueToClub(s_searchRequests[player.Position][i]._requestee) * UnityEngine.Random.Range(0.4f, 8.0f));

					if (offer > valuation)
					{
						offer = (int)Utils.RoundToSignificantFigure(valuation * UnityEngine.Random.Range(0.8f, 0.9f));
					}
					if (sellByBoard)
					{
						offer = (int)Utils.RoundToSignificantFigure(offer * 0.4f);
					}
					else if (player.GetRemainingContractMonths() < 13)
					{
						offer = (int)Utils.RoundToSignificantFigure(offer * 0.25f);
					}
					else if (player.GetTimeInJob() < 370)
					{
						offer = (int)Utils.RoundToSignificantFigure(offer * 0.5f);
					}
					else if (player.GetTimeInJob() < 500)
					{
						offer = (int)Utils.RoundToSignificantFigure(offer * 0.75f);
					}

					int wageOffer2 = player.GetWageEstimateForClub(s_searchRequests[player.Position][i]._requestee);

					// The bidder must afford both the wage estimate and the fee.
					if (s_searchRequests[player.Position][i]._requestee._financeController.GetRemainingWageBudget(false) >= wageOffer2 && s_searchRequests[player.Position][i]._requestee._financeController.GetRemainingTransferBudget(true) > offer)
					{
						if (sellByBoard)
						{
							if (offer > bestOffer)
							{
								bestOffer = offer;
								wageOffer = wageOffer2;
								lowestBuyer = s_searchRequests[player.Position][i]._requestee;
							}
						}
						else
						{
							if (offer >= valuation * 0.2f)
							{
								ImmediateOffer nextOffer = new ImmediateOffer(s_searchRequests[player.Position][i]._requestee, offer, wageOffer2);
								immediateOffers.Add(nextOffer);
							}
						}
					}
				}
			}
		}

		if (sellByBoard)
		{
			if (lowestBuyer != null)
			{
				
				// With no qualifying buyer a board sale returns false and nothing is mailed.
				int agentDur = StaffRenewContractPopUp.GetRandomAgentTerm((int)player.GetAge(), (int)player.GetRemainingContractMonths());

				lowestBuyer._squadController.Hire(player, wageOffer, bestOffer, agentDur, -1);

				MailManager.AddMail(Mail.MailType.PlayerSoldByBoard, Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board), 7, 0, -1, player, null, lowestBuyer, bestOffer);

				return true;
			}
		}
		else if(immediateOffers != null && immediateOffers.Count > 0)
		{
			immediateOffers.Sort( (ImmediateOffer o1, ImmediateOffer o2) =>{ return o2.fullOffer.CompareTo(o1.fullOffer);});
			//Send the top 3 offers
			for(int i = 0; i < immediateOffers.Count && i < 3; i++)
			{
				string addressee = Mail.GetManagerAtClubAddressLine(immediateOffers[i].club);
				//Skip contract details if expiring
				if (player.GetRemainingContractMonths() <= 12)
				{
					MailManager.AddMail(Mail.MailType.OfferWithNoFee, addressee, 7, 0, 0, player, null, immediateOffers[i].club, immediateOffers[i].fullOffer, null, immediateOffers[i].wageOffer);
				}
				else
				{
					MailManager.AddMail(Mail.MailType.TransferOfferReceived1, addressee, 7, 0, 0, player, null, immediateOffers[i].club, immediateOffers[i].fullOffer, null, immediateOffers[i].wageOffer, UnityEngine.Random.Range(0, 3));
				}
			}
			return true;
		}

		return false;
	}

	/// <summary>
	/// Mails one loan enquiry offering 40, 60 or 80% of the player's wage, each equally likely,
	/// with the same percentage passed as the agreement figure; delay goes straight into AddMail.
	/// </summary>
	static void SendLoanOfferForMyPlayer(Player player, Club fromClub, int delay)
	{
		if(player == null || fromClub == null) return;
		
		Staff reqStaff = fromClub.GetStaffMember(StaffType.Manager);
		int percentage = UnityEngine.Random.Range(0, 3);
		switch(percentage)
		{
		case 0:
			MailManager.AddMail(Mail.MailType.LoanEnquiryPlayer, reqStaff.Name, 7, delay, 0, player, null, fromClub, 40, null, (int)(player.Wage * 0.4f));
			break;
		case 1:
			MailManager.AddMail(Mail.MailType.LoanEnquiryPlayer, reqStaff.Name, 7, delay, 0, player, null, fromClub, 60, null, (int)(player.Wage * 0.6f));
			break;
		case 2:
			MailManager.AddMail(Mail.MailType.LoanEnquiryPlayer, reqStaff.Name, 7, delay, 0, player, null, fromClub, 80, null, (int)(player.Wage * 0.8f));
			break;
		}
	}

	/// <summary>
	/// Finds clubs with requests at the player's position that are in a league, within 5 rating
	/// points and able to cover 60% of the wage. Each one then sends a loan enquiry. When more than
	/// two qualify, dropAmt is 2 and Unity's Range(2, 2) returns 2, so the list is cut to two clubs
	/// chosen at random.
	/// </summary>
	public static void FindLoanTargetsForPlayer(Player player, int delay = 1)
	{
		float maxWageLimit = player.Wage * 0.6f;
		List<Club> results = new List<Club>();
		if (!s_searchRequests.ContainsKey(player.Position))
		{
			return;
		}
		for(int i = 0; i < s_searchRequests[player.Position].Count; i++)
		{
			if (s_searchRequests[player.Position][i]._requestee.GetCurrentLeague() == null)
				continue;
			if( Mathf.Abs(s_searchRequests[player.Position][i]._requestee.GetClubRating() - player.GetRoundedOverallRating()) <= 5
				&& s_searchRequests[player.Position][i]._requestee._financeController.GetRemainingWageBudget(false) >= maxWageLimit )
			{
				results.Add(s_searchRequests[player.Position][i]._requestee);
			}
		}
		
		if(results.Count > 0)
		{
			if(results.Count > 2)
			{
				int dropAmt = Mathf.Min(results.Count, 2);
				
				int leaveAmt = UnityEngine.Random.Range(2, dropAmt);
				while(leaveAmt < results.Count)
				{
					results.RemoveAt(UnityEngine.Random.Range(0, results.Count));
				}
			}
			for(int i = 0; i < results.Count; i++)
			{
				SendLoanOfferForMyPlayer(player, results[i], delay);
			}
		}
	}
	/// <summary>
	/// Proposes a loan of a young prospect to the user when our club can take loans. Candidates are
	/// under 22 and rated strictly between the manager's rating and five above it. They share the
	/// manager's play style and sit at another domestic club whose GetTier(true) is not greater
	/// than ours. They are not listed or on loan, and 60% of their wage must fit our wage budget.
	/// </summary>
	public static void FindLoaneeOffer()
	{
		Club ourClub = GameController.Instance.GetMyClub();
		if(ourClub != null && ourClub._squadController.CanLoan())
		{
			Staff manager = ourClub.GetStaffMember(StaffType.Manager);
			if(manager != null)
			{
				int remainingBudget = ourClub._financeController.GetRemainingWageBudget(true);
				List<Player> allPlayers = DataManager.Instance.Players.FindAll(p => 
				                                                                { 
					return p.GetAge() < 22 && p.GetRoundedOverallRating() > manager.Rating && p.GetRoundedOverallRating() < manager.Rating + 5 && p.PreferredPlaystyle == (int)manager.PreferredPlaystyle &&
						p._squadStatus == SquadStatus.Prospects && p.GetClub() != null && p.GetClub() != ourClub && p.GetClub().Country == ourClub.Country &&
						!p.IsTransferListed() && remainingBudget > p.Wage * 0.6f && !p.IsOnLoan() && !(p.GetClub().GetTier(true) > ourClub.GetTier(true));
				});
				if(allPlayers != null && allPlayers.Count > 0)
				{
					Player result = allPlayers[UnityEngine.Random.Range(0, allPlayers.Count)];
					Staff reqStaff = result.GetClub().GetStaffMember(StaffType.Manager);
					// The fee is the lower of 2.5 times our average player wage and the player's
					// wage, rounded. Example: an average of 20,000 and a wage of 40,000 gives
					// 40,000.
					int amountToPay = (int)Utils.RoundToSignificantFigure(Mathf.Min(ourClub._financeController.GetAveragePlayerWageBill() * 2.5f, result.Wage));
					MailManager.AddMail(Mail.MailType.LoanOfferClub, reqStaff.Name, 7, 0, 0, result, null, result.GetClub(), amountToPay);
				}
			}
		}
	}
	/// <summary>
	/// Has the U23 manager suggest a young player for a position in GetU23Requirements. The target
	/// band is built as in RecommendOverseasPlayer but tested against Potential, with the bound
	/// inclusive at the top. Inside the window, players at other clubs count; outside it, only
	/// clubless ones. The suggestion is stored in history as U23Squad, so it carries no deadline or
	/// morale effect.
	/// </summary>
	public static void FindU23PlayerToRecommend(bool inTransferWindow)
	{
		Club ourClub = GameController.Instance.GetMyClub();
		if(ourClub != null)
		{
			Staff u23Manager = ourClub.GetStaffMember(StaffType.U23Manager);
			if(u23Manager != null)
			{
				List<PlayingPosition> requirements = ourClub._squadController.GetU23Requirements();
				if(requirements != null && requirements.Count > 0)
				{
					int remainingBudget = ourClub._financeController.GetRemainingTransferBudget(true);
					
					int targetRating = (ourClub.GetClubRating() + u23Manager.Rating + ourClub._staffController.GetStaffMember(StaffType.Manager).Rating)/3 + 6;
					if (targetRating < ourClub.GetClubRating() - 3)
					{
						targetRating = ourClub.GetClubRating() - 3;
					}

					if (targetRating > ourClub.GetClubRating() + 5)
					{
						targetRating = ourClub.GetClubRating() + 5;
					}

					if (targetRating > 80)
					{
						targetRating += 15;
					}
					int minRating = Mathf.Min(targetRating - 7, 80);

					List<Player> allPlayers; 

					bool useOverseasScout = ourClub.GetStaffMember(StaffType.OverseasScout) != null;

					if (inTransferWindow)
					{
						allPlayers = DataManager.Instance.Players.FindAll(p =>
																		{
							if (p.GetAge() < 24 && p.Potential > minRating && p.Potential <= targetRating && p.GetGenericPlayerValuation() < remainingBudget)
							{
								if (p.GetClub() == null || p.GetClub().ClubID != ourClub.ClubID)
								{
									if (!p.IsOnLoan() && requirements.Contains(p.Position) && !WasU23ManagerRequest(p._pID))
									{
										return p.IsPlayerAttractedToClub(ourClub);
									}
								}
							}
							return false;
						});
					}
					else
					{
						allPlayers = DataManager.Instance.Players.FindAll(p =>
																		{
							if (p.GetAge() < 24 && p.Potential > minRating && p.Potential <= targetRating && p.GetGenericPlayerValuation() < remainingBudget && p.GetClub() == null && !p.IsOnLoan() && requirements.Contains(p.Position) && !WasU23ManagerRequest(p._pID))
							{
								return p.IsPlayerAttractedToClub(ourClub);
							}
							return false;
						});
					}

					// Without an overseas scout the pool is limited to domestic players, so the
					// foreign-player mail below only appears when such a scout exists.
					if (allPlayers != null && allPlayers.Count > 0 && !useOverseasScout)
					{
						string ourClubNationality = Utils.GetNationality(ourClub.Country);
						allPlayers = allPlayers.FindAll(p =>
						{
							return p.GetClub() != null && p.GetClub().Country == ourClub.Country ||
								(p.GetClub() == null && p.Nationality.Equals(ourClubNationality));
						});
					}

					if (allPlayers != null && allPlayers.Count > 0)
					{
						Player result = allPlayers[UnityEngine.Random.Range(0, allPlayers.Count)];
						if((result.GetClub() != null && result.GetClub().Country != ourClub.Country) ||
						   (result.GetClub() == null && !result.Nationality.Equals(Utils.GetNationality(ourClub.Country))))
						{
							MailManager.AddMail(Mail.MailType.U23ManagerSigningReqSS, u23Manager.Name, 7, 0, -1, result);
						}
						else
						{
							MailManager.AddMail(Mail.MailType.U23ManagerSigningReq, u23Manager.Name, 7, 0, -1, result);
						}

						SearchRequest request = new SearchRequest();
						request.playerID = result._pID;
						request.priority = TransferPrio.U23Squad;
						_prevManagerRequests.Add(request);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Has the scout suggest one under-18 at another club, rated no higher than the scout, with
	/// under a year left on his contract and affordable from the transfer budget. Nothing is
	/// recorded, so the same player can be suggested again.
	/// </summary>
	public static void FindYouthPlayerToRecommend()
	{
		Club ourClub = GameController.Instance.GetMyClub();
		if(ourClub != null)
		{
			Staff scout = ourClub.GetStaffMember(StaffType.Scout);
			if(scout != null)
			{
				int remainingBudget = ourClub._financeController.GetRemainingTransferBudget(true);
				List<Player> allPlayers = DataManager.Instance.Players.FindAll(p =>
																			   {
					return p.GetAge() < 18 && p.GetRoundedOverallRating() <= scout.Rating && p.GetRemainingContractDays() < 365 && p.GetGenericPlayerValuation() < remainingBudget && p.ClubID > 0 && p.GetClub() != null && p.GetClub().ClubID != ourClub.ClubID && !p.IsOnLoan();
				});
				if(allPlayers != null && allPlayers.Count > 0)
				{
					Player result = allPlayers[UnityEngine.Random.Range(0, allPlayers.Count)];
					MailManager.AddMail(Mail.MailType.ScoutYouthPlayerRecommend2, scout.Name, 7, 0, 0, result);
				}
			}
		}
	}
	
	/// <summary>
	/// Settles each pending offer list. Players on loan and players at our club are skipped. A
	/// transfer-listed or clubless player goes to the highest wage, with the first offer winning
	/// ties; the fee is the listed value for a listed player and 0 for a clubless one. Any other
	/// player goes to the highest fee bid that clears his minimum fee. The losing bidders get
	/// outbid mail through InformMyClubIfNeeded, and the offer table is cleared at the end.
	/// </summary>
	public static void ProcessOffers(bool endOfWindow = false)
	{
		Club ourClub = GameController.Instance.GetMyClub();	
		foreach(KeyValuePair<int, PlayerOfferList> kp in s_activeOffers)
		{
			if(kp.Value.offeree == null)
			{
				continue;
			}
			
			int bestOffer = 0;
			int index = -1;
			int wagesArranged = 0;
			bool anyBidsFromOurClub = false;

			//Process offer for a transfer
			
			
			if(kp.Value.offeree.IsOnLoan())
			{
				continue;
			}

			// Offers for our players wait for the user's reply to the offer mail;
			// ClearActiveOffers keeps those entries between cycles.
			if (kp.Value.offeree.GetClub() == ourClub && ourClub != null)  //either not hired and can't move to another club, or user needs to decide on player / who to hire
			{
				continue;
			}

			if(kp.Value.offeree.IsTransferListed())
			{
				//For transferlisted players we choose the best wages
				for(int i = 0; i < kp.Value.offers.Count; i++)
				{
					if (!anyBidsFromOurClub)
					{
						if (kp.Value.offers[i]._club == GameController.Instance.GetMyClub())
						{
							anyBidsFromOurClub = true;
						}
					}

					kp.Value.offeree.GetBaseValueToClub(kp.Value.offers[i]._club);
					if (kp.Value.offers[i]._wageAmount > wagesArranged)
					{
						wagesArranged = kp.Value.offers[i]._wageAmount;
						index = i;
					}
				}
				// Index stays -1 when every offer has a wage of zero or less, and then nobody is
				// hired.
				if(index >= 0)
				{
					kp.Value.offers[index]._club._squadController.Hire(kp.Value.offeree, kp.Value.offers[index]._wageAmount, kp.Value.offeree.GetListedValue());
					RemoveSearchRequest(kp.Value.offers[index]._linkedRequest);
					InformMyClubIfNeeded(kp.Value.offers[index]._club, anyBidsFromOurClub, kp.Value.offeree);
				}
				else
				{
					if (anyBidsFromOurClub)
					{
						InformMyClubIfNeeded(null, anyBidsFromOurClub, kp.Value.offeree);
					}
				}
			}
			else if(kp.Value.offeree.GetClub() == null)
			{
				for(int i = 0; i < kp.Value.offers.Count; i++)
				{
					if (!anyBidsFromOurClub)
					{
						if (kp.Value.offers[i]._club == GameController.Instance.GetMyClub())
						{
							anyBidsFromOurClub = true;
						}
					}

					if(kp.Value.offers[i]._wageAmount > wagesArranged)
					{
						wagesArranged = kp.Value.offers[i]._wageAmount;
						index = i;
					}
				}
				if(index >= 0)
				{
					kp.Value.offers[index]._club._squadController.Hire(kp.Value.offeree, kp.Value.offers[index]._wageAmount, 0);
					if(kp.Value.offers[index]._club != GameController.Instance.GetMyClub())
					{
						RemoveSearchRequest(kp.Value.offers[index]._linkedRequest);
					}
					InformMyClubIfNeeded(kp.Value.offers[index]._club, anyBidsFromOurClub, kp.Value.offeree);
				}
				else
				{
					if (anyBidsFromOurClub)
					{
						InformMyClubIfNeeded(null, anyBidsFromOurClub, kp.Value.offeree);
					}
				}
			}
			else
			{
				float minimumFee = kp.Value.offeree.GetMinTransferFee();
				for(int i = 0; i < kp.Value.offers.Count; i++)
				{
					if (!anyBidsFromOurClub)
					{
						if (kp.Value.offers[i]._club == GameController.Instance.GetMyClub())
						{
							anyBidsFromOurClub = true;
						}
					}

					// An offer tied to a request only counts when that request's budget reaches
					// the minimum fee.
					if (kp.Value.offers[i]._linkedRequest == null || minimumFee <= kp.Value.offers[i]._linkedRequest._maxPrice)
					{
						float possibleBid = kp.Value.offeree.GetBaseValueToClub(kp.Value.offers[i]._club);
						if (possibleBid > minimumFee)
						{
							// Works out to the minimum fee plus a tenth of the player's value to
							// the bidder. Example: minimum 1,000,000 and value 3,000,000 gives
							// 1,300,000, which is then capped at the request's _maxPrice and
							// rounded.
							int bid = (int)(minimumFee * (possibleBid / minimumFee / 10 + 1));
							if (kp.Value.offers[i]._linkedRequest != null && bid > kp.Value.offers[i]._linkedRequest._maxPrice)
							{
								bid = kp.Value.offers[i]._linkedRequest._maxPrice;
							}
							bid = (int)Utils.RoundToSignificantFigure(bid);
							if (bid > bestOffer)
							{
								bestOffer = bid;
								index = i;
							}
						}
					}
				}
				if(index >= 0)
				{
					kp.Value.offers[index]._club._squadController.Hire(kp.Value.offeree, kp.Value.offers[index]._wageAmount, bestOffer);
					RemoveSearchRequest(kp.Value.offers[index]._linkedRequest);
					InformMyClubIfNeeded(kp.Value.offers[index]._club, anyBidsFromOurClub, kp.Value.offeree);
				}
				else
				{
					InformMyClubIfNeeded(null, anyBidsFromOurClub, kp.Value.offeree);
				}
			}	
		}
		ClearActiveOffers(endOfWindow);
	}

	/// <summary>
	/// At the end of the window every club's transfer states are reset and all offers are dropped.
	/// Otherwise only entries for players still at our club survive, for the user to answer later.
	/// </summary>
	private static void ClearActiveOffers(bool endOfWindow)
	{
		Club ourClub = GameController.Instance.GetMyClub();
		{
			if (endOfWindow)
			{
				//Need to reset to ensure players who have rejected a contract can be transferred again next window

				for(int i = 0; i < DataManager.Instance.Clubs.Count; i++)
				{
					DataManager.Instance.Clubs[i]._squadController.ResetTransferStates();
				}

				s_activeOffers.Clear();
			}
			else
			{
				List<int> bidIDs = new List<int>(s_activeOffers.Keys);
				foreach (int key in bidIDs)
				{
					if (s_activeOffers[key].offeree == null || s_activeOffers[key].offeree.GetClub() != ourClub)
					{
						s_activeOffers.Remove(key);
					}
				}
			}
		}
	}

	/// <summary>
	/// Called with a null club when nobody won. Winning sends an acceptance mail from the agent for
	/// the player's play style. Losing after the user bid sends an outbid mail and clears the
	/// user's bid, which can also trigger a manager reaction.
	/// </summary>
	private static void InformMyClubIfNeeded(Club joiningClub, bool anyBidsFromOurClub, Player player)
	{

		if(joiningClub != null && joiningClub == GameController.Instance.GetMyClub())
		{
			string addressee = Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle);
			MailManager.AddMail(Mail.MailType.ContractOfferAccepted, addressee, 7, 0, -1, player);
		}
		else
		{
			if (anyBidsFromOurClub)
			{
				string addressee = Utils.GetAgentName((PlayStyle)player.PreferredPlaystyle);
				MailManager.AddMail(Mail.MailType.ContractRejectedOutBid, addressee, 7, 0, -1, player);

				//Clear bid for negotiation dupes so that user can re-bid for player
				ClearPlayerBid(player);
			}
		}
	}

	/// <summary>
	/// All state goes into one file; the write callback ignores the result.
	/// </summary>
	public static void Save()
	{
		string json = DataManager.ToJSON(new TransferSaveData { _searchRequests = s_searchRequests, _activeOffers = s_activeOffers, _openPlayerBids = openPlayerBids, IDIter = s_IDIter, searchDay = s_searchDay, searchRequests = _prevManagerRequests, _scoutSearches = s_scoutSearches, transferHistory = transferHistory, globalTransferHistory = globalTransferHistory, playerShortlist = playerShortlist });
		DataManager.Instance.WriteDataFile("PlayerTransfers.txt", json, (bool success) => { });
	}

	/// <summary>
	/// A non-local load first downloads the save into the local file and passes Load as the
	/// completion callback.
	/// </summary>
	public static void Load(bool loadLocal)
	{
		if (loadLocal)
		{
			Load();
			return;
		}

		FirebaseManager.Instance.FireBaseDownLoadFromCloudToFile(Load, null, "PlayerTransfers.txt", FirebaseManager.FileType.SaveGame);
	}

	/// <summary>
	/// Restores the saved state when the file exists, and otherwise leaves the current state as it
	/// is. Club, player and request references are looked up again by ID, so the order matters:
	/// requests must be restored before offers can link to them.
	/// </summary>
	public static void Load()
	{
		
		DataManager.Instance.FileExists("PlayerTransfers.txt", (bool exists) =>
		{
			if (exists)
			{				
				TransferSaveData data = DataManager.FromJSON<TransferSaveData>(DataManager.Instance.ReadTextFile("PlayerTransfers.txt"));

				s_searchRequests = data._searchRequests;
				s_scoutSearches = data._scoutSearches;
				s_activeOffers = data._activeOffers;
				openPlayerBids = data._openPlayerBids;
				// Null dictionaries from the save are replaced with empty ones so the loops below
				// and later updates can run.
				if(s_searchRequests == null)
				{
					s_searchRequests = new Dictionary<PlayingPosition, List<PlayerSearchRequest>>();
				}
				if (s_scoutSearches == null)
				{
					s_scoutSearches = new Dictionary<PlayingPosition, PlayerSearchRequest>();
				}
				if(s_activeOffers == null)
				{
					s_activeOffers = new Dictionary<int, PlayerOfferList>();
				}
				if(openPlayerBids == null)
				{
					openPlayerBids = new Dictionary<int, PlayerBidDetails>();
				}

				foreach (KeyValuePair<PlayingPosition, List<PlayerSearchRequest>> kp in s_searchRequests)
				{
					if (kp.Value == null)
						continue;
					for (int i = 0; i < kp.Value.Count; i++)
					{
						kp.Value[i]._requestee = DataManager.Instance.Clubs.Find(c => { return c.ClubID == kp.Value[i]._requesteeID; });
						// Each restored request is registered again as its club's active search,
						// keeping the club side and this table in step.
						kp.Value[i]._requestee._squadController.SetActiveSearch(kp.Value[i]);
					}
				}

				foreach (KeyValuePair<PlayingPosition, PlayerSearchRequest> kp in s_scoutSearches)
				{
					if (kp.Value != null)
					{
						kp.Value._requestee = DataManager.Instance.Clubs.Find(c => { return c.ClubID == kp.Value._requesteeID; });
					}
				}

				foreach (KeyValuePair<int, PlayerOfferList> kp in s_activeOffers)
				{					
					kp.Value.offeree = DataManager.Instance.Players.Find(p => { return p._pID == kp.Key; });

					for (int i = 0; i < kp.Value.offers.Count; i++)
					{
						kp.Value.offers[i]._club = DataManager.Instance.Clubs.Find(c => { return c.ClubID == kp.Value.offers[i]._clubID; });
						List<PlayerSearchRequest> posRequests;
						// The linked request is found by ID in the list for the offeree's current
						// position; no match leaves it null, which RemoveSearchRequest tolerates.
						kp.Value.offers[i]._linkedRequest = (s_searchRequests.TryGetValue(kp.Value.offeree.Position, out posRequests) && posRequests != null) ? posRequests.FirstOrDefault(r => r._requestID == kp.Value.offers[i]._linkedRequestID) : null;
					}
				}

				s_IDIter = data.IDIter;
				s_searchDay = data.searchDay;

				_prevManagerRequests = data.searchRequests;

				transferHistory = data.transferHistory;
				globalTransferHistory = data.globalTransferHistory;
				playerShortlist = data.playerShortlist;

				for(int idx = 0; idx < transferHistory.Count; idx++)
				{
					transferHistory[idx].player = DataManager.Instance.Players.Find(p => { return p._pID == transferHistory[idx].playerID; });
					// A club ID of -1 in our own history marks a side with no club, so the
					// reference is left null.
					if(transferHistory[idx].fromClubID != -1)
					{
						transferHistory[idx].from = DataManager.Instance.Clubs.Find(c => { return c.ClubID == transferHistory[idx].fromClubID; });
					}
					else
					{
						transferHistory[idx].from = null;
					}
					if(transferHistory[idx].toClubID != -1)
					{
						transferHistory[idx].to = DataManager.Instance.Clubs.Find(c => { return c.ClubID == transferHistory[idx].toClubID; });
					}
					else
					{
						transferHistory[idx].to = null;
					}
				}
				for(int idx = 0; idx < globalTransferHistory.Count; idx++)
				{
					globalTransferHistory[idx].player = DataManager.Instance.Players.Find(p => { return p._pID == globalTransferHistory[idx].playerID; });
					// Global entries are looked up without a -1 check; a missing club gives null.
					globalTransferHistory[idx].from = DataManager.Instance.Clubs.Find(c => { return c.ClubID == globalTransferHistory[idx].fromClubID; });
					globalTransferHistory[idx].to = DataManager.Instance.Clubs.Find(c => { return c.ClubID == globalTransferHistory[idx].toClubID; });
				}
			}
		});
		

		// The transfer list is rebuilt from the players' own flags rather than stored, whether or
		// not a save file was found.
		s_transferList = DataManager.Instance.Players.FindAll(p => { return p.IsTransferListed();});

		loadComplete = true;
	}

	public static void UnlistPlayer(Player player)
	{
		if (s_transferList.Contains(player))
		{
			s_transferList.Remove(player);
		}
	}

	public static bool IsPlayerTransferListed(Player player)
	{
		return s_transferList.Contains(player);
	}

	/// <summary>
	/// Empties every position list but keeps its key, drops all pending offers, restarts request
	/// IDs and forgets manager history. Scout searches, bids, shortlist and histories are left as
	/// they are.
	/// </summary>
	public static void WipeSearches()
	{
		foreach (KeyValuePair<PlayingPosition, List<PlayerSearchRequest>> pair in s_searchRequests)
		{
			pair.Value.Clear();
		}
		s_activeOffers.Clear();

		s_IDIter = 0;

		_prevManagerRequests.Clear();
	}

	//Call when user or CPU make / accept a transfer offer
	public static void MakeOffer(Player offeree, PlayerTransferOffer offer)
	{
		if(s_activeOffers.ContainsKey((int)offeree._pID))
		{
			if (offeree.GetClub() == GameController.Instance.GetMyClub() && offeree.GetClub() != null)
			{
				return;
			}
			else
			{
				s_activeOffers[(int)offeree._pID].offers.Add(offer);
				return;
			}
		}

		Club ourClub = GameController.Instance.GetMyClub();

		//Stop CPU teams signing players who just joined a club
		if (ourClub != null && offeree.GetClub() == ourClub && offeree.GetTimeInJob() < 91)
		{
			return;
		}


		s_activeOffers.Add((int)offeree._pID, new PlayerOfferList());
		s_activeOffers[(int)offeree._pID].offeree = offeree;
		s_activeOffers[(int)offeree._pID].offers.Add(offer);

		//For player offers from the game world to our club, display the transfer inbox
		if ((ourClub != null && offeree.GetClub() == ourClub))
		{
			string addressee = Mail.GetManagerAtClubAddressLine(offer._club);
			int fee;
			// Asking fee: the minimum fee for a listed player. Otherwise it is the value to the
			// bidder, and when that exceeds the generic valuation it is halfway between the two.
			// Example: value 3,000,000 and valuation 2,000,000 gives 2,500,000.
			if (offeree.IsTransferListed())
			{
				fee = offeree.GetMinTransferFee(offeree.IsTransferListed());
			}
			else
			{
				fee = offeree.GetBaseValueToClub(offer._club);
				int baseVal = offeree.GetGenericPlayerValuation();

				if(fee > baseVal)
				{
					fee = ((fee - baseVal) / 2) + baseVal;
					fee = (int)Utils.RoundToSignificantFigure(fee);
				}
			}

			DateTime date = DateManager.GetDate();
			// Over budget in August or January, the board may sell at once when ShouldForceSell
			// says so, skipping the inbox and the manager messages.
			if(DataManager.Instance.CurrentUser.DaysOverTransferBudget > 0)
			{
				if(date.Month == 8 || date.Month == 1)
				{
					if(ourClub._financeController.ShouldForceSell())
					{
						int agentDur = StaffRenewContractPopUp.GetRandomAgentTerm((int)offeree.GetAge(), (int)offeree.GetRemainingContractMonths());
						//Board forces the sale
						offer._club._squadController.Hire(offeree, offer._wageAmount, fee, agentDur);
						MailManager.AddMail(Mail.MailType.PlayerSoldByBoard, Utils.StringFormat(I2.Loc.ScriptLocalization.The_Board), 7, 0, -1, offeree, null, offer._club, fee);
						return;
					}
				}
			}

			// The random offerType travels with the mail, and GetTransferNegotiationPayement later
			// uses it to pick the payment share.
			int offerType = UnityEngine.Random.Range(0, 3);
			MailManager.AddMail(Mail.MailType.TransferOfferReceived1, addressee, 14, 0, 0, offeree, null, offer._club, fee, null, offer._wageAmount, offerType);
			// First-team players, and reserves rated above club rating minus 4, prompt a "don't
			// sell" message from the manager.
			if (offeree._squadStatus == SquadStatus.FirstString)
			{
				Staff manager = ourClub.GetStaffMember(StaffType.Manager);
				PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerDontSellPlayer, ScriptLocalization.ButtonOkay, ScriptLocalization.PlayerProfile, 0, (int)offeree._pID); //dontsell
			}
			else if (offeree._squadStatus == SquadStatus.Reserves && offeree.GetRoundedOverallRating() > ourClub.GetClubRating() - 4)
			{
				Staff manager = ourClub.GetStaffMember(StaffType.Manager);
				PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerDontSellPlayerRes, ScriptLocalization.ButtonOkay, ScriptLocalization.PlayerProfile, 0, (int)offeree._pID); //dontsell
			}

			if(offer._club.GetClubRating() > ourClub.GetClubRating() + 8)
			{
				PanelManager.Instance.ShowTickerTapeMessage(offeree, TickerTapeEntry.TickerTapePanelType.PlayerWantsToJoinClub, null, ScriptLocalization.ButtonOkay, 0, offer._club.ClubID);
			}
		}
	}

	/// <summary>
	/// Converts an offer into the payment for the chosen offerType. With TransferOfferReceived1,
	/// type 0 pays in full, 1 pays 70% and 2 pays 50%. With TransferOfferReceived2, type 1 pays in
	/// full and 2 pays 70%, while any other type gives 0. Every other mail type pays in full.
	/// Example: 2,000,000 with type 1 on the first type gives 1,400,000 before RoundTransferFee.
	/// </summary>
	public static int GetTransferNegotiationPayement(Mail.MailType forMailType, int fullOffer, int offerType)
	{
		float amount = 0;
		
		if(forMailType == Mail.MailType.TransferOfferReceived1)
		{							
			switch (offerType)
			{
				case 0:
					amount = fullOffer;
					break;
				case 1:
					amount = fullOffer - (fullOffer * 0.3f);
					break;
				case 2:
					amount = fullOffer - (fullOffer * 0.5f);
					break;
			}
		}
		else if(forMailType == Mail.MailType.TransferOfferReceived2)
		{
			switch(offerType)
			{
			case 1:
				amount = fullOffer;
				break;
			case 2:
				amount = fullOffer - (fullOffer * 0.3f);
				break;
			}
		}
		else
		{
			amount = fullOffer;
		}
		
		return TransfersMakeOfferPopUp.RoundTransferFee((int)amount);
	}

	/// <summary>
	/// The board sells at once only when all five conditions hold: balance below minus four times
	/// the fanbase, FinancialHealth above 2, BoardStyle above 1, an offer over twice the generic
	/// valuation, and the player not on loan. Example: a fanbase of 10,000 needs a balance below
	/// -40,000.
	/// </summary>
	public static bool AreBoardSellingPlayer(Club biddingClub, Player player, int offer, int wage, int term)
	{
		Club myClub = GameController.Instance.GetMyClub();

		if (myClub._financeController.Balance < myClub.Fanbase * -4 && myClub._financeController.FinancialHealth > 2 && myClub.BoardStyle > 1 && offer > player.GetGenericPlayerValuation() * 2 && !player.IsOnLoan())
		{
			biddingClub._squadController.Hire(player, wage, offer, term);
			return true;
		}


		return false;
	}

	public static bool HasOfferBeenMadeForPlayer(Player player)
	{
		if (s_activeOffers.ContainsKey((int)player._pID))
		{
			return true;
		}
		return false;
	}	

	public static void AddToTransferHistory(Player transferPlayer, DateTime transferDate, Club transferFrom, Club transferTo, int transferFee)
	{
		TransferHistory transfer = new TransferHistory();
		transfer.AddTransfer(transferPlayer, transferDate, transferFrom, transferTo, transferFee);
		transferHistory.Add(transfer);
	}
	
	/// <summary>
	/// Any matching sale by our club under 220 days old counts. Clubs are compared by reference, so
	/// entries whose from club is null never match.
	/// </summary>
	public static bool HasPlayerBeenSoldByUsThisSeason(Player transferPlayer)
	{
		for(int idx = 0; idx < transferHistory.Count; idx++)
		{
			if(transferHistory[idx].playerID == transferPlayer._pID)
			{
				if(transferHistory[idx].from == GameController.Instance.GetMyClub())
				{
					TimeSpan diffDate = DateManager.GetDate() - transferHistory[idx].timeStamp;
					if(DateManager.GetDate().Month > 2 && diffDate.TotalDays < 70 || diffDate.TotalDays < 220)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts arrivals at our club under 220 days old, using the same date test as
	/// HasPlayerBeenSoldByUsThisSeason.
	/// </summary>
	public static int GetNumPlayersBoughtByUsThisWindow()
	{
		int numPlayers = 0;
		for(int idx = 0; idx < transferHistory.Count; idx++)
		{
			if(transferHistory[idx].to == GameController.Instance.GetMyClub())
			{
				TimeSpan diffDate = DateManager.GetDate() - transferHistory[idx].timeStamp;
				if(DateManager.GetDate().Month > 2 && diffDate.TotalDays < 70 || diffDate.TotalDays < 220)
				{
					numPlayers++;
				}
			}
		}
		return numPlayers;
	}

	public static void ClearTransferHistory()
	{
		transferHistory.Clear();
	}

	/// <summary>
	/// Only moves to a known club are kept. A move counts when the destination league is in the
	/// local country or is a top tier, or when the source league meets the same test. The local
	/// league is ours, or England's first tier without a club. The source clause is tested on its
	/// own, so it applies even if the destination league is unknown.
	/// </summary>
	public static void AddToGlobalTransferHistory(Player transferPlayer, DateTime transferDate, Club transferFrom, Club transferTo, int transferFee)
	{
		if(transferTo == null)
		{
			return;
		}
		League localLeague;
		if(GameController.Instance.GetMyClub() != null)
		{
			localLeague = GameController.Instance.GetMyClub().GetCurrentLeague();
		}
		else
		{
			localLeague = CompetitionManager.GetLeague(Country.England, 1);
		}
		League toLeague = null;
		if(transferTo != null)
		{
			toLeague = transferTo.GetCurrentLeague();
		}
		League fromLeague = null;
		if(transferFrom != null)
		{
			fromLeague = transferFrom.GetCurrentLeague();
		}
		
		if(toLeague != null && localLeague != null && (localLeague._country == toLeague._country || toLeague._tier == 1) || (fromLeague != null && (localLeague._country == fromLeague._country || fromLeague._tier == 1)))
		{
			TransferHistory transfer = new TransferHistory();
			transfer.AddTransfer(transferPlayer, transferDate, transferFrom, transferTo, transferFee);
			globalTransferHistory.Add(transfer);
		}
	}

	/// <summary>
	/// Walks backwards so removals do not skip entries; whole days over seven mean the entry is
	/// pruned.
	/// </summary>
	public static void UpdateGlobalTransferHistory()
	{
		if(globalTransferHistory.Count > 0)
		{
			for(int i = globalTransferHistory.Count - 1; i >= 0; i--)
			{
				if ((DateManager.GetDate() - globalTransferHistory[i].timeStamp).Days > 7)
				{
					globalTransferHistory.Remove(globalTransferHistory[i]);
				}
			}
		}
	}

	public static void ClearGlobalTransferHistory()
	{
		globalTransferHistory.Clear();
	}

	/// <summary>
	/// Because the global list keeps about a week of filtered moves, "recently" means within that
	/// week and within those leagues.
	/// </summary>
	public static bool HasPlayerJoinedAClubRecently(Player player)
	{
		for(int idx = 0; idx < globalTransferHistory.Count; idx++)
		{
			if(globalTransferHistory[idx].playerID == player._pID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Both getters return the live lists, so changes made by callers alter the stored history.
	/// </summary>
	public static List<TransferHistory> GetGlobalTransferHistory()
	{
		return globalTransferHistory;
	}
	public static List<TransferHistory> GetTransferHistory()
	{
		return transferHistory;
	}

	public static List<int> GetShortlistedPlayerIDs()
	{
		return new List<int>(playerShortlist.Keys);
	}
	/// <summary>
	/// An existing entry is left alone, so re-adding a player does not renew a Manager entry's date
	/// or change its tag.
	/// </summary>
	public static void AddShortlistedPlayer(Player player, StaffType staff)
	{
		if(!playerShortlist.ContainsKey((int)player._pID))
		{
			ShortlistInfo shortlist = new ShortlistInfo();
			shortlist.AddShortlist(staff, DateManager.GetDate());
			playerShortlist.Add((int)player._pID, shortlist);
		}
	}

	public static void RemoveShortlistedPlayer(Player player)
	{
		if(playerShortlist.ContainsKey((int)player._pID))
		{
			playerShortlist.Remove((int)player._pID);
		}
	}

	public static void ClearShortlistedPlayers()
	{
		playerShortlist.Clear();
	}

	public static bool IsShortlisted(Player player)
	{
		return playerShortlist.ContainsKey((int)player._pID);
	}

	public static StaffType GetShortlistedBy(Player player)
	{
		if(playerShortlist.ContainsKey((int)player._pID))
		{
			return playerShortlist[(int)player._pID].listedBy;
		}
		return StaffType.Max;
	}

	/// <summary>
	/// Only Manager entries expire, after more than fourteen whole days; scout and overseas scout
	/// entries stay until removed. Keys are copied first so entries can be removed during the loop.
	/// </summary>
	public static void UpdateShortListedPlayers()
	{
		List<int> shortlistIDs = new List<int>(playerShortlist.Keys);
		foreach (int key in shortlistIDs)
		{
			if(playerShortlist[key].listedBy == StaffType.Manager)
			{
				//Expire the shortlist after 2 weeks;
				if((DateManager.GetDate() - playerShortlist[key].timeStamp).Days > 14)
				{
					playerShortlist.Remove(key);
				}
			}
		}
	}
	
	/// <summary>
	/// Order matters: bids are aged before the daily offer count resets, then shortlist and global
	/// history are pruned against today's date.
	/// </summary>
	public static void DailyUpdate()
	{
		UpdatePlayerBids();
		ResetDailyOffers();
		UpdateShortListedPlayers();
		UpdateGlobalTransferHistory();
	}

}
