/*
 * Maps a fixed list of game achievements to Steam achievement IDs, localised texts and rewards,
 * and talks to Steam to unlock achievements and to post a reputation score to a leaderboard. One
 * persistent instance is kept in Instance. Half a second after Awake it calls ManagedInit, which
 * starts an asynchronous lookup of the "HighestRep" leaderboard and stores the handle in a static
 * field that PostToLeaderboard later reads. Achievement values double as indexes into
 * steamAchievementIDs and into the current user's achievementAwardGiven flags, so the enum order,
 * the ID array and those flags must line up. The reward and text lookups are plain switches with
 * fallbacks for values they do not list.
 */
using UnityEngine;
using System.Collections;
using Steamworks;
using UnityEngine.SocialPlatforms;
using System;
using I2.Loc;

public class AchievementManager : MonoBehaviour
{
	/// <summary>
	/// Tells the caller how to read the number from GetAchievementRewardAmount: Coins amounts are
	/// in the hundreds or thousands, Tactical amounts are small counts such as 0.5, 1, 2 or 3, and
	/// None is returned for anything not listed in GetAchievementRewardType.
	/// </summary>
	public enum AchievementRewardType
	{
		Coins,
		Tactical,
		None
	}

	/// <summary>
	/// The integer value of each member is used directly as an array index, both into
	/// steamAchievementIDs and into DataManager.Instance.CurrentUser.achievementAwardGiven. New
	/// members must therefore go just before NumAchievements, with a matching string added at the
	/// same position in steamAchievementIDs. Reordering members would shift every index.
	/// </summary>
	public enum Achievement
	{
		// league/cup
		MeetTarget,
		GiantKiller,
		TenGamesUnbeaten,
		ManagerOfTheMonth,
		EarnNewContract,
		WinLeagueGame,
		KeepCleanSheet,
		
		/// <summary>
		/// The league and cup win entries from here through WinLeagueAndCupDouble are all classed
		/// as Tactical rewards in GetAchievementRewardType.
		/// </summary>
		DoTheTreble,
		WinE1,
		WinE2,
		WinE3,
		WinE4,
		WinE5,
		WinF1,
		WinF2,
		WinG1,
		WinG2,
		WinI1,
		WinI2,
		WinS1,
		WinS2,
		WinSco1,
		WinSco2,
		WinP1,
		WinN1,
		WinT1,
		WinR1,
		WinUS1,
		WinA1,
		WinB1,
		WinM1,
		
		/// <summary>
		/// Cup wins: most of these pay a 0.5 Tactical reward, while WinEC1, WinFC1, WinGC1, WinIC1
		/// and WinSC1 pay 1.
		/// </summary>
		WinEC1,
		WinEC2,
		WinEC3,
		WinEC4,
		WinFC1,
		WinGC1,
		WinIC1,
		WinSC1,
		WinAC1,
		WinBC1,
		WinMC1,
		WinNC1,
		WinPC1,
		WinRC1,
		WinScoC1,
		WinTC1,
		WinUSC1,

		WinChampionsLeague,
		WinEurpaLeague,
		WinLeagueAndCupDouble,

		FireManagerAfterLosingStreak,
		PromoteYouthPlayer,
		
		SignPlayer1Mil,
		SignPlayer10Mil,
		SignPlayer30Mil,
		SignPlayer50Mil,
		BounceBack,
		
		UpgradeYouth,
		UpgradeTraining,
		UpgradeSeating,
		UpgradeFacilities,
		
		Play100ConsecutiveDays,
		Play10Seasons,
		Play20Seasons,
		StadiumSellOut,
		
		HomeAttendance10000,
		HomeAttendance20000,
		HomeAttendance40000,
		HomeAttendance80000,
		
		SeasonUnbeaten,
		
		SellPlayerFor10Mil,
		SellPlayerFor20Mil,
		SellPlayerFor40Mil,
		
		Achieve1MilRevenue,
		Achieve100MilRevenue,
		Achieve1BilRevenue,
		
		HireU23Manager,
		HireOverseasScout,
		ManageClubInDifferentCountry,
		
		Make500PassesInMatch,
		Have20ShotsOnTargetInAMatch,
		
		Win3LeagueTitles,
		Win5LeagueTitles,
		Win10LeagueTitles,
		BackToBackPromotions,
		Achieve3Promotions,
		Achieve3CupWins,
		Win3GamesInARow,
		Win10GamesInARow,
		Generate10MillTransferProfit,
		Generate50MillTransferProfit,
		Sign50Players,
		Sign100Players,
		ScoreLastMinuteWinner,
		WinOnPenalties,
		Have90PlusRatedSquad,
		Have90PlusRatedStaff,
		Sign10MillSponsorshipDeal,
		Sign100MillSponsorshipDeal,
		
		/// <summary>
		/// Not an achievement. Its value equals the number of members above it (100), so loops use
		/// it as an upper bound, and GetAchievementEnum returns it as a "no match" marker. It has
		/// no entry in steamAchievementIDs, so passing it to GetAchievementID indexes one past the
		/// end of the array and throws IndexOutOfRangeException.
		/// </summary>
		NumAchievements,
	}

