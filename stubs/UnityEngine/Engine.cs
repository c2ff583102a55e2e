// The stand-in engine: plays Unity's part for the game's scripts (object lifecycle, frame loop, coroutines,
// scenes, placeholders for the scene and prefab files that are not written). host/ and tests drive it:
//
//   Engine.RegisterScene(string name, Action build)
//       How the scene `name` is made: `build` creates its root objects (new GameObject(..).AddComponent<T>()) and
//       sets what the scene file would have set. While it runs, placeholder filling, Awake and OnEnable wait; then
//       they run for all its objects, as when Unity loads a scene. Registrations survive Reset.
//   Engine.LoadScene(string name)
//       Unloads the current scene's objects (not DontDestroyOnLoad ones) and builds `name` now. The game's own
//       SceneManager.LoadScene/LoadSceneAsync do the same at the end of the frame they are called in.
//   Engine.RunFrames(int count)
//       Runs frames: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, the scene load the game asked for,
//       WaitForEndOfFrame coroutines, then Destroy. Stops early once Application.Quit was called.
//   bool Engine.RunUntil(Func<bool> done, int maxFrames)
//       Runs frames until done() holds (true) or maxFrames have run (false).
//   Engine.Reset()
//       Tears every object down as when the application ends (OnDisable, then OnDestroy) and forgets it (it then
//       equals null); forgets the scene, time, coroutines, Invoke calls, the pending
//       scene load, logged exceptions, Application.Quit, the frame rate, the screen orientation, the current
//       EventSystem and the PlayerPrefs cache (the file stays).
//   Engine.ReleaseKey(KeyCode key)
//       The user lets go of `key`: Input.GetKeyUp(key) holds during the next frame.
//   Engine.ActiveScene, Engine.FrameCount, Engine.QuitRequested
//   Engine.Exceptions: what the game's messages, coroutines and Invoke calls threw; as in Unity each is logged
//       and the frame goes on.
//
// Each frame lasts 1/Application.targetFrameRate seconds (1/60 when not set). Settings (environment variables):
// UNITY_PERSISTENT_DATA_PATH and UNITY_STREAMING_ASSETS_PATH (see Application.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// How deep placeholders of the game's own component types nest inside each other.
		const int PlaceholderDepth = 2;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Invocation> _invocations = new List<Invocation>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly List<Component> _unfilled = new List<Component>();
		static readonly List<Component> _fillChain = new List<Component>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
		static AsyncOperation _sceneLoad;
		static bool _building;
		static float _time;

		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static string ActiveScene { get; private set; } = "";

		public static int FrameCount { get; private set; }

		public static bool QuitRequested { get; internal set; }

		internal static float DeltaTime { get; private set; } = 1f / 60;

		internal static GameObject[] Objects
		{
			get { return _objects.ToArray(); }
		}

		class Invocation
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public int Frame;
		}

		public static void RegisterScene(string name, Action build)
		{
			_scenes[name] = build;
		}

		public static void LoadScene(string name)
		{
			if (!_scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject gameObject in _objects.ToArray())
			{
				if (gameObject.transform.parent == null && !gameObject._persistent)
					DestroyNow(gameObject);
			}
			Forget();
			ActiveScene = name;
			_building = true;
			try
			{
				build();
				foreach (Component component in _unfilled.ToArray())
					Fill(component);
			}
			finally
			{
				_building = false;
				_unfilled.Clear();
			}
			foreach (GameObject gameObject in _objects.ToArray())
			{
				if (gameObject.transform.parent == null)
					Refresh(gameObject);
			}
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !QuitRequested; i++)
				Step();
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.ReleasedKey = key;
			Input.ReleasedFrame = FrameCount + 1;
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done())
					return true;
				Step();
			}
			return done();
		}

		public static void Reset()
		{
			// torn down as when the application ends: each live script gets OnDisable, then OnDestroy
			foreach (GameObject gameObject in _objects.ToArray())
			{
				if (gameObject.transform.parent == null)
					DestroyNow(gameObject);
			}
			foreach (GameObject gameObject in _objects)
			{
				gameObject._destroyed = true;
				foreach (Component component in gameObject._components)
					component._destroyed = true;
			}
			_objects.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_invocations.Clear();
			_toDestroy.Clear();
			_unfilled.Clear();
			_fillChain.Clear();
			Exceptions.Clear();
			_sceneLoad = null;
			_time = 0;
			FrameCount = 0;
			Input.ReleasedFrame = -1;
			ActiveScene = "";
			QuitRequested = false;
			Application.targetFrameRate = -1;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			EventSystems.EventSystem.current = null;
			PlayerPrefs.Forget();
		}

		static void Step()
		{
			FrameCount++;
			DeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			_time += DeltaTime;
			MonoBehaviour[] behaviours = _behaviours.ToArray();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour._live && !behaviour._started)
				{
					behaviour._started = true;
					Send(behaviour, "Start");
				}
			}
			SendAll(behaviours, "FixedUpdate");
			SendAll(behaviours, "Update");
			foreach (Invocation call in _invocations.ToArray())
			{
				if (call.Frame == FrameCount || _time < call.Time)
					continue;
				_invocations.Remove(call);
				if (!Send(call.Owner, call.Method))
					Debug.LogError("Trying to Invoke method: " + call.Owner.GetType().Name + "." + call.Method + " couldn't be called.");
			}
			StepCoroutines(false);
			SendAll(behaviours, "LateUpdate");
			if (_sceneLoad != null)
			{
				AsyncOperation load = _sceneLoad;
				load.progress = 0.9f;
				if (load.allowSceneActivation)
				{
					_sceneLoad = null;
					LoadScene(load._sceneName);
					load.progress = 1;
					load.isDone = true;
				}
			}
			StepCoroutines(true);
			bool destroying = _toDestroy.Count > 0;
			while (_toDestroy.Count > 0)
			{
				Object target = _toDestroy[0];
				_toDestroy.RemoveAt(0);
				DestroyNow(target);
			}
			if (destroying)
				Forget();
		}

		static void SendAll(MonoBehaviour[] behaviours, string message)
		{
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour._live && behaviour._started)
					Send(behaviour, message);
			}
		}

		// Unity calls its messages by name, private ones too, on the most derived class that declares them.
		static bool Send(MonoBehaviour target, string message)
		{
			Type type = target.GetType();
			if (!_messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type declaring = type; method == null && declaring != typeof(MonoBehaviour); declaring = declaring.BaseType)
					method = declaring.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				_messages[(type, message)] = method;
			}
			if (method == null)
				return false;
			try
			{
				if (method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
					StartCoroutine(target, routine);
			}
			catch (Exception exception)
			{
				Report(exception);
			}
			return true;
		}

		static void Report(Exception exception)
		{
			Exceptions.Add(exception);
			Debug.LogException(exception);
		}

		internal static void Register(GameObject gameObject)
		{
			_objects.Add(gameObject);
		}

		// Brings a subtree's behaviours in line with whether they are active: Awake on first activation, then
		// OnEnable/OnDisable as they go live or stop; deactivation stops their coroutines.
		internal static void Refresh(GameObject gameObject)
		{
			if (_building || gameObject._destroyed)
				return;
			foreach (Component component in gameObject._components.ToArray())
			{
				if (component is MonoBehaviour behaviour)
					Refresh(behaviour);
			}
			foreach (Transform child in gameObject.transform._children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void Refresh(MonoBehaviour behaviour)
		{
			if (_building || behaviour._destroyed)
				return;
			bool active = behaviour.gameObject.activeInHierarchy;
			if (active && !behaviour._awoken)
			{
				behaviour._awoken = true;
				Send(behaviour, "Awake");
				active = behaviour.gameObject.activeInHierarchy;
			}
			bool live = active && behaviour.enabled && !behaviour._destroyed;
			if (live == behaviour._live)
				return;
			behaviour._live = live;
			if (!active)
				StopCoroutines(behaviour);
			Send(behaviour, live ? "OnEnable" : "OnDisable");
		}

		internal static Component AddComponent(GameObject gameObject, Type type, Component original = null)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				return null;
			if (typeof(Transform).IsAssignableFrom(type))
				return gameObject.transform;
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (FindExact(gameObject, require._type) == null)
					AddComponent(gameObject, require._type);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = gameObject;
			gameObject._components.Add(component);
			if (original != null)
				CopyReferences(original, component);
			if (_building && _fillChain.Count == 0)
				_unfilled.Add(component);
			else
				Fill(component);
			if (component is MonoBehaviour behaviour)
			{
				_behaviours.Add(behaviour);
				Refresh(behaviour);
			}
			return component;
		}

		// The object's first live component of `type`, as it holds it (a placeholder's GetComponent adds one it lacks)
		internal static Component FindExact(GameObject gameObject, Type type)
		{
			foreach (Component component in gameObject._components)
			{
				if (type.IsInstanceOfType(component) && !component._destroyed)
					return component;
			}
			return null;
		}

		// In place of scene and prefab files: each serialized field (public or [SerializeField], not [NonSerialized])
		// is read as Unity's serializer leaves it: a field of one of the game's [Serializable] classes holds an
		// instance, so do the elements of an array of them, their component and GameObject fields filled as below. Any other such field left null (and not
		// [HideInInspector]) gets a placeholder child object carrying the component it names (GameObject: the child
		// itself). A field of one of the game's types gets instead, for a manager (a type keeping a static instance
		// of itself), the live one, else one the scene put under the owner. Placeholders of the game's types nest
		// PlaceholderDepth deep and never repeat a type of their chain; arrays and lists are empty.
		static void Fill(Component component)
		{
			foreach (FieldInfo field in SerializedFields(component))
			{
				object value = field.GetValue(component);
				if (value == null && SerializedClass(field.FieldType, component))
					field.SetValue(component, Serialized(component, field.FieldType));
				else if (value is Array array && SerializedClass(field.FieldType.GetElementType(), component))
				{
					for (int i = 0; i < array.Length; i++)
					{
						if (array.GetValue(i) == null)
							array.SetValue(Serialized(component, field.FieldType.GetElementType()), i);
					}
				}
				else if (value == null && !field.IsDefined(typeof(HideInInspector)))
				{
					value = Placeholder(component, field.FieldType, field.Name);
					if (value != null)
						field.SetValue(component, value);
				}
			}
		}

		// The serialized fields of a component's own classes: public or [SerializeField], not [NonSerialized] or readonly
		static IEnumerable<FieldInfo> SerializedFields(Component component)
		{
			for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerialized(field))
						yield return field;
				}
			}
		}

		static bool IsSerialized(FieldInfo field)
		{
			return (field.IsPublic || field.IsDefined(typeof(SerializeField))) && (field.Attributes & FieldAttributes.NotSerialized) == 0 && !field.IsInitOnly;
		}

		// Instantiate: the clone keeps what the original's serialized fields point at outside the original's own object
		// (other scene objects, assets) and its arrays of them, as Unity copies them; the original's own children are not
		// cloned, so the fields pointing at them are filled afresh
		static void CopyReferences(Component original, Component clone)
		{
			foreach (FieldInfo field in SerializedFields(original))
			{
				if (field.GetValue(original) is Array array && typeof(Object).IsAssignableFrom(field.FieldType.GetElementType()))
				{
					field.SetValue(clone, array.Clone());
					continue;
				}
				Object value = field.GetValue(original) as Object;
				Transform target = value is Component component ? component.transform : (value as GameObject)?.transform;
				while (target != null && target != original.transform)
					target = target.parent;
				if (value != null && target == null)
					field.SetValue(clone, value);
			}
		}

		// An instance of one of the game's [Serializable] classes as the scene leaves it: its fields naming a component
		// or GameObject hold placeholders under the owner
		static object Serialized(Component owner, Type type)
		{
			object instance = Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (IsSerialized(field) && !field.IsDefined(typeof(HideInInspector)) && typeof(Object).IsAssignableFrom(field.FieldType) && field.GetValue(instance) == null)
					field.SetValue(instance, Placeholder(owner, field.FieldType, field.Name));
			}
			return instance;
		}

		static bool SerializedClass(Type type, Component owner)
		{
			return type.IsClass && !type.IsAbstract && type.Assembly == owner.GetType().Assembly && (type.Attributes & TypeAttributes.Serializable) != 0
				&& !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
		}

		static object Placeholder(Component owner, Type type, string name)
		{
			if (type.IsArray)
				return Serializable(type.GetElementType()) ? Array.CreateInstance(type.GetElementType(), 0) : null;
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(type.GetGenericArguments()[0]) ? Activator.CreateInstance(type) : null;
			if (type == typeof(GameObject))
				return Child(owner, name);
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				return null;
			if (typeof(Transform).IsAssignableFrom(type))
				return Child(owner, name).transform;
			if (type.Assembly != typeof(Component).Assembly)
			{
				if (KeepsInstance(type))
				{
					foreach (Object live in FindObjects(type, true))
						return live;
				}
				foreach (Component child in owner.GetComponentsInChildren<Component>(true))
				{
					if (type.IsInstanceOfType(child) && child != owner)
						return child;
				}
				if (_fillChain.Count >= PlaceholderDepth || type.IsInstanceOfType(owner) || _fillChain.Exists(type.IsInstanceOfType))
					return null;
			}
			_fillChain.Add(owner);
			try
			{
				return Child(owner, name).AddComponent(type);
			}
			finally
			{
				_fillChain.RemoveAt(_fillChain.Count - 1);
			}
		}

		static bool Serializable(Type type)
		{
			return (type.Attributes & TypeAttributes.Serializable) != 0 || type.IsValueType || typeof(Object).IsAssignableFrom(type);
		}

		static bool KeepsInstance(Type type)
		{
			for (Type declaring = type; declaring != typeof(MonoBehaviour); declaring = declaring.BaseType)
			{
				foreach (FieldInfo field in declaring.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.FieldType == type)
						return true;
				}
			}
			return false;
		}

		static GameObject Child(Component owner, string name)
		{
			GameObject child = new GameObject(name);
			child._placeholder = true;
			child.transform.SetParent(owner.transform);
			return child;
		}

		internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive = false)
		{
			foreach (GameObject gameObject in _objects.ToArray())
			{
				if (gameObject._destroyed || !includeInactive && !gameObject.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(gameObject))
					yield return gameObject;
				foreach (Component component in gameObject._components.ToArray())
				{
					if (type.IsInstanceOfType(component) && !component._destroyed)
						yield return component;
				}
			}
		}

		// A copy is a new object with the same component types, filled as a new object is, and as active as the original.
		internal static Object Instantiate(Object original)
		{
			if (original is Component component)
				return FindExact(Clone(component.gameObject), component.GetType());
			if (original is GameObject gameObject)
				return Clone(gameObject);
			return original.Copy();
		}

		static GameObject Clone(GameObject original)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone._placeholder = original._placeholder;
			clone._activeSelf = false;
			foreach (Component component in original._components.ToArray())
			{
				if (FindExact(clone, component.GetType()) == null)
					AddComponent(clone, component.GetType(), component);
			}
			clone.SetActive(original._activeSelf);
			return clone;
		}

		internal static void Destroy(Object target, bool now)
		{
			if (target == null)
				return;
			if (now)
			{
				DestroyNow(target);
				Forget();
			}
			else if (!_toDestroy.Contains(target))
				_toDestroy.Add(target);
		}

		// The engine lets go of destroyed objects once a batch of them is destroyed, not one by one (a list of
		// thousands of rows is destroyed at once)
		static void Forget()
		{
			_objects.RemoveAll(gameObject => gameObject._destroyed);
			_behaviours.RemoveAll(behaviour => behaviour._destroyed);
		}

		static void DestroyNow(Object target)
		{
			if (target._destroyed || target is Transform)
				return;
			if (target is GameObject gameObject)
			{
				foreach (Component attached in gameObject._components.ToArray())
					DestroyNow(attached);
				foreach (Transform child in gameObject.transform._children.ToArray())
					DestroyNow(child.gameObject);
				gameObject._destroyed = true;
				gameObject.transform._destroyed = true;
				if (gameObject.transform.parent != null)
					gameObject.transform.parent._children.Remove(gameObject.transform);
				return;
			}
			if (target is MonoBehaviour behaviour)
			{
				if (behaviour._live)
				{
					behaviour._live = false;
					Send(behaviour, "OnDisable");
				}
				StopCoroutines(behaviour);
				if (behaviour._awoken)
					Send(behaviour, "OnDestroy");
				_invocations.RemoveAll(call => call.Owner == behaviour);
			}
			if (target is Component component)
				component.gameObject._components.Remove(component);
			target._destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine();
			coroutine._owner = owner;
			coroutine._stack.Push(routine);
			_coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine._owner == owner)
					End(coroutine);
			}
		}

		static void End(Coroutine coroutine)
		{
			coroutine._done = true;
			_coroutines.Remove(coroutine);
		}

		// Runs a coroutine to its next wait; a yielded IEnumerator runs nested, to its end, before the outer one goes on.
		static void Advance(Coroutine coroutine)
		{
			while (coroutine._stack.Count > 0)
			{
				IEnumerator top = coroutine._stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception exception)
				{
					Report(exception);
					break;
				}
				if (!more)
				{
					coroutine._stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					coroutine._stack.Push(nested);
					continue;
				}
				coroutine._waitFor = top.Current;
				coroutine._frame = FrameCount;
				if (top.Current is WaitForSeconds wait)
					coroutine._resumeTime = _time + wait._seconds;
				return;
			}
			End(coroutine);
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine._done)
					continue;
				try
				{
					if (Ready(coroutine, endOfFrame))
						Advance(coroutine);
				}
				catch (Exception exception)
				{
					Report(exception);
					End(coroutine);
				}
			}
		}

		static bool Ready(Coroutine coroutine, bool endOfFrame)
		{
			object waitFor = coroutine._waitFor;
			if (waitFor is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || coroutine._frame == FrameCount)
				return false;
			if (waitFor is WaitForSeconds)
				return _time >= coroutine._resumeTime;
			if (waitFor is WaitUntil until)
				return until._predicate();
			if (waitFor is AsyncOperation operation)
				return operation.isDone;
			if (waitFor is Coroutine other)
				return other._done;
			return true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			_invocations.Add(new Invocation { Owner = owner, Method = method, Time = _time + time, Frame = FrameCount });
		}

		// SceneManager.LoadScene/LoadSceneAsync: the load happens at the end of the frame, once allowed.
		internal static AsyncOperation RequestScene(string name)
		{
			if (!_scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			_sceneLoad = new AsyncOperation();
			_sceneLoad._sceneName = name;
			return _sceneLoad;
		}
	}
}
