/*
 * Shows or collapses an element from two registry boolean settings. Each setting is compared with
 * its own expected value, and the two results are joined by And or Or. The check runs once, when
 * the behavior attaches, so later registry changes leave the visibility as it was.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Behaviors
{
	public class DualRegistryConfigVisibilityBehavior : Behavior<UIElement>
	{
		public enum ComparisonType
		{
			And,
			Or,
		}

		private BoolItem _registryItem1;
		private BoolItem _registryItem2;
		private ComparisonType _comparison;
		private bool _visibleValue1;
		private bool _visibleValue2;

		public BoolItem RegistryItem1
		{
			get => _registryItem1;
			set => _registryItem1 = value;
		}

		public BoolItem RegistryItem2
		{
			get => _registryItem2;
			set => _registryItem2 = value;
		}

		public ComparisonType Comparison
		{
			get => _comparison;
			set => _comparison = value;
		}

		public bool VisibleValue1
		{
			get => _visibleValue1;
			set => _visibleValue1 = value;
		}

		public bool VisibleValue2
		{
			get => _visibleValue2;
			set => _visibleValue2 = value;
		}

		public DualRegistryConfigVisibilityBehavior()
		{
			// With these defaults an element is shown when its settings read true, unless the
			// expected values are changed.
			VisibleValue1 = VisibleValue2 = true;
		}

		protected override void OnAttached()
		{
			bool visibleByConfig;

			// Example with both expected values true, item 1 reading true and item 2 reading
			// false: And collapses the element, while Or shows it.
			if (Comparison == ComparisonType.And)
			{
				// If and, both of the items need to pass their settings
				visibleByConfig = ((RegistryConfig.GetValue(RegistryItem1) == VisibleValue1) &&
				                   (RegistryConfig.GetValue(RegistryItem2) == VisibleValue2));
			}
			else
			{
				visibleByConfig = ((RegistryConfig.GetValue(RegistryItem1) == VisibleValue1) ||
								   (RegistryConfig.GetValue(RegistryItem2) == VisibleValue2));
			}

			AssociatedObject.Visibility = visibleByConfig ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
