using System.Collections.Generic;

namespace Taldaza.Unity
{
	/// <summary>
	/// A list that lets derived classes act on each added item.
	/// </summary>
	public class TestList<T>
	{
		protected List<T> _list = new List<T>();

		public void Add(T item)
		{
			_list.Add(item);
			OnAdd(item);
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				Add(item);
			}
		}

		public void Clear()
		{
			_list.Clear();
		}

		protected virtual void OnAdd(T item)
		{
		}
	}
}
