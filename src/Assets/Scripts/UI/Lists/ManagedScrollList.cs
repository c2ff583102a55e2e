using System.Collections.Generic;
using UnityEngine;

// A scroll list bound to a list of data objects: one row of _itemPrefab per object,
// stacked under _content. Rows are kept and reused until the list is cleared with destroyItems.
public class ManagedScrollList : MonoBehaviour
{
    [SerializeField]
    ManagedScrollItem _itemPrefab;

    [SerializeField]
    RectTransform _content;

    List<ManagedScrollItem> _items = new List<ManagedScrollItem>();

    public void SetListData<T>(List<T> data) where T : IListData
    {
        float height = 0f;

        for (int i = 0; i < data.Count; i++)
        {
            if (i >= _items.Count)
            {
                ManagedScrollItem item = Instantiate(_itemPrefab);
                item.transform.SetParent(_content);
                _items.Add(item);
            }

            _items[i].gameObject.SetActive(true);
            _items[i].UpdateData(data[i]);

            RectTransform rect = _items[i].GetRect();
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -height);
            height += rect.rect.height;
        }

        for (int i = data.Count; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
        }

        _content.sizeDelta = new Vector2(_content.sizeDelta.x, height);
    }

    public void ClearList(bool destroyItems)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (destroyItems)
            {
                _items[i].Destroy();
            }
            else
            {
                _items[i].gameObject.SetActive(false);
            }
        }

        if (destroyItems)
        {
            _items.Clear();
        }
    }
}
