using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
[RequireComponent(typeof(Mask))]
[RequireComponent(typeof(Image))]
public class ScrollList : MonoBehaviour 
{
	public enum ScrollDirection
	{
		Horizontal,
		Vertical
	}
	public ScrollDirection m_direction;
    public float m_padding;
	public float m_additionalItemSpacing;
	public RectTransform m_listContents;
	List<RectTransform> m_listItems = new List<RectTransform>();
	
	float m_currentListLength;
	ScrollRect m_scrollRect;
	
	public RectTransform[] m_sceneItems;
	public RectTransform[] m_prefabItems;

	bool _initialised = false;

	public int Count()
    {
        return m_listItems.Count;
    }
    /// <summary>
    /// Initialise event
    /// </summary>
    void Awake()
	{
        if (!_initialised)
        {
            Initialise();
        }
	}
	
	/// <summary>
	/// Initialise this component	
	/// </summary>
	void Initialise()
	{
        _initialised = true;

		m_scrollRect = GetComponent<ScrollRect>();
		if (m_scrollRect != null)
		{	
			// if no contents set, create
			if (m_listContents == null)
			{
                m_listContents = new GameObject().AddComponent<RectTransform>();
			}
			m_scrollRect.content = m_listContents;
			
			// adjust contents to correct position 
			switch (m_direction)
			{
				case ScrollDirection.Horizontal:
					m_scrollRect.vertical = false;
					m_scrollRect.horizontal = true;
					m_listContents.anchorMax = new Vector2(0,1);
					m_listContents.anchorMin = new Vector2(0,0);	
					m_listContents.pivot = new Vector2(0,0.5f);
					break;
				case ScrollDirection.Vertical:
					m_scrollRect.vertical = true;
					m_scrollRect.horizontal = false;
					m_listContents.anchorMax = new Vector2(1,1);
					m_listContents.anchorMin = new Vector2(0,1);	
					m_listContents.pivot = new Vector2(0.5f,1);
					break;
			}
			m_listContents.name = "ListContents";
			m_listContents.SetParent(transform);
			m_listContents.sizeDelta = Vector2.zero;
			m_listContents.localScale = Vector3.one;
			m_listContents.localPosition = Vector3.zero;
			m_listContents.anchoredPosition = Vector2.zero;
						
			m_currentListLength = m_padding;
			
			// add any items already in list
			if (m_sceneItems.Length>0) 
			{
				for(int i = 0; i < m_sceneItems.Length; i++)
				{
					// add item
					AddItem(m_sceneItems[i]);
				}				
			}
			
			if (m_prefabItems.Length>0) 
			{
				for(int i = 0; i < m_prefabItems.Length; i++)
				{
					RectTransform newItem = (RectTransform)Instantiate(m_prefabItems[i]);
					// add item
					AddItem(newItem);
				}				
			}
			
		}
	}
	
	/// <summary>
	/// Add item to list
	/// </summary>
	/// <param name="newItem">New item.</param>
	public void AddItem(GameObject newItem)
	{
		// if not initialised, do it!
		if (!_initialised) 
		{
			Initialise();
		}
		
		RectTransform newTransform = newItem.GetComponent<RectTransform>();
		if (newTransform != null) 
		{
			// add to list and update scroll rect
			m_listItems.Add(newTransform);
			
			newTransform.SetParent(m_listContents.transform);
			newTransform.localScale = Vector3.one;
			newTransform.localPosition = Vector3.zero;
			
			// set direction specific transform
			switch (m_direction)
			{
				case ScrollDirection.Horizontal:
					newTransform.anchorMax = new Vector2(0, 0.5f);
					newTransform.anchorMin = new Vector2(0, 0.5f);
					newTransform.pivot = new Vector2(0,0.5f);
					newTransform.anchoredPosition = new Vector2(m_currentListLength,0);		
					m_currentListLength += newTransform.sizeDelta.x + m_additionalItemSpacing;
					m_listContents.sizeDelta = new Vector2(m_currentListLength + m_padding,0);
					break;
				case ScrollDirection.Vertical:
					newTransform.anchorMax = new Vector2(newTransform.anchorMax.x, 1);
					newTransform.anchorMin = new Vector2(newTransform.anchorMin.x, 1);
					newTransform.pivot = new Vector2(newTransform.pivot.x,1);
					newTransform.anchoredPosition = new Vector2(0,-m_currentListLength);		
					newTransform.offsetMin = new Vector2(0, newTransform.offsetMin.y);
					newTransform.offsetMax = new Vector2(0, newTransform.offsetMax.y);
					m_currentListLength += newTransform.sizeDelta.y + m_additionalItemSpacing;
					m_listContents.sizeDelta = new Vector2(0,m_currentListLength + m_padding);
					break;
			}
		}
		else 
		{
			Debug.LogError("Trying to add none UI item to scroll list");
		}
		
	}
	
