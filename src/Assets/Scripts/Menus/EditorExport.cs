/*
 * Provides a panel where a signed-in user types a name and starts an export through DataManager.
 * The export button is enabled only while the input field holds text. That state is set when the
 * manager brings the panel in and again on each edit.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Storage;

public class EditorExport : BasePanel
{
    public Text promptText;
    public InputField inputField;
    public Button exportButton;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
        {
            if (inputField.text.Length > 0)
            {
                exportButton.interactable = true;
            }
            else
            {
                exportButton.interactable = false;
            }
        }
    }

    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();
        // Selecting and then activating the field gives it keyboard focus once bring-in has
        // completed.
        inputField.Select();
        inputField.ActivateInputField();
    }

    public void OnTextEntryChanged()
    {
        if (inputField != null)
        {
            if (inputField.text.Length > 0)
            {
                exportButton.interactable = true;
            }
            else
            {
                exportButton.interactable = false;
            }
        }
    }

    public void OnExport()
    {
        // If the user is not signed in, the click does nothing and the panel stays open.
        if(FirebaseManager.Instance.IsSignedIn())
        {
            exportButton.interactable = false;
            PanelManager.Instance.ShowExportingMessage();
            DataManager.Instance.ExportNames(inputField.text, OnEditorUploadComplete, OnEditorUploadFailed);
            // The panel is dismissed at once, without waiting for either upload callback.
            Dismiss();
        }
    }

    public void OnEditorUploadComplete()
    {

    }

    public void OnEditorUploadFailed(string errorMsg)
    {

    }


}
