/*
 * Shows a substitution as two texts: the player coming on and the player going off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubEvent_Entry : MonoBehaviour {
    public Text m_playerOnText;
    public Text m_playerOffText;

    public void SetEvent(string playerOn, string playerOff) {
        m_playerOnText.text = playerOn;
        m_playerOffText.text = playerOff;
    }
}