	/// <summary>
	/// Steam API names indexed by Achievement value: entry 0 belongs to MeetTarget, and the last
	/// entry belongs to Sign100MillSponsorshipDeal. Each string repeats its enum member's name, so
	/// GetAchievementEnum can map a name received from Steam or Social back to the enum.
	/// </summary>
	private string[] steamAchievementIDs = new string[]
	{                                       
		"MeetTarget",                      
		"GiantKiller",                       
		"TenGamesUnbeaten",                                
		"ManagerOfTheMonth",
		"EarnNewContract",
		"WinLeagueGame",
		"KeepCleanSheet",
		"DoTheTreble",
		"WinE1",
		"WinE2",
		"WinE3",
		"WinE4",
		"WinE5",
		"WinF1",
		"WinF2",
		"WinG1",
		"WinG2",
		"WinI1",
		"WinI2",
		"WinS1",
		"WinS2",
		"WinSco1",
		"WinSco2",
		"WinP1",
		"WinN1",
		"WinT1",
		"WinR1",
		"WinUS1",
		"WinA1",
		"WinB1",
		"WinM1",
		"WinEC1",
		"WinEC2",
		"WinEC3",
		"WinEC4",
		"WinFC1",
		"WinGC1",
		"WinIC1",
		"WinSC1",
		"WinAC1",
		"WinBC1",
		"WinMC1",
		"WinNC1",
		"WinPC1",
		"WinRC1",
		"WinScoC1",
		"WinTC1",
		"WinUSC1",
		"WinChampionsLeague",
		"WinEurpaLeague",
		"WinLeagueAndCupDouble",
		"FireManagerAfterLosingStreak",
		"PromoteYouthPlayer",
		"SignPlayer1Mil",
		"SignPlayer10Mil",
		"SignPlayer30Mil",
		"SignPlayer50Mil",
		"BounceBack",
		"UpgradeYouth",
		"UpgradeTraining",
		"UpgradeSeating",
		"UpgradeFacilities",
		"Play100ConsecutiveDays",
		"Play10Seasons",
		"Play20Seasons",
		"StadiumSellOut",
		"HomeAttendance10000",
		"HomeAttendance20000",
		"HomeAttendance40000",
		"HomeAttendance80000",
		"SeasonUnbeaten",
		"SellPlayerFor10Mil",
		"SellPlayerFor20Mil",
		"SellPlayerFor40Mil",
		"Achieve1MilRevenue",
		"Achieve100MilRevenue",
		"Achieve1BilRevenue",
		"HireU23Manager",
		"HireOverseasScout",
		"ManageClubInDifferentCountry",
		"Make500PassesInMatch",
		"Have20ShotsOnTargetInAMatch",
		"Win3LeagueTitles",
		"Win5LeagueTitles",
		"Win10LeagueTitles",
		"BackToBackPromotions",
		"Achieve3Promotions",
		"Achieve3CupWins",
		"Win3GamesInARow",
		"Win10GamesInARow",
		"Generate10MillTransferProfit",
		"Generate50MillTransferProfit",
		"Sign50Players",
		"Sign100Players",
		"ScoreLastMinuteWinner",
		"WinOnPenalties",
		"Have90PlusRatedSquad",
		"Have90PlusRatedStaff",
		"Sign10MillSponsorshipDeal",
		"Sign100MillSponsorshipDeal",
	};
	
	/// <summary>
	/// Set by the first instance to run Awake. Static helpers such as
	/// ProcessLoadedAchievementOnFirstPlay reach the instance lookups through it, so it must be set
	/// before they run.
	/// </summary>
	public static AchievementManager Instance;

