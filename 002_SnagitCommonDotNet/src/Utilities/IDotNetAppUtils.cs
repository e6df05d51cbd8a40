namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Start-up steps the native host runs for its WPF side.
    /// </summary>
    public interface IDotNetAppUtils
    {
        ApplicationType ApplicationType();
        void EnsureApplication();
        void LoadThemes( int themeNum );
        void InitializeColorPicker( ColorPickerMode defaultMode );
        void ReloadColorPickerMyColors();
        void SetUICulture( string languageCode );
    }
}
