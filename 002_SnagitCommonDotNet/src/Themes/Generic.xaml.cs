using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SnagitCommonDotNet.Controls;

// Default styles of this assembly's controls are in Themes/Generic.xaml; there are no per-theme dictionaries.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace SnagitCommonDotNet.Themes
{
    /// <summary>
    /// Handlers of the CommonWindow template: moving by the title bar, the minimize and
    /// maximize buttons, and the resize thumbs.
    /// </summary>
    public partial class Generic
    {
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Window.GetWindow((DependencyObject)sender).DragMove();
        }

        private void Minimize_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow((DependencyObject)sender).WindowState = WindowState.Minimized;
        }

        private void MaximizeRestore_Click(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow((DependencyObject)sender);
            window.WindowState = window.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        /// <summary>
        /// The thumb's name says which edges it moves (TL moves the top and left edges); an axis
        /// the window's ResizeType leaves out is not resized.
        /// </summary>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var window = (CommonWindow)Window.GetWindow((DependencyObject)sender);
            var edges = ((FrameworkElement)sender).Name.Substring("PART_ResizeThumb".Length);

            if (window.ResizeType.HasFlag(WindowResizeType.Horizontal))
            {
                if (edges == "Left" || edges.EndsWith("L"))
                {
                    var width = Math.Max(window.MinWidth, window.ActualWidth - e.HorizontalChange);
                    window.Left += window.ActualWidth - width;
                    window.Width = width;
                }
                else if (edges == "Right" || edges.EndsWith("R"))
                {
                    window.Width = Math.Max(window.MinWidth, window.ActualWidth + e.HorizontalChange);
                }
            }

            if (window.ResizeType.HasFlag(WindowResizeType.Vertical))
            {
                if (edges[0] == 'T')
                {
                    var height = Math.Max(window.MinHeight, window.ActualHeight - e.VerticalChange);
                    window.Top += window.ActualHeight - height;
                    window.Height = height;
                }
                else if (edges[0] == 'B')
                {
                    window.Height = Math.Max(window.MinHeight, window.ActualHeight + e.VerticalChange);
                }
            }
        }
    }
}
