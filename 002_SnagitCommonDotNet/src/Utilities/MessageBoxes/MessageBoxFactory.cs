/*
 * Builds and shows modal CustomMessageBox dialogs, each chosen by a MessageBoxType or
 * ContextualMessageBoxType value, plus a free-form dialog built from caller-supplied buttons and a
 * plain single-button notice. Every public entry point except the free-form one first checks
 * whether it is on the WPF application dispatcher thread and, if not, re-runs itself there
 * synchronously. A large switch then picks the message, title, optional third text, icon and
 * buttons, usually through CreateOkMessageBox for single-button notices. The button id that
 * ShowDialog returns is mapped by ToMessageBoxResponse to Accept, Cancel or None, so a case's id
 * layout decides what its callers receive. Most license cases and the save-format warnings get
 * their text from the injected dynamic resources wrapper, and some boxes carry a help command that
 * calls the injected redirect service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Holds no per-call state beyond the two injected services. Each call builds a new
    /// CustomMessageBox, shows it once and drops it, so no dialog instance is shared between calls
    /// or threads. Both interfaces are served by the same instance.
    /// </summary>
    internal sealed class MessageBoxFactory : IMessageBoxFactory, IMessageBoxFactoryInterop
    {
        /// <summary>
        /// Id given to the affirmative or only button in most boxes. ToMessageBoxResponse maps a
        /// returned 1 to Accept. It must stay a const because it is used as a case label in that
        /// switch. Some cases pass the literal 1 instead, and those buttons map to Accept in the
        /// same way because the value is equal.
        /// </summary>
        private const uint AcceptButtonId = 1;
        /// <summary>
        /// Id given to the negative or second button in most boxes. ToMessageBoxResponse maps a
        /// returned 2 to Cancel. Some cases use the literal 2, which maps the same way. Any other
        /// id, including the 0 that several boxes use, becomes None.
        /// </summary>
        private const uint CancelButtonId = 2;

        /// <summary>
        /// Used only by the license cases and the two incompatible-file cases. Each lookup passes a
        /// DynamicReceipt key together with a compiled Resources string, and the returned text
        /// becomes the box's message or header.
        /// </summary>
        private readonly IDynamicResourcesWrapper dynamicResourcesWrapper;
        /// <summary>
        /// Used only inside RelayCommand lambdas assigned to RedirectCommmand. The
        /// LaunchHelpRedirect call runs when that command executes, not while the box is being
        /// built.
        /// </summary>
        private readonly IRedirect redirect;

        /// <summary>
        /// Stores both services without checking them. A null wrapper would only fail, with a
        /// NullReferenceException, when a case that calls GetResource runs. A null redirect would
        /// only fail when a help command actually executes.
        /// </summary>
        public MessageBoxFactory(IDynamicResourcesWrapper resources, IRedirect redirect)
        {
            dynamicResourcesWrapper = resources;
            this.redirect = redirect;
        }

        /// <summary>
        /// Passes a null handler, so the main overload skips the ButtonSelected subscription. Any
        /// other behavior, including the don't-show-again handling, is identical.
        /// </summary>
        public ShowMessageResult ShowMessageBox(MessageBoxType messageBoxType, bool showDontShowAgainCheckBox = false)
        {
            return ShowMessageBox(messageBoxType, null, showDontShowAgainCheckBox);
        }

        /// <summary>
        /// Follows a fixed order: marshal to the UI thread, build the box for the given type, apply
        /// the don't-show-again flag, attach the optional ButtonSelected handler, show the box
        /// modally, then map the returned id. If the type has no case, nothing is shown and the
        /// result is None with DontShowAgain false.
        /// </summary>
        public ShowMessageResult ShowMessageBox(MessageBoxType messageBoxType,
            EventHandler<CustomMessageBoxEventArgs> buttonSelectedEventHandler,
            bool showDontShowAgainCheckBox = false)
        {
            // Application.Current is null when no WPF Application object exists in the process. In
            // that case the null-conditional yields a null dispatcher, no marshalling happens, and
            // the box is built and shown on the calling thread.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && dispatcher.CheckAccess() == false)
            {
                // Dispatcher.Invoke is synchronous, so the worker thread waits until the dialog
                // closes and receives the same ShowMessageResult. The re-entered call runs on the
                // dispatcher thread, passes CheckAccess and goes on normally, so the recursion is
                // only one level deep.
                return dispatcher.Invoke(() => ShowMessageBox(messageBoxType, buttonSelectedEventHandler, showDontShowAgainCheckBox));
            }

            // Stays null for any enum value that has no case below. The code after the switch
            // treats null as "show nothing".
            CustomMessageBox messageBox = null;
            // Every case only builds the box and breaks. Showing it, attaching the handler and
            // mapping the result all happen once after the switch, so a new case only needs to
            // assign messageBox.
            switch (messageBoxType)
            {
                // The generic error notices share IDS_ERROR_TITLE and a single button. Because
                // CreateOkMessageBox gives that button AcceptButtonId, dismissing any of them
                // through the button yields Accept.
                case MessageBoxType.FailedToStartTimedCapture:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorFailedToStartTimedCapture,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                // Same single-button error shape as the case above; only the message text differs.
                case MessageBoxType.EmptyCapture:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorEmptyCapture,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case MessageBoxType.CaptureFileDoesNotExist:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorCaptureFileDoesNotExist,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case MessageBoxType.UnableToSaveTempFile:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorUnableToSaveTempFile,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                // Uses the Alert icon and the shared error title like the other capture-related
                // notices, with the preset import text as the message.
                case MessageBoxType.PresetImportError:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorPresetImport,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case MessageBoxType.FailedToSetOneShotTimer:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorOneShotTimer,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                // This case, and TextCaptureProfileImported below, keep the shared error title and
                // Error-prefixed text but pass the Information icon instead of Alert.
                case MessageBoxType.ClipboardChainStarted:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorClipboardChainStarted,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                }
                case MessageBoxType.SendingToClipboardWithClipboardChainEnabled:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorSendingToClipboardWithClipboardChainEnabled,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case MessageBoxType.TextCaptureProfileImported:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorTextCaptureProfileImported,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                }
                // Uses the four-argument constructor: message, title, an optional third text (null
                // here) and icon. The accept button is added with cancel flag false and default
                // flag true, and the cancel button with the cancel flag true. A caller therefore
                // gets Accept for the turn-off choice and Cancel for the cancel button.
                case MessageBoxType.ChangeSimplifyModeConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.SimplifyTurnOffWarningMessage,
                        Resources.SimplifyTurnOffWarningTitle,
                        null,
                        CustomMessageBoxIconType.None);
                    // AddButton takes text, id, cancel flag and default flag in that order. The
                    // free-form ShowMessageBox passes ButtonInfo.IsCancel and ButtonInfo.IsDefault
                    // to the same positions.
                    messageBox.AddButton(Resources.SimplifyTurnOffButton, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.CancelButtonText, CancelButtonId, true);
                    break;
                }
                case MessageBoxType.ChangeSimplifyDetailConfirmation:
                {
                    // Unlike the mode confirmation, this box fills the constructor's third text
                    // slot with a question string. The button layout and the resulting
                    // Accept/Cancel mapping are the same.
                    messageBox = new CustomMessageBox(
                        Resources.SimplifyDetailChgWarningMessage,
                        Resources.SimplifyDetailChgWarningTitle,
                        Resources.SimplifyDetailChgWarningQuestion,
                        CustomMessageBoxIconType.None);
                    messageBox.AddButton(Resources.SimplifyDetailChgConfirmButton, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.CancelButtonText, CancelButtonId, true);
                    break;
                }
                // The plugin install and update errors omit the icon argument, so
                // CreateOkMessageBox's default None icon applies. All share
                // OutputInstallErrorTitle except the update error, which has its own title.
                case MessageBoxType.OldPlugin:
                {
                    messageBox = CreateOkMessageBox(Resources.OutputInstallErrorOldPlugin,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.InvalidPlugin:
                {
                    messageBox = CreateOkMessageBox(Resources.OutputInstallErrorInvalid,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.IncompatiblePluginSnagitIsNewer:
                {
                    messageBox = CreateOkMessageBox(Resources.OutputInstallErrorIncompatibleSnagitNewer,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.IncompatiblePluginPluginIsNewer:
                {
                    messageBox = CreateOkMessageBox(Resources.OutputInstallErrorIncompatiblePluginNewer,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.NoPermissionToInstallPlugin:
                {
                    messageBox = CreateOkMessageBox(Resources.OutputInstallErrorFolderPermissions,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.PluginUpdateError:
                {
                    messageBox = CreateOkMessageBox(Resources.OutputUpdateError,
                        Resources.OutputUpdateErrorTitle,
                        Resources.ButtonOk);
                    break;
                }
                // Here the cancel button is added before the discard button. The response still
                // depends only on ids: discard, flagged default, returns 1 and maps to Accept.
                // Cancel, flagged cancel, returns 2 and maps to Cancel.
                case MessageBoxType.DiscardTranslationConfirmation:
                {
                    messageBox = new CustomMessageBox(Resources.DiscardTranslationReviewMessage,
                        Resources.DiscardTranslationReviewTitle,
                        null,
                        CustomMessageBoxIconType.None);
                    messageBox.AddButton(Resources.DiscardTranslationReviewCancel,
                        CancelButtonId,
                        true);
                    messageBox.AddButton(Resources.DiscardTranslationReviewDiscard,
                        AcceptButtonId,
                        false,
                        true);
                    break;
                }
                // The three translation-import notices share the ImportTranslation title and take
                // the helper's default None icon.
                case MessageBoxType.InvalidTranslationData:
                {
                    messageBox = CreateOkMessageBox(Resources.ImportedDataInvalid,
                        Resources.ImportTranslation,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.UnsupportedXliffVersion:
                {
                    messageBox = CreateOkMessageBox(Resources.XliffMustBeVersion1pt2,
                        Resources.ImportTranslation,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.TargetLanguagesMissing:
                {
                    messageBox = CreateOkMessageBox(Resources.SomeXliffTargetLanguagesMissing,
                        Resources.ImportTranslation,
                        Resources.ButtonOk);
                    break;
                }
                // The video, panoramic and camera notices use the Error icon rather than Alert,
                // with the shared error title and one OK button.
                case MessageBoxType.VideoDisabled:
                {
                    messageBox = CreateOkMessageBox(Resources.IDS_VIDEO_DISABLED,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                }

                case MessageBoxType.VideoMediaPackNotInstalled:
                {
                    messageBox = CreateOkMessageBox(Resources.IDS_NEED_VIDEO_PACK_MESSAGE,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                }

                case MessageBoxType.PanoramicDisabled:
                {
                    messageBox = CreateOkMessageBox(Resources.IDS_PANORAMIC_DISABLED,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                }

                case MessageBoxType.CameraBusyError:
                {
                    messageBox = CreateOkMessageBox(Resources.WebcamBusyError,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                }

                // A yes/no question: Yes carries id 1 and is the default, so it maps to Accept. No
                // carries id 2 and the cancel flag, so it maps to Cancel.
                case MessageBoxType.CameraRemovedError:
                {
                    messageBox = new CustomMessageBox(Resources.IDS_RECORDER_UI_CONFIRM_CAMERA_ERROR,
                        Resources.IDS_ERROR_TITLE,
                        null,
                        CustomMessageBoxIconType.Question);
                    messageBox.AddButton(Resources.ButtonYes, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, CancelButtonId, true);
                    break;
                }
                // Single-button Error notice like the camera cases, with the asset download text.
                case MessageBoxType.UnableToStartDownload:
                {
                    messageBox = CreateOkMessageBox(Resources.UnableToStartAssetDownload,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                }
                // Passes a null title. CreateOkMessageBox does not substitute a fallback title,
                // unlike ShowOkMessageBox, so null reaches the CustomMessageBox constructor as-is.
                case MessageBoxType.UnableToDeleteStamps:
                {
                    messageBox = CreateOkMessageBox(Resources.StampDeleteError,
                        null,
                        Resources.ButtonOk);
                    break;
                }
                // Yes/No overwrite prompt with no icon. Yes is the default and maps to Accept; No
                // is the cancel button and maps to Cancel.
                case MessageBoxType.ThemeOverwritePrompt:
                {
                    messageBox = new CustomMessageBox(Resources.ToolThemeOverwritePromptMsg,
                        Resources.ToolThemeOverwritePromptTitle,
                        null,
                        CustomMessageBoxIconType.None);
                    messageBox.AddButton(Resources.ButtonYes, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, CancelButtonId, true);
                    break;
                }
                // The three reset confirmations and the restore confirmation below share the
                // Question icon and ResetStylesCancel for the cancel button. They differ only in
                // message, title and, for restore, the accept button's text.
                case MessageBoxType.ResetQuickEffectsConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.ResetToDefaultQuickEffectsBody,
                        Resources.ResetToDefaultQuickEffectsTitle,
                        null,
                        CustomMessageBoxIconType.Question);
                    messageBox.AddButton(Resources.ResetStylesReset, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ResetStylesCancel, CancelButtonId, true);
                    break;
                }
                case MessageBoxType.ResetDefaultQuickStylesConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.ResetDefaultStylesMessage,
                        Resources.ResetDefaultStylesTitle,
                        null,
                        CustomMessageBoxIconType.Question);
                    messageBox.AddButton(Resources.ResetStylesReset, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ResetStylesCancel, CancelButtonId, true);
                    break;
                }
                case MessageBoxType.ResetImportedQuickStylesConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.ResetImportedStylesMessage,
                        Resources.ResetImportedStylesTitle,
                        null,
                        CustomMessageBoxIconType.Question);
                    messageBox.AddButton(Resources.ResetStylesReset, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ResetStylesCancel, CancelButtonId, true);
                    break;
                }
                // Same id layout as the reset confirmations: restore maps to Accept, cancel to
                // Cancel.
                case MessageBoxType.RestoreCustomQuickStylesConfirmation:
                {
                    messageBox = new CustomMessageBox(
                            Resources.RestoreCustomStylesMessage,
                            Resources.RestoreCustomStylesTitle,
                            null,
                            CustomMessageBoxIconType.Question);
                        messageBox.AddButton(Resources.ResetStylesRestore, AcceptButtonId, false, true);
                        messageBox.AddButton(Resources.ResetStylesCancel, CancelButtonId, true);

                    break;
                }
                // Name collision notice with its own title and the helper's default None icon.
                case MessageBoxType.ThemeNameAlreadyExists:
                {
                    messageBox = CreateOkMessageBox(Resources.EditCreateThemeNameCollisionMessage,
                        Resources.EditCreateThemeNameCollisionTitle,
                        Resources.ButtonOk);
                    break;
                }

                // This and the following cases have no braces. That is possible because they
                // declare no locals, unlike the license cases below, which each declare message
                // and header.
                case MessageBoxType.InvalidThemeFile:
                    messageBox = CreateOkMessageBox(Resources.ToolThemeInvalidFileMessage,
                        Resources.ToolThemeInvalidImportTitle,
                        Resources.ButtonOk);
                    break;
                // Uses the editor window title instead of the shared error title, with the Error
                // icon.
                case MessageBoxType.ErrorAccessingFilesystem:
                    messageBox = CreateOkMessageBox(Resources.ErrorAccessingFilesystem,
                        Resources.SnagitEditorWindowTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;

                // Most OCR notices label their single button with CloseButtonText. The helper
                // still gives it AcceptButtonId, so Close yields Accept just like OK does
                // elsewhere.
                case MessageBoxType.OcrFailedToPrepareDocument:
                    messageBox = CreateOkMessageBox(Resources.SnagitOcrCreateTempFailed,
                        Resources.SnagitOcrErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                // The only OCR notice here with ButtonOk and the Alert icon; the others use Close
                // with the Information icon.
                case MessageBoxType.OcrFailedToGrabText:
                    messageBox = CreateOkMessageBox(Resources.OcrUnableMessage,
                        Resources.OcrUnableTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.OcrOutOfMemory:
                    messageBox = CreateOkMessageBox(Resources.SnagitOcrOutOfMemory,
                        Resources.SnagitOcrErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.OcrOutOfDiskSpace:
                    messageBox = CreateOkMessageBox(Resources.SnagitOcrOutOfDiskSpace,
                        Resources.SnagitOcrErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.OcrUnknownError:
                    messageBox = CreateOkMessageBox(Resources.SnagitOcrUnknownError,
                        Resources.SnagitOcrUnknownErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.OcrFailedToEditText:
                    messageBox = CreateOkMessageBox(Resources.OcrUnableToEditMessage,
                        Resources.OcrUnableToEditTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;

                // Continue is the default and maps to Accept; the cancel button maps to Cancel. A
                // caller proceeds with the large GIF only on Accept.
                case MessageBoxType.LargeGifConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.GIFTooLargeWarningMessage,
                        Resources.GIFTooLargeWarning,
                        null,
                        CustomMessageBoxIconType.Question);
                    messageBox.AddButton(Resources.GIFTooLargeContinue, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.GIFTooLargeCancel, CancelButtonId, true);
                    break;
                }

                // Yes/No question under the editor window title. Yes maps to Accept, No, the
                // cancel button, to Cancel.
                case MessageBoxType.CreateGifFromSelectionConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.GifUseSelectionText,
                        Resources.SnagitEditorWindowTitle,
                        null,
                        CustomMessageBoxIconType.Question);
                    messageBox.AddButton(Resources.GifUseSelectionYes, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.GifUseSelectionNo, CancelButtonId, true);
                    break;
                }

                // The two cut-entire-media errors use EditorProductName as the title and the
                // helper's default None icon.
                case MessageBoxType.CuttingEntireVideoError:
                {
                    messageBox = CreateOkMessageBox(Resources.CutEntireVideoMessage,
                        Resources.EditorProductName,
                        Resources.ButtonOk);
                    break;
                }
                case MessageBoxType.CuttingEntireGifError:
                {
                    messageBox = CreateOkMessageBox(Resources.CutEntireAnimatedGIFMessage,
                        Resources.EditorProductName,
                        Resources.ButtonOk);
                    break;
                }

                // Same title as the cut errors but with the Alert icon.
                case MessageBoxType.FailedToSaveFrame:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorFailedToSaveFrame,
                        Resources.EditorProductName,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }

                // Braces are required in the license cases because a C# switch block is one
                // declaration space: without them each case's message and header would collide.
                // Each text is fetched through the wrapper using a DynamicReceipt key plus a
                // compiled Resources string. The Learn More button gets CancelButtonId but is
                // added with only text and id, so its flags come from AddButton's defaults.
                case MessageBoxType.LicenseSoftLimitReached:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageSoftLimitReached,
                        Resources.LicenseSoftLimitReached);

                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderSoftLimitReached,
                        Resources.LicenseTitleSoftLimitReached);

                    // 1: Open Snagit (default)
                    // 2: Learn more

                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Information);

                    messageBox.AddButton(Resources.LicenseOpenSnagit, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.LicenseLearnMore, CancelButtonId);

                    break;
                }
                // The meaning of the ids flips compared with the soft-limit-reached box. Here
                // Accept means Learn More and Cancel means Open, so callers must interpret Accept
                // according to the box type, not as a fixed action.
                case MessageBoxType.LicenseSoftLimitExceeded:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageSoftLimitExceeded,
                        Resources.LicenseSoftLimitExceeded);

                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderSoftLimitExceeded,
                        Resources.LicenseTitleSoftLimitExceeded);

                    // 1: Learn more (default)
                    // 2: Open Snagit

                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Alert);

                    messageBox.AddButton(Resources.LicenseLearnMore, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.LicenseOpenSnagit, CancelButtonId);

                    break;
                }
                // Accept means Learn More; the OK button returns CancelButtonId, so pressing OK
                // gives Cancel, not Accept.
                case MessageBoxType.LicenseHardLimitReached:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageHardLimitReached,
                        Resources.LicenseHardLimitReached);

                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderHardLimitRetrieved,
                        Resources.LicenseTitleHardLimitReached);

                    // 1: Learn more (default)
                    // 2: OK

                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.LicenseLearnMore, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ButtonOk, CancelButtonId);

                    break;
                }
                // Same Accept-for-Learn-More layout, but the second button offers entering a
                // different key. A Cancel response from this box therefore means that choice.
                case MessageBoxType.LicenseHardLimitReachedRetrievedKey:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageHardLimitRetrieved,
                        Resources.LicenseHardLimitReachedRetrievedKey);

                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderHardLimitRetrieved,
                        Resources.LicenseTitleHardLimitReached);

                    // 1: Learn more (default)
                    // 2: Enter A Different Key

                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.LicenseLearnMore, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.EnterADifferentKey, CancelButtonId);

                    break;
                }
                // Same two-button layout as the hard-limit box: Learn More maps to Accept and OK
                // maps to Cancel.
                case MessageBoxType.LicenseVersionTooLow:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageVersionTooLow,
                        Resources.LicenseVersionTooLow);
                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderVersionTooLow,
                        Resources.LicenseTitleVersionTooLow);

                    // 1: Learn more (default)
                    // 2: OK
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.LicenseLearnMore, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ButtonOk, CancelButtonId);

                    break;
                }

                // Invalid-key box with the same Learn More / OK mapping, using its own dynamic
                // message and header keys.
                case MessageBoxType.LicenseInvalidKey:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageInvalidKey,
                        Resources.LicenseInvalidKey);
                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderInvalidKey,
                        Resources.LicenseTitleInvalidKey);

                    // 1: Learn more (default)
                    // 2: OK
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.LicenseLearnMore, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ButtonOk, CancelButtonId);

                    break;
                }
                // Mirrors the retrieved-key hard-limit box: Cancel here means the user chose to
                // enter a different key.
                case MessageBoxType.LicenseInvalidKeyRetrievedKey:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageInvalidRetrievedKey,
                        Resources.LicenseInvalidKeyRetrievedKey);
                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderInvalidKey,
                        Resources.LicenseTitleInvalidKey);

                    // 1: Learn more (default)
                    // 2: Enter A Different Key
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.LicenseLearnMore, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.EnterADifferentKey, CancelButtonId);

                    break;
                }
                // Uses literal ids 0, 1 and 2, so ToMessageBoxResponse gives: OK (0, default)
                // becomes None, offline activation (1) becomes Accept, and Learn More (2) becomes
                // Cancel. A caller must test for those three results rather than reading Accept as
                // OK.
                case MessageBoxType.LicenseHostUnreachable:
                {
                    var message = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseMessageHostUnreachable,
                        Resources.LicenseHostUnreachable);
                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.LicenseHeaderHostUnreachable,
                        Resources.LicenseTitleHostUnreachable);

                    // 1: OK (default)
                    // 2: Offline activation
                    // 3: Learn more
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Alert);

                    messageBox.AddButton(Resources.ButtonOk, 0, false, true);
                    messageBox.AddButton(Resources.LicenseOfflineActivation, 1);
                    messageBox.AddButton(Resources.LicenseLearnMore, 2);

                    break;
                }
                case MessageBoxType.LicenseSaveAsError:
                {
                    // string.Format puts the offline activation file name into the resource's
                    // placeholder. The header is a plain resource, not fetched through the
                    // wrapper.
                    var message = string.Format(Resources.IDS_License_Save_As_Error, DynamicReceipt.OfflineActivationFilename);
                    var header = Resources.IDS_License_Save_As;
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    // Literal id 1, so the single OK button maps to Accept.
                    messageBox.AddButton(Resources.ButtonOk, 1, false, true);
                    break;
                }
                // Continue has id 0 and is the default, so it maps to None. Exit has id 1 and maps
                // to Accept, so in this box Accept means exit.
                case MessageBoxType.LicenseOfflineActivationCancelConfirmation:
                {
                    var message = string.Format(Resources.IDS_License_Offline_Activation_Cancel_Confirmation, DynamicReceipt.SOLFilename);
                    var header = Resources.IDS_License_Offline_Activation;
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Information);

                    messageBox.AddButton(Resources.IDS_License_Continue, 0, false, true);
                    messageBox.AddButton(Resources.IDS_License_Exit, 1);
                    break;
                }

                // Both message and header are format strings, filled with different DynamicReceipt
                // file names. Deactivate (1, default) maps to Accept; Cancel (0) maps to None, not
                // Cancel.
                case MessageBoxType.LicenseDeactivationConfirmation:
                {
                    var message = string.Format(Resources.IDS_License_Deactivation_Confirmation, DynamicReceipt.SOLFilename);
                    var header = string.Format(Resources.IDS_License_Deactivate_Header, DynamicReceipt.OfflineDeactivationFilename);
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Information);

                    messageBox.AddButton(Resources.IDS_License_Deactivate, 1, false, true);
                    messageBox.AddButton(Resources.Cancel, 0);
                    break;
                }
                // Shows the deactivated file name and a single OK button with id 1, so closing
                // through OK yields Accept.
                case MessageBoxType.LicenseDeactivateShutdown:
                {
                    var message = string.Format(Resources.IDS_License_Deactivate_Shutdown, DynamicReceipt.DeactivatedSOLFilename);
                    var header = Resources.IDS_License_Deactivate_Complete;
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Information);

                    messageBox.AddButton(Resources.ButtonOk, 1, false, true);
                    break;
                }

                // The day count from DynamicReceipt fills the message's placeholder before the
                // helper builds an Alert-icon OK box.
                case MessageBoxType.PassiveLicenseInvalidTrialExpired:
                {
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.PassiveLicenseInvalidTrialExpired, DynamicReceipt.TryAgainInNoticeDays),
                        Resources.Information,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);

                    break;
                }

                // The OK button passes both flags as false explicitly, so it is neither cancel nor
                // default. It still maps to Accept through id 1.
                case MessageBoxType.LicenseDenylistedWhileRunning:
                {
                    var message = string.Format(Resources.IDS_License_Denylisted_While_Running, DynamicReceipt.DenylistedCode);
                    var header = Resources.IDS_License_Title_Denylisted_While_Running;
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.ButtonOk, 1, false, false);
                    break;
                }

                // Single Error-icon OK box with fixed text; no dynamic lookup is used for the
                // metadata cases.
                case MessageBoxType.LicenseMetadataUnsupported:
                {
                    messageBox = CreateOkMessageBox(
                        Resources.LicenseMetadataUnsupported,
                        Resources.LicenseTitleMetadataUnsupported,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }

                // Although the only button reads EnterADifferentKey, CreateOkMessageBox gives it
                // AcceptButtonId, so that choice returns Accept here, whereas in the retrieved-key
                // boxes above the same label returns Cancel.
                case MessageBoxType.LicenseMetadataUnsupportedRetrievedKey:
                {
                    messageBox = CreateOkMessageBox(
                        Resources.LicenseMetadataUnsupportedRetrievedKey,
                        Resources.LicenseTitleMetadataUnsupported,
                        Resources.EnterADifferentKey,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                // The year from DynamicReceipt fills the message. Learn More (1, default) maps to
                // Accept and OK (2) maps to Cancel.
                case MessageBoxType.LicenseInvalidSystemClock:
                {
                    var message = string.Format(Resources.IDS_License_Invalid_System_Clock, DynamicReceipt.InvalidSystemClockYear);
                    var header = Resources.IDS_License_Title_Invalid_System_Clock;
                    messageBox = new CustomMessageBox(
                        message,
                        header,
                        null,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.LicenseLearnMore, 1, false, true);
                    messageBox.AddButton(Resources.ButtonOk, 2, false);
                    break;
                }

                // Printer notices use the shared error title and one OK button. The icon varies by
                // case between Alert, Information and Error, so copy the icon from a matching case
                // when adding one.
                case MessageBoxType.PrinterNeedsAdminToInstall:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorPrinterNeedsAdminToInstall,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Alert);

                        break;
                    }
                case MessageBoxType.UnableToFindPrinterInstaller:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorUnableToFindPrinterInstaller,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Alert);

                        break;
                    }
                case MessageBoxType.UnableToDisplayPrinterProps:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorUnableToDisplayPrinterProps,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Alert);

                        break;
                    }
                case MessageBoxType.SpecifyPrinterName:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorMustPickPrinterName,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);

                        break;
                    }
                case MessageBoxType.InvalidPrinterName:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorInvalidPrinterName,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);

                        break;
                    }
                // The only printer notice that uses the Error icon.
                case MessageBoxType.PrinterCaptureNotAvailable:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorPrinterCaptureNotAvailable,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Error);

                        break;
                    }
                case MessageBoxType.SnagitPrinterTip:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorSnagitPrinterTip,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Alert);

                        break;
                    }
                case MessageBoxType.EnumPrintersFailed:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorEnumPrintersFailed,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);

                        break;
                    }
                case MessageBoxType.LocalAllocFailed:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorLocalAllocFailed,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);

                        break;
                    }
                case MessageBoxType.NoPrintersExceptSnagit:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorNoPrintersExceptSnagit,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);

                        break;
                    }
                case MessageBoxType.NoPrinters:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorNoPrinters,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);

                        break;
                    }
                case MessageBoxType.InvalidScale:
                    {
                        messageBox = CreateOkMessageBox(Resources.ErrorInvalidScale,
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);

                        break;
                    }

                // The Vfi cases form one group. Each is a single-OK notice with the shared error
                // title and the Error icon; only the message resource differs.
                case MessageBoxType.VfiSnagitExpired:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiSnagitExpired,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiEngineBusy:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiBusy,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiVideoCaptureSetup:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiVideoCaptureSetup,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiInitRecorderFailed:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiRecorderInitFailure,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiInitEncoderFailed:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiEncoderInitFailure,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiFailedStarting:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiStarting,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiFailedPausing:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiPausing,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiFailedResuming:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiResuming,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiFailedStopping:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiStopping,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiDiskSpaceLow:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiLowDiskSpace,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiInvalidRecordingRect:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiInvalidRecordingRect,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiSystemAudioNotAvailable:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiSystemAudioNotAvailable,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiSystemAudioSetupFailed:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiSystemAudioSetupFailed,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiNoWebcamSamples:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiNoWebcamSamples,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiNoScreenSamples:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiMissingScreenSamples,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiNoAudioSamples:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiMissingAudioSamples,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiAudioDeviceAccessDenied:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiDeviceAudioAccessDenied,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiMfAudioWriteFailed:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiMfAudioWriteFailed,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiSnagitDied:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiSnagitDied,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiUnknownError:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiUnknown,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                // The two thrown-code notices take fixed text; the variant that includes an actual
                // error code is the contextual VfiUnknownErrorWithErrorCode.
                case MessageBoxType.VfiRecorderThrownCode:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiRecorderThrownCode,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case MessageBoxType.VfiEncoderThrownCode:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorVfiEncoderThrownCode,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                // The three batch-convert notices use the Information icon with the shared error
                // title.
                case MessageBoxType.BatchConvertBufferOverflow:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorBatchConvertBufferOverflow,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);

                    break;
                }
                case MessageBoxType.BatchConvertInvalidFilename:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorBatchConvertInvalidFilename,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);

                    break;
                }
                case MessageBoxType.BatchConvertSubclassFail:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorBatchConvertSubclassFail,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);

                    break;
                }
                case MessageBoxType.SaveWarningInvalidFileFormat:
                {
                    // Both texts come through the wrapper. The constructor takes the message
                    // first, so body is passed before header below.
                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.WarningInvalidSaveFormatHeader,
                        Resources.WarningIncompatibleFileFormatTitle);

                    var body = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.WarningInvalidSaveFormatBody,
                        Resources.WarningIncompatibleFileFormatBody);

                    messageBox = new CustomMessageBox(body, header, null, CustomMessageBoxIconType.Alert);

                    // The first option is the default but carries CancelButtonId, and the second
                    // option carries AcceptButtonId. A caller gets Cancel for the default choice
                    // and Accept for the alternative.
                    messageBox.AddButton(
                        Resources.WarningIncompatibleFileFormatOptionSaveAsSnagx,
                        CancelButtonId,
                        false,
                        true);

                    messageBox.AddButton(
                        Resources.WarningIncompatibleFileFormatOptionSaveAsSnag,
                        AcceptButtonId);

                    // The lambda captures the redirect field, so the help redirect only launches
                    // when the box executes this command. The factory itself never runs it.
                    messageBox.RedirectCommmand =
                        new RelayCommand(() => redirect.LaunchHelpRedirect(Redirects.HelpSnagIncompatibleSave));

                    break;
                }
                case MessageBoxType.LoadMacIncompatibleFile:
                {
                    // Header and body again come through the wrapper, each paired with the
                    // Mac-file resource string.
                    var header = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.WarningInvalidSaveFormatHeader,
                        Resources.WarningIncompatibleMacFileHeaderText);

                    var body = dynamicResourcesWrapper.GetResource(
                        DynamicReceipt.WarningInvalidSaveFormatBody,
                        Resources.WarningIncompatibleMacFileBodyText);

                    messageBox = new CustomMessageBox(body, header, null, CustomMessageBoxIconType.Alert);

                    // Opening the file is the default and maps to Accept.
                    messageBox.AddButton(
                        Resources.WarningIncompatibleMacFileOpenFile,
                        AcceptButtonId,
                        false,
                        true);

                    // This cancel button uses id 0, not CancelButtonId, so cancelling returns None
                    // rather than Cancel.
                    messageBox.AddButton(
                        Resources.Cancel,
                        0,
                        true);

                    messageBox.RedirectCommmand =
                        new RelayCommand(() => redirect.LaunchHelpRedirect(Redirects.HelpSnagIncompatibleSave));

                    break;
                }
                case MessageBoxType.MoveLibraryPrompt:
                {
                    messageBox = new CustomMessageBox(
                        Resources.MoveLibraryPromptText,
                        Resources.SnagitLibraryDialogTitle,
                        null,
                        CustomMessageBoxIconType.Question);

                    // Move is the default and maps to Accept. Cancel gets CancelButtonId, but its
                    // flags are left to AddButton's defaults.
                    messageBox.AddButton(Resources.MoveLibraryButtonText, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.Cancel, CancelButtonId);

                    break;
                }
                case MessageBoxType.FailedToCreateLibraryLocation:
                {
                    // Fills the constructor's third text slot with the header text, and gives its
                    // only button AcceptButtonId as default.
                    messageBox = new CustomMessageBox(
                        Resources.LibraryLocationErrorBodyText,
                        Resources.SnagitLibraryDialogTitle,
                        Resources.LibraryLocationErrorHeaderText,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.ButtonOk, AcceptButtonId, false, true);

                    break;
                }
                case MessageBoxType.RestartConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.LanguageRestartMessage,
                        Resources.LanguageRestartMessageTitle,
                        null,
                        CustomMessageBoxIconType.None);

                    // Restart (id 1) maps to Accept but is neither default nor cancel in this
                    // call.
                    messageBox.AddButton(Resources.RestartNowText, 1);
                    // Cancel is both the cancel and the default button, and id 2 maps it to
                    // Cancel.
                    messageBox.AddButton(Resources.Cancel, 2, true, true);

                    break;
                }
                case MessageBoxType.SaveAsMultipage:
                {
                    messageBox = new CustomMessageBox(
                        Resources.SaveAsMultipageMessage,
                        Resources.EditorProductName,
                        null,
                        CustomMessageBoxIconType.Information);

                    // Literal id 1, so OK maps to Accept.
                    messageBox.AddButton(Resources.ButtonOk, 1, false, true);
                    // Only the checkbox text is set here. Enabling the checkbox happens after the
                    // switch for every box, and DontShowAgain in the result is only true when the
                    // caller passed the flag.
                    if (showDontShowAgainCheckBox)
                    {
                        messageBox.DontShowAgainCheckText = Resources.DontShowAgain;
                    }

                    break;
                }
                // The remaining general notices follow the shared error-title shape, with Alert or
                // Information icons as shown.
                case MessageBoxType.FeatureDisabled:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorFeatureDisabled,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);

                    break;
                }
                case MessageBoxType.FileNameTooLong:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorFileNameTooLong,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);

                    break;
                }
                case MessageBoxType.MustPickDestFolder:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorMustPickDestFolder,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);

                    break;
                }
                case MessageBoxType.DuplicateHotkey:
                {
                    messageBox = CreateOkMessageBox(Resources.ErrorDuplicateHotkey,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);

                    break;
                }
                // Reuses the OK-box helper for the credits text, with its own title and the
                // Information icon.
                case MessageBoxType.AboutDialogCredits:
                {
                    messageBox = CreateOkMessageBox(Resources.AboutCreditsBody,
                        Resources.AboutCreditsTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);

                    break;
                }
                case MessageBoxType.TrialSetupCancelled:
                {
                    messageBox = new CustomMessageBox(
                        Resources.TrialSetupCancelledBody,
                        Resources.TrialSetupCancelledTitle,
                        null,
                        CustomMessageBoxIconType.None);

                    // The complete-setup button is both cancel and default, with id 1, so it maps
                    // to Accept.
                    messageBox.AddButton(Resources.TrialSetupCancelledCompleteSetupButtonText, 1, true, true);
                    // Exit has id 2 and both flags false, so choosing it maps to Cancel.
                    messageBox.AddButton(Resources.ExitSnagitButtonText, 2, false, false);
                    break;
                }
                case MessageBoxType.RecoverVideos:
                {
                    // Fills all three constructor texts. Trace of the three buttons: Recover (1,
                    // default) gives Accept, Delete (2) gives Cancel, and Ask Later (0, cancel
                    // flag) gives None.
                    messageBox = new CustomMessageBox(
                        Resources.RecoverVideoMessage,
                        Resources.RecoverVideoTitle,
                        Resources.RecoverVideoHeader, CustomMessageBoxIconType.None);
                    messageBox.AddButton(Resources.RecoverVideoRecoverButton, 1, false, true);
                    messageBox.AddButton(Resources.DeleteHotKeyText, 2);
                    messageBox.AddButton(Resources.LibraryConvertAskLater, 0, true);
                    break;
                }
                case MessageBoxType.RecoveryFailed:
                {
                    // Delete (1, default) gives Accept. Try Again (0, cancel flag) gives None. The
                    // box also carries a help command for the recovery topic.
                    messageBox = new CustomMessageBox(
                        Resources.RecoverVideoFailedMessage,
                        Resources.RecoverVideoFailedTitle,
                        null, CustomMessageBoxIconType.None);
                    messageBox.AddButton(Resources.RecoverVideoFailedDelete, 1, false, true);
                    messageBox.AddButton(Resources.RecoverVideoFailedTryAgain, 0, true);
                    messageBox.RedirectCommmand = new RelayCommand(() => redirect.LaunchHelpRedirect(Redirects.HelpRecoverVideo));
                    break;
                }
            }

            // Stays 0 when no box was built, and ToMessageBoxResponse turns 0 into None.
            uint messageResponse = 0;
            if (messageBox != null)
            {
                // Applied to every built box after the switch, so each case gets the checkbox
                // exactly when the caller asked for it; SaveAsMultipage additionally supplies its
                // label.
                messageBox.EnableDontShowAgainCheck = showDontShowAgainCheckBox;

                if (buttonSelectedEventHandler != null)
                {
                    // WeakEventManager keeps the handler's target from being held alive by the
                    // box. The event is named through nameof, so renaming ButtonSelected updates
                    // this call too. It must be attached before ShowDialog because that call
                    // returns only with the chosen id.
                    WeakEventManager<CustomMessageBox, CustomMessageBoxEventArgs>.AddHandler(
                        messageBox,
                        nameof(CustomMessageBox.ButtonSelected),
                        buttonSelectedEventHandler);
                }

                // The returned value is the id of the chosen button, interpreted by
                // ToMessageBoxResponse below.
                messageResponse = messageBox.ShowDialog();
            }


            // DontShowAgain needs both the caller's flag and a checked box. For example, flag
            // false gives false even if the box reports checked. Flag true with no box built gives
            // false through the null-conditional and ?? fallback.
            return new ShowMessageResult
            {
                MessageBoxResponse = ToMessageBoxResponse(messageResponse),
                DontShowAgain = showDontShowAgainCheckBox && (messageBox?.DontShowAgainChecked ?? false)
            };
        }

        /// <summary>
        /// Shows a messagebox with <paramref name="messageBoxType"/> that had
        /// contextual data. For example, we can show an "Open Test.snag" message.
        /// </summary>
        public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType messageBoxType, string data)
        {
            // Wraps the single string in a one-element list. Any case that reads a second entry,
            // such as RecoveryFinished with data[1], throws ArgumentOutOfRangeException when
            // reached through this overload.
            return ShowContextualMessageBox(messageBoxType, new List<string> { data });
        }

        /// <summary>
        /// Shows a messagebox with <paramref name="messageBoxType"/> that had
        /// contextual data. For example, we can show an "Open Test.snag" message.
        /// </summary>
        public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType messageBoxType, List<string> data)
        {
            // Same marshalling as the main overload: off the UI thread the call re-runs
            // synchronously through Dispatcher.Invoke and returns its result.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && dispatcher.CheckAccess() == false)
            {
                return dispatcher.Invoke(() => ShowContextualMessageBox(messageBoxType, data));
            }

            // No ButtonSelected handler or don't-show-again option is offered here; the box is
            // only built, shown and its id mapped.
            CustomMessageBox messageBox = null;
            // Almost every case reads data.First(), which throws ArgumentNullException on a null
            // list and InvalidOperationException on an empty one. So callers must pass at least
            // one entry, and two for RecoveryFinished.
            switch (messageBoxType)
            {
                case ContextualMessageBoxType.InvalidProfileFile:
                    {
                        // string.Format inserts the first entry at the resource's {0} placeholder;
                        // a file name passed as data appears inside the message text.
                        messageBox = CreateOkMessageBox(string.Format(Resources.ErrorInvalidProfileFile, data.First()),
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);
                        break;
                    }
                case ContextualMessageBoxType.InvalidPresetFile:
                    {
                        messageBox = CreateOkMessageBox(string.Format(Resources.PresetImportErrorMessage, data.First()),
                            Resources.PresetImportErrorTitle,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);
                        break;
                    }
                case ContextualMessageBoxType.PluginOutputError:
                {
                    // The first entry is shown verbatim as the message, with no formatting, so the
                    // caller supplies the complete text.
                    messageBox = CreateOkMessageBox(data.First(),
                        Resources.ShareFailedErrorDialogTitle,
                        Resources.ButtonOk);
                    break;
                }
                case ContextualMessageBoxType.PluginNotSigned:
                {
                    // The same first entry is formatted into both the message and the title. Yes
                    // maps to Accept and No, the cancel button, to Cancel.
                    messageBox = new CustomMessageBox(string.Format(Resources.OutputInstallErrorNotSigned, data.First()),
                        string.Format(Resources.OutputInstallErrorNotSignedTitle, data.First()),
                        null,
                        CustomMessageBoxIconType.None);
                    messageBox.AddButton(Resources.ButtonYes, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, CancelButtonId, true);
                    break;
                }
                case ContextualMessageBoxType.UnableToDownloadAsset:
                {
                    // The first entry is formatted into the asset download message, shown with the
                    // Error icon.
                    messageBox = CreateOkMessageBox(
                        string.Format(
                            Resources
                                .UnableToDownloadAssetMsg,
                            data.First()),
                        Resources.UnableToDownloadAssetTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                }
                case ContextualMessageBoxType.ProblemInstallingTemplate:
                {
                    // The first entry is formatted into the template import message, shown with
                    // the Error icon under the template import title.
                    messageBox = CreateOkMessageBox(string.Format(Resources.TemplateImportErrorMessage, data.First()),
                        Resources.TemplateImportErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);

                    break;
                }
                case ContextualMessageBoxType.UnsupportedTemplateObjectType:
                {
                    // The first entry is formatted into the message, under the
                    // create-from-template dialog title and the Alert icon.
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.ErrorDisplayingTemplateMessage, data.First()),
                        Resources.CreateImageFromTemplateDialogTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case ContextualMessageBoxType.IncompatibleTemplateMinor:
                {
                    // The minor-incompatibility messages take two format arguments: the first data
                    // entry at {0} and the short version string from
                    // DynamicVersionProfile.Instance at {1}.
                    var dvp = DynamicVersionProfile.Instance;

                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.IncompatibleTemplateInstallMinorMessage, data.First(),
                            dvp.ShortSnagitVersion),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case ContextualMessageBoxType.IncompatibleButUsableTemplateMinor:
                {
                    // Same two-argument format as the case above, with the usable-template
                    // wording.
                    var dvp = DynamicVersionProfile.Instance;

                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.IncompatibleButUsableTemplateInstallMinorMessage, data.First(),
                            dvp.ShortSnagitVersion),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case ContextualMessageBoxType.IncompatibleTemplateMajor:
                {
                    // The major variants pass Resources.IDS_SNAGIT as the second format argument
                    // instead of a version string.
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.IncompatibleTemplateInstallMajorMessage, data.First(),
                            Resources.IDS_SNAGIT),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case ContextualMessageBoxType.IncompatibleTemplatesMinor:
                {
                    // Plural form of the minor message; still only the first data entry is used,
                    // so the caller passes any combined text as that entry.
                    var dvp = DynamicVersionProfile.Instance;

                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.IncompatibleTemplatesInstallMinorMessage, data.First(),
                            dvp.ShortSnagitVersion),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case ContextualMessageBoxType.IncompatibleButUsableTemplatesMinor:
                {
                    // Plural usable-template form, again reading only the first entry and the
                    // short version string.
                    var dvp = DynamicVersionProfile.Instance;
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.IncompatibleButUsableTemplatesInstallMinorMessage, data.First(),
                            dvp.ShortSnagitVersion),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case ContextualMessageBoxType.IncompatibleTemplatesMajor:
                {
                    // Plural major form, with IDS_SNAGIT as the second format argument.
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.IncompatibleTemplatesInstallMajorMessage, data.First(),
                            Resources.IDS_SNAGIT),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                }
                case ContextualMessageBoxType.UnableToChangeStampFolder:
                {
                    // Like its non-contextual stamp counterpart, this passes a null title straight
                    // to the constructor.
                    messageBox = CreateOkMessageBox(string.Format(Resources.StampFolderError, data.First()),
                        null,
                        Resources.ButtonOk);
                    break;
                }
                case ContextualMessageBoxType.DeleteThemeConfirmation:
                {
                    // The first entry, the item being deleted, is formatted into the message only;
                    // the title is a fixed resource.
                    messageBox = new CustomMessageBox(string.Format(Resources.ToolThemeDeleteConfirmationMsg, data.First()),
                        Resources.DeleteFileDialogTitle,
                        null,
                        CustomMessageBoxIconType.None);
                    // In this box No is both the cancel and the default button. Enter and Escape
                    // both answer No, while the ids still map Yes to Accept and No to Cancel.
                    messageBox.AddButton(Resources.DeleteFileDialogYes, AcceptButtonId);
                    messageBox.AddButton(Resources.DeleteFileDialogNo, CancelButtonId, true, true);
                    break;
                }
                case ContextualMessageBoxType.ThemeFontCopyrightCheck:
                {
                    // Export is the default and maps to Accept; the cancel button maps to Cancel.
                    messageBox = new CustomMessageBox(string.Format(Resources.ThemeFontsCopyrightWarningMessage, data.First()),
                        Resources.ThemeFontsCopyrightWarningTitle,
                        null,
                        CustomMessageBoxIconType.Information);
                    messageBox.AddButton(Resources.ExportText, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.CancelButtonText,
                        CancelButtonId,
                        true);
                    break;
                }
                case ContextualMessageBoxType.PassiveLicenseInvalidTrialRemaining:
                {
                    // Two arguments: the DynamicReceipt day count fills {0} and the first data
                    // entry fills {1}.
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.PassiveLicenseInvalidTrialRemaining, DynamicReceipt.TryAgainInNoticeDays,
                            data.First()),
                        Resources.PassiveLicenseInvalidTrialRemainingHeader,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);

                    break;
                }
                case ContextualMessageBoxType.InvalidPrinterNameLength:
                    {
                        // The first entry fills the length-error message under the shared error
                        // title with the Information icon.
                        messageBox = CreateOkMessageBox(string.Format(Resources.ErrorInvalidPrinterNameLength, data.First()),
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Information);
                        break;
                    }

                case ContextualMessageBoxType.VfiUnknownErrorWithErrorCode:
                    {
                        // The error code travels as the first data entry and is formatted into the
                        // message, shown with the Error icon.
                        messageBox = CreateOkMessageBox(string.Format(Resources.ErrorVfiUnknownWithErrorCode, data.First()),
                            Resources.IDS_ERROR_TITLE,
                            Resources.ButtonOk,
                            CustomMessageBoxIconType.Error);
                        break;
                    }
                case ContextualMessageBoxType.SaveImagePrompt:
                {
                    // Yes (default) maps to Accept. No maps to Cancel but is added without
                    // explicit flags.
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.SaveImagePrompt, data.First()),
                        Resources.SnagitEditorWindowTitle,
                        null,
                        CustomMessageBoxIconType.None);
                    messageBox.AddButton(Resources.ButtonYes, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, CancelButtonId);
                    break;
                }

                case ContextualMessageBoxType.FailedToLoadDatastoreForConversion:
                {
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.ErrorConversionDatastoreFailedToOpen, data.First()),
                        Resources.SnagitEditorWindowTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    // The helper's result is a normal CustomMessageBox, so a help command can be
                    // attached to it after creation, just as in the boxes built directly.
                    messageBox.RedirectCommmand = new RelayCommand(() =>
                        redirect.LaunchHelpRedirect(Redirects.HelpDatastoreError));
                    break;
                }

                case ContextualMessageBoxType.UnsavedImagePrompt:
                {
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.UnsavedImagePrompt, data.First()),
                        Resources.UnsavedImageTitle,
                        null,
                        CustomMessageBoxIconType.Question);

                    // Trace of the three buttons: Save (1, default) gives Accept, Discard (2)
                    // gives Cancel, and Cancel (0, cancel flag) gives None. Callers must separate
                    // discarding from cancelling by checking for None.
                    messageBox.AddButton(Resources.SaveButtonText, AcceptButtonId, false, true);
                    messageBox.AddButton(Resources.DiscardButtonText, CancelButtonId);
                    messageBox.AddButton(Resources.CancelButtonText, 0, true);
                    break;
                }

                case ContextualMessageBoxType.RecoveryFinished:
                {
                    // Reads data[0] and data[1] by index, filling {0} and {1}; a list with fewer
                    // than two entries throws ArgumentOutOfRangeException before any box is built.
                    messageBox = CreateOkMessageBox(
                        string.Format(Resources.RecoverVideoCompleteMessage, data[0], data[1]),
                        Resources.RecoverVideoCompleteTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                }
            }

            // As in the main overload, an unmatched type leaves messageBox null, shows nothing and
            // returns None.
            uint messageResponse = 0;
            if (messageBox != null)
            {
                messageResponse = messageBox.ShowDialog();
            }

            // DontShowAgain is always false here because contextual boxes never enable the
            // checkbox.
            return new ShowMessageResult
            {
                MessageBoxResponse = ToMessageBoxResponse(messageResponse),
                DontShowAgain = false,
            };
        }

        /// <summary>
        /// Builds a box entirely from caller data and returns the raw button id, not a
        /// MessageBoxResponse, so the caller interprets its own ids. It does not check for the
        /// dispatcher, so the box is created on the calling thread.
        /// </summary>
        public uint ShowMessageBox(
            string message,
            string title,
            List<ButtonInfo> buttons,
            bool showDontShowAgainCheckBox,
            out bool dontShowAgainChecked)
        {
            // Uses the two-argument constructor, so no third text or icon is set here.
            var messageBox = new CustomMessageBox(message, title);
            foreach (var button in buttons)
            {
                // Each ButtonInfo is passed field by field in AddButton's order of text, id,
                // cancel flag and default flag. An empty list builds a box with no buttons.
                messageBox.AddButton(button.Text, button.Id, button.IsCancel, button.IsDefault);
            }
            messageBox.EnableDontShowAgainCheck = showDontShowAgainCheckBox;

            var response = messageBox.ShowDialog();
            // Read after ShowDialog returns, so it reflects the checkbox's final state. Unlike the
            // main overload, it is not combined with showDontShowAgainCheckBox.
            dontShowAgainChecked = messageBox.DontShowAgainChecked;
            return response;
        }

        /// <summary>
        /// Fire-and-forget single-OK notice. It returns nothing, so the chosen id and checkbox
        /// state are discarded.
        /// </summary>
        public void ShowOkMessageBox(
            string message,
            string title,
            CustomMessageBoxIconType iconType)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && dispatcher.CheckAccess() == false)
            {
                // The return after Invoke matters: without it the worker thread would go on and
                // show a second box on itself after the dispatcher copy closed.
                dispatcher.Invoke(() => ShowOkMessageBox(message, title, iconType));
                return;
            }
            // Null or empty titles fall back to the shared error title. This only applies here,
            // not to boxes built through CreateOkMessageBox elsewhere.
            if (string.IsNullOrEmpty(title))
            {
                title = Resources.IDS_ERROR_TITLE;
            }
            // ShowDialog's returned id is ignored.
            CreateOkMessageBox(message, title, Resources.ButtonOk, iconType).ShowDialog();
        }

        /// <summary>
        /// Builds a box with no third text and exactly one button, which gets AcceptButtonId,
        /// cancel flag false and default flag true. The icon defaults to None when a case omits it.
        /// Returning the box rather than showing it lets callers add things like RedirectCommmand
        /// first.
        /// </summary>
        private static CustomMessageBox CreateOkMessageBox(string message,
            string title,
            string buttonText,
            CustomMessageBoxIconType iconType = CustomMessageBoxIconType.None)
        {
            var messageBox = new CustomMessageBox(
                message,
                title,
                null,
                iconType);
            messageBox.AddButton(buttonText, AcceptButtonId, false, true);
            return messageBox;
        }

        /// <summary>
        /// Only the two shared ids have meaning. For example 1 gives Accept, 2 gives Cancel, and 0,
        /// 3 or any other value gives None. Boxes that use literal ids therefore map them through
        /// these same rules.
        /// </summary>
        private static MessageBoxResponse ToMessageBoxResponse(uint buttonId)
        {
            switch (buttonId)
            {
                case AcceptButtonId:
                    return MessageBoxResponse.Accept;
                case CancelButtonId:
                    return MessageBoxResponse.Cancel;
                default:
                    return MessageBoxResponse.None;
            }
        }
    }
}
