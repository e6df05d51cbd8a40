using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// Selects the newest item whenever the bound collection grows, and jumps back to the first
	/// item when one is removed.
	/// </summary>
	internal class SelectAddedListBoxItemBehavior : Behavior<ListBox>
	{
		#region Variables

		private INotifyCollectionChanged _collection;
		private System.ComponentModel.DependencyPropertyDescriptor _itemsSourceDescriptor;

		#endregion Variables

		#region Event Handlers

		/// <summary>
		/// Is triggered when a behavior is attached to the ListBox
		/// </summary>
		protected override void OnAttached()
		{
			base.OnAttached();
			// The descriptor lets the behavior learn when ItemsSource is replaced, so it can move
			// its CollectionChanged subscription to the new collection.
			_itemsSourceDescriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ListBox));
			_itemsSourceDescriptor.AddValueChanged(AssociatedObject, OnListBoxSourceChanged);
			OnListBoxSourceChanged(AssociatedObject, System.EventArgs.Empty);
		}

		/// <summary>
		/// Is triggered when a behavior is detached from the ListBox
		/// </summary>
		protected override void OnDetaching()
		{
			base.OnDetaching();
			_itemsSourceDescriptor.RemoveValueChanged(AssociatedObject, OnListBoxSourceChanged);
		}

		#endregion Event Handlers

		#region Functions

		/// <summary>
		/// Is triggered when the ListBox has changed
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The arguments of the event</param>
		private void OnListBoxSourceChanged(object sender, System.EventArgs e)
		{
			// Disconnect if we have a connected collection:
			if (_collection != null)
				_collection.CollectionChanged -= OnCollectionChanged;
			// A source that does not raise change notifications leaves the behavior idle until
			// ItemsSource changes again.
			_collection = AssociatedObject.ItemsSource as INotifyCollectionChanged;

			// If the collection exists connect to it:
			if (_collection != null)
				_collection.CollectionChanged += OnCollectionChanged;
		}

		/// <summary>
		/// Is triggered when the ListBox collection has changed
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The arguments of the event</param>
		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (AssociatedObject.ItemsSource is System.Collections.IList itemList)
			{
				if (e.Action == NotifyCollectionChangedAction.Add)
				{
					// Assumes additions land at the end of the list; Max keeps the index at 0 or
					// above.
					AssociatedObject.SelectedIndex = System.Math.Max(itemList.Count - 1, 0);
				}
			}
			if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				// Applies to any source that raises notifications, even one that is not an IList.
				AssociatedObject.SelectedIndex = 0;
			}
		}

		#endregion Functions
	}
}
