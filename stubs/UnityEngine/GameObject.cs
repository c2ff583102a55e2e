// Stand-in for UnityEngine.GameObject: a named object holding components, a Transform (here always a
// RectTransform: every object of this game is a UI object) and an active flag. Engine.cs runs the lifecycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _persistent;
		internal bool _placeholder;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.gameObject = this;
			_components.Add(transform);
			Engine.Register(this);
		}

		public Transform transform { get; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		// A placeholder object (standing for a prefab or scene object that is not written) answers with a new
		// component, as its prefab would have held it.
		public Component GetComponent(Type type)
		{
			return Engine.FindExact(this, type) ?? (_placeholder ? Engine.AddComponent(this, type) : null);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Engine.Objects)
			{
				if (gameObject.name == name && gameObject.activeInHierarchy)
					return gameObject;
			}
			return null;
		}

		internal void Collect<T>(List<T> found, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component component in _components)
			{
				if (component is T match && !component._destroyed)
				{
					found.Add(match);
					if (firstOnly)
						return;
				}
			}
			foreach (Transform child in transform._children)
			{
				child.gameObject.Collect(found, includeInactive, firstOnly);
				if (firstOnly && found.Count > 0)
					return;
			}
		}
	}
}
