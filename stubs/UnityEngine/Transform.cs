// Stand-ins for UnityEngine.Transform and RectTransform: the parent/child hierarchy (reparenting runs the
// lifecycle when it changes whether an object is active), positions and the UI rectangle values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Quaternion rotation { get; set; }

		/// <summary>
		/// The world position here is the parents' positions added to localPosition, while Unity
		/// also applies each parent's rotation and scale, so results differ once a parent is scaled
		/// or rotated.
		/// </summary>
		public Vector3 position
		{
			get
			{
				if (_parent == null)
					return localPosition;
				Vector3 origin = _parent.position;
				return new Vector3(origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z);
			}
			set
			{
				Vector3 origin = _parent == null ? Vector3.zero : _parent.position;
				localPosition = new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z);
			}
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		internal Transform Root
		{
			get { return _parent == null ? this : _parent.Root; }
		}

		public void SetParent(Transform p)
		{
			if (p == _parent)
				return;
			Vector3 world = position;
			if (_parent != null)
				_parent._children.Remove(this);
			_parent = p;
			if (p != null)
				p._children.Add(this);
			position = world;
			Engine.Refresh(gameObject);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetSiblingIndex(int index)
		{
			// An object without a parent keeps its place here, while Unity moves it among the
			// scene's root objects.
			if (_parent == null)
				return;
			_parent._children.Remove(this);
			_parent._children.Insert(Mathf.Clamp(index, 0, _parent._children.Count), this);
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}

	public sealed class RectTransform : Transform
	{
		Vector2 _sizeDelta;

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta
		{
			get { return _sizeDelta; }
			set
			{
				if (value.x == _sizeDelta.x && value.y == _sizeDelta.y)
					return;
				_sizeDelta = value;
				foreach (Component component in gameObject._components.ToArray())
				{
					if (component is EventSystems.UIBehaviour behaviour)
						behaviour.DimensionsChanged();
				}
			}
		}

		public Vector2 offsetMin
		{
			get { return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y); }
			set
			{
				Vector2 change = value - offsetMin;
				sizeDelta = sizeDelta - change;
				anchoredPosition = new Vector2(anchoredPosition.x + change.x * (1 - pivot.x), anchoredPosition.y + change.y * (1 - pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get { return new Vector2(anchoredPosition.x + sizeDelta.x * (1 - pivot.x), anchoredPosition.y + sizeDelta.y * (1 - pivot.y)); }
			set
			{
				Vector2 change = value - offsetMax;
				sizeDelta = sizeDelta + change;
				anchoredPosition = new Vector2(anchoredPosition.x + change.x * pivot.x, anchoredPosition.y + change.y * pivot.y);
			}
		}

		// The size is the parent's size times the anchors' spread, plus sizeDelta (the screen for a root).
		public Rect rect
		{
			get
			{
				Vector2 parentSize = _parent is RectTransform rectParent ? rectParent.rect.size : new Vector2(Screen.width, Screen.height);
				float width = parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
				float height = parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
				return new Rect(-pivot.x * width, -pivot.y * height, width, height);
			}
		}
	}
}
