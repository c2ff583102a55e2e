/*
 * Shows a titled notification and decides in Update when to close it. DoNotificationSave shows a
 * saving message, saves after half a second, then shows a saved message. Exporting closes itself
 * after 1.5 seconds, while loading and importing stay until DismissProcessingMessage is called.
 * The two flags choose which path Update takes.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class NotificationPopUp : BasePanel
{

    public Text titleText;
    public Text messageText;

    private float timeOnScreen = 0f;
    private bool saveOnNotification = false;
    /// <summary>
    /// While this is true, Update never dismisses the panel. It is set again after an automatic
    /// dismiss so Dismiss is not called on every later frame.
    /// </summary>
    private bool waitForDismiss = false;

    public override void BringIn( bool calledByManager ) {
        base.BringIn( calledByManager );

        if( calledByManager ) {
            timeOnScreen = 0f;
        }
    }

    public void SetMessageText( string newtitleText, string newMessageText ) {
        titleText.text = newtitleText;
        messageText.text = newMessageText;
    }

    public void DoNotificationSave() {
        this.SetMessageText( ScriptLocalization.SavingGame, "" );
        saveOnNotification = true;
        waitForDismiss = false;
        this.BringIn();
    }

    public void ShowProcessingMessage() {
        this.SetMessageText( ScriptLocalization.LoadingGame, ScriptLocalization.Please_note_Loading_times_can_take_longer_on_older );
        waitForDismiss = true;
        this.BringIn();
    }
    
    public void ShowImportingMessage() {
        this.SetMessageText( ScriptLocalization.Import, ScriptLocalization.Please_note_Loading_times_can_take_longer_on_older );
        waitForDismiss = true;
        this.BringIn();
    }

    public void ShowExportingMessage() {
        this.SetMessageText( ScriptLocalization.Export, ScriptLocalization.Please_note_Loading_times_can_take_longer_on_older );
        waitForDismiss = false;
        this.BringIn();
    }

    public void DismissProcessingMessage() {
        waitForDismiss = false;
        this.Dismiss();
    }

    public override void Update() {
        float timeToWaitBeforeDismiss = 0;
        if( saveOnNotification ) {
            timeToWaitBeforeDismiss = 0.5f;
        }
        else {
            timeToWaitBeforeDismiss = 1.5f;
        }

        timeOnScreen += Time.deltaTime;
        if( timeOnScreen > timeToWaitBeforeDismiss ) {
            // On the save path, once 0.5 s has passed the ForceLoss pref is cleared, the game is
            // saved, the text is switched and the timer is reset. With the flag now false, the
            // saved message stays another 1.5 s before it closes.
            if( saveOnNotification ) {
                saveOnNotification = false;

                PlayerPrefs.SetInt( "ForceLoss", 0 );
                DataManager.Instance.SaveGame();
                this.SetMessageText( ScriptLocalization.GameSaved, "" );
                timeOnScreen = 0f;
            }
            else {
                if( !waitForDismiss && !this.IsTransitioning() ) {
                    this.Dismiss();
                    waitForDismiss = true;
                }
            }
            
        }
    }

}
