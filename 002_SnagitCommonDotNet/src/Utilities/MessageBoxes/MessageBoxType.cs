/*
 * Gives every message box the program can show a name, and pairs each name with its display data
 * through a MessageBoxDescription attribute. That attribute holds an optional MessageBoxCategory
 * and one to six strings. Code that needs a box passes one of these names, and the box's strings
 * and category come from the attribute on that member. The member name is only the handle callers
 * use.
 */
using System;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// No member has an explicit value, so the compiler numbers them from 0 in declaration order.
    /// Inserting, removing or reordering a member changes the number of every member after it. Any
    /// code that stores or exchanges these as integers must then be checked.
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// As the first member this is 0. EmptyCapture is 1, and so on, so
        /// TextCaptureProfileImported is 8 and ChangeSimplifyModeConfirmation is 9.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorFailedToStartTimedCapture")]
        FailedToStartTimedCapture,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorEmptyCapture")]
        EmptyCapture,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorCaptureFileDoesNotExist")]
        CaptureFileDoesNotExist,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorUnableToSaveTempFile")]
        UnableToSaveTempFile,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorPresetImport")]
        PresetImportError,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorOneShotTimer")]
        FailedToSetOneShotTimer,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorClipboardChainStarted")]
        ClipboardChainStarted,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorSendingToClipboardWithClipboardChainEnabled")]
        SendingToClipboardWithClipboardChainEnabled,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorTextCaptureProfileImported")]
        TextCaptureProfileImported,

        //Simplify
        [MessageBoxDescription(MessageBoxCategory.Simplify, "SimplifyTurnOffWarningMessage", "SimplifyTurnOffButton")]
        ChangeSimplifyModeConfirmation,
        /// <summary>
        /// Like the member above, this passes two strings after the category where most members
        /// pass one. The meaning of each string position is set by the attribute's constructor, so
        /// check it before adding or reordering strings.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Simplify, "SimplifyDetailChgWarningMessage", "SimplifyDetailChgConfirmButton")]
        ChangeSimplifyDetailConfirmation,

        //Plugin
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorOldPlugin")]
        OldPlugin,
        /// <summary>
        /// Section comments such as the one above only help readers. The category a member belongs
        /// to comes solely from the attribute's first argument.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorInvalid")]
        InvalidPlugin,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorIncompatibleSnagitNewer")]
        IncompatiblePluginSnagitIsNewer,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorIncompatiblePluginNewer")]
        IncompatiblePluginPluginIsNewer,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorFolderPermissions")]
        NoPermissionToInstallPlugin,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputUpdateError")]
        PluginUpdateError,

        //Translations
        [MessageBoxDescription(MessageBoxCategory.Translation, "DiscardTranslationReviewMessage")]
        DiscardTranslationConfirmation,
        /// <summary>
        /// Strings here do not share a common prefix with their member names, so finding a member
        /// from its string means searching the attribute arguments.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Translation, "ImportedDataInvalid")]
        InvalidTranslationData,
        [MessageBoxDescription(MessageBoxCategory.Translation, "XliffMustBeVersion1pt2")]
        UnsupportedXliffVersion,
        [MessageBoxDescription(MessageBoxCategory.Translation, "SomeXliffTargetLanguagesMissing")]
        TargetLanguagesMissing,

        // Recording
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_VIDEO_DISABLED")]
        VideoDisabled,
        /// <summary>
        /// Strings are plain literals with no compile-time link to any resource. A misspelled key
        /// still compiles, so it surfaces only when the box is used.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_NEED_VIDEO_PACK_MESSAGE")]
        VideoMediaPackNotInstalled,
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_PANORAMIC_DISABLED")]
        PanoramicDisabled,
        [MessageBoxDescription(MessageBoxCategory.Recording, "WebcamBusyError")]
        CameraBusyError,
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_RECORDER_UI_CONFIRM_CAMERA_ERROR")]
        CameraRemovedError,

        //Asset Store
        [MessageBoxDescription(MessageBoxCategory.AssetStore, "UnableToStartAssetDownload")]
        UnableToStartDownload,

        //Stamp
        [MessageBoxDescription(MessageBoxCategory.Stamp, "StampDeleteError")]
        UnableToDeleteStamps,

        //Theme
        [MessageBoxDescription(MessageBoxCategory.Theme, "ToolThemeOverwritePromptMsg")]
        ThemeOverwritePrompt,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ResetToDefaultQuickEffectsBody")]
        ResetQuickEffectsConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ResetDefaultStylesMessage")]
        ResetDefaultQuickStylesConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ResetImportedStylesMessage")]
        ResetImportedQuickStylesConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "RestoreCustomStylesMessage")]
        RestoreCustomQuickStylesConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "EditCreateThemeNameCollisionMessage")]
        ThemeNameAlreadyExists,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ToolThemeInvalidFileMessage")]
        InvalidThemeFile,
        /// <summary>
        /// Sits in the Theme category though its name is general, so any grouping by category shows
        /// it with the theme boxes.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Theme, "ErrorAccessingFilesystem")]
        ErrorAccessingFilesystem,

        // Ocr
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrCreateTempFailed")]
        OcrFailedToPrepareDocument,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "OcrUnableMessage")]
        OcrFailedToGrabText,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrOutOfMemory")]
        OcrOutOfMemory,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrOutOfDiskSpace")]
        OcrOutOfDiskSpace,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrUnknownError")]
        OcrUnknownError,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "OcrUnableToEditMessage")]
        OcrFailedToEditText,

        //Video Editing
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "GIFTooLargeWarningMessage", "GIFTooLargeContinue")]
        LargeGifConfirmation,
        /// <summary>
        /// Passes three strings after the category. The pattern is the same as for the Simplify
        /// members above, with one string more.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "GifUseSelectionText", "GifUseSelectionYes", "GifUseSelectionNo")]
        CreateGifFromSelectionConfirmation,
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "CutEntireVideoMessage")]
        CuttingEntireVideoError,
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "CutEntireAnimatedGIFMessage")]
        CuttingEntireGifError,
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "ErrorFailedToSaveFrame")]
        FailedToSaveFrame,

        // Licensing
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseSoftLimitReached", "LicenseTitleSoftLimitReached", "LicenseOpenSnagit", "LicenseLearnMore")]
        LicenseSoftLimitReached,
        /// <summary>
        /// Shares its third and fourth strings with the member above. Renaming such a shared string
        /// means changing every attribute that uses it. LicenseLearnMore alone appears in nine
        /// Licensing members.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseSoftLimitExceeded", "LicenseTitleSoftLimitExceeded", "LicenseOpenSnagit", "LicenseLearnMore")]
        LicenseSoftLimitExceeded,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseHardLimitReached", "LicenseTitleHardLimitReached", "LicenseLearnMore")]
        LicenseHardLimitReached,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseHardLimitReachedRetrievedKey", "LicenseTitleHardLimitReached", "LicenseLearnMore")]
        LicenseHardLimitReachedRetrievedKey,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseVersionTooLow", "LicenseTitleVersionTooLow", "LicenseLearnMore")]
        LicenseVersionTooLow,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseInvalidKey", "LicenseTitleInvalidKey", "LicenseLearnMore")]
        LicenseInvalidKey,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseInvalidKeyRetrievedKey", "LicenseTitleInvalidKey", "LicenseLearnMore")]
        LicenseInvalidKeyRetrievedKey,
        /// <summary>
        /// Keeps the four-string shape of the two soft-limit members, but its third string differs
        /// from theirs.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseHostUnreachable", "LicenseTitleHostUnreachable", "LicenseOfflineActivation", "LicenseLearnMore")]
        LicenseHostUnreachable,
        /// <summary>
        /// Uses one string after the category, unlike the licensing members above, which take three
        /// or four.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Save_As_Error")]
        LicenseSaveAsError,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Offline_Activation_Cancel_Confirmation", "IDS_License_Continue")]
        LicenseOfflineActivationCancelConfirmation,
        /// <summary>
        /// Three strings with the category, the same count as the hard-limit and invalid-key
        /// members.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Deactivation_Confirmation", "IDS_License_Deactivate_Header", "IDS_License_Deactivate")]
        LicenseDeactivationConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Deactivate_Shutdown")]
        LicenseDeactivateShutdown,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "PassiveLicenseInvalidTrialExpired")]
        PassiveLicenseInvalidTrialExpired,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Denylisted_While_Running")]
        LicenseDenylistedWhileRunning,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseMetadataUnsupported")]
        LicenseMetadataUnsupported,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseMetadataUnsupportedRetrievedKey")]
        LicenseMetadataUnsupportedRetrievedKey,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Invalid_System_Clock", "IDS_License_Title_Invalid_System_Clock", "LicenseLearnMore")]
        LicenseInvalidSystemClock,

        //Printers 
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorPrinterNeedsAdminToInstall")]
        PrinterNeedsAdminToInstall,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorUnableToFindPrinterInstaller")]
        UnableToFindPrinterInstaller,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorUnableToDisplayPrinterProps")]
        UnableToDisplayPrinterProps,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorMustPickPrinterName")]
        SpecifyPrinterName,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorInvalidPrinterName")]
        InvalidPrinterName,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorPrinterCaptureNotAvailable")]
        PrinterCaptureNotAvailable,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorSnagitPrinterTip")]
        SnagitPrinterTip,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorEnumPrintersFailed")]
        EnumPrintersFailed,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorLocalAllocFailed")]
        LocalAllocFailed,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorNoPrintersExceptSnagit")]
        NoPrintersExceptSnagit,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorNoPrinters")]
        NoPrinters,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorInvalidScale")]
        InvalidScale,

        //Video From Images
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSnagitExpired")]
        VfiSnagitExpired,
        /// <summary>
        /// Every VideoFromImages member from here through VfiEncoderThrownCode passes exactly one
        /// string after the category.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiBusy")]
        VfiEngineBusy,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiVideoCaptureSetup")]
        VfiVideoCaptureSetup,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiRecorderInitFailure")]
        VfiInitRecorderFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiEncoderInitFailure")]
        VfiInitEncoderFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiStarting")]
        VfiFailedStarting,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiPausing")]
        VfiFailedPausing,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiResuming")]
        VfiFailedResuming,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiStopping")]
        VfiFailedStopping,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiLowDiskSpace")]
        VfiDiskSpaceLow,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiInvalidRecordingRect")]
        VfiInvalidRecordingRect,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSystemAudioNotAvailable")]
        VfiSystemAudioNotAvailable,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSystemAudioSetupFailed")]
        VfiSystemAudioSetupFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiNoWebcamSamples")]
        VfiNoWebcamSamples,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiMissingScreenSamples")]
        VfiNoScreenSamples,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiMissingAudioSamples")]
        VfiNoAudioSamples,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiDeviceAudioAccessDenied")]
        VfiAudioDeviceAccessDenied,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiMfAudioWriteFailed")]
        VfiMfAudioWriteFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSnagitDied")]
        VfiSnagitDied,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiUnknown")]
        VfiUnknownError,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiRecorderThrownCode")]
        VfiRecorderThrownCode,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiEncoderThrownCode")]
        VfiEncoderThrownCode,

        // Batch Convert
        [MessageBoxDescription(MessageBoxCategory.BatchConvert, "ErrorBatchConvertBufferOverflow")]
        BatchConvertBufferOverflow,
        /// <summary>
        /// All three BatchConvert members use the single-string form.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.BatchConvert, "ErrorBatchConvertInvalidFilename")]
        BatchConvertInvalidFilename,
        [MessageBoxDescription(MessageBoxCategory.BatchConvert, "ErrorBatchConvertSubclassFail")]
        BatchConvertSubclassFail,

        /// <summary>
        /// Save, Load and Library members below have no section comment; their categories come only
        /// from the attribute argument. This one passes four strings.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Save, "WarningIncompatibleFileFormatTitle", "WarningIncompatibleFileFormatBody", "WarningIncompatibleFileFormatOptionSaveAsSnagx", "WarningIncompatibleFileFormatOptionSaveAsSnag")]
        SaveWarningInvalidFileFormat,
        [MessageBoxDescription(MessageBoxCategory.Save, "EditorProductName", "SaveAsMultipageMessage")]
        SaveAsMultipage,

        /// <summary>
        /// The only member in the Load category.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Load, "WarningIncompatibleMacFileBodyText", "WarningIncompatibleMacFileOpenFile")]
        LoadMacIncompatibleFile,
        [MessageBoxDescription(MessageBoxCategory.Library, "MoveLibraryPromptText", "SnagitLibraryDialogTitle", "MoveLibraryButtonText")]
        MoveLibraryPrompt,
        [MessageBoxDescription(MessageBoxCategory.Library, "LibraryLocationErrorBodyText", "LibraryLocationErrorHeaderText")]
        FailedToCreateLibraryLocation,

        /// <summary>
        /// This and the members through TrialSetupCancelled call the attribute without a
        /// MessageBoxCategory argument. Whatever category they end up with is decided by that
        /// constructor overload.
        /// </summary>
        [MessageBoxDescription("LanguageRestartMessage", "RestartNowText")]
        RestartConfirmation,
        [MessageBoxDescription("ErrorFeatureDisabled")]
        FeatureDisabled,
        [MessageBoxDescription("ErrorFileNameTooLong")]
        FileNameTooLong,
        [MessageBoxDescription("ErrorMustPickDestFolder")]
        MustPickDestFolder,
        [MessageBoxDescription("ErrorDuplicateHotkey")]
        DuplicateHotkey,
        [MessageBoxDescription("AboutCreditsTitle", "AboutCreditsBody")]
        AboutDialogCredits,
        [MessageBoxDescription("TrialSetupCancelledTitle", "TrialSetupCancelledBody")]
        TrialSetupCancelled,
        /// <summary>
        /// Passes six strings, the most of any member. It uses the VideoRecovery category even
        /// though it is declared after the uncategorized members, so position in the list does not
        /// decide the category.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoRecovery, "RecoverVideoTitle", "RecoverVideoHeader", "RecoverVideoMessage", "RecoverVideoRecoverButton","LibraryConvertAskLater", "DeleteHotKeyText")]
        RecoverVideos,
        /// <summary>
        /// Four strings with the VideoRecovery category, matching the first four positions of the
        /// other recovery member only in count.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoRecovery, "RecoverVideoFailedTitle", "RecoverVideoFailedMessage", "RecoverVideoFailedDelete", "RecoverVideoFailedTryAgain")]
        RecoveryFailed,
    }
}
