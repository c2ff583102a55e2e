/*
 * A scroll list item that shows any data as text via ToString, ignoring null data, and destroys
 * its own GameObject when asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickerItem_Text : ManagedScrollItem
{
    [SerializeField]
    RectTransform _rect;

    [SerializeField]
    Text _textField;

    public override RectTransform GetRect()
    {
        return _rect;
    }

    public override void UpdateData<T>(T data)
    {
        if (data != null)
        {
            _textField.text = data.ToString();
        }
    }

    public override void Destroy()
    {
        Destroy(gameObject);
    }
}
