/*
 * Loads, saves and resets the game's user, club, staff and player data. The data lives as binary
 * files in the persistent data folder, either at its root (slot 0, the bundled data copied from
 * streaming assets) or in rotating save slots 1 to 3, or it is pulled from cloud storage through
 * Firebase. Control starts in Update, which waits for Firebase to be ready and then runs Login or
 * PostLogin; PostLogin copies the files if needed, and LoadGame starts the LoadData1 coroutine.
 * GlobalFilePath is shared state that the load, save and existence checks build their paths from,
 * and the PlayerPrefs keys LastSave and SaveVersion1 to 3 record which slot and format to use. A
 * failed local load calls ResetData, which clears the static managers and retries an older slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Firebase.Auth;
using Firebase.Storage;
using System.Linq;

/// <summary>
/// This class manages the game data. When the game is launched :
/// 1) Localisation is setup
/// 2) Data is copied from the streamingAssets folder to a persistent data path folder
/// 3) Login is called, if the login is not bypassed in LoginPanel then the loginPanel is brought in
/// 4) If a local save exists it may be loaded
/// 5a) On a new game Login calls PostLogin to load data from the default persistent data path folder
/// 5b) The User Creation scene is then loaded
/// 5c) On returning to the app data from the persistent data path folder is used until the user saves 
/// 6a) On loading a save game the data for the last used save slot is loaded into the class data
/// 6b) The Loading scene is then used to load the main game
/// </summary>

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance. Awake sets it, and a second DataManager that reaches Awake
    /// destroys itself instead of replacing it.
    /// </summary>
    private static DataManager _instance;
    [HideInInspector]
    public bool DataLoaded = false; // set to true if the Clubs, staff, player data has loaded successfully from the default assets folder or a saved game
    [HideInInspector]
    public CSDUser CurrentUser;
    /// <summary>
    /// Format version that every successful SaveGame writes to the slot's SaveVersion key.
    /// GetSaveVersion returns it for slot 0, and it is passed to the user, club and player
    /// deserializers.
    /// </summary>
    public const int SAVE_VERSION = 4;
    /// <summary>
    /// Master lists that LoadData1 fills from concatenated binary records and that the
    /// Save*ListBinary methods write back whole. ResetData clears them in place and keeps the list
    /// objects.
    /// </summary>
    public List<Club> Clubs;
    public List<Staff> Staff;
    public List<Player> Players;

    /// <summary>
    /// PlayerPrefs keys where SaveGame records the user's club name (empty when no club is set) and
    /// the in-game date of the local save.
    /// </summary>
    public static string localSaveClubPref = "LocalSaveClub";
    public static string localSaveGameDatePref = "LocalSaveGameDate";

    // Order list of staff makes recycling easy
    private Dictionary<StaffType, List<Staff>> _staffOrdered = new Dictionary<StaffType, List<Staff>>();
    /// <summary>
    /// Pool of players with ClubID 0 to -4, gathered at the end of player loading. GetEmptyPlayer
    /// takes from the front, PlayerRetired appends, and StaffAndPlayerRecycling reads the -4
    /// entries.
    /// </summary>
    public List<Player> EmptyPlayers = new List<Player>();        // For recycling

    /// <summary>
    /// Limit for the final AllDataInitialised wait in LoadData1. The timer adds Time.deltaTime each
    /// frame, and the load stops with an error once the timer passes 5 seconds.
    /// </summary>
    private float _dataTimeOut = 5.0f;      // How long to wait for the initialise check to complete (seconds)
    private float _dataTimeOutTimer;        // How long we've been waiting for the initialise check to complete (seconds)

    /// <summary>
    /// Each flag is set by LoadData1 after its data set loads. AllDataInitialised needs all four
    /// before the load can finish.
    /// </summary>
    private bool _clubsInit;                // Has the clubs binary data loaded & initialised?
    private bool _staffInit;                // Has the staff binary data loaded & initialised?
    private bool _playersInit;              // Has the players binary data loaded & initialised?
    private bool _fixturesInit;             // Has the fixture data initialised?

    public Text _progressText;              // quirky text to display progress of the game loading

    /// <summary>
    /// Created as en-US in Awake, so date handling that uses it does not depend on the device
    /// locale.
    /// </summary>
    public static System.Globalization.CultureInfo DateCulture;

    /// <summary>
    /// Mirrors the orientation chosen in SwitchOrientation. The PlayerPrefs key "Orientation"
    /// stores 0 for landscape and 1 for portrait.
    /// </summary>
    private static bool Landscape = true;

    /// <summary>
    /// LoadData1 waits on this before reading anything. It becomes true when
    /// CopyFilesToPersistentDataPath finishes, or when PostLogin finds the copy flag already set.
    /// </summary>
    private bool filesCopied = false;

    /// <summary>
    /// Built in PostLogin. SaveGame iterates this list to create the slot folder, so SaveGame must
    /// not run before PostLogin.
    /// </summary>
    private List<string> _dataFiles;    // List of files used for user data, club & fixture data throughout the game, these need to be copied at runtime from the streamingAssets folder to a persistent data path folder

    private const int SaveCount = 3;
    /// <summary>
    /// Year of the 7 June start date that LoadData1 sets when the user has no stored game date.
    /// </summary>
    public const int startYear = 2019;

    /// <summary>
    /// Shown by ResetData when loading from the root folder fails, or after the third failure. When
    /// it is not assigned, RestartLoadProcess runs instead.
    /// </summary>
    public BasePanel _corruptDataPopup;
    public LoginPanel loginPanel;
    public LoadSaveGamePanel loadSaveGamePanel;

    /// <summary>
    /// Cached from Application.persistentDataPath in Awake, so static methods such as Restart can
    /// build slot paths.
    /// </summary>
    private static string _persistentDataPath;
    /// <summary>
    /// Count of failed loads in this session. ResetData uses it to choose how many slots to step
    /// back. While it is non-zero, LoadData1 and the save-exists checks leave GlobalFilePath alone.
    /// </summary>
    private int _loadFailures;
    /// <summary>
    /// Limits the CorruptData backup to the first failed load of the session.
    /// </summary>
    private bool _errorsSaved;

    /// <summary>
    /// Returns the cached instance, or searches the scene for a DataManager when none is cached.
    /// The result is still null when the scene has none.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType(typeof(DataManager)) as DataManager;
            return _instance;
        }

        private set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// Clears the static reference only when it points at this object, so destroying a rejected
    /// duplicate leaves the real instance registered.
    /// </summary>
    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Folder, ending in a slash, that file reads and writes resolve against: the persistent root
    /// for slot 0, or the root plus "/N/" for slot N. Many methods reassign it, so its value
    /// depends on whichever of them ran last.
    /// </summary>
    public string GlobalFilePath { get; private set; }

    /// <summary>
    /// A second copy calls Destroy(this), which removes only this component, and returns before
    /// touching shared state. The stored orientation is applied here; the default of 0 means
    /// landscape.
    /// </summary>
    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            return;
        }
        _persistentDataPath = Application.persistentDataPath;
        Application.targetFrameRate = 60;
        DateCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

        _instance = this;
        GlobalFilePath = _persistentDataPath + "/";

        SwitchOrientation(PlayerPrefs.GetInt("Orientation", 0) == 0);
    }

    public static bool IsLandscape()
    {
        return Landscape;
    }

    /// <summary>
    /// Applies the orientation to the screen and persists it at once with PlayerPrefs.Save, so the
    /// choice does not wait for another save.
    /// </summary>
    public static void SwitchOrientation(bool landscape)
    {
        Landscape = landscape;
        if (landscape)
        {
            Screen.orientation = ScreenOrientation.LandscapeRight;
            PlayerPrefs.SetInt("Orientation", 0);
        }
        else
        {
            Screen.orientation = ScreenOrientation.Portrait;
            PlayerPrefs.SetInt("Orientation", 1);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the staff of one position whose ClubID is above zero. The dictionary indexer throws
    /// KeyNotFoundException if LoadData1 has not yet created the position lists.
    /// </summary>
    public List<Staff> GetStaffList(StaffType position)
    {
        return _staffOrdered[position].FindAll(s => s.ClubID > 0);
    }

    /// <summary>
    /// Takes the first player from the recycling pool. When the pool is empty it logs a warning and
    /// builds a new Player whose _pID is the current Players count; with 5000 players the new ID is
    /// 5000. The name is copied from a random existing player. For the user's own club, the
    /// nationality comes from the club's country with a 900 in 1000 chance; otherwise it is copied
    /// from another random player. The new player is appended to Players, so the next fallback
    /// player gets the next ID.
    /// </summary>
    public Player GetEmptyPlayer(Club forClub = null)
    {
        Player player = null;
        if (EmptyPlayers.Count > 0)
        {
            player = EmptyPlayers[0];
            EmptyPlayers.RemoveAt(0);
        }
        if (player == null)
        {
            Debug.LogWarning("Not enough empty players in pool");
            player = new Player();
            player._pID = (short)Players.Count;
            if (Players.Count > 0)
            {
                player.PlayerName = Players[UnityEngine.Random.Range(0, Players.Count)].PlayerName;
                // Local to home country
                if (forClub != null && GameController.Instance != null && forClub == GameController.Instance.GetMyClub() && UnityEngine.Random.Range(0, 1000) < 900)
                {
                    player.Nationality = Utils.GetNationality(forClub.GetCountry());
                }
                else
                {
                    player.Nationality = Players[UnityEngine.Random.Range(0, Players.Count)].Nationality;
                }
            }
            else
            {
                // Fallback used when there are no players to borrow a name and nationality from.
                player.PlayerName = "J.King";
                player.Nationality = "English";
            }
            Players.Add(player);
            return player;
        }
        return player;
    }

    /// <summary>
    /// Recycles retired people in three stages. First, each staff member with ClubID -4 takes the
    /// name, birth date and nationality of a ClubID -4 empty player, highest potential first, and
    /// that player takes the staff member's name and nationality. Next, every negative ClubID in
    /// both pools goes through IncrementClubID; free staff are then reassigned per position, up to
    /// the number that retired, and each position list is topped up with new staff. Finally,
    /// `amount` empty players are regenerated as new players.
    /// </summary>
    public void StaffAndPlayerRecycling()
    {
        // Get the staff to replace
        List<Staff> retiredStaff = Staff.FindAll(s => s.ClubID == -4);
        List<Player> retiredPlayers = EmptyPlayers.FindAll(p => p.ClubID == -4).OrderByDescending(p => p.Potential).ToList();
        var toBeAdded = new List<string>();
        Debug.Log("Year = " + DateManager.GetDate().Year + " Retired Players = " + retiredPlayers.Count);
        int[] staffCounts = new int[10];
        // Number of players regenerated at the end, scaled by the count of ClubID -4 players. More
        // than 1000 gives 270, fewer than 500 gives 90, and 500 to 1000 keeps 180.
        int amount = 180;
        if (retiredPlayers.Count > 1000)
        {
            amount = 270;
        }
        else if (retiredPlayers.Count < 500)
        {
            amount = 90;
        }
        // Counts retirements per position before any ClubID changes. The loop casts 0 to 9 to
        // StaffType, so it covers exactly the positions with those enum values.
        for (int i = 0; i < 10; i++)
        {
            staffCounts[i] = retiredStaff.FindAll(s => s.Position == (StaffType)i).Count;
        }
        // Pairs the i-th retired staff member with the i-th retired player. The loop stops at the
        // shorter list, so any extra staff keep their old identity.
        for (int i = 0; i < retiredStaff.Count; i++)
        {
            if (i >= retiredPlayers.Count)
                break;

            var name = retiredStaff[i].Name;
            var nationality = retiredStaff[i].Nationality;
            retiredStaff[i].Name = retiredPlayers[i].PlayerName;
            retiredStaff[i].DateOfBirth = retiredPlayers[i].DateOfBirth;
            retiredStaff[i].Nationality = retiredPlayers[i].Nationality;
            retiredPlayers[i].PlayerName = name;
            retiredPlayers[i].Nationality = nationality;
        }


        // Get the staff to replace
        retiredStaff = Staff.FindAll(s => s.ClubID < 0);
        // Selected again after the swap, so IncrementClubID runs on every negative ClubID entry,
        // not only the -4 ones.
        retiredPlayers = EmptyPlayers.FindAll(p => p.ClubID < 0);
        for (int i = 0; i < retiredStaff.Count; i++)
        {
            retiredStaff[i].IncrementClubID();
        }
        for (int i = 0; i < retiredPlayers.Count; i++)
        {
            retiredPlayers[i].IncrementClubID();
        }
        // After the increments, staff with ClubID 0 or below form the pool for reassignment.
        retiredStaff = Staff.FindAll(s => s.ClubID <= 0);
        List<Staff> staff = new List<Staff>();
        Club randomClub = null;
        for (int i = 0; i < 10; i++)
        {
            // Fills each position from ClubID 0 first, and adds -1, -2 and -3 only while still
            // short of staffCounts[i]. Example: with 4 retirements, 2 staff at ClubID 0 and 3 at
            // -1, the list holds 5, and the first 4 get SetClub(null).
            staff = retiredStaff.FindAll(s => s.ClubID == 0 && s.Position == (StaffType)i);
            if (staff.Count < staffCounts[i])
            {
                staff.AddRange(retiredStaff.FindAll(s => s.ClubID == -1 && s.Position == (StaffType)i));
                if (staff.Count < staffCounts[i])
                {
                    staff.AddRange(retiredStaff.FindAll(s => s.ClubID == -2 && s.Position == (StaffType)i));
                    if (staff.Count < staffCounts[i])
                    {
                        staff.AddRange(retiredStaff.FindAll(s => s.ClubID == -3 && s.Position == (StaffType)i));
                    }
                }
            }

            for (int j = 0; j < staffCounts[i] && j < staff.Count; j++)
            {
                staff[j].SetClub(null);
            }
            // New staff are added until the position list reaches its target: the club count plus
            // 30 for managers, the club count for the middle group, and half the club count
            // (integer division) for the last two. With 40 clubs the targets are 70, 40 and 20.
            // Each name is a random letter plus a random player's name from index 1, so "J.King"
            // could become "M.King". Rating and nationality come from a random club, and the new
            // StaffID is the Staff count before the add.
            switch ((StaffType)i)
            {
                case StaffType.Manager:
                    while (_staffOrdered[(StaffType)i].Count < Clubs.Count + 30)
                    {
                        Staff retStaff = new Staff();
                        retStaff.StaffID = (short)Staff.Count;
                        randomClub = Clubs[UnityEngine.Random.Range(0, Clubs.Count)];
                        retStaff.InitialiseAsNewStaffMember(Utils.GetRandomLetter().ToString() + Players[UnityEngine.Random.Range(0, Players.Count)].PlayerName.Substring(1), randomClub.GetClubRating(),
                                                        Utils.GetNationality(randomClub.Country), (StaffType)i);
                        _staffOrdered[(StaffType)i].Add(retStaff);
                        Staff.Add(retStaff);
                    }
                    break;
                case StaffType.AssistantManager:
                case StaffType.Coach:
                case StaffType.Physiotherapist:
                case StaffType.Scout:
                case StaffType.SportsScientist:
                case StaffType.AcademyManager:
                case StaffType.CommercialManager:
                    while (_staffOrdered[(StaffType)i].Count < Clubs.Count)
                    {
                        Staff retStaff = new Staff();
                        retStaff.StaffID = (short)Staff.Count;
                        randomClub = Clubs[UnityEngine.Random.Range(0, Clubs.Count)];
                        retStaff.InitialiseAsNewStaffMember(Utils.GetRandomLetter().ToString() + Players[UnityEngine.Random.Range(0, Players.Count)].PlayerName.Substring(1), randomClub.GetClubRating(),
                                                        Utils.GetNationality(randomClub.Country), (StaffType)i);
                        _staffOrdered[(StaffType)i].Add(retStaff);
                        Staff.Add(retStaff);
                    }
                    break;
                case StaffType.OverseasScout:
                case StaffType.U23Manager:
                    while (_staffOrdered[(StaffType)i].Count < Clubs.Count/2)
                    {
                        Staff retStaff = new Staff();
                        retStaff.StaffID = (short)Staff.Count;
                        randomClub = Clubs[UnityEngine.Random.Range(0, Clubs.Count)];
                        retStaff.InitialiseAsNewStaffMember(Utils.GetRandomLetter().ToString() + Players[UnityEngine.Random.Range(0, Players.Count)].PlayerName.Substring(1), randomClub.GetClubRating(),
                                                        Utils.GetNationality(randomClub.Country), (StaffType)i);
                        _staffOrdered[(StaffType)i].Add(retStaff);
                        Staff.Add(retStaff);
                    }
                    break;
            }
            // Only logged. The position keeps fewer reassigned staff than retired.
            if (staff.Count < staffCounts[i])
            {

                Debug.LogError("Need more empty staff for position: " + (StaffType)i);
            }
        }
        // Each pass takes a pooled player, or GetEmptyPlayer creates one when the pool is empty.
        for (int i = 0; i < amount; i++)
        {
            Player player = Instance.GetEmptyPlayer();
            PlayerRole role = PlayerRole.None;
            // For fixture balance we need one GK for every 11 outfield players
            int rnd = UnityEngine.Random.Range(0, 100);
            if (rnd < 9)
            {
                role = PlayerRole.GoalKeeper;
            }
            else if (rnd < 44)
            {
                role = PlayerRole.Defender;
            }
            else if (rnd < 79)
            {
                role = PlayerRole.Midfielder;
            }
            else
            {
                role = PlayerRole.Forward;
            }

            // rnd runs 0 to 999 and picks a rating band. Integer Random.Range excludes its upper
            // bound, so a band such as (61, 66) gives 61 to 65, and the offset (-10, -2) gives -10
            // to -3. For example, rnd 300 falls in the under-490 band and yields 51 to 62. Ages
            // come from Range(17, 22), so 17 to 21, except in the top band, which is fixed at 17.
            // The last test always passes because rnd never reaches 1000.
            rnd = UnityEngine.Random.Range(0, 1000);

            if (rnd < 88)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(45, 51) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 171)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(51, 56) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 287)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(56, 61) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 490)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(61, 66) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 741)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(66, 71) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 909)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(71, 76) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 978)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(76, 81) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 995)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(81, 86) + UnityEngine.Random.Range(-10, -2), role, false, UnityEngine.Random.Range(17, 22));
            }
            else if (rnd < 1000)
            {
                player.GenerateAsNewPlayer(UnityEngine.Random.Range(86, 91) + UnityEngine.Random.Range(-10, -2), role, false, 17);
            }
        }
    }

    /// <summary>
    /// On first launch, when prefLanguage is not stored, maps Steam's UI language to a localisation
    /// code and stores it. Both Chinese variants map to zh-CN, and unknown languages map to en-GB.
    /// Later launches reapply the stored code when it differs from the current one.
    /// </summary>
    public static void SetupLanguage()
    {
        // If this is your first time, use the steam string;
        if (PlayerPrefs.GetString("prefLanguage", "").Length == 0)
        {
            switch (Steamworks.SteamUtils.GetSteamUILanguage())
            {
                case "english":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "en-GB";
                    break;
                case "french":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "fr-FR";

                    break;
                case "german":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "de-DE";
                    break;
                case "italian":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "it-IT";
                    break;
                case "spanish":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "es";
                    break;
                case "dutch":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "nl";
                    break;
                case "portuguese":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "pt";
                    break;
                case "turkish":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "tr";
                    break;
                case "russian":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "ru";
                    break;
                case "schinese":
                case "tchinese":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "zh-CN";
                    break;
                case "koreana":
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "ko";
                    break;
                default: 
                    I2.Loc.LocalizationManager.CurrentLanguageCode = "en-GB";
                    break;
            }
            PlayerPrefs.SetString("prefLanguage", I2.Loc.LocalizationManager.CurrentLanguageCode);
        }
        else
        {

            if (!I2.Loc.LocalizationManager.CurrentLanguageCode.Equals(PlayerPrefs.GetString("prefLanguage")))
            {
                I2.Loc.LocalizationManager.CurrentLanguageCode = PlayerPrefs.GetString("prefLanguage");
            }
        }
    }

    /// <summary>
    /// Sets the language, starts the ad SDK with automatic caching, and marks the object
    /// DontDestroyOnLoad. That keeps the manager and its loaded lists alive through the scene
    /// changes at the end of LoadData1.
    /// </summary>
    void Start()
    {
        SetupLanguage();
        // Init chartboost
        ChartboostSDK.Chartboost.Create();
        ChartboostSDK.Chartboost.setAutoCacheAds(true);

        DontDestroyOnLoad(gameObject);
        FirebaseManager.Instance.FirebaseUnavailable();
    }


    /// <summary>
    /// Coroutine that Update starts when Firebase is available. It waits about half a second of
    /// frame time. Then it shows the load-save panel when LoginPanel.ShouldBypass is true, or the
    /// login panel otherwise. If either panel is not assigned, it loads local data at once.
    /// </summary>
    IEnumerator Login()
    {
        if (loginPanel != null && loadSaveGamePanel != null)
        {
            float showSplashTime = 0.0f;
            while (showSplashTime < 0.5f)
            {
                showSplashTime += Time.deltaTime;
                yield return null;
            }

            if (LoginPanel.ShouldBypass())
            {
                loadSaveGamePanel.BringIn();
            }
            else
            {
                loginPanel.BringIn();
            }
        }
        else
        {
            PostLogin(true, GetSaveVersion());
        }
    }

    /// <summary>
    /// Builds the data file list. On the first run (Binaryfilescopied is not 1) it copies the files
    /// from streaming assets to the root folder before loading. Later runs skip the copy and start
    /// a load only when DataLoaded is false, so a call after a completed load starts nothing. With
    /// loadLocal false, LoadData1 pulls the files from the cloud.
    /// </summary>
    public void PostLogin(bool loadLocal, int saveVersion)
    {
        _dataFiles = new List<string>
        {
            // most normal save files
            { "ClubsBinary.csd" },
            { "PlayerBinary.csd" },
            { "StaffBinary.csd" }
        };
        if (PlayerPrefs.GetInt("Binaryfilescopied") != 1)
        {
            GlobalFilePath = _persistentDataPath + "/";
            // Copy the files from the default folder to a persistent data path folder
            CopyFilesToPersistentDataPath();
            LoadGame(loadLocal, saveVersion);
        }
        else
        {
            // We've already copied files in previously
            filesCopied = true;
            if (!DataLoaded)
            {
                LoadGame(loadLocal, saveVersion);
            }
        }
    }

    /// <summary>
    /// Creates the folder part of a path if it is missing. A path ending in "/" yields that folder
    /// itself, and an empty directory name is skipped.
    /// </summary>
    private void EnsureFolder(string path)
    {
        var folder = Path.GetDirectoryName(path);
        if (folder.Length > 0 && !Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
    }

    // 'T' is the class type, the JSON data is deserialized back into a class object
    public static T FromJSON<T>(string saveText)
    {
        return JsonConvert.DeserializeObject<T>(saveText);
    }

    // <param name="saveObject">The class object to write by writing out the full json data</param>
    public static string ToJSON(object saveObject)
    {
        // Type names are embedded for every object, and reference loops are dropped instead of
        // throwing. Members with default or null values are left out, so they read back as
        // defaults.
        var settings = new JsonSerializerSettings();
        settings.TypeNameHandling = TypeNameHandling.All;
        settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
        settings.DefaultValueHandling = DefaultValueHandling.Ignore;
        settings.NullValueHandling = NullValueHandling.Ignore;
        return JsonConvert.SerializeObject(saveObject, Newtonsoft.Json.Formatting.None, settings);
    }

    // saves the current game
    public void SaveGame()
    {
        // Rotates to the next slot: 0 and 3 become 1, 1 becomes 2, and 2 becomes 3. The slot last
        // recorded in LastSave is therefore never overwritten, and ResetData can fall back to it.
        var lastSave = PlayerPrefs.GetInt("LastSave", 0);
        lastSave += 1;
        if (lastSave > 3)
            lastSave = 1;

        // GlobalFilePath is switched before writing because every Save*Binary method writes
        // relative to it. It stays pointing at the new slot after the save.
        GlobalFilePath = _persistentDataPath + "/" + lastSave + "/";

        try
        {
            // Creates the slot folder. Each data file name sits directly in that folder, so every
            // call targets the same folder.
            for (int i = 0; i < _dataFiles.Count; i++)
            {
                EnsureFolder(GlobalFilePath + _dataFiles[i]);
            }

            var now = DateTime.Now;

            // save date
            CurrentUser.lastSaveDate = DateManager.GetDate().ToLongDateString();


            // saving to binary
            SavePlayerListBinary((bool success) => { });
            GC.Collect();
            SaveClubListBinary((bool success) => { });
            GC.Collect();
            SaveStaffListBinary((bool success) => { });
            GC.Collect();
            FixtureManager.SaveFixtureListBinary(GlobalFilePath + "FixturesBinary.csd", (bool success) => { });
            GC.Collect();
            SaveUserBinary((bool success) => { });
            StaffTransferMarket.Save();
            TransferMarket.Save();
            MailManager.Save();
            TickerTapeList.Save();
            RewardsList.Save();

            Resources.UnloadUnusedAssets();
            GC.Collect();

            // LastSave and the slot's SaveVersion are committed only after every file is written,
            // so a save that throws never marks the new slot as current.
            PlayerPrefs.SetInt("LastSave", lastSave);
            if (GameController.Instance != null && GameController.Instance.GetMyClub() != null)
            {
                PlayerPrefs.SetString(localSaveClubPref, GameController.Instance.GetMyClub().ClubName);
                PlayerPrefs.SetString(localSaveGameDatePref, DateManager.GetDate().ToShortDateString());
            }
            else
            {
                PlayerPrefs.SetString(localSaveClubPref, "");
                PlayerPrefs.SetString(localSaveGameDatePref, DateManager.GetDate().ToShortDateString());
            }
            switch (lastSave)
            {
                case 1:
                    PlayerPrefs.SetInt("SaveVersion1", SAVE_VERSION);
                    break;
                case 2:
                    PlayerPrefs.SetInt("SaveVersion2", SAVE_VERSION);
                    break;
                case 3:
                    PlayerPrefs.SetInt("SaveVersion3", SAVE_VERSION);
                    break;
            }
            // The coin, reputation and rating backups written by ResetData are removed once a save
            // completes.
            PlayerPrefs.DeleteKey("BackedUpCoins");
            PlayerPrefs.DeleteKey("BackedUpRep");
            PlayerPrefs.DeleteKey("BackedUpManRating");
            PlayerPrefs.Save();
        }
        catch (Exception error)
        {
            // Steps back one slot with wrap-around; for example, a failed write to slot 1 gives 0
            // and then 3. It points GlobalFilePath there before rethrowing with the original
            // message.
            lastSave -= 1;
            if (lastSave < 1)
                lastSave = 3;
            PlayerPrefs.SetInt("LastSave", lastSave);
            GlobalFilePath = _persistentDataPath + "/" + lastSave + "/";
            Debug.Log("Save Failed");
            throw new Exception("Game save failed due to: " + error.Message);
        }
    }

    /// <summary>
    /// Copies each listed file from streaming assets into GlobalFilePath, overwriting existing
    /// copies. It then sets the Binaryfilescopied flag and filesCopied, which releases the wait in
    /// LoadData1. A copy that fails throws before either flag is set.
    /// </summary>
    void CopyFilesToPersistentDataPath()
    {
        foreach (string file in _dataFiles)
        {
            EnsureFolder(GlobalFilePath);
            var path = Application.streamingAssetsPath + "/" + file;
            var copyTo = Path.Combine(GlobalFilePath, file);
            EnsureFolder(GlobalFilePath);
            File.Copy(path, copyTo, true);
        }
        PlayerPrefs.SetInt("Binaryfilescopied", 1);
        filesCopied = true;
    }


    /// <summary>
    /// Writes the string as UTF-8 into the current GlobalFilePath, replacing any existing file.
    /// Failures are logged and reported to the callback as false rather than thrown.
    /// </summary>
    public void WriteDataFile(string fileName, string fileData, Action<bool> callback)
    {
        string filePath = "";

        filePath = GlobalFilePath + fileName;
        try
        {
            File.WriteAllBytes(filePath, GetBytes(fileData));
            callback(true);
        }
        catch (Exception e)
        {
            Debug.LogError("An error occurred writing the file : " + fileName + ", Error : " + e.Message);
            callback(false);
        }
    }

    static byte[] GetBytes(string str)
    {
        return Encoding.UTF8.GetBytes(str);
    }

    /// <summary>
    /// Searches slots 1 to 3 in order for User.txt and makes the first match the LastSave slot,
    /// setting its SaveVersion to 0. FileExists runs its callback before returning, so oldSaveFound
    /// is already set when the loop tests it. GlobalFilePath is left at the last slot checked.
    /// Returns false when no slot has the file.
    /// </summary>
    public bool Rollback()
    {
        var lastSave = 1;

        var oldSaveFound = false;

        for (int i = 0; i < 3; i++)
        {
            //This is the APP DATA location
            GlobalFilePath = _persistentDataPath + "/" + lastSave + "/";

            FileExists("User.txt", (bool exists) =>
                {
                    if (exists)
                    {
                        PlayerPrefs.SetInt("LastSave", lastSave);
                        oldSaveFound = true;
                        switch (lastSave)
                        {
                            case 1:
                                PlayerPrefs.SetInt("SaveVersion1", 0);
                                break;
                            case 2:
                                PlayerPrefs.SetInt("SaveVersion2", 0);
                                break;
                            case 3:
                                PlayerPrefs.SetInt("SaveVersion3", 0);
                                break;
                        }
                    }
                });
            if (oldSaveFound)
                break;
            else
                lastSave++;
        }

        return oldSaveFound;
    }

    /// <summary>
    /// Deletes all PlayerPrefs and every file directly inside slot folders 1 to 3; the root folder
    /// and CorruptData are not touched. Delete errors are logged and the reset continues.
    /// hasUserData is cleared, so if a user is loaded, ResetData writes fresh coin, reputation and
    /// rating backups. Because DeleteAll ran first, those backups survive to the final
    /// PlayerPrefs.Save.
    /// </summary>
    public static void Restart(bool backUpRep)
    {
        PlayerPrefs.DeleteAll();
        try
        {
            string basePath = string.Empty;
            for (int i = 1; i < 4; i++)
            {
                basePath = _persistentDataPath + "/" + i + "/";
                if (Directory.Exists(basePath))
                {
                    // Clear out the user cache of local files.
                    var fileNames = Directory.GetFiles(basePath);
                    foreach (var fileName in fileNames)
                    {
                        File.Delete(fileName);
                    }
                }
            }
        }
        catch (Exception exp)
        {
            Debug.LogError("Could not clean persistentDataPath, do you have any of the files open? : " + exp.Message);
        }

        Debug.Log("User cache cleared successfully");

        Instance.hasUserData = false;
        Instance.ResetData(false, backUpRep);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Set once the current user's values are backed up to PlayerPrefs. Later ResetData calls skip
    /// the backup until Restart clears this flag.
    /// </summary>
    bool hasUserData = false;
    /// <summary>
    /// Resets all the Data Model Classes in preparation for a new game / new load.
    /// This is used on error loading data into the game from the default path or a local save.
    /// On a failed load the current save files are copied to a CorruptData folder and an earlier save is tried.
    /// </summary>
    /// <param name="failedLoad">True when called because loading the data failed</param>
    private void ResetData(bool failedLoad, bool backUpRep = true)
    {
        // Backup rules: a non-negative balance is stored as it is, but raised to 100000 when
        // backUpRep is false. A negative balance stores 100000 when backUpRep is false and 0
        // otherwise. Reputation and managerial rating are kept only when backUpRep is true and are
        // zeroed otherwise. The coaching level is always stored as Badge. For example, 250 coins
        // with backUpRep false stores 100000.
        if (CurrentUser != null)
        {
            if (!hasUserData)
            {
                var intVal = 100000;
                if (CurrentUser.GetCoinBalance() >= 0)
                {
                    PlayerPrefs.SetInt("BackedUpCoins", CurrentUser.GetCoinBalance());
                    if ((!backUpRep) && (PlayerPrefs.GetInt("BackedUpCoins", 0) < intVal))
                        PlayerPrefs.SetInt("BackedUpCoins", intVal);
                }
                else
                {
                    if (!backUpRep)
                        PlayerPrefs.SetInt("BackedUpCoins", intVal);
                    else
                        PlayerPrefs.SetInt("BackedUpCoins", 0);
                }
                if (backUpRep)
                {
                    PlayerPrefs.SetFloat("BackedUpRep", CurrentUser.reputation);
                    PlayerPrefs.SetInt("BackedUpManRating", CurrentUser.managerialRating);
                }
                else
                {
                    PlayerPrefs.SetFloat("BackedUpRep", 0.0f);
                    PlayerPrefs.SetInt("BackedUpManRating", 0);
                }
                PlayerPrefs.SetInt("Badge", CurrentUser.GetCoachingLevel());
                hasUserData = true;
            }
            CurrentUser = null;
        }
        // The lists are cleared in place rather than replaced, so any reference to them sees them
        // empty.
        if (Clubs != null)
        {
            Clubs.Clear();
        }
        if (Staff != null)
        {
            Staff.Clear();
        }
        if (Players != null)
        {
            Players.Clear();
        }
        // Each static manager is hard reset, so state from the old game does not carry into the
        // next load.
        EmptyPlayers.Clear();
        Club.HardReset();
        DateManager.HardReset();
        Mail.HardReset();
        ConstructionController.HardReset();
        JobManager.HardReset();
        StaffTransferMarket.HardReset();
        TransferMarket.HardReset();
        MailManager.HardReset();
        TickerTapeList.HardReset();
        RewardsList.HardReset();
        CompetitionManager.HardReset();
        FixtureManager.HardReset();
        YouthManager.HardReset();
        WarningPopUpList.HardReset();

        CalendarDisplay._isActive = false;

        // Reset local data
        if (_staffOrdered != null)
        {
            // Emptying _staffOrdered makes LoadData1 recreate the ten position lists on the next
            // load.
            _staffOrdered.Clear();
        }

        GC.Collect();
        if (failedLoad)
        {
            // Only the first failure in a session makes a backup. CorruptData is emptied and then
            // filled with copies of the folder that failed. A failed copy is logged, and the
            // fallback still goes ahead.
            if (!_errorsSaved && Directory.Exists(GlobalFilePath))
            {
                // Save off the files to be backup later.
                var corruptFiles = Directory.GetFiles(GlobalFilePath);
                EnsureFolder(_persistentDataPath + "/CorruptData/");
                System.Array.ForEach(Directory.GetFiles(_persistentDataPath+"/CorruptData/"), File.Delete);
                try
                {
                    foreach (var file in corruptFiles)
                    {
                        File.Copy(file, _persistentDataPath + "/CorruptData/" + Path.GetFileName(file));
                    }
                }
                catch
                {
                    Debug.Log("Corrupt backup failed");
                }
                _errorsSaved = true;
            }
            _loadFailures++;
            // Recovery order: a failure in the root (bundled) folder goes straight to the popup or
            // a full restart. The third failure overall does the same. Any other failure tries an
            // older slot.
            if (GlobalFilePath == _persistentDataPath + "/")
            {
                if (_corruptDataPopup != null)
                    _corruptDataPopup.BringIn();
                else
                    RestartLoadProcess();
            }
            else if (_loadFailures == 3)
            {
                if (_corruptDataPopup != null)
                {
                    _corruptDataPopup.BringIn();
                }
                else
                {
                    GlobalFilePath = _persistentDataPath + "/";
                    RestartLoadProcess();
                }
            }
            else
            {
                // Steps back _loadFailures slots from LastSave with wrap-around. For example,
                // LastSave 2 tries slot 1 on the first failure and slot 3 (0 + 3) on the second.
                // If the folder is missing, the root is used instead; the retry passes the
                // stepped-back slot's saved version.
                var lastSave = PlayerPrefs.GetInt("LastSave", 0);
                lastSave -= _loadFailures;
                if (lastSave < 1)
                    lastSave += 3;

                GlobalFilePath = _persistentDataPath + "/" + lastSave + "/";
                if (!Directory.Exists(GlobalFilePath))
                {
                    GlobalFilePath = _persistentDataPath + "/";
                }
                StartCoroutine(LoadData1(true, GetSaveVersion(lastSave)));
            }
        }
    }

    /// <summary>
    /// Copies the bundled files into the root folder again, sets LastSave to 0 and loads from
    /// there, so GetSaveVersion returns SAVE_VERSION.
    /// </summary>
    public void RestartLoadProcess()
    {
        filesCopied = false;
        GlobalFilePath = _persistentDataPath + "/";
        // Copy the files from the default folder to a persistent data path folder
        CopyFilesToPersistentDataPath();
        PlayerPrefs.SetInt("LastSave", 0);
        LoadGame(true, GetSaveVersion());
    }

    /// <summary>
    /// Maps a slot to its format version. Slot 0 is the bundled data at SAVE_VERSION; slots 1 to 3
    /// read their SaveVersion key, which is 0 if never saved; any other value gives 0. Passing -1
    /// means the LastSave slot is used.
    /// </summary>
    public int GetSaveVersion(int lastSave = -1)
    {
        var saveVersion = 0;
        if (lastSave == -1)
            lastSave = PlayerPrefs.GetInt("LastSave", 0);
        switch (lastSave)
        {
            // 0 is the default bundle
            case 0:
                saveVersion = SAVE_VERSION;
                break;
            case 1:
                saveVersion = PlayerPrefs.GetInt("SaveVersion1", 0);
                break;
            case 2:
                saveVersion = PlayerPrefs.GetInt("SaveVersion2", 0);
                break;
            case 3:
                saveVersion = PlayerPrefs.GetInt("SaveVersion3", 0);
                break;
        }
        return saveVersion;
    }

    /// <summary>
    /// Points GlobalFilePath at the LastSave slot, or at the root for 0, then starts LoadData1.
    /// Every saveVersion case starts the same coroutine.
    /// </summary>
    void LoadGame(bool loadLocal, int saveVersion)
    {
        // Last Save is 0 for original assets, 1,2,3 for save slot
        var lastSave = PlayerPrefs.GetInt("LastSave", 0);
        if (lastSave > 0)
        {
            GlobalFilePath = _persistentDataPath + "/" + lastSave + "/";
        }
        else
        {
            GlobalFilePath = _persistentDataPath + "/";
        }

        switch (saveVersion)
        {
            case 0:
                StartCoroutine(LoadData1(loadLocal, saveVersion));
                break;
            case 1:
                StartCoroutine(LoadData1(loadLocal, saveVersion));
                break;
            default:
                StartCoroutine(LoadData1(loadLocal, saveVersion));
                break;
        }
    }

    /// <summary>
    /// Returns the LastSave slot path without changing GlobalFilePath.
    /// </summary>
    public string GetGlobalFilePath()
    {
        var lastSave = PlayerPrefs.GetInt("LastSave", 0);
        if (lastSave == 0)
        {
            return Application.persistentDataPath + "/";
        }
        else
        {
            return Application.persistentDataPath + "/" + lastSave + "/";
        }
    }

    /// <summary>
    /// Checks the LastSave folder for UserBinary.csd, calls one of the two callbacks, and moves
    /// GlobalFilePath to that folder. After any load failure it does nothing, and neither callback
    /// runs.
    /// </summary>
    public void DoesLocalBinarySaveExist(Callback SaveExists, Callback SaveNotFound)
    {
        var lastSave = PlayerPrefs.GetInt("LastSave", 0);
        if (_loadFailures == 0)
        {
            if (lastSave == 0)
            {
                GlobalFilePath = Application.persistentDataPath + "/";
            }
            else
            {
                GlobalFilePath = Application.persistentDataPath + "/" + lastSave + "/";
            }
            FileExists("UserBinary.csd", (bool found) =>
            {
                if (found)
                {
                    SaveExists();
                }
                else
                {
                    SaveNotFound();
                }
            });
        }
    }

    /// <summary>
    /// Same check, but passes back the file's last write time. If UserBinary.csd is missing, it
    /// tries User.txt before reporting that no save exists.
    /// </summary>
    public void DoesLocalSaveExist(Callback<DateTime> SaveExists, Callback SaveNotFound)
    {
        var lastSave = PlayerPrefs.GetInt("LastSave", 0);
        if (_loadFailures == 0)
        {
            if (lastSave == 0)
            {
                GlobalFilePath = Application.persistentDataPath + "/";
            }
            else
            {
                GlobalFilePath = Application.persistentDataPath + "/" + lastSave + "/";
            }
            FileExists("UserBinary.csd", (bool found) =>
            {
                if (found)
                {
                    DateTime dateTime = File.GetLastWriteTime(GlobalFilePath + "UserBinary.csd");
                    SaveExists(dateTime);
                }
                else
                {
                    FileExists("User.txt", (bool exists) =>
                    {
                        if (exists)
                        {
                            DateTime dateTime = File.GetLastWriteTime(GlobalFilePath + "User.txt");
                            SaveExists(dateTime);
                        }
                        else
                        {
                            SaveNotFound();
                        }
                    });
                }
            });
        }
    }

    /// <summary>
    /// Adds a player to the recycling pool once. A second call for the same player is logged and
    /// ignored.
    /// </summary>
    public void PlayerRetired(Player player)
    {
        if (!EmptyPlayers.Contains(player))
        {
            EmptyPlayers.Add(player);
        }
        else
        {
            Debug.LogError("Retiring player who is already retired");
        }
    }

    /// <summary>
    /// Loads one full game in order: user, staff, clubs and players, then the staff market,
    /// transfer market, mail, ticker, rewards and fixtures. It yields a frame between stages so the
    /// progress text can update. A local read that throws calls ResetData(true), which may start
    /// another LoadData1 on an older slot. A missing cloud file ends the coroutine with DataLoaded
    /// still false. At the end it opens User Creation for a new game, or otherwise the Loading
    /// scene with Hub next.
    /// </summary>
    private IEnumerator LoadData1(bool loadLocal, int saveVersion)
    {
        Debug.Log("Load Started version " + saveVersion);
        // Holds the load until the bundled files are in place.
        while (!filesCopied)
        {
            yield return null;
        }
        var lastSave = PlayerPrefs.GetInt("LastSave", 0);
        // After a failure, ResetData has already chosen a fallback folder, so the path is reset
        // only on a first attempt.
        if (_loadFailures == 0)
        {
            if (lastSave == 0)
            {
                GlobalFilePath = _persistentDataPath + "/";
            }
            else
            {
                GlobalFilePath = _persistentDataPath + "/" + lastSave + "/";
            }
        }
        var newGame = false;
        if (Clubs == null)
        {
            Clubs = new List<Club>();
        }
        if (Staff == null)
        {
            Staff = new List<Staff>();
        }
        if (Players == null)
        {
            Players = new List<Player>();
        }

        // The ten position lists are created empty here and filled only after all loading.
        // GetStaffList and the recycling code index into them.
        if (_staffOrdered == null || _staffOrdered.Count == 0)
        {
            _staffOrdered.Add(StaffType.Manager, new List<Staff>());
            _staffOrdered.Add(StaffType.AssistantManager, new List<Staff>());
            _staffOrdered.Add(StaffType.Coach, new List<Staff>());
            _staffOrdered.Add(StaffType.CommercialManager, new List<Staff>());
            _staffOrdered.Add(StaffType.Physiotherapist, new List<Staff>());
            _staffOrdered.Add(StaffType.Scout, new List<Staff>());
            _staffOrdered.Add(StaffType.AcademyManager, new List<Staff>());
            _staffOrdered.Add(StaffType.SportsScientist, new List<Staff>());
            _staffOrdered.Add(StaffType.U23Manager, new List<Staff>());
            _staffOrdered.Add(StaffType.OverseasScout, new List<Staff>());
        }

        DataLoaded = false;

        if(_progressText != null)
            _progressText.text = I2.Loc.ScriptLocalization.LoadingUser;
        var error = false;
        var userLoadFailed = false;

        //MARK: - Load User Data
        if (loadLocal)
        {
            // FileExists runs the callback at once, so userLoadFailed and newGame are set before
            // the checks below. A missing UserBinary.csd starts a new game with a fresh user; a
            // file that fails to deserialize triggers a reset and retry.
            FileExists("UserBinary.csd", (bool found) =>
            {
                if (found)
                {
                    try
                    {
                        var bytes = File.ReadAllBytes(GlobalFilePath + "UserBinary.csd");
                        CurrentUser = new CSDUser();
                        CurrentUser.Deserialize(bytes, saveVersion);
                    }
                    catch (Exception)
                    {
                        userLoadFailed = true;
                    }
                }
                else
                {
                    CurrentUser = new CSDUser();
                    newGame = true; 
                }
            });
        }
        else
        {
            // Cloud downloads are polled once per frame until FirebaseManager reports no pending
            // result. A null buffer means the download failed.
            FirebaseManager.Instance.FireBaseDownLoadFromCloud("UserBinary.csd", FirebaseManager.FileType.SaveGame);

            while (FirebaseManager.Instance.CloudResultsPending())
                yield return null;

            var bytes = FirebaseManager.Instance.GetCloudBinary();
            if (bytes != null)
            {
                CurrentUser = new CSDUser();
                CurrentUser.Deserialize(bytes, saveVersion);
            }
            else
            {
                error = true;
            }
        }
        if (userLoadFailed)
        {
            ResetData(true);    // error on the localstorage data, we need to reset everything
            yield break;
        }
        // Problem with load no point in continuing
        if (error)
        {
            yield break;
        }

        GC.Collect();

        //MARK: - Load Staff Data
        if (_progressText != null)
            _progressText.text = I2.Loc.ScriptLocalization.LoadingStaff;
        yield return null;
        
        
        byte[] data = null;

        if (loadLocal)
        {
            try
            {
                data = File.ReadAllBytes(GlobalFilePath + "StaffBinary.csd");
                // The file is a run of records with no count header. Each Deserialize reads one
                // record from offset i and returns where the next one begins, so the loop ends at
                // the file length. Staff records are read without saveVersion, unlike clubs and
                // players.
                for (int i = 0; i < data.Length;)
                {
                    var staff = new Staff();
                    i = staff.Deserialize(data, i);
                    Staff.Add(staff);
                }
            }
            catch (Exception exp)
            {
                ResetData(true);    // error on the localstorage data, we need to reset everything
                yield break;
            }
        }
        else
        {
            FirebaseManager.Instance.FireBaseDownLoadFromCloud("StaffBinary.csd", FirebaseManager.FileType.SaveGame);
            while (FirebaseManager.Instance.CloudResultsPending())
                yield return null;

            data = FirebaseManager.Instance.GetCloudBinary();
            if (data != null)
            {
                for (int i = 0; i < data.Length;)
                {
                    var staff = new Staff();
                    i = staff.Deserialize(data, i);
                    Staff.Add(staff);
                }
            }
            else
            {
                yield break;
            }
        }

        _staffInit = true;

        GC.Collect();
        
        //MARK: - Load Club Data
        if (_progressText != null)
            _progressText.text = I2.Loc.ScriptLocalization.LoadingClubs;
        yield return null;        

        data = null;
        
        if (loadLocal)
        {
            try
            {
                data = File.ReadAllBytes(GlobalFilePath + "ClubsBinary.csd");
                for (int i = 0; i < data.Length;)
                {
                    var club = new Club();
                    // Same record loop, with saveVersion passed to each club.
                    i = club.Deserialize(data, i, saveVersion);
                    Clubs.Add(club);
                }
            }
            catch (Exception exp)
            {
                ResetData(true);    // error on the localstorage data, we need to reset everything
                yield break;
            }
        }
        else
        {
            FirebaseManager.Instance.FireBaseDownLoadFromCloud("ClubsBinary.csd", FirebaseManager.FileType.SaveGame);
            while (FirebaseManager.Instance.CloudResultsPending())
                yield return null; 

            data = FirebaseManager.Instance.GetCloudBinary();
            if (data != null)
            {
                for (int i = 0; i < data.Length;)
                {
                    var club = new Club();
                    i = club.Deserialize(data, i, saveVersion);
                    Clubs.Add(club);
                }
            }
            else
            {
                yield break;
            }
        }
        
        _clubsInit = true;

        GC.Collect();
        
        //MARK: - Load Player Data
        if (_progressText != null)
            _progressText.text = I2.Loc.ScriptLocalization.LoadingPlayers;
        yield return null;

        data = null;
        
        if (loadLocal)
        {
            try
            {
                data = File.ReadAllBytes(GlobalFilePath + "PlayerBinary.csd");
                for (int i = 0; i < data.Length;)
                {
                    var player = new Player();
                    i = player.Deserialize(data, i, saveVersion);
                    Players.Add(player);
                }
            }
            catch (Exception exp)
            {
                ResetData(true);    // error on the localstorage data, we need to reset everything
                yield break;
            }
        }
        else
        {
            FirebaseManager.Instance.FireBaseDownLoadFromCloud("PlayerBinary.csd", FirebaseManager.FileType.SaveGame);
            while (FirebaseManager.Instance.CloudResultsPending())
                yield return null;
            Debug.Log("player download complete");
            data = FirebaseManager.Instance.GetCloudBinary();
            if (data != null)
            {
                for (int i = 0; i < data.Length;)
                {
                    var player = new Player();
                    i = player.Deserialize(data, i, saveVersion);
                    Players.Add(player);
                }
                Debug.Log("Players Deserialized");
            }
            else
            {
                Debug.Log("Player binary is null");
                yield break;
            }
        }
        // Players with ClubID 0 to -4 form the recycling pool. Adding them grouped by ClubID in
        // this order puts the ClubID 0 players at the front, where GetEmptyPlayer takes them
        // first.
        EmptyPlayers.AddRange(Players.FindAll(p => p.ClubID == 0));
        EmptyPlayers.AddRange(Players.FindAll(p => p.ClubID == -1));
        EmptyPlayers.AddRange(Players.FindAll(p => p.ClubID == -2));
        EmptyPlayers.AddRange(Players.FindAll(p => p.ClubID == -3));
        EmptyPlayers.AddRange(Players.FindAll(p => p.ClubID == -4));

        _playersInit = true;

        GC.Collect();

        //MARK: - Load Fixture Data
        if (_progressText != null)
            _progressText.text = I2.Loc.ScriptLocalization.LoadingFixtures;
        yield return null;

        // We need to load the date to fast-forward any contracts to the correct date
        if (CurrentUser._gameDate != null)
        {
            DateManager.SetDate(CurrentUser._gameDate);
        }
        else
        {
            // Without a stored date, the game starts on 7 June of startYear.
            DateManager.SetDate(new DateTime(startYear, 6, 7));
        }
        try
        {
            // loadComplete is cleared before each Load and polled every frame afterwards, so the
            // managers finish one after another.
            StaffTransferMarket.loadComplete = false;
            StaffTransferMarket.Load(loadLocal);
        }
        catch (Exception exp)
        {
            ResetData(true);    // error on the localstorage data, we need to reset everything
            yield break;
        }
        while (!StaffTransferMarket.loadComplete)
            yield return null;
        try
        {
            TransferMarket.loadComplete = false;
            TransferMarket.Load(loadLocal);
        }

        catch (Exception exp)
        {
            ResetData(true);    // error on the localstorage data, we need to reset everything
            yield break;
        }
        while (!TransferMarket.loadComplete)
            yield return null;
        try
        {
            MailManager.loadComplete = false;
            MailManager.Load(loadLocal);
        }
        catch (Exception exp)
        {
            ResetData(true);    // error on the localstorage data, we need to reset everything
            yield break;
        }
        while (!MailManager.loadComplete)
            yield return null;

        MailManager.ClearNullPlayerEmails();

        try
        {
            TickerTapeList.loadComplete = false;
            TickerTapeList.Load(loadLocal);
        }
        catch (Exception exp)
        {
            ResetData(true);    // error on the localstorage data, we need to reset everything
            yield break;
        }
        while (!TickerTapeList.loadComplete)
            yield return null;

        try
        {
            RewardsList.Load();
        }
        catch (Exception exp)
        {
            ResetData(true);    // error on the localstorage data, we need to reset everything
            yield break;
        }

        // In the local branch FileExists sets fixturesExist at once; the cloud branch asks
        // FirebaseManager and polls for the answer.
        var fixturesExist = false;
        if (loadLocal)
        {
            FileExists("FixturesBinary.csd", (bool exists) => { fixturesExist = exists; });
        }
        else
        {
            FirebaseManager.Instance.DoesCloudSaveExist("FixturesBinary.csd", FirebaseManager.FileType.SaveGame);
            while (FirebaseManager.Instance.CloudResultsPending())
                yield return null;
            fixturesExist = FirebaseManager.Instance.CloudqueryResults();
        }
        // Without a fixtures file, a fresh schedule is built: competitions first, then fixtures,
        // then ChampsLeague.Initialise. With a file, fixtures load first and competitions
        // initialise after them.
        if (!fixturesExist)
        {
            // Competitions must come before fixtures
            CompetitionManager.InitialiseLoadedGame(true);
            
            FixtureManager.GenerateFixtures(true);
            
            CompetitionManager.ChampsLeague.Initialise();
        }
        else
        {
            if (loadLocal)
            {
                try
                {
                    // Fixture must be loaded before Season Start
                    FixtureManager.LoadFixtures(GlobalFilePath + "FixturesBinary.csd");
                    Debug.Log("Fixtures Loaded");
                    GC.Collect();
                }
                catch (Exception exp)
                {
                    ResetData(true);    // error on the localstorage data, we need to reset everything
                    yield break;
                }
            }
            else
            {
                FirebaseManager.Instance.FireBaseDownLoadFromCloud("FixturesBinary.csd", FirebaseManager.FileType.SaveGame);
                while (FirebaseManager.Instance.CloudResultsPending())
                    yield return null;

                if (FirebaseManager.Instance.GetCloudBinary() != null)
                {
                    // Fixture must be loaded before Season Start
                    FixtureManager.LoadFixtures(FirebaseManager.Instance.GetCloudBinary());
                    Debug.Log("Fixtures Loaded");
                    GC.Collect();
                }
                else
                {
                    yield break;
                }
            }
            yield return null;
            // Competitions must come after Fixtures
            CompetitionManager.InitialiseLoadedGame(false);
        }

        _fixturesInit = true;

        // Every club runs Initialise before any club runs PostInitialisation, so the second pass
        // sees all clubs initialised. newGame is passed through to Initialise.
        for (int i = 0; i < Clubs.Count; i++)        
        {
            Clubs[i].Initialise(newGame);
        }
        for (int i = 0; i < Clubs.Count; i++)
        {
            Clubs[i].PostInitialisation();
        }
        CompetitionManager.UpdateClubRanks();
        // wait untill all data sets have finished loading, otherwise we end up trying to do stuff before some data is ready...
        while (!AllDataInitialised())
        {
            // Waits frame by frame. The timer is a field, compared against the 5-second limit each
            // frame.
            yield return new WaitForEndOfFrame();

            _dataTimeOutTimer += Time.deltaTime;

            if (_dataTimeOutTimer > _dataTimeOut)
            {
                Debug.LogError("A timeout occurred in DataManager loading the game data.");
                yield break;
            }
        }
        YouthManager.Load();
        
        yield return null;
                
        // Staff are sorted into position lists only now, after every load step has succeeded.
        for (int i = 0; i < Staff.Count; i++)
        {
            _staffOrdered[Staff[i].Position].Add(Staff[i]);
        }

        // Data is fully loaded at this point
        DataLoaded = true;
        LoadSaveGamePanel.overrideTitleMsg = "Load complete";
        //MARK: - Next Scene on Launch
        // now it's all finished loading, move on to appropriate next sequence
        // New Game
        if (newGame)
        {
            // GameController is created on both paths before the scene change.
            GameController.Create();
            SceneManager.LoadScene("User Creation");
        }
        else
        {
            // Loading existing saveGame
            GameController.Create();
            // Club was chosen
            if (CurrentUser._club >= 0)
            {
                // A non-negative _club means a club was chosen; only then are wages and
                // notification prompts checked.
                if (GameController.Instance.GetMyClub() != null)
                {
                    GameController.Instance.GetMyClub()._squadController.VerifyWages();
                }
                if (CSDNotificationManager.Instance != null)
                {
                    CSDNotificationManager.Instance.CheckNotificationPrompts();

                    CSDNotificationManager.Instance.SetUpReturnNotifications();
                }
            }
            LoadingScene.s_nextScene = SceneID.Hub;

            // Both orientations load the same Loading scene.
            if (IsLandscape())
                SceneManager.LoadScene("Loading");
            else
                SceneManager.LoadScene("Loading");
        }
    }

    private bool AllDataInitialised()
    {
        if (!_clubsInit || !_staffInit || !_playersInit || !_fixturesInit)
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Saves a class object to a text file in the current save folder.
    /// The class object is converted to JSON so that the API is the same for every class
    /// </summary>
    /// <param name="classList">The class objects to save away</param>
    /// <param name="fileName">The name of the file, without extension, to save it as</param>
    /// <param name="callback">The callback to call once the object is saved, with a bool that the data was saved successfully</param>
    public void SaveClassObjectList(object classList, string fileName, Action<bool> callback)
    {
        string jsonData = ToJSON(classList);  // convert top level class object into a single JSON string to save
        
        DataManager.Instance.WriteDataFile(fileName + ".txt", jsonData, callback);
    }

    /// <summary>
    /// Writes the serialized user over UserBinary.csd in the current GlobalFilePath. Errors
    /// propagate to the caller; in SaveGame that leads to its catch, which resets LastSave.
    /// </summary>
    public void SaveUserBinary(Action<bool> callback)
    {
        var bytes = CurrentUser.Serialize();
        using (var stream = new FileStream(GlobalFilePath + "UserBinary.csd", FileMode.Create))
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }


    /// <summary>
    /// Polls FirebaseManager every frame. Once it reports ready for login, LoginStarted is called,
    /// and the online Login flow or an immediate local load is chosen.
    /// </summary>
    public void Update()
    {
        if (FirebaseManager.Instance.ReadyForLogin())
        {
            // Perform login
            FirebaseManager.Instance.LoginStarted();
            if (FirebaseManager.Instance.IsFirebaseAvailable())
            {
                StartCoroutine(Login());
            }
            else
            {
                PostLogin(true, GetSaveVersion());
            }
        }
    }

    /// <summary>
    /// Concatenates each player's serialized record into one buffer and overwrites
    /// PlayerBinary.csd. This is the layout that the offset loop in LoadData1 reads back.
    /// </summary>
    public void SavePlayerListBinary(Action<bool> callback)
    {
        var data = new List<byte>();

        for (int i = 0; i < Players.Count; i++)
        {
            data.AddRange(Players[i].Serialize());
        }
        using (var stream = new FileStream(GlobalFilePath + "PlayerBinary.csd", FileMode.Create))
        {
            stream.Write(data.ToArray(), 0, data.Count);
        }
    }

    /// <summary>
    /// Same concatenated layout for staff, written to StaffBinary.csd in the current
    /// GlobalFilePath.
    /// </summary>
    public void SaveStaffListBinary(Action<bool> callback)
    {
        var data = new List<byte>();

        for (int i = 0; i < Staff.Count; i++)
        {
            data.AddRange(Staff[i].Serialize());
        }
        using (var stream = new FileStream(GlobalFilePath + "StaffBinary.csd", FileMode.Create))
        {
            stream.Write(data.ToArray(), 0, data.Count);
        }
    }

    /// <summary>
    /// Same concatenated layout for clubs, written to ClubsBinary.csd in the current
    /// GlobalFilePath.
    /// </summary>
    public void SaveClubListBinary(Action<bool> callback)
    {
        var data = new List<byte>();

        for (int i = 0; i < Clubs.Count; i++)
        {
            data.AddRange(Clubs[i].Serialize());
        }
        using (var stream = new FileStream(GlobalFilePath + "ClubsBinary.csd", FileMode.Create))
        {
            stream.Write(data.ToArray(), 0, data.Count);
        }
    }

    
    /// <summary>
    /// Checks relative to the current GlobalFilePath and calls back before returning. The load and
    /// rollback code read the result right after the call and depend on this.
    /// </summary>
    public void FileExists(string fileName, Action<bool> callback)
    {
        callback(File.Exists(GlobalFilePath + fileName));
    }

    public void ExportDataIsValid(List<byte> data, Action<bool> callback)
    {
        callback(ExportDataCheck(data));
    }
    
    /// <summary>
    /// Accepts any non-null list, including an empty one.
    /// </summary>
    public bool ExportDataCheck(List<byte> data)
    {
        if (data != null)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Reads the whole text file from the current GlobalFilePath; a missing file throws.
    /// </summary>
    public string ReadTextFile(string fileName)
    {
        using (StreamReader inputFile = new StreamReader(GlobalFilePath + fileName))
        {
            return inputFile.ReadToEnd();
        }
    }
    
    /// <summary>
    /// Logs the slot versions, then flags null entries and any two players, clubs or staff that
    /// share an ID; a ClubID of -1 also counts as a club error. Each check scans the whole list for
    /// every item, so the cost grows with the square of the list size.
    /// </summary>
    public void DebugDataCheck()
    {
        Debug.Log("DebugDataCheck LastSave = " + PlayerPrefs.GetInt("LastSave", 0) + ", SaveVersion1 = " + PlayerPrefs.GetInt("SaveVersion1", 0) + 
            ", SaveVersion2 = " + PlayerPrefs.GetInt("SaveVersion2", 0) + ", SaveVersion3 = " + PlayerPrefs.GetInt("SaveVersion3", 0));
        for (int idx = 0; idx < Players.Count; idx++)
        {
            if (Players[idx] == null)
            {
                Debug.LogError("**** Player error ****");
            }
            if (DataManager.Instance.Players.Find(p => p._pID == Players[idx]._pID && p != Players[idx]) != null)
            {
                Debug.LogError("**** Player duplicate error ****");
            }
        }
        for (int idx = 0; idx < Clubs.Count; idx++)
        {
            if (Clubs[idx] == null || Clubs[idx].ClubID == -1)
            {
                Debug.LogError("**** Club error ****");
            }
            if (DataManager.Instance.Clubs.Find(c => c.ClubID == Clubs[idx].ClubID && c != Clubs[idx]) != null)
            {
                Debug.LogError("**** Club duplicate error ****");
            }
        }
        for (int idx = 0; idx < Staff.Count; idx++)
        {
            if (Staff[idx] == null)
            {
                Debug.LogError("**** Staff error ****");
            }
            if (DataManager.Instance.Staff.Find(s => s.StaffID == Staff[idx].StaffID && s != Staff[idx]) != null)
            {
                Debug.LogError("**** Staff duplicate error ****");
            }
        }
    }

    private int editorFilesUploaded = 0;
    private Callback editorUploadCompleteCallback = null;

    /// <summary>
    /// Counts finished uploads. The success callback runs when the count reaches numExportFiles
    /// (5), one for each file that ExportNames sends.
    /// </summary>
    public void OnExportUploadComplete()
    {
        editorFilesUploaded++;
        if (editorFilesUploaded == numExportFiles && editorUploadCompleteCallback != null)
        {
            editorUploadCompleteCallback();
        }
    }

    private const int numExportFiles = 5;

    /// <summary>
    /// Serializes player, staff, club and competition names, plus a description, into five buffers,
    /// and uploads each to the editor area of cloud storage. ExportDataIsValid calls back before
    /// returning, so each upload reads data before the variable is given the next buffer. Every
    /// buffer is a new list, so the check passes in each case here.
    /// </summary>
    public void ExportNames(string metaFileName, Callback successCallback, Callback<string> failedCallback)
    {
        editorFilesUploaded = 0;
        editorUploadCompleteCallback = successCallback;
        List<byte> data = new List<byte>();
        for (int idx = 0; idx < Players.Count; idx++)
        {
            data.AddRange(Player.SerializeEditorExportData(Players[idx]));
        }
        DataManager.Instance.ExportDataIsValid(data, (bool valid) =>
        {
            if (valid)
            {
                FirebaseManager.Instance.FireBaseUploadToCloud(data.ToArray(), "PlayerNamesBinary.txt", FirebaseManager.FileType.Editor, OnExportUploadComplete, failedCallback, metaFileName);
            }
            else
            {
                successCallback();
            }
        });
        data = new List<byte>();
        for (int idx = 0; idx < Staff.Count; idx++)
        {
            data.AddRange(StaffExport.SerializeEditorExportData(Staff[idx]));
        }
        DataManager.Instance.ExportDataIsValid(data, (bool valid) =>
        {
            if (valid)
            {
                FirebaseManager.Instance.FireBaseUploadToCloud(data.ToArray(), "StaffNamesBinary.txt", FirebaseManager.FileType.Editor, OnExportUploadComplete, failedCallback, metaFileName);
            }
            else
            {
                successCallback();
            }
        });
        data = new List<byte>();
        for (int idx = 0; idx < Clubs.Count; idx++)
        {
            data.AddRange(Club.SerializeEditorExportData(Clubs[idx]));
        }
        DataManager.Instance.ExportDataIsValid(data, (bool valid) =>
        {
            if (valid)
            {
                FirebaseManager.Instance.FireBaseUploadToCloud(data.ToArray(), "ClubNamesBinary.txt", FirebaseManager.FileType.Editor, OnExportUploadComplete, failedCallback, metaFileName);
            }
            else
            {
                successCallback();
            }
        });
        data = new List<byte>();
        data.AddRange(CompetitionManager.SerialiseCompetitionNames());
        DataManager.Instance.ExportDataIsValid(data, (bool valid) =>
        {
            if (valid)
            {
                FirebaseManager.Instance.FireBaseUploadToCloud(data.ToArray(), "CompetitionNamesBinary.txt", FirebaseManager.FileType.Editor, OnExportUploadComplete, failedCallback, metaFileName);
            }
            else
            {
                successCallback();
            }
        });
        data = new List<byte>();
        // The description is a 16-bit length in BitConverter's machine byte order, followed by the
        // UTF-8 bytes. On a little-endian device "Cup" becomes 03 00 followed by its three bytes;
        // an empty or null name writes just two zero bytes.
        if (string.IsNullOrEmpty(metaFileName))
        {
            data.AddRange(BitConverter.GetBytes((short)0));
        }
        else
        {
            data.AddRange(BitConverter.GetBytes((short)Encoding.UTF8.GetByteCount(metaFileName)));
            byte[] bytes = Encoding.UTF8.GetBytes(metaFileName);
            data.AddRange(bytes);
        }
        DataManager.Instance.ExportDataIsValid(data, (bool valid) =>
        {
            if (valid)
            {
                FirebaseManager.Instance.FireBaseUploadToCloud(data.ToArray(), "Description.txt", FirebaseManager.FileType.Editor, OnExportUploadComplete, failedCallback, metaFileName);
            }
            else
            {
                OnExportUploadComplete();
            }
        });
    }

    /// <summary>
    /// Looks in the persistent root, not in the current save slot.
    /// </summary>
    public void NameFileExists(string fileName, Action<bool> callback)
    {
        string basePath = _persistentDataPath + "/";
        callback(File.Exists(basePath + fileName));

    }

    /// <summary>
    /// Reads each names file found in the persistent root and applies its records to the loaded
    /// objects by ID; records whose ID matches nothing are skipped. Each file is read as a run of
    /// records, with each deserializer returning the next offset. Competition records are applied
    /// by CompetitionManager itself.
    /// </summary>
    public void ImportNames()
    {
        string baseDir = _persistentDataPath + "/";
        NameFileExists("PlayerNamesBinary.txt", (bool found) =>
        {
            if (found)
            {
                byte[] data = File.ReadAllBytes(baseDir + "PlayerNamesBinary.txt");
                if (data != null)
                {
                    for (int i = 0; i < data.Length;)
                    {
                        int playerID;
                        string playerName;
                        int avatarID;
                        i = Player.DeserializeEditorExportData(data, i, out playerID, out playerName, out avatarID);
                        Player player = Players.Find(p => p._pID == playerID);
                        if (player != null)
                        {
                            player.PlayerName = playerName;
                            player._avatarID = avatarID;                            
                        }
                    }
                }
            }
        });
        NameFileExists("StaffNamesBinary.txt", (bool found) =>
        {
            if (found)
            {
                byte[] data = File.ReadAllBytes(baseDir + "StaffNamesBinary.txt");
                if (data != null)
                {
                    for (int i = 0; i < data.Length;)
                    {
                        int staffID;
                        string staffName;
                        int avatarID;
                        i = StaffExport.DeserializeEditorExportData(data, i, out staffID, out staffName, out avatarID);
                        Staff staff = Staff.Find(p => p.StaffID == staffID);
                        if (staff != null)
                        {
                            staff.Name = staffName;
                            staff._avatarID = avatarID;
                        }
                    }
                }
            }
        });
        NameFileExists("ClubNamesBinary.txt", (bool found) =>
        {
            if (found)
            {
                byte[] data = File.ReadAllBytes(baseDir + "ClubNamesBinary.txt");
                if (data != null)
                {
                    for (int i = 0; i < data.Length;)
                    {
                        int clubID;
                        string clubName, ground;
                        sbyte kitStyle;
                        string color1, color2;
                        i = Club.DeserializeEditorExportData(data, i, out clubID, out clubName, out ground, out kitStyle, out color1, out color2);
                        Club club = Clubs.Find(c => c.ClubID == clubID);
                        if (club != null)
                        {
                            club.ClubName = clubName;
                            club.Ground = ground;
                            club.KitStyle = kitStyle;
                            club.Color1 = color1;
                            club.Color2 = color2;
                        }
                    }
                }
            }
        });
        NameFileExists("CompetitionNamesBinary.txt", (bool found) =>
        {
            if (found)
            {
                byte[] data = File.ReadAllBytes(baseDir + "CompetitionNamesBinary.txt");
                if (data != null)
                {
                    for (int i = 0; i < data.Length;)
                    {
                        i = CompetitionManager.DeserializeCompetitionName(data, i);
                    }
                }
            }
        });
    }
}
