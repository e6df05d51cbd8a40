/*
 * Picks which contextual box the factory shows; the caller's text, such as CommonMessageLogger's
 * logged message, fills that box.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Message boxes whose text takes data from the caller, such as a file name.
    /// </summary>
    public enum ContextualMessageBoxType
    {
        /// <summary>
        /// No values are assigned, so the members count from zero: InvalidProfileFile is 0 and
        /// RecoveryFinished is 22. Inserting a member renumbers every member after it.
        /// </summary>
        InvalidProfileFile,
        InvalidPresetFile,
        PluginOutputError,
        PluginNotSigned,
        UnableToDownloadAsset,
        ProblemInstallingTemplate,
        UnsupportedTemplateObjectType,
        IncompatibleTemplateMinor,
        IncompatibleButUsableTemplateMinor,
        IncompatibleTemplateMajor,
        IncompatibleTemplatesMinor,
        IncompatibleButUsableTemplatesMinor,
        IncompatibleTemplatesMajor,
        UnableToChangeStampFolder,
        DeleteThemeConfirmation,
        ThemeFontCopyrightCheck,
        PassiveLicenseInvalidTrialRemaining,
        InvalidPrinterNameLength,
        VfiUnknownErrorWithErrorCode,
        SaveImagePrompt,
        FailedToLoadDatastoreForConversion,
        UnsavedImagePrompt,
        RecoveryFinished
    }
}
