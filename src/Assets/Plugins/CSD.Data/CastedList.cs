/*
 * Presents an IList<TFrom> as an IList<TTo> without copying: CastedList forwards every call to
 * BaseList and converts each element through object on the way in or out, and CastedEnumerator
 * does the same for Current while iterating. CastList is the entry point, so changes made through
 * either view are seen by the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class CastedList<TTo,TFrom> :
	IList<TTo>
{
	public IList<TFrom> BaseList;
	public CastedList(IList<TFrom> baseList)
	{
		BaseList = baseList;
	}
	#region IEnumerable<TTo> Members

	IEnumerator IEnumerable.GetEnumerator()
	{
		return BaseList.GetEnumerator();
	}

	public IEnumerator<TTo> GetEnumerator()
	{
		return new CastedEnumerator<TTo, TFrom>(BaseList.GetEnumerator());
	}

	#endregion

	#region ICollection<TTo> Members

	public int Count
	{
		get { return BaseList.Count; }
	}

	public bool IsReadOnly
	{
		get { return BaseList.IsReadOnly; }
	}

	public void Add(TTo item)
	{
		// Converting through object performs only a reference cast or unboxing, so an item that is
		// not really a TFrom throws InvalidCastException at this call rather than when the list is
		// wrapped.
		BaseList.Add((TFrom)(object)item);
	}

	public void Clear()
	{
		BaseList.Clear();
	}

	public bool Contains(TTo item)
	{
		return BaseList.Contains((TFrom)(object)item);
	}

	public void CopyTo(TTo[] array, int arrayIndex)
	{
		// Writes Count elements starting at arrayIndex; if the array is too short the loop throws
		// partway, leaving the earlier slots filled.
		for (int i = 0; i < BaseList.Count; i++)
			array[arrayIndex + i] = (TTo)(object)BaseList[i];
	}

	public bool Remove(TTo item)
	{
		return BaseList.Remove((TFrom)(object)item);
	}

	#endregion

	#region IList<TTo> Members

	public TTo this[int index]
	{
		get { return (TTo)(object)BaseList[index]; }
		set { BaseList[index] = (TFrom)(object)value; }
	}

	public int IndexOf(TTo item)
	{
		return BaseList.IndexOf((TFrom)(object)item);
	}

	public void Insert(int index, TTo item)
	{
		BaseList.Insert(index, (TFrom)(object)item);
	}

	public void RemoveAt(int index)
	{
		BaseList.RemoveAt(index);
	}

	#endregion
}

public class CastedEnumerator<TTo, TFrom> : IEnumerator<TTo>
{
	public IEnumerator<TFrom> BaseEnumerator;
	public CastedEnumerator(IEnumerator<TFrom> baseEnumerator)
	{
		BaseEnumerator = baseEnumerator;
	}
	#region IEnumerator<TTo> Members

	public void Dispose()
	{
		BaseEnumerator.Dispose();
	}

	object IEnumerator.Current
	{
		get { return BaseEnumerator.Current; }
	}

	public bool MoveNext()
	{
		return BaseEnumerator.MoveNext();
	}

	public void Reset()
	{
		BaseEnumerator.Reset();
	}

	#endregion

	#region IEnumerator<TTo> Members

	public TTo Current
	{
		get { return (TTo)(object)BaseEnumerator.Current; }
	}

	#endregion
}

public static class ListExtensions
{
	public static IList<TTo> CastList<TFrom,TTo>(this IList<TFrom> list)
	{
		return new CastedList<TTo, TFrom>(list);
	}
}
