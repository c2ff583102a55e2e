/*
 * Options menu panel. On entry it sets which buttons are visible and shows the last save date. Its
 * callbacks save, restart, roll back saves, open a support email, open the editor or sign-in, and
 * quit. Saving goes through the panel manager's notified save, and the save label is read again
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsPanel : BasePanel {

    public Text saveButtonText;
    public Button editorButton;
    public Button quitButton;

    public EditorMain editor;
    public LoginPanel loginPanel;

    public GameObject RollbackButton;

    public GameObject freeCoinsBtn;
    public override void BringIn( bool calledByManager ) {
        base.BringIn( calledByManager );

        // Button visibility is reset only when the manager brings the panel in, but the save date
        // label is refreshed on every bring-in. The editor button appears only when Firebase is
        // available, and the rollback button only after a rollback has been attempted.
        if( calledByManager ) {

            if(freeCoinsBtn != null){
                freeCoinsBtn.SetActive(false);
            }
            if ( editorButton != null )
            {
                editorButton.gameObject.SetActive(FirebaseManager.Instance.IsFirebaseAvailable() );
            }
            if ( quitButton != null )
            {
                quitButton.gameObject.SetActive(true);
            }
            if(RollbackButton != null){
                if(PlayerPrefs.GetInt("RollbackUsed",0) == 1){
                    RollbackButton.SetActive(true);
                }
                else{
                    RollbackButton.SetActive(false);
                }
            }
        }
        

        saveButtonText.text = DataManager.Instance.CurrentUser.lastSaveDate;
    }

    //Callbacks from the options panel!
    public void OnRateGame()
    {
        RateOurApp();
    }

    public static void RateOurApp()
    {
        
    }

    public void OnSaveGame() {
        PanelManager.Instance.DoNotifiedSave();
        saveButtonText.text = DataManager.Instance.CurrentUser.lastSaveDate;
    }


    public void RestartGame() {
                
        //Bring the options menu back
        GoToLastPanel();

        //Show a simple question pop up and ask the player if she wants to restart!
        PanelManager.Instance.ShowSimpleQuestionPopUp( SimpleQuestionPopUp.SimpleQuestions.RestartGame );
    }

    public void RollbackGame() {
        // The RollbackUsed pref is set whether or not old data was found, so the rollback button
        // shows on later bring-ins. On success, input is locked so the player has to restart the
        // app.
        if(DataManager.Instance.Rollback()){
            //Lock input and make them close and reopen
            UIManager.Instance.LockInput();
            PanelManager.Instance.GetWarningPopUp().ShowWarning("Save Data Located!",
             "Previous Save file found, Please restart the app", 0 );
        }
        else{
            PanelManager.Instance.GetWarningPopUp().ShowWarning("No Data Found",
             "Sorry we were unable to find any data from the previous save system", 0);
        }

        PlayerPrefs.SetInt("RollbackUsed",1);
    }

    public void OnSendEmail() {
        Application.OpenURL( "mailto:support@studio.example?subject=Director 2018 Feedback&body=" );
    }

    public void OnEditor() {
        // Signed-in users go straight to the editor and others get the login panel. A missing
        // reference makes either call do nothing.
        if( FirebaseManager.Instance.IsSignedIn() ) {
            if( editor != null ) {
                editor.BringIn();
            }
        }
        else {
            if( loginPanel != null ) {
                loginPanel.BringIn();
            }
        }   
    }

    public void OnExit()
    {
        Application.Quit();
    }
}
