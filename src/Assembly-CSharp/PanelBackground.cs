/*
 * Reference-counted shared background. The first Show plays BringIn, and Hide plays Dismiss once
 * the count falls to zero or below. Both completion callbacks are empty.
 */
using UnityEngine;

[RequireComponent(typeof(TransitionManager))]
public class PanelBackground : MonoBehaviour
{
    private TransitionManager m_transMan;
    private int m_showCount;
    private bool m_active;

    private void Awake()
    {
        m_transMan = GetComponent<TransitionManager>();
    }

    public void Show()
    {
        m_showCount++;

        if (!m_active)
        {
            m_transMan.PlayTransition(TransitionPlacement.BringIn, () =>
            {
            });

            m_active = true;
        }
    }

    public void Hide()
    {

        // Example: count 1, Hide gives 0 and dismisses.
        m_showCount--;

        if (m_active && m_showCount <= 0)
        {
            m_transMan.PlayTransition(TransitionPlacement.Dismiss, () =>
            {
            });

            m_active = false;
        }
    }
}
