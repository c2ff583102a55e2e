/*
 * Screen for registering a new email and password account with Firebase Auth. CreateAccountPressed
 * checks that the two password fields match and then starts the asynchronous account creation.
 * Failures and mismatches are written to showError, and Update copies that into the visible error
 * label. On success the sign-in email and login type are stored in PlayerPrefs, and PostLogin
 * either closes the panel or opens the save-game panel, depending on the active scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Auth;
using Firebase.Extensions;
using I2.Loc;

public class CreateAccountPanel : BasePanel
{
    public InputField inputEmail;
    public InputField inputPassword;
    public InputField inputRetypePassword;

    public LoginPanel loginPanel;

    public LoadSaveGamePanel loadSaveGamePanel;

    public Text errorMsg;

    private string showError = string.Empty;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            showError = string.Empty;
            errorMsg.text = string.Empty;
            errorMsg.gameObject.SetActive(false);
        }
    }

    public override void Update()
    {
        base.Update();

        // showError holds the pending message. The label is only rewritten when a new non-empty
        // message differs from what is already shown.
        if (showError != string.Empty && showError != errorMsg.text)
        {
            errorMsg.text = showError;
            errorMsg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs on input edits. It hides a visible error and clears the pending message so that Update
    /// does not show it again.
    /// </summary>
    public void OnValueChanged()
    {
        if (errorMsg != null && errorMsg.gameObject.activeSelf)
        {
            showError = string.Empty;
            errorMsg.gameObject.SetActive(false);
        }
    }

    public void CreateAccountPressed()
    {
        if (inputPassword.text.Equals(inputRetypePassword.text))
        {
            FireBaseSIgnInNewUserEmail(inputEmail.text, inputPassword.text);
        }
        else
        {
            showError = ScriptLocalization.ErrorPasswordsDontMatch;
        }
    }

    public void BackPressed()
    {
        GoToLastPanel();
    }

    public void FireBaseSIgnInNewUserEmail(string email, string password)
    {
        // ContinueWithOnMainThread runs the callback on Unity's main thread, so the callback can
        // touch PlayerPrefs and panels directly.
        FirebaseManager.Instance.GetFirebaseAuth().CreateUserWithEmailAndPasswordAsync(email, password).ContinueWithOnMainThread(task =>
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

            // Firebase user has been created.
            PlayerPrefs.SetString("signInName", inputEmail.text);
            PlayerPrefs.SetInt("LastLoginType", 1);
            FirebaseUser newUser = task.Result;
            Debug.LogFormat("Firebase user created successfully: {0} ({1})",
                newUser.DisplayName, newUser.UserId);

            PostLogin();

            return;
        });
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
