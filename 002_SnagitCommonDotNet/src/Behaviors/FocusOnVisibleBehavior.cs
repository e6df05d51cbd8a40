/*
 * Gives keyboard focus to an element each time it becomes visible. It first makes the element
 * focusable, because Keyboard.Focus won't move focus to an element whose Focusable is false.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	public class FocusOnVisibleBehavior: Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			AssociatedObject.IsVisibleChanged += OnIsVisibleChanged;
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.IsVisibleChanged -= OnIsVisibleChanged;
			base.OnDetaching();
		}

		private void OnIsVisibleChanged(object s, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue is bool isVisible && isVisible)
			{
				AssociatedObject.Focusable = true;
				Keyboard.Focus(AssociatedObject);
			}
		}
	}
}
