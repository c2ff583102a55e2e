/*
 * Transition describes one serialized animation step for a UI element. It can move the element's
 * localPosition, scale its localScale, or fade a CanvasGroup's alpha from a start value to an end
 * value. The step runs over m_time seconds and begins after m_delay seconds. The caller passes the
 * total elapsed time on every call. UpdateTransition gets an eased 0 to 1 fraction from
 * Tweener.Tween, blends start to end with it, and returns true once the end value has been
 * applied.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Transition
{
	public enum TransitionType
	{
		Translate,
		Scale,
		Fade
	}

	public Tweener.Type m_easing;
    public TransitionType m_type;
	/// <summary>
	/// Start and end values for Translate and Scale.
	/// </summary>
	public Vector2 m_startVec2,m_endVec2;
	/// <summary>
	/// Start and end alpha values for Fade.
	/// </summary>
	public float m_startValue,m_endValue;
    public Color m_startColor,m_endColor;
	public float m_time,m_delay;
	private Vector3 currentVec3;
	
	public bool UpdateTransition(RectTransform transform, CanvasGroup canvasGroup, float time)
	{				
		switch (m_type) 
		{
		case TransitionType.Translate:
			// The delay is removed first, so with a delay of 0.5 an elapsed time of 0.3 becomes
			// -0.2 and nothing is applied yet.
			time-=m_delay;
			if (time>=0.0f) 
			{
				// end of transition
				if (time>=m_time)
				{
					time = m_time;
					// apply, and return
					transform.localPosition = m_endVec2;
					return (true);
				}
				// transition
				float value = Tweener.Tween (m_easing,time,0.0f,1.0f,m_time,0.0f,0.0f);
				
				// With a fraction of 0.5, a start of (0,0) and an end of (100,0), the result is
				// (50,0).
				transform.localPosition = m_startVec2 + (m_endVec2 - m_startVec2) * value;					
			}
			break;
		case TransitionType.Scale:
			time-=m_delay;
			if (time>=0.0f) 
			{
				// end of transition
				if (time>m_time)
				{
					time = m_time;
					// apply, and return
					transform.localScale = m_endVec2;
					return (true);
				}				
				// transition
				float value = Tweener.Tween (m_easing,time,0.0f,1.0f,m_time,0.0f,0.0f);
				
				transform.localScale = m_startVec2 + (m_endVec2 - m_startVec2) * value;					
			}
			break;
		// canvasGroup is read only in this case.
		case TransitionType.Fade:
			time-=m_delay;
			if (time>=0.0f) 
			{
				// end of transition
				if (time>m_time)
				{
					time = m_time;
					// apply, and return
					canvasGroup.alpha = m_endValue;
					return (true);
				}				
				// transition
				float value = Tweener.Tween (m_easing,time,0.0f,1.0f,m_time,0.0f,0.0f);
				
				canvasGroup.alpha = m_startValue + (m_endValue - m_startValue) * value;					
			}
			break;
		default:
			return (true);
		}			
		// Reached while still waiting out the delay or partway through the transition.
		return (false);
	}
}
