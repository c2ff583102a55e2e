/*
 * Signs in with e-mail and password through Firebase Auth, waiting on the frame loop, or records
 * offline play, then hands on to the next step for the current scene. The address is kept under
 * signInName in PlayerPrefs to prefill the field on the next manager-driven show.
 */
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Auth;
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

    public static bool ShouldBypass()
    {
        // -1 as the default means a first launch shows the panel.
        return !FirebaseManager.Instance.IsFirebaseAvailable() || FirebaseManager.Instance.IsSignedIn() || PlayerPrefs.GetInt("LastLoginType", -1) == 0;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Only a manager-driven show resets the fields; any other show keeps what was typed and
        // any error.
        if (calledByManager)
        {
            inputEmail.text = PlayerPrefs.GetString("signInName", string.Empty);
            errorMsg.text = string.Empty;
            errorMsg.gameObject.SetActive(false);
        }
    }

    public void SignInPressed()
    {
        StartCoroutine(SignIn(inputEmail.text, inputPassword.text));
    }

    private IEnumerator SignIn(string email, string password)
    {
        Task<FirebaseUser> signIn = FirebaseManager.Instance.GetFirebaseAuth().SignInWithEmailAndPasswordAsync(email, password);
        yield return new WaitUntil(() => signIn.IsCompleted);

        // On any failure, wrong password included, the panel stays up and nothing is written to
        // PlayerPrefs.
        if (signIn.IsCanceled || signIn.IsFaulted)
        {
            errorMsg.text = signIn.IsCanceled ? ScriptLocalization.LoginCancelled : signIn.Exception.GetBaseException().Message;
            errorMsg.gameObject.SetActive(true);
            yield break;
        }

        PlayerPrefs.SetString("signInName", email);
        PlayerPrefs.SetInt("LastLoginType", 1);
        PostLogin();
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
        // In either hub scene the panel just closes; anywhere else the save-loading panel comes
        // next.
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
