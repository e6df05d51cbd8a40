namespace Identity.Product.Services.Extensions
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Class containing extensions to the IList interface.
	/// </summary>
	public static class IListExtensions
	{
		/// <summary>
		/// Function to add new items to the end of the IList without the need
		/// for the caller to iterate over the list.
		/// </summary>
		/// <typeparam name="T">The type parameter of the IList to have items added.</typeparam>
		/// <param name="list">The <see cref="IList{T}"/> to become the recipient of the new items.</param>
		/// <param name="items">The collection of items of <see cref="IEnumerable{T}"/>.</param>
		public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
		{
			if (list is null)
			{
				throw new ArgumentNullException(nameof(list));
			}

			if (items is null)
			{
				throw new ArgumentNullException(nameof(items));
			}

			// A concrete List<T> uses its own AddRange, which adds the items in one call.
			var listOfT = list as List<T>;
			if (listOfT != null)
			{
				listOfT.AddRange(items);
				return;
			}

			// Any other IList falls back to adding items one at a time, in enumeration order.
			// Items added before an Add throws stay in the list.
			foreach (var item in items)
			{
				list.Add(item);
			}
		}
	}
}
