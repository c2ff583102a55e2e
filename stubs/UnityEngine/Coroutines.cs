// Stand-ins for what a Unity coroutine yields: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame,
// WaitUntil and AsyncOperation (a scene load in progress). Engine.cs steps them over the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _waitFor;
		internal float _resumeTime;
		internal int _frame;
		internal bool _done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitUntil
	{
		internal readonly Func<bool> _predicate;

		public WaitUntil(Func<bool> predicate)
		{
			_predicate = predicate;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string _sceneName;

		public bool isDone { get; internal set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
