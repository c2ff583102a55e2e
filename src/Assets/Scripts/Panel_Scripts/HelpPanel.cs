/*
 * Help screen whose social-sharing buttons are hidden each time the panel manager brings it in.
 * Its handlers open external pages and a prefilled feedback email through Application.OpenURL.
 */
using I2.Loc;
using UnityEngine;

public class HelpPanel : BasePanel {

    public GameObject[] socialSharingBtns;

    public override void BringIn(bool calledByManager) {
        base.BringIn(calledByManager);
        if (calledByManager) {
            // The null check lets the panel work without buttons assigned, but every entry in the
            // array must be set.
            if (socialSharingBtns != null) {
                for (int i = 0; i < socialSharingBtns.Length; i++) {
                    socialSharingBtns[i].SetActive(false);
                }
            }
        }
    }

    public void OnFaceBook() {
        Application.OpenURL("https://www.facebook.com/examplegamepage/");
    }

    public void OnTwitter() {
        Application.OpenURL("https://twitter.com/examplegamepage");
    }

    public void OnForum() {
        Application.OpenURL("https://www.gamestudio.example/forum");
    }

    public void OnEMail() {
        Application.OpenURL("mailto:info@gamestudio.example?subject=Director 2020 Feedback&body=");
    }
}
