/*
 * Keeps a bindable SelectedItem in step with a TreeView in both directions. A selection made in
 * the tree is copied into SelectedItem. A value set from outside starts a depth-first search of
 * the generated containers, which selects the first TreeViewItem whose DataContext is that same
 * object.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	public class TreeViewSelectedItemBinding : Behavior<TreeView>
	{
		#region Variables

		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
			"SelectedItem",
			typeof(object),
			typeof(TreeViewSelectedItemBinding),
			new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemPropertyChanged))
		);

		public object SelectedItem
		{
			get
			{
				return GetValue(SelectedItemProperty);
			}
			set
			{
				SetValue(SelectedItemProperty, value);
			}
		}

		#endregion Variables

		private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as TreeViewSelectedItemBinding)?.OnSelectedItemPropertyChanged();
		}

		private void OnSelectedItemPropertyChanged()
		{
			// This is a reference comparison. When the change came from the tree itself, the
			// values already match, so no search runs and the two directions do not loop.
			if (AssociatedObject != null && AssociatedObject.SelectedItem != SelectedItem)
			{
				SelectTreeViewItem(AssociatedObject.ItemContainerGenerator);
			}
		}

		private bool SelectTreeViewItem(ItemContainerGenerator itemContainerGenerator)
		{
			// ContainerFromItem gives null for items without a generated container, and OfType
			// drops those. Items under never-expanded or virtualized branches therefore cannot be
			// found, and the method returns false.
			foreach (TreeViewItem containerItem in itemContainerGenerator.Items
				.Select(itemContainerGenerator.ContainerFromItem)
				.OfType<TreeViewItem>())
			{
				if (containerItem.DataContext == SelectedItem)
				{
					containerItem.IsSelected = true;
					return true;
				}
				if (SelectTreeViewItem(containerItem.ItemContainerGenerator))
				{
					return true;
				}
			}

			return false;
		}

		#region Overrides

		protected override void OnAttached()
		{
			AssociatedObject.SelectedItemChanged += OnSelectedItemChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SelectedItemChanged -= OnSelectedItemChanged;
		}

		private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			SelectedItem = AssociatedObject.SelectedItem;
		}

		#endregion Overrides
	}
}
