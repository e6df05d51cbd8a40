/*
 * Sets a TextBlock's tooltip to its full text only while the text is trimmed, and rechecks
 * whenever the block's size or Text changes. Both hooks are added on attach and removed on detach.
 * The Text hook uses a property descriptor, which holds on to the handler until RemoveValueChanged
 * is called.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// This behavior adds tooltips to a text block if it's trimmed (i.e. not fully visible because it doesn't fit).
	/// </summary>
	public class TextBlockTooltipWhenTrimmedBehavior : Behavior<TextBlock>
	{
		protected override void OnAttached()
		{
			AssociatedObject.SizeChanged += associatedObject_SizeChanged;
			DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock)).AddValueChanged(AssociatedObject, associatedObject_TextChanged);
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SizeChanged -= associatedObject_SizeChanged;
			DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock)).RemoveValueChanged(AssociatedObject, associatedObject_TextChanged);
		}

		private void associatedObject_TextChanged(object sender, EventArgs e)
		{
			UpdateTooltip();
		}

		private void associatedObject_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateTooltip();
		}

		private void UpdateTooltip()
		{
			// Measuring with unlimited space gives the width the whole text wants. If the laid-out
			// width is smaller, for example 80 against 120, part of the text is hidden and the
			// tooltip shows all of it.
			AssociatedObject.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			if (AssociatedObject.ActualWidth < AssociatedObject.DesiredSize.Width)
			{
				ToolTipService.SetToolTip(AssociatedObject, AssociatedObject.Text);
			}
			else
			{
				ToolTipService.SetToolTip(AssociatedObject, null);
			}
		}
	}
}
