/*
 * Lists the data packs stored in Firebase Storage so one can be picked for import. When the panel
 * manager brings the panel in, a coroutine probes the folders datapacks/1, datapacks/2 and so on.
 * For each folder it looks for Description.txt and waits until an asynchronous callback clears
 * cloudResultsPending. A found file adds its description metadata and folder reference to exports,
 * and the first missing or failed folder ends the search. Update then turns each new export into
 * an ImportEntry row, using elementsCreated to track progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Firebase.Storage;

public class EditorImport : BasePanel
{
    private struct ExportedData
    {
        public string infoDescription;
        public StorageReference folderRef;
    }
    /// <summary>
    /// Static flag that DataSetDoesntExists clears to end the folder loop.
    /// </summary>
    public static bool continueFileSearch;
    public ScrollList dataSets;
    public ImportEntry entryPrefab;
    /// <summary>
    /// Set before each probe and cleared by either callback. The coroutine yields one frame at a
    /// time until it is cleared.
    /// </summary>
    private bool cloudResultsPending;

    /// <summary>
    /// Number of exports already turned into rows. Update builds rows only for the entries past
    /// this count.
    /// </summary>
    private int elementsCreated;
    private List<ExportedData> exports;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if(calledByManager)
        {
            elementsCreated = 0;
            exports = new List<ExportedData>();
            StartCoroutine(PopulateDataSetList());
        }
    }

    public override void Update()
    {
        base.Update();

        if(exports != null && exports.Count > elementsCreated)
        {
            int createdThisFrame = 0;
            for(int i = elementsCreated; i < exports.Count; i++)
            {
                ImportEntry newEntry = Instantiate(entryPrefab);
                if(newEntry != null)
                {
                    newEntry.SetEntryInfo(exports[i].infoDescription, exports[i].folderRef, this);
                    dataSets.AddItem(newEntry.gameObject);
                    createdThisFrame++;
                }
            }
            elementsCreated += createdThisFrame;
        }
    }


    IEnumerator PopulateDataSetList()
    {
        ClearEntries();
        FirebaseManager.Instance.GetFirebaseStorage();
        StorageReference storageRef = FirebaseManager.Instance.GetFirebaseRootStorageRef();
        
        if (FirebaseManager.Instance.IsSignedIn() &&
            storageRef.Child("datapacks") != null)
        {
            continueFileSearch = true;
            int dataSetNum = 1;
            while (continueFileSearch)
            {
                FirebaseManager.Instance.GetFirebaseStorage();
                // Folders are read in numeric order until one is missing. For example, if 1 and 2
                // exist and 3 does not, two packs are listed.
                StorageReference dataSetRef = storageRef.Child("datapacks/" + dataSetNum.ToString());
                if (dataSetRef != null)
                {
                    cloudResultsPending = true;
                    DoesDataSetExist(dataSetRef, DataSetExists, DataSetDoesntExists, "Description.txt");
                    while(cloudResultsPending)
                    {
                        yield return null;
                    }
                    dataSetNum++;
                }
                else
                {
                    continueFileSearch = false;
                }
            }
        }
    }

    public void DoesDataSetExist(StorageReference dataSetRef, Callback<string, StorageReference> FileExists, Callback FileNotFound, string filename)
    {
        StorageReference saveGameRef = dataSetRef.Child(filename);
        // The callbacks only record data or end the search. The rows themselves are built later in
        // Update.
        saveGameRef.GetDownloadUrlAsync().ContinueWith((task) =>
        {
            // A failed download-URL request counts as no data set. If the file is present, its
            // metadata is fetched and the custom description field becomes the entry's text.
            if (task.IsFaulted || task.IsCanceled)
            {
                FileNotFound();
            }
            else
            {
                saveGameRef.GetMetadataAsync().ContinueWith(metaTask =>
                {
                    if (!metaTask.IsFaulted && !metaTask.IsCanceled)
                    {
                        Firebase.Storage.StorageMetadata metadata = metaTask.Result;
                        FileExists(metadata.GetCustomMetadata(FirebaseManager.descriptionMetaName), dataSetRef);
                    }
                    else
                    {
                        FileNotFound();
                    }
                });
            }
        });
    }

    public void DataSetExists(string description, StorageReference folderRef)
    {
        ExportedData newExport;
        newExport = new ExportedData();
        newExport.infoDescription = description;
        newExport.folderRef = folderRef;
        exports.Add(newExport);
        cloudResultsPending = false;
    }

    /// <summary>
    /// Ending the search here also releases the coroutine that is waiting on cloudResultsPending.
    /// </summary>
    public void DataSetDoesntExists()
    {
        continueFileSearch = false;
        cloudResultsPending = false;
    }

    private void ClearEntries()
    {
        if (dataSets == null) return;

        dataSets.ClearList(true);
    }

    public void OnTestBtn()
    {
        DataSetExists("a test", null);
    }
}
