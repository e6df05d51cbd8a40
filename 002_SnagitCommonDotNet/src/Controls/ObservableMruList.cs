using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SnagitCommonDotNet.Controls
{
	public class ObservableMruList<T> : ObservableCollection<T>
	{
		private readonly IEqualityComparer<T> m_comparer;
		/// <summary>
		/// -1 means unbounded; RemoveEntriesOverMax ignores any size of zero or less.
		/// </summary>
		private readonly int m_maxSize = -1;

		public ObservableMruList()
		{
		}

		public ObservableMruList(IEnumerable<T> collection) : base(collection) { }

		public ObservableMruList(List<T> list) : base(list)
		{
		}

		public ObservableMruList(int maxSize, IEqualityComparer<T> itemComparer = null)
		{
			m_maxSize = maxSize;
			m_comparer = itemComparer;
		}

		public ObservableMruList(IEnumerable<T> collection, int maxSize, IEqualityComparer<T> itemComparer = null)
			: base(collection)
		{
			m_maxSize = maxSize;
			m_comparer = itemComparer;
			RemoveEntriesOverMax();
		}

		public ObservableMruList(List<T> list, int maxSize, IEqualityComparer<T> itemComparer = null)
			: base(list)
		{
			m_maxSize = maxSize;
			m_comparer = itemComparer;
			RemoveEntriesOverMax();
		}

		public int MaxSize => m_maxSize;

		/// <summary>
		/// Add a recently used item onto our list.  We place it in the front of the collection (0 index)
		/// and remove any other instances of the same element
		/// </summary>
		/// <param name="item"></param>
		public new void Add(T item)
		{
			// Uses the comparer-aware IndexOf below, so duplicates are found by the comparer when
			// one is given.
			var index = IndexOf(item);

			if (index < 0) // new unknown item
			{
				base.Insert(0, item);
			}
			else if (index > 0) // this moves an existing item (known to the collection) to the top of the MRU items
			{
				Move(index, 0);
			}

			RemoveEntriesOverMax();
		}

		public new bool Contains(T item)
		{
			// Calls the LINQ overload with the comparer; a null comparer there falls back to
			// default equality.
			return this.Contains(item, m_comparer);
		}

		public new int IndexOf(T item)
		{
			var index = -1;
			if (m_comparer != null)
			{
				for (var i = 0; i < Count; i++)
				{
					if (m_comparer.Equals(item, this[i]))
					{
						index = i;
						break;
					}
				}
			}
			else
			{
				index = base.IndexOf(item);
			}
			return index;
		}

		public new bool Remove(T item)
		{
			var hasRemovedItem = false;
			var index = IndexOf(item);
			if (index > -1)
			{
				RemoveAt(index);
				hasRemovedItem = true;
			}

			return hasRemovedItem;
		}

		private void RemoveEntriesOverMax()
		{
			// Remove any entries in the MRU list that are over the max.  Remove items at the end of the list
			// because it means they haven't been recently used
			if (MaxSize > 0)
			{
				while (Count > MaxSize)
				{
					// Trims from the end, the least recently used, until Count equals MaxSize.
					RemoveAt(Count - 1);
				}
			}
		}
	}
}
