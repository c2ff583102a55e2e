/*
 * Runs as a coroutine so the UI keeps updating while it waits: it shows the importing message,
 * starts the downloads, and dismisses the message on both success and failure. SetEntryInfo must
 * run before Pressed, because Import uses the folder reference and parent panel that it stores.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

using Firebase.Storage;

// One data pack in the editor's import list. Pressing it downloads the pack's name files into the
// persistent data folder and applies them through DataManager.ImportNames.
public class ImportEntry : MonoBehaviour
{
    private static readonly string[] packFiles = { "PlayerNamesBinary.txt", "StaffNamesBinary.txt", "ClubNamesBinary.txt", "CompetitionNamesBinary.txt" };

    public Text descriptionText;

    private StorageReference folder;
    private EditorImport parentPanel;

    public void SetEntryInfo(string description, StorageReference folderRef, EditorImport parent)
    {
        descriptionText.text = description;
        folder = folderRef;
        parentPanel = parent;
    }

    public void Pressed()
    {
        StartCoroutine(Import());
    }

    private IEnumerator Import()
    {
        PanelManager.Instance.ShowImportingMessage();

        // All four downloads start at once, and the coroutine then checks each frame until every
        // task has finished, whether it succeeded or not.
        Task[] downloads = packFiles.Select(file => folder.Child(file).GetFileAsync(Path.Combine(Application.persistentDataPath, file))).ToArray();
        yield return new WaitUntil(() => downloads.All(download => download.IsCompleted));
        // If any download faulted or was cancelled, nothing is imported and the panel stays open.
        if (downloads.Any(download => download.IsFaulted || download.IsCanceled))
        {
            PanelManager.Instance.DismissProcessingMessage();
            yield break;
        }

        DataManager.Instance.ImportNames();
        EditorMain.competitionNamesChanged = true;
        PanelManager.Instance.DismissProcessingMessage();
        parentPanel.GoToLastPanel();
    }
}
