// Stand-in for UnityEngine.Object (Unity's engine object base): a name, Unity's null semantics (a destroyed
// object equals null and is false), Destroy/Instantiate/FindObjectOfType/DontDestroyOnLoad. Engine.cs plays them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name = "";

		public string name
		{
			get { return this is Component component ? component.gameObject.name : _name; }
			set
			{
				if (this is Component component)
					component.gameObject.name = value;
				else
					_name = value;
			}
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Gives the short type name, where Unity's Object.ToString shows the full one, such as
		/// UnityEngine.GameObject.
		/// </summary>
		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x._destroyed;
			bool yNull = (object)y == null || y._destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, false);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.Destroy(obj, true);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object found in Engine.FindObjects(type))
				return found;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object obj in Engine.FindObjects(typeof(T)))
				found.Add((T)obj);
			return found.ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target is Component component ? component.gameObject : target as GameObject;
			if (gameObject != null)
				gameObject.transform.Root.gameObject._persistent = true;
		}
	}
}
