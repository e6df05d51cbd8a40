/*
 * Lists integer settings kept in the registry, each tied by its ConfigItem attribute to a value
 * name, the DWord kind, a literal and a root; every entry here uses HKCU. The IRegistryConfig int
 * overloads of GetValue and SetValue take these members.
 */
namespace SnagitCommonDotNet.Registry
{
    public enum IntItem
    {
        [ConfigItem("OnboardingOpenedCount", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        OnboardingOpenedCount,
        /// <summary>
        /// Member LastOpenDocumentType is stored as LastOpenDocType, so search for the quoted
        /// string to find its data.
        /// </summary>
        [ConfigItem("LastOpenDocType", Microsoft.Win32.RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU)]
        LastOpenDocumentType,
        [ConfigItem("QuickEffectsGalleryHeight", Microsoft.Win32.RegistryValueKind.DWord, 132, RegistryKeyRoot.HKCU)]
        QuickEffectsGalleryHeight,
        [ConfigItem("CaptureWindowPosX", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        CaptureWindowPosX,
        [ConfigItem("CaptureWindowPosY", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        CaptureWindowPosY,
        /// <summary>
        /// Only CaptureCount passes two extra arguments, the RegistryKeyPath member whose path ends
        /// in 22 and true; every other entry gives just name, kind, literal and root.
        /// </summary>
        [ConfigItem("CaptureCount", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, true)]
        CaptureCount,
        [ConfigItem("QuickStylesHeight", Microsoft.Win32.RegistryValueKind.DWord, 253, RegistryKeyRoot.HKCU)]
        QuickStylesHeight,
        [ConfigItem("OcrResultHeight", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        OcrResultHeight,
        [ConfigItem("OcrResultWidth", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        OcrResultWidth,
        [ConfigItem("InAppNotificationBannerPreference", Microsoft.Win32.RegistryValueKind.DWord, 2, RegistryKeyRoot.HKCU)]
        InAppNotificationBannerPreference,
        [ConfigItem("TUDIOptedIn", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        TUDIOptedIn,
        [ConfigItem("DropZoneHintShown", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        DropZoneHintShown,
        [ConfigItem("TscServer", Microsoft.Win32.RegistryValueKind.DWord, 2, RegistryKeyRoot.HKCU)]
        TscServer,
        [ConfigItem("TrayThumbnailSize", Microsoft.Win32.RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU)]
        TrayThumbnailSize,
        /// <summary>
        /// The literal here is an enum member, ServerEnvironment.Live, not a number. That enum has
        /// implicit values Dev 0, Stage 1 and Live 2, so the numeric value is 2, and reordering
        /// that enum would change it.
        /// </summary>
        [ConfigItem("ServerEnvironment", Microsoft.Win32.RegistryValueKind.DWord, ObsaDexServerEnvironment.ServerEnvironment.Live, RegistryKeyRoot.HKCU)]
        ServerEnvironment,
        [ConfigItem("TrayMaxItemCount", Microsoft.Win32.RegistryValueKind.DWord, 25, RegistryKeyRoot.HKCU)]
        TrayMaxItemCount,
        [ConfigItem("UITheme", Microsoft.Win32.RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU)]
        UITheme,
        [ConfigItem("LibraryConversionState", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        LibraryConversionState,
        [ConfigItem("EnhancedTooltipsDisplayState", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        EnhancedTooltipsDisplayState,
        [ConfigItem("RetryMaintenanceInfoDisplayDelay", Microsoft.Win32.RegistryValueKind.DWord, 3600, RegistryKeyRoot.HKCU)]
        RetryMaintenanceInfoDisplayDelay
    }
}
