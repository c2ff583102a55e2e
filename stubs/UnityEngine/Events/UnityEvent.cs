// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T0> keep their listeners and call them on Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		/// <summary>
		/// Holds runtime listeners only; Unity's UnityEvent also calls listeners set in the
		/// Inspector.
		/// </summary>
		readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in _listeners.ToArray())
				listener();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			_listeners.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> listener in _listeners.ToArray())
				listener(arg0);
		}
	}
}
