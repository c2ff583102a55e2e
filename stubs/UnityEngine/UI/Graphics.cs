// Stand-ins for UnityEngine.UI's graphics: Graphic, MaskableGraphic, Image, Text, Mask and VertexHelper.
// Nothing is drawn: they hold what the game sets (text, colour, sprite, font).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}

		public virtual void SetMaterialDirty()
		{
		}

		public virtual void SetVerticesDirty()
		{
		}

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
		}

		protected override void OnRectTransformDimensionsChange()
		{
			SetVerticesDirty();
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : MaskableGraphic
	{
		string _text = "";

		public string text
		{
			get { return _text; }
			set
			{
				_text = value ?? "";
				SetVerticesDirty();
			}
		}

		public Font font { get; set; }

		public TextGenerator cachedTextGenerator { get; } = new TextGenerator();

		public float preferredWidth
		{
			// Width is the character count times one fixed width, unlike Unity, which measures the
			// laid-out text with its font.
			get { return _text.Length * TextGenerator.CharacterWidth; }
		}

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			return new TextGenerationSettings { _extents = extents };
		}
	}

	public class Mask : UIBehaviour
	{
	}

	public class VertexHelper
	{
		public void Clear()
		{
		}
	}
}
