// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Windows;

namespace WPFCommonControls.Themes
{
    /// <summary>
    /// Holds the loaded theme dictionaries and keeps the current one merged into the
    /// application's resources.
    /// </summary>
    public sealed class ApplicationThemeSwitcher
    {
        private ResourceDictionary m_currentTheme;

        public static ApplicationThemeSwitcher Instance { get; } = new ApplicationThemeSwitcher();

        /// <summary>
        /// Whether WPF runs inside a native program. Themes here apply to WPF only either way.
        /// </summary>
        public bool IsWPFEmbedded { get; set; }

        public List<ResourceDictionary> AvailableThemes { get; } = new List<ResourceDictionary>();

        public ResourceDictionary CurrentTheme
        {
            get => m_currentTheme;
            set
            {
                var dictionaries = Application.Current.Resources.MergedDictionaries;
                dictionaries.Remove(m_currentTheme);
                m_currentTheme = value;
                dictionaries.Add(value);
            }
        }

        /// <summary>
        /// Loads the resource dictionary at the relative URI as one more available theme.
        /// </summary>
        public void Load(Uri source)
        {
            AvailableThemes.Add((ResourceDictionary)Application.LoadComponent(source));
        }
    }
}
