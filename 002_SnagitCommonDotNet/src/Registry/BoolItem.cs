/*
 * Lists on/off settings kept in the registry, each tied by its ConfigItem attribute to a value
 * name, the DWord value kind, a true or false literal and a machine-wide (HKLM) or per-user (HKCU)
 * root. The IRegistryConfig bool overloads of GetValue and SetValue take these members. A member's
 * name and the value name in its attribute are separate strings, and several differ, so search for
 * the quoted string when looking for a stored value. Two settings appear twice, once per root, so
 * each level has its own member.
 */
namespace SnagitCommonDotNet.Registry
{
    public enum BoolItem
    {
        /// <summary>
        /// Every member here uses RegistryValueKind.DWord, a 32-bit registry value, for its
        /// boolean, and every member whose name begins with Allow sits under HKLM with true.
        /// Members take implicit values by position, so inserting one mid-list shifts the numeric
        /// value of every later member.
        /// </summary>
        [ConfigItem("AllowSystemAudio", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        AllowSystemAudio,
        [ConfigItem("AllowOutputManager", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        AllowOutputManager,
        [ConfigItem("AllowTUDI", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        AllowTUDI,
        [ConfigItem("MobileAppServerEnabled", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        MobileAppServerEnabled,
        [ConfigItem("AllowIdentity", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        AllowIdentity,
        [ConfigItem("AllowSurvey", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        AllowSurvey,
        [ConfigItem("AllowOnlineHelp", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        AllowOnlineHelp,
        /// <summary>
        /// DataStoreNoMove is listed twice with the same value name; only the root differs, HKLM
        /// here and HKCU in the next member, so callers pick the level by choosing the member.
        /// </summary>
        [ConfigItem("DataStoreNoMove", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM)]
        DataStoreNoMoveHKLM,
        [ConfigItem("DataStoreNoMove", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        DataStoreNoMoveHKCU,
        [ConfigItem("NoAutoUpdateSupport", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM)]
        NoAutoUpdateSupport,
        [ConfigItem("NoRegistrationDialogSupport", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM)]
        NoRegistrationDialogSupport,
        /// <summary>
        /// Among the members whose names start with Onboarding, only this install entry and
        /// OnboardingEnabled carry true; all the rest carry false.
        /// </summary>
        [ConfigItem("OnboardingInstallSnagit", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        OnboardingInstallSnagit,
        [ConfigItem("OnboardingCapture", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingCapture,
        [ConfigItem("OnboardingMarkup", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingMarkup,
        [ConfigItem("OnboardingShare", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingShare,
        [ConfigItem("OnboardingRecord", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingRecord,
        [ConfigItem("OnboardingSimplify", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingSimplify,
        [ConfigItem("OnboardingBuy", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingBuy,
        [ConfigItem("OnboardingEnabled", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        OnboardingEnabled,
        [ConfigItem("OnboardingCompletedGettingStarted", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingCompletedGettingStarted,
        [ConfigItem("OnboardingCompletedWhatsNew", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingCompletedWhatsNew,
        [ConfigItem("OnboardingVideoFromImagesStart", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingVideoFromImagesStart,
        [ConfigItem("DisplayToolBarLabels", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        DisplayToolBarLabels,
        [ConfigItem("EnableEnhancedTooltips", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        EnableEnhancedTooltips,
        [ConfigItem("HideSaveToolThemeWarning", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        HideSaveToolThemeWarning,
        [ConfigItem("PanoramicOnboardingShown", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        PanoramicOnboardingShown,
        [ConfigItem("ShowTranslationReviewDiscardWarning", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        ShowTranslationReviewDiscardWarning,
        [ConfigItem("DefaultOutputsInstalled", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        DefaultOutputsInstalled,
        /// <summary>
        /// Stored under the value name EmbedImagesInEmail, not under the member's own name.
        /// </summary>
        [ConfigItem("EmbedImagesInEmail", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        EmailOutputOptionEmbedImages,
        [ConfigItem("ShowVideo1GbWarning", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        ShowVideo1GbWarning,
        /// <summary>
        /// Though the member is named for email output, its value is stored as UseHTMLClipboard,
        /// and the next member is stored as PreventTransparentHTMLClipboard.
        /// </summary>
        [ConfigItem("UseHTMLClipboard", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        EmailOutputOptionsUseHtml,
        [ConfigItem("PreventTransparentHTMLClipboard", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        ClipboardOutputOptionPreventTransparency,
        [ConfigItem("ForceSoftwareRendering", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM)]
        ForceSoftwareRendering,
        [ConfigItem("CanvasSnappingEnabled", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        CanvasSnappingEnabled,
        [ConfigItem("HideSimplifyTurnOffWarning", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        HideSimplifyTurnOffWarning,
        [ConfigItem("HideSimplifyDetailChgWarning", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        HideSimplifyDetailChgWarning,
        /// <summary>
        /// Stored under the shorter value name SentProductKey, so the member name cannot be used to
        /// find it.
        /// </summary>
        [ConfigItem("SentProductKey", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        SentProductKeyToRevulytics,
        [ConfigItem("TrackMultiInputTouchEnabledSent", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        TrackMultiInputTouchEnabledSent,
        [ConfigItem("ForceStopTUDI", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM)]
        ForceStopTUDI,
        [ConfigItem("AllowDeviceAudio", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM)]
        AllowDeviceAudio,
        [ConfigItem("OnboardingMagnify", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingMagnify,
        [ConfigItem("StartAsFirstRunTrialUser", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        StartAsFirstRunTrialUser,
        [ConfigItem("SentDrawingFallbackWARP", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        SentDrawingFallbackWARP,
        [ConfigItem("OneClickEnabled", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OneClickEnabled,
        [ConfigItem("DeployedLibraryFolderCreated", Microsoft.Win32.RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU)]
        DeployedLibraryFolderCreated,
        [ConfigItem("ServerEnvironmentDebug", Microsoft.Win32.RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU)]
        ServerEnvironmentDebug,
        [ConfigItem("OnboardingCloudLibrary", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingCloudLibrary,
        [ConfigItem("OnboardingSnagx", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        OnboardingSnagx,
        /// <summary>
        /// A second pair sharing one value name: DoNotPromptForLibraryLocation under HKLM here and
        /// under HKCU in the next member.
        /// </summary>
        [ConfigItem("DoNotPromptForLibraryLocation", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM)]
        DoNotPromptForLibraryLocationHKLM,
        [ConfigItem("DoNotPromptForLibraryLocation", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        DoNotPromptForLibraryLocationHKCU,
        /// <summary>
        /// The webcam default lives under HKLM while its companion, stored as
        /// DisableWebcamDefaultRecorded, lives under HKCU, so the machine setting and the per-user
        /// record come from different roots.
        /// </summary>
        [ConfigItem("DisableWebcamOnByDefault", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM)]
        DisableWebcamOnByDefault,
        [ConfigItem("DisableWebcamDefaultRecorded", Microsoft.Win32.RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU)]
        DisableWebcamDefaultStateRecorded
    }
}
