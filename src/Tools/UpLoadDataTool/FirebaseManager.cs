/*
 * Moves save files and editor data packs between this device and Firebase Storage, and reports
 * sign-in state from Firebase Auth. Each storage call returns a task that completes off the frame
 * loop. A coroutine waits on IsCompleted and only then runs the caller's callback or updates the
 * shared fields. The polled requests share _cloudResultsPending, _cloudBinary and
 * _cloudQueryResult, so a second one started before the first finishes overwrites them, and
 * whichever finishes first clears the pending flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Firebase.Auth;
using Firebase.Storage;
using UnityEngine;

// Wraps Firebase Auth and Storage: the sign-in state, the cloud copy of the save files and the data editor's packs.
// DataManager's loaders poll it (CloudResultsPending, then GetCloudBinary or CloudqueryResults); the panels pass callbacks.
public class FirebaseManager : MonoBehaviour
{
    public enum FileType
    {
        SaveGame,
        Editor
    }

    /// <summary>
    /// Description key attached to every upload made through the byte-array FireBaseUploadToCloud
    /// overload; public, unlike the save-info keys below.
    /// </summary>
    public const string descriptionMetaName = "description";
    /// <summary>
    /// Save-info keys: FireBaseUploadToCloud stamps all four on every save file, and the callback
    /// overload of DoesCloudSaveExist reads them back in this order.
    /// </summary>
    private const string creationDateMetaName = "creationDate";
    private const string teamMetaName = "team";
    private const string gameDateMetaName = "gameDate";
    private const string saveVersionMetaName = "saveVersion";

    // the files of a save, as DataManager.SaveGame writes them and the loaders read them back from the cloud
    private static readonly string[] _uploadFiles =
    {
        "UserBinary.csd",
        "StaffBinary.csd",
        "ClubsBinary.csd",
        "PlayerBinary.csd",
        "FixturesBinary.csd",
        "StaffTransfers.txt",
        "PlayerTransfers.txt",
        "TickerMessage.txt",
        "Mail.txt"
    };

    /// <summary>
    /// Set by Awake of the latest instance to wake, or through the Instance getter, which builds a
    /// new GameObject with one when none exists.
    /// </summary>
    private static FirebaseManager _instance;

    /// <summary>
    /// Starts true; only FirebaseUnavailable clears it, and nothing here sets it back.
    /// </summary>
    private bool _firebaseAvailable = true;
    private bool _loginStarted;
    /// <summary>
    /// True from the start of a polled request until its completion callback runs; pollers read
    /// _cloudBinary or _cloudQueryResult only once it is false.
    /// </summary>
    private bool _cloudResultsPending;
    private byte[] _cloudBinary;
    /// <summary>
    /// Not reset when a query starts, so it holds the previous answer until the new one lands.
    /// </summary>
    private bool _cloudQueryResult;

    public static FirebaseManager Instance
    {
        get
        {
            // Unity's == treats a destroyed object as null, so this also replaces a manager that
            // was destroyed.
            if (_instance == null)
            {
                _instance = new GameObject("FirebaseManager").AddComponent<FirebaseManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static int GetNumUploadFiles()
    {
        return _uploadFiles.Length;
    }

    public static string GetFilename(int index)
    {
        return _uploadFiles[index];
    }

    public static int GetFileIndex(string filename)
    {
        return Array.IndexOf(_uploadFiles, filename);
    }

    public bool IsFirebaseAvailable()
    {
        return _firebaseAvailable;
    }

    public void FirebaseUnavailable()
    {
        _firebaseAvailable = false;
    }

    public bool ReadyForLogin()
    {
        return !_loginStarted;
    }

    public void LoginStarted()
    {
        _loginStarted = true;
    }

    public bool IsSignedIn()
    {
        return GetFirebaseAuth().CurrentUser != null;
    }

    public FirebaseAuth GetFirebaseAuth()
    {
        return FirebaseAuth.DefaultInstance;
    }

    public FirebaseStorage GetFirebaseStorage()
    {
        return FirebaseStorage.DefaultInstance;
    }

    public StorageReference GetFirebaseRootStorageRef()
    {
        return GetFirebaseStorage().RootReference;
    }

    public bool CloudResultsPending()
    {
        return _cloudResultsPending;
    }

    public byte[] GetCloudBinary()
    {
        return _cloudBinary;
    }

    public bool CloudqueryResults()
    {
        return _cloudQueryResult;
    }

    public void FireBaseDownLoadFromCloud(string filename, FileType type)
    {
        _cloudResultsPending = true;
        // Cleared first, so a poller that sees pending turn false with a null binary knows this
        // download failed, rather than reading an older file's bytes.
        _cloudBinary = null;
        Task<byte[]> download = GetFileRef(filename, type).GetBytesAsync(long.MaxValue);
        StartCoroutine(WhenDone(download, () =>
        {
            if (download.Status == TaskStatus.RanToCompletion)
            {
                _cloudBinary = download.Result;
            }
            _cloudResultsPending = false;
        }));
    }

    public void DoesCloudSaveExist(string filename, FileType type)
    {
        _cloudResultsPending = true;
        // Existence is tested by fetching metadata; any fault or cancellation, not only a missing
        // object, reads as false.
        Task<StorageMetadata> query = GetFileRef(filename, type).GetMetadataAsync();
        StartCoroutine(WhenDone(query, () =>
        {
            _cloudQueryResult = query.Status == TaskStatus.RanToCompletion;
            _cloudResultsPending = false;
        }));
    }

    // onExists gets the save's details: creation date, team, game date and save version
    public void DoesCloudSaveExist(Callback<string, string[]> onExists, Callback<string> onMissing, string filename, FileType type)
    {
        // Touches no shared fields, so several of these can run at once, unlike the polled
        // overload.
        Task<StorageMetadata> query = GetFileRef(filename, type).GetMetadataAsync();
        StartCoroutine(WhenDone(query, () =>
        {
            if (query.Status == TaskStatus.RanToCompletion)
            {
                StorageMetadata metadata = query.Result;
                onExists(filename, new string[]
                {
                    metadata.GetCustomMetadata(creationDateMetaName),
                    metadata.GetCustomMetadata(teamMetaName),
                    metadata.GetCustomMetadata(gameDateMetaName),
                    metadata.GetCustomMetadata(saveVersionMetaName)
                });
            }
            else
            {
                onMissing(filename);
            }
        }));
    }

    // downloads into the save folder, where the loaders read the file
    public void FireBaseDownLoadFromCloudToFile(Callback onComplete, Callback<string> onFailed, string filename, FileType type)
    {
        // The folder path is joined to the name by plain concatenation, so it has to end with a
        // separator.
        Task download = GetFileRef(filename, type).GetFileAsync(DataManager.Instance.GlobalFilePath + filename);
        StartCoroutine(WhenDone(download, () => Finish(download, onComplete, onFailed)));
    }

    // uploads the current save, calling onFileUploaded for each file
    public void FireBaseUploadToCloud(Callback onFileUploaded, Callback<string> onFailed)
    {
        // Every file of the save gets the same metadata, so any one file describes the whole save;
        // ToShortDateString follows the device's culture.
        var saveInfo = new Dictionary<string, string>
        {
            { creationDateMetaName, DateTime.Today.ToShortDateString() },
            { teamMetaName, PlayerPrefs.GetString(DataManager.localSaveClubPref, "") },
            { gameDateMetaName, PlayerPrefs.GetString(DataManager.localSaveGameDatePref, "") },
            { saveVersionMetaName, DataManager.Instance.GetSaveVersion(-1).ToString() }
        };
        string saveFolder = DataManager.Instance.GetGlobalFilePath();
        // All uploads start in this loop without waiting and run in parallel; onFileUploaded fires
        // once per successful file in completion order, so nine calls mean the whole save is up.
        for (int i = 0; i < _uploadFiles.Length; i++)
        {
            if (!File.Exists(saveFolder + _uploadFiles[i]))
            {
                // The missing file is reported and skipped; the others still upload, and any cloud
                // copy of the skipped one stays as it was.
                onFailed(_uploadFiles[i] + " is missing from the save");
                continue;
            }
            byte[] data = File.ReadAllBytes(saveFolder + _uploadFiles[i]);
            Task upload = GetFileRef(_uploadFiles[i], FileType.SaveGame).PutBytesAsync(data, new MetadataChange { CustomMetadata = saveInfo });
            StartCoroutine(WhenDone(upload, () => Finish(upload, onFileUploaded, onFailed)));
        }
    }

    public void FireBaseUploadToCloud(byte[] data, string filename, FileType type, Callback onComplete, Callback<string> onFailed, string metaFileName)
    {
        StartCoroutine(Upload(data, filename, type, onComplete, onFailed, metaFileName));
    }

    public void FireBaseDeleteGameSaveFiles(Callback onComplete)
    {
        // Deletes run one after another, and onComplete fires after the last, whatever each
        // outcome.
        StartCoroutine(DeleteGameSaveFiles(onComplete));
    }

    private StorageReference GetFileRef(string filename, FileType type)
    {
        // Example: Mail.txt as SaveGame gives savegames/Mail.txt; 3/Clubs.dat as Editor gives
        // datapacks/3/Clubs.dat.
        return GetFirebaseRootStorageRef().Child((type == FileType.Editor ? "datapacks/" : "savegames/") + filename);
    }

    private IEnumerator Upload(byte[] data, string filename, FileType type, Callback onComplete, Callback<string> onFailed, string metaFileName)
    {
        if (type == FileType.Editor)
        {
            // each export is a numbered data pack, which EditorImport lists from 1 up: the file goes into the first pack without it
            int dataPack = 1;
            while (true)
            {
                // One metadata round trip per pack, and any failed fetch ends the search. Example:
                // with the file in packs 1 and 2, the fetch for 3 fails and the upload goes to
                // datapacks/3/<name>.
                Task<StorageMetadata> query = GetFileRef(dataPack + "/" + filename, type).GetMetadataAsync();
                yield return new WaitUntil(() => query.IsCompleted);
                if (query.Status != TaskStatus.RanToCompletion)
                {
                    break;
                }
                dataPack++;
            }
            filename = dataPack + "/" + filename;
        }
        // Uploads here carry only the description key, none of the save-info keys.
        var metadata = new MetadataChange { CustomMetadata = new Dictionary<string, string> { { descriptionMetaName, metaFileName } } };
        Task upload = GetFileRef(filename, type).PutBytesAsync(data, metadata);
        yield return new WaitUntil(() => upload.IsCompleted);
        Finish(upload, onComplete, onFailed);
    }

    private IEnumerator DeleteGameSaveFiles(Callback onComplete)
    {
        for (int i = 0; i < _uploadFiles.Length; i++)
        {
            // a file that isn't in the cloud fails to delete, which leaves it deleted all the same
            Task delete = GetFileRef(_uploadFiles[i], FileType.SaveGame).DeleteAsync();
            // Waiting on each delete keeps them sequential; no delete's outcome is checked.
            yield return new WaitUntil(() => delete.IsCompleted);
        }
        onComplete();
    }

    // the storage tasks complete in the background: the callers' callbacks run here, on the frame loop
    private IEnumerator WhenDone(Task task, Callback onDone)
    {
        // IsCompleted is true after success, fault and cancel alike, so onDone always runs and
        // reads the task's status itself.
        yield return new WaitUntil(() => task.IsCompleted);
        onDone();
    }

    private static void Finish(Task task, Callback onComplete, Callback<string> onFailed)
    {
        // onComplete is called without a null check; a null onFailed makes a failure silent.
        if (task.Status == TaskStatus.RanToCompletion)
        {
            onComplete();
        }
        else if (onFailed != null)
        {
            onFailed(task.IsCanceled ? "Cancelled" : task.Exception.GetBaseException().Message);
        }
    }
}
