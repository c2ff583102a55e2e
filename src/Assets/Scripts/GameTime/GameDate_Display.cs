/*
 * Keeps the attached Text showing the game date in long date form, listening to the static
 * DateManager.DateChanged event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class GameDate_Display : MonoBehaviour
{
    Text _textField;

    void OnEnable()
    {
        if (_textField == null)
        {
            _textField = this.GetComponent<Text>();
        }

        DateManager.DateChanged += UpdateDisplay;
        UpdateDisplay();
    }

    private void OnDisable()
    {
        // The event is static, so without this unsubscribe it would keep calling a disabled
        // component.
        DateManager.DateChanged -= UpdateDisplay;
    }

    void UpdateDisplay()
    {
        _textField.text = DateManager.GetDate().ToString("D");
    }
}
