/*
 * Lists string settings kept in the registry, each tied by its ConfigItem attribute to a value
 * name, the String value kind, a literal and a root. The IRegistryConfig string overloads take
 * these members.
 */
using System;

namespace SnagitCommonDotNet.Registry
{
    public enum StringItem
    {
        [ConfigItem("AccessoryInstallPath", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKLM)]
        AccessoryInstallPath,
        /// <summary>
        /// Member UserSettingsPath is stored under the value name AppDataPath.
        /// </summary>
        [ConfigItem("AppDataPath", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKLM)]
        UserSettingsPath,
        [ConfigItem("RevulyticsConfigPath", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKCU)]
        RevulyticsConfigPath,
        [ConfigItem("RevulyticsProductID", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKCU)]
        RevulyticsProductID,
        [ConfigItem("RevulyticsURL", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKCU)]
        RevulyticsURL,
        [ConfigItem("RevulyticsAesKey", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKCU)]
        RevulyticsAesKey,
        /// <summary>
        /// The two NavigationPane entries pass null as their literal, where every other entry
        /// passes an empty string.
        /// </summary>
        [ConfigItem("NavigationPaneExpandState", Microsoft.Win32.RegistryValueKind.String, null, RegistryKeyRoot.HKCU)]
        NavigationPaneExpandState,
        [ConfigItem("NavigationPaneSelectedCategory", Microsoft.Win32.RegistryValueKind.String, null, RegistryKeyRoot.HKCU)]
        NavigationPaneSelectedCategory,
        /// <summary>
        /// LibraryStoreDirectory appears twice, per-user here and machine-wide next, so each root
        /// is reached through its own member.
        /// </summary>
        [ConfigItem("LibraryStoreDirectory", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKCU)]
        LibraryStoreDirectoryCurrentUser,
        [ConfigItem("LibraryStoreDirectory", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKLM)]
        LibraryStoreDirectoryLocalMachine,
        [ConfigItem("LastLibraryFolderIndexed", Microsoft.Win32.RegistryValueKind.String, "", RegistryKeyRoot.HKCU)]
        LastLibraryFolderIndexed,
    }
}
