/*
 * Plays show or hide UI transitions on this object's RectTransform and CanvasGroup, which Awake
 * caches. PlayTransition copies the stored list for a placement into the active list and resets a
 * shared clock. Update advances that clock each frame, drops each transition whose
 * UpdateTransition returns true, and once none remain clears the flag and fires the stored
 * callback once. ForceEndTransitions instead pushes every transition past its end at once.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class TransitionManager : MonoBehaviour
{
    public bool m_unscaledTime = false;

    bool m_bIsTransitioning = false;

    float m_activeTime = 0;

    RectTransform m_transform;
    CanvasGroup m_canvasGroup;

    List<Transition> m_activeTransitions = new List<Transition>();

    // [Show UI, Hide UI]
    // The index should be the same as the Tranistion Placement enum.
    // Ex: List[TranisitionPlacement.Show]
    [HideInInspector]
    public TransitionCollection[] m_transitions = new TransitionCollection[2];

    System.Action TransitionCompleteEvent = null;

    public bool IsTransitioning()
    {
        return m_bIsTransitioning;
    }
    
    private void Awake()
    {
        m_transform = GetComponent<RectTransform>();
        m_canvasGroup = GetComponent<CanvasGroup>();
    }

    public CanvasGroup GetCanvasGroup()
    {
        return m_canvasGroup;
    }

    public void ForceEndTransitions()
    {
        for (int i = 0; i < m_activeTransitions.Count; i++)
        {
            // Passing delay plus duration plus one second puts this transition's time past its
            // end, so it can complete this call.
            if ((m_activeTransitions[i].UpdateTransition(m_transform, m_canvasGroup, m_activeTransitions[i].m_time + m_activeTransitions[i].m_delay + 1.0f)))
            {
                m_activeTransitions.RemoveAt(i);
                // Stepping back keeps the index on the element that shifted into the removed slot.
                i--;
            }
        }

        if (m_activeTransitions.Count == 0 && TransitionCompleteEvent != null)
        {
            System.Action completeEvent = TransitionCompleteEvent;
            // Clearing the field before invoking lets the callback start a new transition and
            // store a new callback without it being wiped.
            TransitionCompleteEvent = null;
            completeEvent.Invoke();
        }
    }
    public void PlayTransition(TransitionPlacement placement, System.Action TransitionComplete)
    {
        if(m_transitions[((int)placement)].transitions.Count > 0)
        {
            // A copy is used so removing finished transitions leaves the stored collection intact
            // for later plays.
            m_activeTransitions = new List<Transition>(m_transitions[((int)placement)].transitions);
            m_bIsTransitioning = true;
            m_activeTime = 0;
            TransitionCompleteEvent = TransitionComplete;            
            return;
        }
        else if (TransitionComplete != null)
        {
            TransitionComplete.Invoke();
        }

        Debug.LogWarning("No Transition exists on panel: " + gameObject.name + " for placement: ");        
    }

    private void Update()
    {
        if (m_bIsTransitioning)
        {
            // Unscaled time keeps transitions running when Time.timeScale is zero, for example
            // while paused.
            if (m_unscaledTime)
            {
                m_activeTime += Time.unscaledDeltaTime;
            }
            else
            {
                m_activeTime += Time.deltaTime;
            }

            for (int i = 0; i < m_activeTransitions.Count; i++)
            {            
                // m_activeTime is the elapsed time since PlayTransition reset it to zero.
                if (m_activeTransitions[i].UpdateTransition(m_transform, m_canvasGroup, m_activeTime))
                {
                    m_activeTransitions.RemoveAt(i);
                    i--;
                }
            }

            if(m_activeTransitions.Count == 0)
            {
                m_bIsTransitioning = false;

                if (TransitionCompleteEvent != null)
                {
                    System.Action completeEvent = TransitionCompleteEvent;
                    TransitionCompleteEvent = null;
                    completeEvent.Invoke();
                }
            }
        }
    }

    [System.Serializable]
    public class TransitionCollection
    {       
        public List<Transition> transitions = new List<Transition>();
    }
}
