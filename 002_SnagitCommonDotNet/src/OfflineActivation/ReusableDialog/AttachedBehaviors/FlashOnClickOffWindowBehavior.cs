/*
 * Recolors a chosen shape whenever its window's non-client area switches between active and
 * inactive, by hooking the window's Win32 message loop. Attaching only subscribes to
 * SourceInitialized; once the handle exists, OnSourceInitialized installs WndProc, which swaps the
 * shape's Fill between ActiveBrush and InactiveBrush on each WM_NCACTIVATE.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.AttachedBehaviors
{
    public class FlashOnClickOffWindowBehavior : System.Windows.Interactivity.Behavior<Window>
    {
        public static readonly DependencyProperty FlashShapeProperty =
            DependencyProperty.Register("FlashShape", typeof(Shape), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Both brush properties default to black, so the shape shows no change until at least one
        /// brush is set.
        /// </summary>
        public static readonly DependencyProperty ActiveBrushProperty =
            DependencyProperty.Register("ActiveBrush", typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty InactiveBrushProperty =
            DependencyProperty.Register("InactiveBrush", typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        protected override void OnAttached()
        {
            AssociatedObject.SourceInitialized += OnSourceInitialized;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SourceInitialized -= OnSourceInitialized;
        }

        public Shape FlashShape
        {
            get => (Shape)GetValue(FlashShapeProperty);
            set => SetValue(FlashShapeProperty, value);
        }

        public SolidColorBrush ActiveBrush
        {
            get => (SolidColorBrush)GetValue(ActiveBrushProperty);
            set => SetValue(ActiveBrushProperty, value);
        }

        public SolidColorBrush InactiveBrush
        {
            get => (SolidColorBrush)GetValue(InactiveBrushProperty);
            set => SetValue(InactiveBrushProperty, value);
        }

        /// <summary>
        /// Runs at SourceInitialized because the window's HWND exists from that point, so the
        /// handle and its HwndSource can be obtained for the hook.
        /// </summary>
        private void OnSourceInitialized(object sender, EventArgs e)
        {
            var source = new WindowInteropHelper(AssociatedObject);
            var hwndSauce = HwndSource.FromHwnd(source.Handle);

            var myHook = new HwndSourceHook(WndProc);
            hwndSauce?.AddHook(myHook);
        }

        /// <summary>
        /// Leaves handled false and returns zero, so every message, WM_NCACTIVATE included, still
        /// reaches the window's normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            const int WM_NCACTIVATE = 0x0086;
            if (msg == WM_NCACTIVATE)
            {
                // A nonzero wParam on WM_NCACTIVATE means the title bar is being drawn active, and
                // zero means inactive.
                var active = wparam != IntPtr.Zero;
                FlashShape.Fill = active ? ActiveBrush : InactiveBrush;
            }
            
            return IntPtr.Zero;
        }
    }
}
