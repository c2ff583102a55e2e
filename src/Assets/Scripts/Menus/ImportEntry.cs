using System.IO;
using System.Threading;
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
    private int downloadsPending = -1;

    public void SetEntryInfo(string description, StorageReference folderRef, EditorImport parent)
    {
        descriptionText.text = description;
        folder = folderRef;
        parentPanel = parent;
    }

    public void Pressed()
    {
        PanelManager.Instance.ShowImportingMessage();
        downloadsPending = packFiles.Length;

        for (int i = 0; i < packFiles.Length; i++)
        {
            folder.Child(packFiles[i]).GetFileAsync(Path.Combine(Application.persistentDataPath, packFiles[i])).ContinueWith(task =>
            {
                Interlocked.Decrement(ref downloadsPending);
            });
        }
    }

    private void Update()
    {
        if (downloadsPending == 0)
        {
            downloadsPending = -1;
            DataManager.Instance.ImportNames();
            EditorMain.competitionNamesChanged = true;
            PanelManager.Instance.DismissProcessingMessage();
            parentPanel.GoToLastPanel();
        }
    }
}
