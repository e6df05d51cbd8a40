// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Closes the button's window when the button is clicked: through DialogResult when it has
    /// a value (for a window shown as a dialog), otherwise with Close.
    /// </summary>
    public class WindowCloser : Behavior<ButtonBase>
    {
        public bool? DialogResult { get; set; }

        protected override void OnAttached()
        {
            AssociatedObject.Click += OnClick;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Click -= OnClick;
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(AssociatedObject);
            if (window == null)
            {
                return;
            }

            if (DialogResult.HasValue)
            {
                window.DialogResult = DialogResult;
            }
            else
            {
                window.Close();
            }
        }
    }
}
