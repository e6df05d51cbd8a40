/*
 * Lets a view model close a window by binding to the attached DialogResult property. Each change
 * is copied to the window's own DialogResult, which closes a window shown with ShowDialog.
 */
using System.Windows;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.AttachedProperties
{
    public static class DialogCloser
    {
        public static readonly DependencyProperty DialogResultProperty = DependencyProperty.RegisterAttached(
            "DialogResult", 
            typeof(bool?), 
            typeof(DialogCloser),
            new PropertyMetadata(DialogResultChanged));

        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }

        public static bool? GetDialogResult(Window target)
        {
            return (bool?)target.GetValue(DialogResultProperty);
        }

        private static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Objects that are not a Window are ignored.
            if (d is Window window)
                window.DialogResult = e.NewValue as bool?;
        }
    }
}