	/// <summary>
	/// Seconds to wait after Awake before calling ManagedInit.
	/// </summary>
	const float autoInitDelay = 0.5f;
	/// <summary>
	/// Keeps a single instance alive across scene loads. A later copy destroys its whole
	/// GameObject, so no other component should be placed on that object. Only the surviving
	/// instance schedules the delayed Steam leaderboard lookup.
	/// </summary>
	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			StartCoroutine(CRAutoInit(autoInitDelay));
		}
		else Destroy(gameObject);
	}
	/// <summary>
	/// Waits the given number of seconds on Unity's scaled clock, then runs ManagedInit once. The
	/// coroutine belongs to this MonoBehaviour, so it stops if the object is destroyed first.
	/// </summary>
	IEnumerator CRAutoInit(float delay)
	{
		yield return new WaitForSeconds(delay);
		ManagedInit();
	}
	/// <summary>
	/// Does nothing unless SteamManager reports it is initialised; nothing here retries it later.
	/// It is public and static, so other code can call it again once Steam is ready. The lookup
	/// result arrives later through OnLeaderboardFindResult, not on return.
	/// </summary>
	public static void ManagedInit()
	{
		if (SteamManager.Initialized)
		{
			// FindLeaderboard only returns an API call handle; the leaderboard handle itself is
			// delivered in the callback.
			var sHandle = SteamUserStats.FindLeaderboard("HighestRep");
			findLeaderboadResult.Set(sHandle, OnLeaderboardFindResult);
		}
	}

	/// <summary>
	/// Kept in a static field so that the pending call result and its callback stay registered
	/// until Steam answers.
	/// </summary>
	private static CallResult<LeaderboardFindResult_t> findLeaderboadResult = new CallResult<LeaderboardFindResult_t>();
	/// <summary>
	/// Runs when the asynchronous FindLeaderboard call completes. It copies the returned handle
	/// into steamLeaderboard for PostToLeaderboard to use. Whether a leaderboard was found is only
	/// written to the log; it is not checked before the handle is stored.
	/// </summary>
	private static void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool failure)
	{
		Debug.Log("STEAM LEADERBOARDS: Found - " + pCallback.m_bLeaderboardFound + " leaderboardID - " + pCallback.m_hSteamLeaderboard.m_SteamLeaderboard);
		steamLeaderboard = pCallback.m_hSteamLeaderboard;
	}
	
	/// <summary>
	/// Only writes a log message; it sets up nothing.
	/// </summary>
	public static void Initialise()
	{
		Debug.Log("Init FAILED: platform not supported.");
	}
		
	/// <summary>
	/// Reports Steam's state only; it says nothing about whether the leaderboard handle has arrived
	/// yet.
	/// </summary>
	public static bool IsInitialised()
	{
		return SteamManager.Initialized;
	}
		
	/// <summary>
	/// Returns Unity's Social.localUser while Steam is initialised and null otherwise, so callers
	/// must handle null.
	/// </summary>
	public static ILocalUser LocalUser
	{
		get
		{
			if (IsInitialised())
				return Social.localUser;
			return null;
		}
	}
		
	/// <summary>
	/// Authentication callback: on success it asks Unity's Social API for the achievement list,
	/// which is then passed to ProcessLoadedAchievements. On failure it only logs.
	/// </summary>
	private static void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Debug.Log("User authenticated to GameServiceManager, checking achievements...");
			Social.LoadAchievements(ProcessLoadedAchievements);
		}
		else
		{
			Debug.Log("Failed to authenticate user to GameServiceManager.");
		}
	}

	/// <summary>
	/// Passes the callback straight to Social.LoadAchievements; the results arrive asynchronously
	/// rather than on return.
	/// </summary>
	public static void GetAchievementDetails(Action<IAchievement[]> callback)
	{
		Social.LoadAchievements(callback);
	}
	
	/// <summary>
	/// Only logs how many achievements were returned; nothing is stored. The Length check assumes a
	/// non-null array.
	/// </summary>
	private static void ProcessLoadedAchievements(IAchievement[] achievements)
	{
		if (achievements.Length == 0)
			Debug.Log("No achievements found.");
			
		else
		{
			Debug.Log("Got " + achievements.Length + " achievements.");
		}
	}
	/// <summary>
	/// Copies Steam's unlock state into the current user's achievementAwardGiven flags, using the
	/// same index for the flag and the enum value. Flags are only ever set to true and never
	/// cleared here, so an achievement already marked as rewarded stays marked. For example, if
	/// Steam reports "WinE1" as unlocked, the flag at index 8 (WinE1's position) becomes true.
	/// </summary>
	void ProcessLoadedAchievementOnFirstPlaySteam()
	{
		int i = 0;
		string achievementID;
		bool b = false;
		for (i = 0; i < (int)Achievement.NumAchievements; ++i)
		{
			achievementID = Instance.GetAchievementID((Achievement)i);
		
			if (achievementID == null)
				 continue;
		
			// The out value b reports whether the current Steam user has unlocked this
			// achievement. It is reused on every pass of the loop.
			SteamUserStats.GetAchievement(achievementID, out b);
			
			if (b)
			{
				DataManager.Instance.CurrentUser.achievementAwardGiven[i] = true;
			}
		}
	}
	/// <summary>
	/// Does the same job as ProcessLoadedAchievementOnFirstPlaySteam, but reads from Unity Social
	/// IAchievement data instead of querying Steam. It logs and returns early on a null or empty
	/// array.
	/// </summary>
	private static void ProcessLoadedAchievementOnFirstPlay(IAchievement[] achievements)
	{
		if (achievements == null || achievements.Length == 0)
		{
			Debug.Log("No achievements found.");
			return;
		}
		
		if (achievements != null)
		{
			for (int i = 0; i < achievements.Length; ++i)
			{
                if (achievements[i] != null)
                {
                    // IDs that match no steamAchievementIDs entry come back as NumAchievements and
                    // are skipped by the check below, so unknown IDs never index the flag array.
                    Achievement achievement = Instance.GetAchievementEnum(achievements[i].id);				
				
                    if (achievement != Achievement.NumAchievements && achievements[i].completed)
                    {
                        DataManager.Instance.CurrentUser.achievementAwardGiven[(int)achievement] = true;
                    }
                }
			}
		}
	}
	/// <summary>
	/// Linear search over every Achievement value, comparing each ID string with the given one by
	/// exact, case-sensitive equality. For example, "WinEC1" returns WinEC1, while "winec1", null
	/// or an unknown name returns NumAchievements.
	/// </summary>
	Achievement GetAchievementEnum(string id)
	{
		for (int i = 0; i < (int)Achievement.NumAchievements; ++i)
		{
			if (GetAchievementID((Achievement)i).Equals( id ))
			{
				return (Achievement)i;
			}
		}
		
		return Achievement.NumAchievements;
	}
	
	/// <summary>
	/// Returns without contacting Steam while the current user is in any club mode, so no
	/// achievement can be unlocked there. Otherwise the achievement is passed on as fully complete.
	/// </summary>
	public void UnlockAchievement(Achievement achievement)
	{
		if (DataManager.Instance.CurrentUser.playingAnyClubMode)
			return;
		
		SetAchievementProgress(achievement, 100.0f);
	}
	
	/// <summary>
	/// The progress argument is not read in this body. When Steam is initialised, the achievement
	/// is set as unlocked outright. Nothing happens when Steam is not initialised.
	/// </summary>
	public void SetAchievementProgress(Achievement achievement, double progress)
	{
		if (SteamManager.Initialized)
		{
			string steamID = GetAchievementID(achievement);
		
			if (steamID == null)
				return;
			
			// SetAchievement only changes Steam's local copy; StoreStats right after it is what
			// sends the change to Steam's servers.
			SteamUserStats.SetAchievement(steamID);
			SteamUserStats.StoreStats();
		}
	}
	
	/// <summary>
	/// Direct array lookup with no bounds check, so the argument must be a real achievement below
	/// NumAchievements.
	/// </summary>
	public string GetAchievementID(Achievement achievement)
	{
			return steamAchievementIDs[(int)achievement];
	}
	
	/// <summary>
	/// The trophy-winning achievements (the league, cup and European wins, the treble, the double,
	/// ten league titles and back-to-back promotions) return Tactical. The other listed
	/// achievements return Coins. ManagerOfTheMonth, EarnNewContract and NumAchievements match no
	/// case and return None.
	/// </summary>
	public AchievementRewardType GetAchievementRewardType(Achievement achievement)
	{
		switch (achievement) {
		case Achievement.DoTheTreble:
		case Achievement.WinE1:
		case Achievement.WinE2:
		case Achievement.WinE3:
		case Achievement.WinE4:
		case Achievement.WinE5:
		case Achievement.WinF1:
		case Achievement.WinF2:
		case Achievement.WinG1:
		case Achievement.WinG2:
		case Achievement.WinI1:
		case Achievement.WinI2:
		case Achievement.WinS1:
		case Achievement.WinS2:
		case Achievement.WinSco1:
		case Achievement.WinSco2:
		case Achievement.WinP1:
		case Achievement.WinN1:
		case Achievement.WinT1:
		case Achievement.WinR1:
		case Achievement.WinUS1:
		case Achievement.WinA1:
		case Achievement.WinB1:
		case Achievement.WinM1:
		case Achievement.WinEC1:
		case Achievement.WinEC2:
		case Achievement.WinEC3:
		case Achievement.WinEC4:
		case Achievement.WinFC1:
		case Achievement.WinGC1:
		case Achievement.WinIC1:
		case Achievement.WinSC1:
		case Achievement.WinAC1:
		case Achievement.WinBC1:
		case Achievement.WinMC1:
		case Achievement.WinNC1:
		case Achievement.WinPC1:
		case Achievement.WinRC1:
		case Achievement.WinScoC1:
		case Achievement.WinTC1:
		case Achievement.WinUSC1:
		case Achievement.WinChampionsLeague:
		case Achievement.WinEurpaLeague:
		case Achievement.WinLeagueAndCupDouble:
		case Achievement.Win10LeagueTitles:
		case Achievement.BackToBackPromotions:
			return AchievementRewardType.Tactical;
		case Achievement.MeetTarget:
		case Achievement.GiantKiller:
		case Achievement.TenGamesUnbeaten:
		case Achievement.WinLeagueGame:
		case Achievement.KeepCleanSheet:
		case Achievement.FireManagerAfterLosingStreak:
		case Achievement.PromoteYouthPlayer:
		case Achievement.SignPlayer1Mil:
		case Achievement.SignPlayer10Mil:
		case Achievement.SignPlayer30Mil:
		case Achievement.SignPlayer50Mil:
		case Achievement.BounceBack:
		case Achievement.UpgradeYouth:
		case Achievement.UpgradeTraining:
		case Achievement.UpgradeSeating:
		case Achievement.UpgradeFacilities:
		case Achievement.Play100ConsecutiveDays:
		case Achievement.Play10Seasons:
		case Achievement.Play20Seasons:
		case Achievement.StadiumSellOut:
		case Achievement.HomeAttendance10000:
		case Achievement.HomeAttendance20000:
		case Achievement.HomeAttendance40000:
		case Achievement.HomeAttendance80000:
		case Achievement.SeasonUnbeaten:
		case Achievement.SellPlayerFor10Mil:
		case Achievement.SellPlayerFor20Mil:
		case Achievement.SellPlayerFor40Mil:
		case Achievement.Achieve1MilRevenue:
		case Achievement.Achieve100MilRevenue:
		case Achievement.Achieve1BilRevenue:
		case Achievement.HireU23Manager:
		case Achievement.HireOverseasScout:
		case Achievement.ManageClubInDifferentCountry:
		case Achievement.Make500PassesInMatch:
		case Achievement.Have20ShotsOnTargetInAMatch:
		case Achievement.Win3LeagueTitles:
		case Achievement.Win5LeagueTitles:
		case Achievement.Achieve3Promotions:
		case Achievement.Achieve3CupWins:
		case Achievement.Win3GamesInARow:
		case Achievement.Win10GamesInARow:
		case Achievement.Generate10MillTransferProfit:
		case Achievement.Generate50MillTransferProfit:
		case Achievement.Sign50Players:
		case Achievement.Sign100Players:
		case Achievement.ScoreLastMinuteWinner:
		case Achievement.WinOnPenalties:
		case Achievement.Have90PlusRatedSquad:
		case Achievement.Have90PlusRatedStaff:
		case Achievement.Sign10MillSponsorshipDeal:
		case Achievement.Sign100MillSponsorshipDeal:
			return AchievementRewardType.Coins;
		}
		
		return AchievementRewardType.None;
	}
	
	/// <summary>
	/// The meaning of the value depends on GetAchievementRewardType for the same achievement. For
	/// example, WinChampionsLeague is Tactical and returns 3, MeetTarget is Coins and returns 1000,
	/// and ManagerOfTheMonth is None and returns 0. Values not listed, such as NumAchievements,
	/// return 0.
	/// </summary>
	public float GetAchievementRewardAmount(Achievement achievement)
	{
		switch (achievement) {
		case Achievement.MeetTarget:
			return 1000.0f;
		case Achievement.GiantKiller:
			return 300.0f;
		case Achievement.TenGamesUnbeaten:
			return 300.0f;
		case Achievement.ManagerOfTheMonth:
			return 0.0f;
		case Achievement.EarnNewContract:
			return 500.0f;
		case Achievement.WinLeagueGame:
			return 200.0f;
		case Achievement.KeepCleanSheet:
			return 200.0f;
		
		// The small values from here down to WinLeagueAndCupDouble are Tactical amounts, not coin
		// sums.
		case Achievement.DoTheTreble:
			return 3;
		case Achievement.WinE1:
			return 2;
		case Achievement.WinE2:
		case Achievement.WinE3:
		case Achievement.WinE4:
		case Achievement.WinE5:
		case Achievement.WinF2:
		case Achievement.WinG2:
		case Achievement.WinI2:
		case Achievement.WinS2:
		case Achievement.WinSco2:
		case Achievement.WinP1:
		case Achievement.WinN1:
		case Achievement.WinT1:
		case Achievement.WinR1:
		case Achievement.WinUS1:
		case Achievement.WinA1:
		case Achievement.WinB1:
		case Achievement.WinM1:
		case Achievement.WinEC1:
		case Achievement.WinFC1:
		case Achievement.WinGC1:
		case Achievement.WinIC1:
		case Achievement.WinSC1:
			return 1;
		case Achievement.WinF1:
			return 2;
		case Achievement.WinG1:
			return 2;
		case Achievement.WinI1:
			return 2;
		case Achievement.WinS1:
			return 2;
		case Achievement.WinSco1:
			return 1;
			
		case Achievement.WinEC2:
		case Achievement.WinEC3:
		case Achievement.WinEC4:
		case Achievement.WinAC1:
		case Achievement.WinBC1:
		case Achievement.WinMC1:
		case Achievement.WinNC1:
		case Achievement.WinPC1:
		case Achievement.WinRC1:
		case Achievement.WinScoC1:
		case Achievement.WinTC1:
		case Achievement.WinUSC1:
			// The float literal 0.5f keeps the half unit; the whole-number returns around it
			// convert from int to float without loss.
			return 0.5f;
			
		case Achievement.WinChampionsLeague:
			return 3;
		case Achievement.WinEurpaLeague:
			return 2;
		case Achievement.WinLeagueAndCupDouble:
			return 2;
			
		case Achievement.FireManagerAfterLosingStreak:
			return 150.0f;
		case Achievement.PromoteYouthPlayer:
			return 150.0f;
		case Achievement.SignPlayer1Mil:
			return 150.0f;
		case Achievement.SignPlayer10Mil:
			return 200.0f;
		case Achievement.SignPlayer30Mil:
			return 300.0f;
		case Achievement.SignPlayer50Mil:
			return 300.0f;
		case Achievement.BounceBack:
			return 300.0f;
		case Achievement.UpgradeYouth:
			return 200.0f;
		case Achievement.UpgradeTraining:
			return 200.0f;
		case Achievement.UpgradeSeating:
			return 200.0f;
		case Achievement.UpgradeFacilities:
			return 300.0f;
		case Achievement.Play100ConsecutiveDays:
			return 500.0f;
		case Achievement.Play10Seasons:
			return 750.0f;
		case Achievement.Play20Seasons:
			return 1000.0f;
		case Achievement.StadiumSellOut:
			return 300.0f;
		case Achievement.HomeAttendance10000:
		case Achievement.HomeAttendance20000:
		case Achievement.HomeAttendance40000:
			return 300.0f;
		case Achievement.HomeAttendance80000:
			return 500.0f;
		case Achievement.SeasonUnbeaten:
			return 1000.0f;
		case Achievement.SellPlayerFor10Mil:
			return 200.0f;
		case Achievement.SellPlayerFor20Mil:
			return 300.0f;
		case Achievement.SellPlayerFor40Mil:
			return 500.0f;
		case Achievement.Achieve1MilRevenue:
			return 100.0f;
		case Achievement.Achieve100MilRevenue:
			return 300.0f;
		case Achievement.Achieve1BilRevenue:
			return 500.0f;
		case Achievement.HireU23Manager:
			return 300.0f;
		case Achievement.HireOverseasScout:
			return 300.0f;
		case Achievement.ManageClubInDifferentCountry:
			return 200.0f;
		case Achievement.Make500PassesInMatch:
			return 200.0f;
		case Achievement.Have20ShotsOnTargetInAMatch:
			return 200.0f;

		// Win10LeagueTitles and BackToBackPromotions sit among the coin amounts but are Tactical
		// in GetAchievementRewardType, so their 2 is a Tactical amount.
		case Achievement.Win3LeagueTitles:
			return 1000.0f;
		case Achievement.Win5LeagueTitles:
			return 1500.0f;
		case Achievement.Win10LeagueTitles:
			return 2;
		case Achievement.BackToBackPromotions:
			return 2;
		case Achievement.Achieve3Promotions:
			return 500.0f;
		case Achievement.Achieve3CupWins:
			return 500.0f;
		case Achievement.Win3GamesInARow:
			return 300.0f;
		case Achievement.Win10GamesInARow:
			return 1000.0f;
		case Achievement.Generate10MillTransferProfit:
			return 300.0f;
		case Achievement.Generate50MillTransferProfit:
			return 500.0f;
		case Achievement.Sign50Players:
			return 500.0f;
		case Achievement.Sign100Players:
			return 1000.0f;
		case Achievement.ScoreLastMinuteWinner:
			return 200.0f;
		case Achievement.WinOnPenalties:
			return 200.0f;
		case Achievement.Have90PlusRatedSquad:
			return 500.0f;
		case Achievement.Have90PlusRatedStaff:
			return 500.0f;
		case Achievement.Sign10MillSponsorshipDeal:
			return 500.0f;
		case Achievement.Sign100MillSponsorshipDeal:
			return 1000.0f;
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// Returns the localised text for an achievement through I2 Localization's generated
	/// ScriptLocalization properties, which are read at call time in the active language.
	/// MeetTarget has no case here, so it and NumAchievements fall through to the enum name, giving
	/// "MeetTarget" and "NumAchievements".
	/// </summary>
	public string GetAchievementObtainString(Achievement achievement)
	{
		switch (achievement) {
		case Achievement.GiantKiller:
			return ScriptLocalization.GiantKiller;
		case Achievement.TenGamesUnbeaten:
			return ScriptLocalization.TenGamesUnbeaten;
		case Achievement.ManagerOfTheMonth:
			return ScriptLocalization.ManagerOfTheMonthDesc;
		case Achievement.EarnNewContract:
			return ScriptLocalization.EarnNewContract;
		case Achievement.WinLeagueGame:
			return ScriptLocalization.WinLeagueGame;
		case Achievement.KeepCleanSheet:
			return ScriptLocalization.KeepCleanSheet;
		
		case Achievement.DoTheTreble:
			return ScriptLocalization.DoTheTreble;
		case Achievement.WinE1:
			return ScriptLocalization.WinE1;
		case Achievement.WinE2:
			return ScriptLocalization.WinE2;
		case Achievement.WinE3:
			return ScriptLocalization.WinE3;
		case Achievement.WinE4:
			return ScriptLocalization.WinE4;
		case Achievement.WinE5:
			return ScriptLocalization.WinE5;
		case Achievement.WinF1:
			return ScriptLocalization.WinF1;
		case Achievement.WinF2:
			return ScriptLocalization.WinF1;
		case Achievement.WinG1:
			return ScriptLocalization.WinG1;
		case Achievement.WinG2:
			return ScriptLocalization.WinG2;
		case Achievement.WinI1:
			return ScriptLocalization.WinI1;
		case Achievement.WinI2:
			return ScriptLocalization.WinI2;
		case Achievement.WinS1:
			return ScriptLocalization.WinS1;
		case Achievement.WinS2:
			return ScriptLocalization.WinS2;
		case Achievement.WinSco1:
			return ScriptLocalization.WinSco1;
		case Achievement.WinSco2:
			return ScriptLocalization.WinSco2;
		case Achievement.WinP1:
			return ScriptLocalization.WinP1;
		case Achievement.WinN1:
			return ScriptLocalization.WinN1;
		case Achievement.WinT1:
			return ScriptLocalization.WinT1;
		case Achievement.WinR1:
			return ScriptLocalization.WinR1;
		case Achievement.WinUS1:
			return ScriptLocalization.WinUS1;
		case Achievement.WinA1:
			return ScriptLocalization.WinA1;
		case Achievement.WinB1:
			return ScriptLocalization.WinB1;
		case Achievement.WinM1:
			return ScriptLocalization.WinM1;
		case Achievement.WinEC1:
			return ScriptLocalization.WinEC1;
		case Achievement.WinEC2:
			return ScriptLocalization.WinEC2;
		case Achievement.WinEC3:
			return ScriptLocalization.WinEC3;
		case Achievement.WinEC4:
			return ScriptLocalization.WinEC4;
		case Achievement.WinFC1:
			return ScriptLocalization.WinFC1;
		case Achievement.WinGC1:
			return ScriptLocalization.WinGC1;
		case Achievement.WinIC1:
			return ScriptLocalization.WinIC1;
		case Achievement.WinSC1:
			return ScriptLocalization.WinSC1;
		case Achievement.WinAC1:
			return ScriptLocalization.WinAC1;
		case Achievement.WinBC1:
			return ScriptLocalization.WinBC1;
		case Achievement.WinMC1:
			return ScriptLocalization.WinMC1;
		case Achievement.WinNC1:
			return ScriptLocalization.WinNC1;
		case Achievement.WinPC1:
			return ScriptLocalization.WinPC1;
		case Achievement.WinRC1:
			return ScriptLocalization.WinRC1;
		case Achievement.WinScoC1:
			return ScriptLocalization.WinScoC1;
		case Achievement.WinTC1:
			return ScriptLocalization.WinTC1;
		case Achievement.WinUSC1:
			return ScriptLocalization.WinUSC1;
		case Achievement.WinChampionsLeague:
			return ScriptLocalization.WinChampionsLeague;
		case Achievement.WinEurpaLeague:
			return ScriptLocalization.WinEurpaLeague;
		case Achievement.WinLeagueAndCupDouble:
			return ScriptLocalization.WinLeagueAndCupDouble;
		
		case Achievement.FireManagerAfterLosingStreak:
			return ScriptLocalization.FireManagerAfterLosingStreak;
		case Achievement.PromoteYouthPlayer:
			return ScriptLocalization.PromoteYouthPlayer;
		case Achievement.SignPlayer1Mil:
			return ScriptLocalization.SignPlayer1Mil;
		case Achievement.SignPlayer10Mil:
			return ScriptLocalization.SignPlayer10Mil;
		case Achievement.SignPlayer30Mil:
			return ScriptLocalization.SignPlayer30Mil;
		case Achievement.SignPlayer50Mil:
			return ScriptLocalization.SignPlayer50Mil;
		case Achievement.BounceBack:
			return ScriptLocalization.BounceBack;
		case Achievement.UpgradeYouth:
			return ScriptLocalization.UpgradeYouth;
		case Achievement.UpgradeTraining:
			return ScriptLocalization.UpgradeTraining;
		case Achievement.UpgradeSeating:
			return ScriptLocalization.UpgradeSeating;
		case Achievement.UpgradeFacilities:
			return ScriptLocalization.UpgradeFacilities;
		
		case Achievement.Play100ConsecutiveDays:
			return ScriptLocalization.Play100ConsecutiveDays;
		case Achievement.Play10Seasons:
			return ScriptLocalization.Play10Seasons;
		case Achievement.Play20Seasons:
			return ScriptLocalization.Play20Seasons;
		case Achievement.StadiumSellOut:
			return ScriptLocalization.StadiumSellOut;
		case Achievement.HomeAttendance10000:
			return ScriptLocalization.HomeAttendance10000;
		case Achievement.HomeAttendance20000:
			return ScriptLocalization.HomeAttendance20000;
		case Achievement.HomeAttendance40000:
			return ScriptLocalization.HomeAttendance40000;
		case Achievement.HomeAttendance80000:
			return ScriptLocalization.HomeAttendance80000;
		case Achievement.SeasonUnbeaten:
			return ScriptLocalization.SeasonUnbeaten;
		case Achievement.SellPlayerFor10Mil:
			return ScriptLocalization.SellPlayerFor10Mil;
		case Achievement.SellPlayerFor20Mil:
			return ScriptLocalization.SellPlayerFor20Mil;
		case Achievement.SellPlayerFor40Mil:
			return ScriptLocalization.SellPlayerFor40Mil;
		case Achievement.Achieve1MilRevenue:
			return ScriptLocalization.Achieve1MilRevenue;
		case Achievement.Achieve100MilRevenue:
			return ScriptLocalization.Achieve100MilRevenue;
		case Achievement.Achieve1BilRevenue:
			return ScriptLocalization.Achieve1BilRevenue;
		case Achievement.HireU23Manager:
			return ScriptLocalization.HireU23Manager;
		case Achievement.HireOverseasScout:
			return ScriptLocalization.HireOverseasScout;
		case Achievement.ManageClubInDifferentCountry:
			return ScriptLocalization.ManageClubInDifferentCountry;
		case Achievement.Make500PassesInMatch:
			return ScriptLocalization.Make500PassesInMatch;
		case Achievement.Have20ShotsOnTargetInAMatch:
			return ScriptLocalization.Have20ShotsOnTargetInAMatch;
		case Achievement.Win3LeagueTitles:
			return ScriptLocalization.Win3LeagueTitles;
		case Achievement.Win5LeagueTitles:
			return ScriptLocalization.Win5LeagueTitles;
		case Achievement.Win10LeagueTitles:
			return ScriptLocalization.Win10LeagueTitles;
		case Achievement.BackToBackPromotions:
			return ScriptLocalization.BackToBackPromotions;
		case Achievement.Achieve3Promotions:
			return ScriptLocalization.Achieve3Promotions;
		case Achievement.Achieve3CupWins:
			return ScriptLocalization.Achieve3CupWins;
		case Achievement.Win3GamesInARow:
			return ScriptLocalization.Win3GamesInARow;
		case Achievement.Win10GamesInARow:
			return ScriptLocalization.Win10GamesInARow;
		case Achievement.Generate10MillTransferProfit:
			return ScriptLocalization.Generate10MillTransferProfit;
		case Achievement.Generate50MillTransferProfit:
			return ScriptLocalization.Generate50MillTransferProfit;
		case Achievement.Sign50Players:
			return ScriptLocalization.Sign50Players;
		case Achievement.Sign100Players:
			return ScriptLocalization.Sign100Players;
		case Achievement.ScoreLastMinuteWinner:
			return ScriptLocalization.ScoreLastMinuteWinner;
		case Achievement.WinOnPenalties:
			return ScriptLocalization.WinOnPenalties;
		case Achievement.Have90PlusRatedSquad:
			return ScriptLocalization.Have90PlusRatedSquad;
		case Achievement.Have90PlusRatedStaff:
			return ScriptLocalization.Have90PlusRatedStaff;
		case Achievement.Sign10MillSponsorshipDeal:
			return ScriptLocalization.Sign10MillSponsorshipDeal;
		case Achievement.Sign100MillSponsorshipDeal:
			return ScriptLocalization.Sign100MillSponsorshipDeal;
		}
		
		// Fallback for unlisted values: the bare enum name, which is not localised.
		return achievement.ToString();
	}
	
	/// <summary>
	/// Works like GetAchievementObtainString, but reads the ACH-suffixed localisation terms. It has
	/// the same fallback to the enum name, which MeetTarget also reaches.
	/// </summary>
	public string GetAchievementWonString(Achievement achievement)
	{
		switch (achievement) {
		case Achievement.GiantKiller:
			return ScriptLocalization.GiantKillerACH;
		case Achievement.TenGamesUnbeaten:
			return ScriptLocalization.TenGamesUnbeatenACH;
		case Achievement.ManagerOfTheMonth:
			return ScriptLocalization.ManagerOfTheMonthACH;
		case Achievement.EarnNewContract:
			return ScriptLocalization.EarnNewContractACH;
		case Achievement.WinLeagueGame:
			return ScriptLocalization.WinLeagueGameACH;
		case Achievement.KeepCleanSheet:
			return ScriptLocalization.KeepCleanSheetACH;
		
		case Achievement.DoTheTreble:
			return ScriptLocalization.DoTheTrebleACH;
		case Achievement.WinE1:
			return ScriptLocalization.WinE1ACH;
		case Achievement.WinE2:
			return ScriptLocalization.WinE2ACH;
		case Achievement.WinE3:
			return ScriptLocalization.WinE3ACH;
		case Achievement.WinE4:
			return ScriptLocalization.WinE4ACH;
		case Achievement.WinE5:
			return ScriptLocalization.WinE5ACH;
		case Achievement.WinF1:
			return ScriptLocalization.WinF1ACH;
		case Achievement.WinF2:
			return ScriptLocalization.WinF1ACH;
		case Achievement.WinG1:
			return ScriptLocalization.WinG1ACH;
		case Achievement.WinG2:
			return ScriptLocalization.WinG2ACH;
		case Achievement.WinI1:
			return ScriptLocalization.WinI1ACH;
		case Achievement.WinI2:
			return ScriptLocalization.WinI2ACH;
		case Achievement.WinS1:
			return ScriptLocalization.WinS1ACH;
		case Achievement.WinS2:
			return ScriptLocalization.WinS2ACH;
		case Achievement.WinSco1:
			return ScriptLocalization.WinSco1ACH;
		case Achievement.WinSco2:
			return ScriptLocalization.WinSco2ACH;
		case Achievement.WinP1:
			return ScriptLocalization.WinP1ACH;
		case Achievement.WinN1:
			return ScriptLocalization.WinN1ACH;
		case Achievement.WinT1:
			return ScriptLocalization.WinT1ACH;
		case Achievement.WinR1:
			return ScriptLocalization.WinR1ACH;
		case Achievement.WinUS1:
			return ScriptLocalization.WinUS1ACH;
		case Achievement.WinA1:
			return ScriptLocalization.WinA1ACH;
		case Achievement.WinB1:
			return ScriptLocalization.WinB1ACH;
		case Achievement.WinM1:
			return ScriptLocalization.WinM1ACH;
		case Achievement.WinEC1:
			return ScriptLocalization.WinEC1ACH;
		case Achievement.WinEC2:
			return ScriptLocalization.WinEC2ACH;
		case Achievement.WinEC3:
			return ScriptLocalization.WinEC3ACH;
		case Achievement.WinEC4:
			return ScriptLocalization.WinEC4ACH;
		case Achievement.WinFC1:
			return ScriptLocalization.WinFC1ACH;
		case Achievement.WinGC1:
			return ScriptLocalization.WinGC1ACH;
		case Achievement.WinIC1:
			return ScriptLocalization.WinIC1ACH;
		case Achievement.WinSC1:
			return ScriptLocalization.WinSC1ACH;
		case Achievement.WinAC1:
			return ScriptLocalization.WinAC1ACH;
		case Achievement.WinBC1:
			return ScriptLocalization.WinBC1ACH;
		case Achievement.WinMC1:
			return ScriptLocalization.WinMC1ACH;
		case Achievement.WinNC1:
			return ScriptLocalization.WinNC1ACH;
		case Achievement.WinPC1:
			return ScriptLocalization.WinPC1ACH;
		case Achievement.WinRC1:
			return ScriptLocalization.WinRC1ACH;
		case Achievement.WinScoC1:
			return ScriptLocalization.WinScoC1ACH;
		case Achievement.WinTC1:
			return ScriptLocalization.WinTC1ACH;
		case Achievement.WinUSC1:
			return ScriptLocalization.WinUSC1ACH;
		case Achievement.WinChampionsLeague:
			return ScriptLocalization.WinChampionsLeagueACH;
		case Achievement.WinEurpaLeague:
			return ScriptLocalization.WinEurpaLeagueACH;
		case Achievement.WinLeagueAndCupDouble:
			return ScriptLocalization.WinLeagueAndCupDoubleACH;
		
		case Achievement.FireManagerAfterLosingStreak:
			return ScriptLocalization.FireManagerAfterLosingStreakACH;
		case Achievement.PromoteYouthPlayer:
			return ScriptLocalization.PromoteYouthPlayerACH;
		case Achievement.SignPlayer1Mil:
			return ScriptLocalization.SignPlayer1MilACH;
		case Achievement.SignPlayer10Mil:
			return ScriptLocalization.SignPlayer10MilACH;
		case Achievement.SignPlayer30Mil:
			return ScriptLocalization.SignPlayer30MilACH;
		case Achievement.SignPlayer50Mil:
			return ScriptLocalization.SignPlayer50MilACH;
		case Achievement.BounceBack:
			return ScriptLocalization.BounceBackACH;
		case Achievement.UpgradeYouth:
			return ScriptLocalization.UpgradeYouthACH;
		case Achievement.UpgradeTraining:
			return ScriptLocalization.UpgradeTrainingACH;
		case Achievement.UpgradeSeating:
			return ScriptLocalization.UpgradeSeatingACH;
		case Achievement.UpgradeFacilities:
			return ScriptLocalization.UpgradeFacilitiesACH;
		
		case Achievement.Play100ConsecutiveDays:
			return ScriptLocalization.Play100ConsecutiveDaysACH;
		case Achievement.Play10Seasons:
			return ScriptLocalization.Play10SeasonsACH;
		case Achievement.Play20Seasons:
			return ScriptLocalization.Play20SeasonsACH;
		case Achievement.StadiumSellOut:
			return ScriptLocalization.StadiumSellOutACH;
		case Achievement.HomeAttendance10000:
			return ScriptLocalization.HomeAttendance10000ACH;
		case Achievement.HomeAttendance20000:
			return ScriptLocalization.HomeAttendance20000ACH;
		case Achievement.HomeAttendance40000:
			return ScriptLocalization.HomeAttendance40000ACH;
		case Achievement.HomeAttendance80000:
			return ScriptLocalization.HomeAttendance80000ACH;
		case Achievement.SeasonUnbeaten:
			return ScriptLocalization.SeasonUnbeatenACH;
		case Achievement.SellPlayerFor10Mil:
			return ScriptLocalization.SellPlayerFor10MilACH;
		case Achievement.SellPlayerFor20Mil:
			return ScriptLocalization.SellPlayerFor20MilACH;
		case Achievement.SellPlayerFor40Mil:
			return ScriptLocalization.SellPlayerFor40MilACH;
		case Achievement.Achieve1MilRevenue:
			return ScriptLocalization.Achieve1MilRevenueACH;
		case Achievement.Achieve100MilRevenue:
			return ScriptLocalization.Achieve100MilRevenueACH;
		case Achievement.Achieve1BilRevenue:
			return ScriptLocalization.Achieve1BilRevenueACH;
		case Achievement.HireU23Manager:
			return ScriptLocalization.HireU23ManagerACH;
		case Achievement.HireOverseasScout:
			return ScriptLocalization.HireOverseasScoutACH;
		case Achievement.ManageClubInDifferentCountry:
			return ScriptLocalization.ManageClubInDifferentCountryACH;
		case Achievement.Make500PassesInMatch:
			return ScriptLocalization.Make500PassesInMatchACH;
		case Achievement.Have20ShotsOnTargetInAMatch:
			return ScriptLocalization.Have20ShotsOnTargetInAMatchACH;
		case Achievement.Win3LeagueTitles:
			return ScriptLocalization.Win3LeagueTitlesACH;
		case Achievement.Win5LeagueTitles:
			return ScriptLocalization.Win5LeagueTitlesACH;
		case Achievement.Win10LeagueTitles:
			return ScriptLocalization.Win10LeagueTitlesACH;
		case Achievement.BackToBackPromotions:
			return ScriptLocalization.BackToBackPromotionsACH;
		case Achievement.Achieve3Promotions:
			return ScriptLocalization.Achieve3PromotionsACH;
		case Achievement.Achieve3CupWins:
			return ScriptLocalization.Achieve3CupWinsACH;
		case Achievement.Win3GamesInARow:
			return ScriptLocalization.Win3GamesInARowACH;
		case Achievement.Win10GamesInARow:
			return ScriptLocalization.Win10GamesInARowACH;
		case Achievement.Generate10MillTransferProfit:
			return ScriptLocalization.Generate10MillTransferProfitACH;
		case Achievement.Generate50MillTransferProfit:
			return ScriptLocalization.Generate50MillTransferProfitACH;
		case Achievement.Sign50Players:
			return ScriptLocalization.Sign50PlayersACH;
		case Achievement.Sign100Players:
			return ScriptLocalization.Sign100PlayersACH;
		case Achievement.ScoreLastMinuteWinner:
			return ScriptLocalization.ScoreLastMinuteWinnerACH;
		case Achievement.WinOnPenalties:
			return ScriptLocalization.WinOnPenaltiesACH;
		case Achievement.Have90PlusRatedSquad:
			return ScriptLocalization.Have90PlusRatedSquadACH;
		case Achievement.Have90PlusRatedStaff:
			return ScriptLocalization.Have90PlusRatedStaffACH;
		case Achievement.Sign10MillSponsorshipDeal:
			return ScriptLocalization.Sign10MillSponsorshipDealACH;
		case Achievement.Sign100MillSponsorshipDeal:
			return ScriptLocalization.Sign100MillSponsorshipDealACH;
		}
		
		return achievement.ToString();
	}
	
	/// <summary>
	/// Reads from Steam only; the Social-based ProcessLoadedAchievementOnFirstPlay is not called
	/// here. It uses Steam directly and does not check SteamManager.Initialized first.
	/// </summary>
	public void CheckForCompletedAchievementsOnFirstPlay()
	{
        ProcessLoadedAchievementOnFirstPlaySteam();
	}
	
	/// <summary>
	/// Uses Unity's Social leaderboard UI, not the Steam leaderboard handle kept in
	/// steamLeaderboard.
	/// </summary>
	public static void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}
	
		
	/// <summary>
	/// Runs when Steam answers an UploadLeaderboardScore call. It treats the upload as failed when
	/// the I/O failure flag is set or m_bSuccess is anything other than 1, and otherwise logs the
	/// score Steam recorded.
	/// </summary>
	private static void OnLeaderboardUploadResult(LeaderboardScoreUploaded_t pCallback, bool failure)
	{
		if(pCallback.m_bSuccess!=1 || failure)
		{
			Debug.Log("There was an error uploading the LeaderboardScoreUploaded_t.");
			return;
		}
		Debug.Log("Score uploaded and m_nScore is : "+pCallback.m_nScore);
	}

	static void HighScoreCheck(bool result)
	{ 
	}
	/// <summary>
	/// Filled in only by OnLeaderboardFindResult. Until that callback has run, it holds the default
	/// value, so PostToLeaderboard calls made before then pass that value to Steam.
	/// </summary>
	static SteamLeaderboard_t steamLeaderboard;
	
	/// <summary>
	/// Static for the same reason as findLeaderboadResult: it keeps the upload callback registered
	/// until Steam responds.
	/// </summary>
	private static CallResult<LeaderboardScoreUploaded_t> uploadResult = new CallResult<LeaderboardScoreUploaded_t>();
	/// <summary>
	/// Uploads the reputation value as this user's score on the leaderboard found by ManagedInit,
	/// and does nothing when Steam is not initialised. KeepBest tells Steam to keep the user's
	/// existing score if it ranks higher than the new one.
	/// </summary>
	public static void PostToLeaderboard(int reputation)
	{
		if (SteamManager.Initialized)
		{
			// Passing null with a count of 0 attaches no extra detail data to the score.
			SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(steamLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, reputation, null, 0);
			// The outcome is reported later through OnLeaderboardUploadResult, not on return.
			uploadResult.Set(hSteamAPICall, OnLeaderboardUploadResult);
			
		}
	}
	
}
