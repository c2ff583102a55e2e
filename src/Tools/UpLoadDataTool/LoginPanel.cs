using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;

// The Firebase e-mail sign-in screen, shown at start-up unless it can be skipped and when the editor
// needs a signed-in user. The choice to play offline is kept as LastLoginType 0 (1 is an e-mail login).
public class LoginPanel : BasePanel
{
    public InputField inputEmail;
    public InputField inputPassword;

    public CreateAccountPanel createAccountPanel;

    public LoadSaveGamePanel loadSaveGamePanel;

    public Text errorMsg;

    private string showError = string.Empty;

    private bool signedIn;

    public static bool ShouldBypass()
    {
        return !FirebaseManager.Instance.IsFirebaseAvailable() || FirebaseManager.Instance.IsSignedIn() || PlayerPrefs.GetInt("LastLoginType", -1) == 0;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            inputEmail.text = PlayerPrefs.GetString("signInName", string.Empty);
            showError = string.Empty;
            errorMsg.text = string.Empty;
            errorMsg.gameObject.SetActive(false);
        }
    }

    public override void Update()
    {
        base.Update();

        if (showError != string.Empty && showError != errorMsg.text)
        {
            errorMsg.text = showError;
            errorMsg.gameObject.SetActive(true);
        }

        if (signedIn)
        {
            signedIn = false;
            PlayerPrefs.SetString("signInName", inputEmail.text);
            PlayerPrefs.SetInt("LastLoginType", 1);
            PostLogin();
        }
    }

    public void SignInPressed()
    {
        showError = string.Empty;
        FirebaseManager.Instance.GetFirebaseAuth().SignInWithEmailAndPasswordAsync(inputEmail.text, inputPassword.text).ContinueWith(task =>
        {
            if (task.IsCanceled)
            {
                showError = ScriptLocalization.LoginCancelled;
                return;
            }
            if (task.IsFaulted)
            {
                showError = task.Exception.GetBaseException().Message;
                return;
            }

            signedIn = true;
        });
    }

    public void CreateAccountPressed()
    {
        createAccountPanel.BringIn();
    }

    public void PlayOfflinePressed()
    {
        PlayerPrefs.SetInt("LastLoginType", 0);
        PostLogin();
    }

    private void PostLogin()
    {
        if (SceneManager.GetActiveScene().name == "Game Hub" || SceneManager.GetActiveScene().name == "Game Hub Port")
        {
            Dismiss();
        }
        else
        {
            loadSaveGamePanel.BringIn();
        }
    }
}
