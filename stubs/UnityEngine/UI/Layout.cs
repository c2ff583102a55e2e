// Stand-ins for UnityEngine.UI's layout groups. Nothing is laid out here: they hold their settings.
namespace UnityEngine.UI
{
	public abstract class LayoutGroup : EventSystems.UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 spacing { get; set; }

		public int constraintCount { get; set; } = 2;
	}
}
