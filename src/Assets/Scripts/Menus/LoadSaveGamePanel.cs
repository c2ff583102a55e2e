/*
 * Chooses how to continue a game: load a local or cloud save, upload the local save to the cloud,
 * delete the cloud save, or start over. BringIn resets all flags and buttons and starts
 * asynchronous checks. Cloud checks run only when signed in, one per upload file, alongside an
 * internet check. Local checks cover the normal and binary saves. Callbacks only set flags, and
 * Update turns those flags into visible slates and buttons once the results arrive. A small state
 * machine also drives the animated loading and saving titles and the refresh after a delete.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class LoadSaveGamePanel : BasePanel
{
    /// <summary>
    /// When set, the next manager-driven BringIn clears the flag and starts a new game at once
    /// without checking for local saves.
    /// </summary>
    public static bool forceRestart = false;
    /// <summary>
    /// While loading, any non-empty value replaces the animated title.
    /// </summary>
    public static string overrideTitleMsg = string.Empty;

    /// <summary>
    /// One slot per upload file. A slot is marked true when its cloud file is reported, and the
    /// cloud save counts as present only when every slot is true.
    /// </summary>
    public static bool[] cloudSaveFilesFound = new bool[FirebaseManager.GetNumUploadFiles()];

    public enum LoadSaveState
    {
        none,
        loading,
        saving,
        refreshing
    }

    public Text titleText;
    public GameObject loadCloudSaveBtn;
    public GameObject loadLocalSaveBtn;
    public GameObject saveLocalToCloudBtn;
    public GameObject deleteCloudSaveBtn;
    public GameObject startNewGameBtn;
    public Text errorText;

    public GameObject saveGameSlate;
    public GameObject cloudGameSlate;

    public Text currentClub;
    public Text saveDate;

    public Text cloudCurrentClub;
    public Text cloudSaveDate;

    public StartNewGameWarning newGameWarning;

    /// <summary>
    /// Each ResultReturned flag records that a check has answered. The matching Available flag
    /// holds the answer. Update waits on the first before reading the second.
    /// </summary>
    private bool cloudResultReturned;
    private bool cloudSaveAvailable;

    private bool localResultReturned;
    private bool localSaveAvailable;

    private bool localBinaryResultReturned;
    private bool localBinarySaveAvailable;

    private bool buttonsSetUp;
    private bool signedIn;
    private bool internetAvailable;
    private Button loadCS;
    private Button loadLS;
    private Button saveLS;
    private Button deleteCS;
    private Button startNG;
    private DateTime localeSaveCreationDate;
    private string cloudSaveCreationDate;
    private string cloudSaveTeam;
    private string cloudSaveGameDate;
    private int cloudSaveVersion;

    private int filesUploaded;

    private LoadSaveState currentState;
    private float timeInState;

    /// <summary>
    /// These make Update set up each group of buttons only once per BringIn.
    /// </summary>
    private bool localButtonsSetUp;
    private bool cloudButtonsSetUp;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // A BringIn not driven by the manager leaves the panel's state as it was.
        if (calledByManager == false) return;
        else
        {
            errorText.gameObject.SetActive(false);
            currentState = LoadSaveState.none;
            titleText.text = I2.Loc.ScriptLocalization.CheckingSaveFiles; //temporary text until we compare saves
            signedIn = FirebaseManager.Instance.IsSignedIn();
            cloudResultReturned = false;
            cloudSaveAvailable = false;
            localResultReturned = false;
            localSaveAvailable = false;
            internetAvailable = true;
            buttonsSetUp = false;


            loadCloudSaveBtn.SetActive(false);
            loadLocalSaveBtn.SetActive(false);
            saveLocalToCloudBtn.SetActive(false);
            startNewGameBtn.SetActive(true);

            saveGameSlate.SetActive(false);
            cloudGameSlate.SetActive(false);

            cloudSaveCreationDate = string.Empty;
            cloudSaveTeam = string.Empty;
            cloudSaveGameDate = string.Empty;

            localButtonsSetUp = false;
            cloudButtonsSetUp = false;

            overrideTitleMsg = string.Empty;

            #region set up buttons
            loadCS = loadCloudSaveBtn.GetComponent<Button>();
            loadLS = loadLocalSaveBtn.GetComponent<Button>();
            saveLS = saveLocalToCloudBtn.GetComponent<Button>();
            deleteCS = deleteCloudSaveBtn.GetComponent<Button>();
            startNG = startNewGameBtn.GetComponent<Button>();
            // The Button references have to be fetched before EnableButtons, which skips any that
            // are null.
            EnableButtons(true);
            #endregion

            if (signedIn)
            {
                // The connectivity check and the per-file existence checks run at the same time. A
                // failed connectivity check overrides the cloud flags with no save.
                CheckInternetConnection(new Callback(OnNoInternetConnection));
                for (int i = 0; i < FirebaseManager.GetNumUploadFiles(); ++i)
                {
                    FirebaseManager.Instance.DoesCloudSaveExist(new Callback<string, string[]>(OnCloudSaveExists),
                                                                    new Callback<string>(OnCloudSaveDoesntExist),
                                                                    FirebaseManager.GetFilename(i),
                                                                    FirebaseManager.FileType.SaveGame);
                }
            }
            else if (!signedIn)
            {
                // Without sign-in the cloud side is finished at once, so Update can stop waiting
                // for it.
                cloudResultReturned = true;
                cloudSaveAvailable = false;
            }


            if (forceRestart)
            {
                forceRestart = false;
                OnStartNewGameWithoutWarning();
            }
            else
            {
                DataManager.Instance.DoesLocalSaveExist(new Callback<System.DateTime>(OnLocalSaveExists),
                                                        new Callback(OnLocalSaveDoesntExist));
                DataManager.Instance.DoesLocalBinarySaveExist(new Callback(OnLocalBinarySaveExists),
                                                              new Callback(OnLocalBinarySaveDoesntExist));
            }
        }
    }

    /// <summary>
    /// A device that reports no network fails at once. Otherwise a web request decides.
    /// </summary>
    public void CheckInternetConnection(Callback OnNotConnected)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            OnNotConnected();
            return;
        }
        StartCoroutine(CheckInternetConnectionViaWeb(OnNotConnected));
    } 
    private IEnumerator CheckInternetConnectionViaWeb(Callback OnNotConnected)
    {
        UnityWebRequest www = UnityWebRequest.Get("https://connectivity-check.example/document/edit");
        yield return www.SendWebRequest();
        while (!www.isDone)
        {
            yield return null;
        }

        // A finished request that downloaded no bytes counts as no connection. A request with
        // content does not call anything.
        if (www == null || (www.isDone == true && www.downloadedBytes == 0))
        {
            OnNotConnected();
        }
    }

    public void OnCloudSaveExists(string filename, string[] saveInfo)
    {
        if (saveInfo != null)
        {
            // Fields are read by position: creation date, team, game date and save version. Fields
            // that are missing or empty keep their earlier values.
            if (saveInfo.Length > 0 && saveInfo[0] != null && saveInfo[0].Length > 0)
            {
                cloudSaveCreationDate = saveInfo[0];
            }
            if (saveInfo.Length > 1 && saveInfo[1] != null && saveInfo[1].Length > 0)
            {
                cloudSaveTeam = saveInfo[1];
            }
            if (saveInfo.Length > 2 && saveInfo[2] != null && saveInfo[2].Length > 0)
            {
                cloudSaveGameDate = saveInfo[2];
            }
            if (saveInfo.Length > 3 && saveInfo[3] != null && saveInfo[3].Length > 0)
            {
                // If parsing fails, cloudSaveVersion is set to 0.
                int.TryParse(saveInfo[3], out cloudSaveVersion);
            }
        }

        int index = FirebaseManager.GetFileIndex(filename);
        // Filenames that are unknown or out of range are ignored rather than marked.
        if (index != -1 && index < cloudSaveFilesFound.Length)
        {
            cloudSaveFilesFound[index] = true;
        }

        bool allFound = true;
        for (int i = 0; i < cloudSaveFilesFound.Length; ++i)
        {
            if (!cloudSaveFilesFound[i])
            {
                allFound = false;
            }
        }

        if (allFound)
        {
            cloudResultReturned = true;
            cloudSaveAvailable = true;
        }

        // The text is refreshed on every report, so partial info shows even before all files are
        // found.
        UpdateCloudSaveText();
    }

    public void OnCloudSaveDoesntExist(string filename)
    {
        // A single missing file is enough to mark the cloud save as unavailable.
        cloudResultReturned = true;
        cloudSaveAvailable = false;
    }

    public void OnNoInternetConnection()
    {
        cloudResultReturned = true;
        cloudSaveAvailable = false;
        internetAvailable = false;
    }

    public void OnLocalSaveExists(DateTime creationDate)
    {
        localeSaveCreationDate = creationDate;
        localResultReturned = true;
        localSaveAvailable = true;
    }

    public void OnLocalSaveDoesntExist()
    {
        localResultReturned = true;
        localSaveAvailable = false;
    }

    public void OnLocalBinarySaveExists()
    {
        localBinaryResultReturned = true;
        localBinarySaveAvailable = true;
    }

    public void OnLocalBinarySaveDoesntExist()
    {
        localBinaryResultReturned = true;
        localBinarySaveAvailable = false;
    }

    public override void Update()
    {
        base.Update();

        if (localButtonsSetUp == false)
        {
            if (localResultReturned && localBinaryResultReturned)
            {
                if (localSaveAvailable == true)
                {
                    ShowSaveGameSlate();

                    loadLocalSaveBtn.SetActive(true);
                    // The new-game button is re-enabled here in case something turned it off after
                    // BringIn.
                    if (startNewGameBtn.activeSelf == false)
                    {
                        startNewGameBtn.SetActive(true);
                    }
                }
                localButtonsSetUp = true;
            }
        }

        if (cloudButtonsSetUp == false)
        {
            if (cloudResultReturned)
            {
                if (cloudSaveAvailable == true)
                {
                    ShowCloudSaveGameSlate();

                    loadCloudSaveBtn.SetActive(true);
                    if (startNewGameBtn.activeSelf == false)
                    {
                        startNewGameBtn.SetActive(true);
                    }
                }
                cloudButtonsSetUp = true;

                // The temporary title is cleared only while idle, so it does not overwrite a
                // loading or saving animation.
                if (currentState == LoadSaveState.none)
                {
                    titleText.text = string.Empty;
                }
            }
        }

        // Once shown, the upload button stays shown. It appears when a local save exists and
        // either a cloud save exists or an upload is possible: signed in, online and a binary
        // local save present.
        if (saveLocalToCloudBtn.activeSelf == false)
        {
            //if local save
            if (localSaveAvailable == true)
            {
                //if cloud save show save local btn
                //else if we have internet and we are signed in show save local button
                if (cloudSaveAvailable == true ||
                    (signedIn == true && internetAvailable == true && localBinarySaveAvailable == true))
                {
                    saveLocalToCloudBtn.SetActive(true);
                }
            }
        }

        switch (currentState)
        {
            case LoadSaveState.refreshing:
                // The state is reset before Dismiss and BringIn, so the refresh runs only once per
                // delete.
                currentState = LoadSaveState.none;
                Dismiss();
                BringIn();
                break;
            case LoadSaveState.loading:

                if (overrideTitleMsg != null && overrideTitleMsg != string.Empty)
                {
                    titleText.text = overrideTitleMsg;
                }
                else
                {
                    timeInState += Time.deltaTime;
                    // Dot count cycles 0–3, advancing every 0.5 seconds. For example, at 1.2 s it
                    // is (int)2.4 % 4 = 2 dots.
                    int currentIndex = ((int)((timeInState) / 0.5f)) % 4;

                    // Fully transparent dots before the label match the visible dots after it, so
                    // a centred label does not shift as the dots grow.
                    titleText.text = "<color=#00000000>";

                    for (int i = 0; i < currentIndex; i++)
                    {
                        titleText.text += ".";
                    }

                    titleText.text += "</color>";
                    titleText.text += "<color=#";
                    // The visible part uses the text's own colour, written as hex.
                    titleText.text += Utils.ColorToHex(titleText.color);
                    titleText.text += ">";
                    titleText.text += I2.Loc.ScriptLocalization.LoadingPlain;

                    for (int i = 0; i < currentIndex; i++)
                    {
                        titleText.text += ".";
                    }

                    titleText.text += "</color>";
                }
                break;
            case LoadSaveState.saving:
                {
                    timeInState += Time.deltaTime;
                    // Same dot cycle as the loading title, with the saving label.
                    int currentIndex = ((int)((timeInState) / 0.5f)) % 4;

                    titleText.text = "<color=#00000000>";

                    for (int i = 0; i < currentIndex; i++)
                    {
                        titleText.text += ".";
                    }

                    titleText.text += "</color>";
                    titleText.text += "<color=#";
                    titleText.text += Utils.ColorToHex(titleText.color);
                    titleText.text += ">";
                    titleText.text += I2.Loc.ScriptLocalization.SavingGamePlain;

                    for (int i = 0; i < currentIndex; i++)
                    {
                        titleText.text += ".";
                    }

                    titleText.text += "</color>";
                }
                break;
            default:
                break;
        }
    }

    public void ShowSaveGameSlate()
    {
        saveGameSlate.SetActive(true);

        if (currentClub != null)
        {
            currentClub.text = PlayerPrefs.GetString(DataManager.localSaveClubPref, "") + " - " +
                               PlayerPrefs.GetString(DataManager.localSaveGameDatePref, "");
        }
        if (saveDate != null)
        {
            saveDate.text = localeSaveCreationDate.ToShortDateString();
        }
    }

    public void ShowCloudSaveGameSlate()
    {
        cloudGameSlate.SetActive(true);

        UpdateCloudSaveText();
    }

    public void UpdateCloudSaveText()
    {
        // Guards against a cloud callback arriving after the panel was destroyed or hidden. The
        // Unity null check covers destroyed objects.
        if (this != null && gameObject != null && gameObject.activeSelf == true)
        {
            if (cloudCurrentClub != null)
            {
                // The separator is left out when there is no game date.
                if (cloudSaveGameDate != string.Empty)
                {
                    cloudCurrentClub.text = cloudSaveTeam + " - " + cloudSaveGameDate;
                }
                else
                {
                    cloudCurrentClub.text = cloudSaveTeam;
                }
            }

            if (cloudSaveDate != null)
            {
                cloudSaveDate.text = cloudSaveCreationDate;
            }
        }
    }

    public void OnLoadCloudSave()
    {
        EnableButtons(false);

        // The first argument tells PostLogin whether to use the local save. The version comes from
        // the cloud save info.
        DataManager.Instance.PostLogin(false, cloudSaveVersion);

        ShowLoading();
    }

    public void OnDeleteCloudSave()
    {
        EnableButtons(false);
        // Once the delete finishes, OnDeleteComplete moves to the refreshing state, and the next
        // Update rebuilds the panel.
        FirebaseManager.Instance.FireBaseDeleteGameSaveFiles(OnDeleteComplete);
    }

    public void OnLoadLocalSave()
    {
        EnableButtons(false);

        DataManager.Instance.PostLogin(true, DataManager.Instance.GetSaveVersion(-1));

        ShowLoading();
    }

    public void OnSaveLocalSaveToCloud()
    {
        EnableButtons(false);

        // Existing cloud files are deleted first. The upload starts only in the delete callback.
        FirebaseManager.Instance.FireBaseDeleteGameSaveFiles(DoUpload);


        ShowSaving();
    }

    public void DoUpload()
    {
        // The counter is reset before the upload starts, because OnUploadComplete counts one call
        // per file.
        filesUploaded = 0;
        FirebaseManager.Instance.FireBaseUploadToCloud(OnUploadComplete, OnUploadFailed);
    }

    public void OnStartNewGame()
    {
        if (newGameWarning != null)
        {
            newGameWarning.BringIn();
        }
    }
    public void OnStartNewGameWithoutWarning()
    {
        // A default of -1 marks a value that was never stored. These are read before Restart and
        // written back afterwards only if they were present.
        int coins = PlayerPrefs.GetInt("BackedUpCoins", -1);
        float rep = PlayerPrefs.GetFloat("BackedUpRep", -1);
        int rating = PlayerPrefs.GetInt("BackedUpManRating", -1);

        DataManager.Restart(true);

        if (coins >= 0)
        {
            PlayerPrefs.SetInt("BackedUpCoins", coins);
        }
        if(rep >= 0)
        {
            PlayerPrefs.SetFloat("BackedUpRep", rep);
        }
        if(rating >= 0)
        {
            PlayerPrefs.SetInt("BackedUpManRating", rating);
        }

        // The orientation is set before the load starts.
        Screen.orientation = ScreenOrientation.Landscape;

        // no save exists yet, so bypass the save file checking
        OnLoadLocalSave();
    }

    private void EnableButtons(bool enable)
    {
        if (loadCS != null)
        {
            loadCS.interactable = enable;
        }

        if (loadLS != null)
        {
            loadLS.interactable = enable;
        }

        if (saveLS != null)
        {
            saveLS.interactable = enable;
        }

        if (deleteCS != null)
        {
            deleteCS.interactable = enable;
        }

        if (startNG != null)
        {
            startNG.interactable = enable;
        }
    }

    public void OnUploadComplete()
    {
        filesUploaded += 1;
        // The upload finishes only when the count equals the number of upload files.
        if (filesUploaded == FirebaseManager.GetNumUploadFiles())
        {
            OnAllUploadComplete();
        }
    }

    public void OnAllUploadComplete()
    {
        currentState = LoadSaveState.none;
        titleText.text = I2.Loc.ScriptLocalization.CloudSaveUploadSuccessful;
        
        if(errorText != null)
            errorText.gameObject.SetActive(false);

        EnableButtons(true);
        if (saveLS != null)
            saveLS.interactable = true;

        //stuff for updating the cloudslate/button state without an unavoidable delay
        cloudSaveVersion = DataManager.Instance.GetSaveVersion(-1);
        UpdateCloudSlate();
    }

    private void UpdateCloudSlate()
    {
        cloudGameSlate.SetActive(true);

        cloudSaveTeam = PlayerPrefs.GetString(DataManager.localSaveClubPref, "");
        cloudSaveGameDate = PlayerPrefs.GetString(DataManager.localSaveGameDatePref, "");
        cloudSaveCreationDate = DateTime.Today.ToShortDateString();

        UpdateCloudSaveText();

        loadCloudSaveBtn.SetActive(true);
        // Marking cloud buttons as set up stops Update from redoing them with the older check
        // results.
        cloudButtonsSetUp = true;
    }

    public void OnUploadFailed(string errorMsg)
    {
        // The error resets the state to none, which stops the saving animation. Only the upload
        // button is re-enabled.
        ShowError(errorMsg);
        if (saveLS != null)
        {
            saveLS.interactable = true;
        }
    }

    public void OnDeleteComplete()
    {
        currentState = LoadSaveState.refreshing;
    }

    private void ShowLoading()
    {
        titleText.text = I2.Loc.ScriptLocalization.LoadingPlain;
        currentState = LoadSaveState.loading;
        timeInState = 0;
    }

    private void ShowSaving()
    {
        titleText.text = I2.Loc.ScriptLocalization.SavingGamePlain;
        currentState = LoadSaveState.saving;
        timeInState = 0;
    }

    private void ShowError(string errorMsg)
    {
        titleText.text = errorMsg;
        currentState = LoadSaveState.none;
        timeInState = 0;
    }

    private void OnLoadFailed()
    {
        EnableButtons(true);
    }
}
