/*
 * Shows a coloured marker for one match event, with a localized label, and snaps it onto whichever
 * parent transform the caller passes. A separate text holds the team name.
 */
using UnityEngine.UI;
using UnityEngine;
using I2.Loc;

public class DisplayArrow : MonoBehaviour
{
    public Text _eventText;
    public Image _color;
    public Text _teamText;
    public RectTransform _self;

    /// <summary>
    /// FreeKick has no case in SetEvent, so it leaves the previous text and colour but still
    /// reparents the marker.
    /// </summary>
    public enum DisplayEvent
    {
        Possession,
        Attacking,
        Shot,
        Save,
        Miss,
        Corner,
        FreeKick,
        PenaltyGiven,
        PenaltyTaken,
        Goal,
    }

    public void SetTeam(string teamName)
    {
        _teamText.text = teamName;
    }

    /// <summary>
    /// Activates the marker if hidden. It then sets the label to the localized word with extraText
    /// appended directly, with no separator, and picks a colour. Miss and Save share one colour, as
    /// do Possession and Goal, and PenaltyGiven and PenaltyTaken. The marker is always moved under
    /// parent with its anchored position zeroed.
    /// </summary>
    public void SetEvent(Transform parent, DisplayEvent newEvent, string extraText = "")
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        switch (newEvent)
        {
            case DisplayEvent.Possession:
                _eventText.text = ScriptLocalization.Possession + extraText;
                _color.color = new Color(0.07450981f, 0.61960787f, 0.14509805f);
                break;

            case DisplayEvent.Attacking:
                _eventText.text = ScriptLocalization.Attacking + extraText;
                _color.color = new Color(0.8235294f, 0.30588236f, 0.023529412f);
                break;

            case DisplayEvent.Shot:
                _eventText.text = ScriptLocalization.Chance + extraText;
                _color.color = new Color(0.6392157f, 0f, 0f);
                break;

            case DisplayEvent.Miss:
                _eventText.text = ScriptLocalization.Off_Target + extraText;
                _color.color = new Color(0f, 0f, 0.5882353f);
                break;

            case DisplayEvent.Save:
                _eventText.text = ScriptLocalization.Saved + extraText;
                _color.color = new Color(0f, 0f, 0.5882353f);
                break;

            case DisplayEvent.Goal:
                _eventText.text = ScriptLocalization.Goal + extraText;
                _color.color = new Color(0.07450981f, 0.61960787f, 0.14509805f);
                break;

            case DisplayEvent.Corner:
                _eventText.text = ScriptLocalization.Corner + extraText;
                _color.color = new Color(0.011764706f, 0.31764707f, 0f);
                break;

            case DisplayEvent.PenaltyGiven:
                _eventText.text = ScriptLocalization.Penalty + extraText;
                _color.color = new Color(0f, 0f, 0f);
                break;

            case DisplayEvent.PenaltyTaken:
                _eventText.text = ScriptLocalization.Shot + extraText;
                _color.color = new Color(0f, 0f, 0f);
                break;
        }

        // After reparenting, zeroing anchoredPosition places the marker exactly at the new
        // parent's anchor.
        transform.SetParent(parent);
        _self.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Deactivates only when currently active. SetEvent reactivates the marker.
    /// </summary>
    public void Hide()
    {
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