	/// <summary>
	/// Add item to list
	/// </summary>
	/// <param name="newTransform">New item.</param>
	void AddItem(RectTransform newTransform)
	{
		// if not initialised, do it!
		if (!_initialised) 
		{
			Initialise();
		}
		
		if (newTransform != null) 
		{
			// add to list and update scroll rect
			m_listItems.Add(newTransform);
			
			newTransform.SetParent(m_listContents.transform);
			newTransform.localScale = Vector3.one;
			newTransform.localPosition = Vector3.zero;
			
			// set direction specific transform
			switch (m_direction)
			{
				case ScrollDirection.Horizontal:
					newTransform.anchorMax = new Vector2(0, 0.5f);
					newTransform.anchorMin = new Vector2(0, 0.5f);
					newTransform.pivot = new Vector2(0,0.5f);
					newTransform.anchoredPosition = new Vector2(m_currentListLength,0);
					m_currentListLength += newTransform.sizeDelta.x + m_additionalItemSpacing;
					m_listContents.sizeDelta = new Vector2(m_currentListLength + m_padding,0);
					break;
				case ScrollDirection.Vertical:
					newTransform.anchorMax = new Vector2(newTransform.anchorMax.x, 1);
					newTransform.anchorMin = new Vector2(newTransform.anchorMin.x, 1);
					newTransform.pivot = new Vector2(newTransform.pivot.x,1);
					newTransform.anchoredPosition = new Vector2(0,-m_currentListLength);		
					newTransform.offsetMin = new Vector2(0, newTransform.offsetMin.y);
					newTransform.offsetMax = new Vector2(0, newTransform.offsetMax.y);
					m_currentListLength += newTransform.sizeDelta.y + m_additionalItemSpacing;
					m_listContents.sizeDelta = new Vector2(0,m_currentListLength + m_padding);
					break;
			}
		}
		else 
		{
			Debug.LogError("Trying to add none UI item to scroll list");
		}
		
	}
	
	/// <summary>
	/// Insert item into specified position in list
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="newItem">New item.</param>
	public void InsertItem(int index, GameObject newItem)
	{
		// if not initialised, do it!
		if (!_initialised) 
		{
			Initialise();
		}
				
		// see if inside list, index wise
		if (index<m_listItems.Count) 
		{
			// check item is a UI item
			RectTransform newTransform = newItem.GetComponent<RectTransform>();
			if (newTransform != null) 
			{
				// add to list and update scroll rect
				m_listItems.Insert(index, newTransform);
				
				// parent and default position after
				newTransform.SetParent(m_listContents.transform);
				newTransform.localScale = Vector3.one;
				newTransform.localPosition = Vector3.zero;
				
				// set direction specific transform
				ScrollDirection dir = m_direction;
                switch (dir)
				{
					case ScrollDirection.Horizontal:
						newTransform.anchorMax = new Vector2(0, 0.5f);
						newTransform.anchorMin = new Vector2(0, 0.5f);
						newTransform.pivot = new Vector2(0,0.5f);
						if (index==0)
						{
							// start of list
							newTransform.anchoredPosition = new Vector2(0,0);
						}
						else 
						{
							// current item default position + length of prev item
                            newTransform.anchoredPosition =  m_listItems[index-1].anchoredPosition + new Vector2(m_listItems[index-1].sizeDelta.x + m_additionalItemSpacing,0);
						}
						
						// move all following items
						for(int i = index+1; i < m_listItems.Count; i++)
						{
							m_listItems[i].anchoredPosition = m_listItems[i].anchoredPosition + new Vector2(newTransform.sizeDelta.x + m_additionalItemSpacing,0);
						}
						
						m_currentListLength += newTransform.sizeDelta.x + m_additionalItemSpacing;
						m_listContents.sizeDelta = new Vector2(m_currentListLength + m_padding,0);
						break;
					case ScrollDirection.Vertical:
						newTransform.anchorMax = new Vector2(newTransform.anchorMax.x, 1);
						newTransform.anchorMin = new Vector2(newTransform.anchorMin.x, 1);
						newTransform.pivot = new Vector2(newTransform.pivot.x,1);
						if (index==0)
						{
							// start of list
							newTransform.anchoredPosition = new Vector2(0,0);	
						}
						else 
						{
							// current item default position + length of prev item
                            newTransform.anchoredPosition =  m_listItems[index-1].anchoredPosition - new Vector2(0,m_listItems[index-1].sizeDelta.y + m_additionalItemSpacing);
						}
						// move all following items
						for(int i = index+1; i < m_listItems.Count; i++)
						{
							m_listItems[i].anchoredPosition = m_listItems[i].anchoredPosition - new Vector2(0,newTransform.sizeDelta.y + m_additionalItemSpacing);
						}
						newTransform.offsetMin = new Vector2(0, newTransform.offsetMin.y);
						newTransform.offsetMax = new Vector2(0, newTransform.offsetMax.y);
						m_currentListLength += newTransform.sizeDelta.y + m_additionalItemSpacing;
						m_listContents.sizeDelta = new Vector2(0,m_currentListLength + m_padding);
						break;
				}
			}
			else 
			{
				Debug.LogError("Trying to add none UI item to scroll list");
				
			}
		}
		else 
		{
			AddItem(newItem);
		}
	}
	
