/*
 * Hosts the offline activation dialog. The constructor builds a save command that writes with
 * File.WriteAllText and reports write failures in a message box, then builds a view model seeded
 * with the certificate request, and binds that view model as DataContext. ShowDialog wraps this
 * content in a modal window owned by a native handle. After the window closes, it returns the
 * window's result together with the view model's license certificate text.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.CustomControls;
using SnagitCommonDotNet.OfflineActivation.ViewModels;
using SnagitCommonDotNet.OfflineActivation.Wrappers;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.OfflineActivation.UI
{
    public partial class OfflineActivationDialogContent : ReusableDialogContent
    {
        private readonly OfflineActivationViewModel viewModel;
        private readonly IMessageBoxFactory messageBoxFactory;

        public OfflineActivationDialogContent(string activationCertificateRequest, IMessageBoxFactory messageBoxFactory)
        {
            InitializeComponent();
            this.messageBoxFactory = messageBoxFactory;
            // File.WriteAllText is passed in as the writer, so SaveAsCommand itself never touches
            // the file system directly.
            var saveAsCommand = new SaveAsCommand(new SaveFileDialogWrapper(), System.IO.File.WriteAllText, OnSaveErrorShowDialog);
            viewModel = new OfflineActivationViewModel(saveAsCommand, OnCancelShowDialog)
            {
                ActivationCertificateRequest = activationCertificateRequest
            };
            DataContext = viewModel;
        }

        private void OnSaveErrorShowDialog()
        {
            messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseSaveAsError, false);
        }

        private bool OnCancelShowDialog()
        {
            // Returns true unless the user answers Exit (the factory answers Accept), which the view
            // model treats as "stay in the dialog".
            return messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseOfflineActivationCancelConfirmation, false).MessageBoxResponse !=
                   MessageBoxResponse.Accept;
        }

        public OfflineActivationDialogResult ShowDialog(IntPtr owner)
        {
            var dialog = new ReusableDialog.Dialogs.ReusableDialog(this)
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            // Setting the owner through WindowInteropHelper lets a native window handle own the
            // WPF dialog, which CenterOwner relies on for placement.
            new WindowInteropHelper(dialog).Owner = owner;
            // A null result from the window is treated as false.
            var dialogResult = dialog.ShowDialog() ?? false;

            // The certificate is read after the window has closed, so it is returned whatever the
            // dialog result is.
            return new OfflineActivationDialogResult(dialogResult, viewModel.LicenseCertificateFromWeb);
        }
    }
}
