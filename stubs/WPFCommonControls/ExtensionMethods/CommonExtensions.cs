// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
    public static class CommonExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T in the visual tree, not counting the element itself.
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : class
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T ancestor)
                {
                    return ancestor;
                }
            }
            return null;
        }

        /// <summary>
        /// Every descendant of type T in the visual tree, depth first.
        /// </summary>
        public static IEnumerable<T> FindChildrenInVisualTree<T>(this DependencyObject element) where T : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match)
                {
                    yield return match;
                }
                foreach (var descendant in child.FindChildrenInVisualTree<T>())
                {
                    yield return descendant;
                }
            }
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
