// Stand-ins for UnityEngine.EventSystems: UIBehaviour (the base of the UI components), the EventSystem and the
// pointer event types. Nothing is drawn here, so a raycast hits nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnRectTransformDimensionsChange()
		{
		}

		internal void DimensionsChanged()
		{
			OnRectTransformDimensionsChange();
		}
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		void OnEnable()
		{
			current = this;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
		}
	}

	public abstract class AbstractEventData
	{
	}

	public class BaseEventData : AbstractEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}

		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}
}