	/// <summary>
	/// Remove item from list
	/// </summary>
	/// <param name="index">Index.</param>
	public void RemoveItem(int index)
	{
		// if not initialised, do it!
		if (!_initialised) 
		{
			Initialise();
		}
		
		// ensure index is within list
		if (index<m_listItems.Count) 
		{
			// value to move list by
			Vector2 moveValue = Vector2.zero;
			
			// set direction specific transform
			ScrollDirection dir = m_direction;
            switch (dir)
			{
				case ScrollDirection.Horizontal:
					moveValue.x = m_listItems[index].sizeDelta.x + m_additionalItemSpacing;
					
					RectTransform item = m_listItems[index];
					// remove from list and destory
					m_listItems.RemoveAt(index);
					Destroy(item.gameObject );
					
					// move all following items
					for(int i = index; i < m_listItems.Count; i++)
					{
						m_listItems[i].anchoredPosition = m_listItems[i].anchoredPosition - moveValue;
					}
					
					m_currentListLength -= moveValue.x;
					m_listContents.sizeDelta = new Vector2(m_currentListLength + m_padding,0);
					break;
				case ScrollDirection.Vertical:
					moveValue.y = m_listItems[index].sizeDelta.y + m_additionalItemSpacing;
					
					RectTransform item2 = m_listItems[index];
					// remove from list and destory
					m_listItems.RemoveAt(index);
					Destroy(item2.gameObject );
					
					// move all following items
					for(int i = index; i < m_listItems.Count; i++)
					{
						m_listItems[i].anchoredPosition = m_listItems[i].anchoredPosition + moveValue;
					}
					
					m_currentListLength -= moveValue.y;
					m_listContents.sizeDelta = new Vector2(0,m_currentListLength + m_padding);
					break;
			}
		}
	}
	
	/// <summary>
	/// Remove item from list
	/// </summary>
	/// <param name="item">Item.</param>
	public void RemoveItem(GameObject item)
	{
		// if not initialised, do it!
		if (!_initialised) 
		{
			Initialise();
		}
		
		RectTransform trans = item.GetComponent<RectTransform>();
		if (trans != null) 
		{
			if (m_listItems.Contains(trans))
			{
				RemoveItem(m_listItems.IndexOf(trans));
			}
			else 
			{
				Debug.LogError("Cannot find item in list for removal");
			}
		}
		else 
		{
			Debug.LogError("Trying to remove none UI item to scroll list");
		}
		
	}
	
	/// <summary>
	/// Clears the list
	/// </summary>
	/// <param name="destroyItems">Should list items be destroyed.</param>
	public void ClearList(bool destroyItems)
	{
		// if not initialised, do it!
		if (!_initialised) 
		{
			Initialise();
		}
		
		// destroy all list items
		if (destroyItems)
		{
			for(int i = m_listItems.Count-1; i >= 0 ; i--)
			{
				Destroy(m_listItems[i].gameObject );
				m_listItems.RemoveAt(i);
			}
		}
		else 
		{
			for(int i = m_listItems.Count-1; i >= 0 ; i--)
			{
				m_listItems.RemoveAt(i);
			}
		}
		
		// reset list contents
		m_listContents.sizeDelta = Vector2.zero;
		m_listContents.localScale = Vector3.one;
		m_listContents.localPosition = Vector3.zero;
		m_listContents.anchoredPosition = Vector2.zero;
		
		m_currentListLength = m_padding;
	}
	
	/// <summary>
	/// Gets the index of the given item if present
	/// </summary>
	/// <returns>The index.</returns>
	/// <param name="item">Item.</param>
	public int IndexOf(GameObject item)
	{
		return (-1);
	}
	
	/// <summary>
	/// Return game object of item at given index
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="index">Index.</param>
	public GameObject GetItem(int index)
	{
		return m_listItems[index].gameObject;
	}
}
