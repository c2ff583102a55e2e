/*
 * Holds a single matchday event's text and icon, written into its UI fields by SetEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchdayEvent_Entry : MonoBehaviour {
    public Text m_eventText;
    public Image m_eventIcon;

    public void SetEvent(string text, Sprite icon) {
        m_eventText.text = text;
        m_eventIcon.sprite = icon;
    }
}
