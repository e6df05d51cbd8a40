// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System.Windows;
using System.Windows.Interactivity;

namespace WPFCommonControls.Themes
{
    /// <summary>
    /// Merges the current theme into its window's own resources while attached.
    /// </summary>
    public class ThemableWindowBehavior : Behavior<Window>
    {
        private ResourceDictionary m_theme;

        protected override void OnAttached()
        {
            m_theme = ApplicationThemeSwitcher.Instance.CurrentTheme;
            if (m_theme != null)
            {
                AssociatedObject.Resources.MergedDictionaries.Add(m_theme);
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Resources.MergedDictionaries.Remove(m_theme);
        }
    }
}
