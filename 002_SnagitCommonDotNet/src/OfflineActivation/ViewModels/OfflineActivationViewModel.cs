/*
 * View model for the offline activation dialog, built on the reusable dialog's button model. It
 * holds the request to display, an activation URL fixed from resources, and the certificate text
 * that the host reads back after closing. The primary (Register) button is enabled only once
 * certificate text exists. The secondary (Exit) button asks the injected callback for confirmation
 * before the base class handles it.
 */
using System;
using System.Windows.Input;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.OfflineActivation.ViewModels
{
    public class OfflineActivationViewModel : ReusableDialogViewModel
    {
        /// <summary>
        /// Returns true when cancellation should be refused; the secondary button handler stops
        /// there.
        /// </summary>
        private readonly Func<bool> confirmCancellation;
        private string activationCertificateRequest;
        private readonly string activationUrl;
        private string licenseCertificateFromWeb;
        private readonly ICommand saveAsCommand;

        public string ActivationCertificateRequest
        {
            get => activationCertificateRequest;
            set => SetProperty(ref activationCertificateRequest, value);
        }
        public string ActivationUrl => activationUrl;

        public string LicenseCertificateFromWeb
        {
            get => licenseCertificateFromWeb;
            set => SetProperty(ref licenseCertificateFromWeb, value);
        }
        public ICommand SaveAsCommand => saveAsCommand;

        public OfflineActivationViewModel(ICommand saveAsCommand, Func<bool> confirmCancellation)
        {
            // Both callbacks are required; a null argument throws before any button state is set.
            this.saveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));
            activationUrl = Resources.IDS_Licensing_OfflineActivation_Url;
            this.confirmCancellation = confirmCancellation ?? throw new ArgumentNullException(nameof(confirmCancellation));

            // Only the Register and Exit buttons are shown, with no checkbox, third button or
            // window close button.
            ShowCheckbox = false;
            ShowThirdActionButton = false;
            ShowWindowCloseButton = false;
            PrimaryButtonText = Resources.IDS_License_Register;
            SecondaryButtonText = Resources.IDS_License_Exit;
        }

        /// <summary>
        /// For example, null or "" keeps Register disabled, while any non-empty text enables it.
        /// </summary>
        protected override bool PrimaryButtonCanClick()
        {
            return !string.IsNullOrEmpty(licenseCertificateFromWeb);
        }

        protected override void SecondaryButtonHandler()
        {
            // True from the confirmation means the user did not choose Exit on the "really cancel?"
            // prompt, so the dialog stays open and the base handler is skipped.
            if (confirmCancellation())
            {
                return;
            }

            base.SecondaryButtonHandler();
        }
    }
}
