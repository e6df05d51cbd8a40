/*
 * Selects all text in the attached TextBox on a triple click, caught in the preview phase before
 * the TextBox handles the press.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	public class TripleClickSelectAllBehavior : Behavior<TextBox>
	{
		protected override void OnAttached()
		{
			AssociatedObject.PreviewMouseDown += OnTextBoxPreviewMouseDown;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.PreviewMouseDown -= OnTextBoxPreviewMouseDown;
		}

		#region Event Handlers

		private void OnTextBoxPreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Exactly three: a fourth quick click reports 4 and is left to the TextBox.
			if (e.ClickCount == 3)
			{
				AssociatedObject?.SelectAll();
			}
		}

		#endregion Event Handlers
	}
}
