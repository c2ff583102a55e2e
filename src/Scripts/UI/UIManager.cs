using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UIManager : MonoBehaviour 
{	
	public static UIManager Instance;
	
	CanvasGroup m_canvasGroup;
	int m_inputLockCount;
	
	/// <summary>
	/// Determines if UI inputs are locked
	/// </summary>
	/// <returns><c>true</c> if this instance is input locked; otherwise, <c>false</c>.</returns>
	public bool InputLocked()
	{		
        return m_inputLockCount > 0;
    }


    void Awake ()
	{
		Instance = this;
		m_canvasGroup = GetComponent<CanvasGroup>();
	}
	
	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
	
	/// <summary>
	/// Increase input lock counter, locking inputs if lock count higher than zero
	/// </summary>
	public void LockInput()
	{
        m_inputLockCount++;
		if (m_inputLockCount>0 && m_canvasGroup.interactable)
		{
			m_canvasGroup.interactable = false;
		}
	}
	
	/// <summary>
	/// Unlocks UI input
	/// </summary>
	public void UnlockInput()
	{
		m_inputLockCount--;
		if (m_inputLockCount<=0)
		{
			// make sure is zero (or less)
			m_inputLockCount = 0;
			// unlock input
			m_canvasGroup.interactable = true;
		}
	}
	
	/// <summary>
	/// Unlocks UI input after specified delay
	/// </summary>
	public void UnlockInput(float delay)
	{
        StartCoroutine(UnlockDelay(delay));
    }
    IEnumerator UnlockDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        UnlockInput();
    }

    /// <summary>
    /// Hide all uis
    /// </summary>
    public void Hide()
	{
		m_canvasGroup.alpha = 0.0f;
	}

	/// <summary>
	/// Show all uis
	/// </summary>
	public void Show()
	{
		m_canvasGroup.alpha = 1.0f;
	}
}
