/*
 * Shows the current user's coin balance in the attached Text and refreshes it whenever that user's
 * BalanceChanged event fires, but only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CurrencyDisplay : MonoBehaviour
{
    Text _textField;

    void OnEnable()
    {
        if (_textField == null)
        {
            _textField = this.gameObject.GetComponent(typeof(Text)) as Text;
        }

        CSDUser user = DataManager.Instance.CurrentUser;
        if (user != null)
        {
            user.BalanceChanged += UpdateText;
            UpdateText();
        }
    }

    private void OnDisable()
    {
        if (DataManager.Instance != null)
        {
            CSDUser user = DataManager.Instance.CurrentUser;
            if (user != null)
            {
                user.BalanceChanged -= UpdateText;
            }
        }
    }

    private void UpdateText()
    {
        // The "#,0" format groups thousands and drops decimals, so 1234567 shows as "1,234,567"
        // under a comma-grouping culture, and zero shows as "0".
        _textField.text = DataManager.Instance.CurrentUser.GetCoinBalance().ToString("#,0");
    }

}
