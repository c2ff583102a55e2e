// Stand-ins for UnityEngine.Component, Behaviour and MonoBehaviour: what is attached to a GameObject, can be
// enabled, and (MonoBehaviour) receives Unity's messages, coroutines and Invoke from the engine (Engine.cs).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			gameObject.Collect(found, includeInactive, true);
			// Unlike Unity, which returns null when no child matches, a placeholder object with no
			// match falls back to its own GetComponent.
			if (found.Count == 0 && gameObject._placeholder)
				return GetComponent<T>();
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			gameObject.Collect(found, includeInactive, false);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform current = transform; current != null; current = current.parent)
			{
				if (current.gameObject.activeInHierarchy)
				{
					foreach (Component component in current.gameObject._components)
					{
						if (component is T match && !component._destroyed)
							return match;
					}
				}
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour behaviour)
					Engine.Refresh(behaviour);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _live;
		internal bool _started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}
	}
}
