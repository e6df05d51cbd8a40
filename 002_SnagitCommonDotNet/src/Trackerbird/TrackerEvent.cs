/*
 * Lists usage events passed with a TrackerGroup to ITrackerbirdController. Blank lines only group
 * related events and do not affect values.
 */
namespace SnagitCommonDotNet.Trackerbird
{ 
    public enum TrackerEvent
    {
        /// <summary>
        /// None comes first, so it has implicit value 0 and is what a default-initialised
        /// TrackerEvent holds.
        /// </summary>
        None,
        ThemeUsedDefaultStyle,
        ThemeUsedCustomStyle,
        ThemeSwitchedToolTheme,
        ThemeManuallyInstalledNew,
        ThemeExportedToolTheme,
        ThemeFontsExported,
        ThemeCreated,

        /// <summary>
        /// Values run by position across the whole list, ignoring blank lines: ThemeCreated is 7,
        /// so WebcamToggles_0 is 8, and inserting a member anywhere shifts every later one by 1.
        /// </summary>
        WebcamToggles_0,
        WebcamToggles_1_2,
        WebcamToggles_3_N,
        VideoPauses_0,
        VideoPauses_1_2,
        VideoPauses_3_N,

        SwitchedCaptureTab,
        OcrWholeImage,
        OcrSelection,

        InAppMessageOff,
        InAppMessageHelp,
        InAppMessageAll,
        SnappingOn,
        SnappingOff,

        FavoriteAdded,
        FavoriteRemoved,

        StampSearchFilterChanged,

        /// <summary>
        /// Members prefixed VFI_ are grouped by that prefix only; the TrackerGroup they are tracked
        /// under is chosen separately at each TrackEventUnderGroup call.
        /// </summary>
        VFI_StartRecording,
        VFI_PauseRecording,
        VFI_RestartRecording,
        VFI_StopRecording,

        Tools_CalloutWithArrowTail,

        TemplatesClickedDownloadMoreLink,
        
        RecordingWithCursor,
        RecordingWithMic,

        VFI_ChangeBackgroundColor,
        VFI_LibraryFile,
        VFI_LibraryCreate,
        VFI_EditorFile,
        VFI_EditorCreate,

        ToggledEffectsPanel,

        TemplatesShared,
        TemplatesPrinted,
        TemplatesPodSwapped,
        TemplatesSectionBoundsChanged,
        TemplatesSectionAdded,
        TemplatesSectionRemoved,
        TemplatesSectionUiDisabled,
        TemplatesSectionUiEnabled,
        TemplatesOutdatedTemplates,
        TemplatesSectionsAdded4Plus,

        WebcamUsed,
        FullscreenWebcamUsed,
        PipWebcamUsed,
        PipMoved,
        PipResized,

        RecoveryCancelled,
        RecoveryDeleted,
        VideoRecovered,

        LibraryNormalLocationPrompt,
        LibraryMissingLocationPrompt,

        LibraryDeployedLocation,
        LibraryChangedLocation,

        LibraryChoseBox,
        LibraryChoseDropboxBusiness,
        LibraryChoseDropboxPersonal,
        LibraryChoseGoogleDrive,
        LibraryChoseiCloud,
        LibraryChoseOneDriveBusiness,
        LibraryChoseOneDrivePersonal,
        LibraryChoseDefaultLocation,
        LibraryChoseCustomLocation,

        LibraryConvertedLibrarySuccessfully,
        LibraryDismissedLibraryConversion,

        LibraryFilterImages,
        LibraryFilterVideos,
        LibraryFilterApplication,
        LibraryFilterWebsite,
        LibraryFilterTag,
        LibraryFilterDay,
        LibraryFilterMonth,
        LibraryFilterYear,

        LibrarySearched,

        /// <summary>
        /// These two library events sit after LibrarySearched rather than beside the other
        /// LibraryChose members, so the values of all earlier members stay as they were.
        /// </summary>
        LibraryChoseLocalAppDataLocation,
        LibraryChoseCustomNetworkLocation
    }
}
